using System;
using System.Windows.Forms;

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder
{
    /// <summary>
    /// The start of the desktop batch geocoder.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
        }
    }
}
