/*
 * Builds file paths and OLE DB connection strings for the Jet (.mdb) databases, runs SQL and fills
 * DataTables, and upgrades the RsnK.MDB schema. City data paths put a five-digit city code under a
 * two-digit folder (code / 1000) beneath the static AttMdbPath, so AttMdbPath must be set before
 * any of them is used. Each query method opens its own connection and closes it before returning.
 * INI values are read through the Win32 profile API.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;

namespace PellaTia
{
	/// <summary>
	/// データベース共通処理クラス
	/// </summary>
	public class DBCommon
	{
		/// <summary>
		/// Startup folder of the executable; RsnK.MDB and the ERRLOG folder are resolved under it.
		/// </summary>
		private string m_BasePath;
		/// <summary>
		/// Name of the group table in RsnK.MDB; frmDeleteWait also uses it as the TableDirect
		/// target when deleting groups.
		/// </summary>
		public const string ATT_MDB				= "AttMdb";

		/// <summary>
		/// The database path is appended directly after Data Source=, so callers pass a bare path
		/// with no quoting.
		/// </summary>
		public const string MDB_PROVIDER		= "Provider=Microsoft.Jet.OLEDB.4.0;" + 
			"Persist Security Info=False;Data Source=";

		/// <summary>
		/// Static root shared by all instances; GetAttrPath reads it on every city path call.
		/// </summary>
		public static string AttMdbPath;
		public static string MapViewTBL;
		/// <summary>
		/// Identity of the group being deleted; frmDeleteWait sets it right before it removes that
		/// group's view files.
		/// </summary>
		public static string MapViewIdentity;
		public const string DAMMY_MDB			= "Dammy.mdb";
		public const string ERRLOG_DIR			= "ERRLOG";
		
	
		#region DllImport
		[DllImport("kernel32.dll", CharSet=CharSet.Auto)]
		static extern int GetPrivateProfileString(
			string lpAppName, string lpKeyName, string lpDefault,
			IntPtr lpReturnedString, int nSize, string lpFileName);

		/// <summary>
		/// INIファイルへのアクセス関数
		/// </summary>
		/// <param name="lpAppName"></param>
		/// <param name="lpKeyName"></param>
		/// <param name="lpString"></param>
		/// <param name="lpFileName"></param>
		/// <returns></returns>
		[DllImport("kernel32.dll", CharSet=CharSet.Auto)]
		static extern bool WritePrivateProfileString(
			string lpAppName, string lpKeyName, string lpString, string lpFileName );

		#endregion

		#region Constractor
		/// <summary>
		///  コンストラクタ
		/// </summary>
		public DBCommon()
		{
			m_BasePath = Application.StartupPath;
		}
		#endregion

		#region Functions

		#region File処理
		/// <summary>
		/// IMIファイルの読込みメソッド
		/// </summary>
		/// <param name="AppName"></param>
		/// <param name="KeyName"></param>
		/// <param name="FileName"></param>
		/// <returns></returns>
		public static string GetPrivateProfileString( string AppName, string KeyName, string FileName )
		{
			// The buffer holds 256 characters including the terminator, so longer values come back
			// truncated; a missing key yields the empty default.
			const int size = 256;
			IntPtr lp = Marshal.AllocHGlobal( size * Marshal.SystemDefaultCharSize );
			GetPrivateProfileString( AppName, KeyName, "", lp, size, FileName );
			String lres = Marshal.PtrToStringAuto( lp );
			Marshal.FreeHGlobal( lp );

			return lres;
		}

		#endregion File処理

		#region パス＆コネクションストリング取得

		/// <summary>
		/// 基準ＤＢＭＳ接続取得
		/// </summary>
		/// <returns>接続文字列</returns>
		public string GetRsnKConStr()
		{
			return MDB_PROVIDER + 
				this.m_BasePath + 
				System.IO.Path.DirectorySeparatorChar + "RsnK.MDB";
		}

		public string GetULayerConStr( int CityCode )
		{
			
			string strm = this.GetULayerPath( CityCode );

			return MDB_PROVIDER + 
				this.GetULayerPath( CityCode );
		}

		public string GetULayerMapTmpPath( int CityCode )
		{
			return this.GetAttrPath( CityCode ) +
				System.IO.Path.DirectorySeparatorChar + "MapTemp"; 
		}

		/// <summary>
		/// 背景地図のパスを取得する
		/// </summary>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		public string GetULayerPath( int CityCode )
		{
			// Integer division keeps the leading two digits: 13101 gives 13, so the result is
			// AttMdbPath\13\13ULayer.mdb.
			int np = CityCode / 1000;
			return this.GetAttrPath( CityCode ) +
				System.IO.Path.DirectorySeparatorChar + 
				np.ToString("00") + "ULayer.mdb";
		}

		public bool DeleteCityData( int CityCode )
		{
			// ＭＤＢ削除
			string iMdbPath;
			// The city database is the five-digit code plus .mdb inside the two-digit folder, e.g.
			// 13101 -> AttMdbPath\13\13101.mdb.
			iMdbPath = this.GetAttrPath( CityCode ) +
				System.IO.Path.DirectorySeparatorChar +
				CityCode.ToString("00000") + ".mdb";
			// A failure deleting the file propagates to the caller, while errors removing the
			// shape folder below are ignored, so the method returns true whenever it finishes.
			if ( File.Exists( iMdbPath ) )
			{
				File.Delete( iMdbPath );
			}

			// シェープデータ格納フォルダ名称の生成
			iMdbPath = this.GetAttrPath( CityCode ) +  
				System.IO.Path.DirectorySeparatorChar + CityCode.ToString("00000");
			try
			{
				if ( System.IO.Directory.Exists( iMdbPath ) )
				{
					System.IO.Directory.Delete( iMdbPath, true );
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
			// Same layout that DeleteCityData removes: 13101 -> AttMdbPath\13\13101.MDB.
			int np = CityCode;
			string AttrPath = GetAttrPath(np);

			return AttrPath +
				System.IO.Path.DirectorySeparatorChar +	
			np.ToString("00000") + ".MDB";
		}

		public string GetCatMdb_Provider( string mdb )
		{
			return MDB_PROVIDER + mdb;
		}

		public string DamyMdbCopy( string filename )
		{
			string path = Path.GetDirectoryName( filename );
			// The copy goes to Dammy.mdb beside the source and is overwritten on each call.
			string dfilename = Path.Combine( path, DAMMY_MDB );

			// コピー元mdbがない場合には空白を返す
			if ( !File.Exists( filename ) )
			{
				// An empty string means no copy exists, here and when the copy is not found
				// afterwards.
				return "";
			}

			// ダミーmdbのコピー
			File.Copy( filename, dfilename, true );

			// ダミーmdbのパスを返す
			if ( File.Exists( dfilename ) )
			{
				 return dfilename;
			}
			return "";
		}

		public string GetErrLogPath()
		{
			string LogDir = this.m_BasePath + 
				System.IO.Path.DirectorySeparatorChar + ERRLOG_DIR;
			// Created on demand, so callers can write logs straight into the returned folder.
			if ( !System.IO.Directory.Exists( LogDir ) )
			{
				System.IO.Directory.CreateDirectory( LogDir );
			}
			return LogDir;
		}

		/// <summary>
		/// 背景ＭＤＢフォルダパスを取得
		/// </summary>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		public string GetAttrPath( int CityCode )
		{
			// Codes below 1000 map to folder 00; codes of 100000 and above give three or more
			// digits.
			int np = CityCode / 1000;
			return AttMdbPath +
				System.IO.Path.DirectorySeparatorChar + 
				np.ToString("00");
		}
		#endregion パス＆コネクションストリング取得

		#region 最新のルート検索パスワード
		/// <summary>
		/// パスワードを取得
		/// </summary>
		/// <returns>パスワード</returns>
		public string GetPassWord()
		{
			string mdb = GetRsnKConStr();
			string pw = "";
			OleDbConnection conn = new OleDbConnection(mdb);
			conn.Open();
			OleDbCommand dcmd = conn.CreateCommand();
			try
			{
				dcmd.CommandText = "SELECT * FROM S_PassWord";
				OleDbDataReader dr = dcmd.ExecuteReader();
				try
				{
					// Only the first row is read; with no rows the empty initial value is
					// returned.
					if ( dr.Read() )
					{
						pw = (string)dr["PassWord"];
					}
				}
				finally
				{ 
					dr.Close();
				}
			}
			finally
			{ 
				dcmd.Dispose();	
				conn.Close();
				conn.Dispose();
			}
			return pw;
		}

		#endregion

		#region ＳＱ処理
		/// <summary>
		/// ＳＱＬの実行
		/// </summary>
		/// <param name="sql_list">ＳＱＬ文のリスト</param>
		/// <param name="ConStr">接続文字列</param>
		public bool CommdExecuteNonQuery( ArrayList sql_list, string ConStr )
		{
			OleDbConnection con = null;
			con = new OleDbConnection( ConStr );
			try
			{	
				// An open failure returns false with no message, unlike a statement failure below.
				con.Open();
			}
			catch
			{
				con.Dispose();
				return false;
			}
			OleDbCommand dcmd = con.CreateCommand();
			try
			{
				// Statements run in list order with no transaction, so the first failure stops the
				// loop, shows its message and leaves the earlier statements applied.
				foreach ( object sql in sql_list )
				{
					dcmd.CommandText = sql.ToString();
					dcmd.ExecuteNonQuery();
				}
			}
			catch( Exception e )
			{
				MessageBox.Show( e.Message );
				dcmd.Dispose();
				con.Close();
				con.Dispose();
				return false;
			}
			dcmd.Dispose();
			con.Close();
			con.Dispose();
			return true;
			
		}
		
		/// <summary>
		/// ＳＱＬの実行
		/// </summary>
		/// <param name="sql">ＳＱＬ文</param>
		/// <param name="ConStr">接続文字列</param>
		public bool CommdExecuteNonQuery( string sql, string ConStr )
		{
			OleDbConnection con = null;
			con = new OleDbConnection( ConStr );
			try
			{	
				con.Open();
			}
			catch
			{
				con.Dispose();
				return false;
			}

			OleDbCommand dcmd = con.CreateCommand();
			try
			{
				// Unlike the list overload, a failing statement returns false without a message.
				dcmd.CommandText = sql;
				dcmd.ExecuteNonQuery();
			}
			catch
			{
				dcmd.Dispose();
				con.Close();
				con.Dispose();
				return false;
			}
			dcmd.Dispose();
			con.Close();
			con.Dispose();
			return true;

		}
		#endregion

		#region DataTableGet

		/// <summary>
		/// データテーブルを返す
		/// </summary>
		/// <param name="sql">ＳＱＬ文</param>
		/// <param name="mdb">接続文字列</param>
		/// <returns>テーブル</returns>
		public DataTable GetDataTable( string sql, string mdb )
		{
			OleDbDataAdapter da = new OleDbDataAdapter();
			DataTable dt;

			OleDbConnection con = new OleDbConnection( mdb );
			try
			{
				// Open failures are rethrown, but a failing query returns null, so callers must
				// handle both.
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}

			dt = new DataTable();
			da.SelectCommand = con.CreateCommand();
			da.SelectCommand.CommandText = sql;
			try
			{
				da.Fill( dt );
			}
			catch
			{
				dt = null;
				da.Dispose();
				con.Close();
				return null;
			}

			da.Dispose();
			con.Close();

			return dt;
		}

		#endregion

		public bool IsDataCheck()
		{
			bool Exist = false;

			string mdb = this.GetRsnKConStr();

			OleDbConnection con = new OleDbConnection( mdb );
			con.Open();
			OleDbCommand dcmd = con.CreateCommand();
			try
			{
				// True when the group table holds at least one row; open or query failures throw.
				dcmd.CommandText = "SELECT COUNT(*) FROM " + ATT_MDB;
				int count = Convert.ToInt32( dcmd.ExecuteScalar() );
				if ( 0 < count )
				{
					Exist = true;
				}
			}
			finally
			{ 
				dcmd.Dispose();
				con.Close();
				con.Dispose();
			}
			return Exist;
		}

		public void RsnK_VersionUp()
		{
			OleDbConnection con = null;
			OleDbCommand dcmd = null;
			OleDbDataAdapter da = null;
			
			try
			{
				// Brings an older RsnK.MDB up to the current layout. Each step is guarded by a
				// check for the column or table it adds, so a rerun performs only the missing
				// steps.
				con = new OleDbConnection( this.GetRsnKConStr() );
				con.Open();
				dcmd = con.CreateCommand();
				
				// AttMdb テーブルの読み込み
				da = new OleDbDataAdapter("SELECT * FROM AttMdb", con );
				// Filled only to learn the existing column names.
				DataTable dt = new DataTable(ATT_MDB);
				da.Fill( dt );
				// 空白フィールド項目を更新する
				// 基準年度
				if ( !dt.Columns.Contains("BaseIdentity") )
				{
					// After the column is added, each listed Identity is copied into BaseIdentity;
					// other rows keep a null BaseIdentity.
					dcmd.CommandText = "ALTER TABLE AttMdb ADD BaseIdentity CHAR(255)";
					dcmd.ExecuteNonQuery();

					dcmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2004' WHERE Identity = '2004'";
					dcmd.ExecuteNonQuery();
					dcmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2005' WHERE Identity = '2005'";
					dcmd.ExecuteNonQuery();
					dcmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '0052' WHERE Identity = '0052'";
					dcmd.ExecuteNonQuery();

					dcmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2601' WHERE Identity = '2601'";
					dcmd.ExecuteNonQuery();
					dcmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2602' WHERE Identity = '2602'";
					dcmd.ExecuteNonQuery();
					dcmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2603' WHERE Identity = '2603'";
					dcmd.ExecuteNonQuery();
				}
				// Db version
				if ( !dt.Columns.Contains("DBVer") )
				{
					dcmd.CommandText = "ALTER TABLE AttMdb ADD DBVer CHAR(255)";
					dcmd.ExecuteNonQuery();
				}
				// Map
				if ( !dt.Columns.Contains("Map") )
				{
					// Every existing row is stamped with map '2003', the identity later given to
					// the MAP_PATH row.
					dcmd.CommandText = "ALTER TABLE AttMdb ADD Map CHAR(4)";
					dcmd.ExecuteNonQuery();
					dcmd.CommandText = "UPDATE AttMdb SET Map = '2003'";
					dcmd.ExecuteNonQuery();
				}

				// テーブル 'MAP_PATH' を作成
				if ( !GetTableName( con, "MAP_PATH" ) )
				{
					// The file name has no directory, so the Win32 profile API looks for it in the
					// Windows directory; an empty result leaves MAP_PATH created but empty.
					string filename = GetPrivateProfileString( "SET", "Path", "ROSENMAP.INI" );
					dcmd.CommandText = 
						"CREATE TABLE MAP_PATH (" +
						" [Identity] VARCHAR(4), " +
						"[Name] VARCHAR(32)," +
						"[Path] VARCHAR(255) )";
					dcmd.ExecuteNonQuery();
					if ( 0 < filename.Length )
					{
						dcmd.CommandText = "INSERT INTO MAP_PATH([Identity],[Name],[Path]) VALUES('2003','平成16年8月配布背景地図','" + 
							filename.Replace( "'", "''" ) + "')";
						dcmd.ExecuteNonQuery();
					}
				}
			}
			catch (Exception e )
			{
				// Errors are shown and swallowed, so the caller cannot tell whether the upgrade
				// finished.
				MessageBox.Show( e.Message );
			}
			finally
			{
				if ( da != null )
				{
					da.Dispose();
				}
				if ( dcmd != null )
				{
					dcmd.Dispose();
				}
				if ( con != null )
				{
					con.Close();
				}
			}
			return;
		}

		/// <summary>
		/// テーブルのチェック
		/// </summary>
		/// <param name="con">接続</param>
		/// <param name="tbname">テーブル名</param>
		/// <returns></returns>
		public bool GetTableName( OleDbConnection con, string tbname )
		{
			Hashtable hs = new Hashtable();
			DataTable dt = null;
			bool ret = false;
			try
			{
				// Restricting to type TABLE leaves out views and system tables; the name match
				// below is exact and case-sensitive.
				dt = con.GetOleDbSchemaTable( OleDbSchemaGuid.Tables,
					new object[] { null, null, null, "TABLE" } );
				foreach ( DataRow dr in dt.Rows )
				{
					if ( dr["TABLE_NAME"].ToString() == tbname )
					{
						ret = true;
						break;
					}
				}
				dt.Dispose();
			}
			catch ( Exception e )
			{
				MessageBox.Show( e.Message );
				// Shown and then rethrown, so a call from RsnK_VersionUp shows the message a
				// second time.
				throw;
			}
			return ret;
		}
		#endregion
	}
}
