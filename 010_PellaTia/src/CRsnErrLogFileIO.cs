/*
 * Writes lines to a Shift-JIS text file. CreateFile opens it and replaces any earlier contents,
 * Write adds one line ending in the platform newline, and Close releases the writer. LogSave in
 * CRsnBaseData calls them in that order.
 */
namespace PellaTia
{
    using System;
    using System.IO;
    using System.Text;

    public class CRsnErrLogFileIO
    {
        private string m_filename;
        private StreamWriter m_fs;

        public CRsnErrLogFileIO()
        {
            this.m_fs = null;
        }

        /// <summary>
        /// If opening fails, the writer is reset to null and the exception is rethrown, so Write
        /// and Close then do nothing.
        /// </summary>
        public bool CreateFile(string filename)
        {
            try
            {
                this.m_filename = filename;
                this.m_fs = new StreamWriter(filename, false, Encoding.GetEncoding("shift-jis"));
            }
            catch (Exception exception)
            {
                this.m_fs = null;
                throw exception;
            }
            return true;
        }

        /// <summary>
        /// Needs CreateFile to have set m_filename first.
        /// </summary>
        public void DeleteFile()
        {
            if (this.m_filename.Length != 0)
            {
                if (System.IO.File.Exists(this.m_filename))
                {
                    System.IO.File.Delete(this.m_filename);
                }
            }
        }

        public string GetFileName()
        {
            // The D format is the current culture's long date pattern, so the name varies with
            // culture.
            return string.Format("{0:D}", DateTime.Today) + ".log";
        }

        public void Write(string writeline)
        {
            if (this.m_fs != null)
            {
                this.m_fs.Write(writeline + Environment.NewLine);
            }
        }

        public void Close()
        {
            if (this.m_fs != null)
            {
                this.m_fs.Close();
            }
            this.m_fs = null;
        }
    }
}
