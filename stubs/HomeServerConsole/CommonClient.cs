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

        // A blank banner; the wizard draws its title over it.
        public static Image WizardTopBannerImage
        {
            get { return wizardTopBannerImage ?? (wizardTopBannerImage = new Bitmap(1, 1)); }
        }
    }
}
