/*
 * Starts the application: Main blocks duplicate launches with named mutexes, may run an external
 * update program, and then shows a borderless splash form. A short timer on the splash form drives
 * the startup. It initializes the map environment, reloads the saved city settings, and then opens
 * either the environment setup (password, then display settings) or the main window frmTop. The
 * splash form's Closing handler cancels every close unless DialogResult is OK, so the form is
 * mostly hidden rather than closed. frmNoCity is a small centered notice form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Rsn.UIForm;
using System.Security.Principal;
using System.IO;

namespace Rsn
{
	/// <summary>
	/// 起動画面です。
	/// </summary>
	public class frmStartView : System.Windows.Forms.Form
	{
		const string	IMG_FILE = "RsnView.jpg";

		private Rsn.UIForm.frmViewMain		m_frmViewMain;
		private frmPassWordView		m_frmPassWordView;
		/// <summary>
		/// Set to false in the constructor and never read in the code shown.
		/// </summary>
		private bool				m_bInit;
		
		/// <summary>
		/// Full-screen modal backdrop created by btnSetEnv_Click. The password and settings dialogs
		/// run from its Load handler.
		/// </summary>
		Form BackForm;
		private System.Windows.Forms.PictureBox picOpen;

		//画面小縮時バージョン
		frmSetDisp			SetDispForm;

		private CRsnCommon	m_RsnCommon;
		/// <summary>
		/// Held in static fields so the mutexes stay referenced for the whole process.
		/// </summary>
		private static System.Threading.Mutex		m_mx;
		private static System.Threading.Mutex		m_mxCommon;

		private System.Windows.Forms.Timer tmrStart;
		private System.ComponentModel.IContainer components;


		#region コンストラクタ

		public frmStartView()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			this.Text = "路線価等情報公開システムVer4.00";

			string strPath = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + IMG_FILE;
			if (File.Exists(strPath))
			{
				this.picOpen.Image = new Bitmap(strPath);
			}

			this.Closed += new EventHandler(frmStartView_Closed);
			this.Disposed += new EventHandler(frmStartView_Disposed);
			this.HandleDestroyed += new EventHandler(frmStartView_HandleDestroyed);

			m_bInit = false;

			// The Load handler enables the timer too. Setting Enabled to true again has no extra
			// effect.
			this.tmrStart.Enabled = true;

			//タスクバー上に表示します。
			this.ShowInTaskbar = true;

			//路線価全体情報
			m_frmViewMain = new frmViewMain();
			// The splash form shares the main form's CRsnCommon; the timer handler stops if it is
			// null or failed to initialize.
			m_RsnCommon = m_frmViewMain.RsnCommon;
		}
		#endregion

		#region UsedItem

		protected override void Dispose( bool disposing )
		{
			// Disposes the main form whether or not disposing is true, and clears the reference so
			// it is disposed only once.
			if(m_frmViewMain != null)
			{
				m_frmViewMain.Dispose();
				m_frmViewMain = null;
			}

			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		private static void Main() 
		{
			//二重起動の確認
			m_mx = new System.Threading.Mutex(false, System.Windows.Forms.Application.ProductName);
			// A timeout of 0 tests ownership without blocking. A second copy with the same
			// ProductName gets false and stops.
			if (!m_mx.WaitOne(0, false)) 
			{
				MessageBox.Show("システムの二重起動は許可されていません。", 
					"路線価等情報公開システムVer4.00", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
				return;
			}
			//他の路線価アプリケーションが起動しているか、共通を確認
			if (CheckRenTools())
			{
				MessageBox.Show("他の路線価アプリケーションが起動しています。\n併用して起動はできません。",
					"路線価等情報公開システムVer4.00", 
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return;
			}

			try
			{
				CRsnCommon.RsnK_VersionUp();

				string checkfile = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath,"Checked.txt");
				// If Checked.txt exists, the update program is skipped. Otherwise
				// UpdateCityRect.exe, when present, runs to completion before the splash form
				// starts.
				if (System.IO.File.Exists(checkfile) == false)
				{
					//チェック済みファイルが無ければアップデートを実行します。
					//アップデートが無ければ飛ばします。
					string updatefile = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath,"UpdateCityRect.exe");
					if (System.IO.File.Exists(updatefile))
					{
						System.Diagnostics.Process p = System.Diagnostics.Process.Start(updatefile);
						p.WaitForExit();
					}
				}

				System.Windows.Forms.Application.Run(new frmStartView());
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>
		/// 他の路線価アプリケーションが起動するかをチェックします。
		/// 拡張子で関連付けをする場所とか、他のディレクトリから実行されたときにも立ち上がらないようにします。
		/// </summary>
		/// <returns>他のアプリケーションが立ち上がっていたらTrue</returns>
		private static bool CheckRenTools()
		{     
			// This name is fixed rather than per-product, so any application using "RsnApp" blocks
			// this one, whatever folder it runs from.
			m_mxCommon = new System.Threading.Mutex(false, "RsnApp");
			return (!m_mxCommon.WaitOne(0, false));
		}

		#endregion

		#region コンポーネント デザイナで生成されたコード 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmStartView));
			this.picOpen = new System.Windows.Forms.PictureBox();
			this.tmrStart = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// picOpen
			// 
			this.picOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.picOpen.Location = new System.Drawing.Point(0, 0);
			this.picOpen.Name = "picOpen";
			this.picOpen.Size = new System.Drawing.Size(980, 576);
			this.picOpen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picOpen.TabIndex = 0;
			this.picOpen.TabStop = false;
			// 
			// tmrStart
			// 
			this.tmrStart.Interval = 5;
			this.tmrStart.Tick += new System.EventHandler(this.tmrStart_Tick);
			// 
			// frmStartView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
			this.ClientSize = new System.Drawing.Size(979, 576);
			this.Controls.Add(this.picOpen);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmStartView";
			this.ShowInTaskbar = false;
			this.Text = "frmStartView";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmStartView_Closing);
			this.Load += new System.EventHandler(this.frmStartView_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Startup sequence. The timer is switched off first so this runs once, even though the
		/// interval is 5 ms.
		/// </summary>
		private void tmrStart_Tick(object sender, System.EventArgs e)
		{
			try
			{
				this.tmrStart.Enabled = false;
				//コモンが初期化できなかったら抜けます。
				if (m_RsnCommon == null) { return; }
				if (m_RsnCommon.InitErr) { return; }

				if (InitMapEnv())
				{
					//前回ロードしたセッティングファイルから、現在の対象市区町村地図コードを作る。
					int intRet = m_RsnCommon.CheckLoadStting();
					// CheckLoadStting returns 1 when the saved group has been deleted. It returns
					// 2 when the check must also confirm that a target city is set; with no city,
					// the user goes to environment setup.
					if (intRet == 1)
					{
						MessageBox.Show("前回選択されていたグループは削除されています。\n対象市区町村を設定してください。","路線価等情報公開システムVer4.00");
						btnSetEnv_Click(null,null);
						return;
					}
					else if (intRet == 2)
					{
						//対象市区町村が「空」になっていたら環境設定画面に行かせます。
						if (CRsnCommon.CheckIsEditCity() == false)
						{
							btnSetEnv_Click(null,null);
							return;
						}
					}

					//全部チェックが通ったら
					//フレームを表示するようにします。
					frmStartButton frm = new Rsn.UIForm.frmStartButton();
					DialogResult resStart = frm.ShowDialog();

					// In the start dialog, Abort means the user asked for environment setup. Any
					// other result still requires a target city before the main window can open.
					if (resStart == DialogResult.Abort)
					{
						btnSetEnv_Click(null,null);
					}
					else if (CRsnCommon.CheckIsEditCity() == false)
					{
						MessageBox.Show("対象市区町村が選択されていません。","路線価等情報公開システムVer4.00");
						btnSetEnv_Click(null,null);
					}
					else
					{
						btnStart_Click(null,null);
					}
				}				
			}
			catch (Exception exc)
			{
				CRsnCommon.ShowErrMessage(exc);
			}
		}

		private void frmStartView_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.Text = "路線価等情報公開システムVer4.00";

				this.tmrStart.Enabled = true;

				this.WindowState = FormWindowState.Maximized;
				return;
			}
			catch			( Exception exc )
			{
				CRsnCommon.ShowErrMessage( exc );
			}
		}

		/// <summary>
		/// 路線価全情報のプロパティ
		/// </summary>
		public frmViewMain MainForm
		{
			get { return m_frmViewMain; }
		}

		/// <summary>
		/// 表示を行う.
		/// </summary>
		public void ShowMain()
		{
		}

		/// <summary>
		/// マップ系の初期化処理
		/// </summary>
		private bool InitMapEnv()
		{
			try
			{
				// Every step must succeed before m_frmViewMain.Initialize. Any exception takes the
				// failure path, and the caller treats false as a stop.
				CRsnCommon.Sozoku_Bitmap2006(this);

				Rsn.UIForm.frmMakeCache cache = new Rsn.UIForm.frmMakeCache();
				cache.Owner = this;
				// The cache form is used only to run its StartULayer and Start steps, then closed
				// and disposed at once.
				cache.StartULayer();
				cache.Start();
				cache.Close();
				cache.Dispose();

				m_frmViewMain.Initialize();
			}
			catch (Exception ex)
			{
				MessageBox.Show("初期化に失敗しました。\n" + ex.Message,
					"路線価等情報公開システムVer4.00",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);

				// Close alone does not end the run while the Closing handler cancels it unless
				// DialogResult is OK, so ExitThread follows (Mono's Application.Exit raises Closing,
				// which that handler cancels).
				this.Close();
				Application.ExitThread();
				return false;
			}
			return true;
		}

		/// <summary>
		/// 路線価全情報を開く
		/// </summary>
		private void btnStart_Click(object sender, System.EventArgs e)
		{
			// Checked again because btnSetEnv_Click can call this directly.
			if (CRsnCommon.CheckIsEditCity() == false)
			{
				frmMessageForm frm = new frmMessageForm(this,"対象市区町村が\r\n選択されていません。");
				frm.ShowDialog();
				return;
			}

			try
			{
				m_frmViewMain.InitEnv();
			}
			catch (Exception ex)
			{
				MessageBox.Show("初期化に失敗しました。\n" + ex.Message,
					"路線価等情報公開システムVer4.00",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);

				this.Close();
				Application.ExitThread();
				return;
			}

			// Releases the splash bitmap now, since the splash form is only hidden afterwards.
			if (this.picOpen.Image != null)
			{
				this.picOpen.Image.Dispose();
				this.picOpen.Image = null;
			}

			frmTop frm1 = new Rsn.frmTop(m_frmViewMain.RsnCommon, m_frmViewMain);
			frm1.Show();
			frm1.Select();

			this.Hide();

			// frmStartView_Closing cancels this close unless DialogResult is OK. The splash form
			// then stays hidden behind frmTop rather than closed.
			this.Close();
			return;
		}

		/// <summary>
		/// フォームが閉じられたときに発生するイベント
		/// </summary>
		protected override void OnClosed( EventArgs e )
		{
			base.OnClosed(e);

		}

		/// <summary>
		/// 環境設定用の画面
		/// </summary>
		private void btnSetEnv_Click(object sender, System.EventArgs e)
		{
			BackForm = new Form();
			BackForm.WindowState = FormWindowState.Maximized;
			BackForm.FormBorderStyle = FormBorderStyle.None;
			BackForm.BackColor = Color.PaleTurquoise;
			BackForm.Load += new EventHandler(BackForm_Load);
			// ShowDialog blocks until BackForm_Load and the dialogs it opens set the backdrop's
			// DialogResult or close it.
			DialogResult diaRes = BackForm.ShowDialog();

			if(diaRes == DialogResult.Abort || diaRes == DialogResult.Cancel)
			{
				// The application exits only when setup was abandoned and there is no city to fall
				// back on. In that case EditCityCode is 0 and DispMapCodes is empty.
				if (m_RsnCommon.EditCityCode == 0 && m_RsnCommon.DispMapCodes.Count < 1)
				{
					if(m_RsnCommon!=null)	m_RsnCommon.Disconnect();
					Application.ExitThread();
					return;
				}
			}

			//戻ってきたときにフォーム出す
			this.Show();

			//次に環境設定画面が出てきます
			try
			{
				frmStartButton frm = new Rsn.UIForm.frmStartButton();
				DialogResult resStart = frm.ShowDialog();

				if (resStart == DialogResult.Abort)
				{
					// Abort from the start dialog calls this method again, so each request for
					// setup nests one more call.
					btnSetEnv_Click(null,null);
				}
				else
				{
					btnStart_Click(null,null);
				}

			}
				catch (Exception exc)
			{
				CRsnCommon.ShowErrMessage(exc);
			}
		}

		/// <summary>
		/// 縮小表示の設定
		/// </summary>
		private void SetDisp()
		{
			SetDispForm = new frmSetDisp(m_frmViewMain.EditFigure);
			SetDispForm.ShowDialog();
		}

		/// <summary>
		/// ロードイベント
		/// </summary>
		private void BackForm_Load(object sender, System.EventArgs e)
		{
			this.Hide();
			BackForm.Text = "路線価等情報公開システムVer4.00";
			string iconFile = Application.StartupPath + "\\RsnView.ico";
			if(File.Exists(iconFile))BackForm.Icon = new Icon(iconFile);

			// The password dialog repeats until it returns OK or Cancel. Any other result shows it
			// again.
			do
			{
				// パスワードチェック
				m_frmPassWordView = new frmPassWordView(this,m_frmViewMain);
				m_frmPassWordView.Closed +=new EventHandler(m_frmPassWordView_Closed);
				m_frmPassWordView.Owner = this;
				m_frmPassWordView.ShowDialog();

				// OKボタンをおしたら環境設定
				if(m_frmPassWordView.DialogResult == DialogResult.OK)
				{
					SetDispForm = new Rsn.UIForm.frmSetDisp(m_frmViewMain.EditFigure);
					SetDispForm.Owner = BackForm;
					SetDispForm.Load += new EventHandler(SetDispForm_Load);
					DialogResult result = SetDispForm.ShowDialog();
					// Setting DialogResult on the modal backdrop ends its ShowDialog and passes
					// the settings result back to btnSetEnv_Click.
					BackForm.DialogResult = result;
					// A new ViewCity is assigned after the settings dialog closes.
					m_frmViewMain.m_ViewCity = new ViewCity();
					break;
				}
				// キャンセル以外だったら継続
			} while (m_frmPassWordView.DialogResult != DialogResult.Cancel);

			// Cancel, or any result other than OK, is reported to btnSetEnv_Click as Abort.
			if (m_frmPassWordView.DialogResult != DialogResult.OK)
			{
				BackForm.DialogResult = DialogResult.Abort;
			}
		}

		private void m_frmPassWordView_Closed(object sender, EventArgs e)
		{
			// Each time the password dialog closes, the backdrop is also asked to close.
			BackForm.Close();
		}

		private void SetDispForm_Load(object sender, System.EventArgs e)
		{
			SetDispForm.StartPosition = FormStartPosition.CenterScreen;
		}

		private void frmStartView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only a DialogResult of OK lets the splash form close; every other close request is
			// cancelled.
			if(DialogResult == DialogResult.OK)return;
			e.Cancel = true;
		}

		private void frmStartView_Closed(object sender, System.EventArgs e)
		{
		}

		private void frmStartView_Disposed(object sender, System.EventArgs e)
		{
		}

		private void frmStartView_HandleDestroyed(object sender, System.EventArgs e)
		{
		}
	}

	/// <summary>
	/// 対象市区町村が選択されていないことを知らせるフォームです。
	/// </summary>
	public class frmNoCity : System.Windows.Forms.Form
	{
		System.Windows.Forms.Label lbl = new Label();
		System.Windows.Forms.Button btnOK = new Button();

		public frmNoCity()
		{
			lbl.Text = "対象市区町村が\\n選択されていません。";
			lbl.Size = new Size(50,200);

			btnOK.Text = "OK";
			btnOK.Click += new EventHandler(btnOK_Click);

			this.BackColor = Color.PaleTurquoise;
			this.Controls.AddRange(new System.Windows.Forms.Control[]{lbl,btnOK});

			this.Load += new EventHandler(frmNoCity_Load);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void frmNoCity_Load(object sender, EventArgs e)
		{
			// Centers each control horizontally. For example, with the default form width of 300
			// and the label width of 50, the label's left edge is 150 - 25 = 125.
			int wLeft = this.Width/2 - lbl.Width/2;
			lbl.Location = new Point(wLeft,20);

			wLeft = this.Width/2 - btnOK.Width/2;
			btnOK.Location = new Point(wLeft,100);
		}
	}
}
