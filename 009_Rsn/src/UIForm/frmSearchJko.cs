/*
 * Searches the similar-condition areas of the city being edited by area number and main street
 * route number, both partial matches, and shows the hits in a list dialog opened in view mode. It
 * has no combo box or range, so it uses only Where, SetSearchForm and Found from frmSearchRsn.
 * SetSearchForm at y 68 gives a 300 by 108 client area.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 状況類似地域検索
	/// 状況類似地域番号・主要な街路の路線番号（いずれも部分一致）で編集中の市区町村の状況類似地域を探し、
	/// 見つかった地域を状況類似地域一覧（frmListJko）に出す。一覧の「地図表示」で地図上の地域へ移動し強調表示する。
	/// </summary>
	public class frmSearchJko : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtJkoNo;
		private System.Windows.Forms.TextBox txtGairoNo;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnClose;
		private CRsnCommon m_RsnCommon;
		private CJkoData m_Data;

		public frmSearchJko(CRsnCommon cmn, CJkoData data)
		{
			InitializeComponent();
			m_RsnCommon = cmn;
			m_Data = data;
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.btnSearch = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.txtJkoNo = frmAttHjn.AddRow(this, "状況類似地域番号", 12, 12, 120);
			this.txtJkoNo.Name = "txtJkoNo";
			this.txtGairoNo = frmAttHjn.AddRow(this, "主要な街路", 36, 12, 120);
			this.txtGairoNo.Name = "txtGairoNo";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// frmSearchJko
			// 
			frmSearchRsn.SetSearchForm(this, this.btnSearch, this.btnClose, 68, "状況類似地域検索");
			this.ResumeLayout(false);

		}
		#endregion

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			string sql = "SELECT M_RUIJI.EL, R_YOUTO.用途, M_RUIJI.主要街路路線番号, M_RUIJI.JkoNo"
				+ " FROM M_RUIJI LEFT JOIN R_YOUTO ON M_RUIJI.用途地域 = R_YOUTO.CODE"
				+ frmSearchRsn.Where(CRsnAttCmn.MakeLikeSQL(txtJkoNo.Text, "M_RUIJI.JkoNo"), CRsnAttCmn.MakeLikeSQL(txtGairoNo.Text, "M_RUIJI.主要街路路線番号"))
				+ " ORDER BY M_RUIJI.JkoNo";
			try
			{
				DataTable tbl = m_RsnCommon.GetDataTableSimEx(sql, m_RsnCommon.EditCityCode);
				if (!frmSearchRsn.Found(tbl)) return;
				// The using block disposes the list once the modal dialog returns.
				using (frmListJko frm = new frmListJko(m_RsnCommon, m_Data, tbl, FormMode.View))
				{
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
