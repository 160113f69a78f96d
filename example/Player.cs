/*
 * Drives the game from typed commands. Each command becomes engine input: an action queued for
 * HostInput, a mouse position set over several frames, or an Escape key press. Real-time frames
 * then run until the screen settles, and the difference between two screenshots is printed.
 * Screenshot reduces the screen to strings and a list (scene, frame stack, uncovered interactable
 * buttons, non-empty texts, board), so Report can compare them by value. Find and Open limit
 * commands to controls that lie outside any frame or in the top one. HostInput passes one action
 * at a time from Execute into the next frame's Update.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.Game.Controls;
using Assets.Game.Enums;
using Assets.Game.Scenes.Play.Controls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Runs the frames in real time (the game's animations follow the clock) and does what a typed
    /// command says a player does, then tells what changed on screen.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// Every report, usage line and listing is written here; Program passes standard output.
        /// </summary>
        private readonly TextWriter _out;
        /// <summary>
        /// Started at construction. Frame, Settle and the wait command all measure real time on it.
        /// </summary>
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        /// <summary>
        /// Clock seconds at the previous frame. It starts at zero, so the first frame's delta is
        /// the time since construction, which Frame caps at 0.1.
        /// </summary>
        private double _lastFrame;

        /// <summary>
        /// How long the screen must stay still, no animation running, before a command is done.
        /// </summary>
        public double SettleSeconds = 1;

        public Player(TextWriter output)
        {
            _out = output;
        }

        /// <summary>
        /// Call before Execute: it loads the level map, runs frames until that screen stops
        /// changing, and prints the whole screen once.
        /// </summary>
        public void Start()
        {
            Application.LoadLevel(Assets.Game.Tools.SceneSelector.LevelMapScene);
            Settle();
            Show();
        }

        /// <summary>
        /// Runs one command line; false once the game has ended or the player quits.
        /// </summary>
        public bool Execute(string line)
        {
            // Empty entries are dropped, so extra spaces between words make no difference and a
            // blank line does nothing.
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            // Taken before the command acts, so Report prints only what the command changed.
            var before = Screenshot();
            var arg = words.Length > 1 ? words[1] : null;
            switch (words[0])
            {
                case "press":
                    int index;
                    // The third word picks among several matches. A missing or non-numeric one
                    // gives 0, which Find accepts only when exactly one uncovered control matches.
                    if (!Press(arg, words.Length > 2 && int.TryParse(words[2], out index) ? index : 0))
                    {
                        return true;
                    }
                    break;
                case "tap":
                case "swipe":
                    // A tap passes "tap", which Touch maps to a zero step. A swipe passes its
                    // third word; when that is missing it arrives as null and Touch prints its
                    // usage.
                    if (!Touch(arg, words[0] == "tap" ? "tap" : words.Length > 2 ? words[2] : null))
                    {
                        return true;
                    }
                    break;
                case "slide":
                    float value;
                    var slider = Find<Slider>(arg, 0);
                    // When the slider is missing, Find has already printed why, so the usage line
                    // appears only for a missing or bad value. The invariant culture reads "0.5"
                    // the same under any locale.
                    if (slider == null || words.Length < 3 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        if (slider != null)
                        {
                            _out.WriteLine("usage: slide <path> <value>");
                        }
                        return true;
                    }
                    // The value is set inside the next frame's Update, not here. Only one action
                    // can be pending, so it must run through Frame before another command assigns
                    // Pending.
                    HostInput.Pending = () => slider.value = value;
                    break;
                case "type":
                    var field = Find<InputField>(arg, 0);
                    if (field == null)
                    {
                        return true;
                    }
                    // Words after the path are joined with single spaces, so runs of spaces in the
                    // typed text collapse to one.
                    HostInput.Pending = () => field.text = string.Join(" ", words.Skip(2));
                    break;
                case "back":
                    Input.PressKey(KeyCode.Escape);
                    break;
                case "wait":
                    double seconds;
                    if (!double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        _out.WriteLine("usage: wait <seconds>");
                        return true;
                    }
                    // Runs frames for the given real seconds and reports without settling, so
                    // animations may still be running. A quit request ends the loop early.
                    for (var end = _clock.Elapsed.TotalSeconds + seconds; _clock.Elapsed.TotalSeconds < end && !Application.IsQuitRequested;)
                    {
                        Frame();
                    }
                    Report(before);
                    return !Application.IsQuitRequested;
                case "show":
                    Show();
                    return true;
                case "pick":
                    Pick(arg);
                    return true;
                case "invite":
                    // Every word after "invite" becomes a name. With no words the list is empty
                    // and the output reads "cancelled".
                    SPFacebook.InvitedFriends = words.Skip(1).ToList();
                    _out.WriteLine("next invite: " + (arg == null ? "cancelled" : string.Join(", ", SPFacebook.InvitedFriends)));
                    return true;
                case "quit":
                    Application.Quit();
                    return false;
                default:
                    _out.WriteLine("commands: press <path> [n], tap <row>x<column>, swipe <row>x<column> <left|right|up|down>, slide <path> <value>, type <path> <text>, back, wait <seconds>, show, pick [new|name], invite [names], quit");
                    return true;
            }
            // One frame consumes the queued action or key before Settle starts, so Settle sees the
            // change it causes.
            Frame();
            Settle();
            Report(before);
            if (words[0] == "tap")
            {
                // The candy is found by the cell's object name plus "/Candy". A missing object and
                // a null clip both print "nothing".
                var candy = GameObject.Find(arg + "/Candy");
                _out.WriteLine(arg + " plays " + (candy == null ? "nothing" : candy.GetComponent<SmoothMoves.BoneAnimation>().CurrentClip ?? "nothing"));
            }
            return !Application.IsQuitRequested;
        }

        /// <summary>
        /// The scene, the frame stack, the visible texts and the board.
        /// </summary>
        public void Show()
        {
            // Reads a fresh screenshot. The board part appears only when Board returned text, that
            // is, when a grid with tiles is on screen.
            var screen = Screenshot();
            _out.WriteLine("scene: " + screen.Scene);
            _out.WriteLine("frames: " + screen.Frames);
            _out.WriteLine("buttons: " + screen.Buttons);
            _out.WriteLine("texts:");
            foreach (var text in screen.Texts)
            {
                _out.WriteLine("  " + text);
            }
            if (screen.Board.Length > 0)
            {
                _out.WriteLine("board:");
                _out.Write(screen.Board);
            }
        }

        private bool Press(string path, int index)
        {
            // On false, Find's message or the line below has been printed, and Execute skips the
            // frames and the report. The click is queued so it reaches the button inside a frame.
            var button = Find<Button>(path, index);
            if (button == null)
            {
                return false;
            }
            if (!button.IsInteractable())
            {
                _out.WriteLine(path + " is not interactable");
                return false;
            }
            HostInput.Pending = () => button.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left });
            return true;
        }

        /// <summary>
        /// Presses the tile's centre and releases it there (a tap) or most of a cell away in the
        /// direction (a swipe), over a few frames, so FrameEventSystem sees the press and the drag.
        /// </summary>
        private bool Touch(string cell, string how)
        {
            // Tiles are matched by object name, such as "3x5". The message names the first failing
            // thing: no grid, then no such tile, then a bad direction.
            var grid = ActiveGrid();
            var tile = grid == null ? null : grid.Tiles.Cast<PlaygroundTile>().FirstOrDefault(t => t.name == cell);
            var directions = new Dictionary<string, Vector2>
            {
                { "tap", Vector2.zero }, { "left", new Vector2(-1, 0) }, { "right", new Vector2(1, 0) }, { "up", new Vector2(0, 1) }, { "down", new Vector2(0, -1) }
            };
            if (tile == null || how == null || !directions.ContainsKey(how))
            {
                _out.WriteLine(grid == null ? "no board on screen" : tile == null ? "no tile " + cell : "usage: swipe <row>x<column> <left|right|up|down>");
                return false;
            }
            // The step is three quarters of a tile width. For a tile 60 wide swiped "right", the
            // step is (45, 0): the mouse goes down at the centre, then +22.5, then +45, one frame
            // each. A tap keeps every point at the centre. TransformPoint maps grid-local points
            // to world ones.
            var center = tile.TileRect.center;
            var step = directions[how] * tile.TileRect.width * 0.75f;
            foreach (var point in new[] { center, center + step / 2, center + step })
            {
                Input.SetMouse(grid.transform.TransformPoint(point), true);
                Frame();
            }
            // The release is set but no frame runs here; the Frame in Execute after Touch delivers
            // it.
            Input.SetMouse(grid.transform.TransformPoint(center + step), false);
            return true;
        }

        private void Pick(string pick)
        {
            // A name or "new" sets the answer the saved-games picker gets next. Without an
            // argument, only the list and the pending answer are printed.
            if (pick != null)
            {
                GooglePlaySavedGamesManager.PendingPick = pick;
            }
            _out.WriteLine("saved games: " + string.Join(", ", GooglePlaySavedGamesManager.Snapshots.Select(s => s.Name + " (" + s.Description + ")")));
            _out.WriteLine("next pick: " + (GooglePlaySavedGamesManager.PendingPick ?? "none"));
        }

        /// <summary>
        /// The active component at the path: the full path from a root, or its end (an object
        /// name, "Frame/Button"); the n-th in scene order when several match. Controls of a frame
        /// beneath the top one are covered by it.
        /// </summary>
        private T Find<T>(string path, int index) where T : Component
        {
            // Matching uses whole names: "Frame/Button" matches "Canvas/Frame/Button" but not
            // "Canvas/MyFrame/Button", because the leading slash stops a partial name from
            // matching. A null path matches nothing.
            var matches = EngineHost.Roots
                .SelectMany(root => root.GetComponentsInChildren<T>())
                .Where(c => path != null && (PathOf(c.transform) == path || PathOf(c.transform).EndsWith("/" + path)))
                .ToList();
            // With one uncovered match, index 0 or 1 returns it. With three, index 2 returns the
            // second, while 0 or 4 prints "which one?" with the matches numbered from 1.
            var open = Open<T>().Intersect(matches).ToList();
            if (open.Count == 1 && index <= 1 || open.Count > 1 && index >= 1 && index <= open.Count)
            {
                return open[Math.Max(index, 1) - 1];
            }
            // The three messages, in order: nothing matched at all; matches exist but the top
            // frame covers them all; several matches remain without a valid index.
            _out.WriteLine(matches.Count == 0 ? "no active " + typeof(T).Name + " " + path
                : open.Count == 0 ? path + " is covered by " + FrameBase.TopFrame.name
                : "which one? " + string.Join(", ", open.Select((c, i) => PathOf(c.transform) + " " + (i + 1))));
            return null;
        }

        /// <summary>
        /// The active controls not covered: outside any frame or in the top one.
        /// </summary>
        private static IEnumerable<T> Open<T>() where T : Component
        {
            // A control counts as uncovered when it has no FrameBase parent or its nearest one is
            // the top frame. Controls of lower frames stay unreachable even when drawn.
            var top = FrameBase.TopFrame;
            return EngineHost.Roots
                .SelectMany(root => root.GetComponentsInChildren<T>())
                .Where(c => c.GetComponentInParent<FrameBase>() == null || c.GetComponentInParent<FrameBase>() == top);
        }

        private static string PathOf(Transform transform)
        {
            // Recurses up to the root, giving root-first names such as "Canvas/GameFrame/Grid".
            return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
        }

        /// <summary>
        /// Runs one frame after the real time it stands for.
        /// </summary>
        private void Frame()
        {
            // The 15 ms sleep makes each frame stand for real time. The engine's delta is capped
            // at 0.1: after a 2 second pause it gets 0.1, so a long stop advances animations only
            // a tenth of a second.
            Thread.Sleep(15);
            var now = _clock.Elapsed.TotalSeconds;
            EngineHost.RunFrame((float)Math.Min(0.1, now - _lastFrame));
            _lastFrame = now;
        }

        /// <summary>
        /// Runs frames until no animation runs and the scene and frame stack have been still for
        /// SettleSeconds of game time (at most half a minute).
        /// </summary>
        private void Settle()
        {
            // The still period is measured in game time (Time.time), while the 30 second cap uses
            // the clock. A looping animation therefore ends the loop after half a minute.
            var start = _clock.Elapsed.TotalSeconds;
            var stillSince = Time.time;
            var last = string.Empty;
            while (!Application.IsQuitRequested && Time.time - stillSince < SettleSeconds && _clock.Elapsed.TotalSeconds - start < 30)
            {
                Frame();
                var state = Application.loadedLevelName + FrameStack();
                // A running animation or any change in scene name plus frame stack restarts the
                // still period. Because last starts empty, the first frame restarts it too.
                if (FrameEventSystem.Animation.IsStarted || state != last)
                {
                    stillSince = Time.time;
                }
                last = state;
            }
        }

        private void Report(View before)
        {
            // A scene change prints the whole screen instead of a difference.
            var after = Screenshot();
            if (after.Scene != before.Scene)
            {
                Show();
                return;
            }
            // Except compares as sets. A text shown twice before and once after is not reported
            // gone, and a duplicate is printed once.
            var shown = after.Texts.Except(before.Texts).ToList();
            var gone = before.Texts.Except(after.Texts).ToList();
            if (after.Frames != before.Frames)
            {
                _out.WriteLine("frames: " + after.Frames);
            }
            if (after.Buttons != before.Buttons)
            {
                _out.WriteLine("buttons: " + after.Buttons);
            }
            if (shown.Count > 0)
            {
                _out.WriteLine("texts: " + string.Join(" | ", shown));
            }
            if (gone.Count > 0)
            {
                // More than six vanished texts are summed up as a count, such as "gone: 12 texts".
                _out.WriteLine("gone: " + (gone.Count > 6 ? gone.Count + " texts" : string.Join(" | ", gone)));
            }
            if (after.Board != before.Board)
            {
                _out.WriteLine("board:");
                _out.Write(after.Board);
            }
            // Printed only when none of the parts above changed; the scene is equal here because a
            // scene change returned earlier.
            if (after.Frames == before.Frames && after.Buttons == before.Buttons && shown.Count + gone.Count == 0 && after.Board == before.Board)
            {
                _out.WriteLine("no change");
            }
        }

        /// <summary>
        /// Every part is a string or a list of strings, so Report can compare them by value.
        /// </summary>
        private class View
        {
            public string Scene;
            public string Frames;
            public string Buttons;
            public List<string> Texts;
            public string Board;
        }

        private static View Screenshot()
        {
            // Buttons are grouped by name, so three interactable "LevelButton"s show as
            // "LevelButton x3". Texts come from every root, covered frames included. Each is keyed
            // by its parent and own name, with newlines flattened to spaces; disabled and empty
            // texts are skipped.
            return new View
            {
                Scene = Application.loadedLevelName,
                Frames = FrameStack(),
                Buttons = string.Join(", ", Open<Button>()
                    .Where(button => button.IsInteractable())
                    .GroupBy(button => button.name)
                    .Select(group => group.Count() > 1 ? group.Key + " x" + group.Count() : group.Key)),
                Texts = EngineHost.Roots
                    .SelectMany(root => root.GetComponentsInChildren<Text>())
                    .Where(text => text.enabled && text.text.Length > 0)
                    .Select(text => text.transform.parent.name + "/" + text.name + ": " + text.text.Replace("\r\n", " ").Replace("\n", " "))
                    .ToList(),
                Board = Board()
            };
        }

        private static string FrameStack()
        {
            // Frame names in FrameBase.Frames order, joined with " > "; Settle and Report compare
            // this string.
            return string.Join(" > ", FrameBase.Frames.Select(frame => frame.name));
        }

        private static PlaygroundGrid ActiveGrid()
        {
            // A grid whose Tiles is null counts as no grid, so Board prints nothing and Touch
            // reports no board.
            var grid = UnityEngine.Object.FindObjectOfType<PlaygroundGrid>();
            return grid != null && grid.Tiles != null ? grid : null;
        }

        /// <summary>
        /// The board a row a line, the top row first, as the level files write it: '.' a free
        /// field, '1' to '7' a candy.
        /// </summary>
        private static string Board()
        {
            // Tiles are indexed [column, row]. Rows print from the highest index down, each ending
            // with its row number, and a footer gives column digits modulo 10 (column 12 shows
            // '2'). A candy of type Min + 2 prints '3'. A type that is neither Field nor between
            // Min and Max prints '#'.
            var grid = ActiveGrid();
            if (grid == null)
            {
                return string.Empty;
            }
            var board = new System.Text.StringBuilder();
            for (int row = grid.Tiles.GetLength(1) - 1; row >= 0; row--)
            {
                board.Append("  ");
                for (int column = 0; column < grid.Tiles.GetLength(0); column++)
                {
                    var type = grid.Tiles[column, row].Candy.Type;
                    board.Append(type == CandyType.Field ? '.' : type >= CandyType.Min && type <= CandyType.Max ? (char)('1' + (type - CandyType.Min)) : '#');
                }
                board.AppendLine("  " + row);
            }
            board.Append("  ");
            for (int column = 0; column < grid.Tiles.GetLength(0); column++)
            {
                board.Append(column % 10);
            }
            return board.AppendLine().ToString();
        }
    }

    /// <summary>
    /// Plays the player's button press or slider drag inside a frame's Update, where the engine's
    /// event system would.
    /// </summary>
    public class HostInput : MonoBehaviour
    {
        /// <summary>
        /// The one action waiting for the next Update. Assigning it again before a frame runs
        /// replaces the earlier action.
        /// </summary>
        public static Action Pending;

        private void Update()
        {
            // Cleared before running, so an action that queues another leaves it for the next
            // frame rather than having it wiped.
            var action = Pending;
            Pending = null;
            if (action != null)
            {
                action();
            }
        }
    }
}
