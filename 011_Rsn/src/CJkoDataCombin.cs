/*
 * Loads the attribute record of one element from an OLE DB database and exposes its fields as
 * strings. GetData first clears every field, and only if the table M_RUIJI_OLD exists does it look
 * the element up by its EL key, fill the fields and map the 用途地域 code to a label. It then reads
 * three period values from R_SYUUSEIRITU, using the record's 時点修正率FLG as the code. IsOldData tells
 * the caller whether a matching record was found, while the return value only tells whether the
 * queries ran without an exception.
 */
using System.Data.OleDb;

namespace Rsn
{
    public class CJkoDataCombin
    {
        private const string OLD_ATTTABLE = "M_RUIJI_OLD";
        /// <summary>
        /// True only after GetData found a matching row; DataClear resets it to false.
        /// </summary>
        private bool m_IsOldData;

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

        public CJkoDataCombin()
        {
            DataClear();
        }

        public bool IsOldData
        {
            get{return m_IsOldData;}
        }
        public string JkoNo
        {
            get{return m_JkoNo;}
            set { m_JkoNo = value; }
        }
        public string Yuto
        {
            get { return m_Yuto; }
            set { m_Yuto = value; }
        }
        public string Jiten1
        {
            get { return m_Jiten1; }
            set { m_Jiten1 = value; }
        }
        public string Jiten2
        {
            get { return m_Jiten2; }
            set { m_Jiten2 = value; }
        }
        public string Jiten3
        {
            get { return m_Jiten3; }
            set { m_Jiten3 = value; }
        }
        public string GairoNo
        {
            get { return m_GairoNo; }
            set { m_GairoNo = value; }
        }
        public string JitenFlg
        {
            get { return m_JitenFlg; }
            set { m_JitenFlg = value; }
        }

        /// <summary>
        /// The Kikan values are read-only because they come from the R_SYUUSEIRITU lookup rather
        /// than from the element record.
        /// </summary>
        public string Kikan1
        {
            get { return m_Kikan1; }
        }
        public string Kikan2
        {
            get { return m_Kikan2; }
        }
        public string Kikan3
        {
            get{return m_Kikan3;}
        }

        /// <summary>
        /// Returns true also when the table is missing or no row matches, with all fields left
        /// empty, so callers must check IsOldData to tell a hit from a miss. Returns false when any
        /// database call throws, after closing whatever reader and command were open.
        /// </summary>
        public bool GetData(string key, OleDbConnection con)
        {
            OleDbCommand cmd = null;
            OleDbDataReader dr = null;
            // Clearing first means an empty lookup never leaves values from a previous call
            // behind.
            DataClear();

            // レコード検索
            try
            {
                // Without the table no query runs at all and IsOldData stays false.
                if (ActiveMap.Map.MapObject.CMapFunc.CheckTableExist(con, OLD_ATTTABLE))
                {
                    m_IsOldData = true;
                    cmd = con.CreateCommand();
                    cmd.CommandText = "SELECT * FROM " + OLD_ATTTABLE + " WHERE EL = ?";
                    // A null key is sent as an empty string so the parameter always has a value;
                    // OLE DB binds the ? placeholder by position, so the parameter name is only a
                    // label.
                    cmd.Parameters.AddWithValue("@EL", key ?? "");
                    dr = cmd.ExecuteReader();
                    if (dr != null)
                    {
                        if (dr.Read())
                        {

                            m_JkoNo = dr["JkoNo"].ToString();
                            m_Jiten1 = dr["時点修正率1"].ToString();
                            m_Jiten2 = dr["時点修正率2"].ToString();
                            m_Jiten3 = dr["時点修正率3"].ToString();
 
                            m_GairoNo = dr["主要街路路線番号"].ToString();
                            m_JitenFlg = dr["時点修正率FLG"].ToString();
                            // Codes 400 to 419 become their labels; any other value, including an
                            // empty column, leaves m_Yuto empty as DataClear set it.
                            switch (dr["用途地域"].ToString())
                            {
                                case "400":
                                    m_Yuto = "繁華街";
                                    break;
                                case "401":
                                    m_Yuto = "高度商業Ⅰ";
                                    break;
                                case "402":
                                    m_Yuto = "高度商業Ⅱ";
                                    break;
                                case "403":
                                    m_Yuto = "普通商業";
                                    break;
                                case "404":
                                    m_Yuto = "高級住宅";
                                    break;
                                case "405":
                                    m_Yuto = "普通住宅";
                                    break;
                                case "406":
                                    m_Yuto = "併用住宅";
                                    break;
                                case "407":
                                    m_Yuto = "大工場";
                                    break;
                                case "408":
                                    m_Yuto = "中小工業";
                                    break;
                                case "409":
                                    m_Yuto = "家内工業";
                                    break;
                                case "410":
                                    m_Yuto = "観光";
                                    break;
                                case "411":
                                    m_Yuto = "散在";
                                    break;
                                case "412":
                                    m_Yuto = "村落";
                                    break;
                                case "413":
                                    m_Yuto = "集落";
                                    break;
                                case "414":
                                    m_Yuto = "商業";
                                    break;
                                case "415":
                                    m_Yuto = "集団";
                                    break;
                                case "416":
                                    m_Yuto = "その他";
                                    break;
                                case "417":
                                    m_Yuto = "調整区域";
                                    break;
                                case "418":
                                    m_Yuto = "ビル街";
                                    break;
                                case "419":
                                    m_Yuto = "高度商業";
                                    break;
 
                            }
                            // The first reader is closed before the same command executes again,
                            // because a second query cannot run on the connection while it is
                            // still open.
                            dr.Close();
                            dr = null;

                            // The EL parameter has to be removed, otherwise the leftover value
                            // would be bound to the next query.
                            cmd.Parameters.Clear();
                            // An empty flag falls back to code '1'. For example, flag "2" reads
                            // the row with CODE = '2', while a record with no flag reads the row
                            // with CODE = '1'.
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
                            // If no R_SYUUSEIRITU row matches, the Kikan fields stay empty but the
                            // element still counts as found.
                            if ((dr != null) && (dr.Read()))
                            {
                                m_Kikan1 = dr["期間１"].ToString();
                                m_Kikan2 = dr["期間２"].ToString();
                                m_Kikan3 = dr["期間３"].ToString();
                            }
                            m_IsOldData = true;
                        }
                        else
                        {
                            m_IsOldData = false;
                        }
                    }

                    dr.Close();
                    cmd.Dispose();
                }
            }
            catch
            {
                if (dr != null)
                {
                    dr.Close();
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
        /// Resets every field to an empty string and IsOldData to false; the constructor and the
        /// start of each GetData call both use it.
        /// </summary>
        private void DataClear()
        {
            this.m_Kikan1 = "";
            this.m_Kikan2 = "";
            this.m_Kikan3 = "";
            this.m_JkoNo = "";
            this.m_Yuto = "";
            this.m_Jiten1 = "";
            this.m_Jiten2 = "";
            this.m_Jiten3 = "";
            this.m_GairoNo = "";
            this.m_JitenFlg = "";
            m_IsOldData = false;
        }
    }
}
