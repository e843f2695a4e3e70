/*
 * Shows the start screen for the city in m_RsnCommon.EditCityCode and keeps it maximized. On load
 * it reads the city name from the shared database, and the route count, standard-land count and
 * survey date from that city's own database. It fills the labels and centers the main panel. The
 * search button opens frmSelect and hides this form, the explanation button opens frmManual
 * modally, and closing goes ahead only when m_ViewMain.Exit returns true. GetCityInfo reruns the
 * load handler so the same instance can refresh its figures.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using Rsn.UIForm;

namespace Rsn
{
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public class frmTop : System.Windows.Forms.Form
	{

		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.Label lblComment;
		public System.Windows.Forms.Button btnSearch;
		public System.Windows.Forms.Button btnSetumei;

		private CRsnCommon m_RsnCommon;//2005/02/02
		/// <summary>
		/// Shared with the forms opened from here; it receives the city name and this form as
		/// TopForm, and it decides whether closing may proceed.
		/// </summary>
		Rsn.UIForm.frmViewMain m_ViewMain;
		/// <summary>
		/// Set from EditCityCode during load; it stays 0 until frmTop_Load has run.
		/// </summary>
		int m_CityCode;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Panel pnlTitle;
		public System.Windows.Forms.Label lblCityNm;
		public System.Windows.Forms.Label lblRosenCnt;
		public System.Windows.Forms.Label lblTakutiCnt;
		public System.Windows.Forms.Label lblInvDay;
		public System.Windows.Forms.Label lblMsg;
		public System.Windows.Forms.Label lblMsgOut;
     
		
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmTop(CRsnCommon cmn, frmViewMain main)
		{
			
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			m_RsnCommon = cmn;
			m_ViewMain = main;
			this.Text =  "路線価等情報公開システムVer4.00";	// 2007/02/27
			
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{

			
			// Only drops the reference; the main form itself is not disposed here.
			m_ViewMain = null;		// 追加（２００７／０３／０８）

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
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmTop));
			this.btnSearch = new System.Windows.Forms.Button();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnSetumei = new System.Windows.Forms.Button();
			this.lblComment = new System.Windows.Forms.Label();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.pnlTitle = new System.Windows.Forms.Panel();
			this.lblCityNm = new System.Windows.Forms.Label();
			this.lblRosenCnt = new System.Windows.Forms.Label();
			this.lblTakutiCnt = new System.Windows.Forms.Label();
			this.lblInvDay = new System.Windows.Forms.Label();
			this.lblMsg = new System.Windows.Forms.Label();
			this.lblMsgOut = new System.Windows.Forms.Label();
			this.pnlMain.SuspendLayout();
			this.pnlTitle.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnSearch
			// 
			this.btnSearch.Anchor = ((AnchorStyles)(AnchorStyles.Top));
			this.btnSearch.BackColor = System.Drawing.SystemColors.Control;
			this.btnSearch.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnSearch.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSearch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSearch.Location = new System.Drawing.Point(688, 592);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.RightToLeft = RightToLeft.No;
			this.btnSearch.Size = new System.Drawing.Size(190, 76);
			this.btnSearch.TabIndex = 9;
			this.btnSearch.Text = "探す＞";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// btnSetumei
			// 
			this.btnSetumei.Anchor = ((AnchorStyles)(AnchorStyles.Top));
			this.btnSetumei.BackColor = System.Drawing.SystemColors.Control;
			this.btnSetumei.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnSetumei.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btnSetumei.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSetumei.Location = new System.Drawing.Point(32, 592);
			this.btnSetumei.Name = "btnSetumei";
			this.btnSetumei.RightToLeft = RightToLeft.No;
			this.btnSetumei.Size = new System.Drawing.Size(190, 76);
			this.btnSetumei.TabIndex = 10;
			this.btnSetumei.Text = "＜用語の説明";
			this.btnSetumei.Click += new System.EventHandler(this.btnSetumei_Click);
			// 
			// lblComment
			// 
			this.lblComment.Anchor = ((AnchorStyles)(AnchorStyles.Top));
			this.lblComment.BackColor = System.Drawing.SystemColors.Window;
			this.lblComment.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblComment.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblComment.Font = new System.Drawing.Font("ＭＳ ゴシック", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblComment.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblComment.Location = new System.Drawing.Point(10, 320);
			this.lblComment.Name = "lblComment";
			this.lblComment.RightToLeft = RightToLeft.No;
			this.lblComment.Size = new System.Drawing.Size(896, 176);
			this.lblComment.TabIndex = 8;
			this.lblComment.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.Color.PaleTurquoise;
			this.pnlMain.Controls.Add(this.pnlTitle);
			this.pnlMain.Controls.Add(this.btnSetumei);
			this.pnlMain.Controls.Add(this.lblComment);
			this.pnlMain.Controls.Add(this.btnSearch);
			this.pnlMain.Location = new System.Drawing.Point(24, 24);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(920, 720);
			this.pnlMain.TabIndex = 18;
			// 
			// pnlTitle
			// 
			this.pnlTitle.Controls.Add(this.lblCityNm);
			this.pnlTitle.Controls.Add(this.lblRosenCnt);
			this.pnlTitle.Controls.Add(this.lblTakutiCnt);
			this.pnlTitle.Controls.Add(this.lblInvDay);
			this.pnlTitle.Controls.Add(this.lblMsg);
			this.pnlTitle.Controls.Add(this.lblMsgOut);
			this.pnlTitle.Location = new System.Drawing.Point(32, 16);
			this.pnlTitle.Name = "pnlTitle";
			this.pnlTitle.Size = new System.Drawing.Size(768, 296);
			this.pnlTitle.TabIndex = 18;
			// 
			// lblCityNm
			// 
			this.lblCityNm.Anchor = ((AnchorStyles)(AnchorStyles.Top));
			this.lblCityNm.BackColor = System.Drawing.Color.Transparent;
			this.lblCityNm.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblCityNm.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblCityNm.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblCityNm.Location = new System.Drawing.Point(76, 30);
			this.lblCityNm.Name = "lblCityNm";
			this.lblCityNm.RightToLeft = RightToLeft.No;
			this.lblCityNm.Size = new System.Drawing.Size(616, 120);
			this.lblCityNm.TabIndex = 23;
			this.lblCityNm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblRosenCnt
			// 
			this.lblRosenCnt.Anchor = ((AnchorStyles)(AnchorStyles.Top));
			this.lblRosenCnt.BackColor = System.Drawing.Color.Transparent;
			this.lblRosenCnt.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblRosenCnt.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblRosenCnt.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblRosenCnt.Location = new System.Drawing.Point(172, 158);
			this.lblRosenCnt.Name = "lblRosenCnt";
			this.lblRosenCnt.RightToLeft = RightToLeft.No;
			this.lblRosenCnt.Size = new System.Drawing.Size(439, 26);
			this.lblRosenCnt.TabIndex = 22;
			this.lblRosenCnt.Text = "▼路線価：   ";
			// 
			// lblTakutiCnt
			// 
			this.lblTakutiCnt.Anchor = ((AnchorStyles)(AnchorStyles.Top));
			this.lblTakutiCnt.BackColor = System.Drawing.Color.Transparent;
			this.lblTakutiCnt.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblTakutiCnt.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblTakutiCnt.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblTakutiCnt.Location = new System.Drawing.Point(172, 198);
			this.lblTakutiCnt.Name = "lblTakutiCnt";
			this.lblTakutiCnt.RightToLeft = RightToLeft.No;
			this.lblTakutiCnt.Size = new System.Drawing.Size(439, 25);
			this.lblTakutiCnt.TabIndex = 20;
			this.lblTakutiCnt.Text = "▼標準宅地：   ";
			// 
			// lblInvDay
			// 
			this.lblInvDay.Anchor = ((AnchorStyles)(AnchorStyles.Top));
			this.lblInvDay.BackColor = System.Drawing.Color.Transparent;
			this.lblInvDay.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblInvDay.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblInvDay.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblInvDay.Location = new System.Drawing.Point(172, 238);
			this.lblInvDay.Name = "lblInvDay";
			this.lblInvDay.RightToLeft = RightToLeft.No;
			this.lblInvDay.Size = new System.Drawing.Size(440, 26);
			this.lblInvDay.TabIndex = 18;
			this.lblInvDay.Text = "▼価格調査基準日：   ";
			// 
			// lblMsg
			// 
			this.lblMsg.Anchor = ((AnchorStyles)(AnchorStyles.Top));
			this.lblMsg.BackColor = System.Drawing.Color.Transparent;
			this.lblMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblMsg.Location = new System.Drawing.Point(58, 16);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(650, 264);
			this.lblMsg.TabIndex = 19;
			// 
			// lblMsgOut
			// 
			this.lblMsgOut.Anchor = ((AnchorStyles)(AnchorStyles.Top));
			this.lblMsgOut.BackColor = System.Drawing.Color.Transparent;
			this.lblMsgOut.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblMsgOut.Location = new System.Drawing.Point(52, 10);
			this.lblMsgOut.Name = "lblMsgOut";
			this.lblMsgOut.Size = new System.Drawing.Size(664, 276);
			this.lblMsgOut.TabIndex = 21;
			// 
			// frmTop
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.PaleTurquoise;
			this.ClientSize = new System.Drawing.Size(918, 768);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTop";
			this.Text = "frmTop";
			this.Resize += new System.EventHandler(this.frmTop_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmTop_Closing);
			this.Load += new System.EventHandler(this.frmTop_Load);
			this.pnlMain.ResumeLayout(false);
			this.pnlTitle.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public int CityCode
		{
			get
			{
				return m_CityCode;
			}
		}

		// *********************************************
		//
		// Form_Loadイベント
		//
		// 処理概要：最初に路線点数を取得→表示、
		//			 フォーム生成：フォームLoadイベント→最大化
		//
		// *********************************************	
		private void frmTop_Load(object sender, System.EventArgs e)
		{

			// Forced again in frmTop_Resize, so the window cannot stay restored.
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;		// ２００５／０３／１６

			//メニュー名の設定
			this.Text =  "路線価等情報公開システムVer4.00";	// 2007/02/27

			string comment=""; //路線価データ空文字用

			// Two connections: json reaches the shared database with the city table, and jcon
			// reaches the database for the edited city's code.
			OleDbConnection json = new OleDbConnection(CRsnCommon.GetRsnConStr());
			OleDbConnection jcon = new OleDbConnection(CRsnCommon.GetConStr(m_RsnCommon.EditCityCode));
			using(OleDbCommand jcmdSelect = json.CreateCommand())
			using(OleDbCommand jcmd = jcon.CreateCommand())
			{ 

				//データベースを開く
				try
				{
					//都市情報
					json.Open();
					jcon.Open();

					//まずは都市名称取得
					jcmdSelect.CommandText = "SELECT 市区町村名 FROM " + CRsnCommon.MapViewTblName + " "
										   + "Where CODE = '" + m_RsnCommon.EditCityCode.ToString("00000") + "'";
					//都市情報取得
					m_CityCode = m_RsnCommon.EditCityCode;

					// The code is padded to five digits for the lookup, e.g. 1234 becomes "01234".
					comment = (string)jcmdSelect.ExecuteScalar();
					// With no name, the placeholder goes only to the local and the search button
					// is disabled, so the user cannot continue from this screen.
					if(comment == null || comment == "")
					{
						comment = "対象外";
						btnSearch.Enabled = false;
					}
					else
					{
						lblCityNm.Text = comment;
						m_ViewMain.EditCityName = comment;
					}


					//改行コードを取得
					string CR = System.Environment.NewLine;
					string s1 = "";

					//路線情報を取得
					jcmd.CommandText = "SELECT COUNT(*) FROM M_ROSEN";
					// s1 starts empty, so this is just the count; later queries overwrite s1
					// instead of appending.
					s1 += jcmd.ExecuteScalar().ToString();
					lblRosenCnt.Text = "▼路線価：   "+s1+"本";

					//標準宅地情報を取得
					jcmd.CommandText = "SELECT COUNT(*) FROM M_HYOJN";
					s1 = jcmd.ExecuteScalar().ToString();
					lblTakutiCnt.Text = "▼標準宅地：   "+s1+"点";

					//価格調査基準日
					jcmd.CommandText = "SELECT InvDay FROM S_InvDay WHERE InvDay IS NOT NULL";
					s1 = jcmd.ExecuteScalar().ToString();
					lblInvDay.Text = "▼価格調査基準日：   "+s1;

					//2007/02/10 相続税評価基準日を相続テーブルから取得
					jcmd.CommandText = "SELECT COUNT(*) FROM M_SOUZOKU";
					s1 = jcmd.ExecuteScalar().ToString();
				
					//　相続税が有る場合のみ、基準日を取得
					DataTable tbl = jcmd.Connection.GetOleDbSchemaTable(
									OleDbSchemaGuid.Tables,
									new object [] {null, null,"S_SozokDay"});
					// The schema query returns a row only when a table named S_SozokDay exists, so
					// its SELECT runs only in databases that have it.
					if( tbl.Rows.Count != 0 )
					{
						jcmd.CommandText = "SELECT SozokDay FROM  S_SozokDay Where SozokDay IS NOT NULL";
						string SozokDay = Convert.ToString(jcmd.ExecuteScalar());
					}

					//価格調査基準日を検索
					jcmd.CommandText = "S_InvDay";
					// Switches the same command to read the whole S_InvDay table by name.
					jcmd.CommandType = CommandType.TableDirect;

					OleDbDataReader reader = null;

					reader = jcmd.ExecuteReader();

					// Holds at most three rows of S_InvDay; further rows are not read.
					// Columns 1 to 3 are read by position and must be
					// strings or null.
					string[] hntYYYY = {"","",""};
					string[] hntMM = {"","",""};
					string[] hntDD = {"","",""};

					int hntC = 0;
					// The bound is tested before Read, so no fourth row is fetched once the arrays
					// are full.
					while(hntC < hntYYYY.Length && reader.Read())
					{
						if(!reader.IsDBNull(1))
						{
							hntYYYY[hntC] = reader.GetString(1);
						}
						if(!reader.IsDBNull(2))
						{
							hntMM[hntC] = reader.GetString(2);
						}
						if(!reader.IsDBNull(3))
						{
							hntDD[hntC] = reader.GetString(3);
						}
						hntC++;
            
					}
					reader.Close();

					m_ViewMain.HyokaInfo = CR;

				}
				finally
				{
					// Both connections are closed even when a query throws; the exception still
					// leaves the load handler, and the text and centering below are skipped.
					json.Close();
					json.Dispose();
					jcon.Close();
					jcon.Dispose();
				}

				// The panel is then centered in the form. For example, a form width of 1024 and a
				// panel width of 920 give X = 512 - 460 = 52. pnlTitle is centered over lblComment
				// the same way.
				lblComment.Text = "はじめに\nこのシステムは、" 
					+ "宅地の評価額を算出する際の基礎となる" +"\n"
					+ "固定資産税路線価等を収録したものです。"
					+ "\n"
					+ "\n固定資産税の評価・課税の仕組み等については、"
					+ "\n固定資産の所在する市区町村の固定資産税担当課へお尋ねください。";

				//***Form起動時のサイズを取得(大きな画面上で使用した場合を考慮)***//

				//Formの横位置
				int X = this.Width/2-pnlMain.Width/2;
				
				//フォームの縦位置
				int Y = this.Height/2-pnlMain.Height/2;

				//フォームの表示位置をpanelにセット
				pnlMain.Location = new Point(X,Y);

				//Titlelblをセンタリング
				this.pnlTitle.Left  = this.lblComment.Left + (this.lblComment.Width - this.pnlTitle.Width)/2;

			}//using文終了

		}

	

		// *********************************************
		//
		// btnSearchボタン_Clickイベント
		//
		// 処理概要： 路線価閲覧へmainの起動 
		//
		// ********************************************〉
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// Hide rather than Close keeps this instance alive and does not raise Closing, so
			// m_ViewMain.Exit is not consulted here.
			m_ViewMain.TopForm = this;
			DialogResult =  DialogResult.OK;
			frmSelect Form = new frmSelect(m_RsnCommon, m_ViewMain);
			Form.Show();
			Form.Select();
			this.Hide();
		}

		// *********************************************
		// btnSetumeiボタン_Clickイベント
		// 処理概要： モデルフォームの表示
		//VS2005 2005.1.24 修正
		private void btnSetumei_Click(object sender, System.EventArgs e)
		{
			frmManual Form = new frmManual(m_RsnCommon);
			// ShowDialog blocks until frmManual closes; this form is made visible again only when
			// it returns OK.
			if(DialogResult.OK == Form.ShowDialog())
			{
				this.Visible = true;
			}
		}

	

		// *********************************************
		//
		// Form_Resizeメソッド
		//
		// 処理概要：最大化を固定化
		//
		// *********************************************
		private void frmTop_Resize(object sender, System.EventArgs e)
		{
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;		// ２００５／０３／１６
	
		}

		// *********************************************
		//
		// Form_Closingメソッド
		//
		// 処理概要：終了確認。終了しない場合は閉じるのを取り消す。
		//
		// *********************************************
		private void frmTop_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Exit returning false cancels the close and leaves the form open.
			if(!m_ViewMain.Exit())
			{
				e.Cancel = true;
				return;
			}
		}

		// *********************************************
		//
		// 起動時設定
		//
		// 処理概要：起動時、都市情報を取得
		//
		// *********************************************
		public void GetCityInfo()
		{
			//オブジェクト生成
			System.EventArgs e = System.EventArgs.Empty;
			//// データロード
			this.frmTop_Load(this, e);
		}
	}
}
