/*
 * Runs a hidden form whose tray icon menu opens shared folders, the NAS list, link history, help
 * and version info, and lists recent shared links. File paths arrive through OnFilePathReceived
 * and go to Model.CreateSharedLink, whose callback OnSharedLinkCreated shows a balloon for each
 * state. On success the link is copied, stored in sharedLinkPool, and the menu list is rebuilt.
 * sharedLinkMin, taken at load, separates the fixed submenu items from the link items placed above
 * them.
 */
using LanveZa.Properties;
using LanveZa.Register;
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Globalization;

namespace LanveZa
{
  public partial class TrayForm : Form
  {
    /// <summary>
    /// Number of fixed items in the history submenu. The link items above them are the ones
    /// LoadSharedLinkHist removes and re-adds.
    /// </summary>
    int sharedLinkMin;

    public TrayForm()
    {
      InitializeComponent();
      WindowState = FormWindowState.Minimized;
      ShowInTaskbar = false;
    }

    private void TrayForm_Load(object sender, EventArgs e)
    {
      // Counted before any link item is added, so it covers only the designer items: the separator
      // and the older-history entry, 2.
      this.sharedLinkMin = this.ItemSharedLinkHist.DropDownItems.Count;
      this.Hide();
      this.LoadSharedLinkHist();

      //
      // タイトル文字設定
      //
      this.Text = Application.ProductName;

      //
      // トレイアイコン読み込み
      //
      this.notifyIcon.Icon = global::LanveZa.Properties.Resources.AppTrayIcon;

      //
      // メニュー文言設定
      //
      this.ItemOpenSharedFolders.Text = LanveZa.Properties.Resources.TrayMenuOpenSharedFolder;
      this.ItemRegisterNAS.Text = LanveZa.Properties.Resources.TrayMenuOpenAddNAS;
      this.ItemSharedLinkHist.Text = LanveZa.Properties.Resources.TrayMenuOpenSharedLinkHist;
      this.ItemOpenHelp.Text = LanveZa.Properties.Resources.TextHelp;
      this.ItemOpenVersionInfo.Text = LanveZa.Properties.Resources.TextVersionInfo;
      this.ItemExit.Text = LanveZa.Properties.Resources.ButtonExit;
      this.openPrevHistToolStripMenuItem.Text = LanveZa.Properties.Resources.TrayMenuOpenSharedLinkOldHist;

      this.notifyIcon.Text = Application.ProductName;
    }

    private void TrayForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Hiding the icon before closing keeps it from remaining in the tray after the program ends.
      notifyIcon.Visible = false;
    }

    private void CloseButton_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void SharedLinkHistItem_OnClick(object sender, EventArgs e)
    {
      var menu = (ToolStripMenuItem)sender;

      // Each link item's Name holds its link, so the click copies the link, not the shown file
      // name.
      Model.CopyClipBoard(menu.Name);
      SetBalloonText(string.Format(Resources.SuccessCopyClipBoard, menu.Name));
    }

    private void LoadSharedLinkHist()
    {
      // Link items are always inserted at index 0, so removing from the top strips them and leaves
      // the fixed items.
      while (this.ItemSharedLinkHist.DropDownItems.Count > this.sharedLinkMin)
      {
        this.ItemSharedLinkHist.DropDownItems.RemoveAt(0);
      }

      var itemarray = Model.GetInstance.sharedLinkPool.Data.ToArray();
      // Takes the newest traySharedLinkCount entries. With 12 entries and a count of 10 it skips 2
      // and takes 10; with fewer entries than the count, the negative skip skips none. Inserting
      // each item at the top puts the newest first.
      foreach(var item in itemarray.Skip(itemarray.Length - global::LanveZa.Properties.Settings.Default.traySharedLinkCount).Take(global::LanveZa.Properties.Settings.Default.traySharedLinkCount))
      {
        if (this.ItemSharedLinkHist.DropDownItems.Count - this.sharedLinkMin >= global::LanveZa.Properties.Settings.Default.traySharedLinkCount)
        {
          break;
        }

        var shortname = Path.GetFileName(item.Item1);
        var link = item.Item2;
        var menuitem = new ToolStripMenuItem(shortname, null, SharedLinkHistItem_OnClick, link);
        menuitem.ToolTipText = link;
        menuitem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.ItemSharedLinkHist.DropDownItems.Insert(0, menuitem);
      }
    }

    private void SetBalloonText(string message, ToolTipIcon icon = ToolTipIcon.Info)
    {
      notifyIcon.BalloonTipTitle = Application.ProductName;
      notifyIcon.BalloonTipText = message;
      notifyIcon.BalloonTipIcon = icon;
      notifyIcon.ShowBalloonTip(1000);
    }

    /// <summary>
    /// ファイルパスを受信した
    /// 
    /// </summary>
    /// <param name="filePath"></param>
    public void OnFilePathReceived(string filePath)
    {
      // Called through SharedObject.onMessage; the result comes back later through
      // OnSharedLinkCreated.
      Model.CreateSharedLink(filePath, OnSharedLinkCreated);
    }

    /// <summary>
    /// 共有リンクを生成した
    /// 
    /// </summary>
    public void OnSharedLinkCreated(string filePath, Model.ModelResult state, string result)
    {
      // バルーン文字設定
      string balloonText = "";
      ToolTipIcon balloonIcon = ToolTipIcon.Info;
      // Each state selects a resource text. Failed_INVALID_SERIAL shares the Dropbox-support text,
      // and unknown states fall back to the create-failure text.
      switch (state)
      {
        case Model.ModelResult.Progress:
          balloonText = Resources.CheckPelnotiaNAS;
          break;
        case Model.ModelResult.Success:
          balloonText = Resources.SuccessCreateSharedLink + "\r\n" + Resources.SuccessCopyClipBoard;
          break;
        case Model.ModelResult.Failed_NAS_NOT_FOUND:
          balloonText = Resources.FailedCheckPelnotiaNAS;
          break;
        case Model.ModelResult.Failed_DROPBOX_NOT_SUPPORTED:
          balloonText = Resources.FailedCheckDropboxSupport;
          break;
        case Model.ModelResult.Failed_INVALID_SERIAL:
          balloonText = Resources.FailedCheckDropboxSupport;
          break;
        case Model.ModelResult.Failed_INVALID_FILE:
          balloonText = Resources.InvalidFolderName;
          break;
        case Model.ModelResult.Failed_CREATE_SHARED_LINK:
          balloonText = Resources.FailedDoCreateSharedLink;
          break;
        case Model.ModelResult.Failed_FOLDER_NOT_SUPPORT_DROPBOX:
          balloonText = Resources.FailedCheckTestConnect;
          break;
        case Model.ModelResult.Failed_DROPBOX_SYNC_UPLOAD:
          balloonText = Resources.FailedDropboxSyncUpload;
          break;
        case Model.ModelResult.Failed_DROPBOX_SYNC_UNAVAILABLE:
          balloonText = Resources.FailedDropboxSyncUnavailable;
          break;

        default:
          balloonText = Resources.FailedDoCreateSharedLink;
          break;
      }
      // A non-null result is formatted into the chosen text as argument 0.
      if (result != null)
      {
        balloonText = string.Format(balloonText, result);
      }

      // UI updates go through Invoke, so this callback may be entered from a thread other than the
      // form's.
      Invoke(new Action<string, ToolTipIcon>(SetBalloonText), balloonText, balloonIcon);
      // Only success records history: the link is copied, added to the pool, and the tray submenu
      // is rebuilt.
      if (state == Model.ModelResult.Success)
      {
        Model.CopyClipBoard(result);
        Model.GetInstance.sharedLinkPool.Add(filePath, result);
        Invoke(new Action(LoadSharedLinkHist));
      }
    }

    /// <summary>
    /// 共有フォルダを開くメニュー
    /// 
    /// </summary>
    private void OpenShareFolderButton_Click(object sender, EventArgs e)
    {
      Model.OpenSharedFolders();
    }

    /// <summary>
    /// 設定画面を開くメニュー
    /// 
    /// </summary>
    private void OpenSettingsButton_Click(object sender, EventArgs e)
    {
      NASListForm.ShowSingleDialog();
    }

    /// <summary>
    /// 履歴画面を開くメニュー
    /// 
    /// </summary>
    private void openPrevHistToolStripMenuItem_Click(object sender, EventArgs e)
    {
      LanveZa.Tray.SharedHistForm.ShowSingleDialog();
    }

    /// <summary>
    /// ヘルプを開くメニュー
    /// 
    /// </summary>
    private void ItemOpenHelp_Click(object sender, EventArgs e)
    {
      try
      {
        string targetUrl = @"FILE NOT FOUND";
        var culture = CultureInfo.CurrentCulture;
        string exepath = Path.GetDirectoryName(Application.ExecutablePath);
        // The help file's first line is a URL template. A missing or empty file throws and is only
        // logged, so nothing opens.
        using (StreamReader sr = new StreamReader(Path.Combine(exepath, Settings.Default.AppHelpPath)))
        {
          targetUrl = sr.ReadLine();
        }

        string versionstring = Util.GetVersionStringFromFile(Path.Combine(exepath, Properties.Settings.Default.AppVersionFile));

        // With a template ending "/{language}/{version}", version "1.23" and a Japanese culture,
        // the URL ends "/ja/1.23".
        targetUrl = targetUrl.Replace(@"{version}", versionstring);
        targetUrl = targetUrl.Replace(@"{language}", culture.TwoLetterISOLanguageName);

        Util.ShellOpen(targetUrl);
      }
      catch (Exception ex)
      {
        EventLog.WriteError(ex);
      }
    }

    /// <summary>
    /// versionインフォメーション画面を開くメニュー
    /// 
    /// </summary>
    private void ItemOpenVersionInfo_Click(object sender, EventArgs e)
    {
      LanveZa.Tray.VersionInfoForm.ShowSingleDialog();
    }
  }
}
