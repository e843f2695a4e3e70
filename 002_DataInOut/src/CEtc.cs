/*
 * Moves additional road lines, building polygons and text annotations between three shapefiles in
 * ToFolder (DOUR_LIN, TATE_POL, ASTR_ANN) and the LINE10, POLY10 and TEXT10 tables, with the
 * LINE10_PT and POLY10_PT vertex tables, of the database that the common data object picks for the
 * city. ShapeImport first deletes the rows whose FLGDRAW equals the city code and reads the
 * highest link codes that remain. It then imports text, lines and polygons, giving each new record
 * the next link code. ShapeExport reads the city's rows back, runs the coordinates through
 * ConvertMap and XYtoHEIMEN, and writes each shapefile with a DBF attribute table. Vertices are
 * kept ten per vertex-table row, keyed by link code and block number, and progress and status go
 * out through the Progressing and Messaging events. The city code, ToFolder, the common data
 * object and, for the text import, the control m_wfc must all be set before either entry point is
 * called.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using ActiveMap.Map.MapObject;
using dBaseCtrl;
using MapShape;
using System.Windows.Forms;

namespace Data_In_Out {

    /// <summary>
    /// その他道路・建物・文字データを処理するクラス
    /// </summary>
    public class CEtc {

        #region privateローカル変数の宣言

        /// <summary>
        /// Suffix that DeleteData uses to build its table names (LINE10, LINE10_PT, LINE10_DLC,
        /// POLY10…, TEXT10…). The import and export queries write the literal 10 instead, so
        /// changing the layer number means changing both this constant and those literals.
        /// </summary>
        private const short ETC_LAYER = 10;

        /// <summary>
        /// City code. It selects the database through GetLayerPath, is stored as the flag of every
        /// imported record, and filters the rows that are deleted and exported by FLGDRAW. Its
        /// formatted form (for example 1234 → "01234") goes into strKey in several methods.
        /// </summary>
        private int m_nCityCode;

        private string m_strFromFolder;
        /// <summary>
        /// Folder holding the three shapefiles. Every import and export path is built from it with
        /// Path.Combine, which throws ArgumentNullException on null, so it must be assigned before
        /// ShapeImport, ShapeExport or ExportLine/ExportText are called. The full constructor does
        /// not set it.
        /// </summary>
        private string m_strToFolder;

        /// <summary>
        /// Shared helper that supplies the layer path, connection strings, the coordinate-system
        /// value and the city's bounding box. Only the two-argument constructor assigns it, so an
        /// object built with the default constructor cannot reach the database.
        /// </summary>
        private CDataCommon m_DataCommon = null;
        private ArrayList m_al = null;

        /// <summary>
        /// Last link code used in LINE10; the two fields below do the same for POLY10 and TEXT10.
        /// DeleteData seeds each one from MAX(LINKCODE) of its table after the deletion, or 0 when
        /// the table is empty. Each imported record pre-increments its counter, so new codes follow
        /// the surviving ones: a maximum of 120 gives 121, 122 and so on. The counters keep their
        /// values between calls on the same object.
        /// </summary>
        private int m_nLineLinkCode = 0;
        private int m_nPolyLinkCode = 0;
        private int m_nTextLinkCode = 0;

        /// <summary>
        /// Control whose CreateGraphics supplies the Graphics that ImportText uses to measure
        /// captions. ImportText calls it without a null check, so it must be assigned before
        /// ShapeImport.
        /// </summary>
        public Control m_wfc = null;
        #endregion

        #region イベント
        /// <summary>
        /// 進捗通知イベント
        /// </summary>
        public event ProgressEventHandler Progressing;

        /// <summary>
        /// メッセージ通知イベント
        /// </summary>
        public event MessageEventHandler Messaging;
        #endregion

        /// <summary>
        /// その他のデフォルトコンストラクタ
        /// </summary>
        public CEtc() {
            m_nCityCode = 0;
            m_strFromFolder = null;
            m_strToFolder = null;
        }

        /// <summary>
        /// その他の通常のコンストラクタ
        /// </summary>
        /// <param name="nCityCode">市区町村コード</param>
        /// <param name="dc">共通データ処理クラス</param>
        public CEtc(int nCityCode, CDataCommon dc) {
            m_nCityCode = nCityCode;
            m_DataCommon = dc;
            // FromFolder follows the common object's base path. ToFolder stays unset here and must
            // be assigned through its property.
            m_strFromFolder = m_DataCommon.BasePath;
        }

        #region 市区町村コード
        /// <summary>
        /// 市区町村コードプロパティ
        /// </summary>
        public int CityCode {
            set {
                m_nCityCode = value;
            }
            get {
                return m_nCityCode;
            }
        }
        #endregion

        #region 根路径
        /// <summary>
        /// 入力根路径プロパティ
        /// </summary>
        public string FromFolder {
            set {
                m_strFromFolder = value;
            }
            get {
                return m_strFromFolder;
            }
        }
        #endregion

        #region 出力根路径
        /// <summary>
        /// 出力根路径プロパティ
        /// </summary>
        public string ToFolder {
            set {
                m_strToFolder = value;
            }
            get {
                return m_strToFolder;
            }
        }
        #endregion

        #region 追加道路線・建物・文字データインポート処理
        /// <summary>
        /// 追加道路線・建物・文字データをインポートする処理
        /// </summary>
        /// <returns>戻地（失敗時は負）</returns>
        public int ShapeImport() {
            MessageEventArgs mea = null;
            int n = 0, ncnt = 0;
            // Deletion must run first. It removes this city's earlier rows, so a repeated import
            // does not duplicate them, and it reads the maximum link codes that the three imports
            // continue from. If it were skipped, the counters would keep whatever values they held
            // before and could reuse codes already in the tables.
            DeleteData();
            if (null != Messaging) {
                mea = new MessageEventArgs();
                mea.Lebel = 1;
                mea.MessageString = "追加道路線・建物・文字データ読み込み処理中．．．";
                Messaging(this, mea);
            }
            // Each import returns its record count, or -1 when its shapefile is missing, its
            // attribute table cannot be read or lacks a required column, or its shape type is
            // wrong. Only positive counts are added, so a missing file is skipped and the run
            // continues. The order is text, then lines, then polygons.
            ncnt = ImportText();
            if (ncnt > 0) {
                n += ncnt;
            }
            ncnt = ImportLine();
            if (ncnt > 0) {
                n += ncnt;
            }
            ncnt = ImportPoly();
            if (ncnt > 0) {
                n += ncnt;
            }
            if (null != Messaging) {
                mea.Lebel = 1;
                mea.MessageString = "追加道路線・建物・文字データ読み込み処理終了";
                Messaging(this, mea);
            }
            // The result is at least 1. When nothing was imported, or every import returned -1, n
            // becomes 1, so this method itself never returns zero or a negative value, and
            // database failures reach the caller as exceptions. Example: text 5, lines -1,
            // polygons 3 gives 8.
            if (n <= 0) {
                n = 1;
            }
            return n;
        }
        #endregion

        #region 追加道路線・建物・文字データ削除処理
        /// <summary>
        /// 追加データ削除処理
        /// </summary>
        /// <returns>戻地（成功はゼロ）</returns>
        private int DeleteData() {
            MessageEventArgs mea = null;
            ProgressEventArgs pea = null;
            int n = 0;
            string strKey = null;
            string strTown = null;
            string strLayer = null;
            string strConn = null;
            string strSql = null;
            string strPath = null;
            string strDelLayer = null;
            OleDbConnection oleCon = null;
            OleDbCommand oleCmd = null;
            OleDbDataAdapter oledba = null;
            DataTable dt = null;

            if (null != Messaging) {
                mea = new MessageEventArgs();
                mea.Lebel = 1;
                mea.MessageString = "以前の追加道路線・建物・文字データ削除中．．．";
                Messaging(this, mea);
            }
            strKey = string.Format("{0:00000}", m_nCityCode);
            // The city code picks the database file and its connection string. Every import and
            // export method derives them the same way, so all of them work on the same tables.
            strLayer = m_DataCommon.GetLayerPath(m_nCityCode);
            strConn = m_DataCommon.GetConnectStr(strLayer);
            try {
                oleCon = new OleDbConnection(strConn);
                oleCon.Open();
            }
            catch (Exception rce) {
                throw rce;
            }
            // The progress total is fixed at 12. Each statement executed below advances Record by
            // one, and skipped groups advance nothing.
            if (null != Progressing) {
                pea = new ProgressEventArgs();
                pea.RecordCount = 12;
                pea.Record = 0;
            }
            oleCmd = oleCon.CreateCommand();

            // Line
            strDelLayer = System.IO.Path.Combine(ToFolder, "DOUR_LIN.SHP");
            if (false == System.IO.File.Exists(strDelLayer))
            {
                if (null != Messaging)
                {
                    mea.Lebel = 99;
                    mea.Step = 1;
                    mea.MessageString = string.Format("{0}ファイルが存在しません。追加道路データは削除されませんでした。",
                                                    strDelLayer);
                    Messaging(this, mea);
                }
            }
            else
            {
                // Vertex rows are deleted first. They are found by joining LINE10_PT.CODE to
                // LINE10.LINKCODE and testing FLGDRAW on the parent row. If the parent rows went
                // first, this join would match nothing and the vertex rows would stay. Example
                // with city 1234: …WHERE (((LINE10.FLGDRAW)=1234));
                strSql = string.Format("DELETE LINE{0}_PT.*, LINE{1}.FLGDRAW FROM LINE{2}_PT INNER JOIN LINE{3} ON LINE{4}_PT.CODE = LINE{5}.LINKCODE WHERE (((LINE{6}.FLGDRAW)={7}));",
                                        ETC_LAYER, ETC_LAYER, ETC_LAYER, ETC_LAYER, 
                                        ETC_LAYER, ETC_LAYER, ETC_LAYER, m_nCityCode);
                oleCmd.CommandText = strSql;
                oleCmd.CommandType = CommandType.Text;
                try
                {
                    oleCmd.ExecuteNonQuery();
                }
                catch (Exception rce)
                {
                    throw rce;
                }
                if (null != Progressing)
                {
                    n++;
                    pea.Record = n;
                    Progressing(this, pea);
                }
                // In this Access-style DELETE, the listed field only names the table: whole LINE10
                // rows whose FLGDRAW equals the city code are removed.
                strSql = string.Format("DELETE LINE{0}.FLGDRAW FROM LINE{1} WHERE (((LINE{2}.FLGDRAW)={3}));",
                                        ETC_LAYER, ETC_LAYER, ETC_LAYER, m_nCityCode);
                oleCmd.CommandText = strSql;
                oleCmd.CommandType = CommandType.Text;
                try
                {
                    oleCmd.ExecuteNonQuery();
                }
                catch (Exception rce)
                {
                    throw rce;
                }
                if (null != Progressing)
                {
                    n++;
                    pea.Record = n;
                    Progressing(this, pea);
                }
                // LINE10_DLC is emptied completely, with no city filter, whenever DOUR_LIN.SHP
                // exists.
                strSql = string.Format("DELETE * FROM LINE{0}_DLC;", ETC_LAYER);
                oleCmd.CommandText = strSql;
                oleCmd.CommandType = CommandType.Text;
                try
                {
                    oleCmd.ExecuteNonQuery();
                }
                catch (Exception rce)
                {
                    throw rce;
                }
                if (null != Progressing)
                {
                    n++;
                    pea.Record = n;
                    Progressing(this, pea);
                }
            }

            // Poly
            strDelLayer = System.IO.Path.Combine(ToFolder, "TATE_POL.SHP");
            if (false == System.IO.File.Exists(strDelLayer))
            {
                if (null != Messaging)
                {
                    mea.Lebel = 99;
                    mea.Step = 1;
                    mea.MessageString = string.Format("{0}ファイルが存在しません。追加建物データは削除されませんでした。",
                                                    strDelLayer);
                    Messaging(this, mea);
                }
            }
            else
            {
                // Same order as for the line tables: POLY10_PT rows through the join, then the
                // city's POLY10 rows, then all of POLY10_DLC. All three run only when TATE_POL.SHP
                // exists.
                strSql = string.Format("DELETE POLY{0}_PT.*, POLY{1}.FLGDRAW FROM POLY{2}_PT INNER JOIN POLY{3} ON POLY{4}_PT.CODE = POLY{5}.LINKCODE WHERE (((POLY{6}.FLGDRAW)={7}));",
                                        ETC_LAYER, ETC_LAYER, ETC_LAYER, ETC_LAYER,
                                        ETC_LAYER, ETC_LAYER, ETC_LAYER, m_nCityCode);
                oleCmd.CommandText = strSql;
                oleCmd.CommandType = CommandType.Text;
                try
                {
                    oleCmd.ExecuteNonQuery();
                }
                catch (Exception rce)
                {
                    throw rce;
                }
                if (null != Progressing)
                {
                    n++;
                    pea.Record = n;
                    Progressing(this, pea);
                }
                strSql = string.Format("DELETE POLY{0}.FLGDRAW FROM POLY{1} WHERE (((POLY{2}.FLGDRAW)={3}));",
                                        ETC_LAYER, ETC_LAYER, ETC_LAYER, m_nCityCode);
                oleCmd.CommandText = strSql;
                oleCmd.CommandType = CommandType.Text;
                try
                {
                    oleCmd.ExecuteNonQuery();
                }
                catch (Exception rce)
                {
                    throw rce;
                }
                if (null != Progressing)
                {
                    n++;
                    pea.Record = n;
                    Progressing(this, pea);
                }
                strSql = string.Format("DELETE * FROM POLY{0}_DLC;", ETC_LAYER);
                oleCmd.CommandText = strSql;
                oleCmd.CommandType = CommandType.Text;
                try
                {
                    oleCmd.ExecuteNonQuery();
                }
                catch (Exception rce)
                {
                    throw rce;
                }
                if (null != Progressing)
                {
                    n++;
                    pea.Record = n;
                    Progressing(this, pea);
                }
            }

            // Text
            strDelLayer = System.IO.Path.Combine(ToFolder, "ASTR_ANN.SHP");
            if (false == System.IO.File.Exists(strDelLayer))
            {
                if (null != Messaging)
                {
                    mea.Lebel = 99;
                    mea.Step = 1;
                    mea.MessageString = string.Format("{0}ファイルが存在しません。追加文字データは削除されませんでした。",
                                                    strDelLayer);
                    Messaging(this, mea);
                }
            }
            else
            {
                // Text has no vertex table, so only this city's TEXT10 rows and the whole of
                // TEXT10_DLC are cleared, and only when ASTR_ANN.SHP exists.
                strSql = string.Format("DELETE TEXT{0}.FLGDRAW FROM TEXT{1} WHERE (((TEXT{2}.FLGDRAW)={3}));",
                                        ETC_LAYER, ETC_LAYER, ETC_LAYER, m_nCityCode);
                oleCmd.CommandText = strSql;
                oleCmd.CommandType = CommandType.Text;
                try
                {
                    oleCmd.ExecuteNonQuery();
                }
                catch (Exception rce)
                {
                    throw rce;
                }
                if (null != Progressing)
                {
                    n++;
                    pea.Record = n;
                    Progressing(this, pea);
                }
                strSql = string.Format("DELETE * FROM TEXT{0}_DLC;", ETC_LAYER);
                oleCmd.CommandText = strSql;
                oleCmd.CommandType = CommandType.Text;
                try
                {
                    oleCmd.ExecuteNonQuery();
                }
                catch (Exception rce)
                {
                    throw rce;
                }
                if (null != Progressing)
                {
                    n++;
                    pea.Record = n;
                    Progressing(this, pea);
                }
            }
            // The maxima are read even for groups skipped above, so each counter matches what is
            // left in its table. On an empty table MAX yields DBNull and the Int32 cast throws
            // InvalidCastException; that case sets the counter to 0, so the first imported code is
            // 1. OleDb and other errors are rethrown.
            strSql = string.Format("SELECT Max(TEXT{0}.LINKCODE)  AS CODE FROM TEXT{1};", ETC_LAYER, ETC_LAYER);
            try
            {
                oleCmd.CommandText = strSql;
                oleCmd.CommandType = CommandType.Text;
                m_nTextLinkCode = (Int32)oleCmd.ExecuteScalar();
            }
            catch (OleDbException oce)
            {
                throw oce;
            }
            catch (InvalidCastException ice)
            {
                ice = null;
                m_nTextLinkCode = 0;
            }
            catch (Exception rce)
            {
                throw rce;
            }
            if (null != Progressing)
            {
                n++;
                pea.Record = n;
                Progressing(this, pea);
            }
            strSql = string.Format("SELECT Max(LINE{0}.LINKCODE)  AS CODE FROM LINE{1};", ETC_LAYER, ETC_LAYER);
            try
            {
                oleCmd.CommandText = strSql;
                oleCmd.CommandType = CommandType.Text;
                m_nLineLinkCode = (Int32)oleCmd.ExecuteScalar();
            }
            catch (OleDbException oce)
            {
                throw oce;
            }
            catch (InvalidCastException ice)
            {
                ice = null;
                m_nLineLinkCode = 0;
            }
            catch (Exception rce)
            {
                throw rce;
            }
            if (null != Progressing)
            {
                n++;
                pea.Record = n;
                Progressing(this, pea);
            }
            strSql = string.Format("SELECT Max(POLY{0}.LINKCODE)  AS CODE FROM POLY{1};", ETC_LAYER, ETC_LAYER);
            try
            {
                oleCmd.CommandText = strSql;
                oleCmd.CommandType = CommandType.Text;
                m_nPolyLinkCode = (Int32)oleCmd.ExecuteScalar();
            }
            catch (OleDbException oce)
            {
                throw oce;
            }
            catch (InvalidCastException ice)
            {
                ice = null;
                m_nPolyLinkCode = 0;
            }
            catch (Exception rce)
            {
                throw rce;
            }
            if (null != Progressing)
            {
                n++;
                pea.Record = n;
                Progressing(this, pea);
            }
            // Reached only after every statement has succeeded; the rethrows above leave the
            // method before this point.
            oleCmd.Dispose();
            oleCon.Close();
            oleCon.Dispose();
            if (null != Messaging) {
                mea.Lebel = 1;
                mea.MessageString = "以前の追加道路線・建物・文字データ削除終了";
                Messaging(this, mea);
            }
            return 0;
        }
        #endregion

        #region 追加道路線データインポート
        /// <summary>
        /// 追加道路線データをインポートする
        /// </summary>
        /// <returns>処理されたレコード件数</returns>
        private int ImportLine() {
            string strFile = null;
            string strKey = null;
            int ap;
            int d;
            int s;
            int i;
            short sArriKubun = 0;
            CRosenData rosen = null;
            CElement elm = null;
            ArrayList ala = null;
            CAMObject amo = null;
            CULine lin = null;
            CIRect rc;
            double lx = 0, ly = 0, rx = 0, ry = 0;
            int plx = 0, plxa = 0, ply = 0, plya = 0;
            string strSql;
            AmShape sh = new AmShape();
            ShapePolyLines shps = null;
            ShapePolyLine shp = null;
            DPoint pt = null;
            PartsPoints shpa = null;
            DataTable dtLine = null;
            CVertices vs = null;
            CMapConvert mc = new CMapConvert();
            ADODB.Connection adodbCon = null;
            ADODB.Recordset adodbSrl = null;
            ADODB.Recordset adodbSrlPt = null;
            int z = 0;
            short sKei = 0;
            int n = 0;
            object o = 0;
            ProgressEventArgs pea = null;
            MessageEventArgs mea = null;

            if (null != Messaging) {
                mea = new MessageEventArgs();
            }
            vs = null;
            strKey = string.Format("{0:00000}", m_nCityCode);
            strFile = System.IO.Path.Combine(ToFolder, "DOUR_LIN.SHP");
            if (System.IO.File.Exists(strFile) == false) {
                if (null != Messaging) {
                    mea.Lebel = 88;
                    mea.Step = 2;
                    mea.MessageString = string.Format("{0}ファイルが存在しません。", strFile);
                    Messaging(this, mea);
                }
                return -1;
            }
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイル読み込み中．．．", strFile);
                Messaging(this, mea);
            }
            // Coordinate-system value for the city, read from the common object's other
            // connection. HEIMENtoXY needs it for every vertex below.
            sKei = m_DataCommon.GetZahyokei(m_DataCommon.GetRsnConStr(), CityCode);
            try {
                sh.OpenShapeFile(strFile);
            }
            catch (Exception e) {
                throw e;
            }
            try {
                // A failure to read the attribute table returns -1 without a message. A failure to
                // open the shapefile, by contrast, is rethrown to the caller.
                dtLine = sh.ShapeDb;
            }
            catch (Exception e) {
                return -1;
            }
            // The file is rejected unless it has all of EL, ZNAME, XMAX, YMAX, XMIN, YMIN, LTP and
            // LAY (names compared case-insensitively), although only LTP is read below.
            if (CheckDB(dtLine) == false) {
                return -1;
            }
            if (sh.ShapeType != (short)ShapeType.PolyLine) {
                return -1;
            }
            shps = sh.ShapePolyLines;
            string strLayer = null;
            string strConn = null;
            int nCout = 0;
            strLayer = m_DataCommon.GetLayerPath(m_nCityCode);
            strConn = m_DataCommon.GetConnectStr(strLayer);
            adodbCon = new ADODB.Connection();
            adodbCon.Open(strConn, null, null, 0);
            adodbSrl = new ADODB.Recordset();
            // WHERE 1=2 matches no rows, so each recordset opens empty but still carries the
            // table's fields. With a keyset cursor and batch-optimistic locking, AddNew stages a
            // row and the UpdateBatch that follows writes it at once.
            strSql = string.Format("SELECT * FROM LINE{0} WHERE 1=2;", 10);
            adodbSrl.Open(strSql, adodbCon, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockBatchOptimistic, -1);
            adodbSrlPt = new ADODB.Recordset();
            strSql = string.Format("SELECT * FROM LINE{0}_PT WHERE 1=2;", 10);
            adodbSrlPt.Open(strSql, adodbCon, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockBatchOptimistic, -1);
            if (null != Progressing) {
                pea = new ProgressEventArgs();
                pea.RecordCount = shps.ShapePolyLinesData.Count;
                pea.Record = 0;
            }
            // Field names are collected once, in table order. AddNew takes names and values as
            // parallel arrays, so each index filled in vals (0–16) and valsPt (0–21) must keep
            // matching the column order of LINE10 and LINE10_PT.
            object[] fiels;
            fiels = new object[adodbSrl.Fields.Count];
            object[] vals;
            vals = new object[adodbSrl.Fields.Count];
            for (i = 0; i < adodbSrl.Fields.Count; i++) {
                fiels[i] = adodbSrl.Fields[i].Name;
            }
            object[] fielsPt;
            fielsPt = new object[adodbSrlPt.Fields.Count];
            object[] valsPt;
            valsPt = new object[adodbSrlPt.Fields.Count];
            for (i = 0; i < adodbSrlPt.Fields.Count; i++) {
                fielsPt[i] = adodbSrlPt.Fields[i].Name;
            }
            for (d = 0; d < shps.ShapePolyLinesData.Count; d++) {
                // DoEvents keeps the window responsive during long imports, which means UI event
                // handlers can run inside this loop.
                System.Windows.Forms.Application.DoEvents();
                shp = (ShapePolyLine)shps.ShapePolyLinesData[d];
                // Shape d is paired with attribute row d. A null shape is skipped without
                // advancing n, so progress can end below RecordCount.
                if (shp.ShapeType == (int)ShapeType.NullShape) {
                    continue;
                }
                string strValue;
                try {
                    // A missing LTP column, or a value that is not a string such as DBNull, throws
                    // on the cast, and the whole shape is skipped.
                    strValue = (string)dtLine.Rows[d]["LTP"];
                }
                catch (Exception e) {
                    continue;
                }
                strValue = CTool.NullCheck(strValue);
                string strLTP = strValue.Trim();
                // An empty LTP becomes "058". Otherwise the text is parsed as a 16-bit number and
                // zero-padded to three digits: "58" → "058", "7" → "007". Non-numeric text makes
                // Convert.ToInt16 throw, which ends the import.
                if ((null == strLTP) || (strLTP == "")) {
                    strLTP = "058";
                }
                else {
                    short sLTP = Convert.ToInt16(strLTP);
                    strLTP = string.Format("{0:000}", sLTP);
                }
                lx = 0;
                rx = 0;
                ly = 0;
                ry = 0;
                s = shp.Parts.Count;
                // One LINE10 record per part, so a two-part polyline becomes two rows with
                // consecutive link codes and separate vertex rows.
                for (i = 0; i < s; i++) {
                    ala = shp.Parts;
                    amo = new CAMObject();
                    lin = new CULine();
                    shpa = (PartsPoints)ala[i];
                    lin.StartArrowType = ArrowTypeEnum.efrmArrowNone;
                    lin.EndArrowType = ArrowTypeEnum.efrmArrowNone;
                    for (ap = 0; ap < shpa.PartsData.Count; ap++) {
                        pt = (DPoint)shpa.PartsData[ap];
                        // Each shapefile point goes through HEIMENtoXY for the city's coordinate
                        // system and then through ReConvertMap, and the result is what gets
                        // stored. Export reverses this with ConvertMap followed by XYtoHEIMEN.
                        CMapCalc.HEIMENtoXY(pt.X, pt.Y, sKei, ref plx, ref ply);
                        mc.ReConvertMap(plx, ply, ref plxa, ref plya);
                        lin.Vertices.Add(plxa, plya);
                        if (ap == 0) {
                            lx = pt.Y;
                            ly = pt.X;
                        }
                        else if (ap == (shpa.PartsData.Count - 1)) {
                            rx = pt.Y;
                            ry = pt.X;
                        }
                    }
                    // Fixed drawing attributes: layer 10, opaque blue solid border of width 1, no
                    // arrows and arrow size 0. Flag carries the city code.
                    lin.LayerNo = 10;
                    lin.BorderColor = System.Drawing.Color.FromArgb(255, 0 , 0, 255);
                    lin.BorderStyle = BorderStyleEnum.efrmSolid;
                    lin.BorderWidth = 1;
                    lin.Flag = CityCode;
                    lin.ArrowSize = 0;
                    // GetPointRect gives the vertex bounds. Top and Bottom are then swapped before
                    // storing, so a rectangle with Top 100 and Bottom 300 is written with Top 300
                    // and Bottom 100. Polygons and text get the same swap.
                    rc = CTool.GetPointRect(lin.Vertices);
                    nCout = rc.Top;
                    rc.Top = rc.Bottom;
                    rc.Bottom = nCout;
                    rc.CopyTo(amo.Rect);
                    // Pre-increment: with a counter of 120 after DeleteData, this part gets 121.
                    m_nLineLinkCode++;
                    try {
                        vals[0] = rc.Left;
                        vals[1] = rc.Top;
                        vals[2] = rc.Right;
                        vals[3] = rc.Bottom;
                        vals[4] = m_nLineLinkCode;
                        vals[5] = lin.Vertices.Count;
                        vals[6] = lin.BorderColorInt;
                        vals[7] = (int)lin.BorderStyle;
                        vals[8] = lin.BorderWidth;
                        vals[9] = (int)lin.StartArrowType;
                        vals[10] = (int)lin.EndArrowType;
                        vals[11] = lin.ArrowSize;
                        vals[12] = lin.Flag;
                        // Three zero values fill positions 13–15, and the three-digit layer code
                        // from LTP goes last.
                        vals[13] = 0;
                        vals[14] = 0;
                        vals[15] = 0;
                        vals[16] = strLTP;
                        adodbSrl.AddNew(fiels, vals);
                        adodbSrl.UpdateBatch(ADODB.AffectEnum.adAffectAll);
                    }
                    catch (Exception e){
                        throw e;
                    }
                    // Vertices are written ten per row: Count/10 full rows, then one padded row
                    // for any remainder. With 23 vertices, rows 0 and 1 are full and row 2 holds 3
                    // real points plus 7 zero pairs. With 20 vertices, rows 0 and 1 are written
                    // and the remainder test breaks out, so no empty row is added.
                    for (ap = 0; ap < (lin.Vertices.Count / 10) + 1; ap++) {
                        if (ap < (lin.Vertices.Count / 10)) {
                            try
                            {
                                // Each row carries the link code and the block number ap. Export
                                // selects vertex rows by code and sorts them by SUBCODE to rebuild
                                // the order.
                                valsPt[0] = m_nLineLinkCode;
                                valsPt[1] = ap;
                                // The block's vertices are addressed as ap*10+1 through ap*10+10
                                // and stored as X/Y pairs in valsPt[2] to valsPt[21].
                                valsPt[2] = lin.Vertices[ap * 10 + 1].X;
                                valsPt[3] = lin.Vertices[ap * 10 + 1].Y;
                                valsPt[4] = lin.Vertices[ap * 10 + 2].X;
                                valsPt[5] = lin.Vertices[ap * 10 + 2].Y;
                                valsPt[6] = lin.Vertices[ap * 10 + 3].X;
                                valsPt[7] = lin.Vertices[ap * 10 + 3].Y;
                                valsPt[8] = lin.Vertices[ap * 10 + 4].X;
                                valsPt[9] = lin.Vertices[ap * 10 + 4].Y;
                                valsPt[10] = lin.Vertices[ap * 10 + 5].X;
                                valsPt[11] = lin.Vertices[ap * 10 + 5].Y;
                                valsPt[12] = lin.Vertices[ap * 10 + 6].X;
                                valsPt[13] = lin.Vertices[ap * 10 + 6].Y;
                                valsPt[14] = lin.Vertices[ap * 10 + 7].X;
                                valsPt[15] = lin.Vertices[ap * 10 + 7].Y;
                                valsPt[16] = lin.Vertices[ap * 10 + 8].X;
                                valsPt[17] = lin.Vertices[ap * 10 + 8].Y;
                                valsPt[18] = lin.Vertices[ap * 10 + 9].X;
                                valsPt[19] = lin.Vertices[ap * 10 + 9].Y;
                                valsPt[20] = lin.Vertices[ap * 10 + 10].X;
                                valsPt[21] = lin.Vertices[ap * 10 + 10].Y;
                                adodbSrlPt.AddNew(fielsPt, valsPt);
                                adodbSrlPt.UpdateBatch(ADODB.AffectEnum.adAffectAll);
                            }
                            catch (Exception e){
                                throw e;
                            }
                        }
                        else {
                            // The last row is padded with ten zero pairs, so unused slots hold
                            // 0,0. The line export reads a 0,0 pair as the end of a part, but its
                            // point-count limit normally stops it before the padding.
                            vs = new CVertices();
                            for (plx = 0; plx < 10; plx++) {
                                vs.Add(0, 0);
                            }
                            // An exact multiple of ten has no leftover vertices, so no padded row
                            // is written.
                            if ((lin.Vertices.Count % 10) == 0) {
                                break;
                            }
                            // Only the Count % 10 leftover vertices are copied. With 23 vertices,
                            // indices 21 to 23 go into vs[1] to vs[3].
                            for (plx = 0; plx < (lin.Vertices.Count % 10); plx++) {
                                vs[plx + 1].X = lin.Vertices[ap * 10 + plx + 1].X;
                                vs[plx + 1].Y = lin.Vertices[ap * 10 + plx + 1].Y;
                            }
                            try {
                                valsPt[0] = m_nLineLinkCode;
                                valsPt[1] = ap;
                                valsPt[2] = vs[1].X;
                                valsPt[3] = vs[1].Y;
                                valsPt[4] = vs[2].X;
                                valsPt[5] = vs[2].Y;
                                valsPt[6] = vs[3].X;
                                valsPt[7] = vs[3].Y;
                                valsPt[8] = vs[4].X;
                                valsPt[9] = vs[4].Y;
                                valsPt[10] = vs[5].X;
                                valsPt[11] = vs[5].Y;
                                valsPt[12] = vs[6].X;
                                valsPt[13] = vs[6].Y;
                                valsPt[14] = vs[7].X;
                                valsPt[15] = vs[7].Y;
                                valsPt[16] = vs[8].X;
                                valsPt[17] = vs[8].Y;
                                valsPt[18] = vs[9].X;
                                valsPt[19] = vs[9].Y;
                                valsPt[20] = vs[10].X;
                                valsPt[21] = vs[10].Y;
                                adodbSrlPt.AddNew(fielsPt, valsPt);
                                adodbSrlPt.UpdateBatch(ADODB.AffectEnum.adAffectAll);
                            }
                            catch (Exception e){
                                throw e;
                            }
                            vs = null;
                        }
                    }
                    amo = null;
                    lin = null;
                }
                // n counts shapes, not parts or database rows; it is also the value returned.
                n++;
                if (null != Progressing) {
                    pea.Record = n;
                    Progressing(this, pea);
                }
            }
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイル読み込み終了", strFile);
                Messaging(this, mea);
            }
            // Reached only when the loop completes. Rows already written by UpdateBatch stay in
            // the database if an exception leaves the method earlier.
            adodbSrl.Close();
            adodbSrl = null;
            adodbSrlPt.Close();
            adodbSrlPt = null;
            adodbCon.Close();
            adodbCon = null;
            return n;
        }
        #endregion

        #region 追加文字データインポート
        /// <summary>
        /// 追加文字データをインポートする
        /// </summary>
        /// <returns>処理されたレコード件数</returns>
        private int ImportText() {
            string strFile = null;
            string strKey = null;
            int i = 0, x = 0, y = 0, rx = 0, ry = 0;
            double dx = 0, dy = 0;
            short sLayer;
            short sKei = 0;
            string strSql;
            AmShape sh = new AmShape();
            ShapePoints shps = null;
            ShapePoint shp = null;
            DataTable dtText = null;
            string strValue;
            string strLTP;
            CIRect rc;
            CVertices vds = null;
            CMapConvert mc = new CMapConvert();
            System.Drawing.Font f = null;
            System.Drawing.FontStyle fs = System.Drawing.FontStyle.Regular;
            // Fixed font family and black-on-white colours. ColorTranslator.ToWin32 turns the
            // colours into the Win32 integers stored in the table.
            string strFontFamily = "ＭＳ ゴシック";
            int nFontHight = 30;
            int nDefFontWidth = 25;
            System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
            System.Drawing.SizeF sfr;
            // Graphics used only to measure caption sizes. It is disposed at the end of the normal
            // path.
            System.Drawing.Graphics grf = m_wfc.CreateGraphics();
            int nForeColor = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.FromArgb(255, 0, 0, 0));
            int nBackColor = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.FromArgb(255, 255, 255, 255));
            string strCaptionStrBack;
            double dDegrees;
            int nDgrees;
            short sPosition;
            CRosenData rosen = null;
            CElement elm = null;
            ArrayList ala = null;
            string strLayer = null;
            string strConn = null;
            ADODB.Connection adodbCon = null;
            ADODB.Recordset adodbSrl = null;
            int n = 0;
            object o = 0;
            ProgressEventArgs pea = null;
            MessageEventArgs mea = null;

            if (null != Messaging) {
                mea = new MessageEventArgs();
            }
            strKey = string.Format("{0:00000}", m_nCityCode);
            strFile = System.IO.Path.Combine(ToFolder, "ASTR_ANN.SHP");
            if (System.IO.File.Exists(strFile) == false) {
                if (null != Messaging) {
                    mea.Lebel = 88;
                    mea.Step = 2;
                    mea.MessageString = string.Format("{0}ファイルが存在しません。", strFile);
                    Messaging(this, mea);
                }
                return -1;
            }
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイル読み込み中．．．", strFile);
                Messaging(this, mea);
            }
            sKei = m_DataCommon.GetZahyokei(m_DataCommon.GetRsnConStr(), CityCode);
            try {
                sh.OpenShapeFile(strFile);
            }
            catch (Exception e) {
                throw e;
            }
            try {
                dtText = sh.ShapeDb;
            }
            catch (Exception e) {
                return -1;
            }
            if (CheckDBAnn(dtText) == false) {
                return -1;
            }
            if (sh.ShapeType != (short)ShapeType.Point) {
                return -1;
            }
            shps = sh.ShapePoints;
            strLayer = m_DataCommon.GetLayerPath(m_nCityCode);
            strConn = m_DataCommon.GetConnectStr(strLayer);
            adodbCon = new ADODB.Connection();
            adodbCon.Open(strConn, null, null, 0);
            adodbSrl = new ADODB.Recordset();
            strSql = string.Format("SELECT * FROM TEXT{0} WHERE 1=2;", 10);
            adodbSrl.Open(strSql, adodbCon, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockBatchOptimistic, -1);
            if (null != Progressing) {
                pea = new ProgressEventArgs();
                pea.RecordCount = shps.ShapePointsData.Count;
                pea.Record = 0;
            }
            object[] fiels;
            fiels = new object[adodbSrl.Fields.Count];
            object[] vals;
            vals = new object[adodbSrl.Fields.Count];
            for (i = 0; i < adodbSrl.Fields.Count; i++) {
                fiels[i] = adodbSrl.Fields[i].Name;
            }
            for (i = 0; i < shps.ShapePointsData.Count; i++) {
                System.Windows.Forms.Application.DoEvents();
                try {
                    // Rows whose ASTR or LTP cannot be cast to string are skipped, and so are rows
                    // whose trimmed caption is empty. These tests run before the null-shape test,
                    // and every skip leaves n unchanged.
                    strValue = (string)dtText.Rows[i]["ASTR"];
                }
                catch (Exception e){
                    continue;
                }
                strValue = CTool.NullCheck(strValue);
                strCaptionStrBack = strValue.Trim();
                if ((null == strCaptionStrBack) || (strCaptionStrBack == "")) {
                    continue;
                }
                try {
                    strValue = (string)dtText.Rows[i]["LTP"];
                }
                catch (Exception e) {
                    continue;
                }
                shp = (ShapePoint)shps.ShapePointsData[i];
                if (shp.ShapeType == (int)ShapeType.NullShape) {
                    continue;
                }
                strValue = CTool.NullCheck(strValue);
                strLTP = strValue.Trim();
                // LTP sets both the stored layer code and the font height. Empty gives "900" with
                // height 30. Codes 900 to 905 give heights 30, 50, 70, 90, 120 and 150. Any other
                // number keeps its padded code with height 30, so "907" stays "907" at 30.
                // Non-numeric text throws from Convert.ToInt16.
                if ((null == strLTP) || (strLTP == "")) {
                    strLTP = "900";
                    nFontHight = 30;
                }
                else {
                    sLayer = Convert.ToInt16(strLTP);
                    strLTP = string.Format("{0:000}", sLayer);
                    switch (sLayer)
                    {
                        case 900:
                            nFontHight = 30;
                            break;
                        case 901:
                            nFontHight = 50;
                            break;
                        case 902:
                            nFontHight = 70;
                            break;
                        case 903:
                            nFontHight = 90;
                            break;
                        case 904:
                            nFontHight = 120;
                            break;
                        case 905:
                            nFontHight = 150;
                            break;
                        default:
                            nFontHight = 30;
                            break;
                    }
                }
                // The measuring font size is 85% of the height, truncated: 30 → 25, 50 → 42, 150 →
                // 127. The full height is what gets stored.
                nDefFontWidth = (int)(nFontHight * 0.85d);
                CMapCalc.HEIMENtoXY(shp.Point.X, shp.Point.Y, sKei, ref x, ref y);
                mc.ReConvertMap(x, y, ref rx, ref ry);
                // ANG is parsed leniently: empty or non-numeric text gives 0 degrees.
                strValue = (string)dtText.Rows[i]["ANG"];
                strValue = CTool.NullCheck(strValue);
                strValue = strValue.Trim();
                if ((null == strValue) || (strValue.Length == 0)) {
                    dDegrees = 0;
                }
                else {
                    try {
                        dDegrees = Convert.ToDouble(strValue);
                    }
                    catch (Exception e) {
                        dDegrees = 0;
                    }
                }
                // The angle is stored in tenths of a degree, truncated toward zero: 12.5 → 125,
                // -30.04 → -300. ExportStarText divides by 10 to get it back.
                nDgrees = (int)(dDegrees * 10);
                strValue = (string)dtText.Rows[i]["POINT"];
                strValue = CTool.NullCheck(strValue);
                strValue = strValue.Trim();
                if ((null == strValue) || (strValue.Length == 0)) {
                    // An empty POINT gives position 5. Otherwise the value is parsed as Int16 and
                    // passed to AnglePoly.
                    sPosition = 5;
                }
                else {
                    sPosition = Convert.ToInt16(strValue);
                }
                f = new System.Drawing.Font(strFontFamily, nDefFontWidth, fs, System.Drawing.GraphicsUnit.Pixel);
                // The caption's pixel size is divided by the factors GetHosei returns for the
                // anchor point, which turns it into map units. The unrotated box then runs from
                // (rx, ry) by that width and height. Example: 200 × 30 pixels with factors 2 and 3
                // gives a box 100 wide and 10 high.
                sfr = grf.MeasureString(strCaptionStrBack, f, new System.Drawing.Point(0, 0), sf);
                CMapCalc.GetHosei(new  CIVertex(rx, ry), ref dx, ref dy);
                rc = new CIRect();
                rc.Left = rx;
                rc.Top = ry;
                rc.Right = rx + (int)(sfr.Width / dx);
                rc.Bottom = ry + (int)(sfr.Height / dy);
                // AnglePoly turns the box, the position and the angle into outline vertices, and
                // their bounds become the stored rectangle with Top and Bottom swapped as for
                // lines. dy is reused as the temporary for that swap, which is harmless because
                // GetHosei sets it again on the next point.
                vds = CTool.AnglePoly(rc, sPosition, dDegrees, dx, dy);
                rc = CTool.GetPointRect(vds);
                dy = rc.Top;
                rc.Top = rc.Bottom;
                rc.Bottom = (int)dy;
                m_nTextLinkCode++;
                try {
                    vals[0] = rc.Left;
                    vals[1] = rc.Top;
                    vals[2] = rc.Right;
                    vals[3] = rc.Bottom;
                    vals[4] = m_nTextLinkCode;
                    vals[5] = nForeColor;
                    vals[6] = nBackColor;
                    // Outline vertices are stored in the order 3, 2, 1, 4. They are followed by
                    // the height, zeros, the angle in tenths, the font name, the caption, the city
                    // code, more zeros and the layer code. vals is positional, so this order must
                    // match TEXT10's 28 columns.
                    vals[7] = vds[3].X;
                    vals[8] = vds[3].Y;
                    vals[9] = vds[2].X;
                    vals[10] = vds[2].Y;
                    vals[11] = vds[1].X;
                    vals[12] = vds[1].Y;
                    vals[13] = vds[4].X;
                    vals[14] = vds[4].Y;
                    vals[15] = nFontHight;
                    vals[16] = 0;
                    vals[17] = 0;
                    vals[18] = 0;
                    vals[19] = 0;
                    vals[20] = nDgrees;
                    vals[21] = strFontFamily;
                    vals[22] = strCaptionStrBack;
                    vals[23] = CityCode;
                    vals[24] = 0;
                    vals[25] = 0;
                    vals[26] = 0;
                    vals[27] = strLTP;
                    adodbSrl.AddNew(fiels, vals);
                    adodbSrl.UpdateBatch(ADODB.AffectEnum.adAffectAll);
                }
                catch (Exception e){
                    throw e;
                }
                n++;
                if (null != Progressing) {
                    pea.Record = n;
                    Progressing(this, pea);
                }
            }
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイル読み込み終了", strFile);
                Messaging(this, mea);
            }
            adodbSrl.Close();
            adodbSrl = null;
            adodbCon.Close();
            adodbCon = null;
            grf.Dispose();
            return n;
        }
        #endregion

        #region 追加建物データインポート
        /// <summary>
        /// 追加建物データをインポートする
        /// </summary>
        /// <returns>処理されたレコード件数</returns>
        private int ImportPoly() {
            string strFile = null;
            string strKey = null;
            int i, d, s, ap;
            int n = 0;
            CRuijiData ruiji = null;
            CElement elm = null;
            ArrayList ala = null;
            CAMObject amo = null;
            CUPoly pol = null;
            byte hatie = 64;
            CIRect rc;
            string strSql;
            AmShape sh = new AmShape();
            ShapePolygon shp = null;
            ShapePolygons shps = null;
            DPoint pt = null;
            PartsPoints shpa = null;
            DataTable dtPoly = null;
            string strValue;
            string strLTP;
            int x = 0, y = 0, rx = 0, ry = 0;
            CVertices vs = null;
            CMapConvert mc = new CMapConvert();
            string strLayer = null;
            string strConn = null;
            OleDbConnection oleCon = null;
            OleDbCommand oleCmd = null;
            short sKei = 0;
            int nCout = 0;
            object o = 0;
            ProgressEventArgs pea = null;
            MessageEventArgs mea = null;

            if (null != Messaging) {
                mea = new MessageEventArgs();
            }
            strKey = string.Format("{0:00000}", m_nCityCode);
            strFile = System.IO.Path.Combine(ToFolder, "TATE_POL.SHP");
            if (System.IO.File.Exists(strFile) == false) {
                if (null != Messaging) {
                    mea.Lebel = 88;
                    mea.Step = 2;
                    mea.MessageString = string.Format("{0}ファイルが存在しません。", strFile);
                    Messaging(this, mea);
                }
                return -1;
            }
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイルから出力データ読み込み中．．．", strFile);
                Messaging(this, mea);
            }
            sKei = m_DataCommon.GetZahyokei(m_DataCommon.GetRsnConStr(), CityCode);
            try {
                sh.OpenShapeFile(strFile);
            }
            catch (Exception e){
                throw e;
            }
            try {
                dtPoly = sh.ShapeDb;
            }
            catch (Exception e) {
                return -1;
            }
            if (CheckDB(dtPoly) == false) {
                return -1;
            }
            if (sh.ShapeType != (short)ShapeType.Polygon) {
                return -1;
            }
            shps = sh.ShapePolygones;
            strLayer = m_DataCommon.GetLayerPath(m_nCityCode);
            strConn = m_DataCommon.GetConnectStr(strLayer);
            oleCon = new OleDbConnection(strConn);
            oleCon.Open();
            oleCmd = oleCon.CreateCommand();
            if (null != Progressing) {
                pea = new ProgressEventArgs();
                pea.RecordCount = shps.PolygonsData.Count;
                pea.Record = 0;
            }
            for (d = 0; d < shps.PolygonsData.Count; d++) {
                System.Windows.Forms.Application.DoEvents();
                shp = (ShapePolygon)shps.PolygonsData[d];
                if (shp.ShapeType == (int)ShapeType.NullShape) {
                    continue;
                }
                try {
                    strValue = (string)dtPoly.Rows[d]["LTP"];
                }
                catch (Exception e) {
                    continue;
                }
                strValue = CTool.NullCheck(strValue);
                strLTP = strValue.Trim();
                // An empty LTP becomes "999". Otherwise it is padded to three digits, so "12" →
                // "012"; non-numeric text throws.
                if ((null == strLTP) || (strLTP == "")) {
                    strLTP = "999";
                }
                else {
                    short sLTP = Convert.ToInt16(strLTP);
                    strLTP = string.Format("{0:000}", sLTP);
                }
                s = shp.Parts.Count;
                for (i = 0; i < s; i++) {
                    ala = shp.Parts;
                    shpa = (PartsPoints)ala[i];
                    // The first part opens a new polygon, and each later part is preceded by a
                    // (-1,-1) separator. Parts of 5 and 4 points give 10 vertices: 5 points, the
                    // separator, then 4 points. GetPolyPoints splits the parts at this marker on
                    // export.
                    if (i == 0) {
                        amo = new CAMObject();
                        pol = new CUPoly();
                        for (ap = 0; ap < shpa.PartsData.Count; ap++) {
                            pt = (DPoint)shpa.PartsData[ap];
                            CMapCalc.HEIMENtoXY(pt.X, pt.Y, sKei, ref x, ref y);
                            mc.ReConvertMap(x, y, ref rx, ref ry);
                            pol.Vertices.Add(rx, ry);
                        }
                    }
                    else {
                        pol.Vertices.Add(-1, -1);
                        for (ap = 0; ap < shpa.PartsData.Count; ap++) {
                            pt = (DPoint)shpa.PartsData[ap];
                            CMapCalc.HEIMENtoXY(pt.X, pt.Y, sKei, ref x, ref y);
                            mc.ReConvertMap(x, y, ref rx, ref ry);
                            pol.Vertices.Add(rx, ry);
                        }
                    }
                }
                // Fixed style: layer 10, black solid border of width 3, red bounds-hatch fill, and
                // the city code as flag.
                pol.LayerNo = 10;
                pol.BorderColor = System.Drawing.Color.FromArgb(255, 0, 0, 0);
                pol.BorderStyle = BorderStyleEnum.efrmSolid;
                pol.BorderWidth = 3;
                pol.FillColor = System.Drawing.Color.FromArgb(255, 255, 0, 0);
                pol.FillStyle = FillStyleEnum.efrmBoundsHatch;
                pol.Flag = m_nCityCode;
                // Same bounds and Top/Bottom swap as for lines.
                rc = CTool.GetPointRect(pol.Vertices);
                nCout = rc.Top;
                rc.Top = rc.Bottom;
                rc.Bottom = nCout;
                rc.CopyTo(amo.Rect);
                m_nPolyLinkCode++;
                try {
                    // The INSERT gives no column names, so the values must follow POLY10's column
                    // order, and every value, numbers included, is sent as quoted text. The vertex
                    // count written here includes the separators, and three '0' values come before
                    // the layer code.
                    strSql = "INSERT INTO POLY10 VALUES ('";
                    strSql += rc.Left.ToString();
                    strSql += "','";
                    strSql += rc.Top.ToString();
                    strSql += "','";
                    strSql += rc.Right.ToString();
                    strSql += "','";
                    strSql += rc.Bottom.ToString();
                    strSql += "','";
                    strSql += m_nPolyLinkCode.ToString();
                    strSql += "','";
                    strSql += pol.Vertices.Count.ToString();
                    strSql += "','";
                    strSql += pol.FillColorInt.ToString();
                    strSql += "','";
                    strSql += ((int)pol.FillStyle).ToString();
                    strSql += "','";
                    strSql += ((int)pol.BorderStyle).ToString();
                    strSql += "','";
                    strSql += pol.BorderWidth.ToString();
                    strSql += "','";
                    strSql += pol.BorderColorInt.ToString();
                    strSql += "','";
                    strSql += pol.Flag.ToString();
                    strSql += "','0','0','0', '";
                    strSql += strLTP;
                    strSql += "');";
                    oleCmd.CommandText = strSql;
                    oleCmd.ExecuteNonQuery();
                }
                catch (OleDbException oe) {
                    throw oe;
                }
                catch (Exception e) {
                    throw e;
                }
                // Same ten-per-row layout as the line vertices, written to POLY10_PT. Separators
                // are stored like ordinary vertices, and the code and block number head each row.
                for (ap = 0; ap < (pol.Vertices.Count / 10) + 1; ap++) {
                    if (ap < (pol.Vertices.Count / 10)) {
                        try
                        {
                            strSql = "INSERT INTO POLY10_PT VALUES ('";
                            strSql += m_nPolyLinkCode.ToString();
                            strSql += "', '";
                            strSql += ap.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 1].X.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 1].Y.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 2].X.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 2].Y.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 3].X.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 3].Y.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 4].X.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 4].Y.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 5].X.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 5].Y.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 6].X.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 6].Y.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 7].X.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 7].Y.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 8].X.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 8].Y.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 9].X.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 9].Y.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 10].X.ToString();
                            strSql += "', '";
                            strSql += pol.Vertices[ap * 10 + 10].Y.ToString();
                            strSql += "')";
                            oleCmd.CommandText = strSql;
                            oleCmd.ExecuteNonQuery();
                        }
                        catch (OleDbException oe) {
                            throw oe;
                        }
                        catch (Exception e) {
                            throw e;
                        }
                    }
                    else {
                        // The padding zeros are not separators. GetPolyPoints counts each
                        // separator toward its point limit, so when the stored count is
                        // Vertices.Count it stops before reaching the padding.
                        vs = new CVertices();
                        for (x = 0; x < 10; x++) {
                            vs.Add(0, 0);
                        }
                        if ((pol.Vertices.Count % 10) == 0) {
                            break;
                        }
                        for (x = 0; x < (pol.Vertices.Count % 10); x++) {
                            vs[x + 1].X = pol.Vertices[ap * 10 + x + 1].X;
                            vs[x + 1].Y = pol.Vertices[ap * 10 + x + 1].Y;
                        }
                        try {
                            strSql = "INSERT INTO POLY10_PT VALUES ('";
                            strSql += m_nPolyLinkCode.ToString();
                            strSql += "', '";
                            strSql += ap.ToString();
                            strSql += "', '";
                            strSql += vs[1].X.ToString();
                            strSql += "', '";
                            strSql += vs[1].Y.ToString();
                            strSql += "', '";
                            strSql += vs[2].X.ToString();
                            strSql += "', '";
                            strSql += vs[2].Y.ToString();
                            strSql += "', '";
                            strSql += vs[3].X.ToString();
                            strSql += "', '";
                            strSql += vs[3].Y.ToString();
                            strSql += "', '";
                            strSql += vs[4].X.ToString();
                            strSql += "', '";
                            strSql += vs[4].Y.ToString();
                            strSql += "', '";
                            strSql += vs[5].X.ToString();
                            strSql += "', '";
                            strSql += vs[5].Y.ToString();
                            strSql += "', '";
                            strSql += vs[6].X.ToString();
                            strSql += "', '";
                            strSql += vs[6].Y.ToString();
                            strSql += "', '";
                            strSql += vs[7].X.ToString();
                            strSql += "', '";
                            strSql += vs[7].Y.ToString();
                            strSql += "', '";
                            strSql += vs[8].X.ToString();
                            strSql += "', '";
                            strSql += vs[8].Y.ToString();
                            strSql += "', '";
                            strSql += vs[9].X.ToString();
                            strSql += "', '";
                            strSql += vs[9].Y.ToString();
                            strSql += "', '";
                            strSql += vs[10].X.ToString();
                            strSql += "', '";
                            strSql += vs[10].Y.ToString();
                            strSql += "');";
                            oleCmd.CommandText = strSql;
                            oleCmd.ExecuteNonQuery();
                        }
                        catch (OleDbException oe) {
                            throw oe;
                        }
                        catch (Exception e) {
                            throw e;
                        }
                        vs = null;
                    }
                }
                amo = null;
                pol = null;
                n++;
                if (null != Progressing) {
                    pea.Record = n;
                    Progressing(this, pea);
                }
            }
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strFile);
                Messaging(this, mea);
            }
            // Reached only on the normal path; an OleDb error rethrown above leaves the method
            // before this point.
            oleCmd.Dispose();
            oleCon.Close();
            oleCon.Dispose();
            return n;
        }
        #endregion

        #region 追加道路・建物・文字データエクスポート処理
        /// <summary>
        /// 追加データエクスポート処理
        /// </summary>
        /// <returns>戻地（失敗時負）</returns>
        public int ShapeExport() {
            MessageEventArgs mea = null;
            if (null != Messaging) {
                mea = new MessageEventArgs();
                mea.Lebel = 1;
                mea.MessageString = "追加道路線・建物・文字データ出力処理中．．．";
                Messaging(this, mea);
            }
            if (ExportLine() < 0) {
                if (null != Messaging) {
                    mea.Lebel = 88;
                    mea.Step = 2;
                    mea.MessageString = "追加道路線・建物・文字データ出力失敗！";
                    Messaging(this, mea);
                }
                return -1;
            }
            if (ExportPoly() < 0) {
                if (null != Messaging) {
                    mea.Lebel = 88;
                    mea.Step = 2;
                    mea.MessageString = "追加道路線・建物・文字データ出力失敗！";
                    Messaging(this, mea);
                }
                return -1;
            }
            if (ExportText() < 0) {
                if (null != Messaging) {
                    mea.Lebel = 88;
                    mea.Step = 2;
                    mea.MessageString = "追加道路線・建物・文字データ出力失敗！";
                    Messaging(this, mea);
                }
                return -1;
            }
            if (null != Messaging) {
                mea = new MessageEventArgs();
                mea.Lebel = 1;
                mea.MessageString = "追加道路線・建物・文字データ出力処理終了";
                Messaging(this, mea);
            }
            return 0;
        }
        #endregion

        #region 追加道路線データエクスポート
        /// <summary>
        /// 追加道路線データをエクスポートする処理
        /// </summary>
        /// <returns>戻地（成功はゼロ・失敗は負）</returns>
        public int ExportLine() {
            string strConn = null;
            string strLayer = null;
            string strKey = null;
            int d = 0;
            short sKubun = 0;
            CIRect rcPolyExt = null;
            DataTable dtLineStart = null;
            DataTable dtLinePoint = null;
            DataTable dtRosen = null;
            dBaseCtrl.CdBase dbs = null;
            AmShape sh = null;
            MainHeader mh = null;
            ShapePolyLines shps = null;
            double dXMax = 0.0;
            double dYMax = 0.0;
            double dXMin = 0.0;
            double dYMin = 0.0;
            int nLeft = 0;
            int nTop = 0;
            CMapConvert mc = new CMapConvert();
            MessageEventArgs mea = new MessageEventArgs();
            string strFile = null;
            string strDbfFile = null;

            strKey = string.Format("{0:00000}", m_nCityCode);
            strLayer = m_DataCommon.GetLayerPath(m_nCityCode);
            strConn = m_DataCommon.GetConnectStr(strLayer);
            if (null != Messaging) {
                mea.Lebel = 3;
                mea.MessageString = string.Format("{0}ファイルから出力データ読み込み中．．．", strLayer);
                Messaging(this, mea);
            }
            // Both corners of the city box go through ConvertMap and XYtoHEIMEN, whose two outputs
            // land in dYMin/dXMin and dYMax/dXMax. They are passed to MainHeader as dXMin, dYMin,
            // dXMax, dYMax. ExportPoly names the outputs the other way round in both places, so
            // the two headers receive their values in the same positions.
            rcPolyExt = m_DataCommon.GetBoudingBox(m_DataCommon.GetRsnConStr(), CityCode, out sKubun);
            mc.ConvertMap(rcPolyExt.Left, rcPolyExt.Top, ref nLeft, ref nTop);
            CMapCalc.XYtoHEIMEN(nLeft, nTop, sKubun, ref dYMin, ref dXMin);
            mc.ConvertMap(rcPolyExt.Right, rcPolyExt.Bottom, ref nLeft, ref nTop);
            CMapCalc.XYtoHEIMEN(nLeft, nTop, sKubun, ref dYMax, ref dXMax);
            sh = new AmShape(new MainHeader((int)ShapeType.PolyLine, dXMin, dYMin, dXMax, dYMax));
            // Both tables are filled before the empty test, so the vertex query runs even when the
            // city has no lines.
            dtLineStart = OpenLine(strConn, CityCode);
            dtLinePoint = OpenLinePt(strConn, CityCode);
            // When the city has no lines, no files are written, so any older DOUR_LIN files in
            // ToFolder are left as they are.
            if (dtLineStart.Rows.Count == 0) {
                if (null != Messaging) {
                    mea.Lebel = 99;
                    mea.Step = 2;
                    mea.MessageString = string.Format("{0}", "追加道路線データは存在しませんでした。");
                    Messaging(this, mea);
                    mea.Lebel = 2;
                    mea.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strLayer);
                    Messaging(this, mea);
                }
                dtLineStart.Dispose();
                dtLinePoint.Dispose();
                return 0;
            }
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strLayer);
                Messaging(this, mea);
            }
            dbs = SetLineDBaseFields();
            dtRosen = dbs.CreateDataTable();
            shps = new ShapePolyLines();
            // The shape path is given without an extension. The DBF is written separately as
            // DOUR_LIN.DBF after the shape file.
            strFile = System.IO.Path.Combine(ToFolder, "DOUR_LIN");
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイルに出力中．．．", strFile);
                Messaging(this, mea);
            }
            // Fills shps and the attribute table created from dbs row by row, one attribute row
            // for each LINE10 row.
            ExportStartLine(sKubun, dtLineStart, dtLinePoint, shps, dtRosen);
            sh.SetShapePolyLines(shps);
            shps = null;
            try {
                sh.WriteShapeFile(strFile);
                strDbfFile = System.IO.Path.Combine(ToFolder, "DOUR_LIN.DBF");
                dbs.WriteDatabase(strDbfFile);
            }
            catch (Exception e) {
                // A write error is shown in a message box and reported to ShapeExport as -1.
                MessageBox.Show(e.Message, "Data_In_Out");
                return -1;                
            }
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイルに出力終了", strFile);
                Messaging(this, mea);
            }
            return d;
        }
        #endregion

        #region 追加道路線データ問い合わせ
        /// <summary>
        /// 追加道路線データ問い合わせ処理
        /// </summary>
        /// <param name="strLayer">接続文字列</param>
        /// <param name="nCityCode">市区町村コード</param>
        /// <returns>追加道路データテーブル</returns>
        private DataTable OpenLine(string strLayer, int nCityCode) {
            OleDbConnection oleCon = null;
            OleDbDataAdapter oledba = null;
            DataTable dt;
            string strSql = null;
            string strErr = null;
            try {
                oleCon = new OleDbConnection(strLayer);
            }
            catch (Exception rce) {
                throw rce;
            }
            oledba = new OleDbDataAdapter();
            // The city code is formatted straight into the SQL, so 1234 gives …WHERE FLGDRAW=1234.
            strSql = string.Format("SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, NPENSTYLE, PTCOUNT, NARROWTYPE1, NARROWTYPE2, NAME FROM LINE{0} WHERE FLGDRAW={1}", 10, nCityCode);
            dt = new DataTable();
            oledba.SelectCommand = oleCon.CreateCommand();
            oledba.SelectCommand.CommandText = strSql;
            try {
                oledba.Fill(dt);
            }
            catch (Exception rce) {
                oledba.Dispose();
                oleCon.Close();
                throw rce;
            }
            oledba.Dispose();
            oleCon.Close();
            return dt;
        }
        #endregion

        #region 追加道路線頂点データ問い合わせ
        /// <summary>
        /// 追加道路線頂点データ問い合わせ処理
        /// </summary>
        /// <param name="strLayer">接続文字列</param>
        /// <param name="nCityCode">市区町村コード</param>
        /// <returns>追加道路頂点データテーブル</returns>
        private DataTable OpenLinePt(string strLayer, int nCityCode) {
            OleDbConnection oleCon = null;
            OleDbDataAdapter oledba = null;
            DataTable dt;
            string strSql = null;
            string strErr = null;
            try {
                oleCon = new OleDbConnection(strLayer);
            }
            catch (Exception rce) {
                throw rce;
            }
            oledba = new OleDbDataAdapter();
            strSql = string.Format("SELECT LINE{0}_PT.* FROM LINE{1}_PT INNER JOIN LINE{2} ON LINE{3}_PT.CODE = LINE{4}.LINKCODE WHERE (((LINE{5}.FLGDRAW)={6}));", 10, 10, 10, 10, 10, 10, nCityCode);
            dt = new DataTable();
            oledba.SelectCommand = oleCon.CreateCommand();
            oledba.SelectCommand.CommandText = strSql;
            try {
                oledba.Fill(dt);
            }
            catch (Exception rce) {
                oledba.Dispose();
                oleCon.Close();
                throw rce;
            }
            oledba.Dispose();
            oleCon.Close();
            return dt;
        }
        #endregion

        #region 追加道路線エクスポート処理
        /// <summary>
        /// 追加道路線エクスポート処理
        /// </summary>
        /// <param name="sKei">座標系</param>
        /// <param name="dtLine">追加道路線データテーブル</param>
        /// <param name="dtLinePt">追加道路線頂点データテーブル</param>
        /// <param name="pls">shp道路線要素</param>
        /// <param name="db">dbf属性テーブル</param>
        /// <returns>処理件数</returns>
        private int ExportStartLine(short sKei, DataTable dtLine, DataTable dtLinePt, ShapePolyLines pls, DataTable db) {
            int d = 0, nCount = 0, s, ICount = 0;
            int nLinkCode = 0, nPtCount;
            string strFile = null;
            string strValue = null;
            ShapePolyLine shp = null;
            ProgressEventArgs pea = null;
            if (null != Progressing) {
                pea = new ProgressEventArgs();
                pea.RecordCount = dtLine.Rows.Count;
                pea.Record = 0;
            }
            foreach(DataRow dr in dtLine.Rows){
                System.Windows.Forms.Application.DoEvents();
                // The unboxing casts need LINKCODE to be Int32 and PTCOUNT to be Int16 in the
                // table; any other column type throws InvalidCastException.
                nLinkCode = (int)dr["LINKCODE"];
                nPtCount = Convert.ToInt32((short)dr["PTCOUNT"]);
                shp = GetLinePoints(nLinkCode, sKei, dtLinePt, nPtCount);
                if (null != shp){
                    pls.ShapePolyLinesData.Add(shp);
                }
                try {
                    // NAME, trimmed, is written to the DBF LTP column. A DBNull value fails the
                    // cast and becomes "".
                    strValue = (string)dr["NAME"];
                }
                catch (Exception e){
                    strValue = "";
                }
                strValue = CTool.NullCheck(strValue);
                string strLTP = strValue.Trim();
                SetLineAttibute(nLinkCode, shp, strLTP, db);
                shp = null;
                d++;
                if (null != Progressing) {
                    pea.Record = d;
                    Progressing(this, pea);
                }
            }
            return d;
        }
        #endregion

        #region 追加道路線Shp形状処理
        /// <summary>
        /// 追加道路線を描画point要素に変換する
        /// </summary>
        /// <param name="nLinkCode">リンクコード</param>
        /// <param name="sKei">座標系の区分</param>
        /// <param name="dtLinePt">道路線頂点問い合わせデータテーブル</param>
        /// <param name="nCount">pt座標数</param>
        /// <returns>ShapePolyLineオブジェクト</returns>
        private MapShape.ShapePolyLine GetLinePoints(int nLinkCode, short sKei, DataTable dtLinePt, int nCount) {
            int nIharray, nIpt = 0, x, y, nIparay = 0;
            double dx = 0.0, dy = 0.0;
            MapShape.ShapePolyLine shp = null;
            System.Collections.ArrayList als = new ArrayList();
            MapShape.PartsPoints shpas = new PartsPoints();
            string strSql = string.Format("CODE={0}", nLinkCode);
            string strSort = "SUBCODE ASC";
            DataRow[] rows = dtLinePt.Select(strSql, strSort);
            DPoint pt = null;
            int nctp = 0;
            double XMin = 0;
            double XMax = 0;
            double YMin = 0;
            double YMax = 0;
            CMapConvert mc = new CMapConvert();
            nctp = 0;
            foreach (DataRow dr in rows) {
                for (nIharray = 0; nIharray < 10; nIharray++) {
                    x = (int)dr[string.Format("PTX{0}", nIharray)];
                    y = (int)dr[string.Format("PTY{0}", nIharray)];
                    // A 0,0 pair closes the current part.
                    if ((0 == x) && (0 == y)) {
                        als.Add(shpas);
                        shpas = null;
                    }
                    else {
                        mc.ConvertMap(x, y, ref nIparay, ref nIpt);
                        CMapCalc.XYtoHEIMEN(nIparay, nIpt, sKei, ref dx, ref dy);
                        // The first point sets both bounds and later points widen them. Points
                        // (5,2), (3,8), (9,1) give X from 3 to 9 and Y from 1 to 8.
                        if (nctp == 0) {
                            XMax = XMin = dx;
                            YMax = YMin = dy;
                        }
                        else {
                            if (dx < XMin) {
                                XMin = dx;
                            }
                            else {
                                if (dx > XMax) {
                                    XMax = dx;
                                }
                            }
                            if (dy < YMin) {
                                YMin = dy;
                            }
                            else {
                                if (dy > YMax) {
                                    YMax = dy;
                                }
                            }
                        }
                        shpas.PartsData.Add(new DPoint(dx, dy));
                        nctp++;
                        // This break and the one after the inner loop stop both loops once nCount
                        // points are read, so padded slots are never reached. With 23 points, rows
                        // 0 and 1 are read in full and row 2 stops after 3 pairs.
                        if (nctp == nCount) {
                            break;
                        }
                    }
                }
                if (nctp == nCount) {
                    break;
                }
            }
            // The last open part is kept only if it has points.
            if (null != shpas) {
                if (shpas.PartsData.Count > 0) {
                    als.Add(shpas);
                }
            }
            if (shpas.PartsData.Count > 0) {
                shp = new MapShape.ShapePolyLine((int)MapShape.ShapeType.PolyLine, XMin, YMin, XMax, YMax, als);
            }
            return shp;
        }
        #endregion

        #region 追加道路線属性情報
        /// <summary>
        /// 追加道路線属性情報を転送する
        /// </summary>
        /// <param name="nLinkCode">リンクコード</param>
        /// <param name="pl">追加道路線要素</param>
        /// <param name="strLTP">表示レイヤ</param>
        /// <param name="db">属性テーブル</param>
        /// <returns>処理済みフラグ</returns>
        private bool SetLineAttibute(int nLinkCode, MapShape.ShapePolyLine pl, string strLTP, DataTable db) {
            string strEL = null;
            string strValue;
            DataRow[] rows;
            DataRow dr = null;
            strEL = string.Format("L{0:00000000}", nLinkCode);
            dr = db.NewRow();
            dr["EL"] = strEL;
            dr["ZNAME"] = "";
            dr["XMAX"] = pl.XMax;
            dr["YMAX"] = pl.YMax;
            dr["XMIN"] = pl.XMin;
            dr["YMIN"] = pl.YMin;
            dr["LTP"] = strLTP;
            dr["LAY"] = "996";
            db.Rows.Add(dr);
            return true;
        }
        #endregion

        #region 道路dbfフィールド作成
        /// <summary>
        /// 道路線用ＤＢＦフィールドを作成する
        /// </summary>
        /// <returns>CdBaseオブジェクト</returns>
        private dBaseCtrl.CdBase SetLineDBaseFields() {
            dBaseCtrl.CdBase dbs = new dBaseCtrl.CdBase();
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "EL"), 'C', 9, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "ZNAME"), 'C', 31, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "XMAX"), 'C', 20, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "YMAX"), 'C', 20, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "XMIN"), 'C', 20, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "YMIN"), 'C', 20, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "LTP"), 'C', 3, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "LAY"), 'C', 3, (short)0));
            return dbs;
        }
        #endregion

        #region 追加建物データエクスポート
        /// <summary>
        /// 追加建物データをエクスポートする
        /// </summary>
        /// <returns>戻地（成功はゼロ・失敗は負）</returns>
        private int ExportPoly() {
            string strConn = null;
            string strLayer = null;
            string strKey = null;
            int d = 0;
            short sKubun = 0;
            CIRect rcPolyExt = null;
            DataTable dtPolyStart = null;
            DataTable dtPolyPoint = null;
            DataTable dtRosen = null;
            DataTable dtGroupEL = null;
            DataTable dtPolyType = null;
            DataTable dtPolyKind = null;
            dBaseCtrl.CdBase dbs = null;
            AmShape sh = null;
            MainHeader mh = null;
            ShapePolygons shps = null;
            double dXMax = 0.0;
            double dYMax = 0.0;
            double dXMin = 0.0;
            double dYMin = 0.0;
            int nLeft = 0;
            int nTop = 0;
            CMapConvert mc = new CMapConvert();
            MessageEventArgs mea = new MessageEventArgs();
            string strFile = null;
            string strDbfFile = null;

            strKey = string.Format("{0:00000}", m_nCityCode);
            strLayer = m_DataCommon.GetLayerPath(m_nCityCode);
            strConn = m_DataCommon.GetConnectStr(strLayer);
            if (null != Messaging) {
                mea.Lebel = 3;
                mea.MessageString = string.Format("{0}ファイルから出力データ読み込み中．．．", strLayer);
                Messaging(this, mea);
            }
            rcPolyExt = m_DataCommon.GetBoudingBox(m_DataCommon.GetRsnConStr(), CityCode, out sKubun);
            mc.ConvertMap(rcPolyExt.Left, rcPolyExt.Top, ref nLeft, ref nTop);
            // The output names are swapped relative to ExportLine, and so are the MainHeader
            // arguments, so the header gets the same values in the same positions.
            CMapCalc.XYtoHEIMEN(nLeft, nTop, sKubun, ref dXMin, ref dYMin);
            mc.ConvertMap(rcPolyExt.Right, rcPolyExt.Bottom, ref nLeft, ref nTop);
            CMapCalc.XYtoHEIMEN(nLeft, nTop, sKubun, ref dXMax, ref dYMax);
            sh = new AmShape(new MainHeader((int)ShapeType.Polygon, dYMin, dXMin, dYMax, dXMax));
            dtPolyStart = OpenPoly(strConn, CityCode);
            dtPolyPoint = OpenPolyPt(strConn, CityCode);
            if (dtPolyStart.Rows.Count == 0) {
                if (null != Messaging) {
                    mea.Lebel = 99;
                    mea.Step = 2;
                    mea.MessageString = string.Format("{0}", "追加建物データは存在しませんでした。");
                    Messaging(this, mea);
                    mea.Lebel = 2;
                    mea.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strLayer);
                    Messaging(this, mea);
                }
                dtPolyStart.Dispose();
                dtPolyPoint.Dispose();
                return 0;
            }
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strLayer);
                Messaging(this, mea);
            }
            dbs = SetPolyDBaseFields();
            dtPolyKind = dbs.CreateDataTable();
            shps = new ShapePolygons();
            strFile = System.IO.Path.Combine(ToFolder, "TATE_POL");
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイルに出力中．．．", strFile);
                Messaging(this, mea);
            }
            // dtGroupEL and dtPolyType are still null here; ExportStartPoly does not read those
            // parameters.
            ExportStartPoly(sKubun, dtPolyStart, dtPolyPoint, dtGroupEL, dtPolyType, shps, dtPolyKind);
            // For an empty city box, the first point of the first part sets all four sides of drc,
            // and MergeClient takes in every later point of every part. The result replaces the
            // header box.
            if (true == rcPolyExt.IsEmpty) {
                int nn = 0, n, j;
                MapShape.ShapePolygon shpNew = null;
                System.Collections.ArrayList ala = null;
                MapShape.PartsPoints shparr = null;
                MapShape.DPoint ptA = null;
                DRect drc = new DRect(0, 0, 0, 0);
                for (n = 0; n < shps.PolygonsData.Count; n++) {
                    shpNew = (ShapePolygon)shps.PolygonsData[n];
                    ala = shpNew.Parts;
                    for (j = 0; j < shpNew.Parts.Count; j++) {
                        shparr = (PartsPoints)ala[j];
                        for (int jj = 0; jj < shparr.PartsData.Count; jj++  ) {
                            ptA = (DPoint)shparr.PartsData[jj];
                            if (nn == 0) {
                                double dd;
                                drc.Right = drc.Left = dd = ptA.X;
                                drc.Bottom = drc.Top = dd = ptA.Y;
                            }
                            else {
                                drc.MergeClient(ptA.X, ptA.Y);
                            }
                            nn++;
                        }
                    }
                }
                sh.SetBoundingBox(drc);
            }
            sh.SetShapePolygons(shps);
            shps = null;
            try {
                sh.WriteShapeFile(strFile);
                strDbfFile = System.IO.Path.Combine(ToFolder, "TATE_POL.DBF");
                dbs.WriteDatabase(strDbfFile);
            }
            catch (Exception e) {
                MessageBox.Show(e.Message, "Data_In_Out");
                return -1;                
            }
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイルに出力終了", strFile);
                Messaging(this, mea);
            }
            return d;
        }
        #endregion

        #region 追加建物データ問い合わせ
        /// <summary>
        /// 追加建物データ問い合わせ処理
        /// </summary>
        /// <param name="strLayer">接続文字列</param>
        /// <param name="nCityCode">市区町村コード</param>
        /// <returns>追加建物データテーブル</returns>
        private DataTable OpenPoly(string strLayer, int nCityCode) {
            // Same as OpenLine but for POLY10, adding NHATCHSTYLE to the selected columns.
            OleDbConnection oleCon = null;
            OleDbDataAdapter oledba = null;
            DataTable dt;
            string strSql = null;
            string strErr = null;
            try {
                oleCon = new OleDbConnection(strLayer);
            }
            catch (Exception rce) {
                throw rce;
            }
            oledba = new OleDbDataAdapter();
            strSql = string.Format("SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, NHATCHSTYLE, NPENSTYLE, PTCOUNT, NAME FROM POLY{0} WHERE FLGDRAW={1}", 10, nCityCode);
            dt = new DataTable();
            oledba.SelectCommand = oleCon.CreateCommand();
            oledba.SelectCommand.CommandText = strSql;
            try {
                oledba.Fill(dt);
            }
            catch (Exception rce) {
                oledba.Dispose();
                oleCon.Close();
                throw rce;
            }
            oledba.Dispose();
            oleCon.Close();
            return dt;
        }
        #endregion

        #region 追加建物頂点データ問い合わせ
        /// <summary>
        /// 追加建物頂点データ問い合わせ処理
        /// </summary>
        /// <param name="strLayer">接続文字列</param>
        /// <param name="nCityCode">市区町村コード</param>
        /// <returns>追加建物頂点データテーブル</returns>
        private DataTable OpenPolyPt(string strLayer, int nCityCode) {
            // Same join as OpenLinePt, against POLY10_PT and POLY10.
            OleDbConnection oleCon = null;
            OleDbDataAdapter oledba = null;
            DataTable dt;
            string strSql = null;
            string strErr = null;
            try {
                oleCon = new OleDbConnection(strLayer);
            }
            catch (Exception rce) {
                throw rce;
            }
            oledba = new OleDbDataAdapter();
            strSql = string.Format("SELECT POLY{0}_PT.* FROM POLY{1}_PT INNER JOIN POLY{2} ON POLY{3}_PT.CODE = POLY{4}.LINKCODE WHERE (((POLY{5}.FLGDRAW)={6}));", 10, 10, 10, 10, 10, 10, nCityCode);
            dt = new DataTable();
            oledba.SelectCommand = oleCon.CreateCommand();
            oledba.SelectCommand.CommandText = strSql;
            try {
                oledba.Fill(dt);
            }
            catch (Exception rce) {
                oledba.Dispose();
                oleCon.Close();
                throw rce;
            }
            oledba.Dispose();
            oleCon.Close();
            return dt;
        }
        #endregion

        #region 追加建物エクスポート処理
        /// <summary>
        /// 追加建物エクスポート処理
        /// </summary>
        /// <param name="sKei">座標系</param>
        /// <param name="dtPoly">追加建物データテーブル</param>
        /// <param name="dtPolyPt">追加建物頂点データテーブル</param>
        /// <param name="dtGroupEL">グループデータテーブル</param>
        /// <param name="dtRuiji">類似データテーブル</param>
        /// <param name="shps">shp建物要素</param>
        /// <param name="db">dbf属性テーブル</param>
        /// <returns>処理件数</returns>
        private int ExportStartPoly(short sKei, DataTable dtPoly, DataTable dtPolyPt, DataTable dtGroupEL, DataTable dtRuiji, ShapePolygons shps, DataTable db) {
            int d = 0, nCount = 0, nIndex = 0;
            int nLinkCode = 0, nPtCount;
            string strFile = null;
            string strValue = null;
            ShapePolygon shp = null;
            short sShapeType = 0;
            ProgressEventArgs pea = null;
            long lGetAt;
            if (null != Progressing) {
                pea = new ProgressEventArgs();
                pea.RecordCount = dtPoly.Rows.Count;
                pea.Record = 0;
            }
            foreach(DataRow dr in dtPoly.Rows){
                System.Windows.Forms.Application.DoEvents();
                nLinkCode = (int)dr["LINKCODE"];
                // The same exact-type rules apply: LINKCODE must be Int32 and PTCOUNT Int16.
                nPtCount = Convert.ToInt32((short)dr["PTCOUNT"]);
                shp = GetPolyPoints(nLinkCode, sKei, dtPolyPt, nPtCount);
                if (null != shp){
                    shps.PolygonsData.Add(shp);
                }
                try {
                    strValue = (string)dr["NAME"];
                }
                catch (Exception e){
                    strValue = "";
                }
                strValue = CTool.NullCheck(strValue);
                string strLTP = strValue.Trim();
                SetPolyAttibute(nLinkCode, shp, strLTP, db);
                shp = null;
                d++;
                if (null != Progressing) {
                    pea.Record = d;
                    Progressing(this, pea);
                }
            }
            return d;
        }
        #endregion

        #region 追加建物Shp形状作成
        /// <summary>
        /// 追加建物を描画point要素に変換する
        /// </summary>
        /// <param name="nLinkCode">リンクコード</param>
        /// <param name="sKei">座標系の区分</param>
        /// <param name="dtPolyPt">建物頂点問い合わせデータテーブル</param>
        /// <param name="nCount">pt座標数</param>
        /// <returns>ShapePolygonオブジェクト</returns>
        private MapShape.ShapePolygon GetPolyPoints(int nLinkCode, short sKei, DataTable dtPolyPt, int nCount) {
            int nIharray, nIpt = 0, x, y, nIparay = 0;
            double dx = 0.0, dy = 0.0;
            MapShape.ShapePolygon shp = null;
            System.Collections.ArrayList als = new ArrayList();
            MapShape.PartsPoints shpas = null;
            string strSql = string.Format("CODE={0}", nLinkCode);
            string strSort = "SUBCODE ASC";
            DataRow[] rows = dtPolyPt.Select(strSql, strSort);
            DPoint pt = null;
            int nctp = 0;
            double XMin = 0;
            double XMax = 0;
            double YMin = 0;
            double YMax = 0;
            CMapConvert mc = new CMapConvert();
            nctp = 0;
            foreach (DataRow dr in rows) {
                for (nIharray = 0; nIharray < 10; nIharray++) {
                    if (null == shpas) {
                        shpas = new PartsPoints();
                    }
                    x = (int)dr[string.Format("PTX{0}", nIharray)];
                    y = (int)dr[string.Format("PTY{0}", nIharray)];
                    // A separator is counted but does not trigger the nCount check; only a real
                    // point can end the loops.
                    if ((x == -1) && (y == -1)) {
                        als.Add(shpas);
                        shpas = null;
                        nctp++;
                    }
                    else {
                        mc.ConvertMap(x, y, ref nIparay, ref nIpt);
                        CMapCalc.XYtoHEIMEN(nIparay, nIpt, sKei, ref dx, ref dy);
                        if (nctp == 0) {
                            XMax = XMin = dx;
                            YMax = YMin = dy;
                        }
                        else {
                            if (dx < XMin) {
                                XMin = dx;
                            }
                            else {
                                if (dx > XMax) {
                                    XMax = dx;
                                }
                            }
                            if (dy < YMin) {
                                YMin = dy;
                            }
                            else {
                                if (dy > YMax) {
                                    YMax = dy;
                                }
                            }
                        }
                        shpas.PartsData.Add(new DPoint(dx, dy));
                        nctp++;
                        if (nctp == nCount) {
                            break;
                        }
                    }
                }
                if (nctp == nCount) {
                    break;
                }
            }
            if (null != shpas) {
                if (shpas.PartsData.Count > 0) {
                    als.Add(shpas);
                }
            }
            if (shpas.PartsData.Count > 0) {
                shp = new MapShape.ShapePolygon((int)MapShape.ShapeType.Polygon, XMin, YMin, XMax, YMax, als);
            }
            return shp;
        }
        #endregion

        #region 追加建物属性情報
        /// <summary>
        /// 追加建物属性情報を転送する
        /// </summary>
        /// <param name="nLinkCode">リンクコード</param>
        /// <param name="sp">shp建物要素</param>
        /// <param name="strLTP">表示レイヤ</param>
        /// <param name="db">属性テーブル</param>
        /// <returns>処理済みフラグ</returns>
        private bool SetPolyAttibute(int nLinkCode, MapShape.ShapePolygon sp, string strLTP, DataTable db) {
            string strEL = null;
            string strValue;
            DataRow[] rows;
            DataRow dr = null;
            strEL = string.Format("P{0:00000000}", nLinkCode);
            dr = db.NewRow();
            dr["EL"] = strEL;
            dr["XMAX"] = sp.XMax;
            dr["YMAX"] = sp.YMax;
            dr["XMIN"] = sp.XMin;
            dr["YMIN"] = sp.YMin;
            dr["LTP"] = strLTP;
            dr["LAY"] = "996";
            db.Rows.Add(dr);
            return true;
        }
        #endregion

        #region 建物dbfフィールド作成
        /// <summary>
        /// 建物用ＤＢＦフィールドを作成する
        /// </summary>
        /// <returns>CdBaseオブジェクト</returns>
        private dBaseCtrl.CdBase SetPolyDBaseFields() {
            dBaseCtrl.CdBase dbs = new dBaseCtrl.CdBase();
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "EL"), 'C', 9, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "ZNAME"), 'C', 31, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "XMAX"), 'C', 20, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "YMAX"), 'C', 20, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "XMIN"), 'C', 20, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "YMIN"), 'C', 20, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "LTP"), 'C', 3, (short)0));
            dbs.AddField(new dBaseCtrl.CFieldInfo(string.Format("{0}", "LAY"), 'C', 3, (short)0));
            return dbs;
        }
        #endregion

        #region 追加文字データエクスポート
        /// <summary>
        /// 追加文字データをエクスポートする
        /// </summary>
        /// <returns>戻地（成功はゼロ・失敗は負）</returns>
        public int ExportText() {
            string strConn = null;
            string strLayer = null;
            string strKey = null;
            string strTextLayer = null;
            string strTextConn = null;
            int d = 0;
            short sKubun = 0;
            CIRect rcPolyExt = null;
            DataTable dtTextStart = null;
            DataTable dtGroupEL = null;
            DataTable dtRosen = null;
            DataTable dtCaptionType = null;
            dBaseCtrl.CdBase dbs = null;
            AmShape sh = null;
            MainHeader mh = null;
            ShapePoints shps = null;
            double dXMax = 0.0;
            double dYMax = 0.0;
            double dXMin = 0.0;
            double dYMin = 0.0;
            int nLeft = 0;
            int nTop = 0;
            CMapConvert mc = new CMapConvert();
            MessageEventArgs mea = new MessageEventArgs();
            string strFile = null;
            string strDbfFile = null;

            strKey = string.Format("{0:00000}", m_nCityCode);
            strLayer = m_DataCommon.GetLayerPath(m_nCityCode);
            strConn = m_DataCommon.GetConnectStr(strLayer);
            if (null != Messaging) {
                mea.Lebel = 3;
                mea.MessageString = string.Format("{0}ファイルから出力データ読み込み中．．．", strLayer);
                Messaging(this, mea);
            }
            strTextConn = m_DataCommon.GetConnectStr(strTextLayer);
            try {
                rcPolyExt = m_DataCommon.GetBoudingBox(m_DataCommon.GetRsnConStr(), CityCode, out sKubun);
            }
            catch (Exception e) {
                MessageBox.Show(e.Message);
                return 0;
            }
            if (rcPolyExt != null) {
                mc.ConvertMap(rcPolyExt.Left, rcPolyExt.Top, ref nLeft, ref nTop);
                CMapCalc.XYtoHEIMEN(nLeft, nTop, sKubun, ref dYMin, ref dXMin);
                mc.ConvertMap(rcPolyExt.Right, rcPolyExt.Bottom, ref nLeft, ref nTop);
                CMapCalc.XYtoHEIMEN(nLeft, nTop, sKubun, ref dYMax, ref dXMax);
            }
            else {
                dYMin = 0.0;
                dXMin = 0.0;
                dYMax = 0.0;
                dXMax = 0.0;
            }
            // The header type is Point, with bounds taken from the city box or left as zeros.
            sh = new AmShape(new MainHeader((int)ShapeType.Point, dXMin, dYMin, dXMax, dYMax));
            dtTextStart = OpenText(strConn, CityCode);
            if (dtTextStart.Rows.Count == 0) {
                if (null != Messaging) {
                    mea.Lebel = 99;
                    mea.Step = 2;
                    mea.MessageString = string.Format("{0}", "追加文字データは存在しませんでした。");
                    Messaging(this, mea);
                    mea.Lebel = 2;
                    mea.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strLayer);
                    Messaging(this, mea);
                }
                dtTextStart.Dispose();
                return 0;
            }
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイルから出力データ読み込み終了", strLayer);
                Messaging(this, mea);
            }
            dbs = SetTextDBaseFields();
            dtRosen = dbs.CreateDataTable();
            shps = new ShapePoints();
            strFile = System.IO.Path.Combine(ToFolder, "ASTR_ANN");
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイルに出力中．．．", strFile);
                Messaging(this, mea);
            }
            // The two null arguments fill parameters that ExportStarText does not read.
            ExportStarText(sKubun, dtTextStart, null, null, shps, dtRosen);
            sh.SetShapePoints(shps);
            shps = null;
            try {
                sh.WriteShapeFile(strFile);
                strDbfFile = System.IO.Path.Combine(ToFolder, "ASTR_ANN.DBF");
                dbs.WriteDatabase(strDbfFile);
            }
            catch (Exception e) {
                MessageBox.Show(e.Message, "Data_In_Out");
                return -1;                
            }
            if (null != Messaging) {
                mea.Lebel = 2;
                mea.MessageString = string.Format("{0}ファイルに出力終了", strFile);
                Messaging(this, mea);
            }
            return d;
        }
        #endregion

        #region 追加文字データ問い合わせ
        /// <summary>
        /// 追加文字データ問い合わせ処理
        /// </summary>
        /// <param name="strLayer">接続文字列</param>
        /// <param name="nCityCode">市区町村コード</param>
        /// <returns>追加文字データテーブル</returns>
        private DataTable OpenText(string strLayer, int nCityCode) {
            OleDbConnection oleCon = null;
            OleDbDataAdapter oledba = null;
            DataTable dt;
            string strSql = null;
            string strErr = null;
            try {
                oleCon = new OleDbConnection(strLayer);
            }
            catch (Exception rce) {
                throw rce;
            }
            oledba = new OleDbDataAdapter();
            // PTX2/PTY2 supply the point and NORIENTATION the angle in tenths; STRTEXT and NAME
            // become the caption and the layer code.
            strSql = string.Format("SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTX2, PTY2, NORIENTATION, STRTEXT, NAME FROM TEXT{0} WHERE FLGDRAW={1}", 10, nCityCode);
            dt = new DataTable();
            oledba.SelectCommand = oleCon.CreateCommand();
            oledba.SelectCommand.CommandText = strSql;
            try {
                oledba.Fill(dt);
            }
            catch (Exception rce) {
                oledba.Dispose();
                oleCon.Close();
                throw rce;
            }
            oledba.Dispose();
            oleCon.Close();
            return dt;
        }
        #endregion

        #region 文字dbfフィールド作成
        /// <summary>
        /// 文字用ＤＢＦフィールドを作成する
        /// </summary>
        /// <returns>CdBaseオブジェクト</returns>
        private CdBase SetTextDBaseFields() {
            CdBase dbs = new CdBase();
            dbs.AddField(new CFieldInfo(string.Format("{0}", "EL"), 'C', 9, (short)0));
            dbs.AddField(new CFieldInfo(string.Format("{0}", "ZNAME"), 'C', 31, (short)0));
            dbs.AddField(new CFieldInfo(string.Format("{0}", "XMAX"), 'C', 20, (short)0));
            dbs.AddField(new CFieldInfo(string.Format("{0}", "YMAX"), 'C', 20, (short)0));
            dbs.AddField(new CFieldInfo(string.Format("{0}", "XMIN"), 'C', 20, (short)0));
            dbs.AddField(new CFieldInfo(string.Format("{0}", "YMIN"), 'C', 20, (short)0));
            dbs.AddField(new CFieldInfo(string.Format("{0}", "LTP"), 'C', 3, (short)0));
            dbs.AddField(new CFieldInfo(string.Format("{0}", "LAY"), 'C', 3, (short)0));
            // The three extra fields (angle, position, caption) are exactly the three extra
            // columns CheckDBAnn requires on import.
            dbs.AddField(new CFieldInfo(string.Format("{0}", "ANG"), 'C', 10, (short)0));
            dbs.AddField(new CFieldInfo(string.Format("{0}", "POINT"), 'C', 1, (short)0));
            dbs.AddField(new CFieldInfo(string.Format("{0}", "ASTR"), 'C', 254, (short)0));
            return dbs;
        }
        #endregion

        #region 追加文字エクスポート
        /// <summary>
        /// 追加文字エクスポート処理
        /// </summary>
        /// <param name="sKei">座標系</param>
        /// <param name="dtText">追加文字データテーブル</param>
        /// <param name="dtGroupEL">グループデータテーブル</param>
        /// <param name="dtRosen">路線データテーブル</param>
        /// <param name="sps">shp文字要素</param>
        /// <param name="db">dbf属性テーブル</param>
        /// <returns>処理件数</returns>
        private int ExportStarText(short sKei, DataTable dtText, DataTable dtGroupEL, DataTable dtRosen, ShapePoints sps, DataTable db) {
            int d = 0;
            int nLinkCode = 0;
            int nx, ny, nIpar = 0, nIt = 0;
            double dx = 0, dy = 0;
            short nAngle;
            double dAngle;
            string strValue = null;
            string strLTP = null;
            MapShape.ShapePoint shp = null;
            CMapConvert mc = new CMapConvert();
            ProgressEventArgs pea = null;

            if (null != Progressing) {
                pea = new ProgressEventArgs();
                pea.RecordCount = dtText.Rows.Count;
                pea.Record = 0;
            }
            foreach (DataRow dr in dtText.Rows) {
                System.Windows.Forms.Application.DoEvents();
                nLinkCode = (int)dr["LINKCODE"];
                // NORIENTATION must be Int16. Dividing by 10.0 reverses the import's scaling: 125
                // → 12.5 degrees.
                nAngle = (short)dr["NORIENTATION"];
                dAngle = nAngle / 10.0;
                nx = (int)dr["PTX2"];
                ny = (int)dr["PTY2"];
                mc.ConvertMap(nx, ny, ref nIpar, ref nIt);
                CMapCalc.XYtoHEIMEN(nIpar, nIt, sKei, ref dx, ref dy);
                shp = new MapShape.ShapePoint((int)MapShape.ShapeType.Point, dx, dy);
                sps.ShapePointsData.Add(shp);
                try {
                    strValue = (string)dr["NAME"];
                }
                catch (Exception e){
                    strValue = "";
                }
                strValue = CTool.NullCheck(strValue);
                strLTP = strValue.Trim();
                try {
                    strValue = (string)dr["STRTEXT"];
                }
                catch (Exception e){
                    strValue = "";
                }
                strValue = CTool.NullCheck(strValue);
                strValue = strValue.Trim();
                // Position 7 is always written, whatever POINT value was imported.
                SetAttibuteText(nLinkCode, shp, db, strLTP, strValue, 7, dAngle);
                shp = null;
                d++;
                if (null != Progressing) {
                    pea.Record = d;
                    Progressing(this, pea);
                }
            }
            return d;
        }
        #endregion

        #region 追加文字属性情報
        /// <summary>
        /// 追加文字属性情報を転送する
        /// </summary>
        /// <param name="nLinkCode">リンクコード</param>
        /// <param name="sp">追加文字要素</param>
        /// <param name="db">属性テーブル</param>
        /// <param name="strLTP">表示レイヤ</param>
        /// <param name="strName">文字列</param>
        /// <param name="nPoint">配置位置</param>
        /// <param name="dAngle">角度</param>
        /// <returns>処理済みフラグ</returns>
        private bool SetAttibuteText(int nLinkCode, MapShape.ShapePoint sp, DataTable db, string strLTP, string strName, int nPoint, double dAngle) {
            string strEL = null;
            string strValue;
            DataRow[] rows;
            DataRow dr = null;
            // EL is "T" followed by the link code padded to eight digits. Both min and max bounds
            // are the point itself, and ANG and POINT are stored as text.
            strEL = string.Format("T{0:00000000}", nLinkCode);
            dr = db.NewRow();
            dr["EL"] = strEL;
            dr["XMAX"] = sp.Point.X;
            dr["YMAX"] = sp.Point.Y;
            dr["XMIN"] = sp.Point.X;
            dr["YMIN"] = sp.Point.Y;
            dr["LTP"] = strLTP;
            dr["LAY"] = "996";
            dr["ANG"] = dAngle;
            dr["POINT"] = nPoint;
            dr["ASTR"] = strName;
            db.Rows.Add(dr);
            return true;
        }
        #endregion

        #region 道路チェック
        /// <summary>
        /// 道路データ入力規則チェック
        /// </summary>
        /// <param name="dt">チェックデータテーブル</param>
        /// <returns>戻値</returns>
        private bool CheckDB(System.Data.DataTable dt) {
            bool blCheck = false;
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "EL") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "ZNAME") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "XMAX") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "YMAX") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "XMIN") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "YMIN") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "LTP") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "LAY") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            return true;
        }
        #endregion

        #region 文字チェック
        /// <summary>
        /// 文字データ入力規則チェック
        /// </summary>
        /// <param name="dt">チェックデータテーブル</param>
        /// <returns>戻値</returns>
        private bool CheckDBAnn(System.Data.DataTable dt) {
            bool blCheck = false;
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "EL") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "ZNAME") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "XMAX") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "YMAX") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "XMIN") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "YMIN") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "LTP") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "LAY") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "ANG") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "POINT") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            blCheck = false;
            foreach (DataColumn dct in dt.Columns) {
                if (dct.ColumnName.ToUpper() == "ASTR") {
                    blCheck = true;
                    break;
                }
            }
            if (blCheck == false) {
                return false;
            }
            return true;
        }
        #endregion
        
    }
}
