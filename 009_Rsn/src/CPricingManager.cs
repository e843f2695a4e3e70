/*
 * Manages the pricing factor tables for one factor type: it builds the DDL for each factor's
 * detail table, creates or fills that table, and sets up data adapters so the on-screen list and
 * detail tables can be saved back through OleDb. A CEachFactorList chosen by the factor type
 * supplies the list DataTable, its name and caption. The CPricingFactor set through FactorMain
 * supplies the connection, the transaction, command creation and Fill. FactorMain must be assigned
 * before any method that uses m_Factor is called, since the constructor does not set it.
 * GetTableNo picks the next free three-digit code from the list's CodeNo values, and CurrentCode
 * holds that code.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Text.RegularExpressions;

using ActiveMap.Map.MapObject;
using Rsn.Factor;
using Rsn.UIForm;

namespace Rsn
{
    /// <summary>
    /// 補正率の管理モジュール
    /// </summary>
    public class CPricingManager
    {
        private frmSetFactorCode m_UI;//要因補正率メンテナンス画面
        /// <summary>
        /// Created on first read of DeleteTableList; each entry is a caller-supplied name with the
        /// current suffix appended.
        /// </summary>
        private System.Collections.ArrayList m_DeletedTABLE;//削除要因のテーブル名
        /// <summary>
        /// Used only by the one-argument CheckTableExist to read the table list; table creation and
        /// adapter commands go through m_Factor's EditCityConnection instead.
        /// </summary>
        private OleDbConnection m_con;

        private string m_CurrentCode;//現在の住所コード

        /// <summary>
        /// Set by CreatFactorDetail and stays null until then.
        /// </summary>
        private IFactor m_Detail;//チェックの式やチェックメソッドの取得enum
        private CEachFactorList m_EachFactorList;//補正率の管理クラス

        private CPricingFactor m_Factor;
        /// <summary>
        /// The list table name with every "M_" removed, e.g. "M_ABC" gives "ABC"; set in the
        /// constructor and again on each AddDeleteTableList call.
        /// </summary>
        private string m_suffix = "";
        #region

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CPricingManager(EFactorType type)
        {
            // The list must exist before the suffix and the free code are derived, since both read
            // its ListTable.
            m_EachFactorList = new CEachFactorList(type);  // 補正率リスト
            m_suffix = Regex.Replace(m_EachFactorList.ListTable.TableName, "M_", "");
            // With bUI false, GetTableNo reads only the in-memory list rows and never touches
            // m_Factor, which is still null at this point.
            GetTableNo(out m_CurrentCode, false);
        }

        /// <summary>
        /// 現在の住所コード
        /// </summary>
        public string CurrentCode
        {
            get { return m_CurrentCode; }
            set { m_CurrentCode = value; }
        }
        public string Suffix
        {
            get
            {
                return m_suffix;
            }
        }
        /// <summary>
        /// 削除要因のテーブル名
        /// </summary>
        public System.Collections.ArrayList DeleteTableList
        {
            get
            {
                if (m_DeletedTABLE == null)
                {
                    m_DeletedTABLE = new System.Collections.ArrayList();
                }
                return m_DeletedTABLE;
            }
        }

        /// <summary>
        /// テーブル名を削除リストに追加する
        /// </summary>
        /// <param name="name">テーブル名</param>
        /// <returns>True:成功,False:失敗</returns>
        public bool AddDeleteTableList(string name)
        {
            // The suffix is read again from the current list table name, so a renamed list table
            // is picked up; e.g. name "T" with table "M_ABC" adds "TABC".
            m_suffix = Regex.Replace(m_EachFactorList.ListTable.TableName, "M_", "");

            // Duplicates are not checked, so adding the same name twice stores it twice.
            DeleteTableList.Add(name + m_suffix);
            return true;
        }

        /// <summary>
        /// チェックの式やチェックメソッドの取得Enumの公開
        /// </summary>
        public IFactor Detail
        {
            get { return m_Detail; }
        }

        /// <summary>
        /// 要因補正率画面
        /// </summary>
        public frmSetFactorCode UI
        {
            set { m_UI = value; }
        }

        /// <summary>
        /// 補正率情報 ADO.NET コネクション
        /// </summary>
        public OleDbConnection Connection
        {
            get { return m_con; }
            set { m_con = value; }
        }
      
        /// <summary>
        /// 補正率の種類
        /// </summary>
        public EFactorType Type
        {
            get { return m_EachFactorList.Type; }
        }

        /// <summary>
        /// 補正率リスト  DataTable
        /// </summary>
        public DataTable ListTable
        {
            get { return m_EachFactorList.ListTable; }
        }

        /// <summary>
        /// 画面のデータのソースを指すリスト
        /// </summary>
        public CEachFactorList EachFactorList
        {
            get { return m_EachFactorList; }
        }

        /// <summary>
        /// 定数を使っているクラスのオブジェクト
        /// </summary>
        public CPricingFactor FactorMain
        {
            get { return m_Factor; }
            set { m_Factor = value; }
        }
        #endregion

        /// <summary>
        /// 管理用テーブル作成用SQL文の作成
        /// </summary>
        /// <param name="TBLName">TBLName</param>
        /// <returns>SQL文</returns>
        public string MakeCreateTableSQLStatement(string TBLName)
        {
            // Builds the 30 numeric column definitions "01 FLOAT,02 FLOAT,…,30 FLOAT"; the numbers
            // are zero-padded to two digits by D2.
            string strSQL = null;
            // 数値要因のフィールド作成
            for (int i = 1; i <= 30; i++)
            {
                if (strSQL == null)
                {
                    strSQL = string.Format("{0:D2}", i) + " FLOAT";
                }
                else
                {
                    strSQL = strSQL + "," + string.Format("{0:D2}", i) + " FLOAT";
                }
            }

            // 要因に応じたフィールドの追加
            switch (m_EachFactorList.Type)
            {
                // 街路条件
                case EFactorType.MtrxCode:
                    // Code table: a two-character primary key, an item name, then the 30 numeric
                    // columns.
                    strSQL = string.Format("CREATE TABLE {0} ("
                        + " コード VARCHAR(2) CONSTRAINT pkey PRIMARY KEY , "
                        + " 項目 VARCHAR(50), "
                        + " {1} " + " )", TBLName, strSQL);
                    break;

                // 近隣の街路条件
                case EFactorType.MtrxNmbr:
                    // Number-range table: a two-character key, the range bounds 範囲1 and 範囲2, then
                    // the 30 numeric columns.
                    strSQL = "CREATE TABLE " + TBLName
                        + " (コード VARCHAR(2) CONSTRAINT pkey PRIMARY KEY ,"
                        +  "範囲1 FLOAT,範囲2 FLOAT,"
                        + strSQL + ")";
                    break;

                //近接性・規模条件
                case EFactorType.CntiQnty:
                    // This type replaces the 30 numeric columns with four fixed FLOAT columns and
                    // has no primary key.
                    strSQL = "CREATE TABLE " + TBLName
                        + " (近接性下限 FLOAT, 近接性上限 FLOAT,格差指数1 FLOAT,格差指数2 FLOAT)";
                    break;

                //角地条件
                case EFactorType.DrctDiff:
                    // Direct-difference table: key, item name and one rate column; the 30 numeric
                    // columns are not used.
                    strSQL = "CREATE TABLE " + TBLName
                        + " (コード VARCHAR(2) CONSTRAINT pkey PRIMARY KEY ,項目 VARCHAR(50),直接格差率 FLOAT)";
                    break;
            }

            // For a factor type that no case handles, the result is only the bare column list, not
            // a CREATE statement.
            return strSQL;
        }

        /// <summary>
        /// 管理用テーブル削除用SQL文の作成
        /// </summary>
        /// <returns>SQL文</returns>
        public string MakeDeleteTableSQLStatement(string TBLName)
        {
            string strSQL = "DROP TABLE " + TBLName;
            return strSQL;
        }

        /// <summary>
        /// 各要因のデータベースを作る
        /// </summary>
        public System.Data.DataTable CreatFactorDetail(string TableName, string Caption)
        {
            DataTable tbl = null;
            // The factor object for the list's type must itself be a DataTable, because it is
            // filled or created as a table below.
            m_Detail = CEachFactorCreator.CreatFactor(m_EachFactorList.Type, TableName); // 指定した要因タイプから、要因オブジェクトを作成する

            tbl = m_Detail as DataTable;
            if (tbl == null)
            {
                throw new Exception("CEachFactorCreatorが不正です。");
            }

            // The Caption argument is replaced by the list's caption, so what the caller passes
            // has no effect; the table is only built when that caption is non-empty.
            Caption = m_EachFactorList.Caption;
            if (Caption != "")
            {
                string msg = null;
                CreatDetail(tbl, msg); // データベースを作る
            }
            
            return tbl;
        }

        /// <summary>
        /// データベースを作る
        /// </summary>
        /// <param name="dt">テーブル</param>
        /// <param name="msg">エラーメッセージ</param>
        /// <returns>true</returns>
        public bool CreatDetail(DataTable dt, string msg)
        {
            // An existing table is loaded into dt. A missing one is created with the DDL for the
            // current factor type and left empty in dt. The method returns true in both cases, and
            // msg is not written.
            if (CheckTableExist(dt.TableName))
            {
                m_Factor.Fill(dt);
            }
            else
            {
                using (OleDbCommand cmd = m_Factor.EditCityConnection.CreateCommand())
                {
                    cmd.CommandText = MakeCreateTableSQLStatement(dt.TableName);
                    // Enlists the CREATE command in m_Factor's transaction so it runs with the
                    // other edits on that connection.
                    m_Factor.SetTranxnToCommand(cmd);
                    cmd.ExecuteNonQuery();
                }
            }

            return true;
        }

        /// <summary>
        /// パラメータの初期化
        /// </summary>
        public void SetParamsForList(OleDbDataAdapter da, DataTable dt)
        {
            da.UpdateCommand = m_Factor.CreateCommand("");
            string strSQL = "UPDATE " + dt.TableName + " SET ";
            string columnName = null;
            int j = 0;

            // Sizes are matched to columns by position, in the order CodeNo(3), 名称(50), 条件CODE(2),
            // 条件項目(50), the same order the insert command uses; dt needs exactly these four
            // columns to match.
            int[] size = new int[] { 3, 50, 2, 50 };
            foreach (DataColumn col in dt.Columns)
            {
                columnName = col.ColumnName;
                // Every column before the fourth gets a trailing comma, so four columns give
                // "UPDATE t SET CodeNo=?, 名称=?, 条件CODE=?, 条件項目=? ".
                if (j < 3)
                {
                    strSQL = strSQL + columnName + "=?, ";
                }
                else
                {
                    strSQL = strSQL + columnName + "=? ";
                }

                da.UpdateCommand.Parameters.Add(new OleDbParameter());
                da.UpdateCommand.Parameters[j].SourceColumn = col.ColumnName;
                da.UpdateCommand.Parameters[j].OleDbType = System.Data.OleDb.OleDbType.WChar;
                da.UpdateCommand.Parameters[j].Size = size[j];

                j++;
            }

            // The key parameter is added after the SET parameters because OleDb binds "?"
            // placeholders by position.
            strSQL += " WHERE CodeNo = ?";
            da.UpdateCommand.CommandText = strSQL;
            da.UpdateCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter());

            int iIndex = da.UpdateCommand.Parameters.Count - 1;
            da.UpdateCommand.Parameters[iIndex].SourceColumn = "CodeNo";
            // The original CodeNo is used to find the row, so a row whose CodeNo was edited is
            // still found by its old key.
            da.UpdateCommand.Parameters[iIndex].SourceVersion = DataRowVersion.Original;
            da.UpdateCommand.Parameters[iIndex].OleDbType = System.Data.OleDb.OleDbType.WChar;
            da.UpdateCommand.Parameters[iIndex].Size = 3;

            // insert command
            da.InsertCommand = m_Factor.CreateCommand("INSERT INTO " + dt.TableName + "  VALUES(?,?,?,?)");
            da.InsertCommand.Parameters.Add("CodeNo", System.Data.OleDb.OleDbType.WChar, 3, "CodeNo");
            da.InsertCommand.Parameters.Add("名称", System.Data.OleDb.OleDbType.WChar, 50, "名称");
            da.InsertCommand.Parameters.Add("条件CODE", System.Data.OleDb.OleDbType.WChar, 2, "条件CODE");
            da.InsertCommand.Parameters.Add("条件項目", System.Data.OleDb.OleDbType.WChar, 50, "条件項目");

            // delete query
            da.DeleteCommand = m_Factor.CreateCommand("DELETE FROM " + dt.TableName + " WHERE CodeNo = ?");
            //add the parameters
            da.DeleteCommand.Parameters.Add(new OleDbParameter());
            da.DeleteCommand.Parameters[0].SourceColumn = "CodeNo";
            da.DeleteCommand.Parameters[0].SourceVersion = DataRowVersion.Original;

            // Puts every adapter command into m_Factor's transaction, so they commit or roll back
            // together.
            m_Factor.SetTranxnToCommand(da);
        }

        ///<summary>
        /// dataAdpter への各種パラメータを設定
        ///</summary>
        /// <param name="da">da</param>
        /// <param name="dt">dt</param>
        public void SetDAParamForSave(OleDbDataAdapter da, DataTable dt)
        {
            da.UpdateCommand = m_Factor.EditCityConnection.CreateCommand();
            string strSQL = null;
            DataTable schemaTable;
            // Reads only the column schema (SchemaOnly), within the active transaction, to learn
            // each column's name, provider type and size without fetching rows.
            using (OleDbCommand cmdQuery = m_Factor.CreateCommand("SELECT * FROM " + dt.TableName))
            {
                cmdQuery.Transaction = m_Factor.Tranxn;
                OleDbDataReader dr = cmdQuery.ExecuteReader(CommandBehavior.SchemaOnly);
                schemaTable = dr.GetSchemaTable();
                dr.Close();
            }

            //	アップデートコマンドの作成
            strSQL = "UPDATE " + dt.TableName + " SET ";
            string strColumnName = null;
            // Every schema column goes into SET with its current value; all but the last get ", ".
            for (int i = 0; i < schemaTable.Rows.Count; i++)
            {
                DataRow colRow = schemaTable.Rows[i];
                strColumnName = (string)colRow["ColumnName"];

                if (i < schemaTable.Rows.Count - 1)
                {
                    strSQL = strSQL + strColumnName + "=?, ";
                }
                else
                {
                    strSQL = strSQL + strColumnName + "=? ";
                }

                da.UpdateCommand.Parameters.Add(new OleDbParameter());
                da.UpdateCommand.Parameters[i].SourceColumn = (string)colRow["ColumnName"];
                da.UpdateCommand.Parameters[i].SourceVersion = DataRowVersion.Current;
                da.UpdateCommand.Parameters[i].OleDbType = (OleDbType)colRow["ProviderType"];
                da.UpdateCommand.Parameters[i].Size = (int)(colRow["ColumnSize"]);
            }
            // Appended to the new command's text, which starts empty.
            da.UpdateCommand.CommandText += strSQL;

            OleDbCommand cmd = da.UpdateCommand;

            //	primary key
            cmd.CommandText = cmd.CommandText + " WHERE " + schemaTable.Rows[0]["ColumnName"].ToString() + " = ?";

            //	add the parameters
            da.UpdateCommand.Parameters.Add(new OleDbParameter());
            int i1 = (da.UpdateCommand.Parameters.Count - 1);
            // The key parameter uses the original value so that rows whose key changed are matched
            // by the old value.
            da.UpdateCommand.Parameters[i1].SourceVersion = DataRowVersion.Original;
            da.UpdateCommand.Parameters[i1].OleDbType = (OleDbType)schemaTable.Rows[0]["ProviderType"];
            da.UpdateCommand.Parameters[i1].Size = (int)schemaTable.Rows[0]["ColumnSize"];
            da.UpdateCommand.Parameters[i1].SourceColumn = (string)(schemaTable.Rows[0]["ColumnName"]);
            m_Factor.SetTranxnToCommand(da.SelectCommand);

            //	コマンドビルダの作成
            OleDbCommandBuilder cb = new OleDbCommandBuilder(da);

            //	インサートコマンドの作成
            m_Factor.CheckPrimaryKey(m_EachFactorList.Type , dt.TableName);

            da.InsertCommand = m_Factor.EditCityConnection.CreateCommand();
            // The builder's command replaces the one created just before it.
            da.InsertCommand = cb.GetInsertCommand();

            //	デリートコマンドの作成
            strSQL = "DELETE FROM " + dt.TableName + " WHERE ";
            strSQL = strSQL + schemaTable.Rows[0]["ColumnName"].ToString() + " = ?";

            da.DeleteCommand = m_Factor.EditCityConnection.CreateCommand();
            da.DeleteCommand.CommandText = strSQL;
            da.DeleteCommand.Parameters.Add(new OleDbParameter());
            da.DeleteCommand.Parameters[0].SourceVersion = DataRowVersion.Original;
            da.DeleteCommand.Parameters[0].OleDbType = (OleDbType)schemaTable.Rows[0]["ProviderType"];
            da.DeleteCommand.Parameters[0].Size = (int)schemaTable.Rows[0]["ColumnSize"];
            da.DeleteCommand.Parameters[0].SourceColumn = (string)schemaTable.Rows[0]["ColumnName"];
            m_Factor.SetTranxnToCommand(da);
        }

        /// <summary>
        /// 要因補正率登録画面に表示するテーブル、要因補正率登録画面でデーターグリッドに表示するためのtableにデータを入れる。
        /// </summary>
        public bool FillTBL()
        {
            string tableName = m_EachFactorList.ListTable.TableName;
            // Selects the four list columns of the list table.
            string strSQL = "SELECT " + tableName + ".CodeNo, " + tableName + ".名称, " + tableName + ".条件CODE, ";
            strSQL = strSQL + " " + tableName + ".条件項目";
            strSQL += " FROM R_要因条件区分 ";
            
            string selectPart = strSQL;
            
            // Inner join on 条件CODE = R_要因条件区分.CODE, so list rows whose condition code has no match
            // in R_要因条件区分 are left out of the grid.
            strSQL = selectPart + " INNER JOIN " + tableName + " ON R_要因条件区分.CODE = " + tableName + ".条件CODE";
            strSQL += " ORDER BY CodeNo";

            // Always returns true; failures surface from m_Factor.Fill.
            m_Factor.Fill(m_EachFactorList.ListTable, strSQL);
            
            return true;
        }


        /// <summary>
        /// 各要因のテーブル作る
        /// </summary>
        public void FillListTable(DataTable tbl)
        {
            m_EachFactorList.FillListTable(tbl);
        }


        /// <summary>
        /// 指定テーブルの存在有無確認
        /// </summary>
        /// <param name="strTable">テーブル名</param>
        /// <param name="schemaTable">スキーマテーブル</param>
        /// <returns>真：テーブルが存在，偽：テーブルが存在しない。</returns>
        public bool CheckTableExist(string strTable, DataTable schemaTable)
        {
            bool bResult = false;

            // A null schema or table name counts as "not found" rather than an error.
            if (schemaTable == null || strTable == null)
            { 
                return false;
            }

            foreach (DataRow row in schemaTable.Rows)  // 指定テーブル作成
            {
                // Exact, case-sensitive match on TABLE_NAME; the loop stops at the first hit.
                if ((string)row["TABLE_NAME"] == strTable)
                {
                    bResult = true;
                    break;
                }
            }

            return bResult;
        }


        /// <summary>
        /// 指定テーブルの存在有無確認
        /// </summary>
        /// <param name="strTable">テーブル名</param>
        /// <returns>真：テーブルが存在，偽：テーブルが存在しない。</returns>
        public bool CheckTableExist(string strTable)
        {
            bool result = false;
            DataTable schemaTable = null;
           
            //テーブル一覧のスキーマを取得する。
            if (m_con == null || strTable == null)
            { 
                return false;
            }
            try
            {
                // The restriction array limits the schema to rows of type TABLE, so views and
                // system tables do not count. Any error is shown to the user and false is
                // returned.
                schemaTable = m_con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                result = (CheckTableExist(strTable, schemaTable));
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }

            return result;
        }

        /// <summary>
        /// 空テーブル番号を返す
        /// </summary>
        /// <param name="sNewCodeNo">空テーブル番号</param>
        /// <param name="bUI">bUI</param>
        /// <returns>空テーブル番号</returns>
        public int GetTableNo(out string sNewCodeNo, bool bUI)
        {
            sNewCodeNo = "";
            int iCodeNo = 1;
            CMapIntList listNo = new CMapIntList();
            CMapIntList listNoTemp = new CMapIntList();
            // With bUI set, the saved CodeNo values are read from the database first; each must
            // parse as an integer, or int.Parse throws.
            if( bUI )
            {			
                using (OleDbCommand sqlCommand = m_Factor.CreateCommand("SELECT CodeNo FROM " + m_EachFactorList.ListTable.TableName))
                {
                    // Called before ExecuteReader; the true argument passed to CanOpen is taken
                    // as-is.
                    m_Factor.CanOpen(true);
                    OleDbDataReader dr = sqlCommand.ExecuteReader();
				
                    try
                    {
                        while (dr.Read())
                        {
                            listNo.Add(int.Parse(dr.GetString(0)));
                        }
                   }
                    finally
                   {
                        dr.Close();
                   }
               }
           }		
         
          // Codes in rows of the in-memory list, including new and unsaved ones, are added too, so
          // a number taken only on screen is not handed out again.
          foreach( DataRow rowForm in m_EachFactorList.ListTable.Select() )
          {  
                        
                // Rows with a null first column are skipped.
                if( !rowForm.IsNull(0) )
                {
                    int i = 0;
                    try
                    {
                        // If a value cannot be converted, the user is told and the method returns
                        // -1 with "000" as the code.
                        i = System.Convert.ToInt32( rowForm[0] );
                    }
                    catch( System.Exception )
                    {						
                        MessageBox.Show("正しい値を入力して下さい。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
                        sNewCodeNo = "000";
                        return -1;
                    }

                  listNoTemp.Add( i );
                  // Merged into listNo through CMapIntList's |= operator; listNoTemp keeps every
                  // value added so far.
                  listNo |= listNoTemp;
                  }
          }//foreach( DataRow rowForm in m_EachFactorList.ListTable.Select() )
            
          // Takes the lowest number from 1 to 998 that is not in use, e.g. codes 1, 2 and 4 give
          // 3, formatted as "003". If all of them are taken, iCodeNo stays 1.
          for( int j = 1; j < 999; j++ )
          {
             if( !listNo.Exist( j ) )
               {
                 iCodeNo = j;
                 break;
               }
          }
         
          // D3 pads the number to three digits to match the CodeNo width of 3 used in the adapter
          // parameters.
          sNewCodeNo = string.Format("{0:D3}", iCodeNo);

         return iCodeNo;
        }


        /// <summary>
        /// 条件項目名称取得
        /// </summary>
        /// <param name="JkoCode">条件CODE</param>
        /// <returns>条件項目名称</returns>

        public string GetJyoKmk(string JkoCode)
        {
            // Maps condition codes "01" to "05" to their names; any other code, including null,
            // gives an empty string.
            switch(JkoCode)
            {
                case "01":
                     return "街路条件";
               case "02":
                     return "交通・接近条件";
                case "03":
                     return "環境条件";
                case "04":
                     return "行政条件";
                case "05":
                      return "その他条件";
            }
            return "";
        }
    }
}
