/*
 * Reads installer settings in stages. The constructor fetches the application folder from
 * ROSEN.INI, and ReadBasePath fetches the CD folder. ReadSetUpFile then loads the map identity,
 * title and data-group identity from the CD's SETUP.INI, plus every line of SETUP.DAT. This order
 * matters, because CheckSetUpFile and ReadSetUpFile use m_BasePath, which stays empty until
 * ReadBasePath runs. LineData then hands out the loaded lines one at a time, and WriteMapPath
 * stores the caller-set MapPath into ROSENMAP.INI.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace RosenInstall
{
	/// <summary>
	/// ＩＮＩファイルと地図インストール設定ファイルの読み込み
	/// </summary>
	/// <remarks>
	/// ROSEN.INI    [SET] Path         路線価アプリケーションのフォルダ
	///              [SETUP] Path       インストールCDのフォルダ
	/// ROSENMAP.INI [SET] Path         地図格納フォルダ
	/// CDの SETUP.INI [MAP] Identity, Title  地図の識別子と名称
	///                [DATA] Identity        データグループの識別子
	/// CDの SETUP.DAT                  地図インストール設定ファイル（１行１市区町村）
	/// </remarks>
	public class CReadIniFile
	{
		private const string ROSEN_FILE = "ROSEN.INI";
		private const string ROSENMAP_FILE = "ROSENMAP.INI";
		private const string SETUP_INI = "SETUP.INI";
		private const string SETUP_FILE = "SETUP.DAT";

		private string m_RosenPath;
		private string m_BasePath;
		private string m_MapPath;
		private string m_MapIdentity;
		private string m_MapTitle;
		private string m_DataGroupIdentity;
		private string[] m_Lines;
		private int m_LineIndex;

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

		public CReadIniFile()
		{
			// Windows looks up a bare file name such as ROSEN.INI in the Windows directory, not
			// the current folder.
			m_RosenPath = GetIniData("SET", "Path", ROSEN_FILE);
			m_MapPath = "";
			m_BasePath = "";
			m_MapIdentity = "";
			m_MapTitle = "";
			m_DataGroupIdentity = "";
		}

		/// <summary>
		/// ＩＮＩファイルの値を読み込む（無い場合は空文字）
		/// </summary>
		public static string GetIniData(string AppName, string KeyName, string FileName)
		{
			StringBuilder sb = new StringBuilder(1024);
			// The empty default makes a missing section or key return "". Longer values are cut to
			// the 1023 characters that fit with the terminator.
			GetPrivateProfileString(AppName, KeyName, "", sb, sb.Capacity, FileName);
			return sb.ToString();
		}

		/// <summary>
		/// ドライブの空き容量（バイト）
		/// </summary>
		public static long GetDiskFreeSpace(string strDrive)
		{
			// DriveInfo accepts a drive letter or root such as "C" or "C:\".
			return new DriveInfo(strDrive).AvailableFreeSpace;
		}

		/// <summary>
		/// インストールCDのフォルダを読み込む
		/// </summary>
		public string ReadBasePath()
		{
			m_BasePath = GetIniData("SETUP", "Path", ROSEN_FILE);
			return m_BasePath;
		}

		/// <summary>
		/// 路線価アプリケーションがインストールされているか
		/// </summary>
		public bool CheckRosenAPP()
		{
			// An empty path from the INI counts as not installed, before the directory is even
			// checked.
			return m_RosenPath.Length > 0 && Directory.Exists(m_RosenPath);
		}

		/// <summary>
		/// 地図インストール設定ファイルがあるか
		/// </summary>
		public bool CheckSetUpFile()
		{
			// Both SETUP.INI and SETUP.DAT must exist. Call this before ReadSetUpFile, which reads
			// SETUP.DAT without checking.
			return m_BasePath.Length > 0
				&& File.Exists(Path.Combine(m_BasePath, SETUP_INI))
				&& File.Exists(Path.Combine(m_BasePath, SETUP_FILE));
		}

		/// <summary>
		/// 地図インストール設定ファイルを読み込む
		/// </summary>
		public bool ReadSetUpFile()
		{
			string strIni = Path.Combine(m_BasePath, SETUP_INI);
			m_MapIdentity = GetIniData("MAP", "Identity", strIni);
			m_MapTitle = GetIniData("MAP", "Title", strIni);
			m_DataGroupIdentity = GetIniData("DATA", "Identity", strIni);
			// SETUP.DAT is decoded as Shift_JIS and read whole. The cursor is reset so LineData
			// starts again from the first line.
			m_Lines = File.ReadAllLines(Path.Combine(m_BasePath, SETUP_FILE), Encoding.GetEncoding("shift_jis"));
			m_LineIndex = 0;
			// The lines are loaded even when this returns false for an empty map identity.
			return m_MapIdentity.Length > 0;
		}

		/// <summary>
		/// 05/12/16 地図が格納されているフォルダを書き込む
		/// </summary>
		public void WriteMapPath()
		{
			// If the caller never set MapPath, the empty default is written as is.
			WritePrivateProfileString("SET", "Path", m_MapPath, ROSENMAP_FILE);
		}

		/// <summary>
		/// 設定ファイルの次の行（終わりはnull）
		/// </summary>
		public string LineData
		{
			get
			{
				// Returns null before ReadSetUpFile or after the last line, which ends the
				// caller's read loop.
				if (m_Lines == null || m_LineIndex >= m_Lines.Length)
				{
					return null;
				}
				// Each get advances the cursor, so reading the property twice skips a line.
				return m_Lines[m_LineIndex++];
			}
		}

		/// <summary>路線価アプリケーションのフォルダ</summary>
		public string RosenPath
		{
			get { return m_RosenPath; }
		}

		/// <summary>地図格納フォルダ</summary>
		public string MapPath
		{
			get { return m_MapPath; }
			set { m_MapPath = value; }
		}

		/// <summary>地図の識別子</summary>
		public string MapIdentity
		{
			get { return m_MapIdentity; }
		}

		/// <summary>地図の名称</summary>
		public string MapTitle
		{
			get { return m_MapTitle; }
		}

		/// <summary>データグループの識別子</summary>
		public string DataGroupIdentity
		{
			get { return m_DataGroupIdentity; }
		}
	}
}
