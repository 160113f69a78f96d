// Stand-in for the CodeStage.AntiCheat plug-in: ObscuredInt, an int kept in memory only XOR-ed
// with a key drawn afresh on every assignment.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Equality, hashing and text all go through the decoded value, so two copies holding the same
    /// int under different keys compare equal.
    /// </summary>
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        private int _key;
        private int _hidden;

        private ObscuredInt(int value)
        {
            _key = Random.Shared.Next(int.MinValue, int.MaxValue);
            _hidden = value ^ _key;
        }

        private int Value
        {
            get { return _hidden ^ _key; }
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.Value;
        }

        public static ObscuredInt operator ++(ObscuredInt value)
        {
            return new ObscuredInt(value.Value + 1);
        }

        public static ObscuredInt operator --(ObscuredInt value)
        {
            return new ObscuredInt(value.Value - 1);
        }

        public bool Equals(ObscuredInt other)
        {
            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt other && Equals(other);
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
