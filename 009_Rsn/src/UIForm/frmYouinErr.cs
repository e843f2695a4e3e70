/*
 * Modal, read-only, unwrapped text viewer for one error message. ShowErrMessage fills it, blocks
 * until closed, then disposes the form, so each instance can be shown only once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 価格形成要因の入出力で起きたエラーの内容を表示する画面
	/// </summary>
	public class frmYouinErr : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtErr;
		private System.Windows.Forms.Button btnClose;

		public frmYouinErr()
		{
			InitializeComponent();
		}

		/// <summary>
		/// エラー内容を表示する（閉じるまで戻らない）
		/// </summary>
		public void ShowErrMessage(string msg)
		{
			txtErr.Text = msg;
			// Caret at the start, with nothing selected, so the view opens at the top.
			txtErr.Select(0, 0);
			this.ShowDialog();
			this.Dispose();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.txtErr = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtErr
			// 
			this.txtErr.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtErr.Location = new System.Drawing.Point(8, 8);
			this.txtErr.Multiline = true;
			this.txtErr.Name = "txtErr";
			this.txtErr.ReadOnly = true;
			this.txtErr.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtErr.Size = new System.Drawing.Size(520, 300);
			this.txtErr.TabIndex = 0;
			this.txtErr.WordWrap = false;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(448, 316);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 28);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "閉じる";
			// 
			// frmYouinErr
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(536, 352);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.txtErr);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name = "frmYouinErr";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "価格形成要因入出力 エラー内容";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
