using UnityEngine;

namespace Assets.Game.Tools
{
    /// <summary>
    /// Loads the game's scenes by name.
    /// </summary>
    public static class SceneSelector
    {
        public const string LevelMapScene = "LevelMap";
        public const string PlayScene = "PlayScene";
        public const string MenuScene = "Menu";

        /// <summary>
        /// False until the level map has been opened once, so the loading panel is hidden only
        /// when the map is entered again.
        /// </summary>
        public static bool IsNotFirstOpen;

        public static void OpenMenuScene()
        {
            Application.LoadLevel(MenuScene);
        }

        public static void OpenLevelMapScene()
        {
            Application.LoadLevel(LevelMapScene);
        }

        public static void OpenPlayScene()
        {
            Application.LoadLevel(PlayScene);
        }
    }
}
