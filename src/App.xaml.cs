/*
 * Runs the application only with administrator rights. At startup it checks the current Windows
 * user. If that user is not an administrator, it relaunches the same executable through the runas
 * verb and ends this process. An administrator process goes on to open Main_Index.xaml as its
 * first window.
 */
using System;
using System.Windows;
using System.Security.Principal;
using System.Diagnostics;
using System.Reflection;

namespace Wpf_App
{
    /// <summary>
    /// App.xaml 的互動邏輯
    /// </summary>
    public partial class App : Application
    {
        private void CheckAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                ProcessStartInfo psi = new ProcessStartInfo(Assembly.GetExecutingAssembly().CodeBase);
                psi.UseShellExecute = true;
                psi.Verb = "runas";
                try
                {
                    Process.Start(psi);
                }
                catch (Exception)
                {

                }
                // Exit runs whether or not the relaunch started, so declining the elevation prompt
                // also closes the app.
                Environment.Exit(0);
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            CheckAdministrator();
            base.StartupUri = new Uri("Main_Index.xaml", UriKind.RelativeOrAbsolute);
        }
    }

}
