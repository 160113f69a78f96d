/*
 * Candy animation states 0 to 6; MaxRandomAnimation is 2, the same value as Reel, so Look, Wink
 * and Reel span 0 to 2.
 */
namespace Assets.Game.Scenes.Play.Enums
{
    /// <summary>
    /// Состояние анимации конфеты
    /// </summary>
    public enum CandyAnimationType
    {
        Look = 0,
        Wink = 1,
        Reel = 2,
        Shake = 3,
        Stand = 4,
        Jamp = 5,
        Blast = 6,

        MaxRandomAnimation = 2
    }
}
