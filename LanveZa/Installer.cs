/*
 * Adds or removes an Explorer context-menu entry for every file: an HKCR *\shell key, named by a
 * resource string, whose command runs this executable with the clicked file's path as a quoted
 * argument.
 */
using Microsoft.Win32;

using System.Windows.Forms;
using NASAPI;

namespace LanveZa
{
    class Installer
    {
        public static void Install()
        {
            using (var subKey1 = Registry.ClassesRoot.CreateSubKey(@"*\shell"))
            using (var subKey2 = subKey1.CreateSubKey(Properties.Resources.ContextMenuCreateSharedLink))
            using (var subKey3 = subKey2.CreateSubKey(@"command"))
            {
                subKey3.SetValue("", @"""" + Application.ExecutablePath + @""" ""%1""");
            }
        }
        public static void Uninstall()
        {
            Registry.ClassesRoot.DeleteSubKeyTree(@"*\shell\" + Properties.Resources.ContextMenuCreateSharedLink, false);
        }
    }
}
