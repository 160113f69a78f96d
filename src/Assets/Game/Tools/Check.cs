namespace Assets.Game.Tools
{
    public static class Check
    {
        /// <summary>
        /// Compares through the engine's equality, so a destroyed object counts as null.
        /// </summary>
        public static bool IsNotNull(UnityEngine.Object obj)
        {
            return obj != null;
        }
    }
}
