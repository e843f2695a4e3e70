/*
 * Builds Access database paths and connection strings from the executable's folder and a shared
 * attribute root, and reads prefecture, city, extent, coordinate system and password rows through
 * OLE DB. AttMdbFullPath and MapViewTblName sit in static fields shared by every instance, so they
 * must be set before GetLayerPath, GetAttPath or any query that names the map view table.
 * GetRsnConStr points at RsnK.MDB beside the executable and feeds GetPrefList, GetCityList and
 * CheckPassword. The per-city paths from GetLayerPath and GetAttPath go through GetConnectStr
 * before reaching GetBoudingBox or GetZahyokei. Each query opens its own connection.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using ActiveMap.Map;
using ActiveMap.Map.MapObject;

namespace Data_In_Out
{

    public class CDataCommon
    {

        /// <summary>
        /// Captures the executable's folder once; BasePath and GetRsnMDBPath build on this
        /// per-instance value.
        /// </summary>
        public CDataCommon()
        {
            m_BasePath  = Application.StartupPath;
        }

        /// <summary>
        /// Held as text, but GetLayerPath and GetAttPath parse it as a 16-bit number when the city
        /// code is 20431, so a non-numeric or out-of-range value makes those calls throw.
        /// </summary>
        public string BaseIdentity
        {
            get
            {
                return( m_strBaseIdentity );
            }
            set
            {
                m_strBaseIdentity = value;
            }
        }

        /// <summary>
        /// Data Source is the last key in MDB_PROVIDER, so the file path is simply appended to it.
        /// </summary>
        public string GetRsnConStr()
        {
            string  path  = GetRsnMDBPath();
            return( MDB_PROVIDER + path );
        }

        public string GetConnectStr( string strLayerPath )
        {
            return( MDB_PROVIDER + strLayerPath );
        }

        public string GetRsnMDBPath()
        {
            return( m_BasePath + System.IO.Path.DirectorySeparatorChar + "RsnK.MDB" ); 
        }

        /// <summary>
        /// Pads the code to five digits and uses its first two digits as both the subfolder and the
        /// file prefix, e.g. 1234 becomes 01234, giving AttMdbFullPath\01\01ULayer.mdb. For 20431
        /// under a BaseIdentity of 2603 or more, the code 21000 is used instead, giving
        /// AttMdbFullPath\21\21ULayer.mdb.
        /// </summary>
        public string GetLayerPath( int nCityCode )
        {
            string      strZokusei  = null;
            string      strCityCode = null;

            // && short-circuits, so BaseIdentity is parsed only for city 20431 and may be left
            // unset for every other city.
            if( nCityCode == 20431 && Convert.ToInt16(m_strBaseIdentity) >= 2603 /*送り先ID=2603以降の時だけ*/)
            {
                strCityCode = string.Format( "{0:00000}", int.Parse("21000") );//コード21000のレイヤー(X-Yの境界を含んでる)を使う(送りID 2603)
                strZokusei  = Path.Combine( m_AttMdbFullPath, strCityCode.Substring(0,2), strCityCode.Substring(0,2) + @"ULayer.mdb" );
            }
            else
            {
                strCityCode = string.Format( "{0:00000}", nCityCode );
                strZokusei  = Path.Combine( m_AttMdbFullPath, strCityCode.Substring(0,2), strCityCode.Substring(0,2) + @"ULayer.mdb" );
            }
            return( strZokusei );
        }

        /// <summary>
        /// Uses the same two-digit subfolder as GetLayerPath but names the file by the full
        /// five-digit code, e.g. 01234 gives AttMdbFullPath\01\01234.mdb. In the 20431 case only
        /// the folder switches to 21; the file keeps the requested code, giving
        /// AttMdbFullPath\21\20431.mdb.
        /// </summary>
        public string GetAttPath( int nCityCode )
        {
            string      strZokusei  = null;
            string      strCityCode = null;

            if( nCityCode == 20431 && Convert.ToInt16(m_strBaseIdentity) >= 2603 /*送り先ID=2603以降の時だけ*/)
            {
                strCityCode = string.Format( "{0:00000}", int.Parse("21000") );//コード21000のレイヤー(X-Yの境界を含んでる)を使う(送りID 2603)
                strZokusei  = Path.Combine( m_AttMdbFullPath, strCityCode.Substring(0,2), nCityCode.ToString() + ".mdb" );
            }
            else
            {
                strCityCode = string.Format( "{0:00000}", nCityCode );
                strZokusei  = Path.Combine( m_AttMdbFullPath, strCityCode.Substring(0,2), strCityCode + ".mdb" );
            }

            return( strZokusei );
        }

        public DataTable GetPrefList()
        {
            string      sql;
            string      mdb = null;
            
            mdb = GetRsnConStr();
                
            // DISTINCT yields one row per distinct pair of 都道府県コード and 都道府県名 from the table named
            // by MapViewTblName.
            sql = string.Format( "SELECT DISTINCT 都道府県コード,都道府県名 FROM {0}", MapViewTblName );

            return( GetDataTable( sql, mdb ) );
        }

        public DataTable GetCityList( string strPref )
        {
            string      mdb    = GetRsnConStr();
            
            // A null strPref becomes an empty literal, and each single quote is doubled so the
            // value stays inside the quoted literal, e.g. O'X is sent as 'O''X'.
            string      sql    = string.Format( "SELECT CODE, 市区町村コード, 市区町村名 FROM {0} WHERE ((都道府県コード)='{1}') ORDER BY 市区町村コード", MapViewTblName, ( strPref ?? "" ).Replace( "'", "''" ) );

            return( GetDataTable( sql, mdb ) );
        }

        /// <summary>
        /// Runs sql against the connection string mdb and returns the filled table. The connection
        /// is opened explicitly so that an open failure disposes it before rethrowing. On a fill
        /// failure the adapter is disposed and the connection closed before the exception is thrown
        /// again.
        /// </summary>
        public DataTable GetDataTable( string sql, string mdb )
        {

            OleDbDataAdapter    da;
            DataTable           dt;
                
            da = new OleDbDataAdapter();

            OleDbConnection     conn = new OleDbConnection( mdb );
            try
            {
                conn.Open();
            }
            catch
            {
                conn.Dispose();
                throw;
            }

            dt = new DataTable();
            da.SelectCommand = conn.CreateCommand();
            da.SelectCommand.CommandText = sql;
            try
            {
                da.Fill( dt );
            }
            catch( Exception ex )
            {
                da.Dispose();
                conn.Close();
                throw ex;
            }
            da.Dispose();
            conn.Close();

            return( dt );
        }

        /// <summary>
        /// Reads the registered extent and the coordinate system of one city through the connection
        /// string strZokusei. Returns null, with sKei left at 0, when no row matches, or after
        /// showing a message box when any of the five columns is DBNull. Each extent value is
        /// multiplied by 10, e.g. a stored 登録範囲LEFT of 12345 becomes a Left of 123450.
        /// </summary>
        public CIRect GetBoudingBox( string strZokusei, int nCityCode, out short sKei )
        {
            OleDbDataAdapter    da;
            DataTable           dt;
            string              sql = null;
            string              strMsg = null;
            CIRect              pRect = new CIRect();
            sKei = 0;

            OleDbConnection     conn = new OleDbConnection( strZokusei );
            try
            {
                conn.Open();
            }
            catch
            {
                conn.Dispose();
                throw;
            }

            // {1:00000} pads the integer to the five-digit text key, so city 1234 matches
            // CODE='01234'.
            sql = string.Format( "SELECT 登録範囲LEFT, 登録範囲TOP, 登録範囲RIGHT, 登録範囲BOTTOM, 座標系 FROM {0} WHERE CODE='{1:00000}'", MapViewTblName, nCityCode );

            dt = new DataTable();
            da = new OleDbDataAdapter();
            da.SelectCommand = conn.CreateCommand();
            da.SelectCommand.CommandText = sql;
            try
            {
                da.Fill( dt );
            }
            catch( Exception ex )
            {
                da.Dispose();
                conn.Close();
                throw ex;
            }
            if( dt.Rows.Count == 0 )
            {
                da.Dispose();
                conn.Close();
                dt.Dispose();
                return( null );
            }
            try
            {
                // The columns are checked one at a time in the order LEFT, TOP, RIGHT, BOTTOM,
                // 座標系, so the first DBNull ends the read and the partly filled rectangle is
                // dropped.
                if( dt.Rows[0]["登録範囲LEFT"] == DBNull.Value )
                {
                    strMsg = string.Format( "指定された市区町村({0:00000})は地図が登録されていません。", nCityCode );
                    MessageBox.Show( strMsg, "Data_In_Out" );
                    return( null );
            
                }
                pRect.Left = Convert.ToInt32( dt.Rows[0]["登録範囲LEFT"] ) * 10;
            }
            catch( Exception ex )
            {
                da.Dispose();
                conn.Close();
                throw ex;
            }
            try
            {
                if( dt.Rows[0]["登録範囲TOP"] == DBNull.Value )
                {
                    strMsg = string.Format( "指定された市区町村({0:00000})は地図が登録されていません。", nCityCode );
                    MessageBox.Show( strMsg, "Data_In_Out" );
                    return( null );
            
                }
                pRect.Top = Convert.ToInt32( dt.Rows[0]["登録範囲TOP"] ) * 10;
            }
            catch( Exception ex )
            {
                da.Dispose();
                conn.Close();
                throw ex;
            }
            dt.Dispose();
            try
            {
                if( dt.Rows[0]["登録範囲RIGHT"] == DBNull.Value )
                {
                    strMsg = string.Format( "指定された市区町村({0:00000})は地図が登録されていません。", nCityCode );
                    MessageBox.Show( strMsg, "Data_In_Out" );
                    return( null );
            
                }
                pRect.Right = Convert.ToInt32( dt.Rows[0]["登録範囲RIGHT"] ) * 10;
            }
            catch( Exception ex )
            {
                da.Dispose();
                conn.Close();
                throw ex;
            }
            try
            {
                if( dt.Rows[0]["登録範囲BOTTOM"] == DBNull.Value )
                {
                    strMsg = string.Format( "指定された市区町村({0:00000})は地図が登録されていません。", nCityCode );
                    MessageBox.Show( strMsg, "Data_In_Out" );
                    return( null );
            
                }
                pRect.Bottom = Convert.ToInt32( dt.Rows[0]["登録範囲BOTTOM"] ) * 10;
            }
            catch( Exception ex )
            {
                da.Dispose();
                conn.Close();
                throw ex;
            }
            try
            {
                if( dt.Rows[0]["座標系"] == DBNull.Value )
                {
                    strMsg = string.Format( "指定された市区町村({0:00000})は地図が登録されていません。", nCityCode );
                    MessageBox.Show( strMsg, "Data_In_Out" );
                    return( null );
                }
                sKei = Convert.ToInt16( dt.Rows[0]["座標系"] );
            }
            catch( Exception ex )
            {
                da.Dispose();
                conn.Close();
                throw ex;
            }
            dt.Dispose();
            da.Dispose();
            conn.Close();
            return( pRect );
        }

        /// <summary>
        /// Performs the same lookup as GetBoudingBox but reads only 座標系. It returns -1 when no row
        /// matches or when the value is DBNull, in which case a message box is also shown, so
        /// callers must test for -1 before using the result.
        /// </summary>
        public short GetZahyokei( string strZokusei, int nCityCode )
        {
            OleDbDataAdapter    da;
            DataTable           dt;
            string              sql = null;
            string              strMsg = null;
            CIRect              pRect = new CIRect();
            short               sKei = 0;

            OleDbConnection     conn = new OleDbConnection( strZokusei );
            try
            {
                conn.Open();
            }
            catch
            {
                conn.Dispose();
                throw;
            }

            sql = string.Format( "SELECT 座標系 FROM {0} WHERE CODE='{1:00000}'", MapViewTblName, nCityCode );

            dt = new DataTable();
            da = new OleDbDataAdapter();
            da.SelectCommand = conn.CreateCommand();
            da.SelectCommand.CommandText = sql;
            try
            {
                da.Fill( dt );
            }
            catch( Exception ex )
            {
                da.Dispose();
                conn.Close();
                throw ex;
            }
            if( dt.Rows.Count == 0 )
            {
                da.Dispose();
                conn.Close();
                dt.Dispose();
                return( -1 );
            }
            try
            {
                if( dt.Rows[0]["座標系"] == DBNull.Value )
                {
                    strMsg = string.Format( "指定された市区町村({0:00000})は地図が登録されていません。", nCityCode );
                    MessageBox.Show( strMsg, "Data_In_Out" );
                    return( -1 );
                }
                sKei = Convert.ToInt16( dt.Rows[0]["座標系"] );
            }
            catch( Exception ex )
            {
                da.Dispose();
                conn.Close();
                throw ex;
            }
            dt.Dispose();
            da.Dispose();
            conn.Close();
            return( sKei );
        }

        /// <summary>
        /// Collects the CODE values of rows in dtGroupEL that match both keys, through a
        /// DataTable.Select filter such as LINKCODE=5 AND TYPE=2. It returns null rather than an
        /// empty list when nothing matches. CODE is unboxed with (int), so that column must hold
        /// Int32 values.
        /// </summary>
        public System.Collections.ArrayList GetGroupToLinkCode( int nGroupLinkCode, int nType, DataTable dtGroupEL )
        {
            int                     nELcode = 0;
            string                  strExpr  = null;
            DataRow[]               dra      = null;

            strExpr = string.Format( "LINKCODE={0} AND TYPE={1}", nGroupLinkCode, nType );
            dra = dtGroupEL.Select( strExpr );

            System.Collections.ArrayList        al;
            if( dra.Length > 0 )
            {
                al = new System.Collections.ArrayList( dra.Length );
                for( int ii = 0; ii < dra.Length; ii++ )
                {
                    nELcode = (int)dra[ii]["CODE"];
                    al.Add( nELcode );
                }
            }
            else
            {
                al = null;
            }
            return( al );
        }

        #region メソッド:DataInArray(string strValue, System.Collections.ArrayList al)
        /// <summary>
        /// Scans linearly with string.CompareTo, which compares by culture, and returns true at the
        /// first element that compares equal. al must not be null, and every element it reaches
        /// must be a non-null string.
        /// </summary>
        public bool DataInArray(string strValue, System.Collections.ArrayList al)
        {
            bool                flag = false;
            string              str;
            foreach(object obj in al)
            {
                str = (string)obj;
                if(str.CompareTo(strValue) == 0)
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
        #endregion

        #region メソッド:CheckPassword(string strPasswd)
        /// <summary>
        /// Compares the input with the PassWord column of the first row read from S_PassWord in
        /// RsnK.MDB, using exact, case-sensitive equality. Input that CMapFunc.FunIsNull rejects
        /// returns false without opening the database, and an empty table also yields false.
        /// </summary>
        public bool CheckPassword(string strPasswd)
        {
            bool                flag = false;
            string              str;
            if(CMapFunc.FunIsNull(strPasswd))
            {
                return flag;
            }
            str = GetRsnConStr();
            using(OleDbConnection connection = new OleDbConnection(str))
            {
                connection.Open();
                using(OleDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT * FROM S_PassWord";
                    using(OleDbDataReader reader = command.ExecuteReader())
                    {
                        if(reader.Read())
                        {
                            // The cast requires text, so a DBNull in PassWord throws
                            // InvalidCastException.
                            str = (string)reader["PassWord"];
                            if(strPasswd == str)
                            {
                                flag = true;
                            }
                        }
                    }
                }
            }
            return flag;
        }
        #endregion

        /// <summary>
        /// Backed by a static field, so a value set through one instance is seen by all of them and
        /// by GetLayerPath and GetAttPath.
        /// </summary>
        public string AttMdbFullPath
        {
            get { return m_AttMdbFullPath; }
            set { m_AttMdbFullPath = value; }
        }

        /// <summary>
        /// Static as well; every query that formats {0} with this name depends on it being set
        /// first.
        /// </summary>
        public string MapViewTblName
        {
            get { return m_MapViewTblName; }
            set { m_MapViewTblName = value; }
        }

        public string BasePath
        {
            get { return m_BasePath; }
        }

        /// <summary>
        /// Data Source is the final key, which lets GetRsnConStr and GetConnectStr append a file
        /// path directly.
        /// </summary>
        public const string          MDB_PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=";
        private string               m_BasePath  = null;
        private static string        m_AttMdbFullPath;
        private static string        m_MapViewTblName;
        private string               m_strBaseIdentity = null;
    }
}
