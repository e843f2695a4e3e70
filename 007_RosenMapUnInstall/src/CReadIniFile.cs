/*
 * Wraps the Win32 private profile functions to read and write INI values. A caller sets MapPath
 * and then calls WriteMapPath to store it as the Path key of section SET in ROSENMAP.INI.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace RosenMapUnInstall
{
    /// <summary>
    /// ＩＮＩファイル操作クラス
    /// </summary>
    public class CReadIniFile
    {
    #region 定数定義
        /// <summary>ROSEN.INI</summary>
        private const string ROSEN_FILE  = "ROSEN.INI";
        /// <summary>ROSENMAP.INI</summary>
        private const string ROSENMAP_FILE  = "ROSENMAP.INI";

    #endregion

    #region メンバ定義
        // メンバ
        /// <summary>05/12/16 地図格納フォルダ</summary>
        private string m_MapPath;              //地図格納フォルダ 05/12/16
    #endregion

    #region INIファイル操作のＷＩＮ32ＡＰＩ
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, IntPtr lpReturnedString, int nSize, string lpFileName);
        /// <summary>
        /// Returns false when the write fails; WriteMapPath ignores the result.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
    #endregion

    #region 関数未使用時の対応
#pragma warning disable 1591
    #endregion

    #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CReadIniFile()
        {
	     // Starts empty, so WriteMapPath writes an empty value unless MapPath has been set first.
	     m_MapPath = "";                     // 05/12/16
       }
    #endregion
    #region 外部メソッド
        /// <summary>
        /// ＩＮＩファイルの読み込み
        /// </summary>
        /// <param name="AppName">ＩＮＩファイルのセクション名</param>
        /// <param name="KeyName">ＩＮＩファイルのキー名</param>
        /// <param name="FileName">ＩＮＩファイル名</param>
        /// <returns>ＩＮＩファイルの値</returns>
        /// <remarks>
        /// 戻り値は文字列型で返ります。
        /// </remarks>
        private string GetPrivateProfileString(string AppName, string KeyName, string FileName )
        {
            IntPtr wk;
            // Allocates room for 256 characters of the platform's default width, matching
            // CharSet.Auto. Longer values are truncated to fit, and a missing key yields an empty
            // string through the empty default.
            wk = Marshal.AllocHGlobal(256 * Marshal.SystemDefaultCharSize);
            GetPrivateProfileString(AppName, KeyName, "", wk, 256, FileName);
            string RetStr = Marshal.PtrToStringAuto(wk);
            // The buffer is freed right after being copied into a managed string, because
            // unmanaged memory is not collected.
            Marshal.FreeHGlobal(wk);
            return RetStr;
        }

        /// <summary>
        /// 05/12/16 地図が格納されているフォルダを書き込む
        /// </summary>
        public void WriteMapPath()
        {
            // ROSENMAP.INI is given without a folder, so Windows resolves it in the Windows
            // directory.
            WritePrivateProfileString("SET", "Path", m_MapPath, ROSENMAP_FILE);
        }

    #endregion

        

        /// <summary>地図格納フォルダ</summary>
	public string MapPath {
	    get{ return m_MapPath;}
	    set{ m_MapPath = value; }
	}
    }
}
