/*
 * Loads one standard-lot record for a key from an OleDb connection into string fields, then reads
 * the period columns from the matching correction-rate row. GetData always calls DataClear first,
 * so each call replaces the previous record instead of merging with it. The record is read only
 * when the OLD_ATTTABLE table is reported present. IsOldData then tells callers whether a row for
 * the key was found. Kikan1 to Kikan3 and IsOldData have no setters and change only through
 * GetData or DataClear.
 */
using System.Data.OleDb;

namespace Rsn
{
	/// <summary>
	/// 標準宅地の情報を表すクラス
	/// </summary>
	public class CHjnDataCombin
	{
		#region プロパティ
		
		/// <summary>
		/// 旧情報属性テーブル（新情報属性に切り替わったかどうかのフラグ）
		/// </summary>
		private const string OLD_ATTTABLE = "M_HYOJN_OLD";

		/// <summary>
		/// 旧データかどうかの設定フラグ
		/// </summary>
		private bool m_IsOldData;
		/// <summary>
		/// True only after GetData found OLD_ATTTABLE and a row matching the key; DataClear resets
		/// it to false.
		/// </summary>
		public bool IsOldData
		{
			get
			{
				return m_IsOldData;
			}
		}

		// 標準宅地番号
		private string m_HyojnTakuNo = "";
		public string HyojnTakuNo
		{
			get
			{
				return m_HyojnTakuNo;
			}
			set
			{
				m_HyojnTakuNo = value;
			}
		}

		// 基準宅地フラグ
		private string m_KijnTakuFlg = "";
		public string KijnTakuFlg
		{
			get
			{
				return m_KijnTakuFlg;
			}
			set
			{
				m_KijnTakuFlg = value;
			}
		}

		// 住所
		private string m_Jyuusyo = "";
		public string Jyuusyo
		{
			get
			{
				return m_Jyuusyo;
			}
			set
			{
				m_Jyuusyo = value;
			}
		}

		// 地区区分
		private string m_Tikukubun = "";
		public string Tikukubun
		{
			get 
			{ 
				return m_Tikukubun;
			}
			set
			{
				m_Tikukubun = value;
			}
		}

		// 評価価格
		private string m_Price = "";
		public string Price
		{
			get
			{
				return m_Price;
			}
			set
			{
				m_Price = value;
			}
		}

		// 時点修正方法フラグ
		private string m_JitenFlg = "";
		public string JitenFlg
		{
			get
			{
				return m_JitenFlg;
			}
			set
			{
				m_JitenFlg = value;
			}
		}

		// 時点修正率１
		private string m_Jiten1 = "";
		public string Jiten1
		{
			get
			{
				return m_Jiten1;
			}
			set
			{
				m_Jiten1 = value;
			}
		}

		// 時点修正率２
		private string m_Jiten2 = "";
		public string Jiten2
		{
			get
			{
				return m_Jiten2;
			}
			set
			{
				m_Jiten2 = value;
			}
		}

		// 時点修正率３
		private string m_Jiten3 = "";
		public string Jiten3
		{
			get
			{
				return m_Jiten3;
			}
			set
			{
				m_Jiten3 = value;
			}
		}

		// 状況類似番号
		private string m_RuijiNo = "";
		public string RuijiNo
		{
			get
			{
				return m_RuijiNo;
			}
			set
			{
				m_RuijiNo = value;
			}
		}

		// 時点修正１価格
		private string m_JitenPrice1 = "";
		public string JitenPrice1
		{
			get
			{
				return m_JitenPrice1;
			}
			set
			{
				m_JitenPrice1 = value;
			}
		}

		// 時点修正２価格
		private string m_JitenPrice2 = "";
		public string JitenPrice2
		{
			get
			{
				return m_JitenPrice2;
			}
			set
			{
				m_JitenPrice2 = value;
			}
		}

		// 時点修正３価格
		private string m_JitenPrice3 = "";
		public string JitenPrice3
		{
			get
			{
				return m_JitenPrice3;
			}
			set
			{
				m_JitenPrice3 = value;
			}
		}

		// 期間１
		private string m_Kikan1 = "";
		/// <summary>
		/// Filled from the R_SYUUSEIRITU row chosen in GetData; Kikan2 and Kikan3 follow the same
		/// rule.
		/// </summary>
		public string Kikan1
		{
			get
			{
				return m_Kikan1;
			}
		}

		// 期間２
		private string m_Kikan2 = "";
		public string Kikan2
		{
			get
			{
				return m_Kikan2;
			}
		}

		// 期間３
		private string m_Kikan3 = "";
		public string Kikan3
		{
			get
			{
				return m_Kikan3;
			}
		}
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CHjnDataCombin()
		{
			DataClear();
		}

		/// <summary>
		/// 標準宅地情報を取得
		/// </summary>
		/// <param name="key">属性キー</param>
		/// <param name="con">OleDbConnection</param>
		/// <returns>正常:true/異常:false</returns>
		public bool GetData(string key, OleDbConnection con)
		{
			// Both are kept outside the try block so the catch can release whichever of them was
			// created before a failure.
			OleDbCommand cmd = null;
			OleDbDataReader rdr = null;

			// Clearing first means that an absent table, a missing row or a failure never leaves
			// values from an earlier call.
			DataClear();

			try
			{
				// 情報属性に切り替わっているかチェック
				if (!ActiveMap.Map.MapObject.CMapFunc.CheckTableExist(con, OLD_ATTTABLE))
				{
					// When the table check reports no OLD_ATTTABLE, the call still succeeds, with
					// every field empty and IsOldData false.
					return true;
				}

				// Set before querying; it is set back to false below when no row matches the key.
				m_IsOldData = true;
					
				// 検索
				cmd = con.CreateCommand();
				cmd.CommandText = "SELECT * FROM " + OLD_ATTTABLE + " WHERE EL = ?";
				// A null key is sent as an empty string, so it matches rows whose EL is empty
				// instead of failing.
				cmd.Parameters.AddWithValue("@EL", key ?? "");
			
				rdr = cmd.ExecuteReader();
				if (rdr != null)
				{
					// 値を合致した場合は取ってくる
					if (rdr.Read())
					{
						// 宅地番号
						m_HyojnTakuNo = rdr["標準宅地番号"].ToString();

						// 基準宅地フラグ
						m_KijnTakuFlg = rdr["基準宅地FLG"].ToString();;
						// Only the exact string "1" gives the 基準宅地 label; any other value,
						// including an empty or NULL column, is shown as 標準宅地.
						if (m_KijnTakuFlg == "1")
						{
							m_KijnTakuFlg = "基準宅地";
						}
						else
						{
							m_KijnTakuFlg = "標準宅地";
						}
						// 住所
						m_Jyuusyo = rdr["住所"].ToString();

						// 評価額
						m_Price = rdr["価格"].ToString();

						// 時点修正率方法フラグ
						m_JitenFlg = rdr["時点修正率FLG"].ToString();

						// 時点修正率１
						m_Jiten1 = rdr["時点修正率1"].ToString();

						// 時点修正率２
						m_Jiten2 = rdr["時点修正率2"].ToString();

						// 時点修正率３
						m_Jiten3 = rdr["時点修正率3"].ToString();

						// 状況類似番号
						m_RuijiNo = rdr["状況類似番号"].ToString();

						// 時点修正１価格
						m_JitenPrice1 = rdr["時点修正1価格"].ToString();

						// 時点修正２価格
						m_JitenPrice2 = rdr["時点修正2価格"].ToString();

						// 時点修正３価格
						m_JitenPrice3 = rdr["時点修正3価格"].ToString();

						// 地区区分
						string strTikuKubun = rdr["地区区分"].ToString();
						// Codes 400 through 419 become display labels; any other code, or a NULL
						// column, leaves Tikukubun empty as set by DataClear.
						switch (strTikuKubun)
						{
							case "400":
								m_Tikukubun = "繁華街";
								break;
							case "401":
								m_Tikukubun = "高度商業Ⅰ";
								break;
							case "402":
								m_Tikukubun = "高度商業Ⅱ";
								break;
							case "403":
								m_Tikukubun = "普通商業";
								break;
							case "404":
								m_Tikukubun = "高級住宅";
								break;
							case "405":
								m_Tikukubun = "普通住宅";
								break;
							case "406":
								m_Tikukubun = "併用住宅";
								break;
							case "407":
								m_Tikukubun = "大工場";
								break;
							case "408":
								m_Tikukubun = "中小工業";
								break;
							case "409":
								m_Tikukubun = "家内工業";
								break;
							case "410":
								m_Tikukubun = "観光";
								break;
							case "411":
								m_Tikukubun = "散在";
								break;
							case "412":
								m_Tikukubun = "村落";
								break;
							case "413":
								m_Tikukubun = "集落";
								break;
							case "414":
								m_Tikukubun = "商業";
								break;
							case "415":
								m_Tikukubun = "集団";
								break;
							case "416":
								m_Tikukubun = "その他";
								break;
							case "417":
								m_Tikukubun = "調整区域";
								break;
							case "418":
								m_Tikukubun = "ビル街";
								break;
							case "419":
								m_Tikukubun = "高度商業";
								break;
							default:
								break;
						}

						// The first reader is closed before the command runs again, because
						// ADO.NET does not allow a new reader on a command while one is still
						// open.
						rdr.Close();
						rdr = null;

						// Clearing drops the EL parameter bound for the first query, so only the
						// CODE value, when used, is bound to the new statement.
						cmd.Parameters.Clear();
						// An empty correction flag falls back to the row with CODE '1'; a flag of
						// "2", for example, selects the row with CODE '2' through the parameter.
						if (m_JitenFlg.Length == 0)
						{
							cmd.CommandText = "SELECT * FROM R_SYUUSEIRITU WHERE CODE = '1'";
						}
						else
						{
							cmd.CommandText = "SELECT * FROM R_SYUUSEIRITU WHERE CODE = ?";
							cmd.Parameters.AddWithValue("@CODE", m_JitenFlg);
						}
						rdr = cmd.ExecuteReader();
						// If no correction-rate row matches, the three periods stay empty and the
						// call still returns true.
						if (rdr != null && rdr.Read())
						{
							// 期間１
							m_Kikan1 = rdr["期間１"].ToString();

							// 期間２
							m_Kikan2 = rdr["期間２"].ToString();

							// 期間３
							m_Kikan3 = rdr["期間３"].ToString();
						}

						m_IsOldData = true;
					}
					else
					{
						m_IsOldData = false;
					}
				}

				rdr.Close();
				cmd.Dispose();
			}
			catch
			{
				// Any exception from the table check, either query or a column lookup ends here.
				// The reader and command are released and false is returned, and the fields keep
				// whatever this call had read before the failure.
				if (rdr != null)
				{
					rdr.Close();
				}
				if (cmd != null)
				{
					cmd.Dispose();
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// データ領域クリア
		/// </summary>
		private void DataClear()
		{
			// 標準宅地番号
			m_HyojnTakuNo = "";

			// 基準宅地フラグ
			m_KijnTakuFlg = "";

			// 住所
			m_Jyuusyo = "";
			
			// 地区区分
			m_Tikukubun = "";
			
			// 評価価格
			m_Price = "";

			// 時点修正方法フラグ
			m_JitenFlg = "";
			
			// 時点修正率１
			m_Jiten1 = "";
			
			// 時点修正率２
			m_Jiten2 = "";
			
			// 時点修正率３
			m_Jiten3 = "";
			
			// 状況類似番号
			m_RuijiNo = "";
			
			// 時点修正１価格
			m_JitenPrice1 = "";
			
			// 時点修正２価格
			m_JitenPrice2 = "";
			
			// 時点修正３価格
			m_JitenPrice3 = "";
			
			// 期間１
			m_Kikan1 = "";
			
			// 期間２
			m_Kikan2 = "";
			
			// 期間３
			m_Kikan3 = "";

			// Resetting the flag here makes IsOldData false on every path through GetData that
			// does not reach a matching row.
			m_IsOldData = false;
		}
	}
}
