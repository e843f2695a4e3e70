namespace AppCity
{
	/// <summary>
	/// CombinItemの概要の説明
	/// </summary>
	public class CombinItem
	{
		public string m_Code;//ARIACD
		public string m_Mdb;//mdb名称
		public string m_CityName; //市区町村名
		public string m_addCode;//（変更後）合併ARIACD   
		/// <summary>
		/// Coordinate system number, left 0 until filled from the map view table.
		/// </summary>
		public int m_Kai;//座標系
		/// <summary>
		/// CombinItemの作成
		/// </summary>
		/// <param name="code">住所コード</param>
		/// <param name="mdb">mdb名称</param>
		/// <param name="cityname">市区町村名</param>
		public CombinItem(string code,string mdb,string cityname)
		{
			m_Code=code;
			m_Mdb=mdb;
			m_CityName=cityname;
			// The merged code starts equal to the own code, so an item unchanged by the merge
			// keeps its code.
			m_addCode=code;//2008/12/16 大字・丁目コードは独立になるため
			m_Kai =0;
		}
	}
}
