/*
 * A maximized window that hosts a CMarkFindScreen control for searching landmarks and jumping to
 * the map. Create keeps a single instance in m_Single and disposes any earlier one. On Load the
 * control is re-initialized, and its result records whether the first city has landmarks. A 10 ms
 * timer then shows a "no landmarks" message once, after Load. The control's close event hides the
 * form and sets the dialog result from the name of the sender, and a jump copies the city name to
 * the main view before the map is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Torrorex;
using Rsn.UIForm;

namespace Rsn
{
	/// <summary>
	/// frmMapSearchMark の概要の説明です。
	/// </summary>
	public class frmMapSearchMark : frmSearchFormCommon
	{
		/// <summary>
		/// 画面を切り替えるeventを呼び出す時に必要
		/// </summary>
		Rsn.UIForm.frmViewMain m_ViewMain;
		/// <summary>
		/// static型でインスタンスを取ることにより、日付検索画面でEscキーを押したとき
		/// ViewMainにフォーカスを戻す処理をする。
		/// </summary>
		public static frmMapSearchMark m_Single;
		/// <summary>
		/// 目標物があるかないか
		/// </summary>
		public bool m_FirstCityHasMark;
		// デザイナ用
		public CMarkFindScreen cMarkFindScreen2;
		private System.Windows.Forms.Timer timer1;

		/// <summary>
		/// Windows フォーム デザイナのサポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// ctor
		/// CRsnCommonはライブラリの最上位クラスであるので、依存しても構わない
		/// </summary>
		private frmMapSearchMark(CRsnCommon RsnCommon,Rsn.UIForm.frmViewMain Main)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			m_ViewMain = Main;
			// Init is called again in Load, and that later call decides FirstCityHasMark.
			cMarkFindScreen2.Init(RsnCommon);
			m_RsnCommon = RsnCommon;

			// UserControlであるのにhereにAddしていないのは
			// イベントの最上位処理はここでしたいから
			cMarkFindScreen2.Parent = this;
			cMarkFindScreen2.CityName = Main.CityName;
			cMarkFindScreen2.ClosedEx +=new EventHandler(cMarkFindScreen1_ClosedEx);
			cMarkFindScreen2.GetCityName +=new EventHandler(cMarkFindScreen2_GetCityName);
			cMarkFindScreen2.JumpClicked +=new EventHandler(cMarkFindScreen2_JumpClicked);
			timer1.Tick +=new EventHandler(timer1_Tick);
			
		}
		public static frmMapSearchMark Create(CRsnCommon RsnCommon, Rsn.UIForm.frmViewMain Main)
		{
			// Only one instance exists at a time; creating a new one disposes the previous form.
			if(m_Single != null) m_Single.Dispose();
			m_Single = new frmMapSearchMark(RsnCommon, Main);
			return m_Single;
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMapSearchMark));
			this.cMarkFindScreen2 = new Torrorex.CMarkFindScreen();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// cMarkFindScreen2
			// 
			this.cMarkFindScreen2.BackColor = System.Drawing.Color.PaleTurquoise;
			this.cMarkFindScreen2.CideCode = null;
			this.cMarkFindScreen2.CityName = null;
			this.cMarkFindScreen2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cMarkFindScreen2.Location = new System.Drawing.Point(0, 0);
			this.cMarkFindScreen2.Name = "cMarkFindScreen2";
			this.cMarkFindScreen2.Size = new System.Drawing.Size(1286, 816);
			this.cMarkFindScreen2.TabIndex = 0;
			this.cMarkFindScreen2.Load += new System.EventHandler(this.cMarkFindScreen2_Load);
			// 
			// timer1
			// 
			this.timer1.Interval = 10;
			// 
			// frmMapSearchMark
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
			this.ClientSize = new System.Drawing.Size(1286, 816);
			this.Controls.Add(this.cMarkFindScreen2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmMapSearchMark";
			this.Resize += new System.EventHandler(this.frmMapSearchMark_Resize);
			this.Load += new System.EventHandler(this.frmMapSearchMark_Load);
			this.ResumeLayout(false);

		}
		#endregion

		//----------------------コントロールのプロパティ--------------
		public bool FirstCityHasMark
		{
			get {return m_FirstCityHasMark;}
			set {m_FirstCityHasMark = value;}
		}

		private void cMarkFindScreen1_ClosedEx(object sender, EventArgs e)
		{
			// "Back" returns Abort without showing the main view; "DispMap" shows the main view
			// and returns OK. Any other sender name only hides the form, leaving DialogResult
			// unchanged.
			switch((sender as Control).Name)
			{
				case("Back"):
					m_bExit = false;
					this.DialogResult = DialogResult.Abort;
					break;
				case("DispMap"):
					m_ViewMain.ShowViewMain();
					m_bExit = false;
					this.DialogResult = DialogResult.OK;
					break;
			}
			this.Hide();
		}

		private void cMarkFindScreen2_GetCityName(object sender, EventArgs e)
		{
		}

		private void frmMapSearchMark_Resize(object sender, EventArgs e)
		{
			// Any resize, including a restore, is immediately turned back into a maximized window.
			WindowState = FormWindowState.Maximized;
		}

		/// <summary>
		/// 地図へJumpする
		/// </summary>
		private void cMarkFindScreen2_JumpClicked(object sender, EventArgs e)
		{
			CMarkFindScreen cmark = sender as CMarkFindScreen;
			
			//フォームに名前をセットしておかねばラベルが、市区町村名を正しく表示できない
			if(cmark != null)
			{
				// The main view needs the city name before the map is shown, or its label shows
				// the wrong city.
				m_ViewMain.ViewCityName = cmark.CityName;
			}
			OnMapShowing();
		}

		private void frmMapSearchMark_Load(object sender, EventArgs e)
		{
			this.Text = "路線価等情報公開システムVer4.00";
			WindowState = FormWindowState.Maximized;
			m_bExit = true; // （終了ボタンではなく）戻るボタンが押されたときfalseにする

			// Uses the static instance, which is this form when it was built through Create.
			if(!m_Single.cMarkFindScreen2.Init(m_RsnCommon))
			{
				m_Single.FirstCityHasMark = false;
			}
			else
			{
				m_Single.FirstCityHasMark = true;
			}
			m_Single.cMarkFindScreen2.CityName = m_ViewMain.EditCityName;
			// The missing-landmark message is raised from the timer, so it appears after Load has
			// finished.
			timer1.Enabled = true;
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// Disabled on the first tick, so the check runs once per Load.
			timer1.Enabled = false;
			if (m_FirstCityHasMark) return;
			frmMessageForm frmMessageForm = new frmMessageForm(m_Single, "目標物がありません。");
			frmMessageForm.BringToFront();
			frmMessageForm.ShowDialog();
		}

		private void cMarkFindScreen2_Load(object sender, System.EventArgs e)
		{
		}
	}
}
