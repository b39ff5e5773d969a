namespace LanveZa.Tray
{
  partial class VersionInfoForm
  {
    /// <summary>
    /// 必要なデザイナー変数です。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
    protected override void Dispose(bool disposing)
    {
      if ( disposing && ( components != null ) ) {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows フォーム デザイナーで生成されたコード

    /// <summary>
    /// デザイナー サポートに必要なメソッドです。
    /// このメソッドの内容を
    /// コード エディターで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VersionInfoForm));
      this.nameLabel = new System.Windows.Forms.Label();
      this.appIcon = new System.Windows.Forms.PictureBox();
      this.closeButton = new System.Windows.Forms.Button();
      this.copyrightLabel = new System.Windows.Forms.Label();
      this.versionLabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.appIcon)).BeginInit();
      this.SuspendLayout();
      // 
      // nameLabel
      // 
      this.nameLabel.AutoSize = true;
      this.nameLabel.Location = new System.Drawing.Point(66, 17);
      this.nameLabel.Name = "nameLabel";
      this.nameLabel.Size = new System.Drawing.Size(44, 12);
      this.nameLabel.TabIndex = 0;
      this.nameLabel.Text = LanveZa.Properties.Settings.Default.AppName;
      // 
      // appIcon
      // 
      this.appIcon.Location = new System.Drawing.Point(12, 12);
      this.appIcon.Name = "appIcon";
      this.appIcon.Size = new System.Drawing.Size(48, 48);
      this.appIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.appIcon.TabIndex = 2;
      this.appIcon.TabStop = false;
      // 
      // closeButton
      // 
      this.closeButton.Location = new System.Drawing.Point(308, 12);
      this.closeButton.Name = "closeButton";
      this.closeButton.Size = new System.Drawing.Size(75, 23);
      this.closeButton.TabIndex = 5;
      this.closeButton.UseVisualStyleBackColor = true;
      this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
      // 
      // copyrightLabel
      // 
      this.copyrightLabel.AutoSize = true;
      this.copyrightLabel.Location = new System.Drawing.Point(66, 38);
      this.copyrightLabel.Name = "copyrightLabel";
      this.copyrightLabel.Size = new System.Drawing.Size(52, 12);
      this.copyrightLabel.TabIndex = 4;
      this.copyrightLabel.Text = "copyright";
      // 
      // versionLabel
      // 
      this.versionLabel.AutoSize = true;
      this.versionLabel.Location = new System.Drawing.Point(171, 17);
      this.versionLabel.Name = "versionLabel";
      this.versionLabel.Size = new System.Drawing.Size(46, 12);
      this.versionLabel.TabIndex = 3;
      this.versionLabel.Text = "version ";
      // 
      // VersionInfoForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(395, 74);
      this.Controls.Add(this.closeButton);
      this.Controls.Add(this.copyrightLabel);
      this.Controls.Add(this.versionLabel);
      this.Controls.Add(this.appIcon);
      this.Controls.Add(this.nameLabel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "VersionInfoForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "LanveZa";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.VersionInfoForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.appIcon)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.PictureBox appIcon;
    private System.Windows.Forms.Button closeButton;
    private System.Windows.Forms.Label copyrightLabel;
    private System.Windows.Forms.Label versionLabel;
  }
}
