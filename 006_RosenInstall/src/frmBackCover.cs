/*
 * A full-screen blue backdrop with a title, shown behind the setup forms. Main shows it and passes
 * it to frmSetUp, whose closing ends the message loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RosenInstall
{
	/// <summary>
	/// セットアップ中の背景フォーム
	/// </summary>
	public class frmBackCover : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;

		public frmBackCover()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Font = new System.Drawing.Font("MS UI Gothic", 20F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
			this.lblTitle.ForeColor = System.Drawing.Color.White;
			this.lblTitle.Location = new System.Drawing.Point(24, 24);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Text = "路線価等データセットアップ";
			// 
			// frmBackCover
			// 
			this.BackColor = System.Drawing.Color.MediumBlue;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmBackCover";
			this.ShowInTaskbar = false;
			this.Text = "路線価等データセットアップ";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			frmBackCover frmCover = new frmBackCover();
			frmCover.Show();
			Application.Run(new frmSetUp(frmCover));
		}
	}
}
