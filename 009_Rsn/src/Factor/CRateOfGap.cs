/*
 * Holds one M_要因 row's factor for a road: its factor code and value, the comparison-table object
 * built from that row, and a gap rate. The rate starts from the row's 格差率 column. ReSetRateOfGap
 * replaces it with a lookup of the road's factor value against BaseCode, which
 * CCalcExecutor.SetBaseSelected assigns before calling it.
 */
using System;

namespace Rsn.Factor
{
	/// <summary>
	/// 格差率クラス（M_要因 の１行分）
	/// 対象路線の価格形成要因値と、比準表（要因オブジェクト）から求めた格差率を保持する。
	/// </summary>
	public class CRateOfGap
	{
		private string	m_EL;			// 路線価線のEL
		private IFactor	m_Factor;		// 比準表
		private string	m_FactorCode;	// 価格形成要因CODE
		private string	m_FactorValue;	// 価格形成要因値
		private string	m_BaseCode;		// 基準路線の価格形成要因CODE
		private double	m_RateOfGap;	// 格差率

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="row">M_要因の行</param>
		public CRateOfGap(DSFactor.M_要因Row row)
		{
			// The factor object is built from the whole row; CCalcExecutor later fills its
			// comparison table from the database.
			m_Factor = CEachFactorCreator.CreatFactor(row);
			if (!row.IsELNull()) m_EL = row.EL;
			if (!row.Is価格形成要因CODENull()) m_FactorCode = row.価格形成要因CODE;
			if (!row.Is価格形成要因値Null()) m_FactorValue = row.価格形成要因値;
			// Null columns leave the string fields null and the rate at 0.
			if (!row.Is格差率Null()) m_RateOfGap = row.格差率;
		}

		public string EL
		{
			get { return m_EL; }
		}

		public IFactor Factor
		{
			get { return m_Factor; }
		}

		public string FactorCode
		{
			get { return m_FactorCode; }
			set { m_FactorCode = value; }
		}

		public string FactorValue
		{
			get { return m_FactorValue; }
			set { m_FactorValue = value; }
		}

		/// <summary>
		/// 比較の基準となる路線（主要街路）の価格形成要因CODE
		/// </summary>
		public string BaseCode
		{
			get { return m_BaseCode; }
			set { m_BaseCode = value; }
		}

		public double RateOfGap
		{
			get { return m_RateOfGap; }
			set { m_RateOfGap = value; }
		}

		/// <summary>
		/// 格差率の再計算（比準表から対象の要因値と基準の要因CODEで格差率を引く）
		/// </summary>
		public void ReSetRateOfGap()
		{
			// Looks up by the road's factor value, not its code; BaseCode may be null when the
			// base street had no matching factor.
			m_RateOfGap = m_Factor.GetRateOfGap(m_FactorValue, m_BaseCode);
		}
	}
}
