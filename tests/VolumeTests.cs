using Nova.DrataVik.TC;
using Xunit;

namespace Tests
{
    public class VolumeTests
    {
        [Fact]
        public void VolumeSetIsReadBack()
        {
            // Setting 50 must report success and read back exactly, with no rounding.
            Assert.True(MainVolumnControl.SetVolume(50));
            Assert.Equal(50, MainVolumnControl.GetVolume());
        }
    }
}
