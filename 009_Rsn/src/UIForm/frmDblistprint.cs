/*
 * Prints or previews the rows of a list grid, in the grid's current order, with a title, the city
 * name and page numbers. The constructor keeps only the column styles with a width above zero and
 * captures the bound row list. BeginPrint resets the row and page counters. PrintPage then draws
 * one page at a time, advancing the shared row counter until every row has been printed. Because
 * preview and print both raise BeginPrint, each run starts again from the first row.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 一覧印刷
	/// 一覧画面のデータグリッドの列（表示幅のある列、見出しと書式はグリッドのもの）と行（グリッドの並び順）を、
	/// 表題・市区町村名・頁番号を付けて用紙に収まるだけずつ印刷する。プレビューもできる。
	/// </summary>
	public class frmDblistprint : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.Button btnPreview;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Button btnClose;
		private System.Drawing.Printing.PrintDocument docList;
		private System.ComponentModel.Container components = null;

		private DataGridColumnStyle[] m_Columns;
		private IList m_Rows;
		private string m_CityName;
		private int m_Row;		// 次に印刷する行
		private int m_Page;		// 印刷中の頁

		public frmDblistprint(DataGrid grid, DataTable tbl, DataKind kind, int cityCode)
		{
			InitializeComponent();
			ArrayList cols = new ArrayList();
			if (grid.TableStyles.Count > 0)
			{
				foreach (DataGridColumnStyle cs in grid.TableStyles[0].GridColumnStyles)
				{
					if (cs.Width > 0) cols.Add(cs);
				}
			}
			m_Columns = (DataGridColumnStyle[])cols.ToArray(typeof(DataGridColumnStyle));
			// グリッドの並び順（並べ替えたビュー）で印刷する
			m_Rows = (grid.DataSource != null) ? ((CurrencyManager)grid.BindingContext[grid.DataSource, grid.DataMember]).List : tbl.DefaultView;
			m_CityName = CRsnCommon.GetCityName(cityCode);
			// This only sets the default title; the user can change it before printing.
			switch (kind)
			{
				case DataKind.Rsn: txtTitle.Text = "路線価一覧"; break;
				case DataKind.Hjn: txtTitle.Text = "標準宅地一覧"; break;
				case DataKind.Rij: txtTitle.Text = "状況類似地域一覧"; break;
				case DataKind.Szk: txtTitle.Text = "相続税路線価一覧"; break;
				default: txtTitle.Text = "一覧"; break;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblTitle = new System.Windows.Forms.Label();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.btnPreview = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.docList = new System.Drawing.Printing.PrintDocument();
			this.SuspendLayout();
			this.lblTitle.Location = new System.Drawing.Point(12, 15);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(40, 16);
			this.lblTitle.Text = "表題";
			this.txtTitle.Location = new System.Drawing.Point(56, 12);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(232, 19);
			this.btnPreview.Location = new System.Drawing.Point(24, 44);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(80, 28);
			this.btnPreview.Text = "プレビュー";
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			this.btnPrint.Location = new System.Drawing.Point(116, 44);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(80, 28);
			this.btnPrint.Text = "印刷";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(208, 44);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 28);
			this.btnClose.Text = "閉じる";
			this.docList.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.docList_BeginPrint);
			this.docList.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.docList_PrintPage);
			// 
			// frmDblistprint
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(300, 84);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.txtTitle);
			this.Controls.Add(this.btnPreview);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.btnClose);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDblistprint";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "一覧印刷";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			try
			{
				using (PrintPreviewDialog dlg = new PrintPreviewDialog())
				{
					dlg.Document = docList;
					dlg.ShowDialog(this);
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				docList.DocumentName = txtTitle.Text;
				docList.Print();
				this.Close();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void docList_BeginPrint(object sender, PrintEventArgs e)
		{
			m_Row = 0;
			m_Page = 0;
		}

		/// <summary>
		/// １頁分：表題・市区町村名・頁番号、見出し行、入るだけの行
		/// </summary>
		private void docList_PrintPage(object sender, PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = e.MarginBounds;
			m_Page++;
			using (Font title = new Font(this.Font.FontFamily, 14F, FontStyle.Bold))
			using (Font font = new Font(this.Font.FontFamily, 10F))
			using (Pen pen = new Pen(Color.Black))
			{
				float h = font.GetHeight(g) + 4;
				// The rows per page are the height left after the title and three rows' worth of
				// space for the city line and header. With r.Height 1000, a title height of 25 and
				// h 20, that is (1000 - 25 - 60) / 20, which gives 45. It is never less than one.
				int perPage = Math.Max(1, (int)((r.Height - title.GetHeight(g) - h * 3) / h));
				// This is a ceiling division: 100 rows at 45 per page gives (100 + 44) / 45 = 3
				// pages, and an empty list still counts as one page.
				int pages = Math.Max(1, (m_Rows.Count + perPage - 1) / perPage);
				g.DrawString(txtTitle.Text, title, Brushes.Black, r.Left, r.Top);
				float y = r.Top + title.GetHeight(g) + 4;
				g.DrawString(m_CityName + "　" + m_Page + " / " + pages, font, Brushes.Black, r.Left, y);
				y += h * 1.5f;

				// 列の幅はグリッドの表示幅の比で用紙の幅に割り振る
				int total = 0;
				foreach (DataGridColumnStyle cs in m_Columns) total += cs.Width;
				float[] x = new float[m_Columns.Length + 1];
				x[0] = r.Left;
				for (int i = 0; i < m_Columns.Length; i++)
				{
					// Each column gets the page width in proportion to its grid width. With widths
					// 140, 140, 80 and 80 (total 440) on 700 units, the first column is about
					// 222.7 wide. Math.Max guards against dividing by zero.
					x[i + 1] = x[i] + (float)r.Width * m_Columns[i].Width / Math.Max(total, 1);
					g.DrawString(m_Columns[i].HeaderText, font, Brushes.Black, x[i] + 2, y + 2);
				}
				g.DrawLine(pen, r.Left, y + h, r.Right, y + h);
				y += h;
				// m_Row is not reset here, so the next PrintPage call continues where this page
				// stopped.
				for (int n = 0; n < perPage && m_Row < m_Rows.Count; n++, m_Row++)
				{
					DataRowView row = (DataRowView)m_Rows[m_Row];
					for (int i = 0; i < m_Columns.Length; i++)
					{
						// The text is clipped to the cell with 2 units of padding on each side.
						g.DrawString(CellText(row, m_Columns[i]), font, Brushes.Black, new RectangleF(x[i] + 2, y + 2, x[i + 1] - x[i] - 4, h));
					}
					y += h;
				}
				g.DrawLine(pen, r.Left, y, r.Right, y);
			}
			e.HasMorePages = m_Row < m_Rows.Count;
		}

		private static string CellText(DataRowView row, DataGridColumnStyle cs)
		{
			// A style whose MappingName is not a table column, a null value and DBNull all print
			// as empty.
			object v = row.Row.Table.Columns.Contains(cs.MappingName) ? row[cs.MappingName] : null;
			if (v == null || v is DBNull) return "";
			DataGridTextBoxColumn tc = cs as DataGridTextBoxColumn;
			// The grid column's format string is applied, so "#,##0" turns 1234567 into
			// "1,234,567". A null provider means the current culture.
			if (tc != null && tc.Format != null && tc.Format.Length > 0 && v is IFormattable)
			{
				return ((IFormattable)v).ToString(tc.Format, null);
			}
			return v.ToString();
		}
	}
}
