/*
 * Runs a map-data and user-layer installation from the install media into a target folder, showing
 * its progress on this form. RunCopyFile first calls MapData. MapData splits the selected cities
 * into disc batches and walks each city folder with GetInfo, which stages database files under
 * InstallTemp and then creates or merges the target copies. File copies are queued in two
 * NUL-separated lists that ShellCopy performs, and read-only attributes are then cleared.
 * InstallULayer then deletes and reinserts the per-city user-layer records in the prefecture
 * ULayer.mdb, compacts the databases and builds caches; after that the staging folder is removed,
 * the top-level target databases are compacted and m_LogBuffer is written to Install.log. All of
 * this runs on the UI thread and is kept responsive by Application.DoEvents; the paths, lists,
 * year and data-kind flags must be set before RunCopyFile.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using JRO;
using ActiveMap.Map.MapObject;

namespace RosenInstall
{
	/// <summary>
	/// Borderless, topmost progress window whose public properties only store values, except
	/// TargetPath, which also derives the staging folder used by every update merge.
	/// </summary>
	public class frmCopyFile : Form
	{
		#region 定数の定義
		/// <summary>
		/// Looked for in the application startup folder; MakeULayerCache returns without building
		/// anything when this file is absent.
		/// </summary>
		private const string ULAYER_VER_FILE = "UlayerVer.dat";
		/// <summary>
		/// Media folder holding the user-layer data; GetInfo also tests it as a substring of
		/// upper-cased paths, so it must stay upper-case.
		/// </summary>
		private const string ULAY_DIR    = "ATTMDB";
		private const string ULAY_MDB    = "ULayer.MDB";
		/// <summary>
		/// Empty template copied from the application folder to create the prefecture ULayer.mdb
		/// when none exists at the target yet.
		/// </summary>
		private const string EMPTY_ULAY_MDB = "ULayer.DAT";
		/// <summary>
		/// GetInfo switches on upper-cased file names, so these case labels only match while they
		/// stay upper-case.
		/// </summary>
		private const string MAPINFOR_MDB = "MAPINFOR.MDB";
		private const string MAPINFO_MDB = "MAPINFO.MDB";
		private const string CITYRECT_MDB = "CITYRECT.MDB";
		private const string AREA2_MDB   = "AREA2.MDB";
		/// <summary>
		/// City code of the area entry: MapData always puts it in the first batch, and
		/// InstallULayer leaves it out of the user-layer code list.
		/// </summary>
		private const string AREA2       = "AREA2";
		private const string TOWN_MDB    = "TOWN.MDB";
		private const string ULAYER_MDB  = "ULAYER.MDB";
		/// <summary>
		/// Searched for in upper-cased paths; a file under such a folder makes the whole folder be
		/// copied once per city instead of file by file.
		/// </summary>
		private const string MAPTEMP_DIR = "MAPTEMP";
		private const string RSNK_MDB    = "RsnK.MDB";

		/// <summary>
		/// Number of equal steps on the overall gauge: each SetProgress call adds 1000/6 = 166, so
		/// six calls reach 996 and a seventh is clamped to 1000.
		/// </summary>
		private const int    PROC_CNT    = 6;
		#endregion

		#region 変数の定義
		/// <summary>
		/// Media root; target and staging paths are derived by removing this prefix with string
		/// Replace and prepending another root.
		/// </summary>
		private string m_SourcePath;
		private string m_TargetPath;
		/// <summary>
		/// Parent of the AttMdb-plus-year folder that receives the prefecture ULayer.mdb.
		/// </summary>
		private string m_TargetDataPath;
		/// <summary>
		/// Holds RsnK.MDB, adjustment.mdb, the ULayer.DAT template and the Install.log written at
		/// the end.
		/// </summary>
		private string m_TargetAppPath;
		/// <summary>
		/// Set only by the TargetPath setter, as TargetPath\InstallTemp; holds the staged media
		/// databases read by the update merges, and RunCopyFile deletes it after both install
		/// phases.
		/// </summary>
		private string m_InstallTempPath;
		/// <summary>
		/// Keyed collection of CSetUpInfo; MapData swaps in each disc batch while it runs and
		/// restores the caller's collection at the end.
		/// </summary>
		private IDictionary m_InstallList;
		/// <summary>
		/// Ordered list that MapData groups by DataCDNo and InstallULayer reduces to unique new
		/// codes.
		/// </summary>
		private ArrayList m_InstallList2;
		/// <summary>
		/// Key (city code, or ATTMDB for user layers) mapped to a CDictionary of file entries, each
		/// holding FullName and Size.
		/// </summary>
		private CDictionary m_CopyFilePath;
		/// <summary>
		/// Same keys as m_CopyFilePath, mapped to the summed byte size of their files; it feeds the
		/// per-city progress gauge.
		/// </summary>
		private CDictionary m_CopyFileByte;
		/// <summary>
		/// Filled through the merge calls on MAPINFOR.MDB and read by GetInfo, which looks up a
		/// file's relative subfolder and uses its 座標系 value to build the install-list key; cleared
		/// after each batch.
		/// </summary>
		private CDictionary m_InstallFiles;
		/// <summary>
		/// Scanned by MapData only to find the AREA2 entry that opens the first batch.
		/// </summary>
		private ArrayList m_SortedCodeList;

		private CDBAccess m_SourceDB;
		private CDBAccess m_TargetDB;
		private frmSetUp m_frmSetUp;
		private frmMessage m_frmMessage;
		/// <summary>
		/// m_TotalByte sums every list in m_CopyFilePath; m_ByteValue and m_SumByte are the total
		/// and the running count for the city being copied, which drive the sub gauge.
		/// </summary>
		private long m_TotalByte;
		private long m_ByteValue;
		private long m_SumByte;
		private long m_SumTotalByte;
		/// <summary>
		/// Overwrite mode: ReadyInstall touches RsnK.MDB, user-layer files are listed even when
		/// already present at the target, and the red mode label is shown.
		/// </summary>
		private bool m_UnconditionalMode;
		private string m_TopoCode;
		private string m_TopoName;
		/// <summary>
		/// Makes a city's MAPTEMP folder be handled once: CopyDir and FileAttri act only while it
		/// is false and then set it; the callers reset it for each city.
		/// </summary>
		private bool m_bMapTempCopyFlg;
		/// <summary>
		/// Paired queues of source and target paths, each entry ending with a NUL; position i of
		/// one matches position i of the other, and ShellCopy drains both.
		/// </summary>
		private System.Text.StringBuilder m_FromFileList;
		private System.Text.StringBuilder m_ToFileList;
		/// <summary>
		/// Whole run log; the user-layer database objects are handed this same builder so their
		/// entries land in the same Install.log.
		/// </summary>
		private System.Text.StringBuilder m_LogBuffer;
		/// <summary>
		/// Layer numbers processed by the user-layer delete, insert and cache steps; InstallULayer
		/// fills it from the selected data kinds and then adds layer 10.
		/// </summary>
		private CMapIntList m_InstallLayerList;
		private CMIUpdateInfo m_MIUpdateInfo;
		/// <summary>
		/// State for the cache progress handler: the layer being reported, its figure count and how
		/// many figure passes of it have started.
		/// </summary>
		private int m_MakeCacheLayer;
		private int m_FigureCnt;
		private int m_CacheCnt;
		/// <summary>
		/// Joined directly to "AttMdb" to name the data folder and passed to R_MapInstall;
		/// InstallULayer also compares it with a fixed value.
		/// </summary>
		private string m_Year;

		/// <summary>
		/// Data-kind switches: they choose the layers to install and which attribute kinds are
		/// deleted, reinserted or dropped in each city's attribute database.
		/// </summary>
		private bool m_InstallRsn;
		private bool m_InstallSzk;
		private bool m_InstallTika;
		private string m_strPref;

        /// <summary>
        /// Decides which towns are installed or uninstalled in MapData, and records the result
        /// after each batch.
        /// </summary>
        private CTownReNewal m_TownReNewl;
		/// <summary>
		/// When false, RunCopyFile and InstallULayer skip every Jet compaction.
		/// </summary>
		private bool m_Optimization=true;
        #endregion
		
        #region Windows フォーム デザイナで生成されたコード 
		private System.Windows.Forms.ProgressBar pbarProgress;
		private System.Windows.Forms.ProgressBar pbarAllProgress;
		private System.Windows.Forms.Label lblTitle1;
		private System.Windows.Forms.Label lblTitle2;
		private System.Windows.Forms.Label lblTarget;
		private System.Windows.Forms.Label lblSource;
		private System.Windows.Forms.Label lblTitle3;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label lblMode1;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds helpers; nothing touches the disk until the properties are set and
		/// RunCopyFile runs.
		/// </summary>
		public frmCopyFile(frmSetUp frm)
		{
			InitializeComponent();
			// One message form is reused for the disc-swap prompts and for the error dialog.
			m_frmMessage = new frmMessage();
			m_frmSetUp = frm;
			m_TotalByte = 0;
			m_SourceDB = new CDBAccess();
			m_TargetDB = new CDBAccess();
			m_UnconditionalMode = false;
			m_bMapTempCopyFlg = false;
			m_FromFileList = new System.Text.StringBuilder();
			m_ToFileList = new System.Text.StringBuilder();
			m_LogBuffer = new System.Text.StringBuilder();
			m_FigureCnt = 1;
            m_TownReNewl = new CTownReNewal();

		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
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

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.pbarProgress = new System.Windows.Forms.ProgressBar();
			this.pbarAllProgress = new System.Windows.Forms.ProgressBar();
			this.lblTitle1 = new System.Windows.Forms.Label();
			this.lblTitle2 = new System.Windows.Forms.Label();
			this.lblTarget = new System.Windows.Forms.Label();
			this.lblSource = new System.Windows.Forms.Label();
			this.lblTitle3 = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblMode1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pbarProgress
			// 
			this.pbarProgress.Location = new System.Drawing.Point(8, 80);
			this.pbarProgress.Maximum = 1000;
			this.pbarProgress.Name = "pbarProgress";
			this.pbarProgress.Size = new System.Drawing.Size(704, 24);
			this.pbarProgress.Step = 1;
			this.pbarProgress.TabIndex = 1;
			// 
			// pbarAllProgress
			// 
			this.pbarAllProgress.Location = new System.Drawing.Point(8, 112);
			this.pbarAllProgress.Maximum = 1000;
			this.pbarAllProgress.Name = "pbarAllProgress";
			this.pbarAllProgress.Size = new System.Drawing.Size(704, 24);
			this.pbarAllProgress.Step = 1;
			this.pbarAllProgress.TabIndex = 2;
			// 
			// lblTitle1
			// 
			this.lblTitle1.ForeColor = System.Drawing.Color.White;
			this.lblTitle1.Location = new System.Drawing.Point(8, 32);
			this.lblTitle1.Name = "lblTitle1";
			this.lblTitle1.Size = new System.Drawing.Size(56, 16);
			this.lblTitle1.TabIndex = 5;
			this.lblTitle1.Text = "コピー元：";
			// 
			// lblTitle2
			// 
			this.lblTitle2.ForeColor = System.Drawing.Color.White;
			this.lblTitle2.Location = new System.Drawing.Point(8, 56);
			this.lblTitle2.Name = "lblTitle2";
			this.lblTitle2.Size = new System.Drawing.Size(56, 16);
			this.lblTitle2.TabIndex = 6;
			this.lblTitle2.Text = "コピー先：";
			// 
			// lblTarget
			// 
			this.lblTarget.AutoSize = true;
			this.lblTarget.CausesValidation = false;
			this.lblTarget.ForeColor = System.Drawing.Color.White;
			this.lblTarget.Location = new System.Drawing.Point(72, 56);
			this.lblTarget.Name = "lblTarget";
			this.lblTarget.Size = new System.Drawing.Size(0, 12);
			this.lblTarget.TabIndex = 8;
			// 
			// lblSource
			// 
			this.lblSource.AutoSize = true;
			this.lblSource.CausesValidation = false;
			this.lblSource.ForeColor = System.Drawing.Color.White;
			this.lblSource.Location = new System.Drawing.Point(72, 32);
			this.lblSource.Name = "lblSource";
			this.lblSource.Size = new System.Drawing.Size(0, 12);
			this.lblSource.TabIndex = 7;
			// 
			// lblTitle3
			// 
			this.lblTitle3.ForeColor = System.Drawing.Color.White;
			this.lblTitle3.Location = new System.Drawing.Point(8, 8);
			this.lblTitle3.Name = "lblTitle3";
			this.lblTitle3.Size = new System.Drawing.Size(56, 16);
			this.lblTitle3.TabIndex = 9;
			this.lblTitle3.Text = "状況　  ：";
			// 
			// lblStatus
			// 
			this.lblStatus.CausesValidation = false;
			this.lblStatus.ForeColor = System.Drawing.Color.White;
			this.lblStatus.Location = new System.Drawing.Point(72, 8);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(504, 16);
			this.lblStatus.TabIndex = 10;
			// 
			// lblMode1
			// 
			this.lblMode1.BackColor = System.Drawing.Color.Transparent;
			this.lblMode1.Font = new System.Drawing.Font("MS UI Gothic", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblMode1.ForeColor = System.Drawing.Color.Red;
			this.lblMode1.Location = new System.Drawing.Point(575, 9);
			this.lblMode1.Name = "lblMode1";
			this.lblMode1.Size = new System.Drawing.Size(144, 20);
			this.lblMode1.TabIndex = 11;
			this.lblMode1.Text = "初期化セットアップ中";
			this.lblMode1.Visible = false;
			// 
			// frmCopyFile
			// 
			this.BackColor = System.Drawing.Color.MediumBlue;
			this.ClientSize = new System.Drawing.Size(722, 144);
			this.ControlBox = false;
			this.Controls.Add(this.lblMode1);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.lblTarget);
			this.Controls.Add(this.lblSource);
			this.Controls.Add(this.lblTitle3);
			this.Controls.Add(this.lblTitle2);
			this.Controls.Add(this.lblTitle1);
			this.Controls.Add(this.pbarAllProgress);
			this.Controls.Add(this.pbarProgress);
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCopyFile";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "地図インストール状況";
			this.TopMost = true;
			this.Deactivate += new System.EventHandler(this.frmCopyFile_Deactivate);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		#endregion


		#region メソッド
		private void SetAllProgress()
		{
		}

		/// <summary>
		/// 全体進捗ゲージの値を変更
		/// </summary>
		private void SetProgress()
		{
			
			// Adds one sixth of the maximum per call and clamps at the maximum, so extra calls
			// leave the gauge full rather than going out of range.
			int pvalue=pbarAllProgress.Value+(pbarAllProgress.Maximum/PROC_CNT);
			if(pvalue <= pbarAllProgress.Maximum)
			{
				pbarAllProgress.Value = pvalue;
			}
			else
			{
				pbarAllProgress.Value = pbarAllProgress.Maximum;
			}
			pbarAllProgress.Refresh();
			
			return;

		}
		/// <summary>
		/// サブ進捗ゲージの値を変更
		/// </summary>
		/// <param name="SetValue">変更値</param>
		private void SetSubProgress(int SetValue)
		{
			// Repaints and pumps pending messages first, because the install runs on the UI thread
			// and the window would otherwise freeze between steps.
			this.Invalidate();
			this.Update();
			Application.DoEvents();
			
			// Once the gauge is full, further calls change nothing until some caller sets Value
			// back to 0.
			if(pbarProgress.Value == pbarProgress.Maximum)
			{
				return;
			}

			// A nonzero value advances the gauge (20 calls of 50 from 0 reach 1000); 0 is a
			// sentinel that fills it at once.
			if(SetValue != 0)
			{
				pbarProgress.Value += SetValue;
			}
			else
			{
				pbarProgress.Value = pbarProgress.Maximum;
			}
			pbarProgress.Refresh();

			return;
		
		}

		/// <summary>
		/// 地図データインストール準備処理
		/// </summary>
		/// <param name="TopoCityCode"></param>
		/// <returns></returns>
		private void ReadyInstall(string TopoCityCode)
		{

			// Only in overwrite mode does this open and close RsnK.MDB in the application folder
			// and advance the sub gauge by 10; otherwise it does nothing.
			if(m_UnconditionalMode)
			{
				m_TargetDB.SetDB(m_TargetAppPath,RSNK_MDB);
				m_TargetDB.DBConnect();

				this.SetSubProgress(10);

				m_TargetDB.DBClose();

			}

			return;
		}

		/// <summary>
		/// 地図データ情報（新規インストール用）
		/// </summary>
		/// <param name="fileinfo"></param>
		/// <returns></returns>
		private void MapInfoR_New(FileInfo fileinfo)
		{
			
			// Used for a first install: the file has already been copied to the target, so only
			// the target copy is opened and read.
			m_LogBuffer.Append("MapInfoR.mdbｲﾝｽﾄｰﾙ情報収集\n");
	
			m_TargetDB.SetDB(m_TargetPath,fileinfo.Name);
			m_TargetDB.DBConnect();

			m_TargetDB.M_ConnectInfPath(m_TargetDB);
			this.SetSubProgress(50);
					
			// Fills m_InstallFiles, which GetInfo then consults to decide where each map data file
			// goes.
			m_TargetDB.M_MapFigurePath(m_TargetDB,ref m_InstallFiles);
			this.SetSubProgress(50);

			m_TargetDB.DBClose();

			return;
		
		}

		/// <summary>
		/// 地図データ情報（更新インストール用）
		/// </summary>
		/// <param name="SetUpInfo"></param>
		/// <param name="fileinfo"></param>
		/// <param name="InstallInfo"></param>
		/// <returns></returns>
		private void MapInfoR_Update(CSetUpInfo SetUpInfo,FileInfo fileinfo,ref CDictionary InstallInfo)
		{
			
			m_LogBuffer.Append("MapInfoR.mdbｲﾝｽﾄｰﾙ情報収集\n");
	
			// Maps the media folder onto the staged copy made by CopyTemp: S\13101\MAPINFOR.MDB
			// becomes S\13101\, then \13101\, then T\InstallTemp\13101\.
			string strFilePath=fileinfo.FullName.Replace(fileinfo.Name,"");
            strFilePath=m_InstallTempPath+strFilePath.Replace(m_SourcePath,"");

			m_SourceDB.SetDB(strFilePath,fileinfo.Name);
			m_TargetDB.SetDB(m_TargetPath,fileinfo.Name);
			m_SourceDB.DBConnect();
			m_TargetDB.DBConnect();

            // The merge steps run in this order from the staged file into the target, and finally
            // closes both connections even when one of them throws.
            try
            {
                m_SourceDB.M_ConnectInfPath(m_TargetDB);
                this.SetSubProgress(50);

                // Takes the batch's work dictionary, so entries it records there are seen by
                // CreateInstallMapInfo after GetInfo returns.
                m_SourceDB.M_MapFigure(SetUpInfo, m_TargetDB, m_InstallFiles, InstallInfo);
                this.SetSubProgress(50);

                m_SourceDB.M_MapArea(m_TargetDB);
                this.SetSubProgress(50);

                m_SourceDB.M_MapKind(m_TargetDB);
                this.SetSubProgress(50);

                m_SourceDB.M_MapLayer(m_TargetDB);
                this.SetSubProgress(50);
            }
            finally
            {
                m_SourceDB.DBClose();
                m_TargetDB.DBClose();
            }
			return;
		
		}

		/// <summary>
		/// 地図属性情報（新規インストール用）
		/// </summary>
		/// <param name="fileinfo"></param>
		/// <returns></returns>
		private void Town_New(FileInfo fileinfo)
		{
			
			// Used for a first install of TOWN.MDB: it reads from the freshly copied target file,
			// which was already unlocked by FileAttri.
			m_LogBuffer.Append("Town.mdbｲﾝｽﾄｰﾙ情報収集\n");
	
			m_TargetDB.SetDB(m_TargetPath,fileinfo.Name);
			m_TargetDB.DBConnect();

			m_TargetDB.T_Parts(m_TargetDB);
			this.SetSubProgress(50);
					
			m_TargetDB.T_AttriMgr(m_TargetDB);
			this.SetSubProgress(50);

			m_TargetDB.T_AttriInfo(m_TargetDB);
			this.SetSubProgress(50);

			m_TargetDB.DBClose();

			return;
		
		}

		/// <summary>
		/// 地図属性情報（更新インストール用）
		/// </summary>
		/// <param name="fileinfo"></param>
		/// <param name="InstallInfo"></param>
		/// <returns></returns>
		private void Town_Update(FileInfo fileinfo,ref CDictionary InstallInfo)
		{
			
			m_LogBuffer.Append("Town.mdbｲﾝｽﾄｰﾙ情報収集\n");
	
			// Staged source path derived as in MapInfoR_Update: the media root is swapped for the
			// InstallTemp folder.
			string strFilePath=fileinfo.FullName.Replace(fileinfo.Name,"");
            strFilePath=m_InstallTempPath+strFilePath.Replace(m_SourcePath,"");

			m_SourceDB.SetDB(strFilePath,fileinfo.Name);
			m_TargetDB.SetDB(m_TargetPath,fileinfo.Name);
			m_SourceDB.DBConnect();
			m_TargetDB.DBConnect();

			// The first five merge steps receive the work dictionary and the last five do not;
			// each is followed by a sub gauge step of 50.
			m_SourceDB.T_AdminArea(m_TargetDB,InstallInfo);
			this.SetSubProgress(50);
	
			m_SourceDB.T_Block(m_TargetDB,InstallInfo);
			this.SetSubProgress(50);

			m_SourceDB.T_AzaChoMoku(m_TargetDB,InstallInfo);
			this.SetSubProgress(50);

			m_SourceDB.T_OoAza(m_TargetDB,InstallInfo);
			this.SetSubProgress(50);

			m_SourceDB.T_Object(m_TargetDB,InstallInfo);
			this.SetSubProgress(50);
					
			m_SourceDB.T_City(m_TargetDB);
			this.SetSubProgress(50);
					
			m_SourceDB.T_Metropolis(m_TargetDB);
			this.SetSubProgress(50);
					
			m_SourceDB.T_SpecialArea(m_TargetDB);
			this.SetSubProgress(50);
					
			m_SourceDB.T_AttriMgr(m_TargetDB);
			this.SetSubProgress(50);
					
			m_SourceDB.T_AttriInfo(m_TargetDB);
			this.SetSubProgress(50);
					
			// Both connections are closed only on this normal path; the shared m_SourceDB and
			// m_TargetDB are rebound by the next SetDB call.
			m_SourceDB.DBClose();
			m_TargetDB.DBClose();

			return;
		
		}

		/// <summary>
		/// First-install counterpart for AREA2.MDB: both steps read from the target copy that
		/// GetInfo has just created.
		/// </summary>
		private void Area_New(FileInfo fileinfo)
		{

			m_LogBuffer.Append("Area.mdbｲﾝｽﾄｰﾙ情報収集\n");
			m_TargetDB.SetDB(m_TargetPath,fileinfo.Name);
			m_TargetDB.DBConnect();
			
			m_TargetDB.A_AttriLayerPath(m_TargetDB);
			this.SetSubProgress(50);
					
			m_TargetDB.A_Metropolis(m_TargetDB);
			this.SetSubProgress(50);
					
			m_TargetDB.DBClose();

			return;
		
		}

		/// <summary>
		/// Update counterpart for AREA2.MDB: reads the staged media copy under InstallTemp and
		/// merges it into the target file.
		/// </summary>
		private void Area_Update(FileInfo fileinfo,ref CDictionary InstallInfo)
		{

			m_LogBuffer.Append("Area.mdbｲﾝｽﾄｰﾙ情報収集\n");

			string strFilePath=fileinfo.FullName.Replace(fileinfo.Name,"");
            strFilePath=m_InstallTempPath+strFilePath.Replace(m_SourcePath,"");

			m_SourceDB.SetDB(strFilePath,fileinfo.Name);
			m_TargetDB.SetDB(m_TargetPath,fileinfo.Name);
			m_SourceDB.DBConnect();
			m_TargetDB.DBConnect();
			
			m_SourceDB.A_AttriLayerPath(m_TargetDB);
			this.SetSubProgress(50);
					
			m_SourceDB.A_Metropolis(m_TargetDB);
			this.SetSubProgress(50);
					
			m_SourceDB.DBClose();
			m_TargetDB.DBClose();

			return;

		}

		/// <summary>
		/// MapInfoR更新（地図イメージインストール情報更新）
		/// </summary>
		private void MapInfoR_Refresh()
		{
			// Runs once per batch, after every city's GetInfo, so the refresh sees all the merged
			// map kinds.
			m_TargetDB.SetDB(m_TargetPath,MAPINFOR_MDB);
			m_TargetDB.DBConnect();
			
			m_TargetDB.M_MapKind_Refresh();
			this.SetSubProgress(50);
					
			m_TargetDB.DBClose();

			//MapTemp初期化
			this.MapTemp_Create();

			return;

		}

		/// <summary>
		/// 地図属性情報データベース最適化
		/// </summary>
		private void DB_Optimization()
		{

			long value = 0;
			long sumByte = 0;
			long totalByte = 0;

			string strTempName;
			string strSourcePath;
			string strTargetPath;
			string strSourceCon;
			string strTargetCon;

			CDictionary DBList = new CDictionary();
			GetDBInfo(m_TargetPath,"",ref DBList);

			long filesize = 0;
			foreach(CDictionary info in DBList.Values)
			{
				// Sizes are summed first so the gauge can show cumulative progress: files of 300
				// and 700 bytes show 300, then 1000.
				filesize += Convert.ToInt32(info["Size"].ToString());
			}
			totalByte += filesize;

			foreach(CDictionary info in DBList.Values)
			{
				strTempName = "Temp" + info["Name"];
				strTargetPath = Path.Combine(m_TargetPath, info["Name"].ToString());
				strSourcePath = Path.Combine(m_TargetPath, strTempName);

				JRO.JetEngine jetEngine = new JetEngineClass();
				File.Move(strTargetPath,strSourcePath);
			 
				// Compacts from the renamed Temp file back to the original name, so the compacted
				// database replaces the original in place.
				strSourceCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+ strSourcePath;
				strTargetCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+ strTargetPath;

				m_LogBuffer.Append("DB最適化(");
				m_LogBuffer.Append(strTargetPath);
				m_LogBuffer.Append(")\n");
				lblSource.Text = strSourcePath;
				lblTarget.Text = strTargetPath;
				lblSource.Refresh();
				lblTarget.Refresh();
				// Jet writes the compacted output to a new file, which is why the original was
				// renamed out of the way first.
				jetEngine.CompactDatabase(strSourceCon, strTargetCon);

				File.Delete(strSourcePath);
				long temp = Convert.ToInt64(info["Size"]);
				value += temp;
				sumByte += temp;

				double progress = 0;
				if (totalByte != 0)
				{
					progress = ((double)sumByte / (double)totalByte);
					pbarProgress.Value = (int)(1000 * progress);
				}
				pbarProgress.Refresh();

			}

			return;
		}
		
		/// <summary>
		/// インストール先DB情報取得
		/// </summary>
		/// <param name="SourcePath"></param>
		/// <param name="SubPath"></param>
		/// <param name="InstallList"></param>
		/// <returns></returns>
		private void GetDBInfo(string SourcePath,string SubPath,ref CDictionary InstallList)
		{

			// Lists only the top-level .MDB files of the folder, case-insensitively; subfolders
			// are not visited.
			DirectoryInfo dir = new DirectoryInfo(SourcePath);
			dir.GetDirectories();

			try
			{
				//ファイル
				FileInfo[] filelist = dir.GetFiles();
				foreach(FileInfo file in filelist)
				{

					this.Invalidate();
					this.Update();
					Application.DoEvents();
			
					CDictionary d1=new CDictionary();										
					
					// Upper-cased before the test so that names ending in .mdb or .Mdb are
					// included too.
					string FileName=file.Name.ToUpper();
					if (FileName.EndsWith(".MDB"))
					{
						d1.Add("Name",file.Name);								//ファイル名
						d1.Add("FullName",file.FullName);						//ファイル名フルパス
						d1.Add("Size",file.Length);								//ファイルサイズ
						// Keyed by full path, so each file appears once; the empty catch means a
						// listing failure leaves the list partial or empty rather than throwing.
						InstallList.Add(file.FullName,d1);
					}
				}
			}
			catch
			{

			}
			return;

		}

		/// <summary>
		/// ULayerのコピーファイルチェック
		/// </summary>
		/// <param name="ULayCDNo"></param>
		/// <returns></returns>
		private bool CheckULayFile(int ULayCDNo)
		{

			// Keeps prompting for the given disc and logging each prompt until the ATTMDB folder
			// appears on the media; the method returns only then, always with true.
			string strFolderName = Path.Combine(m_SourcePath, ULAY_DIR);
			DirectoryInfo dir = new DirectoryInfo(strFolderName);
			
			while (dir.Exists == false)
			{
				string str = "(" + m_TopoCode + ")" + m_TopoName + "　インストールCD DISC" + ULayCDNo + " と入れ替えて下さい";
				this.m_frmMessage.SetMessege("インストールCD入れ替え通知", str);
				m_LogBuffer.Append(str);
				this.m_frmMessage.ShowDialog(this);
				dir = new DirectoryInfo(strFolderName);
			}
			return true;
		}

		/// <summary>
		/// 地図データのコピーファイルチェック
		/// </summary>
		/// <param name="MapCDNo"></param>
		/// <param name="strCityCode"></param>
		/// <returns></returns>
		private bool CheckMapFile(int MapCDNo, string strCityCode)
		{

			// Same prompt loop as CheckULayFile, but waits for the city-code folder of the batch's
			// first entry.
			string strFolderName = Path.Combine(m_SourcePath, strCityCode);
			DirectoryInfo dir = new DirectoryInfo(strFolderName);
			
			while (dir.Exists == false)
			{
				string str = "(" + m_TopoCode + ")" + m_TopoName + "　インストールCD DISC" + MapCDNo + " と入れ替えて下さい";
				this.m_frmMessage.SetMessege("インストールCD入れ替え通知", str);
				m_LogBuffer.Append(str);
				this.m_frmMessage.ShowDialog(this);
				dir = new DirectoryInfo(strFolderName);
			}
			return true;
		}

		/// <summary>
		/// インストール先ファイルチェック
		/// </summary>
		/// <param name="CheckFile"></param>
		/// <param name="SubDir"></param>
		/// <returns></returns>
		private bool CheckFile(string CheckFile,string SubDir)
		{
			// An empty SubDir means paths are measured from the media root; otherwise from the
			// city folder, which is then dropped from the target path.
			string sourcepath=null;

			if (SubDir.Length > 0)
			{
                sourcepath = Path.Combine(m_SourcePath, SubDir);
			}
			else
			{
                sourcepath = m_SourcePath;
			}

			FileInfo checkfile = new FileInfo(CheckFile);
            // Example: S\13101\TOWN.MDB with SubDir 13101 becomes T\TOWN.MDB, and existence is
            // tested there.
            string targetfile = m_TargetPath + checkfile.FullName.Replace(sourcepath,"");
			FileInfo target = new FileInfo(targetfile);
			return target.Exists;
		}

		private void MapTemp_Create()
		{
            string strDate;
            string strDirName;
            string strTargetPath;

            // Builds a four-digit year followed by a two-digit month and a two-digit day, so month
            // 3 becomes "03" and the folder names sort by date.
            strDate = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00");

            strDirName = Path.Combine(Path.Combine(Path.Combine(m_TargetPath, "MapTemp"), "14"), strDate);
            strTargetPath = Path.Combine(Path.Combine(m_TargetPath, "MapTemp"), "14");

            DirectoryInfo dir1 = new DirectoryInfo(strDirName);
            DirectoryInfo dir2 = new DirectoryInfo(strTargetPath);

            // The whole MapTemp\14 tree is deleted, so only today's empty date folder remains
            // after this method.
            if (dir2.Exists)
            {
                dir2.Delete(true);
                m_LogBuffer.Append("ﾃﾞｨﾚｸﾄﾘ削除 ：");
                m_LogBuffer.Append(strTargetPath);
                m_LogBuffer.Append("\n");
            }

            if (!dir1.Exists)
            {
                dir1.Create();
                m_LogBuffer.Append("ﾃﾞｨﾚｸﾄﾘ作成 ：");
                m_LogBuffer.Append(strDirName);
                m_LogBuffer.Append("\n");
            }
			return;
		}

		private void CopyTemp(string SourceFile)
		{
			int index=0;
			string DirPath=null;
			
			string sourcepath=null;
            sourcepath = m_SourcePath;
			

			//インストールフォルダにコピー
			m_LogBuffer.Append("ｲﾝｽﾄｰﾙﾌｫﾙﾀﾞへｺﾋﾟｰ\n");

			// Cuts the path at its last separator to get the containing directory, which is then
			// rebased from the media root onto InstallTemp.
			index = SourceFile.LastIndexOf(Path.DirectorySeparatorChar);
			DirPath=SourceFile.Remove(index,SourceFile.Length-index);

			string targetdir = m_InstallTempPath + DirPath.Replace(sourcepath,"");
			DirectoryInfo target_dir = new DirectoryInfo(targetdir);
			if (target_dir.Exists == false)
			{
				target_dir.Create();
				m_LogBuffer.Append("ﾃﾞｨﾚｸﾄﾘ作成 ：");
				m_LogBuffer.Append(targetdir);
				m_LogBuffer.Append("\n");
			}

			FileInfo source = new FileInfo(SourceFile);
            string targetfile = m_InstallTempPath + source.FullName.Replace(sourcepath, "");
			FileInfo target = new FileInfo(targetfile);

			lblSource.Text = SourceFile;
			lblTarget.Text = targetfile;
			lblSource.Refresh();
			lblTarget.Refresh();
			// An existing staged file is deleted first; File.Copy with overwrite follows either
			// way, and both branches differ only in their log text.
			if (target.Exists == false)
			{
				m_LogBuffer.Append("ｺﾋﾟｰ        ：");
				m_LogBuffer.Append(SourceFile);
				m_LogBuffer.Append("→");
				m_LogBuffer.Append(targetfile);
				m_LogBuffer.Append("\n");
			}
			else
			{
				target.Delete();
				m_LogBuffer.Append("ｺﾋﾟｰ(上書き)：");
				m_LogBuffer.Append(SourceFile);
				m_LogBuffer.Append("→");
				m_LogBuffer.Append(targetfile);
				m_LogBuffer.Append("\n");
			}
			File.Copy(SourceFile,targetfile,true);
			
			// Files copied from media can keep the read-only attribute, which would make later
			// merges or the Delete calls above fail on this copy.
			SetFileAttributes(targetfile);

			return;
		}

		private void DirAttri(string SourcePath)
		{
			// Listed outside the try, so a missing folder throws to the caller; errors raised
			// while changing attributes or recursing are swallowed.
			DirectoryInfo dir = new DirectoryInfo(SourcePath);
			DirectoryInfo[] list = dir.GetDirectories();

			try
			{

				//フォルダの属性を変更
				FileAttributes attri = dir.Attributes;
				// FileAttributes.ReadOnly has the value 1, so this test is true exactly when the
				// bit is set, and the XOR then clears it.
				if (((int)attri & (int)FileAttributes.ReadOnly) == 1)
				{
					dir.Attributes = attri ^ FileAttributes.ReadOnly;
				}

				foreach(DirectoryInfo d in list)
				{
					//再帰的に
					DirAttri(d.FullName);
				}
			}
			catch
			{
			}

		}

		private void FileAttri(string SourceFile,string SubDir,long FileSize)
		{

			int index=0;
			string DirPath=null;
			
			string sourcepath=null;
			
			this.Invalidate();
			this.Update();
			Application.DoEvents();

			// The target path is built as in CopyFile, so this pass must use the same SubDir that
			// queued the copy.
			if (SubDir.Length > 0)
			{
				sourcepath = Path.Combine(m_SourcePath, SubDir);
			}
			else
			{
				sourcepath = m_SourcePath;
			}

			index = SourceFile.LastIndexOf(Path.DirectorySeparatorChar);
			DirPath=SourceFile.Remove(index,SourceFile.Length-index);

			string targetdir = m_TargetPath + DirPath.Replace(sourcepath,"");
			DirectoryInfo target_dir = new DirectoryInfo(targetdir);

			string targetfile = m_TargetPath + SourceFile.Replace(sourcepath,"");
			FileInfo target = new FileInfo(targetfile);

			//ファイルの属性を変更
			FileAttributes fileattri = target.Attributes;
			// Reading Attributes needs the target file to exist, so this runs only after ShellCopy
			// has performed the queued copies.
			if (((int)fileattri & (int)FileAttributes.ReadOnly) == 1)
			{
				target.Attributes = fileattri ^ FileAttributes.ReadOnly;
			}
			
			string TargetFile = targetfile.ToUpper();
			// The first MAPTEMP file of a city unlocks the whole target MAPTEMP tree once; later
			// files of that city skip this because the flag is set.
			if (TargetFile.IndexOf(MAPTEMP_DIR) != -1 && m_bMapTempCopyFlg == false)
			{
                sourcepath = m_SourcePath;
                string SourceCopyPathTemp = SourceFile.ToUpper();
                // The index is found in an upper-cased copy so the match ignores case; the lengths
                // are the same, so it applies to the original string.
                index = SourceCopyPathTemp.LastIndexOf(MAPTEMP_DIR);
                DirPath = SourceFile.Remove(index, SourceFile.Length - index) + Path.DirectorySeparatorChar + "MAPTEMP";
                // Rebased from the media root, not the city folder, so the city code stays in the
                // path, matching where CopyDir sends the folder.
                targetdir = m_TargetPath + DirPath.Replace(sourcepath, "");
                DirAttri(targetdir);
                m_bMapTempCopyFlg = true;
            }
			
            // Sub gauge is the share of this city's bytes handled so far: 1000 of 4000 bytes sets
            // 250.
            m_SumByte += FileSize;
			m_SumTotalByte += FileSize;
			double SubProcess = 0;
			if(m_ByteValue != 0)
			{
				SubProcess = ((double)m_SumByte/(double)m_ByteValue);
				pbarProgress.Value = (int)(1000*SubProcess);
			}
			double ProcessAll =0;
			if(m_TotalByte != 0)
			{
				ProcessAll = ((double)m_SumTotalByte/(double)m_TotalByte);
			}
			pbarProgress.Refresh();
			return;
		}

        /// <summary>
        /// 本体へのコピー処理(ｼｪﾙでｺﾋﾟｰ）
        /// </summary>
        private void ShellCopy()
        {
            // Empty queues mean there is nothing to do; GetInfo calls this after a single queued
            // copy.
            if (m_FromFileList == null || m_FromFileList.Length == 0 ||
                m_ToFileList == null || m_ToFileList.Length == 0)
            {
                return;
            }
            // Each queued entry ends with NUL, so the last split element is empty and the length
            // test skips it.
            string[] fromlist = m_FromFileList.ToString().Split('\0');
            string[] tolist = m_ToFileList.ToString().Split('\0');

            for (int i = 0; i < fromlist.Length; i++)
            {
                if (fromlist[i].Length > 0 && tolist[i].Length > 0)
                {
                    // MAPTEMP entries are whole folders and are copied recursively; other entries
                    // are single files, overwritten if present.
                    if (Directory.Exists(fromlist[i]))
                    {
                        this.CopyDir(fromlist[i], tolist[i]);
                    }
                    else
                    {
                        File.Copy(fromlist[i], tolist[i], true);
                    }
                    // Clears read-only on the copied file; for a folder entry this returns at
                    // once, since CopyDir already handled its files.
                    this.SetFileAttributes(tolist[i]);
                }
            }
            // Fresh builders so the next batch of copies starts from empty lists.
            m_FromFileList = null;
            m_ToFileList = null;
            m_FromFileList = new System.Text.StringBuilder();
            m_ToFileList = new System.Text.StringBuilder();

            return;
        }


        /// <summary>
        /// 本体へのコピー処理
        /// </summary>
        private void CopyFile(string SourceFile,string SubDir,long FileSize)
		{

			int index=0;
			string DirPath=null;
			
			string sourcepath=null;
			
			this.Invalidate();
			this.Update();
			Application.DoEvents();

			// SubDir chooses the prefix removed from the source path, as in CheckFile.
			if (SubDir.Length > 0)
			{
				sourcepath = Path.Combine(m_SourcePath, SubDir);
			}
			else
			{
				sourcepath = m_SourcePath;
			}

			index = SourceFile.LastIndexOf(Path.DirectorySeparatorChar);
			DirPath=SourceFile.Remove(index,SourceFile.Length-index);

			string targetdir = m_TargetPath + DirPath.Replace(sourcepath,"");

			// Example: S\13101\TOPOGRA\a.dat with SubDir 13101 becomes T\TOPOGRA\a.dat.
			string targetfile = m_TargetPath + SourceFile.Replace(sourcepath,"");
			FileInfo target = new FileInfo(targetfile);

			lblSource.Text = SourceFile;
			lblTarget.Text = targetfile;
			lblSource.Refresh();
			lblTarget.Refresh();

			string TargetFile = targetfile.ToUpper();
			// Ordinary files create their target folder now and are queued; files under MAPTEMP
			// are handled as one folder by CopyDir.
			if (TargetFile.IndexOf(MAPTEMP_DIR) == -1 )
			{
				DirectoryInfo target_dir = new DirectoryInfo(targetdir);
				if (target_dir.Exists == false)
				{
					target_dir.Create();
					m_LogBuffer.Append("ﾃﾞｨﾚｸﾄﾘ作成 ：");
					m_LogBuffer.Append(targetdir);
					m_LogBuffer.Append("\n");
				}
				if (target.Exists == false)
				{
					m_LogBuffer.Append("ｺﾋﾟｰ        ：");
					m_LogBuffer.Append(SourceFile);
					m_LogBuffer.Append("→");
					m_LogBuffer.Append(targetfile);
					m_LogBuffer.Append("\n");
				}
				else
				{
					// The existing target is deleted at once, while the copy itself waits in the
					// queue until ShellCopy runs.
					target.Delete();
					m_LogBuffer.Append("ｺﾋﾟｰ(上書き)：");
					m_LogBuffer.Append(SourceFile);
					m_LogBuffer.Append("→");
					m_LogBuffer.Append(targetfile);
					m_LogBuffer.Append("\n");
				}

                m_FromFileList.Append(SourceFile);
                m_FromFileList.Append('\0');
                m_ToFileList.Append(targetfile);
                m_ToFileList.Append('\0');

            }
			else
			{
				string SrcTempPath  = null;
				string DestTempPath = null;

				// Returns null paths once the flag is set, so only the first MAPTEMP file of a
				// city queues its folder.
				this.CopyDir(SourceFile,SubDir,ref SrcTempPath,ref DestTempPath);
				if (DestTempPath != null)
				{
                    m_FromFileList.Append(SrcTempPath);
                    m_FromFileList.Append('\0');
                    m_ToFileList.Append(DestTempPath);
                    m_ToFileList.Append('\0');
                }
			}
			// Progress is counted here although the bytes move later in ShellCopy, so the gauge
			// reflects queued work.
			m_SumByte += FileSize;
			m_SumTotalByte += FileSize;
			double SubProcess = 0;
			if (m_ByteValue != 0)
			{
				SubProcess = ((double)m_SumByte / (double)m_ByteValue);
				pbarProgress.Value = (int)(1000 * SubProcess);
			}
			double ProcessAll = 0;
			if (m_TotalByte != 0)
			{
				ProcessAll = ((double)m_SumTotalByte / (double)m_TotalByte);
			}
			pbarProgress.Refresh();
			return;
		
		}

		/// <summary>
		/// MapTemp本体へのコピー処理
		/// </summary>
		/// <param name="SourceDir"></param>
		/// <param name="SubDir"></param>
		private void CopyDir(string SourceDir,string SubDir,ref string SourcePath,ref string TargetPath)
		{
			
			int index=0;
			string DirPath=null;

			string sourcepath=null;
			
			this.Invalidate();
			this.Update();
			Application.DoEvents();

			// The first MAPTEMP file of a city does all the work; later calls leave both ref paths
			// untouched.
			if(m_bMapTempCopyFlg) return;

			sourcepath = m_SourcePath;
					
			string TempRealPath = SourceDir.ToUpper();
			index = TempRealPath.LastIndexOf(MAPTEMP_DIR);
			// Example: S\13101\TOPOGRA\MAPTEMP\x\y.dat becomes S\13101\TOPOGRA\MAPTEMP and targets
			// T\13101\TOPOGRA\MAPTEMP.
			DirPath=SourceDir.Remove(index,SourceDir.Length-index) + MAPTEMP_DIR;

			string targetdir = m_TargetPath + DirPath.Replace(sourcepath,"");
			DirectoryInfo target = new DirectoryInfo(targetdir);

			// An existing target folder is removed first, so the later copy replaces it instead of
			// mixing old and new files.
			if (target.Exists == true)
			{
				target.Delete(true);
				m_LogBuffer.Append("フォルダ削除(");
				m_LogBuffer.Append(DateTime.Now);
				m_LogBuffer.Append(")\n");

				m_LogBuffer.Append(targetdir);
				m_LogBuffer.Append("\n");
			}
		
			lblSource.Text = DirPath;
			lblTarget.Text = targetdir;
			lblSource.Refresh();
			lblTarget.Refresh();
		
			//テンポラリフォルダのパス
			SourcePath = DirPath;
			
			// These two values are what CopyFile queues, and ShellCopy later copies the folder
			// recursively.
			TargetPath = targetdir;
        
			m_bMapTempCopyFlg=true;

			return;

		}

		/// <summary>
		/// インストール情報作成
		/// </summary>
		/// <param name="SetUpInfo"></param>
		/// <param name="SourcePath"></param>
		/// <param name="InstallList"></param>
		/// <param name="InstallInfo"></param>
		private void GetInfo(CSetUpInfo SetUpInfo,string SourcePath,string SubPath,CDictionary InstallList,CDictionary InstallInfo)
		{

			// Visits this folder's files first, then recurses into its subfolders with the same
			// lists, so files under a whole city tree end up in one InstallList.
			DirectoryInfo dir = new DirectoryInfo(SourcePath);
			DirectoryInfo[] list = dir.GetDirectories();
			FileInfo[] filelist = dir.GetFiles();
			
			//ファイル
			foreach(FileInfo file in filelist)
			{

				this.Invalidate();
				this.Update();
				Application.DoEvents();

				// Switches on the upper-cased name so the three database files are recognised in
				// any letter case.
				switch(file.Name.ToUpper())
				{
					// MAPINFO.MDB matches but adds nothing to the install list, so it is never
					// copied by this walk.
					case MAPINFO_MDB:
						//地図イメージファイル
						break;

					// Always stages a copy under InstallTemp first; the update branch reads that
					// staged copy, not the media file.
					case MAPINFOR_MDB:
						//地図イメージ情報

						//一時置き場に作業用のMAPINFO.mdbをコピー
                        CopyTemp(file.FullName);

						//コピー先にないか確認
						if (CheckFile(file.FullName,SubPath)==false)
						{
							//バックアップにのコピー
                            CopyFile(file.FullName, SubPath, 0);
                            // Flushed at once because MapInfoR_New and FileAttri open the target
                            // file immediately, and FileAttri needs it to exist; size 0 keeps the
                            // byte gauge unchanged.
                            ShellCopy();

							//属性の変更
							this.FileAttri(file.FullName,SubPath,0);
						
							//地図イメージ情報（新規）
							MapInfoR_New(file);
						}
						else
						{
							//地図イメージ情報（更新）
							MapInfoR_Update(SetUpInfo,file,ref InstallInfo);
						}

						break;

					// Same new-or-update choice for TOWN.MDB: a copy plus Town_New when the target
					// file is absent, Town_Update merging from the staged copy otherwise.
					case TOWN_MDB:
						//地図属性情報

						//一時置き場に作業用のMAPINFO.mdbをコピー
                        CopyTemp(file.FullName);
						//コピー先にないか確認
						if (CheckFile(file.FullName,SubPath)==false)
						{
							//バックアップにのコピー
                            CopyFile(file.FullName, SubPath, 0);
                            ShellCopy();

                            //属性の変更
							this.FileAttri(file.FullName,SubPath,0);
						
							//地図属性情報（新規）
							Town_New(file);
						}
						else
						{
							//地図属性情報（更新）
							Town_Update(file,ref InstallInfo);
						}
						break;

					// Same pattern for AREA2.MDB, using Area_New or Area_Update.
					case AREA2_MDB:
						//２次メッシュ属性

						//一時置き場にMAPINFO.mdbをコピー
                        CopyTemp(file.FullName);
                            //コピー先にないか確認
						if (CheckFile(file.FullName,SubPath)==false)
						{
							//バックアップにのコピー
                            CopyFile(file.FullName, SubPath, 0);
                            ShellCopy();

                            //属性の変更
							this.FileAttri(file.FullName,SubPath,0);
						
							//２次メッシュ属性情報（新規）
							Area_New(file);
						}
						else
						{
							//２次メッシュ属性情報（更新）
							Area_Update(file,ref InstallInfo);
						}
						break;

					default:
						CDictionary d1=new CDictionary();										
						string FileName=file.Name.ToUpper();
						string FilePath=file.FullName.ToUpper();
						// AREA_ databases are listed under their own full path and copied as they
						// are.
						if (FileName.StartsWith("AREA_") && FileName.EndsWith(".MDB"))
						{
							//１２桁ファイル
							d1.Add("FullName",file.FullName);						//ファイル名フルパス
							d1.Add("Size",file.Length);								//ファイルサイズ
							InstallList.Add(file.FullName,d1);

						}
						else if(FilePath.IndexOf(ULAY_DIR) != -1)
						{
                            // A user-layer file is listed only if its path contains SubPath (a
                            // city code or the prefecture ULAYER.MDB name), it is absent at the
                            // target or overwrite mode is on, and it is not listed already.
                            if (FilePath.IndexOf(SubPath) != -1 && (!(CheckFile(file.FullName, "")) || m_UnconditionalMode) && !(InstallList.Contains(file.FullName)))
                            {
                                d1.Add("FullName", file.FullName);						//ファイル名フルパス
                                d1.Add("Size", file.Length);								//ファイルサイズ
                                InstallList.Add(file.FullName, d1);
                            }
						}
						else
						{
							//地図データ
							
							//インストール作業用パス
                            string targetfile = file.FullName.Replace(Path.Combine(m_SourcePath, SubPath) + Path.DirectorySeparatorChar, "");
							//作業用パスからTOPOGRAを削除
							string Subfolder  = targetfile.Replace("TOPOGRA" + Path.DirectorySeparatorChar,"");
							
							//除外データの作成
							CDictionary ExceptFile=(CDictionary)InstallInfo["除外"];
							// The relative key drops the city folder and any "TOPOGRA\":
							// S\13101\TOPOGRA\X\m.dat gives X\m.dat; files named in the exclusion
							// list are skipped.
							if (ExceptFile.Contains(Subfolder) == false)
							{
							
								//マップ情報の取得
								CDictionary MapInfo=(CDictionary)m_InstallFiles[Subfolder];
								// Files with no entry in m_InstallFiles are not installed.
								if (MapInfo != null)
								{
									// Keyed by coordinate system plus file name, so a file of the
									// same name under the same system is listed once and the first
									// one found wins.
									string path=MapInfo["座標系"].ToString()+"\\"+file.Name;

									d1.Add("FullName",file.FullName);					//ファイル名フルパス
									d1.Add("Size",file.Length);							//ファイルサイズ
								
									//エリアファイルの追加
									if (InstallList.Contains(path) == false)
									{
										InstallList.Add(path,d1);
									}
								}
							}
						}
						break;
				}
			}


			//フォルダ
			foreach(DirectoryInfo d in list)
			{
				//再帰的に
				GetInfo(SetUpInfo,d.FullName,SubPath,InstallList,InstallInfo);
			}
		}

		/// <summary>
		/// 地図属性インストール情報作成
		/// </summary>
		/// <returns></returns>
		private bool CreateInstallMapInfo()
		{
			
			// Handles the current batch only; MapData calls it once per disc batch with
			// m_InstallList replaced.
			Hashtable InstallInfo = new Hashtable();
			SetAllProgress();
			SetSubProgress(0);

			//インストール情報作成

			string sourcepath;
			foreach(CSetUpInfo SetUpInfo in m_InstallList.Values)
			{
				this.pbarProgress.Value = 0;
				// Entries not flagged for install are skipped before any folder is read.
				if(!SetUpInfo.InstallFlg)
				{
					SetAllProgress();
					continue;
				}

                // Media folder of the city, S\<city code>; a missing folder adds no list for that
                // city.
                sourcepath = m_SourcePath + System.IO.Path.DirectorySeparatorChar + SetUpInfo.strTopoCityCode;
				DirectoryInfo dir = new DirectoryInfo(sourcepath);
				if (dir.Exists  == true)
				{
					CDictionary InstallList = new CDictionary();

					CDictionary InstallWork = new CDictionary();
					CDictionary	DelInfo = new CDictionary();
					CDictionary	ExceptInfo = new CDictionary();
					CDictionary	InstInfo = new CDictionary();
					InstallWork.Add("削除",DelInfo);
					InstallWork.Add("除外",ExceptInfo);
					InstallWork.Add("登録",InstInfo);

					// The work dictionary carries 削除 and 除外 lists; GetInfo reads 除外 and passes the
					// whole dictionary on to the merge steps.
					GetInfo(SetUpInfo,sourcepath,SetUpInfo.strTopoCityCode,InstallList,InstallWork);

					//検索された削除対象を除外する。
					CDictionary DelList = (CDictionary)InstallWork["削除"];

					// Each path under 削除 is removed from every list added before this city, since
					// this city's list is added only afterwards.
					ICollection Key = DelList.Keys;
					ICollection KeyList = this.m_CopyFilePath.Keys;
					foreach(string s in Key)
					{
						foreach(string strKey in KeyList)
						{
							this.Invalidate();
							this.Update();
							Application.DoEvents();

							CDictionary ServerPath = (CDictionary)m_CopyFilePath[strKey];
							if (ServerPath.Contains(s))
							{
								ServerPath.Remove(s);
								m_LogBuffer.Append("ｲﾝｽﾄｰﾙ情報より削除：");
								m_LogBuffer.Append(strKey);
								m_LogBuffer.Append("\\");
								m_LogBuffer.Append(s);
								m_LogBuffer.Append("\n");
							}
						}
					}

					// Add throws on a repeated key, so each city code may appear only once per
					// batch.
					m_CopyFilePath.Add(SetUpInfo.strTopoCityCode,InstallList);
				}

                if (SetUpInfo.strCityName != null)
				{
                    SetSubProgress(50);
                }

                SetAllProgress();


			}
			SetSubProgress(0);
			// Cleared before the refresh so the next batch starts with empty figure paths.
			m_InstallFiles.Clear();
			MapInfoR_Refresh();
			SetAllProgress();


			//進捗情報を作成
			m_TotalByte = 0;
			// Byte totals per key feed the sub gauge: files of 1200 and 800 bytes give 2000 for
			// that city, and m_TotalByte sums every city.
			foreach(string Key in m_CopyFilePath.Keys)
			{
				CDictionary FilePath = (CDictionary)m_CopyFilePath[Key];
				long filesize = 0;
				foreach(CDictionary info in FilePath.Values)
				{
					filesize += Convert.ToInt32(info["Size"].ToString());
				}
				m_CopyFileByte[Key] = filesize;
				m_TotalByte += filesize;
			}
			SetAllProgress();

			this.SetSubProgress(0);

			return true;
		}

		/// <summary>
		/// 路線価等インストール情報作成
		/// </summary>
		/// <returns></returns>
		private bool CreateInstallULayInfo()
		{
			// Starts from empty lists because the user-layer files are gathered under the single
			// key ATTMDB.
			m_CopyFilePath.Clear();
			m_CopyFileByte.Clear();
			this.SetAllProgress();
			this.SetSubProgress(0);

			//インストール情報作成
			string strFolderName = Path.Combine(m_SourcePath, ULAY_DIR);
			DirectoryInfo dir = new DirectoryInfo(strFolderName);
			// If the ATTMDB folder is missing, no ATTMDB key is added, and the byte lookup made
			// afterwards by UserLayer yields null.
			if (dir.Exists == true)
			{
				CDictionary InstallList = new CDictionary();

				CDictionary InstallWork = new CDictionary();
				CDictionary	DelInfo = new CDictionary();
				CDictionary	ExceptInfo = new CDictionary();
				InstallWork.Add("削除",DelInfo);
				InstallWork.Add("除外",ExceptInfo);
			
				// One shared list is filled across all entries; GetInfo skips duplicate paths so a
				// file found twice is listed once.
				foreach(CSetUpInfo SetUpInfo in m_InstallList.Values)
				{
					this.SetAllProgress();
					this.ReadyInstall(SetUpInfo.strTopoCityCode.ToString());
					if (SetUpInfo.InstallFlg)
					{                         
						// Overwrite mode installs user layers even for entries not flagged for
						// them.
						if (SetUpInfo.ULayInstallFlg || m_UnconditionalMode)
						{
							//都道府県のULayerフォルダのファイル情報を取得
							GetInfo(SetUpInfo,strFolderName,SetUpInfo.strTopoCityCode,InstallList,InstallWork);

							//都道府県のULayer.mdbを取得
							string strTopoCode = SetUpInfo.nTopoCode.ToString() + ULAYER_MDB;
							// The second walk uses "<nTopoCode>ULAYER.MDB" as the SubPath filter,
							// which picks up the prefecture's own ULayer file.
							GetInfo(SetUpInfo,strFolderName,strTopoCode,InstallList,InstallWork);
						}
					}
					this.SetSubProgress(0);
				}
				m_CopyFilePath.Add(ULAY_DIR,InstallList);
			}		
			this.SetAllProgress();

			//進捗情報を作成
			m_TotalByte = 0;
			foreach(string Key in m_CopyFilePath.Keys)
			{
				CDictionary FilePath = (CDictionary)m_CopyFilePath[Key];
				long filesize = 0;
				foreach(CDictionary info in FilePath.Values)
				{
					filesize += Convert.ToInt32(info["Size"].ToString());
				}
				m_CopyFileByte.Add(Key,filesize);
				m_TotalByte += filesize;
			}
			this.SetAllProgress();

			this.SetSubProgress(0);

			return true;
		}

        /// <summary>
        /// 市区町村コードを指定して市区町村単位の地図アンインストールする
        /// </summary>
        /// <param name="citycodes">アンインストール対象の市区町村コードリスト</param>
        /// <param name="targetPath">アンインストールを行う基準のパス</param>
        /// <returns>正常終了した場合true</returns>
        private bool MapUnInstall(System.Collections.ArrayList citycodes,string targetPath)
        {
            // Returns false without doing anything when the target has no MAPINFOR.MDB; otherwise
            // runs the uninstall and returns true.
            string strTargetPath;
            DBCommon dbComm= new DBCommon();

            //市区町村名テーブルファイルを確認する
            strTargetPath = System.IO.Path.Combine(targetPath, MAPINFOR_MDB);
            if (!System.IO.File.Exists(strTargetPath))
            {
                return false;
            }

            //アンインストール処理開始

            dbComm.MapInfoPath = strTargetPath;
            CMapUnInstall mapuninstall = new CMapUnInstall(dbComm);
            this.SetSubProgress(0);

            // Removing before adding keeps exactly one subscription; the handler is removed again
            // after the call.
            mapuninstall.Progress -= new ProgressEventHandler(mapuninstall_Progress);
            mapuninstall.Progress += new ProgressEventHandler(mapuninstall_Progress);

            mapuninstall.Mode = UnInstallMode.Select;
            mapuninstall.UnInstall(citycodes);

            mapuninstall.Progress -= new ProgressEventHandler(mapuninstall_Progress);

            return true;
        }

        private void mapuninstall_Progress(object sender, ProgressEventArgs e){
            this.lblStatus.Text = e.Msg;
            this.lblSource.Text = "";
            this.lblTarget.Text = e.MsgSub;

            // Integer share of the maximum: 3 of 8 gives 1000*3/8 = 375; results above the maximum
            // are clamped.
            int i = pbarProgress.Maximum * e.Progress / e.MaxCount;
            if (pbarProgress.Maximum < i)
            {
                i = pbarProgress.Maximum;
            }
            pbarProgress.Value = i;

			this.Invalidate();
			this.Update();
            Application.DoEvents();
        }
		/// <summary>
		/// 地図データインストール処理
		/// </summary>
		/// <returns></returns>
		private bool MapData()
		{
			
			// New collections for every run so that nothing is left over from an earlier call.
			m_CopyFilePath = new CDictionary();
			m_CopyFileByte = new CDictionary();
            m_InstallFiles = new CDictionary();

            // Needs both paths and at least one entry; otherwise it returns false before doing any
            // work.
            if (this.m_SourcePath == null || this.m_TargetPath == null || this.m_InstallList.Count < 1)
			{
				return false;
			}
			m_LogBuffer.Append(DateTime.Now);
			m_LogBuffer.Append(")\n");

			SetProgress();

			IDictionary keyname = null;
			ArrayList listname = new ArrayList();
			string poscode =null;
			CSetUpInfo citydata=null;
			int dataCDNo=0;
            // The AREA2 entry, if flagged, opens the first batch, and dataCDNo is set to 1 so
            // disc-1 entries join it.
            foreach (string key in this.m_SortedCodeList)
            {
                citydata = (m_InstallList[key] as CSetUpInfo);
                if (citydata.strTopoCityCode == AREA2 && citydata.InstallFlg)
                {

                    keyname = new System.Collections.Hashtable();
                    listname.Add(keyname);
                    dataCDNo = 1;
                    keyname.Add(key, citydata);
                    break;
                }
            }
            foreach (CSetUpInfo setup in this.m_InstallList2)
			{
				if (setup.InstallFlg)
				{
					if (setup.strTopoCityCode==AREA2) continue;
					poscode=setup.strTopoCityCode;
					// Batches break wherever DataCDNo changes between consecutive entries: with
					// AREA2 and discs 1,1,2 the batches are {AREA2,a,b} and {c}, while discs 1,2,1
					// give three batches.
					if (dataCDNo != setup.DataCDNo)
					{
						keyname = new System.Collections.Hashtable();
						listname.Add(keyname);
						dataCDNo = setup.DataCDNo;
					}
					// An entry whose code is already in the batch is not added a second time.
					if (keyname[poscode] == null)
					{
						keyname.Add(poscode,setup);
					}
				}
			}

            m_TownReNewl.SourcePath = m_SourcePath;
            m_TownReNewl.TargetPath = m_TargetPath;
            m_TownReNewl.MapIdentity = m_frmSetUp.IniFileMgr.MapIdentity;
            m_TownReNewl.DataGroupIdentity = m_frmSetUp.IniFileMgr.DataGroupIdentity;
            m_TownReNewl.CreateIndexMapInfoR(Path.Combine(this.m_TargetPath, MAPINFOR_MDB));
            // When the town renewal applies, the first batch is rebuilt from AREA2 and the
            // renewal's city list, and the listed cities are uninstalled before copying starts.
            if (m_TownReNewl.CheckMapIdentity() && m_TownReNewl.RewNewalTown(this.m_InstallList2))
            {
                keyname = listname[0] as IDictionary;
                keyname.Clear();
                citydata = (m_InstallList[AREA2] as CSetUpInfo);
                if (citydata != null && citydata.strTopoCityCode==AREA2 && citydata.InstallFlg)
                {
                    keyname.Add(AREA2, citydata);
                }
                if (m_TownReNewl.IsInstall)
                {
                    int num = 0;
                    foreach (string key in m_TownReNewl.InstallCityCodeList)
                    {
                        // Each renewal city gets a new CSetUpInfo built from its code and a
                        // running number.
                        keyname.Add(key, new CSetUpInfo(num,key,key));
                        num++;
                    }
                }

                if (m_TownReNewl.IsUnInstall)
                {
                    MapUnInstall(m_TownReNewl.UnInstallCityCodeList, this.m_TargetPath);
                }
            }
            SetProgress();

			// The caller's collection is kept here and restored at the end, because the loop
			// replaces m_InstallList with each batch.
			keyname = m_InstallList;
            for (int num1 = 0; num1 < listname.Count; num1++)
            {
                m_InstallList = listname[num1] as IDictionary;
                // Batches after the first prompt for their disc, using the first entry's disc
                // number and folder.
                if (num1 > 0)
                {
                    foreach (CSetUpInfo setup in m_InstallList.Values)
                    {
                        CheckMapFile(setup.DataCDNo, setup.strTopoCityCode);
                        break;
                    }
                }

                this.lblStatus.Text = "インストール情報取得中";
                if (this.CreateInstallMapInfo())
			{
				//地図インストール情報の作成
				m_SumTotalByte = 0;
				pbarProgress.Value = 0;
				foreach(CSetUpInfo setup in m_InstallList.Values )
				{
					// Files are queued city by city with a per-city byte total; the MAPTEMP flag
					// is reset so each city queues its own folder.
					if (setup.InstallFlg)
					{
						//エリアファイル優先
                        if (m_CopyFileByte[setup.strTopoCityCode] != null)
                        {
                            m_ByteValue = (long)m_CopyFileByte[setup.strTopoCityCode];
                            m_SumByte = 0;
                            m_bMapTempCopyFlg = false;

                            CDictionary InstallLayerInfo = (CDictionary)m_CopyFilePath[setup.strTopoCityCode];
                            foreach (CDictionary info in InstallLayerInfo.Values)
                            {
                                this.CopyFile(info["FullName"].ToString(), setup.strTopoCityCode, Convert.ToInt64(info["Size"]));
                            }
                            // Shows the gauge full for the finished city, then resets it for the
                            // next.
                            pbarProgress.Value = pbarProgress.Maximum;
                            pbarProgress.Value = 0;
                            m_ByteValue = 0;
                        }
					}
				}
				m_LogBuffer.Append("●地図データインストール情報取得完了(");
				m_LogBuffer.Append(DateTime.Now);
				m_LogBuffer.Append(")\n");
				m_LogBuffer.Append("●地図データファイルコピー作業開始(");
				m_LogBuffer.Append(DateTime.Now);
				m_LogBuffer.Append(")\n");

				//地図本体へのコピー処理
				this.lblStatus.Text = "ファイルコピー作業中";
				lblSource.Text = null;
				lblTarget.Text = null;
				lblSource.Refresh();
				lblTarget.Refresh();
                // All copies queued for the batch are performed here, before the attribute pass,
                // which needs the files to exist.
                this.ShellCopy();
                m_LogBuffer.Append("●地図データファイルコピー作業完了(");
				m_LogBuffer.Append(DateTime.Now);
				m_LogBuffer.Append(")\n");
				this.lblStatus.Text = "ファイルコピー作業完了";
			}
			
			m_LogBuffer.Append("●地図データファイル属性変更開始(");
			m_LogBuffer.Append(DateTime.Now);
			m_LogBuffer.Append(")\n");

			//属性の変更
			this.lblStatus.Text = "地図データファイル属性変更中";
			m_SumTotalByte = 0;
			this.pbarProgress.Value = 0;
			// Second pass over the same lists clears read-only attributes on the copied files and
			// MAPTEMP trees.
			foreach(CSetUpInfo SetUpInfo in m_InstallList.Values )
			{
				if (SetUpInfo.InstallFlg)
				{
					CDictionary InstallLayerInfo=(CDictionary)m_CopyFilePath[SetUpInfo.strTopoCityCode];
					
                    //エリアファイル優先
                    if (m_CopyFileByte[SetUpInfo.strTopoCityCode] != null)
                    {
                            m_ByteValue = (long)m_CopyFileByte[SetUpInfo.strTopoCityCode];
                            m_SumByte = 0;
                            m_bMapTempCopyFlg = false;
                            foreach (CDictionary info in InstallLayerInfo.Values)
                            {
                                this.FileAttri(info["FullName"].ToString(), SetUpInfo.strTopoCityCode, Convert.ToInt64(info["Size"]));
                            }
                            pbarProgress.Value = pbarProgress.Maximum;
                            pbarProgress.Value = 0;
                            m_ByteValue = 0;
                    }
				}
			}
            // Called once per batch, after its attributes have been changed.
            m_TownReNewl.Write_InstTown();

			m_LogBuffer.Append("●地図データファイル属性変更完了(");
			m_LogBuffer.Append(DateTime.Now);
			m_LogBuffer.Append(")\n");

			this.lblStatus.Text = "地図データファイル属性変更完了";

            }
			// Restores the caller's collection so InstallULayer sees every entry again, not only
			// the last batch.
			m_InstallList = keyname;
			return true;
			
		}

		/// <summary>
		/// 路線価等インストール処理
		/// </summary>
		/// <returns></returns>
		private bool UserLayer()
		{

			m_CopyFilePath = new CDictionary();
			m_CopyFileByte = new CDictionary();
            m_InstallFiles = new CDictionary();

            lblSource.Text = "";
			lblTarget.Text = "";
			lblSource.Refresh();
			lblTarget.Refresh();

			m_LogBuffer.Append("●ユーザーレイヤインストール情報取得開始(");
			m_LogBuffer.Append(DateTime.Now);
			m_LogBuffer.Append(")\n");
			this.lblStatus.Text = "インストール情報取得中";

			if (!this.CreateInstallULayInfo())
			{
				return false;
			}

			//路線価等インストール情報の作成
			m_SumTotalByte = 0;
			m_ByteValue = (long)m_CopyFileByte[ULAY_DIR];
			m_SumByte = 0;

			CDictionary InstallFile = (CDictionary)m_CopyFilePath[ULAY_DIR];
			this.pbarProgress.Value = 0;
			m_bMapTempCopyFlg = false;
			foreach (CDictionary info in InstallFile.Values)
			{
				this.CopyFile(info["FullName"].ToString(),"",Convert.ToInt64(info["Size"]));
			}

			m_LogBuffer.Append("●ユーザーレイヤインストール情報取得完了(");
			m_LogBuffer.Append(DateTime.Now);
			m_LogBuffer.Append(")\n");

			m_LogBuffer.Append("●ユーザーレイヤ地図データファイルコピー作業開始(");
			m_LogBuffer.Append(DateTime.Now);
			m_LogBuffer.Append(")\n");

			//ユーザーレイヤ本体へのコピー処理
			this.lblStatus.Text = "ファイルコピー作業中";
			lblSource.Text = null;
			lblTarget.Text = null;
			lblSource.Refresh();
			lblTarget.Refresh();
			this.ShellCopy();

			m_LogBuffer.Append("●ユーザーレイヤファイルコピー作業完了(");
			m_LogBuffer.Append(DateTime.Now);
			m_LogBuffer.Append(")\n");

			this.lblStatus.Text = "ファイルコピー作業完了";

			m_LogBuffer.Append("●ユーザーレイヤ属性変更開始(");
			m_LogBuffer.Append(DateTime.Now);
			m_LogBuffer.Append(")\n");

			//属性の変更
			this.lblStatus.Text = "ユーザーレイヤ属性変更中";
			m_SumTotalByte = 0;
			m_ByteValue = (long)m_CopyFileByte[ULAY_DIR];
			m_SumByte = 0;

			this.pbarProgress.Value = 0;
			m_bMapTempCopyFlg = false;
			foreach (CDictionary info in InstallFile.Values)
			{
				this.FileAttri(info["FullName"].ToString(), "", Convert.ToInt64(info["Size"]));
			}

			this.pbarProgress.Value = 0;
			m_ByteValue = 0;

			m_LogBuffer.Append("●ユーザーレイヤ属性変更完了(");
			m_LogBuffer.Append(DateTime.Now);
			m_LogBuffer.Append(")\n");

			this.lblStatus.Text = "ユーザーレイヤ属性変更完了";

			return true;
			
		}

		private void OutputLog()
		{
            string strPathName = Path.Combine(m_TargetAppPath, "Install.log");
            StreamWriter LogFile=new StreamWriter(strPathName,false,System.Text.Encoding.GetEncoding("SHIFT_JIS"));
			m_LogBuffer.Replace("\n","\r\n");
			LogFile.Write(m_LogBuffer.ToString());
			LogFile.Close();
			return;
		}

		#region フォームイベント
		private void frmCopyFile_Deactivate(object sender, EventArgs e)
		{
			this.Focus();
		}
		#endregion

		#endregion
		#region パブリックメソッド
		public bool RunCopyFile()
		{
            // The wait cursor stays on until the finally block restores it.
            this.Cursor = Cursors.WaitCursor;
			
			try
			{
				pbarAllProgress.Value = 0;


				// The red label shows only in overwrite mode, and the log opens with the install
				// mode.
				lblMode1.Visible = m_UnconditionalMode;
				if(m_UnconditionalMode)
				{
					m_LogBuffer.Append("<上書きインストールモード(初期化)>\n");
				}
				else
				{
					m_LogBuffer.Append("<通常インストールモード>\n");
				}
				m_LogBuffer.Append(DateTime.Now);
				m_LogBuffer.Append("\n");
				// Takes the first entry's prefecture code.
				foreach(CSetUpInfo cd in m_InstallList.Values)
				{
					m_strPref = cd.strTopoCode;
					break;
				}

                // A false result from either phase returns false at once; the finally block still
                // writes the log but the form stays open.
                if (!this.MapData())
				{
					
					return false;

				}
	
				if(!this.InstallULayer())
				{
					return false;
				}
		
		
				//インストールフォルダの削除
				DirectoryInfo dir = new DirectoryInfo(m_InstallTempPath);
				// The staging folder is deleted only after both phases have read from it.
				if (dir.Exists == true)
				{
					dir.Delete(true);
					m_LogBuffer.Append("インストールフォルダ削除(");
					m_LogBuffer.Append(DateTime.Now);
					m_LogBuffer.Append(")\n");
					this.lblStatus.Text = "インストールフォルダ削除";
				}

				//最適化処理
				m_LogBuffer.Append("●データベース最適化開始(");
				m_LogBuffer.Append(DateTime.Now);
				m_LogBuffer.Append(")\n");
				this.lblStatus.Text = "データベース最適化中";
				this.SetProgress();
				// Compacts the top-level databases in the target folder when optimization is on.
				if (m_Optimization)
				{
					this.DB_Optimization();
				}
				m_LogBuffer.Append("●データベース最適化完了(");
				m_LogBuffer.Append(DateTime.Now);
				m_LogBuffer.Append(")\n");
				this.lblStatus.Text = "データベース最適化完了";
				
				m_LogBuffer.Append("●インストール作業完了(");
				m_LogBuffer.Append(DateTime.Now);
				m_LogBuffer.Append(")\n");
				this.lblStatus.Text = "インストール作業完了";
				lblSource.Text = "";
				lblTarget.Text = "";
				pbarProgress.Value = pbarProgress.Maximum;
			}
			catch(Exception e)
			{
				// Any exception is shown with its message and stack trace, plus the inner
				// exception's if there is one, logged, and turned into a false result.
				string str = "インストール作業中にエラーが発生しました。";
				str +=  "\n" + e.Message;
				str +=  "\n" + e.StackTrace;
				if (e.InnerException != null)
				{
					str +=  "\n" + e.InnerException.Message;
					str +=  "\n" + e.InnerException.StackTrace;
				}
				this.m_frmMessage.SetMessege("エラー", str);
				m_LogBuffer.Append(str);
				this.m_frmMessage.ShowDialog(this);
				return false;
			}
			finally
			{
				// Runs on every exit, so Install.log holds the run's log whether it succeeded,
				// failed or returned early.
				this.OutputLog();
				this.Cursor = Cursors.Default;
			}
			// The form closes only after a successful run.
			this.Close();
			return true;
		}

        /// <summary>
        /// 路線価等インストール処理
        /// </summary>
        private bool InstallULayer()
        {
            // Needs at least one entry, since the disc number and prefecture code come from the
            // first entries.
            if (m_InstallList.Count < 1)
            {
                return false;
            }
            this.m_InstallLayerList = new CMapIntList();

            if (m_InstallRsn)
            {
                CDBAttr.GetLayerList(DataKind.Rsn, m_InstallLayerList);
            }
            if (m_InstallSzk)
            {
                CDBAttr.GetLayerList(DataKind.Szk, m_InstallLayerList);
            }
            if (m_InstallTika)
            {
                CDBAttr.GetLayerList(DataKind.Tika, m_InstallLayerList);
            }
            // Layer 10 is always processed, whichever data kinds are selected.
            m_InstallLayerList.Add(10);

            pbarProgress.Value = 0;
            lblSource.Text = "";
            lblTarget.Text = "";
            lblSource.Refresh();
            lblTarget.Refresh();
            this.Refresh();
            Application.DoEvents();

            this.LogAdd("●ユーザーレイヤインストール開始");


            this.lblStatus.Text = "インストール情報取得中";


            //保存されている路線価等のファイルをコピーする
            foreach (CSetUpInfo SetUpInfo in m_InstallList.Values)
            {
                // Prompts once, for the first entry that names a user-layer disc.
                if (SetUpInfo.ULayCDNo > 0)
                {
                    CheckULayFile(SetUpInfo.ULayCDNo);
                    break;
                }
            }

            string strTopoCode = null;
            // The prefecture code comes from the first entry and names both the data folder and
            // the ULayer file.
            foreach (CSetUpInfo SetUpInfo in m_InstallList.Values)
            {
                strTopoCode = SetUpInfo.strTopoCode;
                break;
            }

            //インストール先の定義を取得
            string strDataFolder = Path.Combine(Path.Combine(this.m_TargetDataPath,			//データフォルダ格納場所
                "AttMdb" +			//AttMdb
                this.m_Year),		//年度
                strTopoCode);		//都道府県

            // Year is appended to AttMdb with no separator. For example, data path D, year Y and
            // prefecture 13 give D\AttMdbY\13\13ULayer.mdb.
            string strTargetPath = Path.Combine(strDataFolder,		//都道府県単位のディレクトリ
                strTopoCode + "ULayer.mdb");		//ULayer.mdb


            //インストール情報作成
            //使用しないフォルダの作成をチェック・なければ作成
            if (!System.IO.Directory.Exists(strDataFolder))
            {
                // Creates the AttMdb-plus-year prefecture folder so the template can be copied
                // into it.
                System.IO.Directory.CreateDirectory(strDataFolder);
            }


            //インストール先の定義を取得
            string strSourceFolder = this.m_SourcePath +					//データフォルダ格納場所
                       Path.DirectorySeparatorChar + ULAY_DIR +				//ATTMDB
                       Path.DirectorySeparatorChar + strTopoCode;				//都道府県

            // Media copy: S\ATTMDB\<code>\<code>ULayer.MDB.
            string strSourcePath = strSourceFolder +		//都道府県単位のディレクトリ
                Path.DirectorySeparatorChar + strTopoCode + ULAY_MDB;		//Ulayer.mdb

            // An installed ULayer.mdb is kept and updated; only a missing one is created from the
            // empty template.
            if (!File.Exists(strTargetPath))
            {
                this.lblStatus.Text = "ユーザレイヤ作成中";

                string EmptyDataPath = this.m_TargetAppPath + Path.DirectorySeparatorChar + EMPTY_ULAY_MDB;
                File.Copy(EmptyDataPath, strTargetPath);

                //システム属性の変更（読み込み専用を消去）
                SetFileAttributes(strTargetPath);

                this.LogAdd("ユーザレイヤコピー完了", strTargetPath);
            }


            Hashtable CodeLIst = new Hashtable();

            // One entry per new code: later entries with the same strNewCode are skipped, and
            // AREA2 is never added.
            foreach (CSetUpInfo setup in this.m_InstallList2)
            {
                if (setup.InstallFlg  && setup.strTopoCityCode!=AREA2 && CodeLIst[setup.strNewCode]==null)
                {
                    CodeLIst.Add(setup.strNewCode, setup);
                    this.RsnK_InstallInfo2(setup);
                }
            }


            // The local names are reversed against their roles: SourceDB opens the installed
            // ULayer.mdb and DestDB the media copy; the calls below pass them swapped, so inside
            // both callees DestDB is the installed file.
            CDBULayer SourceDB = new CDBULayer();
            CDBULayer DestDB = new CDBULayer();
            SourceDB.SetDB(strTargetPath);
            DestDB.SetDB(strSourcePath);
            SourceDB.DBConnect();
            DestDB.DBConnect();
            SourceDB.m_LogBuffer = m_LogBuffer;
            DestDB.m_LogBuffer = m_LogBuffer;
            try
            {
                // Deletion of the existing records comes first, so the later insert does not
                // duplicate what is already installed.
                this.SetProgress();

                //削除を行います
                this.DeleteULayer(CodeLIst, DestDB, SourceDB);

                //追加を行います
                this.SetProgress();

                this.InstallULayer(CodeLIst, DestDB, SourceDB);
                m_TownReNewl.MapStateUpDate_MDB_MapView();
            }
            finally
            {
                SourceDB.DBClose();
                DestDB.DBClose();
            }
            
            this.lblStatus.Text = "データベース最適化中";
            

            //最適化
            this.pbarProgress.Value = 0;
            int num1 = 1;
            // The main file counts as one step and each code as one more: with 3 codes the gauge
            // goes 250, 500, 750, 1000.
            this.pbarProgress.Value = this.pbarProgress.Maximum * num1/(CodeLIst.Count + 1);
            this.Refresh();
            if (this.m_Optimization)
            {
                this.CompactDatabase(SourceDB.TargetFullPath);

                foreach (string strPosCode in CodeLIst.Keys)
                {
                    num1++;

                    this.pbarProgress.Value = this.pbarProgress.Maximum * num1 / (CodeLIst.Count + 1);
                    this.pbarProgress.Refresh();

                    // Each city's attribute database sits beside the installed ULayer.mdb and is
                    // named <code>.mdb.
                    string path = System.IO.Path.GetDirectoryName(SourceDB.TargetFullPath);
                    path = System.IO.Path.Combine(path, strPosCode + ".mdb");

                    this.CompactDatabase(path);

                }
            }

            this.SetProgress();


            //ユーザーレイヤキャッシュの作成
            MakeULayerCache(SourceDB);

            this.LogAdd("●ユーザーレイヤインストール完了");

			return true;
		}

		/// <summary>
		/// MAPINFOR用路線価等図形インストール情報
		/// </summary>
		/// <param name="InstallInfo"></param>
		/// <returns></returns>
		private void RsnK_InstallInfo2(CSetUpInfo InstallInfo)
		{
			CDBAccess SourceDB = new CDBAccess();
			CDBAccess ADJDB = new CDBAccess();
			
			SourceDB.SetDB(m_SourcePath,CITYRECT_MDB);
			ADJDB.SetDB(m_TargetAppPath,"adjustment.mdb");

			m_SourceDB.SetDB(m_TargetPath,MAPINFOR_MDB);
			m_TargetDB.SetDB(m_TargetAppPath,RSNK_MDB);
			SourceDB.DBConnect();
			ADJDB.DBConnect();
			m_SourceDB.DBConnect();
			m_TargetDB.DBConnect();

			m_SourceDB.R_MapInstall(m_TargetDB,SourceDB,ADJDB,InstallInfo,m_Year);
			
			SourceDB.DBClose();
			ADJDB.DBClose();

			m_SourceDB.DBClose();
			m_TargetDB.DBClose();
			
			return;

		}

        /// <summary>
        /// ユーザーレイヤ更新処理
        /// </summary>
        /// <param name="CodeList"></param>
        /// <param name="SourceDB"></param>
        /// <param name="DestDB"></param>
        /// <returns></returns>
        private bool InstallULayer(IDictionary CodeList, CDBULayer SourceDB, CDBULayer DestDB)
        {
            // For each code: insert the shape records, create or refresh the attribute database,
            // copy the city folder when Szk is selected, then rewrite the attribute links with the
            // offsets from the insert.
            CDBAttr DataDB = new CDBAttr();
            string key = null;
            CSetUpInfo setup = null;
            string strDestSysFile = null;
            string strSourceSysFile = null;
            IDictionary ConvertLayer = null;
            pbarProgress.Value = 0;
            lblStatus.Text = "路線価等データをインストール中";
            lblSource.Text = SourceDB.TargetFile;
            lblTarget.Text = DestDB.TargetFile;
            lblStatus.Refresh();
            lblSource.Refresh();
            lblTarget.Refresh();
            foreach (DictionaryEntry code in CodeList)
            {
                key = (string)code.Key;
                setup = code.Value as CSetUpInfo;
                pbarProgress.Value = 0;
                pbarProgress.Refresh();
                m_LogBuffer.Append("-------------- " + setup.strNewCityName + " --------------\n");
                this.LogAdd("インストール開始");
                // The media attribute file <code>.mdb sits beside the media ULayer file; the
                // insert reads it to find the MARKS minimum link code.
                strSourceSysFile = System.IO.Path.GetDirectoryName(SourceDB.TargetFullPath);
                strSourceSysFile = System.IO.Path.Combine(strSourceSysFile, key + ".mdb");

                //１ユーザーレイヤ本体のデータをインストール元ファイルにコピーを行います。
                DataDB.SetDB(strSourceSysFile);
                DataDB.DBConnect();
                try
                {
                    // ConvertLayer receives, for each installed layer, the link-code offset of
                    // each figure type; the link rewrite below uses it.
                    this.InstallULayerData(setup, SourceDB, DestDB, DataDB,out ConvertLayer);
                }
                finally
                {
                    DataDB.DBClose();
                }

                //２．属性データをインストール先にコピーします
                strDestSysFile = System.IO.Path.GetDirectoryName(DestDB.TargetFullPath);
                // Installed attribute file for the same code, beside the installed ULayer.mdb.
                strDestSysFile = System.IO.Path.Combine(strDestSysFile, key + ".mdb");

                lblStatus.Text = "属性データをインストール中";
                lblSource.Text = DataDB.TargetFullPath;
                lblTarget.Text = strDestSysFile;
                lblStatus.Refresh();
                lblSource.Refresh();
                lblTarget.Refresh();
                //１．インストール元データを元に属性データをコピーします
                if (!System.IO.File.Exists(strDestSysFile))
                {
                    // A new attribute file is a full copy of the media file, with the unselected
                    // kinds deleted afterwards.
                    System.IO.File.Copy(DataDB.TargetFullPath, strDestSysFile, true);
                    SetFileAttributes(strDestSysFile);
                    DataDB.SetDB(strDestSysFile);
                    DataDB.DBConnect();
                    //スポット,オーダー,給排水がなければ削除する
                    if (!m_InstallRsn)
                    {
                        DataDB.DeleteAttr(DataKind.Rsn);
                    }
                    if (!m_InstallSzk)
                    {
                        DataDB.DeleteAttr(DataKind.Szk);
                    }
                    if(!m_InstallTika)
                    {
                        DataDB.DeleteAttr(DataKind.Tika);
                    }
                }
                else
                {
                    //属性データを更新します
                    DataDB.SetDB(strDestSysFile);
                    // An existing file keeps its unselected kinds; each selected kind is deleted
                    // and then reinserted from the media file.
                    DataDB.DBConnect();
                    if (m_InstallRsn)
                    {
                        DataDB.DeleteAttr(DataKind.Rsn);
                        DataDB.InsertAttr(DataKind.Rsn, strSourceSysFile);
                    }
                    if (m_InstallSzk)
                    {
                        DataDB.DeleteAttr(DataKind.Szk);
                        DataDB.InsertAttr(DataKind.Szk, strSourceSysFile);
                    }
                    if (m_InstallTika)
                    {
                        DataDB.DeleteAttr(DataKind.Tika);
                        DataDB.InsertAttr(DataKind.Tika, strSourceSysFile);
                    }
                }
                this.LogAdd("属性データインストール完了", DataDB.TargetFile);

                if (m_InstallSzk)
                {
                    // Copies the city's folder of that name from beside the media ULayer file to
                    // beside the installed one.
                    this.CopyDir(System.IO.Path.Combine(SourceDB.TargetPath, key), System.IO.Path.Combine(DestDB.TargetPath, key));
                }
                pbarProgress.Value = 0;
                pbarProgress.Refresh();

                //属性データ内のリンクを変更する
                try
                {
                    // Extra date updates run only for this one value of m_Year; the fixed calls
                    // after it run for every year.
                    if (m_Year == "0052")
                    {
                        DataDB.Update_S_InvDay(key, "平成14年1月1日", "平成16年7月1日", "平成17年1月1日");
                        DataDB.Update_S_SozokDay(key, "平成16年分");
                    }
                    DataDB.UpdateHjnFlg(15);
                    DataDB.UpdateKouji(18);
                    DataDB.UpdateKouji(19);
                    DataDB.UpdateKouji(20);

                    //ユーザーレイヤー本体のリンクの付け替えを行う
                    int i = 0;
                    IDictionary LayerList = null;
                    foreach (DictionaryEntry DicEnt in ConvertLayer)
                    {
                        i = (int)DicEnt.Key;
                        LayerList = DicEnt.Value as IDictionary;
                        // Each layer advances the gauge equally: 4 layers give 250 each; with no
                        // layers the loop body, and its division, never runs.
                        pbarProgress.Value += pbarProgress.Maximum / ConvertLayer.Count;
                        pbarProgress.Refresh();
                        lblStatus.Text = setup.strNewCityName + "の" + CDBAttr.GetDataName(i) + "のデータを更新中";
                        lblSource.Text = "";
                        lblTarget.Text = "";
                        lblStatus.Refresh();
                        lblSource.Refresh();
                        lblTarget.Refresh();
                        // Only layers with a MARKS offset have their attribute links rewritten,
                        // using that offset.
                        if (LayerList[UFigureType.MARKS] != null)
                        {
                            DataDB.ConvertLinkCode(CDBAttr.GetTableName(i), (int)LayerList[UFigureType.MARKS]);
                            this.LogAdd("[" + CDBAttr.GetTableName(i) + "] 更新完了");
                        }
                    }
                }
                finally
                {
                    DataDB.DBClose();
                }
                this.LogAdd("インストール完了");
            }
            
            return true;
        }

		private bool InstallULayerData(CSetUpInfo SetUpInfo ,CDBULayer SourceDB,CDBULayer DestDB,CDBAttr AttrDB,out IDictionary ConvertLayerList)
		{
			
			UFigureType [] figures=null;
			string strTableName="";
			string strLyrTableName="";
			// The new code must be numeric; int.Parse throws otherwise.
			int nPosCode=int.Parse(SetUpInfo.strNewCode);
			int nSourceMaxCode=0;
			int nSourceMinCode=0;
			int nAddCode=0;
			IDictionary convertList=null;

			ConvertLayerList = new Hashtable();

			// Every installed layer advances the gauge, even one with no figure types, which is
			// skipped right after.
			foreach (int nLyrNo in this.m_InstallLayerList)
			{
				//リンクを出力するので
				DestDB.DBClose();
				DestDB.DBConnect();

				this.pbarProgress.Value += this.pbarProgress.Maximum/this.m_InstallLayerList.Count;
				this.pbarProgress.Refresh();
				figures=CDBAttr.GetInstallFigure(nLyrNo);
				if (figures == null) continue;
				this.lblStatus.Text = SetUpInfo.strNewCityName + "の"+CDBAttr.GetDataName(nLyrNo)+"のデータをインストール中";
				this.lblSource.Text = SourceDB.TargetFullPath;
				this.lblTarget.Text = DestDB.TargetFullPath;
				this.lblStatus.Refresh();
				this.lblSource.Refresh();
				this.lblTarget.Refresh();

				//リンクコードの差を登録テーブルごとにチェックします
				//ポリゴンは（面）と（面_PT）があるので、大きい面の方が、リンクの倍増数は大きくなる
				//リンク倍増数はレイヤ情報テーブルに戻して更新処理用に用います

				convertList = new Hashtable();
				// All offsets are computed before any insert, because inserting raises the
				// target's largest code and the MARKS insert takes the whole offset table.
				foreach (UFigureType type in figures)
				{
					DestDB.GetTableName(nLyrNo,type,out strTableName,out strLyrTableName);
					//追加先の最大リンクコードの取得
					nSourceMaxCode = DestDB.GetMaxLinkCode(strTableName);
					
					// The MARKS minimum comes from the attribute database; other types take the
					// smallest code of this city in the media ULayer.
					if (type == UFigureType.MARKS)
					{
						nSourceMinCode = AttrDB.GetMinLinkCode(nLyrNo);
					}
					else
					{
						//ソース側の子の最小リンクコードの取得
						//地名等はエリアの有無によりかわってしまうので。。。
						nSourceMinCode = SourceDB.GetMinLinkCode(strTableName,nPosCode);

					}
					//リンク増加数の算出
					nAddCode = nSourceMaxCode - nSourceMinCode + 1;
					//レイヤ倍増情報テーブルに出力
					convertList.Add(type,nAddCode);
				}
				// Offset = target max - source min + 1: with a target max of 500 and a source min
				// of 1 it is 500, and 1 + 500 = 501 lies just above 500.
				ConvertLayerList.Add(nLyrNo,convertList);
				foreach (UFigureType type in figures)
				{

					DestDB.GetTableName(nLyrNo,type,out strTableName,out strLyrTableName);
					nAddCode = (int)convertList[type];
					// Rectangles and polygons insert their main rows and then their point rows;
					// MARKS inserts groups and then elements; other types insert one table.
					switch(type)
					{
						case UFigureType.RECTANGLE:
						case UFigureType.POLYGON:

							SourceDB.ULayerInsert(strTableName,type,nPosCode, nAddCode, DestDB);
							
							SourceDB.ULayerInsertPT(strTableName,strLyrTableName,nPosCode, nAddCode, DestDB);
							break;
						case UFigureType.MARKS:

							SourceDB.ULayerInsertGroup(nLyrNo, strTableName, nAddCode, DestDB,AttrDB.TargetFullPath);

							SourceDB.ULayerInsertGroupEL(nLyrNo, strLyrTableName, convertList, DestDB,AttrDB.TargetFullPath);

							break;
						default:

							SourceDB.ULayerInsert(strTableName,type,nPosCode, nAddCode, DestDB);
							break;
					}

					this.LogAdd("レイヤ"+(nLyrNo.ToString())+"["+(type.ToString())+"]"+"インストール完了");
				}
				// Layer 15 gets an extra flag update on a fresh connection after its inserts.
				if (nLyrNo == 15)
				{
					DestDB.DBClose();
					DestDB.DBConnect();
					DestDB.UpdateHjnFlg(15);
				}
			}

			return true;

		}

		/// <summary>
		/// 書き込み先の路線価等の図形と属性を削除する
		/// </summary>
		/// <param name="CodeList"></param>
		/// <param name="SourceDB"></param>
		/// <param name="DestDB"></param>
		private void DeleteULayer(IDictionary CodeList, CDBULayer SourceDB, CDBULayer DestDB)
		{
			UFigureType [] figures=null;
			string strTableName="";
			string strLyrTableName="";
			int nPosCode=0;
			string strSysPathName="";
			string key=null;
			CSetUpInfo setup=null;

			lblStatus.Text = "既存の路線価等データを削除中";
			lblStatus.Refresh();
			lblSource.Refresh();
			lblTarget.Refresh();
			// Clears every layer's records for each code before InstallULayer(IDictionary, …)
			// inserts them again.
			foreach (DictionaryEntry code in CodeList)
			{
				key=(string)code.Key;
				setup=code.Value as CSetUpInfo;
				strSysPathName=System.IO.Path.GetDirectoryName(DestDB.TargetFullPath);
				strSysPathName=System.IO.Path.Combine(strSysPathName,key+".mdb");

				lblTarget.Text = setup.strNewCityName+ "のデータを削除中";
				lblTarget.Refresh();
				lblSource.Refresh();
				this.pbarProgress.Value = 0;
				this.pbarProgress.Refresh();
				// The code must be numeric, as in the insert.
				nPosCode=int.Parse(key);
				foreach (int nLyrNo in m_InstallLayerList)
				{
					this.pbarProgress.Value += this.pbarProgress.Maximum/this.m_InstallLayerList.Count;
					this.pbarProgress.Refresh();

					figures=CDBAttr.GetInstallFigure(nLyrNo);
					if (figures == null) continue;
					foreach (UFigureType type in figures)
					{
						DestDB.GetTableName(nLyrNo,type,out strTableName,out strLyrTableName);
						switch(type)
						{
							case UFigureType.RECTANGLE:
							case UFigureType.POLYGON:
								DestDB.ULayerDeletePT(strTableName,strLyrTableName,nPosCode);
								break;
							case UFigureType.MARKS:
								// MARKS elements are deleted with the installed <code>.mdb path
								// rather than with the numeric code.
								DestDB.ULayerDeleteEL(nLyrNo,strTableName,strLyrTableName,strSysPathName);
								break;
							default:
								DestDB.ULayerDelete(strTableName,nPosCode);
								break;
						}
					}
				}
			}
			this.LogAdd("データ削除完了");
			
			return;
		}

		/// <summary>
		/// ユーザーレイヤキャッシュの作成
		/// </summary>
		private void MakeULayerCache(CDBULayer DestDB)
		{
			CMapCommonInfoSV MapCommonInfo=new CMapCommonInfoSV();

			string strTargetUserPath=System.IO.Path.GetDirectoryName(DestDB.TargetFullPath);
			// Without UlayerVer.dat in the startup folder, or without the installed database, no
			// cache is built.
			string strULayerVerPath=System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath,ULAYER_VER_FILE);

			//ULAYER_VER_FILE=UlayerVer.datファイルがなければ処理を終了する
			if (!(System.IO.File.Exists(strULayerVerPath))) return;

			this.pbarProgress.Value = 0;
			this.lblStatus.Text = "";
			this.lblSource.Text = "";
			this.lblTarget.Text = "";
			this.Refresh();

			if (!System.IO.File.Exists(DestDB.TargetFullPath)) return;

			MapCommonInfo.ConnectULayer = DestDB.StrCon;
			// The cache goes to a MapTemp folder beside the installed ULayer.mdb.
			MapCommonInfo.MapTempPath = strTargetUserPath+System.IO.Path.DirectorySeparatorChar+"MapTemp";

			m_MIUpdateInfo = new CMIUpdateInfo(System.Windows.Forms.Application.StartupPath,MapCommonInfo);
			// The handler drives the sub gauge from cache events; it is attached each time this
			// method runs.
			m_MIUpdateInfo.MakeCache += new MakeCacheEventHandler(m_MIUpdateInfo_MakeCache);

			//MIUPDATE用データの容量の確認
			MIUpdateMode updatemode;
			updatemode= MIUpdateMode.GetSize;
			// The size pass runs before the mesh rows are inserted, and the layer pass runs after,
			// limited to the installed layers.
			m_MIUpdateInfo.MapUpdate(updatemode);
			
			//座標系、メッシュ情報の挿入
			this.InsertULayerMesh(DestDB);

			//レイヤ指定のキャッシュの作成
			updatemode= MIUpdateMode.Layer;
			m_MIUpdateInfo.MakeULayerCache=true;
			m_MIUpdateInfo.ULayerCacheList = this.m_InstallLayerList;
			m_MIUpdateInfo.MapUpdate(updatemode);
			
			this.LogAdd("キャッシュ作成完了");

			return;

		}

		/// <summary>
		/// ユーザーレイヤメッシュ情報挿入処理
		/// </summary>
		private void InsertULayerMesh(CDBULayer DestDB)
		{
			// Reopens the connection for the insert and always closes it again, so DestDB is
			// closed on return.
			DestDB.DBClose();
			DestDB.DBConnect();

			try
			{
				DestDB.InsertULayerMesh(DestDB);
			}
			finally
			{
				DestDB.DBClose();
			}
		}

		private bool ExistsDataGroup()
		{
			bool flag=false;

			// False when RsnK.MDB is absent; otherwise true when GetGroupCount reports at least
			// one group.
			string strMAPINFORPath = System.IO.Path.Combine(this.m_TargetAppPath, RSNK_MDB);
				
			if (!System.IO.File.Exists(strMAPINFORPath))
			{
				return false;
			}

			m_TargetDB.SetDB(m_TargetAppPath,RSNK_MDB);
			m_TargetDB.DBConnect();

			
			try
			{
				//都県コードを検索・・都県単体データがあるかを調べる。
				int num = m_TargetDB.GetGroupCount();
				if (num > 0)
				{
					flag = true;
				}
			}
			finally
			{
				m_TargetDB.DBClose();
			}
			return flag;
		}

		private void m_MIUpdateInfo_MakeCache(object sender, MakeCacheEventArgs e)
		{
			// A new layer number resets the pass count and reloads the layer's figure count;
			// Progress 1 within the same layer starts another pass.
			if (m_MakeCacheLayer != e.LayerNo)
			{
				m_MakeCacheLayer = e.LayerNo;
				lblStatus.Text = CDBAttr.GetDataName(e.LayerNo)+ "のデータを初期化中";
				lblStatus.Refresh();
				m_CacheCnt=1;
                m_FigureCnt = CDBAttr.GetFigureCount(e.LayerNo); 
			}
			else
			{
				if(e.Progress==1) m_CacheCnt++;
			}
			// Updates only every 10th event when MaxCnt is below 1000 and every 100th otherwise,
			// which limits repaint cost.
			int nLimit=100;
			if (e.MaxCnt < 1000)
			{
				nLimit = 10;
			}
			if((e.Progress % nLimit) == 0)
			{
				// Completed passes plus the share of the current one: 4 figures, pass 2, 50 of 100
				// gives 1000*1/4 + 250*0.5 = 375; larger results are clamped.
				int value = (int)((double)(pbarProgress.Maximum) * (double)(m_CacheCnt-1)/(double)(this.m_FigureCnt))+ 
					(int)((double)pbarProgress.Maximum/(double)(this.m_FigureCnt)*((double)e.Progress/(double)e.MaxCnt));
				if (value <= pbarProgress.Maximum)
				{
					pbarProgress.Value = value;

				}
				else
				{
					pbarProgress.Value = pbarProgress.Maximum;
				}
				pbarProgress.Refresh();
				this.lblStatus.Refresh();
				Application.DoEvents();
			}

		}

		/// <summary>
		/// Log line followed by the current time in parentheses; the overload below puts the given
		/// detail there instead.
		/// </summary>
		private void LogAdd(string strLog)
		{
			m_LogBuffer.Append(strLog);
			m_LogBuffer.Append("(");
			m_LogBuffer.Append(DateTime.Now);
			m_LogBuffer.Append(")");
			m_LogBuffer.Append("\n");
		}
		private void LogAdd(string strLog,string strSub)
		{
			m_LogBuffer.Append(strLog);
			m_LogBuffer.Append("(");
			m_LogBuffer.Append(strSub);
			m_LogBuffer.Append(")");
			m_LogBuffer.Append("\n");
		}
		/// <summary>
		/// Same compaction as DB_Optimization for one file: D\13101.mdb is moved to
		/// D\Temp13101.mdb, compacted back to D\13101.mdb, and the Temp file deleted.
		/// </summary>
		private void CompactDatabase(string sPath)
		{
            string strFolder = System.IO.Path.GetDirectoryName(sPath);
			string strQueryName =System.IO.Path.GetFileName(sPath);
            string strOutFileName = "Temp" + strQueryName;

			//インストールパス
            string strTargetPath = strFolder + System.IO.Path.DirectorySeparatorChar + strQueryName;
			//最適化コピー先
            string strQueryPath = strFolder + System.IO.Path.DirectorySeparatorChar + strOutFileName;

            JRO.JetEngine CompactDatabase = new JetEngineClass();
            System.IO.File.Move(strTargetPath, strQueryPath);

            string strSourceCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strQueryPath;
            string strDestCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strTargetPath;

            m_LogBuffer.Append("DB最適化(");
            m_LogBuffer.Append(strTargetPath);
            m_LogBuffer.Append(")\n");
            lblSource.Text = strQueryPath;
            lblTarget.Text = strTargetPath;
            lblSource.Refresh();
            lblTarget.Refresh();

            CompactDatabase.CompactDatabase(strSourceCon, strDestCon);
            System.IO.File.Delete(strQueryPath);

		}

        /// <summary>
        /// ディレクトリのコピー
        /// </summary>
        /// <param name="SourceDir"></param>
        /// <param name="DestDir"></param>
        private void CopyDir(string SourceDir, string DestDir)
        {
            // Copies recursively, overwriting existing files and clearing read-only on each; a
            // missing source folder does nothing.
            string strDestFile = null;
            //コピー元のディレクトリがなければ抜けます。
            if (!(System.IO.Directory.Exists(SourceDir))) return;

            //コピー先のディレクトリがなければ作成する
            if (!(System.IO.Directory.Exists(DestDir)))
            {
                System.IO.Directory.CreateDirectory(DestDir);
            }

            //ファイルのコピー
            foreach (string FromFile in System.IO.Directory.GetFiles(SourceDir))
            {
                strDestFile = System.IO.Path.Combine(DestDir, System.IO.Path.GetFileName(FromFile));
                lblSource.Text = FromFile;
                lblTarget.Text = strDestFile;

                lblSource.Refresh();
                lblTarget.Refresh();

                System.IO.File.Copy(FromFile, strDestFile, true);
                SetFileAttributes(strDestFile);
           }

            //ディレクトリのコピー（再帰を使用）
            foreach (string FromDir in System.IO.Directory.GetDirectories(SourceDir))
            {
                this.CopyDir(FromDir, System.IO.Path.Combine(DestDir, System.IO.Path.GetFileName(FromDir)));
            }
        }
		private void SetFileAttributes(string FileName)
		{
			if(!(System.IO.File.Exists(FileName))) return;
            // OR then XOR clears the bit whether it was set or not: Archive|ReadOnly becomes
            // Archive, and Archive stays Archive.
            System.IO.FileAttributes attri = System.IO.File.GetAttributes(FileName);
			
			//読み取り専用属性をはずす
            attri = (attri | System.IO.FileAttributes.ReadOnly) ^ System.IO.FileAttributes.ReadOnly;
            System.IO.File.SetAttributes(FileName, attri);
		}

		public bool Optimization
		{
			get
			{
				return this.m_Optimization;
			}
			set
			{
				this.m_Optimization=value;
			}

		}

		/// <summary>
		/// コピー元パス
		/// </summary>
		public string SourcePath
		{
			set
			{
				m_SourcePath = value;
			}
			get
			{
				return m_SourcePath;
			}
		}

		/// <summary>
		/// インストール先パス
		/// </summary>
		public string TargetPath
		{
			set
			{
				m_TargetPath = value;
				// Setting the target also fixes the staging folder, so TargetPath must be set
				// before RunCopyFile.
				m_InstallTempPath = Path.Combine(m_TargetPath, "InstallTemp");
			}
			get
			{
				return m_TargetPath;
			}
		}

		/// <summary>
		/// インストール先データパス
		/// </summary>
		public string TargetDataPath
		{
			set
			{
				m_TargetDataPath = value;
			}
			get
			{
				return m_TargetDataPath;
			}
		}

		/// <summary>
		/// インストール先アプリパス
		/// </summary>
		public string TargetAppPath
		{
			set
			{
				m_TargetAppPath = value;
			}
			get
			{
				return m_TargetAppPath;
			}
		}

		/// <summary>
		/// インストール情報
		/// </summary>
		public IDictionary InstallList
		{
			set
			{
				// Write-only; MapData swaps this field per batch and restores the same reference
				// afterwards.
				m_InstallList = value;
			}
		}

		/// <summary>
		/// 上書きインストールモード判別
		/// </summary>
		public bool UnconditionalMode
		{
			// Also read by GetInfo, ReadyInstall and CreateInstallULayInfo, so set it before
			// RunCopyFile.
			set
			{
				m_UnconditionalMode = value;
			}
		}

		/// <summary>
		/// 都道府県コード
		/// </summary>
		public string TopoCode
		{
			set
			{
				this.m_TopoCode = value;
			}
		}

		/// <summary>
		/// 都道府県名
		/// </summary>
		public string TopoName
		{
			set
			{
				this.m_TopoName = value;
			}
		}

		/// <summary>
		/// 更新対象ソートコード
		/// </summary>
		public System.Collections.ArrayList SortedCodeList
		{
			set
			{
				this.m_SortedCodeList = value;
			}
			get
			{
				return m_SortedCodeList;
			}
		}

		/// <summary>
		/// 年度
		/// </summary>
		public string Year
		{
			set
			{
				m_Year = value;
			}
			get
			{
				return m_Year;
			}
		}

		/// <summary>
		/// スポット更新フラグ
		/// </summary>
		public bool InstallRsn
		{
			set
			{
				m_InstallRsn = value;
			}
			get
			{
				return m_InstallRsn;
			}
		}

		/// <summary>
		/// オーダー更新フラグ
		/// </summary>
		public bool InstallSzk
		{
			set
			{
				m_InstallSzk = value;
			}
			get
			{
				return m_InstallSzk;
			}
		}

		/// <summary>
		/// 給排水更新フラグ
		/// </summary>
		public bool InstallTika
		{
			set
			{
				m_InstallTika = value;
			}
			get
			{
				return m_InstallTika;
			}
		}

        /// <summary>
        /// Order matters: MapData groups consecutive entries by disc number, and InstallULayer
        /// keeps the first entry for each new code.
        /// </summary>
        public System.Collections.ArrayList InstallList2
        {
            set
            {
                m_InstallList2 = value;
            }
            get
            {
                return m_InstallList2;
            }
		}

		#endregion
    }

}
