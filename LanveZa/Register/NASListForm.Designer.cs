namespace LanveZa.Register
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.ComponentModel;

    public class NASListForm : NASListFormWrapper
    {
        internal static class NativeMethods
        {
            [DllImport("USER32.DLL", CharSet=CharSet.Auto)]
            public static extern IntPtr GetSystemMenu(IntPtr hWnd, uint bRevert);
            [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
            public static extern bool InsertMenuItem(IntPtr hMenu, uint uItem, bool fByPosition, [In] ref MENUITEMINFO lpmii);

            public struct MENUITEMINFO
            {
                public uint cbSize;
                public uint fMask;
                public uint fType;          // used if MIIM_TYPE (4.0) or MIIM_FTYPE (>4.0)
                public uint fState;         // used if MIIM_STATE
                public uint wID;            // used if MIIM_ID
                public IntPtr hSubMenu;     // used if MIIM_SUBMENU
                public IntPtr hbmpChecked;  // used if MIIM_CHECKMARKS
                public IntPtr hbmpUnchecked;    // used if MIIM_CHECKMARKS
                public IntPtr dwItemData;   // used if MIIM_DATA
                [MarshalAs(UnmanagedType.LPTStr)]
                public string dwTypeData;   // used if MIIM_TYPE (4.0) or MIIM_STRING (>4.0)
                public uint cch;            // used if MIIM_TYPE (4.0) or MIIM_STRING (>4.0)
                public IntPtr hbmpItem;     // used if MIIM_BITMAP

                // Return the size of the structure
                public static uint sizeOf
                {
                    get { return (uint)Marshal.SizeOf(typeof(MENUITEMINFO)); }
                }
            }
        }
        private const uint MF_VER_ID1 = 1;
        private const uint MF_STRING = 0x00000000;
        private const uint MF_SEPARATOR = 0x00000800;
        private const uint MIIM_FTYPE = 0x00000100;
        private const uint MIIM_STRING = 0x00000040;
        private const uint MIIM_ID = 0x00000002;

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView nasListView;
        private System.Windows.Forms.Button delButton;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ColumnHeader folderHeader;
        private System.Windows.Forms.ColumnHeader userHeader;
        private System.Windows.Forms.ColumnHeader SerialNum;

        public NASListForm()
        {
            InitializeComponent();
        }

        private void LoadNASList()
        {
            Action reload = () =>
            {
                this.nasListView.Items.Clear();
                foreach (var entry in Model.GetInstance.nasPool.Data)
                {
                    NASAPI.NAS nas = entry.Value;
                    foreach (var folder in nas.folderTable)
                    {
                        var item = new string[] { folder.Key, folder.Value, nas.serialNumber };
                        this.nasListView.Items.Add(new ListViewItem(item));
                    }
                }
            };
            try
            {
                var checkedList = new List<Tuple<string, string>>();    // フォルダ名, シリアル番号
                foreach (ListViewItem item in nasListView.CheckedItems)
                {
                    var index = item.Index;
                    var folderName = nasListView.Items[index].SubItems[0].Text;
                    var serialNum = nasListView.Items[index].SubItems[2].Text;
                    checkedList.Add(new Tuple<string, string>(folderName, serialNum));
                }
                reload();
                foreach (ListViewItem item in this.nasListView.Items)
                {
                    foreach (var elem in checkedList)
                    {
                        if (item.SubItems[0].Text == elem.Item1 && item.SubItems[2].Text == elem.Item2)
                        {
                            item.Checked = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                reload();
            }
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            using (var childForm = new NASAddForm())
            {
                childForm.StartPosition = FormStartPosition.CenterParent;
                childForm.ShowDialog(this);
            }
            this.LoadNASList();
        }

        private void delButton_Click(object sender, EventArgs e)
        {
            if (nasListView.CheckedItems.Count <= 0)
            {
                return;
            }
            var message = string.Format(Properties.Resources.DeleteSharedFolders, this.nasListView.CheckedItems.Count);
            foreach (ListViewItem item in nasListView.CheckedItems)
            {
                var index = item.Index;
                var folderName = nasListView.Items[index].SubItems[0].Text;
                message += "\r\n" + folderName;
            }
            if (MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                foreach (ListViewItem elem in nasListView.CheckedItems)
                {
                    var index = elem.Index;
                    var folderName = nasListView.Items[index].SubItems[0].Text;
                    var serialNum = nasListView.Items[index].SubItems[2].Text;
                    Model.DeleteFolder(serialNum, folderName);
                }
                this.LoadNASList();
            }
            return;
        }

        private void NASListForm_Activated(object sender, EventArgs e)
        {
            this.LoadNASList();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void NASListForm_Load(object sender, EventArgs e)
        {
            this.Text = Application.ProductName;
            this.delButton.Text = Properties.Resources.ButtonDelete;
            this.addButton.Text = Properties.Resources.ButtonAdd;
            this.cancelButton.Text = Properties.Resources.ButtonClose;
            this.folderHeader.Text = Properties.Resources.TextFolderName;
            this.userHeader.Text = Properties.Resources.TextUserName;

            // バージョン識別用のメニューを追加
            try
            {
                var sysMenu = NativeMethods.GetSystemMenu(this.Handle, 0);
                var menuSeparator = new NativeMethods.MENUITEMINFO();
                menuSeparator.cbSize = (uint)Marshal.SizeOf(menuSeparator);
                menuSeparator.fMask = MIIM_FTYPE;
                menuSeparator.fType = MF_SEPARATOR;
                NativeMethods.InsertMenuItem(sysMenu, 5, true, ref menuSeparator);
                var versionIdInfo = new NativeMethods.MENUITEMINFO();
                versionIdInfo.cbSize = (uint)Marshal.SizeOf(versionIdInfo);
                versionIdInfo.fMask = MIIM_STRING | MIIM_ID;
                versionIdInfo.wID = MF_VER_ID1;
                versionIdInfo.dwTypeData = Properties.Resources.TextVersionInfo;
                NativeMethods.InsertMenuItem(sysMenu, 6, true, ref versionIdInfo);
            }
            catch (EntryPointNotFoundException ex)
            {
                // Mono has no user32: the list works without the system-menu item.
                EventLog.WriteError(ex);
            }
        }


        protected override void WndProc(ref Message m)
        {
            if ((m.Msg == 0x0112) && ((int)m.WParam == MF_VER_ID1))
            {
                // バージョン情報の表示
                Tray.VersionInfoForm.ShowSingleDialog();
            }
            base.WndProc(ref m);
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されん場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(NASListForm));
            this.nasListView = new System.Windows.Forms.ListView();
            this.folderHeader = new System.Windows.Forms.ColumnHeader();
            this.userHeader = new System.Windows.Forms.ColumnHeader();
            this.SerialNum = new System.Windows.Forms.ColumnHeader();
            this.delButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // nasListView
            // 
            this.nasListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nasListView.CheckBoxes = true;
            this.nasListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.folderHeader,
            this.userHeader,
            this.SerialNum});
            this.nasListView.GridLines = true;
            this.nasListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.nasListView.LabelWrap = false;
            this.nasListView.Location = new System.Drawing.Point(12, 12);
            this.nasListView.MultiSelect = false;
            this.nasListView.Name = "nasListView";
            this.nasListView.Size = new System.Drawing.Size(536, 233);
            this.nasListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.nasListView.TabIndex = 0;
            this.nasListView.UseCompatibleStateImageBehavior = false;
            this.nasListView.View = System.Windows.Forms.View.Details;
            // 
            // folderHeader
            // 
            this.folderHeader.Text = "folderHeader";
            this.folderHeader.Width = 356;
            // 
            // userHeader
            // 
            this.userHeader.Text = "userHeader";
            this.userHeader.Width = 180;
            // 
            // SerialNum
            // 
            this.SerialNum.Width = 0;
            // 
            // delButton
            // 
            this.delButton.Location = new System.Drawing.Point(12, 251);
            this.delButton.Name = "delButton";
            this.delButton.Size = new System.Drawing.Size(75, 23);
            this.delButton.TabIndex = 1;
            this.delButton.Text = "Delete";
            this.delButton.UseVisualStyleBackColor = true;
            this.delButton.Click += new System.EventHandler(this.delButton_Click);
            // 
            // addButton
            // 
            this.addButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.addButton.Location = new System.Drawing.Point(391, 251);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(75, 23);
            this.addButton.TabIndex = 2;
            this.addButton.Text = "Add";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(472, 251);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Close";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // NASListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 286);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.delButton);
            this.Controls.Add(this.nasListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NASListForm";
            this.Text = "PelnotiaDrop";
            this.Activated += new System.EventHandler(this.NASListForm_Activated);
            this.Load += new System.EventHandler(this.NASListForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
