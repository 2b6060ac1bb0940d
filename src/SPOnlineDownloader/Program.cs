/*
 * Enables visual styles and runs the Downloader form as the application's main window.
 */
using System;
using System.Windows.Forms;

namespace SPOnlineDownloader
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Downloader());
        }
    }
}
