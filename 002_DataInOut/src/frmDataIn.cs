/*
 * Settings dialog for a data import: the user picks a folder, which data kinds to import and
 * whether to replace everything or only the listed numbers. OK checks that the folder exists and
 * that at least one kind is chosen, then leaves a filled CImport in Import and closes with
 * DialogResult.OK; Cancel closes with Cancel.
 */
using System;
using System.Windows.Forms;

namespace Data_In_Out
{
	/// <summary>
	/// データ取り込みの設定ダイアログ（取り込むフォルダと内容を選択し、CImportで返す）
	/// </summary>
	public class frmDataIn : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtFolder;
		private System.Windows.Forms.Button cmdFolder;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkRosen;
		private System.Windows.Forms.CheckBox chkHyojun;
		private System.Windows.Forms.CheckBox chkRuiji;
		private System.Windows.Forms.CheckBox chkEtc;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rdoAll;
		private System.Windows.Forms.RadioButton rdoSelect;
		private System.Windows.Forms.CheckBox chkBeforeDelete;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;

		// 取り込み設定クラス
		private CImport m_Import = null;

		public frmDataIn()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtFolder = new System.Windows.Forms.TextBox();
			this.cmdFolder = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkRosen = new System.Windows.Forms.CheckBox();
			this.chkHyojun = new System.Windows.Forms.CheckBox();
			this.chkRuiji = new System.Windows.Forms.CheckBox();
			this.chkEtc = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rdoAll = new System.Windows.Forms.RadioButton();
			this.rdoSelect = new System.Windows.Forms.RadioButton();
			this.chkBeforeDelete = new System.Windows.Forms.CheckBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.Text = "取り込むﾌｫﾙﾀﾞ";
			this.txtFolder.Location = new System.Drawing.Point(112, 12);
			this.txtFolder.Name = "txtFolder";
			this.txtFolder.Size = new System.Drawing.Size(320, 19);
			this.cmdFolder.Location = new System.Drawing.Point(440, 10);
			this.cmdFolder.Size = new System.Drawing.Size(80, 23);
			this.cmdFolder.Text = "参照(&B)";
			this.cmdFolder.Click += new System.EventHandler(this.cmdFolder_Click);
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] { this.chkRosen, this.chkHyojun, this.chkRuiji, this.chkEtc });
			this.groupBox1.Location = new System.Drawing.Point(12, 44);
			this.groupBox1.Size = new System.Drawing.Size(508, 84);
			this.groupBox1.Text = "取り込むﾃﾞｰﾀ内容を選択してください";
			this.chkRosen.Location = new System.Drawing.Point(16, 20);
			this.chkRosen.Size = new System.Drawing.Size(160, 24);
			this.chkRosen.Name = "chkRosen";
			this.chkRosen.Text = "路線価線ﾃﾞｰﾀ(&R)";
			this.chkHyojun.Location = new System.Drawing.Point(16, 50);
			this.chkHyojun.Size = new System.Drawing.Size(160, 24);
			this.chkHyojun.Name = "chkHyojun";
			this.chkHyojun.Text = "標準宅地ﾃﾞｰﾀ(&H)";
			this.chkRuiji.Location = new System.Drawing.Point(200, 20);
			this.chkRuiji.Size = new System.Drawing.Size(200, 24);
			this.chkRuiji.Name = "chkRuiji";
			this.chkRuiji.Text = "状況類似地域ﾃﾞｰﾀ(&J)";
			this.chkEtc.Location = new System.Drawing.Point(200, 50);
			this.chkEtc.Size = new System.Drawing.Size(240, 24);
			this.chkEtc.Name = "chkEtc";
			this.chkEtc.Text = "追加道路線・建物・文字ﾃﾞｰﾀ(&T)";
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] { this.rdoAll, this.rdoSelect, this.chkBeforeDelete });
			this.groupBox2.Location = new System.Drawing.Point(12, 136);
			this.groupBox2.Size = new System.Drawing.Size(508, 110);
			this.groupBox2.Text = "取り込み方法";
			this.rdoAll.Checked = true;
			this.rdoAll.Location = new System.Drawing.Point(16, 20);
			this.rdoAll.Size = new System.Drawing.Size(480, 24);
			this.rdoAll.Name = "rdoAll";
			this.rdoAll.Text = "市区町村の全ﾃﾞｰﾀを置き換える(&A)";
			this.rdoSelect.Location = new System.Drawing.Point(16, 48);
			this.rdoSelect.Size = new System.Drawing.Size(480, 24);
			this.rdoSelect.Name = "rdoSelect";
			this.rdoSelect.Text = "ﾌｧｲﾙにある番号（状況類似地域は地域ごと）のﾃﾞｰﾀだけ置き換える(&S)";
			this.chkBeforeDelete.Location = new System.Drawing.Point(36, 76);
			this.chkBeforeDelete.Size = new System.Drawing.Size(460, 24);
			this.chkBeforeDelete.Name = "chkBeforeDelete";
			this.chkBeforeDelete.Text = "状況類似地域ごとに以前のﾃﾞｰﾀを削除してから取り込む(&D)";
			this.cmdOK.Location = new System.Drawing.Point(312, 258);
			this.cmdOK.Size = new System.Drawing.Size(100, 23);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(420, 258);
			this.cmdCancel.Size = new System.Drawing.Size(100, 23);
			this.cmdCancel.Text = "ｷｬﾝｾﾙ";
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(532, 292);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.txtFolder, this.cmdFolder, this.groupBox1, this.groupBox2, this.cmdOK, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmDataIn";
			this.ShowInTaskbar = false;
			this.Text = "データ取り込み";
			this.ResumeLayout(false);
		}

		// 取り込むﾌｫﾙﾀﾞを選択
		private void cmdFolder_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog frm = new FolderBrowserDialog();
			// Starts the browser at the typed folder; cancelling the browser leaves the text
			// unchanged.
			frm.SelectedPath = txtFolder.Text;
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				txtFolder.Text = frm.SelectedPath;
			}
		}

		// OKボタンイベント
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// One mode for all kinds: each checked kind gets it, and each unchecked kind gets
			// ioNot.
			InOutEnum io = rdoAll.Checked ? InOutEnum.ioAll : InOutEnum.ioSelect;

			if (!System.IO.Directory.Exists(txtFolder.Text))
			{
				MessageBox.Show(string.Format("指定されたﾌｫﾙﾀﾞ[{0}]がありません。", txtFolder.Text), "Data_In_Out", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Created before the IsImport check, so after a rejected attempt Import already
			// returns these settings even though the dialog stays open.
			m_Import = new CImport();
			m_Import.FolderName = txtFolder.Text;
			m_Import.ImportMode = io;
			m_Import.ImportRosen = chkRosen.Checked ? io : InOutEnum.ioNot;
			m_Import.ImportHyojun = chkHyojun.Checked ? io : InOutEnum.ioNot;
			m_Import.ImportRuiji = chkRuiji.Checked ? io : InOutEnum.ioNot;
			m_Import.ImportEtc = chkEtc.Checked ? io : InOutEnum.ioNot;
			// Copied as checked, whichever radio button is on.
			m_Import.BeforeDelete = chkBeforeDelete.Checked;
			// 最低1つはﾃﾞｰﾀを選択させる
			if (!m_Import.IsImport())
			{
				MessageBox.Show("取り込むﾃﾞｰﾀ内容を選択してください。", "Data_In_Out", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// OKで閉じたときの取り込み設定
		/// </summary>
		public CImport Import
		{
			get { return m_Import; }
		}
	}
}
