/*
 * Wraps one OleDb connection to a city's database, plus an optional transaction, for reading and
 * writing pricing factor data. Construction opens the connection and, in mode 1, starts a
 * read-uncommitted transaction. Each command and adapter created here is bound to that shared
 * transaction, so work stays pending until the caller invokes Commit or Rollback. Factor links in
 * M_要因 are written once per EL value found in M_ROSEN for a 状況類似番号. Price updates go to M_ROSEN,
 * and ApplyNewRsnPrice later copies 新路線価 into 路線価格 after asking the user to confirm.
 */
using System;
using System.Text;
using System.Collections.Specialized;
using System.Data;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Rsn.UIForm;
using Rsn.Factor;
using System.Collections;

namespace Rsn
{
    /*
     * 
     * 要因データ管理クラス
     * ADOObjectを管理
     * 
     */

    public class CPricingFactor : IDisposable
    {
        /// <summary>
        /// Prefix for the plain table reads built by SelectAllDA and Adapter; the table name is
        /// appended as given.
        /// </summary>
        const string SQL_SELECT_ALL = "SELECT * FROM ";

        //都市コード
        int m_citycode;

        //都市のデータを更新するためのDataAdapter
        OleDbDataAdapter m_daUpdate;

        //コネクション
        private OleDbConnection m_con;

        //都市要因設定Form
        frmSetFactorCode m_FacCodeForm;

        /// <summary>
        /// Handlers registered through SetParams; Update invokes them, so at least one must be
        /// subscribed before Update runs.
        /// </summary>
        SetCommandParameters cp;

        //要因名称
        StringCollection m_FactorNames = new StringCollection();
        //条件カテゴリ名称
        StringCollection m_JyokensCtgy = new StringCollection();

        //トランザクション
        OleDbTransaction m_txn;

        //都市要因設定ダイアログを取得
        public frmSetFactorCode FacCodeForm
        {
            get { return m_FacCodeForm; }
        }

        //都市のデータを更新するためのDataAdapterを取得
        public OleDbDataAdapter UpdateDA
        {
            get { return m_daUpdate; }
        }

        //Connection取得
        public OleDbConnection EditCityConnection
        {
            get { return m_con; }
        }


        /**
         * Constructor
         */

        public CPricingFactor(int citycode, int mode)
        {

            // The field is always null at this point in a constructor, so a new connection is
            // built from the city code each time.
            if (m_con == null)
            {
                m_con = new OleDbConnection(CRsnCommon.GetConStr(citycode, true));
            }

            m_citycode = citycode;

            // Opens the connection now, because BeginTransaction below requires an open
            // connection.
            CanOpen(true);

            // Only mode 1 creates a transaction; with any other mode m_txn stays null, and Begin,
            // Commit and Rollback then do nothing.
            if (mode == 1)
            {
                m_txn = m_con.BeginTransaction(IsolationLevel.ReadUncommitted);
            }

        }

        /// <summary>
        /// Chains to mode 1, so this overload always starts a transaction; by the time the body
        /// runs the connection is already open and the repeated steps return at once.
        /// </summary>
        public CPricingFactor(int citycode)
            : this(citycode, 1)
        {

            if (m_con == null)
            {
                m_con = new OleDbConnection(CRsnCommon.GetConStr(citycode, true));
            }

            CanOpen(true);
        }

        public event SetCommandParameters SetParams
        {
            // Synchronized accessors lock the instance while the delegate is combined or removed,
            // so concurrent subscribers do not lose each other.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { cp += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { cp -= value; }
        }

        /// <summary>
        /// Returns true when the connection is open; a closed connection is opened only when bOpen
        /// is true, otherwise the result is false. States other than Open and Closed (connecting,
        /// executing, fetching, broken) fall to the default branch, which yields false. An error
        /// from Open propagates to the caller unchanged.
        /// </summary>
        public bool CanOpen( bool bOpen )
        {
            bool bret = false;

            switch ( m_con.State )
            {
                case ConnectionState.Open:
                    bret = true;
                    break;

                case ConnectionState.Closed:
                    if (bOpen)
                    {
                        try
                        {
                            m_con.Open();
                        }
                        catch
                        {
                            throw;
                        }

                        bret = true;
                    }
                    break;

                default:
                    bret = (m_con.State == ConnectionState.Open);
                    break;

            }

            return bret;
        }

        private void CheckFactorTBL(int citycode)
        {
            // Lists only user tables, because the fourth restriction (TABLE_TYPE) is "TABLE".
            DataTable FactorTBLList = m_con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

            ArrayList LostList = new ArrayList();

            foreach (DataRow dr in FactorTBLList.Rows)
            {
                // The bracket is a character class, so this matches any name starting with "001"
                // followed by a single one of the listed characters, not either whole word.
                if ( System.Text.RegularExpressions.Regex.IsMatch(dr["TABLE_NAME"].ToString(), @"^001[要因|直接格差率]") )
                {
                    LostList.Add( dr["TABLE_NAME"].ToString() );
                }
            }

            // Unless exactly four such tables exist, 001要因数値 is copied from the shared database
            // into the city database with SELECT INTO; any error in that copy is swallowed and the
            // method continues.
            if (LostList.Count != 4)
            {
                string oldDBPath = CRsnCommon.GetRsnConStr();
                OleDbConnection cnOld = new OleDbConnection(oldDBPath);

                try
                {
                    cnOld.Open();
                    string line = string.Format("SELECT 001要因数値.*  INTO [{0}].001要因数値  FROM  001要因数値", CRsnCommon.GetMDBPath(citycode));

                    OleDbCommand cmd = new OleDbCommand(line, cnOld);

                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
            }

            DataTable dt = new DataTable();
            using (OleDbDataAdapter adapter = new OleDbDataAdapter(m_con.CreateCommand()))
            {
                adapter.SelectCommand.CommandText = "M_ROSEN";
                // TableDirect reads the whole M_ROSEN table by name rather than through a SELECT
                // statement.
                adapter.SelectCommand.CommandType = CommandType.TableDirect;

                adapter.Fill(dt);

                OleDbDataReader dreader = adapter.SelectCommand.ExecuteReader(CommandBehavior.SchemaOnly);
                DataTable SchemaTable = dreader.GetSchemaTable();
                dreader.Close();

                for (int i = 0; i < SchemaTable.Rows.Count; i++)
                {
                    DataRow r = SchemaTable.Rows[i];
                }
            }
        }

        /// <summary>
        /// トランザクションを取得する
        /// </summary>
        public OleDbTransaction Tranxn
        {
            get { return m_txn; }
        }

        /// <summary>
        /// Starts a nested transaction inside m_txn and returns it; without a main transaction the
        /// result is null.
        /// </summary>
        public OleDbTransaction Begin()
        {
            if (m_txn != null)
            {
                return m_txn.Begin();
            }
            return null;
        }

        public void Commit()
        {
            if (m_txn != null)
            {
                m_txn.Commit();
            }
        }

        public void Rollback()
        {
            if (m_txn != null)
            {
                m_txn.Rollback();
            }
        }

        /// <summary>
        /// Assigns m_txn even when it is null, which leaves the command unbound to any transaction.
        /// </summary>
        public void SetTranxnToCommand(OleDbCommand cmd)
        {
            cmd.Transaction = m_txn;
        }

        /// <summary>
        /// Binds every command the adapter already has; commands added to the adapter afterwards
        /// are not bound.
        /// </summary>
        public void SetTranxnToCommand(OleDbDataAdapter da)
        {
            if (da.SelectCommand != null)
            {
                da.SelectCommand.Transaction = m_txn;
            }

            if (da.InsertCommand != null)
            {
                da.InsertCommand.Transaction = m_txn;
            }

            if (da.UpdateCommand != null)
            {
                da.UpdateCommand.Transaction = m_txn;
            }

            if (da.DeleteCommand != null)
            {
                da.DeleteCommand.Transaction = m_txn;
            }
        }

        /// <summary>
        /// Commands made here share the connection and the pending transaction, so their changes
        /// commit or roll back with it.
        /// </summary>
        public OleDbCommand CreateCommand(string sql)
        {
            return new OleDbCommand(sql, m_con, m_txn);
        }

        public void CheckPrimaryKey(string TBLName, string alterDetail)
        {
            // The fifth restriction filters the index schema by table name; a table with no
            // indexes yields no rows.
            DataTable dt = m_con.GetOleDbSchemaTable(OleDbSchemaGuid.Indexes, new object[] { null, null, null, null, TBLName });

            foreach (DataRow dr in dt.Rows)
            {
                // A single index row flagged PRIMARY_KEY is enough to leave the table unchanged.
                if (Convert.ToBoolean(dr["PRIMARY_KEY"]))
                {
                    return;
                }
            }

            string sql = "ALTER TABLE " + TBLName;
            if (alterDetail == null)
            {
                sql += "COLUMN コード CHAR(2) CONSTRAINT pkey PRIMARY KEY";
            }
            else if (Regex.IsMatch(alterDetail, "add", RegexOptions.IgnoreCase))
            {
                // Any alterDetail containing "add" in any letter case adds a primary key named
                // pkey on the コード column.
                sql += " ADD CONSTRAINT pkey PRIMARY KEY(コード)";
            }

            using (OleDbCommand cmd = CreateCommand(sql))
            {
                cmd.ExecuteNonQuery();
            }
        }

        public void CheckPrimaryKey(EFactorType type, string TBLName)
        {

            // Only the matrix code, matrix number and direct difference factor types have a
            // primary key ensured; other types are ignored.
            switch (type)
            {

                case EFactorType.MtrxCode:
                case EFactorType.MtrxNmbr:
                case EFactorType.DrctDiff:
                    CheckPrimaryKey(TBLName, "add");
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// List for Calculation Masters
        /// </summary>

        public OleDbDataAdapter SelectAllDA(String tablename)
        {

            String sql = SQL_SELECT_ALL + tablename;

            // Tables whose name contains 要因計算 come back sorted by 近接性下限 so rows are read in
            // ascending order of that column; other tables keep the database's order.
            if (Regex.IsMatch(tablename, "要因計算"))
            {
                sql += " Order by 近接性下限";
            }

            // The adapter's select command is not bound to the transaction here; callers such as
            // Fill set it.
            OleDbDataAdapter da = new OleDbDataAdapter( sql, m_con );

            return da;
        }

        /// <summary>
        /// 要因データの取得用DataAdapterを設定して返す
        /// </summary>
        /// <param name="TBLName"></param>
        /// <returns></returns>
        public OleDbDataAdapter Adapter(String TBLName)
        {
            OleDbDataAdapter da = new OleDbDataAdapter(SQL_SELECT_ALL + TBLName, m_con);
            da.SelectCommand.Transaction = m_txn;
            return da;
        }

        /// <summary>
        /// 要因データのテーブルを更新
        /// </summary>
        /// <param name="dt"></param>
        public int Update(DataTable dt)
        {

            int retVal = 0;

            // The new adapter is stored in m_daUpdate before handlers run, so handlers and the
            // UpdateDA property see the same instance; it is disposed when this block ends.
            using (m_daUpdate = SelectAllDA(dt.TableName))
            {
                // Handlers receive the adapter and table so they can supply the insert, update and
                // delete commands that Update needs for changed rows.
                cp(m_daUpdate, dt);
                retVal = m_daUpdate.Update(dt);
            }

            return retVal;

        }

        /// <summary>
        /// https://docs.microsoft.com/ja-jp/dotnet/api/system.data.oledb.oledbconnection?view=netframework-4.8
        /// Sample Code のリファレンスを参照
        /// </summary>
        /// <param name="SelectCommand"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public int Fill(OleDbCommand SelectCommand, DataTable dt)
        {
            // Never opens the connection: a closed connection makes the method return 0 rows
            // without querying.
            if (!CanOpen(false))
            {
                return 0;
            }

            int nRet = 0;

            using (OleDbDataAdapter adapter = new OleDbDataAdapter(SelectCommand))
            {
                adapter.SelectCommand.Transaction = m_txn;
                nRet = adapter.Fill(dt);
            }

            return nRet;
        }

        public int Fill(DataTable dt)
        {

            if (!CanOpen(false))
            {
                return 0;
            }

            int retVal = 0;

            using (OleDbDataAdapter adapter = SelectAllDA(dt.TableName))
            {

                adapter.SelectCommand.Transaction = m_txn;

                // Loading the source schema gives the table its primary key, so a later Fill
                // merges rows with matching keys instead of adding duplicates.
                adapter.FillSchema(dt, SchemaType.Source);

                retVal = adapter.Fill(dt);
            }

            return retVal;
        }

        public int Fill(DataTable dt, string sql)
        {
            if (!CanOpen(false))
            {
                return 0;
            }

            int retVal = 0;

            using (OleDbDataAdapter da = new OleDbDataAdapter(sql, m_con))
            {
                da.SelectCommand.Transaction = m_txn;

                retVal = da.Fill(dt);
            }

            return retVal;

        }

        /// <summary>
        /// Returns false only when the connection is not open; otherwise it returns true or throws.
        /// </summary>
        public bool AddFactor( string JkoNo, CRsnFactorBase fcmn)
        {

            if (!CanOpen(false))
            {
                return false;
            }

            using (OleDbCommand cmd = m_con.CreateCommand())
            {
                //対応する路線価情報を取得　
                string sql = "SELECT EL FROM M_ROSEN WHERE 状況類似番号 = ?";
                cmd.CommandText = sql;
                cmd.Transaction = m_txn;
                // A null situation number is sent as an empty string, which finds only rows stored
                // with an empty value.
                cmd.Parameters.AddWithValue("状況類似番号", JkoNo ?? string.Empty);

                OleDbDataReader reader = cmd.ExecuteReader();
                ArrayList list = new ArrayList();
                // Collects every non-null EL first, because the reader must be closed before the
                // same command can run the inserts.
                while (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                    {
                        list.Add(reader.GetString(0));
                    }
                }
                reader.Close();
                cmd.Parameters.Clear();

                //路線価と要因を紐つけるデータを収得し、追加
                cmd.CommandText = "INSERT INTO M_要因( EL,要因項目CODE,要因項目TableNo,要因条件名称,要因条件項目,要因条件項目CODE, 状況類似番号)" +
            " VALUES ( ? , ?, ?, ?, ?, ?, ? ) ";
                // Parameters are positional (?), so the order of these additions must match the
                // column list in the INSERT.
                cmd.Parameters.Add("EL", OleDbType.Char, 256, "EL");
                // The factor type is written as a two-digit code, for example type 3 becomes "03".
                cmd.Parameters.AddWithValue("要因項目CODE", string.Format("{0:D2}", (int)fcmn.FType));
                cmd.Parameters.AddWithValue("要因項目TableNo", Convert.ToString((object)fcmn.CodeNo));
                cmd.Parameters.AddWithValue("要因条件名称", Convert.ToString((object)fcmn.FactorName));
                cmd.Parameters.AddWithValue("要因条件項目", Convert.ToString((object)fcmn.Category));
                cmd.Parameters.AddWithValue("要因条件項目CODE", Convert.ToString((object)fcmn.CategoryCode));
                cmd.Parameters.AddWithValue("状況類似番号", JkoNo ?? string.Empty);


                try
                {
                    foreach (string link in list)
                    {
                        // Only the EL parameter changes per row, so one M_要因 row with identical
                        // factor fields is inserted for each linked EL; when no EL is found,
                        // nothing is inserted.
                        cmd.Parameters[0].Value = link;
                        cmd.ExecuteNonQuery();
                    }

                }

                catch (Exception e)
                {
                    // Rows inserted before the failure remain in the pending transaction until the
                    // caller commits or rolls back.
                    throw new Exception("追加処理に失敗しました。価格形成要因は保存できません。", e);
                }
            }


            return true;
        }

        public void RemoveFactor(string JkoNo, CRsnFactorBase fcmn)
        {

            if (!CanOpen(false))
            {
                return;
            }

            using (OleDbCommand cmd = m_con.CreateCommand())
            {

                string sql = "SELECT EL FROM M_ROSEN WHERE 状況類似番号 = ?";
                cmd.CommandText = sql;
                cmd.Transaction = m_txn;
                cmd.Parameters.AddWithValue("状況類似番号", JkoNo ?? string.Empty);
                
                // Same EL lookup as AddFactor, so deletions target exactly the links that
                // AddFactor would create for these values.
                OleDbDataReader reader = cmd.ExecuteReader();
                ArrayList list = new ArrayList();
                while (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                    {
                        list.Add(reader.GetString(0));
                    }
                }
                reader.Close();
                cmd.Parameters.Clear();

                //路線価情報エリアの条件行を削除する
                string sql2 = "DELETE FROM M_要因 WHERE " +
                       " EL = ? AND 要因項目CODE = ? AND 要因項目TableNo = ? " +
                       " AND 要因条件名称 = ? AND 要因条件項目 = ? AND 要因条件項目CODE = ? AND 状況類似番号 = ?";
                cmd.CommandText = sql2;
                // The DELETE matches all seven columns, so only rows whose every factor field
                // equals the given object are removed.
                cmd.Parameters.Add("EL", OleDbType.Char, 256, "EL");
                cmd.Parameters.AddWithValue("要因項目CODE", string.Format("{0:D2}", (int)fcmn.FType));
                cmd.Parameters.AddWithValue("要因項目TableNo", Convert.ToString((object)fcmn.CodeNo));
                cmd.Parameters.AddWithValue("要因条件名称", Convert.ToString((object)fcmn.FactorName));
                cmd.Parameters.AddWithValue("要因条件項目", Convert.ToString((object)fcmn.Category));
                cmd.Parameters.AddWithValue("要因条件項目CODE", Convert.ToString((object)fcmn.CategoryCode));
                cmd.Parameters.AddWithValue("状況類似番号", JkoNo ?? string.Empty);

                try
                {
                    foreach (string link in list)
                    {
                        cmd.Parameters[0].Value = link;
                        cmd.ExecuteNonQuery();
                    }

                }

                catch (Exception e)
                {
                    // Rows deleted before the failure stay pending in the transaction until Commit
                    // or Rollback.
                    throw new Exception("削除処理に失敗しました。価格形成要因は削除できません。", e);
                }
     
                //作業終了メッセージ
                MessageBox.Show("削除しました。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// 各要因別の要因データを取得
        /// </summary>
        /// <param name="typ2"></param>
        /// <returns></returns>
        public DataTable GetAssociateFactorList(string LinkCode, int TypeID)
        {

            // Formats the numeric type as two digits, for example 4 becomes "04", before
            // delegating to the string overload.
            return GetAssociateFactorList(LinkCode, string.Format("{0:D2}", TypeID));
        }

        public DataTable GetAssociateFactorList(string LinkCode, string TypeID)
        {

            string sql = string.Format("SELECT * FROM M_要因" +
                " WHERE EL = '{0}' AND 要因項目CODE = '{1}'", LinkCode, TypeID);

            return null;
        }

        public DataTable GetAssociateFactorList(string LinkCode, EFactorType type)
        {
            // The enum's integer value becomes the two-digit factor type code.
            return GetAssociateFactorList(LinkCode, (int)type);
        }

        /// <summary>
        /// 条件カテゴリ名から要因項目CODEを取得
        /// </summary>
        /// <param name="ctgry"></param>
        /// <returns></returns>
        public string GetIndexCodeFromCtgry(string ctgry)
        {
            // Maps the five condition category names to codes "01" through "05"; any other name,
            // including null, yields null.
            string ret = null;

            switch (ctgry)
            {
                case "街路条件":
                    ret = "01";
                    break;

                case "交通・接近条件":
                    ret = "02";
                    break;

                case "環境条件":
                    ret = "03";
                    break;

                case "行政条件":
                    ret = "04";
                    break;

                case "その他条件":
                    ret = "05";
                    break;
            }

            return ret;

        }

        public static string GetCtgyFromCtgryIndex(int CtgryCode)
        {

            // Inverse of GetIndexCodeFromCtgry for the integers 1 to 5; other values yield null.
            string ret = null;

            switch (CtgryCode)
            {
                case 1:
                    ret = "街路条件";
                    break;

                case 2:
                    ret = "交通・接近条件";
                    break;

                case 3:
                    ret = "環境条件";
                    break;

                case 4:
                    ret = "行政条件";
                    break;

                case 5:
                    ret = "その他条件";
                    break;
            }

            return ret;

        }

        public static void DebugPrintOleDbParams(OleDbCommand cmd)
        {

            int i = 0;

            foreach (object o in cmd.Parameters)
            {
                OleDbParameter cp = (OleDbParameter)o;

                i++;
            }

        }

        /// <summary>
        /// Two-digit factor item codes, in the same format that AddFactor and UpdateRateOfGaps
        /// write into 要因項目CODE.
        /// </summary>
        public abstract class R_要因項目
        {

            public const string 要因コード = "01";
            public const string 要因数値 = "02";
            public const string 要因計算 = "03";
            public const string 直接格差率 = "04";

        }

        /// <summary>
        /// Signature of the handlers Update calls to prepare the adapter before it saves the table.
        /// </summary>
        public delegate void SetCommandParameters(OleDbDataAdapter da, DataTable dt);

        /// <summary>
        /// 新路線価を路線価に反映する
        /// </summary>
        public void ApplyNewRsnPrice()
        {

            DialogResult Result = MessageBox.Show("新路線価を路線価に反映します。よろしいですか？\n(新路線価が未入力のデータは反映されません。)",
                    "路線価等情報公開システムVer4.00", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            // Nothing is read or written unless the user answers Yes.
            if (Result == DialogResult.Yes)
            {

                int lResult = 0;

                // The WHERE clause limits the copy to rows that already have a new price, so rows
                // with a null 新路線価 keep their current price.
                string sql = "UPDATE M_ROSEN SET 路線価格 = 新路線価  ";
                sql += "WHERE EL IN (SELECT EL FROM M_ROSEN WHERE 新路線価 IS NOT NULL)";

                using (OleDbCommand cmd = m_con.CreateCommand())
                {

                    cmd.CommandText = "SELECT 路線価格, 新路線価 FROM M_ROSEN WHERE 新路線価 IS NOT NULL";
                    cmd.Transaction = m_txn;

                    OleDbDataReader rdr = null;

                    ArrayList vllist = new ArrayList();

                    try
                    {
                        rdr = cmd.ExecuteReader();

                        // Null columns stay null in the pair so the comparison below can detect
                        // them.
                        while (rdr.Read())
                        {
                            object[] value = new object[2];

                            for (int i = 0; i < value.Length; i++)
                            {
                                if (!rdr.IsDBNull(i))
                                {
                                    value[i] = rdr[i];
                                }
                            }

                            vllist.Add(value);
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }

                    //Check matches

                    bool b = true;

                    // b stays true only when each row's current price equals its new price after
                    // conversion to int. A null current price or any difference makes it false;
                    // for example, pairs (1000,1000) and (2000,2100) give false, so the update
                    // runs and affects both rows. No rows at all leaves b true.
                    foreach (object[] values in vllist)
                    {

                        if (values[0] == null || values[1] == null)
                        {
                            b = false;
                        }
                        else
                        {
                            // Convert.ToInt32 rounds, so 1000.4 and 1000 compare as equal.
                            b &= Convert.ToInt32(values[0]) == Convert.ToInt32(values[1]);

                        }
                    }

                    if (!b)
                    {
                        // This command runs inside the transaction, so Rollback undoes it.
                        cmd.CommandText = sql;
                        lResult = cmd.ExecuteNonQuery();
                    }
                    else
                    {
                        MessageBox.Show("更新するデータはありません。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }

                // The success message depends only on the affected row count; committing the
                // change is left to the caller.
                if (lResult > 0)
                {
                    MessageBox.Show("更新しました。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
            }
        }

        /// <summary>
        /// The transaction is disposed without Commit, so changes must be committed before Dispose
        /// to keep them; the connection is closed but the object stays usable for a later reopen.
        /// </summary>
        public void Dispose()
        {
            if (m_txn != null)
            {
                m_txn.Dispose();
                m_txn = null;
            }

            if (m_con != null)
            {
                m_con.Close();
            }
        }

        /// <summary>
        /// Fills the typed M_要因 table through Fill(DataTable), so its TableName selects the source
        /// table; if the connection is closed the table comes back empty.
        /// </summary>
        public DSFactor.M_要因DataTable GetFactorDataTable()
        {
            DSFactor ds = new DSFactor();
            Fill(ds.M_要因);
            return ds.M_要因;
        }

        /// <summary>
        /// The caller supplies a command already bound to a connection and transaction; it must
        /// have no parameters yet, because the six added here are addressed by index 0 to 5.
        /// </summary>
        public void UpdateRateOfGaps(OleDbCommand cmd, CRateOfGaps Gaps)
        {
            string sql = "UPDATE M_要因 SET 価格形成要因CODE = ?,価格形成要因値 = ?,格差率 = ? ";
            sql += "WHERE EL = ? AND 要因項目CODE = ? AND 要因項目TableNo = ?";

            cmd.CommandText = sql;

						// Sizes for the six positional parameters; the third is the rate of gap,
						// which is switched to Double below, so its size is not used.
						int[] sizes = new int[] { 50, 50, 0, 32, 50, 3 };

						for (int i = 0; i < 6; i++)
            {
                cmd.Parameters.Add(new OleDbParameter());
                cmd.Parameters[i].OleDbType = OleDbType.WChar;
                cmd.Parameters[i].Size = sizes[i];
            }

            cmd.Parameters[2].OleDbType = OleDbType.Double;

            foreach (CRateOfGap rog in Gaps)
            {
                // Entries with neither a factor code nor a factor value are skipped and leave
                // their M_要因 row unchanged.
                if (rog.FactorValue != null || rog.FactorCode != null)
                {
                    if (rog.FactorCode == null)
                    {
                        // When only the value is known it is also used as the code, and this
                        // change is kept on the passed-in object.
                        rog.FactorCode = rog.FactorValue;
                    }
                    cmd.Parameters[0].Value = rog.FactorCode;
                    cmd.Parameters[1].Value = rog.FactorValue;
                    cmd.Parameters[2].Value = rog.RateOfGap;
                    cmd.Parameters[3].Value = rog.EL;
                    cmd.Parameters[4].Value = string.Format("{0:D2}", (int)rog.Factor.BaseInfo.FType);
                    // The row is located by EL, the two-digit factor type code and the table
                    // number, mirroring the key fields AddFactor inserts.
                    cmd.Parameters[5].Value = rog.Factor.BaseInfo.CodeNo;

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Like UpdateRateOfGaps, expects a command with no parameters, since four are appended and
        /// then addressed by index.
        /// </summary>
        public void UpdateNewPrice(OleDbCommand cmd, double AllGap, double NewPrice, double EditGap, string linkcode)
        {
            string sql = "UPDATE M_ROSEN SET ";
            sql += " 総括格差率 = ?, 新路線価 = ?, 総合調整格差率 = ? WHERE EL = ?";

            int[] sizes = new int[] { 0, 0, 0, 0, 31 };

            for (int i = 0; i < 4; i++)
            {
                cmd.Parameters.Add(new OleDbParameter());
                cmd.Parameters[i].OleDbType = OleDbType.Double;
                cmd.Parameters[i].Size = sizes[i];
            }

            // Only the EL parameter is text; the three rates and the new price are Double.
            cmd.Parameters[3].OleDbType = OleDbType.WChar;


            cmd.CommandText = sql;
            cmd.Parameters[0].Value = AllGap;

            // A zero new price is stored as NULL, which keeps that row out of ApplyNewRsnPrice
            // because it only copies non-null new prices.
            if (NewPrice == 0.0f)
            {
                cmd.Parameters[1].Value = System.DBNull.Value;
            }
            else
            {
                // The price is truncated, not rounded, for example 1234.9 is written as 1234.
                cmd.Parameters[1].Value = (int)NewPrice;
            }
            cmd.Parameters[2].Value = EditGap;
            cmd.Parameters[3].Value = linkcode;
            cmd.ExecuteNonQuery();

        }
    }

}
