/*
 * Pages through the image files of a CBairitsuFileList, one file per page, in a maximized
 * borderless window. The file array is taken once in the constructor, so later filtering of the
 * list does not change what is shown. ShowPage alone moves the page, loads the image and updates
 * the counter and the buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 倍率表の表示画面。CBairitsuFileList で絞り込んだ画像を１頁ずつ表示する。
	/// </summary>
	public class frmBairitsu : System.Windows.Forms.Form
	{
		private string[] m_Files;
		private int m_Page;
		public System.Windows.Forms.PictureBox picPage;
		public System.Windows.Forms.Button btnPrev;
		public System.Windows.Forms.Button btnNext;
		public System.Windows.Forms.Button btnBack;
		public System.Windows.Forms.Label lblPage;

		public frmBairitsu(CBairitsuFileList FileList)
		{
			m_Files = FileList.Files;
			InitializeComponent();
			ShowPage(0);
		}

		/// <summary>表示中の頁（0から）</summary>
		public int Page
		{
			get { return m_Page; }
		}

		private void InitializeComponent()
		{
			this.picPage = new System.Windows.Forms.PictureBox();
			this.btnPrev = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnBack = new System.Windows.Forms.Button();
			this.lblPage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.picPage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.picPage.BackColor = System.Drawing.Color.White;
			this.picPage.Location = new System.Drawing.Point(8, 8);
			this.picPage.Name = "picPage";
			this.picPage.Size = new System.Drawing.Size(784, 480);
			this.picPage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.btnPrev.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnPrev.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnPrev.Location = new System.Drawing.Point(8, 500);
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Size = new System.Drawing.Size(190, 70);
			this.btnPrev.Text = "＜前の頁";
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			this.lblPage.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.lblPage.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPage.Location = new System.Drawing.Point(206, 518);
			this.lblPage.Name = "lblPage";
			this.lblPage.Size = new System.Drawing.Size(180, 36);
			this.lblPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnNext.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnNext.Location = new System.Drawing.Point(394, 500);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(190, 70);
			this.btnNext.Text = "次の頁＞";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			this.btnBack.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnBack.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnBack.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnBack.Location = new System.Drawing.Point(602, 500);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(190, 70);
			this.btnBack.Text = "＜戻る";
			this.BackColor = System.Drawing.Color.PaleTurquoise;
			this.CancelButton = this.btnBack;
			this.ClientSize = new System.Drawing.Size(800, 580);
			this.ControlBox = false;
			this.Controls.Add(this.picPage);
			this.Controls.Add(this.btnPrev);
			this.Controls.Add(this.lblPage);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnBack);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmBairitsu";
			this.ShowInTaskbar = false;
			this.Text = "倍率表";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
		}

		private void ShowPage(int page)
		{
			if (m_Files.Length == 0)
				return;
			// Clamps the request: with 3 files, page 5 shows index 2 and the label reads 3 / 3,
			// while -1 shows index 0 and reads 1 / 3.
			m_Page = Math.Max(0, Math.Min(page, m_Files.Length - 1));
			if (picPage.Image != null)
				picPage.Image.Dispose();
			// ファイルを開いたままにしないよう、読み込んだ画像の複製を表示する
			using (Image img = Image.FromFile(m_Files[m_Page]))
			{
				picPage.Image = new Bitmap(img);
			}
			lblPage.Text = (m_Page + 1).ToString() + " / " + m_Files.Length.ToString();
			btnPrev.Enabled = m_Page > 0;
			btnNext.Enabled = m_Page < m_Files.Length - 1;
		}

		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			ShowPage(m_Page - 1);
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			ShowPage(m_Page + 1);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && picPage.Image != null)
			{
				picPage.Image.Dispose();
				picPage.Image = null;
			}
			base.Dispose(disposing);
		}
	}
}
