using System;
using System.Threading;
using System.Windows.Forms;

namespace LanveZaTests
{
    public static class TrayTests
    {
        // Closed as the program closes it (the icon hidden), after Mono has closed the balloon by a
        // timer of the form's thread; left open, icon and balloon fail when finalized.
        public static void Close(Form tray)
        {
            for (var until = DateTime.Now.AddSeconds(2); DateTime.Now < until; Thread.Sleep(50))
            {
                Application.DoEvents();
            }
            tray.Close();
            Application.DoEvents();
        }
    }
}
