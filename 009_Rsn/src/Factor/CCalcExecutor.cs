/*
 * Computes a new road price for one road line (EL) from its price-forming factors. SetRateOfGaps
 * must come first: it builds one gap per M_要因 row of the target EL and fills each factor's
 * comparison table from the database. SetBaseSelected then finds the main street of the
 * similar-conditions area and recomputes every gap against that street's factor codes.
 * CalcNewPrice reads the calculation settings, combines the gaps into an overall rate, rounds it
 * and multiplies it into the base street's price. FactorDataTable must be set before any of these
 * calls, and the transaction given to SetRateOfGaps is kept for every later query.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Rsn.Factor
{
	/// <summary>
	/// 新路線価の計算クラス
	/// 路線価線（EL）の価格形成要因（M_要因）ごとに、同じ状況類似地域の主要な街路（基準路線）との
	/// 格差率を比準表から求め、S_格差率計算方式の計算方式で総括格差率を出し、
	/// 基準路線の路線価格×総括格差率÷100 を端数処理して新路線価とする。
	/// </summary>
	public class CCalcExecutor
	{
		private CRsnCommon m_RsnCommon;
		/// <summary>
		/// Stays Other when the single-argument constructor is used.
		/// </summary>
		private EGairoType m_GairoType = EGairoType.Other;
		private DSFactor.M_要因DataTable m_FactorDataTable;
		private CRateOfGaps m_RateOfGaps = new CRateOfGaps();
		/// <summary>
		/// Set by SetRateOfGaps and reused by every later CreateCommand call; while null, queries
		/// run on the edit city's connection instead.
		/// </summary>
		private OleDbTransaction m_txn = null;

		/// <summary>
		/// Both base fields are reset by SetBaseSelected, and CalcNewPrice refuses to run unless
		/// the EL is found and the price is above zero.
		/// </summary>
		private string m_BaseEL = null;		// 基準路線のEL
		private double m_BasePrice = 0;		// 基準路線の路線価格

		public CCalcExecutor(CRsnCommon cmn)
		{
			m_RsnCommon = cmn;
		}

		public CCalcExecutor(EGairoType gtype, CRsnCommon cmn) : this(cmn)
		{
			m_GairoType = gtype;
		}

		/// <summary>M_要因 の全行（CPricingFactor.GetFactorDataTable で読んだもの）</summary>
		public DSFactor.M_要因DataTable FactorDataTable
		{
			get { return m_FactorDataTable; }
			set { m_FactorDataTable = value; }
		}

		/// <summary>計算対象路線の格差率一覧</summary>
		public CRateOfGaps RateOfGaps
		{
			get { return m_RateOfGaps; }
		}

		public EGairoType GairoType
		{
			get { return m_GairoType; }
		}

		/// <summary>
		/// 計算対象ELの格差率一覧を作る（比準表を読み込む）
		/// </summary>
		public bool SetRateOfGaps(string EL, out string message, OleDbTransaction txn)
		{
			message = "";
			m_txn = txn;
			// Cleared first so gaps from an earlier EL never mix in; if loading fails partway, the
			// gaps added before the failure remain.
			m_RateOfGaps.Clear();
			try
			{
				using (OleDbCommand cmd = CreateCommand())
				{
					// Single quotes are doubled so the EL can sit inside the DataTable filter
					// literal; a null EL becomes '' and matches only rows with an empty EL.
					foreach (DSFactor.M_要因Row row in m_FactorDataTable.Select("EL = '" + (EL ?? "").Replace("'", "''") + "'"))
					{
						CRateOfGap gap = new CRateOfGap(row);
						// The factor object is read as a DataTable whose TableName names the
						// comparison table to load; if it is not a DataTable the next line throws
						// and the catch below returns false.
						DataTable detail = gap.Factor as DataTable;
						cmd.CommandText = "SELECT * FROM [" + detail.TableName + "]";
						using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
						{
							// Fill loads the rows into the factor's own table, so the comparison
							// data travels with the gap.
							da.Fill(detail);
						}
						m_RateOfGaps.Add(gap);
					}
				}
			}
			catch (Exception ex)
			{
				message = "比準表の読み込みに失敗しました。\n" + ex.Message;
				CRsnCommon.ShowErrMessage(new Exception(message));
				return false;
			}
			return true;
		}

		/// <summary>
		/// 状況類似地域の主要な街路（主要街路FLG = '1'）を基準路線とし、
		/// 格差率一覧の各要因に基準路線の要因CODEを設定して格差率を求め直す
		/// </summary>
		public bool SetBaseSelected(string RijNo, out string message)
		{
			message = "";
			m_BaseEL = null;
			m_BasePrice = 0;
			using (OleDbCommand cmd = CreateCommand())
			{
				// Only the first row read is used, so with several flagged main streets the choice
				// follows the order the database returns.
				cmd.CommandText = "SELECT EL, 路線価格 FROM M_ROSEN WHERE 状況類似番号 = ? AND 主要街路FLG = '1'";
				// OleDb binds ? parameters by position; the name given here is only a label.
				cmd.Parameters.AddWithValue("状況類似番号", RijNo ?? string.Empty);
				using (OleDbDataReader dr = cmd.ExecuteReader())
				{
					if (dr.Read())
					{
						m_BaseEL = dr.IsDBNull(0) ? null : dr[0].ToString();
						m_BasePrice = dr.IsDBNull(1) ? 0 : Convert.ToDouble(dr[1]);
					}
				}
			}
			// Covers both no main street row and a row whose EL is null.
			if (m_BaseEL == null)
			{
				message = "主要な街路が設定されていません。";
				return false;
			}

			foreach (CRateOfGap gap in m_RateOfGaps)
			{
				// Reset so that a factor with no matching row on the base street is recomputed
				// against a null base code.
				gap.BaseCode = null;
				foreach (DSFactor.M_要因Row row in m_FactorDataTable.Select("EL = '" + m_BaseEL.Replace("'", "''") + "'"))
				{
					if (row.Is要因項目CODENull() || row.Is要因項目TableNoNull()) continue;
					// A base row matches when its item code equals the factor's FType and its
					// table number equals the factor's CodeNo.
					if (Convert.ToInt32(row.要因項目CODE) != (int)gap.Factor.BaseInfo.FType || row.要因項目TableNo != gap.Factor.BaseInfo.CodeNo) continue;
					// The code is preferred; the value is used when the code is null or empty, and
					// the first matching row ends the search even if both are null.
					if (!row.Is価格形成要因CODENull() && row.価格形成要因CODE != "")
						gap.BaseCode = row.価格形成要因CODE;
					else if (!row.Is価格形成要因値Null())
						gap.BaseCode = row.価格形成要因値;
					break;
				}
				// Every gap is recomputed, including those left with a null base code.
				gap.ReSetRateOfGap();
			}
			return true;
		}

		/// <summary>
		/// 新路線価の計算
		/// </summary>
		/// <param name="EditGap">総合調整格差率</param>
		/// <param name="NewPrice">新路線価</param>
		/// <param name="AllGap">総括格差率</param>
		public bool CalcNewPrice(double EditGap, out double NewPrice, out double AllGap, out string message)
		{
			NewPrice = 0;
			AllGap = 0;
			message = "";
			if (m_BaseEL == null || m_BasePrice <= 0)
			{
				message = "主要な街路の路線価が設定されていません。";
				return false;
			}

			// 計算方式（1:和 2:積 3:カテゴリ別）、小数点桁数、小数点処理（1:四捨五入 2:切り捨て 3:切り上げ）
			int calc = 1, digits = 0, round = 2;
			using (OleDbCommand cmd = CreateCommand())
			{
				cmd.CommandText = "SELECT * FROM S_格差率計算方式";
				using (OleDbDataReader dr = cmd.ExecuteReader())
				{
					if (dr.Read())
					{
						if (!dr.IsDBNull(dr.GetOrdinal("計算方式"))) calc = Convert.ToInt32(dr["計算方式"]);
						if (!dr.IsDBNull(dr.GetOrdinal("小数点桁数"))) digits = Convert.ToInt32(dr["小数点桁数"]);
						if (!dr.IsDBNull(dr.GetOrdinal("小数点処理"))) round = Convert.ToInt32(dr["小数点処理"]);
					}
				}
			}
			// Any out-of-range method falls back to the sum method.
			if (calc < 1 || 3 < calc) calc = 1;

			AllGap = m_RateOfGaps.CalcRateOfGap(EditGap, (ECalcType)calc);
			// Example with digits 1 (scale 10) and a combined rate of 97.456: case 1 gives
			// Floor(974.56+0.5)/10 = 97.5, case 3 gives Ceiling(974.56)/10 = 97.5, and any other
			// value truncates to 97.4.
			double scale = Math.Pow(10, digits);
			switch (round)
			{
				case 1: AllGap = Math.Floor(AllGap * scale + 0.5) / scale; break;
				case 3: AllGap = Math.Ceiling(AllGap * scale) / scale; break;
				default: AllGap = Math.Floor(AllGap * scale) / scale; break;
			}

			// The rate is a percentage: a base price of 100000 and a rate of 97.4 give 97400
			// before ApplyFraction rounds it.
			NewPrice = m_RsnCommon.ApplyFraction(m_BasePrice * AllGap / 100);
			return true;
		}

		/// <summary>
		/// 読み込み用のコマンド（トランザクションが渡されていればその接続、なければ編集地区の接続）
		/// </summary>
		private OleDbCommand CreateCommand()
		{
			OleDbCommand cmd;
			// Using the transaction's connection and setting Transaction lets reads see the
			// transaction's uncommitted work.
			if (m_txn != null && m_txn.Connection != null)
			{
				cmd = m_txn.Connection.CreateCommand();
				cmd.Transaction = m_txn;
			}
			else
			{
				cmd = m_RsnCommon.GetConnection(m_RsnCommon.EditCityCode).CreateCommand();
			}
			return cmd;
		}
	}
}
