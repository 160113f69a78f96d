using System;

namespace Assets.Game.Tools
{
    public static class FbHelper
    {
        /// <summary>
        /// Holds only the latest request made while logged out.
        /// </summary>
        private static Action _executeOnLogin;

        /// <summary>
        /// Runs the action at once when logged in to Facebook; otherwise logs in first and runs it
        /// only if the login succeeds.
        /// </summary>
        public static void ExecAuth(Action action)
        {
            GamePrefs.Quest.FacebookInit();
            var facebook = SPFacebook.instance;
            if (facebook.IsLoggedIn)
            {
                _executeOnLogin = null;
                action();
                return;
            }

            _executeOnLogin = action;
            // Removing before adding keeps a single subscription over repeated requests.
            facebook.OnAuthCompleteAction -= OnAuthComplete;
            facebook.OnAuthCompleteAction += OnAuthComplete;
            facebook.Login();
        }

        private static void OnAuthComplete(FBResult result)
        {
            SPFacebook.instance.OnAuthCompleteAction -= OnAuthComplete;
            var action = _executeOnLogin;
            _executeOnLogin = null;
            if (result.IsSucceeded && action != null)
            {
                action();
            }
        }
    }
}
