/*
 * Lets the user pick data groups to delete from a DataTable of groups. It lists group titles in a
 * checked list box, asks for confirmation, checks that each checked title matches exactly one row,
 * marks those rows deleted and passes the table to frmDeleteWait to apply. The dialog stays open
 * whenever DialogResult is Cancel, because the Closing handler cancels the close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace PellaTia
{
	/// <summary>
	/// フォーム
	/// </summary>
	public class frmEditEnv : System.Windows.Forms.Form
	{
		private System.Data.DataTable m_dt;
		private Form m_Parent;


		private System.Windows.Forms.CheckedListBox clbEnv;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmEditEnv( DataTable dt, Form frm )
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.Text = "データグループの削除";
			m_dt = dt;
			m_Parent = frm;
			
			// 環境設定情報リストボックスのセット
			InitListBox();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.clbEnv = new System.Windows.Forms.CheckedListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// clbEnv
			// 
			this.clbEnv.CheckOnClick = true;
			this.clbEnv.Location = new System.Drawing.Point(15, 9);
			this.clbEnv.Name = "clbEnv";
			this.clbEnv.Size = new System.Drawing.Size(300, 158);
			this.clbEnv.TabIndex = 0;
			this.clbEnv.DoubleClick += new System.EventHandler(this.clbEnv_DoubleClick);
			this.clbEnv.SelectedIndexChanged += new System.EventHandler(this.clbEnv_SelectedIndexChanged);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(157, 176);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "削除実行";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(240, 176);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "閉じる";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmEditEnv
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(330, 207);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.clbEnv);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditEnv";
			this.ShowInTaskbar = false;
			this.Text = "データグループの削除";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmEditEnv_Closing);
			this.Load += new System.EventHandler(this.frmEditEnv_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		#endregion

		#region Protected Event

		#endregion

		#region Control Events
		/// <summary>
		/// イベントハンドラ：削除実行ボタンクリックイベント
		/// </summary>
		/// <param name="sender">ソース</param>
		/// <param name="e">引数</param>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// 指定された環境設定を削除する処理
				if ( 0 < clbEnv.SelectedItems.Count )
				{
					DialogResult dr = MessageBox.Show( "選択されたデータグループを削除しますか？",
						"データグループ管理プログラム",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if ( dr == DialogResult.No )
					{
						this.DialogResult = DialogResult.Cancel;
						return;
					}
					// Every title is validated before any row is touched, so an ambiguous title
					// leaves the table unchanged.
					foreach ( string tile in clbEnv.CheckedItems )
					{
						// Doubling single quotes keeps the title a valid DataTable filter literal.
						DataRow[] drs = m_dt.Select( "Title = '" + tile.Replace( "'", "''" ) + "'" );
						if ( drs.Length != 1 )
						{
							MessageBox.Show( "名称が重複しています。名称変更画面から修正してください。"
								,"データグループ管理プログラム",
								MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
							this.DialogResult = DialogResult.Cancel;
							return;
						}
					}
					foreach ( string tile in clbEnv.CheckedItems )
					{
						// Delete only marks the row; frmDeleteWait sends the deletions to the
						// database.
						m_dt.Select( "Title = '" + tile.Replace( "'", "''" ) + "'" )[0].Delete();
					}
					frmDeleteWait f = new frmDeleteWait( m_dt );
					f.ShowDialog();
				}
			}
			catch ( Exception ex )
			{
				frmMain.ShowErrMessage( ex );
			}
			Close();
		}
		#endregion

		#region プライベート
		/// <summary>
		///  フォームを中央に表示する
		/// </summary>
		/// <param name="sender">ソース</param>
		/// <param name="e">引数</param>
		private void frmEditEnv_Load(object sender, System.EventArgs e)
		{
			this.CenterToScreen();
		}

		private void frmEditEnv_Closing(object sender, CancelEventArgs e)
		{
			if ( this.DialogResult == DialogResult.Cancel )
			{
				e.Cancel = true;
			}
		}
		#endregion

		private void clbEnv_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// OK is enabled only while at least one item is checked.
			if ( 0 < this.clbEnv.CheckedItems.Count )
			{
				btnOK.Enabled = true;
			}
			else
			{
				btnOK.Enabled = false;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Abort rather than Cancel, so the Closing handler lets the dialog close.
			this.DialogResult = DialogResult.Abort;
			Close();
		}
		private void InitListBox()
		{
			clbEnv.Items.Clear();
			foreach ( DataRow dr in m_dt.Rows )
			{
				// Column 2 is the group identity. Identities shorter than four characters and
				// "3202" are listed by their column 0 title, so "52" and "3202" appear but "2005"
				// does not.
				if ( dr[2].ToString().Length < 4 )
				{
					clbEnv.Items.Add( dr[0].ToString() );
				}
				else
				{
					switch ( dr[2].ToString() )
					{
						case "3202":
							clbEnv.Items.Add( dr[0].ToString() );
							break;
						default:
							break;
					}
				}
			}
		}

		private void clbEnv_DoubleClick(object sender, System.EventArgs e)
		{
			// Same enabling rule as on selection change.
			if ( 0 < this.clbEnv.CheckedItems.Count )
			{
				btnOK.Enabled = true;
			}
			else
			{
				btnOK.Enabled = false;
			}	
		}
	}
}
