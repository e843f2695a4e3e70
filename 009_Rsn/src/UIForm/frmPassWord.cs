/*
 * Password dialog tied to the start form. OK checks the entry with CheckPassword and, on a match,
 * hands control to ShowMain on m_frmStart. A wrong entry keeps the dialog open with the text
 * selected for retyping.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 起動時のパスワード入力画面
	/// 正しいパスワード（RsnK の S_PassWord）が入力されたら起動画面の ShowMain を呼ぶ。
	/// 中止すると起動画面を閉じてプログラムを終わる。
	/// </summary>
	public class frmPassWord : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblPassWord;
		private System.Windows.Forms.TextBox txtPassWord;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		private frmStart m_frmStart;		// 起動画面

		public frmPassWord(frmStart owner)
		{
			InitializeComponent();
			m_frmStart = owner;
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblPassWord = new System.Windows.Forms.Label();
			this.txtPassWord = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPassWord
			// 
			this.lblPassWord.Location = new System.Drawing.Point(16, 20);
			this.lblPassWord.Name = "lblPassWord";
			this.lblPassWord.Size = new System.Drawing.Size(80, 20);
			this.lblPassWord.TabIndex = 0;
			this.lblPassWord.Text = "パスワード";
			this.lblPassWord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPassWord
			// 
			this.txtPassWord.Location = new System.Drawing.Point(100, 20);
			this.txtPassWord.MaxLength = 50;
			this.txtPassWord.Name = "txtPassWord";
			this.txtPassWord.PasswordChar = '*';
			this.txtPassWord.Size = new System.Drawing.Size(180, 19);
			this.txtPassWord.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(112, 56);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 28);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(200, 56);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 28);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmPassWord
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(296, 96);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtPassWord);
			this.Controls.Add(this.lblPassWord);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmPassWord";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "パスワード入力";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// If the check throws, the error is shown and the dialog stays open without
				// calling ShowMain.
				if (!CRsnCommon.CheckPassword(txtPassWord.Text))
				{
					MessageBox.Show("パスワードが違います。", CRsnCommon.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					txtPassWord.SelectAll();
					txtPassWord.Focus();
					return;
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
				return;
			}
			// 起動画面がこの画面を閉じてからメイン画面を開く
			m_frmStart.ShowMain();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Closes the start form rather than this dialog itself.
			m_frmStart.Close();
		}
	}
}
