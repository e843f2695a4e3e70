/*
 * Shows the start dialog: 開始 (also chosen with Enter through AcceptButton) returns OK, and 環境設定
 * returns Abort; the dialog has no Cancel button or control box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 起動画面の上に出す開始ボタンの画面。
	/// 「開始」は OK、「環境設定」は Abort を返す（frmStartView が Abort で環境設定へ進む）。
	/// </summary>
	public class frmStartButton : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Button btnStart;
		public System.Windows.Forms.Button btnSetEnv;
		private System.Windows.Forms.Label lblTitle;

		public frmStartButton()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.btnStart = new System.Windows.Forms.Button();
			this.btnSetEnv = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("MS UI Gothic", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblTitle.Location = new System.Drawing.Point(12, 16);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(456, 40);
			this.lblTitle.Text = "路線価等情報公開システム";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnStart
			// 
			this.btnStart.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnStart.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnStart.Location = new System.Drawing.Point(40, 80);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(180, 75);
			this.btnStart.TabIndex = 0;
			this.btnStart.Text = "開始";
			// 
			// btnSetEnv
			// 
			this.btnSetEnv.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.btnSetEnv.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSetEnv.Location = new System.Drawing.Point(260, 80);
			this.btnSetEnv.Name = "btnSetEnv";
			this.btnSetEnv.Size = new System.Drawing.Size(180, 75);
			this.btnSetEnv.TabIndex = 1;
			this.btnSetEnv.Text = "環境設定";
			// 
			// frmStartButton
			// 
			this.AcceptButton = this.btnStart;
			this.BackColor = System.Drawing.Color.PaleTurquoise;
			this.ClientSize = new System.Drawing.Size(480, 180);
			this.ControlBox = false;
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.btnSetEnv);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmStartButton";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "路線価等情報公開システムVer4.00";
			this.ResumeLayout(false);
		}
	}
}
