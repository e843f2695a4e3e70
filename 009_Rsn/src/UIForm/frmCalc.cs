/*
 * Shows distance or area measurement results taken on a shared map control in a small tool window.
 * The constructor subscribes to the map control's CalcResult and MouseDown events and sets the
 * labels for the given mode. Dispose unsubscribes from both events. CalcStart puts the map control
 * and shared state into measuring mode and disables the main menu, and CalcEnd resets them.
 * Results arrive through CalcResult and are written with three decimals. A right click closes the
 * window when no measurement is in progress.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn.UIForm
{
	/// <summary>
	/// 距離・面積計測画面
	/// </summary>
	public class frmCalc : System.Windows.Forms.Form
	{
		private CRsnCommon m_RsnCommon;
		/// <summary>
		/// The mode chosen at construction; CalcStart copies it into the map control's CalcMode.
		/// </summary>
		private CalcModeEnum m_Mode;
		private System.Windows.Forms.Label lblCalc1;
		private System.Windows.Forms.TextBox txtResult1;
		private System.Windows.Forms.Label lblCalc2;
		private System.Windows.Forms.TextBox txtResult2;
		private System.Windows.Forms.Label lblTani1;
		private System.Windows.Forms.Label lblTani2;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmCalc( CRsnCommon RsnCommon, CalcModeEnum mode )
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_RsnCommon = RsnCommon;

			// These handlers sit on a map control that outlives this form, so Dispose must remove
			// both, or the map control would keep the disposed form reachable and keep calling
			// into it.
			m_RsnCommon.MapCtrl1.CalcResult +=new CalcResultEventHandler( this.MapCtrl1_CalcResult );
			m_RsnCommon.MapCtrl1.MouseDown += new MouseEventHandler( this.MapCtrl1_MouseDown );

			this.txtResult1.Text = "0.000";
			this.txtResult2.Text = "0.000";

			m_Mode = mode;

			if ( mode == CalcModeEnum.Area )
			{
				this.lblCalc2.Visible = false;
				this.txtResult2.Visible = false;
				this.lblTani2.Visible = false;
				// Area mode uses only the first row, so the window shrinks by one 23-pixel row.
				this.Height -= this.lblCalc2.Height;

				this.lblTani1.Text = "㎡";
				this.lblCalc1.Text = "面積";
				this.Text = "面積計測";
			}
			else
			{
				this.lblTani1.Text = "m";
				this.lblCalc1.Text = "区間距離";
				this.Text = "距離計測";
			} 
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			m_RsnCommon.MapCtrl1.CalcResult -=new CalcResultEventHandler( this.MapCtrl1_CalcResult );
			m_RsnCommon.MapCtrl1.MouseDown -= new MouseEventHandler( this.MapCtrl1_MouseDown );

			if( disposing && components != null )
			{
				components.Dispose();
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
			this.lblCalc1 = new System.Windows.Forms.Label();
			this.txtResult1 = new System.Windows.Forms.TextBox();
			this.lblCalc2 = new System.Windows.Forms.Label();
			this.txtResult2 = new System.Windows.Forms.TextBox();
			this.lblTani1 = new System.Windows.Forms.Label();
			this.lblTani2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblCalc1
			// 
			this.lblCalc1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblCalc1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblCalc1.Location = new System.Drawing.Point(0, 0);
			this.lblCalc1.Name = "lblCalc1";
			this.lblCalc1.Size = new System.Drawing.Size(80, 23);
			this.lblCalc1.TabIndex = 0;
			this.lblCalc1.Text = "区間距離";
			this.lblCalc1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtResult1
			// 
			this.txtResult1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtResult1.Location = new System.Drawing.Point(81, 0);
			this.txtResult1.Name = "txtResult1";
			this.txtResult1.ReadOnly = true;
			this.txtResult1.Size = new System.Drawing.Size(136, 23);
			this.txtResult1.TabIndex = 1;
			this.txtResult1.Text = "125";
			this.txtResult1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblCalc2
			// 
			this.lblCalc2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblCalc2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblCalc2.Location = new System.Drawing.Point(0, 24);
			this.lblCalc2.Name = "lblCalc2";
			this.lblCalc2.Size = new System.Drawing.Size(80, 23);
			this.lblCalc2.TabIndex = 2;
			this.lblCalc2.Text = "延長距離";
			this.lblCalc2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtResult2
			// 
			this.txtResult2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtResult2.Location = new System.Drawing.Point(81, 24);
			this.txtResult2.Name = "txtResult2";
			this.txtResult2.ReadOnly = true;
			this.txtResult2.Size = new System.Drawing.Size(136, 23);
			this.txtResult2.TabIndex = 3;
			this.txtResult2.Text = "125";
			this.txtResult2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblTani1
			// 
			this.lblTani1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblTani1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblTani1.Location = new System.Drawing.Point(218, 0);
			this.lblTani1.Name = "lblTani1";
			this.lblTani1.Size = new System.Drawing.Size(32, 23);
			this.lblTani1.TabIndex = 4;
			this.lblTani1.Text = "m";
			this.lblTani1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblTani2
			// 
			this.lblTani2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblTani2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblTani2.Location = new System.Drawing.Point(218, 24);
			this.lblTani2.Name = "lblTani2";
			this.lblTani2.Size = new System.Drawing.Size(32, 23);
			this.lblTani2.TabIndex = 5;
			this.lblTani2.Text = "m";
			this.lblTani2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// frmCalc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(9, 19);
			this.ClientSize = new System.Drawing.Size(250, 47);
			this.Controls.Add(this.lblTani2);
			this.Controls.Add(this.lblTani1);
			this.Controls.Add(this.txtResult2);
			this.Controls.Add(this.txtResult1);
			this.Controls.Add(this.lblCalc2);
			this.Controls.Add(this.lblCalc1);
			this.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCalc";
			this.ShowInTaskbar = false;
			this.Text = "距離計測";
			this.Load += new System.EventHandler(this.frmCalc_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 計測終了イベントハンドラ
		/// </summary>
		private void MapCtrl1_CalcResult( object sender, CalcResultEventArgs e )
		{
			// This branches on the map control's current mode, not on m_Mode. In distance mode,
			// ResultEach goes to the first row and Result to the second. Otherwise only Result is
			// written, to the first row.
			if ( m_RsnCommon.MapCtrl1.CalcMode == CalcModeEnum.Distance )
			{
				txtResult1.Text = e.ResultEach.ToString( "0.000" );
				txtResult2.Text = e.Result.ToString( "0.000" );
			}
			else
			{
				txtResult1.Text = e.Result.ToString( "0.000" );
			}
			
		}

		/// <summary>
		/// マウスのボタンが押されたイベントハンドラ
		/// </summary>
		private void MapCtrl1_MouseDown( object sender, System.Windows.Forms.MouseEventArgs e )
		{
			// 距離計測モードでない
			if ( m_RsnCommon.Mode != OpMode.Calc ) return;

			// 右クリックで計測画面を閉じる
			if( e.Button == MouseButtons.Right &&
				m_RsnCommon.MapCtrl1.DuringCalc == false)
			{
				// The form closes only while DuringCalc is false, so a right click during a
				// measurement is left to the map control.
				this.Close();
			}
		}

		/// <summary>
		/// フォームロードイベントハンドラ
		/// </summary>
		private void frmCalc_Load(object sender, System.EventArgs e)
		{
			//サブフォームを地図の左上に表示
			this.Location = m_RsnCommon.MainForm.PointToScreen( m_RsnCommon.MapCtrl1.Location );
			this.lblCalc1.Select();
		}

		/// <summary>
		/// 距離計測開始
		/// </summary>
		public void CalcStart()
		{
			// マウスポインタの形状を変更
			m_RsnCommon.MapCtrl1.MousePointer = null;

			// FormMainのメニューを無効化
			m_RsnCommon.MainForm.SetMenuEnabled(false);

			//計測モードを設定
			m_RsnCommon.MapCtrl1.CalcMode = m_Mode;
			//計測ﾎﾞｰﾀﾞｰの幅
			m_RsnCommon.MapCtrl1.CalcBorderWidth = 3;

			//グローバル変数モード設定
			m_RsnCommon.SetMode( OpMode.Calc );

			//モードによって指示文を変更
			if ( m_RsnCommon.MapCtrl1.CalcMode == CalcModeEnum.Distance )
			{
				m_RsnCommon.SetMainText("計測する区間を指示してください。 左ｸﾘｯｸ:計測区間設定/左ﾀﾞﾌﾞﾙｸﾘｯｸ:終了/右ｸﾘｯｸ:ｷｬﾝｾﾙ" );
			}
			else
			{
				m_RsnCommon.SetMainText("計測する範囲を指示してください。 左ｸﾘｯｸ:計測範囲設定/左ﾀﾞﾌﾞﾙｸﾘｯｸ:終了/右ｸﾘｯｸ:ｷｬﾝｾﾙ" );
			}

			//ホイールの処理を仮動作に変更（姿勢変更のキャンセル＆拡大縮小）
			CRsnCommon.ChangeMouseScroollMode( (int)MouseScrollMode.DoNothing );
		}

		/// <summary>
		/// 距離計測終了
		/// </summary>
		public void CalcEnd()
		{
			//計測モードを終了設定
			m_RsnCommon.MapCtrl1.CalcMode = CalcModeEnum.None;

			// マウスポインタの形状を戻す
			m_RsnCommon.MapCtrl1.MousePointer = System.Windows.Forms.Cursors.Default;
			
			// FormMainのメニューを有効化
			m_RsnCommon.MainForm.SetMenuEnabled(true);
		
			//グローバル変数モード解除
			m_RsnCommon.SetMode( OpMode.None );

			// Clears the instruction text that CalcStart placed on the main form.
			m_RsnCommon.SetMainText("");

			//ホイールの処理で姿勢変更のキャンセルを可に戻す
			CRsnCommon.ChangeMouseScroollMode( (int)MouseScrollMode.NotKeepRotation );
		}
	}
}
