using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace LanveZa
{
  class Util
  {
    internal class NativeMethods
    {
      [DllImport("mpr.dll", CharSet = CharSet.Unicode, SetLastError = true)]
      public static extern int WNetGetConnection(
        [MarshalAs(UnmanagedType.LPWStr)] string localName,
        [MarshalAs(UnmanagedType.LPWStr)] StringBuilder remoteName,
            ref int length);
    }

    public static string CvtDrivePathtoUNC(string path)
    {
      try
      {
        string drive = Path.GetPathRoot(path);
        // GetPathRoot gives "Z:\" for drive paths. A root without a colon (a UNC or relative path)
        // is returned unchanged.
        if (!drive.Contains(@":"))
        {
          return path;
        }

        // ネットワークドライブ指定の場合
        drive = drive.Replace(@"\", "");
        StringBuilder uncformat = new StringBuilder(1024);
        // The same 1024 is the buffer capacity and the length passed in characters.
        int length = 1024;

        // A local or unmapped drive has no connection (a non-zero result): its path stays as it is.
        if (NativeMethods.WNetGetConnection(drive, uncformat, ref length) != 0)
        {
          return path;
        }

        // For example, "Z:\docs\a.txt" with Z: mapped to \\nas\share becomes
        // "\\nas\share\docs\a.txt".
        return path.Replace(drive, uncformat.ToString());
      }
      catch (Exception ex)
      {
        EventLog.WriteError(ex);
        // Callers receive null on any failure.
        return null;
      }
    }

    /// <summary>
    /// Opens a URL or a folder through the shell. Where the runtime cannot (Mono has no shell
    /// execute), xdg-open gets it, its backslashes turned into slashes.
    /// </summary>
    public static void ShellOpen(string target)
    {
      try
      {
        System.Diagnostics.Process.Start(target);
      }
      catch (System.ComponentModel.Win32Exception)
      {
        System.Diagnostics.Process.Start("xdg-open", "\"" + target.Replace(@"\", "/") + "\"");
      }
    }

    /// <summary>
    /// バージョン定義ファイルのバージョン文字列を取得
    /// 
    /// </summary>
    /// <param name="versionFile"></param>
    /// <returns></returns>
    public static string GetVersionStringFromFile(string versionFile)
    {
      string versionstring = "";

      try
      {
        string line = "";
        using (StreamReader sr = new StreamReader(versionFile))
        {
          line = sr.ReadLine();
          var split = line.Split('.');
          if (split.Length <= 2)
          {
            versionstring = line;
          }
          else
          {
            versionstring = split[0] + @"." + split[1] + split[2];
          }
        }
      }
      catch (Exception ex)
      {
        EventLog.WriteError(ex);
      }
      return versionstring;
    }
  }
}
