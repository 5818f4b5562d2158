/*
 * Enables visual styles and runs mainForm on an STA thread until the form closes.
 */
using System;
using System.Windows.Forms;

namespace TBOX_OBD_Tool
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new mainForm());
        }
    }
}
