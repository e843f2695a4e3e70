/*
 * Writes text lines to a Shift-JIS log file. CreateFile opens the file, overwriting it, and keeps
 * its path. Write adds a newline to each line but writes nothing after Close or after a failed
 * CreateFile. DeleteFile removes the file by the kept path.
 */
namespace RosenInstall
{
    using System;
    using System.IO;
    using System.Data.OleDb;
    using System.Windows.Forms;
    using System.Text;
    
    public class CErrLogFileIO
	{
        private StreamWriter m_fs;
		string m_filename;

		public CErrLogFileIO()
		{
            m_fs = null;
		}
        public bool CreateFile(string filename)
		{
			try
			{
				m_filename = filename;
                m_fs = new StreamWriter(filename, false, Encoding.GetEncoding("shift-jis"));
			}
			catch
			{
				m_fs = null;
				return false;
			}
			return true;
		}
        public void Write(string writeline)
		{	
            if( m_fs != null )
            {
                m_fs.Write(writeline + System.Environment.NewLine);
            }
		}
        public void Close()
        {
            if (m_fs != null)
            {
                m_fs.Close();
            }
            m_fs = null;
        }
        public void DeleteFile()
        {
            if (m_filename.Length == 0)
            {
                return;
            }
            if (File.Exists(m_filename))
            {
                File.Delete(m_filename);
            }
        }
		public string GetFileName()
		{
			// Format D is the current culture's long date pattern, so the name holds today's date
			// without a time and changes each day.
			return (string.Format("{0:D}",System.DateTime.Today) + ".log");
		}
		
	}
}
