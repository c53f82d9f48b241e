// Replacement for ScottGarland's BigInteger class, written for this project; the arithmetic is handed
// to System.Numerics.BigInteger.
namespace ScottGarland
{
    public struct BigInteger
    {
        readonly System.Numerics.BigInteger value;

        BigInteger(System.Numerics.BigInteger value) { this.value = value; }
        public BigInteger(string digits) { value = System.Numerics.BigInteger.Parse(digits); }

        public static implicit operator BigInteger(int v) { return new BigInteger(v); }
        public static implicit operator BigInteger(long v) { return new BigInteger(v); }
        public static implicit operator BigInteger(ulong v) { return new BigInteger(v); }

        public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.value + b.value); }
        public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.value - b.value); }
        public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.value * b.value); }
        public static bool operator <(BigInteger a, BigInteger b) { return a.value < b.value; }
        public static bool operator >(BigInteger a, BigInteger b) { return a.value > b.value; }
        public static bool operator <=(BigInteger a, BigInteger b) { return a.value <= b.value; }
        public static bool operator >=(BigInteger a, BigInteger b) { return a.value >= b.value; }

        /// <summary>-1, 0 or 1 as a is less than, equal to or greater than b.</summary>
        public static int Compare(BigInteger a, BigInteger b) { return System.Math.Sign(a.value.CompareTo(b.value)); }

        public override string ToString() { return value.ToString(); }
    }
}
