/*
 * Builds Jet OLE DB connection strings and file paths for the application's Access databases, and
 * runs SQL against them. Per-city paths start at the static AttMdbPath, then add a two-digit
 * folder taken from the city code's thousands. RsnK.MDB and the ERRLOG folder sit under the
 * executable's startup directory. Each query helper opens its own connection and closes it before
 * returning. CommdExecuteNonQuery returns false on failure. GetDataTable returns null when a query
 * fails but rethrows when the connection cannot open, and GetPassWord lets every error propagate.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;

namespace UnInstallAttr
{
	/// <summary>
	/// DBCommon の概要の説明です。
	/// </summary>
	public class DBCommon
	{
		public DBCommon()
		{
			// Startup directory of the running executable; it is the base for RsnK.MDB and the
			// ERRLOG folder.
			m_BasePath = Application.StartupPath;
		}

		//*定数宣言***************************************************************
		public const string ATT_MDB				= "AttMdb";

		/// <summary>
		/// Prefix for every connection string built here; a database file path is appended directly
		/// after "Data Source=".
		/// </summary>
		public const string MDB_PROVIDER		= "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=";
		public const string DAMMY_MDB			= "Dammy.mdb";
        public const string ERRLOG_DIR          = "ERRLOG";    
		private	string	m_BasePath;

		/// <summary>
		/// Shared by all instances and read by GetAttrPath, so it must be assigned before any
		/// per-city path is built.
		/// </summary>
		public static string AttMdbPath;
		public static string MapViewTBL;
		public static string MapViewIdentity;

		//*メソッド*************************************************************

		//->GetRsnKConStr
		//--------------------------------------
		// param  : none
		// return : RsnKmdbへのコネクションストリング
		// comment: none
		//--------------------------------------
		public string GetRsnKConStr()
		{
			return (MDB_PROVIDER + m_BasePath + System.IO.Path.DirectorySeparatorChar + "RsnK.MDB");
		}
		
		//->GetULayerConStr
		//--------------------------------------
		// param  : none
		// return : 各市区町村データディレクトリにある、ULayermdbへのコネクションストリング
		// comment: none
		//--------------------------------------
		public string GetULayerConStr(int CityCode)
		{
			GetULayerPath(CityCode);
			return (MDB_PROVIDER + GetULayerPath(CityCode));
		}
		public string GetULayerMapTmpPath(int CityCode)
		{
			return (GetAttrPath(CityCode) + System.IO.Path.DirectorySeparatorChar + "MapTemp");
		}

		//->GetULayerPath
		public string GetULayerPath(int CityCode)
		{
			// For CityCode 13101, 13101/1000 = 13, so the folder and the file prefix are both
			// "13": AttMdbPath\13\13ULayer.mdb.
			return( GetAttrPath(CityCode)+System.IO.Path.DirectorySeparatorChar+(CityCode/1000).ToString("00")+"ULayer.mdb");
		}

		//->DeleteCityData
		public bool DeleteCityData(int CityCode)
		{
			//市区町村 mdb *******************************************************
			string mdbPath = GetAttrPath(CityCode)+System.IO.Path.DirectorySeparatorChar+CityCode.ToString("00000") + ".mdb";
			// File.Delete is not inside the try, so an error deleting the database file
			// propagates. Only the folder removal is shielded, and otherwise the method returns
			// true.
			if(File.Exists(mdbPath))
			{
				File.Delete(mdbPath);
			}
		    //市区町村 dir ******************************************************* 
			string dirPath = GetAttrPath(CityCode)+System.IO.Path.DirectorySeparatorChar+CityCode.ToString("00000");
            try
            {
                if (Directory.Exists(dirPath))
                {
                    Directory.Delete(dirPath, true);
                }
            }
            catch(Exception)
            {
                //フォルダの削除に失敗していた場合救済できないので失敗としない
            }
			return(true);
		}

		/// <summary>
		/// 都市地図格納用mdbのコネクションストリング取得
		/// </summary>
		/// <param name="CityCode">都市地図の市区町村コード</param>
		/// <returns>都市地図格納用mdbのコネクションストリング</returns>
		public string GetCityMdbConStr(int CityCode)
		{
			return (MDB_PROVIDER + GetCityMdbPath(CityCode));
		}
		/// <summary>
		/// 都市地図格納用mdbのパス取得
		/// </summary>
		/// <param name="CityCode">都市地図の市区町村コード</param>
		/// <returns>都市地図格納用mdbのパス取得</returns>
		public string GetCityMdbPath(int CityCode)
		{
			// Five-digit padding keeps small codes aligned: 1101 gives folder "01" and file
			// 01101.MDB.
			return (GetAttrPath(CityCode) + System.IO.Path.DirectorySeparatorChar + CityCode.ToString("00000") + ".MDB");
		}

		/// <summary>
		/// データmdbのconStirngの取得
		/// </summary>
		/// <param name="mdb">mdbのパス</param>
		public string GetCatMdb_Provider(string mdb)
		{
			return(MDB_PROVIDER + mdb);
		}
		/// <summary>
		/// Copies filename over Dammy.mdb in the same folder, replacing any earlier copy, and
		/// returns the copy's path. An empty string means the source did not exist or the copy is
		/// missing afterwards.
		/// </summary>
		public string DamyMdbCopy(string filename)
		{
			string DirPath  = System.IO.Path.GetDirectoryName(filename);
			string DamyMdb = System.IO.Path.Combine(DirPath,DAMMY_MDB);
			if( System.IO.File.Exists(filename) == false)
			{
				return "";
			}
			System.IO.File.Copy( filename, DamyMdb, true );
			if( System.IO.File.Exists(DamyMdb))
			{
				 return(DamyMdb);
			}
			return "";
		}
        public string GetErrLogPath()
        {
            string ErrLogPath;
            ErrLogPath = m_BasePath + System.IO.Path.DirectorySeparatorChar + ERRLOG_DIR;
            // Creates the ERRLOG folder on first use, so callers can create a log file in it
            // directly.
            if (!Directory.Exists(ErrLogPath))
            {
                Directory.CreateDirectory(ErrLogPath);
            }
            return (ErrLogPath);
        }
		public string GetAttrPath(int CityCode)
		{
			// Integer division drops the last three digits, so every code from 13000 to 13999
			// shares folder "13".
			return (AttMdbPath + System.IO.Path.DirectorySeparatorChar + (CityCode/1000).ToString("00"));
		}

		
		/// <summary>
		/// パスワードの取得
		/// </summary>
		public string GetPassWord()
		{
			OleDbConnection cnOle;
			OleDbCommand cmd;
			OleDbDataReader dr;
			string sql;

			string Ret = "";
			//レセKmdb
			string RsnKmdb = GetRsnKConStr();
			//接続
			cnOle = new OleDbConnection(RsnKmdb);
			// Open is outside the try, so a failure to open propagates to the caller.
			cnOle.Open();

			cmd	= cnOle.CreateCommand();
			try 
			{
				sql = "SELECT * FROM S_PassWord";
				cmd.CommandText = sql;
				dr = cmd.ExecuteReader();
				try 
				{
					// Only the first row is read; if there are no rows, the result stays an empty
					// string.
					if (dr.Read())
					{
						Ret = (string)dr["PassWord"];
					}
				} 
				finally 
				{
					dr.Close();
				}
			} 
			finally 
			{
				cmd.Dispose();
				cnOle.Close();
				cnOle.Dispose();
			}
			return Ret;
		}

		/// <summary>
		/// SQLを実行
		/// </summary>
		/// <param name="sql_list">実行するSQL</param>
		/// <param name="ConStr">mdbへのコネクションストリング</param>
		/// <returns>処理結果</returns>
		public bool CommdExecuteNonQuery(ArrayList sql_list,string ConStr)
		{
			OleDbConnection cnOle = null;

			cnOle = new OleDbConnection(ConStr);
			try 
			{
				cnOle.Open();
			} 
			catch 
			{
				cnOle.Dispose();
				return false;
			}

			OleDbCommand cmd = cnOle.CreateCommand();
			try 
			{
				// Statements run in list order on one connection with no transaction. A failure
				// stops at that statement, and the statements already run are not rolled back.
				foreach(object sql in sql_list)
				{
					cmd.CommandText = sql.ToString();
					cmd.ExecuteNonQuery();
				}
			} 
			catch 
			{
				cmd.Dispose();
				cnOle.Close();
				cnOle.Dispose();
				return false;
			}
			cmd.Dispose();
			cnOle.Close();
			cnOle.Dispose();
			return true;
		}
		/// <summary>
		/// Single-statement form of the list overload, with the same open, run and cleanup steps.
		/// </summary>
		public bool CommdExecuteNonQuery(string sql,string ConStr)
		{
			OleDbConnection cnOle = null;

			cnOle = new OleDbConnection(ConStr);
			try 
			{
				cnOle.Open();
			} 
			catch 
			{
				cnOle.Dispose();
				return false;
			}

			OleDbCommand cmd = cnOle.CreateCommand();
			try 
			{
				cmd.CommandText = sql;
				cmd.ExecuteNonQuery();
			} 
			catch 
			{
				cmd.Dispose();
				cnOle.Close();
				cnOle.Dispose();
				return false;
			}
			cmd.Dispose();
			cnOle.Close();
			cnOle.Dispose();
			return true;
		}

		//-------------------------------------------------------------------
		//	SQLで指定されたSQLとmdbからDataTableを作成する
		//-------------------------------------------------------------------
		public DataTable GetDataTable(string sql , string mdb)
		{

			//アダプタークラスの初期化
			OleDbDataAdapter AdOleDb = new OleDbDataAdapter();
			DataTable dtOleDb;


			//接続オブジェクトを初期化
			OleDbConnection cnOle = new OleDbConnection( mdb );
			try 
			{
				// データベースを開く
				cnOle.Open();
			}
			catch
			{
				cnOle.Dispose();
				// An open failure is rethrown after the connection is disposed, while a fill
				// failure below returns null.
				throw;
			}

			//オブジェクトの初期化
			dtOleDb = new DataTable();				//Datatable
			
			//コマンド初期化
			AdOleDb.SelectCommand = cnOle.CreateCommand();
			AdOleDb.SelectCommand.CommandText = sql ;

			//データアダプタの設定
			try {
				// Fill runs the SELECT and loads every result row into the new table.
				AdOleDb.Fill(dtOleDb);
			}
			catch{
				dtOleDb = null;
				AdOleDb.Dispose();
				cnOle.Close();
				return null;
			}
			
			AdOleDb.Dispose();
			cnOle.Close();
			return dtOleDb;
		}
	}
}
