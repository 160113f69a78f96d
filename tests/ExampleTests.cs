/*
 * Runs a scripted game through levels one and two and checks single behaviours one by one: a
 * timer, rotation detection, docking, a bouncing arrow, gallery snapping and candy animation. Time
 * moves only through EngineHost.RunFrame with a delta each test chooses, so firing counts and
 * positions follow exactly from frames times delta. Where a behaviour depends on screen size, the
 * test sets Screen.width and Screen.height directly. The constructor resets game state under the
 * name "example" before each test.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Game.Animation;
using Assets.Game.Behaviours;
using Assets.Game.Controls;
using Assets.Game.Enums;
using Assets.Game.Scenes.Play.Controls;
using Assets.Game.Scenes.Play.SubFrames;
using Assets.Game.Tools;
using Example;
using SmoothMoves;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ExampleTests
{
    public ExampleTests()
    {
        TestGame.Fresh("example");
    }

    /// <summary>
    /// Equal deltas make elapsed time easy to count; for example, four frames of 0.25 are one
    /// second.
    /// </summary>
    private static void Frames(int count, float deltaTime)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.RunFrame(deltaTime);
        }
    }

    [Fact]
    public void StartPlaysLevelOneAndTheNextToTheWinFrame()
    {
        // StartedGame begins on the intro frame; Run plays commands such as press, swipe and back,
        // and returns the printed output that the asserts search.
        var game = new StartedGame("example");
        Assert.IsType<Assets.Game.Scenes.Intro.IntroFrame>(FrameBase.TopFrame);

        // Level 1 is the tutorial: its win opens the end-tutor menu, whose quest button leads on.
        var output = game.Run(
            "press StartPlayButton", "press PlayButton",
            "swipe 0x4 up", "swipe 1x4 up", "swipe 2x4 up", "swipe 3x1 left",
            "press EndTutorMenu/QuestsButton", "back",
            "swipe 3x3 right", "swipe 2x3 right", "swipe 0x2 left", "swipe 0x1 up");

        Assert.IsType<WinFrame>(FrameBase.TopFrame);
        // Stars are indexed from 0, so indices 0 and 1 are levels 1 and 2, and the output names
        // the second win LEVEL 2 COMPLETED.
        Assert.Equal(3, GamePrefs.Levels.GetStars(0));
        Assert.Equal(3, GamePrefs.Levels.GetStars(1));
        Assert.Contains("Frame/Description: LEVEL 2 COMPLETED", output);
    }

    [Fact]
    public void TimerFiresAfterItsTimeoutOnceOrOverAndOver()
    {
        var timer = new GameObject("Timer").AddComponent<Timer>();
        timer.Timeout = 1;
        int fired = 0;
        timer.OnTimeout += (sender, args) => fired++;

        // Run before the timer's first frame.
        timer.Run();
        // Four frames of 0.25 s reach exactly the 1 s timeout without firing; the timer fires only
        // on the fifth frame.
        Frames(4, 0.25f);
        Assert.Equal(0, fired);
        Frames(1, 0.25f);
        Assert.Equal(1, fired);
        Assert.False(timer.IsStarted);

        // With StopAfterTimeout false the timer keeps running: ten frames, 2.5 s, add two firings
        // and leave it started.
        timer.StopAfterTimeout = false;
        timer.Run();
        Frames(10, 0.25f);
        Assert.Equal(3, fired);
        Assert.True(timer.IsStarted);

        // After Stop, ten more frames add no firing.
        timer.Stop();
        Frames(10, 0.25f);
        Assert.Equal(3, fired);
    }

    [Fact]
    public void RotationControllerTellsEachScreenSizeChangeOnce()
    {
        var rotation = new GameObject("Rotation").AddComponent<RotationController>();
        int rotated = 0;
        rotation.OnRotate += (sender, args) => rotated++;
        // The first frames fix the starting size without raising OnRotate.
        Frames(2, 0.1f);
        Assert.Equal(0, rotated);

        // Changing both sides at once is reported as a single rotation across the two frames.
        Screen.width = 1280;
        Screen.height = 720;
        Frames(2, 0.1f);
        Assert.Equal(1, rotated);
    }

    [Fact]
    public void DockingFitsPanelsToTheScreenOnce()
    {
        // 960x1281 is 2 times the reference width and 1.5 times its height.
        Screen.width = 960;
        Screen.height = 1281;
        Func<DockingType, float, DockingBehaviour> panel = (type, y) =>
        {
            var rect = (RectTransform)new GameObject(type + "Panel", typeof(RectTransform)).transform;
            rect.sizeDelta = new Vector2(200, 100);
            rect.localPosition = new Vector3(0, y, 0);
            var docking = rect.gameObject.AddComponent<DockingBehaviour>();
            docking.Type = type;
            return docking;
        };
        var center = panel(DockingType.Center, 0);
        var top = panel(DockingType.Top, 100);
        var bottom = panel(DockingType.Bottom, -100);
        EngineHost.RunFrame();

        // The center panel scales by the width factor of 2 in x and y, while z stays 1.
        Assert.Equal(new Vector3(2, 2, 1), center.transform.localScale);
        // Top panels move down and bottom ones up by half the height width scaling adds: 25.
        Assert.Equal(125f, top.transform.localPosition.y, 3);
        Assert.Equal(-125f, bottom.transform.localPosition.y, 3);
        Assert.Equal(new Vector3(2, 2, 1), top.transform.localScale);

        // Calling InitDocking again leaves the top panel at 125, so the offset is not added twice.
        top.InitDocking();
        Assert.Equal(125f, top.transform.localPosition.y, 3);

        var left = new GameObject("LeftPanel", typeof(RectTransform)).AddComponent<DockingBehaviour>();
        // A panel whose Type was never set is not supported, and the exception message is the
        // object's name.
        Assert.Equal("LeftPanel", Assert.Throws<NotSupportedException>(() => left.InitDocking()).Message);
    }

    [Fact]
    public void TopDownAnimationBouncesBetweenItsStartAndOffset()
    {
        var control = new GameObject("Arrow").AddComponent<TopDownAnimationControl>();
        control.OffsetY = 50;
        // Select is lazy, so the frames run only when ToArray enumerates it, one frame per
        // element, in order.
        var heights = Enumerable.Range(0, 10).Select(i =>
        {
            EngineHost.RunFrame(0.125f);
            return control.transform.localPosition.y;
        });

        // At 0.125 s a frame the arrow moves 12.5 a frame: it rises to OffsetY 50 after four
        // frames, falls past its start to -12.5, then turns back up to 0.
        Assert.Equal(new[] { 12.5f, 25, 37.5f, 50, 37.5f, 25, 12.5f, 0, -12.5f, 0 }, heights.ToArray());
    }

    [Fact]
    public void GallerySnapsTheReleasedContentOntoTheNearestChild()
    {
        var gallery = new GameObject("Gallery", typeof(RectTransform)).AddComponent<Gallery>();
        var scroll = gallery.gameObject.AddComponent<ScrollRect>();
        scroll.content = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
        scroll.content.SetParent(gallery.transform, false);
        for (int i = 0; i < 3; i++)
        {
            var child = (RectTransform)new GameObject("Page", typeof(RectTransform)).transform;
            child.SetParent(scroll.content, false);
            child.anchoredPosition = new Vector2(100 * i, 0);
        }
        // Anchors: each page's x plus one interval of 100, so 100, 200 and 300.
        FrameBase.ShowFrame<Gallery>();

        // A release slower than MinVelocity still coasts, leftward, into the first anchor.
        gallery.OnEndDrag(new PointerEventData(null));
        // Released from rest, the content gets velocity -MinVelocity in x; 120 frames at 1/60 give
        // it two seconds to settle.
        Assert.Equal(new Vector2(-gallery.MinVelocity, 0), scroll.velocity);
        Frames(120, 1 / 60f);

        // The content stops at -100, the first anchor negated, and its velocity is cleared.
        Assert.Equal(new Vector2(-100, 0), scroll.content.anchoredPosition);
        Assert.Equal(Vector2.zero, scroll.velocity);

        // Released near the second page, it snaps onto that page.
        scroll.content.anchoredPosition = new Vector2(-160, 0);
        gallery.OnEndDrag(new PointerEventData(null));
        Frames(120, 1 / 60f);
        // -160 is nearer the anchor at 200 than those at 100 or 300, so the content settles at
        // -200.
        Assert.Equal(new Vector2(-200, 0), scroll.content.anchoredPosition);
    }

    [Fact]
    public void AutoAnimationDressesCandiesAndCyclesEveryClip()
    {
        var root = new GameObject("Candies").AddComponent<AutoAnimation>();
        var label = new GameObject("Text").AddComponent<Text>();
        label.transform.SetParent(root.transform);
        var candy = new GameObject("Candy").AddComponent<AutoAnimation>();
        candy.transform.SetParent(root.transform);
        var bones = candy.gameObject.AddComponent<BoneAnimation>();
        // The bones start on the Type6 material, so the assert below shows that one frame replaced
        // it with the candy's Type2 material.
        bones.mMaterials = new[] { WorldHelper.GetCandyMaterial(CandyType.Type6) };
        candy.Material = WorldHelper.GetCandyMaterial(CandyType.Type2);
        EngineHost.RunFrame();

        Assert.Same(candy.Material, bones.CurrentMaterials[0]);
        Assert.True(ColorHelper.FromRGB(146, 58, 0) == bones.GetBoneColor("Fade"));

        // Each ChangeAnimation moves to the next clip and writes its name into the Text child,
        // which must match the bones' CurrentClip.
        var clips = Enumerable.Range(0, 7).Select(i =>
        {
            root.ChangeAnimation();
            Assert.Equal(label.text, bones.CurrentClip);
            return label.text;
        }).ToArray();
        // Seven distinct clips, and the eighth call wraps back to the first, so the cycle has
        // length 7.
        Assert.Equal(7, clips.Distinct().Count());
        root.ChangeAnimation();
        Assert.Equal(clips[0], label.text);
    }
}
