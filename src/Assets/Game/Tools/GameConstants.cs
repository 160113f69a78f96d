/*
 * Turns a touch into a move. A screen point is mapped into a RectTransform's local space, two such
 * points give a unit axis vector, and that vector gives a CandyDirection. Prefs returns the fixed
 * key names for the levels and the selected level.
 */
using Assets.Game.Enums;
using UnityEngine;

namespace Assets.Game.Tools
{
    /// <summary>
    /// Constants and conversions shared by the frames: swipe geometry and preference keys.
    /// </summary>
    public static class GameConstants
    {
        public static class Vectors
        {
            /// <summary>
            /// A swipe shorter than this, in the transform's own units, has no direction.
            /// </summary>
            public const float MinSlideLength = 10f;

            public static Vector2 ConvertToTransformPosition(RectTransform transform, Vector2 screenPosition)
            {
                // The Vector2 is widened with z = 0, and the result's z is dropped on return.
                return transform.InverseTransformPoint(screenPosition);
            }

            public static Vector2 ToDirection(Vector2 start, Vector2 end)
            {
                var delta = end - start;
                // The swipe is ignored only when both components are short, so one long component
                // is enough: (3, 12) still counts.
                if (Mathf.Abs(delta.x) < MinSlideLength && Mathf.Abs(delta.y) < MinSlideLength)
                {
                    return Vector2.zero;
                }
                // A tie goes to the horizontal axis, so (12, -12) gives (1, 0), while (4, 15)
                // gives (0, 1).
                if (Mathf.Abs(delta.x) >= Mathf.Abs(delta.y))
                {
                    return new Vector2(Mathf.Sign(delta.x), 0);
                }
                return new Vector2(0, Mathf.Sign(delta.y));
            }

            public static CandyDirection ToCandyDirection(Vector2 direction)
            {
                // x is checked first, so a vector with both components set maps to Right or Left,
                // and a zero vector maps to None.
                if (direction.x > 0) return CandyDirection.Right;
                if (direction.x < 0) return CandyDirection.Left;
                if (direction.y > 0) return CandyDirection.Top;
                if (direction.y < 0) return CandyDirection.Bottom;
                return CandyDirection.None;
            }
        }

        public static class Prefs
        {
            public static string GetLevelsName()
            {
                return "Levels";
            }

            public static string GetSelectedLevelName()
            {
                return "SelectedLevel";
            }
        }
    }
}
