// Stand-in for the CodeStage.AntiCheat plug-in: ObscuredBool, a bool kept in memory only as a
// number XOR-ed with a key drawn afresh on every assignment.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        private int _key;
        private int _hidden;

        private ObscuredBool(bool value)
        {
            _key = Random.Shared.Next(int.MinValue, int.MaxValue);
            _hidden = (value ? 1 : 0) ^ _key;
        }

        private bool Value
        {
            get { return (_hidden ^ _key) != 0; }
        }

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool(value);
        }

        public static implicit operator bool(ObscuredBool value)
        {
            return value.Value;
        }

        public bool Equals(ObscuredBool other)
        {
            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredBool other && Equals(other);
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
