// Stand-in for the outside GIS engine: points, rectangles and point lists of the map.
// Map coordinates are integers, X to the east and Y to the north (Top >= Bottom).
using System;
using System.Collections;
using System.Drawing;

namespace ActiveMap.Map.MapObject
{
	public interface IVertex
	{
		int X { get; set; }
		int Y { get; set; }
		IVertex GetNewObject();
	}

	public interface IRect
	{
		int Left { get; set; }
		int Top { get; set; }
		int Right { get; set; }
		int Bottom { get; set; }
		int Width { get; }
		int Height { get; }
		void InflateClient(int dx, int dy);
	}

	/// <summary>地図上の１点</summary>
	public class CIVertex : IVertex
	{
		private int m_X;
		private int m_Y;

		public CIVertex() { }
		public CIVertex(int x, int y) { m_X = x; m_Y = y; }
		public CIVertex(Point pt) { m_X = pt.X; m_Y = pt.Y; }

		public virtual int X { get { return m_X; } set { m_X = value; } }
		public virtual int Y { get { return m_Y; } set { m_Y = value; } }

		public virtual IVertex GetNewObject() { return new CIVertex(m_X, m_Y); }

		public override string ToString() { return "(" + m_X + "," + m_Y + ")"; }
	}

	/// <summary>地図上の矩形（Top が北＝大きい値）</summary>
	public class CIRect : IRect
	{
		private int m_Left, m_Top, m_Right, m_Bottom;

		public CIRect() { }
		public CIRect(int left, int top, int right, int bottom)
		{
			m_Left = left; m_Top = top; m_Right = right; m_Bottom = bottom;
		}
		public CIRect(Rectangle rect)
		{
			m_Left = rect.Left; m_Top = rect.Top; m_Right = rect.Right; m_Bottom = rect.Bottom;
		}
		public CIRect(IRect rect)
		{
			if (rect != null)
			{
				m_Left = rect.Left; m_Top = rect.Top; m_Right = rect.Right; m_Bottom = rect.Bottom;
			}
		}

		public virtual int Left { get { return m_Left; } set { m_Left = value; } }
		public virtual int Top { get { return m_Top; } set { m_Top = value; } }
		public virtual int Right { get { return m_Right; } set { m_Right = value; } }
		public virtual int Bottom { get { return m_Bottom; } set { m_Bottom = value; } }

		public int Width { get { return Math.Abs(m_Right - m_Left); } }
		public int Height { get { return Math.Abs(m_Top - m_Bottom); } }

		public CIRect GetNewObject() { return new CIRect(this); }

		/// <summary>上下左右に広げる（Top は大きい方へ）</summary>
		public void InflateClient(int dx, int dy)
		{
			int l = Math.Min(m_Left, m_Right), r = Math.Max(m_Left, m_Right);
			int t = Math.Max(m_Top, m_Bottom), b = Math.Min(m_Top, m_Bottom);
			m_Left = l - dx; m_Right = r + dx; m_Top = t + dy; m_Bottom = b - dy;
		}

		public bool IsEmpty { get { return m_Left == 0 && m_Top == 0 && m_Right == 0 && m_Bottom == 0; } }

		public void CopyTo(IRect dst)
		{
			dst.Left = m_Left; dst.Top = m_Top; dst.Right = m_Right; dst.Bottom = m_Bottom;
		}

		/// <summary>矩形を他の矩形と合わせた外接矩形にする</summary>
		public void MergeClient(IRect rect)
		{
			if (rect == null) return;
			if (IsEmpty)
			{
				m_Left = rect.Left; m_Top = rect.Top; m_Right = rect.Right; m_Bottom = rect.Bottom;
				return;
			}
			m_Left = Math.Min(Math.Min(m_Left, m_Right), Math.Min(rect.Left, rect.Right));
			m_Right = Math.Max(Math.Max(m_Left, m_Right), Math.Max(rect.Left, rect.Right));
			int top = Math.Max(Math.Max(m_Top, m_Bottom), Math.Max(rect.Top, rect.Bottom));
			m_Bottom = Math.Min(Math.Min(m_Top, m_Bottom), Math.Min(rect.Top, rect.Bottom));
			m_Top = top;
		}

		/// <summary>左上から時計回りの４点（[1]..[4]）</summary>
		public CVertices ToVertices()
		{
			CVertices v = new CVertices();
			ToVertices(v);
			return v;
		}

		/// <summary>左上から時計回りの４点を v に入れる</summary>
		public void ToVertices(CVertices v)
		{
			v.Clear();
			v.Add(m_Left, m_Top);
			v.Add(m_Right, m_Top);
			v.Add(m_Right, m_Bottom);
			v.Add(m_Left, m_Bottom);
		}

		public CIVertex GetCenter()
		{
			return new CIVertex((m_Left + m_Right) / 2, (m_Top + m_Bottom) / 2);
		}

		public bool PtInRect(int x, int y)
		{
			return x >= Math.Min(m_Left, m_Right) && x <= Math.Max(m_Left, m_Right)
				&& y >= Math.Min(m_Top, m_Bottom) && y <= Math.Max(m_Top, m_Bottom);
		}

		public bool PtInRect(IVertex vt) { return vt != null && PtInRect(vt.X, vt.Y); }

		/// <summary>矩形同士が重なるか</summary>
		internal bool Intersects(IRect r)
		{
			return Math.Min(r.Left, r.Right) <= Math.Max(m_Left, m_Right) && Math.Max(r.Left, r.Right) >= Math.Min(m_Left, m_Right)
				&& Math.Min(r.Top, r.Bottom) <= Math.Max(m_Top, m_Bottom) && Math.Max(r.Top, r.Bottom) >= Math.Min(m_Top, m_Bottom);
		}

		/// <summary>外接矩形（空の矩形は無視）</summary>
		public static CIRect operator |(CIRect a, CIRect b)
		{
			CIRect r = new CIRect(a);
			if (a == null || a.IsEmpty) return new CIRect(b);
			if (b != null && !b.IsEmpty) r.MergeClient(b);
			return r;
		}

		public override string ToString() { return "(" + m_Left + "," + m_Top + ")-(" + m_Right + "," + m_Bottom + ")"; }
	}

	/// <summary>点列。添字は 1 から Count まで。</summary>
	public class CVertices : IEnumerable
	{
		private ArrayList m_List = new ArrayList();

		public CVertices() { }

		/// <summary>x1,y1,x2,y2,... の並びから点列を作る</summary>
		public static CVertices Create(int[] xy)
		{
			CVertices v = new CVertices();
			for (int i = 0; i + 1 < xy.Length; i += 2) v.Add(xy[i], xy[i + 1]);
			return v;
		}

		public int Count { get { return m_List.Count; } }

		public IVertex this[int index]
		{
			get { return (IVertex)m_List[index - 1]; }
			set { m_List[index - 1] = value; }
		}

		public int Add(int x, int y) { return Add(new CIVertex(x, y)); }
		public int Add(IVertex vt) { m_List.Add(vt); return m_List.Count; }

		/// <summary>index の位置（1 から）に挿入する</summary>
		public void Insert(int x, int y, int index) { Insert(new CIVertex(x, y), index); }
		public void Insert(IVertex vt, int index)
		{
			int i = Math.Max(0, Math.Min(index - 1, m_List.Count));
			m_List.Insert(i, vt);
		}

		public void Delete(int index) { m_List.RemoveAt(index - 1); }
		public void Clear() { m_List.Clear(); }

		/// <summary>同じ座標の点の位置（1 から、無ければ 0）</summary>
		public int IndexOf(IVertex vt)
		{
			if (vt == null) return 0;
			for (int i = 0; i < m_List.Count; i++)
			{
				IVertex v = (IVertex)m_List[i];
				if (v == vt || (v.X == vt.X && v.Y == vt.Y)) return i + 1;
			}
			return 0;
		}

		public CVertices GetNewObject()
		{
			CVertices v = new CVertices();
			foreach (IVertex vt in m_List) v.Add(vt.GetNewObject());
			return v;
		}

		public void CopyTo(CVertices dst)
		{
			dst.Clear();
			foreach (IVertex vt in m_List) dst.Add(vt.GetNewObject());
		}

		/// <summary>点を System.Drawing.Point の配列にする</summary>
		public Point[] GetPoints()
		{
			Point[] p = new Point[m_List.Count];
			for (int i = 0; i < p.Length; i++) p[i] = new Point(((IVertex)m_List[i]).X, ((IVertex)m_List[i]).Y);
			return p;
		}

		public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
	}

	/// <summary>点列のリスト（ポリゴンの穴など）。添字は 1 から。</summary>
	public class CVerticesList : CollectionBase
	{
		public CVertices this[int index]
		{
			get { return (CVertices)List[index - 1]; }
			set { List[index - 1] = value; }
		}
		public int Add(CVertices v) { return List.Add(v) + 1; }
		public void Delete(int index) { List.RemoveAt(index - 1); }
	}

	/// <summary>整数のリスト（レイヤ番号など）</summary>
	public class CMapIntList : CollectionBase
	{
		public int this[int index] { get { return (int)List[index]; } set { List[index] = value; } }
		public int Add(int value) { return List.Add(value); }
		public bool Exist(int value) { return List.Contains(value); }

		/// <summary>両方の値を合わせたリスト（重複なし）</summary>
		public static CMapIntList operator |(CMapIntList a, CMapIntList b)
		{
			CMapIntList r = new CMapIntList();
			if (a != null) foreach (int v in a) if (!r.Exist(v)) r.Add(v);
			if (b != null) foreach (int v in b) if (!r.Exist(v)) r.Add(v);
			return r;
		}

		public int[] IntArrayList
		{
			get { int[] a = new int[List.Count]; List.CopyTo(a, 0); return a; }
		}
	}

	/// <summary>short のリスト</summary>
	public class CMapShortList : CollectionBase
	{
		public int Add(short value) { return List.Add(value); }
	}
}
