using System;
using System.Windows.Forms;
using BrameLix;
using BrameLix.LMS;
using LorbeNia.DBTyp.Forms;

namespace DBTyp
{
    /// <summary>
    /// The desktop program: the licence check first; without a valid licence it shows the licence
    /// message and stops, and it stops as well when the licence server's answer says SHUTDOWN
    /// (that message was shown already); otherwise the splash screen, then the main window.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            LicenseHandling licence = new LicenseManagement().SoftwareActivation();
            if (!licence.Valid)
            {
                LicenseManagement.KillApp();
                return;
            }
            if (licence.LicensingResponse != null && licence.LicensingResponse.ResponseCommand == ResponseCommand.SHUTDOWN)
                return;

            SplashScreen splash = SplashScreen.Current;
            splash.ShowSplashScreen();
            splash.SetStatus = "Loading...";
            VALRETECMainForm mainForm = new VALRETECMainForm();
            splash.CloseSplashScreen();
            Application.Run(mainForm);
        }
    }
}
