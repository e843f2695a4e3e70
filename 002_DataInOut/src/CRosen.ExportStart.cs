/*
 * Reads route-value figure data for the rosen layer over OLE DB and turns it into shape records
 * with matching attribute rows. OpenGroup, OpenGroupEL and OpenRosen each fill a DataTable with
 * one SELECT, and the export methods then work on those tables in memory. The first ExportStart
 * overload goes from each line row to its group code through the group EL table. It formats that
 * code into an EL key to find the route row, appends an attribute row to db, and has GetPoints
 * turn the line's stored coordinates into a ShapePolyLine added to pls. The second overload goes
 * the other way: route numbers lead to route rows, then group codes, then member lines.
 * ExportStarSymbol does the same group lookup for lines with arrows and adds arrow points.
 * Progress events fire for every row visited, and missing attributes are written to swErr and
 * counted in the class's error counters.
 */
using System;
using System.Windows.Forms; 
using System.Data.OleDb;
using System.Collections;
using System.Data;
using System.IO;
using MapShape;
using ActiveMap.Map.MapObject;

namespace Data_In_Out
{
    //*************************************************************************
    /** 
     * 路線価線及び路線価矢印のため最初にデータを取得し
        シェープファイルに格納して返す
      *
     */
    //*************************************************************************
    public partial class CRosen
    {
        //*********************************************************************
        /// <summary>
        /// 指定レイヤ及び図形の種類でグループテーブルを取得する
        /// </summary>
        /// <param name="strLayer">レイヤ名</param>
        /// <param name="nCityCode">基本図コード</param>
        /// <param name="nFigureType">図形の種類</param>
        /// <returns>取得データ</returns>
        //*********************************************************************
        private DataTable OpenGroup(string strLayer, int nCityCode, int nFigureType)
        {
            OleDbConnection cnn = null;
            OleDbDataAdapter dtAdopter = null;
            DataTable dt = null;
            string strSQL = null;
            string strWhere = null;

            try
            {
                // strLayer is used as the OLE DB connection string. Building the connection does
                // not open it. OleDbDataAdapter.Fill opens a closed connection itself and closes
                // it again when done, so the Close calls below only matter if it was somehow left
                // open.
                cnn = new OleDbConnection(strLayer);
            }
            catch (Exception err)
            {
                throw err;
            }

            dtAdopter = new OleDbDataAdapter();

            // Every case builds the same query and swaps only the figure table prefix. Table names
            // end with the numeric value of the rosen layer type code, so for a code value N the
            // Line case reads GROUPN, GROUPN_EL and LINEN.
            switch (nFigureType)
            {
                case (int)CMapConvert.FigureTye.Line:
                    // Returns GROUP rows joined to their EL rows on LINKCODE and to the figure
                    // table on LINKCODE. It keeps rows whose EL TYPE equals nFigureType and whose
                    // figure FLGDRAW equals nCityCode. A group row is repeated for each EL row and
                    // figure row that matches it.
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        ".* FROM (GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.LINKCODE) INNER JOIN LINE" + 
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = LINE" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((LINE" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Poly:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        ".* FROM (GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.LINKCODE) INNER JOIN POLY" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = POLY" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((POLY" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Rect:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        ".* FROM (GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.LINKCODE) INNER JOIN RECT" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = RECT" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((RECT" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Circle:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        ".* FROM (GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.LINKCODE) INNER JOIN CIRC" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = CIRC" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((CIRC" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Character:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        ".* FROM (GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.LINKCODE) INNER JOIN TEXT" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = TEXT" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((TEXT" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Plot:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        ".* FROM (GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.LINKCODE) INNER JOIN PLOT" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = PLOT" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((PLOT" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Bitmap:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        ".* FROM (GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.LINKCODE) INNER JOIN BITMAP" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = BITMAP" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((BITMAP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Symbol:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        ".* FROM (GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.LINKCODE) INNER JOIN SYMBOL" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        " ON GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = SYMBOL" +
                        (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((SYMBOL" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                // A figure type outside the listed cases yields null rather than an empty table,
                // so a caller has to test for null before reading rows.
                default:
                    return null;
            }

            dt = new DataTable();
            // The command is created from the connection so that Fill runs against the connection
            // string given above.
            dtAdopter.SelectCommand = cnn.CreateCommand();
            dtAdopter.SelectCommand.CommandText = strSQL;

            try
            {
                // Fill adds the result rows and builds the DataTable's columns from the result
                // set, so the column set depends on the joined tables' schema.
                dtAdopter.Fill(dt);
            }
            catch (Exception err)
            {
                // On a failed query the adapter is disposed and the connection closed before the
                // exception is passed on, the same cleanup as the success path.
                dtAdopter.Dispose();
                cnn.Close();
                throw err;
            }

            dtAdopter.Dispose();
            cnn.Close();

            return dt;
        }

        //*********************************************************************
        /// <summary>
        /// 指定レイヤ及び図形の種類でグループELテーブルを取得する
        /// </summary>
        /// <param name="strLayer">レイヤ名</param>
        /// <param name="nCityCode">基本図コード</param>
        /// <param name="nFigureType">図形の種類</param>
        /// <returns>取得データ</returns>
        //*********************************************************************
        private DataTable OpenGroupEL(string strLayer, int nCityCode, int nFigureType)
        {
            OleDbConnection cnn = null;
            OleDbDataAdapter dtAdopter = null;
            DataTable dt = null;
            string strSQL = null;
            string strWhere = null;

            try
            {
                cnn = new OleDbConnection(strLayer);
            }
            catch (Exception err)
            {
                throw err;
            }

            dtAdopter = new OleDbDataAdapter();

            // Returns the GROUP_EL rows whose CODE matches a figure's LINKCODE in the table of the
            // requested type. It uses the same TYPE and FLGDRAW filter as OpenGroup and the same
            // table-name rule with the rosen layer code value. GetGroupLinkCode later searches
            // these rows by TYPE and CODE to get the group's LINKCODE.
            switch (nFigureType)
            {
                case (int)CMapConvert.FigureTye.Line:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        "_EL.* FROM LINE" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON LINE" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.CODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((LINE" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Poly:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        "_EL.* FROM POLY" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON POLY" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.CODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((POLY" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Rect:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        "_EL.* FROM RECT" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON RECT" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.CODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((RECT" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Circle:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        "_EL.* FROM CIRC" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON CIRC" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.CODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((CIRC" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Character:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        "_EL.* FROM TEXT" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON TEXT" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.CODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((TEXT" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Plot:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        "_EL.* FROM PLOT" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON PLOT" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.CODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((PLOT" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Bitmap:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        "_EL.* FROM BITMAP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON BITMAP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.CODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((BITMAP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                case (int)CMapConvert.FigureTye.Symbol:
                    strSQL = "SELECT GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen +
                        "_EL.* FROM SYMBOL" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        " INNER JOIN GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL" +
                        " ON SYMBOL" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + ".LINKCODE = " +
                        "GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.CODE" +
                        " WHERE (((GROUP" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + "_EL.TYPE)=" +
                        nFigureType + ") AND ((SYMBOL" + (short)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                        ".FLGDRAW)=" + nCityCode + "));";
                    break;
                default:
                    // Unknown figure types return null here as well, before any command is built.
                    return null;
            }

            dt = new DataTable();
            dtAdopter.SelectCommand = cnn.CreateCommand();
            dtAdopter.SelectCommand.CommandText = strSQL;

            try
            {
                // Errors from the provider, such as a missing table for this layer code, surface
                // here and are rethrown after cleanup.
                dtAdopter.Fill(dt);
            }
            catch (Exception err)
            {
                dtAdopter.Dispose();
                cnn.Close();
                throw err;
            }

            dtAdopter.Dispose();
            cnn.Close();

            return dt;
        }

        //*********************************************************************
        /// <summary>
        /// 路線価テーブルを取得する
        /// </summary>
        /// <param name="strZokusei">属性データの接続文字列</param>
        /// <param name="nCityCode">基本図コード</param>
        /// <returns>取得データ</returns>
        //*********************************************************************
        private DataTable OpenRosen(string strZokusei, int nCityCode)
        {
            OleDbConnection cnn = null;
            OleDbDataAdapter dtAdopter = null;
            DataTable dt = null;
            string strSQL = null;
            string strWhere = null;

            try
            {
                // strZokusei is the connection string of the attribute database that holds the
                // route-value table.
                cnn = new OleDbConnection(strZokusei);
            }
            catch (Exception err)
            {
                throw err;
            }

            dtAdopter = new OleDbDataAdapter();
            // Every row of M_ROSEN is loaded with no WHERE clause. SetAttibute and the
            // route-number export pick rows from it in memory by EL or by 路線番号.
            strSQL = string.Format("SELECT * FROM M_ROSEN");

            dt = new DataTable();
            dtAdopter.SelectCommand = cnn.CreateCommand();
            dtAdopter.SelectCommand.CommandText = strSQL;

            try
            {
                // The loaded column names, such as EL, 路線番号 and 主要街路FLG, are the ones SetAttibute
                // and SetAttibuteOne read, so they must exist in M_ROSEN.
                dtAdopter.Fill(dt);
            }
            catch (Exception err)
            {
                dtAdopter.Dispose();
                cnn.Close();
                throw err;
            }

            dtAdopter.Dispose();
            cnn.Close();

            return dt;
        }

        //*****************************************************************************
        /**
         *  路線価線をシェープに格納します
         *  sKei: 座標系ナンバー
         *  dtLine: 線テーブル
         *  dtLinePt :線座標テーブル
         *  dtGroupEL: グループ図形ELテーブル
         *  dtRosen: 路線価テーブル
         *  pls :線を格納するシェープ
         *  db:属性テーブル
         *  swErr :エラー出力先
         */
        //*****************************************************************************
        private int ExportStart(short sKei, DataTable dtLine, DataTable dtLinePt, 
            DataTable dtGroupEL, DataTable dtRosen, ShapePolyLines pls, DataTable db, 
            StreamWriter swErr)
        {
            // Line export driven by the line table: one pass over dtLine, with at most one
            // attribute row and one shape added per line row. Lines without a group or without a
            // route row add nothing.
            int nLine = 0;
            int nLineCount = 0;
            int nLinkCode = 0;
            int nGroupLinkCode = 0;
            int nPtCount = 0;
            ShapePolyLine pl = null;
            ProgressEventArgs e = null;
            // A single message object is reused for every missing-attribute message in the loop.
            MessageEventArgs msg = new MessageEventArgs();
            string errmess = null;

            e = new ProgressEventArgs();
            // The progress total is the number of line rows, and every row advances the count once
            // whether or not it produced a shape.
            e.RecordCount = dtLine.Rows.Count;
            e.Record = 0;

            foreach (DataRow dr in dtLine.Rows)
            {
                // DoEvents lets the window handle queued messages between rows, because this loop
                // runs without yielding otherwise.
                Application.DoEvents();

                // The unboxing cast needs LINKCODE to be a 32-bit integer column. Any other stored
                // type throws InvalidCastException.
                nLinkCode = (int)dr["LINKCODE"];
                // A result of 0 means the EL table did not hold exactly one Line entry for this
                // code: either none, or several.
                nGroupLinkCode = GetGroupLinkCode(nLinkCode, (int)CMapConvert.FigureTye.Line, dtGroupEL);
                if (nGroupLinkCode == 0)
                {
                    // A line with no group is counted and reported as progress but adds no row and
                    // no shape, and nothing is logged for it.
                    nLine++;
                    e.Record = nLine;
                    if (Progressing != null) Progressing(this, e);
                    continue;
                }
                // The attribute row is added before the geometry is built. When GetPoints returns
                // null, that row is taken out again, so the attribute rows stay in step with pls.
                if (SetAttibute(nGroupLinkCode, dtRosen, db))
                {
                    // PTCOUNT is stored as a 16-bit value, so it is unboxed as Int16 first. A
                    // direct int cast of a boxed short would throw.
                    nPtCount = Convert.ToInt32((Int16)dr["PTCOUNT"]);
                    // The point count limits how many coordinate pairs GetPoints reads for this
                    // code across its SUBCODE rows.
                    pl = GetPoints(nLinkCode, sKei, dtLinePt, nPtCount);
                    if (pl != null)
                    {
                        pls.ShapePolyLinesData.Add(pl);
                        pl = null;
                    }
                    else
                    {
                        // The last row is the one SetAttibute added for this line, since nothing
                        // else appends to db between the two calls.
                        db.Rows.RemoveAt(db.Rows.Count - 1);
                    }
                }
                else
                {
                    //属性が存在しない場合
                    if (Messaging != null)
                    {
                        msg.Lebel = 1;
                        // The key text uses the same form SetAttibute searches for. For a layer
                        // code value N and group code 123 it reads N-G00000123.
                        msg.MessageString =
                            string.Format("　※路線価線のリンクコード[" + (Int16)CLayerDataInOut.LayerNameInTypeCode.rosen + "-G{0:00000000}]の属性が存在しません。このデータは出力されません。", nGroupLinkCode);
                        Messaging(this, msg);
                    }
                    errmess = string.Format("路線価線のリンクコード[" + (Int16)CLayerDataInOut.LayerNameInTypeCode.rosen + "-G{0:00000000}]の属性が存在しません。このデータは出力されません。", nGroupLinkCode);
                    // The same message, without the leading marker, goes to the error file.
                    // Flushing after each line keeps the file complete even if a later row throws.
                    swErr.WriteLine(errmess);
                    swErr.Flush();
                    // m_nErrorLineCount is a class field that keeps growing across calls, because
                    // this method never resets it.
                    m_nErrorLineCount++;
                }

                // Counted here for rows that reached the attribute step, whether they succeeded or
                // failed; rows with no group were counted above.
                nLine++;
                if (Progressing != null)
                {
                    e.Record = (int)nLine;
                    Progressing(this, e);
                }
            }

            // The return value is the number of line rows visited, including skipped ones, not the
            // number of shapes added to pls.
            return nLine;
        }

        //*****************************************************************************
        /**
         *  指定した路線番号の路線価線をシェープに格納します
         *  sKei: 座標系ナンバー
         *  al: 路線番号の一覧
         *  dtLine: 線テーブル
         *  dtLinePt :線座標テーブル
         *  dtGroup: グループ図形テーブル
         *  dtGroupEL: グループ図形ELテーブル
         *  dtRosen: 路線価テーブル
         *  pls :線を格納するシェープ
         *  db:属性テーブル
         */
        //*****************************************************************************
        private int ExportStart(short sKei, ArrayList al, DataTable dtLine,
            DataTable dtLinePt, DataTable dtGroup, DataTable dtGroupEL, DataTable dtRosen,
            ShapePolyLines pls, DataTable db)
        {
            // Route-number driven export. For each requested number it finds the route rows, pulls
            // the group code out of each row's EL text, and adds one shape and one attribute row
            // per member line that yields geometry. dtGroup is not read here.
            int nLin = 0;
            int nLine = 0;
            int nLineCount = 0;
            int nLinkCode = 0;
            int nGroupLinkCode = 0;
            int nPt = 0;
            int nPtCount = 0;
            ArrayList links = null;
            string strRosen = null;
            string strH = null;
            string strEL = null;
            DataRow[] drs = null;
            DataRow[] d2rs = null;
            string strWhere = null;
            ShapePolyLine pl = null;
            ProgressEventArgs e = null;
            e = new ProgressEventArgs();
            // Progress here is measured in route numbers, so RecordCount is the list length rather
            // than a row count.
            e.RecordCount = al.Count;
            e.Record = 0;

            // The foreach casts each element to string, so al must contain only strings.
            foreach (string strRosenNum in al)
            {
                Application.DoEvents();

                // The DataTable filter compares 路線番号 as quoted text. It can match several route
                // rows, and each is processed in turn.
                strWhere = string.Format("路線番号='{0}'", strRosenNum);
                drs = dtRosen.Select(strWhere);

                foreach (DataRow dr in drs)
                {
                    strEL = (string)dr["EL"];
                    // Route rows with an empty EL have no group reference and add nothing.
                    if (strEL.Length > 0)
                    {
                        //strEL からグループコードを取り出す
                        strH = strEL.Substring((strEL.IndexOf('G') + 1), 8);
                        // The eight characters after the first 'G' are parsed as the group code.
                        // An EL of N-G00000123 gives 123, the reverse of the format SetAttibute
                        // builds. Convert.ToInt32 throws if those characters are not digits, and
                        // Substring throws if fewer than eight characters follow the 'G'.
                        nGroupLinkCode = Convert.ToInt32(strH);

                        //取り出したコードを使って、同じグループのデータを取り出す
                        links = m_DataCommon.GetGroupToLinkCode(nGroupLinkCode,
                            (int)CMapConvert.FigureTye.Line, dtGroupEL);
                        // A null list means no member lines were found for the group, and the
                        // route row adds nothing.
                        if (links != null)
                        {
                            for (int i = 0; i < links.Count; i++)
                            {
                                // The list holds boxed ints, which are unboxed one by one to read
                                // each member line's LINKCODE.
                                nLinkCode = (int)links[i];
                                // GetPtCount returns 0 when the line is missing or duplicated.
                                // With a count of 0, GetPoints never reaches its limit and takes
                                // every non-zero point stored for the code.
                                nPtCount = GetPtCount(nLinkCode, dtLine);
                                pl = GetPoints(nLinkCode, sKei, dtLinePt, nPtCount);
                                // One attribute row is added per linked line that GetPoints
                                // returned a shape for. The row comes from the route row of this
                                // loop that produced the group code.
                                if (pl != null)
                                {
                                    pls.ShapePolyLinesData.Add(pl);
                                    pl = null;
                                    SetAttibuteOne(dr, db);
                                }
                            }
                        }
                    }
                }

                // nLin advances once per route number, however many route rows or lines it
                // produced.
                nLin++;
                if (Progressing != null)
                {
                    e.Record = nLin;
                    Progressing(this, e);
                }
            }
            // The return value is the number of route numbers processed, not the number of shapes.
            nLine = nLin;
            return nLine;
        }

        //*****************************************************************************
        /**
         *  指定したリンクコードの座標を取得してポリラインを作成します
         */
        //*****************************************************************************
        private MapShape.ShapePolyLine GetPoints(int nLinkCode, short sKei,
            DataTable dtLinePt, int nCount)
        {
            // Builds one polyline from the coordinate rows of a line code. It returns null when
            // the part still open after the last point read has no points.
            int nX = 0, nY = 0;
            double dX = 0, dY = 0;
            ShapePolyLine pls = null;
            ArrayList p = new ArrayList();
            PartsPoints ps = new PartsPoints();
            string strWhere;
            string strOrder;
            DataRow[] drs;
            int i, j;
            int nGetPtCount, nTmpx, nTmpy;
            nGetPtCount = 0;

            double xmin = 0;
            double ymin = 0;
            double xmax = 0;
            double ymax = 0;

            // One converter instance is reused for every point of this line.
            ActiveMap.Map.MapObject.CMapConvert conv = new ActiveMap.Map.MapObject.CMapConvert();

            // Rows are read in SUBCODE order so that the ten-point rows for one code follow on
            // from one another in drawing order.
            strWhere = string.Format("CODE={0}", nLinkCode);
            strOrder = string.Format("SUBCODE ASC");
            drs = dtLinePt.Select(strWhere, strOrder);

            foreach (DataRow dr in drs)
            {
                //取得データを緯度経度に変換する
                for (j = 0; j < 10; j++)
                {
                    // Each row holds up to ten points in columns PTX0 to PTX9 and PTY0 to PTY9,
                    // read as 32-bit raw map coordinates.
                    nTmpx = (int)dr[string.Format("PTX" + j)];
                    nTmpy = (int)dr[string.Format("PTY" + j)];
                    // A (0,0) pair ends the current part. The part is appended to p and ps is
                    // cleared, so the next real point starts a new PartsPoints. Zero pairs are not
                    // counted toward nCount.
                    if (nTmpx == 0 && nTmpy == 0)
                    {
                        //改線が必要と認識する必要がある
                        p.Add(ps);
                        ps = null;
                    }
                    else
                    {
                        // Each raw point goes through ConvertMap and then XYtoHEIMEN with system
                        // number sKei. The result is the double coordinate stored in the part and
                        // used for the bounds.
                        conv.ConvertMap(nTmpx, nTmpy, ref nX, ref nY);
                        ActiveMap.Map.MapObject.CMapCalc.XYtoHEIMEN(nX, nY, sKei, ref dX, ref dY);

                        //最初のデータの場合比較する値が無いので格納しておく
                        if (nGetPtCount == 0)
                        {
                            // The first converted point seeds both the minimum and the maximum,
                            // because there is nothing to compare it with yet.
                            xmin = xmax = dX;
                            ymin = ymax = dY;
                        }
                        else
                        {
                            //極値比較
                            //小さい値の確認
                            if (dX < xmin)
                            {
                                xmin = dX;
                            }
                            else
                            {
                                //大きい値の確認
                                if (dX > xmax)
                                {
                                    xmax = dX;
                                }
                            }
                            //小さい値の確認
                            if (dY < ymin)
                            {
                                ymin = dY;
                            }
                            else
                            {
                                //大きい値の確認
                                if (dY > ymax)
                                {
                                    ymax = dY;
                                }
                            }
                        }

                        // After a break, ps is null and a fresh part is created for this point.
                        if (ps == null)
                        {
                            ps = new PartsPoints();
                        }
                        ps.PartsData.Add(new DPoint(dX, dY));
                        nGetPtCount++;
                        // Once nCount points have been taken, the inner loop stops. The outer
                        // check below then stops reading further rows, so any extra stored points
                        // are ignored.
                        if (nGetPtCount == nCount)
                        {
                            break;
                        }
                    }
                }
                if (nGetPtCount == nCount)
                {
                    break;
                }
            }
            // The part still open at the end has not been added by a break, so it is appended here
            // if it holds points.
            if (ps != null)
            {
                if (ps.PartsData.Count > 0)
                {
                    p.Add(ps);
                }
            }
            // The shape is built only when the final open part has points. If the points ended on
            // a (0,0) pair, ps is null here and the method returns null even though p holds
            // earlier parts.
            if (ps != null && ps.PartsData.Count > 0)
            {
                //ポリラインの作成
                pls = new ShapePolyLine(3, 
                    xmin, ymin, xmax, ymax, p);
            }

            return pls;
        }

        //*****************************************************************************
        /**
         *  グループELテーブルから指定したコードに対応するグループのリンクコードを探し出してきます
         */
        //*****************************************************************************
        private int GetGroupLinkCode(int nLinkCode, int nType, DataTable dtGroupEL)
        {
            int nGroupLinkCode = 0;
            string strWhere = null;
            DataRow[] drs;

            // Searches the in-memory EL rows by figure type and member code. Rows with another
            // TYPE are ignored even if CODE matches.
            strWhere = string.Format("TYPE={0} AND CODE={1}", nType, nLinkCode);

            drs = dtGroupEL.Select(strWhere);
            // Only a unique match is used. No match or several matches both give 0, which callers
            // treat as "no group".
            if (drs.Length == 1)
            {
                // The group EL row's LINKCODE is the group code that SetAttibute formats into the
                // route table's EL key.
                nGroupLinkCode = (int)drs[0]["LINKCODE"]; 
            }

            return nGroupLinkCode;
        }

        //*****************************************************************************
        /**
         *  線テーブルから指定したリンクコードの点の数を取り出す
         */
        //*****************************************************************************
        private int GetPtCount(int nLinkCode, DataTable dtLine)
        {
            int nPtCount = 0;
            string strWhere = null;
            DataRow[] drs;

            strWhere = string.Format("LINKCODE={0}", nLinkCode);

            drs = dtLine.Select(strWhere);
            // As with the group lookup, only a single matching line row counts. A missing or
            // repeated LINKCODE gives a point count of 0.
            if (drs.Length == 1)
            {
                nPtCount = Convert.ToInt32((Int16)drs[0]["PTCOUNT"]);
            }

            return nPtCount;
        }

        //*****************************************************************************
        /**
         * 指定したリンクコードの点の情報と、始点と終点の矢印の情報を取り出す
         */
        //*****************************************************************************
        private int GetPtCountAndArrow(int nLinkCode, DataTable dtLine,
            out Int16 sStartArrow, out Int16 sEndArrow)
        {
            int nPtCount = 0;
            string strWhere = null;
            DataRow[] drs;
            // Both outputs are set to 0 first, so they hold a defined value when no single line
            // row matches.
            sStartArrow = sEndArrow = 0;

            strWhere = string.Format("LINKCODE={0}", nLinkCode);

            drs = dtLine.Select(strWhere);
            if (drs.Length == 1)
            {
                nPtCount = Convert.ToInt32((Int16)drs[0]["PTCOUNT"]);
                // NARROWTYPE1 and NARROWTYPE2 are 16-bit columns holding the arrow types at the
                // start and end of the line. 0 means no arrow there, as ExportStarSymbol tests.
                sStartArrow = (Int16)drs[0]["NARROWTYPE1"];
                sEndArrow = (Int16)drs[0]["NARROWTYPE2"];
            }

            return nPtCount;
        }

        //*****************************************************************************
        /**
         *  属性テーブルに登録する
         */
        //*****************************************************************************
        private bool SetAttibute(int nLinkCode, DataTable dtRosen, DataTable db)
        {
            // Looks up the route row for a group code and appends one attribute row to db. It
            // returns false and leaves db unchanged unless exactly one route row matches.
            string strEL = null;
            string strWhere = null;
            DataRow[] drs;
            DataRow dr = null;
            string strMainRoad = null;
            string lay = null;

            // The key is the rosen layer code value, then "-G", then the group code zero-padded to
            // eight digits. For code value N and group 42 that is N-G00000042.
            strEL = string.Format((Int16)CLayerDataInOut.LayerNameInTypeCode.rosen +
            "-G{0:00000000}", nLinkCode);
            strWhere = string.Format("EL='{0}'", strEL);

            drs = dtRosen.Select(strWhere);
            // Zero or several route rows with this EL give false, and the caller logs the group as
            // having no attribute.
            if (drs.Length == 1)
            {
                // A null main-road flag is treated as "2", the same as any value other than "1".
                if (drs[0]["主要街路FLG"] != DBNull.Value)
                {
                    strMainRoad = (string)(drs[0]["主要街路FLG"]);
                    strMainRoad = strMainRoad.Trim();
                }
                else
                {
                    strMainRoad = "2";
                }
                // Only a trimmed flag of exactly "1" selects layer value "312". Every other flag,
                // including null, gets "310".
                if (strMainRoad == "1")
                {
                    lay = "312";
                }
                else
                {
                    lay = "310";
                }
                // NewRow uses db's schema, so every column assigned below must already exist in
                // db, or the indexer throws.
                dr = db.NewRow();
                dr["EL"] = drs[0]["EL"];
                // The extent values are copied from the route row, not taken from the geometry
                // that GetPoints computes.
                dr["XMAX"] = drs[0]["XMAX"];
                dr["YMAX"] = drs[0]["YMAX"];
                dr["XMIN"] = drs[0]["XMIN"];
                dr["YMIN"] = drs[0]["YMIN"];
                // LTP and LAY both receive the same layer value chosen from the flag.
                dr["LTP"] = lay;
                dr["LAY"] = lay;
                dr["ANG"] = 0;
                dr["POINT"] = 0;
                dr["ROSEN_N"] = drs[0]["路線番号"];
                if (drs[0]["主要街路FLG"] != DBNull.Value)
                    dr["GAIRO_F"] = drs[0]["主要街路FLG"];
                else
                    dr["GAIRO_F"] = "2";
                dr["ROSEN_K"] = drs[0]["路線価格"];
                dr["YOUTO"] = drs[0]["用途区分"];
                dr["JITEN_K"] = drs[0]["時点修正率FLG"];
                dr["JITEN_1"] = drs[0]["時点修正率1"];
                dr["ROSEN_K_J1"] = drs[0]["時点修正1価格"];
                dr["JITEN_2"] = drs[0]["時点修正率2"];
                dr["ROSEN_K_J2"] = drs[0]["時点修正2価格"];
                dr["JITEN_3"] = drs[0]["時点修正率3"];
                dr["ROSEN_K_J3"] = drs[0]["時点修正3価格"];
                dr["JYOU"] = drs[0]["状況類似番号"];
                dr["KAKUSA_A"] = drs[0]["総括格差率"];
                dr["ROSEN_NK"] = drs[0]["新路線価"];
                dr["KAKUSA_T"] = drs[0]["総合調整格差率"];
                // The row is appended last. The first ExportStart overload relies on this when it
                // removes the final row after GetPoints fails.
                db.Rows.Add(dr);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the same attribute row as SetAttibute, but from a route row the caller already
        /// holds, so no EL lookup or uniqueness check takes place. A null row returns false and
        /// adds nothing.
        /// </summary>
        private bool SetAttibuteOne(DataRow drs, DataTable db)
        {
            string strEL = null;
            string strWhere = null;
            DataRow[] dr;
            DataRow dr2 = null;
            string strMainRoad = null;
            string lay = null;

            if (drs == null)
            {
                return false;
            }
            else
            {

                // The flag handling matches SetAttibute: null becomes "2", and only a trimmed "1"
                // selects "312".
                if (drs["主要街路FLG"] != DBNull.Value)
                {
                    strMainRoad = (string)(drs["主要街路FLG"]);
                    strMainRoad = strMainRoad.Trim();
                }
                else
                {
                    strMainRoad = "2";
                }
                if (strMainRoad == "1")
                {
                    lay = "312";
                }
                else
                {
                    lay = "310";
                }

                // The row's columns must match db's schema, as in SetAttibute, because the two
                // methods fill the same set of columns.
                dr2 = db.NewRow();
                dr2["EL"] = drs["EL"];
                dr2["XMAX"] = drs["XMAX"];
                dr2["YMAX"] = drs["YMAX"];
                dr2["XMIN"] = drs["XMIN"];
                dr2["YMIN"] = drs["YMIN"];
                dr2["LTP"] = lay;
                dr2["LAY"] = lay;
                dr2["ANG"] = 0;
                dr2["POINT"] = 0;
                dr2["ROSEN_N"] = drs["路線番号"];
                if (drs["主要街路FLG"] != DBNull.Value)
                    dr2["GAIRO_F"] = drs["主要街路FLG"];
                else
                    dr2["GAIRO_F"] = "2";
                dr2["ROSEN_K"] = drs["路線価格"];
                dr2["YOUTO"] = drs["用途区分"];
                dr2["JITEN_K"] = drs["時点修正率FLG"];
                dr2["JITEN_1"] = drs["時点修正率1"];
                dr2["ROSEN_K_J1"] = drs["時点修正1価格"];
                dr2["JITEN_2"] = drs["時点修正率2"];
                dr2["ROSEN_K_J2"] = drs["時点修正2価格"];
                dr2["JITEN_3"] = drs["時点修正率3"];
                dr2["ROSEN_K_J3"] = drs["時点修正3価格"];
                dr2["JYOU"] = drs["状況類似番号"];
                dr2["KAKUSA_A"] = drs["総括格差率"];
                dr2["ROSEN_NK"] = drs["新路線価"];
                dr2["KAKUSA_T"] = drs["総合調整格差率"];
                // Each call adds one row, so the route-number export gets one attribute row per
                // shape it adds, with the same route data repeated for each member line.
                db.Rows.Add(dr2);

                return true;
            }
        }

        /// <summary>
        /// Arrow symbol export. It walks every line row, and for lines with an arrow at either end
        /// it adds arrow points to sps and attribute data through SetAttibuteSymbol. Missing
        /// attributes go to the error file but raise no message event.
        /// </summary>
        private int ExportStarSymbol(short sKei, DataTable dtLine, DataTable dtLinePt,
            DataTable dtGroupEL, DataTable dtRosen, ShapePoints sps, 
            DataTable db, StreamWriter swErr)
        {
            int nLine = 0;
            int nLineCount = 0;
            int nLinkCode = 0;
            int nGroupLinkCode = 0;
            int nPtCount = 0;
            Int16 nStartArrow = 0;
            Int16 nEndArrow = 0;
            ShapePolyLine pl = null;
            double dX1, dY1, dX2, dY2, dX3, dY3;
            ShapePoint ps = null;
            ProgressEventArgs e = null;
            e = new ProgressEventArgs();
            // As in line export, progress counts line rows, and rows without arrows still advance
            // it.
            e.RecordCount = dtLine.Rows.Count;
            e.Record = 0;
            string errmess = null;

            foreach (DataRow dr in dtLine.Rows)
            {
                Application.DoEvents();

                nLinkCode = (int)dr["LINKCODE"];
                nStartArrow = (Int16)dr["NARROWTYPE1"];
                nEndArrow = (Int16)dr["NARROWTYPE2"];
                // PTCOUNT is unboxed as Int16 before widening, for the same reason as in line
                // export.
                nPtCount = Convert.ToInt32((Int16)dr["PTCOUNT"]);

                // A line with both arrow types 0 produces no point and no attribute and goes
                // straight to the progress update.
                if (nStartArrow != 0 || nEndArrow != 0)
                {
                    //矢印が入っているかどうかの判定
                    nGroupLinkCode = GetGroupLinkCode(nLinkCode, 
                        (int)CMapConvert.FigureTye.Line, dtGroupEL);
                    // Arrowed lines without a unique group entry are skipped silently: they are
                    // counted but not logged.
                    if (nGroupLinkCode == 0)
                    {
                        nLine++;
                        e.Record = nLine;
                        if (Progressing != null) Progressing(this, e);
                        continue;
                    }
                    // GetRosenSymbolData fills six coordinates. The first pair is used for the
                    // start arrow point and the second for the end arrow point, and the third
                    // pair's X and Y are passed on to SetAttibuteSymbol.
                    GetRosenSymbolData(nStartArrow, nEndArrow, nLinkCode, sKei, dtLinePt,
                        nPtCount, out dX1, out dY1, out dX2, out dY2, out dX3, out dY3);
                    // Points are added only when SetAttibuteSymbol reports success. A line with
                    // arrows at both ends adds two points in this one step, start first.
                    if (SetAttibuteSymbol(nGroupLinkCode, dtRosen, db, nStartArrow, dX3, nEndArrow, dY3))
                    {
                        if (nStartArrow != 0)
                        {
                            // The Line figure type value is passed as the point's type for both
                            // start and end arrows.
                            ps = new ShapePoint((int)CMapConvert.FigureTye.Line,
                                dX1, dY1);
                            sps.ShapePointsData.Add(ps);
                            ps = null;
                        }
                        if (nEndArrow != 0)
                        {
                            ps = new ShapePoint((int)CMapConvert.FigureTye.Line,
                                dX2, dY2);
                            sps.ShapePointsData.Add(ps);
                            ps = null;
                        }
                    }
                    else
                    {
                        // The log line names the group with the same layer-code and eight-digit
                        // format used for the EL key.
                        errmess = string.Format("路線価矢印シンボルのリンクコード[" + (Int16)CLayerDataInOut.LayerNameInTypeCode.rosen + 
                            "-G{0:00000000}]の属性が存在しません。このデータは出力されません。", nGroupLinkCode);
                        swErr.WriteLine(errmess);
                        swErr.Flush();
                        // m_nErrorSymCount is a separate class counter from the line error count,
                        // and like it, it is not reset here.
                        m_nErrorSymCount++;
                    }
                }

                nLine++;
                if (Progressing != null)
                {
                    e.Record = nLine;
                    Progressing(this, e);
                }
            }

            // Returns the number of line rows visited, with or without arrows, not the number of
            // points added.
            return nLine;
        }

    }
}
