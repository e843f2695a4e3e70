// Stand-in for the outside GIS engine: plain drawing of the user-layer figures (lines,
// polygons with holes, texts, symbols, plots, rectangles), fill and selection colours.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ActiveMap.Map.MapObject
{
	public partial class MapCtrl
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				DrawAll(e.Graphics, Width, Height, false);
				DrawEditing(e.Graphics);
			}
			catch (Exception ex)
			{
				OnMapError(ex);
			}
			base.OnPaint(e);
		}

		/// <summary>見えているレイヤの図形を描く順に描く</summary>
		internal void DrawAll(Graphics g, int w, int h, bool print)
		{
			if (!print) g.Clear(BackColor);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			List<KeyValuePair<ULayerStore, ULayer>> layers = new List<KeyValuePair<ULayerStore, ULayer>>();
			foreach (ULayerStore s in Stores())
				foreach (ULayer l in s.Layers.Values) layers.Add(new KeyValuePair<ULayerStore, ULayer>(s, l));
			layers.Sort(delegate (KeyValuePair<ULayerStore, ULayer> a, KeyValuePair<ULayerStore, ULayer> b)
			{
				int c = Setting(a.Value.No).Order.CompareTo(Setting(b.Value.No).Order);
				return c != 0 ? c : a.Value.No.CompareTo(b.Value.No);
			});
			CIRect view;
			GetWindowRect(out view);
			if (print)
			{
				int l = 0, t = 0, r = 0, b = 0;
				PixelToMapXY(0, 0, ref l, ref t);
				PixelToMapXY(w, h, ref r, ref b);
				view = new CIRect(l, t, r, b);
			}
			double zoom = ZoomSize;
			foreach (KeyValuePair<ULayerStore, ULayer> sl in layers)
			{
				LayerSetting ls = Setting(sl.Value.No);
				if (!ls.Draw || zoom < ls.ZoomMin || zoom > ls.ZoomMax) continue;
				if (bScroll && MoveDrawFilter != null)
				{
					bool draw = true;
					if (MoveDrawFilter.MoveDrawLayer(MapNoMode.UPDATE, ZukeiMode.Upper, sl.Value.No, out draw) && !draw) continue;
				}
				foreach (CAMObject am in sl.Value.Top.ToArray())
				{
					if (!am.Rect.IsEmpty && !view.Intersects(am.Rect)) continue;
					DrawItem(g, am, ls, null);
				}
			}
			foreach (CAMObject sel in m_Selects) DrawSelected(g, sel);
		}

		/// <summary>
		/// 図形１つ（グループは要素を順に）。塗りリストの指定（リンクコードが同じもの、グループなら要素ごと）の
		/// 色・太さ・表示を、地図が持つ図形の形で描く。指定が形を持っていれば（呼び出し側の複製）その形で描く。
		/// レイヤの IDrawAMObject には描く図形（グループの要素）を渡す。
		/// </summary>
		private void DrawItem(Graphics g, CAMObject am, LayerSetting ls, CAMObject fill)
		{
			CAMObject f;
			if (m_Fill.TryGetValue(am.LinkCode, out f)) fill = f;
			CAMObject over = fill != null && fill.LinkCode == am.LinkCode ? fill : null;
			CAMObject draw = over == null ? am : Merge(am, over);
			if (ls.DrawAMObject != null && !(draw.ULayerObject is CUGroup))
			{
				draw = Copy(draw);
				draw.FillItem = over != null;
				ls.DrawAMObject.DrawObject(draw);
			}
			if (!draw.Visible) return;
			CUGroup grp = draw.ULayerObject as CUGroup;
			if (grp != null)
			{
				CUGroup og = over == null ? null : over.ULayerObject as CUGroup;
				foreach (CAMObject c in grp.ULayerObjects)
				{
					CAMObject cf = null;
					if (og != null)
					{
						int i = og.ULayerObjects.IndexOf(c.LinkCode);
						if (i > 0) cf = og.ULayerObjects[i];
					}
					DrawItem(g, c, ls, cf);
				}
				return;
			}
			CULayerObject uo = draw.ULayerObject;
			if (uo == null) return;
			TypeSetting ts = ls.Type(uo.Type);
			if (!ts.Visible || ts.Common == CommonDispMode.DispNone) return;
			bool common = ts.Common != CommonDispMode.Off;
			DrawFigure(g, draw, ts, common, ls);
			if (ts.PointAttr != null && ts.PointAttr.PointMode != DrawPointMode.None) DrawPoints(g, draw, ts.PointAttr);
		}

		/// <summary>図形の頂点を描く（DrawPoint があればそれに任せる）</summary>
		private void DrawPoints(Graphics g, CAMObject am, CDrawPointAttr attr)
		{
			if (!(am.ULayerObject is CULine) && !(am.ULayerObject is CUPoly)) return;
			int half = Math.Max(1, attr.PointSize / 2);
			foreach (Point p in ToPixels(am.Vertices))
			{
				using (Pen pen = new Pen(Color.Black, Math.Max(1, attr.PointWidth)))
				{
					if (attr.DrawPoint != null) attr.DrawPoint.DrawPoint(g, p, pen, attr, am);
					else g.DrawRectangle(pen, p.X - half, p.Y - half, 2 * half, 2 * half);
				}
			}
		}

		/// <summary>地図の図形に塗りの指定を重ねたもの</summary>
		private static CAMObject Merge(CAMObject stored, CAMObject over)
		{
			CAMObject d = over.GetNewObject();
			CULayerObject ou = over.ULayerObject, su = stored.ULayerObject;
			if (su != null && (ou == null || ou.GetType() != su.GetType() || !HasShape(ou)))
			{
				CULayerObject u = su.GetNewObject();
				CUText ot = ou as CUText, ut = u as CUText;
				if (ot != null && ut != null)
				{
					ut.ForeColor = ot.ForeColor;
					if (ot.BackColor.A != 0) ut.BackColor = ot.BackColor;
				}
				d.ULayerObject = u;
				d.Rect = new CIRect(stored.Rect);
			}
			return d;
		}

		/// <summary>図形が形を持っているか（グループは要素を地図の図形から描くので持たないとする）</summary>
		private static bool HasShape(CULayerObject u)
		{
			if (u is CULine) return ((CULine)u).Vertices.Count > 0;
			if (u is CUPoly) return ((CUPoly)u).Vertices.Count > 0;
			if (u is CUText) return !string.IsNullOrEmpty(((CUText)u).Text);
			if (u is IPointFigure) return ((IVertex)u).X != 0 || ((IVertex)u).Y != 0;
			return u is CURect;
		}

		private void DrawFigure(Graphics g, CAMObject am, TypeSetting ts, bool common, LayerSetting ls)
		{
			CULayerObject uo = am.ULayerObject;
			if (uo is CULine)
			{
				CULine l = (CULine)uo;
				Point[] p = ToPixels(l.Vertices);
				if (p.Length < 2) return;
				using (Pen pen = MakePen(Pick(am, ts, common, l.BorderColor, true), PickWidth(am, ts, common, l.BorderWidth), PickStyle(am, ts, common, l.BorderStyle)))
				{
					if (l.StartArrowType != ArrowTypeEnum.ATYPE_NON) pen.CustomStartCap = new AdjustableArrowCap(4, 4);
					if (l.EndArrowType != ArrowTypeEnum.ATYPE_NON) pen.CustomEndCap = new AdjustableArrowCap(4, 4);
					g.DrawLines(pen, p);
				}
			}
			else if (uo is CUPoly)
			{
				CUPoly p = (CUPoly)uo;
				Point[] outer = ToPixels(p.Vertices);
				if (outer.Length < 3) return;
				using (GraphicsPath path = new GraphicsPath(FillMode.Alternate))
				{
					path.AddPolygon(outer);
					foreach (CVertices h in p.InVerticesList)
					{
						Point[] hp = ToPixels(h);
						if (hp.Length >= 3) path.AddPolygon(hp);
					}
					FillStyleEnum fs = am.m_FillStyleSet ? am.FillStyle : (common && ts.FillStyle.HasValue ? ts.FillStyle.Value : OwnFill(am, p.OwnFillStyle));
					Color fc = am.m_FillColorSet ? am.FillColor : (common && ts.FillColor.HasValue ? ts.FillColor.Value : p.FillColor);
					if (fs != FillStyleEnum.Transparent)
					{
						using (Brush b = CMapFunc.GetBrush(fc, fs)) g.FillPath(b, path);
					}
					using (Pen pen = MakePen(Pick(am, ts, common, p.BorderColor, true), PickWidth(am, ts, common, p.BorderWidth), PickStyle(am, ts, common, p.BorderStyle)))
						g.DrawPath(pen, path);
				}
			}
			else if (uo is CUText)
			{
				DrawText(g, (CUText)uo, am, ts, common, ls);
			}
			else if (uo is CUSymb)
			{
				CUSymb s = (CUSymb)uo;
				int px, py;
				MapXYToPixel(s.X, s.Y, out px, out py);
				double ux, uy;
				UnitsPerPixel(out ux, out uy);
				double size = ls.SymbolZoom ? s.Size / uy : s.Size;
				if (size < 2) size = 2;
				Color c = Pick(am, ts, common, s.BorderColor, true);
				bool fill = am.m_FillColorSet;
				CAmSymbol.DrawSymbolPt(g, (short)s.SymbolNo, CAmSymbol.GetShapes((short)s.SymbolNo), new Point(px, py), (short)s.Orientation,
					size / 1000.0, 1000, 128, fill, fill ? am.FillColor : c, (short)Math.Max(1, s.BorderWidth), BorderStyleEnum.Solid, c, FillStyleEnum.Solid);
			}
			else if (uo is CUPlot)
			{
				CUPlot p = (CUPlot)uo;
				int px, py;
				MapXYToPixel(p.X, p.Y, out px, out py);
				int r = Math.Max(2, Math.Min(20, p.Size / 2));
				using (Brush b = new SolidBrush(am.m_FillColorSet ? am.FillColor : p.Color)) g.FillEllipse(b, px - r, py - r, 2 * r, 2 * r);
			}
			else if (uo is CURect)
			{
				CURect r = (CURect)uo;
				Rectangle rc = ToPixelRect(am.Rect);
				FillStyleEnum fs = am.m_FillStyleSet ? am.FillStyle : OwnFill(am, r.OwnFillStyle);
				if (fs != FillStyleEnum.Transparent)
				{
					using (Brush b = CMapFunc.GetBrush(am.m_FillColorSet ? am.FillColor : r.FillColor, fs)) g.FillRectangle(b, rc);
				}
				using (Pen pen = MakePen(Pick(am, ts, common, r.BorderColor, true), PickWidth(am, ts, common, r.BorderWidth), PickStyle(am, ts, common, r.BorderStyle)))
					g.DrawRectangle(pen, rc);
			}
		}

		/// <summary>図形自身の塗りスタイル。設定の無い図形は、図形アイテムに塗り色があれば塗りつぶし</summary>
		private static FillStyleEnum OwnFill(CAMObject am, FillStyleEnum? own)
		{
			return own ?? (am.m_FillColorSet ? FillStyleEnum.Solid : FillStyleEnum.Transparent);
		}

		private void DrawText(Graphics g, CUText t, CAMObject am, TypeSetting ts, bool common, LayerSetting ls)
		{
			if (!t.Visible || string.IsNullOrEmpty(t.Text)) return;
			double ux, uy;
			UnitsPerPixel(out ux, out uy);
			double px = ls.TextZoomOn ? t.Size / uy * ls.TextZoom / 1000.0 : t.Size;
			if (px < 3) return;
			int x, y;
			MapXYToPixel(t.X, t.Y, out x, out y);
			// 文字の塗り色（図形の FillColor、レイヤの共通表示の塗り色）は文字の色
			Color fore = am.m_FillColorSet ? am.FillColor : common && ts.FillColor.HasValue ? ts.FillColor.Value : t.ForeColor;
			CUTextCommon tc = t;
			string font = ls.FontName;
			GraphicsState st = g.Save();
			try
			{
				g.TranslateTransform(x, y);
				g.RotateTransform((float)(-t.Orientation / 10.0));
				using (Font f = TextGeom.MakeFont(tc, (float)px))
				{
					Font use = f;
					if (!string.IsNullOrEmpty(font) && string.IsNullOrEmpty(t.FontName)) use = new Font(font, f.Size, f.Style, GraphicsUnit.Pixel);
					SizeF sz = g.MeasureString(t.Text, use, PointF.Empty, StringFormat.GenericTypographic);
					Color back = t.BackColor;
					if (back.A != 0 || ls.TextBack)
					{
						using (Brush b = new SolidBrush(back.A != 0 ? back : Color.White)) g.FillRectangle(b, 0, 0, sz.Width, sz.Height);
					}
					if (am.m_BorderColorSet)
					{
						using (Pen p = new Pen(am.BorderColor, Math.Max(1, am.BorderWidth))) g.DrawRectangle(p, 0, 0, sz.Width, sz.Height);
					}
					using (Brush b = new SolidBrush(fore)) g.DrawString(t.Text, use, b, 0, 0, StringFormat.GenericTypographic);
					if (use != f) use.Dispose();
				}
			}
			finally
			{
				g.Restore(st);
			}
		}

		/// <summary>選択中の図形を縁取る</summary>
		private void DrawSelected(Graphics g, CAMObject key)
		{
			CAMObject cur;
			Find(key, out cur);
			if (cur == null) cur = key;
			using (Pen pen = new Pen(Color.Cyan, 3))
			{
				Rectangle r = ToPixelRect(cur.Rect);
				r.Inflate(3, 3);
				g.DrawRectangle(pen, r);
			}
		}

		private static Color Pick(CAMObject am, TypeSetting ts, bool common, Color own, bool border)
		{
			if (am.m_BorderColorSet) return am.BorderColor;
			if (common && ts.BorderColor.HasValue) return ts.BorderColor.Value;
			return own;
		}

		private static int PickWidth(CAMObject am, TypeSetting ts, bool common, int own)
		{
			if (am.m_BorderWidthSet) return am.BorderWidth;
			if (common && ts.BorderWidth.HasValue) return ts.BorderWidth.Value;
			return own;
		}

		private static BorderStyleEnum PickStyle(CAMObject am, TypeSetting ts, bool common, BorderStyleEnum own)
		{
			if (am.m_BorderStyleSet) return am.BorderStyle;
			if (common && ts.BorderStyle.HasValue) return ts.BorderStyle.Value;
			return own;
		}

		internal static Pen MakePen(Color c, int width, BorderStyleEnum style)
		{
			Pen p = new Pen(style == BorderStyleEnum.BdNone ? Color.Transparent : c, Math.Max(1, width));
			switch (style)
			{
				case BorderStyleEnum.BS_DASH: p.DashStyle = DashStyle.Dash; break;
				case BorderStyleEnum.BS_DOT: p.DashStyle = DashStyle.Dot; break;
				case BorderStyleEnum.BS_DASHDOT: p.DashStyle = DashStyle.DashDot; break;
				case BorderStyleEnum.BS_DASHDOTDOT: p.DashStyle = DashStyle.DashDotDot; break;
			}
			return p;
		}

		internal Point[] ToPixels(CVertices v)
		{
			List<Point> p = new List<Point>();
			foreach (IVertex x in v)
			{
				int px, py;
				MapXYToPixel(x.X, x.Y, out px, out py);
				p.Add(new Point(px, py));
			}
			return p.ToArray();
		}

		internal Rectangle ToPixelRect(CIRect r)
		{
			int l, t, rr, b;
			MapXYToPixel(r.Left, r.Top, out l, out t);
			MapXYToPixel(r.Right, r.Bottom, out rr, out b);
			return Rectangle.FromLTRB(Math.Min(l, rr), Math.Min(t, b), Math.Max(l, rr), Math.Max(t, b));
		}
	}
}
