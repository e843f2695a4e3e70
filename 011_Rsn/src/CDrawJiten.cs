/*
 * Draws up to three rate labels on the map for an item the user picks, and removes them again.
 * Create builds one shared instance, and nearly all of its state is static. SearchRsn or SearchHjn
 * then keeps at most one of the two EditResult handlers registered and hooks a mouse-down handler
 * that records the click point. When the edit figure reports its result, the handler reads the
 * city code from the picked group and loads the m_JitenTable rows for that city. It then queries
 * the rates by the item's EL code and adds text items on edit layer 1 (Rsn) or layer 2 (Hjn). The
 * ULayerEditLocal hook records each added item's LinkCode in m_Alreadys, so that picking the same
 * EL again deletes the old labels first. Close removes the map and edit-result subscriptions and
 * both edit layers.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using ActiveMap.Map.MapObject;

namespace Rsn
{
    /// <summary>
    /// Implements IDrawAMObject so the map control can call DrawObject for layer-2 items once the
    /// Hjn handler has registered this instance with each map client. The constructor is private
    /// and is reached only through Create.
    /// </summary>
    public class CDrawJiten : IDisposable , IDrawAMObject
    {
        /// <summary>
        /// One row per picked EL code. J1, j2 and j3 hold the LinkCodes of up to three labels drawn
        /// for it; MapCtrl1_ULayerEditLocal fills them, and they are reset to DBNull when those
        /// labels are deleted.
        /// </summary>
        private static DataTable m_Alreadys = null;
        /// <summary>
        /// Replaced by a new connection on every rate query, so Dispose only reaches the one
        /// created last.
        /// </summary>
        private static OleDbConnection con;
        /// <summary>
        /// The single live instance. It is null before Create and after Close, and the static
        /// Search and Close methods dereference it, so Create must run first.
        /// </summary>
        private static CDrawJiten m_Single = null;
        private static CEditFigure m_EditFigure = null;
        private static CRsnCommon m_RsnCommon;
        private static MapCtrl MapCtrl1;

        private static bool m_bCancel = false;
        private static bool m_bDrawJiten = false;

        /// <summary>
        /// Click position from the last MouseDownMap event; every label the result handlers draw is
        /// anchored here.
        /// </summary>
        private static CIVertex m_vt;

        /// <summary>
        /// Three strings, one per rate, each appended in parentheses to the label at the same
        /// index; filled by SetJitenKikan.
        /// </summary>
        private static string[] m_JitenKikans;
        /// <summary>
        /// Table for the current city code, replaced by GetKikan on each result and searched by
        /// SetJitenKikan.
        /// </summary>
        private static DataTable m_JitenTable;
        private static AppMode m_AppMode;

        /// <summary>
        /// Counts MouseDownMap subscriptions. SearchRsn and SearchHjn attach the handler only while
        /// the count is below 1, and Close decrements it when it detaches.
        /// </summary>
        private static Int32 m_MouseDownMapEventCount;

        /// <summary>
        /// Stores this as the singleton and fills the shared static state from fig. The
        /// ULayerEditLocal subscription made here is removed only in Close.
        /// </summary>
        private CDrawJiten(CEditFigure fig, AppMode mode)
        {
            m_Single = this;

            m_AppMode = mode;

            m_Alreadys = new DataTable();

            // Column 0 is the EL key and columns 1 to 3 are the label slots. The result handlers
            // address the slots by index, so the column order must stay as it is.
            m_Alreadys.Columns.Add(new DataColumn("EL", typeof(System.String)));
            m_Alreadys.Columns.Add(new DataColumn("J1", typeof(System.String)));
            m_Alreadys.Columns.Add(new DataColumn("j2", typeof(System.String)));
            m_Alreadys.Columns.Add(new DataColumn("j3", typeof(System.String)));

            m_JitenTable = new DataTable();

            m_RsnCommon = fig.RsnCommon; 
            m_EditFigure = fig;
            m_JitenKikans = new string[3];

            MapCtrl1 = m_RsnCommon.MapCtrl1; 

            MapCtrl1.ULayerEditLocal += new ULayerEditLocalEventHandler(MapCtrl1_ULayerEditLocal);
        }

        /// <summary>
        /// Returns the existing instance when there is one, in which case fig and mode are ignored.
        /// Otherwise the constructor sets m_Single as a side effect.
        /// </summary>
        public static CDrawJiten Create(CEditFigure fig, AppMode mode)
        {
            if (null != m_Single)
            {
                return m_Single;
            }

            CDrawJiten crss_Single = new CDrawJiten(fig, mode);
            return crss_Single;

        }

        /// <summary>
        /// Loads the table for the given city code; the Clear runs on the old table before the
        /// reference is replaced.
        /// </summary>
        private void GetKikan(Int32 CurrentCityCode)
        {
            m_JitenTable.Clear();

            m_JitenTable  =  m_RsnCommon.GetJitenKikanTable(CurrentCityCode);
        }

        /// <summary>
        /// Finds the row whose CODE equals the rate flag and copies its three columns into
        /// m_JitenKikans. With an empty table all three become empty strings. When rows exist but
        /// none match, the values from the previous result are kept.
        /// </summary>
        private void SetJitenKikan(string JitenFlg)
        {

            if (0 < m_JitenTable.Rows.Count)
            {
                DataRow[] RowCount = m_JitenTable.Select("CODE = '" + JitenFlg + "'");

                if (0 < RowCount.Length)
                {
                    m_JitenKikans[0] = RowCount[0]["期間１"].ToString();

                    m_JitenKikans[1] = RowCount[0]["期間2"].ToString();

                    m_JitenKikans[2] = RowCount[0]["期間3"].ToString();
                }
            }
            else
            {
                m_JitenKikans[0] = "";

                m_JitenKikans[1] = "";

                m_JitenKikans[2] = "";
            }
        }

        /// <summary>
        /// Handles EditResult after a SearchRsn pick. It reads the city code, clears labels left by
        /// an earlier pick of the same EL, queries M_ROSEN for the three rates, and draws the set
        /// ones on layer 1, stacked down from the click point. NotInvalidate stays true while it
        /// works, so the map does not repaint part way, and it is reset before every later return.
        /// </summary>
        private void m_EditFigure_EditResultRsn(object sender, EventArgs e)
        {
            if (m_bCancel)
            {
                return;
            }

            Int32 CurrentCityCode = 0 ;

            CAMObject am_source = null;

            string bunkai = "時点修正率1: ";
            string kowan = "時点修正率2: ";
            string seikatu = "時点修正率3: ";

            string jitenflg = "1";

            try
            {
                MapCtrl1.NotInvalidate = true;

                am_source = m_EditFigure.ResultItem;

                bool FirstFlg = false;

                // Any failure in this block, such as a result item whose layer object is not a
                // CUGroup, is caught below and shown. The method then carries on with city code 0.
                foreach ( CAMObject am in (am_source.ULayerObject as CUGroup).ULayerObjects.Search(UFigureType.Text) )
                {
                    // Below scale 2500 the group's text items are filled silver and shown; at 2500
                    // and above they are hidden.
                    if (MapCtrl1.MapScale < 2500)
                    {
                        am.FillColor = Color.Silver;
                        am.Visible = true;
                    }
                    else
                    {
                        am.Visible = false;
                    }

                    // The city code comes only from the Flag of the first text item; if the group
                    // has no text items, it stays 0.
                    if (!FirstFlg)
                    {
                        CurrentCityCode = am.ULayerObject.Flag;
                        GetKikan(CurrentCityCode);

                        FirstFlg = true; 
                    }
                }               


                MapCtrl1.FillItem(am_source);

                {
                    // If this EL was drawn before and layer 1 still holds text, the three stored
                    // labels are deleted and their slots cleared for the new labels. Otherwise a
                    // fresh row is added. The row must exist before the labels are added below,
                    // because MapCtrl1_ULayerEditLocal indexes the first match directly.
                    DataRow[] rows = m_Alreadys.Select(" EL = '" + am_source.LinkCode + "'");

                    if (rows.Length > 0 && (MapCtrl1.GetEditULayerCnt(1, UFigureType.Text)) > 0)
                    {
                        DataRow row = rows[0];
                        string oth = row[1] as string;

                        // Each DeleteItem failure is swallowed, so the remaining slots are still
                        // processed and cleared.
                        try
                        {
                            MapCtrl1.DeleteItem (oth);
                        }
                        catch
                        {
                        }
                        row[1] = DBNull.Value;

                        oth = row[2] as string;
                        try
                        {
                            MapCtrl1.DeleteItem (oth);
                        }
                        catch
                        {
                        }
                        row[2] = DBNull.Value;

                        oth = row[3] as string;
                        try
                        {
                            MapCtrl1.DeleteItem(oth);
                        }
                        catch
                        {
                        }
                        row[3] = DBNull.Value;
                    }
                    else
                    {
                        DataRow row = m_Alreadys.NewRow();

                        row["EL"] = am_source.LinkCode;
                        m_Alreadys.Rows.Add(row);
                    }
                }

            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }

            // Stops with a message box when the city code fails Check_AttributeCityCode; by then
            // the labels from the earlier pick are already gone.
            if (false == m_RsnCommon.Check_AttributeCityCode(CurrentCityCode, DataKind.Rsn))
            {
                MapCtrl1.NotInvalidate = false;
                System.Windows.Forms.MessageBox.Show("図形が見つかりません。"
                    , "路線価等情報公開システムVer4.00"
                    , System.Windows.Forms.MessageBoxButtons.OK
                    , System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }

            #region SELECT

            string sql;

            sql = " SELECT "
                + "時点修正率1"
                + "," + "時点修正率2"
                + "," + "時点修正率3"
                + "," + "時点修正率FLG"
                + " FROM " + "M_ROSEN" + " Where EL = ?";

            // The connection string is built from the city code, so each city's rates are read
            // from its own source.
            con = new OleDbConnection(CRsnCommon.GetConStr(CurrentCityCode));

            OleDbCommand cmd = new OleDbCommand(sql, con);
            // OLE DB binds ? placeholders by position, so the parameter name has no effect; a null
            // LinkCode is sent as an empty string.
            cmd.Parameters.AddWithValue("EL", am_source.LinkCode ?? "");

            // The number of the last non-empty rate. Null or empty rates get "0.0" appended to their
            // text, which is drawn when a later rate is set.
            Int32 MojiSuu = 0;

            OleDbDataReader reader = null;

            try
            {
                con.Open();

                reader = cmd.ExecuteReader();

                // Every matching row appends to the three texts, so several rows for one EL would
                // concatenate their rates. A null or empty flag column resets jitenflg to "1".
                while (reader.Read())
                {
                    //◎時点修正率１◎
                    if (!reader.IsDBNull(0))
                    {
                        if (reader.GetString(0) != "")
                        {
                            bunkai += reader.GetString(0);
                            MojiSuu = 1;
                        }
                        else
                        {
                            bunkai += "0.0";
                        }
                    }
                    else
                    {
                        bunkai += "0.0";
                    }

                    //◎時点修正率２◎
                    if (!reader.IsDBNull(1))
                    {
                        if (reader.GetString(1) != "")
                        {
                            kowan += reader.GetString(1);
                            MojiSuu = 2;
                        }
                        else
                        {
                            kowan += "0.0";
                        }
                    }
                    else
                    {
                        kowan += "0.0";
                    }

                    //◎時点修正率３◎
                    if (!reader.IsDBNull(2))
                    {
                        if (reader.GetString(2) != "")
                        {
                            seikatu += reader.GetString(2);
                            MojiSuu = 3;
                        }
                        else
                        {
                            seikatu += "0.0";
                        }
                    }
                    else
                    {
                        seikatu += "0.0";
                    }

                    //時点修正率FLG
                    if (!reader.IsDBNull(3))
                    {
                        if (reader.GetString(3) != "")
                        {
                            jitenflg = reader.GetString(3);
                        }
                        else
                        {
                            jitenflg = "1";
                        }
                    }
                    else
                    {
                        jitenflg = "1";
                    }


                }
            }
            catch (Exception ex)
            {
                // On a failure the error is shown and MojiSuu keeps whatever value it had reached,
                // possibly 0, so fewer or no labels are drawn. The end-of-draw steps below still
                // run.
                CRsnCommon.ShowErrMessage(ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                con.Close();
                cmd.Dispose();
            }
            #endregion

            // Labels are drawn for the first MojiSuu entries in this order, each paired with the
            // period at the same index. For example, with only rates 1 and 3 set, MojiSuu = 3 and
            // rate 2 is drawn as "0.0".
            string[] strs = { bunkai, kowan, seikatu };

            // Must follow the query, because the row is chosen by the flag read there.
            SetJitenKikan(jitenflg);

            // Layer-1 labels use size 50 and step down 50 units per line. For example, with m_vt.Y
            // = 1000 they sit at 1000, 950 and 900.
            for (int j = 0; j < MojiSuu; j++)
            {
                CAMObject am = new CAMObject();

                CUText text = new CUText();

                text.Text = strs[j] +"(" + m_JitenKikans[j] + ")";
                text.Size = 50;

                text.X = m_vt.X;
                text.Y = m_vt.Y - (j * 50);

                text.LayerNo = 1;

                text.ForeColor = Color.Black;
                text.BackColor = Color.BlueViolet;

                am.BorderColor = Color.Yellow;
                am.ULayerObject = text;
                
                MapCtrl1.AddItem(am, false);

                text.ForeColor = Color.Black;
                text.BackColor = Color.BlueViolet;
                am.BorderColor = Color.Yellow;

                MapCtrl1.FillItem(am);
                MapCtrl1.SetDrawULayer(1, true);            

            }


            // Set even when the query produced no labels.
            m_bDrawJiten = true;


            // Raises EndDrawJiten before the layer settings and the final repaint.
            OnEndDrawJiten(null);

            // Layer 1 gets draw order 100; the Hjn handler gives layer 2 order 101.
            m_RsnCommon.MapCtrl1.SetULayerCommonDisp(1, UFigureType.Dir, CommonDispMode.Show);
            MapCtrl1.SetULayerDrawOrder(1, 100);

            // Repainting is allowed again only here, so all the changes above appear in one
            // invalidation.
            MapCtrl1.NotInvalidate = false;
            MapCtrl1.InvalidateCtrl();

        }

        /// <summary>
        /// Handles EditResult after a SearchHjn pick. It works like the Rsn handler, but reads the
        /// city code from the group's Dir items and queries M_HYOJN. It places every label on layer
        /// 2 at the same point and leaves the vertical spacing to DrawObject through each label's
        /// Flag. The group's text items are neither recolored nor hidden here.
        /// </summary>
        private void m_EditFigure_EditResultHjn(object sender, EventArgs e)
        {
            Int32 CurrentCityCode = 0 ;

            MapCtrl1.NotInvalidate = true;

            string bunkai = "時点修正率1: ";
            string kowan = "時点修正率2: ";
            string seikatu = "時点修正率3: ";

            string jitenflg = "1";

            CAMObject  am_source = m_EditFigure.ResultItem;


            bool FirstFlg = false;


            // Only the first Dir item's Flag is used as the city code. With no Dir items the code
            // stays 0, and the method returns after the slot bookkeeping below.
            foreach (CAMObject am in (am_source.ULayerObject as CUGroup).ULayerObjects.Search(UFigureType.Dir))
            {                
                if (!FirstFlg)
                {
                    CurrentCityCode = am.ULayerObject.Flag;
                    GetKikan(CurrentCityCode);

                    FirstFlg = true;
                }
            }

            {
                DataRow[] rows = m_Alreadys.Select(" EL = '" + am_source.LinkCode + "'");

                // Same slot clearing as the Rsn handler, but gated on text existing on layer 2.
                if (rows.Length > 0 && (MapCtrl1.GetEditULayerCnt(2, UFigureType.Text)) > 0)
                {
                    DataRow row = rows[0];
                    string oth = row[1] as string;

                    try
                    {
                        MapCtrl1.DeleteItem(oth);
                    }
                    catch
                    {
                    }
                    row[1] = DBNull.Value;

                    oth = row[2] as string;
                    try
                    {
                        MapCtrl1.DeleteItem(oth);
                    }
                    catch
                    {
                    }
                    row[2] = DBNull.Value;

                    oth = row[3] as string;
                    try
                    {
                        MapCtrl1.DeleteItem(oth);
                    }
                    catch
                    {
                    }
                    row[3] = DBNull.Value;
                }
                else
                {
                    DataRow row = m_Alreadys.NewRow();

                    row["EL"] = am_source.LinkCode;
                    m_Alreadys.Rows.Add(row);
                }
                // City code 0 means no Dir item was found; the method stops without a message
                // after restoring repaint.
                if (CurrentCityCode == 0)
                {
                    MapCtrl1.NotInvalidate = false;
                    return;
                }

                if (false == m_RsnCommon.Check_AttributeCityCode(CurrentCityCode, DataKind.Hjn))
                {
                    MapCtrl1.NotInvalidate = false;
                    System.Windows.Forms.MessageBox.Show("図形が見つかりません。"
                        , "路線価等情報公開システムVer4.00"
                        , System.Windows.Forms.MessageBoxButtons.OK
                        , System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
            }

            #region SELECT

            string sql;

            sql = " SELECT "
                + "時点修正率1"
                + "," + "時点修正率2"
                + "," + "時点修正率3"
                + "," + "時点修正率FLG"
                + " FROM " + "M_HYOJN"	+ " Where EL = ?";


            con = new OleDbConnection( CRsnCommon.GetConStr(CurrentCityCode ));

            OleDbCommand cmd = new OleDbCommand(sql, con);
            cmd.Parameters.AddWithValue("EL", am_source.LinkCode ?? "");

            Int32 MojiSuu = 0;

            OleDbDataReader reader = null;

            try
            {
                con.Open();

                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    //◎時点修正率１◎
                    if (!reader.IsDBNull(0))
                    {
                        if (reader.GetString(0) != "")
                        { 
                            bunkai += reader.GetString(0);
                            MojiSuu = 1;
                        }
                        else
                        {
                            bunkai += "0.0";
                        }
                    }
                    else
                    {
                        bunkai += "0.0";
                    }

                    //◎時点修正率２◎
                    if (!reader.IsDBNull(1))
                    {
                        if (reader.GetString(1) != "")
                        {
                            kowan += reader.GetString(1);
                            MojiSuu = 2;
                        }
                        else
                        {
                            kowan += "0.0";
                        }
                    }
                    else
                    {
                        kowan += "0.0";
                    }

                    //◎時点修正率３◎
                    if (!reader.IsDBNull(2))
                    {
                        if (reader.GetString(2) != "")
                        {
                            seikatu += reader.GetString(2);
                            MojiSuu = 3;
                        }
                        else
                        {
                            seikatu += "0.0";
                        }
                    }
                    else
                    {
                        seikatu += "0.0";
                    }

                    //時点修正率FLG
                    if (!reader.IsDBNull(3))
                    {
                        if (reader.GetString(3) != "")
                        {
                            jitenflg = reader.GetString(3);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                con.Close();
                cmd.Dispose();
            }
            #endregion

            string[] strs = { bunkai, kowan, seikatu };

            SetJitenKikan(jitenflg);

            for (int j = 0; j < MojiSuu; j++)
            {
                CAMObject am = new CAMObject();

                CUText text = new CUText();

                text.Text =  strs[j] + "(" + m_JitenKikans[j] + ")";
                // Size 20 is only a starting value; DrawObject sets the final size from the map
                // scale.
                text.Size = 20;
                text.X = m_vt.X;
                text.Y = m_vt.Y;

                text.LayerNo = 2;

                // The line index j (0 to 2) goes into Flag. DrawObject shifts the label by j line
                // heights, which is why all labels can share m_vt here.
                text.Flag = j;

                text.ForeColor = Color.Black;
                text.BackColor = Color.BlueViolet;

                am.BorderColor = Color.Yellow;

                am.ULayerObject = text;

                MapCtrl1.AddItem(am, false);

            }
            m_bDrawJiten = true;

            OnEndDrawJiten(null);
            
            MapCtrl1.SetDrawULayer(2, true);

            m_RsnCommon.MapCtrl1.SetULayerCommonDisp(2, UFigureType.Dir, CommonDispMode.Show);
            MapCtrl1.SetULayerDrawOrder(2, 101);
            // Text zoom is off for layer 2; the size comes from DrawObject's scale bands instead.
            MapCtrl1.SetULayerTextZoom(2, false);
            // Registers this instance as the layer-2 drawer on every map client ID, which routes
            // layer-2 items through DrawObject.
            foreach (int iID in m_RsnCommon.GetMapClientIDs(false))
            {
                MapCtrl1.SetULayerDrawAMObject(iID, 2, this);
            }

            MapCtrl1.NotInvalidate = false;
            MapCtrl1.InvalidateCtrl();

        }

        /// <summary>
        /// Overwrites m_vt on every mouse-down, so labels go where the user last pressed.
        /// </summary>
        private static void MapCtrl1_MouseDownMap(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_vt = new CIVertex(e.X, e.Y);
        }

        /// <summary>
        /// One-shot handler: it detaches itself on the first result, so FindItem must be called
        /// again for another search.
        /// </summary>
        private static void MapCtrl1_FindItemResult(object sender, ItemResultEventArgs e)
        {

            CAMObject[] ams = e.AMObjects;

            MapCtrl1.FindItemResult -= new ItemResultEventHandler(MapCtrl1_FindItemResult);
        }

        /// <summary>
        /// On each Add edit, writes the added item's LinkCode into the first empty slot of the row
        /// for the current result EL. It throws when that row is missing. When all three slots are
        /// filled, the LinkCode is not stored. Other edit modes are ignored.
        /// </summary>
        private static void MapCtrl1_ULayerEditLocal(object sender, ULayerEditLocalEventArgs e)
        {
            if (e.EditMode != ULayerEditMode.Add)
            {
                return;
            }

            int i = 0;
            string el = m_EditFigure.ResultItem.LinkCode; ;

            DataRow row = m_Alreadys.Select(" EL = '" + el + "'")[0];

            // Columns run EL, J1, j2, j3, so the loop skips the key and stops at the first DBNull
            // slot.
            foreach (DataColumn x in m_Alreadys.Columns)
            {
                i++;

                if (x.ColumnName == "EL")
                {
                    continue;
                }

                if (row[x] == DBNull.Value)
                {
                    row[x] = e.EditObject.LinkCode;
                    break;
                }
            }
        }

        /// <summary>
        /// Starts an item search over layer list -1 with drag move on. The result handler detaches
        /// after one result, and Close turns drag move off.
        /// </summary>
        public static void FindItem()
        {
            CMapLayerLists layerLists = new CMapLayerLists();

            layerLists.Add(new CMapLayerList(-1));

            MapCtrl1.DragMove = DragMoveMode.On;
            MapCtrl1.FindItemResult += new ItemResultEventHandler(MapCtrl1_FindItemResult);

            MapCtrl1.FindItemMode(layerLists, true);
        }

        /// <summary>
        /// Prepares an Rsn pick. It drops the Hjn handler, hooks mouse-down once, starts a fresh
        /// ResultItem, shows layer-1 text and hides layer-2 text, then enters SearchJitenDraw mode.
        /// If EditCommon is not a CEditJitenDraw, it returns with no result handler registered.
        /// </summary>
        public static void SearchRsn()
        {

            m_EditFigure.EditResult -= m_Single.m_EditFigure_EditResultHjn;

            if (m_MouseDownMapEventCount < 1)
            {
                MapCtrl1.MouseDownMap += new System.Windows.Forms.MouseEventHandler(MapCtrl1_MouseDownMap);

                m_MouseDownMapEventCount++;
            }

            m_EditFigure.ResultItem  = new CAMObject();

            m_RsnCommon.MapCtrl1.SetULayerVisible(0 , 1, UFigureType.Text, true);
            m_RsnCommon.MapCtrl1.SetULayerVisible(0, 2, UFigureType.Text, false);

            m_EditFigure.RsnProc(EditOpMode.SearchJitenDraw);

            CEditJitenDraw draw = m_EditFigure.EditCommon as CEditJitenDraw;

            if (null == draw)
            {
                return;
            }
            draw.DrawCancel += new EventHandler(draw_DrawCancel);

            bool Register = false;

            // Handlers are matched by method name in the invocation list. The Rsn handler is added
            // only when absent, so repeated calls do not draw twice, and any Hjn handler still
            // attached is removed. EventCount guards the read of the list.
            if (m_EditFigure.EventCount > 0)
            {
                foreach (Delegate delItem in m_EditFigure.EditResultMethods.GetInvocationList())
                {
                    if (delItem.Method.Name == "m_EditFigure_EditResultRsn")
                    {
                        Register = true;
                    }
                    else if (delItem.Method.Name == "m_EditFigure_EditResultHjn")
                    {
                        m_EditFigure.EditResult -= m_Single.m_EditFigure_EditResultHjn;
                    }
                }
            }

            if (! Register )
            {
                m_EditFigure.EditResult += m_Single.m_EditFigure_EditResultRsn;
            }


            MapCtrl1.MousePointer = System.Windows.Forms.Cursors.Help;
        }

        /// <summary>
        /// Counterpart of SearchRsn: it shows layer-2 text and hides layer 1, uses HjnProc, and
        /// keeps only the Hjn handler registered. Unlike SearchRsn, it keeps the current ResultItem
        /// rather than creating a new one.
        /// </summary>
        public static void SearchHjn()
        {
            m_EditFigure.EditResult -= m_Single.m_EditFigure_EditResultRsn;

            if (m_MouseDownMapEventCount < 1)
            {
                MapCtrl1.MouseDownMap += new System.Windows.Forms.MouseEventHandler(MapCtrl1_MouseDownMap);

                m_MouseDownMapEventCount++;
            }

            m_RsnCommon.MapCtrl1.SetULayerVisible(0 , 1, UFigureType.Text, false);
            m_RsnCommon.MapCtrl1.SetULayerVisible(0, 2, UFigureType.Text, true);

            m_EditFigure.HjnProc(EditOpMode.SearchJitenDraw);

            CEditJitenDraw draw = m_EditFigure.EditCommon as CEditJitenDraw;

            if (null == draw)
            { 
                return;
            }
            draw.DrawCancel += new EventHandler(draw_DrawCancel);

            bool Register = false;

            if( m_EditFigure.EventCount > 0 )
            {
                foreach (Delegate delItem in m_EditFigure.EditResultMethods.GetInvocationList())
                {
                    if (delItem.Method.Name == "m_EditFigure_EditResultHjn")
                    {
                        Register = true;
                    }
                    else if (delItem.Method.Name == "m_EditFigure_EditResultRsn")
                    {
                        m_EditFigure.EditResult -= m_Single.m_EditFigure_EditResultRsn;
                    }
                }
            }

            if (!Register)
            {
                    m_EditFigure.EditResult += m_Single.m_EditFigure_EditResultHjn;
            }

            MapCtrl1.MousePointer = System.Windows.Forms.Cursors.Help;
        }
        /// <summary>
        /// Does nothing when there is no instance. Otherwise it ends the edit and resets the mode,
        /// then detaches the map and edit-result handlers. It deletes edit layers 1 and 2 together
        /// with their labels, repaints, and disposes the instance. Clearing m_Single lets the next
        /// Create build a new instance with a new m_Alreadys.
        /// </summary>
        public static void Close()
        {
            if (null == m_Single)
            {
                return;
            }

            m_EditFigure.EditFigureEnd();
            m_RsnCommon.SetMode(OpMode.None);

            MapCtrl1.DragMove = DragMoveMode.Off;

            MapCtrl1.ULayerEditLocal -= MapCtrl1_ULayerEditLocal;
            MapCtrl1.MouseDownMap -= new System.Windows.Forms.MouseEventHandler(MapCtrl1_MouseDownMap);

            m_MouseDownMapEventCount--;
            
            MapCtrl1.FindItemResult -= new ItemResultEventHandler(MapCtrl1_FindItemResult);
            m_EditFigure.EditResult -= m_Single.m_EditFigure_EditResultRsn;
            m_EditFigure.EditResult -= m_Single.m_EditFigure_EditResultHjn;

            MapCtrl1.DeleteEditULayer(1);
            MapCtrl1.DeleteEditULayer(2);

            MapCtrl1.InvalidateCtrl();

            m_Single.Dispose();
            m_Single = null;

        }

        /// <summary>
        /// Static, so subscribers are kept across Close; it is raised through OnEndDrawJiten after
        /// each result handler draws.
        /// </summary>
        public static event EventHandler EndDrawJiten;

        /// <summary>
        /// Closes the connection held in the static con if it is open, then disposes it; nothing
        /// happens when no query has run.
        /// </summary>
        public void Dispose()
        {
            if (con == null)
            {
                return;
            }
            if (con.State == ConnectionState.Open)
            {
                con.Close();
            }
            con.Dispose();
            
        }

        /// <summary>
        /// Custom drawing for layer-2 text. It sets the font size from the map scale, hides the
        /// item at scale 7000 and above, and moves the label by its Flag times one line height. It
        /// returns true for layer-2 text with Flag 0 to 2 and false for anything else.
        /// </summary>
        public bool DrawObject(CAMObject am)
        {
            using Graphics g = MapCtrl1.CreateGraphics();

            if (am.ULayerObject is CUText)
            {
                if (am.ULayerObject.LayerNo != 2)
                {
                    return false;
                }

                CUText text = am.ULayerObject as CUText;

                // The size that stays in each band is the second assignment: 18 below 2500, then
                // one less per 500 of scale, down to 9 below 7000. For example, scale 3200 falls
                // in the below-3500 band and gives size 16.
                if (MapCtrl1.MapScale < 2500)
                {
                    text.Size = 20;
                    text.Size = 18;
                }
                else if (MapCtrl1.MapScale < 3000)
                {
                    text.Size = 19;
                    text.Size = 17;
                }
                else if (MapCtrl1.MapScale < 3500)
                {
                    text.Size = 18;
                    text.Size = 16;
                }
                else if (MapCtrl1.MapScale < 4000)
                {
                    text.Size = 17;
                    text.Size = 15;
                }
                else if (MapCtrl1.MapScale < 4500)
                {
                    text.Size = 16;
                    text.Size = 14;
                }
                else if (MapCtrl1.MapScale < 5000)
                {
                    text.Size = 15;
                    text.Size = 13;
                }
                else if (MapCtrl1.MapScale < 5500)
                {
                    text.Size = 14;
                    text.Size = 12;
                }
                else if (MapCtrl1.MapScale < 6000)
                {
                    text.Size = 13;
                    text.Size = 11;
                }
                else if (MapCtrl1.MapScale < 6500)
                {
                    text.Size = 12;
                    text.Size = 10;
                }
                else if (MapCtrl1.MapScale < 7000)
                {
                    text.Size = 11;
                    text.Size = 9;
                }
                else
                {
                    // At 7000 and above the item is hidden, but the measurement and the offset
                    // below still run with the size last set on it.
                    am.Visible = false;
                }

                String strText = text.Text;

                using Font f = new Font(text.FontName ,text.Size);

                SizeF sizeTxt = g.MeasureString(strText, f);

                // Line height in map units: the measured pixel height minus 5, converted
                // vertically. A text measured at 25 pixels gives the map length of 20 pixels.
                int Jarea = (int)MapCtrl1.PixelLenToMapLen(DistanceMapMode.Vert, (int)sizeTxt.Height - 5);

                // Flag is the line index set by the Hjn handler: 0 keeps the click point, 1 lowers
                // Y by one Jarea, and 2 lowers it by two.
                switch (am.ULayerObject.Flag)
                {

                    case 0:
                        return true;

                    case 1:
                        am.Y = am.Y - Jarea;
                        return true;

                    case 2:
                        am.Y = am.Y - Jarea;
                        am.Y = am.Y - Jarea;
                        return true;

                    default:
                        return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Raises EndDrawJiten with a null sender and null arguments; the e parameter is not passed
        /// on.
        /// </summary>
        public static void OnEndDrawJiten(EventArgs e)
        {
            if (EndDrawJiten != null)
            {
                EndDrawJiten(null, null);
            }
        }

        /// <summary>
        /// On cancel, detaches itself from the CEditJitenDraw that raised the event and makes text
        /// on layers 1 and 2 visible again.
        /// </summary>
        static void draw_DrawCancel(object sender, EventArgs e)
        {
            CEditJitenDraw draw = sender as CEditJitenDraw;

            if (null != draw)
            {
                draw.DrawCancel -= new EventHandler(draw_DrawCancel);
            }

            m_RsnCommon.MapCtrl1.SetULayerVisible(0 , 1, UFigureType.Text, true);
            m_RsnCommon.MapCtrl1.SetULayerVisible(0, 2, UFigureType.Text, true);
        }
    }
}
