/*
 * Handles the end-of-game frame's buttons. MenuButton shows the loading panel and opens the menu
 * scene in its show callback, and any other button name is ignored.
 */
using System;
using Assets.Game.Controls;
using Assets.Game.Tools;
using UnityEngine;
using GameObject = UnityEngine.GameObject;
using Object = UnityEngine.Object;

namespace Assets.Game.Scenes.Play.SubFrames
{
    public class EndGameFrame : FrameBase
    {
        public override void ButtonClick(GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "MenuButton":

                    var panel = ShowFrame<LoadingPanelFrame>();

                    panel.ShowPannel(() =>
                        {
                            SceneSelector.OpenMenuScene();
                        });

                    break;
            }
        }
    }
}
