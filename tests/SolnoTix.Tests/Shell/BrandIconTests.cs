using System.Drawing;
using Xunit;

namespace SolnoTix.Tests.Shell
{
    /// <summary>
    /// The brand's application icon, which BrandedApplication.AppIcon reads from the packed brand resources.
    /// </summary>
    public class BrandIconTests
    {
        [Fact]
        public void TheTrayIconIsDrawnFromTheBrandIcon()
        {
            // As TaskbarIconViewModel makes its base icon and the bitmap its state icons are painted on.
            using (var icon = new Icon(SolnoTix.BrandingResources.Resources.icon, 16, 16))
            using (var bitmap = icon.ToBitmap())
            {
                Assert.Equal(new Size(16, 16), bitmap.Size);
            }
        }
    }
}
