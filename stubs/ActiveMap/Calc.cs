// Stand-in for the outside GIS engine: link codes, coordinate conversions and small helpers.
//
// Coordinates used here:
//   HEIMEN  Japanese plane rectangular coordinates in metres (X north, Y east) of zones 1..19
//   XY      longitude / latitude as integers in 1/100 arc-second (X east, Y north)
//   map     the map's own coordinates; the same numbers as XY (CMapConvert converts 1:1; a rectangle's Top,
//           its smallest Y in map coordinates, becomes its north edge in XY)
//   EN      longitude / latitude as degrees, minutes, seconds (CEN)
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace ActiveMap.Map.MapObject
{
	/// <summary>ユーザレイヤ共通処理（リンクコード、テーブル名）</summary>
	public class CULayCommon
	{
		// 種別記号（リンクコードの番号の前の１文字）
		private static readonly string Letters = " LPRCTOBSG";
		internal const string LocalMark = "#";

		internal static char Letter(UFigureType type)
		{
			int i = (int)type;
			return (i > 0 && i < Letters.Length) ? Letters[i] : 'X';
		}

		/// <summary>"G00000012" の形（bLocal が真なら保存前の仮コード "#G00000012"）</summary>
		public static string MakeLinkCode(UFigureType type, int code, bool bLocal)
		{
			return (bLocal ? LocalMark : "") + Letter(type) + code.ToString("00000000");
		}

		/// <summary>"14-G00000012" の形</summary>
		public static string MakeLinkCode(int layerNo, string code)
		{
			return layerNo.ToString() + "-" + code;
		}

		public static string MakeLinkCode(int layerNo, FigureType type, int code)
		{
			return MakeLinkCode(layerNo, MakeLinkCode(ToUFigureType(type), code, false));
		}

		/// <summary>"14-G00000012" → 14, "G00000012"</summary>
		public static bool SepLinkCode(string linkCode, ref int layerNo, ref string code)
		{
			layerNo = 0;
			code = "";
			if (string.IsNullOrEmpty(linkCode)) return false;
			int i = linkCode.IndexOf('-');
			if (i < 0) { code = linkCode; return false; }
			code = linkCode.Substring(i + 1);
			return int.TryParse(linkCode.Substring(0, i), out layerNo);
		}

		/// <summary>"G00000012"（または "14-G00000012"）→ Group, 12</summary>
		public static bool SepLinkCode(string code, ref UFigureType type, ref int no)
		{
			type = UFigureType.None;
			no = 0;
			if (string.IsNullOrEmpty(code)) return false;
			int i = code.IndexOf('-');
			string s = (i >= 0 ? code.Substring(i + 1) : code).Replace(LocalMark, "");
			if (s.Length < 2) return false;
			int t = Letters.IndexOf(char.ToUpperInvariant(s[0]));
			if (t <= 0) return false;
			type = (UFigureType)t;
			return int.TryParse(s.Substring(1), out no);
		}

		/// <summary>"14-G00000012" → 14, Group, 12</summary>
		public static bool SepLinkCode(string linkCode, ref int layerNo, ref UFigureType type, ref int no)
		{
			string code = "";
			bool ok = SepLinkCode(linkCode, ref layerNo, ref code);
			return SepLinkCode(code, ref type, ref no) && ok;
		}

		public static UFigureType GetUFigureType(string code)
		{
			UFigureType type = UFigureType.None;
			int no = 0;
			SepLinkCode(code, ref type, ref no);
			return type;
		}

		/// <summary>bMeshUser: メッシュ単位のユーザ図形か（この地図では常に偽）</summary>
		public static UFigureType GetUFigureType(string code, ref bool bMeshUser)
		{
			bMeshUser = false;
			return GetUFigureType(code);
		}

		public static FigureType GetFigureType(UFigureType type)
		{
			if (type == UFigureType.None) return FigureType.None;
			if (type == UFigureType.Group) return FigureType.Group;
			if (type == UFigureType.Polygon) return FigureType.Polygon;
			if (type == UFigureType.Rect) return FigureType.Rect;
			return (FigureType)(100 + (int)type);
		}

		internal static UFigureType ToUFigureType(FigureType type)
		{
			for (UFigureType t = UFigureType.Line; t <= UFigureType.Group; t++)
			{
				if (GetFigureType(t) == type) return t;
			}
			return UFigureType.None;
		}

		/// <summary>データベースに保存する前の（地図上だけの）図形か</summary>
		public static bool IsLocal(string linkCode)
		{
			return linkCode != null && linkCode.Contains(LocalMark);
		}

		/// <summary>図形のテーブル名と、座標（_PT）または要素（_EL）のテーブル名。無ければ null。</summary>
		public static void GetTableName(int layerNo, UFigureType type, ref string table, ref string subTable)
		{
			table = TableBase(type) + layerNo;
			subTable = null;
			switch (type)
			{
				case UFigureType.LINE:
				case UFigureType.POLYGON:
					subTable = table + "_PT";
					break;
				case UFigureType.Group:
					subTable = table + "_EL";
					break;
			}
		}

		internal static string TableBase(UFigureType type)
		{
			switch (type)
			{
				case UFigureType.LINE: return "LINE";
				case UFigureType.POLYGON: return "POLY";
				case UFigureType.Rect: return "RECT";
				case UFigureType.TypeCircle: return "CIRC";
				case UFigureType.TEXT: return "TEXT";
				case UFigureType.TypePlot: return "PLOT";
				case UFigureType.Bitmap: return "BITMAP";
				case UFigureType.Symbol: return "SYMBOL";
				case UFigureType.Group: return "GROUP";
			}
			return "";
		}

		/// <summary>図形として成り立たないときの結果</summary>
		internal const CheckFigureResult Faulty = (CheckFigureResult)1;

		/// <summary>図形として成り立つか（線は２点、ポリゴンは３点以上で面積がある）。成り立てば OK（= No、0）、でなければ 1。</summary>
		public static CheckFigureResult CheckFigure(CULayerObject obj)
		{
			CULine line = obj as CULine;
			if (line != null)
			{
				return CCalcUtil.DistinctCount(line.Vertices) >= 2 ? CheckFigureResult.OK : Faulty;
			}
			CUPoly poly = obj as CUPoly;
			if (poly != null)
			{
				if (CCalcUtil.DistinctCount(poly.Vertices) < 3) return Faulty;
				return Math.Abs(CCalcUtil.Area(poly.Vertices)) > 0 ? CheckFigureResult.OK : Faulty;
			}
			return obj == null ? Faulty : CheckFigureResult.OK;
		}
	}

	/// <summary>ポリゴンの検査</summary>
	public class CULayPoly
	{
		/// <summary>外周が３点以上あり、穴がすべて３点以上で外周の内側にあるか</summary>
		public static bool CheckHollowPoly(CVertices outer, CVerticesList inner)
		{
			if (outer == null || CCalcUtil.DistinctCount(outer) < 3) return false;
			if (inner == null) return true;
			foreach (CVertices hole in inner)
			{
				if (hole == null || CCalcUtil.DistinctCount(hole) < 3) return false;
				foreach (IVertex v in hole)
				{
					if (!CCalcUtil.PointInPolygon(outer, v.X, v.Y)) return false;
				}
			}
			return true;
		}
	}

	/// <summary>小さな共通関数</summary>
	public class CMapFunc
	{
		/// <summary>null、DBNull、空文字なら真</summary>
		public static bool FunIsNull(object value)
		{
			return value == null || value is DBNull || value.ToString().Length == 0;
		}

		/// <summary>
		/// 接続先にテーブルがあるか。接続は呼び出し側の OleDbConnection（各プログラムが Jet の代わりを
		/// 自分に持つので、その GetOleDbSchemaTable を名前で呼ぶ）。
		/// </summary>
		public static bool CheckTableExist(DbConnection con, string table)
		{
			Type t = con.GetType();
			Type guids = t.Assembly.GetType(t.Namespace + ".OleDbSchemaGuid");
			MethodInfo m = t.GetMethod("GetOleDbSchemaTable");
			if (guids == null || m == null) return false;
			object tables = guids.GetField("Tables").GetValue(null);
			DataTable dt = (DataTable)m.Invoke(con, new object[] { tables, new object[] { null, null, table, null } });
			try
			{
				foreach (DataRow r in dt.Rows)
				{
					if (string.Equals(r["TABLE_NAME"].ToString(), table, StringComparison.OrdinalIgnoreCase)) return true;
				}
				return false;
			}
			finally
			{
				dt.Dispose();
			}
		}

		/// <summary>点列の外接矩形</summary>
		public static CIRect GetPointRect(CVertices vts)
		{
			return CCalcUtil.Bounds(vts);
		}

		/// <summary>矩形の４隅（左上、右上、右下、左下）</summary>
		public static CVertices RectToPt(IRect rect)
		{
			return new CIRect(rect).ToVertices();
		}

		/// <summary>塗りつぶし様式のブラシ</summary>
		public static Brush GetBrush(Color color, FillStyleEnum style)
		{
			switch (style)
			{
				case FillStyleEnum.Transparent:
					return new SolidBrush(Color.Transparent);
				case FillStyleEnum.Solid:
					return new SolidBrush(color);
				case FillStyleEnum.Horizontal:
					return new HatchBrush(HatchStyle.Horizontal, color, Color.Transparent);
				case FillStyleEnum.Diagonal_Down:
					return new HatchBrush(HatchStyle.ForwardDiagonal, color, Color.Transparent);
				case FillStyleEnum.UpwardDiagonal:
					return new HatchBrush(HatchStyle.BackwardDiagonal, color, Color.Transparent);
				case FillStyleEnum.Cross:
					return new HatchBrush(HatchStyle.Cross, color, Color.Transparent);
				case FillStyleEnum.Diagonal_Cross:
					return new HatchBrush(HatchStyle.DiagonalCross, color, Color.Transparent);
				case FillStyleEnum.Translucent50:
					return new SolidBrush(Color.FromArgb(128, color));
			}
			return new SolidBrush(color);
		}
	}

	/// <summary>座標計算（平面直角座標・経緯度・距離）</summary>
	public class CMapCalc
	{
		// GRS80
		private const double A = 6378137.0;
		private const double F = 298.257222101;
		private const double M0 = 0.9999;
		// 平面直角座標系の原点（緯度、経度：度）
		private static readonly double[,] Origins = {
			{ 33, 129.5 }, { 33, 131 }, { 36, 132 + 1 / 6.0 }, { 33, 133.5 }, { 36, 134 + 1 / 3.0 },
			{ 36, 136 }, { 36, 137 + 1 / 6.0 }, { 36, 138.5 }, { 36, 139 + 5 / 6.0 }, { 40, 140 + 5 / 6.0 },
			{ 44, 140.25 }, { 44, 142.25 }, { 44, 144.25 }, { 26, 142 }, { 26, 127.5 },
			{ 26, 124 }, { 26, 131 }, { 20, 136 }, { 26, 154 } };

		/// <summary>XY の１単位（1/100 秒）の度数</summary>
		internal const double UnitDeg = 1.0 / 360000.0;

		private static double N { get { return 1.0 / (2 * F - 1); } }
		private static double ABar { get { double n = N; return M0 * A / (1 + n) * (1 + n * n / 4 + n * n * n * n / 64); } }

		private static double MeridianArc(double phi0)
		{
			double n = N;
			double[] a = {
				1 + n * n / 4 + Math.Pow(n, 4) / 64,
				-1.5 * (n - Math.Pow(n, 3) / 8 - Math.Pow(n, 5) / 64),
				15.0 / 16 * (n * n - Math.Pow(n, 4) / 4),
				-35.0 / 48 * (Math.Pow(n, 3) - 5 * Math.Pow(n, 5) / 16),
				315.0 / 512 * Math.Pow(n, 4),
				-693.0 / 1280 * Math.Pow(n, 5) };
			double s = a[0] * phi0;
			for (int j = 1; j <= 5; j++) s += a[j] * Math.Sin(2 * j * phi0);
			return M0 * A / (1 + n) * s;
		}

		private static void Origin(int zone, out double phi0, out double lam0)
		{
			if (zone < 1 || zone > 19) zone = 9;
			phi0 = Origins[zone - 1, 0] * Math.PI / 180;
			lam0 = Origins[zone - 1, 1] * Math.PI / 180;
		}

		/// <summary>経緯度（度）→ 平面直角座標（m、X 北、Y 東）</summary>
		internal static void LatLonToPlane(double lat, double lon, int zone, out double x, out double y)
		{
			double n = N, phi0, lam0;
			Origin(zone, out phi0, out lam0);
			double[] al = { 0, n / 2 - 2 * n * n / 3 + 5 * n * n * n / 16, 13 * n * n / 48 - 3 * n * n * n / 5, 61 * n * n * n / 240 };
			double phi = lat * Math.PI / 180, lam = lon * Math.PI / 180;
			double k = 2 * Math.Sqrt(n) / (1 + n);
			double t = Math.Sinh(Atanh(Math.Sin(phi)) - k * Atanh(k * Math.Sin(phi)));
			double tb = Math.Sqrt(1 + t * t);
			double lc = Math.Cos(lam - lam0), ls = Math.Sin(lam - lam0);
			double xi = Math.Atan2(t, lc), eta = Atanh(ls / tb);
			double sx = xi, sy = eta;
			for (int j = 1; j <= 3; j++)
			{
				sx += al[j] * Math.Sin(2 * j * xi) * Math.Cosh(2 * j * eta);
				sy += al[j] * Math.Cos(2 * j * xi) * Math.Sinh(2 * j * eta);
			}
			x = ABar * sx - MeridianArc(phi0);
			y = ABar * sy;
		}

		/// <summary>平面直角座標（m）→ 経緯度（度）</summary>
		internal static void PlaneToLatLon(double x, double y, int zone, out double lat, out double lon)
		{
			double n = N, phi0, lam0;
			Origin(zone, out phi0, out lam0);
			double[] be = { 0, n / 2 - 2 * n * n / 3 + 37 * n * n * n / 96, n * n / 48 + n * n * n / 15, 17 * n * n * n / 480 };
			double[] de = { 0, 2 * n - 2 * n * n / 3 - 2 * n * n * n, 7 * n * n / 3 - 8 * n * n * n / 5, 56 * n * n * n / 15 };
			double xi = (x + MeridianArc(phi0)) / ABar, eta = y / ABar;
			double xi2 = xi, eta2 = eta;
			for (int j = 1; j <= 3; j++)
			{
				xi2 -= be[j] * Math.Sin(2 * j * xi) * Math.Cosh(2 * j * eta);
				eta2 -= be[j] * Math.Cos(2 * j * xi) * Math.Sinh(2 * j * eta);
			}
			double chi = Math.Asin(Math.Sin(xi2) / Math.Cosh(eta2));
			double phi = chi;
			for (int j = 1; j <= 3; j++) phi += de[j] * Math.Sin(2 * j * chi);
			lat = phi * 180 / Math.PI;
			lon = (lam0 + Math.Atan2(Math.Sinh(eta2), Math.Cos(xi2))) * 180 / Math.PI;
		}

		private static double Atanh(double v) { return 0.5 * Math.Log((1 + v) / (1 - v)); }

		/// <summary>平面直角座標（X 北, Y 東：m）→ XY（経度, 緯度：1/100 秒）</summary>
		public static void HEIMENtoXY(double hx, double hy, short zone, ref int x, ref int y)
		{
			double lat, lon;
			PlaneToLatLon(hx, hy, zone, out lat, out lon);
			x = (int)Math.Round(lon / UnitDeg);
			y = (int)Math.Round(lat / UnitDeg);
		}

		/// <summary>XY（経度, 緯度：1/100 秒）→ 平面直角座標（X 北, Y 東：m）</summary>
		public static void XYtoHEIMEN(int x, int y, short zone, ref double hx, ref double hy)
		{
			LatLonToPlane(y * UnitDeg, x * UnitDeg, zone, out hx, out hy);
		}

		/// <summary>
		/// 点での補正値：縦横の長さを揃える係数。X 方向の１単位は Y 方向の１単位の cos(緯度) 倍の長さ。
		/// </summary>
		public static void GetHosei(IVertex v, ref double hoseiX, ref double hoseiY)
		{
			hoseiX = Math.Cos(v.Y * UnitDeg * Math.PI / 180);
			hoseiY = 1.0;
		}

		/// <summary>XY の１単位の長さ（m）：X 方向、Y 方向</summary>
		internal static void UnitMetres(double latDeg, out double mx, out double my)
		{
			double e2 = (2 - 1 / F) / F;
			double phi = latDeg * Math.PI / 180;
			double w = Math.Sqrt(1 - e2 * Math.Sin(phi) * Math.Sin(phi));
			double m = A * (1 - e2) / (w * w * w);
			double nn = A / w;
			double rad = UnitDeg * Math.PI / 180;
			mx = nn * Math.Cos(phi) * rad;
			my = m * rad;
		}

		/// <summary>２点間の距離（m、ヒュベニの式）</summary>
		internal static double Distance(int x1, int y1, int x2, int y2)
		{
			double mx, my;
			UnitMetres((y1 + y2) / 2.0 * UnitDeg, out mx, out my);
			double dx = (x2 - x1) * mx, dy = (y2 - y1) * my;
			return Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>点列に沿った長さ（m）</summary>
		public static double CalDistance(CVertices vts)
		{
			double d = 0;
			for (int i = 1; i < vts.Count; i++) d += Distance(vts[i].X, vts[i].Y, vts[i + 1].X, vts[i + 1].Y);
			return d;
		}

		/// <summary>XY → 経度、緯度（度分秒）</summary>
		public static void XYtoEN(int x, int y, out CEN lon, out CEN lat)
		{
			lon = CEN.FromDegree(x * UnitDeg);
			lat = CEN.FromDegree(y * UnitDeg);
		}

		/// <summary>"経度,緯度"（度、または 度.分.秒）→ XY</summary>
		public static IVertex ENtoXY(string en)
		{
			CIVertex v = new CIVertex();
			if (string.IsNullOrEmpty(en)) return v;
			string[] s = en.Split(',');
			if (s.Length < 2) return v;
			v.X = (int)Math.Round(CEN.ParseDegree(s[0]) / UnitDeg);
			v.Y = (int)Math.Round(CEN.ParseDegree(s[1]) / UnitDeg);
			return v;
		}
	}

	/// <summary>経度または緯度の度分秒</summary>
	public class CEN
	{
		internal int Degree;
		internal int Minute;
		internal double Second;

		internal static CEN FromDegree(double deg)
		{
			CEN c = new CEN();
			c.Set(deg);
			return c;
		}

		private void Set(double deg)
		{
			Degree = (int)Math.Floor(deg);
			double m = (deg - Degree) * 60;
			Minute = (int)Math.Floor(m);
			Second = Math.Round((m - Minute) * 60, 3);
			if (Second >= 60) { Second -= 60; Minute++; }
			if (Minute >= 60) { Minute -= 60; Degree++; }
		}

		/// <summary>"度.分.秒" の文字列</summary>
		public static string ENToENString(CEN en)
		{
			return en.Degree + "." + en.Minute.ToString("00") + "." + en.Second.ToString("00.000", CultureInfo.InvariantCulture);
		}

		/// <summary>"経度,緯度" の文字列</summary>
		public static string ENToENString(CEN lon, CEN lat)
		{
			return ENToENString(lon) + "," + ENToENString(lat);
		}

		/// <summary>"経度,緯度" を度分秒に分ける</summary>
		public static void ENStringToEN(string en, CEN lon, CEN lat)
		{
			string[] s = (en ?? "").Split(',');
			lon.Set(s.Length > 0 ? ParseDegree(s[0]) : 0);
			lat.Set(s.Length > 1 ? ParseDegree(s[1]) : 0);
		}

		/// <summary>
		/// 度の文字列：「度.分.秒」、小数の度、または度分秒を詰めた整数（DDDMMSSsss、1/1000 秒）
		/// </summary>
		internal static double ParseDegree(string s)
		{
			s = (s ?? "").Trim();
			string[] p = s.Split('.');
			if (p.Length >= 3)
			{
				double sec = double.Parse(p[2] + (p.Length > 3 ? "." + p[3] : ""), CultureInfo.InvariantCulture);
				return int.Parse(p[0]) + int.Parse(p[1]) / 60.0 + sec / 3600.0;
			}
			double d;
			if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return 0;
			if (Math.Abs(d) < 1000) return d;
			// DDDMMSSsss
			double ms = d % 100000;
			double rest = Math.Floor(d / 100000);
			return Math.Floor(rest / 100) + (rest % 100) / 60.0 + ms / 1000.0 / 3600.0;
		}
	}

	/// <summary>地図座標と XY の変換（この地図では同じ数値）</summary>
	public class CMapConvert
	{
		/// <summary>図形種別（GROUPn_EL の TYPE と同じ数値）</summary>
		public enum FigureTye
		{
			Line = 1,
			Poly = 2,
			Rect = 3,
			Circle = 4,
			Character = 5,
			Plot = 6,
			Bitmap = 7,
			Symbol = 8,
		}

		public CMapConvert() { }

		/// <summary>地図座標 → XY</summary>
		public void ConvertMap(int x, int y, ref int cx, ref int cy) { cx = x; cy = y; }
		/// <summary>地図座標 → XY（点をそのまま書き換える）</summary>
		public void ConvertMap(IVertex v) { }
		/// <summary>地図座標 → XY（矩形をそのまま書き換える）：地図座標の矩形の TOP は小さい Y（006 と 001 は
		/// 登録範囲TOP に最小の Y を書く）、XY の矩形の Top は北の辺（009 の図郭割りは Top から南へ並べる）</summary>
		public void ConvertMap(IRect r)
		{
			if (r.Top < r.Bottom) { int t = r.Top; r.Top = r.Bottom; r.Bottom = t; }
		}
		/// <summary>XY → 地図座標</summary>
		public void ReConvertMap(int x, int y, ref int cx, ref int cy) { cx = x; cy = y; }
	}

	/// <summary>セル（メッシュ）番号</summary>
	public class CMapCell
	{
		/// <summary>矩形の中心を含むセルの番号（行×10000＋列）</summary>
		public static int GetCellNo(IRect rect, ref CellSize size)
		{
			int s = (int)size;
			if (s <= 0) s = (int)CellSize.Size10000;
			long cx = ((long)rect.Left + rect.Right) / 2, cy = ((long)rect.Top + rect.Bottom) / 2;
			long col = (long)Math.Floor(cx / (double)s), row = (long)Math.Floor(cy / (double)s);
			return (int)(row * 10000 + col);
		}

		public static byte GetCellSizeID(CellSize size)
		{
			return (byte)(size == CellSize.Size10000 ? 1 : 0);
		}
	}

	/// <summary>図形計算の内部関数</summary>
	internal static class CCalcUtil
	{
		internal static int DistinctCount(CVertices v)
		{
			int n = 0;
			IVertex prev = null;
			for (int i = 1; i <= v.Count; i++)
			{
				IVertex p = v[i];
				if (prev == null || p.X != prev.X || p.Y != prev.Y) n++;
				prev = p;
			}
			if (n > 1 && v[1].X == v[v.Count].X && v[1].Y == v[v.Count].Y) n--;
			return n;
		}

		/// <summary>符号付き面積（反時計回りが正）</summary>
		internal static double Area(CVertices v)
		{
			double s = 0;
			for (int i = 1; i <= v.Count; i++)
			{
				IVertex a = v[i], b = v[i % v.Count + 1];
				s += (double)a.X * b.Y - (double)b.X * a.Y;
			}
			return s / 2;
		}

		internal static bool PointInPolygon(CVertices v, int x, int y)
		{
			bool inside = false;
			for (int i = 1, j = v.Count; i <= v.Count; j = i++)
			{
				IVertex a = v[i], b = v[j];
				if ((a.Y > y) != (b.Y > y) && x < (double)(b.X - a.X) * (y - a.Y) / (b.Y - a.Y) + a.X) inside = !inside;
			}
			return inside;
		}

		internal static CIRect Bounds(CVertices v)
		{
			if (v == null || v.Count == 0) return new CIRect();
			int l = int.MaxValue, t = int.MinValue, r = int.MinValue, b = int.MaxValue;
			foreach (IVertex p in v)
			{
				l = Math.Min(l, p.X); r = Math.Max(r, p.X);
				b = Math.Min(b, p.Y); t = Math.Max(t, p.Y);
			}
			return new CIRect(l, t, r, b);
		}

		/// <summary>点と線分の距離</summary>
		internal static double SegDist(double px, double py, double ax, double ay, double bx, double by)
		{
			double dx = bx - ax, dy = by - ay;
			double len = dx * dx + dy * dy;
			double t = len == 0 ? 0 : ((px - ax) * dx + (py - ay) * dy) / len;
			t = Math.Max(0, Math.Min(1, t));
			double qx = ax + t * dx - px, qy = ay + t * dy - py;
			return Math.Sqrt(qx * qx + qy * qy);
		}
	}
}
