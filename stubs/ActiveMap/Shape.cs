// Stand-in for the outside GIS engine: shapefiles (MapShape). Reads .shp/.shx and the .dbf beside
// them, writes .SHP/.SHX; the file formats are handled by NetTopologySuite.IO.Esri.Shapefile.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shp;
using NetTopologySuite.IO.Esri.Shp.Readers;
using NetTopologySuite.IO.Esri.Shp.Writers;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;
using EsriShapeType = NetTopologySuite.IO.Esri.ShapeType;

namespace MapShape
{
	/// <summary>シェープの種類（ファイルの形状タイプの番号）</summary>
	public enum ShapeType
	{
		NullShape = 0,
		Point = 1,
		PolyLine = 3,
		Polygon = 5,
	}

	public class DPoint
	{
		public DPoint() { }
		public DPoint(double x, double y) { X = x; Y = y; }
		public double X { get; set; }
		public double Y { get; set; }
	}

	public class DRect
	{
		public DRect(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		public double Left { get; set; }
		public double Top { get; set; }
		public double Right { get; set; }
		public double Bottom { get; set; }

		public void MergeClient(double x, double y)
		{
			Left = Math.Min(Left, x); Right = Math.Max(Right, x);
			Top = Math.Min(Top, y); Bottom = Math.Max(Bottom, y);
		}

		public void MergeClient(DRect r)
		{
			MergeClient(r.Left, r.Top);
			MergeClient(r.Right, r.Bottom);
		}
	}

	/// <summary>ファイル先頭の形状タイプと範囲。範囲は Y、X の順に受ける（002 の出力はみな XYtoHEIMEN の２番目の出力を
	/// 先に渡す）：ファイルの X は図形の X と同じ XYtoHEIMEN の１番目の出力</summary>
	public class MainHeader
	{
		public MainHeader(int shapeType, double yMin, double xMin, double yMax, double xMax)
		{
			ShapeType = shapeType; XMin = xMin; YMin = yMin; XMax = xMax; YMax = yMax;
		}
		internal int ShapeType;
		internal double XMin, YMin, XMax, YMax;
	}

	/// <summary>線・ポリゴンの１部分の点列（DPoint）</summary>
	public class PartsPoints
	{
		public ArrayList PartsData { get; } = new ArrayList();
	}

	public class ShapePoint
	{
		public ShapePoint() { Point = new DPoint(); }
		public ShapePoint(int shapeType, double x, double y) { ShapeType = shapeType; Point = new DPoint(x, y); }
		public int ShapeType { get; set; }
		public DPoint Point { get; set; }
	}

	/// <summary>部分（PartsPoints）の並びを持つ図形</summary>
	public abstract class ShapeParts
	{
		protected ShapeParts() { }
		protected ShapeParts(int shapeType, double xMin, double yMin, double xMax, double yMax, ArrayList parts)
		{
			ShapeType = shapeType; XMin = xMin; YMin = yMin; XMax = xMax; YMax = yMax;
			if (parts != null) Parts = parts;
		}
		public int ShapeType { get; set; }
		public double XMin { get; set; }
		public double YMin { get; set; }
		public double XMax { get; set; }
		public double YMax { get; set; }
		public ArrayList Parts { get; set; } = new ArrayList();
	}

	public class ShapePolyLine : ShapeParts
	{
		public ShapePolyLine() { }
		public ShapePolyLine(int shapeType, double xMin, double yMin, double xMax, double yMax, ArrayList parts)
			: base(shapeType, xMin, yMin, xMax, yMax, parts) { }
	}

	public class ShapePolygon : ShapeParts
	{
		public ShapePolygon() { }
		public ShapePolygon(int shapeType, double xMin, double yMin, double xMax, double yMax, ArrayList parts)
			: base(shapeType, xMin, yMin, xMax, yMax, parts) { }
	}

	public class ShapePoints { public ArrayList ShapePointsData { get; } = new ArrayList(); }
	public class ShapePolyLines { public ArrayList ShapePolyLinesData { get; } = new ArrayList(); }
	public class ShapePolygons { public ArrayList PolygonsData { get; } = new ArrayList(); }

	/// <summary>シェープファイル１組</summary>
	public class AmShape
	{
		private MainHeader m_Header;
		private DRect m_Box;
		private ShapePoints m_Points;
		private ShapePolyLines m_Lines;
		private ShapePolygons m_Polys;
		private static readonly GeometryFactory F = new GeometryFactory();

		public AmShape() { }
		public AmShape(MainHeader header) { m_Header = header; }

		/// <summary>読んだファイルの形状タイプ（1 点、3 線、5 ポリゴン）</summary>
		public int ShapeType { get; private set; }
		/// <summary>.dbf の内容（列はすべて文字列）</summary>
		public DataTable ShapeDb { get; private set; }
		public ShapePoints ShapePoints { get { return m_Points; } }
		public ShapePolyLines ShapePolyLines { get { return m_Lines; } }
		public ShapePolygons ShapePolygones { get { return m_Polys; } }

		public void SetShapePoints(ShapePoints p) { m_Points = p; }
		public void SetShapePolyLines(ShapePolyLines p) { m_Lines = p; }
		public void SetShapePolygons(ShapePolygons p) { m_Polys = p; }
		public void SetBoundingBox(DRect r) { m_Box = r; }

		#region 読み込み
		/// <summary>.shp（と同じ名前の .dbf）を読む。読めれば真。</summary>
		public bool OpenShapeFile(string path)
		{
			string shp = Sibling(path, ".shp");
			if (shp == null) return false;
			m_Points = null; m_Lines = null; m_Polys = null;
			ShapePoints pts = new ShapePoints();
			ShapePolyLines lines = new ShapePolyLines();
			ShapePolygons polys = new ShapePolygons();
			using (FileStream fs = File.OpenRead(shp))
			using (ShpReader r = Shp.OpenRead(fs, new ShapefileReaderOptions()))
			{
				ShapeType = (int)r.ShapeType;
				while (r.Read())
				{
					Geometry g = r.Geometry;
					bool empty = g == null || g.IsEmpty;
					switch (ShapeType)
					{
						case (int)MapShape.ShapeType.Point:
							pts.ShapePointsData.Add(empty ? new ShapePoint(0, 0, 0) : new ShapePoint(ShapeType, g.Coordinate.X, g.Coordinate.Y));
							break;
						case (int)MapShape.ShapeType.PolyLine:
							lines.ShapePolyLinesData.Add(Fill(new ShapePolyLine(), g, ShapeType));
							break;
						case (int)MapShape.ShapeType.Polygon:
							polys.PolygonsData.Add(Fill(new ShapePolygon(), g, ShapeType));
							break;
					}
				}
			}
			m_Points = pts; m_Lines = lines; m_Polys = polys;
			string dbf = Sibling(path, ".dbf");
			ShapeDb = dbf == null ? new DataTable() : ReadDbf(dbf);
			return true;
		}

		private static T Fill<T>(T s, Geometry g, int type) where T : ShapeParts
		{
			if (g == null || g.IsEmpty) { s.ShapeType = 0; return s; }
			s.ShapeType = type;
			Envelope e = g.EnvelopeInternal;
			s.XMin = e.MinX; s.YMin = e.MinY; s.XMax = e.MaxX; s.YMax = e.MaxY;
			for (int i = 0; i < g.NumGeometries; i++)
			{
				Geometry part = g.GetGeometryN(i);
				Polygon p = part as Polygon;
				if (p != null)
				{
					s.Parts.Add(Part(p.ExteriorRing.Coordinates));
					foreach (LineString h in p.InteriorRings) s.Parts.Add(Part(h.Coordinates));
				}
				else
				{
					s.Parts.Add(Part(part.Coordinates));
				}
			}
			return s;
		}

		private static PartsPoints Part(Coordinate[] c)
		{
			PartsPoints p = new PartsPoints();
			foreach (Coordinate x in c) p.PartsData.Add(new DPoint(x.X, x.Y));
			return p;
		}

		private static DataTable ReadDbf(string path)
		{
			DataTable dt = new DataTable(Path.GetFileNameWithoutExtension(path));
			Encoding enc;
			try { enc = Encoding.GetEncoding(932); } catch (Exception) { enc = Encoding.Default; }
			using (FileStream fs = File.OpenRead(path))
			using (DbfReader r = new DbfReader(fs, enc))
			{
				for (int i = 0; i < r.Fields.Count; i++) dt.Columns.Add(r.Fields[i].Name, typeof(string));
				while (r.Read())
				{
					DataRow row = dt.NewRow();
					for (int i = 0; i < r.Fields.Count; i++)
					{
						object v = r.Fields[i].Value;
						row[i] = v == null ? (object)DBNull.Value : Convert.ToString(v, CultureInfo.InvariantCulture);
					}
					dt.Rows.Add(row);
				}
			}
			return dt;
		}

		/// <summary>同じ名前で拡張子 ext のファイル（大文字小文字は問わない）</summary>
		private static string Sibling(string path, string ext)
		{
			if (string.IsNullOrEmpty(path)) return null;
			string dir = Path.GetDirectoryName(path);
			if (string.IsNullOrEmpty(dir)) dir = ".";
			string name = Path.GetFileNameWithoutExtension(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir))
			{
				if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)
					&& string.Equals(Path.GetExtension(f), ext, StringComparison.OrdinalIgnoreCase)) return f;
			}
			return null;
		}
		#endregion

		#region 書き出し
		/// <summary>path（拡張子は付けても付けなくても）の .SHP と .SHX を書く</summary>
		public void WriteShapeFile(string path)
		{
			string dir = Path.GetDirectoryName(path);
			string baseName = Path.Combine(string.IsNullOrEmpty(dir) ? "." : dir, Path.GetFileNameWithoutExtension(path));
			int type = m_Header != null ? m_Header.ShapeType
				: m_Polys != null ? (int)MapShape.ShapeType.Polygon
				: m_Lines != null ? (int)MapShape.ShapeType.PolyLine : (int)MapShape.ShapeType.Point;
			string shp = baseName + ".SHP", shx = baseName + ".SHX";
			using (FileStream s1 = File.Create(shp))
			using (FileStream s2 = File.Create(shx))
			{
				switch (type)
				{
					case (int)MapShape.ShapeType.Point:
						using (ShpPointWriter w = new ShpPointWriter(s1, s2, EsriShapeType.Point))
						{
							if (m_Points != null)
								foreach (ShapePoint p in m_Points.ShapePointsData)
									Write(w, p.ShapeType == 0 ? F.CreatePoint() : F.CreatePoint(new Coordinate(p.Point.X, p.Point.Y)));
						}
						break;
					case (int)MapShape.ShapeType.PolyLine:
						using (ShpPolyLineWriter w = new ShpPolyLineWriter(s1, s2, EsriShapeType.PolyLine))
						{
							if (m_Lines != null)
								foreach (ShapePolyLine p in m_Lines.ShapePolyLinesData) Write(w, Lines(p));
						}
						break;
					default:
						using (ShpPolygonWriter w = new ShpPolygonWriter(s1, s2, EsriShapeType.Polygon))
						{
							if (m_Polys != null)
								foreach (ShapePolygon p in m_Polys.PolygonsData) Write(w, Polygons(p));
						}
						break;
				}
			}
			WriteBox(shp);
			WriteBox(shx);
			WriteLength(shp);
			WriteLength(shx);
		}

		private static void Write<T>(ShpWriter<T> w, T g) where T : Geometry
		{
			w.Geometry = g;
			w.Write();
		}

		private static MultiLineString Lines(ShapePolyLine p)
		{
			List<LineString> l = new List<LineString>();
			if (p.ShapeType != 0)
			{
				foreach (PartsPoints part in p.Parts)
				{
					Coordinate[] c = Coords(part);
					if (c.Length >= 2) l.Add(F.CreateLineString(c));
				}
			}
			return F.CreateMultiLineString(l.ToArray());
		}

		/// <summary>最初の部分を外周とし、同じ向きの部分は新しい外周、逆向きは直前の外周の穴にする</summary>
		private static MultiPolygon Polygons(ShapePolygon p)
		{
			List<Polygon> polys = new List<Polygon>();
			if (p.ShapeType != 0)
			{
				LinearRing shell = null;
				bool shellCw = true;
				List<LinearRing> holes = new List<LinearRing>();
				foreach (PartsPoints part in p.Parts)
				{
					Coordinate[] c = Coords(part);
					if (c.Length < 3) continue;
					if (!c[0].Equals2D(c[c.Length - 1]))
					{
						Array.Resize(ref c, c.Length + 1);
						c[c.Length - 1] = c[0].Copy();
					}
					if (c.Length < 4) continue;
					LinearRing ring = F.CreateLinearRing(c);
					bool cw = !NetTopologySuite.Algorithm.Orientation.IsCCW(c);
					if (shell == null || cw == shellCw)
					{
						if (shell != null) polys.Add(F.CreatePolygon(shell, holes.ToArray()));
						shell = ring;
						shellCw = cw;
						holes = new List<LinearRing>();
					}
					else
					{
						holes.Add(ring);
					}
				}
				if (shell != null) polys.Add(F.CreatePolygon(shell, holes.ToArray()));
			}
			return F.CreateMultiPolygon(polys.ToArray());
		}

		private static Coordinate[] Coords(PartsPoints part)
		{
			List<Coordinate> c = new List<Coordinate>();
			foreach (DPoint d in part.PartsData) c.Add(new Coordinate(d.X, d.Y));
			return c.ToArray();
		}

		/// <summary>ヘッダのファイル長（16 ビット語、ビッグエンディアン）をファイルの長さにする（図形が無いと書き出しが 0 のまま残す）</summary>
		private static void WriteLength(string path)
		{
			using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
			{
				int words = (int)(fs.Length / 2);
				fs.Position = 24;
				fs.Write(new[] { (byte)(words >> 24), (byte)(words >> 16), (byte)(words >> 8), (byte)words }, 0, 4);
			}
		}

		/// <summary>SetBoundingBox か MainHeader の範囲があれば、ファイルの範囲をその２隅の最小と最大にする</summary>
		private void WriteBox(string path)
		{
			double x1, y1, x2, y2;
			if (m_Box != null)
			{
				x1 = Math.Min(m_Box.Left, m_Box.Right); x2 = Math.Max(m_Box.Left, m_Box.Right);
				y1 = Math.Min(m_Box.Top, m_Box.Bottom); y2 = Math.Max(m_Box.Top, m_Box.Bottom);
			}
			else if (m_Header != null && (m_Header.XMin != 0 || m_Header.YMin != 0 || m_Header.XMax != 0 || m_Header.YMax != 0))
			{
				x1 = Math.Min(m_Header.XMin, m_Header.XMax); x2 = Math.Max(m_Header.XMin, m_Header.XMax);
				y1 = Math.Min(m_Header.YMin, m_Header.YMax); y2 = Math.Max(m_Header.YMin, m_Header.YMax);
			}
			else return;
			using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Write))
			using (BinaryWriter w = new BinaryWriter(fs))
			{
				fs.Position = 36;
				w.Write(x1); w.Write(y1); w.Write(x2); w.Write(y2);
			}
		}
		#endregion
	}
}
