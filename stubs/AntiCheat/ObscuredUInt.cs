// Stand-in for the CodeStage.AntiCheat plug-in: ObscuredUInt, a uint kept in memory only XOR-ed
// with a key drawn afresh on every assignment.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// The key is a random int cast to uint, so negative draws give keys above int.MaxValue.
    /// Equality and hashing compare decoded values, so copies with different keys are equal.
    /// </summary>
    [Serializable]
    public struct ObscuredUInt : IEquatable<ObscuredUInt>
    {
        private uint _key;
        private uint _hidden;

        private ObscuredUInt(uint value)
        {
            _key = (uint)Random.Shared.Next(int.MinValue, int.MaxValue);
            _hidden = value ^ _key;
        }

        private uint Value
        {
            get { return _hidden ^ _key; }
        }

        public static implicit operator ObscuredUInt(uint value)
        {
            return new ObscuredUInt(value);
        }

        public static implicit operator uint(ObscuredUInt value)
        {
            return value.Value;
        }

        public static ObscuredUInt operator ++(ObscuredUInt value)
        {
            return new ObscuredUInt(value.Value + 1);
        }

        public static ObscuredUInt operator --(ObscuredUInt value)
        {
            return new ObscuredUInt(value.Value - 1);
        }

        public bool Equals(ObscuredUInt other)
        {
            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredUInt other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
