/*
 * Holds a file path and an integer area code as a pair; the constructor sets both, and both stay
 * writable through their properties.
 */
namespace Rsn
{
	/// <summary>
	/// 登記簿謄本ファイルインポートの時のデータ格納クラス
	/// </summary>
	public class InsertSozokuData
	{
		#region プロパティ

		// 登記簿謄本ファイルパス
		private string m_UlayerPath;
		public string UlayerPath
		{
			get
			{
				return m_UlayerPath;
			}
			set
			{
				m_UlayerPath = value;
			}
		}

		// 登記簿謄本エリアコード
		private int m_AreaCode;
		public int AreaCode
		{
			get
			{
				return m_AreaCode;
			}
			set
			{
				m_AreaCode = value;
			}
		}
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="path">登記簿謄本ファイルパス</param>
		/// <param name="AreaCode">登記簿謄本エリアコード</param>
		public InsertSozokuData(string path, int AreaCode)
		{
			// No checks are made, so a null or empty path and any area code are stored as given.
			m_UlayerPath = path;
			m_AreaCode = AreaCode;
		}
	}
}
