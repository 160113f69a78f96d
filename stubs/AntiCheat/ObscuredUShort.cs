// Stand-in for the CodeStage.AntiCheat plug-in: ObscuredUShort, a ushort kept in memory only XOR-ed
// with a key drawn afresh on every assignment.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Keys run from 1 to 65535, so an assigned value is never stored as itself; ++ and -- decode,
    /// step and re-key in one go.
    /// </summary>
    [Serializable]
    public struct ObscuredUShort : IEquatable<ObscuredUShort>
    {
        private ushort _key;
        private ushort _hidden;

        private ObscuredUShort(ushort value)
        {
            _key = (ushort)Random.Shared.Next(1, 65536);
            _hidden = (ushort)(value ^ _key);
        }

        private ushort Value
        {
            get { return (ushort)(_hidden ^ _key); }
        }

        public static implicit operator ObscuredUShort(ushort value)
        {
            return new ObscuredUShort(value);
        }

        public static implicit operator ushort(ObscuredUShort value)
        {
            return value.Value;
        }

        public static ObscuredUShort operator ++(ObscuredUShort value)
        {
            return new ObscuredUShort((ushort)(value.Value + 1));
        }

        public static ObscuredUShort operator --(ObscuredUShort value)
        {
            return new ObscuredUShort((ushort)(value.Value - 1));
        }

        public bool Equals(ObscuredUShort other)
        {
            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredUShort other && Equals(other);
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
