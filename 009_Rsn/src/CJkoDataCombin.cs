/*
 * Loads one record for a key from table M_RUIJI_OLD over a given OLE DB connection and exposes its
 * fields as strings, then reads three period values from R_SYUUSEIRITU, choosing the row by the
 * record's correction flag. GetData clears every field first, so after each call the properties
 * hold either the latest record or empty strings. IsOldData reports whether the table existed and
 * a row matched. Callers may also set JkoNo, Yuto, the Jiten values, GairoNo and JitenFlg, while
 * the Kikan values are filled only by GetData.
 */
using System.Data.OleDb;

/// <summary>
/// JKO用データ管理クラス
/// </summary>
namespace Rsn
{
    public class CJkoDataCombin
    {
        //旧テーブル名
        private const string OLD_ATTTABLE = "M_RUIJI_OLD";

        //旧データの存在
        private bool m_IsOldData;

        //データ
        private string m_Kikan1 = "";
        private string m_Kikan2 = "";
        private string m_Kikan3 = "";
        private string m_JkoNo = "";
        private string m_Yuto = "";
        private string m_Jiten1 = "";
        private string m_Jiten2 = "";
        private string m_Jiten3 = "";
        private string m_GairoNo = "";
        private string m_JitenFlg = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CJkoDataCombin()
        {
            // The constructor resets through DataClear, as GetData does, so a new object and one
            // whose lookup found nothing look the same: every string empty and IsOldData false.
            DataClear();
        }

        /// <summary>
        /// 旧簿冊DBの存在を得る
        /// </summary>
        public bool IsOldData
        {
            get
            {
                // DataClear sets this false, GetData sets it true once the table is found and back
                // to false when no row matches; after a GetData that returned false it may still
                // be true.
                return m_IsOldData;
            }
            
        }

        /// <summary>
        /// JKONoを得る
        /// </summary>
        public string JkoNo
        {
            get
            {
                return m_JkoNo;
            }
            set
            {
                m_JkoNo = value;
            }
        }

        /// <summary>
        /// 用途地域を得る
        /// </summary>
        public string Yuto
        {
            get
            {
                return m_Yuto;
            }
            set
            {
                m_Yuto = value;
            }
        }

        /// <summary>
        /// 時点修正率1を得る
        /// </summary>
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

        /// <summary>
        /// 時点修正率2を得る
        /// </summary>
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

        /// <summary>
        /// 時点修正率3を得る
        /// </summary>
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

        /// <summary>
        /// 値比率街路No
        /// </summary>
        public string GairoNo
        {
            get
            {
                return m_GairoNo;
            }
            set
            {
                m_GairoNo = value;
            }
        }

        /// <summary>
        /// 時点修正フラグ
        /// </summary>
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

        /// <summary>
        /// 時点修正率期間1を得る
        /// </summary>
        public string Kikan1
        {
            // Read-only; filled from the period columns of R_SYUUSEIRITU when a record and a
            // matching rate row are found, otherwise empty.
            get
            {
                return m_Kikan1;
            }
        }

        /// <summary>
        /// 時点修正率期間2を得る
        /// </summary>
        public string Kikan2
        {
            get
            {
                return m_Kikan2;
            }
        }

        /// <summary>
        /// 時点修正率期間3を得る
        /// </summary>
        public string Kikan3
        {
            get
            {
                return m_Kikan3;
            }
        }

        /// <summary>
        /// データ取得
        /// </summary>
        /// <param name="key">キー(R_NENDO_BANGO.EL)</param>
        /// <param name="con">ServerのDB接続</param>
        public bool GetData(string key, OleDbConnection con)
        {
            OleDbCommand com = null;
            OleDbDataReader rec = null;

            DataClear();

            try
            {
                // A missing table is not a failure: GetData returns true with every field empty
                // and IsOldData false.
                if (ActiveMap.Map.MapObject.CMapFunc.CheckTableExist(con, OLD_ATTTABLE) == false)
                {
                    return true;
                }
                m_IsOldData = true;
                com = con.CreateCommand();
                // OLE DB binds ? placeholders by position, so the parameter name is not used for
                // matching; a null key is sent as an empty string.
                com.CommandText = "SELECT * FROM " + OLD_ATTTABLE + " WHERE EL = ?";
                com.Parameters.AddWithValue("EL", key ?? "");
                rec = com.ExecuteReader();
                if (rec != null)
                {
                    if (rec.Read() == true)
                    {
                        // Values are copied as text, and DBNull becomes an empty string.
                        JkoNo = rec["JkoNo"].ToString();
                        Jiten1 = rec["時点修正率1"].ToString();
                        Jiten2 = rec["時点修正率2"].ToString();
                        Jiten3 = rec["時点修正率3"].ToString();
                        GairoNo = rec["主要街路路線番号"].ToString();
                        JitenFlg = rec["時点修正率FLG"].ToString();
                        // Codes 400 through 419 map to fixed labels; any other value, including an
                        // empty one, leaves Yuto empty from DataClear.
                        switch (rec["用途地域"].ToString())
                        {
                            case "400" : Yuto = "繁華街"; break;
                            case "401" : Yuto = "高度商業Ⅰ"; break;
                            case "402" : Yuto = "高度商業Ⅱ"; break;
                            case "403" : Yuto = "普通商業"; break;
                            case "404" : Yuto = "高級住宅"; break;
                            case "405" : Yuto = "普通住宅"; break;
                            case "406" : Yuto = "併用住宅"; break;
                            case "407" : Yuto = "大工場"; break;
                            case "408" : Yuto = "中小工業"; break;
                            case "409" : Yuto = "家内工業"; break;
                            case "410" : Yuto = "観光"; break;
                            case "411" : Yuto = "散在"; break;
                            case "412" : Yuto = "村落"; break;
                            case "413" : Yuto = "集落"; break;
                            case "414" : Yuto = "商業"; break;
                            case "415" : Yuto = "集団"; break;
                            case "416" : Yuto = "その他"; break;
                            case "417" : Yuto = "調整区域"; break;
                            case "418" : Yuto = "ビル街"; break;
                            case "419" : Yuto = "高度商業"; break;
                        }
                        // The same command is reused, so its reader is closed and the key
                        // parameter cleared before the second query is run.
                        rec.Close();
                        rec = null;
                        com.Parameters.Clear();
                        // An empty correction flag falls back to the row whose CODE is 1;
                        // otherwise the flag itself is bound as CODE.
                        if (JitenFlg.Length == 0)
                        {
                            com.CommandText = "SELECT * FROM R_SYUUSEIRITU WHERE CODE = '1'";
                        }
                        else
                        {
                            com.CommandText = "SELECT * FROM R_SYUUSEIRITU WHERE CODE = ?";
                            com.Parameters.AddWithValue("CODE", JitenFlg);
                        }
                        rec = com.ExecuteReader();
                        // If no rate row matches, the Kikan values stay empty and GetData still
                        // returns true.
                        if (rec != null && rec.Read() == true)
                        {
                            m_Kikan1 = rec["期間１"].ToString();
                            m_Kikan2 = rec["期間２"].ToString();
                            m_Kikan3 = rec["期間３"].ToString();
                        }
                        m_IsOldData = true;
                    }
                    else
                    {
                        m_IsOldData = false;
                    }
                }
                rec.Close();
                com.Dispose();
                // True means the lookup ran without an exception, not that a row was found;
                // IsOldData tells that.
                return true;
            }
            catch
            {
                if (rec != null)
                {
                    rec.Close();
                }
                if (com != null)
                {
                    com.Dispose();
                }

                // Fields read before the exception keep their values, since nothing clears them on
                // this path.
                return false;
            }
        }

        /// <summary>
        /// データのクリア
        /// </summary>
        private void DataClear()
        {
            m_Kikan1 = "";
            m_Kikan2 = "";
            m_Kikan3 = "";
            m_JkoNo = "";
            m_Yuto = "";
            m_Jiten1 = "";
            m_Jiten2 = "";
            m_Jiten3 = "";
            m_GairoNo = "";
            m_JitenFlg = "";
            m_IsOldData = false;
        }
    }
}
