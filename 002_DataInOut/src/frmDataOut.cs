/*
 * Shows a modal dialog in which the user picks which data categories to export and records the
 * choice in a CExport object that the caller reads through Export. Export is either everything at
 * once, through chkAllData and its four sub-checkboxes, or individual categories, through four
 * button-style checkboxes. The caller sets Title, CityCode and DataCommon before showing the form:
 * Title feeds the caption on Load, CityCode names the output subfolder, and all three are handed
 * on to the frmRosen, frmHyojun and frmRuiji dialogs that collect the individual selections. The
 * CheckStateChanged handlers keep the buttons consistent with each other. cmdOK_Click fills
 * m_Export, asks for a folder through GetSaveFolder, rejects a read-only target and confirms
 * overwriting through CheckFile, and only then closes with DialogResult.OK; any early return
 * leaves the dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Data_In_Out
{
	public class frmDataOut : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		/// <summary>
		/// These four button-style checkboxes select individual exports; their handlers keep
		/// chkRuijiButton exclusive with chkRosenkaButton and chkHyojunButton, and each of them
		/// clears chkAllData when checked.
		/// </summary>
		private System.Windows.Forms.CheckBox chkRosenkaButton;
		private System.Windows.Forms.CheckBox chkHyojunButton;
		private System.Windows.Forms.CheckBox chkRuijiButton;
		private System.Windows.Forms.CheckBox chkSyuiseiButton;
		/// <summary>
		/// chkAllData selects full export; the four checkboxes below start checked and disabled,
		/// are enabled only while chkAllData is checked, and are read by cmdOK_Click only in the
		/// full-export branch.
		/// </summary>
		private System.Windows.Forms.CheckBox chkAllData;
		private System.Windows.Forms.CheckBox chkRosenka;
		private System.Windows.Forms.CheckBox chkHyojun;
		private System.Windows.Forms.CheckBox chkRuiji;
		private System.Windows.Forms.CheckBox chkSyusei;

		// 市区町村コード
		private int m_nCityCode = 0;

		// 共通データクラス
		private CDataCommon m_DataCommon = null;

		// 出力設定クラス
		private CExport m_Export = null;

		// タイトル文字列
		private string m_strTitle = null;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Callers set CityCode, Title and DataCommon after construction and before ShowDialog,
		/// because Load builds the caption from Title and cmdOK_Click passes all three on to the
		/// selection dialogs.
		/// </summary>
		public frmDataOut()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_nCityCode = 0;
			m_Export = null;
			m_strTitle = null;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the controls added to Controls are
			// disposed by the base Form.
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

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.chkSyusei = new System.Windows.Forms.CheckBox();
			this.chkRuiji = new System.Windows.Forms.CheckBox();
			this.chkHyojun = new System.Windows.Forms.CheckBox();
			this.chkRosenka = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.chkAllData = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.chkSyuiseiButton = new System.Windows.Forms.CheckBox();
			this.chkRuijiButton = new System.Windows.Forms.CheckBox();
			this.chkHyojunButton = new System.Windows.Forms.CheckBox();
			this.chkRosenkaButton = new System.Windows.Forms.CheckBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Location = new System.Drawing.Point(11, 7);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(521, 318);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "出力するﾃﾞｰﾀ内容を選択してください";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.chkSyusei);
			this.groupBox3.Controls.Add(this.chkRuiji);
			this.groupBox3.Controls.Add(this.chkHyojun);
			this.groupBox3.Controls.Add(this.chkRosenka);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.chkAllData);
			this.groupBox3.Location = new System.Drawing.Point(10, 186);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(500, 121);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "全てのﾃﾞｰﾀ出力";
			// 
			// chkSyusei
			// 
			this.chkSyusei.Checked = true;
			this.chkSyusei.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSyusei.Enabled = false;
			this.chkSyusei.Location = new System.Drawing.Point(184, 90);
			this.chkSyusei.Name = "chkSyusei";
			this.chkSyusei.Size = new System.Drawing.Size(185, 24);
			this.chkSyusei.TabIndex = 5;
			this.chkSyusei.Text = "追加道路線・建物・文字ﾃﾞｰﾀ";
			// 
			// chkRuiji
			// 
			this.chkRuiji.Checked = true;
			this.chkRuiji.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkRuiji.Enabled = false;
			this.chkRuiji.Location = new System.Drawing.Point(184, 60);
			this.chkRuiji.Name = "chkRuiji";
			this.chkRuiji.Size = new System.Drawing.Size(127, 24);
			this.chkRuiji.TabIndex = 4;
			this.chkRuiji.Text = "状況類似地域ﾃﾞｰﾀ";
			// 
			// chkHyojun
			// 
			this.chkHyojun.Checked = true;
			this.chkHyojun.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkHyojun.Enabled = false;
			this.chkHyojun.Location = new System.Drawing.Point(27, 90);
			this.chkHyojun.Name = "chkHyojun";
			this.chkHyojun.TabIndex = 3;
			this.chkHyojun.Text = "標準宅地ﾃﾞｰﾀ";
			// 
			// chkRosenka
			// 
			this.chkRosenka.Checked = true;
			this.chkRosenka.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkRosenka.Enabled = false;
			this.chkRosenka.Location = new System.Drawing.Point(27, 60);
			this.chkRosenka.Name = "chkRosenka";
			this.chkRosenka.TabIndex = 2;
			this.chkRosenka.Text = "路線価線ﾃﾞｰﾀ";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(200, 28);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(284, 12);
			this.label5.TabIndex = 1;
			this.label5.Text = "全てのﾃﾞｰﾀを出力します。";
			// 
			// chkAllData
			// 
			this.chkAllData.Appearance = System.Windows.Forms.Appearance.Button;
			this.chkAllData.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkAllData.Location = new System.Drawing.Point(12, 23);
			this.chkAllData.Name = "chkAllData";
			this.chkAllData.Size = new System.Drawing.Size(184, 24);
			this.chkAllData.TabIndex = 0;
			this.chkAllData.Text = "全ﾃﾞｰﾀ(&A)";
			this.chkAllData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chkAllData.CheckStateChanged += new System.EventHandler(this.chkAllData_CheckStateChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.chkSyuiseiButton);
			this.groupBox2.Controls.Add(this.chkRuijiButton);
			this.groupBox2.Controls.Add(this.chkHyojunButton);
			this.groupBox2.Controls.Add(this.chkRosenkaButton);
			this.groupBox2.Location = new System.Drawing.Point(10, 18);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(500, 148);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "個別のﾃﾞｰﾀ出力";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(200, 117);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(284, 12);
			this.label4.TabIndex = 7;
			this.label4.Text = "追加した道路線・建物・文字ﾃﾞｰﾀを新規に出力します。";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(200, 81);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(284, 23);
			this.label3.TabIndex = 6;
			this.label3.Text = "選択した状況類似地域番号に属する路線価線、標準宅地、状況類似地域ﾃﾞｰﾀを出力します。";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(200, 54);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(284, 11);
			this.label2.TabIndex = 5;
			this.label2.Text = "選択した標準宅地番号のﾃﾞｰﾀを出力します。";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(200, 29);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(284, 17);
			this.label1.TabIndex = 4;
			this.label1.Text = "選択した路線価番号のﾃﾞｰﾀを出力します。";
			// 
			// chkSyuiseiButton
			// 
			this.chkSyuiseiButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.chkSyuiseiButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSyuiseiButton.Location = new System.Drawing.Point(12, 111);
			this.chkSyuiseiButton.Name = "chkSyuiseiButton";
			this.chkSyuiseiButton.Size = new System.Drawing.Size(184, 24);
			this.chkSyuiseiButton.TabIndex = 3;
			this.chkSyuiseiButton.Text = "追加道路線・建物・文字ﾃﾞｰﾀ(&T)";
			this.chkSyuiseiButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chkSyuiseiButton.CheckStateChanged += new System.EventHandler(this.chkSyuiseiButton_CheckStateChanged);
			// 
			// chkRuijiButton
			// 
			this.chkRuijiButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.chkRuijiButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkRuijiButton.Location = new System.Drawing.Point(12, 80);
			this.chkRuijiButton.Name = "chkRuijiButton";
			this.chkRuijiButton.Size = new System.Drawing.Size(184, 24);
			this.chkRuijiButton.TabIndex = 2;
			this.chkRuijiButton.Text = "状況類似地域ﾃﾞｰﾀ(&J)";
			this.chkRuijiButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chkRuijiButton.CheckStateChanged += new System.EventHandler(this.chkRuijiButton_CheckStateChanged);
			// 
			// chkHyojunButton
			// 
			this.chkHyojunButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.chkHyojunButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkHyojunButton.Location = new System.Drawing.Point(12, 49);
			this.chkHyojunButton.Name = "chkHyojunButton";
			this.chkHyojunButton.Size = new System.Drawing.Size(184, 24);
			this.chkHyojunButton.TabIndex = 1;
			this.chkHyojunButton.Text = "標準宅地ﾃﾞｰﾀ(&H)";
			this.chkHyojunButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chkHyojunButton.CheckStateChanged += new System.EventHandler(this.chkHyojunButton_CheckStateChanged);
			// 
			// chkRosenkaButton
			// 
			this.chkRosenkaButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.chkRosenkaButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkRosenkaButton.Location = new System.Drawing.Point(12, 18);
			this.chkRosenkaButton.Name = "chkRosenkaButton";
			this.chkRosenkaButton.Size = new System.Drawing.Size(184, 24);
			this.chkRosenkaButton.TabIndex = 0;
			this.chkRosenkaButton.Text = "路線価線ﾃﾞｰﾀ(&R)";
			this.chkRosenkaButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chkRosenkaButton.CheckStateChanged += new System.EventHandler(this.chkRosenkaButton_CheckStateChanged);
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(309, 340);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(100, 23);
			this.cmdOK.TabIndex = 1;
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(426, 340);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(100, 23);
			this.cmdCancel.TabIndex = 2;
			this.cmdCancel.Text = "ｷｬﾝｾﾙ";
			// 
			// frmDataOut
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(547, 374);
			this.ControlBox = false;
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDataOut";
			this.ShowInTaskbar = false;
			this.Text = "frmDataOut";
			this.Load += new System.EventHandler(this.frmDataOut_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// 路線価線｢個別｣エイリアスボタンイベント
		private void chkRosenkaButton_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Checking clears chkRuijiButton, which may be combined with neither this button nor
			// chkHyojunButton. It also clears chkAllData, whose handler then disables the four
			// full-export sub-checkboxes. Unchecking changes nothing else.
			if( this.chkRosenkaButton.Checked == true )
			{
				this.chkRuijiButton.Checked = false;
				this.chkAllData.Checked = false;
			}
		}


		// 標準宅地｢個別｣エイリアスボタンイベント
		private void chkHyojunButton_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Same rule as chkRosenkaButton: may be combined with chkRosenkaButton and
			// chkSyuiseiButton but not with chkRuijiButton or chkAllData.
			if( this.chkHyojunButton.Checked == true )
			{
				this.chkRuijiButton.Checked = false;
				this.chkAllData.Checked = false;
			}		
		}

		// 状況類似｢個別｣エイリアスボタンイベント
		private void chkRuijiButton_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Checking drops both the Rosenka and Hyojun buttons; cmdOK_Click relies on this,
			// since its silent-return checks after the frmRosen and frmHyojun dialogs never test
			// chkRuijiButton.
			if( this.chkRuijiButton.Checked == true )
			{
				this.chkRosenkaButton.Checked = false;
				this.chkHyojunButton.Checked = false;
				this.chkAllData.Checked = false;
			}		
		}

		// 追加ﾃﾞｰﾀ｢個別｣エイリアスボタンイベント
		private void chkSyuiseiButton_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Only this button may be combined with every other individual button. Unchecking it,
			// including when chkAllData_CheckStateChanged clears it, resets ExportEtc on an
			// existing m_Export so a value left by an earlier OK attempt is not kept.
			if( this.chkSyuiseiButton.Checked == true )
			{
				this.chkAllData.Checked = false;
			}
			else
			{
				if( this.m_Export != null )
				{
					this.m_Export.ExportEtc = InOutEnum.ioNot;
				}
			}		
		}

		// 全ﾃﾞｰﾀ｢全ﾃﾞｰﾀ｣エイリアスボタンイベント
		private void chkAllData_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Checking enables the sub-checkboxes and clears all individual buttons; a cleared
			// button raises its own handler only if it was checked, and chkSyuiseiButton's handler
			// then resets ExportEtc. Unchecking only disables the sub-checkboxes and leaves their
			// checked state unchanged.
			if( this.chkAllData.Checked == true )
			{
				this.chkRosenka.Enabled = true;
				this.chkHyojun.Enabled = true;
				this.chkRuiji.Enabled = true;
				this.chkSyusei.Enabled = true;

				this.chkRosenkaButton.Checked = false;
				this.chkHyojunButton.Checked = false;
				this.chkRuijiButton.Checked = false;
				this.chkSyuiseiButton.Checked = false;
			}
			else
			{
				this.chkRosenka.Enabled = false;
				this.chkHyojun.Enabled = false;
				this.chkRuiji.Enabled = false;
				this.chkSyusei.Enabled = false;
			}		
		}

		// OKボタンイベント
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// cmdOK has no DialogResult, so the dialog stays open on every early return below;
			// only the two paths that set DialogResult.OK close it. m_Export is created on the
			// first click and reused, so each branch overwrites the category fields it depends on.
			string strString = null;

			frmRosen frmRosenData = null;
			frmHyojun frmHyojunData = null;
			frmRuiji frmRuijiData = null;

			System.IO.DirectoryInfo dinfoSelFolder = null;

			// ﾎﾞﾀﾝ処理前の準備
			if( this.m_Export == null )
			{
				// ﾒﾓﾘ確保
				this.m_Export = new CExport();
			}

			// 全ﾃﾞｰﾀﾎﾞﾀﾝ
			if( this.chkAllData.Checked == true )
			{
				// 全ﾃﾞｰﾀ出力
				this.m_Export.ExportMode = InOutEnum.ioAll;

				// 路線価線
				if( this.chkRosenka.Checked == true )
					this.m_Export.ExportRosen = InOutEnum.ioAll;
				else
					this.m_Export.ExportRosen = InOutEnum.ioNot;

				// 標準宅地
				if( this.chkHyojun.Checked == true )
					this.m_Export.ExportHyojun = InOutEnum.ioAll;
				else
					this.m_Export.ExportHyojun = InOutEnum.ioNot;

				// 状況類似地域
				if( this.chkRuiji.Checked == true )
					this.m_Export.ExportRuiji = InOutEnum.ioAll;
				else
					this.m_Export.ExportRuiji = InOutEnum.ioNot;

				// 追加ﾃﾞｰﾀ
				if( this.chkSyusei.Checked == true )
					this.m_Export.ExportEtc = InOutEnum.ioAll;
				else
					this.m_Export.ExportEtc = InOutEnum.ioNot;

				// 最低1つはﾃﾞｰﾀを選択させる
				if( this.m_Export.IsExport() == true )
				{
					// 出力先ﾌｫﾙﾀﾞを決める
					this.m_Export.FolderName = this.GetSaveFolder();
					// A null name means the folder picker was cancelled or the subfolder could not
					// be created; the dialog stays open for another try.
					if( this.m_Export.FolderName == null )
						return;
					// 出力先作成のｴﾗｰをﾁｪｯｸ
					dinfoSelFolder = new System.IO.DirectoryInfo( this.m_Export.FolderName );
					// Refresh reloads the attributes of a folder GetSaveFolder may just have
					// created before ReadOnly is tested.
					dinfoSelFolder.Refresh();
					// 出力先が書き込み可能かﾁｪｯｸ
					if( (dinfoSelFolder.Attributes & System.IO.FileAttributes.ReadOnly) != 0 )
					{
						// 出力できない旨のﾒｯｾｰｼﾞ表示
						strString = string.Format("指定されたパス[{0}]には出力できません。", this.m_Export.FolderName );
						MessageBox.Show(strString, "Data_In_Out", MessageBoxButtons.OK, MessageBoxIcon.Warning );
						// FolderName is cleared so a rejected path does not reach the caller
						// through Export.
						this.m_Export.FolderName = null;
						return;
					}
					// ﾌｧｲﾙ存在ﾁｪｯｸ
					if( this.CheckFile(this.m_Export.FolderName) == false )
						return;
				}
				else
				{
					// 出力項目の選択を要求する旨のﾒｯｾｰｼﾞ表示
					MessageBox.Show("新規作成するﾃﾞｰﾀ内容を選択してください。", "Data_In_Out", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					// 戻る
					return;
				}

				// 終了
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				// Individual mode starts with every category off so selections from an earlier
				// click do not carry over; each step below turns on only the category it handles.
				this.m_Export.ExportRosen = InOutEnum.ioNot;
				this.m_Export.ExportHyojun = InOutEnum.ioNot;
				this.m_Export.ExportRuiji = InOutEnum.ioNot;
				this.m_Export.ExportEtc = InOutEnum.ioNot;
				// 路線価ﾎﾞﾀﾝ
				if( this.chkRosenkaButton.Checked == true )
				{
					// 検索条件の設定待ち
					this.m_Export.ExportMode = InOutEnum.ioSelect;
					frmRosenData = new frmRosen();
					frmRosenData.Title = this.Title;
					frmRosenData.DataCommon = this.m_DataCommon;
					frmRosenData.StartPosition = FormStartPosition.CenterParent;
					frmRosenData.CityCode = this.CityCode;
					// Cancelling frmRosen leaves Rosenka off. An OK with a null RosenList shows a
					// warning and returns, while an empty list turns Rosenka off and moves on.
					// Afterwards, if IsExport reports nothing and neither chkHyojunButton nor
					// chkSyuiseiButton is checked, the click ends silently; chkRuijiButton cannot
					// be checked together with this button.
					if( frmRosenData.ShowDialog(this) == DialogResult.OK )
					{
						if( frmRosenData.RosenList == null )
						{
							// 出力項目の選択を要求する旨のﾒｯｾｰｼﾞ表示
							MessageBox.Show("新規作成するﾃﾞｰﾀ内容を選択してください。", "Data_In_Out", MessageBoxButtons.OK, MessageBoxIcon.Warning );
							// 戻る
							return;
						}
						else if( frmRosenData.RosenList.Count > 0 )
						{
							this.m_Export.ExportRosen = InOutEnum.ioSelect;
							// 検索条件を渡す
							this.m_Export.RosenList = frmRosenData.RosenList;
						}
						else
						{
							this.m_Export.ExportRosen = InOutEnum.ioNot;
							this.m_Export.RosenList = null;
						}
					}
					else
					{
						// 出力なし
						this.m_Export.ExportRosen = InOutEnum.ioNot;
						this.m_Export.RosenList = null;
					}
					// 最低1つはﾃﾞｰﾀを選択させる
					if( this.m_Export.IsExport() == false && this.chkHyojunButton.Checked == false && this.chkSyuiseiButton.Checked == false )
					{
						// 戻る
						return;
					}
				}

				// 標準宅地
				if( this.chkHyojunButton.Checked == true )
				{
					// 検索条件の設定待ち
					this.m_Export.ExportMode = InOutEnum.ioSelect;
					frmHyojunData = new frmHyojun();
					frmHyojunData.Title = this.Title;
					frmHyojunData.DataCommon = this.m_DataCommon;
					frmHyojunData.StartPosition = FormStartPosition.CenterParent;
					frmHyojunData.CityCode = this.CityCode;
					// Same handling as for frmRosen; the silent-return check that follows tests
					// only chkSyuiseiButton, because Rosenka has been processed already and
					// chkRuijiButton is excluded.
					if( frmHyojunData.ShowDialog(this) == DialogResult.OK )
					{
						if( frmHyojunData.HyojunList == null )
						{
							// 出力項目の選択を要求する旨のﾒｯｾｰｼﾞ表示
							MessageBox.Show("新規作成するﾃﾞｰﾀ内容を選択してください。", "Data_In_Out", MessageBoxButtons.OK, MessageBoxIcon.Warning );
							// 戻る
							return;
						}
						else if( frmHyojunData.HyojunList.Count > 0 )
						{
							this.m_Export.ExportHyojun = InOutEnum.ioSelect;
							// 検索条件を渡す
							this.m_Export.HyojunList = frmHyojunData.HyojunList;
						}
						else
						{
							this.m_Export.ExportHyojun = InOutEnum.ioNot;
							this.m_Export.HyojunList = null;
						}
					}
					else
					{
						// 出力なし
						this.m_Export.ExportHyojun = InOutEnum.ioNot;
						this.m_Export.HyojunList = null;
					}
					// 最低1つはﾃﾞｰﾀを選択させる
					if( this.m_Export.IsExport() == false && this.chkSyuiseiButton.Checked == false )
					{
						// 戻る
						return;
					}
				}

				// 状況類似地域
				if( this.chkRuijiButton.Checked == true )
				{
					// 検索条件の設定待ち
					this.m_Export.ExportMode = InOutEnum.ioSelect;
					frmRuijiData = new frmRuiji();
					frmRuijiData.Title = this.Title;
					frmRuijiData.DataCommon = this.m_DataCommon;
					frmRuijiData.StartPosition = FormStartPosition.CenterParent;
					frmRuijiData.CityCode = this.CityCode;
					// Same pattern for frmRuiji; Rosenka and Hyojun are still ioNot here because
					// chkRuijiButton cannot be checked together with their buttons.
					if( frmRuijiData.ShowDialog(this) == DialogResult.OK )
					{
						if( frmRuijiData.RuijiList == null )
						{
							// 出力項目の選択を要求する旨のﾒｯｾｰｼﾞ表示
							MessageBox.Show("新規作成するﾃﾞｰﾀ内容を選択してください。", "Data_In_Out", MessageBoxButtons.OK, MessageBoxIcon.Warning );
							// 戻る
							return;
						}
						else if( frmRuijiData.RuijiList.Count > 0 )
						{
							this.m_Export.ExportRuiji = InOutEnum.ioSelect;
							// 検索条件を渡す
							this.m_Export.RuijiList = frmRuijiData.RuijiList;
						}
						else
						{
							this.m_Export.ExportRuiji = InOutEnum.ioNot;
							this.m_Export.RuijiList = null;
						}
					}
					else
					{
						// 出力なし
						this.m_Export.ExportRuiji = InOutEnum.ioNot;
						this.m_Export.RuijiList = null;
					}
					// 最低1つはﾃﾞｰﾀを選択させる
					if( this.m_Export.IsExport() == false && this.chkSyuiseiButton.Checked == false )
					{
						// 戻る
						return;
					}
				}

				// 追加ﾃﾞｰﾀﾎﾞﾀﾝ
				if( this.chkSyuiseiButton.Checked == true )
				{
					// 全て出力
					this.m_Export.ExportMode = InOutEnum.ioSelect;
					// The extra data needs no selection dialog: a checked chkSyuiseiButton selects
					// it outright, overriding the ioNot set at the start of this branch.
					this.m_Export.ExportEtc = InOutEnum.ioSelect;
				}

				// 最低1つはﾃﾞｰﾀを選択させる
				if( this.m_Export.IsExport() == true )
				{
					// 出力先ﾌｫﾙﾀﾞを決める
					this.m_Export.FolderName = this.GetSaveFolder();
					if( this.m_Export.FolderName == null )
						return;
					// 出力先作成のｴﾗｰをﾁｪｯｸ
					dinfoSelFolder = new System.IO.DirectoryInfo( this.m_Export.FolderName );
					// Same folder, read-only and overwrite checks as in the full-export branch.
					dinfoSelFolder.Refresh();
					// 出力先が書き込み可能かﾁｪｯｸ
					if( (dinfoSelFolder.Attributes & System.IO.FileAttributes.ReadOnly) != 0 )
					{
						// 出力できない旨のﾒｯｾｰｼﾞ表示
						strString = string.Format("指定されたパス[{0}]には出力できません。", this.m_Export.FolderName );
						MessageBox.Show(strString, "Data_In_Out", MessageBoxButtons.OK, MessageBoxIcon.Warning );
						this.m_Export.FolderName = null;
						return;
					}
					// ﾌｧｲﾙ存在ﾁｪｯｸ
					if( this.CheckFile(this.m_Export.FolderName) == false )
						return;
				}
				else
				{
					// 出力するデータの内容を選択してください。
					strString = string.Format("出力するデータ内容を選択してください。");
					MessageBox.Show(strString, "Data_In_Out", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					// FolderName is cleared here too, so Export does not carry a folder from an
					// earlier attempt.
					this.m_Export.FolderName = null;
					return;
				}

				// 終了
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		// 出力先ﾌｫﾙﾀﾞを絶対ﾊﾟｽで返します。
		private string GetSaveFolder()
		{
			// Returns the city-code subfolder under the folder the user picks, creating it if
			// needed, or null when the picker is cancelled or creation throws. The code is
			// zero-padded to five digits: CityCode 1234 with D:\out chosen gives D:\out\01234.
			FolderBrowserDialog frm = new FolderBrowserDialog();
			string strPath = null;
			string strString = null;

			frm.SelectedPath = "C:\\";
			strString = string.Format("指定された出力先ﾌｫﾙﾀﾞに市町村ｺｰﾄﾞ{0:00000}ﾌｫﾙﾀﾞが作成されます。", this.m_nCityCode);
			frm.Description = strString;
			if( frm.ShowDialog() == DialogResult.OK )
			{
				// 選択したﾌｫﾙﾀﾞ名を作ります。
				strPath = System.IO.Path.Combine(frm.SelectedPath, string.Format("{0:00000}", this.m_nCityCode));
				// ﾌｫﾙﾀﾞが存在しない場合
				if( System.IO.Directory.Exists(strPath) == false )
				{
					// ﾌｫﾙﾀﾞを作成してみます
					try
					{
						// An existing folder is returned as is; any exception from creation is
						// shown with its message and stack trace and turns into a null result.
						System.IO.Directory.CreateDirectory(strPath);
					}
						// 不正な操作処理
					catch( System.Exception e )
					{
						string strMessage = "";
						strMessage = strMessage + "\n" + e.Message;
						strMessage = strMessage + "\n" + e.StackTrace;

						MessageBox.Show( strMessage, "Data_In_Out", MessageBoxButtons.OK, MessageBoxIcon.Warning );
						return null;
					}
				}
			}

			return strPath;
		}

		// 出力先ﾌｫﾙﾀﾞにﾌｫﾙﾀﾞが存在するかをﾁｪｯｸする
		private bool CheckFile(string strFolder)
		{
			// For each category not set to ioNot, looks for one fixed file name in strFolder. The
			// extra data counts as present if any of DOUR_LIN.SHP, TATE_POL.SHP or ASTR_ANN.SHP
			// exists, tested in that order and stopping at the first hit. Returns true when
			// nothing is found or the user answers Yes to overwriting.
			string strCheckFolder = null;
			bool bFoundA = false;
			bool bFoundB = false;
			bool bFoundC = false;
			bool bFoundD = false;
			string strString = null;
			DialogResult retCode = DialogResult.No;

			// 路線価線ﾀﾞｲｱﾛｸﾞ
			if( this.m_Export.ExportRosen == InOutEnum.ioNot )
			{
				// 存在ﾁｪｯｸ必要無し
			}
			else
			{
				// 存在ﾁｪｯｸ
				strCheckFolder = System.IO.Path.Combine(strFolder, "ROSN_LIN.SHP");
				bFoundA = System.IO.File.Exists(strCheckFolder);
			}
			// 標準宅地ﾀﾞｲｱﾛｸﾞ
			if( this.m_Export.ExportHyojun == InOutEnum.ioNot )
			{
				// 存在ﾁｪｯｸ必要無し
			}
			else
			{
				// 存在ﾁｪｯｸ
				strCheckFolder = System.IO.Path.Combine(strFolder, "HYOJ_SYM.SHP");
				bFoundB = System.IO.File.Exists(strCheckFolder);
			}
			// 状況類似地域ﾀﾞｲｱﾛｸﾞ
			if( this.m_Export.ExportRuiji == InOutEnum.ioNot )
			{
				// 存在ﾁｪｯｸ必要無し
			}
			else
			{
				// 存在ﾁｪｯｸ
				strCheckFolder = System.IO.Path.Combine(strFolder, "JYOU_LIN.SHP");
				bFoundC = System.IO.File.Exists(strCheckFolder);
			}
			// 追加ﾌｧｲﾙﾀﾞｲｱﾛｸﾞ
			if( this.m_Export.ExportEtc == InOutEnum.ioNot )
			{
				// 存在ﾁｪｯｸ必要無し
			}
			else
			{
				// 存在ﾁｪｯｸ
				strCheckFolder = System.IO.Path.Combine(strFolder, "DOUR_LIN.SHP");
				if( System.IO.File.Exists(strCheckFolder) == true )
					bFoundD = true;
				else
				{
					strCheckFolder = System.IO.Path.Combine(strFolder, "TATE_POL.SHP");
					if( System.IO.File.Exists(strCheckFolder) == true )
						bFoundD = true;
					else
					{
						strCheckFolder = System.IO.Path.Combine(strFolder, "ASTR_ANN.SHP");
						if( System.IO.File.Exists(strCheckFolder) == true )
							bFoundD = true;
					}
				}
			}
			// どちらかのﾌｧｲﾙが存在する場合
			if( bFoundA == true || bFoundB == true || bFoundC == true || bFoundD == true )
			{
				// 存在するﾌｧｲﾙをﾒｯｾｰｼﾞﾎﾞｯｸｽ表示
				strString = string.Format("{0}{1} ﾌｫﾙﾀﾞに\n", strFolder, System.IO.Path.DirectorySeparatorChar);
				if( bFoundA == true )
					strString += "路線価線データ\n";
				if( bFoundB == true )
					strString += "標準宅地データ\n";
				if( bFoundC == true )
					strString += "状況類似地域データ\n";
				if( bFoundD == true )
					strString += "追加道路・家屋データ\n";
				strString += "ファイルが存在します。上書きしますか？";
				// The question lists one line per category found; for example, with ROSN_LIN.SHP
				// and TATE_POL.SHP present it names the Rosenka and extra-data lines. Answering No
				// returns false, and cmdOK_Click then leaves the dialog open.
				retCode = MessageBox.Show( this, strString, "Data_In_Out", MessageBoxButtons.YesNo, MessageBoxIcon.Question );
				// 既存ﾌｧｲﾙを上書きしない
				if( retCode != DialogResult.Yes )
					return false;
				// 既存ﾌｧｲﾙを上書きok
				else
					return true;
			}
			else
			{
				return true;
			}
		}

		// ﾀﾞｲｱﾛｸﾞの表題をｾｯﾄ
		private void frmDataOut_Load(object sender, System.EventArgs e)
		{
			// Load runs on first show, so Title must be set before ShowDialog; a null Title yields
			// only the fixed prefix.
			string strString = null;

			// ﾀﾞｲｱﾛｸﾞの表題をｾｯﾄ
			strString = string.Format("データ出力 {0}",this.Title);
			this.Text = strString;
		}

		// 市町村ｺｰﾄﾞ
		public int CityCode
		{
			// Used both to name the output subfolder in GetSaveFolder and to pass on to the three
			// selection dialogs.
			set
			{
				this.m_nCityCode = value;
			}
			get
			{
				return this.m_nCityCode;
			}
		}

		// 共有ﾎﾟｲﾝﾀ
		public CDataCommon DataCommon
		{
			// Write-only; the object is not used by this form itself and is only handed to
			// frmRosen, frmHyojun and frmRuiji.
			set
			{
				this.m_DataCommon = value;
			}
		}

		public CExport Export
		{
			// Null until OK is first clicked; the settings are complete only when the dialog
			// closed with DialogResult.OK, since an early return can leave them partly filled.
			get
			{
				return this.m_Export;
			}
		}

		// ﾌｫｰﾑﾀｲﾄﾙ文字列
		public string Title
		{
			// Besides the caption, the value is passed to the three selection dialogs.
			get
			{
				return this.m_strTitle;
			}
			set
			{
				// ﾌｫｰﾑﾀｲﾄﾙ文字列を変更する
				this.m_strTitle = value;
			}
		}

		private string m_strGroupName = null;
		public string GroupName
		{
			get
			{
				return this.m_strGroupName;
			}
			set
			{
				this.m_strGroupName = value;
			}
		}
		private string m_strBaseIdentity = null;
		public string BaseIdentity
		{
			get
			{
				return this.m_strBaseIdentity;
			}
			set
			{
				this.m_strBaseIdentity = value;
			}
		}

	}
}
