/*
 * Menu of five stacked action buttons plus a close button. Copy, delete and rename each fetch a
 * new title list at click time, so changes from an earlier dialog, including a new sort order set
 * through frmAsc, are shown. Submit first requires the base data group to be installed. If a
 * submit work group exists, it asks before deleting it. It then sets CopyBaseIdentity and runs the
 * copy in frmCopyFileWait.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PellaTia
{
	/// <summary>
	/// データグループ管理のメニュー。各画面を開く前に属性MDBの一覧を並び順どおりに読み直す
	/// </summary>
	public class frmTop : System.Windows.Forms.Form
	{
		private DBCommon m_DBCommon;

		private System.Windows.Forms.Button btnCopy;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnRename;
		private System.Windows.Forms.Button btnAsc;
		private System.Windows.Forms.Button btnSubmit;
		private System.Windows.Forms.Button btnClose;

		public frmTop()
		{
			InitializeComponent();
			m_DBCommon = new DBCommon();
		}

		private void InitializeComponent()
		{
			this.btnCopy = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnRename = new System.Windows.Forms.Button();
			this.btnAsc = new System.Windows.Forms.Button();
			this.btnSubmit = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			Button[] buttons = { btnCopy, btnDelete, btnRename, btnAsc, btnSubmit };
			string[] texts = { "データグループの複製・移動", "データグループの削除", "データグループの名称変更",
								 "データグループの並び順", frmMain.APP_NAME2 };
			for( int i = 0; i < buttons.Length; i++ )
			{
				buttons[i].Location = new System.Drawing.Point(16, 16 + i * 36);
				buttons[i].Size = new System.Drawing.Size(288, 28);
				buttons[i].TabIndex = i;
				buttons[i].Text = texts[i];
			}
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnRename.Name = "btnRename";
			this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
			this.btnAsc.Name = "btnAsc";
			this.btnAsc.Click += new System.EventHandler(this.btnAsc_Click);
			this.btnSubmit.Name = "btnSubmit";
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			this.btnClose.Location = new System.Drawing.Point(216, 200);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(88, 24);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(320, 236);
			this.Controls.AddRange(buttons);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTop";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = frmMain.APP_NAME;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// AttMdbの一覧をAttMdbSortの並び順(How 0:名称 1:日付, AscDesc)で取得する
		/// </summary>
		public DataTable GetDataGroupTitleList()
		{
			string sql = "SELECT * FROM AttMdb";
			DataTable sort = m_DBCommon.GetDataTable( "SELECT * FROM AttMdbSort", m_DBCommon.GetRsnKConStr() );
			// Only the first AttMdbSort row is read; a missing table or an empty one leaves the
			// list unsorted.
			if( sort != null && 0 < sort.Rows.Count )
			{
				// How "0" sorts by Title, any other value by Date. An AscDesc that is not a bool,
				// such as DBNull, counts as descending. Example: How 0 with AscDesc true gives
				// "SELECT * FROM AttMdb ORDER BY Title ASC".
				string how = sort.Rows[0]["How"].ToString() == "0" ? "Title" : "Date";
				bool asc = sort.Rows[0]["AscDesc"] is bool && (bool)sort.Rows[0]["AscDesc"];
				sql += " ORDER BY " + how + ( asc ? " ASC" : " DESC" );
			}
			return m_DBCommon.GetDataTable( sql, m_DBCommon.GetRsnKConStr() );
		}

		private void btnCopy_Click( object sender, System.EventArgs e )
		{
			// The using block disposes the dialog after it closes, so each click builds a fresh
			// one.
			using( frmMain f = new frmMain( GetDataGroupTitleList(), this ) )
			{
				f.ShowDialog( this );
			}
		}

		private void btnDelete_Click( object sender, System.EventArgs e )
		{
			using( frmEditEnv f = new frmEditEnv( GetDataGroupTitleList(), this ) )
			{
				f.ShowDialog( this );
			}
		}

		private void btnRename_Click( object sender, System.EventArgs e )
		{
			using( frmRenameEnv f = new frmRenameEnv( GetDataGroupTitleList(), this ) )
			{
				f.ShowDialog( this );
			}
		}

		private void btnAsc_Click( object sender, System.EventArgs e )
		{
			using( frmAsc f = new frmAsc() )
			{
				f.ShowDialog( this );
			}
		}

		/// <summary>
		/// 基準データグループ(3201)から提出作業データグループ(3202)を作る。既にあれば確認のうえ作り直す
		/// </summary>
		private void btnSubmit_Click( object sender, System.EventArgs e )
		{
			CRsnBaseData baseData = new CRsnBaseData();
			if( !baseData.IsCheckBaseIdentityDataGroup() )
			{
				MessageBox.Show( "作成元のデータグループがインストールされていません。", frmMain.APP_NAME2,
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
				return;
			}
			if( baseData.IsCheckSubmitWorkIdentityDataGroup() )
			{
				if( DialogResult.Yes != MessageBox.Show( "作業データは既に作成されています。作り直しますか？", frmMain.APP_NAME2,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question ) )
				{
					return;
				}
				// Deleted only after Yes; No returns with the existing work group untouched.
				baseData.RsnK_DeleteIdentity( baseData.SubmitWorkIdentity );
			}
			baseData.CopyBaseIdentity = CRsnBaseData.BASE_IDENTITY2006;
			using( frmCopyFileWait f = new frmCopyFileWait( baseData ) )
			{
				f.ShowDialog( this );
			}
		}

		private void btnClose_Click( object sender, System.EventArgs e )
		{
			Close();
		}
	}
}
