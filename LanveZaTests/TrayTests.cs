using System;
using System.Threading;
using System.Windows.Forms;

namespace LanveZaTests
{
    public static class TrayTests
    {
        // Mono closes a balloon by a timer of the form's thread; left open, it fails at unload.
        public static void LetTheBalloonClose()
        {
            for (var until = DateTime.Now.AddSeconds(2); DateTime.Now < until; Thread.Sleep(50))
            {
                Application.DoEvents();
            }
        }
    }
}
