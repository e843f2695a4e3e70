/*
 * Lists the memo prices of a city already held in the memo database and runs import, export and
 * delete for it. cboImportCity holds the data-group cities from GetNewAttMdbCityInfo, which also
 * fills m_Identity for the importer. cboCity holds the cities already imported. SetCityList
 * rebuilds that list after an import or delete and then calls ShowMemo. When nothing is imported,
 * a placeholder entry keeps the combo box filled, and SelectedCity returns null for it, so export,
 * delete and the grid do nothing. The grid is read from MemoDatabasePath by prefecture code and
 * city code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 標準宅地メモ価格
	/// 取り込んだ市区町村を選ぶと、そのメモ価格（HYOJN_MEMO）を一覧にする。
	/// 取込（データ群の市区町村を選んでテキストファイルから：CExecuteMemoImport）、出力（選んだ市区町村をテキストファイルへ：
	/// CExecuteMemoExport）、削除（選んだ市区町村のデータ：CExecuteMemoDelete）、地図への表示・非表示（メモ価格レイヤ）を行う。
	/// </summary>
	public class frmMemoMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblCity;
		private System.Windows.Forms.ComboBox cboCity;
		private System.Windows.Forms.DataGrid grdMemo;
		private System.Windows.Forms.CheckBox chkDisp;
		private System.Windows.Forms.Label lblImportCity;
		private System.Windows.Forms.ComboBox cboImportCity;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnClose;
		private CRsnCommon m_RsnCommon;
		private CRsnMemoCommon m_MemoCommon;
		/// <summary>
		/// Filled by ref in the constructor and passed unchanged to each CExecuteMemoImport.
		/// </summary>
		private int m_Identity;

		public frmMemoMain(CRsnCommon cmn)
		{
			InitializeComponent();
			m_RsnCommon = cmn;
			m_MemoCommon = CRsnMemoCommon.GetInstance(cmn);
			this.Text = CRsnMemoCommon.MEMO_MAIN_TITLE;

			// 取込先はデータ群の市区町村（初めは編集中の市区町村）
			cboImportCity.DisplayMember = "CityName";
			foreach (CCityInfo city in m_MemoCommon.GetNewAttMdbCityInfo(ref m_Identity))
			{
				cboImportCity.Items.Add(city);
				if (city.Code == cmn.EditCityCode) cboImportCity.SelectedItem = city;
			}
			// If the edited city is not among the import targets, the first one is selected.
			if (cboImportCity.SelectedIndex < 0 && cboImportCity.Items.Count > 0) cboImportCity.SelectedIndex = 0;
			SetCityList();
		}

		/// <summary>
		/// 取り込んだ市区町村の一覧（無ければ「データなし」）を作り、一覧を表示し直す
		/// </summary>
		private void SetCityList()
		{
			List<CCityInfo> cities = m_MemoCommon.GetHyojnMDBCityInfo();
			bool none = cities.Count == 0;
			// The placeholder's Code is DEF_TAB_CODE, which SelectedCity filters out.
			if (none) cities.Add(m_MemoCommon.DefTabPageInfo);
			// ShowMemo is also called at the end, so the grid is refreshed whether or not
			// assigning the data source raises SelectedIndexChanged.
			cboCity.DataSource = cities;
			cboCity.DisplayMember = "CityName";
			// Export and delete are only possible while a real imported city is listed.
			btnExport.Enabled = !none;
			btnDelete.Enabled = !none;
			ShowMemo();
		}

		private CCityInfo SelectedCity
		{
			get
			{
				CCityInfo city = cboCity.SelectedItem as CCityInfo;
				// Callers treat null, whether there is no item or it is the placeholder, as
				// nothing to act on.
				return (city == null || city.Code == CRsnMemoCommon.DEF_TAB_CODE) ? null : city;
			}
		}

		/// <summary>選んだ市区町村のメモ価格を一覧にする</summary>
		private void ShowMemo()
		{
			CCityInfo city = SelectedCity;
			if (city == null)
			{
				grdMemo.DataSource = null;
				return;
			}
			// The connection is opened for each call and disposed by the using block.
			using (CDBAccess db = new CDBAccess())
			{
				db.DBConnect(m_MemoCommon.MemoDatabasePath);
				// 標準宅地番号・所在及び地番・課税用途区分・メモ標準価格・前回標準価格（列名は取込ファイルの項目名）
				string cols = string.Join(", ", new int[] { 2, 3, 4, 6, 7 }.Select(i => "[" + m_MemoCommon.HEADER_DEFINITIONS[i].HeaderName + "]").ToArray());
				// The codes are put into the SQL text without quotes, so they are compared as
				// numbers.
				grdMemo.DataSource = db.GetDataTable("Select " + cols + " From HYOJN_MEMO Where 都道府県コード = "
					+ city.PrefCode + " And 市区町村コード = " + city.Code + " Order By 標準宅地番号;");
			}
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblCity = new System.Windows.Forms.Label();
			this.cboCity = new System.Windows.Forms.ComboBox();
			this.grdMemo = new System.Windows.Forms.DataGrid();
			this.chkDisp = new System.Windows.Forms.CheckBox();
			this.lblImportCity = new System.Windows.Forms.Label();
			this.cboImportCity = new System.Windows.Forms.ComboBox();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnExport = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grdMemo)).BeginInit();
			this.SuspendLayout();
			this.lblCity.Location = new System.Drawing.Point(8, 12);
			this.lblCity.Name = "lblCity";
			this.lblCity.Size = new System.Drawing.Size(72, 16);
			this.lblCity.Text = "市区町村";
			this.cboCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCity.Location = new System.Drawing.Point(84, 8);
			this.cboCity.Name = "cboCity";
			this.cboCity.Size = new System.Drawing.Size(160, 20);
			this.cboCity.SelectedIndexChanged += new System.EventHandler(this.cboCity_SelectedIndexChanged);
			this.chkDisp.Location = new System.Drawing.Point(260, 8);
			this.chkDisp.Name = "chkDisp";
			this.chkDisp.Size = new System.Drawing.Size(120, 20);
			this.chkDisp.Text = "地図に表示";
			this.chkDisp.CheckedChanged += new System.EventHandler(this.chkDisp_CheckedChanged);
			this.grdMemo.CaptionVisible = false;
			this.grdMemo.DataMember = "";
			this.grdMemo.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdMemo.Location = new System.Drawing.Point(8, 36);
			this.grdMemo.Name = "grdMemo";
			this.grdMemo.ReadOnly = true;
			this.grdMemo.Size = new System.Drawing.Size(560, 240);
			this.lblImportCity.Location = new System.Drawing.Point(8, 292);
			this.lblImportCity.Name = "lblImportCity";
			this.lblImportCity.Size = new System.Drawing.Size(72, 16);
			this.lblImportCity.Text = "取込先";
			this.cboImportCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboImportCity.Location = new System.Drawing.Point(84, 288);
			this.cboImportCity.Name = "cboImportCity";
			this.cboImportCity.Size = new System.Drawing.Size(160, 20);
			this.btnImport.Location = new System.Drawing.Point(252, 284);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(72, 28);
			this.btnImport.Text = "取込";
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			this.btnExport.Location = new System.Drawing.Point(332, 284);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(72, 28);
			this.btnExport.Text = "出力";
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			this.btnDelete.Location = new System.Drawing.Point(412, 284);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(72, 28);
			this.btnDelete.Text = "削除";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnClose.Location = new System.Drawing.Point(496, 284);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(72, 28);
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmMemoMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(576, 320);
			this.Controls.Add(this.lblCity);
			this.Controls.Add(this.cboCity);
			this.Controls.Add(this.chkDisp);
			this.Controls.Add(this.grdMemo);
			this.Controls.Add(this.lblImportCity);
			this.Controls.Add(this.cboImportCity);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnClose);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMemoMain";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "標準宅地メモ価格";
			((System.ComponentModel.ISupportInitialize)(this.grdMemo)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void cboCity_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				ShowMemo();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void chkDisp_CheckedChanged(object sender, System.EventArgs e)
		{
			// Switches the memo layer on or off at once, without checking which city is selected.
			m_MemoCommon.ShowMemoULayer(chkDisp.Checked);
		}

		private void btnImport_Click(object sender, System.EventArgs e)
		{
			CCityInfo city = cboImportCity.SelectedItem as CCityInfo;
			if (city == null) return;
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Title = city.CityName + "のメモ価格を取り込みます。";
				dlg.Filter = "テキストファイル(*.txt;*.csv)|*.txt;*.csv|すべてのファイル(*.*)|*.*";
				if (dlg.ShowDialog(this) != DialogResult.OK) return;
				try
				{
					CExecuteMemoImport import = new CExecuteMemoImport(m_RsnCommon, m_MemoCommon);
					import.ImportMemoTextFile = dlg.FileName;
					import.Identity = m_Identity;
					import.CityInfo = city;
					import.ExecuteImport();
					SetCityList();
					// The list is rebuilt because the imported city may be new. FindIndex gives -1
					// when it is absent, and Math.Max turns that into the first entry.
					cboCity.SelectedIndex = Math.Max(0, ((List<CCityInfo>)cboCity.DataSource).FindIndex(c => c.Code == city.Code));
				}
				catch (Exception ex)
				{
					CRsnCommon.ShowErrMessage(ex);
				}
			}
		}

		private void btnExport_Click(object sender, System.EventArgs e)
		{
			CCityInfo city = SelectedCity;
			if (city == null) return;
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Title = city.CityName + "のメモ価格を出力します。";
				dlg.Filter = "テキストファイル(*.txt)|*.txt";
				dlg.DefaultExt = ".txt";
				if (dlg.ShowDialog(this) != DialogResult.OK) return;
				try
				{
					CExecuteMemoExport export = new CExecuteMemoExport(m_RsnCommon, m_MemoCommon);
					export.ExportTextFilePath = dlg.FileName;
					export.CityInfo = city;
					export.ExecuteExport();
				}
				catch (Exception ex)
				{
					CRsnCommon.ShowErrMessage(ex);
				}
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			CCityInfo city = SelectedCity;
			if (city == null) return;
			// Only Yes goes on; No or closing the box leaves the data as it is.
			if (MessageBox.Show(city.CityName + "のメモ価格を削除します。よろしいですか？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			try
			{
				// The wait cursor is put back in finally, whether the delete succeeds or fails.
				this.Cursor = Cursors.WaitCursor;
				new CExecuteMemoDelete(m_RsnCommon, m_MemoCommon).ExecuteDelete(city);
				// If the last city was deleted, the placeholder comes back and export and delete
				// are disabled.
				SetCityList();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
