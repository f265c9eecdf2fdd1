namespace ConsoleHost.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;

    public class ConsoleHostTests
    {
        [Fact]
        public void TheConsoleShowsTheMainTabAndTheSettingsTab()
        {
            Environment.SetEnvironmentVariable(
                "DISKMGT_APPFOLDER_ROOT", Path.Combine(Path.GetTempPath(), "diskmgt-console-" + Guid.NewGuid().ToString("N")));
            ConsoleServices services = new ConsoleServices();

            using (Form window = services.CreateMainWindow())
            {
                window.Show();
                Application.DoEvents();
                TabPage mainPage = window.Controls.OfType<TabControl>().Single().TabPages[0];
                Assert.Equal("Disk Management", mainPage.Text);
                Assert.True(mainPage.Controls[0].Visible);

                using (Form dialog = services.CreateSettingsDialog())
                {
                    dialog.Show();
                    Application.DoEvents();
                    Assert.Equal("Disk Management", dialog.Controls.OfType<TabControl>().Single().TabPages[0].Text);
                }
            }
        }
    }
}
