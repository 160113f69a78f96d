/*
 * Drives a PlaygroundGrid built in code through level starts, moves, pops, undo, arcade labelling,
 * hint replays and saved-state resumes, and checks the board each step leaves. Each test builds a
 * grid with BuildGrid, starts a level with OnStartGame, then turns a tile and direction into a
 * route with GetRoute and passes it to Move. RunAnimations drives the shared animation through
 * FrameEventSystem.Animation on a static clock, 20 ms a step, until it stops or a chosen state is
 * reached. That clock is never reset, so it keeps moving forward across tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Game.Controls;
using Assets.Game.Enums;
using Assets.Game.Scenes.Play;
using Assets.Game.Scenes.Play.Animation;
using Assets.Game.Scenes.Play.Contracts;
using Assets.Game.Scenes.Play.Controls;
using Assets.Game.Tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardTests
{
    /// <summary>
    /// The fake clock handed to animation updates only moves forward, so later RunAnimations calls
    /// never step time backward, even in a later test of the same run.
    /// </summary>
    private static DateTime _now = DateTime.Now;

    public BoardTests()
    {
        // xUnit creates a new instance for each test, so this reset runs before every test, under
        // the name "board".
        TestGame.Fresh("board");
    }

    [Fact]
    public void SwipedCandyStepsIntoTheFieldThreeInALinePopAndUndoPutsThemBack()
    {
        var grid = BuildGrid();
        var level = WorldHelper.GetLevel(0);
        grid.OnStartGame(level, null, false, false);
        var tile = grid.Tiles[4, 0];
        Assert.Equal("0x4", tile.name);

        // A swipe starting on the tile's screen point finds this tile in the grid's coordinates.
        var point = GameConstants.Vectors.ConvertToTransformPosition(grid.GetComponent<RectTransform>(), tile.transform.position);
        // Single requires exactly one tile to hit-test the converted point; it throws if the point
        // falls in no tile or in two overlapping ones.
        Assert.Same(tile, grid.Tiles.Cast<PlaygroundTile>().Single(t => t.IsBoxCollide(point)));
        // GetRoute returns a route object even for a move the board doesn't allow, and IsEmpty
        // marks it; the arcade test relies on this when it picks the first non-empty route.
        Assert.True(grid.GetRoute(tile, CandyDirection.Bottom).IsEmpty);
        Assert.True(grid.GetRoute(grid.Tiles[1, 3], CandyDirection.Right).IsEmpty);
        Assert.True(grid.GetRoute(grid.Tiles[0, 0], CandyDirection.Top).IsEmpty);

        // Play runs each move's animations to the end, so the asserts that follow see the settled
        // board.
        Play(grid, tile, CandyDirection.Top);
        Assert.Equal(CandyType.Field, tile.Candy.Type);
        Assert.Equal(CandyType.Type1, grid.Tiles[4, 1].Candy.Type);
        Play(grid, grid.Tiles[4, 1], CandyDirection.Top);
        // While the line pops, the move can't be undone yet.
        grid.Move(grid.GetRoute(grid.Tiles[4, 2], CandyDirection.Top));
        // Stepping stops as soon as the pop begins, leaving it mid-run for the undo check.
        RunAnimations(() => grid.PopAnimation.IsStarted);
        Assert.False(grid.IsUndoable);
        RunAnimations();
        Assert.All(new[] { 2, 3, 4 }, column => Assert.Equal(CandyType.Field, grid.Tiles[column, 3].Candy.Type));
        Assert.False(grid.Tiles[2, 3].transform.Find("Candy").gameObject.activeSelf);
        // MovesCount counts down: three moves leave 1, and the undo below gives one back, leaving
        // 2.
        Assert.Equal(1, grid.MoveBar.MovesCount);
        Assert.False(grid.IsEnded);

        // Undo reverses only the last move: the candy that went from [4, 2] to [4, 3] returns, and
        // the two others it popped, at [2, 3] and [3, 3], come back.
        grid.Undo();
        RunAnimations();
        Assert.Equal(CandyType.Type1, grid.Tiles[2, 3].Candy.Type);
        Assert.Equal(CandyType.Type1, grid.Tiles[3, 3].Candy.Type);
        Assert.Equal(CandyType.Type1, grid.Tiles[4, 2].Candy.Type);
        Assert.Equal(CandyType.Field, grid.Tiles[4, 3].Candy.Type);
        Assert.Equal(2, grid.MoveBar.MovesCount);
        // Moves keeps the two earlier moves on record after the third was undone.
        Assert.Equal(2, grid.Moves.Length);

        // A free cell between two alike would pop a third of them put there.
        grid.OnStartGame(WorldHelper.GetLevel(4), null, false, false);
        Assert.True(grid.Tiles[2, 0].IsPopWithSprite(CandyType.Type1));
        Assert.False(grid.Tiles[2, 0].IsPopWithSprite(CandyType.Type4));
    }

    [Fact]
    public void ArcadeModeLabelsFreeCellsAndPlacesTheirCandiesAtTheNextMove()
    {
        var grid = BuildGrid();
        grid.ArcadeLimit = 12;
        grid.OnStartGame(WorldHelper.GetLevel(1), null, false, false);
        // The first five are placed, and the next three wait, labelled, on free cells of their own.
        Assert.Equal(5, Candies(grid).Count());
        var pending = Labelled(grid);
        Assert.Equal(3, pending.Length);
        Assert.All(pending, t => Assert.Equal(CandyType.Field, t.Candy.Type));

        // Once the move ends they hold their candies, and three more cells are labelled.
        grid.Move(Candies(grid).Select(t => grid.GetRoute(t, CandyDirection.Top)).First(route => !route.IsEmpty));
        // Stepping stops when the move animation ends, which is when the labelled cells must
        // already hold their candies; later animations are not waited for.
        RunAnimations(() => !grid.MoveAnimation.IsStarted);
        Assert.All(pending, t => Assert.True(t.IsCandy));
        // Except drops the cells that were just filled, so the three counted are newly labelled
        // ones.
        Assert.Equal(3, Labelled(grid).Except(pending).Count());

        // On a board of two free cells, each is labelled and gets a candy.
        grid.OnStartGame(new LevelInfo { Board = new[,] { { CandyType.Field }, { CandyType.Field } } }, null, false, false);
        Assert.Equal(2, Candies(grid).Count());
    }

    [Fact]
    public void EveryShippedLevelsSolutionReplayedAsTheHintWinsWithThreeStars()
    {
        var grid = BuildGrid();
        // Covers every regular level index below LevelCount, plus bonus levels 0 to 3.
        var levels = Enumerable.Range(0, GamePrefs.Levels.LevelCount).Select(WorldHelper.GetLevel)
            .Concat(Enumerable.Range(0, 4).Select(WorldHelper.GetBonusLevel)).ToList();
        foreach (var level in levels)
        {
            grid.OnStartGame(level, null, false, false);
            // StartSampleGame replays the level's stored Solution as the hint would; RunAnimations
            // then plays it to the end.
            grid.StartSampleGame();
            RunAnimations();
            Assert.True(grid.IsEnded, "level " + level.Number);
            Assert.Equal(3, grid.GetStarsCount);
            // One recorded move per solution step, so a replay that skipped or added a move fails
            // here.
            Assert.Equal(level.Solution.Count, grid.Moves.Length);
        }
        // Level numbers must not repeat across regular and bonus levels.
        Assert.Equal(levels.Count, levels.Select(l => l.Number).Distinct().Count());
        // The index one past the last regular level throws, and the message must contain 445.
        Assert.Contains("445", Assert.ThrowsAny<ArgumentException>(() => WorldHelper.GetLevel(GamePrefs.Levels.LevelCount)).Message);
    }

    [Fact]
    public void SavedGameResumesWithItsBoardMovesAndUndo()
    {
        var grid = BuildGrid();
        var level = WorldHelper.GetLevel(1);
        grid.OnStartGame(level, null, false, false);
        // Solution pairs a tile key, resolved through GetTile, with the direction to swipe it.
        foreach (var step in level.Solution.Take(2))
        {
            Play(grid, grid.GetTile(step.Key), step.Value);
        }
        // At least one of these moves popped three candies, so the saved state holds a pop to
        // undo.
        Assert.Contains(grid.Moves, m => m.AlsoPopped.Length == 3);
        var board = Board(grid);
        // The state is written to GamePrefs.Levels.CurrentState, which the second grid reads when
        // it starts.
        grid.SaveState();

        var resumed = BuildGrid();
        // Passing a saved state as the second argument resumes that state instead of the level's
        // initial board.
        resumed.OnStartGame(level, GamePrefs.Levels.CurrentState, false, false);
        Assert.Equal(board, Board(resumed));
        // The two moves spent carry over into the resumed move bar.
        Assert.Equal(level.Moves - 2, resumed.MoveBar.MovesCount);
        resumed.Undo();
        RunAnimations();
        resumed.Undo();
        RunAnimations();
        // Two undos reach the level's initial board, so the undo history survived the save; with
        // nothing left, IsUndoable is false.
        Assert.Equal(level.Board.Cast<CandyType>(), Board(resumed));
        Assert.False(resumed.IsUndoable);
    }

    /// <summary>
    /// Assembles the grid with the child objects these tests use: a MoveBar with Moves/Count text
    /// and three star images, and the move, pop and sample animations.
    /// </summary>
    private static PlaygroundGrid BuildGrid()
    {
        var gridObject = new GameObject("Grid", typeof(RectTransform));
        gridObject.GetComponent<RectTransform>().sizeDelta = new Vector2(700, 800);
        var grid = gridObject.AddComponent<PlaygroundGrid>();
        grid.MoveBar = Child(gridObject, "MoveBar").AddComponent<EnergyBar>();
        Child(Child(grid.MoveBar.gameObject, "Moves"), "Count").AddComponent<Text>();
        var stars = Child(grid.MoveBar.gameObject, "Stars");
        // i runs from 1 to 3, giving Star_1, Star_2 and Star_3.
        for (int i = 1; i < 4; i++)
        {
            Child(stars, "Star_" + i).AddComponent<Image>();
        }
        grid.MoveAnimation = Child(gridObject, "MoveAnimation").AddComponent<CandyMoveAnimation>();
        grid.PopAnimation = Child(gridObject, "PopAnimation").AddComponent<CandyPopAnimation>();
        grid.SampleAnimation = Child(gridObject, "SampleAnimation").AddComponent<SampleGameAnimation>();
        return grid;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name, typeof(RectTransform));
        // Passing false keeps the child's local position, rotation and scale rather than
        // recomputing them against the parent.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    private static void Play(PlaygroundGrid grid, PlaygroundTile tile, CandyDirection direction)
    {
        grid.Move(grid.GetRoute(tile, direction));
        RunAnimations();
    }

    /// <summary>
    /// Runs the shared animations to their end, or until the given state, as FrameEventSystem
    /// does each frame.
    /// </summary>
    private static void RunAnimations(Func<bool> until = null)
    {
        // The loop stops when no shared animation is running, when until returns true, or after
        // 10000 steps (200 seconds of simulated time), so an animation that never ends can't hang
        // the test.
        for (int i = 0; i < 10000 && FrameEventSystem.Animation.IsStarted && (until == null || !until()); i++)
        {
            // OnAnimationUpdate takes the time to reach, not a delta, so the shared clock advances
            // first.
            _now = _now.AddMilliseconds(20);
            FrameEventSystem.Animation.OnAnimationUpdate(_now);
        }
    }

    private static IEnumerable<PlaygroundTile> Candies(PlaygroundGrid grid)
    {
        return grid.Tiles.Cast<PlaygroundTile>().Where(t => t.IsCandy);
    }

    /// <summary>
    /// The tiles holding an arcade label, after a frame has removed the labels destroyed since.
    /// </summary>
    private static PlaygroundTile[] Labelled(PlaygroundGrid grid)
    {
        EngineHost.RunFrame();
        return grid.Tiles.Cast<PlaygroundTile>().Where(t => t.transform.Find("lable") != null).ToArray();
    }

    private static IEnumerable<CandyType> Board(PlaygroundGrid grid)
    {
        // ToArray snapshots the types, so a later comparison sees the board as it was here and not
        // after further moves.
        return grid.Tiles.Cast<PlaygroundTile>().Select(t => t.Candy.Type).ToArray();
    }
}
