/*
 * Splash form and program entry point. Main refuses to start while another copy, or another app
 * holding the shared named mutex, is running; it may run a one-off update tool, then runs this
 * form. On load the form checks that the key database exists and has AttMdb rows, then a timer
 * opens the password form, which calls ShowMain back. ShowMain picks the city if needed, builds
 * the map cache, initializes the main form created in the constructor, and hides this form behind
 * it.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

namespace Rsn.UIForm
{
	/// <summary>
	/// 起動開始画面（ダイアログ）
	/// </summary>
	public class frmStart : System.Windows.Forms.Form
	{
		
		#region フィールド変数

		// 画像ファイル
		private const string IMG_FILE = "Rsn_Sim.jpg";


		// フォームクラスにおけるフィールド変数

		private frmMain m_frmMain = null;		// frmMain
		private frmPassWord m_frmPassWord;		// frmPassword
		private string  m_strPath;              // 起動パス
		private bool m_bInit;					// Init完了フラグ
		/// <summary>
		/// Static, so the mutex stays referenced and owned for the whole life of the process.
		/// </summary>
		private static Mutex	m_mx;				// 二重起動防止用Mutextクラス

		private static Mutex m_mxCommon;
		#endregion		
		private System.Windows.Forms.PictureBox picOpen;
		private System.Windows.Forms.Timer tmrStart;
		private System.ComponentModel.IContainer components;

		#region 初期化と終了

		// ***********************************
		//  コンストラクタ
		// ***********************************
		public frmStart()
		{;
			// アプリケーションの初期化
			InitializeComponent();
			AutoScaleBaseSize = new Size(5, 12);

			string imgPath = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + IMG_FILE;
			if (File.Exists(imgPath))
			{
				picOpen.Image = new Bitmap(imgPath);
			}
			m_bInit = false;

			// Created up front so MainForm can return it before ShowMain runs.
			m_frmMain = new frmMain();

			ShowInTaskbar = true;
		}

		// ***********************************
		//  Disposeメソッドのオーバーライド
		// ***********************************
		protected override void Dispose(bool disposing)
		{
			// The main form is disposed here whether or not disposing is true.
			if(m_frmMain!=null)
			{
				m_frmMain.Dispose();
				m_frmMain = null;
			}

			if( disposing )
			{
				if( components != null ) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion
		
		#region メインエントリ
		// ***********************************
		//  アプリケーションのメインエントリポイント
        // ***********************************
		[STAThread]
		private static void Main()
		{
			try
			{

				// ***************************
				//   二重起動チェック
				// ***************************

                m_mx = new Mutex(false, Application.ProductName);
                // A zero timeout only tests ownership; if another process holds the mutex named
                // after the product, start-up stops.
                if (!m_mx.WaitOne(0, false))
				{
					MessageBox.Show("システムの二重起動は許可されていません！", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

                //路線価amc固有名称を使用しているかをチェックする
                if (CheckRenTools())
                {
                    MessageBox.Show("他の路線価アプリケーションが起動しています。\n併用して起動はできません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                CRsnCommon.RsnK_VersionUp();

				// ***************************
				//   MainFormの作成
				// ***************************
				Thread.CurrentThread.Priority = ThreadPriority.Highest;

				//スレッド例外処理を定義する
				Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(ThreadException);
                

                // The update tool runs only when Checked.txt is absent and the tool exists, and
                // start-up waits for it to exit.
                string strFile = System.IO.Path.Combine(Application.StartupPath, "Checked.txt");
                if (!File.Exists(strFile))
                {
                    strFile = System.IO.Path.Combine(Application.StartupPath, "UpdateCityRect.exe");
                    if (File.Exists(strFile))
                    {
                        Process PID = Process.Start(strFile);
                        PID.WaitForExit();
                    }
                }

                Application.Run(new frmStart());
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

        // 固有名称でRenToolを確認。排他制御。
        private static bool CheckRenTools()
        {
            m_mxCommon = new Mutex(false, "RsnApp");
            // Returns true when another process already owns the RsnApp mutex; otherwise this
            // process now owns it.
            return (!m_mxCommon.WaitOne(0, false) ? true : false);
        }


		#endregion

		#region Windows フォーム デザイナで生成されたコード 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmStart));
			this.picOpen = new System.Windows.Forms.PictureBox();
			this.tmrStart = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// picOpen
			// 
			this.picOpen.Cursor = System.Windows.Forms.Cursors.Default;
			this.picOpen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picOpen.Location = new System.Drawing.Point(0, 0);
			this.picOpen.Name = "picOpen";
			this.picOpen.Size = new System.Drawing.Size(708, 488);
			this.picOpen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picOpen.TabIndex = 1;
			this.picOpen.TabStop = false;
			// 
			// tmrStart
			// 
			this.tmrStart.Tick += new System.EventHandler(this.tmrStart_Tick);
			// 
			// frmStart
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(708, 488);
			this.Controls.Add(this.picOpen);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmStart";
			this.ShowInTaskbar = false;
			this.Text = "固定資産税路線価等業務管理システム";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.frmStart_Load);
			this.ResumeLayout(false);

		}
		#endregion		

		private void frmStart_Load(object sender, System.EventArgs e)
		{
			// The INI Path entry names the folder that holds RsnK.MDB.
			string sKeyPath = CRsnCommon.GetPrivateProfileString( "SET", "Path", "ROSEN.INI");
			sKeyPath = System.IO.Path.Combine(sKeyPath, "RsnK.MDB");
			if(File.Exists(sKeyPath))
			{
				// DB内のAttMdbテーブルからデータを取得

				sKeyPath =
					"Provider=Microsoft.Jet.OLEDB.4.0;"
					+ "Persist Security Info=False;"
					+ "Data Source="
					+ sKeyPath;

				OleDbConnection cn = new OleDbConnection(sKeyPath);
				cn.Open();
				OleDbCommand cmd = cn.CreateCommand();
				try
				{
					cmd.CommandText = "SELECT COUNT(*) FROM AttMdb";
					int intCnt = (int)cmd.ExecuteScalar();

					// An empty AttMdb table means no data is installed, so the form closes before
					// the timer is started.
					if (intCnt < 1)
					{
						MessageBox.Show("データがインストールされていません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
						this.Close();
						return;
					}
				}
				finally
				{
					cmd.Dispose();

					cn.Close();
					cn.Dispose();
				}
			}else
			{
				MessageBox.Show("初期化に失敗しました。路線管理データベースファイルが見つかりません。" , "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.Close();
				return;
			}
			
			// Starting the timer defers the password form until load has finished and the splash
			// is showing.
			tmrStart.Enabled = true;

		}

		private void tmrStart_Tick(object sender, System.EventArgs e)
		{
			m_frmPassWord = new frmPassWord(this);
			m_frmPassWord.Owner = this;
			m_frmPassWord.Show();
			m_frmPassWord.Select();
			// Disabling the timer makes the tick one-shot, so only one password form opens.
			tmrStart.Enabled = false;
		}

		//スレッド例外処理を行うメソッド
		private static void ThreadException(Object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			CRsnCommon.ShowErrMessage(e.Exception);
		}

        public frmMain MainForm
        {
            get
            {
                return m_frmMain;
            }
        }
		//frmPasswordからコールされるメソッド
		public void ShowMain()
		{
			m_frmPassWord.Close();			

			// 対象地域の指定（自動認識に失敗したらここまで来る）
			if(!CRsnCommon.CheckIsEditCity())
			{
				// Reached only when automatic city detection failed; the modal dialog lets the
				// user pick the area.
				frmSelectMap frmSelM;
				frmSelM = new frmSelectMap();
				frmSelM.ShowDialog( this ); 
				frmSelM.Dispose();
			}
			//Cacheの作成
            try
            {
                CRsnCommon.Sozoku_Bitmap2006(this);
                // Runs StartULayer and then Start, and is closed and disposed before
                // m_frmMain.Initialize.
                frmMakeCache frmMkCs = new frmMakeCache();
                frmMkCs.Owner = this;
                frmMkCs.StartULayer();
                frmMkCs.Start();
                frmMkCs.Close();
			
                frmMkCs.Dispose();
				
				//メインフォームの初期化
				m_frmMain.Initialize();

			}
			catch(Exception ex)
			{
				MessageBox.Show("初期化に失敗しました。\n" + ex.Message, "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.Close();
			}

			if (picOpen.Image != null)
			{
				// The splash image is released before the main form appears.
				picOpen.Image.Dispose();
				picOpen.Image = null;
			}

			//メインフォームの表示
			if (m_frmMain != null)
			{
				m_frmMain.Show();
				this.Hide();
				m_frmMain.Select();
			}
		}
	}
}
