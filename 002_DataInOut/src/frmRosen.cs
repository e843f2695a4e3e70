/*
 * Dialog that lists values from one SQL query against a city's attribute database and returns the
 * rows the user selects. The public constructor lists route numbers from M_ROSEN; the protected
 * one lets a subclass swap the label, column header and query. Callers set DataCommon and CityCode
 * before showing it, because Load uses both to build the connection; after OK, RosenList holds the
 * selected texts, or null when none were selected.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Data_In_Out
{
	/// <summary>
	/// 出力する路線番号を選択するダイアログ（M_ROSENの路線番号を一覧し、選択をRosenListで返す）
	/// </summary>
	public class frmRosen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader RosenNo;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;

		private int m_nCityCode;
		private CDataCommon m_DataCommon;
		private string m_strTitle;
		private ArrayList m_al;
		private string m_strSql;

		public frmRosen() : this("出力する路線価番号を選択してください。", "路線価番号", "SELECT 路線番号 FROM M_ROSEN ORDER BY 路線番号")
		{
		}

		/// <summary>
		/// 見出し、列名と一覧するSQL（１列目を表示）を指定する
		/// </summary>
		protected frmRosen(string strLabel, string strColumn, string strSql)
		{
			InitializeComponent();
			label1.Text = strLabel;
			RosenNo.Text = strColumn;
			m_strSql = strSql;
			m_al = null;
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.listView1 = new System.Windows.Forms.ListView();
			this.RosenNo = new System.Windows.Forms.ColumnHeader();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Size = new System.Drawing.Size(264, 16);
			this.RosenNo.Width = 131;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.RosenNo });
			this.listView1.Location = new System.Drawing.Point(16, 32);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(264, 240);
			this.listView1.View = System.Windows.Forms.View.Details;
			this.cmdOK.Location = new System.Drawing.Point(112, 288);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(192, 288);
			this.cmdCancel.Text = "ｷｬﾝｾﾙ";
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(292, 319);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.listView1, this.cmdOK, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmRosen";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmRosen_Load);
			this.ResumeLayout(false);
		}

		private void frmRosen_Load(object sender, System.EventArgs e)
		{
			this.Text = string.Format("データ出力 {0}", Title);
			// Only the first column of each row is shown, and only that text is returned later.
			DataTable dt = m_DataCommon.GetDataTable(m_strSql,
				m_DataCommon.GetConnectStr(m_DataCommon.GetAttPath(CityCode)));
			foreach (DataRow dr in dt.Rows)
			{
				listView1.Items.Add(dr[0].ToString());
			}
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// Reset so that OK with no selection yields null rather than an empty list; Cancel
			// never reaches here, so it keeps whatever m_al held, which is null for a fresh
			// dialog.
			m_al = null;
			if (listView1.SelectedItems.Count > 0)
			{
				m_al = new ArrayList(listView1.SelectedItems.Count);
				foreach (ListViewItem item in listView1.SelectedItems)
				{
					m_al.Add(item.Text);
				}
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		public int CityCode
		{
			get { return m_nCityCode; }
			set { m_nCityCode = value; }
		}

		public CDataCommon DataCommon
		{
			// Write-only; it must be set before the form loads, or Load fails on a null reference.
			set { m_DataCommon = value; }
		}

		public string Title
		{
			get { return m_strTitle; }
			set { m_strTitle = value; }
		}

		/// <summary>
		/// 選択した路線番号（未選択でOKのときはnull）
		/// </summary>
		public ArrayList RosenList
		{
			get { return m_al; }
		}
	}
}
