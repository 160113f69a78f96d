using CodeStage.AntiCheat.ObscuredTypes;
using Assets.Game.Enums;

namespace Assets.Game.Scenes.Play.Contracts
{
    /// <summary>
    /// Информация о запасе ходов
    /// </summary>
    public struct EnergyInfo  
    {
        /// <summary>
        /// Count is an ObscuredUInt, so it is never negative and is kept obscured in memory.
        /// </summary>
        public EnergyType Type;
        public ObscuredUInt Count;
    }
}
