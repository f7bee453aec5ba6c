// Stand-in for CodeStage Anti-Cheat Toolkit's obscured types: plain value holders with the conversions the game uses.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        readonly int _value;

        ObscuredInt(int value) { _value = value; }

        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        /// <summary>
        /// Reads check nothing here, unlike the toolkit, whose type reports tampered values to its
        /// detector.
        /// </summary>
        public static implicit operator int(ObscuredInt value) => value._value;
        public override string ToString() => _value.ToString();
    }

    public sealed class ObscuredString
    {
        readonly string _value;

        ObscuredString(string value) { _value = value; }

        public static implicit operator ObscuredString(string value) => value == null ? null : new ObscuredString(value);
        public static implicit operator string(ObscuredString value) => value?._value;
        public override string ToString() => _value;
    }
}
