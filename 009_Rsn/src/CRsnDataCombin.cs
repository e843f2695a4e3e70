/*
 * Loads one route record, looked up by key in the M_ROSEN_OLD table over an OLE DB connection,
 * into fields that read-only string properties expose. GetData first clears the fields through
 * DataClear. Then, only when that table exists, it reads the route row and maps the row's usage
 * code to a label. It then runs a second query on R_SYUUSEIRITU to fetch the three period values
 * for the row's rate flag. Both queries share one command object, so its parameters are cleared
 * between them, and the numbered properties return whatever the last GetData call left in the
 * arrays.
 */
using System.Windows.Forms;
using System.Data.OleDb;

namespace Rsn
{
    /// <summary>
    /// Holds the values of one route row, and each successful GetData replaces the values from the
    /// previous lookup.
    /// </summary>
    public class CRsnDataCombin
    {
        #region 路線データのClass

        /// <summary>
        /// 旧路線データ取得時のテーブル名
        /// </summary>
        private const string OLD_ATTTABLE = "M_ROSEN_OLD";

        /// <summary>
        /// Becomes true when GetData finds the old table and a row for the key, and false when the
        /// table exists but no row matches; it is assigned only inside the table-exists branch.
        /// </summary>
        private bool m_IsOldData;
        private string m_RsnNum = "";
        private string m_RuijiNum = "";
        private string m_RsnPrice = "";

        /// 期間Ｎ
        private string[] m_Kikan;

        /// 時点修正Ｎ
        private string[] m_Jiten;

        /// 時点修正Ｎ価格
        private string[] m_JitenPrice;

        /// 時点修正率flag
        private string m_JitenFlg;
        private string m_GairoFlg = "";

        /// 総括格差率
        private string m_SouKakusa = "";

        /// 総合調整格差率
        private string m_TyoseiKakusa = "";

        /// 新路線価
        private string m_NewRsnPrice = "";
        /// <summary>
        /// Holds the label text mapped from the row's 用途区分 code, not the code itself.
        /// </summary>
        private string m_Youto = "";

        public bool IsOldData
        {
            get
            {
                return m_IsOldData;
            }
        }

        /// <summary>
        /// 路線番号
        /// </summary>
        public string RsnNum
        {
            get
            {
                return m_RsnNum;
            }
        }

        /// <summary>
        /// 路線価格
        /// </summary>
        public string RsnPrice
        {
            get
            {
                return m_RsnPrice;
            }
        }

        /// <summary>
        /// 状況類似番号
        /// </summary>
        public string RuijiNum
        {
            get
            {
                return m_RuijiNum;
            }
        }

        /// <summary>
        /// 時点修正率１
        /// </summary>
        public string Jiten1
        {
            // Indexes 0 to 2 of each three-element array back the numbered properties 1 to 3, and
            // before the first GetData the elements are null rather than empty strings.
            get { return m_Jiten[0]; }
        }

        /// <summary>
        /// 時点修正率２
        /// </summary>
        public string Jiten2
        {
            get { return m_Jiten[1]; }
        }

        /// <summary>
        /// 時点修正率３
        /// </summary>
        public string Jiten3
        {
            get { return m_Jiten[2]; }
        }

        /// <summary>
        /// 時点修正期間１
        /// </summary>
        public string Kikan1
        {
            get { return m_Kikan[0]; }
        }

        /// <summary>
        /// 時点修正期間２
        /// </summary>
        public string Kikan2
        {
            get { return m_Kikan[1]; }
        }

        /// <summary>
        /// 時点修正期間３
        /// </summary>
        public string Kikan3
        {
            get { return m_Kikan[2]; }
        }

        /// <summary>
        /// 主要街路FLG
        /// </summary>
        public string GairoFlg
        {
            get { return m_GairoFlg; }
        }

        /// <summary>
        /// 用途区分
        /// </summary>
        public string Youto
        {
            get { return m_Youto; }
        }

        /// <summary>
        /// 総括格差率
        /// </summary>
        public string SouKakusa
        {
            get { return m_SouKakusa; }
        }

        /// <summary>
        /// 新路線価
        /// </summary>
        public string NewRsnPrice
        {
            get { return m_NewRsnPrice; }
        }

        /// <summary>
        /// 総合調整格差率
        /// </summary>
        public string TyoseiKakusa
        {
            get { return m_TyoseiKakusa; }
        }

        /// <summary>
        /// 時点修正１価格
        /// </summary>
        public string JitenPrice1
        {
            get { return m_JitenPrice[0]; }
        }

        /// <summary>
        /// 時点修正２価格
        /// </summary>
        public string JitenPrice2
        {
            get { return m_JitenPrice[1]; }
        }

        /// <summary>
        /// 時点修正３価格
        /// </summary>
        public string JitenPrice3
        {
            get { return m_JitenPrice[2]; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CRsnDataCombin()
        {
            // Each array needs exactly three slots because the numbered properties read fixed
            // indexes 0, 1 and 2, and a shorter array would make them throw.
            m_Jiten = new string[3];
            m_JitenPrice = new string[3];
            m_Kikan = new string[3];
        }

        /// <summary>
        /// 路線データのクラスにデータをセットします。
        /// </summary>
        public bool GetData(string key, OleDbConnection con)
        {
            // Declared outside the try so the catch block can close and dispose whatever was
            // opened before a failure.
            OleDbCommand cmd = null;
            OleDbDataReader dr = null;

            // Resets the fields before querying so values from an earlier key do not survive a
            // lookup that finds no row.
            DataClear();

            try
            {
                // 旧データの参照
                if (ActiveMap.Map.MapObject.CMapFunc.CheckTableExist(con, OLD_ATTTABLE))
                {
                    // Set before the row is read, and the later branches decide its final value.
                    m_IsOldData = true;
                    cmd = con.CreateCommand();
                    cmd.CommandText = "SELECT * FROM " + OLD_ATTTABLE + " WHERE EL = ?";
                    // A null key is sent as an empty string, so it matches no row instead of
                    // binding a null; OLE DB binds parameters by position, so @EL only labels the
                    // ? placeholder.
                    cmd.Parameters.AddWithValue("@EL", (object)key ?? "");

                    dr = cmd.ExecuteReader();

                    if (dr != null)
                    {
                        if (dr.Read())
                        {
                            m_RsnNum = dr["路線番号"].ToString();
                            m_RuijiNum = dr["状況類似番号"].ToString();
                            m_RsnPrice = dr["路線価格"].ToString();
                            m_Jiten[0] = dr["時点修正率1"].ToString();
                            m_Jiten[1] = dr["時点修正率2"].ToString();
                            m_Jiten[2] = dr["時点修正率3"].ToString();
                            m_JitenFlg = dr["時点修正率FLG"].ToString();
                            m_JitenPrice[0] = dr["時点修正1価格"].ToString();
                            m_JitenPrice[1] = dr["時点修正2価格"].ToString();
                            m_JitenPrice[2] = dr["時点修正3価格"].ToString();
                            m_GairoFlg = dr["主要街路FLG"].ToString();
                            // Translates the usage code to its label; for example 403 yields 普通商業,
                            // while any code outside 400 to 419 leaves m_Youto as the empty string
                            // set by DataClear.
                            switch (dr["用途区分"].ToString())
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
                            // These three values are copied as text with no numeric conversion, so
                            // callers receive whatever formatting the database returns.
                            m_SouKakusa = dr["総括格差率"].ToString();
                            m_TyoseiKakusa = dr["総合調整格差率"].ToString();
                            m_NewRsnPrice = dr["新路線価"].ToString();
                            // The first reader must be closed before the same command and
                            // connection can execute the second query.
                            dr.Close();
                            dr = null;

                            // Removes the key parameter so it is not bound to the second query's
                            // placeholder.
                            cmd.Parameters.Clear();
                            // An empty rate flag falls back to the row with CODE '1'; otherwise
                            // the flag selects the row, so a flag of 2 queries CODE = '2'.
                            if (m_JitenFlg.Length == 0)
                            {
                                cmd.CommandText = "SELECT * FROM R_SYUUSEIRITU WHERE CODE = '1'";
                            }
                            else
                            {
                                cmd.CommandText = "SELECT * FROM R_SYUUSEIRITU WHERE CODE = ?";
                                cmd.Parameters.AddWithValue("@CODE", m_JitenFlg);
                            }

                            dr = cmd.ExecuteReader();
                            // If no matching rate row exists, the periods stay empty from
                            // DataClear.
                            if ((dr != null && dr.Read()))
                            {
                                m_Kikan[0] = dr["期間１"].ToString();
                                m_Kikan[1] = dr["期間２"].ToString();
                                m_Kikan[2] = dr["期間３"].ToString();
                            }

                            m_IsOldData = true;
                        }
                        else
                        {
                            m_IsOldData = false;
                        }
                    }
                    // Closes the second reader after a row was found, or the first reader when no
                    // route row matched.
                    dr.Close();
                    cmd.Dispose();
                }
            }
            catch
            {
                // Any exception from the lookup or either query ends here, and the method reports
                // false while the fields keep whatever was assigned before the failure.
                if((dr != null))
                {
                    dr.Close();
                }
                // cmd is null when CheckTableExist itself throws, so it is disposed only when it
                // was created.
                if ((cmd != null))
                {
                    cmd.Dispose();
                }

                return false;
            }

            // True means no exception occurred, not that a row was found; IsOldData and the field
            // values tell the caller that.
            return true;
        }

        /// <summary>
        /// 値段に関するデータをクリアします。
        /// </summary>
        private void DataClear()
        {
            // Resets the period, rate and descriptive fields to empty strings; the rate prices,
            // the rate flag and IsOldData are not touched here and are assigned only by GetData.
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
        #endregion
    }
}
