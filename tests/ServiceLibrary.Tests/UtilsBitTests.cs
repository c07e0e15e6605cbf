using ServiceLibrary;
using Xunit;

namespace ServiceLibrary.Tests
{
    public class UtilsBitTests
    {
        [Fact]
        public void MakeWordAndMakeLongJoinHalves()
        {
            Assert.Equal((ushort)0x1234, Utils.MakeWord(0x34, 0x12));
            Assert.Equal(0x12345678u, Utils.MakeLong(0x5678, 0x1234));
            Assert.Equal(0xCu, Utils.GetBits(0xABCD, 7, 4));
        }
    }
}
