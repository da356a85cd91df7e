// Stand-in for the Anti-Cheat Toolkit's obscured types: each holds its value, with the conversions and
// operators the game's scripts use. The toolkit's in-memory masking is not reproduced.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        private readonly int value;

        private ObscuredInt(int value) { this.value = value; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt obscured) { return obscured.value; }

        public static ObscuredInt operator +(ObscuredInt a, ObscuredInt b) { return new ObscuredInt(a.value + b.value); }
        public static ObscuredInt operator -(ObscuredInt a, ObscuredInt b) { return new ObscuredInt(a.value - b.value); }
        public static ObscuredInt operator ++(ObscuredInt a) { return new ObscuredInt(a.value + 1); }

        public override string ToString() { return value.ToString(); }
    }

    public struct ObscuredBool
    {
        private readonly bool value;

        private ObscuredBool(bool value) { this.value = value; }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool obscured) { return obscured.value; }
    }

    public struct ObscuredDecimal
    {
        private readonly decimal value;

        private ObscuredDecimal(decimal value) { this.value = value; }

        public static implicit operator ObscuredDecimal(decimal value) { return new ObscuredDecimal(value); }
        public static implicit operator decimal(ObscuredDecimal obscured) { return obscured.value; }
    }

    public sealed class ObscuredString
    {
        private readonly string value;

        private ObscuredString(string value) { this.value = value; }

        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
        public static implicit operator string(ObscuredString obscured) { return obscured == null ? null : obscured.value; }
    }
}

// The game imports this namespace without using a type of it; a namespace exists only through a type.
namespace CodeStage.AntiCheat.Examples
{
    internal static class Placeholder
    {
    }
}
