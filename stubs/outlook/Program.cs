// The Outlook stand-in's start (exe OutlookHost): opens the explorer with the add-in loaded in it.
using System;
using System.Windows.Forms;

namespace OutlookHost
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(HostApplication.Start().FirstExplorer);
        }
    }
}
