// Stand-in for the outside GIS engine: mouse work on the map control (map events in map
// coordinates, drag scrolling, wheel zoom, drawing new figures on the edited layer, moving
// figures and vertices, selection, item search and distance/area measuring).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiveMap.Map.MapObject
{
	public partial class MapCtrl
	{
		private int m_EditLayer;
		private ULayerModeEnum m_EditMode = ULayerModeEnum.Nomenu;
		private CULayerEditContents m_Contents;
		private bool m_Suspend;
		private Point m_Down, m_LastPixel;
		private bool m_Dragging;
		// この地図の上で押されたボタンがまだ離されていないか（ドラッグはそのときだけ）
		private bool m_Pressed;
		private IVertex m_Mouse = new CIVertex();
		private OperationMode m_OpMode = OperationMode.MODE_NORMALEDIT;
		// 図形・頂点の移動
		private CAMObject m_Moving;
		private IVertex m_MoveFrom;
		private int m_MovePoint;
		// 距離・面積の計測（m_CalcEnded: ダブルクリックで終えた。その最後のボタンを離すのは点にしない）
		private CVertices m_Calc;
		private bool m_CalcEnded;

		/// <summary>距離・面積の計測のしかた</summary>
		public CalcModeEnum CalcMode { get; set; }
		/// <summary>計測中か</summary>
		public bool DuringCalc { get { return m_Calc != null && m_Calc.Count > 0; } }

		/// <summary>最後のマウス位置（地図座標）</summary>
		public IVertex GetXY() { return new CIVertex(m_Mouse.X, m_Mouse.Y); }

		#region 編集モード
		/// <summary>レイヤをマウスで編集するモードにする</summary>
		public void EditUlayer(int layer, ULayerModeEnum mode)
		{
			OperationMode before = m_OpMode;
			m_EditLayer = layer;
			m_EditMode = mode;
			m_Contents = null;
			m_Suspend = false;
			m_OpMode = mode == ULayerModeEnum.Nomenu ? OperationMode.MODE_NORMALEDIT : OperationMode.MODE_ULAYER;
			if (ChangeMode != null && before != m_OpMode) ChangeMode(this, new ChangeModeEventArgs(before, m_OpMode, (int)SubModeEnum.NORMALEDIT_NONE));
			InvalidateCtrl();
		}

		private bool AddingLine { get { return m_EditMode == ULayerModeEnum.mapEditLine; } }
		private bool AddingPoly { get { return m_EditMode == ULayerModeEnum.mapEditPoly || m_EditMode == ULayerModeEnum.SelPointRect; } }
		private bool AddingPoint { get { return m_EditMode == ULayerModeEnum.mapEditPoint; } }
		private bool Editing { get { return m_EditMode == ULayerModeEnum.Edit; } }

		/// <summary>描いている途中の図形</summary>
		public CULayerEditContents GetULayerEditContents()
		{
			if (m_Contents == null && (AddingLine || AddingPoly)) m_Contents = NewContents();
			return m_Contents;
		}

		private CULayerEditContents NewContents()
		{
			CULayerEditContents c = new CULayerEditContents();
			c.EditMode = ULayerEditMode.Add;
			CAMObject am = new CAMObject();
			if (AddingPoly)
			{
				CUPoly p = new CUPoly();
				p.BorderColor = UBorderColor; p.BorderWidth = UBorderWidth; p.BorderStyle = UBorderStyle;
				p.FillColor = UFillColor; p.FillStyle = UFillStyle;
				am.ULayerObject = p;
			}
			else
			{
				CULine l = new CULine();
				l.BorderColor = UBorderColor; l.BorderWidth = UBorderWidth; l.BorderStyle = UBorderStyle;
				l.StartArrowType = UArrowTypeS; l.EndArrowType = UArrowTypeE; l.ArrowSize = UArrowSize;
				am.ULayerObject = l;
			}
			am.ULayerObject.LayerNo = m_EditLayer;
			am.ULayerObject.Flag = (int)UFlag;
			am.ULayerObject.Name = UName;
			am.Type = CULayCommon.GetFigureType(am.ULayerObject.Type);
			am.MapClientID = DefaultMapClientID;
			c.AMObject = am;
			return c;
		}

		/// <summary>描いている図形に点を足す（プログラムが渡した点はそのまま）</summary>
		public void SetULayerEditPoint(IVertex vt)
		{
			AddEditPoint(vt, false);
		}

		/// <summary>点を足す。bAsk ならクリックした点としてレイヤの IULayerEditInfo に渡し、取りやめれば足さない。</summary>
		private void AddEditPoint(IVertex vt, bool bAsk)
		{
			CULayerEditContents c = GetULayerEditContents();
			if (c == null || vt == null) return;
			c.EditPoint = new CIVertex(vt.X, vt.Y);
			c.EditMode = ULayerEditMode.Add;
			c.Cancel = false;
			IULayerEditInfo info = Setting(m_EditLayer).EditInfo;
			if (bAsk && info != null) info.EditULayer(c);
			if (!c.Cancel) c.AMObject.Vertices.Add(c.EditPoint.X, c.EditPoint.Y);
			InvalidateCtrl();
		}

		/// <summary>マウスでの編集を一時止める</summary>
		public void SuspendEditULayer() { m_Suspend = true; }
		public void ResumeEditULayer() { m_Suspend = false; }

		/// <summary>描いている図形を確定し、地図に加える（SelPointRect では範囲として SelectItemResult で渡す）</summary>
		public void FixUFigure()
		{
			CULayerEditContents c = m_Contents;
			if (m_EditMode == ULayerModeEnum.SelPointRect)
			{
				bool ok = c != null && c.AMObject != null && CCalcUtil.DistinctCount(c.AMObject.Vertices) >= 3;
				if (SelectItemResult != null) SelectItemResult(this, new SelectItemResultEventArgs(ok ? Copy(c.AMObject) : null, SelectModeEnum.Select));
				m_Contents = null;
				InvalidateCtrl();
				return;
			}
			m_Contents = null;
			if (c == null || c.AMObject == null) return;
			int need = c.AMObject.ULayerObject is CUPoly ? 3 : 2;
			if (CCalcUtil.DistinctCount(c.AMObject.Vertices) < need) { InvalidateCtrl(); return; }
			AddItem(c.AMObject, ToULayDatabase);
		}

		private void CancelEdit()
		{
			m_Contents = null;
			m_Moving = null;
		}

		/// <summary>選択中の図形を、マウスで動かし始める（vt はつかんだ点）</summary>
		public void MoveItem(IVertex vt)
		{
			CAMObject sel = SelectItem;
			if (sel == null) return;
			CAMObject cur = null;
			// SetSelectItem(parent, child) で要素が指定されていればその要素を動かす
			if (!string.IsNullOrEmpty(m_SelectChild))
			{
				CAMObject key = new CAMObject();
				key.LinkCode = m_SelectChild;
				key.MapClientID = sel.MapClientID;
				Find(key, out cur);
			}
			if (cur == null) Find(sel, out cur);
			m_Moving = Copy(cur ?? sel);
			m_MoveFrom = vt == null ? GetXY() : new CIVertex(vt.X, vt.Y);
			m_MovePoint = 0;
		}

		public void MoveItem() { MoveItem(null); }

		/// <summary>選択中の図形の index 番目（1 から）の頂点を動かし始める</summary>
		public void MoveItemPoint(int index)
		{
			MoveItem(null);
			m_MovePoint = index;
		}
		#endregion

		#region マウス
		private MouseEventArgs MapArgs(MouseEventArgs e)
		{
			int x = 0, y = 0;
			PixelToMapXY(e.X, e.Y, ref x, ref y);
			return new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			m_Down = m_LastPixel = e.Location;
			m_Dragging = false;
			m_Pressed = true;
			MouseEventArgs m = MapArgs(e);
			m_Mouse = new CIVertex(m.X, m.Y);
			if (MouseDownMap != null) MouseDownMap(this, m);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			int x = 0, y = 0;
			PixelToMapXY(e.X, e.Y, ref x, ref y);
			m_Mouse = new CIVertex(x, y);
			bool drawing = m_Contents != null || m_Moving != null || DuringCalc;
			if (m_Pressed && e.Button == DragMoveButton && e.Button != MouseButtons.None && !drawing && CanDragScroll()
				&& (m_Dragging || Math.Abs(e.X - m_Down.X) + Math.Abs(e.Y - m_Down.Y) > 4))
			{
				if (!m_Dragging)
				{
					m_Dragging = true;
					bScroll = true;
					if (ScrollMapStart != null) ScrollMapStart(this, EventArgs.Empty);
				}
				double ux, uy;
				UnitsPerPixel(out ux, out uy);
				m_CenterX -= (e.X - m_LastPixel.X) * ux;
				m_CenterY += (e.Y - m_LastPixel.Y) * uy;
				Invalidate();
			}
			else if (drawing)
			{
				Invalidate();
			}
			else if (e.Button == MouseButtons.None)
			{
				ShowToolTip(e.Location, x, y);
			}
			m_LastPixel = e.Location;
		}

		private bool CanDragScroll()
		{
			if (ZoomMode == ZoomMode.RectZoomIn) return false;
			switch (DragMove)
			{
				case DragMoveMode.NODRAGMOVE:
				case DragMoveMode.NONE:
				case DragMoveMode.Off:
				case DragMoveMode.NoDragAll:
					return false;
			}
			return true;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_Pressed = false;
			MouseEventArgs m = MapArgs(e);
			m_Mouse = new CIVertex(m.X, m.Y);
			if (m_Dragging)
			{
				m_Dragging = false;
				bScroll = false;
				if (ScrollMapEnd != null) ScrollMapEnd(this, EventArgs.Empty);
				OnPosition();
				Invalidate();
			}
			else
			{
				try
				{
					Click(e, m);
				}
				catch (Exception ex)
				{
					OnMapError(ex);
				}
			}
			if (MouseUpMap != null) MouseUpMap(this, m);
		}

		/// <summary>ドラッグでないクリック</summary>
		private void Click(MouseEventArgs e, MouseEventArgs m)
		{
			IVertex vt = new CIVertex(m.X, m.Y);
			if (ZoomMode == ZoomMode.RectZoomIn && e.Button == MouseButtons.Left && (Math.Abs(e.X - m_Down.X) > 4 || Math.Abs(e.Y - m_Down.Y) > 4))
			{
				int x1 = 0, y1 = 0;
				PixelToMapXY(m_Down.X, m_Down.Y, ref x1, ref y1);
				SetWindowRect(new CIRect(Math.Min(x1, m.X), Math.Max(y1, m.Y), Math.Max(x1, m.X), Math.Min(y1, m.Y)));
				return;
			}
			if (m_Moving != null)
			{
				if (e.Button == MouseButtons.Left) CommitMove(vt);
				else m_Moving = null;
				Invalidate();
				return;
			}
			if (CalcMode == CalcModeEnum.Distance || CalcMode == CalcModeEnum.Area || CalcMode == CalcModeEnum.DistanceCalc || CalcMode == CalcModeEnum.AreaCalc)
			{
				if (m_CalcEnded) m_CalcEnded = false;
				else if (e.Button == MouseButtons.Left) AddCalcPoint(vt);
				else m_Calc = null;
				Invalidate();
				return;
			}
			if (m_FindLayers != null && e.Button == MouseButtons.Left)
			{
				CAMObjects found = FindItem(m_FindLayers, true, 3, vt.X, vt.Y);
				if (FindItemResult != null) FindItemResult(this, new ItemResultEventArgs(found));
				return;
			}
			if (m_Suspend) return;
			if ((AddingLine || AddingPoly) && e.Button == MouseButtons.Left)
			{
				AddEditPoint(vt, true);
				return;
			}
			if ((AddingLine || AddingPoly) && e.Button == MouseButtons.Right)
			{
				CULayerEditContents c = GetULayerEditContents();
				if (c != null && c.AMObject.Vertices.Count > 0) c.AMObject.Vertices.Delete(c.AMObject.Vertices.Count);
				Invalidate();
				return;
			}
			if (AddingPoint && e.Button == MouseButtons.Left)
			{
				CUSymb s = new CUSymb();
				s.X = vt.X; s.Y = vt.Y; s.SymbolNo = USymbolNo; s.Size = USymbolSize; s.BorderColor = UBorderColor;
				s.BorderWidth = UBorderWidth; s.AValue = UAValue; s.LayerNo = m_EditLayer; s.Flag = (int)UFlag; s.Name = UName;
				CAMObject am = new CAMObject();
				am.ULayerObject = s;
				am.Type = FigureType.Symbol;
				am.MapClientID = DefaultMapClientID;
				AddItem(am, ToULayDatabase);
				return;
			}
			if ((Editing || m_EditMode == ULayerModeEnum.ReProcMode) && e.Button == MouseButtons.Left)
			{
				CAMObject hit = HitOnEditLayer(vt);
				if (hit != null)
				{
					if (UAddSelectMode) AddSelectItem(hit);
					else SelectItem = hit;
				}
				if (hit != null && SelectItemResult != null) SelectItemResult(this, new SelectItemResultEventArgs(SelectItem, SelectModeEnum.SelectItem));
				return;
			}
			if (m_EditMode == ULayerModeEnum.AllMenuno && e.Button == MouseButtons.Left && SelectItem != null)
			{
				// 選んだ図形をつかむと Move を知らせる（受け手が MoveItem を呼び、次のクリックで置く）
				CAMObject hit = HitOnEditLayer(vt);
				if (hit != null && hit.LinkCode == SelectItem.LinkCode && SelectItemResult != null)
					SelectItemResult(this, new SelectItemResultEventArgs(SelectItem, SelectModeEnum.Move));
			}
		}

		/// <summary>編集レイヤでクリックした点の図形</summary>
		private CAMObject HitOnEditLayer(IVertex vt)
		{
			CMapLayerLists ll = new CMapLayerLists();
			CMapLayerList l = new CMapLayerList(-1);
			l.LayerList.Add(m_EditLayer);
			ll.Add(l);
			CAMObjects found = FindItem(ll, true, 3, vt.X, vt.Y);
			return found.Count > 0 ? found[1] : null;
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (e.Button != MouseButtons.Left) return;
			if ((AddingLine || AddingPoly) && !m_Suspend) FixUFigure();
			else if (DuringCalc) { m_Calc = null; m_CalcEnded = true; }
			else if ((Editing || m_EditMode == ULayerModeEnum.ReProcMode) && SelectItem != null && SelectItemResult != null)
				SelectItemResult(this, new SelectItemResultEventArgs(SelectItem, SelectModeEnum.DoubleClick));
			Invalidate();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (e.Delta == 0) return;
			MapScale = e.Delta > 0 ? MapScale / 2 : MapScale * 2;
		}
		#endregion

		private ToolTip m_ToolTip;
		private string m_ToolTipKey;

		/// <summary>ツールチップのレイヤの図形の上なら、IDrawToolTip に文字を決めさせて出す</summary>
		private void ShowToolTip(Point pixel, int x, int y)
		{
			if (m_DrawToolTip == null || m_ToolTipLayers.Count == 0) return;
			CMapLayerLists layers = new CMapLayerLists();
			foreach (KeyValuePair<int, CMapIntList> kv in m_ToolTipLayers)
			{
				CMapLayerList l = new CMapLayerList(kv.Key == 0 ? -1 : kv.Key);
				l.LayerList = kv.Value;
				layers.Add(l);
			}
			CAMObjects found = FindItem(layers, true, 3, x, y);
			string key = found.Count > 0 ? found[1].LinkCode : null;
			if (key == m_ToolTipKey) return;
			m_ToolTipKey = key;
			if (m_ToolTip == null) m_ToolTip = new ToolTip();
			m_ToolTip.Hide(this);
			if (found.Count == 0) return;
			CToolTipInfo info = new CToolTipInfo();
			if (m_DrawToolTip.DrawToolTip(found, info) && !string.IsNullOrEmpty(info.ToolTipText))
				m_ToolTip.Show(info.ToolTipText, this, pixel.X, pixel.Y + info.OffsetY);
		}

		#region 移動・計測
		private void CommitMove(IVertex to)
		{
			CAMObject am = m_Moving;
			m_Moving = null;
			if (am == null) return;
			int dx = to.X - m_MoveFrom.X, dy = to.Y - m_MoveFrom.Y;
			if (m_MovePoint > 0)
			{
				CVertices v = am.Vertices;
				if (m_MovePoint <= v.Count) v[m_MovePoint] = new CIVertex(to.X, to.Y);
			}
			else
			{
				Shift(am, dx, dy);
			}
			UpdateItem(am, ToULayDatabase);
		}

		private static void Shift(CAMObject am, int dx, int dy)
		{
			CULayerObject uo = am.ULayerObject;
			if (uo is CULine || uo is CUPoly)
			{
				foreach (IVertex v in am.Vertices) { v.X += dx; v.Y += dy; }
				CUPoly p = uo as CUPoly;
				if (p != null) foreach (CVertices h in p.InVerticesList) foreach (IVertex v in h) { v.X += dx; v.Y += dy; }
			}
			else if (uo is IPointFigure)
			{
				((IVertex)uo).X += dx;
				((IVertex)uo).Y += dy;
			}
			else if (uo is CUGroup)
			{
				foreach (CAMObject c in ((CUGroup)uo).ULayerObjects) Shift(c, dx, dy);
			}
			am.Rect = new CIRect(am.Rect.Left + dx, am.Rect.Top + dy, am.Rect.Right + dx, am.Rect.Bottom + dy);
		}

		private void AddCalcPoint(IVertex vt)
		{
			if (m_Calc == null) m_Calc = new CVertices();
			m_Calc.Add(vt.X, vt.Y);
			double each = 0, total;
			int n = m_Calc.Count;
			if (n > 1) each = CMapCalc.Distance(m_Calc[n - 1].X, m_Calc[n - 1].Y, m_Calc[n].X, m_Calc[n].Y);
			if (CalcMode == CalcModeEnum.Area || CalcMode == CalcModeEnum.AreaCalc)
			{
				// 面積（㎡）：点を中心の緯度での m に直して求める
				double mx, my;
				CMapCalc.UnitMetres(m_Calc[1].Y * CMapCalc.UnitDeg, out mx, out my);
				total = Math.Abs(CCalcUtil.Area(m_Calc)) * mx * my;
			}
			else
			{
				total = CMapCalc.CalDistance(m_Calc);
			}
			if (CalcResult != null) CalcResult(this, new CalcResultEventArgs(each, total));
		}

		/// <summary>描いている途中の図形、動かしている図形、計測の線</summary>
		private void DrawEditing(Graphics g)
		{
			using (Pen pen = new Pen(Color.Red, 2))
			{
				if (m_Contents != null && m_Contents.AMObject.Vertices.Count > 0)
				{
					CVertices v = m_Contents.AMObject.Vertices.GetNewObject();
					v.Add(m_Mouse.X, m_Mouse.Y);
					Point[] p = ToPixels(v);
					if (p.Length > 1) g.DrawLines(pen, p);
				}
				if (m_Moving != null)
				{
					Rectangle r = ToPixelRect(m_Moving.Rect);
					int fx, fy, tx, ty;
					MapXYToPixel(m_MoveFrom.X, m_MoveFrom.Y, out fx, out fy);
					MapXYToPixel(m_Mouse.X, m_Mouse.Y, out tx, out ty);
					if (m_MovePoint == 0) r.Offset(tx - fx, ty - fy);
					g.DrawRectangle(pen, r);
				}
				if (DuringCalc)
				{
					using (Pen cp = MakePen(CalcBorderColor, CalcBorderWidth, CalcBorderStyle))
					{
						CVertices v = m_Calc.GetNewObject();
						v.Add(m_Mouse.X, m_Mouse.Y);
						Point[] p = ToPixels(v);
						if (p.Length > 1) g.DrawLines(cp, p);
					}
				}
			}
		}
		#endregion
	}
}
