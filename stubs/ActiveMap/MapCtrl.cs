// Stand-in for the outside GIS engine: the map control. It keeps the view (centre, scale), the
// user-layer figures of the map clients shown in it, the settings callers make per layer, and
// draws the figures plainly. Vendor map files are not read; no background map is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActiveMap.Map.MapObject
{
	/// <summary>地図を印刷できる表示</summary>
	public interface IAmPrint
	{
		/// <summary>地図範囲 mapRect を出力先の枠 dest に描く</summary>
		void PrintMap(Graphics g, Rectangle dest, CIRect mapRect);
	}

	[ToolboxItem(true)]
	public partial class MapCtrl : UserControl, IAmPrint
	{
		private static int s_NextCtrlID = 1;
		private static readonly Dictionary<int, WeakReference> s_Ctrls = new Dictionary<int, WeakReference>();

		/// <summary>MapCtrlID の地図</summary>
		internal static MapCtrl FromID(int id)
		{
			WeakReference w;
			return s_Ctrls.TryGetValue(id, out w) ? w.Target as MapCtrl : null;
		}

		// 表示の状態
		private double m_CenterX, m_CenterY;
		private int m_MapScale = 2500;
		private bool m_NotInvalidate;

		// 表示しているクライアント（ID → クライアント）と、クライアントの無い図形の置き場
		private readonly SortedDictionary<int, CMapClient> m_Clients = new SortedDictionary<int, CMapClient>();
		private readonly ULayerStore m_Local = new ULayerStore(null);

		public MapCtrl()
		{
			MapCtrlID = s_NextCtrlID++;
			s_Ctrls[MapCtrlID] = new WeakReference(this);
			DoubleBuffered = true;
			BackColor = Color.White;
			SetStyle(ControlStyles.Selectable, true);
		}

		#region 設定だけを保つ性質（デザイナが設定するもの）
		public int MapCtrlID { get; }
		public int DefaultMapClientID { get; set; } = -1;
		public int TemplateID { get; set; }
		public CMapAttrInfos TemplateAttrInfos { get; } = new CMapAttrInfos();
		public object AmMeshes { get; set; }
		public Color AreaSearchBorderColor { get; set; }
		public BorderStyleEnum AreaSearchBorderStyle { get; set; }
		public short AreaSearchBorderWidth { get; set; } = 1;
		public Color AreaSearchFillColor { get; set; }
		public FillStyleEnum AreaSearchFillStyle { get; set; }
		public bool AutoScrollMap { get; set; }
		public int AutoScrollRange { get; set; }
		public Color CalcBorderColor { get; set; } = Color.Black;
		public BorderStyleEnum CalcBorderStyle { get; set; }
		public short CalcBorderWidth { get; set; } = 1;
		public Color CalcFillColor { get; set; }
		public FillStyleEnum CalcFillStyle { get; set; }
		public DragMoveMode DragMove { get; set; }
		public MouseButtons DragMoveButton { get; set; } = MouseButtons.Left;
		public DrawCircModeEnum DrawCircMode { get; set; }
		public bool FillItemFolder { get; set; }
		public string FillItemFolderName { get; set; }
		public bool FillItemInfo { get; set; }
		public MapKindMode Kind { get; set; }
		public float MapAngle { get; set; }
		public bool MapThroughMode { get; set; }
		public IMoveDrawFilter MoveDrawFilter { get; set; }
		public bool MultiDisplayMode { get; set; }
		public int NoScrollRange { get; set; }
		public bool NotEditUlayer { get; set; }
		public Color PrintFrameBorderColor { get; set; }
		public BorderStyleEnum PrintFrameBorderStyle { get; set; }
		public short PrintFrameBorderWidth { get; set; } = 1;
		public bool PrintSearchArea { get; set; }
		public bool Scroll360 { get; set; }
		public float ScrollRate { get; set; }
		public bool ShowScrollBarMap { get; set; }
		public bool SizePrintDisplay { get; set; }
		public bool SmoothScroll { get; set; }
		public string StrokeFontFileName { get; set; }
		/// <summary>追加・変更・削除をすぐにユーザレイヤ DB へ書くか</summary>
		public bool ToULayDatabase { get; set; }
		public bool ToULayFile { get; set; }
		public object UserOperationMode { get; set; }
		public ZoomMode ZoomMode { get; set; }
		public short ZoomSizeUnit { get; set; }
		public Cursor MousePointer { get { return Cursor; } set { Cursor = value ?? Cursors.Default; } }
		#endregion

		#region 新しく描く図形の属性（U...）
		public short UAValue { get; set; }
		public bool UAddSelectMode { get; set; }
		public short UArrowSize { get; set; }
		public ArrowTypeEnum UArrowTypeE { get; set; }
		public ArrowTypeEnum UArrowTypeS { get; set; }
		public string UBmpFileName { get; set; }
		public Color UBmpTransparentColor { get; set; }
		public bool UBmpTransparentFlg { get; set; }
		public Color UBorderColor { get; set; } = Color.Black;
		public BorderStyleEnum UBorderStyle { get; set; }
		public short UBorderWidth { get; set; } = 1;
		public short UCircLen { get; set; }
		public short UCircLenMax { get; set; }
		public bool UDragMoveItemMode { get; set; }
		public object UDrawOrder { get; set; }
		public bool UEditSearchMode { get; set; }
		public ULayerEditSelectMode UEditSelectMode { get; set; }
		public Color UFillColor { get; set; } = Color.White;
		public bool UFillOrigin { get; set; }
		public FillStyleEnum UFillStyle { get; set; }
		public long UFlag { get; set; }
		public Color UFontBackColor { get; set; } = Color.White;
		public bool UFontBold { get; set; }
		public Color UFontForeColor { get; set; } = Color.Black;
		public bool UFontItalic { get; set; }
		public string UFontName { get; set; } = "MS UI Gothic";
		public short UFontSize { get; set; } = 12;
		public bool UFontStrikethru { get; set; }
		public bool UFontUnderline { get; set; }
		public GroupEditMode UGroupEditMode { get; set; }
		public bool UGroupSelectMode { get; set; }
		public short ULimitText { get; set; }
		public string UName { get; set; }
		public short UOrientation { get; set; }
		public short UPlotSize { get; set; } = 10;
		public bool USelectMovePointMode { get; set; }
		public bool USelectSearchMode { get; set; }
		public short USymbolNo { get; set; } = 1;
		public short USymbolSize { get; set; } = 40;
		public UToolTipModeEnum UToolTipMode { get; set; }
		#endregion

		#region イベント
		public event EventHandler Zoom;
		public event EventHandler Position;
		public event EventHandler ScrollMapStart;
		public event EventHandler ScrollMapEnd;
		public event MouseEventHandler MouseDownMap;
		public event MouseEventHandler MouseUpMap;
		public event SelectItemResultEventHandler SelectItemResult;
		public event ItemResultEventHandler FindItemResult;
		public event ULayerEditLocalEventHandler ULayerEditLocal;
		public event ULayerEditBeforeEventHandler ULayerEditBefore;
		public event ChangeModeEventHandler ChangeMode;
		public event CalcResultEventHandler CalcResult;
		public event MapErrorEventHandler MapError;

		private void OnZoom() { if (Zoom != null) Zoom(this, EventArgs.Empty); }
		private void OnPosition() { if (Position != null) Position(this, EventArgs.Empty); }
		internal void OnMapError(Exception ex) { if (MapError != null) MapError(this, new MapErrorEventArgs(ex)); }
		#endregion

		#region クライアント
		internal void AddClient(CMapClient c)
		{
			m_Clients[c.MapClientID] = c;
			if (m_CenterX == 0 && m_CenterY == 0) FitToData();
			InvalidateCtrl();
		}

		internal void RemoveClient(CMapClient c)
		{
			m_Clients.Remove(c.MapClientID);
			InvalidateCtrl();
		}

		/// <summary>クライアント ID の図形置き場（0 や未知の ID は既定のクライアント、無ければ地図自身）</summary>
		internal ULayerStore Store(int clientID)
		{
			CMapClient c;
			if (clientID > 0 && m_Clients.TryGetValue(clientID, out c) && c.Store != null) return c.Store;
			if (m_Clients.TryGetValue(DefaultMapClientID, out c) && c.Store != null) return c.Store;
			return m_Local;
		}

		/// <summary>表示中のすべての図形置き場</summary>
		internal IEnumerable<ULayerStore> Stores()
		{
			foreach (CMapClient c in m_Clients.Values) if (c.Store != null) yield return c.Store;
			yield return m_Local;
		}

		/// <summary>最初のクライアントの図形が入るように表示する</summary>
		private void FitToData()
		{
			CIRect r = new CIRect();
			foreach (ULayerStore s in Stores())
				foreach (ULayer l in s.Layers.Values)
					foreach (CAMObject am in l.Top) r = r | am.Rect;
			if (!r.IsEmpty) SetWindowRect(r);
		}
		#endregion

		#region 表示範囲と座標変換
		/// <summary>縮尺の分母</summary>
		public int MapScale
		{
			get { return m_MapScale; }
			set
			{
				if (value <= 0 || value == m_MapScale) return;
				m_MapScale = value;
				OnZoom();
				InvalidateCtrl();
			}
		}

		/// <summary>拡大率（1000000 / 縮尺の分母）</summary>
		public double ZoomSize
		{
			get { return MapScaleToZoomSize(m_MapScale); }
			set { if (value > 0) MapScale = (int)Math.Round(ZoomSizeToMapScale(value)); }
		}

		public double MapScaleToZoomSize(double scale) { return scale <= 0 ? 0 : 1000000.0 / scale; }
		public double ZoomSizeToMapScale(double zoom) { return zoom <= 0 ? 0 : 1000000.0 / zoom; }

		/// <summary>スクロール（ドラッグ）中か</summary>
		public bool bScroll { get; set; }

		// 印刷中は出力先の枠の大きさ
		private int m_PrintW, m_PrintH;
		private int ViewWidth { get { return m_PrintW > 0 ? m_PrintW : Width; } }
		private int ViewHeight { get { return m_PrintH > 0 ? m_PrintH : Height; } }

		/// <summary>１画素の地図単位（X、Y）</summary>
		internal void UnitsPerPixel(out double ux, out double uy)
		{
			double mx, my;
			CMapCalc.UnitMetres(m_CenterY * CMapCalc.UnitDeg, out mx, out my);
			double mpp = m_MapScale * 0.0254 / 96.0;
			ux = mpp / (mx > 0 ? mx : my);
			uy = mpp / my;
		}

		public CIVertex MapXYToPixel(IVertex v)
		{
			int x, y;
			MapXYToPixel(v.X, v.Y, out x, out y);
			return new CIVertex(x, y);
		}

		public void MapXYToPixel(int mx, int my, out int px, out int py)
		{
			double ux, uy;
			UnitsPerPixel(out ux, out uy);
			px = (int)Math.Round((mx - m_CenterX) / ux + ViewWidth / 2.0);
			py = (int)Math.Round(ViewHeight / 2.0 - (my - m_CenterY) / uy);
		}

		public CIVertex PixelToMapXY(IVertex v)
		{
			int x = 0, y = 0;
			PixelToMapXY(v.X, v.Y, ref x, ref y);
			return new CIVertex(x, y);
		}

		public void PixelToMapXY(int px, int py, ref int mx, ref int my)
		{
			double ux, uy;
			UnitsPerPixel(out ux, out uy);
			mx = (int)Math.Round(m_CenterX + (px - ViewWidth / 2.0) * ux);
			my = (int)Math.Round(m_CenterY - (py - ViewHeight / 2.0) * uy);
		}

		/// <summary>画素の長さ → 地図の長さ</summary>
		public double PixelLenToMapLen(DistanceMapMode mode, int pixels)
		{
			double ux, uy;
			UnitsPerPixel(out ux, out uy);
			return pixels * (mode == DistanceMapMode.DMapX ? ux : uy);
		}

		/// <summary>地上距離（m）→ 地図の長さ（DMapX は X 方向、他は Y 方向）</summary>
		public double DistanceToMapXY(DistanceMapMode mode, int metres)
		{
			double mx, my;
			CMapCalc.UnitMetres(m_CenterY * CMapCalc.UnitDeg, out mx, out my);
			return metres / (mode == DistanceMapMode.DMapX ? (mx > 0 ? mx : my) : my);
		}

		public IVertex GetCenterXY() { return new CIVertex((int)Math.Round(m_CenterX), (int)Math.Round(m_CenterY)); }

		/// <summary>地図の点を中心にする</summary>
		public void JumpXY(int x, int y)
		{
			m_CenterX = x;
			m_CenterY = y;
			OnPosition();
			InvalidateCtrl();
		}

		/// <summary>"経度,緯度" の位置へ移る</summary>
		public void JumpMap(string en)
		{
			IVertex v = CMapCalc.ENtoXY(en);
			if (v.X != 0 || v.Y != 0) JumpXY(v.X, v.Y);
		}

		/// <summary>表示を dx, dy（地図単位）だけずらす</summary>
		public void MoveMap(int dx, int dy, MoveMapMode mode)
		{
			m_CenterX += dx;
			m_CenterY += dy;
			OnPosition();
			InvalidateCtrl();
		}

		/// <summary>図形が入るように表示する</summary>
		public void JumpItem(CAMObject am)
		{
			CAMObjects found = GetItem(am);
			CIRect r = found.Count > 0 ? found[1].Rect : am.Rect;
			if (r.IsEmpty) return;
			SetWindowRect(r);
		}

		/// <summary>矩形が入るように中心と縮尺を決める</summary>
		public void SetWindowRect(IRect rect)
		{
			if (rect == null) return;
			CIRect r = new CIRect(rect);
			m_CenterX = (r.Left + r.Right) / 2.0;
			m_CenterY = (r.Top + r.Bottom) / 2.0;
			double ux, uy;
			int save = m_MapScale;
			m_MapScale = 1000;
			UnitsPerPixel(out ux, out uy);
			double w = Math.Max(1, Width), h = Math.Max(1, Height);
			double need = Math.Max(r.Width / ux / w, r.Height / uy / h);
			m_MapScale = need > 0 ? (int)Math.Max(100, Math.Ceiling(1000 * need)) : save;
			OnPosition();
			if (m_MapScale != save) OnZoom();
			InvalidateCtrl();
		}

		/// <summary>表示範囲（地図座標）</summary>
		public void GetWindowRect(out CIRect rect)
		{
			int l = 0, t = 0, r = 0, b = 0;
			PixelToMapXY(0, 0, ref l, ref t);
			PixelToMapXY(Width, Height, ref r, ref b);
			rect = new CIRect(l, t, r, b);
		}

		/// <summary>表示範囲の四隅（左上、右上、右下、左下）</summary>
		public CVertices GetWindowRect()
		{
			CIRect r;
			GetWindowRect(out r);
			return r.ToVertices();
		}
		#endregion

		#region 再描画
		/// <summary>真の間は InvalidateCtrl で描き直さない</summary>
		public bool NotInvalidate
		{
			get { return m_NotInvalidate; }
			set { m_NotInvalidate = value; }
		}

		public void InvalidateCtrl()
		{
			if (m_NotInvalidate) return;
			Invalidate();
		}
		#endregion

		#region 背景地図の設定（背景地図は描かないので設定を保つだけ）
		private readonly Hashtable m_DrawMap = new Hashtable();

		public void SetDrawMap(MapNoMode mapNo, bool draw) { m_DrawMap["d" + (int)mapNo] = draw; }
		public void SetDrawMapLayer(MapNoMode mapNo, int layer, bool draw) { m_DrawMap["d" + (int)mapNo + "-" + layer] = draw; }
		public void SetDrawMapMin(MapNoMode mapNo, double zoom) { m_DrawMap["min" + (int)mapNo] = zoom; }
		public void SetDrawMapMax(MapNoMode mapNo, double zoom) { m_DrawMap["max" + (int)mapNo] = zoom; }
		public void SetDrawMapLayerMin(MapNoMode mapNo, int layer, double zoom) { m_DrawMap["min" + (int)mapNo + "-" + layer] = zoom; }

		/// <summary>背景地図の描画属性。設定されたもの、無ければ接続中の背景地図 DB の 地図レイヤ 表から作る。</summary>
		public CMapAttrInfo GetMapAttrInfo(int templateID, MapNoMode mapNo)
		{
			CMapAttrInfo a = TemplateAttrInfos[mapNo];
			if (a == null)
			{
				a = MapTemplate.Read(m_Clients.Values, mapNo);
				if (a != null) TemplateAttrInfos.Add(a);
			}
			return a == null ? null : a.GetNewObject();
		}

		public void SetMapAttrInfo(int templateID, CMapAttrInfo attr)
		{
			if (attr == null) return;
			TemplateAttrInfos.Add(attr.GetNewObject());
			InvalidateCtrl();
		}

		/// <summary>図形が属する代表行政界のコード（市区町村コード、5 桁）</summary>
		public string GetDaihyoGyoseikaiCode(string linkCode)
		{
			CAMObject am = new CAMObject();
			am.LinkCode = linkCode;
			CAMObjects f = GetItem(am);
			if (f.Count < 1 || f[1].ULayerObject == null) return "";
			return f[1].ULayerObject.Flag.ToString("00000");
		}
		#endregion

		#region IAmPrint
		void IAmPrint.PrintMap(Graphics g, Rectangle dest, CIRect mapRect)
		{
			double cx = m_CenterX, cy = m_CenterY;
			int scale = m_MapScale;
			Size size = Size;
			try
			{
				m_CenterX = (mapRect.Left + mapRect.Right) / 2.0;
				m_CenterY = (mapRect.Top + mapRect.Bottom) / 2.0;
				double ux, uy;
				UnitsPerPixel(out ux, out uy);
				// 出力先の１単位を１画素として、地図範囲が枠に入る縮尺
				double need = Math.Max(mapRect.Width / ux / Math.Max(1, dest.Width), mapRect.Height / uy / Math.Max(1, dest.Height));
				m_MapScale = (int)Math.Max(1, Math.Ceiling(m_MapScale * need));
				m_PrintW = Math.Max(1, dest.Width);
				m_PrintH = Math.Max(1, dest.Height);
				g.TranslateTransform(dest.Left, dest.Top);
				g.SetClip(new Rectangle(0, 0, dest.Width, dest.Height));
				DrawAll(g, dest.Width, dest.Height, true);
			}
			finally
			{
				g.ResetTransform();
				g.ResetClip();
				m_PrintW = m_PrintH = 0;
				m_CenterX = cx; m_CenterY = cy; m_MapScale = scale;
			}
		}
		#endregion
	}

	/// <summary>背景地図 DB の 地図レイヤ 表から描画属性を作る（図形：1 線、2 ポリゴン、3 記号、4 文字）</summary>
	internal static class MapTemplate
	{
		internal static CMapAttrInfo Read(IEnumerable<CMapClient> clients, MapNoMode mapNo)
		{
			foreach (CMapClient c in clients)
			{
				if (string.IsNullOrEmpty(c.ConnectMap)) continue;
				try
				{
					using (System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(c.ConnectMap))
					{
						cn.Open();
						if (!ULayerStore.TableExists(cn, "地図レイヤ")) continue;
						System.Data.DataTable dt = ULayerStore.Query(cn, "SELECT * FROM 地図レイヤ WHERE 種類 = " + (int)mapNo);
						if (dt.Rows.Count == 0) continue;
						CMapAttrInfo a = new CMapAttrInfo(mapNo);
						foreach (System.Data.DataRow r in dt.Rows)
						{
							int layer = ULayerStore.Int(r, "コード番号");
							Color col = ColorUtil.FromInt(ULayerStore.Int(r, "FillColor"));
							switch (ULayerStore.Int(r, "図形"))
							{
								case 1: { CLineAttrInfo i = new CLineAttrInfo(); i.LayerNo = layer; i.BorderColor = col; a.LineAttrInfos.Add(i); break; }
								case 2: { CPolyAttrInfo i = new CPolyAttrInfo(); i.LayerNo = layer; i.FillColor = col; a.PolyAttrInfos.Add(i); break; }
								case 3: { CSymbAttrInfo i = new CSymbAttrInfo(); i.LayerNo = layer; i.BorderColor = col; a.SymbAttrInfos.Add(i); break; }
								case 4: { CTextAttrInfo i = new CTextAttrInfo(); i.LayerNo = layer; i.ForeColor = col; a.TextAttrInfos.Add(i); break; }
							}
						}
						return a;
					}
				}
				catch (Exception)
				{
				}
			}
			return null;
		}
	}
}
