/*
 * Lets the user remove installed maps, either whole or by municipality. Load refuses to run unless
 * setup left a key file, then lists the maps registered in the local DB. Choosing a map points the
 * shared DBCommon at that map's MAPINFOR.MDB and fills the checklist with its municipalities,
 * named from MAP_VIEW tables where possible. The uninstall button hands the same DBCommon, the
 * mode and the checked items to CMapUnInstall, shows its progress on the bar, and reloads the map
 * list afterwards.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using RosenInstall;

namespace RosenMapUnInstall
{
	/// <summary>
	/// 地図アンインストール画面（路線価等データセットアップの「地図アンインストール」から起動）
	/// </summary>
	public class frmMapUnInstall : System.Windows.Forms.Form
	{
		/// <summary>起動キーファイル名（セットアップが作成する）</summary>
		private const string MAP_UNINST_KEY = "RosenMapUnInstallKey.dat";
		/// <summary>地図管理情報ファイル名</summary>
		private const string MAPINFO_MDB = "MAPINFOR.MDB";

		private DBCommon m_DBCommon;
		private DataTable m_MapList;

		private System.Windows.Forms.Label lblMap;
		private System.Windows.Forms.ComboBox cmbMap;
		private System.Windows.Forms.RadioButton rdoSelect;
		private System.Windows.Forms.RadioButton rdoAll;
		private System.Windows.Forms.CheckedListBox clbCity;
		private System.Windows.Forms.ProgressBar pbarProgress;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Button btnUnInstall;
		private System.Windows.Forms.Button btnExit;

		public frmMapUnInstall()
		{
			InitializeComponent();
			m_DBCommon = new DBCommon();
		}

		private void InitializeComponent()
		{
			this.lblMap = new System.Windows.Forms.Label();
			this.cmbMap = new System.Windows.Forms.ComboBox();
			this.rdoSelect = new System.Windows.Forms.RadioButton();
			this.rdoAll = new System.Windows.Forms.RadioButton();
			this.clbCity = new System.Windows.Forms.CheckedListBox();
			this.pbarProgress = new System.Windows.Forms.ProgressBar();
			this.lblStatus = new System.Windows.Forms.Label();
			this.btnUnInstall = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMap
			// 
			this.lblMap.AutoSize = true;
			this.lblMap.Location = new System.Drawing.Point(8, 12);
			this.lblMap.Name = "lblMap";
			this.lblMap.Text = "地図：";
			// 
			// cmbMap
			// 
			this.cmbMap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMap.Location = new System.Drawing.Point(72, 8);
			this.cmbMap.Name = "cmbMap";
			this.cmbMap.Size = new System.Drawing.Size(360, 20);
			this.cmbMap.TabIndex = 0;
			this.cmbMap.SelectedIndexChanged += new System.EventHandler(this.cmbMap_SelectedIndexChanged);
			// 
			// rdoSelect
			// 
			this.rdoSelect.Checked = true;
			this.rdoSelect.Location = new System.Drawing.Point(8, 40);
			this.rdoSelect.Name = "rdoSelect";
			this.rdoSelect.Size = new System.Drawing.Size(424, 20);
			this.rdoSelect.TabIndex = 1;
			this.rdoSelect.Text = "選択した市区町村の地図を削除する";
			this.rdoSelect.CheckedChanged += new System.EventHandler(this.rdoSelect_CheckedChanged);
			// 
			// rdoAll
			// 
			this.rdoAll.Location = new System.Drawing.Point(8, 64);
			this.rdoAll.Name = "rdoAll";
			this.rdoAll.Size = new System.Drawing.Size(424, 20);
			this.rdoAll.TabIndex = 2;
			this.rdoAll.Text = "地図をすべて削除する";
			// 
			// clbCity
			// 
			this.clbCity.CheckOnClick = true;
			this.clbCity.Location = new System.Drawing.Point(8, 92);
			this.clbCity.Name = "clbCity";
			this.clbCity.Size = new System.Drawing.Size(424, 180);
			this.clbCity.TabIndex = 3;
			// 
			// pbarProgress
			// 
			this.pbarProgress.Location = new System.Drawing.Point(8, 300);
			this.pbarProgress.Maximum = 1000;
			this.pbarProgress.Name = "pbarProgress";
			this.pbarProgress.Size = new System.Drawing.Size(424, 20);
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(8, 276);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(424, 20);
			// 
			// btnUnInstall
			// 
			this.btnUnInstall.Location = new System.Drawing.Point(216, 332);
			this.btnUnInstall.Name = "btnUnInstall";
			this.btnUnInstall.Size = new System.Drawing.Size(120, 28);
			this.btnUnInstall.TabIndex = 4;
			this.btnUnInstall.Text = "アンインストール";
			this.btnUnInstall.Click += new System.EventHandler(this.btnUnInstall_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(344, 332);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(88, 28);
			this.btnExit.TabIndex = 5;
			this.btnExit.Text = "終了";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// frmMapUnInstall
			// 
			this.ClientSize = new System.Drawing.Size(440, 368);
			this.Controls.Add(this.lblMap);
			this.Controls.Add(this.cmbMap);
			this.Controls.Add(this.rdoSelect);
			this.Controls.Add(this.rdoAll);
			this.Controls.Add(this.clbCity);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.pbarProgress);
			this.Controls.Add(this.btnUnInstall);
			this.Controls.Add(this.btnExit);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMapUnInstall";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "地図アンインストール";
			this.Load += new System.EventHandler(this.frmMapUnInstall_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new frmMapUnInstall());
		}

		private void frmMapUnInstall_Load(object sender, System.EventArgs e)
		{
			// セットアップの作成した起動キーがある場合のみ実行する
			string keyPath = Path.Combine(Application.StartupPath, MAP_UNINST_KEY);
			if (!File.Exists(keyPath))
			{
				MessageBox.Show("路線価等データセットアップから起動してください。", "地図アンインストール",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.Close();
				return;
			}
			// The key is deleted on use, so every later launch needs a fresh key from setup.
			File.Delete(keyPath);

			ReadMapList();
			if (m_MapList.Rows.Count < 1)
			{
				MessageBox.Show("インストールされている地図がありません。", "地図アンインストール",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				// Closing here ends the program, since this is the form Main runs.
				this.Close();
			}
		}

		/// <summary>
		/// ローカルDBに登録された地図（MAP_PATH）を読み込む
		/// </summary>
		private void ReadMapList()
		{
			m_MapList = m_DBCommon.GetDataTable("SELECT Identity,Name,Path FROM " + DBCommon.TBL_MAPPATH + " ORDER BY Identity", m_DBCommon.GetRsnKConStr());
			cmbMap.Items.Clear();
			foreach (DataRow dr in m_MapList.Rows)
			{
				cmbMap.Items.Add(dr["Name"].ToString() + "（" + dr["Path"].ToString() + "）");
			}
			clbCity.Items.Clear();
			if (cmbMap.Items.Count > 0)
			{
				// Setting the index raises cmbMap_SelectedIndexChanged, which fills clbCity. With
				// no maps the list stays empty and Load closes the form.
				cmbMap.SelectedIndex = 0;
			}
		}

		private void cmbMap_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataRow dr = m_MapList.Rows[cmbMap.SelectedIndex];
			// Identity and MapInfoPath are state kept on m_DBCommon; the query below uses them,
			// and the same object is later handed to CMapUnInstall.
			m_DBCommon.Identity = dr["Identity"].ToString();
			m_DBCommon.MapInfoPath = Path.Combine(dr["Path"].ToString(), MAPINFO_MDB);

			// 地図にインストールされている市区町村（市区町村範囲）
			clbCity.Items.Clear();
			Hashtable names = GetCityNames(m_DBCommon.Identity);
			DataTable tbl = m_DBCommon.GetDataTable("SELECT 都道府県市区町村コード FROM 市区町村範囲 ORDER BY 都道府県市区町村コード", m_DBCommon.MapInfoConStr);
			foreach (DataRow row in tbl.Rows)
			{
				int code = Convert.ToInt32(row[0]);
				CCityItem item = new CCityItem();
				// For example, 13101 splits into PrefCode 13 and CityCode 101.
				item.PrefCode = code / 1000;
				item.CityCode = code % 1000;
				// When MAP_VIEW gives no name, the item shows its PrefCityCode instead.
				item.Name = names.ContainsKey(item.PrefCityCode) ? (string)names[item.PrefCityCode] : item.PrefCityCode;
				clbCity.Items.Add(item);
			}
			clbCity.DisplayMember = "Name";
		}

		/// <summary>
		/// 地図を使うデータグループの MAP_VIEW から市区町村名を得る
		/// </summary>
		private Hashtable GetCityNames(string Identity)
		{
			Hashtable names = new Hashtable();
			try
			{
				DataTable groups = new DataTable();
				// The adapter opens its own connection from the string, and the map identity binds
				// by position.
				using (OleDbDataAdapter da = new OleDbDataAdapter("SELECT Identity FROM AttMdb WHERE Map = ?", m_DBCommon.GetRsnKConStr()))
				{
					da.SelectCommand.Parameters.AddWithValue("@Map", Identity);
					da.Fill(groups);
				}
				foreach (DataRow group in groups.Rows)
				{
					DataTable view = m_DBCommon.GetDataTable("SELECT CODE,市区町村名 FROM MAP_VIEW" + group[0].ToString().Trim(), m_DBCommon.GetRsnKConStr());
					foreach (DataRow row in view.Rows)
					{
						// A code found in several groups keeps the name from the last group read.
						names[row[0].ToString()] = row[1].ToString();
					}
				}
			}
			catch (Exception)
			{
				// 名前が得られない場合はコードを表示する
			}
			// Any failure returns whatever names were gathered so far, possibly none.
			return names;
		}

		private void rdoSelect_CheckedChanged(object sender, System.EventArgs e)
		{
			// In All mode the list is disabled, but existing checks remain and are still passed as
			// CityList.
			clbCity.Enabled = rdoSelect.Checked;
		}

		private void btnUnInstall_Click(object sender, System.EventArgs e)
		{
			if (cmbMap.SelectedIndex < 0)
			{
				return;
			}
			ArrayList cityList = new ArrayList();
			foreach (CCityItem item in clbCity.CheckedItems)
			{
				cityList.Add(item);
			}
			if (rdoSelect.Checked && cityList.Count == 0)
			{
				MessageBox.Show("削除する市区町村を選択してください。", "地図アンインストール",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if (MessageBox.Show("地図をアンインストールします。よろしいですか？", "地図アンインストール",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}

			CMapUnInstall mapuninstall = new CMapUnInstall(m_DBCommon);
			mapuninstall.Progress += new ProgressEventHandler(mapuninstall_Progress);
			mapuninstall.Mode = rdoAll.Checked ? UnInstallMode.All : UnInstallMode.Select;
			mapuninstall.CityList = cityList;
			this.Cursor = Cursors.WaitCursor;
			try
			{
				mapuninstall.UnInstall();
				lblStatus.Text = "地図のアンインストールが終了しました。";
				MessageBox.Show("地図のアンインストールが終了しました。", "地図アンインストール",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "地図アンインストール", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally
			{
				this.Cursor = Cursors.Default;
				mapuninstall.Progress -= new ProgressEventHandler(mapuninstall_Progress);
			}
			// Runs whether or not UnInstall succeeded. It resets the selection to the first map
			// and re-reads its municipalities.
			ReadMapList();
		}

		private void mapuninstall_Progress(object sender, ProgressEventArgs e)
		{
			lblStatus.Text = e.Msg;
			// For example, Progress 3 of MaxCount 12 gives 1000*3/12 = 250. Negative progress
			// counts as 0, a MaxCount of 0 counts as 1, and values past the end are clamped to
			// 1000.
			int value = pbarProgress.Maximum * Math.Max(e.Progress, 0) / Math.Max(e.MaxCount, 1);
			pbarProgress.Value = Math.Min(value, pbarProgress.Maximum);
			// UnInstall runs inside the click handler on the UI thread, so explicit Refresh calls
			// repaint the label and bar while no messages are processed.
			lblStatus.Refresh();
			pbarProgress.Refresh();
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
