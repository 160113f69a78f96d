/*
 * Hosts the bonus wheel and shows or hides its buttons around a spin. Refresh sets the wheel to a
 * random start angle. TurnButton hides itself and the back button and starts the wheel, and
 * OnWheelStarted then shows StopButton. StopButton hides itself and starts the slowdown, and
 * OnWheelStopped brings back the turn and back buttons.
 */
using Assets.Game.Controls;
using Assets.Game.Scenes.LevelMap.Controls;
using Assets.Game.Tools;

namespace Assets.Game.Scenes.LevelMap
{
    public class WheelFrame : FrameBase
    {
        public override void Refresh()
        {
            Cache.FromCache<BonusWheel>("BonusWheel").Init(Rand.Next(0, 360));
        }

        public override void OnEvent(string eventName)
        {
            switch (eventName)
            {
                case BonusWheel.OnWheelStopped:
                    Cache.FromTransform("TurnButton").gameObject.SetActive(true);
                    Cache.FromTransform("BackButton").gameObject.SetActive(true);
                    break;
                case BonusWheel.OnWheelStarted:
                    Cache.FromTransform("StopButton").gameObject.SetActive(true);
                    break;
            }
        }

        public override void ButtonClick(UnityEngine.GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "TurnButton":
                    GooglePlayAnalitics.TurnRoulet();
                    // Rand.Next(30, 70) divided by 1000 gives a deceleration of a few hundredths
                    // of a degree per step, for example 50 becomes 0.05, so each spin stops after
                    // a different number of steps.
                    Cache.FromCache<BonusWheel>("BonusWheel").TurnWheel(Rand.Next(30, 70) / 1000f);
                    buttonObject.SetActive(false);
                    Cache.FromTransform("BackButton").gameObject.SetActive(false);
                    break;
                case "StopButton":
                    Cache.FromCache<BonusWheel>("BonusWheel").StopWheel();
                    buttonObject.SetActive(false);
                    break;
                case "BackButton":
                    Hide();
                    ShowFrame<MainFrame>();
                    break;
            }
        }
    }
}
