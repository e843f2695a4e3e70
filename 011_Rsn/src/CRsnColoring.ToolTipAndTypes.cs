/*
 * Handles the map events of a coloring session: the user picks an area or a polygon, prices are
 * computed and colored over it, and hover tooltips then show each colored object's number and
 * price. The edit-result and select-item handlers each unhook themselves and the related mouse
 * handlers before acting, so each pick is handled once. Both handlers pass vertices and delegate
 * procedures to a coloring routine, and its boolean result decides whether the note is shown or
 * closed. Nested types add a sorted, duplicate-free integer list with set operators, vertex
 * wrappers ordered by Y and then X, and a console writer.
 */
using ActiveMap.Map.MapObject;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Rsn.UIForm;
namespace Rsn
{
    public partial class CRsnColoring : IDisposable, IDrawToolTip
    {
        /// <summary>
        /// Runs when the figure editor reports a picked figure and unhooks itself first, so one
        /// pick triggers one coloring pass. The figure must resolve to a city code and a non-empty
        /// attribute number before its bounding rectangle is colored.
        /// </summary>
        private void EditFigure_EditResultForJkoAreaColoring(object sender, EventArgs e)
        {
            m_RsnCommon.SetMode(OpMode.DoColoring);
            m_RsnCommon.EditFigure.EditResult -= new EventHandler(EditFigure_EditResultForJkoAreaColoring);
            CAMObject amObj = m_RsnCommon.EditFigure.ResultItem;
            // -1 is the not-found result; this path also ends coloring and restores the user layer
            // drawing, which the later early returns do not do.
            int iCityCode = GetCityCodeFromAMObject(amObj);
            if( iCityCode == -1)
            {
                MessageBox.Show("図形が見つかりません。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                m_RsnCommon.MainForm.EndColoring();
                m_RsnCommon.EditFigure.SetULayerDraw();
                return;
            }
            // The city code is recorded before the attribute checks, so it stays in
            // m_ViewCityCodes even when the next checks return early.
            m_ViewCityCodes.Add(iCityCode);
            m_strRijNo = GetRijNo(amObj);
            // The empty-string check runs before the null check. An empty result only shows a
            // message and leaves the map as it is, while a null result also closes the note,
            // clears all fills and restores the original colors.
            if( m_strRijNo == "")
            {
                MessageBox.Show("図形が見つかりません。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if( m_strRijNo == null)
            {
                MessageBox.Show("状況類似地域属性の取得に失敗しました。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                NoteClose();
                m_RsnCommon.MapCtrl1.ClearFillItemAll();
                m_RsnCommon.EditFigure.SetULayerColorDefault();
                m_RsnCommon.SetMapColorOriginal();
                return;
            }
            // The single figure is wrapped in a collection because Merge takes a collection; the
            // same collection is then handed to the process procedure as its only extra argument.
            CAMObjects ams = new CAMObjects();
            ams.Add(amObj);
            CIRect rect = Merge(ams, UFigureType.Polygon);
            // Local copies let the create procedure be swapped for this pass only, leaving the
            // fields used by other coloring paths unchanged.
            CreateRsnPricesProc createProc = m_CreaeRsnPricesProc;
            EnColorProc colorProc = m_EnColoringProc;
            EnColorProcessProc processProc = m_EnColorProcessProc;
            // The choice keys on the delegate's method name as a string, so renaming
            // EnColoringStick would silently skip this branch. In that mode prices are built by
            // CreateRsnPricesForRijTextLocation and max mode is switched off.
            if( colorProc.Method.Name == "EnColoringStick")
            {
                createProc = new CreateRsnPricesProc(CreateRsnPricesForRijTextLocation);
                if( m_bMaxMode)
                    m_bMaxMode = false;
            }
            // Turns the figure's bounding rectangle into corner vertices, which are the search
            // area handed to the process procedure.
            CVertices vertices = CMapFunc.RectToPt(rect);
            // True shows the note and continues below. False closes the note, detaches the
            // selection and mouse-down handlers, restores drag-move, calls DispRij(false) and
            // returns.
            if( processProc(vertices, createProc, colorProc, new object[] { ams }))
            {
                ShowNote();
            }
            else
            {
                NoteClose();
                m_RsnCommon.MapCtrl1.SelectItemResult -= new SelectItemResultEventHandler(MapCtrl1_SelectItemResult);
                ((Control)m_RsnCommon.MapCtrl1).MouseDown -= new MouseEventHandler(MapCtrl1_MouseDown);
                m_RsnCommon.MapCtrl1.DragMove = DragMoveMode.Move;
                DispRij(false);
                return;
            }
            // The success path detaches the same handlers as the failure path, then lightens the
            // user layer color and enables the related menu items.
            m_RsnCommon.MapCtrl1.SelectItemResult -= new SelectItemResultEventHandler(MapCtrl1_SelectItemResult);
            ((Control)m_RsnCommon.MapCtrl1).MouseDown -= new MouseEventHandler(MapCtrl1_MouseDown);
            m_RsnCommon.MapCtrl1.DragMove = DragMoveMode.Move;
            m_RsnCommon.EditFigure.SetULayerColorLight();
            m_RsnCommon.MainForm.SetMenuEnabledForColorlingSelectRij(true);
        }

        /// <summary>
        /// Handles a selection result once. It re-enables the menu, unhooks itself and the
        /// right-click handler, and clears the selection before inspecting e, so a cancelled or
        /// non-Select result still leaves the map released.
        /// </summary>
        private void MapCtrl1_SelectItemResult(object sender, SelectItemResultEventArgs e)
        {
            m_RsnCommon.MainForm.SetMenuEnabledForColorlingSelectRij(true);
            m_RsnCommon.MapCtrl1.SelectItemResult -= new SelectItemResultEventHandler(MapCtrl1_SelectItemResult);
            ((Control)m_RsnCommon.MapCtrl1).MouseDown -= new MouseEventHandler(MapCtrl1_MouseDownRight);
            m_RsnCommon.MapCtrl1.ClearSelectItem();
            if( e.SelectMode != SelectModeEnum.Select)
                return;
            // A null item never reaches coloring. This branch only inspects the polygon being
            // drawn: with fewer than three vertices it warns and calls GetPolyRdm, and otherwise
            // it falls through to the null return below.
            if( e.SelectItem == null)
            {
                MapCtrl mapCtrl = sender as MapCtrl;
                CULayerEditContents contents = mapCtrl.GetULayerEditContents();
                if( contents == null || contents.AMObject == null)
                    return;
                CVertices editVertices = contents.AMObject.Vertices;
                if( editVertices == null)
                    return;
                if( editVertices.Count < 3)
                {
                    MessageBox.Show("頂点が3点以上必要です。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    GetPolyRdm();
                    return;
                }
            }
            CAMObject item = e.SelectItem;
            if( item == null)
                return;
            // The selected item's user-layer object must be a CUPoly. Its vertices are the area
            // over which prices are computed and colored with the max/min procedures.
            CVertices vertices = ((CUPoly)item.ULayerObject).Vertices;
            if( ColoringProcessMaxMin(vertices, new CreateRsnPricesProc(CreateRsnPrices), new EnColorProc(EnColoringMaxMin), new object[0]))
            {
                // On success the chosen polygon is highlighted with a yellow border of width 3 and
                // a magenta diagonal hatch at alpha 88 of 255, about one-third opaque. It is then
                // moved to user layer 2, which is set to normal mode and filled.
                item.BorderColor = Color.Yellow;
                item.FillColor = Color.FromArgb(88, 255, 0, 255);
                item.FillStyle = FillStyleEnum.DownwardDiagonal;
                item.BorderWidth = 3;
                item.ULayerObject.LayerNo = 2;
                m_RsnCommon.MapCtrl1.EditUlayer(2, ULayerModeEnum.Normal);
                m_RsnCommon.MapCtrl1.FillItem(item);
                // Only connect layers 14 and 15 set a status line; any other layer number leaves
                // the main text unchanged.
                if( m_ConnectLayerNo == 14)
                    m_RsnCommon.SetMainText("色塗りは右ｸﾘｯｸで終了します。その後、路線価線属性リストが表示されます。");
                else if( m_ConnectLayerNo == 15)
                    m_RsnCommon.SetMainText("色塗りは右ｸﾘｯｸで終了します。その後、標準宅地属性リストが表示されます。");
            }
            else
            {
                NoteClose();
            }
            // Runs on both outcomes, so the control returns to coloring mode with layer 1 drawn
            // and drag-move restored.
            m_RsnCommon.SetMode(OpMode.DoColoring);
            m_RsnCommon.MapCtrl1.SetDrawULayer(1, true);
            m_RsnCommon.MapCtrl1.DragMove = DragMoveMode.Move;
        }

        /// <summary>
        /// Detaches itself only when the right button is pressed and MouseProcR reports true; any
        /// other click leaves it hooked for the next press.
        /// </summary>
        private void MapCtrl1_MouseDownRight(object sender, MouseEventArgs e)
        {
            if( e.Button == MouseButtons.Right && MouseProcR())
            {
                NoteClose();
                ((Control)m_RsnCommon.MapCtrl1).MouseDown -= new MouseEventHandler(MapCtrl1_MouseDownRight);
            }
        }

        /// <summary>
        /// Returns false when there are no edit contents or no vertex collection, and true
        /// otherwise. With zero vertices it also resets the arrow type and ends coloring. Example:
        /// an empty vertex list returns true and ends coloring, while three vertices return true
        /// without ending it.
        /// </summary>
        private bool MouseProcR()
        {
            MapCtrl mapCtrl = m_RsnCommon.MapCtrl1;
            bool bRtn = true;
            CULayerEditContents contents = mapCtrl.GetULayerEditContents();
            if( contents == null || contents.AMObject == null)
                return false;
            CVertices vertices = contents.AMObject.Vertices;
            if( vertices == null)
                return false;
            if( vertices.Count < 1)
            {
                mapCtrl.UArrowTypeS = ArrowTypeEnum.Default;
                m_RsnCommon.MainForm.EndColoring();
            }
            return bRtn;
        }

        /// <summary>
        /// Builds hover text for the objects under the cursor from prices cached in
        /// m_amsTmpForToolTip by link code, skipping objects with no cached price. It returns false
        /// at once for an empty collection, and otherwise true only if at least one object had a
        /// price.
        /// </summary>
        public bool DrawToolTip(CAMObjects ams, CToolTipInfo Info)
        {
            if( ams.Count == 0)
                return false;
            bool bShown = false;
            CRsnPrice price = null;
            foreach( CAMObject obj in ams)
            {
                price = m_amsTmpForToolTip[obj.LinkCode] as CRsnPrice;
                if( price == null)
                    continue;
                // For connect layers 14, 15, 17 to 20 and 30, the label line replaces the whole
                // text, so when several objects match, the last match's data is what shows. Layer
                // 16 adds no number line.
                switch( m_ConnectLayerNo)
                {
                    case 14:
                        Info.ToolTipText = "路線価番号   : " + price.ID.ToString();
                        break;
                    case 15:
                        Info.ToolTipText = "標準宅地番号 : " + price.ID.ToString();
                        break;
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                        Info.ToolTipText = "標準地番号\u3000 : " + price.ID.ToString();
                        break;
                    case 30:
                        Info.ToolTipText = "管理番号\u3000   : " + price.ID.ToString();
                        break;
                    case 16:
                        break;
                }
                // Diff mode labels the amount as a difference rather than a price. Both modes
                // print the integer Price with a yen suffix, so dPrice is not shown.
                if( m_bDiffMode)
                    Info.ToolTipText = Info.ToolTipText + "\n差額         : " + price.Price.ToString() + "円";
                else
                    Info.ToolTipText = Info.ToolTipText + "\n価格         : " + price.Price.ToString() + "円";
                if( price.m_JkoNo != null && price.m_JkoNo != "")
                    Info.ToolTipText = Info.ToolTipText + "\n状況類似番号 : " + price.m_JkoNo;
                // The stored use name is a key into m_YotoKubun, and the looked-up value is what
                // gets displayed.
                if( price.m_JkoYotoName != null && price.m_JkoYotoName != "")
                    Info.ToolTipText = Info.ToolTipText + "\n用途区分     : " + m_YotoKubun[price.m_JkoYotoName].ToString();
                // Shifts the tooltip down by the current cursor's height so it sits clear of the
                // pointer.
                Info.OffsetY = Cursor.Current.Size.Height;
                bShown = true;
            }
            return bShown;
        }

        /// <summary>
        /// Keeps ints in ascending order without duplicates. Add maintains this order, and the
        /// binary search in GetIndex, Exist, Delete and the merging operators all depend on it.
        /// </summary>
        public class CMapVetexList : System.Collections.CollectionBase
        {
            public CMapVetexList()
            {
            }
            /// <summary>
            /// 要素を追加します
            /// </summary>
            /// <param name="data"></param>
            public void Add(int data)
            {
                // Scans linearly to the first element not less than data. Example: with [2,5,9],
                // Add(6) stops at index 2 and inserts before 9, giving [2,5,6,9]; Add(5) stops at
                // index 1, finds an equal value and adds nothing.
                int i = 0;
                for( ; i < base.Count; i++)
                {
                    if( (int)this[i]  >= data)
                        break;
                }
                // No element is greater than or equal to data, so the value belongs at the end;
                // this also covers the empty list.
                if(  i >= Count)
                {
                    base.List.Add(data);
                    return;
                }
                if( data != (int)this[i])
                    base.List.Insert(i, data);
            }
            /// <summary>
            /// 要素を削除します。
            /// </summary>
            /// <param name="data"></param>
            public void Delete(int data)
            {
                // An absent value gives -1, so deleting something not in the list does nothing.
                int iIndex = GetIndex(data);
                if( iIndex >= 0)
                    this.RemoveAt( iIndex );
            }
            /// <summary>
            /// Indexを二分探索により検索します。
            /// </summary>
            /// <param name="data"></param>
            /// <returns>
            /// Index or -1
            /// </returns>
            private int GetIndex(int data)
            {
                // Binary search over the sorted list. Example: in [1,4,7,9], searching 7 probes
                // index 1 (4 < 7, so i becomes 2) and then index 2, returning 2. Searching 5 ends
                // with i > j and returns -1.
                bool bExist = false;
                int idxFound = -1;
                int i = 0;
                int j = Count - 1;
                int ivalue;

                while(i <= j)
                {
                    idxFound = (i + j) / 2;
                    ivalue = (int)this[idxFound];
                    if( ivalue == data)
                    {
                        bExist = true;
                        break;
                    }
                    if( ivalue < data)
                    {
                        i =  idxFound + 1;
                        continue;
                    }
                    else
                    {
                        j = idxFound - 1;
                        continue;
                    }
                }
                // idxFound still holds the last midpoint probed, so it is reset to -1 when nothing
                // matched.
                if( !bExist)
                    idxFound = -1;
                return idxFound;
            }
            /// <summary>
            /// Check if data exist or not.
            /// </summary>
            /// <param name="data"></param>
            /// <returns></returns>
            public bool Exist(int data)
            {               
                if(GetIndex(data) == -1)
                    return false;
                return true;
            }
            /// <summary>
            /// Copy this list to the argument list.
            /// </summary>
            /// <param name="IntList"></param>
            public void CopyTo(CMapVetexList IntList)
            {
                if( IntList == null)
                    return;
                // The target is cleared first, so it ends as an exact copy; the source is already
                // sorted, so Add keeps the same order.
                IntList.Clear();
                for(int i = 0; i < Count; i++)
                {
                    IntList.Add(this[i]);
                }
            }

            /// <summary>
            /// Appends the values present in both lists to rtn by walking the two sorted lists in
            /// step. rtn is not cleared on this path, while a null input makes rtn a copy of the
            /// other list. Example: [1,3,5] and [3,4,5] append 3 and 5.
            /// </summary>
            public static void GetAndList(CMapVetexList IntList1, CMapVetexList IntList2, CMapVetexList rtn)
            {
                if( rtn == null)
                    return;
                if( IntList1 == null && IntList2 == null)
                    return;
                if( IntList1 == null)
                {
                    IntList2.CopyTo(rtn);
                    return;
                }
                if( IntList2 == null)
                {
                    IntList1.CopyTo(rtn);
                    return;
                }
                int iIndex1 = 0;
                int iIndex2 = 0;
                int ivalue1, ivalue2;

                while( iIndex1 < IntList1.Count && iIndex2 < IntList2.Count)
                {
                    ivalue1 = IntList1[iIndex1];
                    ivalue2 = IntList2[iIndex2];
                    if( ivalue1 == ivalue2)
                    {
                        iIndex1++; iIndex2++;
                        rtn.Add(ivalue1);
                        continue;
                    }
                    if( ivalue1 < ivalue2)
                    {
                        iIndex1++;
                        continue;
                    }
                    else
					{
                        iIndex2++;
                        continue;
					}
               }
            }

            /// <summary>
            /// Read-only, so values change only through Add, Delete and the inherited removal
            /// members, which keep the order intact.
            /// </summary>
            public int this[int Index]
			{
                get
				{
                    return (int)base.List[Index];
				}
			}

            /// <summary>
            /// Exposes the inner ArrayList directly. Anything added through it skips Add, and the
            /// sorted, duplicate-free order is then no longer maintained.
            /// </summary>
            public System.Collections.ArrayList IntArrayList
			{
                get
				{
                    return base.InnerList;
				}
			}

            /// <summary>
            /// Returns the values of IntList1 that are not in IntList2 as a new list, or null when
            /// none remain; a null IntList2 returns IntList1 itself. Example: [1,3,5,7] minus [3,6]
            /// gives [1,5,7], while [3] minus [3] gives null.
            /// </summary>
            public static CMapVetexList operator - (CMapVetexList IntList1, CMapVetexList IntList2)
			{
                CMapVetexList rtn = null;
                if( IntList1 == null)
                    return rtn;
                if( IntList2 == null)
                    return IntList1;
                int i1 = 0;
                int i2 = 0;

                while(i1 < IntList1.Count)
                {
                    if( i1 < IntList1.Count && i2 < IntList2.Count)
                    {
                        int v1 = IntList1[i1];
                        int v2 = IntList2[i2];
                        if( v1 == v2)
                        {
                            i1++; i2++;
                            continue;
                        }
                        if( v1 < v2)
                        {
                            if( rtn == null)
                                rtn = new CMapVetexList();
                            rtn.Add( v1);
                            i1++;
                            continue;
                        }
						else
						{
                            i2++;
                            continue;
						}
                    }
                    // Reached once IntList2 is used up; the rest of IntList1 is then copied one
                    // element per pass.
                    if( rtn == null)
                        rtn = new CMapVetexList();
                    rtn.Add( IntList1[i1]);
                    i1++;
                }
                return rtn;
			}
            /// <summary>
            /// Merges both lists into their union, then clears IntList1, copies the union into it
            /// and returns it, so the left operand is changed in place. Example: [1,4] | [2,4,6]
            /// turns IntList1 into [1,2,4,6].
            /// </summary>
            public static CMapVetexList operator | (CMapVetexList IntList1, CMapVetexList IntList2)
			{
                if( IntList1 == null)
                    return IntList2;
                if( IntList2 == null)
                    return IntList1;
                int i1 = 0;
                int i2 = 0;

                CMapVetexList rtn = new CMapVetexList();
                while(i1 < IntList1.Count)
				{
                    if( i1 < IntList1.Count && i2 < IntList2.Count)
					{
                        int v1 = IntList1[i1];
                        int v2 = IntList2[i2];
                        if( v1 == v2)
						{
                            rtn.Add( v1); i1++; i2++;
                            continue;
						}
						if( v1 < v2 )
						{
                            rtn.Add( v1); i1++;
                            continue;
						}
						else
						{
                            rtn.Add(v2);
                            i2++;
                            continue;
						}
					}
                    // Reached once IntList2 is used up; the rest of IntList1 is appended.
                    rtn.Add(IntList1[i1]);i1++;
				}
                // Appends whatever remains of IntList2 after IntList1 is used up.
                for( ; i2 < IntList2.Count; i2++)
                    rtn.Add(IntList2[i2]);
                IntList1.Clear();
                rtn.CopyTo( IntList1);
                return IntList1;
			}
		}
        /// <summary>
        /// 路線価線評点位置のソート
        /// </summary>
        public class CIVertexEx : CIVertex
        {
            /// <summary>
            /// Copies the coordinates, so later changes to this vertex do not affect vt.
            /// </summary>
            public CIVertexEx(CIVertex vt)
            {
                this.X = vt.X;
                this.Y = vt.Y;
            }
            public CIVertexEx(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }
            /// <summary>
            /// Orders by Y first and then by X, the same row order XYAxisSorter gives. Example:
            /// (5,1) &lt; (3,4) is true because 1 &lt; 4, and (2,4) &lt; (3,4) is true because Y
            /// ties and 2 &lt; 3.
            /// </summary>
            public static bool operator < (CIVertexEx vt1, CIVertexEx vt2)
            {
                if( vt1.Equals(null))
                    return true;
                if( vt2.Equals(null))
                    return false;
                if( vt1.Y < vt2.Y)
                    return true;
                if( vt1.Y == vt2.Y)
                {
                    if( vt1.X < vt2.X)
                        return true;
                    if( vt1.X >= vt2.X)
                        return false;
                }
                if( vt1.Y > vt2.Y)
                    return false;
                return false;
            }
            public static bool operator > (CIVertexEx vt1, CIVertexEx vt2)
            {
                if( vt1.Equals(null))
                    return false;
                if( vt2.Equals(null))
                    return true;
                if( vt1.Y < vt2.Y)
                    return false;
                if( vt1.Y == vt2.Y)
                {
                    if( vt1.X < vt2.X)
                        return false;
                    if( vt1.X >= vt2.X)
                        return true;
                }
                if( vt1.Y <= vt2.Y)
                    return false;
                return true;
            }
            /// <summary>
            /// Two vertices are equal when both coordinates match, whether or not they are the same
            /// instance.
            /// </summary>
            public static bool operator == (CIVertexEx vt1, CIVertexEx vt2)
            {
                if( vt1.Y == vt2.Y && vt1.X == vt2.X)
                    return true;
                return false;
            }
            public static bool operator != (CIVertexEx vt1, CIVertexEx vt2)
            {
                if( vt1.Y == vt2.Y && vt1.X == vt2.X)
                    return false;
                return true;
            }

            public static bool operator <= (CIVertexEx vt1, CIVertexEx vt2)
            {
                return false;
            }
            public static bool operator >= (CIVertexEx vt1, CIVertexEx vt2)
            {
                return false;
            }
            public override int GetHashCode()
            {
                return base.GetHashCode ();
            }

            public override bool Equals(object obj)
            {
                return base.Equals (obj);
            }

            /// <summary>
            /// Shifts both coordinates of the given instance by num and returns that same instance,
            /// so cv itself is changed. Example: (2,3) + 1 turns cv into (3,4).
            /// </summary>
            public static CIVertexEx operator + (CIVertexEx cv, int num)
            {
                cv.X += num;
                cv.Y += num;
                return cv;
            }
            public static CIVertexEx operator - (CIVertexEx cv, int num)
			{
                cv.X -= num;
                cv.Y -= num;
                return cv;
			}
		}
        public class CIMetaRect : CIRect
        {
            public CIMetaRect()
            {
            }
        }
        /// <summary>
        /// 路線価選評店(地価近傍点)の位置を記録する。
        /// </summary>
        public class CChikaMetaPositionEx
        {
            public int MetaIndex;
            /// <summary>
            /// Holds a reference to the passed vertex rather than a copy, so writes through X and Y
            /// change that CIVertex.
            /// </summary>
            CIVertex m_vt;

            /// <summary>
            /// Lets a CIVertex be assigned wherever a CChikaMetaPositionEx is expected; each
            /// conversion makes a new wrapper around the same vertex.
            /// </summary>
            public static implicit operator CChikaMetaPositionEx (CIVertex vt)
            {
                return new CChikaMetaPositionEx( vt); 
            }
            public CChikaMetaPositionEx(CIVertex vt)
            {
                this.m_vt = vt;
            }
            public int X
            {
                get { return m_vt.X;}
                set { m_vt.X = value;}
            }
            public int Y
            {
                get { return m_vt.Y;}
                set { m_vt.Y = value;}
            }
        }
        /// <summary>
        /// Charpterのデバッグ用関数。<< , >> でワープする。
        /// </summary>
        public class COut
        {
            /// <summary>
            /// All fields are static, so every COut instance shares one message, buffer and indent
            /// state, and the constructor replaces Msg for all of them.
            /// </summary>
            public static object Msg;
            public static string sMsg;

            public static int indent;
            public static int unindent;
            public COut()
            {
                Msg = new Object();
            }
            /// <summary>
            /// Writes obj and a newline to the console, while the minus operator writes without a
            /// newline. Both return cout so calls can be chained.
            /// </summary>
            public static COut operator +(COut cout, object obj)
            {
                for( int i = 0; i < indent; i++)
                {
                }
                for(int i = 0; i < unindent; i++)
                {
                }
                Console.WriteLine(obj.ToString());
                return cout;
            }
            public static COut operator -(COut cout, object obj)
            {
                for(int i = 0; i < indent; i++)
                {
                }
                for(int i = 0; i < unindent; i++)
                {
                }
                Console.Write( obj.ToString());
                return cout;
            }
            /// <summary>
            /// indent and unindent are each set relative to the other. Example: with unindent at 0,
            /// cout &gt;&gt; 4 sets indent to 4, and a later cout &lt;&lt; 6 sets unindent to 2.
            /// </summary>
            public static COut operator >>(COut cout, int shift)
            {
                indent = shift - unindent;
                return cout;
            }
            public static COut operator <<(COut cout, int unshift)
            {
                unindent = unshift - indent;
                return cout;
            }
            /// <summary>
            /// Appends Msg's text to the shared sMsg w times, and a w of zero or less appends
            /// nothing. ToString returns this accumulated text.
            /// </summary>
            public static COut operator* (COut cout, int w)
            {
                for( int i = 0; i < w; i++)
                {
                    sMsg += Msg.ToString();
                }
                return cout;
            }
            public override string ToString()
            {
                return sMsg;
            }
        }

    }
}
