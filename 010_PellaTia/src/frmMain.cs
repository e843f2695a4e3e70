/*
 * Lets the user pick a data group listed in the AttMdb table of the RsnK.MDB database beside the
 * executable, then copy or move its "AttMdb" plus identity folder to another location and record
 * the result. SetEnv runs the title list dialog, reserves a new three-digit identity, builds a
 * CFileTree over the source folder and sizes it with frmWait. btnSelectRootFolder_Click then fixes
 * the destination and checks free space. btnOpration_Click creates the target folder and calls
 * Initialize, BackUpStart and Finalize in that order; BackUpStart copies or moves files while the
 * tree's folder event creates matching folders. Finalize then inserts a new AttMdb row for a copy
 * or rewrites the existing row's path for a move. The fields m_dt, m_NewEntry, m_SourceFolder,
 * m_CopyFolder and m_tree carry this state between the steps, and FormInitToFirstState clears it
 * afterwards.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;

namespace PellaTia
{
	public class frmMain : System.Windows.Forms.Form
	{
		#region const
		/// <summary>
		/// Jet connection string prefix; callers append the full .mdb path directly after "Data
		/// Source=".
		/// </summary>
		public const string MDB_PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=";
		public const string APP_NAME = "データグループ管理プログラム";
		public const string APP_NAME2 = "平成24年度評価センター提供用作業データ作成";
		#endregion

		#region privates
		private bool m_bExit;
		private bool m_bEditDB;		// 編集状態かどうか
		/// <summary>
		/// Progress units per byte, set in w_Closed to 100 / total bytes, so the progress bar
		/// counts in percent.
		/// </summary>
		private double rate;		// 進行状況バー
		/// <summary>
		/// Walks the source folder. Total holds the size reported by frmWait and Current the bytes
		/// handled so far in BackUpStart.
		/// </summary>
		private CFileTree m_tree;
		/// <summary>
		/// Shared with frmTitleList. Code indexes columns by position: 0 Title, 1 RootPath, 2
		/// Identity, 3 date, 4 BaseIdentity, 5 DBVer, plus an optional Map column.
		/// </summary>
		private DataTable m_dt;		// 属性MDB
		/// <summary>
		/// Created in SetEnv, filled in while the user chooses, read by WriteDB and ChangeDB, and
		/// set to null again in Finalize.
		/// </summary>
		private CAttMdbEntry m_NewEntry;
		private string m_SourceFolder;
		private string m_CopyFolder;
		private string m_SelectedTitle;
		private bool m_bDownCtrl;
		private string[] m_Ptns;
		private Form m_Parent;
		/// <summary>
		/// After one Yes to an overwrite prompt, later existing folders are reused without asking
		/// until Finalize resets this flag.
		/// </summary>
		private bool m_OverrideAlways;
		/// <summary>
		/// While true, rdoBkUpMoveHandler returns at once, so radio and destination changes made by
		/// code do not rerun the UI logic.
		/// </summary>
		private bool m_bWhileInit;
		#endregion

		#region 
		/// <summary>
		/// Static handle so the static ShowErrMessage can re-enable the close button of the open
		/// form.
		/// </summary>
		private static frmMain m_Main;
		#endregion


		#region コントロール
		private System.Windows.Forms.Button btnSelectRootFolder;
		private System.Windows.Forms.TextBox txtRootFolder;
		private System.Windows.Forms.Button btnOpration;
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Button btnTitleList;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lblSelectedTitle;
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.ProgressBar pgbProcess;
		private System.Windows.Forms.Label lblDest;
		private System.Windows.Forms.GroupBox grpOp;
		private System.Windows.Forms.RadioButton rdoBkUp;
		private System.Windows.Forms.RadioButton rdoMove;
		private System.Windows.Forms.Button btnRetry;
		private System.Windows.Forms.Label lblSize;
		#endregion

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The Start button stays disabled until LabelInit or txtTitle_TextChanged sees a title, a
		/// source and a destination.
		/// </summary>
		public frmMain(DataTable dt,Form frm)
		{
			InitializeComponent();
			m_Main = this;
			m_Parent = frm;
			m_dt = dt;
			
			m_bEditDB = false;
			pgbProcess.Value = 0;

			btnOpration.Enabled = false;
			btnTitleList.KeyDown += new KeyEventHandler(frmMain_KeyDown);
			btnTitleList.KeyUp   += new KeyEventHandler(frmMain_KeyUp);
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

		/// <summary>
		/// Several controls start hidden (destination row, title box, copy/move group); LabelInit
		/// and rdoBkUpMoveHandler reveal them as the user advances.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
			this.btnSelectRootFolder = new System.Windows.Forms.Button();
			this.txtRootFolder = new System.Windows.Forms.TextBox();
			this.btnOpration = new System.Windows.Forms.Button();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblDest = new System.Windows.Forms.Label();
			this.btnTitleList = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.lblSelectedTitle = new System.Windows.Forms.Label();
			this.lblMsg = new System.Windows.Forms.Label();
			this.pgbProcess = new System.Windows.Forms.ProgressBar();
			this.grpOp = new System.Windows.Forms.GroupBox();
			this.rdoMove = new System.Windows.Forms.RadioButton();
			this.rdoBkUp = new System.Windows.Forms.RadioButton();
			this.btnRetry = new System.Windows.Forms.Button();
			this.lblSize = new System.Windows.Forms.Label();
			this.grpOp.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnSelectRootFolder
			// 
			this.btnSelectRootFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnSelectRootFolder.Location = new System.Drawing.Point(506, 130);
			this.btnSelectRootFolder.Name = "btnSelectRootFolder";
			this.btnSelectRootFolder.Size = new System.Drawing.Size(88, 22);
			this.btnSelectRootFolder.TabIndex = 1;
			this.btnSelectRootFolder.Text = "参照";
			this.btnSelectRootFolder.Visible = false;
			this.btnSelectRootFolder.Click += new System.EventHandler(this.btnSelectRootFolder_Click);
			// 
			// txtRootFolder
			// 
			this.txtRootFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtRootFolder.Location = new System.Drawing.Point(120, 131);
			this.txtRootFolder.Name = "txtRootFolder";
			this.txtRootFolder.ReadOnly = true;
			this.txtRootFolder.Size = new System.Drawing.Size(376, 19);
			this.txtRootFolder.TabIndex = 1;
			this.txtRootFolder.Text = "";
			this.toolTip1.SetToolTip(this.txtRootFolder, "バックアップ先フォルダを入力してください。");
			this.txtRootFolder.Visible = false;
			// 
			// btnOpration
			// 
			this.btnOpration.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnOpration.Location = new System.Drawing.Point(414, 159);
			this.btnOpration.Name = "btnOpration";
			this.btnOpration.Size = new System.Drawing.Size(88, 22);
			this.btnOpration.TabIndex = 0;
			
			
			this.btnOpration.Text = "開始";
			this.btnOpration.Click += new System.EventHandler(this.btnOpration_Click);
			// 
			// txtTitle
			// 
			this.txtTitle.Location = new System.Drawing.Point(171, 99);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(330, 19);
			this.txtTitle.TabIndex = 4;
			this.txtTitle.Text = "平成16年度データ";
			this.txtTitle.Visible = false;
			this.txtTitle.TextChanged += new System.EventHandler(this.txtTitle_TextChanged);
			this.txtTitle.Leave += new System.EventHandler(this.txtTitle_Leave);
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(132, 99);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(36, 19);
			this.lblTitle.TabIndex = 5;
			this.lblTitle.Text = "名称：";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTitle.Visible = false;
			// 
			// lblDest
			// 
			this.lblDest.Location = new System.Drawing.Point(8, 133);
			this.lblDest.Name = "lblDest";
			this.lblDest.Size = new System.Drawing.Size(108, 19);
			this.lblDest.TabIndex = 6;
			this.lblDest.Text = "複製先の保存場所：";
			this.lblDest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblDest.Visible = false;
			// 
			// btnTitleList
			// 
			this.btnTitleList.Location = new System.Drawing.Point(8, 9);
			this.btnTitleList.Name = "btnTitleList";
			this.btnTitleList.Size = new System.Drawing.Size(130, 30);
			this.btnTitleList.TabIndex = 6;
			this.btnTitleList.Text = "データグループの選択";
			this.btnTitleList.Click += new System.EventHandler(this.btnTitleList_Click);
			// 
			// btnExit
			// 
			this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnExit.Location = new System.Drawing.Point(506, 159);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(88, 22);
			this.btnExit.TabIndex = 7;
			this.btnExit.Text = "閉じる";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// lblSelectedTitle
			// 
			this.lblSelectedTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblSelectedTitle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSelectedTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSelectedTitle.Location = new System.Drawing.Point(140, 9);
			this.lblSelectedTitle.Name = "lblSelectedTitle";
			this.lblSelectedTitle.Size = new System.Drawing.Size(262, 30);
			this.lblSelectedTitle.TabIndex = 8;
			this.lblSelectedTitle.Text = "名称が選択されていません。";
			this.lblSelectedTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMsg
			// 
			this.lblMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblMsg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblMsg.ForeColor = System.Drawing.Color.Blue;
			this.lblMsg.Location = new System.Drawing.Point(8, 41);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(586, 30);
			this.lblMsg.TabIndex = 9;
			this.lblMsg.Text = "複製・移動を行うにはデータグループの名称を選択して下さい。";
			this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pgbProcess
			// 
			this.pgbProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pgbProcess.Location = new System.Drawing.Point(8, 73);
			this.pgbProcess.Name = "pgbProcess";
			this.pgbProcess.Size = new System.Drawing.Size(586, 16);
			this.pgbProcess.TabIndex = 10;
			this.pgbProcess.Value = 3;
			// 
			// grpOp
			// 
			this.grpOp.Controls.Add(this.rdoMove);
			this.grpOp.Controls.Add(this.rdoBkUp);
			this.grpOp.Location = new System.Drawing.Point(8, 89);
			this.grpOp.Name = "grpOp";
			this.grpOp.Size = new System.Drawing.Size(119, 34);
			this.grpOp.TabIndex = 11;
			this.grpOp.TabStop = false;
			this.grpOp.Visible = false;
			// 
			// rdoMove
			// 
			this.rdoMove.Location = new System.Drawing.Point(62, 8);
			this.rdoMove.Name = "rdoMove";
			this.rdoMove.Size = new System.Drawing.Size(48, 22);
			this.rdoMove.TabIndex = 1;
			this.rdoMove.Text = "移動";
			this.rdoMove.CheckedChanged += new System.EventHandler(this.rdoBkUpMoveHandler);
			// 
			// rdoBkUp
			// 
			this.rdoBkUp.Location = new System.Drawing.Point(8, 8);
			this.rdoBkUp.Name = "rdoBkUp";
			this.rdoBkUp.Size = new System.Drawing.Size(48, 22);
			this.rdoBkUp.TabIndex = 0;
			this.rdoBkUp.Text = "複製";
			this.rdoBkUp.CheckedChanged += new System.EventHandler(this.rdoBkUpMoveHandler);
			// 
			// btnRetry
			// 
			this.btnRetry.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnRetry.Location = new System.Drawing.Point(322, 159);
			this.btnRetry.Name = "btnRetry";
			this.btnRetry.Size = new System.Drawing.Size(88, 22);
			this.btnRetry.TabIndex = 12;
			this.btnRetry.Text = "再選択";
			this.btnRetry.Visible = false;
			this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
			// 
			// lblSize
			// 
			this.lblSize.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSize.Location = new System.Drawing.Point(403, 9);
			this.lblSize.Name = "lblSize";
			this.lblSize.Size = new System.Drawing.Size(191, 30);
			this.lblSize.TabIndex = 13;
			this.lblSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(604, 191);
			this.ControlBox = false;
			this.Controls.Add(this.lblSize);
			this.Controls.Add(this.btnRetry);
			this.Controls.Add(this.grpOp);
			this.Controls.Add(this.pgbProcess);
			this.Controls.Add(this.lblMsg);
			this.Controls.Add(this.lblSelectedTitle);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnTitleList);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.txtTitle);
			this.Controls.Add(this.txtRootFolder);
			this.Controls.Add(this.btnOpration);
			this.Controls.Add(this.btnSelectRootFolder);
			this.Controls.Add(this.lblDest);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMain";
			this.ShowInTaskbar = false;
			this.Text = "データグループの複製・移動";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.grpOp.ResumeLayout(false);
			this.ResumeLayout(false);

		}



		#region プロパティ
		/// <summary>
		/// Setting null resets the labels to the "nothing selected" prompt.
		/// </summary>
		private string SourceFolder
		{
			get { return m_SourceFolder; }
			set 
			{ 
				m_SourceFolder = value; 
				if(m_SourceFolder == null) 
				{
					lblSelectedTitle.Text = "名称が選択されていません。";
					BlueMessageArea = "複製・移動を行うにはデータグループの名称を選択して下さい。";
				}
				else 
				{
					// Reads m_SelectedTitle, so SetEnv assigns SelectedTitle before SourceFolder.
					lblSelectedTitle.Text = "「" + m_SelectedTitle + "」を操作します。";
					toolTip1.SetToolTip(lblSelectedTitle, m_SourceFolder);
					BlueMessageArea = "複製・移動を選択して下さい。";
				}

			}
		}
		/// <summary>
		/// Also mirrors the path into txtRootFolder and its tooltip.
		/// </summary>
		private string CopyFolder
		{
			get { return m_CopyFolder; }
			set
			{ 
				if(value != null)
				{
					// Greedy (.+) means only the last doubled backslash collapses. For example, a
					// drive root "D:\" plus a separator and "AttMdb005" gives "D:\\AttMdb005",
					// which becomes "D:\AttMdb005".
					value = Regex.Replace(value, @"^(.+)\\\\(.*)$", @"$1\$2");
				}
				txtRootFolder.Text = value;
				m_CopyFolder = value; 
				if(value == null)
				{
					// Clearing the destination refreshes the mode labels and hides Retry; callers
					// wrap this in m_bWhileInit to skip the handler.
					rdoBkUpMoveHandler(null, null);
					OprationButtonEnable = false;
					btnRetry.Visible = false;
				}
				toolTip1.SetToolTip(txtRootFolder, m_CopyFolder);
			}
		}

		/// <summary>
		/// Even when the title is unchanged, the destination is cleared and a fresh proposed copy
		/// name is put in txtTitle.
		/// </summary>
		private string SelectedTitle
		{
			set 
			{
				if(m_SelectedTitle != value)
				{
					m_SelectedTitle = value;
					SelectedTitelChange();
				}
				
				m_bWhileInit = true;
				CopyFolder = null;
				m_bWhileInit = false;
				
				CreateCopyName(value);
			}
		}

		private string BlueMessageArea
		{
			set { lblMsg.Text = value; }
		}

		private bool OprationButtonEnable
		{
			set { btnOpration.Enabled = value; }
		}
		#endregion

		#region 静的なメソッド

		/// <summary>
		/// Recurses down the InnerException chain, appending each message and stack trace; a null
		/// exception ends the recursion.
		/// </summary>
		private static string MakeErrMessage(string msg, Exception err)
		{
			if (err == null) return msg;
			msg += "\n" + err.Message;
			msg += "\n" + err.StackTrace;
			msg = MakeErrMessage(msg, err.InnerException);
			return msg;
		}

		/// <summary>
		/// The outer exception contributes only its message; inner exceptions add messages with
		/// stack traces.
		/// </summary>
		public static void ShowErrMessage(Exception err)
		{
			if(m_Main != null) m_Main.btnExit.Enabled = true;
			string msg = err.Message;
			if (err.InnerException != null)
			{
				msg = MakeErrMessage(msg, err.InnerException);
			}
			MessageBox.Show(msg, frmMain.APP_NAME, 
				MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Because of Conditional("DEBUG"), calls and their argument evaluation are removed from
		/// non-DEBUG builds.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ShowErrConsole(Exception err, string msg)
		{
			Console.WriteLine("");
			Console.WriteLine("");
			Console.WriteLine("エラーメッセージ: ------->  ");
			Console.WriteLine(err.Message);
			Console.WriteLine(">>>>");
			Console.WriteLine(err.StackTrace);
			Console.WriteLine("");
			Console.WriteLine("   msg↓");
			Console.WriteLine(msg);
			// Finds the first stack line naming a lowercase .cs file with a line number, prints
			// the number, then the file name, and stops.
			Regex regex = new Regex(@"([a-z]+)\.cs\:line (\d+)");
			StringReader reader = new StringReader(err.StackTrace);
			string line;
			while((line = reader.ReadLine()) != null)
			{
				if(regex.IsMatch(line))
				{
					Console.WriteLine("");
					Console.WriteLine(regex.Match(line).Groups[2]);
					Console.WriteLine(regex.Match(line).Groups[1]);
					break;
				}
			}
			return;
		}

		#region 接続するデータベースの取得

		// 属性MDBから
		public static OleDbConnection GetConnection()
		{
			string path = Application.StartupPath;
			// Returned unopened; each caller opens, closes and disposes it.
			string ConectionString = frmMain.MDB_PROVIDER + path + System.IO.Path.DirectorySeparatorChar + "RsnK.MDB";
			OleDbConnection conn = new OleDbConnection(ConectionString);
			return conn;
		}

		// データグループのMDBから
		public OleDbConnection GetAttConnection(int CityCode)
		{
			string path = Application.StartupPath;
			// Builds the same unopened connection to RsnK.MDB as GetConnection.
			string ConectionString = frmMain.MDB_PROVIDER + path + System.IO.Path.DirectorySeparatorChar + "RsnK.MDB";
			OleDbConnection conn = new OleDbConnection(ConectionString);
			return conn;
		}
		#endregion

		#endregion
		
		/// <summary>
		/// Creates AttMdb with three required text columns and seeds one row whose root path is the
		/// startup folder and whose identity is 2003.
		/// </summary>
		private void CreatTABLE(OleDbCommand cmd)
		{
			string Title = "Title";
			string RootPath = "RootPath";
			string Identity = "Identity";
			cmd.CommandText = "CREATE TABLE AttMdb " +
				"([" + Title + "] VARCHAR(50) NOT NULL, " +
				"[" + RootPath + "]  VARCHAR(254) NOT NULL, " +
				"[" + Identity + "] VARCHAR(4) NOT NULL" +
				")";
			cmd.ExecuteNonQuery();
			string path = Application.StartupPath;
			cmd.CommandText = string.Format("INSERT INTO AttMdb Values('平成15年度データ','{0}','2003')",path);
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Used after a move: points the selected row's RootPath at the new parent folder and
		/// writes the change back to the database.
		/// </summary>
		private void ChangeDB()
		{
			#region 属性MDB更新
			DataView dw = m_dt.DefaultView;
			// Find searches on the sort key, so sorting by Title lets it locate the selected row
			// by name.
			dw.Sort = "Title";

			// 選択したレコードを変更 dw.Find()rはDataRowViewで返す
			DataRowView dr = dw[dw.Find(m_SelectedTitle)];
			dr[1] = m_NewEntry.NewPath;
			dr.EndEdit();

			OleDbConnection con = frmMain.GetConnection();
			try
			{
				con.Open();
				using (OleDbCommand cmd = con.CreateCommand())
				{
					cmd.CommandText = "AttMdb";
					cmd.CommandType = CommandType.TableDirect;
					OleDbDataAdapter da = new OleDbDataAdapter(cmd);
					OleDbCommandBuilder cmdBuilder = new OleDbCommandBuilder(da);
					// The command builder derives update commands from the AttMdb table, and
					// Update sends the rows of m_dt that are marked modified.
					da.Update(m_dt);
				}
			}
			finally
			{
				con.Close();
				con.Dispose();
			}
			#endregion
		}

		

		/// <summary>
		/// Used after a copy: registers the new group in m_dt and AttMdb, clones the source group's
		/// MAP_VIEW table, and duplicates its merged-municipality rows under the new identity.
		/// </summary>
		private void WriteDB()
		{
			#region 新しいデータグループを属性MDBに登録・属性フィールド加算レコードの挿入
			OleDbConnection Con = frmMain.GetConnection();
			try
			{
				Con.Open();
				using (OleDbCommand cmd = Con.CreateCommand())
				{
					//登録：属性MDB
					DataRow r = m_dt.NewRow();
					r[0] = m_NewEntry.NewTitle;
					r[1] = m_NewEntry.NewPath;
					r[2] = m_NewEntry.NewCode;
					r[3] = m_NewEntry.DateString;
					r[4] = m_NewEntry.OldCode;
					r[5] = m_NewEntry.DBVer;
					if(m_dt.Columns.Contains("Map")) r["Map"] = m_NewEntry.Map;
					m_dt.Rows.Add(r);
					// AcceptChanges marks the row Unchanged, so a later DataAdapter update does
					// not insert it again. It also makes SetIdentity's Unchanged-only view count
					// this code.
					m_dt.AcceptChanges();

					// OleDb binds "?" placeholders by position, so parameter order must match the
					// table's column order; the "" + prefix turns null into an empty string.
					cmd.CommandText = "INSERT INTO AttMdb VALUES(?,?,?,?,?,?,?)";
					cmd.Parameters.AddWithValue("@Title", "" + m_NewEntry.NewTitle);
					cmd.Parameters.AddWithValue("@RootPath", "" + m_NewEntry.NewPath);
					cmd.Parameters.AddWithValue("@Identity", "" + m_NewEntry.NewCode);
					cmd.Parameters.AddWithValue("@Date", "" + m_NewEntry.DateString);
					cmd.Parameters.AddWithValue("@BaseIdentity", "" + m_NewEntry.OldCode);
					cmd.Parameters.AddWithValue("@DBVer", "" + m_NewEntry.DBVer);
					cmd.Parameters.AddWithValue("@Map", "" + m_NewEntry.Map);

					// A failed insert is only reported; the map and municipality steps below still
					// run.
					try
					{
						cmd.ExecuteNonQuery();
					}
					catch(Exception e)
					{
						MessageBox.Show(e.Message);
					}
					cmd.Parameters.Clear();

					// 複製先フォルダから新データグループのコード(3桁)
					Match m = System.Text.RegularExpressions.Regex.Match(m_SourceFolder,@"AttMdb(\d{3,4})");
					Group _OldCode = m.Groups[1];
					string distCode = m_NewEntry.NewCode;
					string sourceCode = _OldCode.Value;

					//map_targetを元データグループの番号から作成 - 新データグループの番号
					cmd.CommandText = string.Format("SELECT * INTO MAP_VIEW{0} FROM MAP_VIEW{1};", distCode , sourceCode);
					cmd.ExecuteNonQuery();

					// 複製元のRsnK.mdbの[S_合併市区町村]テーブルに元データグループの番号が含まれているかREADのみでしらべる
					cmd.CommandText = 
						  @"SELECT 新市区町村コード,旧市区町村コード,"
						+ @" Identity FROM S_合併市区町村 WHERE Identity = '" + sourceCode + "'";
					// Rows are buffered in a list before any insert, because the same command
					// object is reused for the inserts after the reader closes.
					OleDbDataReader _Reader = null;
					ArrayList _Rsts = new ArrayList();
					try
					{
						_Reader = cmd.ExecuteReader();
						while(_Reader.Read())
						{
							object[] vals = new object[3];
							_Reader.GetValues(vals);
							// Replacing the Identity column makes each copied mapping belong to
							// the new group.
							vals[2] = distCode;
							_Rsts.Add(vals);
						}
					}
					finally
					{
						_Reader.Close();
					}
					foreach(object[] row in _Rsts)
					{
						cmd.CommandText = string.Format(
							@"INSERT INTO S_合併市区町村 "
							+ @" VALUES ('{0}','{1}','{2}')",
							row[0],row[1],row[2]);
						cmd.ExecuteNonQuery();
					}
				}

			}
			finally
			{
				Con.Close();
				Con.Dispose();
			}
			#endregion
		}

		#region イベント

		// ダイアログ終了
		private void titleForm_DataSourceChanged(object sender, EventArgs e)
		{
			m_bEditDB = true;
			m_bEditDB = false;
		}
		/// <summary>
		/// Locks the controls for the duration of the run. It also takes the final title from
		/// txtTitle, which WriteDB later stores.
		/// </summary>
		private void Initialize()
		{
			this.btnSelectRootFolder.Enabled = false;
			this.btnTitleList.Enabled = false;
			this.btnExit.Enabled = false;
			this.OprationButtonEnable = false;
			this.txtTitle.ReadOnly = true;
			this.txtRootFolder.ReadOnly = true;
			this.txtRootFolder.SelectionLength = 0;

			m_NewEntry.NewTitle = this.txtTitle.Text;
		}


		/// <summary>
		/// Returns -1 when cancelled and 1 when every file is handled; IOExceptions propagate to
		/// btnOpration_Click.
		/// </summary>
		private int BackUpStart()
		{
			btnRetry.Visible = false;
			string FS = ""; //ファイル操作表記
			if(rdoBkUp.Checked)
			{
				FS = "複製";
			}
			else
			{
				FS = "移動";
			}
			lblSelectedTitle.Text = "「" + m_SelectedTitle + "」を" + FS + "しています　";

			//  コピー作業
			foreach(FileInfo f in m_tree)
			{
				string extension;
				// The last three characters act as the extension, compared case-sensitively. For
				// example, "a.exe" is skipped but "A.EXE" is copied; names shorter than three
				// characters are compared whole.
				extension = f.Name.Length >= 3 ? f.Name.Substring(f.Name.Length-3,3) : f.Name;
				if(extension == "exe" || extension == "xml" || extension == "sym" || extension == "fig" || extension =="pdb")
				{
					continue;
				}

				string dist;
				// Maps the file path from the source root to the same relative path under
				// CopyFolder.
				dist = GetCopyDistName(f.FullName, m_SourceFolder, CopyFolder);
				
				BlueMessageArea =  dist + "へ" + FS +"しています";
				// Bytes are counted before the file operation runs.
				m_tree.Current += f.Length;
		

				// For example, a total of 2,000,000 bytes gives a rate of 0.00005, so after
				// 500,000 bytes the bar shows 25.
				pgbProcess.Value = (int)(m_tree.Current * rate);

				Invalidate();
				// Lets the form repaint and handle input during the loop.
				Application.DoEvents();		//作業を強制的に行う
			
				if(m_bExit)
				{
					MessageBox.Show("キャンセルされました",	APP_NAME, 
						MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
					return -1;
				}

				try
				{
					if(rdoBkUp.Checked)
					{
						// The true argument lets the copy overwrite a file already at the
						// destination.
						File.Copy(f.FullName, dist, true);
					}
					else
					{
						// 上書きを選んだ移動先に同名のファイルがあればMoveは失敗するので先に消す
						if(File.Exists(dist)) File.Delete(dist);
						File.Move(f.FullName, dist);
					}
				}
				catch(IOException)
				{
					throw;
				}
			}

			// 若し移動なら元を消す
			if(rdoMove.Checked)
			{
				BlueMessageArea = "設定しています。";
				lblMsg.Update();
				Application.DoEvents();		//作業を強制的に行う
				
				// The recursive delete also removes files skipped by the extension filter and any
				// emptied folders.
				if(Directory.Exists(m_SourceFolder))
				{
					Directory.Delete(m_SourceFolder, true);
				}
			}
			return 1;
		}


		/// <summary>
		/// Writes to the database only when the run was not cancelled; the completion message
		/// appears before the write.
		/// </summary>
		private void Finalize()
		{
			if(!m_bExit)
			{
				MessageBox.Show("終了しました",	APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				if(rdoBkUp.Checked)
				{
					WriteDB();
				}
				else
				{
					ChangeDB();
				}
			}

			m_OverrideAlways = false;
			m_NewEntry = null;
		}


		/// <summary>
		/// Runs in btnOpration_Click's finally block, returning the form to its "nothing selected"
		/// state after success, cancellation or error.
		/// </summary>
		private void FormInitToFirstState()
		{
			m_tree = null;
			SourceFolder = null;
			// The flag keeps the CopyFolder setter's call to rdoBkUpMoveHandler from rebuilding
			// the labels mid-reset.
			m_bWhileInit = true;
			CopyFolder = null;
			m_bWhileInit = false;
			
			lblTitle.Visible = false;
			txtTitle.Visible = false;
			btnRetry.Visible = false;

			txtTitle.ReadOnly = false;
			txtRootFolder.ReadOnly = true;
			btnTitleList.Enabled = true;
			pgbProcess.Value = 0;
			grpOp.Enabled = true;

			LabelInit();

			btnExit.Enabled = true;

			lblSize.Text = "";
		}

		private void SelectedTitelChange()
		{
		}

		/// <summary>
		/// Derives control visibility from m_SourceFolder, the radio buttons and m_CopyFolder.
		/// Start is enabled only when a title, a source and a destination are all present.
		/// </summary>
		private void LabelInit()
		{
			if(m_SourceFolder == null)
			{
				lblDest.Visible = btnSelectRootFolder.Visible = txtRootFolder.Visible = grpOp.Visible = false;
			}
			else
			{
				grpOp.Visible = true;
				grpOp.Enabled = true;
				btnSelectRootFolder.Enabled = true;
			
				if(rdoBkUp.Checked || rdoMove.Checked)
				{
					txtRootFolder.Visible = lblDest.Visible = btnSelectRootFolder.Visible = true;
				}
				else
				{
					lblDest.Visible = btnSelectRootFolder.Visible = lblTitle.Visible = txtTitle.Visible = txtRootFolder.Visible = false;
				}


				if(m_CopyFolder == null)
				{
					btnRetry.Visible = false;
				}
				else
				{
					BlueMessageArea = "操作は開始ボタンで実行します。";
					btnRetry.Visible = true;
					// Once a destination is fixed, the copy/move choice is locked; Retry is the
					// way back.
					grpOp.Enabled = false;
				}
			}

			bool flag = true;
			flag &= txtTitle.Text.Length > 0;
			flag &= m_SourceFolder != null;
			flag &= m_CopyFolder != null;
			OprationButtonEnable = flag;
		}

		#endregion

		/// <summary>
		/// Formats a numeric string with group separators. For example, "1234567" gives "1,234,567"
		/// and "12.7" gives "12", because ToInt32 truncates; null and empty input give "", and
		/// unparsable or out-of-int-range text is returned as is.
		/// </summary>
		public static string KakakuSenTaniEx( string nuntxt)
		{
			if(nuntxt == null)
			{
				return "";
			}
			if(nuntxt.Length == 0)
			{
				return "";
			}
			int tonkun;
			string tonkunStr;
			try
			{
				tonkun = decimal.ToInt32(decimal.Parse(nuntxt));
				tonkunStr = tonkun.ToString("#,##0");
				return tonkunStr;
			}
			catch
			{
				tonkunStr = nuntxt;
			}
			return tonkunStr;
			
		}

	
		/// <summary>
		/// Escapes the source path as a regex and replaces it with Copy. For example,
		/// "D:\d\AttMdb005\a.mdb" with source "D:\d\AttMdb005" and copy "E:\b\AttMdb006" gives
		/// "E:\b\AttMdb006\a.mdb".
		/// </summary>
		private string GetCopyDistName(string FullName, string Source, string Copy)
		{
			string sourceEsc = Regex.Escape(Source);
            string ans = Regex.Replace(FullName, sourceEsc, Copy);
			return ans;
		}
		
		/// <summary>
		/// Returns false when the dialog is cancelled or the chosen title has no row. When the
		/// dialog reports a data source change, the selection is cleared instead.
		/// </summary>
		private bool SetEnv()
		{
			m_bEditDB = false;
			if(m_NewEntry == null)
			{
				m_NewEntry = new CAttMdbEntry();
			}
			m_NewEntry.Date = DateTime.Now;
			m_NewEntry.GetNewCode += new EventHandler(m_NewEntry_GetNewCode);

			frmTitleList titleForm;		// 名称一覧フォーム
			titleForm = new frmTitleList(m_dt, this);
			titleForm.Closed += new EventHandler(titleForm_Closed);
			titleForm.DataSourceChanged += new EventHandler(titleForm_DataSourceChanged);
			DialogResult dr = titleForm.ShowDialog();
			if(!m_bEditDB)
			{

				if(dr == DialogResult.OK)
				{
					// The new identity is reserved before the row lookup, so it is set even when
					// the method then returns false.
					SetIdentity();
					m_bWhileInit = true;
					rdoBkUp.Checked = rdoMove.Checked = false;
					m_bWhileInit = false;

					int SelectedIndex = titleForm.SelectedIndex;
					string selectedTitle = titleForm.SelectedTitle;
					if(SelectedIndex == -1) return false;
					// Doubling single quotes keeps a title containing an apostrophe valid inside
					// the Select filter.
					DataRow[] _rs = m_dt.Select("Title = '" + (selectedTitle ?? "").Replace("'", "''") + "'");
					DataRow selectedRow = null;
					if(_rs.Length > 0)
					{
						selectedRow = _rs[0];
					}
					else
					{
						return false;
					}
					m_NewEntry.OldCode = selectedRow["BaseIdentity"].ToString().Trim();
					m_NewEntry.DBVer = selectedRow["DBVer"].ToString();
					if(m_dt.Columns.Contains("Map")) m_NewEntry.Map = selectedRow["Map"].ToString();
					// Uses the Original row version of Title; this must be set before SourceFolder
					// because that setter displays it.
					SelectedTitle = selectedRow[0,DataRowVersion.Original].ToString();
					m_NewEntry.OldPath = selectedRow[1].ToString();
					// The source folder is RootPath, a separator, "AttMdb" and the Identity
					// column.
					SourceFolder = 
						selectedRow[1].ToString() + System.IO.Path.DirectorySeparatorChar + "AttMdb" + selectedRow[2].ToString();

					DirectoryInfo d = new DirectoryInfo(m_SourceFolder);
					m_tree = new CFileTree(m_SourceFolder);
					m_tree.EnumerateFilterPattern = GetPatten();
					m_tree.TreeFolderChanged+=new CFileTree.TreeFolderChangeHandler (tree_TreeFolderChanged);
				
					// frmWait measures the folder; w_Closed copies its result into m_tree.Total
					// and scales the progress bar.
					frmWait w = new frmWait(m_tree); // 容量計算
					w.SourceFolder = m_SourceFolder;
					w.Owner = this;
					w.Closed += new EventHandler(w_Closed);
					w.ShowDialog();
				}
				else
				{
					return false;
				}
			}
			else
			{
				SourceFolder = null;
				lblSize.Text = null;
				toolTip1.SetToolTip(lblSize, "選択されていません。");
			}
			return true;
		}


		/// <summary>
		/// Picks the smallest free three-digit code. The view holds Unchanged rows with identities
		/// under four characters, sorted as text, which orders correctly because codes are
		/// zero-padded. For example, codes 001, 002, 004 give "003" at the first gap, and codes
		/// 001, 002 give "003" once i passes the count.
		/// </summary>
		private void SetIdentity()
		{
			// 空欄を無視してソートするために
			DataView dv = new DataView(m_dt, "LEN(Identity) < 4", "Identity",DataViewRowState.Unchanged);
			string Id = "000";

			int i=1;
			for(;i<=999;i++)
			{
				try
				{
					string iCode = i.ToString("000");
					if(i > dv.Count)
					{
						m_NewEntry.NewCode = iCode;
						break;
					}
					else
					{
						Id = dv[i-1][2].ToString();
						if(Id.Length > 3) continue;
						if(Id == iCode) 
						{
							continue;
						}
						else
						{
							m_NewEntry.NewCode = iCode;
						}
					}
				}
				catch(Exception ex)
				{
					ShowErrMessage(ex);
					continue;
				}
				break;
			}

			if(m_NewEntry.NewCode == null)
			{
				if(i == 999)
				{
					// Reached only when the loop ends without assigning a code.
					throw (new Exception("データグループを保持できる最大数は999です。"));
				}
				throw new Exception("エラーが発生しました。");
			}
		}

		/// <summary>
		/// Built once and cached in m_Ptns: a single pattern matching any non-empty name.
		/// </summary>
		private string[] GetPatten()
		{
			if(m_Ptns == null)
			{
                string patten = @"^.+$";
				m_Ptns = new string[]{patten};
			}
			return m_Ptns;
		}

		/// <summary>
		/// Returns true when path may be used. An existing folder needs an overwrite Yes unless
		/// m_OverrideAlways is set, and a move to its own source is refused. A missing folder is
		/// created with its parents, and errors are shown and return false.
		/// </summary>
		private bool CreateDirectory(string path)
		{
			DialogResult ans = DialogResult.Yes;
			if(Directory.Exists(path))
			{
				if(rdoMove.Checked)
				{
					if(CopyFolder == SourceFolder)
					{
						MessageBox.Show("同じフォルダに移動することはできません。", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return false;
					}

					if(!m_OverrideAlways) ans = MessageBox.Show(path + "\nフォルダは既に存在しています。\n上書きしますか？",
						APP_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

					if(ans == DialogResult.Yes)
					{
						// Setting the flag stops the tree walk from asking again for each nested
						// existing folder.
						m_OverrideAlways = true;
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					if(!m_OverrideAlways) ans = MessageBox.Show(path + "\nフォルダは既に存在しています。\n上書きしますか？",
							APP_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

					if(ans == DialogResult.Yes)
					{
						m_OverrideAlways = true;
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			else
			{
				try
				{
					Directory.CreateDirectory(path);
					return true;
				}
				catch(Exception err)
				{
					frmMain.ShowErrMessage(err);
					return false;
				}
			}
		}

		#region イベントハンドラ

		/// <summary>
		/// Handles each folder CFileTree reports by creating the matching folder under the
		/// destination.
		/// </summary>
		private void tree_TreeFolderChanged(DirectoryInfo FolderInfo)
		{
			string dist = GetCopyDistName(FolderInfo.FullName, m_SourceFolder, CopyFolder);
			try
			{
				bool b = CreateDirectory(dist);
				if(!b) return;
			}
			catch(IOException err)
			{
				ShowErrMessage(err);
			}
		}

		private void CreateCopyName(string Name)
		{
			string NameTmp = null;
			// Drops the last "_digits" run from the name. For example, "A複製_3" becomes "A複製", so
			// numbering restarts from the base.
			NameTmp = Regex.Replace(Name, @"^(.*)_\d{1,}", @"$1");
			txtTitle.Text =  CreateCopyNameProc(NameTmp);
		}

		/// <summary>
		/// Proposes a title not yet in m_dt. Names of two characters or fewer are returned as is. A
		/// name ending in 複製 gets "_1"; one ending in 複製_n counts n upward; any other name is cut
		/// to 46 characters and gets 複製_1, staying within 50. For example, "データ" becomes "データ複製_1";
		/// if that exists, the recursion tries "データ複製_2", and so on.
		/// </summary>
		private string CreateCopyNameProc(string NameTmp)
		{

			string strDestination = NameTmp;
			if(strDestination.Length > 2)
			{
				if(strDestination.Substring(strDestination.Length-2) == "複製")
				{
					int i = 1;
					strDestination = strDestination + "_" + i.ToString();
					
					if(CheckSameTitle(m_dt,strDestination))
					{
						return strDestination;	// ループを脱する
					}
					else
					{
						return CreateCopyNameProc(strDestination);
					}
				}
				else if(Regex.IsMatch(strDestination,@"複製_\d{1,}$"))
				{
					Regex regular = new Regex(@"(^.*_)(\d{1,})$");
					Match m = regular.Match(strDestination);
					string base_No = m.Groups[1].Value;
					string num = m.Groups[2].Value;
					
					long _long_num = 0;
					// If adding one would reach long.MaxValue, the number stays 0.
					if(long.MaxValue > Convert.ToInt64(num) + 1)
					{
						_long_num = Convert.ToInt64(num) + 1;
					}
					strDestination = base_No + _long_num.ToString();
					while(true)
					{
						// When a longer number pushes the name to 51 characters, one character is
						// dropped before 複製_n. For example, a 45-character prefix with 複製_9 (50)
						// moving to 複製_10 loses its last prefix character.
						if(strDestination.Length == 51)
						{
							Regex regular2 = new Regex(@"(^.*)(複製_\d{1,})$");
							Match m2 = regular2.Match(strDestination);
							string base_No2 = m2.Groups[1].Value;
							string copy_No = m2.Groups[2].Value;
							strDestination = base_No2.Substring(0,base_No2.Length-1) + copy_No;

						}
						if(CheckSameTitle(m_dt, strDestination))
						{
							return strDestination;
						}
						_long_num++;
						strDestination = base_No + _long_num.ToString();
					}
				}
				else
				{
					if(strDestination.Length > 46)
					{
						strDestination = strDestination.Substring(0, 46);
					}
					strDestination += "複製_1";
					if(CheckSameTitle(m_dt,strDestination))
					{
						return strDestination;	// ループを脱する
					}
					else
					{
						return CreateCopyNameProc(strDestination);
					}
				}
			}
			else
			{
				return strDestination;
			}
		}

		/// <summary>
		/// Returns true when no row's first column equals title exactly, so true means the title is
		/// free and false means it is a duplicate.
		/// </summary>
		public static bool CheckSameTitle(DataTable dt, string title)
		{
			foreach(DataRow dr in dt.Rows)
			{
				string chk = dr[0].ToString();
				if(chk == title)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Both radios share this handler, so it runs for the one being unchecked and the one being
		/// checked. Copy mode shows the title box for the new name; move mode hides it, so a move
		/// does not ask for a new title.
		/// </summary>
		private void rdoBkUpMoveHandler(object sender, EventArgs e)
		{
			if(m_bWhileInit) return;
			string str = "";

			if(rdoBkUp.Checked)
			{
				lblTitle.Visible = txtTitle.Visible = true;
				str = "複製先";
			}
			else
			{
				lblTitle.Visible = txtTitle.Visible = false;
				str = "移動先";
			}
			lblDest.Text = str + "の保存場所：";
			BlueMessageArea = str + "フォルダを選択して下さい。";
			LabelInit();
		}

		/// <summary>
		/// Clears the destination and mode and regenerates the proposed name so the user can choose
		/// again.
		/// </summary>
		private void btnRetry_Click(object sender, EventArgs e)
		{
			OprationButtonEnable = false;
			CopyFolder = null;
			rdoBkUp.Checked = rdoMove.Checked = false;
			BlueMessageArea = "複製・移動を選択して下さい。";
			CreateCopyName(m_SelectedTitle);
			LabelInit();
		}
		private void btnExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Requires a title, then opens the folder dialog at the source group's root path. The
		/// chosen path becomes the parent of the new AttMdb folder, after checks that it is not
		/// inside a registered group and has enough free space.
		/// </summary>
		private void btnSelectRootFolder_Click(object sender, EventArgs e)
		{
			// 作成するディレクトリ名の名称が入っているか
			if(txtTitle.Text == null || txtTitle.Text == "")
			{
				MessageBox.Show("フォルダを参照する前に、名称を設定してください。", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			try
			{
				//「フォルダの参照」ダイアログを表示する
				System.Windows.Forms.FolderBrowserDialog dialog
					= new System.Windows.Forms.FolderBrowserDialog();

				dialog.RootFolder = System.Environment.SpecialFolder.Desktop;


				// A bare drive such as "D:" gets a trailing backslash so the dialog starts at the
				// drive root.
				if(Regex.IsMatch(m_NewEntry.OldPath, ":$"))
				{
					dialog.SelectedPath = m_NewEntry.OldPath + @"\";
				}
				else
				{
					dialog.SelectedPath = m_NewEntry.OldPath;
				}

				dialog.ShowNewFolderButton = false;
				
				if(rdoBkUp.Checked) dialog.Description = "複製先のフォルダを選択して下さい。";
				else				dialog.Description = "移動先のフォルダを選択して下さい。";

				//[新しいフォルダを作る]ボタンを表示する
				dialog.ShowNewFolderButton = true;

				DialogResult result;
				result = dialog.ShowDialog();

				if(result == System.Windows.Forms.DialogResult.OK)
				{
					string infoFolder;

					m_NewEntry.NewPath = dialog.SelectedPath;
					if(m_dt.Rows.Count < 1)
					{
						MessageBox.Show("名称が正しく選択されているか確認して下さい。", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}


					bool isIn = false;
					string path = dialog.SelectedPath;
					foreach(DataRow _row in m_dt.Rows)
					{
						infoFolder =   _row[1].ToString() + System.IO.Path.DirectorySeparatorChar + "AttMdb" + _row[2].ToString();
						// This is an unanchored, case-insensitive match, so any path containing a
						// group folder is rejected. For example, "D:\data\AttMdb005\sub" matches
						// the group folder "D:\data\AttMdb005".
						if(Regex.IsMatch(path, Regex.Escape(infoFolder), RegexOptions.IgnoreCase))
						{
							isIn = true;
							break;
						}
					}

					if(isIn)
					{
						MessageBox.Show("このフォルダは指定できません。もう一度選択して下さい。",
							APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}

					{
						if(rdoBkUp.Checked)
						{
							// A copy always gets a folder named after the newly reserved identity.
							CopyFolder =						// 複製先フォルダの有無にかかわらず作成
								m_NewEntry.NewPath + System.IO.Path.DirectorySeparatorChar + "AttMdb" + m_NewEntry.NewCode;

						}
						else
						{
							// A move keeps the source's last folder name, taken after the final
							// separator.
							Match m = Regex.Match(m_SourceFolder, @".*" + Regex.Escape(System.IO.Path.DirectorySeparatorChar.ToString()) + "(.*)");
							Group Dirname = m.Groups[1];
							path = dialog.SelectedPath + System.IO.Path.DirectorySeparatorChar + Dirname.Value;
							CopyFolder = path;
						}

						{
							try
							{
								frmWait wDriveSpace = new frmWait(CopyFolder);
								wDriveSpace.Closed +=new EventHandler(wDriveSpace_Closed);
								wDriveSpace.ShowDialog();
								// wDriveSpace_Closed runs before ShowDialog returns and sets this
								// Tag when the space check fails.
								if(wDriveSpace.Tag != null && wDriveSpace.Tag.ToString() == "空き容量不足発生")
								{
									CopyFolder = null;
									wDriveSpace.Tag = null;
								}
							}
							catch(Exception ex)
							{
								ShowErrMessage(ex);
							}
						}
						LabelInit();
					}
				}
			}
			catch(Exception ex)
			{
				ShowErrMessage(ex);
			}
		}
		private void btnTitleList_Click(object sender, EventArgs e)
		{
			try
			{
				bool b = SetEnv();
				if(b)
				{
					LabelInit();
				}
			}
			catch(Exception ex)
			{
				ShowErrMessage(ex);
			}
		}

		/// <summary>
		/// Checks for a source, a destination and, in copy mode, a unique title. It then creates
		/// the top folder and runs Initialize, BackUpStart and Finalize; errors in any of these,
		/// including database writes, are shown, and the form is always reset.
		/// </summary>
		private void btnOpration_Click(object sender, EventArgs e)
		{
			if(m_SourceFolder == null)
			{
				MessageBox.Show("名称一覧からバックアップするデータを選択してください。",	APP_NAME, MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
				return;
			}
			if(m_CopyFolder == null)
			{
				MessageBox.Show("バックアップ先のフォルダが指定されていません。",	APP_NAME, MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
				return;
			}
			
			if(rdoBkUp.Checked)
			{
				bool strExit = CheckSameTitle(m_dt, txtTitle.Text);
				if(!strExit)
				{
					MessageBox.Show("名称が重複しています。修正してください",	APP_NAME, MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
					return;
				}
			}

			if(!CreateDirectory(CopyFolder))
			{
				return;
			}

			try
			{
				Initialize();		// 初期状態の設定
				int exit = BackUpStart();	// コピー開始
				if(exit <= 0 && exit >= 0)
				{
					btnRetry_Click(null, null);
					return;
				}
				Finalize();
			}
			catch(IOException ex)
			{
				ShowErrMessage(ex);
			}
			catch(Exception ex)
			{
				ShowErrMessage(ex);
			}
			finally
			{
				FormInitToFirstState();
			}
		}

		/// <summary>
		/// The KeyDown and KeyUp handlers track whether Ctrl is held while btnTitleList has focus.
		/// </summary>
		private void frmMain_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.ControlKey)
			{
				m_bDownCtrl = true;
			}
		}
		private void frmMain_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.ControlKey)
			{
				m_bDownCtrl = false;
			}
		}

		private void titleForm_Closed(object sender, EventArgs e)
		{
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			LabelInit();
			CenterToScreen();
		}

		/// <summary>
		/// A reported free space of 0 is treated as a failed lookup; less space than m_tree.Total
		/// is refused. Either way the Tag marks the failure and Start is disabled.
		/// </summary>
		private void wDriveSpace_Closed(object sender, EventArgs e)
		{
			try
			{
				frmWait w = sender as frmWait;
				if(w == null) return;
				ulong _driveinfo = w.DriveSpaceSize;
				if(w.DriveSpaceSize == 0)
				{
					MessageBox.Show("ドライブ情報の取得に失敗しまた。" + 
						"\n保存先を変更して下さい。",	APP_NAME, MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
				
					w.Tag = "空き容量不足発生";
					OprationButtonEnable = false;
				return;
				}
				if(w.DriveSpaceSize < m_tree.Total)
				{
					MessageBox.Show("フォルダの空き容量が足りません。" + 
						"\n保存先を変更して下さい。",	APP_NAME, MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
					
					w.Tag = "空き容量不足発生";
					OprationButtonEnable = false;
					return;
				}
			}
			catch(Exception err)
			{
				ShowErrMessage(err);
			}
		}

		/// <summary>
		/// Stores frmWait's byte count in m_tree.Total and labels it with the largest unit whose
		/// integer part is nonzero. For example, 5,242,880 bytes gives 5120 KB, then 5 MB, then 0
		/// GB, so the label shows "5 MB".
		/// </summary>
		private void w_Closed(object sender, EventArgs e)
		{
			try
			{
				frmWait w = sender as frmWait;
				if(w == null) return;

				m_tree.Total = w.Result;
				if(m_tree.Total == 0)
				{
					ShowErrMessage(new Exception("フォルダサイズの取得に失敗しました。"));
				}

				string SizeString = null;
				int KiloByte = (int)(m_tree.Total / 1024);
				if(KiloByte > 0)
				{ 
					SizeString = KiloByte.ToString() + " KB ";
				}
				int MegaByte = (int)(m_tree.Total / 1048576);
				if(MegaByte > 0)
				{
					SizeString = MegaByte.ToString() + " MB ";
				}
				int GigaByte = (int)(m_tree.Total / 1073741824);
				if(GigaByte > 0)
				{
					SizeString = GigaByte.ToString() + " GB ";
				}

				if(m_tree.Total == 0)
				{
					return;
				}
				
				string ft;
				int m;
				
				ft = KakakuSenTaniEx(m_tree.Total.ToString());
				lblSize.Text = "サイズ： " + SizeString.ToString() + "(" + ft + " バイト)";
				// Total multiplied by rate is about 100, so the bar maximum becomes a percentage
				// scale.
				rate = 100.0 / m_tree.Total;
				m = (int)(m_tree.Total * rate);
				pgbProcess.Maximum = m;
				pgbProcess.Value = 0;
			}
			catch(Exception err)
			{
				ShowErrMessage(err);
			}
		}

		private void m_NewEntry_GetNewCode(object sender, EventArgs e)
		{
			CAttMdbEntry _sender = sender as CAttMdbEntry;
			string dbName = _sender.NewTitle + _sender.NewCode;
		}

		#endregion

		private void txtTitle_TextChanged(object sender, EventArgs e)
		{
			// The 50-character limit matches the Title column width. Assigning the truncated text
			// raises TextChanged again, and that second pass updates the Start button.
			if(txtTitle.Text.Length > 50)
			{
				MessageBox.Show("名称は50文字以内に制限されています。", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				txtTitle.Text = txtTitle.Text.Substring(0,50);
				return;
			}
	

			// Applies the same Start button rule as LabelInit.
			bool flag = true;
			flag &= txtTitle.Text.Length > 0;
			flag &= m_SourceFolder != null;
			flag &= m_CopyFolder != null;
			OprationButtonEnable = flag;
		}

		private void txtTitle_Leave(object sender, EventArgs e)
		{
		}
	}
}
