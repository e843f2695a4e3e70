/*
 * Manages the factor list table of one factor type, together with its detail tables. The
 * constructor creates a CEachFactorList, takes the suffix from the list table name and finds the
 * first unused three-digit code. It builds CREATE and DROP statements for detail tables and checks
 * whether a table exists through the OLE DB schema. An existing detail table is filled and a
 * missing one is created. It also sets up OleDbDataAdapter update, insert and delete commands
 * inside the CPricingFactor transaction. FactorMain must be set before CreatDetail,
 * SetParamsForList, SetDAParamForSave, FillTBL or GetTableNo(…, true), and Connection must be set
 * before CheckTableExist(string). JitenTable is a fixed-column DataTable whose rows are JitenRow.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;

namespace Rsn
{
	/// <summary>
	/// PricingManagerの概要の説明です。
	/// </summary>
	public class CPricingManager
	{
		/// <summary>
		/// Suffix is the list table name with every "M_" removed, e.g. "M_ABC" becomes "ABC";
		/// AddDeleteTableList recomputes it the same way.
		/// </summary>
		private string m_suffix = "";

		public CPricingManager(Rsn.Factor.EFactorType type)
		{
			m_EachFactorList = new Rsn.Factor.CEachFactorList(type);
			m_suffix = System.Text.RegularExpressions.Regex.Replace(m_EachFactorList.ListTable.TableName, "M_", "");
			// With bUI false, GetTableNo reads only the in-memory ListTable, so m_Factor is not
			// needed yet; an empty list gives "001".
			this.GetTableNo(out m_CurrentCode, false);
		}

		public string CurrentCode
		{
			get
			{
				return m_CurrentCode;
			}
			set
			{
				m_CurrentCode = value;
			}
		}

		public string Suffix
		{
			get
			{
				return m_suffix;
			}
		}

		public ArrayList DeleteTableList
		{
			get
			{
				if (m_DeletedTABLE ==  null)
				{
					m_DeletedTABLE = new ArrayList();
				}
				return m_DeletedTABLE;
			}
		}

		/// <summary>
		/// Queues name plus suffix, e.g. "T_" with list table "M_ABC" gives "T_ABC"; always returns
		/// true.
		/// </summary>
		public bool AddDeleteTableList(string name)
		{
			m_suffix = System.Text.RegularExpressions.Regex.Replace(m_EachFactorList.ListTable.TableName, "M_", "");
			DeleteTableList.Add(name+m_suffix);
			return true;
		}

		
		public Rsn.Factor.IFactor Detail
		{
			get
			{
				return m_Detail;
			}
		}

		public Rsn.UIForm.frmSetFactorCode UI
		{
			set
			{
				m_UI = value;
			}
		}

		public OleDbConnection Connection
		{
			set
			{
				m_con = value;
			}
			get
			{
				return m_con;
			}
		}

		public Rsn.Factor.EFactorType Type
		{
			get
			{
				return m_EachFactorList.Type;
			}
		}

		public System.Data.DataTable ListTable
		{
			get
			{
				return m_EachFactorList.ListTable;
			}
		}

		#region Set Accessor
		public Rsn.Factor.CEachFactorList EachFactorList
		{
			get
			{
				return m_EachFactorList;
			}
		}

		public CPricingFactor FactorMain
		{
			get
			{
				return m_Factor;
			}
			set
			{
				m_Factor = value;
			}
		}
		#endregion //Set Accessor

		#region Public Method

		/// <summary>
		/// フィールド連成について記述します
		/// </summary>
		/// <param name="TBLName"></param>
		/// <returns></returns>
		public string MakeCreateTableSQLStatement(string TBLName)
		{
			// Builds 30 FLOAT column definitions named by two digits, "01 FLOAT,02 FLOAT,…,30
			// FLOAT"; only MtrxCode and MtrxNmbr use them, and for a type not handled below this
			// bare column list is returned.
			string stmntFields = null;

			for(int i = 1; i <= 30; i++)
			{
				if(stmntFields == null)
					stmntFields = String.Format("{0:D2}", i) + " FLOAT";
				else
					stmntFields = stmntFields + "," + String.Format("{0:D2}", i) + " FLOAT";
			}

			switch (m_EachFactorList.Type)
			{
				case Rsn.Factor.EFactorType.MtrxCode:
					// MtrxCode puts a two-character key コード and a 項目 text column before the 30
					// numeric columns; MtrxNmbr puts the key and two range bounds before them.
					stmntFields = string.Format("CREATE TABLE {0} (" +
												" コード VARCHAR(2) CONSTRAINT pkey PRIMARY KEY , " +
												" 項目 VARCHAR(50), " +
												" {1} " +
												" )",
												TBLName, stmntFields);
					break;
				case Rsn.Factor.EFactorType.MtrxNmbr:
					stmntFields = "CREATE TABLE " + TBLName + " (コード VARCHAR(2) CONSTRAINT pkey PRIMARY KEY ,範囲1 FLOAT,範囲2 FLOAT,"+stmntFields + ")";
					break;
				case Rsn.Factor.EFactorType.CntiQnty:
					// CntiQnty and DrctDiff replace the 30-column list with their own fixed
					// columns.
					stmntFields = "CREATE TABLE " + TBLName + " (近接性下限 FLOAT, 近接性上限 FLOAT,格差指数1 FLOAT,格差指数2 FLOAT)";
					break;
				case Rsn.Factor.EFactorType.DrctDiff:
					stmntFields = "CREATE TABLE " + TBLName + " (コード VARCHAR(2) CONSTRAINT pkey PRIMARY KEY ,項目 VARCHAR(50),直接格差率 FLOAT)";
					break;
			}

			return stmntFields;
		}

		/// <summary>
		/// 指定したテーブルを削除
		/// </summary>
		/// <param name="TBLName"></param>
		/// <returns></returns>
		public string MakeDeleteTableSQLStatement(string TBLName)
		{
			string stmntDrop = "DROP TABLE " + TBLName;

			return stmntDrop;
		}

		/// <summary>
		/// 宇格差率・近赴性などの各要因の修正率詳細データテーブルを新規にクリエートするメソット
		/// </summary>
		/// <param name="TableName"></param>
		/// <param name="Caption"></param>
		/// <returns></returns>
		public DataTable CreatFactorDetail(string TableName, string Caption)
		{
			DataTable tbl = null;
			// The creator result must be a DataTable, or an exception is thrown; m_Detail keeps
			// the same object for the Detail property.
			m_Detail = Rsn.Factor.CEachFactorCreator.CreatFactor(m_EachFactorList.Type, TableName);
			tbl = m_Detail as DataTable;
			if (null == tbl)
				throw new Exception("CEachFactorCreatorが不正です。");

			// The Caption argument is replaced by the list's caption, and the database step runs
			// only when that caption is not empty.
			Caption = m_EachFactorList.Caption;
			if (Caption != "")
			{
				string msg = null;
				CreatDetail(tbl,msg);
			}

			
			return tbl;
		}



		/// <summary>
		/// 詳細テーブルの作成
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="msg"></param>
		/// <returns></returns>
		public bool CreatDetail(DataTable dt, string msg)
		{
			// An existing table is loaded through m_Factor.Fill; a missing one is created with
			// MakeCreateTableSQLStatement inside m_Factor's transaction and is left unfilled. Both
			// paths return true, and msg is not read.
			if(CheckTableExist(dt.TableName) == true)
			{
				this.m_Factor.Fill(dt);
			}
			else
			{
				using(OleDbCommand command = m_Factor.EditCityConnection.CreateCommand())
				{
					command.CommandText = this.MakeCreateTableSQLStatement(dt.TableName);
					m_Factor.SetTranxnToCommand( command );
					command.ExecuteNonQuery();
				}
			}
		
			return true;
		}

		/// <summary>
		/// Configure
		/// </summary>
		/// <param name="da"></param>
		/// <param name="dt"></param>
		public void SetParamsForList(OleDbDataAdapter da, DataTable dt)
		{
			// Builds a positional UPDATE over every column of dt keyed by CodeNo. Sizes come from
			// {3,50,2,50} by column position, matching CodeNo, 名称, 条件CODE, 条件項目, so a four-column
			// table "M_X" gives "UPDATE M_X SET CodeNo=?, 名称=?, 条件CODE=?, 条件項目=?  WHERE CodeNo =
			// ?".
			da.UpdateCommand = m_Factor.CreateCommand("");
			string strSQL = "UPDATE " + dt.TableName + " SET ";
			string strCell = null;
			int i = 0;
			int[] Size = new int[]{3, 50, 2, 50};
			foreach(DataColumn Col in dt.Columns)
			{
				strCell = Col.ColumnName;
				if(i<3)
				{
					strSQL = strSQL+strCell+"=?, ";
				} 
				else
				{
					strSQL += strCell + "=? ";
				}
				da.UpdateCommand.Parameters.Add(new OleDbParameter());
				da.UpdateCommand.Parameters[i].SourceColumn = Col.ColumnName;
				da.UpdateCommand.Parameters[i].OleDbType = OleDbType.WChar;
				da.UpdateCommand.Parameters[i].Size =  Size[i];
				
				i++;
			}
			// The WHERE parameter reads the Original CodeNo, so a row whose CodeNo was edited
			// still matches its stored row.
			strSQL = strSQL + " WHERE CodeNo = ?";
			
			da.UpdateCommand.CommandText = strSQL;
			da.UpdateCommand.Parameters.Add(new OleDbParameter());
			int index = da.UpdateCommand.Parameters.Count - 1;
			da.UpdateCommand.Parameters[index].SourceColumn = "CodeNo";
			da.UpdateCommand.Parameters[index].SourceVersion = DataRowVersion.Original;
			da.UpdateCommand.Parameters[index].OleDbType = OleDbType.WChar;
			da.UpdateCommand.Parameters[index].Size = 3;

			
			// The INSERT has no column list, so its four parameters bind in table column order.
			da.InsertCommand = m_Factor.CreateCommand("INSERT INTO " + dt.TableName + "  VALUES(?,?,?,?)");
			da.InsertCommand.Parameters.Add("CodeNo", OleDbType.WChar, 3, "CodeNo");
			da.InsertCommand.Parameters.Add("名称", OleDbType.WChar, 50, "名称");
			da.InsertCommand.Parameters.Add("条件CODE", OleDbType.WChar, 2, "条件CODE");
			da.InsertCommand.Parameters.Add("条件項目", OleDbType.WChar, 50, "条件項目");
			

			da.DeleteCommand = m_Factor.CreateCommand("DELETE FROM " + dt.TableName + " WHERE CodeNo = ?");
			da.DeleteCommand.Parameters.Add(new OleDbParameter());
			da.DeleteCommand.Parameters[0].SourceColumn = "CodeNo";
			da.DeleteCommand.Parameters[0].SourceVersion = DataRowVersion.Original;

			// Called after the update, insert and delete commands are all assigned.
			m_Factor.SetTranxnToCommand(da);
		}

		/// <summary>
		/// OleDbDataAdaptorを引数として
		/// </summary>
		/// <param name="da"></param>
		public void SetDAParamForSave(OleDbDataAdapter da, DataTable dt)
		{
			// Reads the real column schema of dt.TableName with a schema-only reader under
			// m_Factor.Tranxn. It then builds an UPDATE over every column, typed and sized from
			// ProviderType and ColumnSize, with the first column as the key.
			da.UpdateCommand = m_Factor.EditCityConnection.CreateCommand();

			string strSQL = null;
			DataTable shmTbl = null;
			using (OleDbCommand cmNamdder = m_Factor.CreateCommand("SELECT * FROM " + dt.TableName))
			{
				cmNamdder.Transaction = m_Factor.Tranxn;
				OleDbDataReader reder = cmNamdder.ExecuteReader(CommandBehavior.SchemaOnly);
				shmTbl = reder.GetSchemaTable();
				reder.Close();
			}
			string strCell = null;
			
			strSQL = "UPDATE " + dt.TableName + " SET ";
			for(int i=0; i < shmTbl.Rows.Count; i++)
			{
				DataRow shmRow = shmTbl.Rows[i];
				strCell = (string)shmRow["ColumnName"];
				// The last column gets no trailing comma, e.g. columns コード, 項目, 直接格差率 give "UPDATE
				// T SET コード=?, 項目=?, 直接格差率=? ".
				if(i < shmTbl.Rows.Count - 1)
				{
					strSQL = strSQL+strCell+"=?, ";
				} 
				else
				{
					strSQL += strCell + "=? ";
				}
				da.UpdateCommand.Parameters.Add(new OleDbParameter());
				da.UpdateCommand.Parameters[i].SourceColumn = (string)shmRow["ColumnName"];
				da.UpdateCommand.Parameters[i].SourceVersion = DataRowVersion.Current;
				da.UpdateCommand.Parameters[i].OleDbType = (OleDbType)shmRow["ProviderType"];
				da.UpdateCommand.Parameters[i].Size = (int)shmRow["ColumnSize"];
			}
			da.UpdateCommand.CommandText += strSQL;
			da.UpdateCommand.CommandText +=  " WHERE " + shmTbl.Rows[0]["ColumnName"].ToString() + " = ?";
			
			// The key parameter takes the Original value of the first column, so an edited key
			// still finds the stored row.
			da.UpdateCommand.Parameters.Add(new OleDbParameter());
			
			int index = da.UpdateCommand.Parameters.Count - 1;
			da.UpdateCommand.Parameters[index].SourceVersion = DataRowVersion.Original;
			da.UpdateCommand.Parameters[index].OleDbType = (OleDbType)shmTbl.Rows[0]["ProviderType"];
			da.UpdateCommand.Parameters[index].Size = (int)shmTbl.Rows[0]["ColumnSize"];
			da.UpdateCommand.Parameters[index].SourceColumn = (string)shmTbl.Rows[0]["ColumnName"];
		
			m_Factor.SetTranxnToCommand(da.SelectCommand);
			// OleDbCommandBuilder generates its statements from da.SelectCommand, so the adapter
			// needs a SelectCommand before this call.
			OleDbCommandBuilder builder = new OleDbCommandBuilder(da);
			m_Factor.CheckPrimaryKey(m_EachFactorList.Type, dt.TableName);

			// Create a new InsertCommand using the CommandBuilder.
			//Set the Connection object for the new InsertCommand.
			da.InsertCommand = m_Factor.EditCityConnection.CreateCommand();
			// The builder's insert command replaces the one created on the line above.
			da.InsertCommand = builder.GetInsertCommand();

			//Create a new DeleteCommand using the CommandBuilder.
			//Reset strSQL as a DELETE SQL statement that includes a ?
			//parameter placeholder.
			strSQL = "DELETE FROM " + dt.TableName + " WHERE ";
			// DELETE uses the same first-column key as the UPDATE, bound to its Original value.
			strSQL = strSQL + shmTbl.Rows[0]["ColumnName"].ToString() + " = ?";
			
			//Set the Connection object for the new DeleteCommand.
			da.DeleteCommand = m_Factor.EditCityConnection.CreateCommand();
			da.DeleteCommand.CommandText = strSQL;

			da.DeleteCommand.Parameters.Add(new OleDbParameter());
			da.DeleteCommand.Parameters[0].SourceVersion = DataRowVersion.Original;
			da.DeleteCommand.Parameters[0].OleDbType = (OleDbType)shmTbl.Rows[0]["ProviderType"];
			da.DeleteCommand.Parameters[0].Size = (int)shmTbl.Rows[0]["ColumnSize"];
			da.DeleteCommand.Parameters[0].SourceColumn = (string)shmTbl.Rows[0]["ColumnName"];
			m_Factor.SetTranxnToCommand(da);
		}

		/// <summary>
		/// テーブルの作成 条件区分ごとに異なる要因表をテーブルから引っ張ってくる
		/// </summary>
		public bool FillTBL()
		{
			// The inner join drops list rows whose 条件CODE has no matching CODE in R_要因条件区分;
			// results are sorted by CodeNo.
			string tableName = m_EachFactorList.ListTable.TableName;
			string strSQL = "SELECT " + tableName + ".CodeNo, " + tableName + ".名称, " +
				tableName + ".条件CODE, " ;
			strSQL = strSQL +" " + tableName + ".条件項目";
			strSQL += " FROM R_要因条件区分 ";
			strSQL = strSQL + " INNER JOIN "+tableName+" ON R_要因条件区分.CODE = "+tableName+".条件CODE";
			strSQL += " ORDER BY CodeNo";
			m_Factor.Fill( m_EachFactorList.ListTable, strSQL );
			return true;
		}

		public void FillListTable(DataTable tbl)
		{
			m_EachFactorList.FillListTable( tbl );
		}

		/// <summary>
		/// 指定したのテーブルを存在するかどうかを確認する
		/// </summary>
		/// <param name="strTable"></param>
		/// <returns></returns>
		public bool CheckTableExist(string strTable, DataTable schemaTable)
		{
			bool fCheck = false;
			// A null table name or schema gives false; otherwise TABLE_NAME is compared by exact,
			// case-sensitive string equality.
			if ((null == schemaTable) || (null == strTable))
				return false;
			
			foreach (System.Data.DataRow row in schemaTable.Rows)
			{
				if ((string)row["TABLE_NAME"] == strTable)
				{
					fCheck = true;	// OK
					break;
				}
			}

			return fCheck;
		}

		/// <summary>
		/// 指定したのテーブルを存在するかどうかを確認する
		/// </summary>
		/// <param name="strTable"></param>
		/// <returns></returns>
		public bool CheckTableExist(string strTable)
		{
			bool fCheck = false;
			DataTable schemaTable = null;
			if ((null == m_con) || (null == strTable))
				return false;

			try
			{
				// The restriction array is catalog, schema, table name and table type, so only
				// tables of type "TABLE" are listed; on any error a message is shown and false is
				// returned.
				schemaTable = m_con.GetOleDbSchemaTable(
					System.Data.OleDb.OleDbSchemaGuid.Tables,
					new object[]{
									null,
									null,
									null,
									"TABLE"
								});
	
				fCheck = this.CheckTableExist(strTable, schemaTable);
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}

			return fCheck;
		}

		//入力済みのコードを取得
		public Int32 GetTableNo(out string sNewCodeNo, bool bUI)
		{
			// Collects used codes from the database (only when bUI is true) and from ListTable
			// column 0, then returns the lowest unused value from 1 to 998. For example, used 1, 2
			// and 4 give 3 and "003". If every value is used, the result stays 1.
			sNewCodeNo = "";
			Int32 iCodeNo = 1;
			ActiveMap.Map.MapObject.CMapIntList ListCodeNo = new ActiveMap.Map.MapObject.CMapIntList();
			ActiveMap.Map.MapObject.CMapIntList ListCodeNoTemp = new ActiveMap.Map.MapObject.CMapIntList();
			if(bUI)
			{
				using(OleDbCommand dlgent = m_Factor.CreateCommand("SELECT CodeNo FROM " + this.m_EachFactorList.ListTable.TableName))
				{
					this.m_Factor.CanOpen(true);
					using (OleDbDataReader reader = dlgent.ExecuteReader())				
					{
						while (reader.Read())
						{
							// CodeNo is read with GetString and int.Parse, so it must be a text
							// column holding digits.
							ListCodeNo.Add( int.Parse(reader.GetString(0)) );
						}
					}
				}
			}

			// Select() with no filter returns current rows, so deleted rows are not counted.
			foreach(System.Data.DataRow row in m_EachFactorList.ListTable.Select())
			{
				if (!row.IsNull(0))
				{
					Int32 iTemp = 0;
					try
					{
						iTemp = System.Convert.ToInt32(row[0]);
					}
					catch (Exception)
					{
						// A non-numeric code stops the search, shows a message and returns -1 with
						// "000".
						System.Windows.Forms.MessageBox.Show("正しい値を入力して下さい。", "路線価等情報公開システムVer4.00", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information );
						sNewCodeNo = "000";
						return -1;
					}
					ListCodeNoTemp.Add(iTemp);
					ListCodeNo |= ListCodeNoTemp;
				}
			}

			for(Int32 i = 1;i<999;i++)
			{
				if(!ListCodeNo.Exist(i)) 
				{
					iCodeNo = i;	
					break;
				}
			}
			
			sNewCodeNo = string.Format("{0:D3}", iCodeNo);
			return iCodeNo;
		}

		/// <summary>
		/// Maps condition codes "01" to "05" to their category names; any other code gives an empty
		/// string.
		/// </summary>
		public string GetJyoKmk(string JkoCode)
		{
			string result = "";
			switch(JkoCode)
			{
				case "01":
					result = "街路条件";
					break;
				case "02":
					result = "交通・接近条件";
					break;
				case "03":
					result = "環境条件";
					break;
				case "04":
					result = "行政条件";
					break;
				case "05":
					result = "その他条件";
					break;
				default:
					result = "";
					break;
			}
			return result;
		}

		#endregion //Public Method

		#region Private Variable

		private Rsn.UIForm.frmSetFactorCode m_UI;
		private ArrayList m_DeletedTABLE;
		private OleDbConnection m_con;
		private string m_CurrentCode;
		private Rsn.Factor.IFactor m_Detail;
		private Rsn.Factor.CEachFactorList m_EachFactorList;
		private CPricingFactor m_Factor;
		
		#endregion //Private Variable
	}


	/// <summary>
	/// A fixed table named 時点修正後価格 with an int price, three rate strings and three int adjusted
	/// prices. GetRowType and NewRowFromBuilder make NewRow return a JitenRow carrying this table's
	/// CRsnCommon.
	/// </summary>
	public class JitenTable : System.Data.DataTable
	{
		private CRsnCommon m_RsnCommon = null;

		public JitenTable(CRsnCommon RsnCommon)
			: base("時点修正後価格")
		{
			this.m_RsnCommon = RsnCommon;
			this.Columns.Add("路線価格", typeof(int));
			this.Columns.Add("時点修正率1", typeof(string));
			this.Columns.Add("時点修正率2", typeof(string));
			this.Columns.Add("時点修正率3", typeof(string));
			this.Columns.Add("時点修正1価格", typeof(int));
			this.Columns.Add("時点修正2価格", typeof(int));
			this.Columns.Add("時点修正3価格", typeof(int));
		}
		/// <summary>
		/// Datatracble rowType
		/// </summary>
		/// <returns></returns>
		protected override System.Type GetRowType()
		{
			return typeof(JitenRow);
		}
		/// <summary>
		/// Set RowBulidder
		/// </summary>
		/// <param name="builder"></param>
		/// <returns></returns>
		protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder)
		{
			JitenRow jiten = new JitenRow(builder);
			jiten.RsnCommon = this.m_RsnCommon;
			return jiten;
		}
	}

	public class JitenRow : System.Data.DataRow
	{
		private CRsnCommon m_RsnCommon = null;
	
		//Set Accessor
		public CRsnCommon RsnCommon
		{
			set
			{
				this.m_RsnCommon = value;
			}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="builder"></param>
		public JitenRow(System.Data.DataRowBuilder builder)
			: base(builder)
		{
		}

		public void ApplyFraction(){}
		
		/// <summary>
		/// Reads column 時点修正{kind}価格, e.g. kind 2 reads 時点修正2価格; kinds 1 to 3 exist, a DBNull value
		/// gives "", and any other kind has no such column, so the indexer throws.
		/// </summary>
		public string GetJitenResult(int kind)
		{
			string columnName = "時点修正" + kind.ToString() + "価格";
			return this[columnName].ToString();
		}

	}

}//end of namespace
