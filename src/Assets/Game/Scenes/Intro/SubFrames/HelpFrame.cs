/*
 * Closes this frame with Hide on either the back event or a click on its BackButton.
 */
using System;
using UnityEngine;
using Assets.Game.Contracts;
using Assets.Game.Controls;
using Assets.Game.Enums;
using Assets.Game.Scenes.Play;
using Assets.Game.Tools;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.Game.Scenes.Intro.SubFrames
{
    public class HelpFrame : FrameBase
    {

        public override void OnEvent(string eventName)
        {
            switch (eventName)
            {
                case "BackButton":
                    Hide();
                    break;
            }
        }

        public override void ButtonClick(GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "BackButton":
                    Hide();
                    break;
            }
        }
    }
}
