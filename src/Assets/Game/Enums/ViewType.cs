/*
 * Views numbered 0 to 9, Intro first and Pause last; the default zero is Intro.
 */
namespace Assets.Game.Enums
{
    public enum ViewType
    {
         Intro = 0,
         Play = 1,
         SelectLevel = 2,
         Store = 3,
         InnerStore = 4,
         Roulet = 5,
         Settings = 6,
         Hearts = 7,
         Quests = 8,
         Pause = 9,
     }
}
