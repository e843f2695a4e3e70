/*
 * Searches the standard residential lots of the city being edited by number, base-lot flag,
 * address and price range, and opens the matching rows in a list dialog. The combo box, the range
 * boxes, the WHERE clause, the form layout and the "nothing found" message all come from
 * frmSearchRsn's shared helpers, so a change there also affects this form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 標準宅地検索
	/// 標準宅地番号（部分一致）・基準宅地・所在（部分一致）・価格の範囲で編集中の市区町村の標準宅地を探し、
	/// 見つかった標準宅地を標準宅地一覧（frmListHjn）に出す。一覧の「地図表示」で地図上の標準宅地へ移動し強調表示する。
	/// </summary>
	public class frmSearchHjn : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtHjnNo;
		private System.Windows.Forms.ComboBox cboKijun;
		private System.Windows.Forms.TextBox txtJyuusyo;
		private System.Windows.Forms.TextBox txtPriceMin;
		private System.Windows.Forms.TextBox txtPriceMax;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnClose;
		private CRsnCommon m_RsnCommon;
		private CHjnData m_Data;

		public frmSearchHjn(CRsnCommon cmn, CHjnData data)
		{
			InitializeComponent();
			m_RsnCommon = cmn;
			m_Data = data;
			ArrayList list = new ArrayList();
			CRsnAttCmn.GetKijnTakuList(list);
			frmSearchRsn.AddAll(cboKijun, list);
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.cboKijun = new System.Windows.Forms.ComboBox();
			this.btnSearch = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.txtHjnNo = frmAttHjn.AddRow(this, "標準宅地番号", 12, 12, 120);
			this.txtHjnNo.Name = "txtHjnNo";
			frmAttHjn.AddLabel(this, "基準宅地", 36, 12);
			this.cboKijun.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboKijun.Location = new System.Drawing.Point(116, 36);
			this.cboKijun.Name = "cboKijun";
			this.cboKijun.Size = new System.Drawing.Size(120, 20);
			this.txtJyuusyo = frmAttHjn.AddRow(this, "所在", 60, 12, 170);
			this.txtJyuusyo.Name = "txtJyuusyo";
			this.txtPriceMin = frmAttHjn.AddRow(this, "価格(円/㎡)", 84, 12, 80);
			this.txtPriceMin.Name = "txtPriceMin";
			this.txtPriceMax = frmSearchRsn.AddMax(this, this.txtPriceMin);
			this.txtPriceMax.Name = "txtPriceMax";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// frmSearchHjn
			// 
			this.Controls.Add(this.cboKijun);
			frmSearchRsn.SetSearchForm(this, this.btnSearch, this.btnClose, 116, "標準宅地検索");
			this.ResumeLayout(false);

		}
		#endregion

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			string price;
			// An invalid price entry stops the search here and leaves the form open for
			// correction.
			if (!frmSearchRsn.MinMax(txtPriceMin, txtPriceMax, "価格", out price)) return;
			string sql = "SELECT R_KIJUNN.項目,EL , 標準宅地番号 , 基準宅地FLG , 価格,住所"
				+ " FROM M_HYOJN INNER JOIN R_KIJUNN ON M_HYOJN.基準宅地FLG = R_KIJUNN.CODE"
				+ frmSearchRsn.Where(CRsnAttCmn.MakeLikeSQL(txtHjnNo.Text, "標準宅地番号"), CRsnAttCmn.MakeComboxSQL(cboKijun, "M_HYOJN.基準宅地FLG"),
					CRsnAttCmn.MakeLikeSQL(txtJyuusyo.Text, "住所"), price)
				+ " ORDER BY 標準宅地番号";
			try
			{
				// The query runs against the data of EditCityCode.
				DataTable tbl = m_RsnCommon.GetDataTableSimEx(sql, m_RsnCommon.EditCityCode);
				if (!frmSearchRsn.Found(tbl)) return;
				using (frmListHjn frm = new frmListHjn(m_RsnCommon, m_Data, tbl))
				{
					// Modal, so the search form can be used again after the list closes. The using
					// block disposes the list.
					frm.ShowDialog(this);
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}
	}
}
