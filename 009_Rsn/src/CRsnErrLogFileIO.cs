/*
 * Writes an import log as Shift-JIS text lines. CreateFile opens the file, overwriting it; Write
 * adds a line; Close releases it; DeleteFile removes the last named file. Write and Close do
 * nothing when no file is open.
 */
using System;
using System.IO;
using System.Text;

namespace Rsn
{
    /// <summary>
    /// インポート時のログファイルを作成するクラス 4.0対応 2007/09/13
    /// </summary>
    public class CRsnErrLogFileIO
    {
        private StreamWriter m_fs;
        private string m_filename;

        public CRsnErrLogFileIO()
        {
            m_fs = null;
        }

        public bool CreateFile(string filename)
        {
            try
            {
                m_filename = filename;
                // Passing false for append means an existing file is truncated.
                m_fs = new StreamWriter(filename, false, Encoding.GetEncoding("shift-jis"));
            }
            catch
            {
                // On failure the writer stays null, so later Write calls are dropped, but the name
                // is still kept for DeleteFile.
                m_fs = null;
                return false;
            }

            return true;
        }

        public void Write(string writeline)
        {
            if (m_fs != null)
            {
                // Each call adds Environment.NewLine itself.
                m_fs.Write(writeline + Environment.NewLine);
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

        /// <summary>
        /// ファイルを削除する
        /// 作成済みのものを削除する場合はClose()を呼んでから
        /// </summary>
        public void DeleteFile()
        {
            if (string.IsNullOrEmpty(m_filename))
            {
                return;
            }
            if (File.Exists(m_filename))
            {
                File.Delete(m_filename);
            }
        }

        /// <summary>
        /// ファイル名(日付)を返す
        /// </summary>
        /// <returns></returns>
        public string GetFileName()
        {
            // {0:D} uses the current culture's long date pattern, so the name depends on the
            // locale; it is not tied to m_filename.
            string ret = string.Format("{0:D}", DateTime.Today) + ".log";
            return ret;
        }
    }
}
