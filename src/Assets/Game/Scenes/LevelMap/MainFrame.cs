/*
 * Main menu frame. Refresh keeps the screen awake and fits the main orthographic camera to the
 * screen, and the buttons lead to the worlds view or straight into play.
 */
using Assets.Game.Controls;
using Assets.Game.Tools;
using UnityEngine;
using System;

namespace Assets.Game.Scenes.LevelMap
{
    public class MainFrame : FrameBase
    {
        public override void Refresh()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            Camera cam = Camera.main;
            // Orthographic size is half the visible height in world units, so on a 1080x1920
            // portrait screen it becomes 960 and one unit spans one pixel vertically.
            int halfBigSizeSide = Math.Max(Screen.height, Screen.width) / 2;
            cam.orthographicSize = halfBigSizeSide;

            cam.transform.localPosition = new Vector3(0f, 0f, -1f);

            string selectedLevelDescr = (GamePrefs.Levels.SelectedLevel + 1).ToString();
            if (selectedLevelDescr.Length < 2) selectedLevelDescr = "0" + selectedLevelDescr;
        }

        public override void ButtonClick(UnityEngine.GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "LevelsButton":
                    Hide();
                    ShowFrame<WorldsFrame>();
                    break;
                case "PlayButton":
                    SceneSelector.OpenPlayScene();
                    break;
            }
        }
    }
}
