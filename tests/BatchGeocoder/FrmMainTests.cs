using System.Windows.Forms;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder;
using Xunit;

namespace VALREREL.ZenneLor.Tests.BatchGeocoder
{
    public class FrmMainTests
    {
        [Fact]
        public void MainWindowOpensHostsAPanelInATabAndCloses()
        {
            using (FrmMain main = new FrmMain())
            {
                main.Show();
                Form panel = new Form();
                main.AddPanel("Panel", panel);
                Application.DoEvents();

                Assert.True(main.Visible);
                Assert.Equal("Panel", main.TabControl.TabPages[0].Text);
                Assert.False(panel.TopLevel);
                Assert.Same(panel, main.TabControl.TabPages[0].Controls[0]);

                main.Close();
                Assert.True(main.IsDisposed);
            }
        }
    }
}
