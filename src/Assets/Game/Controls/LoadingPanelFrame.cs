using System;
using System.Collections;
using UnityEngine;

namespace Assets.Game.Controls
{
    /// <summary>
    /// The panel that covers a scene change: it is shown before a scene is left and hidden once
    /// the next one is up.
    /// </summary>
    public class LoadingPanelFrame : FrameBase
    {
        public float FadeSeconds = 0.3f;

        /// <summary>
        /// Runs the action once the panel is shown.
        /// </summary>
        public void ShowPannel(Action action)
        {
            StartCoroutine(AfterFade(action));
        }

        /// <summary>
        /// Hides the panel and then runs the action.
        /// </summary>
        public void HidePannel(Action action = null)
        {
            StartCoroutine(AfterFade(() =>
            {
                Hide();
                if (action != null)
                {
                    action();
                }
            }));
        }

        private IEnumerator AfterFade(Action action)
        {
            yield return new WaitForSeconds(FadeSeconds);
            action();
        }
    }
}
