/*
 * Lets the user merge several polygons of the edit layer into one by clicking them in turn, then
 * stores the merged polygon as a new group with its text and attributes. Left clicks run
 * SearchFigure, which finds candidates under the mouse, then SelectFigure, which steps through
 * them, then CertifyFigure, which folds the chosen polygon into the running result through
 * CombineItem. A right click in Search mode runs CombineFigure, which asks for confirmation and
 * attributes, then trims or deletes the source groups and adds the new figure. m_KeepItem,
 * m_KeepItems and m_CombList carry the picks between clicks, and EditStart clears all three, so a
 * No or Cancel in either dialog throws away the picks made so far.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapFigure;

namespace Rsn
{
    /// <summary>
    /// 図形統合のクラスです。	2006.03.29
    /// </summary>
    public class CEditCombine : CEditCommon
    {
        /// <summary>
        /// Parent objects (usually groups) whose polygons were merged, keyed by LinkCode;
        /// CombineFigure later trims or deletes each of them.
        /// </summary>
        private IDictionary m_KeepItems;						//元のLinkCode格納
        /// <summary>
        /// Running merged figure. It stays null until the first pick, which becomes it unchanged,
        /// and each later pick is combined into it.
        /// </summary>
        private CAMObject m_KeepItem;								//統合した図形
        private CAMObject m_CombItem;								//統合準備終了図形
        /// <summary>
        /// Polygons already merged, keyed by LinkCode. SearchFigure uses it to hide them,
        /// CertifyFigure uses it to skip repeats, and CombineFigure uses it to split group members.
        /// </summary>
        private IDictionary m_CombList;						//統合準備終了図形格納
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CEditCombine(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData)
            : base(mode, EditFigure, EditData)
        {
            // Hashtable indexer returns null for a missing key, and the lookups in this class
            // depend on that.
            m_KeepItems = new Hashtable();
            m_CombList = new Hashtable();
        }
        /// <summary>
        /// 左ボタンアップ時の処理を行います。
        /// </summary>
        public override int MouseUpProcL(IVertex vtMap)
        {
            // In Certify mode a left click does nothing; a right click is needed to start over.
            switch (m_ActionMode)
            {
                case EditActionMode.Search:							// 図形を探す
                    SearchFigure();
                    break;
                case EditActionMode.Select:							// 図形を選択
                    CertifyFigure();
                    break;
                case EditActionMode.Certify:						// 図形を確定
                    break;
            }
            return 0;
        }
        /// <summary>
        /// 右ボタンアップ時の処理を行います。
        /// </summary>
        public override int MouseUpProcR()
        {
            // A right click in Search mode finishes the merge, in Select modes moves to the next
            // candidate, and in Certify mode restarts.
            switch (m_ActionMode)
            {
                case EditActionMode.Search:
                    CombineFigure();
                    break;
                case EditActionMode.Certify:
                    EditStart();
                    break;
                case EditActionMode.SearchNoCancel:
                    break;
                case EditActionMode.Select: 
                case EditActionMode.SelectAdd:						
                    SelectFigure();
                    break;
            }
            return 0;
        }
        /// <summary>
        /// 編集の初期処理を行います。
        /// </summary>
        public override void EditStart()
        {
            MapCtrl MapCtrl1 = (MapCtrl)m_RsnCommon.MapCtrl1;
            m_ActionMode = EditActionMode.Search;
            // Dropping the merged figure and both tables here means any restart discards all
            // polygons picked so far.
            m_KeepItem = null;
            m_KeepItems.Clear();
            m_CombList.Clear();

            SetMouseRect(true);
            base.EditStart();							//確定表示のみ色付けを行う
            SetColorLight();
            m_EditFigure.SetULayerColorDefault(
                    m_RsnCommon.EditMapClientKey, m_EditData.Type, m_EditLayer, false);
            //-- 点のレイヤ
            if (m_EditData.Type == DataKind.Tika)
            {
                // For Tika data the point layer (m_EditLayer2, shown as Kouji) also gets its
                // default colour, as well as the edit layer.
                m_EditFigure.SetULayerColorDefault(
                    m_RsnCommon.EditMapClientKey, DataKind.Kouji, m_EditLayer2, false);
            }

            MapCtrl1.InvalidateCtrl();
        }
        /// <summary>
        /// 図形を探す
        /// </summary>
        private void SearchFigure()
        {
            MapCtrl MapCtrl1 = (MapCtrl)m_RsnCommon.MapCtrl1;
            CAMObjects SearchItems = null;	// 検索するアイテム	2006.03.29

            //検索時 Window分修正 2007/10/16
            CMapIntList mapClientids = new CMapIntList();
            // Only the default map client is searched.
            mapClientids.Add(MapCtrl1.DefaultMapClientID);
            SearchItems = SearchFigure(mapClientids, false);

            // 編集図形を処理し、重複図形を削除
            ArrayList SelectItems = null;	// 表示するアイテム	2006.03.29
            SelectItems = GetResultItemGroup(SearchItems);

            ArrayList RtnItems = new ArrayList();
            foreach(CSelectAM SelItem in SelectItems)
            {
                // Candidates whose polygon is already in m_CombList are dropped so a merged
                // polygon can't be picked twice; items with no child are kept.
                if(SelItem.Child == null || m_CombList[SelItem.Child.LinkCode] == null)
                {
                    RtnItems.Add(SelItem);
                }
            }
            SelectItems = RtnItems;

            if(SelectItems.Count < 1)
            {
                MessageBox.Show("図形が見つかりません。",
                    "シミュレーションプログラム",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The index is not reset here; SelectFigure raises it before reading, so it counts on
            // the index already sitting at -1.
            m_SelectItems = SelectItems;
            SelectFigure();
        }
        /// <summary>
        /// 図形を選択
        /// </summary>
        private void SelectFigure()
        {
            if(m_SelectItems == null)
            {
                return;
            }
            MapCtrl MapCtrl1 = (MapCtrl)m_RsnCommon.MapCtrl1;
            string strMessageBar = null;

            //-- 編集中の図形を取得 2007/10/20 --
            CSelectAM SelItem = null;

            // 次を探す
            m_SelectIndex ++;
            // Clears the highlight of the previous candidate before the index moves on.
            MapCtrl1.ClearFillItem(m_SelectItemSub);
            // 画面中の図形なし
            if(m_SelectIndex >= m_SelectItems.Count)
            {
                // Stepping past the last candidate resets the whole edit, picks included, as well
                // as the selection.
                EditStart();
                return;
            }
            SelItem = m_SelectItems[m_SelectIndex] as CSelectAM;
            m_SelectItem = SelItem.Parent;
            m_SelectItemSub = SelItem.Child;
            
            // 表示
            MapCtrl1.FillItem(m_SelectItemSub);
            m_EditFigure.SetULayerColorLight();
            // With a single candidate there is nothing to choose between, so it is confirmed at
            // once with no further click.
            if(m_SelectItems.Count == 1)
            {
                CertifyFigure();
                return;
            }

            m_ActionMode = EditActionMode.Select;
            MapCtrl1.InvalidateCtrl();

            strMessageBar = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";
            // Example: with 3 candidates, indexes 0 and 1 show "next figure" and index 2 shows
            // "cancel", because one more right click runs past the end and restarts.
            if(m_SelectIndex < m_SelectItems.Count - 1)
            {
                strMessageBar += "次の図形";
            }
            else
            {
                strMessageBar += "ｷｬﾝｾﾙ";
            }
            m_RsnCommon.SetMainText(strMessageBar);
        }
        /// <summary>
        /// 図形を確定
        /// </summary>
        private void CertifyFigure()
        {
            if (m_SelectItem == null)
            {
                return;
            }
            MapCtrl MapCtrl1 = (MapCtrl)m_RsnCommon.MapCtrl1;
            CAMObject SelectItemSub = null;						//選択図形ポリゴン	//2006.03.31
            // The mode is set before the null check below, so if no polygon is found the editor
            // stays in Certify mode until a right click restarts it.
            m_ActionMode = EditActionMode.Certify;
            // 編集図形のポリゴンを探す
            SelectItemSub = GetSubItemResult(m_SelectItem, m_EditData.GetFigureType());
            //-- このアイテムがなかったことがあった
            if (SelectItemSub == null)
            {
                return;
            }
            m_CombItem = SelectItemSub;
            SelectItemSub.FillColor = MARK_COLOR;
            SelectItemSub.FillStyle = MARK_FILLSTYLE;
            MapCtrl1.FillItem(SelectItemSub);
            // 他の図形を暗くする
            m_EditFigure.SetULayerColorDefault(
                    m_EditData.Type, m_EditLayer, false);

            // A polygon already in m_CombList is highlighted again but not merged a second time.
            bool IsCombed = m_CombList[SelectItemSub.LinkCode] != null;
            if(!IsCombed)
            {
                m_RsnCommon.SetMainText("図形を統合中…");
                MapCtrl1.Cursor = Cursors.WaitCursor;
                //-- 図形を合成する 0:正常
                int nRc = CombineItem(m_KeepItem, SelectItemSub, out m_KeepItem);
                MapCtrl1.Cursor = Cursors.Default;
                if (nRc != 0)
                {
                    MessageBox.Show("統合できませんでした。",
                        "シミュレーションプログラム",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    EditEnd();
                    return;
                }
                // Several polygons can come from the same parent group, so the parent is recorded
                // only once.
                if (m_KeepItems[m_SelectItem.LinkCode] == null)
                {
                    m_KeepItems.Add(m_SelectItem.LinkCode, m_SelectItem);
                }
                m_CombList.Add(SelectItemSub.LinkCode, SelectItemSub);
            }

            // Going back to Search mode lets the next left click pick another polygon, while a
            // right click ends the merge.
            m_ActionMode = EditActionMode.Search;
            m_SelectItem = null;
            m_SelectItemSub = null;
            m_SelectIndex = -1;
            m_RsnCommon.SetMainText(GetMsgText());
            MapCtrl1.InvalidateCtrl();
        }
        /// <summary>
        /// ある図形とある図形を結合させます。	2006.03.31
        /// </summary>
        /// <param name="am1">図形１</param>
        /// <param name="am2">図形２</param>
        /// <param name="amRtn">統合した図形</param>
        /// <returns>0:正常</returns>
        private int CombineItem(CAMObject am1, CAMObject am2, out CAMObject amRtn)
        {
            CVerticesList geoRtn = null;
            int nRc = 0;
            // amRtn is assigned before any early return, so the caller's out variable is always
            // replaced, even on failure.
            amRtn = new CAMObject();

            if((am2 == null) || (am2.ULayerObject == null))
            {
                return -1;
            }

            // 戻り値の作成
            CUPoly UPoly = new CUPoly();
            UPoly.LayerNo = m_EditLayer;
            amRtn.Type = am2.Type;
            amRtn.ULayerObject = UPoly;

            // First pick: the result takes the picked polygon's own layer object, and the new
            // CUPoly built above goes unused.
            if(am1 == null)
            {
                amRtn.ULayerObject = am2.ULayerObject;
                return 0;
            }

            nRc = ActiveMap.Map.MapFigure.CCalculation.Combine(am1, am2, false, ref geoRtn);
            if(nRc != 0)
            {
                return nRc;
            }
            if(geoRtn == null)
            {
                return nRc;
            }
            // Uses the ring at index 1 of the combine result as the outer boundary; with fewer
            // than 3 vertices it can't form a polygon, so the merge fails.
            if(geoRtn[1].Count < 3)
            {
                return -1;
            }
            // 図形を作る
            UPoly.Vertices = geoRtn[1];

            CUPoly UPolyBase = am1.ULayerObject as CUPoly;
            CUPoly UPolyNew = am2.ULayerObject as CUPoly;
            if((UPolyBase == null) || (UPolyNew == null))
            {
                return nRc;
            }
            // Hole lists are carried over only when at least one side has them. If both do, each
            // ring is copied into a new list; if one does, that list object is shared as it is.
            if(UPolyBase.InVerticesList != null || UPolyNew.InVerticesList != null)
            {
                if(UPolyBase.InVerticesList != null && UPolyNew.InVerticesList != null)
                {
                    UPoly.InVerticesList = new CVerticesList();
                    foreach(CVertices vertices in UPolyBase.InVerticesList)
                    {
                        UPoly.InVerticesList.Add(vertices.GetNewObject());
                    }
                    foreach(CVertices vertices in UPolyNew.InVerticesList)
                    {
                        UPoly.InVerticesList.Add(vertices.GetNewObject());
                    }
                }
                else if(UPolyBase.InVerticesList != null)
                {
                    UPoly.InVerticesList = UPolyBase.InVerticesList;
                }
                else if(UPolyNew.InVerticesList != null)
                {
                    UPoly.InVerticesList = UPolyNew.InVerticesList;
                }

                // The figure is checked only when holes were added, and a failed check turns the
                // result into -1.
                if(UPoly.CheckFigure() != 0)
                {
                    nRc = -1;
                }
            }

            return nRc;
        }
        /// <summary>
        /// 統合した図形を登録
        /// </summary>
        private void CombineFigure()
        {
            // Registering needs at least two merged polygons and Rij data; anything else ends the
            // edit without saving.
            if(m_CombList.Count < 2 || 
                m_KeepItem == null ||
                m_EditData.Type != DataKind.Rij)
            {
                EditEnd();
                return;
            }
            MapCtrl MapCtrl1 = (MapCtrl)m_RsnCommon.MapCtrl1;
            CJkoData EditData = m_EditData as CJkoData;
            string strQ = "選択された" + m_CombList.Count.ToString() + "個のポリゴンを統合しますか？";
            DialogResult dlgRet = MessageBox.Show(strQ,
                    "シミュレーションプログラム",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlgRet == DialogResult.No)
            {
                EditStart();
                return;
            }

            //-- 誤って理事番号が設定されるのを防ぐ 2007/10/24 --
            EditData.Clear();
            EditData.SetDef();

            //-- 理事データ属性編集でデータ番号がnullになっていた時のための 2007/10/23 --
            ArrayList arrGroupName = new ArrayList();
            // A group's text becomes a name candidate only when every polygon in that group was
            // merged. Example: group G1 with polygons A and B, where only A was merged, adds no
            // name, while G2 with only C merged adds its text.
            foreach (CAMObject item in m_KeepItems.Values)
            {
                bool bIsReserveName = true;
                CUGroup UGroup = item.ULayerObject as CUGroup;

                //-- 2007/10/31 --
                //-- 統合に含まれないポリゴンが1つでもあったら、
                //--   この理事図形は候補にしない
                if (UGroup != null)
                {
                    foreach (CAMObject amGroupItem in UGroup.ULayerObjects)
                    {
                        if (amGroupItem.Type == FigureType.ULayPoly &&
                            m_CombList[amGroupItem.LinkCode] == null)
                        {
                            bIsReserveName = false;
                            break; // foreach
                        }
                    }
                }
                if (UGroup != null && bIsReserveName)
                {
                    CAMObject am = GetSubItem(item, FigureType.ULayText);
                    if (am != null)
                    {
                        CUText UText = am.ULayerObject as CUText;
                        if (UText != null)
                        {
                            arrGroupName.Add(UText.Text);
                            // Only the first candidate met sets JkoNo; Hashtable value order is
                            // not defined, so which one that is may vary.
                            if (CMapFunc.FunIsNull(EditData.JkoNo))
                            {
                                //-- 理事名称として一番初めの名称を取ることにした。
                                EditData.JkoNo = UText.Text;
                            }
                        }
                    }
                }
            }


            // The dialog gets all candidate names, and Cancel discards the whole merge.
            dlgRet = InputRijAttr(m_EditData, null, arrGroupName);
            if (dlgRet == DialogResult.Cancel)
            {
                EditStart();
                return;
            }

            m_RsnCommon.SetMainText("図形を統合中…");

            // Redrawing is held off during the many updates below and turned back on at the end.
            MapCtrl1.NotInvalidate = true;

            //-- 2007/10/31 --
            //-- 作成
            CAMObjects am1 = new CAMObjects();  //--すべて統合された図形
            CAMObjects am2 = new CAMObjects();  //--削除する図形
            CAMObjects am3 = new CAMObjects();  //--変更した図形
            CAMObjects amDel = new CAMObjects();//--統合に含まれた図形
            

            CVertices Vts = new CVertices();
            //--
            foreach (CAMObject item in m_KeepItems.Values)
            {
                CUGroup UGroup = item.ULayerObject as CUGroup;
                if (UGroup != null)
                {
                    // The copy keeps the group's own settings but starts with no members; only
                    // polygon and text members are added back in.
                    CUGroup UGroupBase = new CUGroup();
                    UGroup.CopyTo(UGroupBase);
                    UGroupBase.ULayerObjects.Clear();
                    amDel.Clear();
                    foreach (CAMObject amGroupItem in UGroup.ULayerObjects)
                    {
                        if (amGroupItem.Type == FigureType.ULayPoly)
                        {
                            if (m_CombList[amGroupItem.LinkCode] == null)
                            {
                                //統合に含まれなかった図形
                                UGroupBase.ULayerObjects.Add(amGroupItem);
                            }
                            else
                            {
                                //統合に含まれた
                                amDel.Add(amGroupItem);
                            }
                        }
                    }
                    // Some polygons of the group were not merged, so the group is kept with those.
                    // In the G1 example, B stays, A is deleted, and the text stays unless its
                    // rectangle falls inside A.
                    if (UGroupBase.ULayerObjects.Count > 0)
                    {
                        //統合に含まれるオブジェクトを削除して１つ残る図形がある
                        foreach (CAMObject amGroupItem in UGroup.ULayerObjects)
                        {
                            if (amGroupItem.Type == FigureType.ULayText)
                            {
                                Vts.Clear();
                                amGroupItem.Rect.ToVertices(Vts);
                                
                                bool flg = false;
                                foreach (CAMObject amDelItem in amDel)
                                {
                                    // The text's bounding rectangle is tested against each merged
                                    // polygon; the first hit puts the text on the delete list.
                                    flg = CMapSearch.AreaSearchPoly(amDelItem.Vertices, Vts, false, true);
                                    if (flg)
                                    { 
                                        break; 
                                    }
                                }
                                if (flg)
                                {
                                    am2.Add(amGroupItem);
                                }
                                else
                                {
                                    UGroupBase.ULayerObjects.Add(amGroupItem);
                                }
                            }
                        }
                        foreach (CAMObject amDelItem in amDel)
                        {
                            am2.Add(amDelItem);
                        }
                        item.ULayerObject = UGroupBase;
                        am3.Add(item);
                    }
                    else
                    {
                        // すべて統合に含まれちゃってる場合
                        am1.Add(item);
                    }
                }
            }
            bool bIsToUL = MapCtrl1.ToULayDatabase;
            // Writing to the layer database is forced on for these updates and deletes, and the
            // old setting is put back in finally even if one of them throws.
            MapCtrl1.ToULayDatabase = true;
            try
            {
                foreach (CAMObject amItem in am3)
                {
                    MapCtrl1.UpdateItem(amItem, true);
                }
                foreach (CAMObject amItem in am2)
                {
                    //消し忘れがないように
                    MapCtrl1.DeleteItem(amItem.LinkCode);
                }
            }
            finally
            {
                MapCtrl1.ToULayDatabase = bIsToUL;
            }
            //--
            CJkoData DelData = new CJkoData(m_EditFigure);
            // Each attribute record is read by LinkCode before it is deleted, so DeleteAttr works
            // on that group's data.
            foreach (CAMObject item in am1)
            {
                // 属性の取得
                DelData.LinkCode = item.LinkCode;
                DelData.GetData();
                // 属性削除
                DeleteAttr(item, DelData, false);
                // 図形削除
                DeleteItem(item);
            }
            //-- レイヤを設定して 2007/10/31 --
            m_KeepItem.Type = FigureType.ULayPoly;
            // The merged polygon is set to ULayPoly and set up from the edit data before it is
            // added, so it lands on the right layer.
            SetAddRijPoly(m_KeepItem.ULayerObject, m_EditData);
            // 図形の登録
            MapCtrl1.AddItem(m_KeepItem, true);
            // 理事文字列の作成
            CAMObject AmText = CreateText(m_KeepItem, m_EditData, false);
            MapCtrl1.AddItem(AmText, true);
            // グループとして登録
            CAMObject AmGroup = CreateGroup(m_KeepItem, AmText);
            // The data record is keyed by the new group's LinkCode, so Insert and the attribute
            // updates below attach to the group and not to the bare polygon.
            m_EditData.LinkCode = AmGroup.LinkCode;
            m_EditData.Insert();

            // データ属性の編集
            CRsnData attrRsn = new CRsnData(m_EditFigure);
            UpdateAttr(AmGroup, m_EditData, attrRsn);
            CHjnData HjnData = new CHjnData(m_EditFigure);
            UpdateAttr(AmGroup, m_EditData, HjnData);         

            MapCtrl1.NotInvalidate = false;
            // Redrawing is turned back on before EditStart, so the restart's repaint shows the new
            // group.
            EditStart();
        }
    }
}
