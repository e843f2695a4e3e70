/*
 * Implements an interactive parcel-split edit on the map control as a state machine driven by
 * m_ActionMode. A left click searches for figures, and right clicks step through the candidates.
 * The chosen polygon is copied onto a temporary layer, where the user draws split lines. Each
 * completed line is intercepted in MapCtrl1_ULayerEditBefore, which cuts every kept piece and
 * replaces m_KeepItems with the resulting pieces. A right click with no line in progress then
 * either commits through SeparateFigure, which asks for attributes per piece and rewrites the map
 * objects and attribute records, or discards the temporary layer. Most exits return to EditStart,
 * which resets the kept pieces and the search state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Rsn
{
    	/// <summary>
	/// 分筆処理クラス
	/// </summary>
    public class CEditSeparate : CEditCommon
    {
        /// <summary>
        /// 残した図形郡
        /// </summary>
        private ActiveMap.Map.MapObject.CAMObjects m_KeepItems;
        /// <summary>
        /// 現在残した図形
        /// </summary>
        private ActiveMap.Map.MapObject.CAMObject m_KeepItem;
        /// <summary>
        /// 分割線
        /// </summary>
        private ActiveMap.Map.MapObject.CAMObject m_SepItem;

        /// <summary>
        /// Only allocates the kept-piece collection; mode and data handling come from CEditCommon.
        /// </summary>
        public CEditSeparate(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData)
            :base(mode, EditFigure, EditData)
        {
            // Created once here; EditStart clears it, and SepareteItem replaces it with a new
            // instance through its out parameter.
            m_KeepItems = new ActiveMap.Map.MapObject.CAMObjects();
        }

        #region イベント

        /// <summary>
        /// マウスUPプロセス
        /// </summary>
        /// <param name="vtMap"></param>
        /// <returns></returns>
        public override int MouseUpProcL(ActiveMap.Map.MapObject.IVertex vtMap)
        {
            ActiveMap.Map.MapObject.MapCtrl mapCtrl = m_RsnCommon.MapCtrl1;

            // Left click: in Search mode it runs a figure search, in Select mode it accepts the
            // highlighted candidate, and in Separate mode it only tracks whether a split line is
            // being drawn.
            switch (m_ActionMode)
            {
                case EditActionMode.Search:         // 図形検索中
                    SearchFigure();
                    break;
                case EditActionMode.Select:         // 図形選択中
                    CertifyFigure();
                    break;
                case EditActionMode.Separate:       // 分割線描画中
                    // ひかれた線の頂点を持つオブジェクトを取得
                    ActiveMap.Map.MapObject.CULayerEditContents content = mapCtrl.GetULayerEditContents();
                    if (content != null && content.AMObject != null)
                    {
                        ActiveMap.Map.MapObject.CVertices vts = content.AMObject.Vertices;
                        if (vts != null && vts.Count > 0)
                        {
                            // Vertices on the temporary edit object mean a line is in progress, so
                            // the flag is cleared; a later right click with no pending vertices
                            // then arms the flag instead of committing.
                            m_bAddCancel = false;
                        }
                    }
                    break;
                case EditActionMode.SearchNoCancel: // 図形検索中
                    break;
            }

            return 0;
        }

        /// <summary>
        /// マウスUPプロセス
        /// </summary>
        /// <returns></returns>
        public override int MouseUpProcR()
        {
            ActiveMap.Map.MapObject.MapCtrl mapCtrl = m_RsnCommon.MapCtrl1;
            ActiveMap.Map.MapObject.CULayerEditContents content = null;
            ActiveMap.Map.MapObject.CVertices vts = null;

            // Right click: in Select mode it moves to the next candidate, in Search mode it ends
            // the edit, in Certify mode (left in place only when CertifyFigure found no sub
            // polygon) it restarts, and in Separate mode it decides between committing and
            // discarding.
            switch (m_ActionMode)
            {
                case EditActionMode.Select:         // 図形選択中
                    SelectFigure();
                    break;
                case EditActionMode.Search:         // 図形検索中
                    EditEnd();
                    break;
                case EditActionMode.Certify:        // 図形確認中
                    EditStart();
                    break;
                case EditActionMode.Separate:       // 分割線描画中
                    // ひかれた線の頂点を持つオブジェクトを取得
                    content = mapCtrl.GetULayerEditContents();
                    if (content != null && content.AMObject != null)
                    {
                        vts = content.AMObject.Vertices;
                        // Only a right click with no vertices pending counts as finishing; while a
                        // line is being drawn this branch does nothing.
                        if (vts != null && vts.Count < 1)
                        {
                            if (m_bAddCancel)
                            {
                                // More than one kept piece means at least one split line
                                // succeeded, for example one polygon cut into two gives a count of
                                // 2; with a single piece nothing was split, so the temporary layer
                                // is dropped and the edit ends.
                                if (m_KeepItems.Count > 1)
                                {
                                    // 分割処理
                                    SeparateFigure();
                                }
                                else
                                {
                                    mapCtrl.DeleteEditULayer(TEMP_LAYER);
                                    EditEnd();
                                }
                            }
                            else
                            {
                                // Arms the flag so that the next right click with no pending line
                                // commits or discards.
                                m_bAddCancel = true;
                            }
                        }
                    }
                    break;
                case EditActionMode.SearchNoCancel: // 図形検索中
                    break;
            }

            return 0;
        }

        /// <summary>
        /// 一時レイヤー編集開始前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void MapCtrl1_ULayerEditBefore(object sender, ActiveMap.Map.MapObject.ULayerEditBeforeEventArgs e)
        {
            // Only line figures are treated as split lines; other edit objects pass through
            // without being cancelled.
            if (e.EditObject.Type != ActiveMap.Map.MapObject.FigureType.Line)
            {
                return;
            }

            int nRtn = 0;

            // カーソルを変更
            m_RsnCommon.MainForm.Cursor = Cursors.WaitCursor;
            m_RsnCommon.SetMainText("図形を分割中…");
            try
            {
                // amsPoly receives the current collection before the out argument replaces
                // m_KeepItems with a new, empty collection, so the loop inside reads the old
                // pieces while the field gathers the new ones; on failure the field holds the
                // partial result.
                nRtn = SepareteItem(e.EditObject, m_KeepItems, out m_KeepItems);
            }
            finally
            {
                m_RsnCommon.MainForm.Cursor = Cursors.Default;
                m_RsnCommon.SetMainText(GetMsgText());
            }

            // A negative result covers an invalid line, a piece that failed CheckFigure, or a line
            // that cut nothing, and each of them abandons the whole edit.
            if (nRtn < 0)
            {
                MessageBox.Show("分割できませんでした。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
                m_RsnCommon.MapCtrl1.DeleteEditULayer(TEMP_LAYER);
                EditEnd();
                return;
            }

            // 分割線は書けないように
            e.Cancel = true;
            // Cancelling the edit keeps the drawn line itself off the layer; the flag is set so
            // that a following right click with no pending vertices commits the pieces.
            m_bAddCancel = true;
        }

        #endregion

        #region 図形処理

        /// <summary>
        /// 分割編集開始
        /// </summary>
        public override void EditStart()
        {
            ActiveMap.Map.MapObject.MapCtrl mapCtrl = m_RsnCommon.MapCtrl1;

            // Returning to Search resets the state machine, and the kept pieces are emptied so
            // that pieces from an earlier split cannot reach SeparateFigure.
            m_ActionMode = EditActionMode.Search;

            // 残図形をクリア
            m_KeepItem = null;
            m_KeepItems.Clear();

            SetMouseRect(true);

            base.EditStart();

            SetColorLight();
            // 全ポリゴンを規定色に
            m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, m_EditData.Type, m_EditLayer, false);
            // For the Tika data kind, the Kouji layer held in m_EditLayer2 is also reset to its
            // default colour.
            if (m_EditData.Type == DataKind.Tika)
            {
                m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, DataKind.Kouji, m_EditLayer2, false);
            }

            mapCtrl.InvalidateCtrl();
        }

        /// <summary>
        /// 図形検索
        /// </summary>
        private void SearchFigure()
        {
            ActiveMap.Map.MapObject.MapCtrl mapCtrl = m_RsnCommon.MapCtrl1;
            ActiveMap.Map.MapObject.CAMObjects amsRtn = null;
            ActiveMap.Map.MapObject.CMapIntList mcIds = null;

            mcIds = new ActiveMap.Map.MapObject.CMapIntList();
            // Only the default map client is searched.
            mcIds.Add(mapCtrl.DefaultMapClientID);

            // 図形検索
            amsRtn = SearchFigure(mcIds, false);

            System.Collections.ArrayList ar = null;
            ar = GetResultItem(amsRtn);
            // With no hits the mode stays Search, so the user can click again.
            if (ar.Count < 1)
            {
                MessageBox.Show("図形が見つかりません。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            m_SelectItems = ar;
            // SelectFigure advances m_SelectIndex before reading from the candidate list set here.
            SelectFigure();
        }

        /// <summary>
        /// 図形選択中
        /// </summary>
        private void SelectFigure()
        {
            if (m_SelectItems == null)
            {
                return;
            }
            ActiveMap.Map.MapObject.MapCtrl mapCtrl = m_RsnCommon.MapCtrl1;
            string strMsg = null;
            CSelectAM selItem = null;

            // Each call moves one step through the candidates and clears the previous highlight;
            // running past the last candidate restarts the edit, which is how the final right
            // click cancels.
            m_SelectIndex++;
            mapCtrl.ClearFillItem(m_SelectItemSub);

            if (m_SelectIndex >= m_SelectItems.Count)
            {
                // 選択終了
                EditStart();
                return;
            }

            selItem = m_SelectItems[m_SelectIndex] as CSelectAM;
            m_SelectItem = selItem.Parent;
            m_SelectItemSub = selItem.Child;
            m_EditFigure.SetFillItem(m_SelectItemSub, m_EditData);
            mapCtrl.FillItem(m_SelectItemSub);

            m_EditFigure.SetULayerColorLight();

            // With exactly one candidate there is nothing to choose, so it is confirmed at once
            // without waiting for a click.
            if (m_SelectItems.Count == 1)
            {
                CertifyFigure();
                return;
            }

            m_ActionMode = EditActionMode.Select;
            mapCtrl.InvalidateCtrl();

            strMsg = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";
            // The prompt offers the next candidate on right click, except on the last candidate,
            // where the next right click restarts the edit.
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
        /// 図形確認中
        /// </summary>
        private void CertifyFigure()
        {
            if (m_SelectItem == null)
            {
                return;
            }

            ActiveMap.Map.MapObject.MapCtrl mapCtrl = m_RsnCommon.MapCtrl1;
            ActiveMap.Map.MapObject.CAMObject amPoly = null;

            // Certify is set first so that, if no sub polygon is found below, the mode stays
            // Certify and a right click restarts the edit.
            m_ActionMode = EditActionMode.Certify;

            // 検索図形取得
            m_KeepItem = m_SelectItem;

            // サブ情報更新
            amPoly = GetSubItemResult(m_SelectItem, m_EditData.GetFigureType());
            if (amPoly == null)
            {
                return;
            }
            // m_SepItem keeps the original polygon; SeparateFigure later uses its link code and
            // vertices to find the group members to remove.
            m_SepItem = amPoly;

            // The working piece is a separate SepPoly on the temporary layer, built from the
            // original vertices, and it becomes the first entry of the emptied m_KeepItems.
            amPoly = CreateSepPoly(amPoly.Vertices);

            ActiveMap.Map.MapObject.CUPoly amPoly1 = m_SepItem.ULayerObject as ActiveMap.Map.MapObject.CUPoly;
            ActiveMap.Map.MapObject.CUPoly amPoly2 = amPoly.ULayerObject as ActiveMap.Map.MapObject.CUPoly;
            if (amPoly1 != null && amPoly2 != null)
            {
                // Inner vertex lists are carried over so that later splits can distribute them
                // among the pieces.
                amPoly2.InVerticesList = amPoly1.InVerticesList;
            }

            m_KeepItems.Add(amPoly);

            // 分割線用一時レイヤー再表示
            mapCtrl.SetDrawULayer(TEMP_LAYER, true);
            // The temporary layer is opened in Added mode and styled so that the line the user
            // draws appears black, solid, width 3 and without arrows.
            mapCtrl.EditUlayer(TEMP_LAYER, ActiveMap.Map.MapObject.ULayerModeEnum.Added);
            mapCtrl.SetULayerCommonDisp(TEMP_LAYER, ActiveMap.Map.MapObject.UFigureType.Poly, ActiveMap.Map.MapObject.CommonDispMode.ShowForEdit);
            mapCtrl.SetULayerCommonDisp(TEMP_LAYER, ActiveMap.Map.MapObject.UFigureType.Line, ActiveMap.Map.MapObject.CommonDispMode.ShowForEdit);
            mapCtrl.UBorderWidth = 3;
            mapCtrl.UBorderColor = Color.Black;
            mapCtrl.UBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.SolidLine;
            mapCtrl.UArrowTypeS = ActiveMap.Map.MapObject.ArrowTypeEnum.NoReply;
            mapCtrl.UArrowTypeE = ActiveMap.Map.MapObject.ArrowTypeEnum.NoReply;
            // Drawn objects are kept off the layer database; the line is cancelled in
            // MapCtrl1_ULayerEditBefore in any case.
            mapCtrl.ToULayDatabase = false;
            mapCtrl.MousePointer = null;
            SetULayerToFront2(TEMP_LAYER);

            m_ActionMode = EditActionMode.Separate;

            // The view is fitted to the piece's bounding rectangle plus a margin, so the whole
            // polygon is visible while drawing.
            SetWindowRect(ActiveMap.Map.MapObject.CMapFunc.GetPointRect(amPoly.Vertices));
            m_RsnCommon.SetMainText(GetMsgText());

            mapCtrl.InvalidateCtrl();
        }

        private void SetWindowRect(ActiveMap.Map.MapObject.IRect rt)
        {
            ActiveMap.Map.MapObject.MapCtrl objMapCtrl = m_RsnCommon.MapCtrl1;
            ActiveMap.Map.MapObject.IRect rtWin = new ActiveMap.Map.MapObject.CIRect();
            // A null rectangle leaves the view unchanged.
            if (rt == null)
            {
                return;
            }

            int x = 0, y = 0;
            objMapCtrl.MapXYToPixel(rt.Left, rt.Top, out x, out y);
            rtWin.Left = x;
            rtWin.Top = y;
            objMapCtrl.MapXYToPixel(rt.Right, rt.Bottom, out x, out y);
            rtWin.Right = x;
            rtWin.Bottom = y;

            // The margin is added in pixel coordinates, so it is the same on screen at any zoom
            // level.
            rtWin.InflateClient(50, 50);

            // x and y are reused as the outputs of the conversion back to map coordinates.
            objMapCtrl.PixelToMapXY(rtWin.Left, rtWin.Top, ref x, ref y);
            rtWin.Left = x;
            rtWin.Top = y;
            objMapCtrl.PixelToMapXY(rtWin.Right, rtWin.Bottom, ref x, ref y);
            rtWin.Right = x;
            rtWin.Bottom = y;
 
            objMapCtrl.SetWindowRect(rtWin);
        }

        /// <summary>
        /// 一時レイヤーを地番画面より手前に
        /// </summary>
        /// <param name="LayerNo"></param>
        private void SetULayerToFront2(int LayerNo)
        {
            // Only the drawing order position of the given layer changes, to the fixed value 11.
            ActiveMap.Map.MapObject.MapCtrl objMapCtrl = m_RsnCommon.MapCtrl1;

            // 描画順始
            objMapCtrl.SetULayerDrawOrder(LayerNo, 11);
        }

        /// <summary>
        /// 図形分割処理
        /// </summary>
        /// <param name="amLine"></param>
        /// <param name="amsPoly"></param>
        /// <returns></returns>
        private int SepareteItem(ActiveMap.Map.MapObject.CAMObject amLine, ActiveMap.Map.MapObject.CAMObjects amsPoly, out ActiveMap.Map.MapObject.CAMObjects amsRtn)
        {
            ActiveMap.Map.MapObject.CVerticesList vtsRtns = null;
            int nRtn = 0;
            ActiveMap.Map.MapObject.CAMObject amRtn = null;
            // The result collection is created before the checks, so the caller receives a
            // non-null collection even when -1 is returned.
            amsRtn = new ActiveMap.Map.MapObject.CAMObjects();

            // Anything that is not a line with a user-layer object is rejected.
            if (amLine == null || amLine.ULayerObject == null || amLine.Type != ActiveMap.Map.MapObject.FigureType.Line)
            {
                return -1;
            }

            // Each kept piece is cut independently, so a line crossing two pieces can split both
            // in one pass.
            foreach (ActiveMap.Map.MapObject.CAMObject amPoly in amsPoly)
            {
                // 図形分割
                nRtn = ActiveMap.Map.MapFigure.CCalculation.Separate(amLine, amPoly, ref vtsRtns);

                // 分割性の場合
                if (nRtn == 0)
                {
                    // A zero result from Separate means the line cut this piece; vtsRtns then
                    // holds one vertex list per resulting piece.
                    foreach (ActiveMap.Map.MapObject.CVertices vtsRtn in vtsRtns)
                    {
                        // 分割地ポリゴンセット
                        amRtn = CreateSepPoly(vtsRtn);

                        ActiveMap.Map.MapObject.CUPoly amPolyUW = amPoly.ULayerObject as ActiveMap.Map.MapObject.CUPoly;
                        ActiveMap.Map.MapObject.CUPoly amRtnUW = amRtn.ULayerObject as ActiveMap.Map.MapObject.CUPoly;
                        // Each inner vertex list of the original piece that AreaSearchPoly matches
                        // against the new outline is attached to the new piece, and the list is
                        // created on the first match.
                        if (amPolyUW != null && amRtnUW != null && amPolyUW.InVerticesList != null)
                        {
                            foreach (ActiveMap.Map.MapObject.CVertices vtsInPoly in amPolyUW.InVerticesList)
                            {
                                if (ActiveMap.Map.MapFigure.CMapSearch.AreaSearchPoly(vtsInPoly, vtsRtn, false, true))
                                {
                                    if (amRtnUW.InVerticesList == null)
                                    {
                                        amRtnUW.InVerticesList = new ActiveMap.Map.MapObject.CVerticesList();
                                    }
                                    amRtnUW.InVerticesList.Add(vtsInPoly);
                                }
                            }
                        }

                        // The piece is added to the result before it is checked, so after a failed
                        // check the returned collection already contains it.
                        amsRtn.Add(amRtn);

                        // チェック
                        if (ActiveMap.Map.MapObject.CULayCommon.CheckFigure(amRtnUW as ActiveMap.Map.MapObject.CULayerObject) != ActiveMap.Map.MapObject.CheckFigureResult.OK)
                        {
                            // One invalid piece stops the whole split immediately with -1.
                            return -1;
                        }
                        else
                        {
                            // Valid pieces are added to the map control as they are produced.
                            m_RsnCommon.MapCtrl1.AddItem(amRtn, false);
                        }
                    }
                }
                else
                {
                    // 分割しなかった図形をそのままセット
                    amsRtn.Add(amPoly);
                }
            }
            nRtn = 0;
            // A successful split must grow the collection: one piece cut into two gives 2 > 1 and
            // returns 0, while a line that misses every piece leaves the count equal and yields
            // -1.
            if (amsRtn.Count <= amsPoly.Count)
            {
                nRtn = -1;
            }
            return nRtn;
        }

        /// <summary>
        /// 分割地ポリゴン作成
        /// </summary>
        /// <param name="vts"></param>
        /// <returns></returns>
        private ActiveMap.Map.MapObject.CAMObject CreateSepPoly(ActiveMap.Map.MapObject.CVertices vts)
        {
            ActiveMap.Map.MapObject.CAMObject amRtn = new ActiveMap.Map.MapObject.CAMObject();
            ActiveMap.Map.MapObject.CUPoly uPoly = new ActiveMap.Map.MapObject.CUPoly();

            // The SepPoly type and TEMP_LAYER mark the piece as a temporary working shape, drawn
            // with a black outline of width 3 and a clear fill.
            amRtn.Type = ActiveMap.Map.MapObject.FigureType.SepPoly;
            uPoly.LayerNo = TEMP_LAYER;
            uPoly.Vertices = vts;
            uPoly.BorderWidth = 3;
            uPoly.BorderColor = Color.Black;
            uPoly.BorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.SolidLine;
            uPoly.FillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Clear;

            amRtn.ULayerObject = uPoly;

            return amRtn;
        }
        #endregion

        #region 図形分割

        /// <summary>
        /// 分割確定・図形入力
        /// </summary>
        private void SeparateFigure()
        {
            ActiveMap.Map.MapObject.MapCtrl mapCtrl = m_RsnCommon.MapCtrl1;
            ActiveMap.Map.MapObject.CAMObject amPoly = null;
            System.Collections.ArrayList jkos = new System.Collections.ArrayList();
            CJkoData data = null;
            CJkoData Rdata = null;
            ActiveMap.Map.MapObject.CAMObjects amMoji = new ActiveMap.Map.MapObject.CAMObjects();
            ActiveMap.Map.MapObject.CAMObject amElement = null;
            string strRij = " ";

            // Committing needs at least two pieces, a selected figure and the Rij data kind;
            // otherwise the temporary layer is dropped and editing restarts without touching
            // stored data.
            if (m_KeepItems.Count < 2 || m_KeepItem == null || m_EditData.Type != DataKind.Rij)
            {
                mapCtrl.DeleteEditULayer(TEMP_LAYER);
                EditStart();
                return;
            }

            // The update flag is raised before the confirmation dialog, so it is set even when the
            // user declines.
            CRsnCommon.UpdateFigure = true;
            DialogResult dlgRtn = MessageBox.Show("分割処理を実行します。よろしいですか？", "路線価等情報公開システムVer4.00", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlgRtn == DialogResult.No)
            {
                mapCtrl.DeleteEditULayer(TEMP_LAYER);
                EditStart();
                return;
            }

            System.Collections.ArrayList arJkoNo = new System.Collections.ArrayList();
            System.Collections.ArrayList arRosenNo = new System.Collections.ArrayList();

            // The road-name text of the selected figure, if present, becomes strRij and seeds the
            // list passed to the attribute dialog; without it, strRij stays a single space.
            amPoly = GetSubItem(m_SelectItem, ActiveMap.Map.MapObject.FigureType.MojiLine);
            if (amPoly != null)
            {
                ActiveMap.Map.MapObject.CUText amText = amPoly.ULayerObject as ActiveMap.Map.MapObject.CUText;
                if (amText != null)
                {
                    arRosenNo.Add(amText.Text);
                    strRij = amText.Text;
                }
            }

            // CAMObjects is indexed from 1 here, so i runs from 1 to Count; each piece is
            // highlighted in turn and its attributes are asked for before any stored figure is
            // changed, so a cancel at any piece just restarts.
            for (int i = 1; i <= m_KeepItems.Count; i++)
            {
                amPoly = m_KeepItems[i];

                data = new CJkoData(m_EditFigure);
                data.SetDef();

                // 色塗り
                mapCtrl.ClearFillItemAll();
                amPoly.FillStyle = MARK_FILLSTYLE;
                amPoly.FillColor = MARK_COLOR;
                mapCtrl.FillItem(amPoly);
                mapCtrl.InvalidateCtrl();
                // The numbers entered for earlier pieces are passed along in arJkoNo.
                dlgRtn = InputRijAttr(data, arJkoNo, arRosenNo);
                if (dlgRtn == DialogResult.Cancel)
                {
                    mapCtrl.DeleteEditULayer(TEMP_LAYER);
                    EditStart();
                    return;
                }
                arJkoNo.Add(data.Num);
                // jkos stays aligned with the pieces: entry i - 1 holds the data for piece i.
                jkos.Add(data);
            }

            m_RsnCommon.SetMainText("分割処理実行中");

            // Redraw is suspended for the batch of changes and must be re-enabled on every exit,
            // which both the null-group path and the finally block do.
            mapCtrl.NotInvalidate = true;
            ActiveMap.Map.MapObject.CUGroup amGrp = m_KeepItem.ULayerObject as ActiveMap.Map.MapObject.CUGroup;
            // The selected figure must be a group; otherwise nothing is changed.
            if (amGrp == null)
            {
                mapCtrl.DeleteEditULayer(TEMP_LAYER);
                m_RsnCommon.SetMainText("");
                mapCtrl.NotInvalidate = false;
                EditStart();
                return;
            }
            try
            {
                // Both objects are built for the edited city code and road name, and they are
                // passed to UpdateAttr for each new or updated figure.
                CRsnData attrRData = new CRsnData(m_EditFigure);
                attrRData.SetRijNull(m_RsnCommon.EditCityCode, strRij);
                CHjnData attrHData = new CHjnData(m_EditFigure);
                attrHData.SetRijNull(m_RsnCommon.EditCityCode, strRij);

                for (int i = 1; i <= m_KeepItems.Count; i++)
                {
                    amPoly = m_KeepItems[i];

                    // 路線価入力内容取得
                    data = jkos[i - 1] as CJkoData;

                    // 図形を追加
                    SetAddRijPoly(amPoly.ULayerObject, data);
                    // Each piece gets its entered data on its user-layer object and is added to
                    // the map together with a text object built from the same data.
                    mapCtrl.AddItem(amPoly, true);
                    ActiveMap.Map.MapObject.CAMObject amNew = CreateText(amPoly, data, false);
                    mapCtrl.AddItem(amNew, true);

                    // When the original group holds more than two objects and a piece keeps the
                    // original road name, that piece's polygon and text are merged into the
                    // existing group later instead of forming a new group; Rdata records the data,
                    // so if several pieces match, the last one wins.
                    if (amGrp.ULayerObjects.Count > 2 && data.Num == strRij)
                    {
                        amMoji.Add(GetItem(amPoly));
                        amMoji.Add(GetItem(amNew));
                        Rdata = data;
                    }
                    else
                    {
                        // Other pieces become a new group, whose link code ties the inserted
                        // record to the figure before the attributes are updated.
                        amElement = CreateGroup(amPoly, amNew);
                        data.LinkCode = amElement.LinkCode;
                        data.Insert();
                        //属性更新
                        UpdateAttr(amElement, data, attrRData);
                        UpdateAttr(amElement, data, attrHData);
                    }
                }

                // A group with at most two objects is replaced completely: the original figure and
                // its attributes are deleted.
                if (amGrp.ULayerObjects.Count <= 2)
                {
                    // 図形削除
                    DeleteAttr(m_KeepItem, m_EditData, false);
                    DeleteItem(m_KeepItem);
                }
                else
                {
                    // Removals are collected first and applied after the scan, so the group is not
                    // changed while it is being indexed.
                    ActiveMap.Map.MapObject.CAMObjects amDels = new ActiveMap.Map.MapObject.CAMObjects();

                    ActiveMap.Map.MapObject.CAMObject amText = null;
                    for (int i = 1; i <= amGrp.ULayerObjects.Count; i++)
                    {
                        amText = amGrp.ULayerObjects[i];

                        // The split polygon itself is removed, along with every road-name text
                        // whose bounding rectangle, taken as a four-vertex polygon, AreaSearchPoly
                        // matches against the split polygon.
                        if (amText.LinkCode == m_SepItem.LinkCode)
                        {
                            amDels.Add(amText);
                        }
                        else if (amText.Type == ActiveMap.Map.MapObject.FigureType.MojiLine)
                        {
                            ActiveMap.Map.MapObject.CVertices vts = new ActiveMap.Map.MapObject.CVertices();
                            vts.Add(amText.Rect.Left, amText.Rect.Top);
                            vts.Add(amText.Rect.Right, amText.Rect.Top);
                            vts.Add(amText.Rect.Right, amText.Rect.Bottom);
                            vts.Add(amText.Rect.Left, amText.Rect.Bottom);

                            if (ActiveMap.Map.MapFigure.CMapSearch.AreaSearchPoly(m_SepItem.Vertices, vts, false, true))
                            {
                                amDels.Add(amText);
                            }
                        }
                    }

                    foreach (ActiveMap.Map.MapObject.CAMObject amDel in amDels)
                    {
                        amGrp.ULayerObjects.Remove(amDel);
                    }

                    // The remaining members take over the data of the piece that kept the road
                    // name.
                    if (Rdata != null)
                    {
                        foreach (ActiveMap.Map.MapObject.CAMObject amWk in amGrp.ULayerObjects)
                        {
                            SetAddRijPoly(amWk.ULayerObject, Rdata);
                        }
                    }

                    foreach (ActiveMap.Map.MapObject.CAMObject amWk in amMoji)
                    {
                        amGrp.ULayerObjects.Add(amWk);
                    }

                    // The group is updated on the map before the removed members are deleted by
                    // link code.
                    mapCtrl.UpdateItem(m_KeepItem, true);
                    foreach (ActiveMap.Map.MapObject.CAMObject amDel in amDels)
                    {
                        mapCtrl.DeleteItem(amDel.LinkCode);
                    }

                    // With a matching piece, its record is bound to the existing group's link code
                    // and updated; otherwise the data of the last piece handled in the loop is
                    // bound to the group and reloaded with GetData.
                    if (Rdata != null)
                    {
                        Rdata.LinkCode = m_KeepItem.LinkCode;
                        Rdata.Update();
                    }
                    else
                    {
                        Rdata = data;
                        Rdata.LinkCode = m_KeepItem.LinkCode;
                        Rdata.GetData();
                    }

                    // 属性更新
                    UpdateAttr(m_KeepItem, Rdata, attrRData);
                    UpdateAttr(m_KeepItem, Rdata, attrHData);

                }

                // DelFactorByRij runs for the original road name after all figures are rewritten.
                m_RsnCommon.DelFactorByRij(strRij);
            }
            finally
            {
                // Cleanup runs even if a step throws: the temporary layer is removed, the status
                // text is cleared and redraw is re-enabled.
                mapCtrl.DeleteEditULayer(TEMP_LAYER);
                m_RsnCommon.SetMainText("");
                mapCtrl.NotInvalidate = false;
            }

            // Restarting the edit clears m_KeepItems for the next split.
            EditStart();
        }

        #endregion
    }

}
