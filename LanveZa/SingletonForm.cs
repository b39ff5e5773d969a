/*
 * ShowSingleDialog keeps one form per type: a new centered form is made only when none exists or
 * the last one was disposed, and otherwise nothing happens.
 */
using System.Windows.Forms;

namespace LanveZa
{
    public class SingletonForm<Sub> : Form where Sub : Form, new()
    {
        static Sub singletonForm;

        public static void ShowSingleDialog()
        {
            if (singletonForm == null || singletonForm.IsDisposed)
            {
                singletonForm = new Sub();
                singletonForm.StartPosition = FormStartPosition.CenterScreen;
                singletonForm.Show();
            }
        }
    }
}
