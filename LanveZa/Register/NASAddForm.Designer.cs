namespace LanveZa.Register
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;

    public class NASAddForm : System.Windows.Forms.Form
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Label hostNameLabel;
        private System.Windows.Forms.TextBox hostNameTextBox;
        private System.Windows.Forms.TextBox userNameTextBox;
        private System.Windows.Forms.Label userNameLabel;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button cancelButton;
        private ProgressAddNASForm progress;
        private System.Windows.Forms.TextBox folderNameTextBox;
        private System.Windows.Forms.Label folderNameLabel;

        private bool noDialogFlag;

        private ErrorProvider errorProvider1 = new ErrorProvider();
        private readonly Regex folderLimit = new Regex(@"^[^_-][^!""#$\%&'()*+,./:;<=>?@[\]^`{|}~\t\n\r\x0b\x0c ]*$");
        private readonly Regex userNameLimit = new Regex(@"^[^-_.!#&@$*^%][abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789\-_.!#&@$*^%]*$");
        private readonly Regex passwordLimit = new Regex("^[0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~ ]*$");

        /// <summary>
        /// 既定のコンストラクタ
        /// </summary>
        public NASAddForm()
        {
            InitializeComponent();
            errorProvider1.DataMember = null;
            errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            cancelButton.CausesValidation = false;
        }

        /// <summary>
        /// レジストリからフォルダを復旧させるためのコンストラクタ
        /// </summary>
        /// <param name="hostName"></param>
        /// <param name="folderName"></param>
        public NASAddForm(string hostName, string folderName)
        {
            InitializeComponent();
            hostNameTextBox.Text = hostName;
            hostNameTextBox.Enabled = false;
            folderNameTextBox.Text = folderName;
            folderNameTextBox.Enabled = false;
            noDialogFlag = true;
            cancelButton.CausesValidation = false;
        }

        /// <summary>
        /// レジストリからフォルダを復旧させるためのコンストラクタ
        /// </summary>
        /// <param name="hostName"></param>
        /// <param name="folderName"></param>
        /// <param name="userName"></param>
        public NASAddForm(string hostName, string folderName, string userName)
        {
            InitializeComponent();
            hostNameTextBox.Text = hostName;
            hostNameTextBox.Enabled = false;
            folderNameTextBox.Text = folderName;
            folderNameTextBox.Enabled = false;
            userNameTextBox.Text = userName;
            userNameTextBox.Enabled = false;
            noDialogFlag = true;
            cancelButton.CausesValidation = false;
        }


        private void AddButtonClick(object sender, EventArgs e)
        {

            hostNameTextBox.Text = hostNameTextBox.Text.Replace("\\", "");
            folderNameTextBox.Text = folderNameTextBox.Text.Replace("\\", "");

            if (string.IsNullOrEmpty(this.hostNameTextBox.Text))
            {
                MessageBox.Show(Properties.Resources.InvalidHostName);
                return;
            }
            if (string.IsNullOrEmpty(this.folderNameTextBox.Text))
            {
                MessageBox.Show(Properties.Resources.InvalidFolderName);
                return;
            }
            if (string.IsNullOrEmpty(this.userNameTextBox.Text))
            {
                MessageBox.Show(Properties.Resources.InvalidUserName);
                return;
            }
            if (string.IsNullOrEmpty(this.passwordTextBox.Text))
            {
                MessageBox.Show(Properties.Resources.InvalidPassword);
                return;
            }

            // 設定値の保存
            Properties.Settings.Default.AddHostName = this.hostNameTextBox.Text;
            Properties.Settings.Default.AddFolderName = this.folderNameTextBox.Text;
            Properties.Settings.Default.AddUserName = this.userNameTextBox.Text;
            Properties.Settings.Default.Save();

            var progress = this.progress = new ProgressAddNASForm(Properties.Resources.CheckPelnotiaNAS);

            Model.RegisterNAS(
                hostNameTextBox.Text,
                folderNameTextBox.Text,
                userNameTextBox.Text,
                passwordTextBox.Text,
                new Action<Model.ModelResult, string>(RegisterNASEventReceived));
            this.progress.ShowDialog(this);
            // Close does not dispose a form shown modally.
            progress.Dispose();
        }

        /// <summary>
        /// モデル層からPOSTされたイベントを受け取る
        /// </summary>
        public void RegisterNASEventReceived(Model.ModelResult state, string result)
        {
            // 伝搬された別スレッド(モデル層からの伝搬)の場合は、そのスレッドの持ち主に処理の停止を受け取る
            // 伝搬されたものでない場合は自分で処理する
            if (this.InvokeRequired)
            {
                // 自分の実際にやる処理を別スレッドに渡す
                this.Invoke(new Action<Model.ModelResult, string>((state_, errMessage_) =>
                {
                    RegisterNASEventReceived(state_, errMessage_);
                }), new object[] { state, result });
                return;
            }

            // メッセージ表示前にプログレスバーが閉じてしまうのを防ぐため
            do
            {
                System.Threading.Thread.Sleep(1000);
            } while (!this.progress.Visible);
            this.progress.Close();
            this.progress = null;

            string message = "";
            switch (state)
            {
                case Model.ModelResult.Failed_NAS_NOT_FOUND:
                    message = Properties.Resources.FailedCheckPelnotiaNAS; break;
                case Model.ModelResult.Failed_DROPBOX_NOT_SUPPORTED:
                    message = Properties.Resources.FailedCheckDropboxSupport; break;
                case Model.ModelResult.Failed_INVALID_SERIAL:
                    message = Properties.Resources.FailedCheckDropboxSupport; break;
                case Model.ModelResult.Failed_INVALID_USER_ACCOUNT:
                    message = Properties.Resources.FailedCheckUserAccount; break;
                case Model.ModelResult.Failed_FOLDER_NOT_SUPPORT_DROPBOX:
                    message = string.Format(Properties.Resources.FailedCheckTestConnect, result); break;
                case Model.ModelResult.Failed_MULTIPLE_REGISTER:
                    message = string.Format(Properties.Resources.FailedDoAddNASMultiple, result); break;
                case Model.ModelResult.Success:
                    message = String.Format(Properties.Resources.SuccessAddNAS, result); break;
                default: message = result; break;
            }

            if ((state == Model.ModelResult.Success) || (state == Model.ModelResult.Failed_MULTIPLE_REGISTER))
            {
                if (!noDialogFlag)
                {
                    MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                Close();
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        private void NASAddForm_Load(object sender, EventArgs e)
        {
            this.Text = Application.ProductName;
            this.addButton.Text = Properties.Resources.ButtonOK;
            this.cancelButton.Text = Properties.Resources.ButtonCancel;
            this.hostNameLabel.Text = Properties.Resources.TextHostName;
            this.folderNameLabel.Text = Properties.Resources.TextFolderName;
            this.userNameLabel.Text = Properties.Resources.TextUserName;
            this.passwordLabel.Text = Properties.Resources.TextPassword;
            this.TopMost = true;
            this.Activate();

            if (noDialogFlag)
            {
                this.hostNameLabel.Text = Properties.Resources.TextHostName;
                this.folderNameLabel.Text = Properties.Resources.TextFolderName;
                this.userNameLabel.Text = Properties.Resources.TextUserName;
                this.passwordLabel.Text = Properties.Resources.TextPassword;
            }
            else
            {
                this.hostNameTextBox.Text = Properties.Settings.Default.AddHostName;
                this.folderNameTextBox.Text = Properties.Settings.Default.AddFolderName;
                this.userNameTextBox.Text = Properties.Settings.Default.AddUserName;
            }
        }

        private void NASAddForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            return;
        }

        private void folderNameTextBox_Validating(object sender, CancelEventArgs e)
        {
            System.Windows.Forms.TextBox tb = (TextBox)sender;
            string newTextValue = tb.Text;
            if (newTextValue.Length > 0)
            {
                if (folderLimit.IsMatch(newTextValue))
                {
                    e.Cancel = false;
                }
                else
                {
                    errorProvider1.SetIconAlignment(tb, ErrorIconAlignment.TopLeft);
                    errorProvider1.SetError(tb, Properties.Resources.InvalidFolderName);
                    e.Cancel = true;
                }
            }
        }

        private void userNameTextBox_Validating(object sender, CancelEventArgs e)
        {
            System.Windows.Forms.TextBox tb = (TextBox)sender;
            string newTextValue = tb.Text;
            if (newTextValue.Length > 0)
            {
                if (userNameLimit.IsMatch(newTextValue))
                {
                    e.Cancel = false;
                }
                else
                {
                    errorProvider1.SetIconAlignment(tb, ErrorIconAlignment.TopLeft);
                    errorProvider1.SetError(tb, Properties.Resources.InvalidUserName);
                    e.Cancel = true;
                }
            }
        }

        private void textBox_Validated(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            errorProvider1.SetError(tb, null);
        }

        private void passwordTextBox_Validating(object sender, CancelEventArgs e)
        {
            System.Windows.Forms.TextBox tb = (TextBox)sender;
            string newTextValue = tb.Text;
            if (newTextValue.Length > 0)
            {
                if (passwordLimit.IsMatch(newTextValue))
                {
                    e.Cancel = false;
                }
                else
                {
                    errorProvider1.SetIconAlignment(tb, ErrorIconAlignment.TopLeft);
                    errorProvider1.SetError(tb, Properties.Resources.InvalidPassword);
                    e.Cancel = true;
                }
            }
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(NASAddForm));
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.hostNameLabel = new System.Windows.Forms.Label();
            this.hostNameTextBox = new System.Windows.Forms.TextBox();
            this.userNameTextBox = new System.Windows.Forms.TextBox();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.addButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.folderNameTextBox = new System.Windows.Forms.TextBox();
            this.folderNameLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.passwordTextBox.Location = new System.Drawing.Point(136, 82);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(156, 19);
            this.passwordTextBox.TabIndex = 3;
            this.passwordTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.passwordTextBox_Validating);
            this.passwordTextBox.Validated += new System.EventHandler(this.textBox_Validated);
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.passwordLabel.Location = new System.Drawing.Point(12, 86);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(54, 12);
            this.passwordLabel.TabIndex = 3;
            this.passwordLabel.Text = "Password";
            // 
            // hostNameLabel
            // 
            this.hostNameLabel.Location = new System.Drawing.Point(12, 10);
            this.hostNameLabel.Name = "hostNameLabel";
            this.hostNameLabel.Size = new System.Drawing.Size(75, 12);
            this.hostNameLabel.TabIndex = 7;
            this.hostNameLabel.Text = "host";
            // 
            // hostNameTextBox
            // 
            this.hostNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hostNameTextBox.Location = new System.Drawing.Point(136, 6);
            this.hostNameTextBox.Name = "hostNameTextBox";
            this.hostNameTextBox.Size = new System.Drawing.Size(156, 19);
            this.hostNameTextBox.TabIndex = 0;
            // 
            // userNameTextBox
            // 
            this.userNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.userNameTextBox.Location = new System.Drawing.Point(136, 57);
            this.userNameTextBox.Name = "userNameTextBox";
            this.userNameTextBox.Size = new System.Drawing.Size(156, 19);
            this.userNameTextBox.TabIndex = 2;
            this.userNameTextBox.TextChanged += new System.EventHandler(this.textBox_Validated);
            this.userNameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.userNameTextBox_Validating);
            // 
            // userNameLabel
            // 
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.Location = new System.Drawing.Point(12, 61);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(58, 12);
            this.userNameLabel.TabIndex = 2;
            this.userNameLabel.Text = "UserName";
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(136, 107);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(75, 23);
            this.addButton.TabIndex = 4;
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.AddButtonClick);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(217, 107);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // folderNameTextBox
            // 
            this.folderNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.folderNameTextBox.Location = new System.Drawing.Point(136, 31);
            this.folderNameTextBox.Name = "folderNameTextBox";
            this.folderNameTextBox.Size = new System.Drawing.Size(156, 19);
            this.folderNameTextBox.TabIndex = 1;
            this.folderNameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.folderNameTextBox_Validating);
            this.folderNameTextBox.Validated += new System.EventHandler(this.textBox_Validated);
            // 
            // folderNameLabel
            // 
            this.folderNameLabel.Location = new System.Drawing.Point(12, 35);
            this.folderNameLabel.Name = "folderNameLabel";
            this.folderNameLabel.Size = new System.Drawing.Size(75, 12);
            this.folderNameLabel.TabIndex = 9;
            this.folderNameLabel.Text = "folder";
            // 
            // NASAddForm
            // 
            this.AcceptButton = this.addButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(304, 142);
            this.Controls.Add(this.folderNameLabel);
            this.Controls.Add(this.folderNameTextBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.hostNameLabel);
            this.Controls.Add(this.hostNameTextBox);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.userNameTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NASAddForm";
            this.ShowInTaskbar = false;
            this.Text = "PelnotiaDrop";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NASAddForm_FormClosing);
            this.Load += new System.EventHandler(this.NASAddForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
