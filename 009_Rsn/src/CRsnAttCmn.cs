/*
 * Shared static helpers for the attribute screens. They load code lists from reference tables or
 * fixed values into ArrayLists of CAttDataListItem for combo boxes, map codes to labels, and
 * validate typed input with a message box. They also build WHERE-condition fragments, check table
 * existence through the OLE DB schema, and run the list queries behind the grids. Text placed
 * inside quoted SQL literals passes through EscapeQuote, and condition builders return an empty
 * string when no condition applies. GetDefJtenKikan and GetDefJtenKikanEx store their result in
 * static fields shared by every caller, so the last call wins.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapFigure;

namespace Rsn
{
    /// <summary>
    /// CRsnAttCmn の概要の説明です。
    /// </summary>
    public class CRsnAttCmn
    {
        /// <summary>
        /// Column-name constants; declared abstract so it serves only as a holder and cannot be
        /// instantiated.
        /// </summary>
        public abstract class PastListTBL
        {
            public const string DataNo = "データNo";
            public const string TblName = "名前";
        }

        #region クラス内プロパティ
        /// <summary>
        /// シミュレーション時の市区町村番号
        /// </summary>
        static public int m_CityCode = 0;

        /// <summary>
        /// In this class these three period strings and m_DefJenFlg are written only by
        /// GetDefJtenKikan and GetDefJtenKikanEx. On a miss the periods are reset to empty, while
        /// m_DefJenFlg keeps its previous value.
        /// </summary>
        static public string m_JtenKikan1 = "";
        static public string m_JtenKikan2 = "";
        static public string m_JtenKikan3 = "";
        static public string m_DefJenFlg;

        static public CRsnCommon m_RsnCommon = null;
        #endregion

        #region クラス内スタティックメソッド
        /// <summary>
        /// Reads the default periods for code jtenflg from the city's table through the
        /// simulation-aware GetDataTableSimEx. When jtenflg is empty it falls back to code '1'. The
        /// first matching row is copied into the static fields. Returns false, with the periods
        /// blanked, when the query gives no table or no rows.
        /// </summary>
        static public bool GetDefJtenKikanEx(CRsnCommon common, int citycode, string jtenflg)
        {
            DataTable dt = null;

            string mySQL = "";

            if(0 < jtenflg.Length)
            {
                // A quote in the code is doubled by EscapeQuote, so "2" gives WHERE CODE = '2' and
                // A'B gives CODE = 'A''B'.
                mySQL = "SELECT * FROM R_SYUUSEIRITU WHERE CODE = '" + EscapeQuote(jtenflg) + "'";
            }
            else
            {
                mySQL = "SELECT * FROM R_SYUUSEIRITU WHERE CODE='1'";
            }

            dt = common.GetDataTableSimEx(mySQL, citycode);

            if(null != dt && 0 < dt.Rows.Count)
            {
                m_JtenKikan1 = dt.Rows[0]["期間1"].ToString();
                m_JtenKikan2 = dt.Rows[0]["期間2"].ToString();
                m_JtenKikan3 = dt.Rows[0]["期間3"].ToString();
                // Stores the code actually read, so after the fallback it is "1".
                m_DefJenFlg = dt.Rows[0]["CODE"].ToString();
                dt.Dispose();
            }
            else
            {
                m_JtenKikan1 = "";
                m_JtenKikan2 = "";
                m_JtenKikan3 = "";

                if(null != dt)
                {
                    dt.Dispose();
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// Same as GetDefJtenKikanEx with an empty code, except it always asks for code '1' through
        /// the static GetDataTable, which takes no city code.
        /// </summary>
        static public bool GetDefJtenKikan()
        {
            DataTable dt = null;

            string mySQL = "SELECT * FROM R_SYUUSEIRITU WHERE CODE='1'";

            dt = CRsnCommon.GetDataTable(mySQL);

            if (null != dt && 0 < dt.Rows.Count)
            {
                m_JtenKikan1 = dt.Rows[0]["期間1"].ToString();
                m_JtenKikan2 = dt.Rows[0]["期間2"].ToString();
                m_JtenKikan3 = dt.Rows[0]["期間3"].ToString();
                m_DefJenFlg = dt.Rows[0]["CODE"].ToString();

                if (null != dt)
                {
                    dt.Dispose();
                }
            }
            else
            {
                m_JtenKikan1 = "";
                m_JtenKikan2 = "";
                m_JtenKikan3 = "";
                if (null != dt)
                {
                    dt.Dispose();
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Refills the caller's list in place: existing entries are cleared, then each row gives
        /// one item with CODE as value and 項目 as display text. A DBNull in either column makes the
        /// string cast throw. The result is always true.
        /// </summary>
        static public bool GetYoutoList(ArrayList list)
        {
            DataTable dt = null;

            string mySQL = "SELECT * FROM R_ROSENYOUTO";
            dt = CRsnCommon.GetDataTable(mySQL);

            list.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(new CAttDataListItem((string)dr["CODE"], (string)dr["項目"]));
            }

            dt.Dispose();
            return true;
        }


        /// <summary>
        /// Same pattern as GetYoutoList, reading R_GAIRO.
        /// </summary>
        static public bool GetGairoList(ArrayList list)
        {
            DataTable dt = null;

            string mySQL = "SELECT * FROM R_GAIRO";
            dt = CRsnCommon.GetDataTable(mySQL);

            list.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(new CAttDataListItem((string)dr["CODE"], (string)dr["項目"]));
            }

            dt.Dispose();
            return true;
        }

        /// <summary>
        /// Same pattern, reading R_KIJUNN.
        /// </summary>
        static public bool GetKijnTakuList(ArrayList list)
        {
            DataTable dt = null;

            string mySQL = "SELECT * FROM R_KIJUNN";
            dt = CRsnCommon.GetDataTable(mySQL);

            list.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(new CAttDataListItem((string)dr["CODE"], (string)dr["項目"]));
            }

            dt.Dispose();
            return true;
        }


        /// <summary>
        /// The inner join keeps only tax offices referenced by some M_SOUZOKU row, and DISTINCT
        /// stops an office used by many rows from appearing more than once. The query runs through
        /// the city-coded GetDataTable overload.
        /// </summary>
        static public bool GetZeimusyoList(ArrayList list, int cityCode)
        {
            DataTable dt = null;

            string mySQL = "SELECT DISTINCT R_ZEIMUSYO.CODE,R_ZEIMUSYO.NAME" +
                            " FROM R_ZEIMUSYO INNER JOIN M_SOUZOKU" +
                            " ON R_ZEIMUSYO.CODE = M_SOUZOKU.Z_CODE";

            dt = CRsnCommon.GetDataTable(mySQL, cityCode);

            list.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(new CAttDataListItem((string)dr["CODE"], 
                    (string)dr["NAME"]));
            }
            dt.Dispose();
            return true;
        }

        /// <summary>
        /// Returns the name from the first matching row, or an empty string when the code has no
        /// row.
        /// </summary>
        static public string GetZCodeToZeimuName(string zCode)
        {
            DataTable dt = null;

            string mySQL = "SELECT NAME FROM R_ZEIMUSYO WHERE CODE = '" + EscapeQuote(zCode) + "'";
            dt = CRsnCommon.GetDataTable(mySQL);
            if (0 < dt.Rows.Count)
            {
                string ret = dt.Rows[0][0].ToString();

                dt.Dispose();

                return ret;
            }

            dt.Dispose();

            return "";
        }
        #endregion

        #region クラス内スタティックメソッド(一時変換)
        // 一時変換
        static public void SettingComboBox(ComboBox cbo, ArrayList list, int fastindex)
        {
            // Items are appended, not replaced, so calling this twice on the same combo shows each
            // entry twice.
            for (int i = 0; i < list.Count; i++)
            {
                cbo.Items.Add((CAttDataListItem)list[i]);
            }

            // Binds by the property names held in the constants, so the list shows DisplayMember
            // and reports ValueMember.
            cbo.DisplayMember = CAttDataListItem.DISPMEMBER;
            cbo.ValueMember = CAttDataListItem.VALUEMEMBER;

            // fastindex must be -1 (no selection) or a valid item index; WinForms throws
            // ArgumentOutOfRangeException otherwise.
            cbo.SelectedIndex = fastindex;
        }

        /// <summary>
        /// Fixed list whose codes "1" to "7" and labels match ChikakuKCodeToString.
        /// </summary>
        static public bool GetChikakuKList(ArrayList list)
        {
            list.Clear();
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
        /// Fixed list of codes A to G; the percentage is part of the label only, not the value.
        /// </summary>
        static public bool GetShakuchiList(ArrayList list)
        {
            list.Clear();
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
        /// Null or empty gives "". Otherwise the code is parsed as an integer, so "03" becomes 3
        /// and maps to 繁華街地区. A number outside 1 to 7 returns "". Non-numeric text makes
        /// Convert.ToInt32 throw FormatException, which is not caught here.
        /// </summary>
        static public string ChikakuKCodeToString(string code)
        {
            if (null == code)
                return "";

            if (0 == code.Length)
                return "";

            int val = Convert.ToInt32(code);
            switch (val)
            {
                case 1:
                    return "ビル街区";
                case 2:
                    return "高度商業地区";
                case 3:
                    return "繁華街地区";
                case 4:
                    return "普通商業・併用商業地区";
                case 5:
                    return "中小工場地区";
                case 6:
                    return "大工場地区";
                case 7:
                    return "普通住宅地区";
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// Same parsing rules as ChikakuKCodeToString, for codes 1 and 2.
        /// </summary>
        static public string GairoCodeToString(string code)
        {
            if (null == code)
                return "";

            if (0 == code.Length)
                return "";

            int val = Convert.ToInt32(code);
            switch (val)
            {
                case 1:
                    return "主要な街路";
                case 2:
                    return "その他の街路";
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// Same parsing rules, for codes 1 and 2.
        /// </summary>
        static public string TakuCodeToString(string code)
        {
            if (null == code)
                return "";

            if (0 == code.Length)
                return "";

            int val = Convert.ToInt32(code);
            switch (val)
            {
                case 1:
                    return "基準宅地";
                case 2:
                    return "標準宅地";
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// Same parsing rules, for codes 400 to 419; for example "405" gives 普通住宅 and "420" gives
        /// "".
        /// </summary>
        static public string YoutoCodeToString(string code)
        {

            if (null == code)
                return "";

            if (0 == code.Length)
                return "";

            int val = Convert.ToInt32(code);
            switch (val)
            {
                case 400:
                    return "繁華街";
                case 401:
                    return "高度商業Ⅰ";
                case 402:
                    return "高度商業Ⅱ";
                case 403:
                    return "普通商業";
                case 404:
                    return "高級住宅";
                case 405:
                    return "普通住宅";
                case 406:
                    return "併用住宅";
                case 407:
                    return "大工場";
                case 408:
                    return "中小工場";
                case 409:
                    return "家内工業";
                case 410:
                    return "観光";
                case 411:
                    return "散在";
                case 412:
                    return "村落";
                case 413:
                    return "集落";
                case 414:
                    return "商業";
                case 415:
                    return "集団";
                case 416:
                    return "その他";
                case 417:
                    return "調整区域";
                case 418:
                    return "ビル街";
                case 419:
                    return "高度商業";
                default:
                    break;
            }
            return "";
        }

        /// <summary>
        /// True when at least one M_RUIJI row in the city's table, read through GetDataTableSimEx,
        /// has the given JkoNo; the row contents are not read.
        /// </summary>
        static public bool CheckJkoNo_forM_RUIJI(string jkono, int CityCode, CRsnCommon Common)
        {
            string mySQL;
            bool ret = false;

            mySQL = "SELECT JkoNo FROM M_RUIJI WHERE JkoNo = '" +
                            EscapeQuote(jkono) + "'";
            DataTable tmpdt = Common.GetDataTableSimEx(mySQL, CityCode);
            if (0 < tmpdt.Rows.Count)
            {
                ret = true;
            }
            tmpdt.Dispose();
            return ret;
        }

        /// <summary>
        /// True when some route other than rsnNo is flagged with 主要街路FLG '1' within the given
        /// 状況類似番号. Example: rows for routes 10 and 12 with rsnNo "10" count one and return true,
        /// while a row for route 10 alone counts zero and returns false.
        /// </summary>
        static public bool CheckGairoFlg_forM_ROSEN(string rsnNo, string jkono, int CityCode, CRsnCommon Common)
        {
            string mySQL;
            bool ret = false;

            int rosencount = 0;

            mySQL = "SELECT 路線番号 FROM M_ROSEN WHERE 主要街路FLG = '1'" +
                        " AND 状況類似番号 = '" + 
                        EscapeQuote(jkono) + "'";
            DataTable tmpdt = Common.GetDataTableSimEx(mySQL, CityCode);
            foreach (DataRow tmprw in tmpdt.Rows)
            {
                // Exact string comparison, so "010" and "10" count as different routes.
                if (rsnNo != tmprw["路線番号"].ToString())
                {
                    rosencount += 1;
                }
            }

            if (0 < rosencount)
            {
                ret = true;
            }

            tmpdt.Dispose();
            return ret;
        }
        #endregion

        #region 数値チェック
        /// <summary>
        /// 画面で数値のみの入力が正しくおなわれているかのチェック
        /// </summary>
        /// <param name="cntl">チェックするコントロール</param>
        static public bool CheckStringNum(Control cntl)
        {
            // Empty text is accepted. Text that is not an integer, including decimals such as
            // "1.5" and values beyond the Int32 range, lands in the catch. The catch shows a
            // message, clears the control, puts focus back on it and returns false.
            try
            {
                if (0 == cntl.Text.Length)
                    return true;

                int tmp = Convert.ToInt32(cntl.Text);

                return true;
            }
            catch
            {
                MessageBox.Show("整数値を入力してください", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                cntl.Text = "";
                cntl.Focus();
                return false;
            }
        }

        /// <summary>
        /// 画面で数値(小数可)の入力が正しくおなわれているかのチェック
        /// </summary>
        /// <param name="cntl">チェックするコントロール</param>
        static public bool CheckStringDouble(Control cntl)
        {
            try
            {
                if (0 == cntl.Text.Length)
                    return true;

                double tmp = Convert.ToDouble(cntl.Text);

                return true;
            }
            catch
            {
                MessageBox.Show("数値を入力してください", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                cntl.Text = "";
                cntl.Focus();
                return false;
            }

        }
        #endregion

        #region 文字列チェック
        /// <summary>
        /// 画面の文字列入力した場合にスペースがないかチェックする
        /// </summary>
        /// <param name="srt">チェックしたい文字列</param>
        /// <returns>true：データあり(スペースあり) false：データ無し(スペースのみ)</returns>
        public static bool CheckStringSpace(string str)
        {
            // Trimming first lets leading and trailing whitespace pass. After that, an empty
            // result, or any ASCII space, full-width space or tab left inside, gives false.
            // Examples: " AB " gives true, "A B" gives false and "   " gives false. The
            // reassignment changes only the local copy.
            string tmpstr = str.Trim();
            str = tmpstr;
            if (0 == str.Length)                //文字列のみのとき空ならfalseで返す
            {
                return false;
            }

            if (-1 < str.LastIndexOf(" "))       //文字列内にスペースが入っていた場合はfalseで返す
            {
                return false;
            }

            if (-1 < str.LastIndexOf("　"))
            {
                return false;
            }
            if (-1 < str.LastIndexOf("\t"))
            {
                return false;
            }

            return true;
        }

        public static bool CheckSyuYouGairoNo(string str)
        {
            // Same inner-space checks as CheckStringSpace, but there is no length check, so empty
            // or whitespace-only input returns true here.
            string tmpstr = str.Trim();
            str = tmpstr;

            if (-1 < str.LastIndexOf(" "))       //文字列内にスペースが入っていた場合はfalseで返す
            {
                return false;
            }

            if (-1 < str.LastIndexOf("　"))
            {
                return false;
            }
            if (-1 < str.LastIndexOf("\t"))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// ＳＱＬ文字でシステムで使用する文字「＃ ＄ ％ ＆ ' * ?」かチェックする
        /// </summary>
        /// <param name="chr">チェックしたい文字列</param>
        /// <returns>true：問題なし false：利用している文字列あり</returns>
        public static bool CheckNumChar(char chr)
        {
            // Returns false only for the seven characters listed; every other character, letters
            // and digits included, returns true.
            bool bret = true;
            switch(chr)
            {
                case '#':
                case '$':
                case '%':
                case '&':
                case '\'':
                case '*':
                case '?':
                    bret = false;
                    break;
                default :
                    break;
            }

            return bret;
        }

        /// <summary>
        /// 部分一致の検索条件を作成する
        /// </summary>
        public static string MakeLikeSQL(string rsnNo, string fld)
        {
            // Null or empty gives no condition. The value is trimmed and quote-escaped, so rsnNo "
            // 12 " with fld 路線番号 gives 路線番号 Like '%12%'. Whitespace-only input passes the length
            // checks and trims to nothing, giving '%%', which matches every non-null value. fld is
            // inserted unchanged.
            if (null == rsnNo)
                return "";

            if (0 == rsnNo.Length)
                return "";

            string sql = fld + " Like '%" + EscapeQuote(rsnNo.Trim()) + "%'";
            return sql;
        }

        /// <summary>
        /// コンボボックスの選択値から文字列の検索条件を作成する
        /// </summary>
        public static string MakeComboxSQL(ComboBox cbo, string fld)
        {
            // No text, no selection, or an item whose ValueMember is the "-1" sentinel all give no
            // condition. Otherwise the value is quoted and escaped, so value "3" with fld CODE
            // gives CODE = '3'. The selected item must be a CAttDataListItem or the cast throws.
            if (0 == cbo.Text.Length)
                return "";

            if (-1 == cbo.SelectedIndex)
                return "";

            string sql;
            CAttDataListItem item = (CAttDataListItem)cbo.SelectedItem;
            if ("-1" == item.ValueMember)
                return "";

            sql = fld + " = '" + EscapeQuote(item.m_ValueMember.ToString()) + "'";
            return sql;
        }

        /// <summary>
        /// コンボボックスの選択値から数値の検索条件を作成する
        /// </summary>
        public static string MakeComboxNumSQL(ComboBox cbo, string fld)
        {
            // Like MakeComboxSQL, but the value goes into the SQL unquoted and unescaped, for
            // numeric columns: value "405" with fld 用途地域 gives 用途地域 = 405. Only the selection is
            // checked, not the combo's text.
            if (-1 == cbo.SelectedIndex)
                return "";

            string sql;
            CAttDataListItem item = (CAttDataListItem)cbo.SelectedItem;
            if ("-1" == item.ValueMember)
                return "";

            sql = fld + " = " + item.m_ValueMember.ToString();
            return sql;
        }

        /// <summary>
        /// 範囲指定の検索条件を作成する(大小が逆の場合は入れ替える)
        /// </summary>
        public static string MakeMinMaxSQL(string min, string max, string fld)
        {
            // Both bounds are required; if either is empty there is no condition. Reversed bounds
            // are swapped, so min "50" and max "10" give fld BETWEEN 10 AND 50. Non-integer text
            // makes Convert.ToInt32 throw FormatException to the caller.
            string sql = "";
            if (0 == min.Length)
                return sql;

            if (0 == max.Length)
                return sql;

            int minval = Convert.ToInt32(min);
            int maxval = Convert.ToInt32(max);
            if (maxval < minval)
            {
                minval = Convert.ToInt32(max);
                maxval = Convert.ToInt32(min);
            }

            sql = fld + " BETWEEN " + minval.ToString() + " AND " + maxval.ToString();
            return sql;
        }

        /// <summary>
        /// テーブルが存在するかチェックする
        /// </summary>
        public static bool CheckTableExist(OleDbConnection con, string strTable)
        {
            // The four restriction slots follow the OLE DB Tables schema order: catalog, schema,
            // table name, table type. Only the type is set to TABLE, so views and system tables
            // are left out, and the name test happens in the overload below. The connection must
            // already be open; any exception is shown through ShowErrMessage and the method
            // returns false.
            bool bret = false;
            DataTable schemaTable = null;

            if (null == con || null == strTable)
                return false;

            try
            {
                object[] restrictions = new object[4];
                restrictions[3] = "TABLE";
                schemaTable = con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, restrictions);
                bret = CheckTableExist(strTable, schemaTable);
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }

            return bret;
        }

        /// <summary>
        /// Scans TABLE_NAME values for an exact, case-sensitive match and stops at the first hit; a
        /// null table or name gives false.
        /// </summary>
        public static bool CheckTableExist(string strTable, DataTable schemaTable)
        {
            bool bret = false;

            if (null == schemaTable || null == strTable)
                return false;

            foreach (DataRow dr in schemaTable.Rows)
            {
                if ((string)dr["TABLE_NAME"] == strTable)
                {
                    bret = true;
                    break;
                }
            }

            return bret;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a SQL string literal, turning A'B
        /// into A''B. Null becomes an empty string.
        /// </summary>
        private static string EscapeQuote(string str)
        {
            if (null == str)
                return "";

            return str.Replace("'", "''");
        }

        /// <summary>
        /// tblname is placed directly into FROM and the join condition. The inner join drops rows
        /// whose 主要街路FLG has no R_GAIRO code. This overload reads the city from commn.EditCityCode,
        /// while the next one takes the city explicitly.
        /// </summary>
        static public System.Data.DataTable GetAllRsnList(string tblname, CRsnCommon commn)
        {
            string mySQL = "SELECT R_GAIRO.項目,EL , 路線番号 , 主要街路FLG , 状況類似番号 , 路線価格" +
                           " FROM " + tblname +
                           " INNER JOIN R_GAIRO ON " + tblname + ".主要街路FLG = R_GAIRO.CODE" +
                           " ORDER BY 路線番号";

            System.Data.DataTable tbl = commn.GetDataTableSimEx(mySQL, commn.EditCityCode);

            return tbl;
        }

        static public System.Data.DataTable GetAllRsnList(string tblname, int cityCode, CRsnCommon commn)
        {
            string mySQL = "SELECT R_GAIRO.項目,EL , 路線番号 , 主要街路FLG , 状況類似番号 , 路線価格" +
                           " FROM " + tblname +
                           " INNER JOIN R_GAIRO ON " + tblname + ".主要街路FLG = R_GAIRO.CODE" +
                           " ORDER BY 路線番号";

            System.Data.DataTable tbl = commn.GetDataTableSimEx(mySQL, cityCode);

            return tbl;
        }

        /// <summary>
        /// Same shape as GetAllRsnList for rows keyed by 標準宅地番号, joined to R_KIJUNN through
        /// 基準宅地FLG, with the same two overloads for the city.
        /// </summary>
        static public System.Data.DataTable GetAllHjnList(string tblname, CRsnCommon commn)
        {
            string mySQL = "SELECT R_KIJUNN.項目,EL , 標準宅地番号 , 基準宅地FLG , 価格,住所" +
                            " FROM " + tblname +
                            " INNER JOIN R_KIJUNN ON " + tblname + ".基準宅地FLG = R_KIJUNN.CODE" +
                            " ORDER BY 標準宅地番号";

            System.Data.DataTable tbl = commn.GetDataTableSimEx(mySQL, commn.EditCityCode);

            return tbl;
        }

        static public System.Data.DataTable GetAllHjnList(string tblname, int cityCode, CRsnCommon commn)
        {
            string mySQL = "SELECT R_KIJUNN.項目,EL , 標準宅地番号 , 基準宅地FLG , 価格,住所" +
                            " FROM " + tblname +
                            " INNER JOIN R_KIJUNN ON " + tblname + ".基準宅地FLG = R_KIJUNN.CODE" +
                            " ORDER BY 標準宅地番号";
            System.Data.DataTable tbl = commn.GetDataTableSimEx(mySQL, cityCode);

            return tbl;
        }

        /// <summary>
        /// The left join keeps every M_RUIJI row; a 用途地域 with no R_YOUTO code yields a null 用途.
        /// </summary>
        static public System.Data.DataTable GetAllJkoList(string tblname, CRsnCommon commn)
        {
            string mySQL = 
                "SELECT M_RUIJI.EL, R_YOUTO.用途, M_RUIJI.主要街路路線番号, M_RUIJI.JkoNo" +
                           " FROM M_RUIJI LEFT JOIN R_YOUTO ON M_RUIJI.用途地域 = R_YOUTO.CODE" +
                           " ORDER BY M_RUIJI.JkoNo";

            System.Data.DataTable tbl = commn.GetDataTableSimEx(mySQL, commn.EditCityCode);

            return tbl;
        }

        static public System.Data.DataTable GetAllJkoList(string tblname, int cityCode, CRsnCommon commn)
        {
            string mySQL =
                "SELECT M_RUIJI.EL, R_YOUTO.用途, M_RUIJI.主要街路路線番号, M_RUIJI.JkoNo" +
                           " FROM M_RUIJI LEFT JOIN R_YOUTO ON M_RUIJI.用途地域 = R_YOUTO.CODE" +
                           " ORDER BY M_RUIJI.JkoNo";
            System.Data.DataTable tbl = commn.GetDataTableSimEx(mySQL, cityCode);

            return tbl;
        }

        /// <summary>
        /// Both left joins keep M_SOUZOKU rows that have no matching R_CHIKU_K or R_ZEIMUSYO code,
        /// giving nulls in those name columns, and DISTINCT drops repeated rows. This overload runs
        /// through the static GetDataTable without a city, while the next one passes one.
        /// </summary>
        static public System.Data.DataTable GetAllSozokList(string tblname)
        {
            string mySQL = "SELECT DISTINCT M_SOUZOKU.EL, M_SOUZOKU.S_CODE, " +
                            "R_ZEIMUSYO.NAME, LINKNO, R_CHIKU_K.NAME, ROSEN_K " +
                            "FROM ((M_SOUZOKU LEFT JOIN R_CHIKU_K ON M_SOUZOKU.CHIKU_K = R_CHIKU_K.CODE) " +
                            "LEFT JOIN R_ZEIMUSYO ON M_SOUZOKU.Z_CODE = R_ZEIMUSYO.CODE) ORDER BY LINKNO";

            System.Data.DataTable tbl = CRsnCommon.GetDataTable(mySQL);

            return tbl;
        }

        static public System.Data.DataTable GetAllSozokList(string tblname, int cityCode)
        {
            string mySQL = "SELECT DISTINCT M_SOUZOKU.EL, M_SOUZOKU.S_CODE, " +
                            "R_ZEIMUSYO.NAME, LINKNO, R_CHIKU_K.NAME, ROSEN_K " +
                            "FROM ((M_SOUZOKU LEFT JOIN R_CHIKU_K ON M_SOUZOKU.CHIKU_K = R_CHIKU_K.CODE) " +
                            "LEFT JOIN R_ZEIMUSYO ON M_SOUZOKU.Z_CODE = R_ZEIMUSYO.CODE) ORDER BY LINKNO";

            System.Data.DataTable tbl = CRsnCommon.GetDataTable(mySQL, cityCode);

            return tbl;
        }

        /// <summary>
        /// Passes straight through to GetSelectedCityCodeList.
        /// </summary>
        static public ArrayList GetSelectCityList(CRsnCommon rsncommon)
        {
            return rsncommon.GetSelectedCityCodeList();
        }

        /// <summary>
        /// Builds one item per city code that has a name in the map-view table and binds the list
        /// to the combo. A failure to open the connection is rethrown before anything else happens.
        /// </summary>
        static public bool SetCmbBoxSelectCityList(ComboBox combo, ArrayList citylist)
        {
            OleDbConnection mapcon;
            try
            {
                mapcon = new OleDbConnection(CRsnCommon.GetRsnConStr());

                mapcon.Open();
            }
            catch
            {
                throw;
            }

            OleDbDataAdapter ada = new OleDbDataAdapter();
            string mySQL = "SELECT 市区町村名 FROM " + CRsnCommon.MapViewTblName +
                                " WHERE CODE = ?";
            ada.SelectCommand = new OleDbCommand(mySQL, mapcon);
            // One VarChar parameter of size 5 fills the positional ? placeholder and is reused for
            // each city.
            ada.SelectCommand.Parameters.Add("CODE", OleDbType.VarChar, 5, "CODE");

            ArrayList retlist = new ArrayList();

            DataTable dt = new DataTable("TBL");
            try
            {
                int citycode;
                foreach (object tmpcitycode in citylist)
                {
                    // Each element must be a boxed int. Anything else throws InvalidCastException,
                    // which the catch below reports, ending the loop with the items found so far.
                    citycode = (int)tmpcitycode;
                    // Zero-padded to five digits for the lookup, so 1234 is queried as "01234",
                    // while the item's value below keeps the unpadded "1234".
                    ada.SelectCommand.Parameters["CODE"].Value = citycode.ToString("00000");
                    ada.Fill(dt);
                    if (0 < dt.Rows.Count)
                    {
                        // Only the first name row is used; a city with no row is left out of the
                        // list.
                        retlist.Add(new CAttDataListItem(tmpcitycode.ToString(), dt.Rows[0][0].ToString()));
                    }
                    // Fill appends to dt, so it is emptied after each city to keep Rows[0] on the
                    // current lookup.
                    dt.Clear();
                }
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }

            // An empty result leaves the combo's existing data source untouched; the method still
            // returns true.
            if (0 < retlist.Count)
            {
                combo.DataSource = retlist;
                combo.DisplayMember = CAttDataListItem.DISPMEMBER;
                combo.ValueMember = CAttDataListItem.VALUEMEMBER;
            }

            mapcon.Close();
            mapcon.Dispose();
            return true;
        }
        #endregion
    }
}
