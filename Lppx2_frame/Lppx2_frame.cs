/*
 * The unit class that TWinForm's static constructor names, and the program's start: it runs the
 * main window until the window closes.
 */
namespace Lppx2_frame.Units
{
    using System;
    using System.Windows.Forms;

    public class Lppx2_frame
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new global::Lppx2_frame.TWinForm());
        }
    }
}
