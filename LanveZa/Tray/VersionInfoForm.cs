using LanveZa.Properties;
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using LanveZa.Tray;

namespace LanveZa.Tray
{

  /// <summary>
  /// アバウトダイアログ
  /// 
  /// </summary>
  public partial class VersionInfoForm : VersionInfoFormWrapper
  {
    public VersionInfoForm()
    {
      InitializeComponent();
    }

    private void VersionInfoForm_Load(object sender, EventArgs e)
    {
      try
      {
        this.Text = Application.ProductName;

        this.appIcon.Image = new System.Drawing.Icon(global::LanveZa.Properties.Resources.AppIcon, new System.Drawing.Size(48, 48)).ToBitmap();

        this.closeButton.Text = global::LanveZa.Properties.Resources.ButtonClose;

        //AssemblyInfo.csの製品名称を取得して表示する
        this.nameLabel.Text = Application.ProductName;

        //AssemblyInfo.csのcopyrightを取得して表示する
        object[] copyright = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
        this.copyrightLabel.Text = ((AssemblyCopyrightAttribute)copyright[0]).Copyright;

        //バージョン文字列定義ファイルを読み込む
        var absverfilename = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Properties.Settings.Default.AppVersionFile);

        // Appended to the designer text "version ". A file line "1.2.3" gives "version 1.23", and
        // an unreadable file adds nothing.
        this.versionLabel.Text += Util.GetVersionStringFromFile(absverfilename);
      }
      catch (Exception ex)
      {
        EventLog.WriteError(ex);
      }
    }

    private void closeButton_Click(object sender, EventArgs e)
    {
      Close();
    }
  }

  /// <summary>
  /// バージョン情報確認ダイアログ
  /// シングルトンです
  /// 
  /// </summary>
  public class VersionInfoFormWrapper : SingletonForm<VersionInfoForm>
  {
  }
}
