/*
 * Loads attribute rows read from a shape file into one of three attribute tables (M_ROSEN,
 * M_HYOJN, M_SOUZOKU) of a freshly copied mdb, chosen by mode. ShepeToMdb opens the shape file,
 * makes the copy with NewCopyMdb and passes the rows to SetRsnMdb. SetRsnMdb converts each row
 * with the mode's converter, giving it its row index as EL, and lets Relation_InsetLinkCode
 * replace ELs with those of matching rows in the city's local data. It then inserts the rows with
 * the parameterized command from SetCmdParameters. A failed run deletes the copy and a successful
 * one is recorded by Set_AttMdbView; both static helpers are also used by the disc import.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Collections;

namespace Rsn
{
	/// <summary>
	/// SHAPEファイルの属性データを属性MDBへ格納する
	/// </summary>
	public class CRsnShepeToMdb
	{
		//メンバー変数----------------------
		public int		CityCode				{ get { return m_CityCode;}				set { m_CityCode = value;}}  

		private CRsnCommon				m_RsnCommon;
		private int						m_CityCode;

		public CRsnShepeToMdb(int CityCode, CRsnCommon rsncommon)
		{
			m_RsnCommon		= rsncommon;
			m_CityCode		= CityCode;
		}

		/// <summary>
		/// メインインポート処理
		/// </summary>
		/// <param name="rsnsheppath"></param>
		/// <param name="title"></param>
		/// <returns></returns>
		public int ShepeToMdb(string rsnsheppath ,string title,int mode)
		{
			// Returns 0 for an empty path, 1 when the rows were stored and -1 otherwise, including
			// when the shape file does not open.
			int ret		= -1;
			string mdbfilepath = "";			//mdbファイルパス
			MapShape.AmShape			amshape = new MapShape.AmShape();

			if( rsnsheppath.Length == 0 )
			{
				return 0;
			}

			try
			{
				//指定したパスにあるshpファイル、dbfファイルをデータテーブルに格納する
				bool resultOpen = amshape.OpenShapeFile( rsnsheppath );
				// A shape file that fails to open leaves mdbfilepath empty, so there is no file to
				// delete below.
				if( resultOpen )
				{
					//mdbファイルを新規にコピーして、名前を変更する
					mdbfilepath = NewCopyMdb( m_CityCode );

					//指定したデータテーブルをMDBファイルへ格納する
					if( SetRsnMdb( amshape.ShapeDb ,mdbfilepath ,mode ) )
					{
						ret = 1;
					}
				}
			}
			catch
			{
			}

			// Exceptions from the converters, such as a parse or cast failure, pass through
			// SetRsnMdb, which only catches OleDbException, reach the catch above and end here
			// with the copy deleted.
			if( ret == -1)
			{
				try
				{
					if (0 < mdbfilepath.Length)
					{
						File.Delete( mdbfilepath );
					}
				}
				catch
				{

				}
			}

			// Set_AttMdbView is outside the try, so an exception it throws reaches the caller.
			if( ret == 1 )
			{
				//属性MDBのインポート履歴テーブルVIEWを作成する。
				Set_AttMdbView( m_CityCode ,title ,mdbfilepath ,mode );
			}

			// Clears the status text set by SetRsnMdb on every path except the empty-path return.
			m_RsnCommon.SetMainText("" ); 

			return ret;
		}

		

		//staticメソッド--------------------

		/// <summary>
		/// 指定された路線価線の属性MDBのインポート履歴テーブルVIEWを作成する。
		/// </summary>
		/// <param name="cityCode"></param>
		/// <param name="title"></param>
		/// <param name="filepath"></param>
		/// <param name="mode"></param>
		public static void Set_AttMdbView(int cityCode, string title,string filepath, int mode)
		{
			
			//マスターmdb内AttMdbViewテーブル
			OleDbConnection cn = new OleDbConnection( CRsnCommon.GetRsnConStr() );
			// Writes to the AttMdbView table of the connection from GetRsnConStr; nothing here
			// catches exceptions, so open, schema and update failures go to the caller.
			cn.Open();
			OleDbDataAdapter da = new OleDbDataAdapter("SELECT * FROM AttMdbView",cn);
			// The builder generates, from the SELECT, the INSERT that da.Update runs for the added
			// row.
			OleDbCommandBuilder builder = new OleDbCommandBuilder(da);
			
			//dataテーブルを作成してスキーマを読み込む
			DataTable tbl = new DataTable("AttMdbView");
			// Only the schema is loaded, so tbl holds just the new row and Update inserts exactly
			// one record.
			da.FillSchema( tbl ,SchemaType.Mapped);

			//新しい行を作成する
			DataRow row = tbl.NewRow();
			row[ "タイトル" ]		= title;
			row[ "パス" ]		= filepath;
			row[ "種類" ]		= mode; 
			// Stored as a five-digit string, e.g. 1234 becomes "01234".
			row[ "市区町村コード" ]		= cityCode.ToString("00000");
			row[ "年度" ]	= CRsnCommon.MapViewTblIdentity;
			row[ "FLG" ]		= false;

			tbl.Rows.Add(row);
			
			//MDBを更新する。
			da.Update( tbl );
			
			cn.Close();
			
			da.Dispose();
			cn.Dispose();
		}

		/// <summary>
		/// 属性格納MDBファイルを新規作成する
		/// </summary>
		/// <returns></returns>
		public static string NewCopyMdb(int CityCode )
		{
			string filepath;

			// The file name is the code plus the time to the second, e.g. 13101 at 14:05:09 gives
			// "13101_yyMMdd140509.mdb". A copy made within the same second as the last (CDからデータ設定
			// makes one per kind) waits for the next second, so it does not replace that one.
			string mdbname = CityCode.ToString("00000") + DateTime.Now.ToString("_yyMMddHHmmss") + ".mdb";
			filepath = CRsnCommon.GetUserLookPath(CityCode) + Path.DirectorySeparatorChar+mdbname;
			if (File.Exists(filepath))
			{
				System.Threading.Thread.Sleep(1000 - DateTime.Now.Millisecond);
				return NewCopyMdb(CityCode);
			}

			//マスターMDBのパス取得
			string srcpath = CRsnCommon.GetUserMasterMdbPath();
			

			// Copies the user's master mdb; overwrite is permitted although the name was just
			// checked to be free.
			File.Copy(srcpath, filepath ,true );

			//相続税路線価テーブルのLINKNO列をテキスト型に変更する
			try
			{
				// LINKNO in M_SOUZOKU and M_SOUZOKU1 of the copy is changed to TEXT(10); any
				// failure here, including a failed open, is ignored and the path is still
				// returned. If the first ALTER fails, the second is skipped.
				OleDbConnection cn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=" + filepath); 
				
				try
				{
					cn.Open(); 
				}
				catch
				{
					return filepath;
				}
					
				OleDbCommand cmd = cn.CreateCommand();
					 
				try
				{
					cmd.CommandText = "ALTER TABLE " + "M_SOUZOKU" + " ALTER COLUMN LINKNO TEXT(10)";
					cmd.ExecuteNonQuery();
					
					cmd.CommandText = "ALTER TABLE " + "M_SOUZOKU" + "1" + " ALTER COLUMN LINKNO TEXT(10)";
					cmd.ExecuteNonQuery();
					
					cmd.Dispose();
					cn.Close();
					cn.Dispose();
				}
				catch
				{
					cmd.Dispose();
					cn.Close();
					cn.Dispose();
				}
			}
			catch
			{
			}
			return filepath;
		}

		/// <summary>
		/// 属性データ格納MDBの列を作成する
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="cmd"></param>
		private void  SetCmdParameters( int mode,OleDbCommand cmd)
		{
			// OleDb binds '?' placeholders by position, so each Parameters.Add must follow the
			// order of the column list; the last argument names the DataRow column that da.Update
			// reads the value from. Example for M_ROSEN: the third '?' is 路線価格, bound as an
			// Integer.
			switch( mode )
			{
				case CRsnCommon.MODE_ROSEN:
					cmd.CommandText = "INSERT INTO M_ROSEN (路線番号,主要街路FLG,路線価格,用途区分,時点修正率FLG,時点修正率1,時点修正率2,時点修正率3"+
						"\t,状況類似番号,新路線価,EL) VALUES(?,?,?,?,?,?,?,?,?,?,?)";

					cmd.Parameters.Add( "路線番号" ,OleDbType.VarChar ,25 ,"路線番号" );
					cmd.Parameters.Add( "主要街路FLG" ,OleDbType.VarChar ,1 ,"主要街路FLG" );
					cmd.Parameters.Add( "路線価格" ,OleDbType.Integer ,4 ,"路線価格" );
					cmd.Parameters.Add( "用途区分" ,OleDbType.VarChar ,3 ,"用途区分" );
					cmd.Parameters.Add( "時点修正率FLG" ,OleDbType.VarChar ,1 ,"時点修正率FLG" );
					cmd.Parameters.Add( "時点修正率1" ,OleDbType.VarChar ,5 ,"時点修正率1" );
					cmd.Parameters.Add( "時点修正率2" ,OleDbType.VarChar ,5 ,"時点修正率2" );
					cmd.Parameters.Add( "時点修正率3" ,OleDbType.VarChar ,5 ,"時点修正率3" );
					cmd.Parameters.Add( "状況類似番号" ,OleDbType.VarChar ,25 ,"状況類似番号" );
					cmd.Parameters.Add( "新路線価" ,OleDbType.Double ,1 ,"新路線価" );
					cmd.Parameters.Add( "EL" ,OleDbType.VarChar ,31 ,"EL" );
					break;
				case CRsnCommon.MODE_HYOJUN:
					cmd.CommandText = "INSERT INTO M_HYOJN (標準宅地番号,基準宅地FLG,住所,価格,地区区分,時点修正率FLG,時点修正率1,"+
						"時点修正率2,時点修正率3,状況類似番号,EL) VALUES(?,?,?,?,?,?,?,?,?,?,?)";

					cmd.Parameters.Add( "標準宅地番号" ,OleDbType.VarChar ,25 ,"標準宅地番号" );
					cmd.Parameters.Add( "基準宅地FLG" ,OleDbType.VarChar ,1 ,"基準宅地FLG" );
					cmd.Parameters.Add( "住所" ,OleDbType.VarChar ,254 ,"住所" );
					cmd.Parameters.Add( "価格" ,OleDbType.Integer ,4 ,"価格" );
					cmd.Parameters.Add( "地区区分" ,OleDbType.VarChar ,3 ,"地区区分" );
					cmd.Parameters.Add( "時点修正率FLG" ,OleDbType.VarChar ,1 ,"時点修正率FLG" );
					cmd.Parameters.Add( "時点修正率1" ,OleDbType.VarChar ,5 ,"時点修正率1" );
					cmd.Parameters.Add( "時点修正率2" ,OleDbType.VarChar ,5 ,"時点修正率2" );
					cmd.Parameters.Add( "時点修正率3" ,OleDbType.VarChar ,5 ,"時点修正率3" );
					cmd.Parameters.Add( "状況類似番号" ,OleDbType.VarChar ,25 ,"状況類似番号" );
					cmd.Parameters.Add( "EL" ,OleDbType.VarChar ,31 ,"EL" );
					break;
				case CRsnCommon.MODE_SOUZOKU:
					cmd.CommandText = "INSERT INTO M_SOUZOKU (EL,CHIKU_K,CHIKU_K_1,CHIKU_K_2,LINKNO,ROSEN_K,ROSEN_K_1,ROSEN_K_2,S_CODE,SHAKUCHI,SHAKUCHI_1,SHAKUCHI_2,Z_CODE) VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?)";

					cmd.Parameters.Add( "EL" ,OleDbType.VarChar ,31 ,"EL" );
					cmd.Parameters.Add( "CHIKU_K" ,OleDbType.SmallInt ,1 ,"CHIKU_K" );
					cmd.Parameters.Add( "CHIKU_K_1" ,OleDbType.SmallInt ,1 ,"CHIKU_K_1" );
					cmd.Parameters.Add( "CHIKU_K_2" ,OleDbType.SmallInt ,1 ,"CHIKU_K_2" );
					cmd.Parameters.Add( "LINKNO" ,OleDbType.Integer ,1 ,"LINKNO" );
					cmd.Parameters.Add( "ROSEN_K" ,OleDbType.Integer ,31 ,"ROSEN_K" );
					cmd.Parameters.Add( "ROSEN_K_1" ,OleDbType.Integer ,31 ,"ROSEN_K_1" );
					cmd.Parameters.Add( "ROSEN_K_2" ,OleDbType.Integer ,31 ,"ROSEN_K_2" );
					cmd.Parameters.Add( "S_CODE" ,OleDbType.VarChar ,5 ,"S_CODE" );
					cmd.Parameters.Add( "SHAKUCHI" ,OleDbType.VarChar ,1 ,"SHAKUCHI" );
					cmd.Parameters.Add( "SHAKUCHI_1" ,OleDbType.VarChar ,1 ,"SHAKUCHI_1" );
					cmd.Parameters.Add( "SHAKUCHI_2" ,OleDbType.VarChar ,1 ,"SHAKUCHI_2" );
					cmd.Parameters.Add( "Z_CODE" ,OleDbType.VarChar ,5 ,"Z_CODE" );
					break;

			}
		}

		/// <summary>
		/// ローカル属性データベースのELを、キーが一致する行に設定する
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="tbl"></param>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		private bool  Relation_InsetLinkCode( int mode ,DataTable tbl ,int CityCode )
		{
			// For each new row, the EL of the local row with the same key is used. Each EL is
			// given out at most once, so the first new row to match an EL gets it, and later
			// duplicates keep their row-index EL unless that EL is already in use.
			bool ret = false;
			string format = "";
			string filter;
			ArrayList elList = null;
			DataTable srcTbl;
			string keyname;
			string el;
			DataRow[] found;

			try
			{
				srcTbl = null;
				keyname = "";
				// Each mode reads EL and key from the city's local table through
				// CRsnCommon.GetDataTable; an unknown mode leaves srcTbl null.
				switch( mode )
				{
					case CRsnCommon.MODE_ROSEN:
						keyname = "路線番号";
						format = "{0} = '{1}'";
						srcTbl = CRsnCommon.GetDataTable( "SELECT EL,路線番号 FROM M_ROSEN" ,CityCode );
						break;
					case CRsnCommon.MODE_HYOJUN:
						keyname = "標準宅地番号";
						format = "{0} = '{1}'";
						srcTbl = CRsnCommon.GetDataTable( "SELECT EL,標準宅地番号 FROM M_HYOJN" ,CityCode );
						break;
					case CRsnCommon.MODE_SOUZOKU:
						keyname = "LINKNO";
						format = "{0} = {1}";
						srcTbl = CRsnCommon.GetDataTable( "SELECT EL,LINKNO FROM M_SOUZOKU" ,CityCode );
						break;
				}

				// With no local table, false is returned before any row is touched, so every row
				// keeps its index EL.
				if( srcTbl == null )
				  return ret;

				elList = new ArrayList();
				ArrayList matchedRows = new ArrayList();
				foreach( DataRow row in tbl.Rows )
				{
					// Keys for 路線番号 and 標準宅地番号 are quoted with apostrophes doubled, e.g. key A'1
					// gives 路線番号 = 'A''1'; LINKNO is unquoted, e.g. LINKNO = 57. Only the first
					// matching local row is used.
					filter = string.Format( format ,keyname ,row[keyname].ToString().Replace( "'" ,"''" ) );
					found = srcTbl.Select( filter );
					if( 0 < found.Length )
					{
						el = found[0]["EL"].ToString();
						if( 0 > SearchEL( elList ,el ) )
						{
							row["EL"] = el.Trim();
							elList.Add( el.Trim() );
							matchedRows.Add( row );
						}
					}
				}
				// usedList holds every EL after matching, so a renumbered row avoids both matched
				// ELs and the index ELs still in place.
				ArrayList usedList = new ArrayList();
				foreach( DataRow row in tbl.Rows )
					usedList.Add( row["EL"].ToString() );
				int next = 0;
				foreach( DataRow row in tbl.Rows )
				{
					// Example: rows with index ELs "0","1","2" where only row 0 matches a local EL
					// "1": after the first loop the ELs are "1","1","2"; row 1 holds an EL now
					// owned by row 0, so it takes the smallest unused number, "0", while row 2
					// keeps "2".
					if( matchedRows.Contains( row ) || 0 > SearchEL( elList ,row["EL"].ToString() ) )
						continue;
					while( 0 <= SearchEL( usedList ,next.ToString() ) )
						next++;
					row["EL"] = next.ToString();
					usedList.Add( row["EL"].ToString() );
				}
				ret = true;
			}
			catch( Exception )
			{
			}

			// SetRsnMdb does not check this result; after an exception, rows keep whatever ELs
			// were set before it.
			return ret;
		}

		/// <summary>
		/// 指定されたELがリストに存在する位置を返す
		/// </summary>
		/// <param name="list"></param>
		/// <param name="el"></param>
		/// <returns>見つからない場合は-1</returns>
		private int  SearchEL( ArrayList list ,string el )
		{
			// Linear search with string CompareTo; because it runs once per row, EL matching grows
			// with the square of the row count.
			for( int i = 0 ; i < list.Count ; i++ )
			{
				if( el.CompareTo( list[i].ToString() ) == 0 )
				  return i;
			}
			return -1;
		}

		/// <summary>
		/// Returns false for an unknown mode or an OleDbException; other exceptions, such as a
		/// converter's parse or cast failure, are not caught here.
		/// </summary>
		private bool  SetRsnMdb( DataTable rsntb ,string mdbfile,int mode ) 
		{
			// mdb用のOleDbコネクション
			OleDbConnection cn = null;
			OleDbDataAdapter da = null;
			// mdb格納用DataTable
			DataTable tbl = null;
			DataRow row;
			string tblname ="";
			int i;
			string status = "";
			bool add = false;
			
			switch( mode )
			{
				case CRsnCommon.MODE_ROSEN:
					tblname = "SELECT * FROM M_ROSEN";
					tbl = new DataTable( "M_ROSEN" );
					status = "路線価線属性 読み込み中 しばらくお待ちください。";
					break;
				case CRsnCommon.MODE_HYOJUN:
					tblname = "SELECT * FROM M_HYOJN";
					tbl = new DataTable( "M_HYOJN" );
					status = "標準宅地属性 読み込み中 しばらくお待ちください。";
					break;
				case CRsnCommon.MODE_SOUZOKU:
					status = "相続税路線価属性 読み込み中 しばらくお待ちください。"; 
					tbl = new DataTable( "M_SOUZOKU" );
					tblname = "SELECT * FROM M_SOUZOKU";
					break;
				default:
					return false;
			}

			m_RsnCommon.SetMainText( status ); 

			try
			{
				cn = new OleDbConnection( CRsnCommon.GetCatFileMdbConStr( mdbfile ) );
				cn.Open();

				// mdb読込用のOleDbDataAdapterを作成する
				da = new OleDbDataAdapter(tblname, cn);

				// mdb更新用のOleDbCommandを作成する
				da.InsertCommand = cn.CreateCommand();
				
				//テーブルのスキーマを読み込む。
				da.FillSchema( tbl ,SchemaType.Mapped);

				//mdb読込用のOleDbCommand内の列を作成する。
				SetCmdParameters( mode , da.InsertCommand );

				// shp読み込みDataTableデータをmdbファイル格納DataTableにコンバートする
				for( i = 0 ; i < rsntb.Rows.Count ; i++ )
				{
					// Each shape row becomes one new row whose EL is its index as a string, e.g.
					// the fifth row gets "4". A row is added only when its converter returns true;
					// the 路線価 and 標準宅地 converters return true whenever they return.
					row = tbl.NewRow();

					switch(mode)
					{
						case CRsnCommon.MODE_ROSEN:
							add = RsnCnvertRow( rsntb.Rows[i] , row, i.ToString() );
							break;
						case CRsnCommon.MODE_HYOJUN:
							add = HjnCnvertRow( rsntb.Rows[i] , row, i.ToString() );
							break;
						case CRsnCommon.MODE_SOUZOKU:
							add = SzkCnvertRow( rsntb.Rows[i] , row, i.ToString() );
							break;
					}
					//変換データを追加する
					if(add)
					  tbl.Rows.Add( row ); 
				}

				// 既存の属性データベースからELを取得して挿入する
				Relation_InsetLinkCode( mode ,tbl ,m_CityCode );
							
				// データテーブルからmdbファイルへ反映する
				da.Update(tbl);
						
				cn.Close();
				tbl.Dispose();
				da.Dispose();
			}
			catch(OleDbException)
			{
				if( cn != null )
				  cn.Close();
				if( da != null )
				  da.Dispose();
				tbl.Dispose();

				return false;
			}

			return true;
		}

		// 標準宅地属性の読込み
		private bool  HjnCnvertRow( DataRow src, DataRow dest ,string el)
		{
			// Each source field is cast to string, so a field that is not a string, such as
			// DBNull, throws InvalidCastException and ends the import; fields that are blank after
			// Trim leave the column unset.
			string work;

			dest["EL"] = el;

			work = (string)src["HYOTK_N"];				//標準宅地番号
			work = work.Trim();
			if( work.Length != 0 )
			  dest["標準宅地番号"] = work;

			work = (string)src["HYOTK_F"];	//基準宅地ＦＬＧ
			work = work.Trim();
			if( work.Length != 0 )
			  dest["基準宅地FLG"] = work;

			work = (string)src["SYOZAI"];				//住所
			work = work.Trim();
			if( work.Length != 0 )
			  dest["住所"] = work;
		
			work = (string)src["YOUTO"];			//地区区分
			work = work.Trim();
			if( work.Length != 0 )
			  dest["地区区分"] = work;

			// Int64.Parse accepts only an integer, e.g. "125000"; "125000.5" throws and ends the
			// whole import.
			work = (string)src["HYOTA_K"];			//価格
			work = work.Trim();
			if( work.Length != 0 )
			  dest["価格"] = Int64.Parse( work );


			work = (string)src["JITEN_K"];			//時点修正率FLG
			work = work.Trim();
			if( work.Length != 0 )
			  dest["時点修正率FLG"] = work;

			work = (string)src["JITEN_1"];			//時点修正率1
			work = work.Trim();
			if( work.Length != 0 )
			  dest["時点修正率1"] = work;

			work = (string)src["JITEN_2"];			//時点修正率2
			work = work.Trim();
			if( work.Length != 0 )
			  dest["時点修正率2"] = work;

			work = (string)src["JITEN_3"];			//時点修正率 3
			work = work.Trim();
			if( work.Length != 0 )
			  dest["時点修正率3"] = work;

			work = (string)src["JYOU"];			//状況類似番号
			work = work.Trim();
			if( work.Trim().Length != 0 )
			  dest["状況類似番号"] = work;

			return true;
		}

		//路線価属性の読込み
		private bool  RsnCnvertRow( DataRow src, DataRow dest ,string el)
		{
			// Same string-cast and blank rules as HjnCnvertRow; the last three numeric fields skip
			// values that do not parse instead of failing.
			string work;

			dest["EL"] = el;
			
			work = (string)src["ROSEN_N"];				//路線番号
			work = work.Trim();
			if( work.Length != 0 )
			  dest["路線番号"] = work;

			work = ((string)src["GAIRO_F"]);	//主要街路ＦＬＧ
			work = work.Trim();
			if( work.Length != 0 )
			  dest["主要街路FLG"] = work;
		
			work = (string)src["ROSEN_K"];	//路線価格
			work = work.Trim();
			if( work.Length != 0 )
			{
				// A value with a decimal point is parsed as double and rounded to the nearest
				// integer, ties to even: "1234.5" gives 1234 and "1235.5" gives 1236. A value
				// without one must be a plain integer or the import fails.
				if( work.IndexOf('.') < 0 )
				{
					dest["路線価格"] = Convert.ToInt32( work ); 
				}
				else
				{
					dest["路線価格"] = Convert.ToInt32( Convert.ToDouble(work) ); 
				}
			}

			work = (string)src["YOUTO"];			//用途区分
			work = work.Trim();
			if( work.Length != 0 )
			  dest["用途区分"] = work;

			work = (string)src["JITEN_1"];			//時点修正率1
			work = work.Trim();
			if( work.Length != 0 )
			  dest["時点修正率1"] = work;

			work = (string)src["JITEN_2"];			//時点修正率2
			work = work.Trim();
			if( work.Length != 0 )
			  dest["時点修正率2"] = work;

			work = (string)src["JITEN_3"];			//時点修正率 3
			work = work.Trim();
			if( work.Length != 0 )
			  dest["時点修正率3"] = work;

			work = (string)src["JYOU"];			//状況類似番号
			work = work.Trim();
			if( work.Length != 0 )
			  dest["状況類似番号"] = work;
				
			work = (string)src["KAKUSA_A"];	//総括格差率
			work = work.Trim();
			if( work.Trim().Length != 0 )
			{
				try
				{
					dest["総括格差率"] = Convert.ToDouble( work );
				}
				catch
				{
				}
			}

			work = (string)src["ROSEN_NK"];		//新路線価
			work = work.Trim();
			if( work.Length != 0 )
			{
				try
				{
					dest["新路線価"] = Convert.ToDouble( work ); 
				}
				catch
				{
				}
			}

			work = (string)src["KAKUSA_T"];	//総合調整格差率
			work = work.Trim();
			if( work.Trim().Length != 0 )
			{
				try
				{
					dest["総合調整格差率"] = Convert.ToDouble( work ); 
				}
				catch
				{
				}
			}

			return true;
		}
		// 相続税路線価属性の読込
		private bool  SzkCnvertRow(  DataRow src, DataRow dest, string el )
		{
			// Unlike the other converters, any failure here, such as a non-numeric code, returns
			// false, so only that row is dropped and the import carries on.
			try
			{
				dest["EL"] = el;
			
				// Source fields are shifted by one: CHIKU_K_1, _2 and _3 fill CHIKU_K, CHIKU_K_1
				// and CHIKU_K_2, and ROSEN_K_* and SHAKUCHI_* are mapped the same way.
				string work = (string)src["CHIKU_K_1"];
				work = work.Trim();
				if( work.Length != 0 )
					dest[ "CHIKU_K" ] = Convert.ToInt16( work );

				work = (string)src["CHIKU_K_2"];
				work = work.Trim();
				if( work.Length != 0 )
					dest[ "CHIKU_K_1" ] = Convert.ToInt16( work );

				work = (string)src["CHIKU_K_3"];
				work = work.Trim();
				if( work.Length != 0 )
					dest[ "CHIKU_K_2" ] = Convert.ToInt16( work );

				// LINK_NO is parsed to an integer, e.g. " 0057 " becomes 57, matching the Integer
				// parameter bound for LINKNO.
				work = (string)src["LINK_NO"];
				work = work.Trim();
				if( work.Length != 0 )
					dest[ "LINKNO" ] = Convert.ToInt32( work );

				work = (string)src["ROSEN_K_1"];
				work = work.Trim();
				if( work.Length != 0 )
					dest[ "ROSEN_K" ] = Convert.ToInt32( work );

				work = (string)src["ROSEN_K_2"];
				work = work.Trim();
				if( work.Length != 0 )
					dest[ "ROSEN_K_1" ] = Convert.ToInt32( work );

				work = (string)src["ROSEN_K_3"];
				work = work.Trim();
				if( work.Length != 0 )
					dest[ "ROSEN_K_2" ] = Convert.ToInt32( work );

				work = (string)src["S_CODE"];
				work = work.Trim();
				if( work.Length != 0 )
					dest[ "S_CODE" ] = work;

				work = (string)src["SHAKUCHI_1"];
				work = work.Trim();
				if( work.Length != 0 )
					dest[ "SHAKUCHI" ] = work;

				work = (string)src["SHAKUCHI_2"];
				work = work.Trim();
				if( work.Length != 0 )
					dest[ "SHAKUCHI_1" ] = work;

				work = (string)src["SHAKUCHI_3"];
				work = work.Trim();
				if( work.Length != 0 )
					dest[ "SHAKUCHI_2" ] = work;

				work = (string)src["Z_CODE"];
				work = work.Trim();
				if( work.Length != 0 )
					dest[ "Z_CODE" ] = work;


			}
			catch
			{
				return false;
			}

			return true;
		}
	}
}
