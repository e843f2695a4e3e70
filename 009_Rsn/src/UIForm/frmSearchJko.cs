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
		private System.ComponentModel.Container components = null;
		private CRsnCommon m_RsnCommon;
		private CJkoData m_Data;

		public frmSearchJko(CRsnCommon cmn, CJkoData data)
		{
			InitializeComponent();
			m_RsnCommon = cmn;
			m_Data = data;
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
			this.btnSearch = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.txtJkoNo = frmAttHjn.AddRow(this, "状況類似地域番号", 12, 12, 120);
			this.txtJkoNo.Name = "txtJkoNo";
			this.txtGairoNo = frmAttHjn.AddRow(this, "主要な街路", 36, 12, 120);
			this.txtGairoNo.Name = "txtGairoNo";
			this.btnSearch.Location = new System.Drawing.Point(120, 68);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(80, 28);
			this.btnSearch.Text = "検索";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(208, 68);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 28);
			this.btnClose.Text = "閉じる";
			// 
			// frmSearchJko
			// 
			this.AcceptButton = this.btnSearch;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(300, 108);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.btnClose);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSearchJko";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "状況類似地域検索";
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
