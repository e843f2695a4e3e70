/*
 * Full-screen variant of the base list form that shows the base's list and its two buttons inside
 * a centred panel. The constructor hides the base caption text box, relabels the buttons and moves
 * them, the list and both labels into the panel with larger sizes and fonts. On load the window is
 * maximized and every control is placed relative to the panel and the list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn
{
	public class frmListZeimuScreen : Rsn.frmListZeimu3
	{
		public System.Windows.Forms.Label lblCityNm;
		public System.Windows.Forms.Label lblCaption;
		private System.Windows.Forms.Panel pnlMain;

		public frmListZeimuScreen(Rsn.CRsnCommon RsnCommon, int CityCode, Rsn.UIForm.CBairitsuFileList FileList)
			: base(RsnCommon, CityCode, FileList)
		{
			InitializeComponent();
			this.txtCaption.Visible = false;
			this.btnExcute.Text="倍率表を表示＞";
			this.btnClose.Text="＜戻る";
			// A control has one parent, so adding these to the panel takes them off the form, and
			// their locations become panel-relative.
			this.pnlMain.Controls.Add(this.btnExcute);
			this.pnlMain.Controls.Add(this.btnClose);
			this.pnlMain.Controls.Add(this.lstZeimu);
			this.pnlMain.Controls.Add(this.lblCaption);
			this.pnlMain.Controls.Add(this.lblCityNm);

			// Runs after InitializeComponent, so these sizes replace the designer values.
			this.lstZeimu.Size = new System.Drawing.Size(711,328);
			this.lstZeimu.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(128)));

			this.btnExcute.Size = new System.Drawing.Size(266, 76);
			this.btnClose.Size  = new System.Drawing.Size(266, 76);
			this.btnExcute.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(128)));
			this.btnClose.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(128)));
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmListZeimuScreen));
			this.lblCityNm = new System.Windows.Forms.Label();
			this.lblCaption = new System.Windows.Forms.Label();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// txtCaption
			// 
			this.txtCaption.Location = new System.Drawing.Point(8, 6);
			this.txtCaption.Name = "txtCaption";
			this.txtCaption.Size = new System.Drawing.Size(464, 28);
			// 
			// btnExcute
			// 
			this.btnExcute.Location = new System.Drawing.Point(302, 170);
			this.btnExcute.Name = "btnExcute";
			this.btnExcute.Size = new System.Drawing.Size(79, 28);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(381, 170);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(78, 28);
			// 
			// lstZeimu
			// 
			this.lstZeimu.ItemHeight = 24;
			this.lstZeimu.Location = new System.Drawing.Point(8, 34);
			this.lstZeimu.Name = "lstZeimu";
			this.lstZeimu.Size = new System.Drawing.Size(464, 76);
			// 
			// lblCityNm
			// 
			this.lblCityNm.BackColor = System.Drawing.Color.Transparent;
			this.lblCityNm.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblCityNm.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblCityNm.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblCityNm.Location = new System.Drawing.Point(56, 100);
			this.lblCityNm.Name = "lblCityNm";
			this.lblCityNm.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblCityNm.Size = new System.Drawing.Size(1277, 50);
			this.lblCityNm.TabIndex = 9;
			this.lblCityNm.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblCaption
			// 
			this.lblCaption.BackColor = System.Drawing.Color.Transparent;
			this.lblCaption.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblCaption.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblCaption.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblCaption.Location = new System.Drawing.Point(56, 20);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblCaption.Size = new System.Drawing.Size(1299, 50);
			this.lblCaption.TabIndex = 8;
			this.lblCaption.Text = "税務署を選択してください";
			this.lblCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pnlMain
			// 
			this.pnlMain.Location = new System.Drawing.Point(78, 220);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(1232, 520);
			this.pnlMain.TabIndex = 10;
			// 
			// frmListZeimuScreen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
			this.BackColor = System.Drawing.Color.PaleTurquoise;
			this.ClientSize = new System.Drawing.Size(1286, 753);
			this.ControlBox = true;
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.lblCityNm);
			this.Controls.Add(this.lblCaption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmListZeimuScreen";
			this.Text = "路線価等情報公開システム";
			this.Load += new System.EventHandler(this.frmListZeimuScreen_Load);
			this.Controls.SetChildIndex(this.lblCaption,0);
			this.Controls.SetChildIndex(this.lblCityNm,0);
			this.Controls.SetChildIndex(this.pnlMain,0);
			this.Controls.SetChildIndex(this.txtCaption, 0);
			this.Controls.SetChildIndex(this.lstZeimu, 0);
			this.Controls.SetChildIndex(this.btnClose, 0);
			this.Controls.SetChildIndex(this.btnExcute, 0);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmListZeimuScreen_Load(object sender, System.EventArgs e)
		{
			this.Text = "路線価等情報公開システムVer4.00";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;

			// The panel is 100 narrower and 150 shorter than the window, then centred in it.
			pnlMain.Size = new System.Drawing.Size(this.Width - 100, this.Height - 50 - 100);
			int left = this.Width/2 - pnlMain.Width/2;
			int top  = this.Height/2 - pnlMain.Height/2;
			pnlMain.Location = new System.Drawing.Point(left, top);

			lstZeimu.Location = new System.Drawing.Point(pnlMain.Width/2 - lstZeimu.Width/2, 100);

			left = pnlMain.Width/2 - lblCaption.Width/2;
			// The caption sits 100 above the list and the city name 50 above it.
			lblCaption.Location = new System.Drawing.Point(left, lstZeimu.Top - 100);

			left = pnlMain.Width/2 - lblCityNm.Width/2;
			lblCityNm.Location = new System.Drawing.Point(left, lstZeimu.Top - 50);

			// With the list at Left 235 and Right 946 and 266-wide buttons, execute goes to x 152
			// and close to 763, both 50 below the list.
			btnExcute.Location = new Point(lstZeimu.Left - (btnExcute.Width/2) + 50, lstZeimu.Bottom + 50);
			btnClose.Location = new Point(lstZeimu.Right - (btnClose.Width/2) - 50, lstZeimu.Bottom + 50);
			// The swap leaves execute on the right and close on the left.
			Point point = btnExcute.Location;
			btnExcute.Location = btnClose.Location;
			btnClose.Location = point;
		}
	}
}
