// Stand-in for the outside GIS engine: drawing attributes of map layers, layer lists,
// tool tips, vertex drawing, undo list and the contents of an edit in progress.
using System;
using System.Collections;
using System.Drawing;

namespace ActiveMap.Map.MapObject
{
	/// <summary>レイヤ番号をキーにした表（Values で列挙）</summary>
	public class CKeyedTable : IEnumerable
	{
		private readonly SortedList m_Items = new SortedList();

		internal object GetItem(int key) { return m_Items[key]; }
		internal void SetItem(int key, object value) { m_Items[key] = value; }

		public int Count { get { return m_Items.Count; } }
		public ICollection Values { get { return m_Items.Values; } }
		public void Clear() { m_Items.Clear(); }
		internal void Remove(int key) { m_Items.Remove(key); }
		public IEnumerator GetEnumerator() { return m_Items.Values.GetEnumerator(); }
	}

	/// <summary>レイヤ描画属性の共通部分</summary>
	public abstract class CAttrInfo
	{
		public int LayerNo { get; set; }
		/// <summary>分類名（"境界線" など）</summary>
		public string LBunrui { get; set; } = "";
		public bool Visible { get; set; } = true;
		/// <summary>表示する最小の倍率（ZoomSize）</summary>
		public double VisibleMin { get; set; }
		/// <summary>表示する最大の倍率（ZoomSize）</summary>
		public double VisibleMax { get; set; } = 100000;
	}

	public class CLineAttrInfo : CAttrInfo
	{
		public Color BorderColor { get; set; } = Color.Black;
		public short BorderWidth { get; set; } = 1;
		public BorderStyleEnum BorderStyle { get; set; }
		public CLineAttrInfo GetNewObject() { return (CLineAttrInfo)MemberwiseClone(); }
	}

	public class CPolyAttrInfo : CLineAttrInfo
	{
		public CPolyAttrInfo() { }
		/// <summary>layer, map kind, figure kind (1..), major and minor class names</summary>
		public CPolyAttrInfo(int layerNo, MapNoMode mapNo, int kind, string bunrui, string subBunrui)
		{
			LayerNo = layerNo;
			LBunrui = bunrui ?? "";
		}
		public Color FillColor { get; set; } = Color.White;
		public FillStyleEnum FillStyle { get; set; } = FillStyleEnum.Solid;
		public new CPolyAttrInfo GetNewObject() { return (CPolyAttrInfo)MemberwiseClone(); }
	}

	public class CTextAttrInfo : CAttrInfo
	{
		public Color ForeColor { get; set; } = Color.Black;
		internal CTextAttrInfo GetNewObject() { return (CTextAttrInfo)MemberwiseClone(); }
	}

	public class CSymbAttrInfo : CAttrInfo
	{
		public Color BorderColor { get; set; } = Color.Black;
		internal CSymbAttrInfo GetNewObject() { return (CSymbAttrInfo)MemberwiseClone(); }
	}

	public class CLineAttrInfos : CKeyedTable
	{
		public CLineAttrInfo this[int layerNo] { get { return (CLineAttrInfo)GetItem(layerNo); } }
		public void Add(CLineAttrInfo info) { SetItem(info.LayerNo, info); }
	}

	public class CPolyAttrInfos : CKeyedTable
	{
		public CPolyAttrInfo this[int layerNo] { get { return (CPolyAttrInfo)GetItem(layerNo); } }
		public void Add(CPolyAttrInfo info) { SetItem(info.LayerNo, info); }
	}

	public class CTextAttrInfos : CKeyedTable
	{
		internal void Add(CTextAttrInfo info) { SetItem(info.LayerNo, info); }
	}

	public class CSymbAttrInfos : CKeyedTable
	{
		internal void Add(CSymbAttrInfo info) { SetItem(info.LayerNo, info); }
	}

	/// <summary>背景地図１種類の描画属性（テンプレート）</summary>
	public class CMapAttrInfo
	{
		public CMapAttrInfo(MapNoMode mapNo) { MapNo = mapNo; }
		internal MapNoMode MapNo { get; }
		public CLineAttrInfos LineAttrInfos { get; private set; } = new CLineAttrInfos();
		public CPolyAttrInfos PolyAttrInfos { get; private set; } = new CPolyAttrInfos();
		public CTextAttrInfos TextAttrInfos { get; private set; } = new CTextAttrInfos();
		public CSymbAttrInfos SymbAttrInfos { get; private set; } = new CSymbAttrInfos();

		public CMapAttrInfo GetNewObject()
		{
			CMapAttrInfo a = new CMapAttrInfo(MapNo);
			foreach (CLineAttrInfo i in LineAttrInfos) a.LineAttrInfos.Add(i.GetNewObject());
			foreach (CPolyAttrInfo i in PolyAttrInfos) a.PolyAttrInfos.Add(i.GetNewObject());
			foreach (CTextAttrInfo i in TextAttrInfos) a.TextAttrInfos.Add(i.GetNewObject());
			foreach (CSymbAttrInfo i in SymbAttrInfos) a.SymbAttrInfos.Add(i.GetNewObject());
			return a;
		}
	}

	/// <summary>背景地図の種類ごとの描画属性</summary>
	public class CMapAttrInfos : CKeyedTable
	{
		public CMapAttrInfo this[MapNoMode mapNo] { get { return (CMapAttrInfo)GetItem((int)mapNo); } }
		public void Add(CMapAttrInfo info) { SetItem((int)info.MapNo, info); }
		public void Remove(MapNoMode mapNo) { Remove((int)mapNo); }
	}

	/// <summary>地図クライアント１つの対象レイヤ番号</summary>
	public class CMapLayerList
	{
		public CMapLayerList(int mapClientID) { MapClientID = mapClientID; }
		internal int MapClientID { get; }
		public CMapIntList LayerList { get; set; } = new CMapIntList();
	}

	/// <summary>地図クライアント ID をキーにしたレイヤ番号の表（-1 は既定のクライアント）</summary>
	public class CMapLayerLists : CollectionBase
	{
		public CMapLayerList this[int mapClientID]
		{
			get
			{
				foreach (CMapLayerList l in List) if (l.MapClientID == mapClientID) return l;
				return null;
			}
		}
		public int Add(CMapLayerList list) { return List.Add(list); }
	}

	/// <summary>記号の形（線分の並び）</summary>
	public class CSymbolList
	{
		/// <summary>記号の中心からの点列（記号の大きさ 1000 に対する値）</summary>
		internal Point[] Points;
		internal bool Closed;
	}

	/// <summary>記号番号をキーにした記号の形</summary>
	public class CSymbolLists
	{
		private readonly Hashtable m_Items = new Hashtable();
		public CSymbolList[] this[short symbolNo]
		{
			get { return (CSymbolList[])m_Items[symbolNo]; }
			internal set { m_Items[symbolNo] = value; }
		}
	}

	/// <summary>記号の描画</summary>
	public class CAmSymbol
	{
		/// <summary>記号を画面の点 pt を中心に描く（size は 1000 分率、zoom は倍率）</summary>
		public static void DrawSymbolPt(Graphics g, short symbolNo, CSymbolList[] shapes, Point pt, short orientation,
			double zoom, short size, short aValue, bool fill, Color color, short borderWidth,
			BorderStyleEnum borderStyle, Color borderColor, FillStyleEnum fillStyle)
		{
			if (shapes == null) return;
			double scale = size * zoom / 1000.0;
			double rad = -orientation / 10.0 * Math.PI / 180;
			foreach (CSymbolList s in shapes)
			{
				if (s.Points == null || s.Points.Length == 0) continue;
				Point[] p = new Point[s.Points.Length];
				for (int i = 0; i < p.Length; i++)
				{
					double x = s.Points[i].X * scale, y = s.Points[i].Y * scale;
					p[i] = new Point(pt.X + (int)Math.Round(x * Math.Cos(rad) - y * Math.Sin(rad)),
						pt.Y + (int)Math.Round(x * Math.Sin(rad) + y * Math.Cos(rad)));
				}
				using (Pen pen = new Pen(color, Math.Max(1, (int)borderWidth)))
				{
					if (s.Closed)
					{
						if (fill)
						{
							using (Brush b = new SolidBrush(Color.FromArgb(Math.Max(0, Math.Min(255, (int)aValue)), color)))
								g.FillPolygon(b, p);
						}
						g.DrawPolygon(pen, p);
					}
					else if (p.Length > 1)
					{
						g.DrawLines(pen, p);
					}
				}
			}
		}

		/// <summary>記号番号の形（番号ごとに決まった簡単な図形）</summary>
		internal static CSymbolList[] GetShapes(short symbolNo)
		{
			CSymbolList s = new CSymbolList();
			s.Closed = true;
			switch (Math.Abs(symbolNo % 4))
			{
				case 0: // 四角
					s.Points = new Point[] { new Point(-500, -500), new Point(500, -500), new Point(500, 500), new Point(-500, 500) };
					break;
				case 1: // 円
					s.Points = new Point[24];
					for (int i = 0; i < 24; i++) s.Points[i] = new Point((int)(500 * Math.Cos(i * Math.PI / 12)), (int)(500 * Math.Sin(i * Math.PI / 12)));
					break;
				case 2: // 三角
					s.Points = new Point[] { new Point(0, -500), new Point(500, 400), new Point(-500, 400) };
					break;
				default: // 菱形
					s.Points = new Point[] { new Point(0, -500), new Point(500, 0), new Point(0, 500), new Point(-500, 0) };
					break;
			}
			return new CSymbolList[] { s };
		}
	}

	/// <summary>ツールチップに出す内容</summary>
	public class CToolTipInfo
	{
		public string ToolTipText { get; set; } = "";
		public int OffsetY { get; set; }
	}

	/// <summary>レイヤ番号の定義</summary>
	public class CFigureID
	{
		public enum ELayer
		{
			任意編集図面図形 = 1,
			通常地図図形 = 10,
			路線価図図形 = 14,
			評価倍率表図形 = 15,
			類似地域等図形 = 16,
			地価調査図形 = 17,
			公示地価図形 = 18,
			地価調査図形２ = 19,
			地価調査図形３ = 20,
			相続税路線価図形 = 30,
			マンション倍率図形 = 31,
		}
	}

	/// <summary>編集中の図形の頂点の描き方</summary>
	public class CDrawPointAttr
	{
		public DrawPointMode PointMode { get; set; }
		public short PointSize { get; set; } = 6;
		public int PointWidth { get; set; } = 1;
		/// <summary>頂点を描く相手（null なら地図が四角で描く）</summary>
		public IDrawPoint DrawPoint { get; set; }
	}

	/// <summary>元に戻す（Undo）の履歴</summary>
	public class CUnDoList
	{
		private readonly ArrayList m_Items = new ArrayList();
		private readonly int m_Max;

		public CUnDoList(int max) { m_Max = Math.Max(1, max); }

		public void AddItem(object item)
		{
			m_Items.Add(item);
			while (m_Items.Count > m_Max) m_Items.RemoveAt(0);
		}

		/// <summary>最後に登録した項目</summary>
		public object CurrentItem { get { return m_Items.Count > 0 ? m_Items[m_Items.Count - 1] : null; } }

		/// <summary>戻せる数（現在の項目を除く）</summary>
		public int UnDoCount { get { return Math.Max(0, m_Items.Count - 1); } }

		/// <summary>
		/// count 個戻す。返すのは戻るたびに現在になった項目（[0] が１つ戻った先、[count-1] が最後に戻った先）。
		/// </summary>
		public object[] UnDo(int count)
		{
			count = Math.Min(count, UnDoCount);
			object[] ret = new object[count];
			for (int i = 0; i < count; i++)
			{
				m_Items.RemoveAt(m_Items.Count - 1);
				ret[i] = m_Items[m_Items.Count - 1];
			}
			return ret;
		}

		public void Clear() { m_Items.Clear(); }
	}

	/// <summary>編集中（マウスで描いている途中）の図形</summary>
	public class CULayerEditContents
	{
		public CAMObject AMObject { get; internal set; }
		public ULayerEditMode EditMode { get; internal set; }
		/// <summary>操作した頂点</summary>
		public IVertex EditPoint { get; internal set; }
		/// <summary>真にすると地図はこの編集を取りやめる</summary>
		public bool Cancel { get; set; }
	}

	/// <summary>地図の種類（図）の情報：MakeCache の進み具合に付く</summary>
	public class CZuInfo
	{
		public MapNoMode MapNo { get; internal set; }
	}

	/// <summary>住所検索画面の指定</summary>
	public class CMapFindMode
	{
		public bool bAddress, bMark, bResi, bBuhin, bZip;
		public MapNoMode nMapNo;
		public bool Fill;
		public Color FillColor;
		public FillStyleEnum FillStyle;
		public string Tag;
		public string FormText;
		public Icon FormIcon;
		public bool ControlBox = true;
		public int Height, Top, Left;
	}
}
