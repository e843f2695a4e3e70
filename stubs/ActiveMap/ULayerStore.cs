// Stand-in for the outside GIS engine: the user-layer figures of one map client, read from and
// written to the ULayer database tables (LINEn/LINEn_PT, POLYn/POLYn_PT, TEXTn, SYMBOLn, PLOTn,
// RECTn, GROUPn/GROUPn_EL). n is the layer number; LINKCODE numbers a figure in its table,
// GROUPn_EL ties a group (LINKCODE) to its elements (TYPE, CODE). A polygon's _PT points hold
// its holes after (-1,-1) markers; _PT rows hold ten points each, the last padded with (0,0).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Text.RegularExpressions;

namespace ActiveMap.Map.MapObject
{
	/// <summary>レイヤ１つの図形</summary>
	internal class ULayer
	{
		internal readonly int No;
		/// <summary>最上位の図形（グループと、グループに入っていない図形）</summary>
		internal readonly List<CAMObject> Top = new List<CAMObject>();
		/// <summary>リンクコード（レイヤ番号付き）→ 図形（要素も含む）</summary>
		internal readonly Dictionary<string, CAMObject> All = new Dictionary<string, CAMObject>();
		internal ULayer(int no) { No = no; }

		internal void Index(CAMObject am)
		{
			All[am.LinkCode] = am;
			CUGroup g = am.ULayerObject as CUGroup;
			if (g != null) foreach (CAMObject c in g.ULayerObjects) { c.Parent = am; Index(c); }
		}

		internal void Unindex(CAMObject am)
		{
			All.Remove(am.LinkCode);
			CUGroup g = am.ULayerObject as CUGroup;
			if (g != null) foreach (CAMObject c in g.ULayerObjects) Unindex(c);
		}
	}

	/// <summary>地図クライアント１つのユーザレイヤ（メモリ上）と DB との読み書き</summary>
	internal class ULayerStore
	{
		private readonly CMapClient m_Client;
		internal readonly SortedDictionary<int, ULayer> Layers = new SortedDictionary<int, ULayer>();
		private readonly Dictionary<string, int> m_NextCode = new Dictionary<string, int>();
		private static int s_Local;

		internal ULayerStore(CMapClient client) { m_Client = client; }

		internal int ClientID { get { return m_Client == null ? 0 : m_Client.MapClientID; } }
		internal CMapClient Client { get { return m_Client; } }
		private string Con { get { return m_Client == null ? "" : m_Client.ConnectULayer; } }
		internal bool HasDatabase { get { return !string.IsNullOrEmpty(Con); } }

		internal ULayer Layer(int no, bool create)
		{
			ULayer l;
			if (!Layers.TryGetValue(no, out l) && create)
			{
				l = new ULayer(no);
				Layers[no] = l;
			}
			return l;
		}

		#region 読み込み
		internal void Load()
		{
			Layers.Clear();
			if (!HasDatabase) return;
			using (OleDbConnection cn = new OleDbConnection(Con))
			{
				cn.Open();
				ArrayList tables = TableNames(cn);
				List<int> groupLayers = new List<int>();
				foreach (string t in tables)
				{
					UFigureType type; int layer;
					if (!ParseTable(t, out type, out layer)) continue;
					if (type == UFigureType.Group) { groupLayers.Add(layer); continue; }
					LoadFigures(cn, tables, t, type, layer);
				}
				foreach (int layer in groupLayers) LoadGroups(cn, tables, layer);
			}
		}

		private void LoadFigures(OleDbConnection cn, ArrayList tables, string table, UFigureType type, int layer)
		{
			DataTable dt = Query(cn, "SELECT * FROM [" + table + "]");
			Dictionary<int, List<DataRow>> pts = null;
			if ((type == UFigureType.LINE || type == UFigureType.POLYGON) && Contains(tables, table + "_PT"))
			{
				pts = new Dictionary<int, List<DataRow>>();
				foreach (DataRow r in Query(cn, "SELECT * FROM [" + table + "_PT] ORDER BY CODE, SUBCODE").Rows)
				{
					int c = Int(r, "CODE");
					List<DataRow> l;
					if (!pts.TryGetValue(c, out l)) pts[c] = l = new List<DataRow>();
					l.Add(r);
				}
			}
			ULayer ul = Layer(layer, true);
			foreach (DataRow r in dt.Rows)
			{
				CAMObject am = FromRow(r, type, layer, pts);
				if (am == null) continue;
				ul.Top.Add(am);
				ul.All[am.LinkCode] = am;
				Seen(table, am.ULayerObject.Code);
			}
		}

		private CAMObject FromRow(DataRow r, UFigureType type, int layer, Dictionary<int, List<DataRow>> pts)
		{
			int code = Int(r, "LINKCODE");
			CULayerObject uo;
			CIRect rc = RowRect(r);
			switch (type)
			{
				case UFigureType.LINE:
				{
					CULine l = new CULine();
					l.Vertices = Points(pts, code, Int(r, "PTCOUNT"));
					l.BorderColorInt = Int(r, "PENCOLOR");
					l.BorderStyle = (BorderStyleEnum)Int(r, "NPENSTYLE");
					l.BorderWidth = Int(r, "NPENWIDTH");
					l.StartArrowType = (ArrowTypeEnum)Int(r, "NARROWTYPE1");
					l.EndArrowType = (ArrowTypeEnum)Int(r, "NARROWTYPE2");
					l.ArrowSize = Int(r, "NARROWSIZE");
					uo = l;
					break;
				}
				case UFigureType.POLYGON:
				{
					CUPoly p = new CUPoly();
					CVertices all = Points(pts, code, Int(r, "PTCOUNT"));
					CVertices cur = p.Vertices;
					foreach (IVertex v in all)
					{
						if (v.X == -1 && v.Y == -1)
						{
							cur = new CVertices();
							p.InVerticesList.Add(cur);
							continue;
						}
						cur.Add(v);
					}
					p.FillColorInt = Int(r, "HATCHCOLOR");
					p.FillStyle = (FillStyleEnum)Int(r, "NHATCHSTYLE");
					p.BorderStyle = (BorderStyleEnum)Int(r, "NPENSTYLE");
					p.BorderWidth = Int(r, "NPENWIDTH");
					p.BorderColorInt = Int(r, "PENCOLOR");
					uo = p;
					break;
				}
				case UFigureType.TEXT:
				{
					CUText t = new CUText();
					t.X = Int(r, "PTX3");
					t.Y = Int(r, "PTY3");
					if (t.X == 0 && t.Y == 0) { t.X = rc.Left; t.Y = rc.Top; }
					t.ForeColor = ColorUtil.FromInt(Int(r, "FORECOLOR"));
					int back = Int(r, "BACKCOLOR");
					t.BackColor = back == -1 ? Color.Transparent : ColorUtil.FromInt(back);
					t.Size = (short)Int(r, "NSIZE");
					t.FontBold = Bool(r, "BFONTBOLD");
					t.FontItalic = Bool(r, "BFONTITALIC");
					t.FontStrikethru = Bool(r, "BFONTSTRIKETHRU");
					t.FontUnderline = Bool(r, "BFONTUNDERLINE");
					t.Orientation = Int(r, "NORIENTATION");
					t.FontName = Str(r, "STRFONTNAME");
					t.Text = Str(r, "STRTEXT");
					uo = t;
					break;
				}
				case UFigureType.Symbol:
				{
					CUSymb s = new CUSymb();
					s.X = (rc.Left + rc.Right) / 2;
					s.Y = (rc.Top + rc.Bottom) / 2;
					s.SymbolNo = Int(r, "NSYMBOL");
					s.Orientation = Int(r, "NORIENTATION");
					s.Size = Int(r, "NSIZE");
					s.BorderWidth = Int(r, "NPENWIDTH");
					s.BorderColor = ColorUtil.FromInt(Int(r, "PENCOLOR"));
					s.AValue = Int(r, "AVALUE");
					uo = s;
					break;
				}
				case UFigureType.TypePlot:
				{
					CUPlot p = new CUPlot();
					p.X = (rc.Left + rc.Right) / 2;
					p.Y = (rc.Top + rc.Bottom) / 2;
					p.Size = Math.Max(1, rc.Width);
					uo = p;
					break;
				}
				case UFigureType.Rect:
					uo = new CURect();
					break;
				default:
					return null;
			}
			uo.LayerNo = layer;
			uo.Flag = Int(r, "FLGDRAW");
			uo.Name = Str(r, "NAME");
			uo.Code = code;
			uo.CellSecond = Int(r, "SELLSECOND");
			uo.CellThird = Int(r, "SELLTHIRD");
			uo.CellFour = Int(r, "SELLFOUR");
			CAMObject am = new CAMObject();
			am.ULayerObject = uo;
			am.Type = CULayCommon.GetFigureType(type);
			am.MapClientID = ClientID;
			am.LinkCode = CULayCommon.MakeLinkCode(layer, CULayCommon.MakeLinkCode(type, code, false));
			am.Rect = rc.IsEmpty ? FigureRect(am) : rc;
			return am;
		}

		private void LoadGroups(OleDbConnection cn, ArrayList tables, int layer)
		{
			string table = "GROUP" + layer;
			ULayer ul = Layer(layer, true);
			Dictionary<int, CAMObject> groups = new Dictionary<int, CAMObject>();
			Dictionary<int, int> parents = new Dictionary<int, int>();
			foreach (DataRow r in Query(cn, "SELECT * FROM [" + table + "]").Rows)
			{
				CUGroup g = new CUGroup();
				g.LayerNo = layer;
				g.Code = Int(r, "LINKCODE");
				g.Flag = Int(r, "FLGDRAW");
				g.Name = Str(r, "NAME");
				CAMObject am = new CAMObject();
				am.ULayerObject = g;
				am.Type = FigureType.Group;
				am.MapClientID = ClientID;
				am.LinkCode = CULayCommon.MakeLinkCode(layer, CULayCommon.MakeLinkCode(UFigureType.Group, g.Code, false));
				am.Rect = RowRect(r);
				groups[g.Code] = am;
				int parent = Int(r, "PARENTCODE");
				if (parent > 0) parents[g.Code] = parent;
				Seen(table, g.Code);
			}
			HashSet<CAMObject> taken = new HashSet<CAMObject>();
			if (Contains(tables, table + "_EL"))
			{
				foreach (DataRow r in Query(cn, "SELECT * FROM [" + table + "_EL]").Rows)
				{
					CAMObject g;
					if (!groups.TryGetValue(Int(r, "LINKCODE"), out g)) continue;
					UFigureType t = (UFigureType)Int(r, "TYPE");
					int code = Int(r, "CODE");
					CAMObject child = null;
					if (t == UFigureType.Group) groups.TryGetValue(code, out child);
					else ul.All.TryGetValue(CULayCommon.MakeLinkCode(layer, CULayCommon.MakeLinkCode(t, code, false)), out child);
					if (child == null || child == g) continue;
					((CUGroup)g.ULayerObject).ULayerObjects.Add(child);
					child.Parent = g;
					taken.Add(child);
				}
			}
			foreach (KeyValuePair<int, int> p in parents)
			{
				CAMObject g, parent;
				if (!groups.TryGetValue(p.Key, out g) || !groups.TryGetValue(p.Value, out parent) || taken.Contains(g)) continue;
				((CUGroup)parent.ULayerObject).ULayerObjects.Add(g);
				g.Parent = parent;
				taken.Add(g);
			}
			ul.Top.RemoveAll(delegate (CAMObject a) { return taken.Contains(a); });
			foreach (CAMObject g in groups.Values)
			{
				ul.All[g.LinkCode] = g;
				if (!taken.Contains(g)) ul.Top.Add(g);
				if (g.Rect.IsEmpty) g.Rect = FigureRect(g);
			}
		}

		private static CVertices Points(Dictionary<int, List<DataRow>> pts, int code, int count)
		{
			CVertices v = new CVertices();
			List<DataRow> rows;
			if (pts == null || !pts.TryGetValue(code, out rows)) return v;
			foreach (DataRow r in rows)
			{
				for (int i = 0; i < 10; i++)
				{
					if (count > 0 && v.Count >= count) return v;
					int x = Int(r, "PTX" + i), y = Int(r, "PTY" + i);
					if (count <= 0 && x == 0 && y == 0) return v;
					v.Add(x, y);
				}
			}
			return v;
		}
		#endregion

		#region 書き込み
		/// <summary>図形を DB に書き、リンクコードを DB の番号にする（グループは要素も）</summary>
		internal void Insert(OleDbConnection cn, CAMObject am, UlayerEditEventArgs e)
		{
			CULayerObject uo = am.ULayerObject;
			CUGroup g = uo as CUGroup;
			if (g != null)
			{
				foreach (CAMObject c in g.ULayerObjects)
				{
					if (c.ULayerObject == null) continue;
					if (c.ULayerObject.LayerNo == 0) c.ULayerObject.LayerNo = uo.LayerNo;
					if (CULayCommon.IsLocal(c.LinkCode) || c.ULayerObject.Code <= 0) Insert(cn, c, e);
				}
			}
			string table = CULayCommon.TableBase(uo.Type) + uo.LayerNo;
			string before = LocalPart(am.LinkCode);
			uo.Code = NextCode(cn, table, uo.Code);
			am.Rect = FigureRect(am);
			Write(cn, am, table);
			am.LinkCode = CULayCommon.MakeLinkCode(uo.LayerNo, CULayCommon.MakeLinkCode(uo.Type, uo.Code, false));
			am.MapClientID = ClientID;
			if (e != null) e.ULinkCodes.Add(new CULinkCode(ULayerEditMode.mapAdd, before, LocalPart(am.LinkCode), am.Rect));
		}

		/// <summary>DB の行を書き直す（同じ LINKCODE）</summary>
		internal void Update(OleDbConnection cn, CAMObject am, UlayerEditEventArgs e)
		{
			CULayerObject uo = am.ULayerObject;
			CUGroup g = uo as CUGroup;
			if (g != null)
			{
				foreach (CAMObject c in g.ULayerObjects)
				{
					if (c.ULayerObject == null) continue;
					if (CULayCommon.IsLocal(c.LinkCode) || c.ULayerObject.Code <= 0) Insert(cn, c, e);
					else Update(cn, c, e);
				}
			}
			string table = CULayCommon.TableBase(uo.Type) + uo.LayerNo;
			DeleteRows(cn, uo, table, false);
			am.Rect = FigureRect(am);
			Write(cn, am, table);
			if (e != null) e.ULinkCodes.Add(new CULinkCode(ULayerEditMode.Modify, LocalPart(am.LinkCode), LocalPart(am.LinkCode), am.Rect));
		}

		/// <summary>DB から消す（グループは GROUPn と GROUPn_EL の行だけ。要素の図形は残る）</summary>
		internal void Delete(OleDbConnection cn, CAMObject am, UlayerEditEventArgs e)
		{
			CULayerObject uo = am.ULayerObject;
			if (uo == null || uo.Code <= 0 || CULayCommon.IsLocal(am.LinkCode)) return;
			DeleteRows(cn, uo, CULayCommon.TableBase(uo.Type) + uo.LayerNo, true);
			if (e != null) e.ULinkCodes.Add(new CULinkCode(ULayerEditMode.Delete, LocalPart(am.LinkCode), LocalPart(am.LinkCode), am.Rect));
		}

		private static void DeleteRows(OleDbConnection cn, CULayerObject uo, string table, bool bElementOf)
		{
			Exec(cn, "DELETE FROM [" + table + "] WHERE LINKCODE = ?", uo.Code);
			switch (uo.Type)
			{
				case UFigureType.LINE:
				case UFigureType.POLYGON:
					Exec(cn, "DELETE FROM [" + table + "_PT] WHERE CODE = ?", uo.Code);
					break;
				case UFigureType.Group:
					Exec(cn, "DELETE FROM [" + table + "_EL] WHERE LINKCODE = ?", uo.Code);
					break;
			}
			if (bElementOf && uo.Type != UFigureType.Group && TableExists(cn, "GROUP" + uo.LayerNo + "_EL"))
			{
				OleDbCommand c = cn.CreateCommand();
				c.CommandText = "DELETE FROM [GROUP" + uo.LayerNo + "_EL] WHERE TYPE = ? AND CODE = ?";
				c.Parameters.AddWithValue("p1", (int)uo.Type);
				c.Parameters.AddWithValue("p2", uo.Code);
				c.ExecuteNonQuery();
			}
		}

		private void Write(OleDbConnection cn, CAMObject am, string table)
		{
			CULayerObject uo = am.ULayerObject;
			CIRect rc = am.Rect;
			List<string> cols = new List<string>();
			List<object> vals = new List<object>();
			Action<string, object> add = delegate (string c, object v) { cols.Add(c); vals.Add(v); };
			if (uo.Type != UFigureType.Group)
			{
				add("RCLEFT", rc.Left); add("RCTOP", rc.Top); add("RCRIGHT", rc.Right); add("RCBOTTOM", rc.Bottom);
			}
			add("LINKCODE", uo.Code);
			CVertices pts = null;
			switch (uo.Type)
			{
				case UFigureType.LINE:
				{
					CULine l = (CULine)uo;
					pts = l.Vertices;
					add("PTCOUNT", pts.Count); add("PENCOLOR", l.BorderColorInt); add("NPENSTYLE", (int)l.BorderStyle);
					add("NPENWIDTH", l.BorderWidth); add("NARROWTYPE1", (int)l.StartArrowType); add("NARROWTYPE2", (int)l.EndArrowType);
					add("NARROWSIZE", l.ArrowSize);
					break;
				}
				case UFigureType.POLYGON:
				{
					CUPoly p = (CUPoly)uo;
					pts = p.Vertices.GetNewObject();
					foreach (CVertices h in p.InVerticesList)
					{
						pts.Add(-1, -1);
						foreach (IVertex v in h) pts.Add(v.X, v.Y);
					}
					add("PTCOUNT", pts.Count); add("HATCHCOLOR", p.FillColorInt); add("NHATCHSTYLE", (int)p.FillStyle);
					add("NPENSTYLE", (int)p.BorderStyle); add("NPENWIDTH", p.BorderWidth); add("PENCOLOR", p.BorderColorInt);
					break;
				}
				case UFigureType.TEXT:
				{
					CUText t = (CUText)uo;
					CVertices c = TextGeom.Corners(t);
					add("FORECOLOR", ColorUtil.ToInt(t.ForeColor));
					add("BACKCOLOR", t.BackColor.A == 0 ? -1 : ColorUtil.ToInt(t.BackColor));
					// PT0 右上、PT1 右下、PT2 左下、PT3 左上
					add("PTX0", c[2].X); add("PTY0", c[2].Y); add("PTX1", c[3].X); add("PTY1", c[3].Y);
					add("PTX2", c[4].X); add("PTY2", c[4].Y); add("PTX3", c[1].X); add("PTY3", c[1].Y);
					add("NSIZE", (int)t.Size); add("BFONTBOLD", t.FontBold); add("BFONTITALIC", t.FontItalic);
					add("BFONTSTRIKETHRU", t.FontStrikethru); add("BFONTUNDERLINE", t.FontUnderline);
					add("NORIENTATION", t.Orientation); add("STRFONTNAME", t.FontName ?? ""); add("STRTEXT", t.Text ?? "");
					break;
				}
				case UFigureType.Symbol:
				{
					CUSymb s = (CUSymb)uo;
					add("NSYMBOL", s.SymbolNo); add("NORIENTATION", s.Orientation); add("NSIZE", s.Size);
					add("NPENWIDTH", s.BorderWidth); add("PENCOLOR", ColorUtil.ToInt(s.BorderColor));
					add("PTX0", rc.Left); add("PTY0", rc.Top); add("PTX1", rc.Right); add("PTY1", rc.Top);
					add("PTX2", rc.Right); add("PTY2", rc.Bottom); add("PTX3", rc.Left); add("PTY3", rc.Bottom);
					add("AVALUE", s.AValue.ToString());
					break;
				}
				case UFigureType.Group:
					add("PARENTCODE", am.Parent != null && am.Parent.ULayerObject != null ? am.Parent.ULayerObject.Code : 0);
					add("RCLEFT", rc.Left); add("RCTOP", rc.Top); add("RCRIGHT", rc.Right); add("RCBOTTOM", rc.Bottom);
					break;
			}
			add("FLGDRAW", uo.Flag);
			if (uo.Type != UFigureType.Group)
			{
				add("SELLSECOND", uo.CellSecond); add("SELLTHIRD", uo.CellThird); add("SELLFOUR", uo.CellFour);
			}
			add("NAME", uo.Name ?? "");
			InsertRow(cn, table, cols, vals);
			if (pts != null) WritePoints(cn, table + "_PT", uo.Code, pts);
			CUGroup g = uo as CUGroup;
			if (g != null && TableExists(cn, table + "_EL"))
			{
				foreach (CAMObject c in g.ULayerObjects)
				{
					if (c.ULayerObject == null) continue;
					CellSize cs = CellSize.Size10000;
					int cell = CMapCell.GetCellNo(c.Rect, ref cs);
					InsertRow(cn, table + "_EL", new List<string> { "LINKCODE", "TYPE", "CODE", "CELLSIZE", "CELLNO", "FLGDRAW" },
						new List<object> { uo.Code, (int)c.ULayerObject.Type, c.ULayerObject.Code, (int)CMapCell.GetCellSizeID(cs), cell, uo.Flag });
				}
			}
		}

		private static void WritePoints(OleDbConnection cn, string table, int code, CVertices pts)
		{
			if (!TableExists(cn, table)) return;
			for (int sub = 0; sub * 10 < pts.Count; sub++)
			{
				List<string> cols = new List<string> { "CODE", "SUBCODE" };
				List<object> vals = new List<object> { code, sub };
				for (int i = 0; i < 10; i++)
				{
					int k = sub * 10 + i + 1;
					cols.Add("PTX" + i); vals.Add(k <= pts.Count ? pts[k].X : 0);
					cols.Add("PTY" + i); vals.Add(k <= pts.Count ? pts[k].Y : 0);
				}
				InsertRow(cn, table, cols, vals);
			}
		}

		/// <summary>表に無い列は書かない</summary>
		private static void InsertRow(OleDbConnection cn, string table, List<string> cols, List<object> vals)
		{
			DataTable schema = Query(cn, "SELECT * FROM [" + table + "] WHERE 1 = 0");
			List<string> c = new List<string>();
			OleDbCommand cmd = cn.CreateCommand();
			for (int i = 0; i < cols.Count; i++)
			{
				if (!schema.Columns.Contains(cols[i])) continue;
				c.Add(cols[i]);
				cmd.Parameters.AddWithValue("p" + i, vals[i] ?? DBNull.Value);
			}
			cmd.CommandText = "INSERT INTO [" + table + "] (" + string.Join(", ", c.ToArray()) + ") VALUES ("
				+ string.Join(", ", c.ConvertAll(delegate (string s) { return "?"; }).ToArray()) + ")";
			cmd.ExecuteNonQuery();
		}

		/// <summary>新しい LINKCODE（今のコードが使えればそのまま）。削除した番号は使わない。</summary>
		private int NextCode(OleDbConnection cn, string table, int current)
		{
			int max = 0;
			object o = Scalar(cn, "SELECT MAX(LINKCODE) FROM [" + table + "]");
			if (o != null && !(o is DBNull)) max = Convert.ToInt32(o);
			int next;
			if (!m_NextCode.TryGetValue(table, out next)) next = 1;
			int code = Math.Max(next, max + 1);
			if (m_Client != null && m_Client.LinkCodeRecycle) code = max + 1;
			m_NextCode[table] = code + 1;
			return code;
		}

		private void Seen(string table, int code)
		{
			int next;
			if (!m_NextCode.TryGetValue(table, out next) || next <= code) m_NextCode[table] = code + 1;
		}

		/// <summary>保存前のコード</summary>
		internal static string NewLocalCode(int layer, UFigureType type)
		{
			return CULayCommon.MakeLinkCode(layer, CULayCommon.MakeLinkCode(type, ++s_Local, true));
		}

		internal static string LocalPart(string linkCode)
		{
			int i = linkCode == null ? -1 : linkCode.IndexOf('-');
			return i < 0 ? linkCode : linkCode.Substring(i + 1);
		}
		#endregion

		#region 図形の外接矩形
		internal static CIRect FigureRect(CAMObject am)
		{
			CULayerObject uo = am.ULayerObject;
			if (uo == null) return new CIRect(am.Rect);
			if (uo is CULine) return CCalcUtil.Bounds(((CULine)uo).Vertices);
			if (uo is CUPoly) return CCalcUtil.Bounds(((CUPoly)uo).Vertices);
			if (uo is CUText) return CCalcUtil.Bounds(TextGeom.Corners((CUText)uo));
			if (uo is CUSymb) return Square((CUSymb)uo, ((CUSymb)uo).Size);
			if (uo is CUPlot) return Square((CUPlot)uo, ((CUPlot)uo).Size);
			if (uo is CUGroup)
			{
				CIRect r = new CIRect();
				foreach (CAMObject c in ((CUGroup)uo).ULayerObjects)
				{
					if (c.ULayerObject != null) c.Rect = FigureRect(c);
					r = r | c.Rect;
				}
				return r;
			}
			return new CIRect(am.Rect);
		}

		/// <summary>点を中心にした一辺 size の矩形</summary>
		private static CIRect Square(IVertex c, int size)
		{
			int h = Math.Max(1, size / 2);
			return new CIRect(c.X - h, c.Y + h, c.X + h, c.Y - h);
		}
		#endregion

		#region DB の小さな関数
		internal static ArrayList TableNames(OleDbConnection cn)
		{
			ArrayList list = new ArrayList();
			DataTable dt = cn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
			foreach (DataRow r in dt.Rows) list.Add(r["TABLE_NAME"].ToString());
			return list;
		}

		internal static bool TableExists(OleDbConnection cn, string table) { return Contains(TableNames(cn), table); }

		internal static bool Contains(ArrayList tables, string table)
		{
			foreach (string t in tables) if (string.Equals(t, table, StringComparison.OrdinalIgnoreCase)) return true;
			return false;
		}

		private static readonly Regex TableName = new Regex(@"^(LINE|POLY|TEXT|SYMBOL|PLOT|RECT|CIRC|BITMAP|GROUP)(\d+)$", RegexOptions.IgnoreCase);

		internal static bool ParseTable(string name, out UFigureType type, out int layer)
		{
			type = UFigureType.None;
			layer = 0;
			Match m = TableName.Match(name);
			if (!m.Success) return false;
			layer = int.Parse(m.Groups[2].Value);
			switch (m.Groups[1].Value.ToUpperInvariant())
			{
				case "LINE": type = UFigureType.LINE; break;
				case "POLY": type = UFigureType.POLYGON; break;
				case "TEXT": type = UFigureType.TEXT; break;
				case "SYMBOL": type = UFigureType.Symbol; break;
				case "PLOT": type = UFigureType.TypePlot; break;
				case "RECT": type = UFigureType.Rect; break;
				case "CIRC": type = UFigureType.TypeCircle; break;
				case "BITMAP": type = UFigureType.Bitmap; break;
				case "GROUP": type = UFigureType.Group; break;
			}
			return true;
		}

		internal static DataTable Query(OleDbConnection cn, string sql)
		{
			DataTable dt = new DataTable();
			OleDbDataAdapter da = new OleDbDataAdapter(sql, cn);
			da.Fill(dt);
			return dt;
		}

		private static object Scalar(OleDbConnection cn, string sql)
		{
			OleDbCommand cmd = cn.CreateCommand();
			cmd.CommandText = sql;
			return cmd.ExecuteScalar();
		}

		private static void Exec(OleDbConnection cn, string sql, int code)
		{
			OleDbCommand cmd = cn.CreateCommand();
			cmd.CommandText = sql;
			cmd.Parameters.AddWithValue("p1", code);
			cmd.ExecuteNonQuery();
		}

		internal static int Int(DataRow r, string col)
		{
			if (!r.Table.Columns.Contains(col) || r[col] is DBNull) return 0;
			object o = r[col];
			if (o is bool) return (bool)o ? -1 : 0;
			int v;
			if (o is string) return int.TryParse((string)o, out v) ? v : 0;
			return Convert.ToInt32(o);
		}

		private static bool Bool(DataRow r, string col)
		{
			if (!r.Table.Columns.Contains(col) || r[col] is DBNull) return false;
			object o = r[col];
			if (o is bool) return (bool)o;
			return Convert.ToInt64(o) != 0;
		}

		private static string Str(DataRow r, string col)
		{
			if (!r.Table.Columns.Contains(col) || r[col] is DBNull) return "";
			return r[col].ToString();
		}

		/// <summary>RC* 列の矩形（Top は大きい方）</summary>
		private static CIRect RowRect(DataRow r)
		{
			int l = Int(r, "RCLEFT"), t = Int(r, "RCTOP"), rr = Int(r, "RCRIGHT"), b = Int(r, "RCBOTTOM");
			return new CIRect(Math.Min(l, rr), Math.Max(t, b), Math.Max(l, rr), Math.Min(t, b));
		}
		#endregion
	}

	/// <summary>文字の大きさと四隅（地図座標）</summary>
	internal static class TextGeom
	{
		private static readonly Bitmap s_Bmp = new Bitmap(1, 1);

		/// <summary>文字の幅（地図の Y 単位で、高さ Size に対する値）</summary>
		internal static double Width(CUText t, double heightUnits)
		{
			if (string.IsNullOrEmpty(t.Text) || heightUnits <= 0) return 0;
			using (Graphics g = Graphics.FromImage(s_Bmp))
			using (Font f = MakeFont(t, 100f))
			{
				SizeF s = g.MeasureString(t.Text, f, PointF.Empty, StringFormat.GenericTypographic);
				return s.Width / 100.0 * heightUnits;
			}
		}

		internal static Font MakeFont(CUTextCommon t, float pixels)
		{
			FontStyle st = FontStyle.Regular;
			if (t.FontBold) st |= FontStyle.Bold;
			if (t.FontItalic) st |= FontStyle.Italic;
			if (t.FontUnderline) st |= FontStyle.Underline;
			if (t.FontStrikethru) st |= FontStyle.Strikeout;
			return new Font(string.IsNullOrEmpty(t.FontName) ? FontFamily.GenericSansSerif.Name : t.FontName, Math.Max(1f, pixels), st, GraphicsUnit.Pixel);
		}

		/// <summary>左上、右上、右下、左下（[1]..[4]）。角度は反時計回り。</summary>
		internal static CVertices Corners(CUText t)
		{
			double hx = 1, hy = 1;
			CMapCalc.GetHosei(new CIVertex(t.X, t.Y), ref hx, ref hy);
			if (hx <= 0) hx = 1;
			double h = t.Size, w = Width(t, h);
			double a = t.Orientation / 10.0 * Math.PI / 180;
			double[,] local = { { 0, 0 }, { w, 0 }, { w, -h }, { 0, -h } };
			CVertices v = new CVertices();
			for (int i = 0; i < 4; i++)
			{
				double x = local[i, 0] * Math.Cos(a) - local[i, 1] * Math.Sin(a);
				double y = local[i, 0] * Math.Sin(a) + local[i, 1] * Math.Cos(a);
				v.Add(t.X + (int)Math.Round(x / hx), t.Y + (int)Math.Round(y / hy));
			}
			return v;
		}
	}
}
