namespace Assets.Game.Enums
{
    /// <summary>
    /// Tri-state value whose default zero reads as None, distinct from Enable and Disable.
    /// </summary>
    public enum EnableStates : byte
    {
        None = 0,
        Enable = 1,
        Disable = 2,
    } 
}
