// Stand-in for the outside GIS engine: figure objects of the map and of the user layers
// (ULayer tables LINEn, POLYn, TEXTn, SYMBOLn, PLOTn, RECTn, GROUPn ...).
using System;
using System.Collections;
using System.Drawing;

namespace ActiveMap.Map.MapObject
{
	/// <summary>地図上の図形１つ（検索結果、塗り指定、編集対象）</summary>
	public class CAMObject
	{
		private string m_LinkCode = "";
		private FigureType m_Type = FigureType.None;
		private CULayerObject m_ULayerObject;
		private int m_MapClientID;
		private CIRect m_Rect = new CIRect();
		private bool m_Visible = true;
		private CVertices m_Vertices = new CVertices();
		private int m_X, m_Y;
		internal bool m_BorderColorSet, m_FillColorSet, m_BorderWidthSet, m_FillStyleSet, m_BorderStyleSet;
		private Color m_BorderColor = Color.Black;
		private Color m_FillColor = Color.Empty;
		private int m_BorderWidth = 1;
		private FillStyleEnum m_FillStyle = FillStyleEnum.Solid;
		private BorderStyleEnum m_BorderStyle = BorderStyleEnum.Solid;

		public CAMObject() { }

		/// <summary>リンクコード（"レイヤ番号-種別記号8桁の番号"、例 "14-G00000012"）</summary>
		public string LinkCode { get { return m_LinkCode; } set { m_LinkCode = value ?? ""; } }
		public FigureType Type { get { return m_Type; } set { m_Type = value; } }
		public CULayerObject ULayerObject { get { return m_ULayerObject; } set { m_ULayerObject = value; } }
		public int MapClientID { get { return m_MapClientID; } set { m_MapClientID = value; } }
		public CIRect Rect { get { return m_Rect; } set { m_Rect = value ?? new CIRect(); } }
		public bool Visible { get { return m_Visible; } set { m_Visible = value; } }

		/// <summary>親図形（グループの要素のとき）</summary>
		internal CAMObject Parent { get; set; }
		/// <summary>点・矩形検索でこの図形自身が当たったか</summary>
		public bool SearchResult { get; set; }
		/// <summary>塗りリストに入っている図形か</summary>
		public bool FillItem { get; set; }

		public CVertices Vertices
		{
			get
			{
				if (m_ULayerObject is CULine) return ((CULine)m_ULayerObject).Vertices;
				if (m_ULayerObject is CUPoly) return ((CUPoly)m_ULayerObject).Vertices;
				return m_Vertices;
			}
			set
			{
				if (m_ULayerObject is CULine) ((CULine)m_ULayerObject).Vertices = value;
				else if (m_ULayerObject is CUPoly) ((CUPoly)m_ULayerObject).Vertices = value;
				else m_Vertices = value ?? new CVertices();
			}
		}

		public int X
		{
			get { IVertex p = m_ULayerObject as IPointFigure; return p != null ? p.X : m_X; }
			set { IVertex p = m_ULayerObject as IPointFigure; if (p != null) p.X = value; else m_X = value; }
		}
		public int Y
		{
			get { IVertex p = m_ULayerObject as IPointFigure; return p != null ? p.Y : m_Y; }
			set { IVertex p = m_ULayerObject as IPointFigure; if (p != null) p.Y = value; else m_Y = value; }
		}

		// 塗り（色分け）で使う表示属性。設定されたものだけが図形自身の属性に優先する。
		public Color BorderColor { get { return m_BorderColor; } set { m_BorderColor = value; m_BorderColorSet = true; } }
		public Color FillColor { get { return m_FillColor; } set { m_FillColor = value; m_FillColorSet = true; } }
		public int BorderWidth { get { return m_BorderWidth; } set { m_BorderWidth = value; m_BorderWidthSet = true; } }
		public FillStyleEnum FillStyle { get { return m_FillStyle; } set { m_FillStyle = value; m_FillStyleSet = true; } }
		public BorderStyleEnum BorderStyle { get { return m_BorderStyle; } set { m_BorderStyle = value; m_BorderStyleSet = true; } }

		/// <summary>複製（ユーザレイヤ図形も複製する）</summary>
		public CAMObject GetNewObject()
		{
			CAMObject am = (CAMObject)MemberwiseClone();
			am.m_Rect = new CIRect(m_Rect);
			am.m_Vertices = m_Vertices.GetNewObject();
			if (m_ULayerObject != null) am.m_ULayerObject = m_ULayerObject.GetNewObject();
			return am;
		}

		public override string ToString() { return m_LinkCode; }
	}

	/// <summary>図形の集まり。添字は 1 から Count まで。</summary>
	public class CAMObjects : CollectionBase
	{
		public CAMObjects() { }

		public CAMObject this[int index]
		{
			get { return (CAMObject)List[index - 1]; }
			set { List[index - 1] = value; }
		}

		public int Add(CAMObject am) { return List.Add(am) + 1; }
		public void Remove(CAMObject am) { List.Remove(am); }

		/// <summary>位置（1 から、無ければ 0）</summary>
		public int IndexOf(CAMObject am) { return List.IndexOf(am) + 1; }

		/// <summary>リンクコードの位置（1 から、無ければ 0）</summary>
		public int IndexOf(string linkCode)
		{
			for (int i = 0; i < List.Count; i++)
			{
				if (((CAMObject)List[i]).LinkCode == linkCode) return i + 1;
			}
			return 0;
		}

		/// <summary>同じリンクコードの図形があるか</summary>
		public bool Exist(string linkCode) { return IndexOf(linkCode) > 0; }

		public bool Exist(CAMObject am) { return am != null && (List.Contains(am) || Exist(am.LinkCode)); }

		/// <summary>指定種別（CAMObject.Type）の図形を集める</summary>
		public CAMObjects Search(FigureType type)
		{
			CAMObjects ret = new CAMObjects();
			foreach (CAMObject o in List)
			{
				if (o.Type == type) ret.Add(o);
			}
			return ret;
		}

		/// <summary>指定種別のユーザレイヤ図形を集める</summary>
		public CAMObjects Search(UFigureType type)
		{
			CAMObjects ret = new CAMObjects();
			foreach (CAMObject o in List)
			{
				if (o.ULayerObject != null && o.ULayerObject.Type == type) ret.Add(o);
			}
			return ret;
		}

		/// <summary>配列にする（[0] から）</summary>
		public static implicit operator CAMObject[](CAMObjects ams)
		{
			if (ams == null) return null;
			CAMObject[] a = new CAMObject[ams.Count];
			ams.InnerList.CopyTo(a);
			return a;
		}

		/// <summary>リンクコードの順に並べる</summary>
		public void Sort() { InnerList.Sort(new LinkCodeOrder()); }

		private class LinkCodeOrder : IComparer
		{
			public int Compare(object a, object b)
			{
				return string.CompareOrdinal(((CAMObject)a).LinkCode, ((CAMObject)b).LinkCode);
			}
		}
	}

	/// <summary>座標を１点持つユーザレイヤ図形（文字、記号、プロット）</summary>
	internal interface IPointFigure : IVertex { }

	/// <summary>ユーザレイヤ図形の基底</summary>
	public abstract class CULayerObject
	{
		public int LayerNo { get; set; }
		/// <summary>FLGDRAW（市区町村コード）</summary>
		public int Flag { get; set; }
		public string Name { get; set; }
		/// <summary>テーブル内の LINKCODE</summary>
		internal int Code;
		internal int CellSecond, CellThird, CellFour;

		public abstract UFigureType Type { get; }

		internal virtual CULayerObject GetNewObject() { return (CULayerObject)MemberwiseClone(); }
	}

	/// <summary>線</summary>
	public class CULine : CULayerObject
	{
		private CVertices m_Vertices = new CVertices();
		public CVertices Vertices { get { return m_Vertices; } set { m_Vertices = value ?? new CVertices(); } }
		public Color BorderColor { get; set; } = Color.Black;
		public int BorderColorInt { get { return ColorUtil.ToInt(BorderColor); } set { BorderColor = ColorUtil.FromInt(value); } }
		public BorderStyleEnum BorderStyle { get; set; }
		public int BorderWidth { get; set; } = 1;
		public ArrowTypeEnum StartArrowType { get; set; }
		public ArrowTypeEnum EndArrowType { get; set; }
		public int ArrowSize { get; set; }
		public override UFigureType Type { get { return UFigureType.LINE; } }

		internal override CULayerObject GetNewObject()
		{
			CULine l = (CULine)MemberwiseClone();
			l.m_Vertices = m_Vertices.GetNewObject();
			return l;
		}
	}

	/// <summary>ポリゴン（穴は InVerticesList）</summary>
	public class CUPoly : CULayerObject
	{
		private CVertices m_Vertices = new CVertices();
		private CVerticesList m_In = new CVerticesList();
		public CVertices Vertices { get { return m_Vertices; } set { m_Vertices = value ?? new CVertices(); } }
		public CVerticesList InVerticesList { get { return m_In; } set { m_In = value ?? new CVerticesList(); } }
		public Color BorderColor { get; set; } = Color.Black;
		public int BorderColorInt { get { return ColorUtil.ToInt(BorderColor); } set { BorderColor = ColorUtil.FromInt(value); } }
		public Color FillColor { get; set; } = Color.White;
		public int FillColorInt { get { return ColorUtil.ToInt(FillColor); } set { FillColor = ColorUtil.FromInt(value); } }
		/// <summary>塗りスタイル（設定の無い図形は、図形アイテムに塗り色があれば塗りつぶす）</summary>
		public FillStyleEnum FillStyle { get { return OwnFillStyle ?? FillStyleEnum.Transparent; } set { OwnFillStyle = value; } }
		internal FillStyleEnum? OwnFillStyle;
		public BorderStyleEnum BorderStyle { get; set; }
		public int BorderWidth { get; set; } = 1;
		public override UFigureType Type { get { return UFigureType.POLYGON; } }

		/// <summary>ポリゴンとして成り立つか（３点以上、面積がある）</summary>
		public CheckFigureResult CheckFigure()
		{
			return CULayCommon.CheckFigure(this);
		}

		internal override CULayerObject GetNewObject()
		{
			CUPoly p = (CUPoly)MemberwiseClone();
			p.m_Vertices = m_Vertices.GetNewObject();
			p.m_In = new CVerticesList();
			foreach (CVertices v in m_In) p.m_In.Add(v.GetNewObject());
			return p;
		}
	}

	/// <summary>文字の共通属性</summary>
	public abstract class CUTextCommon : CULayerObject
	{
		public Color ForeColor { get; set; } = Color.Black;
		public Color BackColor { get; set; } = Color.Transparent;
		public string FontName { get; set; } = "MS UI Gothic";
		/// <summary>文字の高さ（地図単位）</summary>
		public short Size { get; set; } = 30;
		internal bool FontBold { get; set; }
		public bool FontItalic { get; set; }
		internal bool FontStrikethru { get; set; }
		public bool FontUnderline { get; set; }
		/// <summary>角度（0.1度単位、反時計回り）</summary>
		public int Orientation { get; set; }
	}

	/// <summary>文字（X, Y は文字の左上）</summary>
	public class CUText : CUTextCommon, IPointFigure
	{
		public int X { get; set; }
		public int Y { get; set; }
		public string Text { get; set; } = "";
		public bool Visible { get; set; } = true;
		public override UFigureType Type { get { return UFigureType.TEXT; } }
		IVertex IVertex.GetNewObject() { return new CIVertex(X, Y); }
	}

	/// <summary>記号</summary>
	public class CUSymb : CULayerObject, IPointFigure
	{
		public int X { get; set; }
		public int Y { get; set; }
		internal int SymbolNo { get; set; }
		internal int Size { get; set; } = 20;
		internal int Orientation { get; set; }
		internal int BorderWidth { get; set; } = 1;
		internal Color BorderColor { get; set; } = Color.Black;
		internal int AValue { get; set; }
		public override UFigureType Type { get { return UFigureType.Symbol; } }
		IVertex IVertex.GetNewObject() { return new CIVertex(X, Y); }
	}

	/// <summary>プロット（点）</summary>
	public class CUPlot : CULayerObject, IPointFigure
	{
		public int X { get; set; }
		public int Y { get; set; }
		public int Size { get; set; } = 10;
		public Color Color { get; set; } = Color.Red;
		public override UFigureType Type { get { return UFigureType.TypePlot; } }
		IVertex IVertex.GetNewObject() { return new CIVertex(X, Y); }
	}

	/// <summary>矩形（位置は CAMObject.Rect）</summary>
	public class CURect : CULayerObject
	{
		public Color BorderColor { get; set; } = Color.Black;
		public int BorderWidth { get; set; } = 1;
		public BorderStyleEnum BorderStyle { get; set; }
		public Color FillColor { get; set; } = Color.White;
		/// <summary>塗りスタイル（設定の無い図形は、図形アイテムに塗り色があれば塗りつぶす）</summary>
		public FillStyleEnum FillStyle { get { return OwnFillStyle ?? FillStyleEnum.Transparent; } set { OwnFillStyle = value; } }
		internal FillStyleEnum? OwnFillStyle;
		public override UFigureType Type { get { return UFigureType.Rect; } }
	}

	/// <summary>グループ（要素はリンクコードで GROUPn_EL に並ぶ）</summary>
	public class CUGroup : CULayerObject
	{
		private CAMObjects m_Objects = new CAMObjects();
		public CAMObjects ULayerObjects { get { return m_Objects; } set { m_Objects = value ?? new CAMObjects(); } }
		public override UFigureType Type { get { return UFigureType.Group; } }

		public void CopyTo(CUGroup dst)
		{
			dst.LayerNo = LayerNo; dst.Flag = Flag; dst.Name = Name; dst.Code = Code;
			dst.ULayerObjects = new CAMObjects();
			foreach (CAMObject am in m_Objects) dst.ULayerObjects.Add(am.GetNewObject());
		}

		internal override CULayerObject GetNewObject()
		{
			CUGroup g = new CUGroup();
			CopyTo(g);
			return g;
		}
	}

	internal static class ColorUtil
	{
		/// <summary>COLORREF（0x00BBGGRR）</summary>
		internal static int ToInt(Color c) { return ColorTranslator.ToWin32(c); }
		internal static Color FromInt(int v) { return ColorTranslator.FromWin32(v); }
	}
}
