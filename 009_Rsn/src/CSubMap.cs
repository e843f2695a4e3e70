/*
 * Keeps a small overview map in step with the application's main map, and manages one kind of
 * linked attribute record together with its forms. Once Init has run, CSubMap follows the main
 * map's zoom, scroll and position events. Zoom sets the overview scale, scrolling hides and
 * restores a rectangle that DispMapRect sizes to the main map's visible window, and position
 * changes redraw that rectangle or recentre the overview. CSozokData reads the row matching a link
 * code from a database table into public string fields. ResultData then shows either an attribute
 * form or, in view mode with past data, a list form, closing one before opening the other.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// CSubMap の概要の説明です。
	/// </summary>
	public class CSubMap : System.Windows.Forms.UserControl, IMoveDrawFilter
	{
        /// <summary>
        /// Supplies the main map control whose events drive this overview, and the map client it
        /// draws with. It is set by Init, which has to run before any handler can work.
        /// </summary>
        private CRsnCommon m_RsnCommon;
        private ActiveMap.Map.MapObject.CMapClient m_MapClient;
        /// <summary>
        /// Rectangle item that marks the main map's visible window. It is created by the first
        /// DispMapRect call and reused afterwards, and it is hidden while either map scrolls.
        /// </summary>
        private CAMObject  m_MapRect = null;
        /// <summary>
        /// Holds the object GetNewObject returns in Init after VisibleMin is lowered; SetMapAttr
        /// hands it back to the control when m_bCity is false.
        /// </summary>
        private CMapAttrInfo m_MapAttr = null;//市街用の地図属性
        /// <summary>
        /// True when the current scroll began on the main map, so the overview's own scroll end
        /// does not push the position back to the main map.
        /// </summary>
        private bool m_bMoveFlag = false;
        private bool m_bCity = false;
        /// <summary>
        /// When true, the overview recentres on the main map; when false, only the rectangle
        /// follows it.
        /// </summary>
        private bool m_bPosition = false;
        private System.ComponentModel.Container components = null;
        private ActiveMap.Map.MapObject.MapCtrl MapCtrl1;

        public CSubMap()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.MapCtrl1 = new ActiveMap.Map.MapObject.MapCtrl();
            this.SuspendLayout();
            // 
            // MapCtrl1
            // 
            this.MapCtrl1.AreaSearchBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.MapCtrl1.AreaSearchBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.Transparency;
            this.MapCtrl1.AreaSearchBorderWidth = ((System.Int16)(1));
            this.MapCtrl1.AreaSearchFillColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.MapCtrl1.AreaSearchFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Transparency;
            this.MapCtrl1.AutoScrollMap = true;
            this.MapCtrl1.BackColor = System.Drawing.Color.White;
            this.MapCtrl1.bScroll = false;
            this.MapCtrl1.CalcBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.MapCtrl1.CalcBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.Transparency;
            this.MapCtrl1.CalcBorderWidth = ((System.Int16)(1));
            this.MapCtrl1.CalcFillColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.MapCtrl1.CalcFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Transparency;
            this.MapCtrl1.CalcMode = ActiveMap.Map.MapObject.CalcModeEnum.Nothing;
            this.MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.MapCtrl1.DefaultMapClientID = -1;
            this.MapCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MapCtrl1.DragMove = ActiveMap.Map.MapObject.DragMoveMode.ScrollBar;
            this.MapCtrl1.DrawCircMode = ActiveMap.Map.MapObject.DrawCircModeEnum.Point;
            this.MapCtrl1.FillItemFolder = false;
            this.MapCtrl1.FillItemFolderName = null;
            this.MapCtrl1.FillItemInfo = true;
            this.MapCtrl1.Kind = ActiveMap.Map.MapObject.MapKindMode.MapInfo;
            this.MapCtrl1.Location = new System.Drawing.Point(0, 0);
            this.MapCtrl1.MapScale = 871;
            this.MapCtrl1.MousePointer = null;
            this.MapCtrl1.MoveDrawFilter = null;
            this.MapCtrl1.Name = "MapCtrl1";
            this.MapCtrl1.NotEditUlayer = false;
            this.MapCtrl1.NotInvalidate = false;
            this.MapCtrl1.PrintFrameBorderColor = System.Drawing.Color.Black;
            this.MapCtrl1.PrintFrameBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.Transparency;
            this.MapCtrl1.PrintFrameBorderWidth = ((System.Int16)(1));
            this.MapCtrl1.Scroll360 = false;
            this.MapCtrl1.SelectItem = null;
            this.MapCtrl1.ShowScrollBarMap = true;
            this.MapCtrl1.Size = new System.Drawing.Size(488, 312);
            this.MapCtrl1.SmoothScroll = true;
            this.MapCtrl1.TabIndex = 1;
            this.MapCtrl1.TemplateID = ((System.Int16)(-1));
            this.MapCtrl1.ToULayDatabase = true;
            this.MapCtrl1.UAddSelectMode = true;
            this.MapCtrl1.UArrowSize = ((System.Int16)(0));
            this.MapCtrl1.UArrowTypeE = ActiveMap.Map.MapObject.ArrowTypeEnum.NoArrow;
            this.MapCtrl1.UArrowTypeS = ActiveMap.Map.MapObject.ArrowTypeEnum.NoArrow;
            this.MapCtrl1.UAValue = ((System.Int16)(100));
            this.MapCtrl1.UBmpFileName = "";
            this.MapCtrl1.UBmpTransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.MapCtrl1.UBmpTransparentFlg = false;
            this.MapCtrl1.UBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.MapCtrl1.UBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.Transparency;
            this.MapCtrl1.UBorderWidth = ((System.Int16)(1));
            this.MapCtrl1.UCircLen = 50;
            this.MapCtrl1.UDrawOrder = null;
            this.MapCtrl1.UEditSearchMode = false;
            this.MapCtrl1.UFillColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.MapCtrl1.UFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.Transparency;
            this.MapCtrl1.UFlag = 0;
            this.MapCtrl1.UFontBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.MapCtrl1.UFontBold = false;
            this.MapCtrl1.UFontForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.MapCtrl1.UFontItalic = false;
            this.MapCtrl1.UFontName = "ＭＳ ゴシック";
            this.MapCtrl1.UFontSize = ((System.Int16)(12));
            this.MapCtrl1.UFontStrikethru = false;
            this.MapCtrl1.UFontUnderline = false;
            this.MapCtrl1.UGroupEditMode = ActiveMap.Map.MapObject.GroupEditMode.NoEdit;
            this.MapCtrl1.UGroupSelectMode = false;
            this.MapCtrl1.ULimitText = ((System.Int16)(50));
            this.MapCtrl1.UOrientation = ((System.Int16)(0));
            this.MapCtrl1.UPlotSize = ((System.Int16)(10));
            this.MapCtrl1.USymbolNo = ((System.Int16)(1));
            this.MapCtrl1.USymbolSize = ((System.Int16)(40));
            this.MapCtrl1.UToolTipMode = ActiveMap.Map.MapObject.UToolTipModeEnum.ShowID;
            this.MapCtrl1.ZoomMode = ActiveMap.Map.MapObject.ZoomMode.NewZoom;
            this.MapCtrl1.ZoomSize = 500;
            this.MapCtrl1.ZoomSizeUnit = ((System.Int16)(50));
            // 
            // CSubMap
            // 
            this.Controls.Add(this.MapCtrl1);
            this.Name = "CSubMap";
            this.Size = new System.Drawing.Size(488, 312);
            this.ResumeLayout(false);

        }
		#endregion
        /// <summary>
        /// Binds the overview to the map client from RsnCommon, limits drawing to the city map and
        /// user layer 1, centres on the main map and attaches four main-map handlers. Any exception
        /// is shown through ShowErrMessage and not rethrown, so a failure part-way leaves the later
        /// steps undone.
        /// </summary>
        public void Init(CRsnCommon RsnCommon)
        {
            m_RsnCommon = RsnCommon;
            try
            {
                m_MapClient = m_RsnCommon.GetMapClient((int)MapNoMode.Map);
                m_MapClient.SetMapView(MapCtrl1);
                MapCtrl1.SetDrawMap(MapNoMode.Map, false);
                MapCtrl1.SetDrawMap(MapNoMode.Special3, false);
                MapCtrl1.SetDrawMap(MapNoMode.Special1, false);
                MapCtrl1.SetDrawMap(MapNoMode.Special2, false);
                MapCtrl1.SetDrawMap(MapNoMode.CityMap, true);
                // The city map is drawn only between these bounds. The other maps listed above are
                // switched off.
                MapCtrl1.SetDrawMapMin(MapNoMode.CityMap, 0.1);
                MapCtrl1.SetDrawMapMax(MapNoMode.CityMap, 1000.0);
                MapCtrl1.SetDrawULayer(1, true);
                MapCtrl1.SetULayerCommonDisp(1, UFigureType.BOX, CommonDispMode.EDIT);
                // Registers this control as the move-draw filter, so the map control calls
                // MoveDrawLayer below.
                MapCtrl1.MoveDrawFilter = this;

                m_MapAttr = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID, MapNoMode.CityMap);
                if (m_MapAttr != null)
                {
                    foreach (CLineAttrInfo lineAttr in m_MapAttr.LineAttrInfos.Values)
                    {
                        lineAttr.VisibleMin = 0.005;//%
                    }
                    foreach (CPolyAttrInfo polyAttr in m_MapAttr.PolyAttrInfos.Values)
                    {
                        polyAttr.VisibleMin = 0.005;//%
                    }
                    foreach (CTextAttrInfo textAttr in m_MapAttr.TextAttrInfos.Values)
                    {
                        textAttr.VisibleMin = 0.005;//%
                    }
                    // After VisibleMin is lowered to 0.005 on every line, polygon and text
                    // attribute, GetNewObject produces the object kept in m_MapAttr, and
                    // SetMapAttr then applies the attributes to the control.
                    m_MapAttr = m_MapAttr.GetNewObject();
                    SetMapAttr();
                }

                IVertex iv = m_RsnCommon.MapCtrl1.GetCenterXY();
                MapCtrl1.JumpXY(iv.X, iv.Y);

                MapCtrl1.MousePointer = Cursors.Cross;
                m_RsnCommon.MapCtrl1.Zoom += new EventHandler(m_RsnCommon_MapCtrl1_Zoom);
                m_RsnCommon.MapCtrl1.ScrollMapStart += new EventHandler(m_RsnCommon_MapCtrl1_ScrollMapStart);
                m_RsnCommon.MapCtrl1.ScrollMapEnd += new EventHandler(m_RsnCommon_MapCtrl1_ScrollMapEnd);
                m_RsnCommon.MapCtrl1.Position += new EventHandler(m_RsnCommon_MapCtrl1_Position);

                // The handlers are called once by hand so the scale and rectangle match the main
                // map at once, before any event arrives.
                m_RsnCommon_MapCtrl1_Zoom(m_RsnCommon.MapCtrl1, null);
                m_RsnCommon_MapCtrl1_Position(m_RsnCommon.MapCtrl1, null);
            }
            catch (Exception e)
            {
                CRsnCommon.ShowErrMessage(e);
            }
        }

        /// <summary>
        /// Returns true only when mode is ZukeiMode.Upper; bDraw is set to true in every case.
        /// </summary>
        public bool MoveDrawLayer(ActiveMap.Map.MapObject.MapNoMode MapNo, ActiveMap.Map.MapObject.ZukeiMode mode, int LayerNo, out bool bDraw)
        {
            bDraw = true;
            if (mode == ZukeiMode.Upper)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A scroll that starts on the overview clears m_bMoveFlag, so the matching scroll end can
        /// push the new centre to the main map. The rectangle is hidden until then.
        /// </summary>
        void MapCtrl1_ScrollMapStart(object sender, EventArgs e)
        {
            m_bMoveFlag = false;
            if (m_MapRect != null)
            {
                m_MapRect.Visible = false;
                MapCtrl1.UpdateItem(m_MapRect, false);
                MapCtrl1.InvalidateCtrl();
            }
        }

        void MapCtrl1_ScrollMapEnd(object sender, EventArgs e)
        {
            if (m_MapRect != null)
            {
                m_MapRect.Visible = true;
                DispMapRect();
            }

            // The main map is moved only when syncing is on and the scroll did not come from the
            // main map; otherwise the position would bounce back to where it came from.
            if (!m_bPosition)
            {
                return;
            }
            if (m_bMoveFlag)
            {
                return;
            }

            try
            {
                IVertex iv = MapCtrl1.GetCenterXY();
                m_RsnCommon.MapCtrl1.JumpXY(iv.X, iv.Y);
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }

        /// <summary>
        /// Passes the mouse event's X and Y straight to the main map's JumpXY. A failure is shown
        /// as a message instead of propagating.
        /// </summary>
        void MapCtrl1_MouseDownMap(object sender, MouseEventArgs e)
        {
            try
            {
                //Ｘ、Ｙ座標にジャンプしています。（トラベルルートの辺長を再計算してください）
                m_RsnCommon.MapCtrl1.JumpXY(e.X, e.Y);
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }

        //------------------------------------------------------------------
        // 内容     MapCtrl1Zoom処理
        // 引数     sender   入力  オブジェクト
        //          e        入力  イベント
        // 戻り値   なし
        //------------------------------------------------------------------
        protected void m_RsnCommon_MapCtrl1_Zoom(object sender, EventArgs e)
        {
            // In city mode the overview keeps its own scale and only redraws the rectangle.
            if (m_bCity)
            {
                DispMapRect();
                MapCtrl1.InvalidateCtrl();
                return;
            }

            // The overview scale follows one eighth of the main map's zoom size, clamped to
            // 5000–200000. For example, if ZoomSizeToMapScale(f) gives 300000 the scale becomes
            // 200000, and if it gives 1200 the scale becomes 5000.
            double f = m_RsnCommon.MapCtrl1.ZoomSize / 8.0;
            double d = MapCtrl1.ZoomSizeToMapScale(f);
            if (d > 200000.0)
            {
                d = 200000.0;
            }
            else if (d < 5000.0)
            {
                d = 5000.0;
            }
            MapCtrl1.MapScale = (int)d;
            DispMapRect();
        }
        //------------------------------------------------------------------
        // 内容     MapCtrl1 Scroll_Start処理
        // 引数     sender   入力  オブジェクト
        //          e        入力  イベント
        // 戻り値   なし
        //------------------------------------------------------------------
        protected void m_RsnCommon_MapCtrl1_ScrollMapStart(object sender, EventArgs e)
        {
            try
            {
                // bScroll records that the main map is scrolling. While it is set, the Position
                // handler shifts the overview by offsets instead of jumping and redrawing the
                // rectangle.
                MapCtrl1.bScroll = true;
                m_bMoveFlag = true;
                if (m_MapRect != null)
                {
                    m_MapRect.Visible = false;
                    MapCtrl1.UpdateItem(m_MapRect, false);
                    MapCtrl1.InvalidateCtrl();
                }
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }
        //------------------------------------------------------------------
        // 内容     MapCtrl1 Scroll_End処理
        // 引数     sender   入力  オブジェクト
        //          e        入力  イベント
        // 戻り値   なし
        //------------------------------------------------------------------
        protected void m_RsnCommon_MapCtrl1_ScrollMapEnd(object sender, EventArgs e)
        {
            try
            {
                // Clearing bScroll lets later Position events redraw the rectangle. Visible must
                // be set before DispMapRect, because DispMapRect updates the item only while it is
                // visible.
                MapCtrl1.bScroll = false;
                if (m_MapRect != null)
                {
                    m_MapRect.Visible = true;
                    DispMapRect();
                }
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }
        //------------------------------------------------------------------
        // 内容     Position処理(シンクロする)
        // 引数     sender   入力  オブジェクト
        //          e        入力  イベント
        // 戻り値   なし
        //------------------------------------------------------------------
        protected void m_RsnCommon_MapCtrl1_Position(object sender, EventArgs e)
        {
            try
            {
                // Without syncing, only the rectangle is redrawn, and not during a main map
                // scroll, while the rectangle is hidden.
                if (!m_bPosition)
                {
                    if (!MapCtrl1.bScroll)
                    {
                        DispMapRect();
                        MapCtrl1.InvalidateCtrl();
                    }
                    return;
                }

                IVertex iv = m_RsnCommon.MapCtrl1.GetCenterXY();
                // During a scroll the overview is shifted by the difference between the two
                // centres. For example, a main centre of (1000, 500) and an overview centre of
                // (900, 450) give MoveMap(100, 50, Add).
                if (MapCtrl1.bScroll)
                {
                    IVertex iv2 = MapCtrl1.GetCenterXY();
                    MapCtrl1.MoveMap(iv.X - iv2.X, iv.Y - iv2.Y, MoveMapMode.Add);
                }
                else
                {
                    MapCtrl1.JumpXY(iv.X, iv.Y);
                    DispMapRect();
                }
            }
            catch (Exception ex)
            {
                CRsnCommon.ShowErrMessage(ex);
            }
        }

        //------------------------------------------------------------------
        // 内容     地図枠を描画します
        // 引数     なし
        // 戻り値   なし
        //------------------------------------------------------------------
        protected void DispMapRect()
        {
            //地図枠を設定します
            CVertices vs = m_RsnCommon.MapCtrl1.GetWindowRect();
            // The corners come from vertices 1 and 2 of the main map's window outline, truncated
            // to int.
            CIRect rect = new CIRect((int)vs[1].X, (int)vs[1].Y, (int)vs[2].X, (int)vs[2].Y);

            // NotInvalidate is raised around the add or update and lowered afterwards. Callers
            // that need a repaint call InvalidateCtrl themselves.
            MapCtrl1.NotInvalidate = true;
            // The rectangle is built once, on layer 1 with a blue border of width 3. Later calls
            // only copy the new bounds into it and skip that while it is hidden, so a caller must
            // make it visible before calling here.
            if (m_MapRect == null)
            {
                //地図枠のポリゴンを生成します
                m_MapRect = new CAMObject();
                m_MapRect.Type = FigureType.UMAPRECT;

                CURect urect = new CURect();
                urect.LayerNo = 1;
                urect.FillStyle = FillStyleEnum.Solid;
                urect.BorderColor = System.Drawing.Color.Blue;
                urect.BorderWidth = 3;
                m_MapRect.ULayerObject = urect;
                
                rect.CopyTo(m_MapRect.Rect);

                MapCtrl1.AddItem(m_MapRect, false);
            }
            else if (m_MapRect.Visible)
            {
                rect.CopyTo(m_MapRect.Rect);
                MapCtrl1.UpdateItem(m_MapRect, false);
            }
            MapCtrl1.NotInvalidate = false;
        }

        /// <summary>
        /// Nothing happens when the template has no city map attributes. In city mode it shows only
        /// lines classed 境界線 and text classed 地名 and hides all symbols. It also lowers polygon
        /// VisibleMin to 0.005 where it is at most 0.05, so 0.03 becomes 0.005 while 0.1 stays.
        /// </summary>
        protected void SetMapAttr()
        {
            CMapAttrInfo mapAttr = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID, MapNoMode.CityMap);
            if (mapAttr == null)
            {
                return;
            }

            if (m_bCity)
            {
                foreach (CLineAttrInfo lineAttr in mapAttr.LineAttrInfos.Values)
                {
                    lineAttr.VisibleMin = 0.005;//%
                    lineAttr.Visible = false;
                    if (lineAttr.LBunrui == "境界線")
                    {
                        lineAttr.Visible = true;
                    }
                }
                foreach (CPolyAttrInfo polyAttr in mapAttr.PolyAttrInfos.Values)
                {
                    if (polyAttr.VisibleMin <= 0.05)
                    {
                        polyAttr.VisibleMin = 0.005;//%
                    }
                }
                foreach (CTextAttrInfo textAttr in mapAttr.TextAttrInfos.Values)
                {
                    textAttr.VisibleMin = 0.005;//%
                    textAttr.Visible = false;
                    if (textAttr.LBunrui == "地名")
                    {
                        textAttr.Visible = true;
                    }
                }
                foreach (CSymbAttrInfo symbAttr in mapAttr.SymbAttrInfos.Values)
                {
                    symbAttr.Visible = false;
                }
            }
            else
            {
                // Outside city mode, the attributes read above are replaced by a new object built
                // from the m_MapAttr snapshot taken in Init.
                mapAttr = m_MapAttr.GetNewObject();
            }
            MapCtrl1.SetMapAttrInfo(MapCtrl1.TemplateID, mapAttr);
        }
	}

	//------------------------------------------------------------------
    // クラス名     CSozokData 
    // 機能概要     相続税路線価属性用クラス
	//------------------------------------------------------------------
    public class CSozokData : CCommonData
    {
        private CEditFigure m_EditFigure;                        //仲介クラスへの参照
        private Rsn.UIForm.frmAttSozok m_frm;                    //相続税路線属性画面
        private ActiveMap.Map.MapObject.MapCtrl m_MapCtrl;                  //地図コンポーネントへの参照
        /// <summary>
        /// Set by SetMode. Only FormMode.View makes ResultData build the past-information list.
        /// </summary>
        private FormMode m_Mode;
        /// <summary>
        /// Table queried by GetSozokDataRread: M_SOUZOKU unless the second constructor supplies
        /// another name.
        /// </summary>
        private string m_TblName;

        /// <summary>
        /// Rows for the past-information list. It is replaced on each MakeDataList call and handed
        /// to frmRsnPastList.
        /// </summary>
        private System.Data.DataTable m_ListDispTbl;
        private Rsn.UIForm.frmRsnPastList m_frmPastList;

        /// <summary>
        /// Attribute values of the last record read, as strings. Clear resets each one to an empty
        /// string, and a DBNull column leaves its field empty.
        /// </summary>
        public string m_EL = "";
        public string m_Scode = "";
        public string m_Zcode = "";
        public string m_LinkNo = "";
        public string m_RosenK1 = "";
        public string m_Shakuchi1 = "";
        public string m_ChikakuK1 = "";
        public string m_Comment = "";
        public string m_RosenK2 = "";
        public string m_Shakuchi2 = "";
        public string m_ChikakuK2 = "";
        public string m_RosenK3 = "";
        public string m_Shakuchi3 = "";
        public string m_ChikakuK3 = "";

        public CSozokData(CEditFigure editFigure)
        {
			m_EditFigure       = editFigure; 
            //地図コンポーネント
            m_MapCtrl = m_EditFigure.RsnCommon.MapCtrl1;

            m_TblName = "M_SOUZOKU";
        }
        /// <summary>
        /// Runs the first constructor, then replaces the table name.
        /// </summary>
        public CSozokData(CEditFigure editFigure, string tblname) : this(editFigure)
        {
            m_TblName = tblname;
        }

        //--------------------------------------------------------------------
        // 属性ｺｰﾄﾞを元に、相続税路線価属性をＤＢより取得します
        //--------------------------------------------------------------------
        // 引数：ILinkCode 入力 リンクＩＤ     (存在するもの)
        // 引数：iCityCode 入力 自治体ｺｰﾄﾞ     (存在するもの)
        // 戻値：true   成功
        //       false  失敗（メッセージ表示すること）
        //--------------------------------------------------------------------
        private bool GetSozokDataRread(string ConStr, int CityCode, string LinkCode)
        {
            // Clear runs first so values from an earlier record cannot carry over into this one.
            // It also zeroes m_CityCode, which is set again just below.
            Clear();
            m_LinkCode = LinkCode;
            m_CityCode = CityCode;

            OleDbConnection cnSSSDB = new OleDbConnection(ConStr);
            //------------------------------------------------------
            try				//相続税属性データＤＢ接続処理
            //------------------------------------------------------
            { cnSSSDB.Open(); }
            catch { cnSSSDB.Dispose();throw; }
            //------------------------------------------------------
            OleDbDataReader rdr = null;
            OleDbCommand command = cnSSSDB.CreateCommand();
            // Only the table name is concatenated; the link code goes in through the ? parameter,
            // with null sent as an empty string.
            command.CommandText = "SELECT * FROM " + m_TblName
                                + " WHERE "
                                + "EL"
                                + "=?";
            command.Parameters.AddWithValue("@EL", LinkCode ?? "");
            try //////////////////////////////////////////////////////////////
            {
                rdr = command.ExecuteReader();
            }
            catch { command.Dispose();cnSSSDB.Close();cnSSSDB.Dispose();throw;
            }  //////////////////////////////////////////////////////////////
            try//////////////////////////////////////////////////////////////
            {
                // Only the first matching row is read. If no row matches, an exception is raised,
                // and the catch below closes the reader, command and connection before rethrowing,
                // so the method either returns true or throws.
                if (rdr.Read())
                {
                    if (rdr.IsDBNull(rdr.GetOrdinal("EL")) == false)//頭文字がＥ＝分譲地
                        m_EL = rdr["EL"].ToString();
                    if (rdr.IsDBNull(rdr.GetOrdinal("S_CODE")) == false)//街区コード
                        m_Scode = rdr["S_CODE"].ToString();
                    if (rdr.IsDBNull(rdr.GetOrdinal("Z_CODE")) == false)//図形面積
                        m_Zcode = rdr["Z_CODE"].ToString();
                    if (rdr.IsDBNull(rdr.GetOrdinal("LINKNO")) == false)//リンクＮＯ
                        m_LinkNo = rdr["LINKNO"].ToString();
                    if (rdr.IsDBNull(rdr.GetOrdinal("ROSEN_K")) == false)//路線価
                        m_RosenK1 = rdr["ROSEN_K"].ToString();
                    if (rdr.IsDBNull(rdr.GetOrdinal("SHAKUCHI")) == false)//借地権割合
                        m_Shakuchi1 = rdr["SHAKUCHI"].ToString();
                    if (rdr.IsDBNull(rdr.GetOrdinal("CHIKU_K")) == false)//借地権 %
                        m_ChikakuK1 = rdr["CHIKU_K"].ToString();
                    if (rdr.IsDBNull(rdr.GetOrdinal("COMMENT")) == false)//□備考
                        m_Comment = rdr["COMMENT"].ToString();
                    // 追加１
                    if (rdr.IsDBNull(rdr.GetOrdinal("ROSEN_K_1")) == false)//路線価
                        m_RosenK2 = rdr["ROSEN_K_1"].ToString();
                    if (rdr.IsDBNull(rdr.GetOrdinal("SHAKUCHI_1")) == false)//借地権割合
                        m_Shakuchi2 = rdr["SHAKUCHI_1"].ToString();
                    if (rdr.IsDBNull(rdr.GetOrdinal("CHIKU_K_1")) == false)//借地権 %
                        m_ChikakuK2 = rdr["CHIKU_K_1"].ToString();
                    // 追加２
                    if (rdr.IsDBNull(rdr.GetOrdinal("ROSEN_K_2")) == false)//路線価
                        m_RosenK3 = rdr["ROSEN_K_2"].ToString();
                    if (rdr.IsDBNull(rdr.GetOrdinal("SHAKUCHI_2")) == false)//借地権割合
                        m_Shakuchi3 = rdr["SHAKUCHI_2"].ToString();
                    if (rdr.IsDBNull(rdr.GetOrdinal("CHIKU_K_2")) == false)//借地権 %
                        m_ChikakuK3 = rdr["CHIKU_K_2"].ToString();

                    rdr.Close();
                    command.Dispose();
                    cnSSSDB.Close();
                    cnSSSDB.Dispose();
                }
                else
                {
                    throw new Exception("相続税路線価属性データがありません。");
                }
            }
            catch
            {
                rdr.Close();
                command.Dispose();
                cnSSSDB.Close();
                cnSSSDB.Dispose();
                throw;
            } //////////////////////////////////////////////////////////////
            return true;
        }
        public bool GetSozokDataMdb(string LinkCode, string mdb)
        {
            //リンクコードより属性を取得
            string conStr = CRsnCommon.GetCatFileMdbConStr(mdb);
            // Reads from the given mdb file using the city code currently being edited.
            return GetSozokDataRread(conStr, m_EditFigure.RsnCommon.EditCityCode, LinkCode);
        }
        public bool GetSozokData(int CityCode, string LinkCode)
        {
            string conStr = CRsnCommon.GetConStr(CityCode);
            return GetSozokDataRread(conStr, CityCode, LinkCode);           
        }

        //---------------------------------------------------------
        // 過去情報検索一覧のための、DataGrid表示用リストを作成する
        //---------------------------------------------------------
        // 引数：なし
        // 戻値：なし
        //---------------------------------------------------------
        private bool MakeDataList(int CityCode, string LinkCode)
        {
            // Any earlier table is released before the new one is fetched. True means a non-null
            // table came back, even one with no rows.
            if (m_ListDispTbl != null)
            {
                m_ListDispTbl.Dispose();
                m_ListDispTbl.Clear();
            }
            m_ListDispTbl = m_EditFigure.RsnCommon.GetAttViewSelectList(DataKind.Szk, LinkCode, CityCode);
            if (m_ListDispTbl == null) return false;
            return true;
        }
        #region //   関数オーバーライド部

        //------------------------------------------------
        // 属性応答処理でのデータ種別の取得(オーバーライド)
        //------------------------------------------------
        // 引数：なし
        // 戻値：なし
        //------------------------------------------------
        public override DataKind Type { get { return DataKind.Szk; } }
        // データ初期化
        public override void Clear()
        {
            m_CityCode = 0;
            m_EL = "";
            m_Scode = "";
            m_Zcode = "";
            m_LinkNo = "";
            m_RosenK1 = "";
            m_Shakuchi1 = "";
            m_ChikakuK1 = "";
            m_Comment = "";
            m_RosenK2 = "";
            m_Shakuchi2 = "";
            m_ChikakuK2 = "";
            m_RosenK3 = "";
            m_Shakuchi3 = "";
            m_ChikakuK3 = "";
        }
        // モード設定
        public override void SetMode(FormMode mode)
        {
            m_Mode = mode;
        }
        // 結果データを設定してフォームを再表示する
        public override void ResultData(CAMObject am)
        {
            bool bPrev = false;
            int iCode = 0;
            // Returns without a message when am is null, and with one when the city code check
            // fails. Otherwise it loads the record and then either opens or refreshes the past
            // list, when view mode found past data, or opens or refreshes the attribute form.
            if (am == null) return;
            iCode = m_EditFigure.RsnCommon.GetAmObjectToCityCode(am);
            m_LinkCode = am.LinkCode;

            if (m_EditFigure.RsnCommon.Check_AttributeCityCode(iCode, DataKind.Szk) == false)
            {
                CRsnCommon.ShowErrMessage(new Exception("図形が見つかりません。"));
                return;
            }
            
            try
            {
                // Any failure while reading, including a missing record, ends here with a message
                // and leaves the forms as they were.
                GetSozokData(iCode, m_LinkCode);
            }catch{
                CRsnCommon.ShowErrMessage(new Exception("相続税路線価属性データの取得に失敗しました。"));
                return;
            }
            // 画面に表示するデータの作成
            if (m_Mode == FormMode.View)
            {
                bPrev = MakeDataList(iCode, m_LinkCode);
            }
            // 画面未表示 ---------------------
            if (m_frmPastList == null)
            {
                if (bPrev)
                {       //過去情報あり
                    if (m_frm != null)
                    {
                        // The Closed handler is detached before closing, so m_frm_Closed does not
                        // run and call EditFigureEnd while the edit continues in the list form.
                        m_frm.Closed -= new System.EventHandler(m_frm_Closed);
                        m_frm.Close();
                        m_frm.Dispose();
                        m_frm = null;
                    }
                    m_frmPastList = new Rsn.UIForm.frmRsnPastList(DataKind.Szk, m_EditFigure, m_ListDispTbl, FormMode.View);
                    m_frmPastList.Owner = m_EditFigure.RsnCommon.MainForm;
                    m_frmPastList.Show();
                    m_frmPastList.Closed += new System.EventHandler(m_frmPastList_Closed);
                    return;
                }
            }
            // 画面表示済 ----------------------
            if (m_frmPastList != null)
            {
                if (bPrev)
                {       //過去情報あり
                    m_frmPastList.SetData(m_ListDispTbl);
                    return;
                }
            }
            // Without past data, the attribute form is shown, and any open list form is closed the
            // same way first. An attribute form that is already open is just refreshed with
            // SetData.
            if (m_frm == null)
            {
                if (m_frmPastList != null)
                {
                    m_frmPastList.Closed -= new System.EventHandler(m_frmPastList_Closed);
                    m_frmPastList.Close();
                    m_frmPastList.Dispose();
                    m_frmPastList = null;
                }
                m_frm = new Rsn.UIForm.frmAttSozok(this);
                m_frm.Owner = m_EditFigure.RsnCommon.MainForm;
                m_frm.Closed += new System.EventHandler(m_frm_Closed);
                m_frm.Show();
            }
            else
            {
                m_frm.SetData();
            }
        }
        /// <summary>
        /// Closing a shown form raises Closed, so the handlers below dispose it, clear the field
        /// and end the figure edit.
        /// </summary>
        public override void GetDataEnd()
        {
            if (m_frm != null)
            {
                m_frm.Close();
            }
            if (m_frmPastList != null)
            {
                m_frmPastList.Close();
            }
        }
        // 図形タイプを返す
        public override ActiveMap.Map.MapObject.FigureType GetFigureType()
        {
            return ActiveMap.Map.MapObject.FigureType.USOZOKUROSEN;
        }
		#endregion

        /// <summary>
        /// Detaches itself, disposes the form and clears the field so the next ResultData creates a
        /// new one, then ends the figure edit.
        /// </summary>
        private void m_frm_Closed(object sender, EventArgs e)
        {
            m_frm.Closed -= new System.EventHandler(m_frm_Closed);
            m_frm.Dispose();
            m_frm = null;
            m_EditFigure.EditFigureEnd();
        }
        private void m_frmPastList_Closed(object sender, EventArgs e)
        {
            m_frmPastList.Closed -= new System.EventHandler(m_frmPastList_Closed);
            m_frmPastList.Dispose();
            m_frmPastList = null;
            m_EditFigure.EditFigureEnd();
        }
    }
}
