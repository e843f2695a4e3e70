/*
 * Wraps one OleDb connection to a city's database, opened in the constructor, together with an
 * optional ReadUncommitted transaction that most query and command helpers attach to their
 * commands. Callers read tables through the Fill overloads and write them back through Update,
 * which relies on handlers attached to SetParams to set up the adapter's commands. AddFactor and
 * RemoveFactor first read the EL values of M_ROSEN rows in one 状況類似番号 group, then insert or delete
 * one M_要因 row per EL. The CalcNewPrice methods open a second connection, pass each M_ROSEN row of
 * a group to CCalcExecutor and write the resulting price and gap rates back with UpdateNewPrice
 * and UpdateRateOfGaps, reporting progress on the main form.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Rsn.UIForm;
using Rsn.Factor;

namespace Rsn
{
	/// <summary>
	/// Implements IDisposable so the connection and transaction opened in the constructor are
	/// released together by Dispose.
	/// </summary>
	public class CPricingFactor:IDisposable
	{
		/// <summary>
		/// Signature of SetParams handlers: they receive the adapter Update built for the table and
		/// the table itself, so they can add the insert, update and delete commands the adapter
		/// needs to write changed rows.
		/// </summary>
		public delegate void SetCommandParameters(OleDbDataAdapter da, DataTable dt);
		/// <summary>
		/// The trailing space lets a table name be appended directly, as SelectAllDA and Adapter
		/// do.
		/// </summary>
		const string SQL_SELECT_ALL = "SELECT * FROM " ;
		private StringCollection		m_FactorNames   = new StringCollection();
		private StringCollection m_JyokensCtgy = new StringCollection();
		private int m_citycode;

		/// <summary>
		/// Holds the adapter created by the latest Update call; exposed through UpdateDA.
		/// </summary>
		private OleDbDataAdapter		m_daUpdate		= null;//直近のUpdate用
		private OleDbConnection			m_con			= null;//DB接続
		private Rsn.UIForm.frmSetFactorCode	m_FacCodeForm	= null;//フォーム
		/// <summary>
		/// Invocation list behind the SetParams event; Update invokes it without a null check, so
		/// at least one handler must be attached before Update is called.
		/// </summary>
		private SetCommandParameters				cz				= null;//要因項目テーブルのパラメータセッター
		/// <summary>
		/// Set only when the constructor's mode is 1; otherwise it stays null and every helper that
		/// copies it onto a command assigns null.
		/// </summary>
		private OleDbTransaction m_txn = null;//トランザクションオブジェクト
		
		public Rsn.UIForm.frmSetFactorCode	FacCodeForm
		{
			get{return m_FacCodeForm;}
		}
		public OleDbDataAdapter UpdateDA
		{
			get{return m_daUpdate;}
		}
		/// <summary>
		/// Exposes the connection so callers can build their own commands; while a transaction is
		/// open, such commands must be given Tranxn before they run.
		/// </summary>
		public OleDbConnection EditCityConnection
		{
			get{return m_con;}
		}

		/// <summary>
		/// Builds the connection string for the city, opens the connection right away, and with
		/// mode 1 starts a ReadUncommitted transaction on it; any other mode leaves m_txn null,
		/// which makes Begin return null and Commit and Rollback do nothing.
		/// </summary>
		public CPricingFactor(int citycode,int mode)
		{
			if(m_con == null)
				m_con = new OleDbConnection(CRsnCommon.GetConStr(citycode,true));
			m_citycode = citycode;
			CanOpen(true);
			if(mode == 1)
			{
				m_txn = m_con.BeginTransaction(IsolationLevel.ReadUncommitted);
			}
		}
		/// <summary>
		/// Chains to the two-argument constructor with mode 1, so this form always starts a
		/// transaction; by the time the body runs the connection already exists and is open, so its
		/// own null check and CanOpen call change nothing.
		/// </summary>
		public CPricingFactor(int citycode):this(citycode,1)
		{
			if(m_con == null)
				m_con = new OleDbConnection(CRsnCommon.GetConStr(citycode,true));
			CanOpen(true);
		}
		

		#region パラメータセット
		/// <summary>
		/// パラメータをセットするため新規に作成が必要になった時はフォームを閉じるまで
		/// 同じ呼び出しリストを使用する。
		/// </summary>
		public event SetCommandParameters SetParams
		{
			add
			{
				cz += value;
			}
			remove
			{
				cz -= value;
			}
		}
		#endregion
		#region 接続
		/// <summary>
		/// Returns true only when the connection ends up open. With bOpen a closed connection is
		/// opened and an open failure propagates; without it a closed connection returns false.
		/// Other states such as connecting or broken also return false. The Fill and factor methods
		/// pass false, so they never reopen the connection.
		/// </summary>
		public bool CanOpen(bool bOpen)
		{
			bool Connect = false;
			switch(m_con.State)
			{
				case ConnectionState.Open:		Connect = true; break;
				case ConnectionState.Closed:	if(bOpen){try{
													m_con.Open();}
															catch{throw;}
															Connect = true;}break;
				default: Connect = (m_con.State == ConnectionState.Open)?true:false;
					break;
			}
			return Connect;
		}
		#endregion

		#region 要因項目の存在チェック
		/// <summary> 指定都市テーブルに要因項目系テーブルがあるか確認 </summary>
		/// <param name="citycode"></param>
		void CheckFactorTBL(int citycode)
		{
			// Lists the user tables of the city database and gathers the names the pattern
			// matches.
			DataTable dt = m_con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,new object[]{null,null,null,"TABLE"});
			ArrayList al = new ArrayList();
			foreach(DataRow r in dt.Rows)
			{
				if(Regex.IsMatch( r["TABLE_NAME"].ToString() , @"^001[要因|直接格差率]"))
					al.Add(r["TABLE_NAME"].ToString());
			}
			// Unless exactly four names matched, 001要因数値 is copied from the common database into
			// this city's file with SELECT INTO on its file path.
			if(al.Count != 4)
			{
				string connectionString = CRsnCommon.GetRsnConStr() ;
				OleDbConnection olcn = new OleDbConnection(connectionString);
				try
				{
					olcn.Open();
					string strsql = string.Format("SELECT 001要因数値.*  INTO [{0}].001要因数値  FROM  001要因数値", CRsnCommon.GetMDBPath(citycode));
					OleDbCommand cmd = new OleDbCommand(strsql,olcn);
					cmd.ExecuteNonQuery();
				}
				catch(Exception e)
				{
				}
			}
			DataTable dt_C =new DataTable();//都市テーブル用の値保存テーブル
			// Reads M_ROSEN whole through a TableDirect command, then reads its column schema with
			// a SchemaOnly reader.
			OleDbDataAdapter adp = new OleDbDataAdapter(m_con.CreateCommand());
			using(adp){
				adp.SelectCommand.CommandText = "M_ROSEN";
				adp.SelectCommand.CommandType = CommandType.TableDirect;
				adp.Fill(dt_C);
				OleDbDataReader reader = adp.SelectCommand.ExecuteReader(CommandBehavior.SchemaOnly);
				DataTable dtXS = reader.GetSchemaTable();
				reader.Close();
				for(int i=0;i<dtXS.Rows.Count;i++)
				{
					DataRow drX = dtXS.Rows[i];
				}
			}
		}
		#endregion
		#region トランザクション
		//トランザクションオブジェクトを返す
		public OleDbTransaction Tranxn
		{
			get{return m_txn;}
		}
		/// <summary>新規トランザクションを起動する</summary>
		/// <returns></returns>
		public OleDbTransaction Begin()
		{
			// Starts a nested transaction under m_txn and returns it; m_txn itself stays the one
			// Commit and Rollback act on.
			if(m_txn != null)
				return m_txn.Begin();
			return null;
		}
		/// <summary> トランザクションを終了する </summary>
		public void Commit()
		{
			// Commit and Rollback both do nothing when the object was built with a mode other than
			// 1.
			if(m_txn != null)
			{
				m_txn.Commit();
			}
		}
		/// <summary> ロールバックする </summary>
		public void Rollback()
		{
			if(m_txn != null)
			{
				m_txn.Rollback();
			}
		}
		/// <summary> オブジェクトに現在のトランザクションを引き渡す </summary>
		/// <param name="cmd"></param>
		public void SetTranxnToCommand(OleDbCommand cmd)
		{
			// Assigns even when m_txn is null, which clears any transaction the command had.
			cmd.Transaction = m_txn;
		}
		/// <summary> オブジェクトに現在のトランザクションを引き渡す </summary>
		/// <param name="da"></param>
		public void SetTranxnToCommand(OleDbDataAdapter da)
		{
			// Only commands already present on the adapter get the transaction, so call this after
			// the insert, update and delete commands are set.
			if(da.SelectCommand != null)
				da.SelectCommand.Transaction = m_txn;
			if(da.InsertCommand != null)
				da.InsertCommand.Transaction = m_txn;
			if(da.UpdateCommand != null)
				da.UpdateCommand.Transaction = m_txn;
			if(da.DeleteCommand != null)
				da.DeleteCommand.Transaction = m_txn;
		}
		#endregion
		public OleDbCommand CreateCommand(string sql)
		{
			// The command is bound to this connection and the current transaction, so its work is
			// kept or dropped with that transaction.
			return new OleDbCommand(sql,m_con,m_txn);
		}
		#region 要因項目なしの場合の新規項目の追加
		/// <summary> PRIMARY KEYを持たない要因項目テーブルのALTERコマンド   add が文字列の先頭のとき
		/// 
		///     列の追加    ALTER TABLE＿ < tablename >＿COLUMN < column > CHAR(字数) CONSTRAINT＿pkey＿PRIMARY＿KEY
		///		    列の削除	ALTER TABLE＿ < tablename >＿DROP＿COLUMN < column > 
		///         項目追加
		///	   ALTER TABLE T_関数マトリクス ADD CONSTRAINT pkey PRIMARY KEY( 状況類似番号, 要因項目番号)
		/// 
		/// </summary>
		/// <param name="TBLName"></param>
		/// <param name="alterDetail"></param>
		public void CheckPrimaryKey(string TBLName, string alterDetail)
		{
			// Index schema restricted by table name (fifth restriction); a single index marked
			// PRIMARY_KEY means the table already has a key and nothing is altered.
			DataTable dt = m_con.GetOleDbSchemaTable
				(OleDbSchemaGuid.Indexes, new object[]{null, null, null, null , TBLName});
			foreach(DataRow r in dt.Rows)
			{
				if(Convert.ToBoolean(r["PRIMARY_KEY"]))
					return;
			}
			// The "add" test is a case-insensitive search anywhere in alterDetail, so "Add" also
			// selects the ADD CONSTRAINT form on column コード.
			string	strCommand = "ALTER TABLE " + TBLName ;
			if(alterDetail == null)
				strCommand += "COLUMN コード CHAR(2) CONSTRAINT pkey PRIMARY KEY" ;
			else if(Regex.IsMatch(alterDetail,"add",RegexOptions.IgnoreCase))
				strCommand += " ADD CONSTRAINT pkey PRIMARY KEY(コード)";
			// Runs through CreateCommand, so the ALTER executes inside m_txn.
			OleDbCommand cmd = CreateCommand(strCommand);
			using(cmd)
				cmd.ExecuteNonQuery();
		}
		/// <summary> PRIMARY KEYを持たない要因項目テーブルのALTERコマンド  add が文字列の先頭のとき
		/// 
		///     列の追加    ALTER TABLE＿ < tablename >＿COLUMN < column > CHAR(字数) CONSTRAINT＿pkey＿PRIMARY＿KEY
		///		    列の削除	ALTER TABLE＿ < tablename >＿DROP＿COLUMN < column > 
		/// </summary>
		/// <param name="type"></param>
		/// <param name="TBLName"></param>
		public void CheckPrimaryKey(EFactorType type,string TBLName)
		{
			// Only MtrxCode, MtrxNmbr and DrctDiff tables get a primary key added on コード; every
			// other type leaves the table unchanged.
			switch(type)
			{
				case EFactorType.MtrxCode:
				case EFactorType.MtrxNmbr:
				case EFactorType.DrctDiff:
					CheckPrimaryKey(TBLName,"add");
					break;
				default:
					return;
			}
		}
		#endregion

		public OleDbDataAdapter SelectAllDA(string tablename)
		{
			// Tables whose name contains 要因計算 come back sorted by 近接性下限. The adapter carries no
			// transaction, so callers set one if needed, as Fill does.
			string sql = SQL_SELECT_ALL + tablename;
			if(Regex.IsMatch(tablename,"要因計算"))
				sql += " Order by 近接性下限";
			OleDbDataAdapter da = new OleDbDataAdapter(sql,m_con);
			return da;
		}
		public OleDbDataAdapter Adapter(string TBLName)
		{
			// Unlike SelectAllDA, no ordering is added, and the select command is bound to the
			// current transaction.
			OleDbDataAdapter da = new OleDbDataAdapter(SQL_SELECT_ALL + TBLName, m_con);
			da.SelectCommand.Transaction = m_txn;
			return da;
		}
		public int Update(DataTable dt)
		{
			int count = 0;
			// The table name doubles as the source table name, so dt.TableName must match a
			// database table. Handlers in cz get the adapter before Update so they can build its
			// write commands; the result is the row count the adapter reports as changed.
			m_daUpdate = SelectAllDA(dt.TableName);
					
			using(m_daUpdate)
			{
				cz(m_daUpdate,dt);
				count = m_daUpdate.Update(dt);
			}
			return count;
		}
		public int Fill(OleDbCommand SelectCommand,DataTable dt)
		{
			// Returns 0 without reading when the connection is not open; otherwise the given
			// command runs inside the current transaction and its rows go into dt.
			if(!CanOpen(false))
				return 0;
			int count = 0;
			using(OleDbDataAdapter da = new OleDbDataAdapter(SelectCommand))
			{
				da.SelectCommand.Transaction = m_txn;
				count = da.Fill(dt);
			}
			return count;
		}
		/// <summary> FillSchemaとFillを同時にする</summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public int Fill(DataTable dt)
		{
			if(!CanOpen(false))
				return 0;
			int count = 0;
			using(OleDbDataAdapter da = SelectAllDA(dt.TableName))
			{
				da.SelectCommand.Transaction = m_txn;
				// FillSchema with SchemaType.Source first gives dt the source columns and key, so
				// Fill then merges rows by key instead of only appending.
				da.FillSchema(dt,SchemaType.Source);
				count = da.Fill(dt);
			}
			return count;
		}
		public int Fill(DataTable dt,string sql)
		{
			if(!CanOpen(false))
				return 0;
			int count = 0;
			// The SQL text is run exactly as the caller built it.
			using(OleDbDataAdapter da = new OleDbDataAdapter(sql,m_con))
			{
				da.SelectCommand.Transaction = m_txn;
				count = da.Fill(dt);
			}
			return count;
		}

		#region　要因値の追加削除
		///<summary> 追加に成功すれば true </summary>
		public bool AddFactor(string JkoNo, CRsnFactorBase fcmn)
		{
			// Returns false without changes when the connection is not open; otherwise true once
			// every insert has run, including when the group has no EL rows and nothing is
			// inserted.
			if(!CanOpen(false))
				return false;
			OleDbCommand cmd = m_con.CreateCommand();
			using(cmd)
			{
				#region 同じ状況類似データの路線価一覧を取得する
				string strsql = 
					"SELECT EL FROM " +
					M_ROSEN.TABLE_NAME	+ 
					" WHERE " +
                      M_ROSEN.状況類似番号 + 
					" = ?";
				cmd.CommandText = strsql;
				cmd.Transaction = m_txn;
				cmd.Parameters.AddWithValue(M_ROSEN.状況類似番号, JkoNo ?? string.Empty);
				OleDbDataReader reader = cmd.ExecuteReader();
				// The EL values are collected and the reader closed first because the same command
				// and connection run the inserts afterwards.
				ArrayList al = new ArrayList();
				while(reader.Read()){
					if(!reader.IsDBNull(0))
						al.Add(reader.GetString(0));
				}
				reader.Close();
				#endregion 
				cmd.Parameters.Clear();
				cmd.CommandText = "INSERT INTO M_要因( "  
					+ M_要因.EL                         + "," 
					+ M_要因.要因項目CODE               + "," 
					+ M_要因.要因項目TableNo            + "," 
					+ M_要因.要因条件名称               + "," 
					+ M_要因.要因条件項目               + "," 
					+ M_要因.要因条件項目CODE           + "," 
					+ M_要因.状況類似番号      	  								+ ") " +
					" VALUES ( "
					+ " ? , "
					+ "?, "
					+ "?,"
					+ "?,"
					+ "?,"
					+ "?,"
					+ "? )";
				// OleDb binds ? markers by position, so parameters are added in column order; the
				// EL parameter must stay first because the loop below replaces only Parameters[0].
				cmd.Parameters.Add(M_要因.EL, OleDbType.Char,256,M_要因.EL);
				// The factor type becomes a two-digit code, e.g. type value 3 gives "03".
				cmd.Parameters.AddWithValue(M_要因.要因項目CODE, string.Format("{0:D2}",(int)fcmn.FType));
				cmd.Parameters.AddWithValue(M_要因.要因項目TableNo, string.Format("{0}",fcmn.CodeNo));
				cmd.Parameters.AddWithValue(M_要因.要因条件名称, string.Format("{0}",fcmn.FactorName));
				cmd.Parameters.AddWithValue(M_要因.要因条件項目, string.Format("{0}",fcmn.Category));
				cmd.Parameters.AddWithValue(M_要因.要因条件項目CODE, string.Format("{0}",fcmn.CategoryCode));
				cmd.Parameters.AddWithValue(M_要因.状況類似番号, string.Format("{0}",JkoNo));
				try
				{
					// One row per EL: with three EL values in the group, three rows differing only
					// in EL are inserted. A failure stops the loop and is rethrown with a message;
					// rows already inserted are not removed here.
					foreach(string ELNo in al)
					{
						cmd.Parameters[0].Value = ELNo;
						cmd.ExecuteNonQuery();
					}
				}
				catch(Exception ex)
				{
					throw new Exception("追加処理に失敗しました。価格形成要因は保存できません。",ex);
				}
			}
			return true;
		}
		public void RemoveFactor(string JkoNo, CRsnFactorBase fcmn)
		{
			// Mirrors AddFactor: the delete must match all seven columns, so only rows written
			// with the same factor values and group number are removed.
			if(!CanOpen(false))
				return ;
			OleDbCommand cmd = m_con.CreateCommand();
			using(cmd)
			{
				//同じ状況類似データの路線価一覧を取得する
				string strsql =	"SELECT EL FROM " + M_ROSEN.TABLE_NAME	+ 
					" WHERE " +M_ROSEN.状況類似番号 + 
					" = ?";
				cmd.CommandText = strsql;
				cmd.Transaction = m_txn;
				cmd.Parameters.AddWithValue(M_ROSEN.状況類似番号, JkoNo ?? string.Empty);
				OleDbDataReader reader = cmd.ExecuteReader();
				ArrayList al = new ArrayList();
				while(reader.Read())
				{
					if(!reader.IsDBNull(0))
						al.Add(reader.GetString(0));
				}
				reader.Close();
							
				cmd.Parameters.Clear();
				cmd.CommandText =	"DELETE FROM M_要因 WHERE "  
					+ M_要因.EL                         + " = ? AND "
					+ M_要因.要因項目CODE				+ " = ? AND "
					+ M_要因.要因項目TableNo            + " = ?  AND "
					+ M_要因.要因条件名称               + " = ? AND "
					+ M_要因.要因条件項目               + " = ? AND "
					+ M_要因.要因条件項目CODE           + " = ? AND "
					+ M_要因.状況類似番号				+ " = ? ";
				cmd.Parameters.Add(M_要因.EL, OleDbType.Char,256,M_要因.EL);
				cmd.Parameters.AddWithValue(M_要因.要因項目CODE, string.Format("{0:D2}",(int)fcmn.FType));
				cmd.Parameters.AddWithValue(M_要因.要因項目TableNo, string.Format("{0}",fcmn.CodeNo));
				cmd.Parameters.AddWithValue(M_要因.要因条件名称, string.Format("{0}",fcmn.FactorName));
				cmd.Parameters.AddWithValue(M_要因.要因条件項目, string.Format("{0}",fcmn.Category));
				cmd.Parameters.AddWithValue(M_要因.要因条件項目CODE, string.Format("{0}",fcmn.CategoryCode));
				cmd.Parameters.AddWithValue(M_要因.状況類似番号, string.Format("{0}",JkoNo));
				try
				{
					foreach(string ELNo in al)
					{
						cmd.Parameters[0].Value = ELNo;
						cmd.ExecuteNonQuery();
					}
				}
				catch(Exception ex)
				{
					throw new Exception("削除処理に失敗しました。価格形成要因は削除できません。",ex);
				}
				// The confirmation shows whenever the loop finishes without error, even when no
				// row matched.
				MessageBox.Show("削除しました。","シミュレーションプログラム",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}
		/// <param name="LinkCode"></param>
		/// <param name="TypeID">要因項目種別番号</param>
		/// <returns></returns>
		public DataTable GetAssociateFactorList (string LinkCode, int TypeID)
		{
			// Formats the type as two digits, e.g. 4 becomes "04", before passing it on.
			return	GetAssociateFactorList
				( LinkCode , string.Format("{0:D2}",TypeID));
		}
		public DataTable GetAssociateFactorList (string LinkCode, string TypeID)
		{
			string strsql = string.Format(
				"SELECT * FROM M_要因  WHERE "
				+M_要因.EL+ " = '{0}' AND "+M_要因.要因項目CODE+" = '{1}'",
				LinkCode , TypeID);
			return null;
		}
		///<summary> return null when Failure of method</summary>
		public DataTable GetAssociateFactorList (string LinkCode, EFactorType type)
		{
			// The enum is converted to its int value and goes through the two-digit formatting
			// overload.
			return	GetAssociateFactorList ( LinkCode ,(int)type );
		}
		#endregion
		#region 要因項目カテゴリー
		/// <summary> 数値指標テーブル名から、カテゴリコードを逆算する</summary>
		/// <returns>インデックスコードで返却する</returns>
		public string GetIndexCodeFromCtgry(string ctgry)
		{
			// Maps a category name to its two-digit code, e.g. 環境条件 gives "03"; an unknown name
			// returns null.
			string strRslt = null;
			switch(ctgry)
			{
				case "街路条件": strRslt = "01"; break;
				case "交通・接近条件": strRslt = "02"; break;
				case "環境条件": strRslt = "03"; break;
				case "行政条件": strRslt = "04"; break;
				case "その他条件": strRslt = "05"; break;
				default: break;
			}
			return strRslt;
		}
		public static string GetCtgyFromCtgryIndex(int CtgryCode)
		{
			// Inverse of GetIndexCodeFromCtgry on the numeric value, e.g. 3 gives 環境条件; values
			// outside 1 to 5 return null.
			string rslt = null;
			switch(CtgryCode)
			{
				case 1: rslt =  "街路条件"; break;
				case 2: rslt =  "交通・接近条件"; break;
				case 3: rslt =  "環境条件"; break;
				case 4: rslt =  "行政条件"; break;
				case 5: rslt =  "その他条件"; break;
				default: break;
			}
			return rslt;
		}
		#endregion
		
		#region デバッグ用
		public static void DebugPrintOleDbParams(OleDbCommand cmd)
		{
			int n = 0;
			foreach(object o in cmd.Parameters)
			{
				OleDbParameter p = (OleDbParameter)o;
				n++;
			}
		}
		/// <summary> 路線マスタより、新しい路線価のデータが入っている派生調整行を
		/// 更新対象としてUPDATE文を作成する。</summary>
		public void ApplyNewRsnPrice()
		{
			
			// Nothing happens unless the user answers Yes.
			if(MessageBox.Show("新路線価を路線価に反映します。よろしいですか？\n(新路線価が未入力のデータは反映されません。)",
				"シミュレーションプログラム",
				MessageBoxButtons.YesNo,MessageBoxIcon.Question)
				!= DialogResult.Yes){
				return;
			}
			int aff = 0;
			// Copies 新路線価 into 路線価格 for every M_ROSEN row whose 新路線価 is set.
			string strUpdate = 
			
				"UPDATE M_ROSEN SET " + M_ROSEN.路線価格 + " = " + M_ROSEN.新路線価 +  " " +
				"WHERE " + M_ROSEN.EL + " IN " +
				"(SELECT " + M_ROSEN.EL + " FROM " + M_ROSEN.TABLE_NAME + " WHERE " + M_ROSEN.新路線価 +" IS NOT NULL)";
			
			using(OleDbCommand cmd = m_con.CreateCommand())
			{
				cmd.Transaction = m_txn;
				// Reads the current and new price of those rows first to decide whether the update
				// would change anything.
				cmd.CommandText = "SELECT " + M_ROSEN.路線価格 + ", " + M_ROSEN.新路線価 +  " FROM " + 
					M_ROSEN.TABLE_NAME + " WHERE " + 
					M_ROSEN.新路線価 +" IS NOT NULL";
				OleDbDataReader reader = null;
				ArrayList items = new ArrayList();
				try
				{
					reader = cmd.ExecuteReader();
					while(reader.Read())
					{
						object [] obj = new object[2];
						for(int i = 0;i < obj.Length;i++)
						{
							// A DB null leaves the slot null, which the check below treats as a
							// difference.
							if(!reader.IsDBNull(i))
								obj[i] = reader[i];
						}
						items.Add(obj);
					}
				}
				finally{reader.Close();}
				bool hit = true;
				// hit stays true only if every pair is equal as integers. Pairs (100,100) and
				// (200,210) give false and the update runs; (100,100) alone gives true and the
				// no-data message shows. With no rows at all hit also stays true.
				foreach(object[] obj in items)
				{
					if(obj[0] == null || obj[1] == null)
						hit = false;
					else 
					{
						hit &= (Convert.ToInt32(obj[0]) == Convert.ToInt32(obj[1]));
					}
				}
				if(hit == false)
				{
					cmd.CommandText = strUpdate;
					aff = cmd.ExecuteNonQuery();
				}
				else
				{
					MessageBox.Show("更新するデータはありません。","シミュレーションプログラム",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			// The done message appears only when the update touched at least one row.
			if(0 < aff)
			{
				MessageBox.Show("更新しました。","シミュレーションプログラム",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}
		#endregion
		/// <summary> 
		/// 都市マスターからジャンプしたフォームのEL値を用いて
		/// 該当状況、路線価のみを時点修正、派生調整率反映する
		/// SQLは別途実行する、
		/// </summary>
		private void CalcNewPriceInJko(OleDbCommand cmd,string RijNo,CRsnCommon cmn,Rsn.UIForm.frmMain main)
		{
			// Works on whatever connection cmd belongs to; the public callers pass a command from
			// their own second connection, while the factor table is read, and SetRateOfGaps is
			// given m_txn, from this object's connection.
			OleDbDataReader dr = null;
			CCalcExecutor cmle = new CCalcExecutor(cmn);
			// M_要因 is loaded again on every call, so a run over many groups reads it once per
			// group.
			cmle.FactorDataTable = GetFactorDataTable();
			ArrayList al = new ArrayList();
			cmd.Parameters.Clear();
			cmd.CommandText = "SELECT EL,路線価格,主要街路FLG,総合調整格差率 FROM M_ROSEN Where 状況類似番号 = ?";
			cmd.Parameters.AddWithValue("状況類似番号", RijNo ?? string.Empty);
			try
			{
				dr = cmd.ExecuteReader();
				//リーダに格下げする前に値を格納しておく
				while(dr.Read())
				{
					object [] obj = new object[dr.FieldCount];
					dr.GetValues(obj);
					al.Add(obj);
				}
			}
			finally
			{
				dr.Close();
			}
			try
			{
				// Columns by position: obj[0] is EL and obj[3] is 総合調整格差率.
				double dRslt,gap,mainGap = 0;
				string message;
				int aff;
				int allcnt = al.Count, cnt = 0;
				foreach(object [] obj in al)
				{
					// Cleared per row so gaps from the previous EL are not written for the next
					// one.
					cmle.RateOfGaps.Clear();
					//計算対象EL値を引き渡して、
					//道路補正 >> 地積 >> 間口 >> 奥行きｘｘｘに渡す格差率一覧を取得する。
					if(cmle.SetRateOfGaps(obj[0].ToString(),out message,m_txn) == false)
					{
						// A failure to build the gap list stops the whole group, leaving the
						// remaining EL rows without a new price.
						break;
					}
					string outMSG;
					cmle.SetBaseSelected(RijNo,out outMSG);
					// A null 総合調整格差率 is treated as 0.
					if(obj[3] != System.DBNull.Value)
						mainGap = Convert.ToDouble(obj[3]);
					else
						mainGap = 0;
						 cnt ++;
					UpdateMainMessage(main,"新路線価計算中…　路線価線データ" + allcnt + "件中" + cnt + "件" );
					cmle.CalcNewPrice(mainGap,out dRslt,out gap,out message);
					// When both price and gap come back 0 nothing is written, so the row keeps its
					// previous 新路線価 and gap rates.
					if(dRslt != 0 || gap != 0)
					{
						// UpdateNewPrice and UpdateRateOfGaps each reset cmd's text and
						// parameters, so they can share it in sequence.
						UpdateNewPrice(cmd,gap,dRslt,mainGap,obj[0].ToString());
						UpdateRateOfGaps(cmd,cmle.RateOfGaps);
					}						
				}
			}
			catch(Exception e)
			{
				// Errors are shown to the user and not rethrown, so CalcNewPriceInMuni moves on to
				// the next group.
				CRsnCommon.ShowErrMessage(e);
			}
		}
		private void UpdateMainMessage(Rsn.UIForm.frmMain main, string msg)
		{
			// Invalidate followed by Update repaints the label at once, so progress shows while
			// the loop holds the UI thread.
			main.MainTextCntl.Text = msg;
			main.MainTextCntl.Invalidate();
			main.MainTextCntl.Update();
		}

		public void CalcNewPriceInJko(string linkcode,CRsnCommon cmn,Rsn.UIForm.frmMain main)
		{
			// Uses its own connection without a transaction, separate from m_con.
			OleDbConnection con = new OleDbConnection(CRsnCommon.GetConStr(m_citycode,true));

			con.Open();
			using( OleDbCommand cmd = con.CreateCommand())
			{
				string sql = "SELECT JkoNo FROM M_RUIJI Where ";
				sql += "EL = ?";
				cmd.CommandText = sql;
				cmd.Parameters.AddWithValue("EL", linkcode ?? string.Empty);

				string rijNo = null;
				// No M_RUIJI row for the EL gives null, which the private overload turns into an
				// empty-string match.
				rijNo = (string)cmd.ExecuteScalar();
				CalcNewPriceInJko(cmd,rijNo,cmn,main);
			}
			con.Close();
		}
		
		/// <summary> 都市マスターの初期化前に
		/// 都市マスターに登録されている小ブロック別の状況類似データで
		/// 時点修正・派生調整がされた路線価を計算しておく
		/// </summary>
		public void CalcNewPriceInMuni(CRsnCommon cmn,Rsn.UIForm.frmMain main)
		{
			if(MessageBox.Show("計算処理に時間がかかります。\n実行しますか？","シミュレーションプログラム",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
				return;
			OleDbConnection con = new OleDbConnection(CRsnCommon.GetConStr(m_citycode,true));
			StringCollection strc = new StringCollection();
			con.Open();
			using( OleDbCommand cmd = con.CreateCommand())
			{
				cmd.CommandText = "SELECT Count(*) FROM M_RUIJI";
				int rijirowcnt= (int)cmd.ExecuteScalar();
				// An empty M_RUIJI ends the run with a message before any calculation.
				if(rijirowcnt == 0)
				{
					MessageBox.Show("算出可能なデータがありません。","シミュレーションプログラム",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
				cmd.CommandText = "SELECT JkoNo FROM M_RUIJI";
				OleDbDataReader reader = null;
				try
				{
					// All group numbers are read into strc and the reader closed before the loop,
					// because the same command then runs every group's queries and updates.
					reader = cmd.ExecuteReader();
					UpdateMainMessage(main,"全データを取得中・・・");
					while(reader.Read())
					{
						if(!reader.IsDBNull(0))
							strc.Add(reader.GetString(0));
					}
				}
				finally
				{
					reader.Close();
				}
				int ALLCNT = strc.Count;
				int CNT = 0;
				foreach(string rij in strc)
				{
					CNT ++;
					// Progress shows as count over total, e.g. 3/10; the private overload then
					// overwrites it with its per-row progress.
					UpdateMainMessage(main,"新路線価計算中…　状況類似地域データ" +CNT +"/"+ALLCNT);
					CalcNewPriceInJko(cmd,rij,cmn,main);
				}
			}
			MessageBox.Show("終了しました。","シミュレーションプログラム",MessageBoxButtons.OK,MessageBoxIcon.Information);
			UpdateMainMessage(main,"");
			con.Close();
		}
		public DSFactor.M_要因DataTable GetFactorDataTable()
		{
			// Fills a fresh typed table through Fill(DataTable), so the table's name selects M_要因
			// and its schema comes from the source.
			DSFactor dsfactor = new DSFactor();
			Fill(dsfactor.M_要因);
			return dsfactor.M_要因;
		}
		public void UpdateRateOfGaps(OleDbCommand cmd,CRateOfGaps Gaps)
		{
			string strLower;
			// Parameters are positional and follow the ? order: code, value, rate, EL, two-digit
			// type code, table number.
			strLower =	"UPDATE M_要因 SET "
				+ "価格形成要因CODE = ?," 
				+ "価格形成要因値 = ?," 
				+ "格差率 = ? ";
			strLower +="WHERE "+M_要因.EL+" = ? AND "+M_要因.要因項目CODE+" = ? AND "+M_要因.要因項目TableNo+
				" = ?";
			cmd.CommandText = strLower;
			// Sizes follow that order; index 2 gets size 0 because it is switched to Double below.
			int[] Sizes = new int[]{50,50,0,32,50,3};

			cmd.Parameters.Clear();
			for(int i = 0;i < 6;i++)
			{
				cmd.Parameters.Add(new OleDbParameter());
				cmd.Parameters[i].OleDbType = OleDbType.WChar;
				cmd.Parameters[i].Size = Sizes[i];
			}
			cmd.Parameters[2].OleDbType = OleDbType.Double;
			foreach(CRateOfGap gap in Gaps)
			{
				// Gaps with neither a value nor a code are skipped. When only the code is missing,
				// the value is copied into the gap's FactorCode, e.g. value "12" writes "12" to
				// both columns.
				if(gap.FactorValue != null|| gap.FactorCode != null)
				{
					if(gap.FactorCode == null)
						gap.FactorCode = gap.FactorValue;
					cmd.Parameters[0].Value = gap.FactorCode;//価格形成要因CODEにFactorCodeの値
					cmd.Parameters[1].Value = gap.FactorValue;//価格形成要因値にFactorValueの値
					cmd.Parameters[2].Value = gap.RateOfGap;
					cmd.Parameters[3].Value = gap.EL;
					cmd.Parameters[4].Value 
						= string.Format("{0:D2}", (int)gap.Factor.BaseInfo.FType);
					cmd.Parameters[5].Value = gap.Factor.BaseInfo.CodeNo;
					// Rows are matched by EL, two-digit type code and table number, the same keys
					// AddFactor writes for a factor and EL.
					cmd.ExecuteNonQuery();
				}
			}
		}
		public void UpdateNewPrice(OleDbCommand cmd,double AllGap,double NewPrice,double EditGap,string linkcode)
		{
			// Parameter order follows the ? markers: 総括格差率, 新路線価, 総合調整格差率, then EL.
			cmd.CommandText =	"UPDATE M_ROSEN SET "
				+ M_ROSEN.総括格差率 + " = ?,"
				+ M_ROSEN.新路線価 + " = ?,"
				+ M_ROSEN.総合調整格差率 + " = ? ";
			string strLower = "WHERE " +M_ROSEN.EL+ " = ?";
			cmd.CommandText += strLower;

			int[] Sizes = new int[]{0,0,0,0,31};
			cmd.Parameters.Clear();
			for(int i = 0;i < 4;i++)
			{
				cmd.Parameters.Add(new OleDbParameter());
				cmd.Parameters[i].OleDbType = OleDbType.Double;
				cmd.Parameters[i].Size = Sizes[i];
			}
			cmd.Parameters[3].OleDbType = OleDbType.WChar;
			cmd.CommandText = cmd.CommandText;
			cmd.Parameters[0].Value = AllGap;
			// A zero price is stored as DB null; any other is truncated to int, e.g. 12345.7
			// becomes 12345.
			if(NewPrice == 0)
				cmd.Parameters[1].Value = DBNull.Value;
			else
				cmd.Parameters[1].Value = (int)NewPrice;
			cmd.Parameters[2].Value = EditGap;
			cmd.Parameters[3].Value = linkcode;
			cmd.ExecuteNonQuery();
		}
		#region IDisposable メンバ

		public void Dispose()
		{
			// The transaction is released before the connection that owns it.
			if(m_txn != null)
				m_txn.Dispose();
			if(m_con != null)
				m_con.Dispose();
		}
		#endregion

		#region 要因項目種別コード
		/// <summary>
		/// Two-digit type codes in the same form the D2 formatting of factor types produces
		/// elsewhere in this class.
		/// </summary>
		public abstract class R_要因項目
		{
			public const string 要因コード = "01";
			public const string 要因数値	= "02";
			public const string 要因計算  = "03";
			public const string 直接格差率  = "04";
		}

		#endregion
	}
}
