namespace Assets.Game.Enums
{
    /// <summary>
    /// Distinguishes move-based from time-based energy, with Move as the default zero.
    /// </summary>
    public enum EnergyType
    {
        Move = 0,
        Time = 1,
    }
}
