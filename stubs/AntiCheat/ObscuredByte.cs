// Stand-in for the CodeStage.AntiCheat plug-in: ObscuredByte, a byte kept in memory only XOR-ed
// with a key drawn afresh on every assignment.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Each assignment, ++ and -- builds a new value whose key is drawn from 1 to 255, so an
    /// assigned byte is never stored as itself.
    /// </summary>
    [Serializable]
    public struct ObscuredByte : IEquatable<ObscuredByte>
    {
        private byte _key;
        private byte _hidden;

        private ObscuredByte(byte value)
        {
            _key = (byte)Random.Shared.Next(1, 256);
            _hidden = (byte)(value ^ _key);
        }

        private byte Value
        {
            get { return (byte)(_hidden ^ _key); }
        }

        public static implicit operator ObscuredByte(byte value)
        {
            return new ObscuredByte(value);
        }

        public static implicit operator byte(ObscuredByte value)
        {
            return value.Value;
        }

        public static ObscuredByte operator ++(ObscuredByte value)
        {
            return new ObscuredByte((byte)(value.Value + 1));
        }

        public static ObscuredByte operator --(ObscuredByte value)
        {
            return new ObscuredByte((byte)(value.Value - 1));
        }

        public bool Equals(ObscuredByte other)
        {
            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredByte other && Equals(other);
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
