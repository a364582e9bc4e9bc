/*
 * Starts the application, running Form1 as its main Windows Forms window.
 */
using System;
using System.Windows.Forms;

namespace MM_Diff
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
