/*
 * Hosts three grid and text pairs plus a count label, all filled by a CHirituSelect. The kind
 * buttons switch it to pick map figures of that kind, and Clear resets it. Closing the window
 * disposes the helper, ends figure editing and turns the main menu back on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// バラツキ率・スラズレ率
	/// 種別のボタンで地図から図形を３つ選ぶと（CHirituSelect）、①を 10 とした②③の価格の比率を出す。
	/// </summary>
	public class frmHirituSelect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid grd1;
		private System.Windows.Forms.DataGrid grd2;
		private System.Windows.Forms.DataGrid grd3;
		private System.Windows.Forms.TextBox txt1;
		private System.Windows.Forms.TextBox txt2;
		private System.Windows.Forms.TextBox txt3;
		private System.Windows.Forms.Label lblCount;
		private System.Windows.Forms.Button btnRsn;
		private System.Windows.Forms.Button btnHjn;
		private System.Windows.Forms.Button btnSzk;
		private System.Windows.Forms.Button btnTika;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnClose;
		private CEditFigure m_EditFigure;
		private CHirituSelect m_Hiritu;

		public frmHirituSelect(CEditFigure editFigure)
		{
			InitializeComponent();
			m_EditFigure = editFigure;
			// The helper is given the controls and writes the selected figures and ratios into
			// them. It is cleared at once so the window opens empty.
			m_Hiritu = new CHirituSelect(editFigure, grd1, grd2, grd3, txt1, txt2, txt3, lblCount);
			m_Hiritu.Clear();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.grd1 = new System.Windows.Forms.DataGrid();
			this.grd2 = new System.Windows.Forms.DataGrid();
			this.grd3 = new System.Windows.Forms.DataGrid();
			this.txt1 = new System.Windows.Forms.TextBox();
			this.txt2 = new System.Windows.Forms.TextBox();
			this.txt3 = new System.Windows.Forms.TextBox();
			this.lblCount = new System.Windows.Forms.Label();
			this.btnRsn = new System.Windows.Forms.Button();
			this.btnHjn = new System.Windows.Forms.Button();
			this.btnSzk = new System.Windows.Forms.Button();
			this.btnTika = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			DataGrid[] grids = { this.grd1, this.grd2, this.grd3 };
			TextBox[] texts = { this.txt1, this.txt2, this.txt3 };
			for (int i = 0; i < 3; i++)
			{
				((System.ComponentModel.ISupportInitialize)(grids[i])).BeginInit();
				grids[i].DataMember = "";
				grids[i].HeaderForeColor = System.Drawing.SystemColors.ControlText;
				grids[i].Location = new System.Drawing.Point(8 + i * 216, 40);
				grids[i].Name = "grd" + (i + 1);
				grids[i].ReadOnly = true;
				grids[i].Size = new System.Drawing.Size(208, 80);
				((System.ComponentModel.ISupportInitialize)(grids[i])).EndInit();
				texts[i].Location = new System.Drawing.Point(8 + i * 216, 128);
				texts[i].Name = "txt" + (i + 1);
				texts[i].ReadOnly = true;
				texts[i].Size = new System.Drawing.Size(208, 19);
				texts[i].TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.Controls.Add(grids[i]);
				this.Controls.Add(texts[i]);
			}
			this.lblCount.Location = new System.Drawing.Point(8, 12);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new System.Drawing.Size(160, 16);
			string[] kinds = { "路線価", "標準宅地", "相続税路線価", "地価公示・調査" };
			Button[] buttons = { this.btnRsn, this.btnHjn, this.btnSzk, this.btnTika };
			for (int i = 0; i < 4; i++)
			{
				buttons[i].Location = new System.Drawing.Point(176 + i * 100, 6);
				buttons[i].Size = new System.Drawing.Size(96, 26);
				buttons[i].Text = kinds[i];
				buttons[i].Click += new System.EventHandler(this.btnKind_Click);
				this.Controls.Add(buttons[i]);
			}
			this.btnRsn.Name = "btnRsn";
			this.btnHjn.Name = "btnHjn";
			this.btnSzk.Name = "btnSzk";
			this.btnTika.Name = "btnTika";
			this.btnClear.Location = new System.Drawing.Point(472, 156);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(80, 28);
			this.btnClear.Text = "クリア";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			this.btnClose.Location = new System.Drawing.Point(560, 156);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 28);
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmHirituSelect
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(656, 192);
			this.Controls.Add(this.lblCount);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.btnClose);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmHirituSelect";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "バラツキ率・スラズレ率";
			this.Closed += new System.EventHandler(this.frmHirituSelect_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnKind_Click(object sender, System.EventArgs e)
		{
			// btnRsn falls through to this default; the other buttons are matched by reference.
			DataKind kind = DataKind.Rsn;
			if (sender == btnHjn) kind = DataKind.Hjn;
			else if (sender == btnSzk) kind = DataKind.Szk;
			else if (sender == btnTika) kind = DataKind.Tika;
			try
			{
				m_Hiritu.SetModeType(kind);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			m_Hiritu.Clear();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmHirituSelect_Closed(object sender, System.EventArgs e)
		{
			// The helper is disposed before the figure editing is ended and the menu is
			// re-enabled.
			m_Hiritu.Dispose();
			m_EditFigure.EditFigureEnd();
			// 図形の選択が終わるたびにメニューは止められているので、閉じたら戻す
			m_EditFigure.RsnCommon.MainForm.SetMenuEnabled(true);
		}
	}
}
