/*
 * Holds a code, an mdb value, and a city name in public fields set by the constructor.
 */
namespace UnInstallAttr
{
	/// <summary>
	/// CombinItem の概要の説明です。
	/// </summary>
	public class CombinItem
	{
		public string m_Code;
		public string m_Mdb;
		public string m_CityName;
		public CombinItem(string code,string mdb,string cityname)
		{
			m_Code=code;
			m_Mdb=mdb;
			m_CityName=cityname;
		}
	}
}
