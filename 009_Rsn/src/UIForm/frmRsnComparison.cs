/*
 * Dialog that lists the attribute-view entries for one DataKind as checkboxes and lets the user
 * confirm or cancel a comparison selection. The constructor reads the table from CRsnCommon and
 * copies each row's first column into the list in row order, so a checked index in CheckedList
 * points to the same row in ReadedData. The buttons only set DialogResult and close, and the
 * caller reads the checked items and the table afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Rsn.UIForm
{
	public class frmRsnComparison : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.Button btnExcute;
		public System.Windows.Forms.Button btnClose;
		public System.Windows.Forms.CheckedListBox lstRsnData;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

        public string[] codes = new string[] { "", "" };


		private System.Data.DataTable m_ReadedData;


		public frmRsnComparison( CRsnCommon cmn, DataKind kind)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_ReadedData = CRsnCommon.GetAttViewList(kind, false);

			foreach(DataRow d  in m_ReadedData.Rows)
			{
				lstRsnData.Items.Add(d[0]);
			}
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
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip( this.components );
			this.btnExcute = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.lstRsnData = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// btnExcute
			// 
			this.btnExcute.BackColor = System.Drawing.SystemColors.Control;
			this.btnExcute.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnExcute.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnExcute.Location = new System.Drawing.Point( 127, 149 );
			this.btnExcute.Name = "btnExcute";
			this.btnExcute.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnExcute.Size = new System.Drawing.Size( 54, 24 );
			this.btnExcute.TabIndex = 5;
			this.btnExcute.Text = "実行";
			this.btnExcute.Click += new System.EventHandler( this.btnExcute_Click );
			// 
			// btnClose
			// 
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClose.Location = new System.Drawing.Point( 184, 148 );
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnClose.Size = new System.Drawing.Size( 56, 25 );
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler( this.btnClose_Click );
			// 
			// lstRsnData
			// 
			this.lstRsnData.BackColor = System.Drawing.SystemColors.Window;
			this.lstRsnData.CheckOnClick = true;
			this.lstRsnData.Cursor = System.Windows.Forms.Cursors.Default;
			this.lstRsnData.Font = new System.Drawing.Font( "ＭＳ Ｐゴシック", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 128 ) ) );
			this.lstRsnData.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstRsnData.Location = new System.Drawing.Point( 4, 4 );
			this.lstRsnData.Name = "lstRsnData";
			this.lstRsnData.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstRsnData.Size = new System.Drawing.Size( 235, 130 );
			this.lstRsnData.TabIndex = 3;
			// 
			// frmRsnComparison
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 6, 13 );
			this.ClientSize = new System.Drawing.Size( 245, 176 );
			this.ControlBox = false;
			this.Controls.Add( this.btnClose );
			this.Controls.Add( this.lstRsnData );
			this.Controls.Add( this.btnExcute );
			this.Font = new System.Drawing.Font( "MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 128 ) ) );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRsnComparison";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "路線価線ﾃﾞｰﾀ比較設定";
			this.Load += new System.EventHandler( this.frmRsnComparison_Load );
			this.ResumeLayout( false );

		}
		#endregion

		#region — イベント プロシージャ —

		private void btnClose_Click( object sender, System.EventArgs e )
		{
			// Cancel lets the code that showed this dialog tell closing apart from Execute.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btnExcute_Click( object sender, System.EventArgs e )
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void frmRsnComparison_Load( object sender, System.EventArgs e )
		{
			this.Location = CRsnCommon.GetLocation();

			// With no rows there is nothing to choose, so Execute stays disabled and the dialog
			// can only return Cancel.
			if( this.lstRsnData.Items.Count == 0 )
			{
				this.btnExcute.Enabled = false;
			}
		}

		#endregion
		public CheckedListBox CheckedList
		{
			get{ return lstRsnData; }
		}

		public DataTable ReadedData
		{
			get{ return m_ReadedData; }
		}
	}
}
