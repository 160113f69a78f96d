namespace Assets.Game.Enums
{
    /// <summary>
    /// Свойства конфет
    /// </summary>
    public enum CandyType : byte
    {
        /// <summary>
        /// Min and Max alias Type1 and Type7, so the colour range is 2..8 inclusive and excludes
        /// None and Field.
        /// </summary>
        None = 0,
        Field = 1,
        Type1 = 2,
        Type2 = 3,
        Type3 = 4,
        Type4 = 5,
        Type5 = 6,
        Type6 = 7,
        Type7 = 8,
        Min = 2,
        Max = 8,
        Resources = 220, //сокровища, то, что надо набирать в уровне
        /// <summary>
        /// Arrow kinds sit at 236-239 and special kinds near the top of the byte range, apart from
        /// the colours.
        /// </summary>
        BottopRightArrow = 236,
        LeftBottomArrow = 237,
        LeftTopArrow = 238,
        TopRightArrow = 239,
        Wormhole = 254,
        //Только для обработки фигур
        Frozen = 255
    }
}
