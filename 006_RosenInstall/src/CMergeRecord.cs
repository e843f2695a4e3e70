/*
 * Holds one parsed MergeTown row: the city codes after and before a merge, the identities of both
 * sides and the map number. GetMergeRecord fills each field from a data row, and the update code
 * reads the two code lists.
 */
using System.Collections;
using System.Data;

namespace RosenInstall
{
	/// <summary>
	/// CMergeRecord の概要の説明です。
	/// </summary>
	public class CMergeRecord
	{
		/// <summary>
		/// Filled from a comma-separated column with one string per entry, so "13101,13102" yields
		/// two items.
		/// </summary>
		public ArrayList m_AfterCityCode;			// 合併後市区町村コード
		public ArrayList m_BeforeCityCode;			// 合併前市区町村コード
		public int m_AfterIdentity;				// 合併後Identity
		public int m_BeforeIdentity;				// 合併前Identity
		public int m_Map;							// Map

		public int Map
		{
			get{ return m_Map; }
			set{ m_Map = value; }
		}

		public ArrayList AfterCityCode
		{
			set { m_AfterCityCode = value; }
			get { return m_AfterCityCode; }
		}

		public ArrayList BeforeCityCode
		{
			set { m_BeforeCityCode = value; }
			get { return m_BeforeCityCode; }
		}
		public int AfterIdentity
		{
			set { m_AfterIdentity = value; }
			get { return m_AfterIdentity; }
		}
		public int BeforeIdentity
		{
			set { m_BeforeIdentity = value; }
			get { return m_BeforeIdentity; }
		}

		
		public CMergeRecord(System.Data.DataRow row)
		{
			m_AfterCityCode = new ArrayList();
			m_BeforeCityCode  = new ArrayList();
			m_AfterIdentity = 0;
			m_BeforeIdentity = 0;
		}

		public CMergeRecord()
		{
			m_AfterCityCode = new ArrayList();
			m_BeforeCityCode  = new ArrayList();
			m_AfterIdentity = 0;
			m_BeforeIdentity = 0;
		}
	}
}
