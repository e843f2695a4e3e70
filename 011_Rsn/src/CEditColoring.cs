/*
 * Lets the user pick one figure on the map by clicking, then hands it on according to the edit
 * operation mode. A left release runs SearchFigure, which ignores drags, collects the candidate
 * figures under the click into m_SelectItems and calls SelectFigure. SelectFigure steps
 * m_SelectIndex through the candidates, highlighting each one. A single candidate, or one the user
 * confirms, goes to CertifyFigure. CertifyFigure moves the selection into m_ResultItem and then
 * does one of three things: marks it and restarts with EditStart, raises the result event on
 * m_EditFigure, or ends the edit. m_ActionMode links the steps: Search or SearchNoCancel after a
 * start, Select while candidates are offered, and Certify once a figure is fixed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
namespace Rsn
{
    /// <summary>
    /// Summary description for CEditColoring
    /// </summary>
    public class CEditColoring : CEditCommon
    {
        /// <summary>
        /// Public event field; handlers added here directly bypass the Cancel accessors, so
        /// EventCount counts only handlers added through Cancel.
        /// </summary>
        public event System.EventHandler m_Cancel;

        /// <summary>
        /// Cancelイベント
        /// </summary>
        public event System.EventHandler Cancel
        {
            add
            {
                m_Cancel += value;
                m_EventCount++;
            }
            remove
            {
                m_Cancel -= value;
                m_EventCount--;
            }
        }
        /// <summary>
        /// Raised by SelectFigure when any candidate's city code fails the Rij attribute check; the
        /// selection is then dropped.
        /// </summary>
        public event EventHandler NotViewCityCode;

        /// <summary>
        /// 編集対象図形オブジェクト
        /// </summary>
        private CAMObject m_ResultItem;
        /// <summary>
        /// Previous result, still filled on the map; EditStart moves m_ResultItem here, and
        /// SelectFigure clears its fill on the next pick.
        /// </summary>
        private CAMObject m_ResultItemOld;
        /// <summary>
        /// Press position in control pixels from the last mouse-down; it is null before the first
        /// press, which makes MapCtrl1_MouseUp return at once.
        /// </summary>
        private IVertex m_vtDownMap;
        /// <summary>
        /// True when the last release was away from the press point; SearchFigure then skips the
        /// search.
        /// </summary>
        private bool m_bDrag;
        /// <summary>
        /// Read by EditStart in Edit mode, where it decides m_EditFigure.bColorLight and overrides
        /// the value set while lighting layers.
        /// </summary>
        private bool m_bDispJiten = false;
        private int m_EventCount = 0;
        /// <summary>
        /// Written only by SetCancel, which sets it true; once set, CertifyFigure in
        /// SearchDataSuccession mode stops right after the result event.
        /// </summary>
        private bool m_bCancel;


        /// <summary>
        /// Constructor
        /// </summary>
        public CEditColoring(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData)
            : base(mode, EditFigure, EditData)
        {
        }

        /// <summary>
        /// マウス左押上時の処理
        /// </summary>
        /// <param name="vtMap">押上位置</param>
        /// <returns></returns>
        public override int MouseUpProcL(IVertex vtMap)
        {
            // The undo flag follows the left button: MouseDownProcL sets it on press, and it is
            // cleared here on release.
            m_RsnCommon.bMapSteteUndo = false;
            m_RsnCommon.MapCtrl1.MousePointer = Cursors.Default;
            // View-only mode shows the Help pointer after each release instead of the default one.
            if (m_RsnCommon.AppMode == AppMode.ViewOnly)
            {
                m_RsnCommon.MapCtrl1.MousePointer = Cursors.Help;
            }

            // Certify has no case here, so after a figure is fixed a left click does nothing until
            // the mode changes.
            switch (m_ActionMode)
            {
                // 図形を検索する
                case EditActionMode.Search:
                case EditActionMode.SearchNoCancel:
                    SearchFigure();
                    break;
                case EditActionMode.Select:
                    CertifyFigure();
                    break;
            }
            return 0;
        }

        /// <summary>
        ///マウス右押上時の処理
        /// </summary>
        /// <returns></returns>
        public override int MouseUpProcR()
        {
            // Right release behaves by mode. In Select it moves to the next candidate; in Search
            // it ends the edit and raises Cancel; in SearchNoCancel it ends the edit only in Edit
            // mode; in Certify it is ignored.
            switch (m_ActionMode)
            {
                // 図形選択
                case EditActionMode.Select:
                    SelectFigure();
                    break;
                // 編集キャンセル
                case EditActionMode.Search:
                    EditEnd();
                    // Cancel is raised after EditEnd, with null event arguments.
                    OnCancel(null);
                    break;
                case EditActionMode.SearchNoCancel:
                    if (m_RsnCommon.AppMode == AppMode.Edit)
                    {
                        EditEnd();
                    }
                    break;
                case EditActionMode.Certify:
                    break;
            }
            return 0;
        }

        /// <summary>
        ///マウス左押下時の処理
        /// </summary>
        /// <param name="vtMap">押下位置</param>
        /// <returns></returns>
        public override int MouseDownProcL(IVertex vtMap)
        {
            m_RsnCommon.bMapSteteUndo = true;
            m_RsnCommon.MapCtrl1.DragMove = DragMoveMode.DragMove;
            m_RsnCommon.MapCtrl1.MousePointer = null;
            return base.MouseDownProcL(vtMap);
        }

        /// <summary>
        ///マウス右押下時の処理
        /// </summary>
        /// <returns></returns>
        public override int MouseDownProcR()
        {
            return base.MouseDownProcR();
        }
        public override void MapCtrl1_MouseMove(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.MapCtrl1_MouseMove(sender, e);
        }
        public override void MapCtrl1_MouseDown(object sender, MouseEventArgs e)
        {
            // Each press resets the drag flag and records the position; only the right button
            // triggers MouseDownProcR here.
            m_bDrag = false;
            this.m_vtDownMap = new CIVertex(e.X, e.Y);
            if (e.Button == MouseButtons.Right)
            {
                MouseDownProcR();
            }
        }
        public override void MapCtrl1_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_vtDownMap == null)
            {
                return;
            }
            // Any difference counts as a drag: a press at (100, 50) and a release at (101, 50) set
            // m_bDrag, and the next SearchFigure returns without searching.
            if (e.X != m_vtDownMap.X || e.Y != m_vtDownMap.Y)
            {
                m_bDrag = true;
            }
        }
        public override void EditStart()
        {
            MapCtrl d = m_RsnCommon.MapCtrl1;

            m_ActionMode = EditActionMode.Search;
            // Successive-search mode uses SearchNoCancel, so a right click outside Edit mode does
            // not end it.
            if (this.Mode == EditOpMode.SearchDataSuccession)
            {
                m_ActionMode = EditActionMode.SearchNoCancel;
            }
            SetMouseRect(true);

            // An open color legend is hidden and all fills are cleared before a new search.
            if (Rsn.UIForm.frmColorNote.IsShowNote == true)
            {
                Rsn.UIForm.frmColorNote.HideSingle();
                d.ClearFillItemAll();
            }

            CRsnCommon.UpdateFigure = false;

            if (m_RsnCommon.MainForm != null)
            {
                m_RsnCommon.MainForm.SetMenuEnabled(false);
            }

            d.ClearSelectItem();
            // Scroll mode is reset to none unless m_bCursorKeep asks to keep it.
            if (m_bCursorKeep == false)
            {
                CRsnCommon.ChangeMouseScroollMode((int)ScroolMode.None);
            }
            // A Help pointer set for view-only mode is kept.
            if (d.MousePointer != Cursors.Help)
            {
                d.MousePointer = Cursors.Default;
            }
            d.UGroupEditMode = GroupEditMode.Item;
            d.UAddSelectMode = false;
            d.ToULayDatabase = true;

            m_EditData.CityCode = m_RsnCommon.EditCityCode;
            // m_EditLayer is the layer for the data type being edited; m_EditLayer2 is the Kouji
            // layer of the same city, used below for Tika data.
            m_EditLayer = m_RsnCommon.GetLayerNo(m_EditData.Type, m_RsnCommon.EditCityCode);
            m_EditLayer2 = m_RsnCommon.GetLayerNo(DataKind.Kouji, m_RsnCommon.EditCityCode);
            d.EditUlayer(m_EditLayer, ULayerModeEnum.ULayerModeAdd);

            // This object is registered as the layer edit handler for all Rij edits, and for Rsn
            // edits only when adding a line.
            switch (m_EditData.Type)
            {
                case DataKind.Rsn:
                    if (m_EditOpMode == EditOpMode.AddLine)
                    {
                        d.SetULayerEditInfo(d.DefaultMapClientID, m_EditLayer, this);
                    }
                    break;
                case DataKind.Rij:
                    d.SetULayerEditInfo(d.DefaultMapClientID, m_EditLayer, this);
                    break;
            }//end switch

            // Selection state is cleared; m_SelectIndex starts at -1 so the first SelectFigure
            // step lands on candidate 0.
            m_SelectItem = null;
            m_SelectItemSub = null;
            m_SelectItems = null;
            m_SelectIndex = -1;
            m_SelectTraceIndex = 0;
            m_bAddCancel = true;

            m_strText = "";
            m_BeforeActionMode = m_ActionMode;
            m_SelectTraces.Clear();
            m_KeepTraces.Clear();
            m_strText = GetMsgText();
            m_RsnCommon.SetMainText(m_strText);
            d.DragMove = DragMoveMode.DragMove;
            // The previous result is filled again and kept in m_ResultItemOld so the next
            // SelectFigure can clear it; m_ResultItem stays empty until a new figure is certified.
            d.FillItem(m_ResultItem);
            m_ResultItemOld = m_ResultItem;
            m_ResultItem = null;


            if (m_RsnCommon.AppMode == AppMode.Edit)
            {
                //路線価図 オリジナルサーチ中に 町丁目を 再度サーチすると色塗りがおかしくなるので
                //モードチェック
                if (this.Mode == EditOpMode.SearchColoringData)
                {
                    SetColorLight();
                }
                else
                {
                    m_RsnCommon.SetMapColorLight();
                    m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode, DataKind.Rsn, 14);
                    m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode, DataKind.Hjn, 15);
                    m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode, DataKind.Tika, 17); //地価公示
                    m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode, DataKind.Tika, 18); //地価調査
                    m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode, DataKind.Szk, 30);
                    m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode, DataKind.Bairitu, 31);

                    d.SetULayerCommonDisp(16, UFigureType.B1_Polygon, CommonDispMode.Disp);
                    // 境界線を黒で描き直す
                    d.SetULayerBorderColor(16, UFigureType.B1_Polygon, Color.Black);

                    SetULayerToFront(m_EditLayer);
                    m_EditFigure.bColorLight = true;
                }
                // bColorLight ends up equal to m_bDispJiten whichever lighting branch ran.
                if (m_bDispJiten)
                {
                    m_EditFigure.bColorLight = true;
                }
                else
                {
                    m_EditFigure.bColorLight = false;
                }

                // In successive search, layer colors are reset when there is no result yet; when
                // there is a result, only for Rsn and Hjn data.
                if (m_EditFigure.EditOpMode == EditOpMode.SearchDataSuccession)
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
                        d.FillItem(m_ResultItem);
                    }
                }
                else
                {
                    m_EditFigure.SetULayerColorDefault(m_EditData.Type, m_EditLayer, false);
                }

                if (m_EditData.Type == DataKind.Tika)
                {
                    // 公共施設用地を編集中
                    m_EditFigure.SetULayerColorDefault(DataKind.Kouji, m_EditLayer2, false);
                }
            }

            d.InvalidateCtrl();
        }

        /// <summary>
        /// 編集完了時の処理
        /// </summary>
        public override void EditEnd()
        {
            // GetData closes the data request before the base handling. SearchDataSuccession also
            // leaves the operation mode, restores the original map colors and layer order, and
            // clears selection and fills. Every other mode uses only the base handling.
            switch (m_EditOpMode)
            {
                case EditOpMode.GetData:
                    m_EditData.GetDataEnd();
                    base.EditEnd();
                    break;
                case EditOpMode.SearchDataSuccession:
                    m_EditFigure.RsnCommon.MapCtrl1.MousePointer = Cursors.Default;
                    base.EditEnd();

                    CRsnCommon.UpdateFigure = false;
                    m_RsnCommon.SetMode(OpMode.None);

                    m_RsnCommon.SetMapColorOriginal();
                    m_EditFigure.SetULayerOrder();
                    m_EditFigure.SetULayerColorDefault();
                    m_RsnCommon.MapCtrl1.ClearSelectItem();
                    m_RsnCommon.MapCtrl1.ClearFillItemAll();
                    break;
                case EditOpMode.SearchData:
                default:
                    base.EditEnd();
                    break;
            }
        }

        /// <summary>
        /// 対象図形を検索する
        /// </summary>
        private void SearchFigure()
        {
            if (m_bDrag)
            {
                return;
            }

            MapCtrl d = m_RsnCommon.MapCtrl1;
            CAMObjects fIc = null;
            CMapIntList j = null;

            // Candidates are searched in the map clients returned by GetMapClientIDs(false).
            j = m_RsnCommon.GetMapClientIDs(false);

            fIc = this.SearchFigure(j, true);

            ArrayList k = null;

            //
            // 路線、宅地、点字の場合は２個以上あるが
            // 比準表以外は１個扱い
            //

            if (this.m_EditData.Type == DataKind.Bairitu)
            {
                // Bairitu data is reduced to a single figure; other types return grouped results.
                k = this.GetSingleItem(fIc);
            }
            else
            {
                k = this.GetResultItemGroup(fIc);
            }

            // With no candidate, Edit mode shows a message box and other modes show a modal
            // message form; the selection is left as it was.
            if (k.Count < 1)
            {
                if (m_RsnCommon.AppMode == AppMode.Edit)
                {
                    MessageBox.Show( "図形が見つかりません。", "路線価等情報公開システムVer4.00", 
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    frmMessageForm f = new frmMessageForm( m_RsnCommon.MainForm, "指定した位置には\r\n路線はありません。" );
                    f.ShowDialog();
                }
                return;
            }
            // m_SelectIndex is not reset here; it keeps the value EditStart set.
            m_SelectItems = k;

            // 先頭図形を選択図形とする
            this.SelectFigure();
        }

        // 図形を選択する
        private void SelectFigure()
        {
            if (m_SelectItems == null)
            {
                return;
            }
            // 管轄エリア外は色塗りしない
            CAMObject am;
            int cityCode;
            // Every candidate is checked first; one outside the allowed city stops the whole step
            // without advancing m_SelectIndex.
            foreach (CSelectAM lsam in m_SelectItems)
            {
                am = lsam.Parent;
                cityCode = m_RsnCommon.GetCityCodeFromAMObject(am);
                if (!m_RsnCommon.Check_AttributeCityCode(cityCode, DataKind.Rij))
                {
                    m_SelectItem = null;
                    if (NotViewCityCode != null)
                        NotViewCityCode(this, null);
                    return;
                }
            }

            MapCtrl d = m_RsnCommon.MapCtrl1;
            string str = null;
            CSelectAM am2 = null;
            // The index advances first, then the previous result's fill and the current highlight
            // are cleared.
            m_SelectIndex++;
            d.ClearFillItem(this.m_ResultItemOld);
            this.m_ResultItemOld = null;
            d.ClearFillItem(m_SelectItem);
            // Past the last candidate the search restarts. With three candidates, right clicks
            // show indices 0, 1 and 2, and the next one reaches 3 and calls EditStart.
            if (m_SelectIndex >= m_SelectItems.Count)
            {
                EditStart();
                return;
            }
            // View-only mode asks about each candidate in turn with frmAskWhich. Yes certifies it,
            // any other answer moves on, and running out of candidates returns with no result.
            if (m_RsnCommon.AppMode == AppMode.ViewOnly)
            {
                while (m_SelectIndex < m_SelectItems.Count)
                {
                    d.ClearFillItem(this.m_ResultItemOld);

                    am2 = m_SelectItems[m_SelectIndex] as CSelectAM;
                    this.m_ResultItemOld = am2.Parent;
                    m_SelectItem = am2.Parent;
                    m_EditFigure.SetFillItem(m_SelectItem, m_EditData);
                    d.FillItem(m_SelectItem);
                    m_EditFigure.SetULayerColorLight();
                    if (m_SelectItems.Count == 1)
                    {
                        CertifyFigure();
                        return;
                    }
                    d.InvalidateCtrl();
                    frmAskWhich f = new frmAskWhich(m_RsnCommon.MainForm);
                    DialogResult r = f.ShowDialog();
                    if (r == DialogResult.Yes)
                    {
                        CertifyFigure();
                        return;
                    }
                    m_SelectIndex++;
                }
                return;
            }

            am2 = m_SelectItems[m_SelectIndex] as CSelectAM;
            m_SelectItem = am2.Parent;
            m_EditFigure.SetFillItem(m_SelectItem, m_EditData);
            d.FillItem(m_SelectItem);
            m_EditFigure.SetULayerColorLight();
            // A single candidate is certified at once without asking.
            if (m_SelectItems.Count == 1)
            {
                CertifyFigure();
                return;
            }
            this.m_ActionMode = EditActionMode.Select;
            d.InvalidateCtrl();
            str = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";
            // The status text offers the next figure on right click, or cancel when the last
            // candidate is shown.
            if (m_SelectIndex < m_SelectItems.Count - 1)
            {
                str = str + "次の図形";
            }
            else
            {
                str = str + "ｷｬﾝｾﾙ";
            }
            m_RsnCommon.SetMainText(str);
        }

        // 図形を確定する
        private void CertifyFigure()
        {
            if (m_SelectItem == null)
            {
                return;
            }
            MapCtrl d = m_RsnCommon.MapCtrl1;
            // Certify mode makes further left and right releases do nothing.
            this.m_ActionMode = EditActionMode.Certify;
            this.m_ResultItem = m_SelectItem;
            m_SelectItem = null;
            switch (m_EditOpMode)
            {
                case EditOpMode.GetData:
                    //
                    // 比準表は１個しか扱えない
                    //
                    if (m_EditData.Type == DataKind.Bairitu)
                    {
                        this.m_ResultItem.FillColor = MARK_COLOR;
                    }
                    else
                    {
                        CUGroup uGroup = this.m_ResultItem.ULayerObject as CUGroup;
                        if (uGroup != null)
                        {
                            foreach (CAMObject am in uGroup.ULayerObjects)
                            {
                                // Borders are marked except for polylines of Szk data;
                                // SurfacePiston members also get the mark fill style.
                                if (m_EditData.Type != DataKind.Szk ||
                                    am.Type != FigureType.Polyline)
                                {
                                    am.BorderColor = MARK_COLOR;
                                }
                                if (am.Type == FigureType.SurfacePiston)
                                {
                                    am.FillColor = MARK_COLOR;
                                    am.FillStyle = MARK_FILLSTYLE;
                                }
                                else
                                {
                                    am.FillColor = MARK_COLOR;
                                }
                                d.FillItem(am);
                                if (am.ULayerObject != null)
                                {
                                    // The city code is taken from each member in turn, so the last
                                    // member with a layer object decides it.
                                    m_EditData.CityCode = am.ULayerObject.Flag;
                                }
                            }
                        }
                    }
                    m_EditData.ResultData(this.m_ResultItem);
                    // After the result is handed on, the search restarts for the next figure.
                    EditStart();
                    break;

                case EditOpMode.SearchDataSuccession:
                    m_EditFigure.ResultItem = this.m_ResultItem;
                    m_EditFigure.OnEditResult(new System.EventArgs());
                    // If SetCancel has been called, the pointer, repaint and status text are left
                    // as they are.
                    if (m_bCancel == true)
                    {
                        return;
                    }
                    d.InvalidateCtrl();
                    // Rsn results get the Help pointer; other types get the default one.
                    if (m_EditData.Type == DataKind.Rsn)
                    {
                        d.MousePointer = Cursors.Help;
                    }
                    else
                    {
                        d.MousePointer = Cursors.Default;
                    }
                    m_RsnCommon.SetMainText("右クリック：キャンセル");
                    break;

                case EditOpMode.SearchData:
                case EditOpMode.SearchColoringData:
                    m_EditFigure.ResultItem = this.m_ResultItem;
                    m_EditFigure.OnEditResult(new System.EventArgs());
                    // These modes end the edit as soon as the result event has run.
                    EditEnd();
                    break;
                case EditOpMode.CheckAttr:
                    // CheckAttr stays in Certify mode and does nothing further.
                    break;
            }
        }

        /// <summary>
        /// 図形の編集(現バージョンでは未使用）
        /// </summary>
        private void EditFigure()
        {
            MapCtrl d = m_RsnCommon.MapCtrl1;
            IRect rect = null;
            FigureType type;
            type = m_EditData.GetFigureType();
            SetMouseRect(false);
            // Undo data and item are stored before deletion. The item is deleted with repainting
            // held off, then its attributes are removed and the search restarts.
            m_EditFigure.UndoData = m_EditData;
            m_EditFigure.UndoItem = m_SelectItem;
            d.NotInvalidate = true;
            d.MousePointer = Cursors.WaitCursor;
            rect = DeleteItem(this.m_SelectItem);
            d.NotInvalidate = false;
            DeleteAttr(this.m_SelectItem, this.m_EditData, true);
            EditStart();
        }

        public void SetActionMode(EditActionMode mode)
        {
            this.m_ActionMode = mode;
        }

        public void SetCancel()
        {
            this.m_bCancel = true;
        }

        public void SetResultItem(CAMObject am)
        {
            this.m_ResultItem = am;
        }

        /// <summary>
        /// Certify mode makes mouse releases do nothing until the mode changes again.
        /// </summary>
        public void SetCertify()
        {
            this.m_ActionMode = EditActionMode.Certify;
        }

        /// <summary>
        /// Number of handlers currently added through Cancel.
        /// </summary>
        public int EventCount
        {
            get
            {
                return m_EventCount;
            }
        }

        public bool IsDispJiten
        {
            set
            {
                m_bDispJiten = value;
            }
            get
            {
                return m_bDispJiten;
            }
        }

        protected virtual void OnCancel(System.EventArgs e)
        {
            if (m_Cancel != null)
            {
                // Raised with this object as sender; skipped when no handler is attached.
                m_Cancel(this, e);
            }
        }

    }
}
