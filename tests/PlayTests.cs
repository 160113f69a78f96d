using System;
using System.Linq;
using Assets.Game.Controls;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Play;
using Assets.Game.Scenes.Play.SubFrames;
using Assets.Game.Tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The play scene as the start joins it: each test opens a level from the level map with the
/// picker's PlayButton and plays it with the player's commands.
/// </summary>
public class PlayTests
{
    private const string LevelTwoBoard = "  .....  5\n  .....  4\n  ...1.  3\n  ...1.  2\n  ..771  1\n  ..7..  0\n  01234\n";

    /// <summary>
    /// A fresh game on the level map that has won every level before the given one and has it
    /// selected.
    /// </summary>
    private static StartedGame At(int level)
    {
        var game = new StartedGame("play");
        TestGame.Won(level);
        GamePrefs.Levels.SelectedLevel = level;
        return game;
    }

    /// <summary>
    /// The last board the output printed.
    /// </summary>
    private static string Board(string output)
    {
        var lines = output.Substring(output.LastIndexOf("board:\n", StringComparison.Ordinal) + 7).Split('\n');
        return string.Concat(lines.TakeWhile(line => line.StartsWith("  ")).Select(line => line + "\n"));
    }

    private static void FingerPointsAt(string tile, float angle)
    {
        var finger = GameFrame.Instanse.TutorialFinger;
        Assert.True(finger.gameObject.activeSelf);
        Assert.Equal(GameObject.Find(tile).GetComponent<RectTransform>().anchoredPosition, finger.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(angle, (float)Math.Round(finger.transform.Find("Arrow").eulerAngles.z));
    }

    [Fact]
    public void LevelPast15RunOutOfMovesFailsAndSpendsAHeart()
    {
        var game = At(16);
        game.Run("press PlayButton");
        Assert.Equal(3, GamePrefs.User.GetValue(RewardType.Hearts));

        // The allowance of 12 and two more moves, back and forth, with no line popped.
        var output = game.Run(Enumerable.Range(0, 14).Select(i => i % 2 == 0 ? "swipe 0x1 right" : "swipe 0x2 left").ToArray());

        Assert.IsType<LevelFailFrame>(FrameBase.TopFrame);
        Assert.Contains("LevelFailFrame/Description: LEVEL 17", output);
        Assert.Equal(2, GamePrefs.User.GetValue(RewardType.Hearts));
    }

    [Fact]
    public void TutorialFingerLeadsLevelOneMoveByMoveAndRefusesAnotherMove()
    {
        var game = At(0);
        game.Run("press PlayButton");
        FingerPointsAt("0x4", 90);

        // The finger slides up, fades, rests and slides up again from its start, 5 a frame.
        var image = GameFrame.Instanse.TutorialFinger.transform.Find("FingerImage").GetComponent<Image>();
        for (int i = 0; i < 100 && image.color.a > 0; i++)
        {
            EngineHost.RunFrame(0.05f);
        }
        for (int i = 0; i < 100 && image.color.a == 0; i++)
        {
            EngineHost.RunFrame(0.05f);
        }
        for (int i = 0; i < 4; i++)
        {
            EngineHost.RunFrame(0.05f);
        }
        Assert.Equal(-15f, image.GetComponent<RectTransform>().anchoredPosition.y, 3);

        // A move the board allows, but not the one the finger shows.
        Assert.Equal("no change\n", game.Run("swipe 2x0 up"));
        FingerPointsAt("0x4", 90);

        game.Run("swipe 0x4 up");
        FingerPointsAt("1x4", 90);
        game.Run("swipe 1x4 up");
        FingerPointsAt("2x4", 90);
        game.Run("swipe 2x4 up");
        FingerPointsAt("3x1", 180);
        game.Run("swipe 3x1 left");

        Assert.False(GameFrame.Instanse.TutorialFinger.gameObject.activeSelf);
        Assert.Equal(3, GamePrefs.Levels.GetStars(0));
    }

    [Fact]
    public void UndoPutsThePoppedLineBackAndSpendsAnUndo()
    {
        var game = At(1);
        GamePrefs.User.SetReward(RewardType.Undo, 2);
        game.Run("press PlayButton");
        var before = Board(game.Run("swipe 3x3 right"));
        Assert.Equal("  .....  5\n  .....  4\n  .....  3\n  .....  2\n  ..77.  1\n  ..7..  0\n  01234\n", Board(game.Run("swipe 2x3 right")));

        var output = game.Run("press UndoButton");

        Assert.Equal(before, Board(output));
        Assert.Contains("Moves/Count: 3", output);
        Assert.Contains("UndoButton/Count: 1", output);
        Assert.Equal(1, GamePrefs.User.GetValue(RewardType.Undo));
    }

    [Fact]
    public void HintReplaysTheSolutionAndRestartsTheLevelSpendingAHint()
    {
        var game = At(1);
        GamePrefs.User.SetReward(RewardType.Hint, 1);
        game.Run("press PlayButton", "swipe 3x3 right", "press PauseButton");

        var output = game.Run("press HintButton");

        // The replay has ended, recording nothing, and the level is played again from its start.
        Assert.False(GameFrame.Instanse.Grid.IsSampleGame);
        Assert.Equal(LevelTwoBoard, Board(output));
        Assert.Contains("Moves/Count: 4", output);
        Assert.Equal(0, GamePrefs.User.GetValue(RewardType.Hint));
        Assert.Equal(0, GamePrefs.Levels.GetStars(1));
    }

    [Fact]
    public void LevelLeftWithBackResumesWithItsBoardAndMovesAndPauseRestartsIt()
    {
        var game = At(1);
        game.Run("press PlayButton");
        var played = Board(game.Run("swipe 3x3 right"));

        // Back leaves for the menu, whose wheel leads to the main frame and its Play.
        var output = game.Run("back", "press BackButton", "press PlayButton");
        Assert.Equal(played, Board(output));
        Assert.Contains("Moves/Count: 3", output);

        Assert.Contains("frames: GameFrame > PauseMenuFrame", game.Run("press PauseButton"));
        output = game.Run("press RestartButton");
        Assert.IsType<GameFrame>(FrameBase.TopFrame);
        Assert.Equal(LevelTwoBoard, Board(output));
        Assert.Contains("Moves/Count: 4", output);
    }

    [Fact]
    public void AutotestPlaysALevelThroughAndTheDebugBoxStartsTheLevelItStepsTo()
    {
        var game = At(4);
        game.Run("press PlayButton");

        // Level 5 is played through and level 6, a tutorial, is started, where autoplay stops.
        var output = game.Run("press AutoTestButton");
        Assert.Contains("BottomMenu/Level: LEVEL: 6", output);
        Assert.Equal(5, GamePrefs.Levels.SelectedLevel);
        Assert.Equal(0, GamePrefs.Levels.GetStars(4));

        output = game.Run("type InputField 15", "press ButtonRight");
        Assert.Contains("BottomMenu/Level: LEVEL: 17", output);
        Assert.Contains("Moves/Count: 12", output);
        Assert.Equal(16, GamePrefs.Levels.SelectedLevel);
    }
}
