/*
 * Runs an attribute check for the area that a picked map figure belongs to. CheckConsiArea sets
 * the coloring-edit mode, hooks EditResult once, starts a search edit and subscribes to the cancel
 * and wrong-city events of the resulting CEditCheckAttr. When the edit yields a ResultItem, the
 * handler calls CheckAttr. CheckAttr looks up JkoNo in M_RUIJI by the item's LinkCode, loads route
 * and standard-land rows for that number into two DataSets, and opens a frmCheckAttr window on
 * them. Closing that window with Abort, or cancelling, ends the edit and resets state through
 * EndProc or editColor_CheckCancel.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using ActiveMap.Map.MapObject;
using System.Data;

namespace Rsn
{
    using UIForm;

    public class CAttrCheckStart
    {
        #region メンバ変数・プロパティ

        /// <summary>
        /// Shared context that supplies the mode switch, the map control, the edit city code and
        /// the main form used as the window owner.
        /// </summary>
        private CRsnCommon m_RsnCommon;
        /// <summary>
        /// Captured once from RsnCommon.EditFigure in the constructor; later code uses both this
        /// field and m_RsnCommon.EditFigure.
        /// </summary>
        private CEditFigure m_EditFigure;
        /// <summary>
        /// Holds the JkoNo from the last successful lookup in CheckAttr; it stays null until then
        /// and is not cleared when a lookup fails.
        /// </summary>
        private string m_nActiveJko;

        #endregion
        
        /// <summary>
        /// Raised by CheckAttr with null EventArgs right after m_nActiveJko is set, so handlers
        /// should read ActiveJkoNum rather than the arguments.
        /// </summary>
        public event EventHandler JkoFound;

        public CAttrCheckStart(CRsnCommon RsnCommon)
        {
            m_RsnCommon = RsnCommon;
            m_EditFigure = RsnCommon.EditFigure;
        }

        public string ActiveJkoNum
        {
            get { return m_nActiveJko; }
        }
        /// <summary>
        /// 状況類似地域印鑑認識処理
        /// </summary>
        public void CheckConsiArea() {            
            m_RsnCommon.SetMode(OpMode.DoColoringEditCity);

            //EventHandlerの重複防止
            m_EditFigure.ResultItem = null;
            // The handler is found by method name in the invocation list, so calling this method
            // again does not attach it twice; when EventCount is 0 the list is not read at all.
            bool EventFlg = true;
            if (m_RsnCommon.EditFigure.EventCount > 0)
            {
                foreach (Delegate method in m_RsnCommon.EditFigure.EditResultMethods.GetInvocationList())
                {
                    if (method.Method.Name == "m_EditFigure_EditResultForAttrCheck")
                    {
                        EventFlg = false;
                    }
                }
            }
            if (EventFlg) m_EditFigure.EditResult += new EventHandler(this.m_EditFigure_EditResultForAttrCheck);

            // After the search starts, EditCommon must be a CEditCheckAttr, otherwise the
            // exception below is thrown and no cancel handlers are attached.
            m_EditFigure.RijProc(EditOpMode.SearchDataSuccession);
            m_RsnCommon.MapCtrl1.DeleteEditULayer(1);

            CEditCheckAttr editCheckAttr = m_EditFigure.EditCommon as CEditCheckAttr;
            if (editCheckAttr == null)
            {
                throw new Exception("図形の取得に失敗しました。");
            }
            //キャンセルと対象市区町村でない場合のイベント登録
            editCheckAttr.CheckCancel += new EventHandler(this.editColor_CheckCancel);
            editCheckAttr.NotEditCityCode += new EventHandler(this.editColor_NotEditCityCode);
        }
        /// <summary>
        /// 状況類似地域印鑑認識処理終了
        /// </summary>
        public void m_EditFigure_EditResultForAttrCheck(Object sender, EventArgs e) {
            try {
                CAMObject obj = m_EditFigure.ResultItem;
                // With no picked item nothing is checked or filled.
                if (obj == null) return;
                CheckAttr(obj, m_RsnCommon.EditCityCode);
                //標準宅地のコンポーネントが存在した場合は、塗りを消させる
                if (obj.ULayerObject is CUGroup)
                {
                    // Each child of the searched type is painted black and filled before the whole
                    // item is filled.
                    foreach (CAMObject child in ((CUGroup)obj.ULayerObject).ULayerObjects.Search((UFigureType)5))
                    {
                        child.FillColor = System.Drawing.Color.Black;
                        m_RsnCommon.MapCtrl1.FillItem(child);
                    }
                }
                m_RsnCommon.MapCtrl1.FillItem(obj);
            }
            catch (Exception ex) {
                // Errors are shown and not rethrown, so the raising edit code does not see them.
                CRsnCommon.ShowErrMessage(ex);
            }
        }

        public void CheckAttr(CAMObject am,int CurrentCityCode) {

            // In this class the cursor is set back to Default only in editColor_CheckCancel, and
            // only when a window is showing there.
            m_RsnCommon.MapCtrl1.MousePointer = System.Windows.Forms.Cursors.WaitCursor;
            m_RsnCommon.MapCtrl1.SetULayerDrawOrder(16, 100);

            //多重表示させない
            if (frmCheckAttr.IsShowing) frmCheckAttr.CloseEditForm();

            // 後に、なんらかの原因で当該家屋が画面の範囲外にでた場合に
            // 要求するマップの範囲がずれないように 当該家屋を取り囲む図形の和集合をここで求める
            CVerticesList VertLists = new CVerticesList();
            // am must wrap a CUGroup; otherwise obj is null and the loop below throws.
            CUGroup obj = am.ULayerObject as CUGroup;
            
            // rect starts null and grows by |= with each polygon's bounding rectangle.
            CIRect rect = null;
            foreach (CAMObject k in obj.ULayerObjects.Search(UFigureType.UPOLYGON))
            {
                CUPoly p = k.ULayerObject as CUPoly;
                // A child that is not a CUPoly ends the method here, before any database work and
                // before a window opens.
                if (p == null)
                {
                    return;
                }
                CVertices v = p.Vertices;
                VertLists.Add(v);
                        
                // 図形の矩形を取得 (あとで和集合をとる)
                CIRect t = CMapFunc.GetPointRect(v);
                rect |= t;

            }
            CEditCheckAttr editCheckAttr;
            // 標準宅地番号から図形が属する状況地域番号を求める
            DataSet ds = new DataSet();
            DataSet ds_counter = new DataSet();
            // The connection string is chosen by the city code passed in, so each city reads its
            // own database.
            using (OleDbConnection con = new OleDbConnection(CRsnCommon.GetConStr(CurrentCityCode)))
            {
                string strJkoNo = "";
            
                // DB接続
                try
                {
                    con.Open();
                    // 当該画地に隣接する状況地域番号を求める
                    using (OleDbCommand cmd = con.CreateCommand()) 
                    {
                        cmd.CommandText = "Select JkoNo" +
                                   " FROM M_RUIJI" +
                                   " Where EL = ?";
                        // A null LinkCode is sent as an empty string so the parameter always has a
                        // value.
                        cmd.Parameters.AddWithValue("@EL", am.LinkCode ?? string.Empty);
                        // ExecuteScalar yields null when M_RUIJI has no row for this EL, which
                        // leads to the failure branch.
                        strJkoNo = (string)cmd.ExecuteScalar();
                        if(strJkoNo ==null){
                            // Flag ends up with the Flag of the last polygon. If it equals the
                            // edit city code, the attribute data is missing; otherwise the figure
                            // lies outside the city being edited.
                            int Flag=0;
                            foreach (CAMObject cmo in ((CUGroup)am.ULayerObject).ULayerObjects.Search(UFigureType.UPOLYGON)) {
                                Flag = cmo.ULayerObject.Flag;
                            }
                            if (Flag == m_RsnCommon.EditCityCode) {
                                MessageBox.Show("状況類似地域の属性データの取得に失敗しました。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            } else {
                                MessageBox.Show("属性チェックは編集対象市区町村以外では使用できません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            editCheckAttr = m_EditFigure.EditCommon as CEditCheckAttr;
                            if (editCheckAttr == null)
                            {
                                throw new Exception("図形の取得に失敗しました。");
                            }
                            // The failure path cancels the edit, runs EndProc, detaches the
                            // handlers, clears the mode and ends the figure edit before returning.
                            // The return disposes the connection and the finally still runs.
                            editCheckAttr.SetCancel();
                            EndProc();
                            editColor_CheckCancel(null,null);
                            m_RsnCommon.SetMode(OpMode.None);
                            m_RsnCommon.EditFigure.EditFigureEnd();
                            return;
                        }
                        else
                        {
                            // The number is stored and announced before any rows are loaded.
                            m_nActiveJko = strJkoNo;
                            
                            if (JkoFound != null)
                            {
                                JkoFound(this, null);
                            }
                            cmd.Parameters.Clear();
                            // OleDb binds parameters by position, so this single value fills the ?
                            // in every query below. The adapter reuses this command, so changing
                            // CommandText keeps the parameter.
                            cmd.Parameters.AddWithValue("@JkoNo", strJkoNo);
                            cmd.CommandText =
                                "SELECT " +
                                    "M_ROSEN.EL AS EL, " +
                                    "路線番号, " +
                                    "状況類似番号 ," +
                                    "M_RUIJI.EL " +
                                    " FROM M_ROSEN INNER JOIN " +
                                    "M_RUIJI ON " +
                                    "M_ROSEN.状況類似番号 = M_RUIJI.JkoNo" +
                                    " WHERE 状況類似番号= ?";
                            OleDbDataAdapter da = new OleDbDataAdapter(cmd);

                            // ds holds the route rows and the standard-land rows that CreateList
                            // shows.
                            da.Fill(ds, "状況類似から得た路線価");

                            da.SelectCommand.CommandText =
                                    "Select M_HYOJN.EL AS EL , " +
                                    "標準宅地番号, " +
                                    "状況類似番号 ," +
                                    "M_RUIJI.EL " +
                                    " FROM M_HYOJN INNER JOIN " +
                                    "M_RUIJI ON " +
                                    "M_HYOJN.状況類似番号 = M_RUIJI.JkoNo" +
                                    " WHERE 状況類似番号=?";
                            da.Fill(ds, "状況類似から得た標準宅地");

                            da.SelectCommand.CommandText =
                                "Select M_HYOJN.EL AS EL , " +
                                "標準宅地番号, " +
                                "状況類似番号 ," +
                                "M_RUIJI.EL " +
                                " FROM M_HYOJN INNER JOIN " +
                                "M_RUIJI ON " +
                                "M_HYOJN.状況類似番号 = M_RUIJI.JkoNo" +
                                " WHERE 状況類似番号=?";
                            // ds_counter gets the same standard-land and route queries plus one
                            // limited to 主要街路FLG '1'. For example, an area with three routes, one
                            // of them flagged, gives 3 rows in 路線価線の数 and 1 in 主要街路の数.
                            // CheckLogical receives these tables.
                            da.Fill(ds_counter, "標準宅地の数");

                            da.SelectCommand.CommandText =
                                "SELECT " +
                                    "M_ROSEN.EL AS EL, " +
                                    "路線番号, " +
                                    "状況類似番号 ," +
                                    "M_RUIJI.EL " +
                                    " FROM M_ROSEN INNER JOIN " +
                                    "M_RUIJI ON " +
                                    "M_ROSEN.状況類似番号 = M_RUIJI.JkoNo" +
                                    " WHERE 状況類似番号= ?";
                            da.Fill(ds_counter, "路線価線の数");

                            da.SelectCommand.CommandText =
                                "SELECT " +
                                    "M_ROSEN.EL AS EL, " +
                                    "路線番号, " +
                                    "状況類似番号 ," +
                                    "M_RUIJI.EL " +
                                    " FROM M_ROSEN INNER JOIN " +
                                    "M_RUIJI ON " +
                                    "M_ROSEN.状況類似番号 = M_RUIJI.JkoNo" +
                                    " WHERE 状況類似番号=?" +
                                    " AND 主要街路FLG= '1'";
                            da.Fill(ds_counter, "主要街路の数");
                        }
                    }
                }
                catch (Exception e)
                {
                    // After an error the code still goes on and opens the window with whatever was
                    // filled; strJkoNo is "" if the error came before the lookup returned.
                    CRsnCommon.ShowErrMessage(e);
                }
                finally
                {
                    con.Close();
                }

                // すでに自分が開いている画面の描画を消す（2重表示の対策）
                if (frmCheckAttr.IsShowing)
                {
                    // Besides closing the window, all fill highlights are cleared, so the new
                    // window starts on a clean map.
                    frmCheckAttr.CloseSingle();
                    m_RsnCommon.MapCtrl1.ClearFillItemAll();
                }
                // 論理チェック
               frmCheckAttr.RememberAMObject = am; // 印の点滅で使用するため保存しておく
               frmCheckAttr frm = new frmCheckAttr(m_EditFigure);
               frm.JkoNo = strJkoNo;
               frm.CheckLogical(ds_counter);
               frm.CreateList(ds, am);
               frm.Owner = m_RsnCommon.MainForm;
               // Only an Abort result from this window ends the edit; see frm_Closed.
               frm.Closed += new EventHandler(frm_Closed);
               frm.ResizeControl();
               frm.Show();
            }
        }
        /// <summary>
        /// Any result other than Abort leaves the edit running, so the user can pick another
        /// figure.
        /// </summary>
        void frm_Closed(object sender, EventArgs e){
            bool EndFlg = false;
            frmCheckAttr frm = sender as frmCheckAttr;
            if (frm.DialogResult == DialogResult.Abort) { 
                //終了指示があったら終了
                EndFlg = true;
                // The form is flagged before EndProc ends the edit.
                frm.SetCloseFlg();
            }
            if (EndFlg) EndProc();

        }
        /// <summary>
        /// Clearing ResultItem means a later EditResult without a new pick returns early in the
        /// handler.
        /// </summary>
        private void EndProc() {
            m_EditFigure.EditFigureEnd();
            m_RsnCommon.EditFigure.ClearUndo();
            m_RsnCommon.EditFigure.ResultItem = null;
        }

        public void editColor_CheckCancel(Object sender, EventArgs e)
        {
            if (frmCheckAttr.IsShowing)
            {
                frmCheckAttr.CloseSingle();
                m_EditFigure.EditFigureEnd();
                m_RsnCommon.MapCtrl1.MousePointer = System.Windows.Forms.Cursors.Default;
            }
            // Removing a new delegate detaches the registered one, because delegates on the
            // same instance and method compare equal. This happens whether or not a window was
            // showing.
            m_EditFigure.EditResult -= new EventHandler(this.m_EditFigure_EditResultForAttrCheck);
            CEditCheckAttr editCheckAttr = m_EditFigure.EditCommon as CEditCheckAttr;
            // CheckCancel is detached only while EditCommon is still a CEditCheckAttr.
            if(editCheckAttr != null){
                editCheckAttr.CheckCancel -= new EventHandler(this.editColor_CheckCancel);
            }
            // The map tooltip is cleared and the control repainted before the mode returns to None
            // and the layer drawing is reset.
            m_RsnCommon.MapCtrl1.ClearULayerDrawToolTip();
            m_RsnCommon.MapCtrl1.InvalidateCtrl();
            m_RsnCommon.SetMode(OpMode.None);
            m_EditFigure.SetULayerDraw();
        }
        /// <summary>
        /// Closes only the window; the handlers, the edit and the mode are left unchanged.
        /// </summary>
        public static void EditColoringCancel(){
            if (frmCheckAttr.IsShowing)
            {
                frmCheckAttr.CloseSingle();
            }
        }
        private void editColor_NotEditCityCode(Object sender, EventArgs e)
        {
            MessageBox.Show("図形が見つかりません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // After the message, control goes to CheckConsiArea on the edit figure's RsnCommon.
            m_EditFigure.RsnCommon.CheckConsiArea();
        }
    }
}
