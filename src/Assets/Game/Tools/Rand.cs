namespace Assets.Game.Tools
{
    /// <summary>
    /// One shared random source, so calls in quick succession do not repeat a seed.
    /// </summary>
    public static class Rand
    {
        private static readonly System.Random Random = new System.Random();

        /// <summary>
        /// A number from minValue up to, but not including, maxValue.
        /// </summary>
        public static int Next(int minValue, int maxValue)
        {
            return Random.Next(minValue, maxValue);
        }
    }
}
