/*
 * Asks for a password and closes with OK when CRsnCommon.CheckPassword accepts it. It closes with
 * No after a message when the check fails, and with Cancel from the Back button or Esc.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// パスワード確認画面。入力が S_PassWord と一致すれば OK、違えば No（呼び出し側が再表示）、
	/// 「戻る」は Cancel で閉じる。
	/// </summary>
	public class frmPassWordView : System.Windows.Forms.Form
	{
		private Form m_BackForm;
		private frmViewMain m_ViewMain;

		public System.Windows.Forms.TextBox txtPassWord;
		public System.Windows.Forms.Button btnOK;
		public System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblMsg;

		public frmPassWordView()
		{
			InitializeComponent();
		}

		public frmPassWordView(Form backForm, frmViewMain viewMain) : this()
		{
			m_BackForm = backForm;
			m_ViewMain = viewMain;
		}

		private void InitializeComponent()
		{
			this.lblMsg = new System.Windows.Forms.Label();
			this.txtPassWord = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMsg
			// 
			this.lblMsg.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblMsg.Location = new System.Drawing.Point(12, 16);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(456, 32);
			this.lblMsg.Text = "パスワードを入力してください。";
			this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtPassWord
			// 
			this.txtPassWord.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtPassWord.Location = new System.Drawing.Point(90, 60);
			this.txtPassWord.Name = "txtPassWord";
			this.txtPassWord.PasswordChar = '*';
			this.txtPassWord.Size = new System.Drawing.Size(300, 31);
			this.txtPassWord.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnOK.Location = new System.Drawing.Point(60, 110);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(160, 60);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "ＯＫ";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnCancel.Location = new System.Drawing.Point(260, 110);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(160, 60);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "＜戻る";
			// 
			// frmPassWordView
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.BackColor = System.Drawing.Color.PaleTurquoise;
			this.ClientSize = new System.Drawing.Size(480, 190);
			this.ControlBox = false;
			this.Controls.Add(this.lblMsg);
			this.Controls.Add(this.txtPassWord);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmPassWordView";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "パスワード確認";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Enter also runs this through AcceptButton. Setting DialogResult is what closes the modal
		/// dialog, because btnOK has no DialogResult of its own.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (CRsnCommon.CheckPassword(txtPassWord.Text))
			{
				this.DialogResult = DialogResult.OK;
				return;
			}
			MessageBox.Show(this, "パスワードが違います。", "路線価等情報公開システムVer4.00",
				MessageBoxButtons.OK, MessageBoxIcon.Information);
			this.DialogResult = DialogResult.No;
		}
	}
}
