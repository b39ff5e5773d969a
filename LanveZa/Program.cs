/*
 * Starts the tray program through IPCManager.LaunchAsEach, which is handed a SharedObject type and
 * two entry points. Server loads settings, attaches the shared object's callbacks to a TrayForm,
 * marks it prepared and runs the form until it closes, then saves settings. Client waits for that
 * flag and turns its first command-line argument into one of three things: a close command, an
 * install or uninstall command, or a file path sent to the form.
 */
using LanveZa.Properties;
using LanveZa.Register;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace LanveZa
{
  static class Program
  {
    private static readonly string channelName = Application.CompanyName;
    private static readonly string dataName = Application.ProductName;

    /// <summary>
    /// サーバー側の処理
    /// 
    /// </summary>
    public static void Server(SharedObject sharedObject)
    {
      var args = Environment.GetCommandLineArgs();
      var filePath = args.Length > 1 ? args[1] : null;

      // タスクトレイアプリ起動
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      using (var form = new TrayForm())
      {
        Model.GetInstance.LoadSettings();
        // A path given to this launch is not handled here. The executable is started again with
        // it, quoted so that a path with spaces stays one argument.
        if (filePath != null)
        {
          // 初回呼び出し分
          Process.Start(Application.ExecutablePath, "\"" + filePath + "\"");
        }

        sharedObject.onMessage += form.OnFilePathReceived;
        sharedObject.onClose += form.Close;
        // Set only after both callbacks are attached, so a client that sees isPrepared finds them
        // in place.
        sharedObject.isPrepared = true;
        Application.Run(form);
        Model.GetInstance.SaveSettings();
        sharedObject.onClose -= form.Close;
        sharedObject.onClose = null; // 開放(大事)
      }
    }

    /// <summary>
    /// クライアント側の処理
    /// 
    /// </summary>
    /// <param name="sharedObject"></param>
    public static void Client(SharedObject sharedObject)
    {
      var args = Environment.GetCommandLineArgs();
      var message = args.Length > 1 ? args[1] : null;

      // Polls at most 50 times at 100 ms, about five seconds. If the flag never comes it goes on
      // anyway, and the null checks below skip absent callbacks.
      for (int i = 0; i < 50 && sharedObject != null && !sharedObject.isPrepared; i++)
      {
        System.Threading.Thread.Sleep(100);
      }

      if (sharedObject == null)
      {
        return;
      }

      if (message != null)
      {
        if (message == "/Close")
        {
          if (sharedObject.onClose != null)
          {
            sharedObject.onClose();
          }
        }
        else if (message == "/Install")
        {
          if (sharedObject.onClose != null)
          {
            sharedObject.onClose();
          }
          // /Install and /Uninstall first close the running form, then run the installer step and
          // log it.
          Installer.Install();
          EventLog.WriteInfo("Install");
        }
        else if (message == "/Uninstall")
        {
          if (sharedObject.onClose != null)
          {
            sharedObject.onClose();
          }
          Installer.Uninstall();
          EventLog.WriteInfo("Uninstall");
        }
        else
        {
          // サーバーにファイルパスを送る
          message = Util.CvtDrivePathtoUNC(message);
          // CvtDrivePathtoUNC returns null on failure, and File.Exists is false for null and for
          // folders, so only existing files reach the form.
          if (File.Exists(message) && sharedObject.onMessage != null)
          {
            sharedObject.onMessage(message);
          }
        }
      }
    }

    /// <summary>
    /// 通信するクラスには[Serializable] か MarshalByRefObjectを入れておく
    /// 
    /// </summary>
    public sealed class SharedObject : MarshalByRefObject
    {
      public Action<string> onMessage { get; set; }
      public Action onClose { get; set; }
      public bool isPrepared;

      /// <summary>
      /// Returning null gives the remoting object an unlimited lease, so it stays reachable while
      /// the server runs.
      /// </summary>
      public override object InitializeLifetimeService()
      {
        return null;
      }
    }

    /// <summary>
    /// main
    /// 
    /// </summary>
    [STAThread]
    static int Main(string[] args)
    {
      try
      {
        IPCManager.LaunchAsEach<SharedObject>(
            Program.channelName,
            Program.dataName,
            Program.Server,
            Program.Client
        );
        return 0;
      }
      catch (Exception ex)
      {
        EventLog.WriteError(ex);
        return 1;
      }
    }
  }
}
