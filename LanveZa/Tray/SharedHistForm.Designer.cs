namespace LanveZa.Tray
{
  partial class SharedHistForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SharedHistForm));
      this.histListView = new System.Windows.Forms.ListView();
      this.fileHeader = new System.Windows.Forms.ColumnHeader();
      this.linkHeader = new System.Windows.Forms.ColumnHeader();
      this.cancelButton = new System.Windows.Forms.Button();
      this.copyButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // histListView
      // 
      this.histListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fileHeader,
            this.linkHeader});
      this.histListView.FullRowSelect = true;
      this.histListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.histListView.Location = new System.Drawing.Point(12, 12);
      this.histListView.Name = "histListView";
      this.histListView.Size = new System.Drawing.Size(536, 233);
      this.histListView.TabIndex = 0;
      this.histListView.UseCompatibleStateImageBehavior = false;
      this.histListView.View = System.Windows.Forms.View.Details;
      // 
      // fileHeader
      // 
      this.fileHeader.Text = "ファイルパス";
      this.fileHeader.Width = 343;
      // 
      // linkHeader
      // 
      this.linkHeader.Text = "リンク";
      this.linkHeader.Width = 189;
      // 
      // cancelButton
      // 
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(473, 251);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(75, 23);
      this.cancelButton.TabIndex = 2;
      this.cancelButton.Text = "閉じる";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      // 
      // copyButton
      // 
      this.copyButton.Location = new System.Drawing.Point(347, 251);
      this.copyButton.Name = "copyButton";
      this.copyButton.Size = new System.Drawing.Size(120, 23);
      this.copyButton.TabIndex = 1;
      this.copyButton.Text = "クリップボードへコピー";
      this.copyButton.UseVisualStyleBackColor = true;
      this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
      // 
      // SharedHistForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size(560, 286);
      this.Controls.Add(this.copyButton);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.histListView);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SharedHistForm";
      this.Text = LanveZa.Properties.Settings.Default.AppName;
      this.Activated += new System.EventHandler(this.SharedHistForm_Activated);
      this.Load += new System.EventHandler(this.SharedHistForm_Load);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.ListView histListView;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Button copyButton;
    private System.Windows.Forms.ColumnHeader fileHeader;
    private System.Windows.Forms.ColumnHeader linkHeader;
  }
}
