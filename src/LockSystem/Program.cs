/*
 * Runs the Windows Forms message loop until the Main form closes.
 */
using System;
using System.Windows.Forms;

namespace LockSystem
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Main());
        }
    }
}
