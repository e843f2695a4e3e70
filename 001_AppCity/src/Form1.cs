/*
 * Startup and main screen for merging municipalities within one prefecture. Main refuses to start
 * when RsnK.MDB is missing beside the executable or when the named mutex shared with other
 * route-price applications is already held, then runs PassForm as the start form. On Load the
 * prefecture combo is filled and SetArea rebuilds the city, to-merge and merged lists, storing the
 * prefecture in the static DBCommon.AREACODE, which is shared state outside this form. Merging
 * validates the inputs, hands the options and chosen cities to a CCityCombin and refreshes the
 * lists on success; the merged-city list drives the pre-merge list and the comparison export.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace AppCity
{
	/// <summary>
	/// 市区町村合併のメイン画面。都道府県と合併する市区町村を選び、合併を実行する。
	/// 合併済み市区町村の合併前市区町村の一覧と比較リスト出力もここから行う。
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblAria;
		private System.Windows.Forms.ComboBox cmbAria;
		private System.Windows.Forms.Label lblCity;
		private System.Windows.Forms.ListBox listCity;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDel;
		private System.Windows.Forms.Label lblAdd;
		private System.Windows.Forms.ListBox listAdd;
		private System.Windows.Forms.Label lblNewCode;
		private System.Windows.Forms.TextBox txtNewCode;
		private System.Windows.Forms.Label lblNewName;
		private System.Windows.Forms.TextBox txtNewName;
		private System.Windows.Forms.GroupBox grpInsert;
		private System.Windows.Forms.CheckBox chkRsn;
		private System.Windows.Forms.CheckBox chkHjn;
		private System.Windows.Forms.CheckBox chkRij;
		private System.Windows.Forms.RadioButton rdoBefore;
		private System.Windows.Forms.RadioButton rdoAfter;
		private System.Windows.Forms.CheckBox chkOldDel;
		private System.Windows.Forms.Button btnCombin;
		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.Label label2;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.ProgressBar progressBar2;
		private System.Windows.Forms.GroupBox grpAfter;
		private System.Windows.Forms.ListBox listAfter;
		private System.Windows.Forms.Label lblOrg;
		private System.Windows.Forms.ListBox listOrg;
		private System.Windows.Forms.RadioButton rdoRsn;
		private System.Windows.Forms.RadioButton rdoHjn;
		private System.Windows.Forms.RadioButton rdoRij;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Holds the city selection; its m_AddCityList is what the merge count check reads and what
		/// GetCmbinList hands to the merge.
		/// </summary>
		private CSelectCity m_SelectCity;
		private DBCommon m_DBCommon;
		/// <summary>
		/// Static so the mutex object stays referenced for the whole run; the ownership taken in
		/// CheckRenTools is what other instances test.
		/// </summary>
		private static Mutex m_mxCommon;

		public Form1()
		{
			InitializeComponent();
			// PassFormはログイン前にこのフォームを作るので、データベースはLoadで読む
			m_SelectCity = new CSelectCity();
			m_DBCommon = new DBCommon();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblAria = new System.Windows.Forms.Label();
			this.cmbAria = new System.Windows.Forms.ComboBox();
			this.lblCity = new System.Windows.Forms.Label();
			this.listCity = new System.Windows.Forms.ListBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDel = new System.Windows.Forms.Button();
			this.lblAdd = new System.Windows.Forms.Label();
			this.listAdd = new System.Windows.Forms.ListBox();
			this.lblNewCode = new System.Windows.Forms.Label();
			this.txtNewCode = new System.Windows.Forms.TextBox();
			this.lblNewName = new System.Windows.Forms.Label();
			this.txtNewName = new System.Windows.Forms.TextBox();
			this.grpInsert = new System.Windows.Forms.GroupBox();
			this.chkRsn = new System.Windows.Forms.CheckBox();
			this.chkHjn = new System.Windows.Forms.CheckBox();
			this.chkRij = new System.Windows.Forms.CheckBox();
			this.rdoBefore = new System.Windows.Forms.RadioButton();
			this.rdoAfter = new System.Windows.Forms.RadioButton();
			this.chkOldDel = new System.Windows.Forms.CheckBox();
			this.btnCombin = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.progressBar2 = new System.Windows.Forms.ProgressBar();
			this.grpAfter = new System.Windows.Forms.GroupBox();
			this.listAfter = new System.Windows.Forms.ListBox();
			this.lblOrg = new System.Windows.Forms.Label();
			this.listOrg = new System.Windows.Forms.ListBox();
			this.rdoRsn = new System.Windows.Forms.RadioButton();
			this.rdoHjn = new System.Windows.Forms.RadioButton();
			this.rdoRij = new System.Windows.Forms.RadioButton();
			this.btnExport = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.grpInsert.SuspendLayout();
			this.grpAfter.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblAria
			// 
			this.lblAria.Location = new System.Drawing.Point(8, 8);
			this.lblAria.Name = "lblAria";
			this.lblAria.Size = new System.Drawing.Size(100, 20);
			this.lblAria.Text = "都道府県選択";
			this.lblAria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbAria
			// 
			this.cmbAria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAria.Location = new System.Drawing.Point(110, 8);
			this.cmbAria.Name = "cmbAria";
			this.cmbAria.Size = new System.Drawing.Size(200, 20);
			this.cmbAria.TabIndex = 0;
			// 
			// lblCity
			// 
			this.lblCity.Location = new System.Drawing.Point(8, 36);
			this.lblCity.Name = "lblCity";
			this.lblCity.Size = new System.Drawing.Size(200, 18);
			this.lblCity.Text = "市区町村リスト";
			// 
			// listCity
			// 
			this.listCity.ItemHeight = 12;
			this.listCity.Location = new System.Drawing.Point(8, 56);
			this.listCity.Name = "listCity";
			this.listCity.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listCity.Size = new System.Drawing.Size(200, 184);
			this.listCity.TabIndex = 1;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(216, 100);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(64, 24);
			this.btnAdd.TabIndex = 2;
			this.btnAdd.Text = "追加 →";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDel
			// 
			this.btnDel.Location = new System.Drawing.Point(216, 132);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new System.Drawing.Size(64, 24);
			this.btnDel.TabIndex = 3;
			this.btnDel.Text = "← 削除";
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			// 
			// lblAdd
			// 
			this.lblAdd.Location = new System.Drawing.Point(288, 36);
			this.lblAdd.Name = "lblAdd";
			this.lblAdd.Size = new System.Drawing.Size(200, 18);
			this.lblAdd.Text = "合併する市区町村";
			// 
			// listAdd
			// 
			this.listAdd.ItemHeight = 12;
			this.listAdd.Location = new System.Drawing.Point(288, 56);
			this.listAdd.Name = "listAdd";
			this.listAdd.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listAdd.Size = new System.Drawing.Size(200, 184);
			this.listAdd.TabIndex = 4;
			// 
			// lblNewCode
			// 
			this.lblNewCode.Location = new System.Drawing.Point(8, 252);
			this.lblNewCode.Name = "lblNewCode";
			this.lblNewCode.Size = new System.Drawing.Size(100, 20);
			this.lblNewCode.Text = "新市区町村コード";
			this.lblNewCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtNewCode
			// 
			this.txtNewCode.Location = new System.Drawing.Point(110, 252);
			this.txtNewCode.MaxLength = 5;
			this.txtNewCode.Name = "txtNewCode";
			this.txtNewCode.Size = new System.Drawing.Size(60, 19);
			this.txtNewCode.TabIndex = 5;
			// 
			// lblNewName
			// 
			this.lblNewName.Location = new System.Drawing.Point(180, 252);
			this.lblNewName.Name = "lblNewName";
			this.lblNewName.Size = new System.Drawing.Size(90, 20);
			this.lblNewName.Text = "新市区町村名";
			this.lblNewName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtNewName
			// 
			this.txtNewName.Location = new System.Drawing.Point(272, 252);
			this.txtNewName.MaxLength = 24;
			this.txtNewName.Name = "txtNewName";
			this.txtNewName.Size = new System.Drawing.Size(216, 19);
			this.txtNewName.TabIndex = 6;
			// 
			// grpInsert
			// 
			this.grpInsert.Controls.Add(this.chkRsn);
			this.grpInsert.Controls.Add(this.chkHjn);
			this.grpInsert.Controls.Add(this.chkRij);
			this.grpInsert.Controls.Add(this.rdoBefore);
			this.grpInsert.Controls.Add(this.rdoAfter);
			this.grpInsert.Location = new System.Drawing.Point(8, 280);
			this.grpInsert.Name = "grpInsert";
			this.grpInsert.Size = new System.Drawing.Size(480, 64);
			this.grpInsert.TabIndex = 7;
			this.grpInsert.TabStop = false;
			this.grpInsert.Text = "番号に旧市区町村コードを付加";
			// 
			// chkRsn
			// 
			this.chkRsn.Location = new System.Drawing.Point(10, 16);
			this.chkRsn.Name = "chkRsn";
			this.chkRsn.Size = new System.Drawing.Size(100, 20);
			this.chkRsn.Text = "路線価番号";
			// 
			// chkHjn
			// 
			this.chkHjn.Location = new System.Drawing.Point(120, 16);
			this.chkHjn.Name = "chkHjn";
			this.chkHjn.Size = new System.Drawing.Size(110, 20);
			this.chkHjn.Text = "標準宅地番号";
			// 
			// chkRij
			// 
			this.chkRij.Location = new System.Drawing.Point(240, 16);
			this.chkRij.Name = "chkRij";
			this.chkRij.Size = new System.Drawing.Size(130, 20);
			this.chkRij.Text = "状況類似地域番号";
			// 
			// rdoBefore
			// 
			this.rdoBefore.Checked = true;
			this.rdoBefore.Location = new System.Drawing.Point(10, 38);
			this.rdoBefore.Name = "rdoBefore";
			this.rdoBefore.Size = new System.Drawing.Size(100, 20);
			this.rdoBefore.Text = "番号の前";
			// 
			// rdoAfter
			// 
			this.rdoAfter.Location = new System.Drawing.Point(120, 38);
			this.rdoAfter.Name = "rdoAfter";
			this.rdoAfter.Size = new System.Drawing.Size(100, 20);
			this.rdoAfter.Text = "番号の後";
			// 
			// chkOldDel
			// 
			this.chkOldDel.Location = new System.Drawing.Point(8, 350);
			this.chkOldDel.Name = "chkOldDel";
			this.chkOldDel.Size = new System.Drawing.Size(250, 20);
			this.chkOldDel.TabIndex = 8;
			this.chkOldDel.Text = "合併前の市区町村を削除する";
			// 
			// btnCombin
			// 
			this.btnCombin.Location = new System.Drawing.Point(388, 348);
			this.btnCombin.Name = "btnCombin";
			this.btnCombin.Size = new System.Drawing.Size(100, 24);
			this.btnCombin.TabIndex = 9;
			this.btnCombin.Text = "合併実行";
			this.btnCombin.Click += new System.EventHandler(this.btnCombin_Click);
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point(8, 378);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(480, 18);
			// 
			// progressBar2
			// 
			this.progressBar2.Location = new System.Drawing.Point(8, 400);
			this.progressBar2.Name = "progressBar2";
			this.progressBar2.Size = new System.Drawing.Size(480, 14);
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Location = new System.Drawing.Point(8, 418);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(480, 18);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(8, 440);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(480, 14);
			// 
			// grpAfter
			// 
			this.grpAfter.Controls.Add(this.listAfter);
			this.grpAfter.Controls.Add(this.lblOrg);
			this.grpAfter.Controls.Add(this.listOrg);
			this.grpAfter.Controls.Add(this.rdoRsn);
			this.grpAfter.Controls.Add(this.rdoHjn);
			this.grpAfter.Controls.Add(this.rdoRij);
			this.grpAfter.Controls.Add(this.btnExport);
			this.grpAfter.Location = new System.Drawing.Point(500, 8);
			this.grpAfter.Name = "grpAfter";
			this.grpAfter.Size = new System.Drawing.Size(220, 446);
			this.grpAfter.TabIndex = 10;
			this.grpAfter.TabStop = false;
			this.grpAfter.Text = "合併済み市区町村";
			// 
			// listAfter
			// 
			this.listAfter.ItemHeight = 12;
			this.listAfter.Location = new System.Drawing.Point(10, 18);
			this.listAfter.Name = "listAfter";
			this.listAfter.Size = new System.Drawing.Size(200, 148);
			this.listAfter.TabIndex = 0;
			this.listAfter.SelectedIndexChanged += new System.EventHandler(this.listAfter_SelectedIndexChanged);
			// 
			// lblOrg
			// 
			this.lblOrg.Location = new System.Drawing.Point(10, 172);
			this.lblOrg.Name = "lblOrg";
			this.lblOrg.Size = new System.Drawing.Size(200, 18);
			this.lblOrg.Text = "合併前の市区町村";
			// 
			// listOrg
			// 
			this.listOrg.ItemHeight = 12;
			this.listOrg.Location = new System.Drawing.Point(10, 192);
			this.listOrg.Name = "listOrg";
			this.listOrg.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.listOrg.Size = new System.Drawing.Size(200, 148);
			this.listOrg.TabIndex = 1;
			// 
			// rdoRsn
			// 
			this.rdoRsn.Checked = true;
			this.rdoRsn.Location = new System.Drawing.Point(10, 348);
			this.rdoRsn.Name = "rdoRsn";
			this.rdoRsn.Size = new System.Drawing.Size(200, 20);
			this.rdoRsn.Text = "路線価";
			// 
			// rdoHjn
			// 
			this.rdoHjn.Location = new System.Drawing.Point(10, 370);
			this.rdoHjn.Name = "rdoHjn";
			this.rdoHjn.Size = new System.Drawing.Size(200, 20);
			this.rdoHjn.Text = "標準宅地";
			// 
			// rdoRij
			// 
			this.rdoRij.Location = new System.Drawing.Point(10, 392);
			this.rdoRij.Name = "rdoRij";
			this.rdoRij.Size = new System.Drawing.Size(200, 20);
			this.rdoRij.Text = "状況類似地域";
			// 
			// btnExport
			// 
			this.btnExport.Location = new System.Drawing.Point(10, 414);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(200, 24);
			this.btnExport.TabIndex = 2;
			this.btnExport.Text = "比較リスト出力";
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(632, 462);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(88, 24);
			this.btnClose.TabIndex = 11;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(728, 494);
			this.Controls.Add(this.lblAria);
			this.Controls.Add(this.cmbAria);
			this.Controls.Add(this.lblCity);
			this.Controls.Add(this.listCity);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnDel);
			this.Controls.Add(this.lblAdd);
			this.Controls.Add(this.listAdd);
			this.Controls.Add(this.lblNewCode);
			this.Controls.Add(this.txtNewCode);
			this.Controls.Add(this.lblNewName);
			this.Controls.Add(this.txtNewName);
			this.Controls.Add(this.grpInsert);
			this.Controls.Add(this.chkOldDel);
			this.Controls.Add(this.btnCombin);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.grpAfter);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "市区町村合併";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.grpInsert.ResumeLayout(false);
			this.grpAfter.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		[STAThread]
		static void Main()
		{
			// Checked first, so a missing database file ends the program before the mutex is
			// touched.
			if( !File.Exists(Application.StartupPath + Path.DirectorySeparatorChar + "RsnK.MDB") ){
				MessageBox.Show("初期化に失敗しました。路線管理データベースファイルが見つかりません。",
					"市区町村合併", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if( CheckRenTools() ){
				MessageBox.Show("他の路線価アプリケーションが起動しています。\n併用して起動はできません。",
					"市区町村合併", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			Application.Run(new PassForm());
		}

		// 他の路線価アプリケーションが起動しているかの判断
		private static bool CheckRenTools()
		{
			m_mxCommon = new Mutex(false,"RsnApp");
			// A zero timeout makes WaitOne return at once: true when this process takes ownership,
			// false when another process holds "RsnApp", so the method returns true only in that
			// second case.
			return !m_mxCommon.WaitOne(0, false);
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			m_SelectCity.SetAreaComboBox(cmbAria);
			SetArea();
			// Attached only after the combo is filled and SetArea has run once, so populating the
			// combo does not trigger SetArea early.
			this.cmbAria.SelectedIndexChanged += new System.EventHandler(this.cmbAria_SelectedIndexChanged);
		}

		private void cmbAria_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetArea();
		}

		/// <summary>
		/// 選択した都道府県の市区町村リストと合併済み市区町村リストを作り直す
		/// </summary>
		private void SetArea()
		{
			// Nothing selected, e.g. an empty combo: all lists are left as they are.
			if(cmbAria.SelectedValue == null) return;
			// 属性フォルダ AttMdb????\<都道府県コード> はこの値で決まる
			DBCommon.AREACODE = cmbAria.SelectedValue.ToString();
			m_SelectCity.SetCityListBox(listCity, listAdd, DBCommon.AREACODE);
			ArrayList list = m_SelectCity.GetAfterCmbinList(DBCommon.AREACODE);
			// Unbind before rebinding; when the prefecture has no merged cities, listAfter stays
			// unbound, SelectedItem is null and SetOrgList just clears listOrg.
			listAfter.DataSource = null;
			if(0 < list.Count){
				listAfter.DataSource = list;
				listAfter.DisplayMember = ListItem.DISPMEMBER;
				listAfter.ValueMember = ListItem.VALUEMEMBER;
			}
			SetOrgList();
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			m_SelectCity.CityAdd(listCity, listAdd);
		}

		private void btnDel_Click(object sender, System.EventArgs e)
		{
			m_SelectCity.CityDell(listAdd, listCity);
		}

		private void btnCombin_Click(object sender, System.EventArgs e)
		{
			string code = txtNewCode.Text.Trim();
			if(m_SelectCity.m_AddCityList.Count < 2){
				MessageBox.Show("合併する市区町村を２つ以上追加してください。", this.Text);
				return;
			}
			// The code must be five characters that parse as an int and the name must be
			// non-blank: "01234" passes, "1234" fails on length, "12a45" fails on parsing.
			if(code.Length != 5 || !int.TryParse(code, out int n) || txtNewName.Text.Trim().Length == 0){
				MessageBox.Show("新市区町村コード(５桁)と新市区町村名を入力してください。", this.Text);
				return;
			}
			// Result 1 or 2 stops with its message; any other value goes on to the merge.
			switch(m_SelectCity.CheckNewCityCode(code)){
				case 1:
					MessageBox.Show("入力された市区町村コードは既に存在します。", this.Text);
					return;
				case 2:
					MessageBox.Show("入力された市区町村コードの市区町村が合併する市区町村に追加されていません。", this.Text);
					return;
			}
			CCityCombin combin = new CCityCombin();
			combin.SetAriaData(DBCommon.AREACODE, cmbAria.Text);
			combin.SetLable(label1, label2, progressBar1, progressBar2);
			combin.InsertRsnFlg = chkRsn.Checked;
			combin.InsertHjnFlg = chkHjn.Checked;
			combin.InsertRijFlg = chkRij.Checked;
			// True puts the old code after the number; false (rdoBefore, the default) puts it
			// before.
			combin.InsertCodePos = rdoAfter.Checked;
			combin.OldCityDellFlg = chkOldDel.Checked;
			combin.SetCombin(code, txtNewName.Text.Trim(), m_SelectCity.GetCmbinList());
			// Combin is called synchronously, so the wait cursor stays until it returns.
			Cursor = Cursors.WaitCursor;
			int ret = combin.Combin();
			Cursor = Cursors.Default;
			// 0 is success and rebuilds the lists; a negative value reports failure and points to
			// the log folder; a positive value ends without any message.
			if(ret == 0){
				MessageBox.Show("合併が終了しました。", this.Text);
				SetArea();
			}else if(ret < 0){
				MessageBox.Show("合併に失敗しました。" + DBCommon.ERRLOG_DIR + "フォルダのログを確認してください。", this.Text);
			}
		}

		private void listAfter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetOrgList();
		}

		/// <summary>
		/// 選択した合併済み市区町村の合併前の市区町村を表示する
		/// </summary>
		private void SetOrgList()
		{
			listOrg.Items.Clear();
			// Null when nothing is selected or listAfter is unbound.
			ListItem item = listAfter.SelectedItem as ListItem;
			if(item == null) return;
			CombinItem city = new CombinItem(item.ValueMember, m_DBCommon.GetCityMdbPath(item.ValueMember), item.m_CityName);
			// A fresh CCityCombin is used only to read; each row shows its first element in
			// brackets before the second, e.g. {"a","b"} becomes 【a】b.
			foreach(string[] org in new CCityCombin().GetOrgCityList(city)){
				listOrg.Items.Add("【" + org[0] + "】" + org[1]);
			}
		}

		private void btnExport_Click(object sender, System.EventArgs e)
		{
			ListItem item = listAfter.SelectedItem as ListItem;
			if(item == null){
				MessageBox.Show("合併済み市区町村を選択してください。", this.Text);
				return;
			}
			// Rsn is the default; the three radio buttons share one group, so at most one override
			// applies.
			CRsnCsv.DataKind kind = CRsnCsv.DataKind.Rsn;
			if(rdoHjn.Checked) kind = CRsnCsv.DataKind.Hjn;
			if(rdoRij.Checked) kind = CRsnCsv.DataKind.Rij;
			new CRsnCsv().ExportDialog(item.ValueMember, kind, this);
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
