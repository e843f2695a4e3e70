/*
 * Records merge information in the city MDBs under the attribute folders chosen for one setup
 * item, or restores it from backup. Update first resolves those folders from the AttMdb table in
 * RsnK.MDB. It then computes the bounding rectangle of the item's InstCityCodes and writes it into
 * the MAP_VIEW table of each folder identity. Finally, for every code in BeforeCityCode, it opens
 * that city's MDB and either backs up and refills the merge tables or restores them.
 * BeforeCityCode, AfterCityCode, MapPath and SourcePath are set through properties before Update
 * runs.
 */
namespace RosenInstall
{
	using System;
	using System.IO;
	using System.Data;
	using System.Data.OleDb;
	using System.Collections;

	using ActiveMap.Map.MapObject;

	/// <summary>
	/// CUpDate_MapState の概要の説明です。
	/// </summary>
	public class CUpDate_MapState
	{
		/// <summary>
		/// Connection string prefix for Jet 4.0; callers append the .mdb path to form the full
		/// string.
		/// </summary>
		private const string MDB_PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=";
        /// <summary>
        /// Each backup name pairs with a live name, and every Info table is created, copied or
        /// dropped together with the List table of the same kind.
        /// </summary>
        private const string TBL_INFO_BACK  = "合併InfoBackUp";
        private const string TBL_LIST_BACK  = "合併ListBackUp";
        private const string TBL_INFO       = "合併Info";
        private const string TBL_LIST       = "合併List";

		private ArrayList m_AfterCityCode;		///	旧地図エリアへコピーする市区町村。（合併後の市区町村）
		private ArrayList m_BeforeCityCode;		///	上２桁計算に利用する、合併前の市区町村。
		private DBCommon m_DBCommon;
		private UpDateMdbMode m_Mode;
		/// <summary>
		/// Supplies DataGroupIdentity, MapIdentity, DataInstType, InstCityCodes and RsnCityCode to
		/// Update.
		/// </summary>
		private CSetupItem m_SetupItem;
		/// <summary>
		/// Folder searched first for MAPINFOR.MDB when looking up city rectangles; SourcePath is
		/// the fallback folder for CITYRECT.MDB.
		/// </summary>
		private string m_MapPath;
		private string m_SourcePath;

		public string MapPath
		{
			set
			{
				this.m_MapPath = value;
			}
			get
			{
				return m_MapPath;
			}
		}
		public string SourcePath
		{
			set
			{
				this.m_SourcePath = value;
			}
			get
			{
				return m_SourcePath;
			}
		}

		/// <summary>
		/// 旧地図エリアへコピーする市区町村。（合併後の市区町村）
		/// </summary>
		public ArrayList AfterCityCode
		{
			set
			{
				this.m_AfterCityCode = value;
			}
			get
			{
				return m_AfterCityCode;
			}
		}
		/// <summary>
		/// 上２桁計算に利用する、合併前の市区町村。
		/// </summary>
		public ArrayList BeforeCityCode
		{
			set
			{
				this.m_BeforeCityCode = value;
			}
			get
			{
				return m_BeforeCityCode;
			}
		}
		public CUpDate_MapState( CSetupItem SetupItem)
		{
			m_DBCommon = new DBCommon();
			m_SetupItem = SetupItem;
		}

		/// <summary>
		/// 住所マスターアップデイト
		/// </summary>
		/// <param name="Mode">復元か復元以外</param>
		/// <returns>失敗、成功</returns>
		public bool Update( UpDateMdbMode Mode )
		{
			m_Mode = Mode;
			// A missing code list returns false before any database is touched.
			if( m_BeforeCityCode == null ) 
			{
				return false;
			}
			if( m_AfterCityCode == null ) 
			{
				return false;
			}

			// Each key is an AttMdb Identity and each value is its RootPath joined with "AttMdb"
			// plus that Identity; returns an empty table when no bit 1, 2 or 4 is set in
			// DataInstType.
			Hashtable AttMdbHash = GetDataGroupFolder( m_SetupItem.DataGroupIdentity
				, m_SetupItem.MapIdentity
				, m_SetupItem.DataInstType );

			// 対象市区町村の範囲名得計算
			CIRect attrect;
			// When no code finds a rectangle, MAP_VIEW keeps its stored extents.
			bool foundRect = GetCityRect( m_SetupItem.InstCityCodes, out attrect );

			// MAP_VIEW の更新
			string strIdentity;
			// Each MAP_VIEW table name carries the identity as a suffix, so key 3 updates
			// MAP_VIEW3. The bool result is ignored, so a failed update does not stop the city MDB
			// pass.
			foreach( System.Collections.DictionaryEntry myde in AttMdbHash )
			{
				strIdentity = myde.Key.ToString();
				if( foundRect )
				{
					this.UpdateMapView_MapRect( strIdentity, m_SetupItem.RsnCityCode, attrect );
				}
			}

			string CityPath;
			string folder;
			string strKey;
			foreach( System.Collections.DictionaryEntry myde in AttMdbHash )
			{
				strKey = myde.Key.ToString();
				folder = myde.Value.ToString();
				// Each code goes through Convert.ToInt32, so a non-numeric code throws. A city
				// whose MDB file does not exist is skipped, because UpDateCityMDB returns false
				// for it and that result is ignored.
				foreach( string code in m_BeforeCityCode )
				{
					CityPath = GetCityPath( folder, System.Convert.ToInt32(code) );
					UpDateCityMDB( CityPath, code, strKey, Mode );
				}
			}
			return true;
		}
		/// <summary>
		/// 市区町村の範囲枠を算出
		/// </summary>
		/// <param name="Codes">市区町村コード</param>
		/// <param name="mapRect">範囲枠</param>
		/// <returns>true = OK.false = NG</returns>
		private bool GetCityRect( ArrayList Codes, out CIRect mapRect )
		{
			ArrayList tmprects;
			ArrayList rects = new ArrayList();
			ArrayList codearray = new ArrayList();
			// On the false path the caller gets this freshly constructed CIRect rather than null.
			mapRect = new CIRect();

			// Each code is looked up on its own so MAPINFOR.MDB can be tried first and
			// CITYRECT.MDB used only for codes it lacks.
			foreach( string strcode in Codes )
			{
				codearray.Clear();
				codearray.Add( strcode );
				tmprects = GetCityRect( System.IO.Path.Combine( m_MapPath, "MAPINFOR.MDB" ), codearray );
				if( tmprects.Count < 1 )
				{
					tmprects = GetCityRect( System.IO.Path.Combine( m_SourcePath, "CITYRECT.MDB" ), codearray );
				}
				if( 0 < tmprects.Count )
				{
					// Only the first rectangle found for each code counts, even if the table holds
					// several rows for it.
					rects.Add( tmprects[0] as CIRect );
				}
			}
			if( 0 < rects.Count )
			{
				mapRect = this.RectMaxMin( rects );
				return true;
			}
			return false;
		}
		/// <summary>
		/// 矩形の最大最小は得する
		/// </summary>
		/// <param name="Rects"></param>
		/// <returns></returns>
		private CIRect RectMaxMin( ArrayList Rects )
		{
			// Returns null for an empty list; the caller in this class checks the count first.
			if( Rects.Count == 0 )
			{
				return null;
			}
			CIRect tmprect = Rects[0] as CIRect;
			CIRect rect = new CIRect();

			// Seeding from the first rectangle makes the loop's first pass compare that rectangle
			// with itself.
			rect.Top    = tmprect.Top;
			rect.Left   = tmprect.Left;
			rect.Bottom = tmprect.Bottom;
			rect.Right  = tmprect.Right;
			foreach( CIRect attrect in Rects )
			{
				// Left and Top take the minimum, Right and Bottom the maximum. For example,
				// (L10,T20,R30,B40) and (L5,T25,R35,B38) merge to (L5,T20,R35,B40).
				rect.Left   = Math.Min( System.Convert.ToInt32(rect.Left),   System.Convert.ToInt32(attrect.Left) );
				rect.Top    = Math.Min( System.Convert.ToInt32(rect.Top),    System.Convert.ToInt32(attrect.Top) );
				rect.Right  = Math.Max( System.Convert.ToInt32(rect.Right),  System.Convert.ToInt32(attrect.Right) );
				rect.Bottom = Math.Max( System.Convert.ToInt32(rect.Bottom), System.Convert.ToInt32(attrect.Bottom) );
			}
			return rect;
		}

		/// <summary>
		/// 市区町村コードより バウンド取得
		/// </summary>
		/// <param name="filename">対象MDB</param>
		/// <param name="codes">市区町村コード</param>
		/// <returns>バウンド</returns>
		private ArrayList GetCityRect( string filename, ArrayList codes )
		{
			OleDbConnection   con = null;
            OleDbCommand           cmd = null;
			OleDbDataAdapter da  = null;
			System.Data.DataTable tbl = new System.Data.DataTable("市区町村範囲");
			ArrayList cityArray =new ArrayList();

			// A missing file yields an empty list, which the caller treats as not found before
			// trying the fallback MDB.
			if( !File.Exists( filename ) )
			{
				return cityArray;
			}

			try
			{
				con = new OleDbConnection( MDB_PROVIDER + filename );
				con.Open();
				cmd = con.CreateCommand();
				da = new OleDbDataAdapter( cmd );

				foreach( string strcode in codes )
				{
					// Clearing the shared table before each Fill keeps rows from an earlier code
					// out of this code's results.
					tbl.Clear();
					// Both sides are compared as numbers, so leading zeros do not matter. For
					// example, "01100" matches a stored "1100".
					cmd.CommandText = "SELECT * FROM 市区町村範囲  WHERE CLng(都道府県市区町村コード) = " + System.Convert.ToInt32( strcode );
					da.Fill( tbl );
					if( 0 < tbl.Rows.Count )
					{
						foreach( DataRow dr in tbl.Rows )
						{
							CIRect rect = new CIRect();
							rect.Bottom = System.Convert.ToInt32( dr["登録地図範囲BOTTOM"] );
							rect.Top    = System.Convert.ToInt32( dr["登録地図範囲TOP"] );
							rect.Right  = System.Convert.ToInt32( dr["登録地図範囲RIGHT"] );
							rect.Left   = System.Convert.ToInt32( dr["登録地図範囲LEFT"] );
							cityArray.Add( rect );
						}
					}
				}
			}
			catch( Exception err )
			{
				throw err;
			}
			finally
			{
				da.Dispose();
				cmd.Dispose();
				con.Close();
				con.Dispose();
			}
			return cityArray;
		}

		/// <summary>
		/// 市区町村MDBのパスを作成        
		/// </summary>
		/// <param name="AttMdbPath"></param>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		private string GetCityPath( string AttMdbPath, int CityCode )
		{
			return System.IO.Path.Combine( AttMdbPath, GetCityPath( CityCode ) );
		}
		/// <summary>
		/// 旧MDBより市区町村MDBのパスを作成        
		/// </summary>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		private string GetCityPath( int CityCode )
		{
			// The first two digits of a five-digit code give the prefecture folder; 13101 gives
			// the path 13\13101.mdb.
			int pref = CityCode / 1000;									//都道府県コード
			return System.IO.Path.Combine( pref.ToString( "00" ), CityCode.ToString( "00000" ) + ".mdb" );
		}

		/// <summary>
		/// SQL文字列リテラル用に単一引用符をエスケープ
		/// </summary>
		/// <param name="value">値</param>
		/// <returns>エスケープ済みの値</returns>
		private static string SqlText( string value )
		{
			// Doubling each single quote lets the value sit inside a quoted SQL literal, so O'Ta
			// becomes O''Ta; null becomes an empty literal.
			if( value == null )
			{
				return "";
			}
			return value.Replace( "'", "''" );
		}

		/// <summary>
		/// 地図設定するTownMDBの親フォルダを取得
		/// </summary>
		/// <param name="Identity">地図ID</param>
		/// <returns>市区町村MDBの親フォルダのパス</returns>
		private Hashtable GetDataGroupFolder( string Identity, string MapIdentity, int DataInstType )
		{
			string path;
			int ret;

			Hashtable htFolders = new Hashtable();
			DataTable tbl;
			
			bool Att, Att2, Level0;
			Att = Att2 = Level0 = false;

			// DataInstType is read as bit flags: 2 selects Att, 4 selects Att2 and 1 selects
			// Level0. For example, 6 sets both Att and Att2.
			ret = DataInstType & 2 ;
			if( 0 < ret )
			{
				Att = true;
			}

			ret = DataInstType & 4 ;
			if( 0 < ret )
			{
				Att2 = true;
			}

			ret = DataInstType & 1 ;
			if( 0 < ret )
			{
				Level0 = true;
			}

			// Both Att flags take every AttMdb row of the map. Att alone takes rows with
			// BaseIdentity at or below Identity, and Att2 alone takes rows at or above it. Only
			// when neither is set does Level0 pick the row whose Identity equals Identity.
			if( Att && Att2 )
			{
				//Att ATT2
				tbl = m_DBCommon.GetDataTable( "SELECT RootPath,Identity FROM AttMdb where Map = '" + SqlText( MapIdentity ) + "'", m_DBCommon.GetRsnKConStr() );
			}
			else if( Att )
			{
				//Att以下
				tbl = m_DBCommon.GetDataTable( "SELECT RootPath,Identity FROM AttMdb where Map = '" + SqlText( MapIdentity ) + "' AND CInt(BaseIdentity) <= " + System.Convert.ToInt32( Identity ), m_DBCommon.GetRsnKConStr() );
			}
			else if( Att2 )
			{
				//Att2以下				  

				tbl = m_DBCommon.GetDataTable( "SELECT RootPath,Identity FROM AttMdb where Map = '" + SqlText( MapIdentity ) + "' AND CInt(BaseIdentity) >= " + System.Convert.ToInt32( Identity ), m_DBCommon.GetRsnKConStr() );


			}
			else if( Level0 )
			{
				//Level0のみ 
				tbl = m_DBCommon.GetDataTable( "SELECT RootPath,Identity FROM AttMdb where Identity = '" + SqlText( Identity ) + "'", m_DBCommon.GetRsnKConStr() );
			}
			else
			{
				//いずれでもない場合は、終了
				return htFolders;
			}

			// A root R with Identity 3 gives R\AttMdb3. A second row with the same Identity makes
			// Hashtable.Add throw.
			if( 0 < tbl.Rows.Count )
			{
				foreach( DataRow dr in tbl.Rows )
				{
					path = System.IO.Path.Combine( dr[0].ToString(), "AttMdb" + dr[1].ToString() );
					htFolders.Add( dr[1].ToString(), path );
				}	
			}
			return htFolders;
		}


		/// <summary>
		/// MAP_VIEWの更新
		/// </summary>
		/// <param name="identity"></param>
		/// <param name="mapRect"></param>
		/// <returns></returns>
		private bool UpdateMapView_MapRect( string identity, string code, CIRect mapRect )
		{
			string sql;

			// The rectangle values are numbers and go in unquoted; only the code is escaped with
			// SqlText.
			sql = "UPDATE MAP_VIEW" 
				+ identity 
				+ " SET 登録範囲LEFT = " + mapRect.Left
				+ ",登録範囲TOP = " + mapRect.Top
				+ ",登録範囲RIGHT = " + mapRect.Right
				+ ",登録範囲BOTTOM = " + mapRect.Bottom
				+ " where CODE = '" + SqlText( code ) + "'";

			// Returns false rather than throwing when the database cannot be opened or the
			// statement fails.
			return m_DBCommon.CommdExecuteNonQuery( sql, m_DBCommon.GetRsnKConStr() );
		}
		/// <summary>
		/// 対象市区町村の、アップデイト
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="Citycode"></param>
		/// <param name="Identity"></param>
		/// <returns></returns>
		private bool UpDateCityMDB( string filename, string citycode, string identity, UpDateMdbMode Mode )
		{
			OleDbConnection con = null;
			OleDbCommand   cmd = null;
			System.Collections.Hashtable htTable;

			if( !File.Exists( filename ) )
			{
				return false;
			}

			try
			{
				con = new OleDbConnection( MDB_PROVIDER + filename );
				con.Open();
				// The table list is read once at open time, so later checks in this call do not
				// see tables dropped or created here.
				htTable = GetTableNameList( con );
				cmd = con.CreateCommand();

				// Restore runs only when the backup Info table exists. Live tables are dropped and
				// then refilled only if the backup holds rows, and the backups are dropped in
				// every case. An empty backup therefore leaves no live merge tables.
				if( Mode == UpDateMdbMode.RESTORE )
				{
					//backup table の存在チェック
                    if( true == htTable.ContainsKey( TBL_INFO_BACK ) )
					{
						//合併InfoBackUp　_> 合併Info			
                        if( true == htTable.ContainsKey( TBL_INFO ) )
						{
                            cmd.CommandText = "DROP TABLE " + TBL_INFO;
							cmd.ExecuteNonQuery();
                            cmd.CommandText = "DROP TABLE " + TBL_LIST;
							cmd.ExecuteNonQuery();
						}

						cmd.CommandText = "SELECT COUNT(*) FROM " + TBL_INFO_BACK;
						if( 0 < System.Convert.ToInt32( cmd.ExecuteScalar() ) )
						{
                            cmd.CommandText = "SELECT * INTO " + TBL_INFO + " FROM " + TBL_INFO_BACK;
							cmd.ExecuteNonQuery();

                            cmd.CommandText = "SELECT * INTO " + TBL_LIST + " FROM " + TBL_LIST_BACK;
                            cmd.ExecuteNonQuery();
						}

						//合併InfoBackUp　消去
						cmd.CommandText = "DROP TABLE " + TBL_INFO_BACK;
						cmd.ExecuteNonQuery();
						//合併ListBackUp　消去
						cmd.CommandText = "DROP TABLE " + TBL_LIST_BACK;
						cmd.ExecuteNonQuery();
					}
				}
				else
				{
					//backup table の存在チェック
                    if( false == htTable.ContainsKey( TBL_INFO_BACK ) )
					{
						//合併Infoが存在する場合は、合併Info～合併InfoBackUp　へ複製
                        if( true == htTable.ContainsKey( TBL_INFO ) )
						{
                            cmd.CommandText = "SELECT * INTO " + TBL_INFO_BACK + " FROM " + TBL_INFO;
							cmd.ExecuteNonQuery();
                            cmd.CommandText = "SELECT * INTO " + TBL_LIST_BACK + " FROM " + TBL_LIST;
							cmd.ExecuteNonQuery();
						}
						else
						{
                            // With no live tables yet, empty backups are created, so a later
                            // restore drops the live tables instead of copying anything back.
                            GapaiTBL_Create( cmd, TBL_INFO_BACK );
                            GapaiTBL_Create( cmd, TBL_LIST_BACK );
						}
					}

					//ない場合は新規作成
					if( false == htTable.ContainsKey( TBL_INFO ) )
					{
                        GapaiTBL_Create( cmd, TBL_INFO );
                        GapaiTBL_Create( cmd, TBL_LIST );
					}

					// 合併情報のクリア
                    cmd.CommandText = "DELETE FROM " + TBL_INFO;
					cmd.ExecuteNonQuery();
                    cmd.CommandText = "DELETE FROM " + TBL_LIST;
					cmd.ExecuteNonQuery();

					//合併情報のコピー
					string mapviewDB = System.IO.Path.Combine( System.Windows.Forms.Application.StartupPath, "RsnK.MDB" );

					string sourceDir = "[;DATABASE=" + mapviewDB + "].MAP_VIEW" + identity;
                    cmd.CommandText = "INSERT INTO " + TBL_INFO + "([CODE],[都道府県コード],[市区町村コード],[都道府県名],[市区町村名],[統廃合CODE],[座標系],[登録範囲LEFT],[登録範囲TOP],[登録範囲RIGHT],[登録範囲BOTTOM]) "
						+ " SELECT [CODE],[都道府県コード],[市区町村コード],[都道府県名],[市区町村名],[統廃合CODE],[座標系],[登録範囲LEFT],[登録範囲TOP],[登録範囲RIGHT],[登録範囲BOTTOM]"
						+ " FROM " + sourceDir + " WHERE CODE = '" + SqlText( citycode ) + "'";
					cmd.ExecuteNonQuery();

					//合併後市区町村のコピー
					foreach( string tcode in m_AfterCityCode )
					{
                        cmd.CommandText = "INSERT INTO " + TBL_LIST + "( [CODE],[市区町村名]) "
							+ " VALUES( '" + SqlText( tcode ) + "','" + SqlText( tcode ) + "' )";
							
						cmd.ExecuteNonQuery();
					}
				}
			}
			catch( Exception err )
			{
				throw err;
			}
			finally
			{
				cmd.Dispose();
				con.Close();
				con.Dispose();
			}
			return true;
		}

        /// <summary>
        /// わが社 合併図操作コントロール専用テーブル作成
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="tblname"></param>
        public void GapaiTBL_Create( System.Data.OleDb.OleDbCommand cmd, string tblname )
        {
            // All four merge tables share this layout, which holds every column named by the
            // INSERT in UpDateCityMDB.
            cmd.CommandText
                    = "CREATE TABLE " + tblname + "("
                    + "CODE VARCHAR(5)," 
                    + "都道府県コード VARCHAR(2)," 
                    + "市区町村コード VARCHAR(3)," 
                    + "都道府県名 VARCHAR(8)," 
                    + "市区町村名 VARCHAR(24)," 
                    + "編集地区 YESNO," 
                    + "表示地区 YESNO," 
                    + "統廃合CODE VARCHAR(5),"
                    + "座標系 SMALLINT," 
                    + "登録範囲LEFT INTEGER," 
                    + "登録範囲TOP INTEGER," 
                    + "登録範囲RIGHT INTEGER," 
                    + "登録範囲BOTTOM INTEGER" 
                    + ")";
            cmd.ExecuteNonQuery();
        }

		/// <summary>
		/// テーブル名称のArrayを返す
		/// </summary>
		/// <param name="con"></param>
		/// <returns></returns>
		private Hashtable GetTableNameList(System.Data.OleDb.OleDbConnection con)
		{
			System.Data.DataTable dt = null;
            System.Collections.Hashtable htTable = new Hashtable();
			try
			{
				// The restriction limits the rows to TABLE_TYPE TABLE, leaving out views and
				// system tables.
				dt = con.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE"});

				string strTIDs;
				foreach (System.Data.DataRow dr in dt.Rows)
				{
					strTIDs = dr["TABLE_NAME"].ToString();
					if( !htTable.ContainsKey( strTIDs ) )
					{
						htTable.Add( strTIDs, strTIDs );
					}
				}
				dt.Dispose();
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
			return htTable;
		}
	}
}
