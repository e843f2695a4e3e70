/*
 * Searches the inheritance-tax route values of the city being edited by tax office, link number,
 * price range, leasehold ratio and district type, and shows the matches in a list dialog. The
 * three combo boxes are filled once in the constructor, each with a leading "指定なし" entry. The
 * search combines their conditions with the link and price conditions through frmSearchRsn's
 * helpers.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 相続税路線価検索
	/// 管轄税務署・リンクNo（部分一致）・路線価の範囲・借地権割合・地区区分で編集中の市区町村の相続税路線価を探し、
	/// 見つかった路線を相続税路線価一覧（frmListSozok）に出す。一覧の「地図表示」で地図上の路線へ移動し強調表示する。
	/// </summary>
	public class frmSearchSozok : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox cboZeimu;
		private System.Windows.Forms.TextBox txtLinkNo;
		private System.Windows.Forms.TextBox txtPriceMin;
		private System.Windows.Forms.TextBox txtPriceMax;
		private System.Windows.Forms.ComboBox cboShakuchi;
		private System.Windows.Forms.ComboBox cboChiku;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnClose;
		private CRsnCommon m_RsnCommon;
		private CSozokData m_Data;

		public frmSearchSozok(CRsnCommon cmn, CSozokData data)
		{
			InitializeComponent();
			m_RsnCommon = cmn;
			m_Data = data;
			ArrayList list = new ArrayList();
			// Tax offices are read for EditCityCode, so this list depends on the city being edited
			// when the form is created.
			CRsnAttCmn.GetZeimusyoList(list, cmn.EditCityCode);
			frmSearchRsn.AddAll(cboZeimu, list);
			// Each combo box gets a new list, because AddAll inserts into the list it is given.
			list = new ArrayList();
			CRsnAttCmn.GetShakuchiList(list);
			frmSearchRsn.AddAll(cboShakuchi, list);
			list = new ArrayList();
			CRsnAttCmn.GetChikakuKList(list);
			frmSearchRsn.AddAll(cboChiku, list);
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.cboZeimu = new System.Windows.Forms.ComboBox();
			this.cboShakuchi = new System.Windows.Forms.ComboBox();
			this.cboChiku = new System.Windows.Forms.ComboBox();
			this.btnSearch = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			frmAttHjn.AddLabel(this, "管轄税務署", 12, 12);
			this.cboZeimu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboZeimu.Location = new System.Drawing.Point(116, 12);
			this.cboZeimu.Name = "cboZeimu";
			this.cboZeimu.Size = new System.Drawing.Size(160, 20);
			this.txtLinkNo = frmAttHjn.AddRow(this, "リンクNo", 36, 12, 80);
			this.txtLinkNo.Name = "txtLinkNo";
			this.txtPriceMin = frmAttHjn.AddRow(this, "路線価", 60, 12, 60);
			this.txtPriceMin.Name = "txtPriceMin";
			this.txtPriceMax = frmSearchRsn.AddMax(this, this.txtPriceMin);
			this.txtPriceMax.Name = "txtPriceMax";
			frmAttHjn.AddLabel(this, "借地権割合", 84, 12);
			this.cboShakuchi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboShakuchi.Location = new System.Drawing.Point(116, 84);
			this.cboShakuchi.Name = "cboShakuchi";
			this.cboShakuchi.Size = new System.Drawing.Size(80, 20);
			frmAttHjn.AddLabel(this, "地区区分", 108, 12);
			this.cboChiku.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboChiku.Location = new System.Drawing.Point(116, 108);
			this.cboChiku.Name = "cboChiku";
			this.cboChiku.Size = new System.Drawing.Size(160, 20);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// frmSearchSozok
			// 
			this.Controls.Add(this.cboZeimu);
			this.Controls.Add(this.cboShakuchi);
			this.Controls.Add(this.cboChiku);
			frmSearchRsn.SetSearchForm(this, this.btnSearch, this.btnClose, 140, "相続税路線価検索");
			this.ResumeLayout(false);

		}
		#endregion

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			string price;
			// The range applies to ROSEN_K, the price column this query also selects.
			if (!frmSearchRsn.MinMax(txtPriceMin, txtPriceMax, "ROSEN_K", out price)) return;
			// The LEFT JOINs keep routes that have no matching district or tax office code; their
			// names come back null.
			string sql = "SELECT DISTINCT M_SOUZOKU.EL, M_SOUZOKU.S_CODE, R_ZEIMUSYO.NAME, LINKNO, R_CHIKU_K.NAME, ROSEN_K"
				+ " FROM ((M_SOUZOKU LEFT JOIN R_CHIKU_K ON M_SOUZOKU.CHIKU_K = R_CHIKU_K.CODE)"
				+ " LEFT JOIN R_ZEIMUSYO ON M_SOUZOKU.Z_CODE = R_ZEIMUSYO.CODE)"
				+ frmSearchRsn.Where(CRsnAttCmn.MakeComboxSQL(cboZeimu, "M_SOUZOKU.Z_CODE"), CRsnAttCmn.MakeLikeSQL(txtLinkNo.Text, "LINKNO"), price,
					CRsnAttCmn.MakeComboxSQL(cboShakuchi, "M_SOUZOKU.SHAKUCHI"), CRsnAttCmn.MakeComboxNumSQL(cboChiku, "M_SOUZOKU.CHIKU_K"))
				+ " ORDER BY LINKNO";
			try
			{
				DataTable tbl = CRsnCommon.GetDataTable(sql, m_RsnCommon.EditCityCode);
				if (!frmSearchRsn.Found(tbl)) return;
				using (frmListSozok frm = new frmListSozok(m_RsnCommon, m_Data, tbl))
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
