/*
 * Lets the user choose which recorded date to use for each of four data kinds in the city being
 * edited, and saves the choices to the shared environment info. Load fills one list per kind
 * through SetList and preselects the date already held in EnvInfo. The set button copies every
 * selected date back to EnvInfo, then writes them for the city. The inheritance-tax list is filled
 * only when its table exists in the city's database.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// データ基準日の選択画面
	/// 編集地区の S_InvDay（固定資産税・地価公示・地価調査）と S_SozokDay（相続税）の基準日から
	/// 表示する基準日を選び、環境情報（S_データ基準日）に書き込む。
	/// </summary>
	public class frmSelectNendo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblKotei;
		private System.Windows.Forms.Label lblKouji;
		private System.Windows.Forms.Label lblChousa;
		private System.Windows.Forms.Label lblSozok;
		private System.Windows.Forms.ListBox lstRsn;
		private System.Windows.Forms.ListBox lstKouji;
		private System.Windows.Forms.ListBox lstChousa;
		private System.Windows.Forms.ListBox lstSozok;
		private System.Windows.Forms.Button btnSet;
		private System.Windows.Forms.Button btnClose;

		private CRsnCommon m_RsnCommon;

		public frmSelectNendo(CRsnCommon cmn)
		{
			InitializeComponent();
			m_RsnCommon = cmn;
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblKotei = new System.Windows.Forms.Label();
			this.lblKouji = new System.Windows.Forms.Label();
			this.lblChousa = new System.Windows.Forms.Label();
			this.lblSozok = new System.Windows.Forms.Label();
			this.lstRsn = new System.Windows.Forms.ListBox();
			this.lstKouji = new System.Windows.Forms.ListBox();
			this.lstChousa = new System.Windows.Forms.ListBox();
			this.lstSozok = new System.Windows.Forms.ListBox();
			this.btnSet = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblKotei
			// 
			this.lblKotei.Location = new System.Drawing.Point(12, 12);
			this.lblKotei.Name = "lblKotei";
			this.lblKotei.Size = new System.Drawing.Size(120, 20);
			this.lblKotei.TabIndex = 0;
			this.lblKotei.Text = "固定資産税";
			// 
			// lblKouji
			// 
			this.lblKouji.Location = new System.Drawing.Point(140, 12);
			this.lblKouji.Name = "lblKouji";
			this.lblKouji.Size = new System.Drawing.Size(120, 20);
			this.lblKouji.TabIndex = 2;
			this.lblKouji.Text = "地価公示";
			// 
			// lblChousa
			// 
			this.lblChousa.Location = new System.Drawing.Point(268, 12);
			this.lblChousa.Name = "lblChousa";
			this.lblChousa.Size = new System.Drawing.Size(120, 20);
			this.lblChousa.TabIndex = 4;
			this.lblChousa.Text = "地価調査";
			// 
			// lblSozok
			// 
			this.lblSozok.Location = new System.Drawing.Point(396, 12);
			this.lblSozok.Name = "lblSozok";
			this.lblSozok.Size = new System.Drawing.Size(120, 20);
			this.lblSozok.TabIndex = 6;
			this.lblSozok.Text = "相続税";
			// 
			// lstRsn
			// 
			this.lstRsn.ItemHeight = 12;
			this.lstRsn.Location = new System.Drawing.Point(12, 36);
			this.lstRsn.Name = "lstRsn";
			this.lstRsn.Size = new System.Drawing.Size(120, 136);
			this.lstRsn.TabIndex = 1;
			// 
			// lstKouji
			// 
			this.lstKouji.ItemHeight = 12;
			this.lstKouji.Location = new System.Drawing.Point(140, 36);
			this.lstKouji.Name = "lstKouji";
			this.lstKouji.Size = new System.Drawing.Size(120, 136);
			this.lstKouji.TabIndex = 3;
			// 
			// lstChousa
			// 
			this.lstChousa.ItemHeight = 12;
			this.lstChousa.Location = new System.Drawing.Point(268, 36);
			this.lstChousa.Name = "lstChousa";
			this.lstChousa.Size = new System.Drawing.Size(120, 136);
			this.lstChousa.TabIndex = 5;
			// 
			// lstSozok
			// 
			this.lstSozok.ItemHeight = 12;
			this.lstSozok.Location = new System.Drawing.Point(396, 36);
			this.lstSozok.Name = "lstSozok";
			this.lstSozok.Size = new System.Drawing.Size(120, 136);
			this.lstSozok.TabIndex = 7;
			// 
			// btnSet
			// 
			this.btnSet.Location = new System.Drawing.Point(348, 184);
			this.btnSet.Name = "btnSet";
			this.btnSet.Size = new System.Drawing.Size(80, 28);
			this.btnSet.TabIndex = 8;
			this.btnSet.Text = "設定";
			this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(436, 184);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 28);
			this.btnClose.TabIndex = 9;
			this.btnClose.Text = "閉じる";
			// 
			// frmSelectNendo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(528, 224);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSet);
			this.Controls.Add(this.lstSozok);
			this.Controls.Add(this.lstChousa);
			this.Controls.Add(this.lstKouji);
			this.Controls.Add(this.lstRsn);
			this.Controls.Add(this.lblSozok);
			this.Controls.Add(this.lblChousa);
			this.Controls.Add(this.lblKouji);
			this.Controls.Add(this.lblKotei);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelectNendo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "データ基準日選択";
			this.Load += new System.EventHandler(this.frmSelectNendo_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmSelectNendo_Load(object sender, System.EventArgs e)
		{
			try
			{
				CEnvInfo EnvInfo = m_RsnCommon.EnvInfo;
				OleDbConnection cn = m_RsnCommon.GetConnection(m_RsnCommon.EditCityCode);
				// The city code is padded to five digits as text for the CODE condition; for
				// example, 1234 becomes "01234".
				string code = m_RsnCommon.EditCityCode.ToString("00000");
				SetList(cn, lstRsn, "S_InvDay", "InvDay", code, EnvInfo.KoteiDay);
				SetList(cn, lstKouji, "S_InvDay", "ChikaPubDay", code, EnvInfo.KoujiDay);
				SetList(cn, lstChousa, "S_InvDay", "ChikaInvDay", code, EnvInfo.ChosaDay);
				// The schema lookup is limited to this table name. Zero rows means the table is
				// absent, and lstSozok stays empty.
				DataTable tbl = cn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new Object[] { null, null, "S_SozokDay" });
				if (tbl.Rows.Count > 0)
				{
					SetList(cn, lstSozok, "S_SozokDay", "SozokDay", code, EnvInfo.SouzokuDay);
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>
		/// 基準日の一覧を表示し、現在の基準日（なければ最後の基準日）を選択する
		/// </summary>
		private void SetList(OleDbConnection cn, ListBox lst, string table, string column, string code, string day)
		{
			using (OleDbCommand cm = cn.CreateCommand())
			{
				// Rows with a null or blank date are excluded, so every list item is a real date
				// string.
				cm.CommandText = "SELECT " + column + " FROM " + table + " WHERE " + column + " IS NOT NULL AND " + column + " <> '' AND CODE = ?";
				cm.Parameters.AddWithValue("CODE", code);
				using (OleDbDataReader dr = cm.ExecuteReader())
				{
					while (dr.Read())
					{
						// Dates are kept in read order as strings, which btnSet_Click casts back.
						lst.Items.Add(dr[0].ToString());
					}
				}
			}
			if (lst.Items.Count > 0)
			{
				// The match is an exact string comparison. With items A, B and C and a day that is
				// null or not in the list, C at index 2 is selected. An empty list gets no
				// selection.
				int index = (day == null) ? -1 : lst.Items.IndexOf(day);
				lst.SelectedIndex = (index < 0) ? lst.Items.Count - 1 : index;
			}
		}

		private void btnSet_Click(object sender, System.EventArgs e)
		{
			try
			{
				CEnvInfo EnvInfo = m_RsnCommon.EnvInfo;
				// A list with no selection leaves its EnvInfo date unchanged; for example,
				// lstSozok has none when S_SozokDay is missing.
				if (lstRsn.SelectedItem != null) EnvInfo.KoteiDay = (string)lstRsn.SelectedItem;		// 固定資産税
				if (lstKouji.SelectedItem != null) EnvInfo.KoujiDay = (string)lstKouji.SelectedItem;	// 地価公示
				if (lstChousa.SelectedItem != null) EnvInfo.ChosaDay = (string)lstChousa.SelectedItem;	// 地価調査
				if (lstSozok.SelectedItem != null) EnvInfo.SouzokuDay = (string)lstSozok.SelectedItem;	// 相続税
				// Writes all four dates for the edited city, including any left unchanged.
				EnvInfo.WriteDataDay(m_RsnCommon.EditCityCode);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
				// On error the form stays open without DialogResult.OK.
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
