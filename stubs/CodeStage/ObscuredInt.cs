// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredInt (Anti-Cheat Toolkit): a plain int, kept in the serialized field hiddenValue.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        [SerializeField] private int hiddenValue;

        private ObscuredInt(int value) { hiddenValue = value; }
        /// <summary>
        /// Does nothing here, while the toolkit's version picks a new key and re-encrypts the
        /// stored value.
        /// </summary>
        public void RandomizeCryptoKey() { }
        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        public static implicit operator int(ObscuredInt value) => value.hiddenValue;
        public bool Equals(ObscuredInt other) => hiddenValue == other.hiddenValue;
        public override bool Equals(object obj) => obj is ObscuredInt o && Equals(o);
        public override int GetHashCode() => hiddenValue.GetHashCode();
        public override string ToString() => hiddenValue.ToString();
    }
}
