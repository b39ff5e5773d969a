/*
 * Dialog listing the shared-link history as rows of file path and link. The rows are rebuilt from
 * Model's sharedLinkPool whenever the dialog is activated. The copy button puts the selected links
 * on the clipboard and confirms with a message box.
 */
using LanveZa.Properties;
using System;
using System.Windows.Forms;

namespace LanveZa.Tray
{
  /// <summary>
  /// 共有リンク履歴確認ダイアログ
  /// 
  /// </summary>
  public partial class SharedHistForm : LanveZa.Tray.SharedHistFormWrapper
  {
    public SharedHistForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// 表示時にファイルパスリストを生成させる
    /// 
    /// </summary>
    private void SharedHistForm_Activated(object sender, EventArgs e)
    {
      // Rebuilt on every activation. Each row is inserted at the top, so the last entry of the
      // pool is shown first.
      var pathList = Model.GetInstance.sharedLinkPool.Data.ToArray();
      this.histListView.Items.Clear();
      foreach (var path in pathList)
      {
        string[] itemString = { path.Item1, path.Item2 };
        this.histListView.Items.Insert(0, new ListViewItem(itemString));
      }
    }

    /// <summary>
    /// クリップボードへコピーする
    /// 
    /// </summary>
    private void copyButton_Click(object sender, EventArgs e)
    {
      string link = "";
      string alertmsg = "";
      // With no row selected, nothing is copied and no message is shown.
      if (this.histListView.SelectedItems.Count > 0)
      {
        foreach (ListViewItem item in this.histListView.SelectedItems)
        {
          link = link + item.SubItems[1].Text + "\r\n";
        }

        int selectcount = this.histListView.SelectedItems.Count;
        // The message shows at most five links. With seven selected, i 0 to 4 are listed and i 5
        // adds "..." and stops, while the clipboard text holds all seven, each followed by CRLF.
        for (int i = 0; i < selectcount; i++)
        {
          if ( 4 < i )
          {
            alertmsg = alertmsg + "...\r\n";
            break;
          }

          alertmsg = alertmsg + this.histListView.SelectedItems[i].SubItems[1].Text + "\r\n";
        }

        Invoke(new Action<string>(Model.CopyClipBoard), link);
        MessageBox.Show(alertmsg + Resources.SuccessCopyClipBoard, Application.ProductName);
      }
    }

    private void SharedHistForm_Load(object sender, EventArgs e)
    {
      //
      // タイトル文字設定
      //
      this.Text = Application.ProductName;

      this.copyButton.Text = Resources.ButtonCopyClipBoard;

      this.cancelButton.Text = Resources.ButtonClose;

      this.fileHeader.Text = Resources.TextFileName;

      this.linkHeader.Text = Resources.TextSharedLink;
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
      base.Close();
    }
  }

  /// <summary>
  /// 共有リンク履歴確認ダイアログ
  /// シングルトンです
  /// 
  /// </summary>
  public class SharedHistFormWrapper : SingletonForm<SharedHistForm>
  {
  }
}
