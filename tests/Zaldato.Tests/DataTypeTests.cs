using System;
using SPSTypes;
using Xunit;
using Zaldato.Model.ProcessData;
using Zaldato.XML.ProssesData;

namespace Zaldato.Tests
{
    public class SignalTypeTests
    {
        [Fact]
        public void ValuesGoFromBytesToTextInEachBaseAndBack()
        {
            var word = SignalType.ToObject(SignalDataType.unsigned16, new byte[] { 0x1F, 0x00 });

            Assert.Equal((ushort)31, word);
            Assert.Equal("0x001F", SignalType.ToString(SignalDataType.unsigned16, word, SignalDisplayMode.hex));
            Assert.Equal("0000000000011111", SignalType.ToString(SignalDataType.unsigned16, word, SignalDisplayMode.bin));
            Assert.Equal("037", SignalType.ToString(SignalDataType.unsigned16, word, SignalDisplayMode.oct));
            Assert.Equal("31", SignalType.ToString(SignalDataType.unsigned16, word, SignalDisplayMode.dec));
            Assert.Equal("1f", SignalType.ToString(SignalDataType.unsigned16, word, SignalDisplayMode.hex, false));
            Assert.Equal(word, SignalType.ToObject(SignalDataType.unsigned16, "1F", SignalDisplayMode.hex));
            Assert.Equal(new byte[] { 0x1F, 0x00 }, SignalType.GetBytes(word));
            Assert.Equal("18446744073709551615", SignalType.ToString(SignalDataType.unsigned64, ulong.MaxValue, SignalDisplayMode.dec));
        }

        [Fact]
        public void OddWidthValuesKeepTheirWidthInText()
        {
            var int24 = SignalType.ToObject(SignalDataType.signed24, new byte[] { 0xFF, 0xFF, 0xFF });

            Assert.IsType<Int24>(int24);
            Assert.Equal("-1", SignalType.ToString(SignalDataType.signed24, int24, SignalDisplayMode.dec));
            Assert.Equal("0xFFFFFF", SignalType.ToString(SignalDataType.signed24, int24, SignalDisplayMode.hex));
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF }, SignalType.GetBytes(int24));
            Assert.Null(SignalType.ToObject(SignalDataType.signed24, new byte[] { 0xFF, 0xFF }));

            var error = Assert.Throws<Exception>(() => SignalType.ToObject(SignalDataType.unsigned8, "256", SignalDisplayMode.dec));
            Assert.Contains("Range: min = 0 max = 255.", error.Message);
        }

        [Fact]
        public void EveryTypeHasItsLengthAndByteForm()
        {
            Assert.Equal(4u, SignalDataType.real32.Length());
            Assert.Equal(3u, SignalDataType.unsigned24.Length());
            Assert.Equal(0u, SignalDataType.wstring.Length());
            Assert.True(SignalDataType.real32.IsSigned());
            Assert.False(SignalDataType.dword.IsSigned());
            Assert.True(SignalType.IsSPSType(SignalDataType.unsigned56));
            Assert.False(SignalType.IsSPSType(SignalDataType.signed16));

            var real = BitConverter.GetBytes(1.5f);
            Assert.Equal(1.5f, SignalType.ToObject(SignalDataType.real32, real));
            Assert.Equal(real, SignalType.GetBytes(1.5f));

            var signed64 = SignalType.ToObject(SignalDataType.signed64, "-2", SignalDisplayMode.dec);
            Assert.Equal(BitConverter.GetBytes(-2L), SignalType.GetBytes(signed64));

            Assert.Equal("41-42", SignalType.ToObject(SignalDataType.wstring, new byte[] { 0x41, 0x42 }));
            Assert.Equal("AB", SignalType.ToObject(SignalDataType.wstring, "AB", SignalDisplayMode.dec));
            Assert.Throws<Exception>(() => SignalType.GetBytes(true));
        }

        [Fact]
        public void BitsAreSetClearedAndReadByOffset()
        {
            Assert.Equal(0x08, SignalType.SetBit(0x00, 3, true));
            Assert.Equal(0x0E, SignalType.SetBit(0x0F, 0, false));
            Assert.True(SignalType.isBitSet(0x0A, 1));
            Assert.False(SignalType.isBitSet(0x0A, 2));
            Assert.Equal(true, SignalType.ToObject(SignalDataType.bit, new byte[] { 0x08 }, 3));
        }
    }

    public class SPSTypeTests
    {
        [Fact]
        public void SignedTypesExtendTheirTopBit()
        {
            var signed = new Int24();
            var unsigned = new UInt24();
            Assert.True(signed.SetFromBytes(new byte[] { 0x00, 0x00, 0x80 }));
            Assert.True(unsigned.SetFromBytes(new byte[] { 0x00, 0x00, 0x80 }));
            Assert.False(signed.SetFromBytes(new byte[] { 0x00, 0x00 }));

            Assert.Equal("-8388608", signed.ToString(10));
            Assert.Equal("8388608", unsigned.ToString(10));
            Assert.Equal("800000", signed.ToString(16));
            Assert.Equal("40000000", signed.ToString(8));
        }

        [Fact]
        public void HexIsStoredAsTwosComplementWhileDecimalIsRangeChecked()
        {
            var int8 = new Int8();

            Assert.True(int8.SetFromString("ff", 16));
            Assert.Equal("-1", int8.ToString(10));
            Assert.Equal("11111111", int8.ToString(2));
            Assert.Equal("377", int8.ToString(8));

            Assert.True(int8.SetFromString("-128", 10));
            Assert.Equal(new byte[] { 0x80 }, int8.GetBytes());
            var error = Assert.Throws<Exception>(() => int8.SetFromString("128", 10));
            Assert.Contains("Range: min = -128 max = 127.", error.Message);
            Assert.Throws<Exception>(() => int8.SetFromString("1ff", 16));
            Assert.Throws<Exception>(() => int8.SetFromString("x", 10));
            Assert.Equal(new byte[] { 0x80 }, int8.GetBytes());
        }

        [Fact]
        public void EqualityHoldsOnlyWithinOneType()
        {
            var a = new Int40();
            var b = new Int40();
            var other = new UInt40();
            a.SetFromString("-5", 10);
            b.SetFromBytes(a.GetBytes());
            other.SetFromBytes(a.GetBytes());

            Assert.True(a == b);
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            Assert.False(a.Equals(other));
            Assert.True(a != other);
            Assert.False(a == null);
        }
    }
}
