/*
 * Imports attribute tables from a disc into new attribute databases. CheckCD checks the disc
 * layout, finds the city's mdb and counts the rows of M_ROSEN, M_HYOJN and M_SOUZOKU, keeping the
 * counts, the mdb path and the city code in fields, so it must succeed before InportALL is called.
 * For each kind with rows, CDMdbToMdb copies the disc table into a fresh copy of the master mdb,
 * copies the local table of that kind beside it, carries the local EL values over by key, and
 * records the file through CRsnShepeToMdb.Set_AttMdbView or deletes it on failure.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;

namespace Rsn
{
	/// <summary>
	/// 指定したCDから準町村事業地情報属性、路線価データベースを作成する
	/// </summary>
	public class CInportKernelDataCD
	{
		//バージョン３０用
		private const string VER30_KAKUNINFILENAME = "SETUP.DAT";
		/// <summary>
		/// Subfolder on the disc that holds the per-prefecture attribute databases; CheckCD builds
		/// ATTMDB\&lt;first two digits&gt;\&lt;five-digit code&gt;.mdb from it.
		/// </summary>
		private const string VER30_ATTMDB		   = "ATTMDB";

		private const string MDB_PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=";

		//メンバー変数
		private string m_DataPath;			//CD内のMDBファイルのPath
		/// <summary>
		/// Confirmation prompt built by CheckRsnDataString; it is replaced only once CheckCD has
		/// found the mdb, so a check that fails earlier leaves the previous text in place.
		/// </summary>
		private string m_KakuninMessage;
		/// <summary>
		/// Row counts of the three disc tables, set by CheckRsnDataString; InportALL imports a kind
		/// only when its count is above zero.
		/// </summary>
		private int m_RsnNum;
		private int m_HjnNum;
		private int m_SouzokuNum;
		private int	m_CityCode;

		CRsnCommon	m_RsnCommon;				//インポートデータ管理

		//プロパティ------------------------
		public string KakuninMessage	{ get { return m_KakuninMessage;} }

		//構築-----------------------
		public CInportKernelDataCD(CRsnCommon Common)
		{
			m_RsnCommon = Common;
		}

		//public　メソッド-----------------------

		/// <summary>
		/// 指定したCDを確認し
		/// [SETUP.DAT]、[市区町村コード.mdb]が存在しない場合、終了する。
		/// </summary>
		/// <param name="CityCode">市区町村コード</param>
		/// <param name="path">CDのPATH</param>
		/// <param name="mdbpath">CDMdbファイルのフルパス</param>
		/// <returns>成功、失敗</returns>
		public bool CheckCD(int CityCode ,string path ,out string mdbpath)
		{
			// Counts and the data path are cleared first, so after a failed check InportALL has
			// nothing to import.
			mdbpath = "";
			
			m_DataPath = "";
			m_RsnNum = 0;
			m_HjnNum = 0;
			m_SouzokuNum = 0;

			m_CityCode = CityCode;

			if( path.Length == 0 )
			{
				return false;
			}

			//指定したパスが存在するかどうか確認する
			if( !Directory.Exists( path ) )
			  return(false);

			//[SETUP.DAT]が存在するかどうか確認する
			string file = path+Path.DirectorySeparatorChar+VER30_KAKUNINFILENAME;
			if( !File.Exists(file) )
			  return(false);

			//[市区町村コード.mdb]が存在するかどうか確認する
			string directry = CityCode.ToString("00000").Substring(0,2);
			file = path+Path.DirectorySeparatorChar+VER30_ATTMDB+Path.DirectorySeparatorChar+directry+
								Path.DirectorySeparatorChar+CityCode.ToString("00000")+".mdb";
			if( !File.Exists(file) )
			  return(false);

			//mdbファイルのFullPathを作成する
			mdbpath = file;
			m_DataPath = mdbpath;
			
			//mdbファイルを開いて、データが格納されているかどうかを調べる。
			m_KakuninMessage = CheckRsnDataString(mdbpath);
			// An mdb that cannot be opened and one whose three tables are all empty both give an
			// empty message, so either one makes the check fail.
			if(m_KakuninMessage.Length == 0 )
			  return false;

			return(true);
		}

		/// <summary>
		/// 確認したCDからインポートする。
		/// </summary>
		/// <param name="title"></param>
		/// <returns></returns>
		public bool InportALL(string title)
		{
			// Relies on the counts from a successful CheckCD; kinds run in the fixed order 路線価,
			// 標準宅地, 相続税路線価, each into its own new mdb.
			if( 0 < m_RsnNum )
			{
				m_RsnCommon.SetMainText("路線価線属性 読み込み中 しばらくお待ちください。"); 
				CDMdbToMdb(title ,CRsnCommon.MODE_ROSEN);
				System.Threading.Thread.Sleep(500);
			}
			if( 0 < m_HjnNum )
			{
				m_RsnCommon.SetMainText("標準宅地属性 読み込み中 しばらくお待ちください。"); 
				CDMdbToMdb(title ,CRsnCommon.MODE_HYOJUN);
				System.Threading.Thread.Sleep(500);
			}

			if( 0 < m_SouzokuNum )
			{
				m_RsnCommon.SetMainText("相続税路線価属性 読み込み中 しばらくお待ちください。"); 
				CDMdbToMdb(title ,CRsnCommon.MODE_SOUZOKU);
				System.Threading.Thread.Sleep(500);
			}

			return(true);
		}
		
		/// <summary>
		/// CD内のMDBからMdbへテーブルをコピーする
		/// </summary>
		/// <param name="title">タイトル</param>
		/// <param name="mode">1:路線価　2:標準宅地　3:相続税路線価</param>
		/// <returns></returns>
		private int CDMdbToMdb( string title ,int mode )
		{
			// Returns 1 when every step succeeds and -1 otherwise; later steps still run after an
			// earlier one fails, and any failure deletes the new file.
			string srctablename = "";
			int			ret = -1;
			string		destmdb = "";
			string		shapemdb= "";

			try
			{
				destmdb = CRsnShepeToMdb.NewCopyMdb( m_CityCode );

				//ローカルマスターファイル		Form側で確認済み
				shapemdb = CRsnCommon.GetMDBPath(m_CityCode);
				// A mode outside the three leaves the table name empty, so the copies fail and the
				// new file is removed.
				switch( mode ) 
				{
					case CRsnCommon.MODE_ROSEN:
						srctablename = "M_ROSEN";
						break;
					case CRsnCommon.MODE_HYOJUN:
						srctablename = "M_HYOJN";
						break;
					case CRsnCommon.MODE_SOUZOKU:
						srctablename = "M_SOUZOKU";
						break;
				}

				//まずCD内のデータベースから新しくできたmdbファイルへコピー
				ret = 1;
				// CopyMdbTable inserts into its third argument in destmdb, reading from its fourth
				// argument in the source mdb: here the disc table fills the same-named table, and
				// next the local table fills the one with "1" appended.
				if( !CopyMdbTable( m_DataPath ,destmdb ,srctablename ,srctablename) )
				  ret = -1;

				//ローカルマスターのテーブルを[テーブル名]1へコピー
				if( !CopyMdbTable( shapemdb ,destmdb ,srctablename + "1" ,srctablename ) )
				  ret = -1;
			
				if( !ELCodeWrite( destmdb ,srctablename ) )
				  ret = -1;
			}
			catch
			{
			}

			if( ret == -1)
			{
				try
				{
					if (0 < destmdb.Length)
					{
						File.Delete( destmdb );
					}
				}
				catch
				{

				}
			}

			if( ret == 1 )
			{
				CRsnShepeToMdb.Set_AttMdbView( m_CityCode ,title ,destmdb ,mode );
			}

			return ret;
		}

		/// <summary>
		/// 指定されたテーブルに対し、SHAPEファイルからコピーされてきた属性テーブルを属性データベースにEL挿入する
		/// </summary>
		/// <param name="srcmdb"></param>
		/// <param name="tblname"></param>
		/// <returns></returns>
		private bool ELCodeWrite( string srcmdb ,string tblname)
		{
			OleDbConnection con = null; 
			string connectionSt = null; 
			
			//ここは固定
			connectionSt = MDB_PROVIDER + srcmdb;
			
			//指定ファイルの新規にコネクションを作成
			con = new OleDbConnection(connectionSt);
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
				// For each kind every EL is first set to 'DELL', then rows whose key (路線番号, 標準宅地番号
				// or LINKNO) is found in the "1" table take that row's EL, so only keys missing
				// from the local data keep 'DELL'; the "1" table is then emptied. Any other table
				// name runs nothing and returns true.
				switch( tblname)
				{
					case "M_ROSEN":
						cmd.CommandText = "UPDATE M_ROSEN SET EL = 'DELL'";
						cmd.ExecuteNonQuery();

						cmd.CommandText = "UPDATE M_ROSEN INNER JOIN M_ROSEN1 ON M_ROSEN.路線番号 = M_ROSEN1.路線番号 SET M_ROSEN.EL = M_ROSEN1.EL";
						cmd.ExecuteNonQuery();

						cmd.CommandText = "DELETE FROM M_ROSEN1";
						cmd.ExecuteNonQuery();
						break;
					case "M_HYOJN":
						cmd.CommandText = "UPDATE M_HYOJN SET EL = 'DELL'";
						cmd.ExecuteNonQuery();

						cmd.CommandText = "UPDATE M_HYOJN INNER JOIN M_HYOJN1 ON M_HYOJN.標準宅地番号 = M_HYOJN1.標準宅地番号 SET M_HYOJN.EL = M_HYOJN1.EL";
						cmd.ExecuteNonQuery();

						cmd.CommandText = "DELETE FROM M_HYOJN1";
						cmd.ExecuteNonQuery();
						break;
					case "M_SOUZOKU":
						cmd.CommandText = "UPDATE M_SOUZOKU SET EL = 'DELL'";
						cmd.ExecuteNonQuery();

						cmd.CommandText = "UPDATE M_SOUZOKU INNER JOIN M_SOUZOKU1 ON M_SOUZOKU.LINKNO = M_SOUZOKU1.LINKNO SET M_SOUZOKU.EL = M_SOUZOKU1.EL";
						cmd.ExecuteNonQuery();

						cmd.CommandText = "DELETE FROM M_SOUZOKU1";
						cmd.ExecuteNonQuery();
						break;
				}
			}
			catch
			{
				// Statements that already ran stay applied; the caller then deletes the whole file
				// because false is returned.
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
		/// srcで指定されたデータベースの指定テーブルのデータをdestで指定されたデータベースの
		/// 指定テーブルにコピーする
		/// </summary>
		/// <param name="srcmdb"></param>
		/// <param name="destmdb"></param>
		/// <param name="srctblname"></param>
		/// <param name="desttblname"></param>
		/// <returns></returns>
		private bool CopyMdbTable( string srcmdb ,string destmdb ,string srctblname ,string desttblname)
		{
			OleDbConnection cn = null; 
			string connectionSt = null; 

			//SQL文に埋め込むパスに区切り文字が含まれる場合は処理しない
			if( srcmdb != null && srcmdb.IndexOf(']') >= 0 )
			  return false;
			
			//ここは固定
			connectionSt = MDB_PROVIDER + destmdb;
			
			//指定ファイルの新規にコネクションを作成
			cn = new OleDbConnection(connectionSt);
			try
			{
				cn.Open();
			}
			catch
			{
				cn.Dispose();
				return false;
			}
			
			OleDbCommand cmd = cn.CreateCommand();

			string sub = "[;DATABASE=" + srcmdb + "]";

			try
			{
				cmd.CommandText = "INSERT INTO " + srctblname + " SELECT * FROM " + sub + ".[" + desttblname + "]";
				cmd.ExecuteNonQuery();
			}
			catch
			{
				cmd.Dispose();
				cn.Close();
				cn.Dispose();
				return false;
			}

			cmd.Dispose();
			cn.Close();
			cn.Dispose();
			
			return true;
		}
		
		/// <summary>
		/// 属性データベースの確認する
		/// </summary>
		/// <param name="mdbPath">確認するMDB属性のフルパス</param>
		/// <returns>文字列</returns>
		private string CheckRsnDataString(string mdbPath)
		{
			OleDbConnection con = null; 
			string connectionString = null; 
			string tblname;
			
			string ret = "";

			//ここは固定
			connectionString = MDB_PROVIDER + mdbPath;
			
			//指定ファイルの新規にコネクションを作成
			con = new OleDbConnection(connectionString);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				return "";
			}
			
			OleDbCommand cmd = con.CreateCommand();
			
			try
			{
				//路線価線属性をカウントする
				tblname = "M_ROSEN";
				cmd.CommandText = "SELECT COUNT(*) FROM " + tblname;
				// The cast expects COUNT(*) as a 32-bit integer; a missing table throws, and "" is
				// returned with the counts read so far left in place.
				m_RsnNum = (int)cmd.ExecuteScalar();

				//標準宅地属性をカウントする
				tblname = "M_HYOJN";
				cmd.CommandText = "SELECT COUNT(*) FROM " + tblname;
				m_HjnNum = (int)cmd.ExecuteScalar();

				tblname = "M_SOUZOKU";
				cmd.CommandText = "SELECT COUNT(*) FROM " + tblname;
				m_SouzokuNum = (int)cmd.ExecuteScalar();

				// Example: counts 10, 0 and 3 give "路線価線,相続税路線価線" followed by the question; all
				// zero gives an empty string.
				if( 0 < m_RsnNum )
				{
					ret = "路線価線";
				}
				if( 0 < m_HjnNum )
				{
					ret = ret + ( (ret.Length>0)?",":"" ) + "標準宅地";
				}
				if( 0 < m_SouzokuNum )
				{
					ret = ret + ( (ret.Length>0)?",":"" ) + "相続税路線価線";
				}

				if( 0 < ret.Length )
					ret += "属性データを読み込みますか？";
			}
			catch
			{
				cmd.Dispose();
				con.Close();
				con.Dispose();
				return "";
			}

			cmd.Dispose();
			con.Close();
			con.Dispose();

			return ret;
		}
	}
}
