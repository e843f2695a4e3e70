/*
 * Shows a maximized screen that offers three search routes (address, map and landmark) plus a back
 * button. Each route opens a child form modally and hides this form while the child loads. When
 * the child raises MapShowing, this form sets DialogResult to OK and closes. If the child itself
 * returns OK, this form ends with OK as well; otherwise it shows itself again. A DialogResult of
 * OK marks an internal close, and any other close goes through m_ViewMain.Exit(), which can cancel
 * it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rsn
{
	/// <summary>
	/// frmSelect の概要の説明です。
	/// </summary>
	public class frmSelect : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ToolTip ToolTip1;

		public System.Windows.Forms.Button btnClose;

		public System.Windows.Forms.Button btnObj;

		public System.Windows.Forms.Button btnMap;

		public System.Windows.Forms.Button btnAdr;

		public System.Windows.Forms.Label Label3;
		// コンポーネント デザイナ変数
		private System.ComponentModel.IContainer components;

		private CRsnCommon       m_RsnCommon;
		private Rsn.UIForm.frmViewMain m_ViewMain;

		public frmSelect(Rsn.CRsnCommon cmn, Rsn.UIForm.frmViewMain main)
		{
			//
			// Windows フォーム デザイナ サポートに必要
			//
			InitializeComponent();

			// Set after InitializeComponent, so this title replaces the one the designer code
			// assigns.
			Text = "路線価等情報公開システムVer4.00";

			m_RsnCommon = cmn;
			m_ViewMain  = main;

			// ダイアログの戻り値の設定（通常の閉じるボタンで閉じられたら××、戻るボタンで閉じられたら○○）
			this.DialogResult = DialogResult.None;
			
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
				m_ViewMain = null;

			if( disposing )
			{
				if (components != null) 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelect));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnClose = new System.Windows.Forms.Button();
			this.btnObj = new System.Windows.Forms.Button();
			this.btnMap = new System.Windows.Forms.Button();
			this.btnAdr = new System.Windows.Forms.Button();
			this.Label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClose.Location = new System.Drawing.Point(245, 636);
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnClose.Size = new System.Drawing.Size(766, 95);
			this.btnClose.TabIndex = 8;
			this.btnClose.Text = "戻る";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnObj
			// 
			this.btnObj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnObj.BackColor = System.Drawing.SystemColors.Control;
			this.btnObj.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnObj.Font = new System.Drawing.Font("MS UI Gothic", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnObj.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnObj.Location = new System.Drawing.Point(245, 521);
			this.btnObj.Name = "btnObj";
			this.btnObj.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnObj.Size = new System.Drawing.Size(766, 95);
			this.btnObj.TabIndex = 7;
			this.btnObj.Text = "目標物から探す";
			this.btnObj.Click += new System.EventHandler(this.btnObj_Click);
			// 
			// btnMap
			// 
			this.btnMap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMap.BackColor = System.Drawing.SystemColors.Control;
			this.btnMap.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnMap.Font = new System.Drawing.Font("MS UI Gothic", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnMap.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnMap.Location = new System.Drawing.Point(245, 408);
			this.btnMap.Name = "btnMap";
			this.btnMap.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnMap.Size = new System.Drawing.Size(766, 95);
			this.btnMap.TabIndex = 6;
			this.btnMap.Text = "地図から探す";
			this.btnMap.Click += new System.EventHandler(this.btnMap_Click);
			// 
			// btnAdr
			// 
			this.btnAdr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAdr.BackColor = System.Drawing.SystemColors.Control;
			this.btnAdr.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAdr.Font = new System.Drawing.Font("MS UI Gothic", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnAdr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnAdr.Location = new System.Drawing.Point(245, 294);
			this.btnAdr.Name = "btnAdr";
			this.btnAdr.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnAdr.Size = new System.Drawing.Size(766, 94);
			this.btnAdr.TabIndex = 5;
			this.btnAdr.Text = "住所から探す";
			this.btnAdr.Click += new System.EventHandler(this.btnAdr_Click);
			// 
			// Label3
			// 
			this.Label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Label3.BackColor = System.Drawing.Color.Transparent;
			this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label3.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label3.Location = new System.Drawing.Point(112, 180);
			this.Label3.Name = "Label3";
			this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label3.Size = new System.Drawing.Size(1019, 60);
			this.Label3.TabIndex = 9;
			this.Label3.Text = "どの方法から探しますか？";
			this.Label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// frmSelect
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
			this.BackColor = System.Drawing.Color.PaleTurquoise;
			this.ClientSize = new System.Drawing.Size(1254, 940);
			this.Controls.Add(this.btnObj);
			this.Controls.Add(this.btnMap);
			this.Controls.Add(this.btnAdr);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelect";
			this.Text = "路線価等情報公開システム";
			this.Resize += new System.EventHandler(this.frmSelect_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSelect_Closing);
			this.Load += new System.EventHandler(this.frmSelect_Load);
			this.Closed += new System.EventHandler(this.frmSelect_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Setting OK before Close makes frmSelect_Closing return early instead of asking
		/// m_ViewMain.Exit(). The top menu form is shown before this one closes.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// ダイアログの戻り値の設定（戻るボタンを押した）
			// ↑OKを押すと、閉じてから開くまでの時間が、待たされ感アップ
			this.DialogResult = DialogResult.OK;
			// メニュー画面を開きます。
			this.m_ViewMain.TopForm.Show();
			this.Close(); // この画面を閉じる
		}

		private void btnObj_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception while the landmark search form is created or shown is reported as
				// the area's map not being installed.
				frmMapSearchMark frm = frmMapSearchMark.Create(this.m_RsnCommon, m_ViewMain);
				frm.MapShowing += new EventHandler(this.frmMark_MapShowing);
				frm.Load += new System.EventHandler(this.frmMark_Load);

				// ShowDialog blocks until the child closes. While the child is open, frmMark_Load
				// has already hidden this form, and frmMark_MapShowing may have set OK and closed
				// it.
				System.Windows.Forms.DialogResult res = frm.ShowDialog();

				if (System.Windows.Forms.DialogResult.OK == res)
				{
			 		// 戻るボタンが押された時は呼び出し元へもどる。
					DialogResult = DialogResult.OK;
				}
				else
				{
					// A result other than OK means the child was dismissed without going back, so
					// this hidden form is shown again.
					this.Show();
				}
			}
			catch(Exception)
			{
				MessageBox.Show("対象地区の地図がインストールされていないため検索はできません。","路線価等情報公開システムVer4.00");           	
			}
		}

		private void btnMap_Click(object sender, System.EventArgs e)
		{
			try
			{
				Rsn.UIForm.frmSubMapScreen frm = new Rsn.UIForm.frmSubMapScreen(this.m_RsnCommon, m_ViewMain);
				frm.MapShowing += new EventHandler(this.frmSubMap_MapShowing);
				frm.Load += new System.EventHandler(this.frmSubMap_Load);

				System.Windows.Forms.DialogResult res = frm.ShowDialog();

				if (System.Windows.Forms.DialogResult.OK == res)
				{
					// 戻るボタンが押された時は呼び出し元へもどる。
					DialogResult = DialogResult.OK;
				}
				else
				{
					// 表示しなおさなければ、却下されたときになんでもできるため
					this.Show();
				}
			}
			catch(Exception err)
            {
                // Unlike the other two routes, a failure here is passed to the common error
                // display instead of the fixed not-installed message.
                Rsn.CRsnCommon.ShowErrMessage(err);
			}
		}

		private void btnAdr_Click(object sender, System.EventArgs e)
		{
			// Starts as None so the finally block has a value to print even when creating the
			// child form throws.
			DialogResult       drevent = DialogResult.None;

			try
			{
				ActiveMap.Map.MapObject.CMapFindCom MapFindCom = new ActiveMap.Map.MapObject.CMapFindCom(this.m_RsnCommon.GetMapClient(1));
				Rsn.UIForm.frmSearchAdrDetails  frm     = new Rsn.UIForm.frmSearchAdrDetails(this.m_RsnCommon, MapFindCom, m_ViewMain);

				frm.MapShowing += new EventHandler(this.frmAdd_MapShowing);
				frm.Load += new System.EventHandler(this.frmAdd_Load);

				// The flag is set before the dialog opens. The child reports an address failure
				// back through m_ErraAdr, which is checked below.
				frm.m_ErraMsgFlg = true;
				drevent = frm.ShowDialog();
				if (System.Windows.Forms.DialogResult.OK == drevent)
				{
                    // ここへくるのは、戻るボタンが押されたとき											
                    // 閉じる指令は、管理クラスの、メニューForm_CloseーForm処理で
                    // Closeで閉じるようにしていたが、Closeすると、再度フォームを
                    // 使用することができないため、DialogResult.OKで閉じるようにした
                    DialogResult = DialogResult.OK;
                   
				}
				else if(frm.m_ErraAdr == true)
				{
					// The form is shown again before the message box so that the message does not
					// appear over a hidden screen.
					this.Show();
					MessageBox.Show("対象地区の地図がインストールされていないため検索はできません。","路線価等情報公開システムVer4.00");
				}
				else
				{
					this.Show();
				}
			}
			catch(Exception )
			{
                MessageBox.Show("対象地区の地図がインストールされていないため検索はできません。", "路線価等情報公開システムVer4.00");
			}
			finally
			{
				Console.WriteLine(drevent.ToString());
			}
		}

		private void frmSelect_Load(object sender, System.EventArgs e)
		{
			// Together with the Resize handler, this keeps the form maximized; any attempt to
			// restore or resize it is undone.
			WindowState = FormWindowState.Maximized;
		}

		private void frmSelect_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// OK means the back button or a child's MapShowing started the close, so it goes ahead
			// without an exit check.
			if(DialogResult == DialogResult.OK){
				return;
			}
			
			// Any other close, such as from the title bar, asks m_ViewMain.Exit(); a false answer
			// cancels it and keeps this screen open.
			if(!m_ViewMain.Exit()){
				e.Cancel = true;
			}
		}

		private void frmSelect_Closed(object sender, System.EventArgs e)
		{
		}

		private void frmSelect_Resize(object sender, System.EventArgs e)
		{
			WindowState = FormWindowState.Maximized;
		}

		private void frmAdd_MapShowing(object sender, System.EventArgs e)
		{
			// The three MapShowing handlers are identical. The OK result makes the close skip the
			// exit check while the map view takes over.
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void frmSubMap_MapShowing(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void frmMark_MapShowing(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void frmAdd_Load(object sender, System.EventArgs e)
		{
			// Hidden rather than closed, so the btn*_Click handler can show this form again if the
			// child is dismissed.
			this.Hide();
		}
		private void frmMark_Load(object sender, System.EventArgs e)
		{
			this.Hide();
		}
		private void frmSubMap_Load(object sender, System.EventArgs e)
		{
			this.Hide();
		}

	}
}
