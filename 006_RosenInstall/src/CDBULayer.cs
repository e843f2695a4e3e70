/*
 * Deletes, reads and copies map layer rows held in database files over OLE DB, working one city at
 * a time (rows whose FLGDRAW equals the city code) or by the set of LINKCODEs found in a layer
 * table of another attribute database. Most methods run on the connection m_Con inherited from
 * CDBAccess and reach other files in the same statement through the "[;DATABASE=path].[table]"
 * form. Copies run as INSERT ... SELECT from this connection into the file named by
 * DestDB.TargetFullPath, adding a caller-given offset to LINKCODE or CODE. Point tables (_PT) hold
 * CODE equal to the main row's LINKCODE, and group element tables (_EL) hold the group's LINKCODE,
 * so the matching tables must be copied with matching offsets for the links to survive.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Collections;
using ActiveMap.Map.MapObject;

namespace RosenInstall
{
	/// <summary>
	///     CDBULayer クラスの概要の説明です。
	/// </summary>
	public class CDBULayer : CDBAccess
	{
		/// <summary>
		/// Table name used by InsertULayerMesh and GetInsertSql; the rows it receives always hold
		/// layer number, mesh size and block size in that column order.
		/// </summary>
		private const string		ULAYER_MESH = "ULAYER_MESH";

		public System.Text.StringBuilder	m_LogBuffer = null;	// Log
		// Method
		#region コンストラクタ
		public CDBULayer()
		{
		}
		#endregion

		#region レイヤ別削除処理
		// 回線
		public void ULayerDelete( string strTbl, int CityCode )
		{
			// Uses the inherited m_Con, which must already be open, because ExecuteNonQuery does
			// not open it.
			OleDbCommand		cmd = m_Con.CreateCommand();

			// データを削除
			cmd.CommandText = "DELETE FROM " + strTbl + " WHERE FLGDRAW=" + CityCode.ToString();
			cmd.ExecuteNonQuery();

			cmd.Dispose();
		}
		// Point付き
		public void ULayerDeletePT( string strTbl1, string strTbl2, int CityCode )
		{
			// strTbl2 is the point table whose CODE holds the LINKCODE of rows in strTbl1.
			OleDbCommand cmd = m_Con.CreateCommand();

			//	連結点データを削除
			cmd.CommandText = "DELETE FROM " + strTbl2 + " " +
							  "WHERE CODE IN (SELECT LINKCODE FROM " + strTbl1 + " WHERE FLGDRAW=" + CityCode.ToString() + ")";
			// Runs before the strTbl1 delete because its subquery finds the city's LINKCODEs in
			// strTbl1; once those rows are gone, the subquery would match nothing and the point
			// rows would be left behind.
			cmd.ExecuteNonQuery();

			// データを削除
			cmd.CommandText = "DELETE FROM " + strTbl1 + " WHERE FLGDRAW=" + CityCode.ToString();
			cmd.ExecuteNonQuery();

			cmd.Dispose();
		}
		// Group
		public void ULayerDeleteEL( int LayerNo, string strTbl1, string strTbl2, string sSourceDB )
		{
			// データソース構築
			if ( ! File.Exists( sSourceDB ) )
			{
				// 指定のデータベースを確認できなかったので
				// グループ要素削除処理を終了する。
				return;
			}
			// Builds an in-statement reference to another database file, so the subqueries below
			// read the source table without a second connection.
			string sDataSource	= "[;DATABASE=" + sSourceDB + "]";

			OleDbCommand cmd = m_Con.CreateCommand();

			// Takes the layer table name in the source database from CDBAttr for this layer
			// number; its LINKCODE column picks which rows are removed.
			string strSrcTbl	= CDBAttr.GetTableName( LayerNo );

			//	要素データを削除
			cmd.CommandText = "DELETE FROM " + strTbl1 + " " +
							  "WHERE LINKCODE IN (" +
							  "SELECT LINKCODE FROM " + sDataSource + ".[" + strSrcTbl + "])";
			cmd.ExecuteNonQuery();

			//	連結点データを削除
			cmd.CommandText = "DELETE FROM " + strTbl2 + " " +
							  "WHERE LINKCODE IN (" +
							  "SELECT LINKCODE FROM " + sDataSource + ".[" + strSrcTbl + "])";
			cmd.ExecuteNonQuery();
			cmd.ExecuteNonQuery();

			cmd.Dispose();
		}

		#endregion
		
		#region リンクコード最大取得処理
		// 線、ポリゴンレイヤ
		public int GetMaxLinkCode( string strTbl )
		{
			// Stays 0 when the table is empty, because MAX then returns one row holding NULL.
			int MaxLinkCode = 0;
			OleDbCommand cmd = m_Con.CreateCommand();

			// データ取得
			cmd.CommandText = "SELECT MAX(LINKCODE) FROM " + strTbl + ";";
			OleDbDataReader rs = cmd.ExecuteReader();
			try
			{
				if ( rs.Read() )
				{
					if ( ! rs.IsDBNull(0) )
					{
						// データのあるとき，取得
						MaxLinkCode = Convert.ToInt32( rs[0] );
					}
				}
			}
			finally
			{
				// Runs in finally so the reader is closed even if the conversion throws; m_Con
				// cannot run another command while a reader is still open on it.
				rs.Close();
				cmd.Dispose();
			}
			return MaxLinkCode;
		}
		#endregion
		
		#region リンクコード最小取得処理
		// 線、ポリゴンレイヤ
		public int GetMinLinkCode( string strTbl, int CityCode )
		{
			// Returns 0 when the city has no rows, because MIN then yields NULL and the conversion
			// is skipped.
			int MinLinkCode = 0;
			OleDbCommand cmd = m_Con.CreateCommand();

			// データ取得
			cmd.CommandText = "SELECT MIN(LINKCODE) FROM " + strTbl + " " +
							  "WHERE FLGDRAW=" + CityCode.ToString() ;
			OleDbDataReader rs = cmd.ExecuteReader();
			try
			{
				if ( rs.Read() )
				{
					if ( ! rs.IsDBNull(0) )
					{
						// データのあるとき，取得
						MinLinkCode = Convert.ToInt32( rs[0] );
					}
				}
			}
			finally
			{
				rs.Close();
				cmd.Dispose();
			}
			return MinLinkCode;
		}
		#endregion
		
		#region DataTable取得処理
		// 回線レイヤ
		public DataTable GetDataTable( string strTbl, int CityCode )
		{
			// SQLを構築
			string	sql		= "SELECT * FROM " + strTbl + " WHERE FLGDRAW=" + CityCode.ToString();
			// サービス部に指示要求する。
			OleDbDataAdapter dPtrAdapter = new OleDbDataAdapter( sql, m_Con );
			// データテーブルに格納
			System.Data.DataTable dPtrTbl = new DataTable(strTbl);
			// Fill opens and closes m_Con itself when it is closed, and leaves it open when it is
			// already open.
			dPtrAdapter.Fill( dPtrTbl );
			// サービスリソース解放
			dPtrAdapter.Dispose();

			// The returned table is named after strTbl and holds every column of the city's rows.
			return dPtrTbl;
		}
		// 連結点付き
		public DataTable GetDataTablePT( string strTbl1, string strTbl2, int CityCode )
		{
			// SQLを構築
			string	sql		= "SELECT * FROM " + strTbl2 + " " +
							  "WHERE CODE IN (SELECT LINKCODE FROM " + strTbl1 + " WHERE FLGDRAW=" + CityCode.ToString() + ")";
			// サービス部に指示要求する。
			OleDbDataAdapter dPtrAdapter = new OleDbDataAdapter( sql, m_Con );
			// データテーブルに格納
			System.Data.DataTable dPtrTbl = new DataTable(strTbl2);
			dPtrAdapter.Fill( dPtrTbl );
			// サービスリソース解放
			dPtrAdapter.Dispose();

			return dPtrTbl;
		}
		// グループ：地物要素
		public DataTable GetDataTableGroup( int LayerNo, string strTbl, string sSourceDB )
		{
			// データソース構築
			string	sDataSource	= "[;DATABASE=" + sSourceDB + "]";

			// Unlike ULayerDeleteEL, this method does not check first that sSourceDB exists, so a
			// missing file surfaces as an error from Fill.
			string	strSrcTbl	= CDBAttr.GetTableName( LayerNo );

			// SQLを構築
			string	sql		= "SELECT * FROM " + strTbl + " " +
							  "WHERE LINKCODE IN (" +
							  "SELECT LINKCODE FROM " + sDataSource + ".[" + strSrcTbl + "])";
			// サービス部に指示要求する。
			OleDbDataAdapter dPtrAdapter = new OleDbDataAdapter( sql, m_Con );
			// データテーブルに格納
			System.Data.DataTable dPtrTbl = new DataTable(strTbl);
			dPtrAdapter.Fill( dPtrTbl );
			// サービスリソース解放
			dPtrAdapter.Dispose();

			return dPtrTbl;
		}
		#endregion

		#region ULayer登録処理
		// 回線レイヤ
		public void ULayerInsert( string strTbl, UFigureType Type, int CityCode, int nAdd, CDBULayer DestDB )
		{
			// データソース構築
			string	sDataSource	= "[;DATABASE=" + DestDB.TargetFullPath + "]";

			OleDbCommand cmd = m_Con.CreateCommand();

			// 図形ごとに処理分割
			string	sql	= "";
			// Each figure type lists its own columns. Every branch shifts LINKCODE by nAdd and
			// keeps FLGDRAW. For example, with nAdd 500 a line with LINKCODE 3 is written as 503.
			switch ( Type )
			{
			case	UFigureType.Line:	// 線
				sql = "INSERT INTO " + sDataSource + ".[" + strTbl + "]" +
					  "(RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, PENCOLOR, NPENSTYLE, NPENWIDTH, NARROWTYPE1, NARROWTYPE2, NARROWSIZE, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, NAME) " +
					  " SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, [LINKCODE]+" + nAdd.ToString() + " AS ADDCODE, PTCOUNT, PENCOLOR, NPENSTYLE, NPENWIDTH, NARROWTYPE1, NARROWTYPE2, NARROWSIZE, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, NAME " +
					  " FROM " + strTbl + " WHERE FLGDRAW=" + CityCode.ToString();
				break;
			case	UFigureType.Polygon: // ポリゴン
				sql = "INSERT INTO " + sDataSource + ".[" + strTbl + "]" +
					  "(RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, HATCHCOLOR, NHATCHSTYLE, NPENSTYLE, NPENWIDTH, PENCOLOR, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, NAME) " +
					  " SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, [LINKCODE]+" + nAdd.ToString() + " AS ADDCODE, PTCOUNT, HATCHCOLOR, NHATCHSTYLE, NPENSTYLE, NPENWIDTH, PENCOLOR, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, NAME " +
					  " FROM " + strTbl + " WHERE FLGDRAW=" + CityCode.ToString();
				break;
			case	UFigureType.FString: // 文字列
				sql = "INSERT INTO " + sDataSource + ".[" + strTbl + "]" +
					  "(RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, FORECOLOR, BACKCOLOR, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3, NSIZE, BFONTBOLD, BFONTITALIC, BFONTSTRIKETHRU, BFONTUNDERLINE, NORIENTATION, STRFONTNAME, STRTEXT, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, NAME) " +
					  " SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, [LINKCODE]+" + nAdd.ToString() + " AS ADDCODE, FORECOLOR, BACKCOLOR, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3, NSIZE, BFONTBOLD, BFONTITALIC, BFONTSTRIKETHRU, BFONTUNDERLINE, NORIENTATION, STRFONTNAME, STRTEXT, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, NAME " +
					  " FROM " + strTbl + " WHERE FLGDRAW=" + CityCode.ToString();
				break;
			case	UFigureType.Symbol:	// シンボル
				sql = "INSERT INTO " + sDataSource + ".[" + strTbl + "]" +
					  "(RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, NSYMBOL, NORIENTATION, NSIZE, NPENWIDTH, PENCOLOR, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, AVALUE, NAME) " +
					  " SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, [LINKCODE]+" + nAdd.ToString() + " AS ADDCODE, NSYMBOL, NORIENTATION, NSIZE, NPENWIDTH, PENCOLOR, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, AVALUE, NAME " +
					  " FROM " + strTbl + " WHERE FLGDRAW=" + CityCode.ToString();
				break;
			case	UFigureType.Bitmap:	// ビットマップ
				sql = "INSERT INTO " + sDataSource + ".[" + strTbl + "]" +
					  "(RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, BIWIDTH, BIHEIGHT, NORIENTATION, STRFILENAME, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, TRANSPARENTCOLOR, TRANSPARENTFLG, AVALUE, NAME) " +
					  " SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, [LINKCODE]+" + nAdd.ToString() + " AS ADDCODE, BIWIDTH, BIHEIGHT, NORIENTATION, STRFILENAME, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, TRANSPARENTCOLOR, TRANSPARENTFLG, AVALUE, NAME " +
					  " FROM " + strTbl + " WHERE FLGDRAW=" + CityCode.ToString();
				break;
			default:
				// 処理無し（ここを通るのはおかしい）
				break;
			}
			cmd.CommandText = sql;

			// Copies only the city's rows, selected by FLGDRAW = CityCode as in ULayerDelete.
			cmd.ExecuteNonQuery();

			cmd.Dispose();
		}

		// Point付き
		public void ULayerInsertPT( string strTbl1, string strTbl2, int CityCode, int nAdd, CDBULayer DestDB )
		{
			// データソース構築
			string	sDataSource	= "[;DATABASE=" + DestDB.TargetFullPath + "]";

			OleDbCommand cmd = m_Con.CreateCommand();

			string	sql	= "";
			// CODE is shifted by the same nAdd, so the caller must pass the offset it used in
			// ULayerInsert for the parent table; with nAdd 500 a point row with CODE 3 becomes 503
			// and still matches its parent's new LINKCODE.
			sql = "INSERT INTO " + sDataSource + ".[" + strTbl2 + "]" +
				  "(CODE, SUBCODE, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3, PTX4, PTY4, PTX5, PTY5, PTX6, PTY6, PTX7, PTY7, PTX8, PTY8, PTX9, PTY9) " +
				  " SELECT [CODE]+" + nAdd.ToString() + " AS ADDCODE, SUBCODE, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3, PTX4, PTY4, PTX5, PTY5, PTX6, PTY6, PTX7, PTY7, PTX8, PTY8, PTX9, PTY9 " +
				  " FROM " + strTbl2 + " " +
				  "WHERE CODE IN (SELECT LINKCODE FROM " + strTbl1 + " WHERE FLGDRAW=" + CityCode.ToString() + ")";
			cmd.CommandText = sql;
			cmd.ExecuteNonQuery();

			cmd.Dispose();

		}

		// 2004/07/15 高速化対応
		// グループレイヤ
		public void ULayerInsertGroup( int LayerNo, string strTbl, int nAdd, CDBULayer DestDB, string sSourceAttrDB )
		{
			// データソース構築
			string	sDataSource1	= "[;DATABASE=" + DestDB.TargetFullPath + "]";
			// Three databases take part: rows are read through m_Con, written into DestDB's file,
			// and chosen by the LINKCODEs in the layer table of sSourceAttrDB.
			string	sDataSource2	= "[;DATABASE=" + sSourceAttrDB + "]";

			OleDbCommand cmd = m_Con.CreateCommand();

			string	sql	= "";
			// Rows are chosen by membership in the attribute table rather than by city code, so a
			// group row is copied only if its LINKCODE appears there.
			string	strSrcTbl	= CDBAttr.GetTableName( LayerNo );
			sql = "INSERT INTO " + sDataSource1 + ".[" + strTbl + "]" +
				  "(LINKCODE, PARENTCODE, RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, FLGDRAW, NAME) " +
				  " SELECT [LINKCODE]+" + nAdd.ToString() + " AS ADDCODE, PARENTCODE, RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, FLGDRAW, NAME " +
				  " FROM " + strTbl + " WHERE LINKCODE IN " +
				  "(SELECT LINKCODE FROM " + sDataSource2 + ".[" + strSrcTbl + "])";
			cmd.CommandText = sql;
			cmd.ExecuteNonQuery();

			cmd.Dispose();
		}

		/// <summary>
		/// ConvertList maps each UFigureType to an offset. The UID entry is added to LINKCODE so
		/// the element still points at its renumbered group, and the entry for the element's TYPE
		/// is added to CODE so it still points at its renumbered figure.
		/// </summary>
		public void ULayerInsertGroupEL( int LayerNo, string strTbl, IDictionary ConvertList, CDBULayer DestDB, string sSourceAttrDB )
		{
			// データソース構築
			string	sDataSource1	= "[;DATABASE=" + DestDB.TargetFullPath + "]";
			string	sDataSource2	= "[;DATABASE=" + sSourceAttrDB + "]";

			OleDbCommand cmd = m_Con.CreateCommand();

			// 図形ごとに処理分割
			string	sql	= "";
			string	strSrcTbl		= CDBAttr.GetTableName( LayerNo );
			// Unboxing throws if ConvertList has no UID entry; the same holds for each figure type
			// read in the loop.
			int		iCode50Add	= (int)ConvertList[UFigureType.UID];
			int		iAdd		= 0;
			UFigureType[] Types = CDBAttr.GetInstallFigure( LayerNo );

			for( int i=0; i<Types.Length-1; i++ )
			{
				UFigureType Type = Types[i];
				// Example: with a UID offset of 20 and a Line offset of 100, a line element row
				// with LINKCODE 5 and CODE 7 is written with LINKCODE 25 and CODE 107.
				iAdd = (int)ConvertList[Type];

				// One INSERT runs per figure type, filtered by TYPE as a byte value, because each
				// type has its own CODE offset.
				sql = "INSERT INTO " + sDataSource1 + ".[" + strTbl + "]" +
					  "(LINKCODE, TYPE, CODE, CELLSIZE, CELLNO, FLGDRAW) " +
					  " SELECT [LINKCODE]+" + iCode50Add.ToString() + " AS ADDCODE, TYPE, " +
					  " [CODE]+" + iAdd.ToString() + " AS ADDCODE2," +
					  " CELLSIZE, CELLNO, FLGDRAW " +
					  " FROM " + strTbl + " WHERE TYPE=" + ((byte)Type).ToString() +
					  " AND LINKCODE IN (SELECT LINKCODE FROM " + sDataSource2 + ".[" + strSrcTbl + "])";

				cmd.CommandText = sql;
				cmd.ExecuteNonQuery();
			}

			cmd.Dispose();
		}

		/// <summary>
		/// ULAYER_MESHテーブルインサート
		/// </summary>
		/// <param name="DestDB"></param>
		public void InsertULayerMesh( CDBULayer DestDB )
		{
			// Opens a separate connection from DestDB.StrCon instead of using m_Con, so this
			// writes to the destination database directly; both using blocks dispose the command
			// and connection even if a statement throws.
			using( OleDbConnection Con = new OleDbConnection( DestDB.StrCon ) )
			using( OleDbCommand cmd = Con.CreateCommand() )
			{
				Con.Open();

				// Clears the table first, so repeated calls leave only the fixed rows below and no
				// duplicates.
				cmd.CommandText = "DELETE FROM " + ULAYER_MESH;
				cmd.ExecuteNonQuery();

				// Each layer gets one row per mesh size, with a block size fixed for that layer.
				cmd.CommandText = GetInsertSql( 14, 1000, 50 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 14, 10000, 50 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 14, 100000, 50 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 14, 1000000, 50 );
				cmd.ExecuteNonQuery();

				cmd.CommandText = GetInsertSql( 15, 2000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 15, 100000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 15, 1000000, 10 );
				cmd.ExecuteNonQuery();

				cmd.CommandText = GetInsertSql( 16, 10000, 100 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 16, 100000, 100 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 16, 1000000, 100 );
				cmd.ExecuteNonQuery();

				cmd.CommandText = GetInsertSql( 17, 10000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 17, 100000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 17, 1000000, 10 );
				cmd.ExecuteNonQuery();

				cmd.CommandText = GetInsertSql( 18, 10000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 18, 100000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 18, 1000000, 10 );
				cmd.ExecuteNonQuery();

				cmd.CommandText = GetInsertSql( 19, 10000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 19, 100000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 19, 1000000, 10 );
				cmd.ExecuteNonQuery();

				cmd.CommandText = GetInsertSql( 20, 10000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 20, 100000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 20, 1000000, 10 );
				cmd.ExecuteNonQuery();

				cmd.CommandText = GetInsertSql( 30, 1000, 50 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 30, 10000, 50 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 30, 100000, 50 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 30, 1000000, 50 );
				cmd.ExecuteNonQuery();

				cmd.CommandText = GetInsertSql( 31, 2000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 31, 100000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 31, 1000000, 10 );
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// インサート用SQL取得
		/// </summary>
		/// <param name="nLayerNo">レイヤ番号</param>
		/// <param name="nMeshSize">配置メッシュサイズ</param>
		/// <param name="nBlockSize">配置ブロックサイズ</param>
		/// <returns>INSERT文</returns>
		private static string GetInsertSql( int nLayerNo, int nMeshSize, int nBlockSize )
		{
			const string	INSERT_SQL = "INSERT INTO {0} VALUES ( {1}, {2}, {3} )";
			// Uses VALUES without a column list, so the table's column order must match. For
			// example, (14, 1000, 50) gives "INSERT INTO ULAYER_MESH VALUES ( 14, 1000, 50 )".
			return string.Format( INSERT_SQL, ULAYER_MESH, nLayerNo, nMeshSize, nBlockSize );
		}
		
		/// <summary>
		/// グループ・グループ要素テーブルの描画フラグ更新
		/// </summary>
		/// <param name="LayerNo">レイヤ番号</param>
		public void UpdateHjnFlg( int LayerNo )
		{
			// テーブル名取得
			string	strTbl1	= "";
			string	strTbl2	= "";
			// Only the UID case of GetTableName is used here, giving GROUPn and GROUPn_EL.
			GetTableName( LayerNo, UFigureType.UID, out strTbl1, out strTbl2 );

			// 保障対象・影響なしのUPDATE
			OleDbCommand cmd = m_Con.CreateCommand();

			// フラグ更新保障対象⇒要素
			cmd.CommandText	= "UPDATE " + strTbl2 +
							  " SET FLGDRAW = 1 " + 
							  "WHERE LINKCODE IN (" +
							  "SELECT LINKCODE FROM " + strTbl1 + " WHERE FLGDRAW=1)";
			// Sets every element of a group flagged 1 to 1, whatever the element's current flag,
			// including elements already flagged 2.
			cmd.ExecuteNonQuery();

			// フラグ更新保障対象以外
			cmd.CommandText	= "UPDATE " + strTbl1 +
							  " SET FLGDRAW = 2 WHERE FLGDRAW=0";
			// Turns the remaining 0 flags in both tables into 2. Elements of groups flagged 1 were
			// raised to 1 by the previous step, so they do not end up at 2; values other than 0
			// are left as they are.
			cmd.ExecuteNonQuery();
			cmd.CommandText	= "UPDATE " + strTbl2 +
							  " SET FLGDRAW = 2 WHERE FLGDRAW=0";
			cmd.ExecuteNonQuery();

			cmd.Dispose();
		}

		// 図形タイプよりテーブル名を取得
		public void GetTableName( int LayerNo, UFigureType Type, out string strTbl1, out string strTbl2 )
		{
			// Both outputs start empty, so types without a point or element table, and any type
			// not listed, return an empty string.
			strTbl1	= "";
			strTbl2	= "";

			switch ( Type )
			{
			case	UFigureType.Line:	// 線
				// For example, LayerNo 14 gives LINE14 and LINE14_PT.
				strTbl1	= "LINE" + LayerNo.ToString();
				strTbl2	= "LINE" + LayerNo.ToString() + "_PT";
				break;
			case	UFigureType.Polygon: // ポリゴン
				strTbl1	= "POLY" + LayerNo.ToString();
				strTbl2	= "POLY" + LayerNo.ToString() + "_PT";
				break;
			case	UFigureType.Symbol:	// シンボル
				// Symbol, bitmap and text figures have no companion table, so strTbl2 stays empty
				// for them.
				strTbl1	= "SYMBOL" + LayerNo.ToString();
				break;
			case	UFigureType.Bitmap:	// ビットマップ
				strTbl1	= "BITMAP" + LayerNo.ToString();
				break;
			case	UFigureType.FString: // 文字列
				strTbl1	= "TEXT" + LayerNo.ToString();
				break;
			case	UFigureType.UID:	// 地物
				// UID gives the group table and its element table, matching the pair that
				// UpdateHjnFlg updates.
				strTbl1	= "GROUP" + LayerNo.ToString();
				strTbl2	= "GROUP" + LayerNo.ToString() + "_EL";
				break;
			default:
				// 処理なし
				break;
			}
		}
		#endregion
	}
}
