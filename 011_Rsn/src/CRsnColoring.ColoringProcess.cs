/*
 * Builds the price-coloring views of the map: each Create... method turns an SQL query on
 * route-price, standard-land or land-price tables into a collection of map objects, and a
 * ColoringProcess method checks, sorts and colors that collection and shows its legend. The
 * GetPoly... methods choose the area that a coloring run covers: the city bounds, the visible
 * window, a polygon the user draws, or a situation-similarity area picked on the map. The
 * interactive modes store callbacks and subscribe map and edit events, and those handlers finish
 * the work later. AddItemProc draws one price as a bar on the map.
 */
namespace Rsn
{
    using ActiveMap.Map.MapObject;
    using Rsn.UIForm;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Forms;

    public partial class CRsnColoring : IDisposable, IDrawToolTip
    {
        private void AddItemProc(Point pt, CRsnPrice rsnPrice, int i, int size)
        {
            // Bar heights are scaled between size*DefMin and size*DefMax, so DefMin is the floor
            // height of every bar.
            double num = size * this.DefMax;
            double num2 = size * this.DefMin;
            double num3 = size;
            if (this.m_bWidthFixed)
            {
                // Fixed mode gives every bar a half-width of 1.5*size; otherwise the half-width
                // grows with category i, e.g. size 2, DefMax 10, DefMin 1, i 3: 2*(20/2*3)=60,
                // *0.18=10.8, truncated to 10.
                num3 = 1.5 * size;
            }
            else
            {
                num3 *= num / num2 * i;
                num3 *= 0.18;
            }
            double num5 = 0.0;
            if (this.m_bBasedCtgy)
            {
                // Category mode maps the price linearly from its own band [KakakuRangeArray[i-1],
                // KakakuRangeArray[i]] onto [num2, num], e.g. band 100..200, price 150, num2 2,
                // num 20: 50*(18/100)+2=11; i must be at least 1 because of the i-1 index.
                double d = num - num2;
                double num7 = this.KakakuRangeArray[i];
                double num8 = this.KakakuRangeArray[i - 1];
                double num9 = num7 - num8;
                double num10 = d / num9;
                num5 = ((rsnPrice.Price - num8) * num10) + num2;
            }
            else
            {
                // Global mode scales the price across the band KakakuRangeArray[1]..[10] and
                // halves the result, e.g. range 100..1000, price 150, num2 2, num 20:
                // 50*0.02*0.5+2=2.5, so bars in this mode reach at most about half of num.
                double num4 = num - num2;
                double num11 = this.KakakuRangeArray[10] - this.KakakuRangeArray[1];
                double num12 = num4 / num11;
                num5 = rsnPrice.Price - this.KakakuRangeArray[1];
                num5 *= num12;
                num5 *= 0.5;
                num5 += num2;
            }
            // The rectangle stands on pt, centred horizontally with half-width num3, and extends
            // from pt.Y by the computed height num5.
            Rectangle rect = Rectangle.FromLTRB(pt.X - ((int) num3), pt.Y + ((int) num5), pt.X + ((int) num3), pt.Y);
            rsnPrice.ULayerObject = new CURect();
            rsnPrice.Visible = true;
            rsnPrice.ULayerObject.LayerNo = 1;
            CIRect rect2 = new CIRect(rect);
            rect2.CopyTo(rsnPrice.Rect);
            rsnPrice.Type = FigureType.URect;
            rsnPrice.BorderColor = Color.Black;
            rsnPrice.BorderWidth = 2;
            // The fill color is taken from the 0-based color table with i-1, so i is treated as a
            // 1-based category number and is also stored in Ctgry.
            rsnPrice.FillColor = this.m_RsnPriceColors[i - 1];
            rsnPrice.Ctgry = i;
            rsnPrice.MapClientID = 0;
            this.m_RsnCommon.MapCtrl1.AddItem(rsnPrice, false);
            // Besides the bar, three more layer-1 objects are added: a price label with the yen
            // sign, a baseline, and a dark polygon at the lower right.
            CAMObject item = new CAMObject {
                Type = FigureType.UText
            };
            CUText text = new CUText {
                X = rect2.Left - 5,
                Y = rect2.Top + (size * 4),
                Text = rsnPrice.Price.ToString() + "円",
                Size = (short) (size * 3),
                FontItalic = true,
                FontUnderline = true,
                ForeColor = Color.FromArgb(180, 0, 0, 0)
            };
            item.ULayerObject = text;
            item.ULayerObject.LayerNo = 1;
            this.m_RsnCommon.MapCtrl1.AddItem(item, false);
            item = new CAMObject {
                Type = FigureType.ULine
            };
            CULine line = new CULine {
                Vertices = CVertices.Create(new int[] { rect2.Left - 15, rect2.Bottom, rect2.Right + 15, rect2.Bottom })
            };
            item.ULayerObject = line;
            item.ULayerObject.LayerNo = 1;
            item.BorderColor = Color.Black;
            item.BorderWidth = 2;
            this.m_RsnCommon.MapCtrl1.AddItem(item, false);
            item = new CAMObject {
                Type = FigureType.UPoly
            };
            CUPoly poly = new CUPoly();
            // When a third of the bar's height is more than its width, the polygon is a four-point
            // band as wide as the bar; otherwise it is a triangle. For example, height 30 and
            // width 6 give (R,B),(R+10,B+10),(R+4,B+10),(R,B+6).
            if ((rect2.Height / 3) > rect2.Width)
            {
                poly.Vertices = CVertices.Create(new int[] { rect2.Right, rect2.Bottom, rect2.Right + (rect2.Height / 3), rect2.Bottom + (rect2.Height / 3), (rect2.Right + (rect2.Height / 3)) - rect2.Width, rect2.Bottom + (rect2.Height / 3), rect2.Right, rect2.Bottom + rect2.Width });
            }
            else
            {
                poly.Vertices = CVertices.Create(new int[] { rect2.Right, rect2.Bottom, rect2.Right + (rect2.Height / 3), rect2.Bottom + (rect2.Height / 3), rect2.Right, rect2.Bottom + (rect2.Height / 3) });
            }
            item.ULayerObject = poly;
            item.ULayerObject.LayerNo = 1;
            // The border alpha is 0, so no outline is visible, and the fill is black at half
            // opacity.
            item.BorderColor = Color.FromArgb(0, 0xff, 0xff, 0xff);
            item.BorderWidth = 1;
            item.FillColor = Color.FromArgb(0x80, 0, 0, 0);
            this.m_RsnCommon.MapCtrl1.AddItem(item, false);
        }

        /// <summary>
        /// Loads the metafile named by m_WmfFilename[index] from the WMF folder and caches it in
        /// m_Wmf[index]. Any exception, such as a missing or unreadable file, stores and returns
        /// null, so callers must check for null.
        /// </summary>
        private Metafile OpneWmf(int index)
        {
            try
            {
                string path = CRsnCommon.GetWMFPath() + Path.DirectorySeparatorChar + this.m_WmfFilename[index];
                this.m_Wmf[index] = new Metafile(path);
            }
            catch
            {
                this.m_Wmf[index] = null;
            }
            return this.m_Wmf[index];
        }

        private void SetDrawRijOnly()
        {
            // bColorLight is cleared while the Rij layer's colors are reset and the redraw is
            // requested, then set back to true, so only this redraw uses it as false.
            this.m_RsnCommon.MapCtrl1.SetDrawULayer(0x10, true);
            int layerNo = this.m_RsnCommon.GetLayerNo(DataKind.Rij, this.m_RsnCommon.EditCityCode);
            this.m_RsnCommon.EditFigure.bColorLight = false;
            this.m_RsnCommon.SetMapColorLight();
            this.m_RsnCommon.EditFigure.SetULayerColorLight();
            this.m_RsnCommon.EditFigure.SetULayerColorDefault(DataKind.Rij, layerNo, false);
            this.m_RsnCommon.MapCtrl1.InvalidateCtrl();
            this.m_RsnCommon.EditFigure.bColorLight = true;
            this.m_RsnCommon.SetMode(OpMode.None);
        }

        public static void ReColoring(CRsnCommon Cmn)
        {
        }

        /// <summary>
        /// Refreshes the single open coloring instance: closes its legend, reloads data in the
        /// current coloring style and shows the legend again. It does nothing when no instance
        /// exists.
        /// </summary>
        public static void ReShowForm(CRsnCommon Cmn)
        {
            if (m_Single != null)
            {
                m_Single.NoteClose();
                m_Single.LoadDB(m_Single.m_ColoringStyle);
                m_Single.ShowNote();
                Cmn.SetMainText("");
            }
        }

        /// <summary>
        /// Returns only two points, the top-left and bottom-right corners of the city bounds, not a
        /// closed polygon. It also switches layer 14 lines to unfilled silver and sets the
        /// DoColoringEditCity mode as side effects.
        /// </summary>
        private CVertices GetPolyCty()
        {
            CVertices vertices;
            CIRect cityRect = this.m_RsnCommon.GetCityRect();
            vertices = CVertices.Create(new int[] { cityRect.Left, cityRect.Top, cityRect.Right, cityRect.Bottom });
            this.m_RsnCommon.MapCtrl1.SetULayerCommonDisp(14, UFigureType.Line, CommonDispMode.NoneFill);
            this.m_RsnCommon.MapCtrl1.SetULayerBorderColor(14, UFigureType.Line, Color.Silver);
            this.m_RsnCommon.SetMode(OpMode.DoColoringEditCity);
            return vertices;
        }

        /// <summary>
        /// Builds a four-corner polygon of the map's current window rectangle, ordered top-left,
        /// top-right, bottom-right, bottom-left.
        /// </summary>
        private CVertices GetPolyDsp()
        {
            CIRect pRect = new CIRect();
            this.m_RsnCommon.MapCtrl1.GetWindowRect(out pRect);
            int[] vals = new int[] { pRect.Left, pRect.Top, pRect.Right, pRect.Top, pRect.Right, pRect.Bottom, pRect.Left, pRect.Bottom };
            return CVertices.Create(vals);
        }

        /// <summary>
        /// Returns nothing. It puts the map into polygon-drawing mode, and the drawn area arrives
        /// later through MapCtrl1_SelectItemResult, while right-click is handled by
        /// MapCtrl1_MouseDownRight. The prompt tells the user: left click adds a point, right click
        /// cancels, and a left double-click confirms.
        /// </summary>
        private void GetPolyRdm()
        {
            this.m_RsnCommon.MainForm.SetMenuEnabledForColorlingSelectRij(false);
            this.m_RsnCommon.MapCtrl1.DragMove = DragMoveMode.NoDragAll;
            this.m_RsnCommon.MapCtrl1.SelectItemResult += new SelectItemResultEventHandler(this.MapCtrl1_SelectItemResult);
            this.m_RsnCommon.MapCtrl1.MouseDown += new MouseEventHandler(this.MapCtrl1_MouseDownRight);
            // Drawn figures are kept off the user-layer database, and the pen is set to a 3-wide
            // solid black border with horizontal hatching.
            this.m_RsnCommon.MapCtrl1.ToULayDatabase = false;
            this.m_RsnCommon.MapCtrl1.UBorderWidth = 3;
            this.m_RsnCommon.MapCtrl1.UBorderStyle = BorderStyleEnum.Solid;
            this.m_RsnCommon.MapCtrl1.UFillStyle = FillStyleEnum.Horizontal;
            this.m_RsnCommon.MapCtrl1.UBorderColor = Color.Black;
            this.m_RsnCommon.SetMapColorLight();
            this.m_RsnCommon.SetMode(OpMode.None);
            this.m_RsnCommon.SetMainText("任意の範囲を指定してください。左ｸﾘｯｸ：点の追加/右ｸﾘｯｸ：ｷｬﾝｾﾙ/左ダブルクリック：決定");
            this.m_RsnCommon.MapCtrl1.SetDrawULayer(this.m_RsnCommon.GetLayerNo(DataKind.UserFigure, this.m_RsnCommon.EditCityCode), true);
            this.m_RsnCommon.MapCtrl1.SetULayerCommonDisp(2, UFigureType.Polygon, CommonDispMode.None);
            // The edit layer is the layer after the UserFigure layer. It is put into UlayEdit mode
            // first and then into SelPointRect mode.
            this.m_RsnCommon.MapCtrl1.EditUlayer(this.m_RsnCommon.GetLayerNo(DataKind.UserFigure, this.m_RsnCommon.EditCityCode) + 1, ULayerModeEnum.UlayEdit);
            this.m_RsnCommon.MapCtrl1.EditUlayer(this.m_RsnCommon.GetLayerNo(DataKind.UserFigure, this.m_RsnCommon.EditCityCode) + 1, ULayerModeEnum.SelPointRect);
        }

        /// <summary>
        /// Starts picking a situation-similarity (Rij) area on the map. The three callbacks are
        /// stored in fields so the MouseDown and EditResult handlers can run the price query,
        /// coloring and process steps after the user selects an area.
        /// </summary>
        private void GetPolyRij(CreateRsnPricesProc getPrice, EnColorProc coloring, EnColorProcessProc process, params object[] custom)
        {
            this.m_RsnCommon.MapCtrl1.DragMove = DragMoveMode.NoDragAll;
            // If the remembered "show other Rij" setting is on, it is turned off together with the
            // live setting before the search begins.
            if (this.m_RsnCommon.EnvInfo.bDispOtherRijMem)
            {
                this.m_RsnCommon.EnvInfo.bDispOtherRijMem = false;
                this.m_RsnCommon.EnvInfo.bDispOtherRij = false;
            }
            // Each handler is removed before it is added, so repeated calls keep a single
            // subscription for IsOtherDisp and EditResult.
            this.m_RsnCommon.EditFigure.IsOtherDisp -= new IsOtherDispHandler(this.EditFigure_IsOtherDisp);
            this.m_RsnCommon.EditFigure.IsOtherDisp += new IsOtherDispHandler(this.EditFigure_IsOtherDisp);
            this.m_RsnCommon.EditFigure.RijProc(EditOpMode.SearchColoringData);
            CEditColoring editCommon = this.m_RsnCommon.EditFigure.EditCommon as CEditColoring;
            if (editCommon != null)
            {
                editCommon.Cancel += new EventHandler(this.editColor_Cancel);
                editCommon.NotViewCityCode += new EventHandler(this.editColor_NotViewCityCode);
            }
            // Clearing EditResultMethods leaves EditFigure_EditResultForJkoAreaColoring as the
            // result path for this selection.
            this.m_RsnCommon.EditFigure.EditResultMethods = null;
            this.m_RsnCommon.EditFigure.EditResult -= new EventHandler(this.EditFigure_EditResultForJkoAreaColoring);
            this.m_RsnCommon.EditFigure.EditResult += new EventHandler(this.EditFigure_EditResultForJkoAreaColoring);
            this.m_RsnCommon.EditFigure.EditEnd += new EventHandler(this.EditFigure_EditResultEnd);
            this.m_RsnCommon.MainForm.SetMenuEnabledForColorlingSelectRij(false);
            this.GetUlayerLayerList(this.m_RsnCommon.GetLayerNo(DataKind.Rij, this.m_RsnCommon.EditCityCode));
            this.m_CreaeRsnPricesProc = getPrice;
            this.m_EnColoringProc = coloring;
            this.m_EnColorProcessProc = process;
            this.m_RsnCommon.MapCtrl1.MouseDown += new MouseEventHandler(this.MapCtrl1_MouseDown);
        }

        /// <summary>
        /// Runs once: it unsubscribes itself and then, only when the stored coloring callback is
        /// EnColoringMaxMin, tells the user that right-click ends coloring and that an attribute
        /// list follows, for route-price lines on layer 14 or standard residential land on layer
        /// 15.
        /// </summary>
        private void EditFigure_EditResultEnd(object sender, EventArgs e)
        {
            this.m_RsnCommon.EditFigure.EditEnd -= new EventHandler(this.EditFigure_EditResultEnd);
            if (this.m_EnColoringProc.Method.Name == "EnColoringMaxMin")
            {
                if (this.m_ConnectLayerNo == 14)
                {
                    this.m_RsnCommon.SetMainText("色塗りは右ｸﾘｯｸで終了します。その後、路線価線属性リストが表示されます。");
                }
                else if (this.m_ConnectLayerNo == 15)
                {
                    this.m_RsnCommon.SetMainText("色塗りは右ｸﾘｯｸで終了します。その後、標準宅地属性リストが表示されます。");
                }
            }
        }

        /// <summary>
        /// Decides whether figures of other areas are drawn. It is always false in simulation mode,
        /// and otherwise follows the environment setting that matches the coloring object:
        /// route-price line kinds, standard-land symbols or Szk lines. Any other object gives
        /// false.
        /// </summary>
        private bool EditFigure_IsOtherDisp()
        {
            bool flag = false;
            if (this.m_RsnCommon.SimMode)
            {
                return flag;
            }
            switch (this.m_ColoringObj)
            {
                case EColoringObj.RsnLine:
                case EColoringObj.RsnLineJiten1:
                case EColoringObj.RsnLineJiten2:
                case EColoringObj.RsnLineJiten3:
                case EColoringObj.NewRsnLine:
                case EColoringObj.NewAndOld:
                    if (this.m_RsnCommon.EnvInfo.bDispOtherRsn)
                    {
                        flag = true;
                    }
                    break;

                case EColoringObj.HjnSymb:
                    if (this.m_RsnCommon.EnvInfo.bDispOtherHjn)
                    {
                        flag = true;
                    }
                    break;

                case EColoringObj.SzkLine:
                    if (this.m_RsnCommon.EnvInfo.bDispOtherSzk)
                    {
                        flag = true;
                    }
                    break;
            }
            return flag;
        }

        /// <summary>
        /// Shared coloring flow: fetch prices for vts, validate them, sort, hide the price layers
        /// that are currently shown, color through procEnColor, then show the legend and reset
        /// layer colors. On failed validation the main menu is re-enabled and false is returned
        /// before anything is colored.
        /// </summary>
        public bool ColoringProcess(CVertices vts, CreateRsnPricesProc procCreateRsnPrices, EnColorProc procEnColor, params object[] custom)
        {
            this.MainForm.Cursor = Cursors.WaitCursor;
            this.m_RsnCommon.SetMainText("データーを取得しています・・・");
            CAMObjects item = procCreateRsnPrices(vts, custom);
            if (!this.CheckPricesVals(item, custom))
            {
                this.SetMainMenu(true);
                return false;
            }
            this.m_RsnCommon.SetMainText("色塗りを実行しています・・・");
            // ArrayList.Adapter wraps the collection rather than copying it, so the sort reorders
            // item itself, which procEnColor then receives.
            ArrayList.Adapter(item).Sort(new IntPriceSorter());
            if (this.m_RsnCommon.EnvInfo.bDispRsn)
            {
                // Each price layer is hidden only if its display setting is on: 14 and 15, the
                // land-price layers 0x11 and 0x12, 30, and the layer number looked up for Bairitu
                // in the edited city.
                this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, 14, false);
            }
            if (this.m_RsnCommon.EnvInfo.bDispHjn)
            {
                this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, 15, false);
            }
            if (this.m_RsnCommon.EnvInfo.bDispTika)
            {
                this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, 0x11, false);
                this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, 0x12, false);
            }
            if (this.m_RsnCommon.EnvInfo.bDispSzk)
            {
                this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, 30, false);
            }
            if (this.m_RsnCommon.EnvInfo.bDispBai)
            {
                int layerNo = this.m_RsnCommon.GetLayerNo(DataKind.Bairitu, this.m_RsnCommon.EditCityCode);
                this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, layerNo, false);
            }
            procEnColor(item, this.m_UFType, custom);
            this.ShowNote();
            this.m_RsnCommon.EditFigure.SetULayerColorLight(this.m_RsnCommon.EditCityCode, DataKind.Rsn, 14);
            this.m_RsnCommon.SetMapColorLight();
            this.m_RsnCommon.EditFigure.SetULayerColorDefault();
            this.m_RsnCommon.SetMainText(this.m_MsgString);
            this.MainForm.Cursor = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Coloring flow for the max/min mode. It disables the menu and hooks MouseDown so that a
        /// later right-click ends the mode, builds the attribute-list SQL kept in m_ShowSQL, colors
        /// the objects, zooms to the bounds of vts and hides every price layer without checking the
        /// display settings.
        /// </summary>
        public bool ColoringProcessMaxMin(CVertices vts, CreateRsnPricesProc procCreateRsnPrices, EnColorProc procEnColor, params object[] custom)
        {
            this.MainForm.Cursor = Cursors.WaitCursor;
            this.m_RsnCommon.SetMainText("データーを取得しています・・・");
            this.SetMainMenu(false);
            this.m_RsnCommon.MapCtrl1.MouseDown += new MouseEventHandler(this.MapCtrl1_MouseDown);
            CAMObjects item = procCreateRsnPrices(vts, custom);
            if (!this.CheckPricesVals(item, custom))
            {
                this.SetMainMenu(true);
                return false;
            }
            this.m_RsnCommon.SetMainText("色塗りの準備をしています・・・");
            ArrayList.Adapter(item).Sort(new IntPriceSorter());
            this.m_RsnCommon.SetMainText("リスト表示を作成中・・・");
            // The list model is built from the sorted objects, and for area selections its WHERE
            // IN clause limits the attribute-list query to the colored items.
            this.m_ListShow = new CRsnPrices(item, this.m_RsnCommon);
            // The city-wide source is recognised by the callback's method name, so renaming
            // CreateRsnPricesCity changes this branch. City-wide lists filter by the city code
            // padded to five digits, e.g. 1234 becomes '01234'.
            if (procCreateRsnPrices.Method.Name != "CreateRsnPricesCity")
            {
                if (this.m_UFType == UFigureType.Line)
                {
                    this.m_ShowSQL = "SELECT R_GAIRO.項目,EL , 路線番号 , 主要街路FLG , 状況類似番号 , 路線価格,M_ROSEN.CODE";
                    this.m_ShowSQL = this.m_ShowSQL + " FROM M_ROSEN INNER JOIN R_GAIRO ON M_ROSEN.主要街路FLG = R_GAIRO.CODE";
                    this.m_ShowSQL = this.m_ShowSQL + this.m_ListShow.MakeCriteriaForWhereIn(this.m_RsnCommon);
                    this.m_ShowSQL = this.m_ShowSQL + " Order By 路線価格 DESC";
                }
                else if (this.m_UFType == UFigureType.Symbol)
                {
                    string[] strArray = new string[] { "SELECT R_KIJUNN.項目,", "EL", " , ", "標準宅地番号", " , ", "基準宅地FLG", " , ", "価格", ",", "住所", ",M_HYOJN.CODE" };
                    this.m_ShowSQL = string.Concat(strArray) + " FROM M_HYOJN INNER JOIN R_KIJUNN ON M_HYOJN.基準宅地FLG = R_KIJUNN.CODE";
                    this.m_ShowSQL = this.m_ShowSQL + this.m_ListShow.MakeCriteriaForWhereIn(this.m_RsnCommon);
                    this.m_ShowSQL = this.m_ShowSQL + " Order By 価格 DESC";
                }
            }
            else if (this.m_UFType == UFigureType.Line)
            {
                string[] strArray2 = new string[] { "SELECT R_GAIRO.項目,", "EL", " , ", "路線番号", " , ", "主要街路FLG", " , ", "状況類似番号", " , ", "路線価格", ",M_ROSEN.CODE" };
                this.m_ShowSQL = string.Concat(strArray2) + " FROM M_ROSEN INNER JOIN R_GAIRO ON M_ROSEN.主要街路FLG = R_GAIRO.CODE";
                this.m_ShowSQL = this.m_ShowSQL + " Where M_ROSEN.CODE='" + string.Format("{0:D5}", this.m_RsnCommon.EditCityCode) + "' ";
                this.m_ShowSQL = this.m_ShowSQL + " Order By 路線価格 DESC";
            }
            else if (this.m_UFType == UFigureType.Symbol)
            {
                string[] strArray3 = new string[] { "SELECT R_KIJUNN.項目,", "EL", " , ", "標準宅地番号", " , ", "基準宅地FLG", " , ", "価格", ",", "住所", ",M_HYOJN.CODE" };
                this.m_ShowSQL = string.Concat(strArray3) + " FROM M_HYOJN INNER JOIN R_KIJUNN ON M_HYOJN.基準宅地FLG = R_KIJUNN.CODE";
                this.m_ShowSQL = this.m_ShowSQL + " Where M_HYOJN.CODE='" + string.Format("{0:D5}", this.m_RsnCommon.EditCityCode) + "' ";
                this.m_ShowSQL = this.m_ShowSQL + " Order By 価格 DESC";
            }
            // NotInvalidate blocks redraws while coloring and hiding layers. It is cleared at the
            // end, and a single InvalidateCtrl then repaints everything.
            this.m_RsnCommon.MapCtrl1.NotInvalidate = true;
            this.m_RsnCommon.SetMainText("色塗りを実行しています・・・");
            ArrayList.Adapter(item).Sort(new IntPriceSorter());
            this.SetColorLight();
            procEnColor(item, this.m_UFType, custom);
            this.ShowNote();
            // The map window is set to the bounding rectangle of vts, and Zoom is hooked after
            // coloring.
            CIRect pointRect = CMapFunc.GetPointRect(vts);
            this.m_RsnCommon.MapCtrl1.SetWindowRect(pointRect);
            this.m_RsnCommon.MapCtrl1.Zoom += new EventHandler(this.MapCtrl1_Zoom);
            this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, 14, false);
            this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, 15, false);
            this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, 0x11, false);
            this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, 0x12, false);
            this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, 0x13, false);
            this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, 20, false);
            this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, 30, false);
            this.m_RsnCommon.MapCtrl1.SetDrawULayer(0, 0x1f, false);
            if (this.m_ConnectLayerNo == 14)
            {
                this.m_RsnCommon.SetMainText("色塗りは右ｸﾘｯｸで終了します。その後、路線価線属性リストが表示されます。");
            }
            else if (this.m_ConnectLayerNo == 15)
            {
                this.m_RsnCommon.SetMainText("色塗りは右ｸﾘｯｸで終了します。その後、標準宅地属性リストが表示されます。");
            }
            // m_bShowMode marks that the max/min display is active until the user ends it with a
            // right-click.
            this.m_bShowMode = true;
            this.m_RsnCommon.MapCtrl1.NotInvalidate = false;
            this.m_RsnCommon.MapCtrl1.InvalidateCtrl();
            this.MainForm.Cursor = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Selects every route-price line of the edited city that has a price, ordered by EL, and
        /// builds line objects from the rows. The city code is appended to m_ViewCityCodes on each
        /// call.
        /// </summary>
        public CAMObjects CreateRsnPricesCity(CVertices vts, params object[] custom)
        {
            this.GroupTable = this.GetGroupCode(FigureType.ULine);
            this.m_RsnCommon.ColoringConf.IsLinghtAll = true;
            string tbl = null;
            tbl = "SELECT EL, 路線価格 , 時点修正1価格,";
            tbl = tbl + "時点修正2価格" + ",";
            tbl = tbl + "時点修正3価格";
            tbl = tbl + " ,路線番号, 新路線価 ";
            tbl = tbl + ",状況類似番号";
            tbl = tbl + ",用途区分";
            tbl = tbl + " FROM M_ROSEN";
            // The {0:D5} placeholder is filled by the string.Format call that follows, padding the
            // city code to five digits inside the quotes.
            tbl = tbl + " WHERE  CODE = '{0:D5}'  AND  路線価格 IS NOT NULL ORDER BY EL";
            tbl = string.Format(tbl, this.m_RsnCommon.EditCityCode);
            this.m_ViewCityCodes.Add(this.m_RsnCommon.EditCityCode);
            return this.GetAMObjecsFromTable(tbl, this.GroupTable, FigureType.ULine, custom);
        }

        /// <summary>
        /// Joins the first selected land-price table with M_KOUJI1 on the standard-land number, so
        /// each row carries both prices, and builds symbols for layer 0x12. The custom arguments
        /// are not passed on.
        /// </summary>
        public CAMObjects CreateRsnPricesCityForChikaComp(CVertices vts, params object[] custom)
        {
            string tbl = null;
            tbl = "SELECT " + this.m_SelectKoujis[0] + ".地価, M_KOUJI1.地価, M_KOUJI1.EL";
            tbl = tbl + " FROM M_KOUJI1 INNER JOIN " + this.m_SelectKoujis[0] + " ON M_KOUJI1.標準地番号 = " + this.m_SelectKoujis[0] + ".標準地番号";
            this.m_ConnectLayerNo = 0x12;
            this.GroupTable = this.GetGroupCode(FigureType.USymbol);
            return this.GetAMObjecsFromTable(tbl, this.GroupTable, FigureType.USymbol, new object[0]);
        }

        /// <summary>
        /// Combines symbols from the first selected land-price table with those from the M_CHOSA
        /// survey table. The second query sets m_ConnectLayerNo to 0x11 and replaces GroupTable, so
        /// after this call those fields describe the survey data, even though the first list was
        /// built with the 0x12 settings.
        /// </summary>
        public CAMObjects CreateRsnPricesCityForChika(CVertices vts, params object[] custom)
        {
            string tbl = null;
            tbl = "SELECT EL, 地価,標準地番号 FROM " + this.m_SelectKoujis[0] + " ORDER BY EL";
            CAMObjects objects;
            this.m_ConnectLayerNo = 0x12;
            this.GroupTable = this.GetGroupCode(FigureType.USymbol);
            CAMObjects objects2 = this.GetAMObjecsFromTable(tbl, this.GroupTable, FigureType.USymbol, new object[0]);
            objects = this.CreateRsnPricesCityForChikaChosa(vts, custom);
            foreach (CAMObject obj2 in objects)
            {
                objects2.Add(obj2);
            }
            return objects2;
        }

        public CAMObjects CreateRsnPricesCityForChikaChosa(CVertices vts, params object[] custom)
        {
            string tbl = null;
            tbl = "SELECT EL, 地価,標準地番号 FROM M_CHOSA ORDER BY EL";
            this.m_ConnectLayerNo = 0x11;
            this.GroupTable = this.GetGroupCode(FigureType.USymbol);
            return this.GetAMObjecsFromTable(tbl, this.GroupTable, FigureType.USymbol, new object[0]);
        }

        /// <summary>
        /// Selects every standard residential land point of the edited city that has a price,
        /// ordered by EL, as symbols, and records the city code as viewed.
        /// </summary>
        public CAMObjects CreateRsnPricesCityForHjn(CVertices vts, params object[] custom)
        {
            this.GroupTable = this.GetGroupCode(FigureType.USymbol);
            string tbl = null;
            tbl = "SELECT EL, 価格,地区区分,状況類似番号" + " ,標準宅地番号 FROM M_HYOJN";
            tbl = tbl + "  WHERE  CODE = '{0:D5}'  AND  価格 IS NOT NULL ORDER BY EL";
            tbl = string.Format(tbl, this.m_RsnCommon.EditCityCode);
            this.m_ViewCityCodes.Add(this.m_RsnCommon.EditCityCode);
            return this.GetAMObjecsFromTable(tbl, this.GroupTable, FigureType.USymbol, new object[0]);
        }

        /// <summary>
        /// Reads every M_SOUZOKU row ordered by EL, with no city filter, as line objects.
        /// </summary>
        public CAMObjects CreateRsnPricesSzkCity(CVertices vts, params object[] custom)
        {
            this.GroupTable = this.GetGroupCode(FigureType.ULine);
            string tbl = null;
            tbl = "SELECT EL , LINKNO , ROSEN_K FROM M_SOUZOKU";
            tbl = tbl + " Order by EL";
            return this.GetAMObjecsFromTable(tbl, this.GroupTable, FigureType.ULine, new object[0]);
        }

        /// <summary>
        /// Selects route-price lines in the current city whose situation-similarity number equals
        /// m_strRijNo; a null number is treated as an empty string. Quotes are doubled so that the
        /// number stays inside its SQL literal.
        /// </summary>
        public CAMObjects CreateRsnPricesForRij(CVertices vts, params object[] custom)
        {
            this.GroupTable = this.GetGroupCode(FigureType.ULine);
            string str = null;
            // In NewAndOld mode the query returns the difference between the route price and the
            // new route price. The rows with a new route price are first counted in the database
            // of the first viewed city, so m_ViewCityCodes must not be empty, and a count of zero
            // returns an empty collection.
            if (this.m_ColoringObj == EColoringObj.NewAndOld)
            {
                int count;
                using (OleDbConnection connection = new OleDbConnection(CRsnCommon.GetConStr(this.m_ViewCityCodes[0], true)))
                {
                    using (OleDbCommand command = connection.CreateCommand())
                    {
                        connection.Open();
                        command.CommandText = "SELECT count(*) FROM M_ROSEN";
                        command.CommandText += " Where 新路線価 IS NOT NULL";
                        count = (int) command.ExecuteScalar();
                        connection.Close();
                    }
                }
                if (count > 0)
                {
                    str = "SELECT 路線価格 - 新路線価 AS 差額, EL,路線番号  FROM M_ROSEN";
                }
                else
                {
                    return new CAMObjects();
                }
            }
            else
            {
                str = "SELECT EL , 路線価格 , 時点修正1価格,時点修正2価格,時点修正3価格,路線番号 ,新路線価 ,状況類似番号,用途区分 FROM M_ROSEN";
            }
            str = str + " WHERE  CODE = '{0:D5}' AND 状況類似番号 = '" + (this.m_strRijNo ?? "").Replace("'", "''") + "' ORDER BY EL";
            // The city code here comes from GetCityCode and is applied to the {0:D5} placeholder,
            // not from EditCityCode as in the city-wide queries.
            int cityCode = this.GetCityCode();
            str = string.Format(str, cityCode);
            return this.GetAMObjecsFromTable(str, this.GroupTable, FigureType.ULine, new object[0]);
        }
    }
}
