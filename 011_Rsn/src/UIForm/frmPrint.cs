/*
 * Small always-on-top tool window that drives a CRsnPrinter over the current map. From it the user
 * switches to range selection, then previews or prints at the scale typed in cboZoom. The printer
 * helper is built in the constructor from the form's AmPrinter and the shared map control, and it
 * is disposed when the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 画面内印刷。表示中の地図を CRsnPrinter の通常印刷モードで印刷・プレビューする。
	/// 「範囲指定」で地図上に印刷範囲の矩形を描くと、その範囲を印刷する（無ければ画面の幅）。
	/// </summary>
	public class frmPrint : System.Windows.Forms.Form
	{
		private CRsnCommon m_RsnCommon;
		private CRsnPrinter m_cPrin;
		private System.ComponentModel.IContainer components;
		private ActiveMap.Map.MapObject.AmPrinter amPrinter1;
		private System.Windows.Forms.Label lblScale;
		public System.Windows.Forms.ComboBox cboZoom;
		public System.Windows.Forms.Button btnRect;
		public System.Windows.Forms.Button btnPreview;
		public System.Windows.Forms.Button btnPrint;
		public System.Windows.Forms.Button btnClose;

		public frmPrint(CRsnCommon RsnCommon)
		{
			m_RsnCommon = RsnCommon;
			InitializeComponent();
			// Must come after InitializeComponent, which creates amPrinter1 and cboZoom; the combo
			// box then starts at the map's current scale.
			m_cPrin = new CRsnPrinter(amPrinter1, RsnCommon.MapCtrl1, CRsnPrinter.PrinModeEnum.NormalPrintmode);
			m_cPrin.SetRsnCommon(RsnCommon);
			m_cPrin.SetZoomCboText(cboZoom);
			cboZoom.Text = RsnCommon.MapCtrl1.MapScale.ToString();
			this.Closed += new EventHandler(this.frmPrint_Closed);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.amPrinter1 = new ActiveMap.Map.MapObject.AmPrinter(this.components);
			this.lblScale = new System.Windows.Forms.Label();
			this.cboZoom = new System.Windows.Forms.ComboBox();
			this.btnRect = new System.Windows.Forms.Button();
			this.btnPreview = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			Font font = new System.Drawing.Font("ＭＳ Ｐゴシック", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblScale.Font = font;
			this.lblScale.Location = new System.Drawing.Point(8, 12);
			this.lblScale.Size = new System.Drawing.Size(70, 20);
			this.lblScale.Text = "縮尺 1/";
			this.cboZoom.Font = font;
			this.cboZoom.Location = new System.Drawing.Point(80, 8);
			this.cboZoom.Name = "cboZoom";
			this.cboZoom.Size = new System.Drawing.Size(110, 23);
			this.btnRect.Font = font;
			this.btnRect.Location = new System.Drawing.Point(8, 44);
			this.btnRect.Name = "btnRect";
			this.btnRect.Size = new System.Drawing.Size(90, 32);
			this.btnRect.Text = "範囲指定";
			this.btnRect.Click += new System.EventHandler(this.btnRect_Click);
			this.btnPreview.Font = font;
			this.btnPreview.Location = new System.Drawing.Point(104, 44);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(90, 32);
			this.btnPreview.Text = "プレビュー";
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			this.btnPrint.Font = font;
			this.btnPrint.Location = new System.Drawing.Point(8, 82);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(90, 32);
			this.btnPrint.Text = "印刷";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			this.btnClose.Font = font;
			this.btnClose.Location = new System.Drawing.Point(104, 82);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(90, 32);
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.ClientSize = new System.Drawing.Size(202, 122);
			this.Controls.Add(this.lblScale);
			this.Controls.Add(this.cboZoom);
			this.Controls.Add(this.btnRect);
			this.Controls.Add(this.btnPreview);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmPrint";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "印刷";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		private void btnRect_Click(object sender, System.EventArgs e)
		{
			m_cPrin.PrintRectMode();
		}

		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			if (!m_cPrin.CheckScale(cboZoom.Text))
				return;
			m_cPrin.Preview();
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			// The printer check runs only after the scale check has passed.
			if (!m_cPrin.CheckScale(cboZoom.Text) || !m_cPrin.CheckUsedPrinter())
				return;
			m_cPrin.Print();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmPrint_Closed(object sender, System.EventArgs e)
		{
			if (m_cPrin != null)
			{
				// Nulled so the helper is disposed only once.
				m_cPrin.Dispose();
				m_cPrin = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
