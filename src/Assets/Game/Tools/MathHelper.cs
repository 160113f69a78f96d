using System.Collections.Generic;
using System.Linq;

namespace Assets.Game.Tools
{
    public static class MathHelper
    {
        /// <summary>
        /// Every way to write number as a sum of parts from min to max, each way once with its
        /// parts largest first: 7 from 3 to 7 gives [7] and [4, 3].
        /// </summary>
        public static IEnumerable<int[]> ExpandNumber(int number, int min, int max)
        {
            if (number == 0)
            {
                yield return new int[0];
                yield break;
            }
            for (int part = System.Math.Min(number, max); part >= min; part--)
            {
                foreach (var rest in ExpandNumber(number - part, min, part))
                {
                    yield return new[] { part }.Concat(rest).ToArray();
                }
            }
        }
    }
}
