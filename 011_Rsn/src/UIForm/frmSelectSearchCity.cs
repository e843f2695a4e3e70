/*
 * Lists the municipalities whose row in the map-view table has 編集地区 or 表示地区 set to true, ordered
 * by CODE, and preselects the one that matches the edit city code. On 選択, the CitySelected handler
 * is asked whether the search can open. The form closes with OK only when no handler is attached
 * or the handler returns true; otherwise a message says the map is not installed and the form
 * stays open. 戻る closes the form with Cancel through CancelButton.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 検索する市区町村を選ぶ画面。一覧は地図表示テーブルの編集地区と表示地区。
	/// 「選択」で CitySelected を起こし、true が返ったときだけ OK で閉じる。
	/// </summary>
	public class frmSelectSearchCity : System.Windows.Forms.Form
	{
		public delegate bool BoolHanlder(object sender, out int Mode);

		/// <summary>市区町村が選ばれたとき。検索画面がその市区町村で開けたら true を返す。</summary>
		public event BoolHanlder CitySelected;

		private CRsnCommon m_RsnCommon;
		public System.Windows.Forms.ListBox lstMuni;
		public System.Windows.Forms.Button btnOK;
		public System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Label lblMsg;

		public frmSelectSearchCity(CRsnCommon RsnCommon)
		{
			m_RsnCommon = RsnCommon;
			InitializeComponent();
			SetCityList();
		}

		private void SetCityList()
		{
			DataTable dt = new DataTable("CITY");
			using (OleDbConnection con = new OleDbConnection(CRsnCommon.GetRsnConStr()))
			{
				OleDbDataAdapter da = new OleDbDataAdapter("SELECT CODE, 市区町村名 FROM " + CRsnCommon.MapViewTblName
					+ " WHERE 編集地区 = true OR 表示地区 = true ORDER BY CODE", con);
				da.Fill(dt);
			}
			lstMuni.DataSource = dt;
			lstMuni.DisplayMember = "市区町村名";
			lstMuni.ValueMember = "CODE";
			// EditCityCode is padded to five digits (1234 becomes "01234") so that it can match
			// CODE as text; if no row matches, the selection the data binding made stays as it is.
			string code = m_RsnCommon.EditCityCode.ToString("00000");
			foreach (DataRowView row in lstMuni.Items)
			{
				if (row["CODE"].ToString() == code)
				{
					lstMuni.SelectedItem = row;
					break;
				}
			}
		}

		private void InitializeComponent()
		{
			this.lblMsg = new System.Windows.Forms.Label();
			this.lstMuni = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnBack = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMsg
			// 
			this.lblMsg.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblMsg.Location = new System.Drawing.Point(20, 12);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(560, 36);
			this.lblMsg.Text = "市区町村を選択してください。";
			// 
			// lstMuni
			// 
			this.lstMuni.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lstMuni.ItemHeight = 34;
			this.lstMuni.Location = new System.Drawing.Point(20, 56);
			this.lstMuni.Name = "lstMuni";
			this.lstMuni.Size = new System.Drawing.Size(560, 310);
			this.lstMuni.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnOK.Location = new System.Drawing.Point(320, 380);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(220, 70);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "選択＞";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnBack
			// 
			this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnBack.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnBack.Location = new System.Drawing.Point(60, 380);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(220, 70);
			this.btnBack.TabIndex = 2;
			this.btnBack.Text = "＜戻る";
			// 
			// frmSelectSearchCity
			// 
			this.BackColor = System.Drawing.Color.PaleTurquoise;
			this.CancelButton = this.btnBack;
			this.ClientSize = new System.Drawing.Size(600, 470);
			this.ControlBox = false;
			this.Controls.Add(this.lblMsg);
			this.Controls.Add(this.lstMuni);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnBack);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmSelectSearchCity";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "市区町村選択";
			this.ResumeLayout(false);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (lstMuni.SelectedIndex == -1)
				return;
			int mode = 0;
			if (CitySelected != null && !CitySelected(this, out mode))
			{
				frmMessageForm msg = new frmMessageForm(this, "対象地区の地図がインストールされていないため\r\n検索はできません。");
				msg.ShowDialog();
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
