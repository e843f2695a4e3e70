using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapFigure;

namespace Rsn
{
    /// <summary>
    /// 地価コードとフォーマットの関連付けを管理するクラス
    /// </summary>
    public class CKakakuList
    {
        string m_Kakaku;
        int m_Code;


        /// <summary>
        /// CKakakuListクラスのコンストラクタ
        /// </summary>
        public CKakakuList()
        {
        }

        /// <summary>
        /// 地価
        /// </summary>
        public string Kakaku
        {
            get { return m_Kakaku; }
            set { m_Kakaku = value; }
        }

        /// <summary>
        /// 地価コード
        /// </summary>
        public int Code
        {
            get { return m_Code; }
            set { m_Code = value; }
        }
    }

    /// <summary>
    /// 地価公示データ用文字設定クラス
    /// </summary>
    public class CFontStyle
    {
        string m_FontName;
        int m_FontSize;
        Color m_ForeColor = Color.Black;
        /// <summary>
        /// CFontStyleクラスのコンストラクタ
        /// </summary>
        public CFontStyle()
        {
        }
        /// <summary>
        /// フォント名
        /// </summary>
        public string FontName
        {
            get { return m_FontName; }
            set { m_FontName = value; }
        }
        /// <summary>
        /// フォントサイズ
        /// </summary>
        public int FontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }
        /// <summary>
        /// フォントカラー
        /// </summary>
        public Color ForeColor
        {
            get { return m_ForeColor; }
            set { m_ForeColor = value; }
        }
        /// <summary>
        /// ,で連結された文字列をフォント情報に分解する
        /// </summary>
        /// <param name="strFont">
        /// ,で連結された文字列
        /// </param>
        public void SepFontString(string strFont)
        {
            // A null string or one with fewer than three comma-separated fields leaves the current
            // name, size and colour unchanged. Any fields after the third are ignored.
            if (strFont == null)
            {
                return;
            }
            string[] strArray = strFont.Split(',');
            if (strArray.Length < 3)
            {
                return;
            }
            m_FontName = strArray[0];
            // int.Parse throws FormatException on a non-numeric size or colour field, and the name
            // may already have been overwritten by then.
            m_FontSize = int.Parse(strArray[1]);
            // The third field is a Win32 COLORREF value (0x00BBGGRR), not an ARGB value, so
            // ",9,255" gives red and ",9,16711680" gives blue.
            m_ForeColor = ColorTranslator.FromWin32(int.Parse(strArray[2]));
        }
        /// <summary>
        /// フォント名/フォントサイズ/フォントカラーを文字列にして返す
        /// </summary>
        /// <returns>
        /// 文字列
        /// </returns>
        public string CombFontString()
        {
            // Writes the same name,size,COLORREF layout that SepFontString reads, so the two
            // methods round-trip. For example, size 9 with Color.Red becomes "<name>,9,255". Any
            // alpha in the colour is lost.
            string strFont = m_FontName + "," + m_FontSize.ToString() + "," + ColorTranslator.ToWin32(m_ForeColor).ToString();
            return strFont;
        }
    }

#if !RSNVIEW
    /// <summary>
    /// 位置データ（点）編集用クラス
    /// </summary>
    public class CEditMovePoint : CEditCommon
    {
        /// <summary>
        /// 全体移動中か否かを表す
        /// </summary>
        private bool m_bMoveAll;
        /// <summary>
        /// CEditMovePointクラスのコンストラクタ
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="EditFigure"></param>
        /// <param name="EditData"></param>
        public CEditMovePoint(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData)
            : base(mode, EditFigure, EditData)
        {
            m_bMoveAll = false;

        }
        /// <summary>
        /// MouseUpイベント（左ボタン）を処理する
        /// </summary>
        /// <param name="vtMap">マップ座標</param>
        /// <returns>0:完了 1:再Accept -1:エラー</returns>
        public override int MouseUpProcL(IVertex vtMap)
        {
            int iReturn = 0;
            IVertex vtPoint = null;
            // While a step is running (m_bDoing), further clicks are ignored. The exception is a
            // whole-group move, which must keep taking clicks to pick the target vertex.
            if (m_bDoing && !m_bMoveAll)
            {
                return iReturn;
            }
            // The base handling is skipped during a whole-group move so that it cannot take over
            // clicks meant for vertex selection.
            if (!m_bMoveAll)
            {
                iReturn = base.MouseUpProcL(vtMap);
                if (iReturn < 0)
                {
                    return iReturn;
                }
                // A return of 1 from the base means the base finished an edit. Pending item
                // updates are pushed to the map first, and then editing restarts in Search mode.
                if (iReturn == 1)
                {
                    if (m_UpdateItems.Count > 0)
                    {
                        m_RsnCommon.MapCtrl1.UpdateItem(m_UpdateItems);
                    }
                    EditStart();
                    return 0;
                }
            }
            switch (m_ActionMode)
            {
                case EditActionMode.Search:
                    SearchFigure();
                    break;
                case EditActionMode.SelectEditPoint:
                    CertifyFigure();
                    break;
                case EditActionMode.Certify:
                    EditFigure();
                    break;
                case EditActionMode.MovePoint:
                    EditStart();
                    break;
                case EditActionMode.SelectPoint:
                    // SelectPoint is only handled here during a whole-group move. Otherwise the
                    // click is dropped.
                    if (m_bMoveAll)
                    {
                        vtPoint = SelectPointMoveAll(true);
                        if (vtPoint != null)
                        {
                            m_ActionMode = EditActionMode.Edit;
                            EditPointAll(vtPoint);
                            if (m_UpdateItems.Count > 0)
                            {
                                m_RsnCommon.MapCtrl1.UpdateItem(m_UpdateItems);
                            }
                            EditStart();
                        }
                    }
                    break;
                case EditActionMode.MoveAllPoint:
                    // When no vertex near the click can be snapped to, the group moves to the raw
                    // click position instead.
                    if (!SearchMovePoint(vtMap))
                    {
                        m_ActionMode = EditActionMode.Edit;
                        EditPointAll(vtMap);
                        EditStart();
                    }
                    break;
                case EditActionMode.CertifyPoint:
                case EditActionMode.CertifyAddLine:
                case EditActionMode.Edit:
                    break;
            }
            return 0;
        }
        /// <summary>
        /// MouseUpイベント（右ボタン）を処理する
        /// </summary>
        /// <returns>0:完了 1:再Accept -1:エラー</returns>
        public override int MouseUpProcR()
        {
            int iReturn = 0;
            IVertex vtPoint = null;
            // Uses the same re-entrance rule as the left button.
            if (m_bDoing && !m_bMoveAll)
            {
                return iReturn;
            }
            if (!m_bMoveAll)
            {
                iReturn = base.MouseUpProcR();
                if (iReturn < 0)
                {
                    return iReturn;
                }
                if (iReturn == 1)
                {
                    EditStart();
                    return 0;
                }
            }
            switch (m_ActionMode)
            {
                case EditActionMode.Search:
                    EditEnd();
                    break;
                case EditActionMode.Certify:
                    EditStart();
                    break;
                case EditActionMode.SelectEditPoint:
                    // A right click while choosing steps to the next candidate figure and does not
                    // confirm it.
                    SelectFigurePoint();
                    break;
                case EditActionMode.SelectPoint:
                    if (m_bMoveAll)
                    {
                        // A right click cycles to the next candidate vertex. Once the candidates
                        // run out, SelectPointMoveAll returns the original click point.
                        vtPoint = SelectPointMoveAll(false);
                        if (vtPoint != null)
                        {
                            m_ActionMode = EditActionMode.Edit;
                            EditPointAll(vtPoint);
                            EditStart();
                        }
                    }
                    break;
                case EditActionMode.MovePoint:
                case EditActionMode.MoveAllPoint:
                    EditStart();
                    break;
                case EditActionMode.CertifyPoint:
                case EditActionMode.CertifyAddLine:
                case EditActionMode.Edit:
                    break;
            }
            return 0;
        }
        /// <summary>
        /// MapCtrl1_Paint
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void MapCtrl1_Paint(object sender, PaintEventArgs e)
        {
            // The base paints first so that the whole-group move overlay is drawn on top of it.
            base.MapCtrl1_Paint(sender, e);
            switch (m_ActionMode)
            {
                case EditActionMode.MoveAllPoint:
                    DrawMoveAllPoint(e.Graphics);
                    break;
            }
        }
        /// <summary>
        /// 編集開始
        /// </summary>
        public override void EditStart()
        {
            MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
            // Every restart puts the tool back in Search mode and clears both m_bMoveAll and
            // m_bDoing. Any unfinished selection is therefore dropped.
            m_ActionMode = EditActionMode.Search;
            SetMouseRect(true);
            base.EditStart();
            switch (m_EditData.Type)
            {
                case DataKind.Rsn:
                case DataKind.Rij:
                    SetDrawPoint(m_EditLayer, DrawPointMode.Line);
                    break;
            }

            SetColorLight();
            m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, m_EditData.Type, m_EditLayer, true);//被っているデータをグレーにするために必要
            // Tika data also greys the Kouji layer on m_EditLayer2, because both layers can
            // overlap the edited data.
            if (m_EditData.Type == DataKind.Tika)
            {
                m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, DataKind.Kouji, m_EditLayer2, true);//被っているデータをグレーにするために必要
            }
            m_bMoveAll = false;
            m_bDoing = false;
            MapCtrl1.ResumeEditULayer();
            MapCtrl1.InvalidateCtrl();
        }
        private void SearchFigure()
        {
            MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
            CAMObjects amSelect = null;
            CMapIntList MapClients = null;

            // m_bDoing blocks mouse-up handling during the search. It must be cleared on every
            // exit path, including the "not found" path.
            m_bDoing = true;
            MapClients = new CMapIntList();
            MapClients.Add(MapCtrl1.DefaultMapClientID);
            amSelect = SearchFigure(MapClients, false);
            CVertices box = GetMouseMapRect();
            ArrayList itemList = null;
            itemList = GetResultItemPoint(amSelect, box, true);
            if (itemList.Count < 1)
            {
                MessageBox.Show("点が見つかりません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                m_bDoing = false;
                return;
            }
            m_SelectItems = itemList;
            // SelectFigurePoint increments the index before it uses it. Rij starts at -2 so the
            // first step lands on -1, which shows the prompt to choose between moving the whole
            // group and choosing a single point. Other types start at -1 and go straight to figure
            // 0.
            if (m_EditData.Type == DataKind.Rij)
            {
                m_SelectIndex = -2;
            }
            else
            {
                m_SelectIndex = -1;
            }
            SelectFigurePoint();
            m_bDoing = false;
            return;
        }
        private void CertifyFigure()
        {
            MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
            m_ActionMode = EditActionMode.Certify;
            m_bDoing = true;
            // A negative index means the user chose to move the whole group rather than a single
            // figure's point.
            if (m_SelectIndex < 0)
            {
                m_ActionMode = EditActionMode.MoveAllPoint;
                m_bMoveAll = true;
            }
            else
            {
                MovePoint();
            }
            m_RsnCommon.SetMainText(GetMsgText());

            MapCtrl1.InvalidateCtrl();
            m_bDoing = false;
            return;
        }
        private void EditFigure()
        {
            MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
            IRect uRect = null;

            m_EditData.GetFigureType();

            SetMouseRect(false);
            // The undo data and item are recorded before DeleteItem runs, so the removed item can
            // be restored.
            m_EditFigure.UndoData = m_EditData;
            m_EditFigure.UndoItem = m_SelectItem;
            // Repainting is suppressed while the item is deleted and turned back on before the
            // attributes are removed.
            MapCtrl1.NotInvalidate = true;
            MapCtrl1.MousePointer = Cursors.WaitCursor;
            uRect = DeleteItem(m_SelectItem);
            MapCtrl1.NotInvalidate = false;
            DeleteAttr(m_SelectItem, m_EditData, true);
            EditStart();
        }
        private void SelectFigurePoint()
        {
            MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
            string strText = null;
            int iTotal = 0;
            CSelectPoint each;

            if (m_SelectItems == null)
            {
                return;
            }
            // The index advances on every call. Stepping past the last candidate ends the
            // selection and restarts editing.
            m_SelectIndex++;
            iTotal = CSelectPoint.GetTotalCount(m_SelectItems);
            if (m_SelectIndex >= iTotal)
            {
                EditStart();
                return;
            }
            // With only one candidate there is nothing to choose, so that point is moved directly.
            if (iTotal == 1)
            {
                m_SelectIndex = 0;
                MovePoint();
                return;
            }
            m_ActionMode = EditActionMode.SelectEditPoint;
            if (m_SelectIndex < 0)
            {
                strText = "指定した範囲に点が" + iTotal.ToString() + "点あります。移動方法を選択してください。左ｸﾘｯｸ:全体移動/右ｸﾘｯｸ:点を選択";
            }
            else
            {
                strText = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";
                // On the last candidate, the right-click label changes from "next" to "cancel",
                // because the next right click will exceed the total.
                if (m_SelectIndex < iTotal - 1)
                {
                    strText += "次の図形";
                }
                else
                {
                    strText += "ｷｬﾝｾﾙ";
                }
                m_EditFigure.SetULayerColorLight();
                each = CSelectPoint.GetEachPoint(m_SelectItems, m_SelectIndex);
                if (each == null)
                {
                    return;
                }
                MapCtrl1.ClearFillItemAll();
                // Index 1 of AMObjects and AMParents holds the highlighted object and its parent
                // figure.
                MapCtrl1.FillItem(each.AMObjects[1]);
                m_SelectItem = each.AMParents[1];
            }
            MapCtrl1.InvalidateCtrl();
            m_RsnCommon.SetMainText(strText);
        }
        /// <summary>
        /// SearchMovePoint
        /// </summary>
        /// <param name="vtMap"></param>
        /// <returns></returns>
        public bool SearchMovePoint(IVertex vtMap)
        {
            CVertices PolyPoints = null;
            CUPoly uPoly = null;
            CAMObject amPoint = null;
            CSelectPoint oldPoint = null;

            // Only Rij data supports snapping to vertices of neighbouring lines. For every other
            // type this returns false, and the caller moves the group to the raw click.
            m_bAddCancel = false;
            if (m_EditData.Type != DataKind.Rij)
            {
                return false;
            }
            m_SelectTraces.Clear();
            MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
            CAMObjects amSelect = SearchPolyMouse(m_EditLayer, vtMap, out PolyPoints);
            ArrayList itemList = GetResultItem(amSelect);
            if (itemList.Count < 1)
            {
                return false;
            }
            //編集図形と交わる線は除く
            ArrayList Del = new ArrayList();
            bool bFind = false;
            foreach (CSelectAM itm in itemList)
            {
                if (itm.Child == null)
                    continue;

                bFind = false;
                for (int i = 0; i < m_SelectItems.Count; i++)
                {
                    oldPoint = m_SelectItems[i] as CSelectPoint;
                    if (oldPoint == null)
                        continue;

                    for (int j = 0; j < oldPoint.AMObjects.Count; j++)
                    {
                        amPoint = oldPoint.AMObjects[j];
                        if (amPoint == null)
                            continue;

                        if (itm.Child.LinkCode == amPoint.LinkCode)
                        {
                            Del.Add(itm);
                            bFind = true;
                            break;
                        }
                    }
                    if (bFind == true)
                    {
                        break;
                    }
                }
            }
            foreach (CSelectAM itm in Del)
            {
                itemList.Remove(itm);
            }

            if (itemList.Count < 1)
            {
                return false;
            }
            foreach (CSelectAM csa in itemList)
            {
                if (csa.Child != null)
                {
                    uPoly = csa.Child.ULayerObject as CUPoly;
                    if (uPoly != null)
                    {
                        foreach (IVertex Ivt in uPoly.Vertices)
                        {
                            // Only vertices that fall inside the search polygon around the mouse
                            // become candidates. Each one is copied into a new CIVertex.
                            if (CMapSearch.SearchMapPoly(PolyPoints, Ivt, true, true, 1) == true)
                            {
                                CSelectPoint.SetSelectPoint(m_SelectTraces, (IVertex)new CIVertex(Ivt.X, Ivt.Y), csa.Child, csa.Parent);
                            }
                        }
                    }
                }
            }
            if (m_SelectTraces.Count < 1)
            {
                //交点も選択可能にする
                foreach (CSelectAM csa in itemList)
                {
                    GetCrossLinerPoint(csa, vtMap, PolyPoints, m_SelectTraces);
                }
            }
            if (m_SelectTraces.Count < 1)
            {
                return false;
            }

            //修正前の地点
            m_KeepEditPoint.X = vtMap.X;
            m_KeepEditPoint.Y = vtMap.Y;

            // Candidate cycling always starts at the first vertex found.
            m_SelectTraceIndex = 0;
            m_ActionMode = EditActionMode.SelectPoint;
            m_RsnCommon.SetMainText("頂点を選択して下さい。" + "左ｸﾘｯｸ：決定/右ｸﾘｯｸ：ｷｬﾝｾﾙ/Enter：入力完了");

            MapCtrl1.Invalidate();
            return true;
        }
        private IVertex SelectPointMoveAll(bool bLeft)
        {
            MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
            IVertex Ivtp = null;
            CSelectPoint SelectPoint = null;

            if (bLeft == true)
            {
                // A left click confirms the current candidate and returns to the mode saved in
                // m_BeforeActionMode. A candidate lying on a line is written back through
                // UpdatePoint before it is used.
                m_ActionMode = m_BeforeActionMode;
                // If the index is already past the list, this returns null and the caller does not
                // move anything.
                if (m_SelectTraceIndex < m_SelectTraces.Count)
                {
                    SelectPoint = m_SelectTraces[m_SelectTraceIndex] as CSelectPoint;
                    if (SelectPoint != null)
                    {
                        Ivtp = SelectPoint.vtPoint;
                        if (SelectPoint.bOnline == true)
                        {
                            UpdatePoint(SelectPoint);
                        }
                    }
                }
                m_RsnCommon.SetMainText(m_strText);
            }
            else
            {
                // Each right click advances one candidate. After the last one, the original click
                // point is returned.
                m_SelectTraceIndex++;
                //トレスを終える
                if (m_SelectTraceIndex >= m_SelectTraces.Count)
                {
                    m_ActionMode = m_BeforeActionMode;
                    Ivtp = m_KeepEditPoint;
                    m_RsnCommon.SetMainText(m_strText);
                }
                else
                {
                    MapCtrl1.Invalidate();
                }
            }
            return Ivtp;
        }
    }

    /// <summary>
    /// 地価公示彩色用情報を提供するクラス
    /// </summary>
    public class CColoringNoteInfo
    {
        const int iSplit = 10;
        private string m_Caption;						//タイトル
        private string[] m_NoteTexts = null;			//場所名	
        private string[] m_MaxMinNote = null;			//最大値/最小値	
        public string[] m_MetaNote = null;			//基準地
        public string[] m_SagakuNote = null;			//標準地
        private int[] m_Kakakus;						//地価
        private Color[] m_RsnPriceColors;		//地価公示の色
        private Color[] m_MaxMinColors;			//MAX/MINの色

        /// <summary>
        /// CColoringNoteInfoクラスのコンストラクタ
        /// </summary>
        public CColoringNoteInfo()
        {
        }


        /// <summary>
        /// 地価の配列
        /// </summary>
        public int[] KakakuNote
        {
            get { return m_Kakakus; }
            set { m_Kakakus = value; }
        }

        /// <summary>
        /// 指定した要素を返す
        /// </summary>
        public Color this[int idx]
        {
            // SetRsnPriceColors must be called first. Until then the array is null and every
            // access throws.
            get { return m_RsnPriceColors[idx]; }
        }
        /// <summary>
        /// RsnPriceColors配列を取得
        /// </summary>
        public Color[] DefaultColorArray
        {
            get { return m_RsnPriceColors; }
        }
        /// <summary>
        /// MAX,MINColor配列を取得
        /// </summary>
        public Color[] MaxMinColor
        {
            get { return m_MaxMinColors; }
        }
        /// <summary>
        /// 地価公示の色作成
        /// </summary>
        /// <param name="Alpha">アルファチャンネル[透明度]</param>
        public void SetRsnPriceColors(int Alpha)
        {
            // The array holds 20 entries. Only indices 0 to 11 are set here, and the rest keep the
            // default Color.Empty.
            m_RsnPriceColors = (Color[])Array.CreateInstance(typeof(Color), 20);

            // Index 0 is the highest price band, and higher indices cover lower prices. The same
            // Alpha is applied to every band.
            m_RsnPriceColors[0] = Color.FromArgb(Alpha, 255, 128, 128);	//70000〜
            m_RsnPriceColors[1] = Color.FromArgb(Alpha, 255, 128, 0);		//60000-70000
            m_RsnPriceColors[2] = Color.FromArgb(Alpha, 0, 255, 0);		//50000-60000
            m_RsnPriceColors[3] = Color.FromArgb(Alpha, 0, 128, 128);		//40000-50000
            m_RsnPriceColors[4] = Color.FromArgb(Alpha, 0, 64, 128);		//30000-40000
            m_RsnPriceColors[5] = Color.FromArgb(Alpha, 102, 0, 204);		//20000-30000
            m_RsnPriceColors[6] = Color.FromArgb(Alpha, 128, 0, 0);		//10000-20000
            m_RsnPriceColors[7] = Color.FromArgb(Alpha, 255, 0, 128);		//7000-10000
            m_RsnPriceColors[8] = Color.FromArgb(Alpha, 128, 128, 192);	//5000-7000
            m_RsnPriceColors[9] = Color.FromArgb(Alpha, 33, 142, 154);		//3000-5000
            m_RsnPriceColors[10] = Color.FromArgb(Alpha, 0, 128, 192);		//-3000
            // Index 11 has the same RGB value as index 10.
            m_RsnPriceColors[11] = Color.FromArgb(Alpha, 0, 128, 192);		//色
        }

        /// <summary>
        /// MAX,MIN色を取得
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public Color GetMaxMinColor(int idx)
        {
            // SetMaxMinColor must be called first. Only indices 0 and 1 are valid.
            return m_MaxMinColors[idx];
        }

        /// <summary>
        /// MAX,MINの色作成
        /// </summary>
        public void SetMaxMinColor()
        {
            m_MaxMinColors = (Color[])Array.CreateInstance(typeof(Color), 2);
            // Index 0 is the MAX colour and index 1 is the MIN colour.
            m_MaxMinColors[0] = Color.HotPink;
            m_MaxMinColors[1] = Color.SkyBlue;
        }
    }
#endif
}
