/*
 * Builds Jet OLE DB connection strings and file paths for the installer and runs simple commands
 * through them. City data paths come from the static AttMdbPath plus a two-digit prefecture folder
 * taken from the city code. RsnK.MDB and the ERRLOG folder sit under the application startup
 * folder. Setting MapInfoPath reads two connection strings from that MDB and caches them. Each
 * command helper opens a fresh connection and closes it before returning.
 */
namespace RosenInstall
{
	using System;
	using System.IO;
	using System.Data;
    using System.Data.OleDb;
	using System.Windows.Forms;

	/// <summary>
	/// DBCommon の概要の説明です。
	/// </summary>
	public class DBCommon
	{
		public const string ATT_MDB = "AttMdb";
        public const string MDB_PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=";
		public const string DAMMY_MDB = "Dammy.mdb";
		public const string ERRLOG_DIR = "ERRLOG";

		string m_BasePath;
		string m_MapInfoPath;
		string m_TownConStr;
		string m_Area2ConStr;
		string m_Identity;

		public const string TBL_MAPPATH = "MAP_PATH";

		public DBCommon()
		{
			// Read once here; every RsnK.MDB and error log path is built from it.
			this.m_BasePath = Application.StartupPath;
		}

		public string MapInfoPath
		{
			set
			{
				this.m_MapInfoPath = value;
				// The cached connection is reset before the lookup so that a path without a type-1
				// row leaves it null rather than stale. m_Area2ConStr is reset the same way for
				// type 14.
				m_TownConStr = null;
				m_Area2ConStr = null;

				// GetDataTable returns an empty table when the MDB file is missing, so an unknown
				// path leaves both strings null instead of throwing.
				DataTable dt = GetDataTable( "SELECT 接続文字 FROM 接続情報 WHERE 種類=1", this.GetDBConStr( this.m_MapInfoPath ) );
				if( dt.Rows.Count > 0 )
				{
					m_TownConStr = dt.Rows[0][0].ToString();
					// Drops the read-only mode setting, so "A;Mode=Read;B" becomes "A;B".
					m_TownConStr = m_TownConStr.Replace( ";Mode=Read", "" );
				}
				dt.Dispose();
				//エリア結合
				dt = GetDataTable( "SELECT 接続文字 FROM 接続情報 WHERE 種類=14", this.GetDBConStr( this.m_MapInfoPath ) );
				if( dt.Rows.Count > 0 )
				{
					m_Area2ConStr = dt.Rows[0][0].ToString();
					m_Area2ConStr = m_Area2ConStr.Replace( ";Mode=Read", "" );
				}
				dt.Dispose();
			}
			get
			{
				return this.m_MapInfoPath;
			}
		}
		public string MapInfoConStr
		{
			get
			{
				// Built on each read, so it follows the current MapInfoPath.
				return GetDBConStr( m_MapInfoPath );
			}
		}
		public string TownConStr
		{
			get
			{
				return this.m_TownConStr;
			}
		}
		public string Area2ConStr
		{
			get
			{
				return this.m_Area2ConStr;
			}
		}
		public string Identity 
		{
			set
			{
				this.m_Identity = value;
			}
			get
			{
				return this.m_Identity;
			}
		}
		public string GetRsnKConStr()
		{
            return MDB_PROVIDER + Path.Combine(this.m_BasePath, "RsnK.MDB");
		}
		public string GetULayerConStr(int CityCode)
		{
			string path = GetULayerPath( CityCode );
			return MDB_PROVIDER + GetULayerPath( CityCode );
		}
		public string GetULayerMapTmpPath(int CityCode)
		{
			return this.GetAttrPath( CityCode ) + @"\MapTemp";
		}
		public string GetDBConStr( string sPath )
		{
			return MDB_PROVIDER + sPath;
		}

		public string GetULayerPath( int CityCode )
		{
			// Integer division drops the last three digits, so 13101 gives
			// AttMdbPath\13\13ULayer.mdb.
			int p = CityCode / 1000;
			return GetAttrPath( CityCode ) + @"\" + p.ToString( "00" ) + "ULayer.mdb";
		}

        /// <summary>地図のデータファイルを削除する 市区町村MDB 合併情報</summary>
        /// <param name="CityCode">市区町村</param>
        /// <returns></returns>
        public bool DeleteCityData(int CityCode)
        {
            // Removes both the city's .mdb file and a folder of the same name, and a missing one
            // is not an error. Errors while removing the folder are swallowed, but a failing file
            // delete throws.
            string filename = GetAttrPath(CityCode) + @"\" + CityCode.ToString("00000") + ".mdb";
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            filename = GetAttrPath(CityCode) + @"\" + CityCode.ToString("00000");
            try
            {
                if (Directory.Exists(filename))
                {
                    Directory.Delete(filename, true);
                }
            }
            catch
            {
            }
            return true;
        }
		public string GetCityMdbConStr( int CityCode )
		{
			return MDB_PROVIDER + GetCityMdbPath( CityCode );
		}
		public string GetCityMdbPath( int CityCode )
		{
			// 1100 is padded to 01100, giving AttMdbPath\01\01100.MDB.
			int p = CityCode;
			return GetAttrPath( p ) + @"\" + p.ToString( "00000" ) + ".MDB";
		}
		public string GetCatMdb_Provider( string mdb )
		{
			return MDB_PROVIDER + mdb;
		}

        /// <summary>テンポラリーにコピーして処理する</summary>
        /// <param name="filename">ファイルネーム</param>
        /// <returns>DAMMY パス・不能の場合は空文字</returns>
        public string DamyMdbCopy(string filename)
        {
            // The copy goes to Dammy.mdb in the source file's own folder and overwrites any
            // earlier copy. An empty string signals a missing source.
            string folder = Path.GetDirectoryName(filename);
            string dammy = Path.Combine(folder, DAMMY_MDB);
            if (!File.Exists(filename))
            {
                return "";
            }
            File.Copy(filename, dammy, true);
            if (File.Exists(dammy))
            {
                return dammy;
            }
            return "";
        }

        /// <summary>エラーログを記録するパスを返す。存在しない場合は、作成する</summary>
        /// <returns>エラーログを記録するパス</returns>
        public string GetErrLogPath()
        {
            // Creates the ERRLOG folder on first use so callers can open a log file there
            // directly.
            string path = m_BasePath + @"\" + ERRLOG_DIR;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }
        public string GetAttrPath(int CityCode)
        {
            // AttMdbPath is static, so one value serves every DBCommon instance; 13101 gives
            // AttMdbPath\13.
            int p = CityCode / 1000;
            return AttMdbPath + @"\" + p.ToString("00");
        }

		#region Static
		public static string AttMdbPath;
		//マップビュー
		public static string MapViewTBL;
		public static string MapViewIdentity;
		#endregion


	
		/// <summary>
		/// パスワードを取得します
		/// </summary>
		/// <returns>取得したパスワード</returns>
		public string GetPassWord()
		{
			// Returns the PassWord field of the first S_PassWord row, or an empty string when
			// there is no row. A DBNull field makes the cast throw.
			string path = GetRsnKConStr();
			string pas = "";
			OleDbConnection con = new OleDbConnection( path );
			con.Open();
			OleDbCommand cmd = con.CreateCommand();
			try
			{
				cmd.CommandText = "SELECT * FROM S_PassWord";
				OleDbDataReader rder = cmd.ExecuteReader();
				try
				{
					if( rder.Read() )
					{
						pas = (string)rder["PassWord"];
					}
				}
				finally
				{
					rder.Close();
				}
			}
			finally
			{
				cmd.Dispose();
				con.Close();
				con.Dispose();
			}
			return pas;
		}


        #region コマンド実行

        /// <summary>
        /// ExecuteNonQueryメソッドを実行する
        /// </summary>
        /// <param name="sql_list"></param>
        /// <returns></returns>
        public bool CommdExecuteNonQuery(System.Collections.ArrayList sql_list, string ConStr)
        {
            // Returns false instead of throwing when the open or any statement fails. Statements
            // run in list order with no transaction, so those before a failing one stay applied.
            OleDbConnection con = null;
            con = new OleDbConnection(ConStr);
            try
            {
                con.Open();
            }
            catch
            {
                con.Dispose();
                return false;
            }
            OleDbCommand cmd = con.CreateCommand();
            try
            {
                foreach (object sql in sql_list)
                {
                    cmd.CommandText = sql.ToString();
                    cmd.ExecuteNonQuery();
                }
            }
            catch
            {
                cmd.Dispose();
                con.Close();
                con.Dispose();
                return false;
            }
            cmd.Dispose();
            con.Close();
            con.Dispose();

            return true;
        }
        /// <summary>
        /// Single-statement form with the same false-on-failure behavior.
        /// </summary>
        public bool CommdExecuteNonQuery(string sql, string ConStr)
        {
            OleDbConnection con = null;
            con = new OleDbConnection(ConStr);
            try
            {
                con.Open();
            }
            catch
            {
                con.Dispose();
                return false;
            }
            OleDbCommand cmd = con.CreateCommand();
            try
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
            catch
            {
                cmd.Dispose();
                con.Close();
                con.Dispose();
                return false;
            }
            cmd.Dispose();
            con.Close();
            con.Dispose();

            return true;
        }
        #endregion コマンド実行

        #region テーブルを返す

        /// <summary>
        /// 指定ＳＱＬからテーブルを返します。
        /// </summary>
        /// <param name="sql">実行するＳＱＬ文</param>
        /// <param name="mdb">対象MDB地図</param>
        /// <returns>正常:True</returns>
        public System.Data.DataTable GetDataTable(string sql, string mdb)
        {
			System.Data.OleDb.OleDbDataAdapter      da   = new System.Data.OleDb.OleDbDataAdapter();
			System.Data.DataTable tbl;

            OleDbConnection con = new OleDbConnection( mdb );
			// DataSource is the path parsed from the connection string. A missing file gives an
			// empty table with no columns, while a failure to open or query is rethrown.
			if( !File.Exists( con.DataSource ) )
			{
				con.Dispose();
				return new System.Data.DataTable();
			}

			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}

			tbl = new System.Data.DataTable();
			da.SelectCommand = con.CreateCommand();
			da.SelectCommand.CommandText = sql;
			try
			{
				da.Fill( tbl );
			}
			finally
			{
				da.Dispose();
				con.Close();
				con.Dispose();
			}

			return tbl;
		}
		#endregion
	}
}
