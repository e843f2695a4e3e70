/*
 * Runs data import and export for one city from a single form. After the password check, the data
 * group, prefecture and city boxes fill in a cascade: each choice loads the next list through the
 * shared CDataCommon instance, and the group choice also sets its database path, MAP_VIEW table
 * name and base identity. Import and export each open a dialog, then create CEtc, CRosen, CHyojun
 * and CRuiji objects in the order set in each method. Each object gets the city code, the chosen
 * folder and handlers that update the progress bar and message list.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Data_In_Out
{
	/// <summary>
	/// データ入出力のメイン画面。パスワード確認の後、データグループ・都道府県・市区町村を選び、
	/// シェープファイルの取り込み（frmDataIn）と出力（frmDataOut）を実行して進捗を表示する
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblPassWord;
		private System.Windows.Forms.TextBox txtPassWord;
		private System.Windows.Forms.Button btnLogin;
		private System.Windows.Forms.Label lblGroup;
		private System.Windows.Forms.ComboBox cboGroup;
		private System.Windows.Forms.Label lblPref;
		private System.Windows.Forms.ComboBox cboPref;
		private System.Windows.Forms.Label lblCity;
		private System.Windows.Forms.ComboBox cboCity;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.ListBox lstMessage;

		// 共通データクラス
		private CDataCommon m_DataCommon = new CDataCommon();
		/// <summary>
		/// The items in each combo box are added in row order, so the handlers look up the row for
		/// a selection by using SelectedIndex as the row index into these tables.
		/// </summary>
		private DataTable m_dtGroup = null;
		private DataTable m_dtPref = null;
		private DataTable m_dtCity = null;

		[STAThread]
		static void Main()
		{
			Application.Run(new frmMain());
		}

		public frmMain()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblPassWord = new System.Windows.Forms.Label();
			this.txtPassWord = new System.Windows.Forms.TextBox();
			this.btnLogin = new System.Windows.Forms.Button();
			this.lblGroup = new System.Windows.Forms.Label();
			this.cboGroup = new System.Windows.Forms.ComboBox();
			this.lblPref = new System.Windows.Forms.Label();
			this.cboPref = new System.Windows.Forms.ComboBox();
			this.lblCity = new System.Windows.Forms.Label();
			this.cboCity = new System.Windows.Forms.ComboBox();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnExport = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lstMessage = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			this.lblPassWord.Location = new System.Drawing.Point(12, 15);
			this.lblPassWord.Size = new System.Drawing.Size(100, 16);
			this.lblPassWord.Text = "パスワード";
			this.txtPassWord.Location = new System.Drawing.Point(120, 12);
			this.txtPassWord.Name = "txtPassWord";
			this.txtPassWord.PasswordChar = '*';
			this.txtPassWord.Size = new System.Drawing.Size(200, 19);
			this.btnLogin.Location = new System.Drawing.Point(330, 10);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new System.Drawing.Size(80, 23);
			this.btnLogin.Text = "OK";
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			this.lblGroup.Location = new System.Drawing.Point(12, 47);
			this.lblGroup.Size = new System.Drawing.Size(100, 16);
			this.lblGroup.Text = "データグループ";
			this.cboGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGroup.Enabled = false;
			this.cboGroup.Location = new System.Drawing.Point(120, 44);
			this.cboGroup.Name = "cboGroup";
			this.cboGroup.Size = new System.Drawing.Size(290, 20);
			this.cboGroup.SelectedIndexChanged += new System.EventHandler(this.cboGroup_SelectedIndexChanged);
			this.lblPref.Location = new System.Drawing.Point(12, 77);
			this.lblPref.Size = new System.Drawing.Size(100, 16);
			this.lblPref.Text = "都道府県";
			this.cboPref.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPref.Enabled = false;
			this.cboPref.Location = new System.Drawing.Point(120, 74);
			this.cboPref.Name = "cboPref";
			this.cboPref.Size = new System.Drawing.Size(290, 20);
			this.cboPref.SelectedIndexChanged += new System.EventHandler(this.cboPref_SelectedIndexChanged);
			this.lblCity.Location = new System.Drawing.Point(12, 107);
			this.lblCity.Size = new System.Drawing.Size(100, 16);
			this.lblCity.Text = "市区町村";
			this.cboCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCity.Enabled = false;
			this.cboCity.Location = new System.Drawing.Point(120, 104);
			this.cboCity.Name = "cboCity";
			this.cboCity.Size = new System.Drawing.Size(290, 20);
			this.cboCity.SelectedIndexChanged += new System.EventHandler(this.cboCity_SelectedIndexChanged);
			this.btnImport.Enabled = false;
			this.btnImport.Location = new System.Drawing.Point(12, 138);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(130, 28);
			this.btnImport.Text = "データ取り込み(&I)";
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			this.btnExport.Enabled = false;
			this.btnExport.Location = new System.Drawing.Point(150, 138);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(130, 28);
			this.btnExport.Text = "データ出力(&E)";
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(330, 138);
			this.btnClose.Size = new System.Drawing.Size(80, 28);
			this.btnClose.Text = "終了(&X)";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.progressBar1.Location = new System.Drawing.Point(12, 176);
			this.progressBar1.Size = new System.Drawing.Size(398, 18);
			this.lstMessage.Location = new System.Drawing.Point(12, 202);
			this.lstMessage.Name = "lstMessage";
			this.lstMessage.Size = new System.Drawing.Size(398, 160);
			this.AcceptButton = this.btnLogin;
			this.ClientSize = new System.Drawing.Size(422, 374);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblPassWord, this.txtPassWord, this.btnLogin, this.lblGroup, this.cboGroup, this.lblPref, this.cboPref, this.lblCity, this.cboCity, this.btnImport, this.btnExport, this.btnClose, this.progressBar1, this.lstMessage });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmMain";
			this.Text = "Data_In_Out";
			this.ResumeLayout(false);
		}

		// パスワードを確認し、データグループを選べるようにする
		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			// On a failed check the box is cleared and refocused, and nothing else is enabled.
			if (!m_DataCommon.CheckPassword(txtPassWord.Text))
			{
				MessageBox.Show("入力されたパスワードが不正です。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				txtPassWord.Text = "";
				txtPassWord.Select();
				return;
			}
			// The login controls are disabled, so the group list is loaded only once.
			txtPassWord.Enabled = false;
			btnLogin.Enabled = false;
			m_dtGroup = m_DataCommon.GetDataTable("SELECT Title, RootPath, Identity, BaseIdentity FROM AttMdb ORDER BY Identity", m_DataCommon.GetRsnConStr());
			cboGroup.Items.Clear();
			foreach (DataRow dr in m_dtGroup.Rows)
			{
				cboGroup.Items.Add(dr["Title"].ToString().Trim());
			}
			cboGroup.Enabled = true;
			// Setting index 0 raises cboGroup_SelectedIndexChanged, which in turn fills the
			// prefecture and city boxes, so one login fills all three lists. With no groups, all
			// three lists stay empty and the buttons stay disabled.
			if (cboGroup.Items.Count > 0) cboGroup.SelectedIndex = 0;
		}

		// データグループ：属性ﾌｫﾙﾀﾞとMAP_VIEWﾃｰﾌﾞﾙを設定し、都道府県の一覧を作る
		private void cboGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataRow dr = m_dtGroup.Rows[cboGroup.SelectedIndex];
			string strIdentity = dr["Identity"].ToString().Trim();
			// For example, RootPath "D:\Data" and Identity "3" give the folder "D:\Data\AttMdb3"
			// and the table name "MAP_VIEW3".
			m_DataCommon.AttMdbFullPath = Path.Combine(dr["RootPath"].ToString().Trim(), "AttMdb" + strIdentity);
			m_DataCommon.MapViewTblName = "MAP_VIEW" + strIdentity;
			m_DataCommon.BaseIdentity = dr["BaseIdentity"].ToString().Trim();
			m_dtPref = m_DataCommon.GetPrefList();
			cboPref.Items.Clear();
			cboCity.Items.Clear();
			foreach (DataRow drPref in m_dtPref.Rows)
			{
				cboPref.Items.Add(drPref["都道府県名"].ToString().Trim());
			}
			cboPref.Enabled = true;
			if (cboPref.Items.Count > 0) cboPref.SelectedIndex = 0;
		}

		// 都道府県：市区町村の一覧を作る
		private void cboPref_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The prefecture code from the selected row filters the city list.
			m_dtCity = m_DataCommon.GetCityList(m_dtPref.Rows[cboPref.SelectedIndex]["都道府県コード"].ToString());
			cboCity.Items.Clear();
			foreach (DataRow dr in m_dtCity.Rows)
			{
				cboCity.Items.Add(dr["市区町村名"].ToString().Trim());
			}
			cboCity.Enabled = true;
			if (cboCity.Items.Count > 0) cboCity.SelectedIndex = 0;
		}

		private void cboCity_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Both buttons share one flag, which is true only while a city is selected, so
			// CityCode is read only when a row exists.
			btnImport.Enabled = btnExport.Enabled = cboCity.SelectedIndex >= 0;
		}

		/// <summary>
		/// 選択した市区町村のコード（MAP_VIEWのCODE）
		/// </summary>
		public int CityCode
		{
			// Reads the CODE column of the city row at the current selection.
			get { return Convert.ToInt32(m_dtCity.Rows[cboCity.SelectedIndex]["CODE"]); }
		}

		private void btnImport_Click(object sender, System.EventArgs e)
		{
			frmDataIn frm = new frmDataIn();
			frm.StartPosition = FormStartPosition.CenterScreen;
			// The import runs only when the dialog returns OK, and the dialog is disposed in
			// either case.
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				DoImport(frm.Import);
			}
			frm.Dispose();
		}

		private void btnExport_Click(object sender, System.EventArgs e)
		{
			frmDataOut frm = new frmDataOut();
			// The dialog receives the title, the shared data object and the city code before it is
			// shown.
			frm.Title = string.Format("{0} {1}", cboGroup.Text, cboCity.Text);
			frm.DataCommon = m_DataCommon;
			frm.CityCode = CityCode;
			frm.StartPosition = FormStartPosition.CenterScreen;
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				DoExport(frm.Export);
			}
			frm.Dispose();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// シェープファイルの取り込み（ioAll:市区町村の全ﾃﾞｰﾀを置き換え、ioSelect:ﾌｧｲﾙにある番号・地域ごと）
		/// </summary>
		public void DoImport(CImport im)
		{
			int nCityCode = CityCode;
			lstMessage.Items.Clear();
			// A kind set to ioNot is skipped. For the last three kinds, ioAll calls ShapeImport
			// and any other value calls ShapeImport2.
			if (im.ImportEtc != InOutEnum.ioNot)
			{
				CEtc etc = new CEtc(nCityCode, m_DataCommon);
				etc.ToFolder = im.FolderName;
				etc.m_wfc = this;
				etc.Progressing += new ProgressEventHandler(OnProgressing);
				etc.Messaging += new MessageEventHandler(OnMessaging);
				etc.ShapeImport();
			}
			if (im.ImportRosen != InOutEnum.ioNot)
			{
				CRosen rosen = new CRosen(nCityCode, m_DataCommon);
				rosen.ToFolder = im.FolderName;
				rosen.m_wfc = this;
				rosen.Progressing += new ProgressEventHandler(OnProgressing);
				rosen.Messaging += new MessageEventHandler(OnMessaging);
				if (im.ImportRosen == InOutEnum.ioAll) rosen.ShapeImport(); else rosen.ShapeImport2();
			}
			if (im.ImportHyojun != InOutEnum.ioNot)
			{
				CHyojun hyojun = new CHyojun(nCityCode, m_DataCommon);
				hyojun.ToFolder = im.FolderName;
				hyojun.m_wfc = this;
				hyojun.Progressing += new ProgressEventHandler(OnProgressing);
				hyojun.Messaging += new MessageEventHandler(OnMessaging);
				if (im.ImportHyojun == InOutEnum.ioAll) hyojun.ShapeImport(); else hyojun.ShapeImport2();
			}
			if (im.ImportRuiji != InOutEnum.ioNot)
			{
				CRuiji ruiji = new CRuiji(nCityCode, m_DataCommon);
				ruiji.ToFolder = im.FolderName;
				// BeforeDelete is passed only to the ruiji import.
				ruiji.BeforeDelete = im.BeforeDelete;
				ruiji.m_wfc = this;
				ruiji.Progressing += new ProgressEventHandler(OnProgressing);
				ruiji.Messaging += new MessageEventHandler(OnMessaging);
				if (im.ImportRuiji == InOutEnum.ioAll) ruiji.ShapeImport(); else ruiji.ShapeImport2();
			}
			OnMessaging(this, "データ取り込み終了");
		}

		/// <summary>
		/// シェープファイルの出力。属性が無く出力しなかったﾃﾞｰﾀは log\出力\{市区町村コード}.Log に書く
		/// </summary>
		public void DoExport(CExport ex)
		{
			int nCityCode = CityCode;
			// For city code 1234 the log is "log\出力\01234.Log" under the startup folder. It is
			// overwritten on each export and written in Shift_JIS.
			string strLog = Path.Combine(Application.StartupPath, "log", "出力");
			Directory.CreateDirectory(strLog);
			strLog = Path.Combine(strLog, string.Format("{0:00000}.Log", nCityCode));
			lstMessage.Items.Clear();
			using (StreamWriter swErr = new StreamWriter(strLog, false, System.Text.Encoding.GetEncoding("sjis")))
			{
				CRosen rosen = new CRosen(nCityCode, m_DataCommon);
				rosen.ToFolder = ex.FolderName;
				rosen.m_wfc = this;
				rosen.Progressing += new ProgressEventHandler(OnProgressing);
				rosen.Messaging += new MessageEventHandler(OnMessaging);
				CHyojun hyojun = new CHyojun(nCityCode, m_DataCommon);
				hyojun.ToFolder = ex.FolderName;
				hyojun.m_wfc = this;
				hyojun.Progressing += new ProgressEventHandler(OnProgressing);
				hyojun.Messaging += new MessageEventHandler(OnMessaging);

				// Only the ioAll exports receive the log writer; the ioSelect exports take their
				// list instead.
				if (ex.ExportRosen == InOutEnum.ioAll) rosen.ShapeExport(swErr);
				else if (ex.ExportRosen == InOutEnum.ioSelect) rosen.ShapeExport(ex.RosenList);
				if (ex.ExportHyojun == InOutEnum.ioAll) hyojun.ShapeExport(swErr);
				else if (ex.ExportHyojun == InOutEnum.ioSelect) hyojun.ShapeExport(ex.HyojunList);
				if (ex.ExportRuiji != InOutEnum.ioNot)
				{
					CRuiji ruiji = new CRuiji(nCityCode, m_DataCommon);
					ruiji.ToFolder = ex.FolderName;
					ruiji.m_wfc = this;
					ruiji.Progressing += new ProgressEventHandler(OnProgressing);
					ruiji.Messaging += new MessageEventHandler(OnMessaging);
					if (ex.ExportRuiji == InOutEnum.ioAll)
					{
						ruiji.ShapeExport(swErr);
					}
					else
					{
						// 選択した状況類似地域に属する路線価線・標準宅地も出力する
						ruiji.ShapeExport(ex.RuijiList);
						// These lists come from the selected ruiji areas, and a null result skips
						// that export.
						System.Collections.ArrayList al = rosen.GetRosenList(ex.RuijiList);
						if (al != null) rosen.ShapeExport(al);
						al = hyojun.GetHyojunList(ex.RuijiList);
						if (al != null) hyojun.ShapeExport(al);
					}
				}
				if (ex.ExportEtc != InOutEnum.ioNot)
				{
					CEtc etc = new CEtc(nCityCode, m_DataCommon);
					etc.ToFolder = ex.FolderName;
					etc.m_wfc = this;
					etc.Progressing += new ProgressEventHandler(OnProgressing);
					etc.Messaging += new MessageEventHandler(OnMessaging);
					etc.ShapeExport();
				}
			}
			// The end message is added after the log writer has been closed.
			OnMessaging(this, "データ出力終了");
		}

		private void OnProgressing(object sender, ProgressEventArgs e)
		{
			// Maximum is at least 1, and Value is clamped into 0..Maximum. For example,
			// RecordCount 0 and Record 5 give Maximum 1 and Value 1.
			progressBar1.Maximum = Math.Max(e.RecordCount, 1);
			progressBar1.Value = Math.Min(Math.Max(e.Record, 0), progressBar1.Maximum);
			// The work runs on the UI thread, so DoEvents lets the form repaint between records.
			Application.DoEvents();
		}

		private void OnMessaging(object sender, MessageEventArgs e)
		{
			OnMessaging(sender, e.MessageString);
		}

		private void OnMessaging(object sender, string strMessage)
		{
			lstMessage.Items.Add(strMessage);
			// Setting TopIndex keeps the newest message in view.
			lstMessage.TopIndex = lstMessage.Items.Count - 1;
			Application.DoEvents();
		}
	}
}
