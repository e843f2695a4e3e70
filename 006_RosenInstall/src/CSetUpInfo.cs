/*
 * Holds one SETUP.DAT line or one merge-table entry. DataSeparate fills the fields from a
 * comma-separated line, while the second constructor builds an entry from a five-digit code alone.
 * OldInfos gathers the entries that share a new code. An entry made from a code lists itself
 * there, and UnionCodeSort yields the new code only once two or more entries are present.
 */
using System;
using System.Collections;

namespace RosenInstall
{
	/// <summary>
	/// 地図インストール設定ファイルの１行分の情報
	/// </summary>
	/// <remarks>
	/// 行はカンマ区切りで、
	/// 都道府県コード,市区町村コード(CDのフォルダ名),都道府県名,市区町村名,新市区町村コード,新市区町村名,座標系,地図CD番号,ユーザーレイヤCD番号,リスト表示(1/0)
	/// 年度の行は 年度,タイトル の２項目です。
	/// </remarks>
	public class CSetUpInfo
	{
		public string strTopoCode;
		public string strTopoCityCode;
		public string strTopoName;
		public string strCityCode;
		public string strCityName;
		public string strNewCode;
		public string strNewCityName;
		public int nTopoCode;
		public int nZahyokei;
		public int DataCDNo;
		public int ULayCDNo;
		public bool InstallFlg;
		public bool ULayInstallFlg;
		public bool ListViewFlg;
		public ArrayList OldInfos;

		private int m_SortCode;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="nSortCode">設定ファイル内の順番</param>
		public CSetUpInfo(int nSortCode)
		{
			m_SortCode = nSortCode;
			strTopoCode = "";
			strTopoCityCode = "";
			strNewCode = "";
			OldInfos = new ArrayList();
		}

		/// <summary>
		/// 市区町村コードのみ指定したインストール対象
		/// </summary>
		public CSetUpInfo(int nSortCode, string TopoCityCode, string NewCode) : this(nSortCode)
		{
			strTopoCityCode = TopoCityCode;
			strNewCode = NewCode;
			// For example, "13101" gives strTopoCode "13", strCityCode "101" and nTopoCode 13. A
			// code shorter than two characters, or one starting with non-digits, throws.
			strTopoCode = TopoCityCode.Substring(0, 2);
			strCityCode = TopoCityCode.Substring(2);
			nTopoCode = int.Parse(strTopoCode);
			InstallFlg = true;
			OldInfos.Add(this);
		}

		/// <summary>
		/// 並び順
		/// </summary>
		public int SortCode
		{
			get { return m_SortCode; }
		}

		/// <summary>
		/// 統廃合コード（複数の市区町村を統合する場合の新市区町村コード）
		/// </summary>
		public string UnionCodeSort
		{
			// A lone entry, holding only itself, gives null, so only real unions sort by new code.
			get { return OldInfos.Count < 2 ? null : strNewCode; }
		}

		/// <summary>
		/// 設定ファイルの１行を分解する
		/// </summary>
		/// <param name="line">設定ファイルの行</param>
		/// <returns>成功時は行、不整合時はnull</returns>
		public string DataSeparate(string line)
		{
			string[] items = line.Split(',');
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = items[i].Trim();
			}
			// For example, "2005,Title" is taken as a year line: strTopoCode holds "2005" and
			// strTopoCityCode holds the title.
			if (items.Length == 2 && items[0].Length >= 4)
			{
				//年度・タイトル
				strTopoCode = items[0];
				strTopoCityCode = items[1];
				return line;
			}
			// Checked before any parsing: at least ten items, a two-character prefecture code and
			// a five-character new code.
			if (items.Length < 10 || items[0].Length != 2 || items[4].Length != 5)
			{
				return null;
			}
			try
			{
				strTopoCode = items[0];
				strTopoCityCode = items[1];
				strTopoName = items[2];
				strCityName = items[3];
				strNewCode = items[4];
				strNewCityName = items[5];
				nZahyokei = int.Parse(items[6]);
				DataCDNo = int.Parse(items[7]);
				ULayCDNo = int.Parse(items[8]);
				ListViewFlg = items[9] == "1";
				nTopoCode = int.Parse(strTopoCode);
				// Only a five-character folder code yields a city code, so "13101" gives "101" and
				// anything else gives "".
				strCityCode = strTopoCityCode.Length == 5 ? strTopoCityCode.Substring(2) : "";
			}
			catch (FormatException)
			{
				// Fields assigned before the failing parse keep their new values.
				return null;
			}
			return line;
		}
	}
}
