namespace AppCity
{
	/// <summary>
	/// CMapViewItem の概要の説明です。
	/// </summary>
	public class CMapViewItem
	{
		/// <summary>
		/// 4.0.9.30 MapViewの内容対応（自治体管理）
		/// 都道府県	都道府県コード	市区町村名	市区町村コード	CODE	市区町村読み	座標系	左端	下端	右端	上端	8属性
		/// </summary>
		
		public string m_Code;//住所コード
		public string m_AreaCode;//都道府県コード
		public string m_CityCode;//市区町村コード
		public string m_AreaName;//都道府県名
		public string m_CityName;//市区町村名名
		public int m_Coordinates;//座標系
		public int m_Left;//左端
		public int m_Right;//右端
		public int m_Top;//上端
		public int m_Bottom;//下端

		public CMapViewItem()
		{
		}
	}
}
