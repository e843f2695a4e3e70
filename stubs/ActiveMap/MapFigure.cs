// Stand-in for the outside GIS engine: figure geometry (angles, orientation, union and split of
// polygons, area searches). Polygon overlay is handed on to NetTopologySuite.
using System;
using System.Collections;
using System.Collections.Generic;
using ActiveMap.Map.MapObject;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Polygonize;

namespace ActiveMap.Map.MapFigure
{
	/// <summary>直線 Factor1・x + Factor2・y + Factor3 = 0</summary>
	public class CLinerFunction
	{
		public CLinerFunction(double x1, double y1, double x2, double y2)
		{
			Factor1 = y2 - y1;
			Factor2 = x1 - x2;
			Factor3 = x2 * y1 - x1 * y2;
		}
		public double Factor1 { get; }
		public double Factor2 { get; }
		internal double Factor3 { get; }
	}

	/// <summary>値の範囲</summary>
	public class CRange
	{
		internal CRange(int a, int b) { Min = Math.Min(a, b); Max = Math.Max(a, b); }
		internal int Min { get; }
		internal int Max { get; }
		/// <summary>範囲内か（bExclude が真なら端を含めない）</summary>
		public bool IsIncluded(int value, bool bExclude)
		{
			return bExclude ? (value > Min && value < Max) : (value >= Min && value <= Max);
		}
	}

	/// <summary>線分</summary>
	public class CLineData
	{
		private readonly IVertex m_From, m_To;

		public CLineData(IVertex from, IVertex to) { m_From = from; m_To = to; }

		public CRange RangeX { get { return new CRange(m_From.X, m_To.X); } }
		public CRange RangeY { get { return new CRange(m_From.Y, m_To.Y); } }

		/// <summary>
		/// vt を通りこの線分に垂直な直線。pointTo にはその直線と線分の交点（垂線の足）。
		/// 線分の両端が同じ点なら null。
		/// </summary>
		public CLinerFunction GetCrossLinerFunction(IVertex vt, ref IVertex pointTo)
		{
			double dx = m_To.X - m_From.X, dy = m_To.Y - m_From.Y;
			double len = dx * dx + dy * dy;
			if (len == 0)
			{
				pointTo = null;
				return null;
			}
			double t = ((vt.X - m_From.X) * dx + (vt.Y - m_From.Y) * dy) / len;
			int fx = (int)Math.Round(m_From.X + t * dx), fy = (int)Math.Round(m_From.Y + t * dy);
			pointTo = new CIVertex(fx, fy);
			if (fx == vt.X && fy == vt.Y) return new CLinerFunction(vt.X, vt.Y, vt.X - dy, vt.Y + dx);
			return new CLinerFunction(vt.X, vt.Y, fx, fy);
		}
	}

	/// <summary>図形の計算</summary>
	public class CCalculation
	{
		/// <summary>p2 から見た p1 の方向（北を 0 とし時計回り）。bDegree が真なら度、偽ならラジアン。</summary>
		public static double GetAngle(IVertex p1, IVertex p2, bool bDegree)
		{
			double dx = p1.X - p2.X, dy = p1.Y - p2.Y;
			if (dx == 0 && dy == 0) return 0;
			double a = Math.Atan2(dx, dy);
			if (a < 0) a += 2 * Math.PI;
			return bDegree ? a * 180 / Math.PI : a;
		}

		public static double GetDistance(IVertex p1, IVertex p2)
		{
			double dx = p1.X - p2.X, dy = p1.Y - p2.Y;
			return Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>点列の回り方向（RIGHT は時計回り）</summary>
		public static FigureHanded GetHanded(CVertices vts)
		{
			return GetHanded(vts, false);
		}

		public static FigureHanded GetHanded(CVertices vts, bool bClosed)
		{
			double a = CCalcUtil.Area(vts);
			if (a == 0) return FigureHanded.NON;
			return a < 0 ? FigureHanded.RIGHT : FigureHanded.LEFT;
		}

		/// <summary>先頭から count 点を逆順にした点列</summary>
		public static CVertices ReverseHanded(CVertices vts, int count)
		{
			CVertices r = new CVertices();
			for (int i = Math.Min(count, vts.Count); i >= 1; i--) r.Add(vts[i].X, vts[i].Y);
			return r;
		}

		/// <summary>続けて同じ座標の点を除いた点列（bClosed なら終点が始点と同じ点も除く）</summary>
		public static CVertices GetDistinctVertices(CVertices vts, bool bClosed)
		{
			CVertices r = new CVertices();
			IVertex prev = null;
			foreach (IVertex v in vts)
			{
				if (prev == null || prev.X != v.X || prev.Y != v.Y) r.Add(v.X, v.Y);
				prev = v;
			}
			if (bClosed && r.Count > 1 && r[1].X == r[r.Count].X && r[1].Y == r[r.Count].Y) r.Delete(r.Count);
			return r;
		}

		/// <summary>最大値と最小値の位置（0 から）</summary>
		public static void GetUpperLowerValue(IList values, Type type, ref int maxIndex, ref int minIndex)
		{
			maxIndex = -1;
			minIndex = -1;
			double max = double.MinValue, min = double.MaxValue;
			for (int i = 0; i < values.Count; i++)
			{
				double v = Convert.ToDouble(values[i]);
				if (v > max) { max = v; maxIndex = i; }
				if (v < min) { min = v; minIndex = i; }
			}
		}

		/// <summary>
		/// ２つのポリゴンを合わせる。成功で 0 を返し、result の [1] が合わせた外周、[2] 以降が穴。
		/// 重ならず１つにならないとき -1。
		/// </summary>
		public static int Combine(CAMObject am1, CAMObject am2, bool bHole, ref CVerticesList result)
		{
			result = null;
			Geometry g1 = Geo.ToPolygon(am1), g2 = Geo.ToPolygon(am2);
			if (g1 == null || g2 == null) return -2;
			Geometry u;
			try { u = g1.Union(g2); }
			catch (Exception) { return -3; }
			Polygon p = u as Polygon;
			if (p == null) return -1;
			result = Geo.ToList(p);
			return 0;
		}

		/// <summary>
		/// ポリゴンを線で分ける。分かれたら 0 を返し、result に各部分の外周。分かれないとき 1。
		/// </summary>
		public static int Separate(CAMObject line, CAMObject poly, ref CVerticesList result)
		{
			result = null;
			Polygon p = Geo.ToPolygon(poly);
			if (p == null || line == null || line.Vertices.Count < 2) return -1;
			LineString l = Geo.F.CreateLineString(Geo.Coords(line.Vertices, false));
			Geometry noded = p.Boundary.Union(l);
			Polygonizer pz = new Polygonizer();
			pz.Add(noded);
			CVerticesList list = new CVerticesList();
			foreach (Geometry g in pz.GetPolygons())
			{
				if (p.Contains(g.InteriorPoint)) list.Add(Geo.Ring(((Polygon)g).ExteriorRing));
			}
			if (list.Count < 2) return 1;
			result = list;
			return 0;
		}
	}

	/// <summary>範囲検索</summary>
	public class CMapSearch
	{
		/// <summary>点が多角形の中（bBorder なら辺の上も）にあるか。tolerance は辺からの許容距離。</summary>
		public static bool SearchMapPoly(CVertices poly, IVertex pt, bool bBorder, bool bClosed, int tolerance)
		{
			if (poly == null || pt == null || poly.Count == 0) return false;
			if (poly.Count == 1) return Math.Abs(poly[1].X - pt.X) <= tolerance && Math.Abs(poly[1].Y - pt.Y) <= tolerance;
			if (bBorder)
			{
				int n = poly.Count;
				for (int i = 1; i <= n; i++)
				{
					if (i == n && !bClosed) break;
					IVertex a = poly[i], b = poly[i % n + 1];
					if (CCalcUtil.SegDist(pt.X, pt.Y, a.X, a.Y, b.X, b.Y) <= tolerance) return true;
				}
			}
			return poly.Count > 2 && CCalcUtil.PointInPolygon(poly, pt.X, pt.Y);
		}

		/// <summary>多角形 poly が範囲 area の中にあるか（bAllIn なら全体が中、偽なら重なれば真）</summary>
		public static bool AreaSearchPoly(CVertices area, CVertices poly, bool bAllIn, bool bBorder)
		{
			Geometry a = Geo.Area(area), p = Geo.Area(poly);
			if (a == null || p == null) return false;
			return Match(a, p, bAllIn, bBorder);
		}

		/// <summary>線 line が範囲 area の中にあるか（bAllIn なら全体が中、偽なら交われば真）</summary>
		public static bool AreaSearchLine(CVertices area, CVertices line, bool bAllIn, bool bBorder)
		{
			Geometry a = Geo.Area(area);
			if (a == null || line == null || line.Count == 0) return false;
			Geometry l = line.Count == 1 ? (Geometry)Geo.F.CreatePoint(new Coordinate(line[1].X, line[1].Y))
				: Geo.F.CreateLineString(Geo.Coords(line, false));
			return Match(a, l, bAllIn, bBorder);
		}

		private static bool Match(Geometry area, Geometry g, bool bAllIn, bool bBorder)
		{
			try
			{
				if (bAllIn) return bBorder ? area.Covers(g) : area.Contains(g);
				return bBorder ? area.Intersects(g) : area.Relate(g, "T********");
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	/// <summary>NetTopologySuite との受け渡し</summary>
	internal static class Geo
	{
		internal static readonly GeometryFactory F = new GeometryFactory();

		internal static Coordinate[] Coords(CVertices v, bool close)
		{
			List<Coordinate> c = new List<Coordinate>();
			foreach (IVertex p in v)
			{
				if (c.Count > 0 && c[c.Count - 1].X == p.X && c[c.Count - 1].Y == p.Y) continue;
				c.Add(new Coordinate(p.X, p.Y));
			}
			if (close && c.Count > 0 && !c[0].Equals2D(c[c.Count - 1])) c.Add(new Coordinate(c[0].X, c[0].Y));
			return c.ToArray();
		}

		internal static Polygon Poly(CVertices v)
		{
			if (v == null) return null;
			Coordinate[] c = Coords(v, true);
			if (c.Length < 4) return null;
			Polygon p = F.CreatePolygon(c);
			return p.IsValid ? p : p.Buffer(0) as Polygon ?? p;
		}

		/// <summary>範囲：面積があれば多角形、無ければ（一直線・一点）その線か点</summary>
		internal static Geometry Area(CVertices v)
		{
			if (v == null || v.Count == 0) return null;
			Polygon p = Poly(v);
			if (p != null && p.Area > 0) return p;
			Coordinate[] c = Coords(v, false);
			if (c.Length == 1) return F.CreatePoint(c[0]);
			LineString l = F.CreateLineString(c);
			return l.Length > 0 ? (Geometry)l : F.CreatePoint(c[0]);
		}

		internal static Polygon ToPolygon(CAMObject am)
		{
			CUPoly up = am == null ? null : am.ULayerObject as CUPoly;
			CVertices outer = up != null ? up.Vertices : (am == null ? null : am.Vertices);
			Polygon p = Poly(outer);
			if (p == null || up == null || up.InVerticesList.Count == 0) return p;
			List<LinearRing> holes = new List<LinearRing>();
			foreach (CVertices h in up.InVerticesList)
			{
				Coordinate[] c = Coords(h, true);
				if (c.Length >= 4) holes.Add(F.CreateLinearRing(c));
			}
			return F.CreatePolygon((LinearRing)p.ExteriorRing, holes.ToArray());
		}

		internal static CVertices Ring(LineString ring)
		{
			CVertices v = new CVertices();
			Coordinate[] c = ring.Coordinates;
			for (int i = 0; i < c.Length - 1; i++) v.Add((int)Math.Round(c[i].X), (int)Math.Round(c[i].Y));
			return v;
		}

		internal static CVerticesList ToList(Polygon p)
		{
			CVerticesList list = new CVerticesList();
			list.Add(Ring(p.ExteriorRing));
			foreach (LineString h in p.InteriorRings) list.Add(Ring(h));
			return list;
		}
	}
}
