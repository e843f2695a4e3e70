/*
 * Shows a small wait dialog that works out one number and then closes itself: either the total
 * size of a folder through a CFileTree, or the free space of the drive that holds a destination
 * folder. A non-null tree from the constructor selects folder size. Load starts a one-shot timer
 * so the dialog can paint before the blocking work runs. The caller reads Result or DriveSpaceSize
 * after the dialog closes, where 0 means failure.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PellaTia
{
	/// <summary>
	/// 容量計算の待機画面。フォルダの合計サイズ、または保存先ドライブの空き容量を求めて閉じる
	/// </summary>
	public class frmWait : System.Windows.Forms.Form
	{
		private CFileTree m_tree;
		private string m_SourceFolder;
		private string m_DestFolder;
		private long m_Result;
		private ulong m_DriveSpaceSize;

		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;

		/// <summary>フォルダの合計サイズを求める</summary>
		public frmWait( CFileTree tree )
		{
			InitializeComponent();
			m_tree = tree;
			lblInfo.Text = "フォルダの容量を計算しています・・・";
		}

		/// <summary>保存先ドライブの空き容量を求める</summary>
		public frmWait( string folder )
		{
			InitializeComponent();
			m_DestFolder = folder;
			lblInfo.Text = "ドライブの空き容量を調べています・・・";
		}

		/// <summary>サイズを求めるフォルダ</summary>
		public string SourceFolder
		{
			get { return m_SourceFolder; }
			set { m_SourceFolder = value; }
		}

		/// <summary>フォルダの合計バイト数(0:失敗)</summary>
		public long Result
		{
			get { return m_Result; }
		}

		/// <summary>保存先ドライブの空きバイト数(0:失敗)</summary>
		public ulong DriveSpaceSize
		{
			get { return m_DriveSpaceSize; }
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblInfo = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			this.lblInfo.Location = new System.Drawing.Point(16, 16);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(256, 24);
			this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.timer1.Interval = 1;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(288, 56);
			this.ControlBox = false;
			this.Controls.Add(this.lblInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmWait";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = frmMain.APP_NAME;
			this.Load += new System.EventHandler(this.frmWait_Load);
			this.ResumeLayout(false);
		}

		private void frmWait_Load( object sender, System.EventArgs e )
		{
			timer1.Enabled = true;
		}

		private void timer1_Tick( object sender, System.EventArgs e )
		{
			// Disabled first so the work runs only once.
			timer1.Enabled = false;
			try
			{
				// SourceFolder must be set before showing; a null folder makes DirectoryInfo
				// throw, and the catch then leaves 0.
				if( m_tree != null )
				{
					// 列挙(foreach)はフォルダ作成のイベントを起こすので、サイズだけを数える
					m_Result = m_tree.GetSize( new DirectoryInfo( m_SourceFolder ) );
				}
				else
				{
					m_DriveSpaceSize = GetDriveSpace( m_DestFolder );
				}
			}
			catch
			{
				m_Result = 0;
				m_DriveSpaceSize = 0;
			}
			Close();
		}

		/// <summary>
		/// フォルダのあるドライブ(最も長く一致するルート)の空き容量
		/// </summary>
		private static ulong GetDriveSpace( string folder )
		{
			string sep = Path.DirectorySeparatorChar.ToString();
			// A separator is added to both the path and each root, so D:\mnt matches root D:\mnt\
			// while D:\mnt2 does not. Of all the matching ready roots the longest wins, so for
			// D:\mnt\x a volume mounted at D:\mnt\ beats D:\.
			string full = Path.GetFullPath( folder ) + sep;
			DriveInfo drive = null;
			int len = -1;
			foreach( DriveInfo d in DriveInfo.GetDrives() )
			{
				string root = d.RootDirectory.FullName;
				if( !root.EndsWith( sep ) ) root += sep;
				if( full.StartsWith( root, StringComparison.OrdinalIgnoreCase ) && root.Length > len && d.IsReady )
				{
					drive = d;
					len = root.Length;
				}
			}
			if( drive == null ) return 0;
			return (ulong)drive.AvailableFreeSpace;
		}
	}
}
