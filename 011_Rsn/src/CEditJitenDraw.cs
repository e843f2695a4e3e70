/*
 * Runs a click-driven map picking mode that finds figures under the mouse, cycles through the
 * candidates and confirms one. A left click in a search mode calls SearchFigure, which stores the
 * candidates and hands off to SelectFigure. SelectFigure highlights one candidate per call. A
 * later left click in Select mode, or a single candidate, reaches CertifyFigure. m_SelectItems,
 * m_SelectIndex, m_SelectItem, m_ResultItem, m_ResultItemOld and m_ActionMode carry the pick state
 * between these calls. EditStart resets that state, and what happens after confirmation depends on
 * the edit operation mode.
 */
using System;
using System.Collections;
using System.Drawing;
using ActiveMap.Map.MapObject;
using Rsn.UIForm;
using System.Windows.Forms;

namespace Rsn
{
    public class CEditJitenDraw : CEditCommon
    {
		#region 変数
        /// <summary>
        /// 結果図形
        /// </summary>
        private CAMObject m_ResultItem;
        /// <summary>
        /// 結果図形(前)
        /// </summary>
        private CAMObject m_ResultItemOld;
        /// <summary>
        /// Holds the client pixel position (e.X, e.Y) of the last mouse press, not a converted map
        /// coordinate.
        /// </summary>
        private IVertex m_vtDownMap;
        /// <summary>
        /// 地点時にビューステート色分けをON/OFF
        /// </summary>
        private bool m_bDispJiten;
        /// <summary>
        /// Goes up by one on each add and down by one on each remove made through the DrawCancel
        /// accessor.
        /// </summary>
        private int m_EventCount;
		#endregion 変数

		#region 宣言
        /// <summary>
        /// Backing delegate for DrawCancel; handlers attached to this public field directly are not
        /// counted in m_EventCount.
        /// </summary>
        public event EventHandler m_DrawCancel;
		#endregion 宣言
		#region プロパティ
        /// <summary>
        /// Reports the add/remove balance kept by the DrawCancel accessor.
        /// </summary>
        public int EventCount
        {
            get { return m_EventCount; }
        }

        public bool IsDispJiten
        {
            get { return m_bDispJiten; }
            set { m_bDispJiten = value; }
        }
		#endregion プロパティ
		#region イベント宣言
        /// <summary>
        /// Custom accessors so that every subscription change through the event also updates
        /// m_EventCount.
        /// </summary>
        public event EventHandler DrawCancel
        {
            add { m_DrawCancel += value; ++m_EventCount; }
            remove { m_DrawCancel -= value; --m_EventCount; }
        }
		#endregion イベント宣言
		#region メソッド
		#region コンストラクタ
        public CEditJitenDraw(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData)
            : base(mode, EditFigure, EditData)
        {
            // Drag movement is switched off so that presses and releases on the map are used for
            // picking rather than panning.
            m_RsnCommon.MapCtrl1.DragMove = DragMoveMode.None;
        }
		#endregion コンストラクタ
		#region パブリック
        /// <summary>
        /// Left release: clears the undo flag that MouseDownProcL set, updates the mouse area, then
        /// searches in either search mode or confirms the highlighted candidate in Select mode; the
        /// cursor always ends as Help.
        /// </summary>
        public override int MouseUpProcL(IVertex vtMap)
        {
            m_RsnCommon.bMapSteteUndo = false;
            if (m_RsnCommon.AppMode == AppMode.ViewOnly)
            {
                m_RsnCommon.MapCtrl1.MousePointer = Cursors.Help;
            }
            GetMouseMapRect();
            switch (m_ActionMode)
            {
                case EditActionMode.Search:
                case EditActionMode.SearchNoCancel:
                    // The wait cursor is shown only while the search and the candidate selection
                    // run.
                    m_RsnCommon.MapCtrl1.MousePointer = Cursors.WaitCursor;
                    SearchFigure();
                    m_RsnCommon.MapCtrl1.MousePointer = null;
                    break;
                case EditActionMode.Select:
                    CertifyFigure();
                    break;
            }
            m_RsnCommon.MapCtrl1.MousePointer = Cursors.Help;
            return 0;
        }
        /// <summary>
        /// Right release: in Select mode it advances to the next candidate; in Search mode it ends
        /// the operation; in SearchNoCancel mode it ends and raises DrawCancel only when the
        /// application is in Open mode, and is ignored otherwise.
        /// </summary>
        public override int MouseUpProcR()
        {
            switch (m_ActionMode)
            {
                case EditActionMode.Select:
                    SelectFigure();
                    break;
                case EditActionMode.Search:
                    EditEnd();
                    EditEnd();
                    break;
                case EditActionMode.SearchNoCancel:
                    if (m_RsnCommon.AppMode == AppMode.Open)
                    {
                        EditEnd();
                        // Handlers receive null as their EventArgs.
                        OnCheckCancel(null);
                    }
                    break;
            }
            return 0;
        }
        public override int MouseDownProcL(IVertex vtMap)
        {
            // Set on the left press and cleared again on the left release in MouseUpProcL.
            m_RsnCommon.bMapSteteUndo = true;
            return base.MouseDownProcL(vtMap);
        }
        public override int MouseDownProcR()
        {
            return base.MouseDownProcR();
        }
        public override void MapCtrl1_MouseMove(object sender, MouseEventArgs e)
        {
            base.MapCtrl1_MouseMove(sender, e);
        }
        /// <summary>
        /// Only the right button is dispatched from this handler; a left press just records its
        /// position here.
        /// </summary>
        public override void MapCtrl1_MouseDown(object sender, MouseEventArgs e)
        {
            m_vtDownMap = new CIVertex(e.X, e.Y);
            if (e.Button == MouseButtons.Right)
            {
                MouseDownProcR();
            }
        }
        public override void MapCtrl1_MouseUp(object sender, MouseEventArgs e)
        {
        }
		#endregion パブリック
		#region プロテクト
        /// <summary>
        /// 範囲入力処理開始
        /// </summary>
        public override void EditStart()
        {
            MapCtrl map = m_RsnCommon.MapCtrl1;
            // Search is the default mode; the two succession modes use SearchNoCancel so that a
            // right click cannot end them outside Open mode.
            m_ActionMode = EditActionMode.Search;
            if (Mode == EditOpMode.SearchDataSuccession ||
                Mode == EditOpMode.SearchJitenDraw)
            {
                m_ActionMode = EditActionMode.SearchNoCancel;
            }
            SetMouseRect(true);
            // A visible color note is hidden and all of its fills are cleared before picking
            // starts.
            if (frmColorNote.IsShowNote)
            {
                frmColorNote.HideSingle();
                map.ClearFillItemAll();
            }
            CRsnCommon.UpdateFigure = false;
            if (m_RsnCommon.MainForm != null)
            {
                m_RsnCommon.MainForm.SetMenuEnabled(false);
            }
            m_RsnCommon.SetMode(OpMode.EditFigure);
            map.ClearSelectItem();
            // Wheel scrolling is turned off unless m_bCursorKeep asks for the current behaviour to
            // be kept.
            if (!m_bCursorKeep)
            {
                CRsnCommon.ChangeMouseScroollMode((int)MouseScroollMultiType.Off);
            }
            if (map.MousePointer != Cursors.Help)
            {
                map.MousePointer = Cursors.Default;
            }
            if (map.MousePointer == null)
            {
                map.MousePointer = Cursors.WaitCursor;
            }
            map.UGroupEditMode = GroupEditMode.None;
            map.UAddSelectMode = false;
            map.ToULayDatabase = true;
            m_EditData.CityCode = m_RsnCommon.EditCityCode;
            // Looks up the layer for the data type being edited and the Kouji layer for the same
            // city; the second one is recolored only for Tika.
            m_EditLayer = m_RsnCommon.GetLayerNo(m_EditData.Type, m_RsnCommon.EditCityCode);
            m_EditLayer2 = m_RsnCommon.GetLayerNo(DataKind.Kouji, m_RsnCommon.EditCityCode);
            map.EditUlayer(m_EditLayer, ULayerModeEnum.Normal);
            // For Rij, the edit info is always registered for this object; for Rsn, only when the
            // operation is AddLine.
            switch (m_EditData.Type)
            {
                case DataKind.Rsn:
                    if (m_EditOpMode == EditOpMode.AddLine)
                    {
                        map.SetULayerEditInfo(map.DefaultMapClientID, m_EditLayer, this);
                    }
                    break;
                case DataKind.Rij:
                    map.SetULayerEditInfo(map.DefaultMapClientID, m_EditLayer, this);
                    break;
            }
            m_SelectItem = null;
            m_SelectItemSub = null;
            m_SelectItems = null;
            // Starts at -1 because SelectFigure increments the index before using it, so the first
            // candidate shown is index 0.
            m_SelectIndex = -1;
            m_SelectTraceIndex = 0;
            m_bAddCancel = true;
            m_strText = "";
            m_BeforeActionMode = m_ActionMode;
            m_SelectTraces.Clear();
            m_KeepTraces.Clear();
            m_strText = GetMsgText();
            m_RsnCommon.SetMainText(m_strText);
            // The last result stays filled and moves to m_ResultItemOld, so the next SelectFigure
            // call clears its highlight; m_ResultItem is then null.
            map.FillItem(m_ResultItem);
            m_ResultItemOld = m_ResultItem;
            m_ResultItem = null;
            // Layer colors are reset only in Open mode, and bColorLight follows IsDispJiten.
            if (m_RsnCommon.AppMode == AppMode.Open)
            {
                SetColorLight();
                if (m_bDispJiten)
                {
                    m_EditFigure.bColorLight = true;
                }
                else
                {
                    m_EditFigure.bColorLight = false;
                }
                if (m_EditFigure.EditOpMode == EditOpMode.SearchDataSuccession ||
                    m_EditFigure.EditOpMode == EditOpMode.SearchJitenDraw)
                {
                    if (m_EditFigure.ResultItem == null)
                    {
                        m_EditFigure.SetULayerColorDefault(m_EditData.Type, m_EditLayer, false);
                    }
                    else
                    {
                        if (m_EditData.Type == DataKind.Rsn || m_EditData.Type == DataKind.Hjn)
                        {
                            m_EditFigure.SetULayerColorDefault(m_EditData.Type, m_EditLayer, false);
                        }
                        map.FillItem(m_ResultItem);
                    }
                }
                else
                {
                    m_EditFigure.SetULayerColorDefault(m_EditData.Type, m_EditLayer, false);
                }
                // For Tika, the Kouji layer is also returned to its default colors.
                if (m_EditData.Type == DataKind.Tika)
                {
                    m_EditFigure.SetULayerColorDefault(DataKind.Kouji, m_EditLayer2, false);
                }
            }
            map.InvalidateCtrl();
        }

        /// <summary>
        /// 範囲入力処理終了
        /// </summary>
        public override void EditEnd()
        {
            // The two succession modes do extra cleanup after the base end: they restore the
            // default cursor, set the mode to None, restore the original map colors and layer
            // order, and clear selection and fills; other modes only use the base end.
            switch (m_EditOpMode)
            {
                case EditOpMode.SearchDataSuccession:
                case EditOpMode.SearchJitenDraw:
                    m_EditFigure.RsnCommon.MapCtrl1.MousePointer = System.Windows.Forms.Cursors.Default;
                    base.EditEnd();
                    CRsnCommon.UpdateFigure = false;
                    m_RsnCommon.SetMode(OpMode.None);
                    m_RsnCommon.SetMapColorOriginal();
                    m_EditFigure.SetULayerOrder();
                    m_EditFigure.SetULayerColorDefault();
                    m_RsnCommon.MapCtrl1.ClearSelectItem();
                    m_RsnCommon.MapCtrl1.ClearFillItemAll();
                    break;
                default:
                    base.EditEnd();
                    break;
            }
        }
		#region プライベート
        /// <summary>
        /// 図形検索
        /// </summary>
        private void SearchFigure()
        {
            // Searches across the map clients returned by GetMapClientIDs. For Bairitu the hits
            // are reduced to single items; every other data type is grouped.
            MapCtrl map = m_RsnCommon.MapCtrl1;
            CAMObjects objs = null;
            CMapIntList ids = null;
            ids = m_RsnCommon.GetMapClientIDs(false);
            objs = SearchFigure(ids, true);
            ArrayList items = null;
            if (m_EditData.Type == DataKind.Bairitu)
            {
                items = GetSingleItem(objs);
            }
            else
            {
                items = GetResultItemGroup(objs);
            }
            // With no hits, a message is shown (a message box in Open mode, the app's own dialog
            // otherwise) and the current pick state is left as it was.
            if (items.Count < 1)
            {
                if (m_RsnCommon.AppMode == AppMode.Open)
                {
                    MessageBox.Show("図形が見つかりません。",
                        "路線価等情報公開システムVer4.00",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
                else
                {
                    frmMessageForm form = new frmMessageForm(m_RsnCommon.MainForm, "指定した位置には\r\n路線はありません。");
                    form.ShowDialog();
                }
                return;
            }
            // Replaces the candidate list and shows the next candidate; after EditStart, the index
            // moves from -1 to 0.
            m_SelectItems = items;
            SelectFigure();
        }

        /// <summary>
        /// 図形選択
        /// </summary>
        private void SelectFigure()
        {
            // Each call clears the previous result and candidate highlights and moves one step.
            // For example, with 3 candidates the calls show indexes 0, 1 and 2, and a fourth call
            // reaches index 3 >= 3, so EditStart resets and the cycle starts over.
            if (m_SelectItems == null)
            {
                return;
            }
            MapCtrl map = m_RsnCommon.MapCtrl1;
            string strMsg = null;
            CSelectAM select = null;
            m_SelectIndex++;
            map.ClearFillItem(m_ResultItemOld);
            m_ResultItemOld = null;
            map.ClearFillItem(m_SelectItem);
            if (m_SelectIndex >= m_SelectItems.Count)
            {
                EditStart();
                return;
            }
            // In ViewOnly mode, candidates are offered one after another through a Yes/No-style
            // dialog. Yes confirms the candidate; any other answer moves to the next. After the
            // last one is refused, the method returns without a reset.
            if (m_RsnCommon.AppMode == AppMode.ViewOnly)
            {
                while (m_SelectIndex < m_SelectItems.Count)
                {
                    map.ClearFillItem(m_ResultItemOld);
                    select = m_SelectItems[m_SelectIndex] as CSelectAM;
                    m_ResultItemOld = select.Parent;
                    m_SelectItem = select.Parent;
                    m_EditFigure.SetFillItem(m_SelectItem, m_EditData);
                    map.FillItem(m_SelectItem);
                    m_EditFigure.SetULayerColorLight();
                    // A single candidate is confirmed at once without asking.
                    if (m_SelectItems.Count == 1)
                    {
                        CertifyFigure();
                        return;
                    }
                    map.InvalidateCtrl();
                    frmAskWhich form = new frmAskWhich(m_RsnCommon.MainForm);
                    DialogResult res = form.ShowDialog();
                    if (res == DialogResult.Yes)
                    {
                        CertifyFigure();
                        return;
                    }
                    m_SelectIndex++;
                }
                return;
            }
            select = m_SelectItems[m_SelectIndex] as CSelectAM;
            m_SelectItem = select.Parent;
            m_EditFigure.SetFillItem(m_SelectItem, m_EditData);
            map.FillItem(m_SelectItem);
            m_EditFigure.SetULayerColorLight();
            if (m_SelectItems.Count == 1)
            {
                CertifyFigure();
                return;
            }
            // Switches to Select mode so that the next left release confirms and the next right
            // release advances.
            m_ActionMode = EditActionMode.Select;
            map.InvalidateCtrl();
            strMsg = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";
            // The prompt says "next figure" unless this is the last candidate; for the last one it
            // says cancel, because the next right click reaches the index overflow and calls
            // EditStart.
            if (m_SelectIndex < m_SelectItems.Count - 1)
            {
                strMsg += "次の図形";
            }
            else
            {
                strMsg += "ｷｬﾝｾﾙ";
            }
            m_RsnCommon.SetMainText(strMsg);
        }

        /// <summary>
        /// 図形を承認する
        /// </summary>
        private void CertifyFigure()
        {
            // Moves the highlighted candidate into m_ResultItem and marks the action as Certify;
            // without a highlighted candidate it does nothing.
            if (m_SelectItem == null)
            {
                return;
            }
            MapCtrl map = m_RsnCommon.MapCtrl1;
            m_ActionMode = EditActionMode.Certify;
            m_ResultItem = m_SelectItem;
            m_SelectItem = null;
            switch (m_EditOpMode)
            {
                case EditOpMode.GetData:
                    // For Bairitu, the whole item is filled; for other types, each member of the
                    // group is colored instead.
                    if (m_EditData.Type == DataKind.Bairitu)
                    {
                        m_ResultItem.FillColor = MARK_COLOR;
                    }
                    else
                    {
                        CUGroup group = m_ResultItem.ULayerObject as CUGroup;
                        if (group != null)
                        {
                            foreach (CAMObject obj in group.ULayerObjects)
                            {
                                // Borders are marked for every member except Region members when
                                // the type is Szk; Polygon members also get the mark fill style.
                                if (m_EditData.Type != DataKind.Szk || obj.Type != FigureType.Region)
                                {
                                    obj.BorderColor = MARK_COLOR;
                                }
                                if (obj.Type == FigureType.Polygon)
                                {
                                    obj.FillColor = MARK_COLOR;
                                    obj.FillStyle = MARK_FILLSTYLE;
                                }
                                else
                                {
                                    obj.FillColor = MARK_COLOR;
                                }
                                map.FillItem(obj);
                                if (obj.ULayerObject != null)
                                {
                                    // CityCode is overwritten by each member that has a
                                    // ULayerObject, so the last such member wins.
                                    m_EditData.CityCode = obj.ULayerObject.Flag;
                                }
                            }
                        }
                    }
                    // The result is handed to the edit data, then picking restarts so that another
                    // figure can be taken.
                    m_EditData.ResultData(m_ResultItem);
                    EditStart();
                    break;
                case EditOpMode.SearchDataSuccession:
                case EditOpMode.SearchJitenDraw:
                    // The result is published through m_EditFigure and picking restarts; for Rsn
                    // the cursor returns to Help afterwards.
                    m_EditFigure.ResultItem = m_ResultItem;
                    m_EditFigure.OnEditResult(new EventArgs());
                    EditStart();
                    map.InvalidateCtrl();
                    if (m_EditData.Type == DataKind.Rsn)
                    {
                        map.MousePointer = Cursors.Help;
                    }
                    break;
                case EditOpMode.SearchData:
                    // SearchData and SearchColoringData publish the result the same way but end
                    // the operation instead of restarting.
                    m_EditFigure.ResultItem = m_ResultItem;
                    m_EditFigure.OnEditResult(new EventArgs());
                    EditEnd();
                    break;
                case EditOpMode.SearchColoringData:
                    m_EditFigure.ResultItem = m_ResultItem;
                    m_EditFigure.OnEditResult(new EventArgs());
                    EditEnd();
                    break;
            }
        }

        /// <summary>
        /// 図形を削除する
        /// </summary>
        private void EditFigure()
        {
            MapCtrl map = m_RsnCommon.MapCtrl1;
            IRect rect = null;
            m_EditData.GetFigureType();
            SetMouseRect(false);
            m_EditFigure.UndoData = m_EditData;
            m_EditFigure.UndoItem = m_SelectItem;
            map.NotInvalidate = true;
            map.MousePointer = Cursors.WaitCursor;
            rect = DeleteItem(m_SelectItem);
            map.NotInvalidate = false;
            DeleteAttr(m_SelectItem, m_EditData, true);
            EditStart();
        }

        /// <summary>
        /// コマンドを中止するの警告イベント処理
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnCheckCancel(EventArgs e)
        {
            // Raises DrawCancel only when at least one handler is attached.
            if (m_DrawCancel != null)
            {
                m_DrawCancel(this, e);
            }
        }
		#endregion プライベート
		#endregion プロテクト
		#endregion メソッド
    }
}
