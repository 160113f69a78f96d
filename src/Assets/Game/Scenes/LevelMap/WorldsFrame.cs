/*
 * Worlds menu. Each of the five world buttons opens the same LevelsFrame and marks it with
 * FromWorld so that its back button returns here, while this frame's back button goes to the main
 * menu.
 */
using Assets.Game.Controls;

namespace Assets.Game.Scenes.LevelMap
{
    public class WorldsFrame : FrameBase
    {
        public override void Refresh()
        { }

        public override void ButtonClick(UnityEngine.GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "WorldButton_1":
                case "WorldButton_2":
                case "WorldButton_3":
                case "WorldButton_4":
                case "WorldButton_5":
                    Hide();
                    ShowFrame<LevelsFrame>().FromWorld();
                    break;
                case "BackButton":
                    Hide();
                    ShowFrame<MainFrame>();
                    break;
            }
        }
    }
}
