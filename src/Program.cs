/*
 * Entry point: sets Windows Forms rendering defaults, which must happen before any form exists,
 * then runs FormZWGL until it closes.
 */
using System;
using System.Windows.Forms;

namespace DaltaRia
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：指纹管理。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormZWGL());
        }
    }
}
