/*
 * Builds file paths and connection strings for Jet (Access) .mdb databases, runs simple queries
 * against them, writes a Shift-JIS error log, reads text records from a data reader, and does the
 * geometry for angles, bounding boxes and rotated label rectangles. Each connection string is
 * MDB_PROVIDER followed by a file path. The city and ULayer paths also depend on the static
 * AttMdbPath and AREACODE, which must be set before any of those paths is built. GetDataTable,
 * CheckCombinCity and GetPassWord open connections from these strings. CErrLogFileIO expects
 * CreateFile, then Write calls, then Close, with DeleteFile after that if needed. CTool.AnglePoly
 * places a rectangle around an anchor point and passes it to AngleRect for rotation.
 */
using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapFigure;
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Text;

namespace AppCity
{
    /// <summary>
    /// コンボボックス、リストボックス関連
    /// </summary>
    public class ListItem
    {
        /// <summary>
        /// These two constants equal the names of the two properties below, so they can be given to
        /// a list control's DisplayMember and ValueMember when ListItem objects are bound as its
        /// data source.
        /// </summary>
        public const string DISPMEMBER = "DisplayMember";
        public const string VALUEMEMBER = "ValueMember";
        public string m_DisplayMember;//市区町村名称
        public string m_ValueMember;//市区町村コード
        public string m_CityName;//市区町村名
        /// <summary>
        /// The arguments come in the order value, display text, city name, which is not the order
        /// the fields are declared in.
        /// </summary>
        public ListItem(string valueMem, string dispMem, string CityName)
        {
            m_DisplayMember = dispMem;
            m_ValueMember = valueMem;
            m_CityName = CityName;
        }
        public string DisplayMember
        {
            get { return m_DisplayMember; }
        }
        public string ValueMember
        {
            get { return m_ValueMember; }
        }
    }

    public class DBCommon
    {
        #region constant

        //---------------------
        //グローバル定数
        /// <summary>属性情報保存フォルダ名A</summary>
        public const string ATT_MDB = "AttMdb";
        /// <summary>
        /// A connection string is this prefix with an .mdb path appended directly after it, so the
        /// path must be the last part of the string.
        /// </summary>
        public const string MDB_PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=";
        /// <summary>
        /// DamyMdbCopy always copies to this fixed name in the source file's folder, so each copy
        /// made in that folder replaces the previous one.
        /// </summary>
        public const string DAMMY_MDB = "Dammy.mdb";
        public const string ERRLOG_DIR = "ERRLOG";

        #endregion

        #region variable

        /// <summary>
        /// Set once in the constructor. RsnK.MDB and the ERRLOG folder are both found under it.
        /// </summary>
        string m_BasePath;								//起動フォルダパス

        //スーパーユーザーのアプリケーションデータディレクトリに格納するように修正（他ユーザーも更新可能に）
        /// <summary>属性情報保存ファイルパス</summary>
        public static string AttMdbPath;
        /// <summary>道路系ビューテーブル</summary>
        public static string MapViewTBL;
        /// <summary>自治体コード</summary>
        public static string AREACODE;
        #endregion

        #region constructor

        /// <summary>
        /// Each instance finds its own paths relative to the startup folder, while AttMdbPath,
        /// MapViewTBL and AREACODE are static and shared by every instance.
        /// </summary>
        public DBCommon()
        {
            m_BasePath = Application.StartupPath;
        }

        #endregion

        #region RsnKMDBアクセス用
        public string GetRsnKConStr()
        {
            // The same path as GetRsnKMdbPath with the provider prefix added, so any change to the
            // file name must be made in both methods.
            return MDB_PROVIDER + m_BasePath +
                    System.IO.Path.DirectorySeparatorChar +
                    "RsnK.MDB";
        }
        public string GetRsnKMdbPath()
        {
            return m_BasePath + System.IO.Path.DirectorySeparatorChar + "RsnK.MDB";
        }
        #endregion

        #region ULayerDBアクセス用
        public string GetULayerConStr(int CityCode)
        {

            // The connection string for the path from GetULayerPath.
            return (MDB_PROVIDER + GetULayerPath(CityCode));
        }

        public string GetULayerPath(int CityCode)
        {
            // For example, with AttMdbPath "D:\Data" and AREACODE "12345" the result is
            // "D:\Data\12345\12345ULayer.mdb".
            return (GetAttrPath(CityCode) +
                System.IO.Path.DirectorySeparatorChar +
                AREACODE + "ULayer" + ".mdb");
        }
        #endregion

        #region CityDBアクセス用
        public string GetCityMdbPath(string CityCode)
        {
            // int.Parse throws on text that is not numeric. Padding to five digits turns "123"
            // into "00123.mdb".
            int nCityCode = int.Parse(CityCode);
            string strCode = nCityCode.ToString("00000");
            // The .mdb file is placed in the folder returned by GetAttrPath, which also holds the
            // ULayer database.
            return (GetAttrPath(nCityCode) + System.IO.Path.DirectorySeparatorChar + strCode + ".mdb");
        }
        public string GetCityMdbConStr(string CityCode)
        {
            return (MDB_PROVIDER + GetCityMdbPath(CityCode));
        }

        /// <summary>
        /// Returns a folder that has the same five-digit name as the city database but no ".mdb";
        /// for example, "123" gives "...\00123" next to "...\00123.mdb". DeleteCityData removes
        /// both.
        /// </summary>
        public string GetCityBairtuDirPath(string CityCode)
        {
            int nCityCode = int.Parse(CityCode);
            string strCode = nCityCode.ToString("00000");

            return (GetAttrPath(nCityCode) + System.IO.Path.DirectorySeparatorChar + strCode);
        }
        #endregion


        #region　地図管理DB用
        /// <summary>
        /// Unlike the other connection-string methods, this one takes a full path from the caller
        /// and builds nothing from the shared fields.
        /// </summary>
        public string GetCatMdb_Provider(string mdb)
        {
            return MDB_PROVIDER + mdb;
        }
        #endregion

        #region public function

        /// <summary>
        /// Deletes the city's .mdb file first and then its folder. It returns true only if neither
        /// step throws.
        /// </summary>
        public bool DeleteCityData(string CityCode)
        {
            try
            {
                //１　都市別mdb削除
                string strCityMdb = GetCityMdbPath(CityCode);
                // The existence checks mean that a file or folder that is already gone does not
                // count as a failure.
                if (File.Exists(strCityMdb))
                {
                    File.Delete(strCityMdb);
                }
                //２　APP_BASE\AttMdb\xx の下にある都市情報を削除
                string dirName = GetCityBairtuDirPath(CityCode);
                if (Directory.Exists(dirName))
                {
                    // The true argument deletes the folder together with everything inside it.
                    Directory.Delete(dirName, true);
                }
            }
            catch
            {
                // Any exception gives false, including int.Parse failing on a non-numeric code.
                // Work already done is not undone, so the file may already be deleted when the
                // folder deletion fails.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the given database to Dammy.mdb in the same folder and returns the copy's path.
        /// It returns "" if the source file does not exist.
        /// </summary>
        public string DamyMdbCopy(string filename)
        {
            string strPath = System.IO.Path.GetDirectoryName(filename);
            string strDmyName = System.IO.Path.Combine(strPath, DAMMY_MDB);

            //都市別mdbが無い場合はエラー
            if (System.IO.File.Exists(filename) == false)
            {
                return "";
            }

            // The copy overwrites any existing Dammy.mdb. Copy errors are not caught and reach the
            // caller.
            System.IO.File.Copy(filename, strDmyName, true);
            if (System.IO.File.Exists(strDmyName))
            {
                return strDmyName;
            }
            return "";
        }

        public string GetErrLogPath()
        {
            // The folder is created if it is missing, so callers can write into the returned path
            // without checking it first.
            string dir = m_BasePath + System.IO.Path.DirectorySeparatorChar + ERRLOG_DIR;

            if(Directory.Exists(dir) == false)
            {
                Directory.CreateDirectory(dir);
            }
            return dir;
        }

        //統合都市かどうか判別
        public bool CheckCombinCity(string CityCode)
        {
            bool bResult = false;
            // Opens the city database found by GetCityMdbPath. The result is true only when
            // CheckTableExist reports the named table in it.
            string SqlStr = GetCityMdbConStr(CityCode);
            OleDbConnection con1 = new OleDbConnection(SqlStr);
            try
            {
                con1.Open();
                if (ActiveMap.Map.MapObject.CMapFunc.CheckTableExist(con1, "合併Info"))
                {
                    bResult = true;
                }
            }
            finally
            {
                // The finally block closes and disposes the connection even if Open or the table
                // check throws. Any exception still reaches the caller.
                con1.Close();
                con1.Dispose();
            }
            return bResult;
        }
        #endregion

        #region   private function

        //自治体コードにより属性DBのパスを発見する
        public string GetAttrPath(int CityCode)
        {
            // The result is AttMdbPath, a separator, and then AREACODE. It is built from the two
            // static fields only.
            return (AttMdbPath + System.IO.Path.DirectorySeparatorChar + AREACODE);
        }

        public string GetPassWord()
        {
            // Reads from RsnK.MDB in the startup folder, not from the attribute folder.
            string SqlStr = GetRsnKConStr();
            string strResult = "";
            OleDbConnection con1 = new OleDbConnection(SqlStr);
            con1.Open();
            OleDbCommand com1 = con1.CreateCommand();
            try
            {
                com1.CommandText = "SELECT * FROM S_PassWord";
                OleDbDataReader dr = com1.ExecuteReader();
                try
                {
                    // Only the first row is read. An empty S_PassWord table gives "".
                    if (dr.Read())
                    {
                        // The direct cast throws if the PassWord column holds DBNull or is not a
                        // string type.
                        strResult = (string)dr["PassWord"];
                    }
                }
                finally
                {
                    dr.Close();
                }
            }
            finally
            {
                com1.Dispose();
                con1.Close();
                con1.Dispose();
            }
            return strResult;
        }

        /// <summary>
        /// The mdb argument must be a full connection string, such as the result of
        /// GetCityMdbConStr, not a bare file path. The SQL text is run exactly as given.
        /// </summary>
        public DataTable GetDataTable(string sql, string mdb)
        {
            OleDbDataAdapter dAdapter = new OleDbDataAdapter();
            OleDbConnection cam_con1 = new OleDbConnection(mdb);
            try
            {
                cam_con1.Open();
            }
            catch
            {
                // If the connection cannot be opened, it is disposed before the exception is
                // passed on.
                cam_con1.Dispose();
                throw;
            }
            DataTable dTable = new DataTable();
            dAdapter.SelectCommand = cam_con1.CreateCommand();
            dAdapter.SelectCommand.CommandText = sql;
            try
            {
                dAdapter.Fill(dTable);
            }
            catch
            {
                // If Fill throws, the adapter is disposed and the connection closed before the
                // exception is passed on to the caller.
                dAdapter.Dispose();
                cam_con1.Close();
                throw;
            }
            dAdapter.Dispose();
            cam_con1.Close();
            // The table is disconnected, so it can still be read after the connection has been
            // closed.
            return dTable;
        }
        #endregion
    }

    /// <summary>
    /// エラーログファイル処理クラス
    /// </summary>
    public class CErrLogFileIO
    {
        #region private member
        /// <summary>
        /// Null whenever no file is open. Write and Close check for this instead of throwing.
        /// </summary>
        StreamWriter m_fs;
        string m_filename;
        #endregion
        
        public CErrLogFileIO()
        {
            m_fs = null;
        }

        //エラーログファイルをオープン
        public bool CreateFile(string filename)
        {
            try
            {
                m_filename = filename;
                Encoding enc = Encoding.GetEncoding("shift-jis");
                 // Passing false overwrites an existing file of the same name instead of appending
                 // to it. The text is encoded as Shift-JIS.
                 m_fs = new StreamWriter(filename, false, enc);
            }
            catch
            {
                // If the file cannot be opened, the writer stays null, so later Write calls do
                // nothing without an error.
                m_fs = null;
                return false;
            }

            return true;
        }

        // 書き込み
        public void Write(string writeline)
        {
            if (m_fs != null)
            {
                // Each call writes one line, adding the platform's newline after the text.
                m_fs.Write(writeline + Environment.NewLine);
            }
        }

        // クローズ
        public void Close()
        {
            if (m_fs != null)
            {
                m_fs.Close();
            }
            // Setting the field to null makes a second Close call harmless.
            m_fs = null;
        }

        //削除
        public void DeleteFile()
        {
            // m_filename is only set by CreateFile, so CreateFile must have been called first.
            // Close should also come first, because an open writer keeps the file in use.
            if (m_filename.Length == 0)
            {
                return;
            }

            if (File.Exists(m_filename))
            {
                File.Delete(m_filename);
            }
        }

        //ファイル名取得
        public string GetFileName()
        {
            // The "D" format on a DateTime is the long date pattern of the current culture, so the
            // file name depends on the machine's culture settings.
            return String.Format("{0:D}", DateTime.Today) + ".log";
        }
    }

    //地形DB構造体
    public class CReTextItem
    {
        public int ptx; // X座標
        public int pty; // Y座標
        public string Strtext;
        public string LinkCode;
        public short Norientation;// 角度
        public short NSIZE; //サイズ

        /// <summary>
        /// The reader must be on a row that has all six columns. PTX2 and PTY2 must be 32-bit
        /// integers and NSIZE and NORIENTATION 16-bit integers, because the unboxing casts throw on
        /// any other type or on DBNull.
        /// </summary>
        public CReTextItem(OleDbDataReader dr)
        {
            LinkCode = dr["LINKCODE"].ToString();
            ptx = (int)dr["PTX2"];
            pty = (int)dr["PTY2"];
            NSIZE = (short)dr["NSIZE"];
            Strtext = dr["STRTEXT"].ToString();
            Norientation = (short)dr["NORIENTATION"];
        }
    };

    //======ツール処理用クラス
    public class CTool
    {
        //--------<< ＧｅｔＡｎｇｌｅ >>--------
        //【機能】２点間の方向角を取得する
        //--------------------------------------
        public static double GetAngle(double dx1, double dy1, double dx2, double dy2, bool mode)
        {
            // Both results start at 0, so two identical points give an angle of 0 in either unit.
            double dDia = 0;
            double dRet = 0;

            if (!(dx1 == dx2 && dy1 == dy2))
            {
                // On a horizontal line pointing left, the degree result is 180 and the radian
                // result π.
                if (dy1 == dy2)
                {
                    if (dx1 > dx2)
                    {
                        dDia = Math.PI;
                        dRet = 180;
                    }
                    else
                    {
                        dDia = 0;
                        dRet = 0;
                    }
                }
                else if (dx1 == dx2)
                {
                    // On a vertical line pointing down, the degree result is 270 and the radian
                    // result 3π/2; pointing up, 90 degrees and π/2.
                    if (dy1 > dy2)
                    {
                        dDia = Math.PI * 3 / 2;
                        dRet = 270;
                    }
                    else
                    {
                        dDia = Math.PI / 2;
                        dRet = 90;
                    }
                }
                else
                {
                    ActiveMap.Map.MapFigure.CLinerFunction retResult = new ActiveMap.Map.MapFigure.CLinerFunction(dx1, dy1, dx2, dy2);
                    // On an oblique line, Atan gives an angle in (-90, 90) degrees and the
                    // quadrant tests below move it into 0..360. For example, (0,0) to (1,-1) gives
                    // -45 degrees, which becomes 315; the radian value dDia then follows it. If
                    // Factor2 is 0, both results stay 0.
                    if (retResult.Factor2 != 0)
                    {
                        // Only oblique lines take this path. The degree result is then corrected
                        // for the quadrant, and the radian result is worked out again from it.
                        dDia = Math.Atan(-1 * retResult.Factor1 / retResult.Factor2);
                        dRet = dDia * 180 / Math.PI;
                        if (dx1 < dx2)
                        {
                            // A line going right and up keeps the Atan value as it is, for example
                            // 45 degrees.
                            if (dy1 < dy2)
                            {
                                dRet = dRet;
                            }
                            else
                            {
                                dRet = 360 + dRet;
                            }
                        }
                        else
                        {
                            if (dy1 < dy2)
                            {
                                // Both left-pointing cases add 180. For example, -45 becomes 135
                                // and 45 becomes 225.
                                dRet = (180 + dRet);
                            }
                            else
                            {
                                dRet = 180 + dRet;
                            }
                        }
                        // The radian result is taken from the corrected degree value, so the two
                        // results describe the same direction.
                        dDia = dRet * Math.PI / 180;
                    }
                }
            }
            // When mode is true the result is in degrees (0..360); when it is false, the same
            // direction in radians (0..2π).
            if (mode)
            {
                return dRet;
            }
            else
            {
                return dDia;
            }
        }

        //--------<< ＮｕｌｌＣｈｅｃｋ >>--------
        //【機能】文字列の最後の制御コードを削除する
        //-------------------------------
        public static string NullCheck(string str)
        {
            string CheckRet;

            // Cuts the string at the first '\0' and drops everything after it; for example,
            // "AB\0CD" gives "AB". A null argument throws.
            if (str.IndexOf('\0') >= 0)
            {
                CheckRet = str.Substring(0, str.IndexOf('\0'));
            }
            else
            {
                CheckRet = str;
            }
            return CheckRet;
        }
        //--------<<　ＹａｓｅｎＲｅｎｇｅ　 >>--------
        //【機能】距離が半径内に収まっているか
        //-------------------------------
        public static bool YasenRenge(double dxBase, double dyBase, double dx, double dy, double dRange)
        {
            // The test uses a square of half-side dRange around the base point, not a circle. With
            // base (0,0) and range 5, the point (4,4) passes even though it is about 5.66 away.
            double dxMin = dxBase - dRange;
            double dyMin = dyBase - dRange;
            double dxMax = dxBase + dRange;
            double dyMax = dyBase + dRange;

            // The comparisons are strict, so a point exactly on the edge fails; with base (0,0)
            // and range 5, the point (5,0) gives false.
            if ((dx > dxMin && dx < dxMax)
                && (dy > dyMin && dy < dyMax))
            {
                return true;
            }
            return false;
        }
        //--------<< ＧｅｔＰｏｉｎｔＲｅｃｔ >>--------
        //【機能】到達点指定ポイントを囲む矩形を求める
        //-----------------------------------------
        public static CIRect GetPointRect(CVertices pts)
        {
            CIRect rc = new CIRect();
            // A null or empty vertex list gives a newly constructed CIRect.
            if(pts == null || pts.Count == 0)
            {
                return rc;  //  頂点なし
            }

            // The bounds start from the vertex at index 1 and then widen as the loop visits every
            // vertex.
            rc.Left = pts[1].X;
            rc.Right = rc.Left;
            rc.Top = pts[1].Y;
            rc.Bottom = rc.Top;

            foreach (IVertex ptItem in pts)
            {
                // A vertex is skipped only when both X and Y are -1. A vertex with just one
                // coordinate equal to -1 still counts.
                if (ptItem.X != -1 ||
                    ptItem.Y != -1)
                {
                    rc.Left = Math.Min(rc.Left, ptItem.X);
                    rc.Right = Math.Max(rc.Right, ptItem.X);
                    // Top takes the largest Y and Bottom the smallest, so the rectangle treats Y
                    // as increasing upward.
                    rc.Top = Math.Max(rc.Top, ptItem.Y);
                    rc.Bottom = Math.Min(rc.Bottom, ptItem.Y);
                }
            }
            return rc;
        }

        //--------<< ＡｎｇｌｅＰｏｌｙ >>--------
        //【機能】上下左右回転矩形ポイントを算出
        //-----------------------------------------
        public static CVertices AnglePoly(CIRect rc, int nKiten, double dKakudo,
                                       double dHoseiX, double dHoseiY)
        {
            CVertices pt = null;
            CIRect rcAng = new CIRect();
            MapShape.DPoint ptKiten = new MapShape.DPoint();
            double dLeft, dTop;
            double dRight, dBottom;
            MapShape.DPoint[] wkPt;
            int i, j;

            // nKiten picks which point of the rectangle lands on (rc.Left, rc.Top), arranged like
            // a keypad: 1-3 the bottom row, 4-6 the middle row, 7-9 the top row, from left to
            // right. For example, with case 3, rc.Left=100, rc.Top=50, width 20 and height 10, the
            // rectangle becomes Left 80, Top 40, Right 100, Bottom 50.
            switch (nKiten)
            {
                case 1: //左下
                    rcAng.Left = rc.Left;
                    rcAng.Top = rc.Top - rc.Height;
                    rcAng.Right = rc.Right;
                    rcAng.Bottom = rcAng.Top + rc.Height;
                    break;
                case 2: //中央下
                    rcAng.Left = rc.Left - rc.Width / 2;
                    rcAng.Top = rc.Top - rc.Height;
                    rcAng.Right = rcAng.Left + rc.Width;
                    rcAng.Bottom = rcAng.Top + rc.Height;

                    dLeft = rcAng.Left * dHoseiX;
                    dTop = rcAng.Top * dHoseiY;
                    dRight = rcAng.Right * dHoseiX;
                    dBottom = rcAng.Bottom * dHoseiY;
                    break;
                case 3: //右下
                    rcAng.Left = rc.Left - rc.Width;
                    rcAng.Top = rc.Top - rc.Height;
                    rcAng.Right = rcAng.Left + rc.Width;
                    rcAng.Bottom = rcAng.Top + rc.Height;
                    break;
                case 4: //左中
                    rcAng.Left = rc.Left;
                    rcAng.Top = rc.Top - rc.Height / 2;
                    rcAng.Right = rc.Right;
                    rcAng.Bottom = rcAng.Top + rc.Height;
                    break;
                case 5: //中央
                    rcAng.Left = rc.Left - rc.Width / 2;
                    rcAng.Top = rc.Top - rc.Height / 2;
                    rcAng.Right = rcAng.Left + rc.Width;
                    rcAng.Bottom = rcAng.Top + rc.Height;

                    dLeft = rcAng.Left * dHoseiX;
                    dTop = rcAng.Top * dHoseiY;
                    dRight = rcAng.Right * dHoseiX;
                    dBottom = rcAng.Bottom * dHoseiY;
                    break;
                case 6: //右中
                    rcAng.Left = rc.Left - rc.Width;
                    rcAng.Top = rc.Top - rc.Height / 2;
                    rcAng.Right = rcAng.Left + rc.Width;
                    rcAng.Bottom = rcAng.Top + rc.Height;
                    break;
                case 7: //左上
                    rcAng.Left = rc.Left;
                    rcAng.Top = rc.Top;
                    rcAng.Right = rc.Right;
                    rcAng.Bottom = rc.Bottom;
                    break;
                case 8: //中央上
                    rcAng.Left = rc.Left - rc.Width / 2;
                    rcAng.Top = rc.Top;
                    rcAng.Right = rcAng.Left + rc.Width;
                    rcAng.Bottom = rcAng.Top + rc.Height;
                    break;
                case 9: //右上
                    rcAng.Left = rc.Left - rc.Width;
                    rcAng.Top = rc.Top;
                    rcAng.Right = rcAng.Left + rc.Width;
                    rcAng.Bottom = rcAng.Top + rc.Height;
                    break;
                // Any value outside 1-9 places the rectangle as for case 5, centred on the anchor.
                default:    //中央
                    rcAng.Left = rc.Left - rc.Width / 2;
                    rcAng.Top = rc.Top - rc.Height / 2;
                    rcAng.Right = rcAng.Left + rc.Width;
                    rcAng.Bottom = rcAng.Top + rc.Height;

                    dLeft = rcAng.Left * dHoseiX;
                    dTop = rcAng.Top * dHoseiY;
                    dRight = rcAng.Right * dHoseiX;
                    dBottom = rcAng.Bottom * dHoseiY;
                    break;
            }
            // With no rotation, the corners are returned in the order left-top, right-top,
            // right-bottom, left-bottom. This is the same order AngleRect uses for its rotated
            // corners.
            if (dKakudo == 0)
            {
                pt = new CVertices();
                pt.Add(rcAng.Left, rcAng.Top);
                pt.Add(rcAng.Right, rcAng.Top);
                pt.Add(rcAng.Right, rcAng.Bottom);
                pt.Add(rcAng.Left, rcAng.Bottom);
                return pt;
            }

            wkPt = new MapShape.DPoint[4];
            for (j = 0; j < 4; j++)
            {
                wkPt[j] = new MapShape.DPoint(0, 0);
            }
            //ＴＭＳ座標化する
            dLeft = rcAng.Left * dHoseiX;
            dTop = rcAng.Top * dHoseiY;
            dRight = rcAng.Right * dHoseiX;
            dBottom = rcAng.Bottom * dHoseiY;

            // AngleRect fills the four entries of wkPt in place. They were created just above so
            // that each one is non-null.
            AngleRect(nKiten, dKakudo, dLeft, dTop, dRight, dBottom, wkPt);

            pt = new CVertices();
            for (j = 0; j < 4; j++)
            {
                // The (int) cast truncates toward zero, so a scaled-back value of -3.7 becomes -3,
                // not -4.
                i = (int)(wkPt[j].X / dHoseiX);
                int l = (int)(wkPt[j].Y / dHoseiY);
                pt.Add(i, l);
            }
            return pt;

        }

        //--------<< ＡｎｇｌｅＲｅｃｔ >>--------
        //【機能】矩形を回転して、回転矩形の座標を算出
        //-----------------------------------------
        private static bool AngleRect(int nKiten, double dKakudo,
                                double dLeft, double dTop,
                                double dRight, double dBottom, MapShape.DPoint[] pt)
        {
            double dKaku;
            //角度をラジアンに直す
            dKaku = (360 - dKakudo) * Math.PI / 180;

            // Each case rotates the corners about the pivot named by nKiten with x' = dx·cos −
            // dy·sin + px and y' = dx·sin + dy·cos + py, where (dx, dy) is the corner's offset
            // from the pivot (px, py). pt[0] to pt[3] are the left-top, right-top, right-bottom
            // and left-bottom corners, in that order.
            switch (nKiten)
            {
                case 1: //左下固定
                    // The pivot here is (dLeft, dBottom). The offsets that are written as a value
                    // minus itself are zero, which keeps all nine cases in the same form.
                    pt[0].X = (dLeft - dLeft) * Math.Cos(dKaku) - (dTop - dBottom) * Math.Sin(dKaku) + dLeft;
                    pt[0].Y = (dLeft - dLeft) * Math.Sin(dKaku) + (dTop - dBottom) * Math.Cos(dKaku) + dBottom;

                    pt[1].X = (dRight - dLeft) * Math.Cos(dKaku) - (dTop - dBottom) * Math.Sin(dKaku) + dLeft;
                    pt[1].Y = (dRight - dLeft) * Math.Sin(dKaku) + (dTop - dBottom) * Math.Cos(dKaku) + dBottom;

                    pt[2].X = (dRight - dLeft) * Math.Cos(dKaku) - (dBottom - dBottom) * Math.Sin(dKaku) + dLeft;
                    pt[2].Y = (dRight - dLeft) * Math.Sin(dKaku) + (dBottom - dBottom) * Math.Cos(dKaku) + dBottom;

                    pt[3].X = (dLeft - dLeft) * Math.Cos(dKaku) - (dBottom - dBottom) * Math.Sin(dKaku) + dLeft;
                    pt[3].Y = (dLeft - dLeft) * Math.Sin(dKaku) + (dBottom - dBottom) * Math.Cos(dKaku) + dBottom;
                    break;
                case 2: //底辺中央固定
                    // The pivot here is the middle of the bottom edge, ((dLeft+dRight)/2,
                    // dBottom). Horizontal offsets are therefore half the width on either side.
                    pt[0].X = (dLeft - dRight) / 2 * Math.Cos(dKaku) - (dTop - dBottom) * Math.Sin(dKaku) + (dLeft + dRight) / 2;
                    pt[0].Y = (dLeft - dRight) / 2 * Math.Sin(dKaku) + (dTop - dBottom) * Math.Cos(dKaku) + dBottom;

                    pt[1].X = (dRight - dLeft) / 2 * Math.Cos(dKaku) - (dTop - dBottom) * Math.Sin(dKaku) + (dLeft + dRight) / 2;
                    pt[1].Y = (dRight - dLeft) / 2 * Math.Sin(dKaku) + (dTop - dBottom) * Math.Cos(dKaku) + dBottom;

                    pt[2].X = (dRight - dLeft) / 2 * Math.Cos(dKaku) - (dBottom - dBottom) * Math.Sin(dKaku) + (dLeft + dRight) / 2;
                    pt[2].Y = (dRight - dLeft) / 2 * Math.Sin(dKaku) + (dBottom - dBottom) * Math.Cos(dKaku) + dBottom;

                    pt[3].X = (dLeft - dRight) / 2 * Math.Cos(dKaku) - (dBottom - dBottom) * Math.Sin(dKaku) + (dLeft + dRight) / 2;
                    pt[3].Y = (dLeft - dRight) / 2 * Math.Sin(dKaku) + (dBottom - dBottom) * Math.Cos(dKaku) + dBottom;
                    break;
                case 3: //右下固定
                    pt[0].X = (dLeft - dRight) * Math.Cos(dKaku) - (dTop - dBottom) * Math.Sin(dKaku) + dRight;
                    pt[0].Y = (dLeft - dRight) * Math.Sin(dKaku) + (dTop - dBottom) * Math.Cos(dKaku) + dBottom;

                    pt[1].X = (dRight - dRight) * Math.Cos(dKaku) - (dTop - dBottom) * Math.Sin(dKaku) + dRight;
                    pt[1].Y = (dRight - dRight) * Math.Sin(dKaku) + (dTop - dBottom) * Math.Cos(dKaku) + dBottom;

                    pt[2].X = (dRight - dRight) * Math.Cos(dKaku) - (dBottom - dBottom) * Math.Sin(dKaku) + dRight;
                    pt[2].Y = (dRight - dRight) * Math.Sin(dKaku) + (dBottom - dBottom) * Math.Cos(dKaku) + dBottom;

                    pt[3].X = (dLeft - dRight) * Math.Cos(dKaku) - (dBottom - dBottom) * Math.Sin(dKaku) + dRight;
                    pt[3].Y = (dLeft - dRight) * Math.Sin(dKaku) + (dBottom - dBottom) * Math.Cos(dKaku) + dBottom;
                    break;
                case 4: //左中央固定
                    pt[0].X = (dLeft - dLeft) * Math.Cos(dKaku) - (dTop - dBottom) / 2 * Math.Sin(dKaku) + dLeft;
                    pt[0].Y = (dLeft - dLeft) * Math.Sin(dKaku) + (dTop - dBottom) / 2 * Math.Cos(dKaku) + (dTop + dBottom) / 2;

                    pt[1].X = (dRight - dLeft) * Math.Cos(dKaku) - (dTop - dBottom) / 2 * Math.Sin(dKaku) + dLeft;
                    pt[1].Y = (dRight - dLeft) * Math.Sin(dKaku) + (dTop - dBottom) / 2 * Math.Cos(dKaku) + (dTop + dBottom) / 2;

                    pt[2].X = (dRight - dLeft) * Math.Cos(dKaku) - (dBottom - dTop) / 2 * Math.Sin(dKaku) + dLeft;
                    pt[2].Y = (dRight - dLeft) * Math.Sin(dKaku) + (dBottom - dTop) / 2 * Math.Cos(dKaku) + (dTop + dBottom) / 2;

                    pt[3].X = (dLeft - dLeft) * Math.Cos(dKaku) - (dBottom - dTop) / 2 * Math.Sin(dKaku) + dLeft;
                    pt[3].Y = (dLeft - dLeft) * Math.Sin(dKaku) + (dBottom - dTop) / 2 * Math.Cos(dKaku) + (dTop + dBottom) / 2;
                    break;
                case 5: //中央固定
                    // The pivot here is the centre, so each corner is half the width and half the
                    // height away from it.
                    pt[0].X = (dLeft - dRight) / 2 * Math.Cos(dKaku) - (dTop - dBottom) / 2 * Math.Sin(dKaku) + (dLeft + dRight) / 2;
                    pt[0].Y = (dLeft - dRight) / 2 * Math.Sin(dKaku) + (dTop - dBottom) / 2 * Math.Cos(dKaku) + (dTop + dBottom) / 2;

                    pt[1].X = (dRight - dLeft) / 2 * Math.Cos(dKaku) - (dTop - dBottom) / 2 * Math.Sin(dKaku) + (dLeft + dRight) / 2;
                    pt[1].Y = (dRight - dLeft) / 2 * Math.Sin(dKaku) + (dTop - dBottom) / 2 * Math.Cos(dKaku) + (dTop + dBottom) / 2;

                    pt[2].X = (dRight - dLeft) / 2 * Math.Cos(dKaku) - (dBottom - dTop) / 2 * Math.Sin(dKaku) + (dLeft + dRight) / 2;
                    pt[2].Y = (dRight - dLeft) / 2 * Math.Sin(dKaku) + (dBottom - dTop) / 2 * Math.Cos(dKaku) + (dTop + dBottom) / 2;

                    pt[3].X = (dLeft - dRight) / 2 * Math.Cos(dKaku) - (dBottom - dTop) / 2 * Math.Sin(dKaku) + (dLeft + dRight) / 2;
                    pt[3].Y = (dLeft - dRight) / 2 * Math.Sin(dKaku) + (dBottom - dTop) / 2 * Math.Cos(dKaku) + (dTop + dBottom) / 2;
                    break;
                case 6: //右中央固定
                    pt[0].X = (dLeft - dRight) * Math.Cos(dKaku) - (dTop - dBottom) / 2 * Math.Sin(dKaku) + dRight;
                    pt[0].Y = (dLeft - dRight) * Math.Sin(dKaku) + (dTop - dBottom) / 2 * Math.Cos(dKaku) + (dTop + dBottom) / 2;

                    pt[1].X = (dRight - dRight) * Math.Cos(dKaku) - (dTop - dBottom) / 2 * Math.Sin(dKaku) + dRight;
                    pt[1].Y = (dRight - dRight) * Math.Sin(dKaku) + (dTop - dBottom) / 2 * Math.Cos(dKaku) + (dTop + dBottom) / 2;

                    pt[2].X = (dRight - dRight) * Math.Cos(dKaku) - (dBottom - dTop) / 2 * Math.Sin(dKaku) + dRight;
                    pt[2].Y = (dRight - dRight) * Math.Sin(dKaku) + (dBottom - dTop) / 2 * Math.Cos(dKaku) + (dTop + dBottom) / 2;

                    pt[3].X = (dLeft - dRight) * Math.Cos(dKaku) - (dBottom - dTop) / 2 * Math.Sin(dKaku) + dRight;
                    pt[3].Y = (dLeft - dRight) * Math.Sin(dKaku) + (dBottom - dTop) / 2 * Math.Cos(dKaku) + (dTop + dBottom) / 2;
                    break;
                case 7: //左上固定
                    // The pivot here is (dLeft, dTop), so pt[0] stays where it is. For example,
                    // with L=0, T=0, R=10, B=5 and dKakudo 90, pt[1] moves from (10,0) to (0,-10)
                    // and pt[2] from (10,5) to (5,-10).
                    pt[0].X = (dLeft - dLeft) * Math.Cos(dKaku) - (dTop - dTop) * Math.Sin(dKaku) + dLeft;
                    pt[0].Y = (dLeft - dLeft) * Math.Sin(dKaku) + (dTop - dTop) * Math.Cos(dKaku) + dTop;

                    pt[1].X = (dRight - dLeft) * Math.Cos(dKaku) - (dTop - dTop) * Math.Sin(dKaku) + dLeft;
                    pt[1].Y = (dRight - dLeft) * Math.Sin(dKaku) + (dTop - dTop) * Math.Cos(dKaku) + dTop;

                    pt[2].X = (dRight - dLeft) * Math.Cos(dKaku) - (dBottom - dTop) * Math.Sin(dKaku) + dLeft;
                    pt[2].Y = (dRight - dLeft) * Math.Sin(dKaku) + (dBottom - dTop) * Math.Cos(dKaku) + dTop;

                    pt[3].X = (dLeft - dLeft) * Math.Cos(dKaku) - (dBottom - dTop) * Math.Sin(dKaku) + dLeft;
                    pt[3].Y = (dLeft - dLeft) * Math.Sin(dKaku) + (dBottom - dTop) * Math.Cos(dKaku) + dTop;
                    break;
                case 8: //上辺中央固定
                    pt[0].X = (dLeft - dRight) / 2 * Math.Cos(dKaku) - (dTop - dTop) * Math.Sin(dKaku) + (dLeft + dRight) / 2;
                    pt[0].Y = (dLeft - dRight) / 2 * Math.Sin(dKaku) + (dTop - dTop) * Math.Cos(dKaku) + dTop;

                    pt[1].X = (dRight - dLeft) / 2 * Math.Cos(dKaku) - (dTop - dTop) * Math.Sin(dKaku) + (dLeft + dRight) / 2;
                    pt[1].Y = (dRight - dLeft) / 2 * Math.Sin(dKaku) + (dTop - dTop) * Math.Cos(dKaku) + dTop;

                    pt[2].X = (dRight - dLeft) / 2 * Math.Cos(dKaku) - (dBottom - dTop) * Math.Sin(dKaku) + (dLeft + dRight) / 2;
                    pt[2].Y = (dRight - dLeft) / 2 * Math.Sin(dKaku) + (dBottom - dTop) * Math.Cos(dKaku) + dTop;

                    pt[3].X = (dLeft - dRight) / 2 * Math.Cos(dKaku) - (dBottom - dTop) * Math.Sin(dKaku) + (dLeft + dRight) / 2;
                    pt[3].Y = (dLeft - dRight) / 2 * Math.Sin(dKaku) + (dBottom - dTop) * Math.Cos(dKaku) + dTop;
                    break;
                case 9: //右上固定
                    // The pivot here is (dRight, dTop), so pt[1] keeps its position and the other
                    // corners turn around it.
                    pt[0].X = (dLeft - dRight) * Math.Cos(dKaku) - (dTop - dTop) * Math.Sin(dKaku) + dRight;
                    pt[0].Y = (dLeft - dRight) * Math.Sin(dKaku) + (dTop - dTop) * Math.Cos(dKaku) + dTop;

                    pt[1].X = (dRight - dRight) * Math.Cos(dKaku) - (dTop - dTop) * Math.Sin(dKaku) + dRight;
                    pt[1].Y = (dRight - dRight) * Math.Sin(dKaku) + (dTop - dTop) * Math.Cos(dKaku) + dTop;

                    pt[2].X = (dRight - dRight) * Math.Cos(dKaku) - (dBottom - dTop) * Math.Sin(dKaku) + dRight;
                    pt[2].Y = (dRight - dRight) * Math.Sin(dKaku) + (dBottom - dTop) * Math.Cos(dKaku) + dTop;

                    pt[3].X = (dLeft - dRight) * Math.Cos(dKaku) - (dBottom - dTop) * Math.Sin(dKaku) + dRight;
                    pt[3].Y = (dLeft - dRight) * Math.Sin(dKaku) + (dBottom - dTop) * Math.Cos(dKaku) + dTop;
                    break;
            }
            // The method's only return statement gives true, so callers learn nothing from the
            // result. The rotated corners reach them only through the pt array.
            return true;
        }
    }

}
