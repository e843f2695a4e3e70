/*
 * Loads one route-price record, looked up by an EL key in the older route table, plus the three
 * correction periods tied to that record's correction flag. The values go into string fields that
 * the screen reads through read-only properties. GetData must be called first: it clears the
 * fields, checks that M_ROSEN_OLD exists, reads the matching row, then reuses the same command for
 * the R_SYUUSEIRITU lookup. Each value stays as its column's text; only the use-class code is
 * turned into a label.
 */
using System.Data.OleDb;

namespace Rsn
{
	/// <summary>
	/// 画面に表示するデータを作成するクラス
	/// </summary>
	public class CRsnDataCombin
	{
	
		/// <summary>
		/// 前の路線価テーブルＩＤ
		/// </summary>
		private const string OLD_ATTTABLE = "M_ROSEN_OLD";
		/// <summary>
		/// 時点修正率期間
		/// </summary>
		private string[] m_Kikan;
		/// <summary>
		/// 時点修正率
		/// </summary>
		private string[] m_Jiten;
		/// <summary>
		/// 時点修正後路線価
		/// </summary>
		private string[] m_JitenPrice;


		/// <summary>
		/// Set true once the old table is found, and false when the table exists but has no row for
		/// the key. DataClear does not reset it, so when the table is missing it keeps the previous
		/// call's value.
		/// </summary>
		private bool m_IsOldData;
		public bool IsOldData
		{
			get{return m_IsOldData;}
		}
		/// <summary>
		/// 路線番号
		/// </summary>
		private string m_RsnNum = "";
		public string RsnNum
		{
			get{return m_RsnNum;}
		}
		/// <summary>
		/// 路線価
		/// </summary>
		private string m_RsnPrice = "";
		public string RsnPrice
		{
			get{return m_RsnPrice;}
		}
		
		/// <summary>
		/// 状況類似番号
		/// </summary>
		private string m_RuijiNum = "";
		public string RuijiNum
		{
			get{return m_RuijiNum;}
		}
		/// <summary>
		/// Jiten1 to Jiten3, and the Kikan and JitenPrice getters, index the three-slot arrays
		/// built in the constructor, so they stay in range; before any GetData call they return
		/// null.
		/// </summary>
		public string Jiten1
		{
			get{return m_Jiten[0];}
		}
		public string Jiten2
		{
			get{return m_Jiten[1];}
		}
		public string Jiten3
		{
			get{return m_Jiten[2];}
		}
		public string Kikan1
		{
			get{return m_Kikan[0];}
		}
		public string Kikan2
		{
			get{return m_Kikan[1];}
		}
		public string Kikan3
		{
			get{return m_Kikan[2];}
		}
		
		/// <summary>
		/// 主要街路ＦＬＧ
		/// </summary>
		private string m_GairoFlg = "";
		public string GairoFlg
		{
			get{return m_GairoFlg;}
		}
		/// <summary>
		/// 標準宅地の用途区分
		/// </summary>
		private string m_Youto = "";
		public string Youto
		{
			get{return m_Youto;}
		}
		/// <summary>
		/// 総括格差率
		/// </summary>
		private string m_SouKakusa = "";
		public string SouKakusa
		{
			get{return m_SouKakusa;}
		}
		/// <summary>
		/// 総合調整格差率
		/// </summary>
		private string m_TyoseiKakusa = "";
		public string TyoseiKakusa
		{
			get{return m_TyoseiKakusa;}
		}
		/// <summary>
		/// 総括修正率等加味後路線価
		/// </summary>
		private string m_NewRsnPrice = "";
		public string NewRsnPrice
		{
			get{return m_NewRsnPrice;}
		}
		public string JitenPrice1
		{
			get{return m_JitenPrice[0];}
		}
		public string JitenPrice2
		{
			get{return m_JitenPrice[1];}
		}
		public string JitenPrice3
		{
			get{return m_JitenPrice[2];}
		}
		/// <summary>
		/// 時点修正ＦＬＧ
		/// </summary>
		private string m_JitenFlg;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CRsnDataCombin()
		{
			// Each array has three slots, one for each of the three numbered columns read into it.
			m_Jiten = new string[3];
			m_JitenPrice = new string[3];
			m_Kikan = new string[3];
		}
		/// <summary>
		/// データ取得
		/// </summary>
		/// <returns></returns>
		public bool GetData(string key,OleDbConnection con)
		{
			OleDbCommand cmd = null;
			OleDbDataReader sdr = null;
			// Clearing first keeps a failed or empty lookup from showing the previous key's
			// values.
			DataClear();
			try
			{
				//路線価ＡＴＴテーブルの確認
				if(ActiveMap.Map.MapObject.CMapFunc.CheckTableExist(con,OLD_ATTTABLE) == true)
				{
					m_IsOldData = true;
					cmd = con.CreateCommand();
					cmd.CommandText = "SELECT * FROM " + OLD_ATTTABLE + " WHERE EL = ?";
					// OleDb binds ? placeholders by position, so the parameter name is only a
					// label; a null key is sent as an empty string.
					cmd.Parameters.AddWithValue("@EL", key ?? "");
					sdr = cmd.ExecuteReader();
					if(sdr != null)
					{
						if(sdr.Read())
						{
							//属性を取得
							m_RsnNum = sdr["路線番号"].ToString();
							m_RuijiNum = sdr["状況類似番号"].ToString();
							m_RsnPrice = sdr["路線価格"].ToString();
							m_Jiten[0] = sdr["時点修正率1"].ToString();
							m_Jiten[1] = sdr["時点修正率2"].ToString();
							m_Jiten[2] = sdr["時点修正率3"].ToString();
							m_JitenFlg = sdr["時点修正率FLG"].ToString();
							m_JitenPrice[0] = sdr["時点修正1価格"].ToString();
							m_JitenPrice[1] = sdr["時点修正2価格"].ToString();
							m_JitenPrice[2] = sdr["時点修正3価格"].ToString();
							m_GairoFlg = sdr["主要街路FLG"].ToString();
							// Codes 400 to 419 become display labels; for example, 403 gives 普通商業.
							// Any other code leaves m_Youto as the empty string set by DataClear.
							switch(sdr["用途区分"].ToString())
							{
								case "400":
									m_Youto = "繁華街";
									break;
								case "401":
									m_Youto = "高度商業Ⅰ";
									break;
								case "402":
									m_Youto = "高度商業Ⅱ";
									break;
								case "403":
									m_Youto = "普通商業";
									break;
								case "404":
									m_Youto = "高級住宅";
									break;
								case "405":
									m_Youto = "普通住宅";
									break;
								case "406":
									m_Youto = "併用住宅";
									break;
								case "407":
									m_Youto = "大工場";
									break;
								case "408":
									m_Youto = "中小工業";
									break;
								case "409":
									m_Youto = "家内工業";
									break;
								case "410":
									m_Youto = "観光";
									break;
								case "411":
									m_Youto = "散在";
									break;
								case "412":
									m_Youto = "村落";
									break;
								case "413":
									m_Youto = "集落";
									break;
								case "414":
									m_Youto = "商業";
									break;
								case "415":
									m_Youto = "集団";
									break;
								case "416":
									m_Youto = "その他";
									break;
								case "417":
									m_Youto = "調整区域";
									break;
								case "418":
									m_Youto = "ビル街";
									break;
								case "419":
									m_Youto = "高度商業";
									break;
								}
							m_SouKakusa = sdr["総括格差率"].ToString();
							m_TyoseiKakusa = sdr["総合調整格差率"].ToString();
							m_NewRsnPrice = sdr["新路線価"].ToString();

							// The reader is closed before cmd is reused for the second query,
							// because ADO.NET does not allow a new command to run on this
							// connection while a reader is still open.
							sdr.Close();
							sdr = null;
							//時点修正率期間を取得
							cmd.Parameters.Clear();
							// An empty flag falls back to correction-rate code 1; otherwise the
							// row's own flag picks the period row. If no period row matches, the
							// Kikan values stay empty.
							if(m_JitenFlg.Length == 0)
							{
								cmd.CommandText = "SELECT * FROM R_SYUUSEIRITU WHERE CODE = '1'";
							}
							else
							{
								cmd.CommandText = "SELECT * FROM R_SYUUSEIRITU WHERE CODE = ?";
								cmd.Parameters.AddWithValue("@CODE", m_JitenFlg);
							}
							sdr = cmd.ExecuteReader();
							if(sdr != null)
							{
								if(sdr.Read())
								{
									m_Kikan[0] = sdr["期間１"].ToString();
									m_Kikan[1] = sdr["期間２"].ToString();
									m_Kikan[2] = sdr["期間３"].ToString();
								}
							}
							m_IsOldData = true;
						}
						else
						{
							m_IsOldData = false;
						}
					}
					// Closes the period reader when a route row was found, or the first reader
					// when none matched.
					sdr.Close();
					cmd.Dispose();
				}
			}
			catch
			{
				// On an exception, close whatever was opened, since the normal cleanup lines were
				// skipped.
				if(sdr != null) sdr.Close();
				if(cmd != null) cmd.Dispose();
				return false;
			}
			return true;
		}
		/// <summary>
		/// データクリア
		/// </summary>
		private void DataClear()
		{
			// Resets the periods, rates and attribute fields read by the screen to empty strings.
			m_Kikan[0] = "";
			m_Kikan[1] = "";
			m_Kikan[2] = "";
			m_RsnNum = "";
			m_RuijiNum = "";
			m_RsnPrice = "";
			m_Jiten[0] = "";
			m_Jiten[1] = "";
			m_Jiten[2] = "";
			m_GairoFlg = "";
			m_SouKakusa = "";
			m_TyoseiKakusa = "";
			m_NewRsnPrice = "";
			m_Youto = "";
		}
	}
}
