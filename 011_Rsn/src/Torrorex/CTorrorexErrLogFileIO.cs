/*
 * Writes an error log as Shift-JIS text. CreateFile opens the file, overwriting it, and remembers
 * its name. Write adds lines, Close releases the writer, and DeleteFile removes the remembered
 * file. Write and Close do nothing when no writer is open. GetFileName only builds a date-based
 * name and uses no state.
 */
using System;
using System.IO;
using System.Text;

namespace Torrorex
{
    /// <summary>
    /// エラーログのファイルを扱うクラス
    /// </summary>
    public class CTorrorexErrLogFileIO
    {
        /// <summary>
        /// Null before CreateFile, after it fails, and after Close.
        /// </summary>
        private StreamWriter m_fs = null;
        private string m_filename = null;

        /// <summary>
        /// CTorrorexErrLogFileIOクラスのインスタンスを初期化する。
        /// </summary>
        public CTorrorexErrLogFileIO()
            : base()
        {
            this.m_fs = null;
        }

        /// <summary>
        /// エラーログのファイルを新規作成する
        /// </summary>
        /// <param name="filename">ファイル名</param>
        /// <returns>作成完了かどうか</returns>
        public Boolean CreateFile(String filename)
        {
            try
            {
                // The name is stored before opening, so it is kept even when opening fails, and
                // DeleteFile still targets it.
                this.m_filename = filename;
                // false means an existing file is truncated, not appended to.
                this.m_fs = new System.IO.StreamWriter(filename, false, Encoding.GetEncoding("shift-jis"));
            }
            catch
            {
                this.m_fs = null;
                // Every exception, such as a bad path or denied access, becomes a false return
                // instead of propagating.
                return false;
            }

            return true;
        }

        /// <summary>
        /// ファイルを書き込む
        /// </summary>
        /// <param name="writeline">書き込む内容</param>
        public void Write(String writeline)
        {
            // With no open writer, the text is dropped without error.
            if (this.m_fs != null)
            {
                // エラーログにテキストを書き込む
                this.m_fs.Write(writeline + Environment.NewLine);
            }

            return;
        }

        /// <summary>
        /// ファイルを閉じる
        /// </summary>
        public void Close()
        {
            if (this.m_fs != null)
            {
                // エラーログを閉じる
                this.m_fs.Close();
            }

            // Makes a second Close harmless and causes later Write calls to be ignored.
            this.m_fs = null;

            return;
        }

        /// <summary>
        /// ファイルを削除する
        /// </summary>
        public void DeleteFile()
        {
            // ファイル名が設定されていないときは何もしません
            if (String.IsNullOrEmpty(this.m_filename))
            {
                return;
            }

            // A missing file is not an error, and the writer in m_fs is left alone.
            if (File.Exists(this.m_filename))
            {
                File.Delete(this.m_filename);
            }

            return;
        }

        /// <summary>
        /// 日付からファイル名を取得する。
        /// </summary>
        /// <returns>ファイル名</returns>
        public String GetFileName()
        {
            // "D" is the current culture's long-date pattern, so the name varies by culture and
            // has no directory part.
            return String.Format("{0:D}", DateTime.Today) + ".log";
        }
    }

}
