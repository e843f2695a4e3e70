/*
 * Removes installed map data in one of two modes. With All, every type-1 city map, the type-14/15
 * map set, their database files and their registration rows are removed. With Select, only the
 * cities in CityList are removed from the MapInfo, town and Rosen.key databases. UnInstall drives
 * the sequence, and UnInstTown2 picks full or per-city removal from the value UnInstTown2MapInfo
 * returns. The database steps build their own OleDb connections from the DBCommon strings, and
 * every step reports through the Progress event with a step counter and a message.
 */
using System;
using System.Data.OleDb;
using System.Collections;
using System.IO;
using RosenInstall;

namespace RosenMapUnInstall
{
    /// <summary>
    /// 地図データのアンインストール処理を行います
    /// </summary>
    ///
    public class CMapUnInstall
    {
    #region イベント処理

        /// <summary>
        /// ProgressUpdateイベントのデリゲートです
        /// </summary>
        public event ProgressEventHandler Progress;

        /// <summary>
        /// イベントの処理を実行します
        /// </summary>
        /// <param name="e">イベントのオブジェクト</param>
        protected virtual void OnProgress( ProgressEventArgs e ) {
            // The handler is raised only when at least one is attached. Callers reuse one args
            // object and change it between raises, so a handler that keeps the object will later
            // see newer values.
            if(Progress != null) {
                Progress( this, e );
            }
        }

    #endregion

    #region メンバ定義

        // 地図ＤＢ
        private DBCommon m_DBCommon;

        // モード
        private UnInstallMode m_Mode;

        // 選択市区町村リスト
        private ArrayList m_CityList;

    #endregion

    #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CMapUnInstall( DBCommon DBObj ) {
            // This DBCommon supplies every connection string, the MapInfo file path and the
            // Identity that scopes the Rosen.key rows.
            m_DBCommon = DBObj;
        }
    #endregion

    #region プロパティ

        /// <summary>
        /// アンインストールを行うモードです
        /// </summary>
        public UnInstallMode Mode {
            get{ return m_Mode; }
            set{ m_Mode = value; }
        }

        /// <summary>
        /// 市区町村リストです
        /// </summary>
        /// <value>m_Modeに「選択」を指定した場合に必要なプロパティです.</value>
        public ArrayList CityList {
            // Holds CCityItem entries and is read only when Mode is not All. Each entry drives one
            // set of per-city deletes.
            get{ return m_CityList; }
            set{ m_CityList = value; }
        }
    #endregion

#region メソッド定義

        /// <summary>
        /// アンストール本処理
        /// </summary>
        public void UnInstall() {
            // Removal from the town data runs first in both modes; the steps below run only for
            // All.
            try {
                // ローカル市区町村情報
                UnInstTown2();

                // UnInstArea2MapInfo must run before DeleteMapInfo, because it opens the MapInfo
                // database that DeleteMapInfo deletes from disk.
                if(m_Mode == UnInstallMode.All) {
                    // ローカル記録地図２関連情報
                    UnInstArea2MapInfo();

                    // ミニ地図サポートマップ情報ファイル
                    DeleteMapInfo();

                    // ローカルインストール市町村情報のクリア
                    UnInstRsnKInstallTown( true );

                    // ミニ地図サポート地図格納フォルダ情報
                    UnInstRsnK();
                }
            }
            finally {
                // 地図テンポラリフォルダ(MapTemp)
                string wksikifolder = System.IO.Path.GetDirectoryName( m_DBCommon.MapInfoPath );
                // The finally block runs even when a step throws, so the MapTemp folder beside the
                // MapInfo file is removed recursively, with all its contents, in every case. If
                // its parent folder is already gone, Exists is false and nothing happens.
                wksikifolder = Path.Combine( wksikifolder, "MapTemp" );
                if(Directory.Exists( wksikifolder )) {
                    Directory.Delete( wksikifolder, true );
                }
            }
        }

        /// <summary>
        /// 市区町村ＤＢからのデータ削除
        /// </summary>
        private void UnInstTown2() {
            // Ret is 1 when no 市区町村範囲 row is left. That is always so in All mode, and in Select
            // mode when the selected cities were the last ones. In that case the whole town
            // database file is deleted instead of removing rows city by city.
            int Ret = 0;

            // 地図情報
            Ret = UnInstTown2MapInfo();

            // ローカルインストール市町村情報のクリア
            if(m_Mode != UnInstallMode.All) {
                // In Select mode this clears only the selected cities' InstTown rows. When Ret is
                // 1, the block below also clears every row for this Identity.
                UnInstRsnKInstallTown( false );
            }

            if(Ret > 0) {
                // ローカルインストール市町村情報のクリア
                UnInstRsnKInstallTown( true );

                // 全件削除
                UnInstTownAll();
            }
            else {
                // 選択された市区町村のみ削除
                UnInstTownSelect();
            }
        }

        /// <summary>
        /// MapInfo側のデータ削除を行います
        /// </summary>
        /// <returns>
        /// 0:市区町村範囲情報は削除されていない
        /// 1:市区町村範囲は全て削除されている
        /// </returns>
        /// <remarks>
        /// リターン値が1の場合、市区町村ＤＢも全件削除します
        /// </remarks>
        private int UnInstTown2MapInfo() {
            // A mode other than All or Select deletes nothing and returns 0, which sends
            // UnInstTown2 down the per-city path.
            OleDbConnection conn = new OleDbConnection( m_DBCommon.MapInfoConStr );
            OleDbCommand cmd = null;
            int ret = 0;

            conn.Open();
            cmd = conn.CreateCommand();

            // The finally block releases the command and the connection whether the delete
            // succeeds or throws.
            try {
                switch(m_Mode) {
                    case UnInstallMode.All:
                    ret = UnInstTown2MapInfoAll( cmd );
                    break;

                    case UnInstallMode.Select:
                    ret = UnInstTown2MapInfoSelect( cmd );
                    break;
                }
            }
            finally {
                cmd.Dispose();    
                conn.Close();
                conn.Dispose();
            }

            return ret;
        }

        /// <summary>
        /// 市区町村ＤＢ、MapInfo側の地図情報を全件削除します
        /// </summary>
        /// <param name="cmd">OleDbCommand</param>
        /// <returns>1固定(Mode == All)</returns>
        private int UnInstTown2MapInfoAll(  OleDbCommand cmd ) {
            // Progress is reported as steps 0 to 3 out of 3.
            OleDbDataReader reader = null;
            IDictionary workDic = new Hashtable();

            string workFile = null;

            ProgressEventArgs ProgressArgs = new ProgressEventArgs();

            ProgressArgs.Mode = ProgressMode.MapInfo_Town2;
            ProgressArgs.MaxCount = 3;
            ProgressArgs.Progress = 0;
            ProgressArgs.Msg = "市区町村範囲情報を削除しています...";
            OnProgress( ProgressArgs );

            // 市区町村範囲テーブルのクリア
            cmd.CommandText = "DELETE FROM 市区町村範囲";
            cmd.ExecuteNonQuery();

            ProgressArgs.Progress = 1;
            ProgressArgs.Msg = "地図形状ファイルを削除しています...";
            OnProgress( ProgressArgs );

            // ファイルのクリア
            cmd.CommandText = "SELECT ファイル名,ファイルパス FROM 図 WHERE 種類=1";
            // File names and folders are read from 図 before its type-1 rows are deleted below.
            // Reversing the order would leave the files on disk with no record of where they are.
            reader = cmd.ExecuteReader();

            try {
                while ( reader.Read() ) {
                    // A row with a null name or path is skipped here, so its file stays on disk,
                    // but the row itself is still deleted later.
                    if(!reader.IsDBNull( 0 ) && !reader.IsDBNull( 1 )) {
                        // ファイルの削除
                        workFile = System.IO.Path.Combine( reader[1].ToString(), reader[0].ToString() );
                        if(File.Exists( workFile )) {
                            File.Delete( workFile );
                        }

                        // 格納フォルダの記録
                        workFile = System.IO.Path.GetDirectoryName( workFile );
                        // The Hashtable works as a set, so a folder shared by many files is
                        // checked once; for example, files x and y in folder a both record only a.
                        if(workDic[workFile] == null) {
                            workDic.Add( workFile, workFile );
                        }
                    }
                }
            }
            finally {
                reader.Close();
            }

            // ファイルを格納しているフォルダの削除
            // 空の場合に、削除を行います
            foreach(string WorkDir in workDic.Keys) {
                if(Directory.Exists( WorkDir )) {
                    // Only folders left with no files and no subfolders are removed; a
                    // non-recursive Directory.Delete throws on a non-empty folder.
                    if( Directory.GetFiles( WorkDir ).Length < 1 &&
                        Directory.GetDirectories( WorkDir ).Length < 1 ) {
                        Directory.Delete( WorkDir );
                    }
                }
            }

            ProgressArgs.Progress = 2;
            ProgressArgs.Msg = "地図登録情報を削除しています...";
            OnProgress( ProgressArgs );

            // 登録地図関連情報の削除
            cmd.CommandText = "DELETE FROM 図 WHERE 種類=1";
            // The type-1 rows in 図, 地図種類 and 接続情報 are deleted only after the file list has been
            // read and its files removed.
            cmd.ExecuteNonQuery();

            cmd.CommandText = "DELETE FROM 地図種類 WHERE 種類=1";
            cmd.ExecuteNonQuery();

            cmd.CommandText = "DELETE FROM 接続情報 WHERE 種類=1";
            cmd.ExecuteNonQuery();

            ProgressArgs.Progress = 3;
            ProgressArgs.Msg = "地図登録情報を削除しました。";
            OnProgress( ProgressArgs );

            // This is always 1, which tells UnInstTown2 that all city ranges are gone.
            return 1;
        }

        /// <summary>
        /// 市区町村ＤＢ、MapInfo側の地図情報を選択して削除します
        /// </summary>
        /// <param name="cmd">OleDbCommand</param>
        /// <returns>
        /// 0:市区町村範囲情報は一部のみ削除された
        /// 1:市区町村範囲は全て削除された
        /// </returns>
        private int UnInstTown2MapInfoSelect(  OleDbCommand cmd ) {
            OleDbDataReader reader = null;
            ArrayList delMaps = new ArrayList();
            IDictionary workDic = new Hashtable();
            string workstr = null;

            int MaxCount = 0;

            // These hold the corner aggregates of the remaining type-1 maps and the extent derived
            // from them. All stay 0 when no aggregate row comes back, and the extent is then
            // written as 0,0,0,0.
            int Left = 0;           //左上X
            int Top = 0;            //左上Y
            int Right = 0;          //右上X
            int Bottom = 0;         //右上Y
            int MinX = 0;
            int MinY = 0;
            int MaxX = 0;
            int MaxY = 0;
            int BR_X = 0;
            int BR_Y = 0;
            int BL_X = 0;
            int BL_Y = 0;

            ProgressEventArgs ProgressArgs = new ProgressEventArgs();

            ProgressArgs.Mode = ProgressMode.MapInfo_Town2;
            ProgressArgs.MaxCount = 3;
            ProgressArgs.Progress = 0;
            ProgressArgs.Msg = "市区町村範囲情報を削除しています...";
            OnProgress( ProgressArgs );

            // 市区町村範囲テーブルのクリア
            foreach(CCityItem City in m_CityList) {
                // Range rows are keyed by the numeric combined code, so PrefCode 13 and CityCode
                // 101 give 13101.
                cmd.CommandText = "DELETE FROM 市区町村範囲 WHERE "
                        + "都道府県市区町村コード=" + City.nPrefCityCode.ToString();
                cmd.ExecuteNonQuery();
            }

            // クリア後、市区町村範囲テーブル件数取得
            MaxCount = 0;
            cmd.CommandText = "SELECT COUNT(*) FROM 市区町村範囲";
            // This counts what remains after the selected cities are removed; a table that was
            // already empty also gives 0.
            reader = cmd.ExecuteReader();
            try {
                if(reader.Read()) {
                    MaxCount = Convert.ToInt32( reader[0] );
                }
            }
            finally {
                reader.Close();
            }
            // 市区町村範囲テーブルのクリアが空になった場合
            // 全件をクリアしたものとみなす 
            if(MaxCount < 1) {
                // When no city range is left, the full removal runs on the same command and
                // reports its own progress from step 0. The rest of this method is then skipped.
                UnInstTown2MapInfoAll( cmd );
                return 1;                   //全件クリアありのリターン値
            }


            ProgressArgs.Progress = 1;
            ProgressArgs.Msg = "地図形状ファイルを削除しています...";
            OnProgress( ProgressArgs );

            // 図ファイルとして残っていないもの選択
            // 図クリア情報としてリストに格納
            cmd.CommandText = "SELECT ファイル名,ファイルパス FROM 図 WHERE "
                            + "種類=1"
                            + " AND (住所区分1 IS NULL OR (NOT 住所区分1 IS NULL AND NOT 住所区分1 IN("
                            + "SELECT CSTR(都道府県市区町村コード) FROM 市区町村範囲)))"
                            + " AND (住所区分2 IS NULL OR (NOT 住所区分2 IS NULL AND NOT 住所区分2 IN("
                            + "SELECT CSTR(都道府県市区町村コード) FROM 市区町村範囲)))"
                            + " AND (住所区分3 IS NULL OR (NOT 住所区分3 IS NULL AND NOT 住所区分3 IN("
                            + "SELECT CSTR(都道府県市区町村コード) FROM 市区町村範囲)))"
                            + " AND (住所区分4 IS NULL OR (NOT 住所区分4 IS NULL AND NOT 住所区分4 IN("
                            + "SELECT CSTR(都道府県市区町村コード) FROM 市区町村範囲)))"
                            ;
            // This selects type-1 maps whose 住所区分1 to 住所区分4 are each either null or a code no
            // longer in 市区町村範囲, that is, maps no remaining city refers to. CSTR turns the numeric
            // codes into text for the comparison, so a map tagged 13101 and 13102 is picked only
            // once both cities are gone.
            reader = cmd.ExecuteReader();

            try {
                while ( reader.Read() ) {
                    // File names are collected so the matching 図 rows can be deleted after the
                    // reader closes, because the command cannot run another statement while its
                    // reader is open.
                    if(!reader.IsDBNull( 0 ) && !reader.IsDBNull( 1 )) {
                        // クリア対象格納
                        delMaps.Add( reader[0].ToString() );

                        // ファイルの削除
                        workstr = System.IO.Path.Combine( reader[1].ToString(), reader[0].ToString() );
                        if(File.Exists( workstr )) {
                            File.Delete( workstr );
                        }

                        // 格納フォルダの記録
                        workstr = System.IO.Path.GetDirectoryName( workstr );
                        if(workDic[workstr] == null) {
                            workDic.Add( workstr, workstr );
                        }
                    }
                }
            }
            finally {
                reader.Close();
            }

            // ファイルを格納しているフォルダの削除
            // 空の場合に、削除を行います
            foreach(string WorkDir in workDic.Keys) {
                if(Directory.Exists( WorkDir )) {
                    if(Directory.GetFiles( WorkDir ).Length < 1 &&
                        Directory.GetDirectories( WorkDir ).Length < 1) {
                        Directory.Delete( WorkDir );
                    }
                }
            }

            ProgressArgs.Progress = 2;
            ProgressArgs.Msg = "地図登録情報を削除しています...";
            OnProgress( ProgressArgs );

            // 図クリア
            foreach(string WorkFileName in delMaps) {
                cmd.CommandText = "DELETE FROM 図 WHERE "
                                + "種類=1"
                                + " AND ファイル名=?";
                // OleDb binds ? placeholders by position, so the parameter name is only a label.
                // Clearing first keeps exactly one parameter for each delete.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue( "@ファイル名", WorkFileName );
                cmd.ExecuteNonQuery();
            }
            // The parameters are cleared after the loop so the parameterless statements below do
            // not carry the last file name.
            cmd.Parameters.Clear();
            MaxCount = 0;
            cmd.CommandText = "SELECT COUNT(*) FROM 地図種類 WHERE "
                                            + "種類=1"
                                            ;
            reader = cmd.ExecuteReader();
            try {
                if(reader.Read()) {
                    MaxCount = Convert.ToInt32( reader[0] );
                }
            }
            finally {
                reader.Close();
            }
            // The extent is rewritten only while a type-1 地図種類 row exists to hold it.
            if(MaxCount > 0) {
                cmd.CommandText = "SELECT MIN(左上図郭座標X) AS LT_X,MIN(左下図郭座標X) AS LB_X"
                                  + ",MAX(右上図郭座標X) AS RT_X,MAX(右下図郭座標X) AS RB_X"
                                  + ",MIN(左上図郭座標Y) AS LT_Y,MIN(右上図郭座標Y) AS RT_Y"
                                  + ",MAX(左下図郭座標Y) AS LB_Y,MAX(右下図郭座標Y) AS RB_Y"
                                  + " FROM 図 GROUP BY 種類 HAVING 種類=1";
                // This aggregates the corners of the remaining type-1 maps into one row. Top edges
                // take the MIN of Y and bottom edges the MAX, so TOP gets the smaller Y value.
                reader = cmd.ExecuteReader();
                try {
                    if(reader.Read()) {
                        Left = Convert.ToInt32( reader["LT_X"] );
                        Top = Convert.ToInt32( reader["LT_Y"] );
                        Right = Convert.ToInt32( reader["RT_X"] );
                        Bottom = Convert.ToInt32( reader["RT_Y"] );

                        BR_X = Convert.ToInt32( reader["RB_X"] );
                        BR_Y = Convert.ToInt32( reader["RB_Y"] );
                        BL_X = Convert.ToInt32( reader["LB_X"] );
                        BL_Y = Convert.ToInt32( reader["LB_Y"] );
                    }
                }
                finally {
                    reader.Close();
                }

                // Bottom holds the minimum of 右上図郭座標Y, so MinY compares the two top corners. For
                // example, LT_X 1000 and LB_X 950 give MinX 950, LT_Y 200 and RT_Y 180 give MinY
                // 180, RT_X 3000 and RB_X 3100 give MaxX 3100, and LB_Y 900 and RB_Y 920 give MaxY
                // 920.
                MinX = Math.Min( Left, BL_X );
                MinY = Math.Min( Top, Bottom );
                MaxX = Math.Max( Right, BR_X );
                MaxY = Math.Max( BL_Y, BR_Y );

                // 地図情報拡大
                cmd.CommandText = "UPDATE 地図種類 SET 登録地図範囲LEFT=" + MinX + ",登録地図範囲TOP=" + MinY 
                                  + ",登録地図範囲RIGHT=" + MaxX + ",登録地図範囲BOTTOM=" + MaxY + "  WHERE 種類=1";
                // Writes the recomputed extent over the stored range for type 1, so it covers only
                // the maps that remain.
                cmd.ExecuteNonQuery();
            }

            ProgressArgs.Progress = 3;
            ProgressArgs.Msg = "地図登録情報を削除しました。";
            OnProgress( ProgressArgs );

            // A return of 0 tells UnInstTown2 that some cities remain, so the town data is removed
            // city by city.
            return 0;
        }

        /// <summary>
        /// The connection is never opened. DataSource is parsed from the connection string only to
        /// find the database file's path, and then the whole file is deleted.
        /// </summary>
        private void UnInstTownAll() {
            string MDBFileName = null;

            // ファイル名の取得
            using(OleDbConnection conn = new OleDbConnection( m_DBCommon.TownConStr )) {
                MDBFileName = conn.DataSource;
            }

            if(File.Exists( MDBFileName )) {
                File.Delete( MDBFileName );
            }
        }

        /// <summary>
        /// 市区町村で選択された市区町村のローカル情報を削除する
        /// </summary>
        private void UnInstTownSelect() {
            OleDbConnection conn = new OleDbConnection( m_DBCommon.TownConStr );
            OleDbCommand cmd = null;

            conn.Open();
            cmd = conn.CreateCommand();

            try {
                // Runs the per-city deletes through the command opened on the town database.
                UnInstTownSelect( cmd );
            }
            finally {
                cmd.Dispose();    
                conn.Close();
                conn.Dispose();
            }
            return;
        }

        /// <summary>
        /// 市区町村DB.市区町村テーブルの情報を削除します
        /// </summary>
        /// <param name="cmd">OleDbCommand</param>
        private void UnInstTownSelect(  OleDbCommand cmd ) {
            // Progress starts at -1 so the first city reports 0. With three cities the reports are
            // 0, 1 and 2, then 3 after the loop; an empty list reports only 0 of 0.
            ProgressEventArgs ProgressArgs = new ProgressEventArgs();
            ProgressArgs.Mode = ProgressMode.MapInfo_Town2;
            ProgressArgs.MaxCount = m_CityList.Count;
            ProgressArgs.Progress = -1;

            foreach(CCityItem City in m_CityList) {
                ProgressArgs.Progress += 1;
                ProgressArgs.Msg = "地図属性情報を削除しています...";
                OnProgress( ProgressArgs );
            	

                // 行政界管理 rows are removed through joins to 市区町村, 大字, 字丁目 and 街区 first. The joins
                // need those rows, and they are deleted further down for the same city.
                cmd.CommandText = "DELETE 行政界管理.* FROM 行政界管理" 
                                + " INNER JOIN 市区町村 ON (行政界管理.代表属性番号 = 市区町村.図内属性番号)"
                                + " AND (行政界管理.代表図番号 = 市区町村.図番号) AND (行政界管理.座標系 = 市区町村.座標系)"
                                + " WHERE 市区町村.都道府県コード=" + City.PrefCode
                                + " AND 市区町村.市区町村コード=" + City.CityCode;
                cmd.ExecuteNonQuery();

                cmd.CommandText = "DELETE 行政界管理.* FROM 行政界管理" 
                                + " INNER JOIN 大字 ON (行政界管理.代表属性番号 = 大字.図内属性番号)"
                                + " AND (行政界管理.代表図番号 = 大字.図番号) AND (行政界管理.座標系 = 大字.座標系)"
                                + " WHERE 大字.都道府県コード=" + City.PrefCode
                                + " AND 大字.市区町村コード=" + City.CityCode;
                cmd.ExecuteNonQuery();

                cmd.CommandText = "DELETE 行政界管理.* FROM 行政界管理" 
                                + " INNER JOIN 字丁目 ON (行政界管理.代表属性番号 = 字丁目.図内属性番号)"
                                + " AND (行政界管理.代表図番号 = 字丁目.図番号) AND (行政界管理.座標系 = 字丁目.座標系)"
                                + " WHERE 字丁目.都道府県コード=" + City.PrefCode
                                + " AND 字丁目.市区町村コード=" + City.CityCode;
                cmd.ExecuteNonQuery();

                cmd.CommandText = "DELETE 行政界管理.* FROM 行政界管理" 
                                + " INNER JOIN 街区 ON (行政界管理.代表属性番号 = 街区.図内属性番号)"
                                + " AND (行政界管理.代表図番号 = 街区.図番号) AND (行政界管理.座標系 = 街区.座標系)"
                                + " WHERE 街区.都道府県コード=" + City.PrefCode
                                + " AND 街区.市区町村コード=" + City.CityCode;
                cmd.ExecuteNonQuery();

                // 目標物 is keyed by the numeric combined code, for example 13101.
                cmd.CommandText = "DELETE FROM 目標物" 
                                + " WHERE 拡張市区町村コード=" + City.nPrefCityCode;
                cmd.ExecuteNonQuery();

                cmd.CommandText = "DELETE FROM 街区"
                                + " WHERE 都道府県コード=" + City.PrefCode
                                + " AND 市区町村コード=" + City.CityCode;
                cmd.ExecuteNonQuery();


                cmd.CommandText = "DELETE FROM 字丁目" 
                                + " WHERE 都道府県コード=" + City.PrefCode
                                + " AND 市区町村コード=" + City.CityCode;
                cmd.ExecuteNonQuery();

                cmd.CommandText = "DELETE FROM 大字" 
                                + " WHERE 都道府県コード=" + City.PrefCode
                                + " AND 市区町村コード=" + City.CityCode;
                cmd.ExecuteNonQuery();

                cmd.CommandText = "DELETE FROM 市区町村" 
                                + " WHERE 都道府県コード=" + City.PrefCode
                                + " AND 市区町村コード=" + City.CityCode;
                cmd.ExecuteNonQuery();

                // Special-boundary rows still used by another 市区町村 row of the same prefecture are
                // kept. This step must run after that table's delete.
                cmd.CommandText = "DELETE FROM 特別行政界" 
                                + " WHERE 都道府県コード=" + City.PrefCode
                                + " AND NOT 特別行政界コード IN("
                                + "SELECT 特別行政界コード FROM 市区町村 WHERE 都道府県コード="
                                + City.PrefCode + ")";
                cmd.ExecuteNonQuery();

                // Removes prefectures that have no 市区町村 row left. Because it runs per city, a
                // prefecture goes as soon as its last city is deleted.
                cmd.CommandText = "DELETE FROM 都道府県" 
                                + " WHERE NOT 都道府県コード IN("
                                + "SELECT DISTINCT(都道府県コード) FROM 市区町村)";
                cmd.ExecuteNonQuery();
            }
            ProgressArgs.Progress = ProgressArgs.MaxCount;
            ProgressArgs.Msg = "地図属性情報を削除しました。";
            OnProgress( ProgressArgs );

            return;
        }

        /// <summary>
        /// Runs whatever CommandText the caller has set and appends the first three columns of each
        /// row, as Int32, to three parallel lists. Index i in all three lists belongs to the same
        /// row.
        /// </summary>
        private void GetZuCode(     OleDbCommand cmd,
            ArrayList KeiList,
            ArrayList ZuNoList,
            ArrayList AttrList ) {
            OleDbDataReader reader = null;

            reader = cmd.ExecuteReader();

            try {
                while(reader.Read()) {
                    KeiList.Add( Convert.ToInt32( reader[0] ) );
                    ZuNoList.Add( Convert.ToInt32( reader[1] ) );
                    AttrList.Add( Convert.ToInt32( reader[2] ) );
                }
            }
            finally {
                reader.Close();
            }

            return;
        }

        private void UnInstArea2MapInfo() {
            OleDbConnection conn = new OleDbConnection( m_DBCommon.MapInfoConStr );
            OleDbCommand cmd = null;

            conn.Open();
            cmd = conn.CreateCommand();

            try {
                // 全件削除
                UnInstArea2MapInfoAll( cmd );
            }
            finally {
                cmd.Dispose();
                conn.Close();
                conn.Dispose();
            }
        }

        /// <summary>
        /// Removes map types 14 and 15: their files and folders, their registration rows in the
        /// MapInfo database and the separate Area2 database file. It reports steps 0 to 3.
        /// </summary>
        private void UnInstArea2MapInfoAll( OleDbCommand cmd ) {
            OleDbDataReader reader = null;
            IDictionary dirKyoDic = new Hashtable();
            IDictionary dirKigoDic = new Hashtable();

            string workstr = null;

            ProgressEventArgs ProgressArgs = new ProgressEventArgs();

            ProgressArgs.Mode = ProgressMode.MapInfo_Area2;
            ProgressArgs.MaxCount = 3;
            ProgressArgs.Progress = 0;
            ProgressArgs.Msg = "地図形状ファイルを削除しています...";

            OnProgress( ProgressArgs );
            // ファイルのクリア
            cmd.CommandText = "SELECT ファイル名,ファイルパス FROM 図 WHERE 種類=14 OR 種類=15";
            reader = cmd.ExecuteReader();

            try {
                while ( reader.Read() ) {
                    if(!reader.IsDBNull( 0 ) && !reader.IsDBNull( 1 )) {
                        // ファイルパス格納
                        workstr = reader[1].ToString();
                        // dirKyoDic keeps the stored path column itself, while dirKigoDic keeps
                        // the folder of the joined path. They differ when the name contains a
                        // subfolder: path m with name sub\a.dat records m in one set and m\sub in
                        // the other.
                        if(dirKyoDic[workstr] == null) {
                            dirKyoDic.Add( workstr, workstr );
                        }

                        workstr = Path.Combine( reader[1].ToString(), reader[0].ToString() );
                        if(File.Exists( workstr )) {
                            File.Delete( workstr );
                        }

                        // 格納フォルダの記録
                        workstr = System.IO.Path.GetDirectoryName( workstr );
                        if(dirKigoDic[workstr] == null) {
                            dirKigoDic.Add( workstr, workstr );
                        }
                    }
                }
            }
            finally {
                reader.Close();
            }

            // ファイルを格納しているフォルダ削除
            foreach(string WorkDir in dirKigoDic.Keys) {
                if(Directory.Exists( WorkDir )) {
                    if( Directory.GetFiles( WorkDir ).Length < 1 &&
                        Directory.GetDirectories( WorkDir ).Length < 1 ) {
                        Directory.Delete( WorkDir );
                    }
                }
            }

            // 保存先ディレクトリ削除
            foreach(string WorkDir in dirKyoDic.Keys) {
                // Stored paths are checked only after the deeper file folders, so a path folder
                // emptied by removing its subfolder above can be removed too.
                if(Directory.Exists( WorkDir )) {
                    if( Directory.GetFiles( WorkDir ).Length < 1 &&
                        Directory.GetDirectories( WorkDir ).Length < 1 ) {
                        Directory.Delete( WorkDir );
                    }
                }
            }

            ProgressArgs.Progress = 1;
            ProgressArgs.Msg = "地図登録情報を削除しています...";

            OnProgress( ProgressArgs );
            // 登録地図関連情報の削除
            cmd.CommandText = "DELETE FROM 図 WHERE 種類=14 OR 種類=15";
            // Registration rows are deleted only after the reader has produced the file list.
            cmd.ExecuteNonQuery();

            cmd.CommandText = "DELETE FROM 地図種類 WHERE 種類=14 OR 種類=15";
            cmd.ExecuteNonQuery();

            cmd.CommandText = "DELETE FROM 接続情報 WHERE 種類=14 OR 種類=15";
            cmd.ExecuteNonQuery();

            ProgressArgs.Progress = 2;
            ProgressArgs.Msg = "地図属性情報を削除しています...";

            OnProgress( ProgressArgs );
            // 記録地図２ローカルファイルの削除

            using(OleDbConnection conn = new OleDbConnection( m_DBCommon.Area2ConStr )) {
                // Only the file path is read from the Area2 connection string; the connection is
                // not opened.
                workstr = conn.DataSource;
            }

            if(File.Exists( workstr )) {
                File.Delete( workstr );
            }

            ProgressArgs.Progress = 3;
            ProgressArgs.Msg = "地図登録情報を削除しました。";

            OnProgress( ProgressArgs );

            return;
        }

        /// <summary>
        /// Rosen.keyの市区町村個別テーブルを削除します
        /// </summary>
        /// <param name="allflg" >
        /// True = 市区町村個別テーブルを全て削除する
        /// False = 選択された市区町村の情報のみ削除する
        /// </param>
        private void UnInstRsnKInstallTown( bool allflg ) {
            OleDbConnection conn = new OleDbConnection( m_DBCommon.GetRsnKConStr() );
            OleDbCommand cmd = null;

            conn.Open();
            cmd = conn.CreateCommand();

            try {
                // When allflg is true, every row for this Identity is cleared; otherwise one
                // delete runs per CityList entry, and an empty list deletes nothing.
                if(allflg) {
                    cmd.CommandText = "DELETE FROM InstTown WHERE Map = " + m_DBCommon.Identity;
                    cmd.ExecuteNonQuery();
                }
                else {
                    foreach(CCityItem City in m_CityList) {
                        // 市区町村コード is matched as zero-padded text, so PrefCode 1 and CityCode 5
                        // give '01005'. The Map = Identity condition keeps other map sets' rows.
                        cmd.CommandText = "DELETE FROM InstTown WHERE 市区町村コード = '" + City.PrefCityCode + "'" 
                                        + " AND Map = " + m_DBCommon.Identity;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            finally {
                cmd.Dispose();    
                conn.Close();
                conn.Dispose();
            }

            return;
        }

        private void UnInstRsnK() {
            OleDbConnection conn = new OleDbConnection( m_DBCommon.GetRsnKConStr() );
            OleDbCommand cmd = null;

            conn.Open();
            cmd = conn.CreateCommand();

            try {
                cmd.CommandText = "DELETE FROM MAP_PATH"
                                + " WHERE Identity=?";
                // A null Identity is sent as an empty string, so the delete matches rows whose
                // Identity is empty.
                cmd.Parameters.AddWithValue( "@Identity", m_DBCommon.Identity ?? "" );
                cmd.ExecuteNonQuery();
            }
            finally {
                cmd.Dispose();    
                conn.Close();
                conn.Dispose();
            }
            return;
        }

        private void DeleteMapInfo() {
            if(File.Exists( m_DBCommon.MapInfoPath )) {
                File.Delete( m_DBCommon.MapInfoPath );
            }

            // Only for this Identity value is the Path key in ROSENMAP.INI overwritten with an
            // empty string.
            if(m_DBCommon.Identity == "2003") {
                CReadIniFile ini = new CReadIniFile();

                ini.MapPath = "";
                ini.WriteMapPath();
            }

            string foldername = System.IO.Path.GetDirectoryName( m_DBCommon.MapInfoPath );
            // The folder holding the MapInfo file is removed only when empty, so a MapTemp
            // subfolder keeps it, because UnInstall removes MapTemp only afterwards. Any failure
            // of this delete is swallowed, so the remaining steps still run.
            if(Directory.Exists( foldername )) {
                if(Directory.GetFiles( foldername ).Length < 1 &&
                    Directory.GetDirectories( foldername ).Length < 1) {
                    try {
                        Directory.Delete( foldername );
                    }
                    catch {
                    }
                }
            }

        }
    #endregion
    }
}
