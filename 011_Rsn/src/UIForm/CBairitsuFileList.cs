/*
 * Finds the rate-table image files for one city code and keeps a name-sorted subset of them for
 * frmBairitsu to page through. Cut splits each file name at underscores and compares one part with
 * a code; CutFiles and CutFilssCityCode choose which part. GetBairitsuData filters to the tax
 * office when the city has exactly one, and ShowDialog opens either the viewer or the office
 * chooser, passing this list to the form it opens.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 倍率表ファイルの一覧。倍率表は市区町村ごとのフォルダ（CRsnCommon.GetBairitsuPath）に
	/// 画像ファイルで置かれ、ファイル名は「市区町村コード_税務署コード_頁」とする
	/// （合併時は旧市区町村のファイルが新しいフォルダへそのままコピーされる）。
	/// CutFiles / CutFilssCityCode で表示するファイルを絞り込み、frmBairitsu が表示する。
	/// </summary>
	public class CBairitsuFileList
	{
		private CRsnCommon m_RsnCommon;
		private int m_CityCode;
		private ArrayList m_Files = new ArrayList();

		public CBairitsuFileList(CRsnCommon RsnCommon) : this(RsnCommon, RsnCommon.EditCityCode)
		{
		}

		public CBairitsuFileList(CRsnCommon RsnCommon, int CityCode)
		{
			m_RsnCommon = RsnCommon;
			m_CityCode = CityCode;
		}

		/// <summary>対象の市区町村コード</summary>
		public int CityCode
		{
			get { return m_CityCode; }
		}

		/// <summary>絞り込んだ倍率表ファイル（名前順）</summary>
		public string[] Files
		{
			get { return (string[])m_Files.ToArray(typeof(string)); }
		}

		/// <summary>
		/// 税務署コードでファイルを絞り込み、件数を返す
		/// </summary>
		public int CutFiles(string ZeimuCode)
		{
			return Cut(1, ZeimuCode);
		}

		/// <summary>
		/// （合併前の）市区町村コードでファイルを絞り込み、件数を返す
		/// </summary>
		public int CutFilssCityCode(string CityCode)
		{
			return Cut(0, CityCode);
		}

		private int Cut(int part, string code)
		{
			// Cleared first, so a missing folder or a null code leaves an empty list and returns
			// 0.
			m_Files.Clear();
			string dir = CRsnCommon.GetBairitsuPath(m_CityCode);
			if (code == null || !Directory.Exists(dir))
				return 0;
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files);
			foreach (string file in files)
			{
				// For 13101_01_2.png the parts are 13101, 01 and 2, so part 0 is compared with a
				// city code and part 1 with a tax-office code; only the given code is trimmed.
				string[] parts = Path.GetFileNameWithoutExtension(file).Split('_');
				if (parts.Length > part && parts[part] == code.Trim())
					m_Files.Add(file);
			}
			return m_Files.Count;
		}

		/// <summary>
		/// 市区町村の倍率表を調べる。税務署が一つならそのファイルに絞り込んで 0、
		/// 複数なら 1（税務署を選ばせる）、倍率表が無ければ -1 を返す。
		/// </summary>
		public int GetBairitsuData(int CityCode)
		{
			m_CityCode = CityCode;
			DataTable dt = CRsnCommon.GetDataTable("SELECT DISTINCT CODE FROM R_ZEIMUSYO WHERE AREACODE = '"
				+ CityCode.ToString("00000") + "'", CityCode);
			if (dt == null || dt.Rows.Count == 0)
				return -1;
			// With several offices the file list is not filtered here.
			if (dt.Rows.Count > 1)
				return 1;
			return CutFiles(dt.Rows[0]["CODE"].ToString()) > 0 ? 0 : -1;
		}

		/// <summary>
		/// 倍率表を表示する（税務署が複数なら選択画面から）。倍率表が無ければ false。
		/// </summary>
		public bool ShowDialog(IWin32Window owner)
		{
			switch (GetBairitsuData(m_CityCode))
			{
				case 0:
					frmBairitsu frm = new frmBairitsu(this);
					frm.ShowDialog(owner);
					frm.Dispose();
					return true;
				case 1:
					frmListZeimuScreen lst = new frmListZeimuScreen(m_RsnCommon, m_CityCode, this);
					lst.ShowDialog(owner);
					lst.Dispose();
					return true;
			}
			return false;
		}
	}
}
