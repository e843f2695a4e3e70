/*
 * Writes text lines to one Shift-JIS file: CreateFile opens it and replaces any existing content,
 * Write adds a line while it is open, Close releases it, and DeleteFile removes it by the
 * remembered name. If opening fails, the writer stays null, so later Write and Close calls do
 * nothing instead of throwing.
 */
using System;
using System.Text;
using System.IO;

namespace UnInstallAttr
{
    public class CErrLogFileIO
    {
        //*変数宣言***************************************************************
        private	System.IO.StreamWriter m_fs;
        private string			m_filename;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CErrLogFileIO()
        {
            m_fs = null;
        }

        /// <summary>  	
        /// ファイルオープン
        /// </summary>
        /// <param name="filename">オープンするファイル名</param>	
        /// <returns>成否</returns>	
        public bool CreateFile(string filename)
        {
            try {
                m_filename = filename;
                // The name is stored before opening, so DeleteFile can still find the file if the
                // open fails. The false argument truncates an existing file instead of appending
                // to it.
                m_fs = new System.IO.StreamWriter(filename, false ,System.Text.Encoding.GetEncoding("shift-jis") );
            }
            catch {
                m_fs = null;
                return(false);
            }
            return (true);
        }
    
        /// <summary>  	
        /// 書き込み
        /// </summary>
        /// <param name="writeline">書き込む文字ライン</param>	
        public void Write(string writeline)
        {
            if(m_fs != null)
                m_fs.Write(writeline + Environment.NewLine);
        }
    
        /// <summary>  	
        /// 閉じる
        /// </summary>   	
        public void Close()
        {
            if(m_fs != null) 
                m_fs.Close();
            m_fs = null;
        }

        /// <summary>  
        /// 強制削除
        /// </summary>
        public void DeleteFile()
        {
            if(m_filename.Length == 0) 
                return;
            if(File.Exists(m_filename))
                File.Delete(m_filename);

        }

        public string GetFileName()
        {
            // Builds the name from today's date in the current culture's long date pattern plus
            // ".log". It ignores the stored file name.
            return String.Format("{0:D}" , System.DateTime.Today ) + ".log";
        }
    }
}
