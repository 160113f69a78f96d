/*
 * Checks the frame stack and how FrameEventSystem routes input on a small scene registered as
 * "Frames": a map frame at the root with a hidden dialog child, a hidden pause menu and a
 * StoreLabel text under the dialog. RecordingFrame logs each overridden call into Calls, so the
 * tests can assert which frame received what and in what order. The constructor loads the scene
 * and runs one frame before reading the frames back, so each test starts with the map on top and
 * the dialog hidden.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Game.Controls;
using Assets.Game.Scenes.Play.SubFrames;
using Assets.Game.Tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FrameTests
{
    public class RecordingFrame : FrameBase
    {
        /// <summary>
        /// Calls keeps every callback name in order; asserts read both positions and counts from
        /// it.
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        public override void Refresh() { Calls.Add("Refresh"); }
        public override void Activate() { Calls.Add("Activate"); }
        public override void Deactivate() { Calls.Add("Deactivate"); }
        public override void ButtonClick(GameObject buttonObject) { Calls.Add("Click " + buttonObject.name); }
        public override void OnEvent(string eventName) { Calls.Add(eventName); }
        public override void OnFieldClick(Vector2 mousePosition) { Calls.Add("Tap"); }
        public override void OnSlide(Vector2 start, Vector2 end) { Calls.Add("Slide"); }
    }

    /// <summary>
    /// The empty subclasses give distinct types, because ShowFrame, Hide and GetFrameFromStack pick
    /// frames by type.
    /// </summary>
    public class MapFrame : RecordingFrame { }
    public class DialogFrame : RecordingFrame { }

    private readonly MapFrame _map;
    private readonly DialogFrame _dialog;

    public FrameTests()
    {
        TestGame.Fresh("frames");
        Application.RegisterScene("Frames", () =>
        {
            new GameObject("EventSystem").AddComponent<FrameEventSystem>();
            var map = Frame<MapFrame>("MapFrame", null);
            var dialog = Frame<DialogFrame>("DialogFrame", map.transform);
            // Only the map starts active, so it is the frame the scene shows first.
            dialog.gameObject.SetActive(false);
            Frame<PauseMenuFrame>("PauseMenuFrame", null).gameObject.SetActive(false);
            var label = new GameObject("StoreLabel", typeof(Text));
            label.transform.SetParent(dialog.transform);
        });
        Application.LoadLevel("Frames");
        // One frame lets the map receive its Refresh and Activate before the tests read Calls.
        EngineHost.RunFrame();
        _map = FrameBase.GetFrameFromStack<MapFrame>();
        // The dialog isn't on the stack yet, so it is found among SceneFrames.
        _dialog = (DialogFrame)FrameBase.SceneFrames.First(f => f is DialogFrame);
    }

    /// <summary>
    /// Each frame gets a Button child named after it with "Button" appended, which the click test
    /// finds by name.
    /// </summary>
    private static T Frame<T>(string name, Transform parent) where T : FrameBase
    {
        var frame = new GameObject(name, typeof(RectTransform)).AddComponent<T>();
        frame.transform.SetParent(parent);
        var button = new GameObject(name + "Button", typeof(Button));
        button.transform.SetParent(frame.transform);
        return frame;
    }

    /// <summary>
    /// Press at from, move to to while held, then release there: three frames, one for each mouse
    /// state.
    /// </summary>
    private static void Drag(Vector2 from, Vector2 to)
    {
        Input.SetMouse(from, true);
        EngineHost.RunFrame();
        Input.SetMouse(to, true);
        EngineHost.RunFrame();
        Input.SetMouse(to, false);
        EngineHost.RunFrame();
    }

    [Fact]
    public void FramesStackAsTheyAreShownAndHidden()
    {
        Assert.Equal(new[] { "Refresh", "Activate" }, _map.Calls);
        Assert.False(_dialog.gameObject.activeSelf);

        Assert.Same(_dialog, FrameBase.ShowFrame<DialogFrame>());
        Assert.Same(_dialog, FrameBase.TopFrame);
        Assert.True(_dialog.gameObject.activeSelf);
        // Showing the dialog deactivates the map, right after the Refresh and Activate it got at
        // load.
        Assert.Equal("Deactivate", _map.Calls[2]);

        FrameBase.Hide<DialogFrame>();
        Assert.False(_dialog.gameObject.activeSelf);
        Assert.Same(_map, FrameBase.TopFrame);
        Assert.Equal("Activate", _map.Calls[3]);
        Assert.Null(FrameBase.GetFrameFromStack<DialogFrame>());
    }

    [Fact]
    public void EventsReachEveryFrameInTheStackButBackOnlyTheTop()
    {
        FrameBase.ShowFrame<DialogFrame>();
        // FireEvent reaches the covered map as well as the dialog on top.
        FrameBase.FireEvent("PlayNext");
        Assert.Contains("PlayNext", _map.Calls);
        Assert.Contains("PlayNext", _dialog.Calls);

        // Escape arrives as BackButton, and only the top frame receives it.
        Input.PressKey(KeyCode.Escape);
        EngineHost.RunFrame();
        Assert.Contains("BackButton", _dialog.Calls);
        Assert.DoesNotContain("BackButton", _map.Calls);
    }

    [Fact]
    public void ButtonsCallTheirOwnFrameOnceHoweverOftenSubscribed()
    {
        FrameBase.ShowFrame<DialogFrame>();
        // Both frames subscribe, yet each button must call only its own frame, and only once;
        // Single fails on a repeat.
        _map.SubscribeButtons();
        _dialog.SubscribeButtons();
        GameObject.Find("DialogFrameButton").GetComponent<Button>().onClick.Invoke();
        GameObject.Find("MapFrameButton").GetComponent<Button>().onClick.Invoke();

        Assert.Single(_dialog.Calls, "Click DialogFrameButton");
        Assert.Single(_map.Calls, "Click MapFrameButton");
        Assert.DoesNotContain("Click DialogFrameButton", _map.Calls);
    }

    [Fact]
    public void APressIsATapADragASlideAndNeitherWhilePaused()
    {
        // A move of 2 by 1 pixels counts as a tap, while a 100-pixel move counts as a slide.
        Drag(new Vector2(100, 100), new Vector2(102, 101));
        Drag(new Vector2(100, 100), new Vector2(200, 100));
        Assert.Equal(new[] { "Tap", "Slide" }, _map.Calls.FindAll(c => c == "Tap" || c == "Slide"));

        // Even with the map shown again on top, the pause menu on the stack keeps the slide from
        // reaching it.
        FrameBase.ShowFrame<PauseMenuFrame>();
        FrameBase.ShowFrame<MapFrame>();
        Drag(new Vector2(100, 100), new Vector2(200, 100));
        Assert.Single(_map.Calls, "Slide");

        // The press happens while paused and ClearMouseMove drops it, so the release after
        // unpausing has no start and makes no slide.
        Input.SetMouse(new Vector2(100, 100), true);
        EngineHost.RunFrame();
        FrameEventSystem.Instance.ClearMouseMove();
        FrameBase.Hide<PauseMenuFrame>();
        Input.SetMouse(new Vector2(300, 100), false);
        EngineHost.RunFrame();
        Assert.Single(_map.Calls, "Slide");
    }

    [Fact]
    public void ALanguageSwitchRelabelsTheFramesAndTellsThem()
    {
        FrameBase.ShowFrame<DialogFrame>();
        var label = GameObject.Find("StoreLabel").GetComponent<Text>();
        var english = label.text;

        // The language is changed, then announced, then the frames are refreshed; the label takes
        // the translation keyed by its own name.
        GamePrefs.User.ChangeCurrentLanguage(SystemLanguage.Russian);
        Language.OnLanguageChanged();
        FrameEventSystem.Instance.RefreshLanguage();

        Assert.NotEqual(english, label.text);
        Assert.Equal(Language.Instance.Translate("StoreLabel"), label.text);
        // The map hears the change as an OnLanguageChanged event through OnEvent.
        Assert.Contains("OnLanguageChanged", _map.Calls);
    }

    [Fact]
    public void TheLoadingPanelRunsItsActionOnceShownAndHidesBeforeItsAction()
    {
        var panelObject = new GameObject("LoadingPanel", typeof(RectTransform));
        var panel = panelObject.AddComponent<LoadingPanelFrame>();
        panel.Show();
        var shown = false;
        // The action doesn't run on the call itself, only once frames have run.
        panel.ShowPannel(() => shown = true);
        Assert.False(shown);
        // Up to 30 frames of 0.05 s, 1.5 s in all, for the show to finish.
        for (var i = 0; i < 30 && !shown; i++) EngineHost.RunFrame(0.05f);
        Assert.True(shown);

        bool? activeInAction = null;
        // The action records whether the panel object is still active when it runs; it must
        // already be hidden.
        panel.HidePannel(() => activeInAction = panelObject.activeSelf);
        for (var i = 0; i < 30 && activeInAction == null; i++) EngineHost.RunFrame(0.05f);
        Assert.False(activeInAction);
        Assert.Same(_map, FrameBase.TopFrame);
    }
}
