namespace Assets.Game.Enums
{
    /// <summary>
    /// Типы мира
    /// </summary>
    public enum WorldTypes : byte
    {
        //Квадраты
        Candies = 1,
        //Порталы
        Portals = 2,
        //Повороты
        Turns = 3,
    }
}
