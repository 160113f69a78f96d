/*
 * Runs one play session of a candy-sliding grid: it starts fresh or from a saved game, records
 * moves for undo and saves state on quit. Move records the step and queues the move animation with
 * this grid as callback. OnAfterAnimation then checks for matches at the destination, queues a pop
 * animation, advances the move bar and decides when the game ends. In arcade mode the board's
 * candies are first turned into field cells. Candies are then fed back onto random field cells in
 * batches, each cell marked with a label one step before its candy is placed. The move stack is
 * shared by Move, Undo, SaveState and OnSavedGameLoad, with the most recent move on top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Game.Animation.Base;
using Assets.Game.Behaviours;
using Assets.Game.Controls;
using Assets.Game.Controls.Base;
using Assets.Game.Contracts;
using Assets.Game.Enums;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Play.Animation;
using Assets.Game.Scenes.Play.Contracts;
using Assets.Game.Scenes.Play.Controls.Base;
using Assets.Game.Tools;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Random = System.Random;

namespace Assets.Game.Scenes.Play.Controls
{
    public class PlaygroundGrid : GridBase, IAnimationCallback, ISlideBlockControl
    {
        /// <summary>
        /// Holds the most recent move on top; Undo pops from here, and LastMove peeks it so
        /// OnAfterAnimation can fill in what that move popped.
        /// </summary>
        private Stack<MoveInfo> _moves = new Stack<MoveInfo>();
        /// <summary>
        /// Set by Move from the route, so the animation callback that follows an undo route skips
        /// match checks, move counting and arcade appends.
        /// </summary>
        private bool _lastMoveIsUndo = false;
        private bool _isEnded;
        public SampleGameAnimation SampleAnimation;
        public bool IsSampleGame;

        /// <summary>
        /// An entry with a Label already has its cell chosen and is placed on the next AppendTiles
        /// call; entries without one still wait for a cell.
        /// </summary>
        private List<TileToAppend> TilesToAppend = new List<TileToAppend>(); //Candies to append in arcade mode
        public int ArcadeLimit; // arcade mode
        public int ArcadeInitializeCount = 5;
        public int ArcadeInsertionCount = 3; //Append after every step           
        public EnergyBar MoveBar;
        public CandyMoveAnimation MoveAnimation;
        public CandyPopAnimation PopAnimation;
        public Transform Shadow;
        public bool IsQuestLevel = false;
        /// <summary>
        /// Input is blocked during a sample game and after the end; otherwise only while the move
        /// animation is both enabled and started.
        /// </summary>
        public Boolean IsSlideBlocked
        {
            get
            {
                if (IsSampleGame) return true;
                if (_isEnded) return true;
                if (MoveAnimation == null) return false;
                if (!MoveAnimation.enabled) return false;
                return MoveAnimation.IsStarted;
            }
        }

        public MoveInfo[] Moves { get { return _moves.ToArray(); } }
        public bool IsEnded { get { return _isEnded; } }
        /// <summary>
        /// Stars are earned only once every candy is cleared; any candy left gives zero.
        /// </summary>
        public byte GetStarsCount { get { return _candies.Count > 0 ? (byte)0 : MoveBar.StarsCount; } }
        /// <summary>
        /// An ArcadeLimit of zero or less means a normal level with a fixed move count.
        /// </summary>
        public bool IsArcadeMode { get { return ArcadeLimit > 0; } }
        
        private MoveInfo LastMove { get { return _moves.Count == 0 ? null : _moves.Peek(); } }

        private void OnApplicationQuit()
        {
            SaveState();
        }

        public void StartSampleGame()
        {
            GamePrefs.Levels.RemoveCurrentState(Level.Number, false);
            GooglePlayAnalitics.Using(RewardType.Hint, Level.LevelIndex);
            // OnStartGame clears IsSampleGame, so the flag must be set after it; the sample
            // animation is queued without a callback to this grid.
            OnStartGame(Level, null, IsQuestLevel, false);
            IsSampleGame = true;
            FrameEventSystem.Animation.AddAnimation(SampleAnimation, null);
        }

        /// <summary>
        /// Skipped for sample, ended, quest and tutorial games, and when the stored state belongs
        /// to another level, so quitting here never overwrites that level's save.
        /// </summary>
        public void SaveState()
        {
            if (IsSampleGame || _isEnded || IsQuestLevel || GamePrefs.Levels.IsTutorLevel(Level.LevelIndex))
                return; // sample, ended game, quest level, tutorial level
            if (GamePrefs.Levels.CurrentState != null && Level.Number != GamePrefs.Levels.CurrentState.LevelSeed)
                return; // if player exit game from other level.
            // Only candy types are stored, indexed [column, row] like Tiles; moves are stored in
            // stack enumeration order, newest first.
            var candyTypes = new CandyType[Tiles.GetLength(0), Tiles.GetLength(1)];
            for (int x = 0; x < candyTypes.GetLength(0); x++)
                for (int y = 0; y < candyTypes.GetLength(1); y++)
                {
                    candyTypes[x, y] = Tiles[x, y].Candy.Type;
                }
            var saveInfo = new SaveInfo
            {
                CandyTypes = candyTypes,
                LevelSeed = Level.Number,
                Moves = this._moves.ToList(),
                WorldType = WorldTypes.Candies
            };
            GamePrefs.Levels.SaveCurrentState(saveInfo);
        }

        /// <summary>
        /// Saved moves are newest first, so they are pushed from the end of the list: a list [B, A]
        /// pushes A then B, leaving B on top as before. Each undo route is rebuilt against the
        /// current Tiles. An exception is logged and stops loading, keeping the moves pushed so
        /// far.
        /// </summary>
        protected override void OnSavedGameLoad(SaveInfo savedGame)
        {
            try
            {
                for (int i = 0; i < savedGame.Moves.Count; i++)
                {
                    var move = savedGame.Moves[savedGame.Moves.Count - i - 1];
                    move.UndoRoute = new TileRoute();
                    move.UndoRoute.FromInfo(move.UndoRouteInfo, Tiles);
                    _moves.Push(move);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        public void OnStartGame(LevelInfo levelInfo, SaveInfo savedGame, bool isQuestLevel, bool showAds)
        {
            // Flags and history are reset before RefreshGrid so nothing from an earlier session
            // carries over.
            IsQuestLevel = isQuestLevel;
            IsSampleGame = false;
            _isEnded = false;
            _moves.Clear();
            RefreshGrid(levelInfo, savedGame);
            if(IsArcadeMode)
            {
                StartArcadeMode();
                // Arcade gives time energy worth five per unit of the limit: an ArcadeLimit of 10
                // gives 50.
                uint moveCount = (uint)ArcadeLimit * 5;
                this.MoveBar.Init(new EnergyInfo { Type = EnergyType.Time, Count = moveCount });
            }
            else
            {
                // A resumed game has already spent its saved moves: a level with 20 moves and 3
                // saved moves starts with 17.
                int count = 0;
                if (savedGame != null) count = savedGame.Moves.Count;
                this.MoveBar.Init(new EnergyInfo { Count = (uint)(levelInfo.Moves - count) });
            }
            if(showAds)
                AdHelper.ShowInterstetial();
        }

        /// <summary>
        /// Turns every candy on the board into a field cell, so the board is refilled only from the
        /// append queue.
        /// </summary>
        public void StartArcadeMode()
        {
            var candiesOnPlayGround = (from PlaygroundTile t in Tiles where t.IsCandy == true select t).ToArray();
            foreach (var item in candiesOnPlayGround)
                ChangeCandy(item.Info, CandyInfo.Field);
            TilesToAppend.Clear();
            CreateAppendingTiles();
        }
        
        public void CreateAppendingTiles()
        {
            // Seeded with the selected level, so a level gets the same split and colours each
            // time.
            var rnd = new Random(GamePrefs.Levels.SelectedLevel);
            // One of the sequences from ExpandNumber is picked at random, and its counts are
            // shuffled below; each count becomes a run of candies of one type.
            var partition = MathHelper.ExpandNumber(ArcadeLimit, 3, 7).OrderByDescending(a => rnd.Next()).First();
            List<int> countsPerType = (from n in partition orderby rnd.Next() select n).ToList();
            // The first type is random in [Min, Max); each later run takes the next type, wrapping
            // from past Max back to Min.
            byte type = (byte)rnd.Next((int)CandyType.Min, (int)CandyType.Max);
            foreach (int count in countsPerType)
            {
                var candyInfo = new CandyInfo { Type = (CandyType)type };
                for (int i = 0; i < count; i++) this.TilesToAppend.Add(new TileToAppend { Candy = candyInfo });
                type++; if (type > (byte)CandyType.Max) type = (byte)CandyType.Min;
            }
            // The initial batch is labelled first. The second call places it and labels the next
            // batch.
            this.AppendTiles(ArcadeInitializeCount);
            this.AppendTiles(ArcadeInsertionCount);
        }

        /// <summary>
        /// Places the candies whose cells were labelled on the previous call, then labels up to
        /// count queued candies on random field cells for the next call. A new Random with the
        /// level seed is made on every call.
        /// </summary>
        public void AppendTiles(int count)
        {
            var rnd = new Random(GamePrefs.Levels.SelectedLevel);
            
            var labelledTiles = TilesToAppend.Where(t => t.Label != null).ToArray();
            foreach (var item in labelledTiles)
            {
                UnityEngine.Object.Destroy(item.Label.gameObject);
                // A candy is placed only if its marked cell is still a field; otherwise its label
                // is dropped and it gets a new cell below.
                if (GetTile(item.Info).Candy.Type == CandyType.Field)
                {
                    TilesToAppend.Remove(item);
                    ChangeCandy(item.Info, item.Candy);
                    // A placed candy can complete a line; its pop animation calls back into
                    // OnAfterAnimation just like a move's.
                    var tilesForPop = GetTile(item.Info).TilesToPop;
                    if (tilesForPop.Length > 0) //if appended candy will pop some candies
                        FrameEventSystem.Animation.AddAnimation(this.PopAnimation.SetTilesToPop(tilesForPop), this);
                }
                else item.Label = null; //if we want to replace system candy, try for obscure place
            }
            // When the queue runs dry, it is refilled so that each type on the board with fewer
            // than three candies reaches three: one red left queues two reds. A type with no candy
            // on the board gets none.
            if (this.TilesToAppend.Count == 0)
            {
                var missingCandies = (from t in Tiles.Cast<PlaygroundTile>() where t.IsCandy
                                      group t by t.Candy.Type
                                          into g
                                          where g.Count() < 3
                                          select new { Candy = g.Key, Count = 3 - g.Count() }
                                         ).ToDictionary(a => a.Candy, a => a.Count);
                foreach (var missingCandy in missingCandies)
                {
                    for (int i = 0; i < missingCandy.Value; i++)
                        this.TilesToAppend.Add(new TileToAppend { Candy = new CandyInfo { Type = missingCandy.Key } });
                }                
            }
            var field = (from PlaygroundTile t in Tiles select t).Where(t => t.Candy.Type == CandyType.Field).ToList();
            // Caps count at the number of field cells; with no field left, nothing is labelled.
            if (field.Count < count) count = field.Count;
            foreach (var item in TilesToAppend.Take(count))
            {
                // Each item takes a field cell of its own.
                var tile = field[rnd.Next(0, field.Count)];
                field.Remove(tile);
                // The label is an empty child object at half scale, centred on the cell.
                var go = new GameObject("lable");
                Transform tf = go.transform;
                tf.SetParent(tile.transform);
                tf.localPosition = Vector3.zero;
                tf.localScale = Vector3.one * 0.5f;
                // The label marks the cell as pending; the next AppendTiles call places the candy
                // there.
                item.Info = tile.Info;
                item.Label = tf;
            }
        }

        /// <summary>
        /// Requires that no animation is running and that at least one move is recorded; callers
        /// should check this before Undo, since popping an empty stack throws.
        /// </summary>
        public bool IsUndoable
        {
            get
            {
                if (this.MoveAnimation.IsStarted || this.PopAnimation.IsStarted) return false;
                return this._moves.Count > 0;
            }
        }

        /// <summary>
        /// Refills each cell the move popped with the moved candy, then plays the reverse route and
        /// gives the move back to the bar.
        /// </summary>
        public void Undo()
        {
            var latest = this._moves.Pop();
            foreach (var popped in latest.AlsoPopped)
                ChangeCandy(popped, latest.Candy);
            Move(latest.UndoRoute);
            MoveBar.UndoMove();
        }

        /// <summary>
        /// Hides the base Move. It does nothing while the route is empty or either animation runs.
        /// A forward move is recorded with its first and last cells and a ready undo route.
        /// AlsoPopped starts empty and is filled once the animation ends.
        /// </summary>
        public new void Move(TileRoute route)
        {
            if(route.IsEmpty || MoveAnimation.IsStarted || PopAnimation.IsStarted)
                return;
            CandyScript.ClearLoopAnimation();
            _lastMoveIsUndo = route.IsUndo;
            if (!route.IsUndo)
            {
                var tileFrom = route.PointList[0];
                var tileTo = route.PointList[route.PointList.Count - 1];
                _moves.Push(new MoveInfo
                                {
                                    Candy = tileFrom.Candy, 
                                    TileFrom = tileFrom.Info, 
                                    TileTo = tileTo.Info,
                                    AlsoPopped = new TileInfo[0],
                                    UndoRoute = route.CreateUndo()
                                });
            }
            MoveAnimation.enabled = true;
            FrameEventSystem.Animation.AddAnimation(MoveAnimation.Move(route) ,this);
        }
        
        /// <summary>
        /// Marks the game as ended, which blocks slides and saving, then raises the OnGameEnd
        /// event.
        /// </summary>
        protected void OnGameEnd()
        {
            _isEnded = true;
            FrameBase.FireEvent("OnGameEnd");
        }

        public void OnAfterAnimation(IAnimationCommand command)
        {
            if (_lastMoveIsUndo) return;
            if (command is CandyMoveAnimation)//move command. Undo route will be handle in other place.
            {
                // Matches are checked only at the destination cell of the move just made.
                var poppedTiles = Tiles[LastMove.TileTo.ColumnIndex, LastMove.TileTo.RowIndex].TilesToPop;
                var isStarted = MoveBar.NextMove();
                // With a match, the end check waits for the pop animation's callback; without one,
                // the game ends here when NextMove reports the bar is no longer started.
                if (poppedTiles.Length > 0)
                {
                    var poppedTilesInfo = new TileInfo[poppedTiles.Length];
                    for (int i = 0; i < poppedTiles.Length; i++)
                        poppedTilesInfo[i] = GetTile(poppedTiles[i]).Info;
                    LastMove.AlsoPopped = poppedTilesInfo;
                    FrameEventSystem.Animation.AddAnimation(PopAnimation.SetTilesToPop(poppedTilesInfo), this);
                }
                else
                {
                    MoveBar.RefreshStars();
                    if (!isStarted)
                        this.OnGameEnd();
                }

                // Arcade appends run after every forward move, matched or not.
                if (IsArcadeMode)
                    this.AppendTiles(ArcadeInsertionCount);
                MoveAnimation.enabled = false;
            }
            else if (command is CandyPopAnimation)
            {
                // The game ends when no candy is left or no type has more than two candies, so no
                // line of three can form: counts of red 3 and blue 2 keep it going.
                if (_candies.Count == 0 || _candies.GroupBy(q => q.Value.Type).Count(t => t.Count() > 2) == 0)
                    OnGameEnd();
                else
                {
                    MoveBar.RefreshStars();
                    if (!MoveBar.IsStarted)
                        OnGameEnd();
                }
            }
        }
    }
}
