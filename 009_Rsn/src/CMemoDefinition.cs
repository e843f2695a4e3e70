/*
 * Holds two descriptors that are filled only by their constructors and read through getter-only
 * properties. CMemoHeaderDefinition describes one memo column by number, name, unit, data type and
 * optional text length. CCityInfo carries prefecture and city codes and names.
 */
namespace Rsn
{
	public class CMemoHeaderDefinition
	{
		private int m_HeaderNo;
		private string m_HeaderName;		// ヘッダー名
		private string m_Unit;			// 単位
		private HeaderDataType m_HeaderDataType;	// データの型
		/// <summary>
		/// Null means the column has no text length; only constructors taking textLength change it.
		/// </summary>
		private int? m_TextLength = null;	// テキストの長さ

		public int HeaderNo
		{
			get { return m_HeaderNo; }
		}

		public string HeaderName
		{
			get { return m_HeaderName; }
		}

		public string Unit
		{
			get { return m_Unit; }
		}

		public HeaderDataType HeaderDataType
		{
			get { return m_HeaderDataType; }
		}

		public int? TextLength
		{
			get { return m_TextLength; }
		}

		// テキスト長のない列（数値など）
		public CMemoHeaderDefinition(int headerNo, string headerName, HeaderDataType dataType)
			: this(headerNo, headerName, "", dataType, null)
		{
		}

		/// <summary>
		/// Each shorter constructor chains to the five-argument one, using "" for a missing unit
		/// and null for a missing length.
		/// </summary>
		public CMemoHeaderDefinition(int headerNo, string headerName, string unit, HeaderDataType dataType)
			: this(headerNo, headerName, unit, dataType, null)
		{
		}

		public CMemoHeaderDefinition(int headerNo, string headerName, HeaderDataType dataType, int? textLength)
			: this(headerNo, headerName, "", dataType, textLength)
		{
		}

		public CMemoHeaderDefinition(int headerNo, string headerName, string unit, HeaderDataType dataType, int? textLength)
		{
			m_HeaderNo = headerNo;
			m_HeaderName = headerName;
			m_Unit = unit;
			m_HeaderDataType = dataType;
			m_TextLength = textLength;
		}

		/// <summary>
		/// Appends the unit with no separator: "Area" with unit "(m2)" gives "Area(m2)"; with the
		/// default unit it returns just the name.
		/// </summary>
		public string GetHeaderNameWithUnit()
		{
			return m_HeaderName + m_Unit;
		}
	}

	public class CCityInfo
	{
		#region フィールド
		/// <summary>
		/// 市コード
		/// </summary>
		private int m_Code;

		/// <summary>
		/// 都道府県コード
		/// </summary>
		private int m_PrefCode;
		/// <summary>
		/// The "" initial value is replaced by whatever the constructor receives, including null.
		/// </summary>
		private string m_PrefName = "";

		/// <summary>
		/// 市コード
		/// </summary>
		private int m_CityCode;
		private string m_CityName = "";

		#endregion //フィールド

		#region プロパティ

		/// <summary>
		/// 市コード
		/// </summary>
		public int Code
		{
			get { return m_Code; }
		}

		/// <summary>
		/// 都道府県コード
		/// </summary>
		public int PrefCode
		{
			get { return m_PrefCode; }
		}

		/// <summary>
		/// アドレスマスタの市区町村コード
		/// </summary>
		public int CityCode
		{
			get { return m_CityCode; }
		}

		/// <summary>
		/// 都道府県名
		/// </summary>
		public string PrefName
		{
			get { return m_PrefName; }
		}

		/// <summary>
		/// 市名
		/// </summary>
		public string CityName
		{
			get { return m_CityName; }
		}
		#endregion //プロパティ

		/// <summary>
		/// Code and CityCode are stored separately; the arguments come in the order code, prefCode,
		/// cityCode, prefName, cityName.
		/// </summary>
		public CCityInfo(int code, int prefCode, int cityCode, string prefName, string cityName)
		{
			m_Code = code;
			m_PrefCode = prefCode;
			m_CityCode = cityCode;
			m_PrefName = prefName;
			m_CityName = cityName;
		}

	}
}
