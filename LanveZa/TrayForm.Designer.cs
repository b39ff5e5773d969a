namespace LanveZa
{
  partial class TrayForm
  {
    /// <summary>
    /// 必要なデザイナー変数です。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナーで生成されたコード

    /// <summary>
    /// デザイナー サポートに必要なメソッドです。
    /// このメソッドの内容を
    /// コード エディターで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrayForm));
      this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
      this.trayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.ItemOpenSharedFolders = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemRegisterNAS = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemSharedLinkHist = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.openPrevHistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemExit = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemOpenHelp = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemOpenVersionInfo = new System.Windows.Forms.ToolStripMenuItem();
      this.trayMenu.SuspendLayout();
      this.SuspendLayout();
      // 
      // notifyIcon
      // 
      this.notifyIcon.ContextMenuStrip = this.trayMenu;
      resources.ApplyResources(this.notifyIcon, "notifyIcon");
      // 
      // trayMenu
      // 
      this.trayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemOpenSharedFolders,
            this.ItemRegisterNAS,
            this.ItemSharedLinkHist,
            this.ItemOpenHelp,
            this.ItemOpenVersionInfo,
            this.ItemExit});
      this.trayMenu.Name = "contextMenuStrip1";
      resources.ApplyResources(this.trayMenu, "trayMenu");
      // 
      // ItemOpenSharedFolders
      // 
      this.ItemOpenSharedFolders.Name = "ItemOpenSharedFolders";
      resources.ApplyResources(this.ItemOpenSharedFolders, "ItemOpenSharedFolders");
      this.ItemOpenSharedFolders.Click += new System.EventHandler(this.OpenShareFolderButton_Click);
      // 
      // ItemRegisterNAS
      // 
      this.ItemRegisterNAS.Name = "ItemRegisterNAS";
      resources.ApplyResources(this.ItemRegisterNAS, "ItemRegisterNAS");
      this.ItemRegisterNAS.Click += new System.EventHandler(this.OpenSettingsButton_Click);
      // 
      // ItemSharedLinkHist
      // 
      this.ItemSharedLinkHist.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.openPrevHistToolStripMenuItem});
      this.ItemSharedLinkHist.Name = "ItemSharedLinkHist";
      resources.ApplyResources(this.ItemSharedLinkHist, "ItemSharedLinkHist");
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // openPrevHistToolStripMenuItem
      // 
      this.openPrevHistToolStripMenuItem.Name = "openPrevHistToolStripMenuItem";
      resources.ApplyResources(this.openPrevHistToolStripMenuItem, "openPrevHistToolStripMenuItem");
      this.openPrevHistToolStripMenuItem.Click += new System.EventHandler(this.openPrevHistToolStripMenuItem_Click);
      // 
      // ItemExit
      // 
      this.ItemExit.Name = "ItemExit";
      resources.ApplyResources(this.ItemExit, "ItemExit");
      this.ItemExit.Click += new System.EventHandler(this.CloseButton_Click);
      // 
      // ItemOpenHelp
      // 
      this.ItemOpenHelp.Name = "ItemOpenHelp";
      resources.ApplyResources(this.ItemOpenHelp, "ItemOpenHelp");
      this.ItemOpenHelp.Click += new System.EventHandler(this.ItemOpenHelp_Click);
      // 
      // ItemOpenVersionInfo
      // 
      this.ItemOpenVersionInfo.Name = "ItemOpenVersionInfo";
      resources.ApplyResources(this.ItemOpenVersionInfo, "ItemOpenVersionInfo");
      this.ItemOpenVersionInfo.Click += new System.EventHandler(this.ItemOpenVersionInfo_Click);
      // 
      // TrayForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "TrayForm";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TrayForm_FormClosing);
      this.Load += new System.EventHandler(this.TrayForm_Load);
      this.trayMenu.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.NotifyIcon notifyIcon;
    private System.Windows.Forms.ContextMenuStrip trayMenu;
    private System.Windows.Forms.ToolStripMenuItem ItemExit;
    private System.Windows.Forms.ToolStripMenuItem ItemRegisterNAS;
    private System.Windows.Forms.ToolStripMenuItem ItemSharedLinkHist;
    private System.Windows.Forms.ToolStripMenuItem ItemOpenSharedFolders;
    private System.Windows.Forms.ToolStripMenuItem openPrevHistToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem ItemOpenHelp;
    private System.Windows.Forms.ToolStripMenuItem ItemOpenVersionInfo;
  }
}
