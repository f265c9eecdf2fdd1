// Host stand-in for the Windows Home Server console's client helpers
// (Microsoft.HomeServer.Common.Client): a text label, a borderless panel and the wizard banner.
namespace Microsoft.HomeServer.Common.Client
{
    using System.Drawing;
    using System.Windows.Forms;

    public class NormalText : Label
    {
    }

    public class InvisiblePanel : Panel
    {
    }

    public static class CommonImages
    {
        private static Image wizardTopBannerImage;

        // A blank banner in the console's dark blue; the wizard draws its light title over it.
        public static Image WizardTopBannerImage
        {
            get
            {
                if (wizardTopBannerImage == null)
                {
                    Bitmap banner = new Bitmap(1, 1);
                    banner.SetPixel(0, 0, Color.FromArgb(22, 48, 94));
                    wizardTopBannerImage = banner;
                }

                return wizardTopBannerImage;
            }
        }
    }
}
