/*
 * Starts the Windows Forms application with visual styles and default GDI+ text rendering, running
 * FrmMain as the main window.
 */
using System;
using System.Windows.Forms;

namespace BMS_Upgrade
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
        }
    }
}
