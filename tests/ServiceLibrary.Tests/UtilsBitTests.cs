/*
 * Checks the Utils helpers that need no host: byte and word packing, bit extraction and lookup,
 * value-to-string pair tables, and copying between byte arrays and the DTDMODE struct.
 */
using Xunit;

namespace ServiceLibrary.Tests
{
    /// <summary>
    /// The bit and struct helpers in Utils.
    /// </summary>
    public class UtilsBitTests
    {
        [Fact]
        public void JoinsAndSplitsBits()
        {
            // Parts are given low first: MakeWord(0x34, 0x12) gives 0x1234 and MakeLong(0x5678,
            // 0x1234) gives 0x12345678. GetBits(0xABCD, 7, 4) takes bits 7 down to 4, which is the
            // C of 0xCD. 0x0A00 sets bits 9 and 11, so its lowest set bit is 0x0200 and more than
            // one bit is set.
            Assert.Equal((ushort)0x1234, Utils.MakeWord(0x34, 0x12));
            Assert.Equal(0x12345678u, Utils.MakeLong(0x5678, 0x1234));
            Assert.Equal(0xCu, Utils.GetBits(0xABCD, 7, 4));
            Assert.Equal(0x0200u, Utils.GetLSBitNumber(0x0A00));
            Assert.True(Utils.IsMultiBitSet(0x0A00));
            Assert.False(Utils.IsMultiBitSet(0x0800));
        }

        [Fact]
        public void FindsPositionsOfDevicesAndValues()
        {
            Assert.Equal(3, Utils.GetBitPosition(Utils.CUIDEVICE_DFP3));
            Assert.Equal(-1, Utils.GetBitPosition(Utils.CUIDEVICE_NULL));
            // 0x0B00 sets bits 8, 9 and 11. A bit that is not in the mask, or an empty mask, gives
            // -1.
            Assert.Equal(2, Utils.GetBitPosition(0x0200, 0x0B00));
            Assert.Equal(-1, Utils.GetBitPosition(0x0800, 0));
            Assert.Equal(2, Utils.GetBitIndexIn(0x0B00, 0x0800));
            Assert.Equal(-1, Utils.GetBitIndexIn(0x0B00, 0x0400));

            Utils.CIntStringPair[] standards = { new Utils.CIntStringPair(0, "Any"), new Utils.CIntStringPair(4, "PAL") };
            Assert.Equal(1, Utils.GetIndexOf(standards, 4));
            Assert.Equal(-1, Utils.GetIndexOf(standards, 8));
            Assert.Equal("PAL", standards[1].ToString());
            // IsSupported checks the pair's value against a mask: 4 lies in 0x0C (4 | 8) but not
            // in 0x08, and the zero value passes on a zero mask.
            Assert.True(standards[0].IsSupported(0));
            Assert.True(standards[1].IsSupported(0x0C));
            Assert.False(standards[1].IsSupported(0x08));
        }

        [Fact]
        public void ReadsADetailedTimingFromBytes()
        {
            // 1920x1080 at 148.5 MHz behind two bytes that are not part of it.
            byte[] bytes = { 0xAA, 0xBB, 0x02, 0x3A, 0x80, 0x18, 0x71, 0x38, 0x2D, 0x40, 0x58, 0x2C, 0x45, 0x00, 0x09, 0x25, 0x21, 0x00, 0x00, 0x1E };
            object buffer = new Utils.DTDMODE();
            // Offset 2 skips the two leading bytes and 18 bytes fill the struct. That is why the
            // flattened struct is bytes.Length - 2 long and ends with the last input byte.
            Utils.OffsetByteArrayToStruct(bytes, 2, 18, ref buffer);
            Utils.DTDMODE timing = (Utils.DTDMODE)buffer;
            Assert.Equal(14850, timing.wPixelClock);
            Assert.Equal(1920, timing.GetActiveWidth());
            Assert.Equal(1080, timing.GetActiveHeight());
            Assert.Equal(2200, timing.GetTotalWidth());
            Assert.Equal(1125, timing.GetTotalHeight());
            // The clock is counted in units of 10 kHz: 148,500,000 / (2200 × 1125) = 60 Hz.
            Assert.Equal(60.0, timing.GetRefreshRate(), 6);

            byte[] flat = Utils.StructToByteArray(timing);
            Assert.Equal(bytes.Length - 2, flat.Length);
            Assert.Equal(0x1E, flat[17]);
            object copy = new Utils.DTDMODE();
            Utils.ByteArrayToStruct(flat, ref copy);
            Assert.Equal(timing, (Utils.DTDMODE)copy);
            Utils.DTDMODE_Union union = new Utils.DTDMODE_Union();
            // The union reads the same 18 bytes from offset 2 and must produce an equal struct.
            union.Init(bytes, 2);
            Assert.Equal(timing, union.DTDMode);
        }
    }
}
