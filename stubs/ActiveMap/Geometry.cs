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
	}

	/// <summary>地図上の１点</summary>
	public class CIVertex : IVertex
	{
		private int m_X;
		private int m_Y;

		public CIVertex() { }
		public CIVertex(int x, int y) { m_X = x; m_Y = y; }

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
			v.Add(m_Left, m_Top);
			v.Add(m_Right, m_Top);
			v.Add(m_Right, m_Bottom);
			v.Add(m_Left, m_Bottom);
			return v;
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

		/// <summary>点列の外接矩形</summary>
		public CIRect GetRect()
		{
			CIRect r = new CIRect();
			if (m_List.Count == 0) return r;
			int l = int.MaxValue, t = int.MinValue, rr = int.MinValue, b = int.MaxValue;
			foreach (IVertex v in m_List)
			{
				l = Math.Min(l, v.X); rr = Math.Max(rr, v.X);
				b = Math.Min(b, v.Y); t = Math.Max(t, v.Y);
			}
			return new CIRect(l, t, rr, b);
		}

		public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
	}

	/// <summary>点列のリスト（多重ポリゴンの穴など）</summary>
	public class CVerticesList : CollectionBase
	{
		public CVertices this[int index]
		{
			get { return (CVertices)List[index]; }
			set { List[index] = value; }
		}
		public int Add(CVertices v) { return List.Add(v); }
	}

	/// <summary>整数のリスト（レイヤ番号など）</summary>
	public class CMapIntList : CollectionBase
	{
		public int this[int index] { get { return (int)List[index]; } set { List[index] = value; } }
		public int Add(int value) { return List.Add(value); }
		public bool Exist(int value) { return List.Contains(value); }
		public int[] IntArrayList
		{
			get { int[] a = new int[List.Count]; List.CopyTo(a, 0); return a; }
		}
	}

	/// <summary>short のリスト</summary>
	public class CMapShortList : CollectionBase
	{
		public short this[int index] { get { return (short)List[index]; } set { List[index] = value; } }
		public int Add(short value) { return List.Add(value); }
		public bool Exist(short value) { return List.Contains(value); }
	}
}
