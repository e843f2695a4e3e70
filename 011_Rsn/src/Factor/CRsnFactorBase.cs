/*
 * Holds the shared description of one price-forming factor as plain get/set properties with no
 * checks. The five-argument constructor fills every field except FactorValue, which stays null
 * until it is assigned. The empty constructor leaves every string null and FType at the enum's
 * zero value.
 */
namespace Rsn.Factor
{
	/// <summary>
	/// 価格形成要因の共通情報（M_要因 の 要因条件名称・要因条件項目・要因条件項目CODE・要因項目TableNo）
	/// </summary>
	public class CRsnFactorBase
	{
		private string m_FactorName;	// 要因条件名称
		private string m_Category;		// 要因条件項目
		private string m_CategoryCode;	// 要因条件項目CODE
		private EFactorType m_FType;	// 要因の種別
		private string m_CodeNo;		// 要因項目TableNo
		/// <summary>
		/// Set only through the FactorValue property.
		/// </summary>
		private string m_FactorValue;	// 価格形成要因値

		public CRsnFactorBase()
		{
		}

		public CRsnFactorBase(string name, string category, string categoryCode, EFactorType type, string codeNo)
		{
			m_FactorName = name;
			m_Category = category;
			m_CategoryCode = categoryCode;
			m_FType = type;
			m_CodeNo = codeNo;
		}

		public string FactorName
		{
			get { return m_FactorName; }
			set { m_FactorName = value; }
		}

		public string Category
		{
			get { return m_Category; }
			set { m_Category = value; }
		}

		public string CategoryCode
		{
			get { return m_CategoryCode; }
			set { m_CategoryCode = value; }
		}

		public EFactorType FType
		{
			get { return m_FType; }
			set { m_FType = value; }
		}

		public string CodeNo
		{
			get { return m_CodeNo; }
			set { m_CodeNo = value; }
		}

		public string FactorValue
		{
			get { return m_FactorValue; }
			set { m_FactorValue = value; }
		}
	}
}
