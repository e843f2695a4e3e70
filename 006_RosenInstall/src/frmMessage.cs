/*
 * A fixed, topmost dialog that shows a read-only, scrollable message with an OK button returning
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RosenInstall
{
	/// <summary>
	/// メッセージ表示フォーム（エラー、CD入れ替え通知）
	/// </summary>
	public class frmMessage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtMessage;
		private System.Windows.Forms.Button btnOK;

		public frmMessage()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtMessage
			// 
			this.txtMessage.Location = new System.Drawing.Point(8, 8);
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ReadOnly = true;
			this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMessage.Size = new System.Drawing.Size(432, 120);
			this.txtMessage.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(352, 136);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 28);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			// 
			// frmMessage
			// 
			this.AcceptButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(448, 172);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtMessage);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMessage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// 表示するメッセージを設定する
		/// </summary>
		/// <param name="strCaption">タイトル</param>
		/// <param name="strMessage">メッセージ</param>
		public void SetMessege(string strCaption, string strMessage)
		{
			this.Text = strCaption;
			// "a\nb" and "a\r\nb" both become "a\r\nb". CRLF is first folded to LF so the second
			// step does not double it; the multiline TextBox needs CRLF to break lines.
			this.txtMessage.Text = strMessage.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
		}
	}
}
