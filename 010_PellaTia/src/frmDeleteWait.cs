/*
 * Modal wait dialog that sends the rows the caller marked deleted in the group table to AttMdb,
 * then removes everything tied to each deleted group. Load starts a short timer so the label can
 * paint before the work runs on the UI thread. The single tick attaches a handler to
 * AttMdbCommand.ExcuteCommand around ExcuteCommandProc and closes the form whatever happens.
 * Per-group cleanup runs in the RowUpdated handler as each delete succeeds.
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
	/// frmDeleteWait の概要の説明です。
	/// </summary>
	public class frmDeleteWait : System.Windows.Forms.Form
	{
		private System.Data.DataTable m_dt;
		private DBCommon m_DB;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmDeleteWait( System.Data.DataTable dt )
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			m_dt = dt;
			m_DB = new DBCommon();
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

		#region Windows フォーム デザイナ で生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 29);
			this.label1.TabIndex = 1;
			this.label1.Text = "データを削除しています・・・";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// timer1
			// 
			this.timer1.Interval = 10;
			// 
			// frmDeleteWait
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(288, 77);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmDeleteWait";
			this.Text = "処理中・・・";
			this.Load += new System.EventHandler(this.frmDeleteWait_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		#endregion

		#region Private Function

		private void frmDeleteWait_Load(object sender, System.EventArgs e)
		{
			this.CenterToScreen();
			this.timer1.Enabled = true;
			this.timer1.Tick += new EventHandler( timer1_Tick );
		}

		private void timer1_Tick( object sender, EventArgs e)
		{
			// Disabled first so the 10 ms timer fires only once.
			this.timer1.Enabled = false;
			try
			{
				AttMdbCommand.ExcuteCommand +=new AttMdbCommand.ExcuteCommandHandler( AttMdbCommand_ExcuteCommand );
				AttMdbCommand.ExcuteCommandProc();
				AttMdbCommand.ExcuteCommand -=new AttMdbCommand.ExcuteCommandHandler( AttMdbCommand_ExcuteCommand );

			}
			catch ( Exception ex )
			{
				frmMain.ShowErrMessage( ex );
			}
			finally
			{
				// Closes on success and failure alike; errors have already been shown.
				Close();
			}
		}

		private bool AttMdbCommand_ExcuteCommand( OleDbCommand cmd )
		{
			// TableDirect over AttMdb gives the command builder the table to generate a DELETE
			// from, so rows marked deleted in m_dt become DELETE statements.
			cmd.CommandType = CommandType.TableDirect;
			cmd.CommandText = DBCommon.ATT_MDB;
			OleDbDataAdapter da = new OleDbDataAdapter( cmd );
			OleDbCommandBuilder cb = new OleDbCommandBuilder( da );
			da.DeleteCommand = cb.GetDeleteCommand();
			da.RowUpdated += new OleDbRowUpdatedEventHandler( da_RowUpdated );

			try
			{
				// True when at least one row was deleted; errors are shown here and returned as
				// false.
				if ( 0 < da.Update( m_dt ) )
				{
					return true;
				}
				return false;
			}
			catch ( Exception ex )
			{
				frmMain.ShowErrMessage( ex );
				return false;
			}
		}

		private void da_RowUpdated( object sender, OleDbRowUpdatedEventArgs e )
		{
			// Acts only on deletes that removed a record; values come from the Original version
			// because a deleted row has no current values.
			if ( e.StatementType == StatementType.Delete && e.Status == UpdateStatus.Continue && e.Errors == null && 0 < e.RecordsAffected )
			{
				OleDbCommand cmd = e.Command;
				// Column 2 is the group identity and column 1 its folder, e.g. identity 2005 drops
				// MAP_VIEW2005 and removes folder\AttMdb2005.
				string identity = e.Row[2, DataRowVersion.Original].ToString();
				string path = e.Row[1, DataRowVersion.Original].ToString();

				cmd.CommandText = "DROP TABLE MAP_VIEW" + identity;
				cmd.ExecuteNonQuery();
				cmd.CommandText = "DELETE * FROM S_合併市区町村 WHERE Identity = '" + identity.Replace( "'", "''" ) + "'";
				cmd.ExecuteNonQuery();

				// Order matters: the view files are found through AttMdbView rows, so they are
				// deleted before those rows; MapViewIdentity carries the identity to that step.
				DBCommon.MapViewIdentity = identity;
				DeleteAttMdbViewContents();
				cmd.CommandText = "DELETE * FROM AttMdbView WHERE 年度 = '" + identity.Replace( "'", "''" ) + "'";
				cmd.ExecuteNonQuery();

				// 差分データフォルダの削除
				string bkpath = System.IO.Path.Combine( path, "AttMdb" + identity );
				if ( System.IO.Directory.Exists( bkpath ) )
				{
					System.IO.Directory.Delete( bkpath, true );
				}
			}
		}

		private void DeleteAttMdbViewContents()
		{
			string sql = "SELECT パス FROM AttMdbView WHERE 年度 ='" + DBCommon.MapViewIdentity.Replace( "'", "''" ) + "'";
			DataTable dt = m_DB.GetDataTable( sql, m_DB.GetRsnKConStr() );
			foreach ( DataRow dr in dt.Rows )
			{
				string path = dr["パス"].ToString();
				if ( System.IO.File.Exists( path ) )
				{
					System.IO.File.Delete( path );
				}
			}
		}
		#endregion

	}
}
