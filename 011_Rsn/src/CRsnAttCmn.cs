/*
 * Shared static helpers for the attribute screens. They load code/label pairs into ArrayLists of
 * CAttDataListItem, either from reference tables or from fixed lists, bind those lists to
 * ComboBoxes, and turn codes back into labels. They also check text typed into controls and build
 * WHERE-clause fragments for searches. Queries go through CRsnCommon, using either its static
 * GetDataTable or an instance's GetDataTableSimEx with a city code. The GetDefJtenKikan methods
 * fill static fields that other code reads later. CDataListCommon highlights a map object found by
 * link code and remembers it, so the next jump or ClearFillMap can remove that highlight.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Collections;
using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// [CRsnAttCmn]クラスの概要説明です。
	/// 属性表示用共通関数。
	/// </summary>
	public class CRsnAttCmn
	{
		public static int			m_CityCode;
		/// <summary>
		/// Holds the CODE of the R_SYUUSEIRITU row last loaded by either GetDefJtenKikan method; a
		/// failed load leaves the old value in place.
		/// </summary>
		public static string		m_DefJenFlg;
		public static CRsnCommon	m_RsnCommon;

		/// 地価調査期間用コード 1～3
		public static string	m_JtenKikan1	= "";
		/// <summary>
		/// The three period labels are filled together from columns 期間1 to 期間3 of the same row, and
		/// all three are reset to "" when no row is found.
		/// </summary>
		public static string	m_JtenKikan2	= "";
		public static string	m_JtenKikan3	= "";

		/// <summary>
		///		SQLの文字列リテラル用に単一引用符をエスケープする。
		/// </summary>
		private static string EscapeQuote(string value)
		{
			// A null value is passed through unchanged instead of throwing.
			if (value == null)
				return value;
			// Doubling each single quote keeps the value inside one SQL literal: O'Neil becomes
			// O''Neil.
			return value.Replace("'", "''");
		}

		/// <summary>
		///		区域マスターから地価調査期間表記を取得する。
		/// </summary>
		public static bool GetDefJtenKikanEx(CRsnCommon common, int citycode, string jtenflg)
		{
			DataTable tbl = null;
			string sql;

			// An empty flag falls back to CODE '1', the same row that GetDefJtenKikan reads.
			if( 0 < jtenflg.Length )
			{
				sql = "SELECT * FROM R_SYUUSEIRITU WHERE CODE = '" + EscapeQuote(jtenflg) + "'";
			}
			else
			{
				sql = "SELECT * FROM R_SYUUSEIRITU WHERE CODE='1'";
			}

			// Goes through the instance query with an explicit city code, unlike GetDefJtenKikan,
			// which uses the static CRsnCommon.GetDataTable.
			tbl = common.GetDataTableSimEx(sql, citycode);
			if (tbl != null && 0 < tbl.Rows.Count)
			{
				// Only the first row is read, even if more than one row matches the code.
				m_JtenKikan1	= tbl.Rows[0]["期間1"].ToString();
				m_JtenKikan2	= tbl.Rows[0]["期間2"].ToString();
				m_JtenKikan3	= tbl.Rows[0]["期間3"].ToString();
				m_DefJenFlg		= tbl.Rows[0]["CODE"].ToString();
				tbl.Dispose();
			}
			else
			{
				// On failure the periods are cleared but m_DefJenFlg keeps its previous value, and
				// false is returned.
				m_JtenKikan1	= "";
				m_JtenKikan2	= "";
				m_JtenKikan3	= "";

				if( null != tbl )
					tbl.Dispose();

				return false;
			}

			return true;
		}


		/// <summary>
		/// Same result and field updates as GetDefJtenKikanEx with an empty flag, but through the
		/// static query path with no city code.
		/// </summary>
		public static bool GetDefJtenKikan()
		{
			DataTable tbl = null;
			string sql = "SELECT * FROM R_SYUUSEIRITU WHERE CODE='1'";

			tbl = CRsnCommon.GetDataTable(sql);
			if (tbl != null && 0 < tbl.Rows.Count)
			{
				m_JtenKikan1	= tbl.Rows[0]["期間1"].ToString();
				m_JtenKikan2	= tbl.Rows[0]["期間2"].ToString();
				m_JtenKikan3	= tbl.Rows[0]["期間3"].ToString();
				m_DefJenFlg		= tbl.Rows[0]["CODE"].ToString();

				if( null != tbl )
					tbl.Dispose();
			}
			else
			{
				m_JtenKikan1	= "";
				m_JtenKikan2	= "";
				m_JtenKikan3	= "";

				if( null != tbl )
					tbl.Dispose();

				return false;
			}

			return true;
		}

		/// <summary>
		///		用途コードと用途表記をArrayListに取得する。
		/// </summary>
		public static bool GetYoutoList(ArrayList list)
		{
			DataTable tbl = null;
			string sql = "SELECT * FROM " + "R_ROSENYOUTO";

			tbl = CRsnCommon.GetDataTable(sql);

			// The list is cleared before loading, so its contents always mirror R_ROSENYOUTO; each
			// item takes CODE as value and 項目 as display text.
			list.Clear();

			foreach (DataRow dr in tbl.Rows)
			{
				// The string casts need both columns to hold strings; a DBNull value would make
				// the cast throw InvalidCastException.
				list.Add(new CAttDataListItem((string)dr["CODE"], (string)dr["項目"]));
			}

			tbl.Dispose();
			return true;
		}

		/// <summary>
		///		街路条件入力支援評価を追加する
		/// </summary>
		public static bool GetGairoList(ArrayList list)
		{
			DataTable tbl = null;
			string sql = "SELECT * FROM " + "R_GAIRO";

			tbl = CRsnCommon.GetDataTable(sql);

			list.Clear();

			foreach (DataRow dr in tbl.Rows)
			{
				// Same pattern as GetYoutoList, applied to R_GAIRO; the codes loaded here are the
				// ones GetAllRsnList joins on.
				list.Add(new CAttDataListItem((string)dr["CODE"], (string)dr["項目"]));
			}

			tbl.Dispose();
			return true;
		}

		/// <summary>
		///		基準宅地評価を追加する
		/// </summary>
		public static bool GetKijnTakuList(ArrayList list)
		{
			DataTable tbl = null;
			string sql = "SELECT * FROM " + "R_KIJUNN";

			tbl = CRsnCommon.GetDataTable(sql);

			list.Clear();

			foreach (DataRow dr in tbl.Rows)
			{
				// Same pattern applied to R_KIJUNN, whose codes GetAllHjnList joins against
				// 基準宅地FLG.
				list.Add(new CAttDataListItem((string)dr["CODE"], (string)dr["項目"]));
			}

			tbl.Dispose();
			return true;
		}

		/// <summary>
		///		基礎情報登録　路線価属性情報　税務所ＣＯＭＢＯＢＯＸを追加する。
		/// </summary>
		public static bool GetZeimusyoList(ArrayList list, int cityCode)
		{
			DataTable tbl = null;
			string sql;
			// The inner join with DISTINCT lists each tax office once, and only offices referenced
			// by at least one M_SOUZOKU.Z_CODE.
			sql = "SELECT DISTINCT R_ZEIMUSYO.CODE,R_ZEIMUSYO.NAME " +
				"FROM R_ZEIMUSYO" +
				" INNER JOIN M_SOUZOKU" +
				" ON R_ZEIMUSYO.CODE = M_SOUZOKU.Z_CODE";
			tbl = CRsnCommon.GetDataTable(sql, cityCode);

			list.Clear();
			foreach (DataRow dr in tbl.Rows)
			{
				list.Add(new CAttDataListItem((string)dr["CODE"], (string)dr["NAME"]));
			}

			tbl.Dispose();
			return true;
		}

		/// <summary>
		///		税務署名を取得する
		/// </summary>
		public static string GetZCodeToZeimuName(string zCode)
		{
			DataTable tbl = null;
			string sql;

			sql = "SELECT NAME FROM R_ZEIMUSYO" +
				" WHERE CODE = '" + EscapeQuote(zCode) + "'";

			tbl = CRsnCommon.GetDataTable(sql);

			// Returns the first column of the first matching row, or "" when the code is unknown.
			if (0 < tbl.Rows.Count)
			{
				string name = tbl.Rows[0][0].ToString();
				tbl.Dispose();
				return name;
			}
			tbl.Dispose();

			return "";
		}

		/// <summary>
		///		属性検索画面のCOMBOBOXを設定する
		/// </summary>
		public static void SettingComboBox(ComboBox cbo, ArrayList list, int fastindex)
		{
			int cnt;

			for (cnt = 0; cnt < list.Count; cnt++)
			{
				// Items are appended, not replacing what the box already holds, so callers start
				// from an empty box to avoid duplicates.
				cbo.Items.Add((CAttDataListItem)(list[cnt]));
			}

			// These names must match the DisplayMember and ValueMember properties of
			// CAttDataListItem, because WinForms looks the properties up by name.
			cbo.DisplayMember = CAttDataListItem.DISPMEMBER;
			cbo.ValueMember = CAttDataListItem.VALUEMEMBER;
			// A value of -1 leaves nothing selected; any value outside -1 to Count-1 makes
			// WinForms throw ArgumentOutOfRangeException.
			cbo.SelectedIndex = fastindex;
		}

		/// <summary>
		///		地区区分コードと地区区分表記をArrayListに取得する。
		/// </summary>
		public static bool GetChikakuKList(ArrayList list)
		{
			list.Clear();

			// Codes 1 to 7 here must stay in step with the switch in ChikakuKCodeToString, which
			// turns the same codes back into these labels.
			list.Add(new CAttDataListItem("1", "ビル街区"));
			list.Add(new CAttDataListItem("2", "高度商業地区"));
			list.Add(new CAttDataListItem("3", "繁華街地区"));
			list.Add(new CAttDataListItem("4", "普通商業・併用商業地区"));
			list.Add(new CAttDataListItem("5", "中小工場地区"));
			list.Add(new CAttDataListItem("6", "大工場地区"));
			list.Add(new CAttDataListItem("7", "普通住宅地区"));

			return true;
		}

		/// <summary>
		///		借地率コードと借地率表記をArrayListに取得する。
		/// </summary>
		public static bool GetShakuchiList(ArrayList list)
		{
			list.Clear();

			// The value is just the letter, and the display text adds the rate, so a search on
			// this box compares against A to G.
			list.Add(new CAttDataListItem("A", "A:90%"));
			list.Add(new CAttDataListItem("B", "B:80%"));
			list.Add(new CAttDataListItem("C", "C:70%"));
			list.Add(new CAttDataListItem("D", "D:60%"));
			list.Add(new CAttDataListItem("E", "E:50%"));
			list.Add(new CAttDataListItem("F", "F:40%"));
			list.Add(new CAttDataListItem("G", "G:30%"));

			return true;
		}

		/// <summary>
		///		地区区分コードを地区区分文字に変換する。
		/// </summary>
		public static string ChikakuKCodeToString(string code)
		{
			string name;

			// Null and empty return "" before conversion, because Convert.ToInt32 would fail on
			// "". Non-numeric text still throws FormatException.
			if (code == null)
				return "";
			if (code.Length == 0)
				return "";
			// Text is parsed before matching, so "01" and "1" both give ビル街区, and any number
			// outside 1 to 7 gives "".
			switch (Convert.ToInt32(code))
			{
				case 1:
					name = "ビル街区";
					break;
				case 2:
					name = "高度商業地区";
					break;
				case 3:
					name = "繁華街地区";
					break;
				case 4:
					name = "普通商業・併用商業地区";
					break;
				case 5:
					name = "中小工場地区";
					break;
				case 6:
					name = "大工場地区";
					break;
				case 7:
					name = "普通住宅地区";
					break;
				default:
					name = "";
					break;
			}
			return name;
		}

		/// <summary>
		///		街路条件広狭のコードを文字に変換する。
		/// </summary>
		public static string GairoCodeToString(string code)
		{
			string name;

			if (code == null)
				return "";
			if (code.Length == 0)
				return "";
			// Only codes 1 and 2 have labels; every other number maps to "".
			switch (Convert.ToInt32(code))
			{
				case 1:
					name = "主要な街路";
					break;
				case 2:
					name = "その他の街路";
					break;
				default:
					name = "";
					break;
			}

			return name;
		}

		/// <summary>
		///		基準宅地フラグのコードを文字に変換する。
		/// </summary>
		public static string TakuCodeToString(string code)
		{
			string name;

			if (code == null)
				return "";
			if (code.Length == 0)
				return "";
			// Codes 1 and 2 are the only ones recognised; all others give "".
			switch (Convert.ToInt32(code))
			{
				case 1:
					name = "基準宅地";
					break;
				case 2:
					name = "標準宅地";
					break;
				default:
					name = "";
					break;
			}
			return name;
		}

		/// <summary>
		///		用途のコードを文字に変換する。
		/// </summary>
		public static string YoutoCodeToString(string code)
		{
			string name;

			if (code == null)
				return "";
			if (code.Length == 0)
				return "";
			// Covers the numeric range 400 to 419; for example "405" becomes 普通住宅, while 420 or
			// 399 returns "".
			switch (Convert.ToInt32(code))
			{
				case 400:
					name = "繁華街";
					break;
				case 401:
					name = "高度商業Ⅰ";
					break;
				case 402:
					name = "高度商業Ⅱ";
					break;
				case 403:
					name = "普通商業";
					break;
				case 404:
					name = "高級住宅";
					break;
				case 405:
					name = "普通住宅";
					break;
				case 406:
					name = "併用住宅";
					break;
				case 407:
					name = "大工場";
					break;
				case 408:
					name = "中小工場";
					break;
				case 409:
					name = "家内工業";
					break;
				case 410:
					name = "観光";
					break;
				case 411:
					name = "散在";
					break;
				case 412:
					name = "村落";
					break;
				case 413:
					name = "集落";
					break;
				case 414:
					name = "商業";
					break;
				case 415:
					name = "集団";
					break;
				case 416:
					name = "その他";
					break;
				case 417:
					name = "調整区域";
					break;
				case 418:
					name = "ビル街";
					break;
				case 419:
					name = "高度商業";
					break;
				default:
					name = "";
					break;
			}
			return name;
		}

		//------------------------------------
		// 状況類似番号チェック
		//
		// 戻り値:true=あり false=なし
		//------------------------------------
		public static bool CheckJkoNo_forM_RUIJI(string jkono, int CityCode, CRsnCommon Common)
		{
			string sql;
			bool chk = false;

			sql = "SELECT JkoNo FROM M_RUIJI" +
				" WHERE JkoNo = '" + EscapeQuote(jkono) + "'";

			// True as soon as any row in M_RUIJI has this JkoNo; the number of matches does not
			// matter.
			DataTable tbl = Common.GetDataTableSimEx(sql, CityCode);
			if (0 < tbl.Rows.Count) chk = true;

			tbl.Dispose();

			return chk;
		}

		//------------------------------------
		// 主要街路重複チェック
		//
		// 戻り値:true=あり false=なし
		//------------------------------------
		public static bool CheckGairoFlg_forM_ROSEN(string rsnNo, 
			string jkono, int CityCode, CRsnCommon Common)
		{
			string sql;
			bool chk = false;
			int cnt = 0;

			// Finds every route flagged as the main street (主要街路FLG = '1') inside the given
			// similar-condition area.
			sql = "SELECT 路線番号 FROM M_ROSEN" +
				" WHERE 主要街路FLG = '1'" +
				" AND 状況類似番号 = '" + EscapeQuote(jkono) + "'";
			DataTable tbl = Common.GetDataTableSimEx(sql, CityCode);
			foreach(DataRow row in tbl.Rows )
			{
				// The route being edited is not counted, so re-saving it as the main street does
				// not report a conflict. For example, flagged rows A1 and A2 with rsnNo A1 give
				// cnt 1 and return true, while A1 alone returns false.
				if( rsnNo != row["路線番号"].ToString() ) cnt++;
			}
		
			if( 0 < cnt ) chk = true;

			tbl.Dispose();

			return chk;
		}

		/// <summary>
		/// 指定したコントロールが数値かどうか チェックする。
		/// </summary>
		public static bool CheckStringNum(Control cntl)
		{
			try
			{
				// An empty box counts as valid, so this check never forces a value to be entered.
				if (0 == cntl.Text.Length)
					return true;


				// Used only for its exception: text such as "12.5", or a value beyond the Int32
				// range, throws and falls into the catch.
				Convert.ToInt32(cntl.Text);

				return true;
			}
			catch
			{
				MessageBox.Show("整数値を入力してください", 
					"路線価等情報公開システムVer4.00" , 
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				// After the message the field is cleared and gets focus back, so the user has to
				// type it again.
				cntl.Text = "";
				cntl.Focus();
				return false;
			}
		}

		/// <summary>
		/// 指定したコントロールが数値かどうか チェックする。
		/// </summary>
		public static bool CheckStringDouble(Control cntl)
		{
			try
			{
				// 数値が入っているか
				if (0 == cntl.Text.Length)
					return true;

				// DoubleかどうかCheckする
				Convert.ToDouble(cntl.Text);

				return true;
			}
			catch
			{
				MessageBox.Show("数値を入力してください", 
					"路線価等情報公開システムVer4.00" , 
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				cntl.Text = "";
				cntl.Focus();
				return false;
			}
		}

		/// <summary>
		/// 文字列チェック
		///		空白文字だけのものは弾くチェック
		/// </summary>
		/// <returns>'ok':true</returns>
		public static bool CheckStringSpace( string str )
		{
			//--------------------------
			// 空白データ
			//--------------------------
			string trimStr = str.Trim();
			// Leading and trailing blanks are trimmed first, so "  A1 " passes, while "A 1" and a
			// blank-only string both fail.
			str = trimStr;

			if (str.Length == 0 )
				return false;

			// 空白を含むものは弾く
			if (-1 < str.LastIndexOf(" "))
				return false;			
			// This second check catches the full-width ideographic space, which the half-width
			// test above does not match.
			if (-1 < str.LastIndexOf("　"))
				return false;
			if (-1 < str.LastIndexOf("\t"))
				return false;
			return true;
		}

		/// <summary>
		/// 主要街路番号の文字列チェック
		///		空白を含むものは弾く
		/// </summary>
		/// <returns>'ok':true</returns>
		public static bool CheckSyuYouGairoNo( string str )
		{
			string trimStr = str.Trim();
			// Same blank rules as CheckStringSpace, except that an empty or blank-only string is
			// accepted here and returns true.
			str = trimStr;

			if (-1 < str.LastIndexOf(" "))
				return false;
			if (-1 < str.LastIndexOf("　"))
				return false;
			if (-1 < str.LastIndexOf("\t"))
				return false;
			return true;
		}

		/// <summary>
		/// 文字列チェック
		///		使用できない記号かどうかチェックする
		/// </summary>
		/// <returns>'使用可能':true</returns>
		public static bool CheckNumChar( char chr )
		{
			bool retVal = true;
			// Rejects the single quote and the wildcard characters, which change meaning inside
			// the quoted literals and LIKE patterns this class builds.
			switch(chr)
			{
				case '#':
				case '%':
				case '\'':
				case '*':
				case '?':
					retVal = false;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// LIKE検索の条件文を作成する
		/// </summary>
		public static string MakeLikeSQL( string rsnNo, string fld )
		{
			// Null or empty input gives "", so callers can skip this condition entirely.
			if( rsnNo == null ) return "";
			if( rsnNo.Length == 0 ) return "";

			// Trims the value and wraps it in % on both sides for a contains-search: value " A-1 "
			// with fld 路線番号 gives 路線番号 Like '%A-1%'.
			string sql  = fld + " Like '%" + EscapeQuote(rsnNo.Trim()) + "%'";

			return sql;
		}

		/// <summary>
		///		選択式コンボBoxに対しての検索SQL文を作成する。その時の戻りは
		///		一意に発生した用途コードなどの検索文字列。
		/// </summary>
		public static string MakeComboxSQL(ComboBox cbo, string fld)
		{
			// No condition is built when the box has no text, nothing is selected, or the selected
			// item's value is "-1".
			if( cbo.Text.Length == 0 ) return "";
			if( cbo.SelectedIndex == -1 ) return "";
			CAttDataListItem dt = (CAttDataListItem)cbo.SelectedItem;
			if( dt.ValueMember == "-1") return "";

			// The value is quoted for text columns: fld 用途 with value 401 gives 用途 = '401'.
			string str = fld + " = '" + dt.m_ValueMember.ToString() + "'";
			return str;
		}

		/// <summary>
		/// Numeric-column version of MakeComboxSQL: it emits the value without quotes, for example
		/// 用途 = 401. Unlike MakeComboxSQL, it does not check the box text.
		/// </summary>
		public static string MakeComboxNumSQL(ComboBox cbo, string fld)
		{
			if( cbo.SelectedIndex == -1 ) return "";
			CAttDataListItem dt = (CAttDataListItem)cbo.SelectedItem;
			if( dt.ValueMember == "-1") return "";

			string str = fld + " = " + dt.m_ValueMember.ToString();
			return str;
		}
		
		/// <summary>
		/// Needs both bounds; if either one is empty, no condition is built. Non-numeric text makes
		/// Convert.ToInt32 throw FormatException.
		/// </summary>
		public static string MakeMinMaxSQL(string min, string max, string fld)
		{
			string str = "";
			if( min.Length == 0 ) return str;
			if( max.Length == 0 ) return str;

			int minval = Convert.ToInt32(min);
			int maxval = Convert.ToInt32(max);
			// Reversed bounds are swapped, so min 50 and max 10 give fld BETWEEN 10 AND 50.
			if( maxval < minval )
			{
				minval = Convert.ToInt32(max);
				maxval = Convert.ToInt32(min);
			}
			str = fld + " BETWEEN " + minval.ToString() + " AND " + maxval.ToString();
			return str;
		}

		/// <summary>
		/// 特定の文字を含むテーブルがあるかどうかを確認する。
		/// </summary>
		public static bool CheckTableExist( OleDbConnection con, string strTable )
		{
			bool ren = false;
			DataTable schemaTable = null;
			if( con == null || strTable == null ) return false;

			try
			{
				// The restriction array filters catalog, schema, name and type in that order, and
				// only the type is set, so every user table is listed. GetOleDbSchemaTable needs
				// an open connection.
				schemaTable = con.GetOleDbSchemaTable( OleDbSchemaGuid.Tables,
					new object[] { null, null, null, "TABLE" } );

				ren = CRsnAttCmn.CheckTableExist( strTable, schemaTable);
				
			}
			catch( Exception e )
			{
				// Any failure, such as a closed connection, is shown to the user and reported as
				// false instead of being thrown.
				CRsnCommon.ShowErrMessage( e );
			}

			return ren;
		}

		/// <summary>
		///		特定のテーブルがスキーマにあるかどうかチェックする。
		/// </summary>
		/// <param name="strTable">チェックしたいテーブル名</param>
		/// <param name="schemaTable">　全テーブルのスキーマ情報</param>
		public static bool CheckTableExist( string strTable, DataTable schemaTable )
		{
			bool exist = false;
			if( schemaTable == null || strTable == null ) return false;


			foreach( DataRow r in schemaTable.Rows )
			{
				// The name comparison is exact and case-sensitive, and the loop stops at the first
				// match.
				if( (string)r["TABLE_NAME"] == strTable )
				{
					exist = true;
					break;
				}
			}
		
			return exist;
		}
		
		/// <summary>
		///	路線テーブルから指定の項目をselect文にして、該当行のDataRowを返す
		/// </summary>
		public static DataTable GetAllRsnList( string tblname, CRsnCommon commn )
		{
			string sql;
			DataTable dt = null;

			// The table name is placed into the SQL text as given. The inner join drops routes
			// whose 主要街路FLG has no matching R_GAIRO code, and rows come back sorted by 路線番号. The
			// returned table is not disposed here, so that is left to the caller.
			sql = "SELECT R_GAIRO.項目,EL , 路線番号 , 主要街路FLG , 状況類似番号 , 路線価格 FROM " + tblname +
				" INNER JOIN R_GAIRO ON " + tblname + ".主要街路FLG = R_GAIRO.CODE ORDER BY " +
					"路線番号";

			// Uses the city currently being edited; the overload below takes the city code from
			// the caller.
			dt = commn.GetDataTableSimEx(sql, commn.EditCityCode );

			return dt;
		}

		/// <summary>
		///	路線テーブルから指定の項目をselect文にして、該当行のDataRowを返す
		/// </summary>
		public static DataTable GetAllRsnList(string tblname, int cityCode, CRsnCommon commn)
		{
			string sql;
			DataTable dt = null;
			sql = "SELECT R_GAIRO.項目,EL , " +
				"路線番号 , " +
				"主要街路FLG , 状況類似番号 , 路線価格" +
				" FROM " + tblname +
				" INNER JOIN R_GAIRO ON " +
				tblname + ".主要街路FLG = R_GAIRO.CODE" +
				" ORDER BY 路線番号";
			dt = commn.GetDataTableSimEx(sql, cityCode);
			return dt;
		}

		/// <summary>
		///	画地テーブルから指定の項目をselect文にして、該当行のDataRowを返す
		/// </summary>
		public static DataTable GetAllHjnList( string tblname, CRsnCommon commn )
		{
			string sql;
			DataTable dt = null;

			// Same shape as GetAllRsnList, but for standard lots joined to R_KIJUNN and sorted by
			// 標準宅地番号. Lots whose flag code is missing from R_KIJUNN are left out.
			sql = "SELECT R_KIJUNN.項目,EL , 標準宅地番号 , 基準宅地FLG , 価格,住所 FROM " + tblname +
				" INNER JOIN R_KIJUNN ON " + tblname + ".基準宅地FLG = R_KIJUNN.CODE ORDER BY " +
				"標準宅地番号";

			dt = commn.GetDataTableSimEx(sql, commn.EditCityCode );

			return dt;
		}

		/// <summary>
		///	画地テーブルから指定の項目をselect文にして、該当行のDataRowを返す
		/// </summary>
		public static DataTable GetAllHjnList(string tblname, int cityCode, CRsnCommon commn)
		{
			string sql;
			DataTable dt = null;

			sql = "SELECT R_KIJUNN.項目,EL , " +
				"標準宅地番号 , " +
				"基準宅地FLG , 価格,住所" +
				" FROM " + tblname +
				" INNER JOIN R_KIJUNN ON " +
				tblname + ".基準宅地FLG = R_KIJUNN.CODE" +
				" ORDER BY 標準宅地番号";

			dt = commn.GetDataTableSimEx(sql, cityCode);

			return dt;
		}

		/// <summary>
		///	状況類似テーブルから指定の項目をselect文にして、該当行のDataRowを返す
		/// </summary>
		public static DataTable GetAllJkoList( string tblname, CRsnCommon commn )
		{
			string sql;
			DataTable dt = null;

			// The left join keeps every M_RUIJI row; when 用途地域 has no match in R_YOUTO, the 用途
			// column comes back null.
			sql = "SELECT "
				+ "M_RUIJI.EL, " 
				+ "R_YOUTO.用途, " +
				"M_RUIJI.主要街路路線番号, M_RUIJI.JkoNo" + 
				" FROM M_RUIJI LEFT JOIN R_YOUTO" +
				" ON M_RUIJI.用途地域 = R_YOUTO.CODE" +
				" ORDER BY M_RUIJI.JkoNo";

			dt = commn.GetDataTableSimEx(sql, commn.EditCityCode );

			return dt;
		}

		/// <summary>
		///	状況類似テーブルから指定の項目をselect文にして、該当行のDataRowを返す
		/// </summary>
		public static DataTable GetAllJkoList(string tblname, int cityCode, CRsnCommon commn)
		{
			string sql;
			DataTable dt = null;

			sql = "SELECT "
				+ "M_RUIJI.EL, "
				+ "R_YOUTO.用途, " +
				"M_RUIJI.主要街路路線番号, M_RUIJI.JkoNo" +
				" FROM M_RUIJI LEFT JOIN R_YOUTO" +
				" ON M_RUIJI.用途地域 = R_YOUTO.CODE" +
				" ORDER BY M_RUIJI.JkoNo";
			dt = commn.GetDataTableSimEx(sql, cityCode);
			return dt;
		}

		/// <summary>
		///	相続地テーブルから指定の項目をselect文にして、該当行のDataRowを返す
		/// </summary>
		public static DataTable GetAllSozokList( string tblname)
		{
			string sql;
			DataTable dt = null;


			// Both lookups are left joins, so inheritance rows with unknown district or tax-office
			// codes are kept with null names. DISTINCT removes rows that are identical in every
			// column.
			sql = "SELECT DISTINCT " + 
				"M_SOUZOKU.EL, " +
				"M_SOUZOKU.S_CODE, " +
				"R_ZEIMUSYO.NAME, " +
				"LINKNO, " +
				"R_CHIKU_K.NAME, " +
				"ROSEN_K" +
				" FROM ((M_SOUZOKU LEFT JOIN R_CHIKU_K" +
				" ON M_SOUZOKU.CHIKU_K = R_CHIKU_K.CODE) LEFT JOIN R_ZEIMUSYO" +
				" ON M_SOUZOKU.Z_CODE = R_ZEIMUSYO.CODE)" +
				" ORDER BY LINKNO";

			// Runs through the static query with no city code; the overload below passes one.
			dt = CRsnCommon.GetDataTable( sql );

			return dt;
		}

		/// <summary>
		///	相続地テーブルから指定の項目をselect文にして、該当行のDataRowを返す
		/// </summary>
		public static DataTable GetAllSozokList(string tblname, int cityCode)
		{
			string sql;
			DataTable dt = null;


			sql = "SELECT DISTINCT " + 
				"M_SOUZOKU.EL, " +
				"M_SOUZOKU.S_CODE, " +
				"R_ZEIMUSYO.NAME, " +
				"LINKNO, " +
				"R_CHIKU_K.NAME, " +
				"ROSEN_K" +
				" FROM ((M_SOUZOKU LEFT JOIN R_CHIKU_K" +
				" ON M_SOUZOKU.CHIKU_K = R_CHIKU_K.CODE) LEFT JOIN R_ZEIMUSYO" +
				" ON M_SOUZOKU.Z_CODE = R_ZEIMUSYO.CODE)" +
				" ORDER BY LINKNO";

			dt = CRsnCommon.GetDataTable( sql, cityCode);
			return dt;
		}


		/// <summary>
		/// 選択市区町村一覧を取得する
		/// </summary> 
		public static ArrayList GetSelectCityList( CRsnCommon rsncommon )
		{
			// Forwards to CRsnCommon without changing the list; callers pass the result to
			// SetCmbBoxSelectCityList, which expects boxed int codes.
			return rsncommon.GetSelectedCityCodeList();
		}

		/// <summary>
		/// 選択市区町村リストボックスにリストを設定する
		/// </summary> 
		public static bool SetCmbBoxSelectCityList( ComboBox combo, ArrayList citylist )
		{
			OleDbConnection mycnn;
			DataTable tbl;
			ArrayList list;

			
			// DBにcoonectする
			try
			{
				// Any failure to open is rethrown to the caller, so the combo box is not touched.
				mycnn = new OleDbConnection( CRsnCommon.GetRsnConStr() );
				mycnn.Open();
			}
			catch
			{
				throw;
			}

			// DB操作用class
			OleDbDataAdapter myda = new OleDbDataAdapter();
			// The ? placeholder is bound by position in OleDb; the single parameter added below
			// fills it for each city.
			string stexWork = "SELECT 市区町村名 FROM "
				+ CRsnCommon.MapViewTblName + " WHERE CODE = ?";
			myda.SelectCommand = new OleDbCommand( stexWork, mycnn );
			// パラメータの添付
			myda.SelectCommand.Parameters.Add( "CODE", OleDbType.VarChar , 5, "CODE" );

			list = new ArrayList();

			// Tableに格納する 
			tbl = new DataTable("TBL");
			try
			{
				// ArrayListの市区町村コード
				int wkCode;
				// データ抜き出し
				foreach ( object o in citylist )
				{
					// Each element must be a boxed int; anything else throws here, and the catch
					// below ends the loop but keeps the items already added.
					wkCode = (int)o;

					// Codes are padded to five digits, for example 1234 becomes "01234", to match
					// the stored CODE. The list item keeps the unpadded "1234" as its value.
					myda.SelectCommand.Parameters["CODE"].Value
						= wkCode.ToString( "00000" );


					// データのFillに耐えたらOK
					myda.Fill( tbl );

					// コードのもどし
					if ( 0 < tbl.Rows.Count )
					{
						// Only cities found in the table get an item, and the display text is the
						// first row's 市区町村名.
						list.Add( new CAttDataListItem( o.ToString(),
							tbl.Rows[0][0].ToString() ) );
					};

					// クリア
					tbl.Clear();

				}
			}
			catch( Exception e )
			{
				CRsnCommon.ShowErrMessage( e );
			}

			
			// With no matching city, the combo box keeps its previous data source. The method
			// returns true either way.
			if( 0 < list.Count )
			{
				combo.DataSource = list;
				combo.DisplayMember = "DisplayMember";
				combo.ValueMember = "ValueMember";
			}

			mycnn.Close();
			mycnn.Dispose();

			return true;
		}

		//--------------------------
		// 過去データ有無テーブルの項目名
		//--------------------------
		public abstract class PastListTBL
		{
			/// <summary>
			/// データNo
			/// </summary>
			public const string DataNo = "データNo";
			/// <summary>
			/// テーブルの名前
			/// </summary>
			public const string TblName = "名前";
		}
	}

	/// <summary>
	/// /属性表示用データ管理クラスです。/
	/// </summary>
	public class CAttDataListItem
	{
		public const string DISPMEMBER = "DisplayMember";
		public const string VALUEMEMBER = "ValueMember";
		public string m_DisplayMember;
		public string m_ValueMember;

		//--------------------------
		// コンストラクタ
		//--------------------------
		public CAttDataListItem( string valueMem, string dispMem )
		{		
			m_DisplayMember = dispMem;
			m_ValueMember = valueMem;
		}

		public string DisplayMember
		{
			get { return m_DisplayMember; }
		}
		public string ValueMember
		{
			get { return m_ValueMember; }
		}		
	}

	/// <summary>
	/// リスト一覧の共通クラス
	/// </summary>
	public class CDataListCommon
	{
		/// <summary>
		/// m_Oldam is the last object highlighted by JumpFillMap, kept so its highlight can be
		/// removed later; null means nothing is highlighted.
		/// </summary>
		private CRsnCommon m_RsnCommon;
		private CAMObject m_Oldam;
		private readonly Color MARK_COLOR = Color.OrangeRed;

		private readonly FillStyleEnum MARK_FILLSTYLE = FillStyleEnum.amfsCross;

        /// <summary>
        /// CDataListCommon
        /// </summary>
		public CDataListCommon( CRsnCommon RsnCommon )
		{
			m_RsnCommon = RsnCommon;
			m_Oldam = null;
		}

		/// <summary>
		/// 指定のリンクコードの地図を探して、そのマップにジャンプする
		/// </summary>
		public void JumpFillMap( string LinkCode, int CityCode )
		{	
			// Builds a search key made of the link code and the metadata type, then resolves which
			// map client to search depending on whether the city is in simulation mode.
			CAMObject am = new CAMObject();
			am.LinkCode = LinkCode;
			am.Type = FigureType.amtMetaData;

			if (m_RsnCommon.CheckSimMode(CityCode))
			{
				am.MapClientID = m_RsnCommon.SimMapClientID;
			}
			else
			{
				am.MapClientID = m_RsnCommon.GetMapClientID(CityCode);
			}		

			CAMObjects list = m_RsnCommon.MapCtrl1.GetItem( am );
				
			// No match means nothing happens, and the previous highlight stays in place.
			if( list.Count < 1 )
				return;
			
			// Reads the item at index 1 of the returned collection. Its layer object must be a
			// CUGroup whose members are restyled below.
			am = list[1];
			CUGroup group = am.ULayerObject as CUGroup;
						
			// The previous highlight is removed before the new one is applied, without an
			// immediate repaint.
			ClearFillMap(false);
			foreach( CAMObject obj in group.ULayerObjects )
			{				
				switch( obj.Type )
				{
					case FigureType.amtLine:
						// Each member is marked by its shape type: lines get a thick border, text
						// gets a colour change, free curves get a wider border, and ovals get a
						// cross-hatched fill. Other shapes keep their style.
						obj.BorderWidth = 5;
						obj.BorderColor = MARK_COLOR;
						break;
					case FigureType.amtText:
						CUText txt;
						txt = obj.ULayerObject as CUText;
						if( txt != null )
							txt.ForeColor = MARK_COLOR;
						break;
					case FigureType.amtFreeCurve:
						obj.BorderColor = MARK_COLOR;
						obj.BorderWidth = 8;
						break;
					case FigureType.amtOval:
						obj.FillColor = MARK_COLOR;
						obj.FillStyle = MARK_FILLSTYLE;
						obj.BorderColor = MARK_COLOR;
						obj.BorderWidth = 5;
						break;
					default:
						break;
				}
			}
			m_RsnCommon.MapCtrl1.FillItem(am);
			// The flag is set only while the view moves to the object's rectangle. The resulting
			// map state is then saved.
			m_RsnCommon.bMapSteteUndo = true;
			m_RsnCommon.MapCtrl1.SetWindowRect(am.Rect);
			m_RsnCommon.bMapSteteUndo = false;
			m_RsnCommon.SaveMapState();
		
			// Remembered so that the next jump, or ClearFillMap, can undo this highlight.
			m_Oldam = am;
		}

		/// <summary>
		/// CrearFIll
		/// </summary>
		public void ClearFillMap( bool val )
		{			
			// Passing true also repaints the map control at once. The remembered object is always
			// reset, so a second call does nothing.
			if( m_Oldam != null )
			{
				m_RsnCommon.MapCtrl1.ClearFillItem( m_Oldam );
				if( val ) m_RsnCommon.MapCtrl1.InvalidateCtrl();
			}
			m_Oldam = null;
		}
	}
}
