/*
 * Writes a Shift-JIS text log. CreateFile opens and truncates the file, Write appends one line
 * while it is open, Close releases it, and DeleteFile removes the file last named to CreateFile.
 * Writes after a failed CreateFile or after Close are dropped.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;

namespace PellaTia
{
	/// <summary>
	/// エラーログファイル入出力クラス
	/// </summary>
	public class CErrLogFileIO
	{
		private StreamWriter m_fs;
		string m_filename;

		public CErrLogFileIO()
		{
			m_fs = null;
		}

		public bool CreateFile( string filename )
		{
			try
			{
				m_filename = filename;

				m_fs = new StreamWriter( filename, false, Encoding.GetEncoding("shift-jis") );
			}
			catch
			{
				m_fs = null;
				return false;
			}
			return true;
		}

		public void Write( string writeline )
		{
			if ( m_fs != null )
			{
				m_fs.Write( writeline + Environment.NewLine );
			}
		}

		public void Close()
		{
			if ( m_fs != null )
			{
				m_fs.Close();
			}
			m_fs = null;
		}

		public void DeleteFile()
		{
			if ( m_filename.Length == 0 )
			{
				return;
			}
			if ( System.IO.File.Exists( m_filename) )
			{
				System.IO.File.Delete( m_filename );
			}
		}
		public string GetFileName()
		{
			// The "{0:D}" format is the current culture's long date pattern, so the name stays the
			// same for the whole day.
			return String.Format( "{0:D}", System.DateTime.Today ) + ".log";
		}
	}
}
