// Stand-in for the outside GIS engine: the map control's user-layer figures (add, update,
// delete, find by link code, point and area, fill and select lists) and the per-layer settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;

namespace ActiveMap.Map.MapObject
{
	public partial class MapCtrl
	{
		#region レイヤごとの設定
		/// <summary>レイヤ（と図形種別）ごとの表示設定</summary>
		internal class LayerSetting
		{
			internal bool Draw = true;
			internal int Order;
			internal string FontName;
			internal double TextZoom = 1000;
			internal bool SymbolZoom = true, TextZoomOn = true, TextBack, ArrowZoom;
			internal double ZoomMin, ZoomMax = double.MaxValue;
			internal int ArrowZoomMin, ArrowZoomMax, ArrowZoomBasis;
			internal readonly Dictionary<UFigureType, TypeSetting> Types = new Dictionary<UFigureType, TypeSetting>();
			internal IDrawAMObject DrawAMObject;
			internal IULayerEditInfo EditInfo;

			internal TypeSetting Type(UFigureType t)
			{
				TypeSetting s;
				if (!Types.TryGetValue(t, out s)) Types[t] = s = new TypeSetting();
				return s;
			}
		}

		internal class TypeSetting
		{
			internal CommonDispMode Common = CommonDispMode.Off;
			internal bool Visible = true;
			internal Color? BorderColor, FillColor;
			internal int? BorderWidth;
			internal BorderStyleEnum? BorderStyle;
			internal FillStyleEnum? FillStyle;
			internal CDrawPointAttr PointAttr;
		}

		private readonly Dictionary<int, LayerSetting> m_Layers = new Dictionary<int, LayerSetting>();
		private IDrawToolTip m_DrawToolTip;
		private readonly Dictionary<int, CMapIntList> m_ToolTipLayers = new Dictionary<int, CMapIntList>();

		internal LayerSetting Setting(int layer)
		{
			LayerSetting s;
			if (!m_Layers.TryGetValue(layer, out s)) m_Layers[layer] = s = new LayerSetting();
			return s;
		}

		/// <summary>レイヤを描くか</summary>
		public void SetDrawULayer(int layer, bool Draw) { Setting(layer).Draw = Draw; InvalidateCtrl(); }
		public void SetDrawULayer(int clientID, int layer, bool Draw) { SetDrawULayer(layer, Draw); }
		/// <summary>描く順（大きいほど上）</summary>
		public void SetULayerDrawOrder(int layer, int order) { Setting(layer).Order = order; }
		public void SetULayerDrawOrder(int clientID, int layer, int order) { SetULayerDrawOrder(layer, order); }

		/// <summary>
		/// 共通表示の設定（種別 None はレイヤのすべての種別）。設定するたびに共通の色・線・塗りは空になり、そのあとで設定したものが
		/// 使われる（009 は編集の間レイヤを淡色にし、終わると状況類似地域を On で図形の色に戻す）
		/// </summary>
		public void SetULayerCommonDisp(int layer, UFigureType type, CommonDispMode mode)
		{
			if (type != UFigureType.None) { NewCommonDisp(Setting(layer), type, mode); return; }
			for (UFigureType t = UFigureType.None; t <= UFigureType.Group; t++) NewCommonDisp(Setting(layer), t, mode);
		}
		private static void NewCommonDisp(LayerSetting ls, UFigureType type, CommonDispMode mode)
		{
			TypeSetting old = ls.Type(type);
			ls.Types[type] = new TypeSetting { Common = mode, Visible = old.Visible, PointAttr = old.PointAttr };
		}
		public void SetULayerCommonDisp(int clientID, int layer, UFigureType type, CommonDispMode mode) { SetULayerCommonDisp(layer, type, mode); }
		public void SetULayerCommonDisp(int layer, int type, CommonDispMode mode) { SetULayerCommonDisp(layer, (UFigureType)type, mode); }
		public CommonDispMode GetULayerCommonDisp(int layer, UFigureType type) { return Setting(layer).Type(type).Common; }

		public void SetULayerBorderColor(int layer, UFigureType type, Color c) { Setting(layer).Type(type).BorderColor = c; }
		public void SetULayerBorderColor(int clientID, int layer, UFigureType type, Color c) { SetULayerBorderColor(layer, type, c); }
		public void SetULayerBorderWidth(int layer, UFigureType type, int w) { Setting(layer).Type(type).BorderWidth = w; }
		public void SetULayerBorderWidth(int clientID, int layer, UFigureType type, int w) { SetULayerBorderWidth(layer, type, w); }
		public void SetULayerBorderStyle(int clientID, int layer, UFigureType type, BorderStyleEnum s) { Setting(layer).Type(type).BorderStyle = s; }
		public void SetULayerFillColor(int layer, UFigureType type, Color c) { Setting(layer).Type(type).FillColor = c; }
		public void SetULayerFillColor(int clientID, int layer, UFigureType type, Color c) { SetULayerFillColor(layer, type, c); }
		public void SetULayerFillStyle(int layer, UFigureType type, FillStyleEnum s) { Setting(layer).Type(type).FillStyle = s; }
		public void SetULayerFillStyle(int clientID, int layer, UFigureType type, FillStyleEnum s) { SetULayerFillStyle(layer, type, s); }
		public void SetULayerFontName(int layer, string name) { Setting(layer).FontName = name; }
		public void SetULayerFontName(int clientID, int layer, string name) { SetULayerFontName(layer, name); }
		public void SetULayerVisible(int clientID, int layer, UFigureType type, bool visible) { Setting(layer).Type(type).Visible = visible; }
		public bool GetULayerVisible(int clientID, int layer, UFigureType type) { return Setting(layer).Type(type).Visible; }

		/// <summary>文字の大きさの倍率（1000 分率）</summary>
		public void SetZoomLayerText(MapNoMode mapNo, int layer, double permille) { Setting(layer).TextZoom = permille; }
		public void SetZoomLayerText(int clientID, MapNoMode mapNo, int layer, double permille) { SetZoomLayerText(mapNo, layer, permille); }
		/// <summary>記号・文字を縮尺に合わせて拡大縮小するか</summary>
		public void SetULayerSymbolZoom(int layer, bool zoom) { Setting(layer).SymbolZoom = zoom; }
		public void SetULayerTextZoom(int layer, bool zoom) { Setting(layer).TextZoomOn = zoom; }
		public void SetULayerTextBack(int clientID, int layer, bool back) { Setting(layer).TextBack = back; }
		/// <summary>レイヤを表示する ZoomSize の範囲</summary>
		public void SetULayerZoomMin(int layer, double zoom) { Setting(layer).ZoomMin = zoom; }
		public void SetULayerZoomMin(int clientID, int layer, double zoom) { SetULayerZoomMin(layer, zoom); }
		public void SetULayerZoomMax(int layer, double zoom) { Setting(layer).ZoomMax = zoom; }
		public void SetArrowZoom(int layer, bool zoom) { Setting(layer).ArrowZoom = zoom; }
		public void SetArrowZoomMin(int layer, int v) { Setting(layer).ArrowZoomMin = v; }
		public void SetArrowZoomMax(int layer, int v) { Setting(layer).ArrowZoomMax = v; }
		public void SetArrowZoomBasis(int layer, int v) { Setting(layer).ArrowZoomBasis = v; }

		public void SetULayerDrawAMObject(int clientID, int layer, IDrawAMObject draw) { Setting(layer).DrawAMObject = draw; }
		public IDrawAMObject GetULayerDrawAMObject(int clientID, int layer) { return Setting(layer).DrawAMObject; }
		public void ClearULayerDrawAMObject(int clientID, int layer) { Setting(layer).DrawAMObject = null; }

		public void SetULayerEditInfo(int clientID, int layer, IULayerEditInfo info) { Setting(layer).EditInfo = info; }
		public void ClearULayerEditInfo() { foreach (LayerSetting s in m_Layers.Values) s.EditInfo = null; }

		/// <summary>編集レイヤの表示の絞り込みを解く（この地図は絞り込みを持たないので何もしない）</summary>
		public void ClearULayerFlagFilterEdit(int layer) { }

		public void SetULayerDrawPointAttr(int clientID, int layer, UFigureType type, CDrawPointAttr attr) { Setting(layer).Type(type).PointAttr = attr; }

		public void SetULayerDrawToolTip(IDrawToolTip draw) { m_DrawToolTip = draw; }
		public void ClearULayerDrawToolTip() { m_DrawToolTip = null; m_ToolTipLayers.Clear(); }
		/// <summary>ツールチップを出すレイヤ（既定のクライアント）</summary>
		public void SetULayerToolTipLayerList(CMapIntList layers) { SetULayerToolTipLayerList(0, layers); }
		/// <summary>ツールチップを出すレイヤ（クライアント ID ごと、0 はすべて）</summary>
		public void SetULayerToolTipLayerList(int clientID, CMapIntList layers) { m_ToolTipLayers[clientID] = layers; }
		#endregion

		#region 図形の追加・変更・削除
		/// <summary>追加・変更・削除の前に知らせる。取りやめなら偽。</summary>
		private bool Before(ULayerEditMode mode, CAMObject am)
		{
			if (ULayerEditBefore == null) return true;
			ULayerEditBeforeEventArgs e = new ULayerEditBeforeEventArgs(mode, am);
			ULayerEditBefore(this, e);
			return !e.Cancel;
		}

		private void Local(ULayerEditMode mode, CAMObject am)
		{
			if (ULayerEditLocal != null) ULayerEditLocal(this, new ULayerEditLocalEventArgs(mode, am));
		}

		/// <summary>DB へ書くか（ToULayDatabase で、そのレイヤの表があるとき）</summary>
		private bool ToDb(ULayerStore s, CAMObject am, bool bToDb)
		{
			return bToDb && s.HasDatabase && am.ULayerObject != null;
		}

		private void WithDb(ULayerStore s, Action<OleDbConnection, UlayerEditEventArgs> work, int layer)
		{
			UlayerEditEventArgs e = new UlayerEditEventArgs();
			e.LayerNo = layer;
			using (OleDbConnection cn = new OleDbConnection(s.Client.ConnectULayer))
			{
				cn.Open();
				work(cn, e);
			}
			if (e.ULinkCodes.Count > 0) s.Client.OnUlayerEdit(e);
		}

		private static bool HasTable(ULayerStore s, CULayerObject uo)
		{
			using (OleDbConnection cn = new OleDbConnection(s.Client.ConnectULayer))
			{
				cn.Open();
				return ULayerStore.TableExists(cn, CULayCommon.TableBase(uo.Type) + uo.LayerNo);
			}
		}

		/// <summary>図形を地図に加える（bToDb が真で、そのレイヤの表が DB にあれば DB にも書く）</summary>
		public void AddItem(CAMObject am, bool bToDb)
		{
			if (am == null || am.ULayerObject == null) return;
			if (!Before(ULayerEditMode.Add, am)) return;
			ULayerStore s = Store(am.MapClientID);
			CULayerObject uo = am.ULayerObject;
			if (uo.LayerNo == 0 && am.Parent != null && am.Parent.ULayerObject != null) uo.LayerNo = am.Parent.ULayerObject.LayerNo;
			SetLocalCodes(am, uo.LayerNo);
			am.Rect = ULayerStore.FigureRect(am);
			if (ToDb(s, am, bToDb) && HasTable(s, uo))
			{
				WithDb(s, delegate (OleDbConnection cn, UlayerEditEventArgs e) { s.Insert(cn, am, e); }, uo.LayerNo);
			}
			else
			{
				am.MapClientID = s.ClientID;
			}
			ULayer l = s.Layer(uo.LayerNo, true);
			CAMObject copy = Copy(am);
			RemoveChildrenFromTop(l, copy);
			l.Top.Add(copy);
			l.Index(copy);
			Local(ULayerEditMode.Add, Copy(copy));
			InvalidateCtrl();
		}

		/// <summary>図形をまとめて加える（DB へは ToULayDatabase に従う）</summary>
		public void AddItem(CAMObjects ams)
		{
			foreach (CAMObject am in ams) AddItem(am, ToULayDatabase);
		}

		private static void SetLocalCodes(CAMObject am, int layer)
		{
			CULayerObject uo = am.ULayerObject;
			if (uo.LayerNo == 0) uo.LayerNo = layer;
			if (string.IsNullOrEmpty(am.LinkCode) || uo.Code <= 0 && !CULayCommon.IsLocal(am.LinkCode))
				am.LinkCode = ULayerStore.NewLocalCode(uo.LayerNo, uo.Type);
			if (am.Type == FigureType.None) am.Type = CULayCommon.GetFigureType(uo.Type);
			CUGroup g = uo as CUGroup;
			if (g != null) foreach (CAMObject c in g.ULayerObjects) if (c.ULayerObject != null) SetLocalCodes(c, uo.LayerNo);
		}

		private static void RemoveChildrenFromTop(ULayer l, CAMObject am)
		{
			CUGroup g = am.ULayerObject as CUGroup;
			if (g == null) return;
			foreach (CAMObject c in g.ULayerObjects) l.Top.RemoveAll(delegate (CAMObject t) { return t.LinkCode == c.LinkCode; });
		}

		/// <summary>同じリンクコードの図形を置き換える（bToDb が真なら DB も）</summary>
		public void UpdateItem(CAMObject am, bool bToDb)
		{
			if (am == null) return;
			CAMObject cur;
			ULayerStore s = Find(am, out cur);
			if (cur == null) { AddItem(am, bToDb); return; }
			if (am.ULayerObject == null) am.ULayerObject = cur.ULayerObject.GetNewObject();
			if (!Before(ULayerEditMode.Modify, am)) return;
			CULayerObject uo = am.ULayerObject;
			uo.Code = cur.ULayerObject.Code;
			if (uo.LayerNo == 0) uo.LayerNo = cur.ULayerObject.LayerNo;
			SetLocalCodes(am, uo.LayerNo);
			am.Rect = ULayerStore.FigureRect(am);
			if (ToDb(s, am, bToDb) && !CULayCommon.IsLocal(cur.LinkCode) && HasTable(s, uo))
			{
				WithDb(s, delegate (OleDbConnection cn, UlayerEditEventArgs e) { s.Update(cn, am, e); }, uo.LayerNo);
			}
			ULayer l = s.Layer(cur.ULayerObject.LayerNo, true);
			CAMObject copy = Copy(am);
			copy.Parent = cur.Parent;
			Replace(l, cur, copy);
			for (CAMObject p = copy.Parent; p != null; p = p.Parent) p.Rect = ULayerStore.FigureRect(p);
			Local(ULayerEditMode.Modify, Copy(copy));
			InvalidateCtrl();
		}

		/// <summary>まとめて置き換える</summary>
		public void UpdateItem(CAMObjects ams)
		{
			foreach (CAMObject am in ams) UpdateItem(am, ToULayDatabase);
		}

		public void UpdateItem(int clientID, CAMObjects ams)
		{
			foreach (CAMObject am in ams)
			{
				if (am.MapClientID == 0) am.MapClientID = clientID;
				UpdateItem(am, ToULayDatabase);
			}
		}

		private static void Replace(ULayer l, CAMObject cur, CAMObject copy)
		{
			l.Unindex(cur);
			int i = l.Top.IndexOf(cur);
			if (i >= 0) l.Top[i] = copy;
			else if (cur.Parent != null && cur.Parent.ULayerObject is CUGroup)
			{
				CAMObjects kids = ((CUGroup)cur.Parent.ULayerObject).ULayerObjects;
				int k = kids.IndexOf(cur);
				if (k > 0) kids[k] = copy;
			}
			else l.Top.Add(copy);
			RemoveChildrenFromTop(l, copy);
			l.Index(copy);
		}

		/// <summary>図形を消す（DB の図形は ToULayDatabase が真なら DB からも）</summary>
		public void DeleteItem(string linkCode)
		{
			CAMObject key = new CAMObject();
			key.LinkCode = linkCode;
			DeleteItem(key);
		}

		public void DeleteItem(CAMObject am)
		{
			if (am == null) return;
			CAMObject cur;
			ULayerStore s = Find(am, out cur);
			if (cur == null) return;
			if (!Before(ULayerEditMode.Delete, cur)) return;
			if (ToULayDatabase && s.HasDatabase && !CULayCommon.IsLocal(cur.LinkCode))
			{
				WithDb(s, delegate (OleDbConnection cn, UlayerEditEventArgs e) { s.Delete(cn, cur, e); }, cur.ULayerObject.LayerNo);
			}
			Remove(s, cur);
			m_Fill.Remove(cur.LinkCode);
			Local(ULayerEditMode.Delete, Copy(cur));
			InvalidateCtrl();
		}

		/// <summary>レイヤの図形をリンクコードで消す（"G00000012" の形）</summary>
		public void DeleteItem(int layer, string[] codes)
		{
			foreach (string c in codes) DeleteItem(c.Contains("-") ? c : CULayCommon.MakeLinkCode(layer, c));
		}

		/// <summary>図形を外す。グループの要素はグループから出て最上位の図形になる。</summary>
		private static void Remove(ULayerStore s, CAMObject cur)
		{
			ULayer l = s.Layer(cur.ULayerObject.LayerNo, false);
			if (l == null) return;
			l.All.Remove(cur.LinkCode);
			int at = l.Top.IndexOf(cur);
			if (at >= 0) l.Top.RemoveAt(at);
			else if (cur.Parent != null && cur.Parent.ULayerObject is CUGroup)
			{
				((CUGroup)cur.Parent.ULayerObject).ULayerObjects.Remove(cur);
			}
			CUGroup g = cur.ULayerObject as CUGroup;
			if (g == null) return;
			foreach (CAMObject c in g.ULayerObjects)
			{
				c.Parent = null;
				l.Top.Insert(at >= 0 ? at++ : l.Top.Count, c);
			}
		}

		/// <summary>レイヤの図形をすべて消す（ToULayDatabase が真なら DB からも）</summary>
		public void DeleteAllItem(int layer)
		{
			foreach (ULayerStore s in Stores())
			{
				ULayer l = s.Layer(layer, false);
				if (l == null) continue;
				if (ToULayDatabase && s.HasDatabase)
				{
					List<CAMObject> saved = new List<CAMObject>(l.All.Values).FindAll(delegate (CAMObject a) { return !CULayCommon.IsLocal(a.LinkCode); });
					if (saved.Count > 0)
						WithDb(s, delegate (OleDbConnection cn, UlayerEditEventArgs e) { foreach (CAMObject a in saved) s.Delete(cn, a, e); }, layer);
				}
				l.Top.Clear();
				l.All.Clear();
			}
			InvalidateCtrl();
		}

		/// <summary>編集レイヤの保存していない図形を消す</summary>
		public void DeleteEditULayer(int layer)
		{
			foreach (ULayerStore s in Stores()) DeleteLocal(s, layer);
			CancelEdit();
			InvalidateCtrl();
		}

		public void DeleteEditULayer(int clientID, int layer)
		{
			DeleteLocal(Store(clientID), layer);
			InvalidateCtrl();
		}

		private static void DeleteLocal(ULayerStore s, int layer)
		{
			ULayer l = s.Layer(layer, false);
			if (l == null) return;
			// unsaved figures, and figures of another layer shown on this one (AddItem of a copy moved to it)
			int no = 0;
			string code = null;
			foreach (CAMObject am in l.Top.FindAll(delegate (CAMObject a) { return CULayCommon.IsLocal(a.LinkCode) || CULayCommon.SepLinkCode(a.LinkCode, ref no, ref code) && no != layer; }))
			{
				l.Top.Remove(am);
				l.Unindex(am);
			}
		}

		/// <summary>保存していない図形の数</summary>
		public int GetEditULayerCnt(int layer, UFigureType type)
		{
			int n = 0;
			foreach (ULayerStore s in Stores())
			{
				ULayer l = s.Layer(layer, false);
				if (l == null) continue;
				foreach (CAMObject am in l.All.Values)
					if (CULayCommon.IsLocal(am.LinkCode) && am.ULayerObject != null && am.ULayerObject.Type == type) n++;
			}
			return n;
		}

		/// <summary>
		/// レイヤの保存していない図形を、加えた順に DB へ書き（種別は問わない）、DB のリンクコードにする。
		/// クライアントの UlayerEdit（mapAdd）でコードを知らせる。
		/// </summary>
		public void FrushLayer(int layer, UFigureType type)
		{
			foreach (ULayerStore s in Stores())
			{
				ULayer l = s.Layer(layer, false);
				if (l == null || !s.HasDatabase) continue;
				List<CAMObject> local = l.Top.FindAll(delegate (CAMObject a) { return CULayCommon.IsLocal(a.LinkCode) && a.ULayerObject != null; });
				local.RemoveAll(delegate (CAMObject a) { return !HasTable(s, a.ULayerObject); });
				if (local.Count == 0) continue;
				WithDb(s, delegate (OleDbConnection cn, UlayerEditEventArgs e)
				{
					foreach (CAMObject a in local)
					{
						string old = a.LinkCode;
						l.Unindex(a);
						s.Insert(cn, a, e);
						l.Index(a);
						CAMObject f;
						if (m_Fill.TryGetValue(old, out f)) { m_Fill.Remove(old); f.LinkCode = a.LinkCode; m_Fill[a.LinkCode] = f; }
					}
				}, layer);
			}
			InvalidateCtrl();
		}

		public void FrushLayer(int layer, int type) { FrushLayer(layer, (UFigureType)type); }

		/// <summary>選んだ図形（AddSelectItem）をまとめたグループを作る</summary>
		public void CreateGroup()
		{
			if (m_Selects.Count == 0) return;
			CUGroup g = new CUGroup();
			CAMObject first = m_Selects[1];
			CAMObject found;
			Find(first, out found);
			g.LayerNo = found != null ? found.ULayerObject.LayerNo : (first.ULayerObject != null ? first.ULayerObject.LayerNo : 0);
			g.Flag = found != null ? found.ULayerObject.Flag : (int)UFlag;
			foreach (CAMObject am in m_Selects)
			{
				CAMObject cur;
				Find(am, out cur);
				if (cur != null) g.ULayerObjects.Add(Copy(cur));
			}
			CAMObject grp = new CAMObject();
			grp.Type = FigureType.Group;
			grp.MapClientID = first.MapClientID;
			grp.ULayerObject = g;
			ClearSelectItem();
			AddItem(grp, ToULayDatabase);
		}
		#endregion

		/// <summary>文字の四隅（左上、右上、右下、左下）</summary>
		public CVertices GetUTextPoint(CUText text) { return TextGeom.Corners(text); }

		#region 図形を探す
		/// <summary>リンクコード（と MapClientID）で図形を探す</summary>
		internal ULayerStore Find(CAMObject key, out CAMObject found)
		{
			found = null;
			if (key == null || string.IsNullOrEmpty(key.LinkCode)) return Store(key == null ? 0 : key.MapClientID);
			int layer = 0;
			string rest = "";
			CULayCommon.SepLinkCode(key.LinkCode, ref layer, ref rest);
			ULayerStore first = Store(key.MapClientID);
			List<ULayerStore> order = new List<ULayerStore> { first };
			foreach (ULayerStore s in Stores()) if (s != first) order.Add(s);
			foreach (ULayerStore s in order)
			{
				ULayer l = s.Layer(layer, false);
				if (l != null && l.All.TryGetValue(key.LinkCode, out found)) return s;
			}
			return first;
		}

		/// <summary>複製（要素の Parent も付け直す）</summary>
		internal static CAMObject Copy(CAMObject am)
		{
			CAMObject c = am.GetNewObject();
			c.Parent = am.Parent;
			Reparent(c);
			return c;
		}

		private static void Reparent(CAMObject am)
		{
			CUGroup g = am.ULayerObject as CUGroup;
			if (g == null) return;
			foreach (CAMObject c in g.ULayerObjects) { c.Parent = am; Reparent(c); }
		}

		/// <summary>リンクコードの図形（複製）。リンクコードが無ければ同じ種別の図形すべて。</summary>
		public CAMObjects GetItem(CAMObject am)
		{
			CAMObjects ret = new CAMObjects();
			if (am == null) return ret;
			if (!string.IsNullOrEmpty(am.LinkCode))
			{
				CAMObject cur;
				Find(am, out cur);
				if (cur != null) ret.Add(Copy(cur));
				return ret;
			}
			foreach (ULayerStore s in Stores())
				foreach (ULayer l in s.Layers.Values)
					foreach (CAMObject t in l.Top)
						if (am.Type == FigureType.None || t.Type == am.Type) ret.Add(Copy(t));
			return ret;
		}

		/// <summary>点 (x, y) から tolerance 画素以内にある図形（最上位の図形、当たった要素は SearchResult）</summary>
		public CAMObjects FindItem(CMapLayerLists layers, bool bTop, int tolerance, int x, int y)
		{
			CAMObjects ret = new CAMObjects();
			double ux, uy;
			UnitsPerPixel(out ux, out uy);
			double tol = Math.Max(1, tolerance) * Math.Max(ux, uy);
			foreach (KeyValuePair<ULayerStore, int> sl in Targets(layers))
			{
				ULayer l = sl.Key.Layer(sl.Value, false);
				if (l == null) continue;
				foreach (CAMObject t in l.Top)
				{
					CAMObject c = Copy(t);
					if (MarkHits(c, delegate (CAMObject f) { return HitPoint(f, x, y, tol); })) ret.Add(c);
				}
			}
			return ret;
		}

		public CAMObjects AreaSearchEx(CMapIntList clientIDs, CMapLayerLists layers, AreaSearchMode mode, int option,
			bool bAll, bool bTop, IVertex basePoint, CVertices vts)
		{
			return AreaSearch(clientIDs, layers, bAll, vts);
		}

		/// <summary>範囲 vts（地図座標）に入る（bAll）・交わる図形。basePoint は使わない。</summary>
		public CAMObjects AreaSearchEx(CMapLayerLists layers, AreaSearchMode mode, int option,
			bool bAll, bool bTop, IVertex basePoint, CVertices vts)
		{
			return AreaSearch(null, layers, bAll, vts);
		}

		private CAMObjects AreaSearch(CMapIntList clientIDs, CMapLayerLists layers, bool bAll, CVertices vts)
		{
			CAMObjects ret = new CAMObjects();
			if (vts == null || vts.Count == 0) return ret;
			foreach (KeyValuePair<ULayerStore, int> sl in Targets(layers, clientIDs))
			{
				ULayer l = sl.Key.Layer(sl.Value, false);
				if (l == null) continue;
				foreach (CAMObject t in l.Top)
				{
					CAMObject c = Copy(t);
					if (MarkHits(c, delegate (CAMObject f) { return HitArea(f, vts, bAll); })) ret.Add(c);
				}
			}
			return ret;
		}

		/// <summary>次のクリックで layers の図形を探し FindItemResult で知らせる</summary>
		public void FindItemMode(CMapLayerLists layers, bool bTop)
		{
			m_FindLayers = layers;
		}

		private CMapLayerLists m_FindLayers;

		/// <summary>
		/// 検索対象（図形置き場とレイヤ番号）。layers が空なら全レイヤ。clientIDs があればそのクライアントだけ
		/// （レイヤリストの ID -1 は「そのクライアントすべて」）、無ければ表示中のすべて。
		/// </summary>
		private IEnumerable<KeyValuePair<ULayerStore, int>> Targets(CMapLayerLists layers, CMapIntList clientIDs = null)
		{
			List<ULayerStore> given = null;
			if (clientIDs != null && clientIDs.Count > 0)
			{
				given = new List<ULayerStore>();
				foreach (int id in clientIDs)
				{
					CMapClient c;
					ULayerStore s = m_Clients.TryGetValue(id, out c) ? c.Store : (id <= 0 ? m_Local : null);
					if (s != null && !given.Contains(s)) given.Add(s);
				}
			}
			if (layers == null || layers.Count == 0)
			{
				foreach (ULayerStore s in given ?? new List<ULayerStore>(Stores()))
					foreach (int no in s.Layers.Keys) yield return new KeyValuePair<ULayerStore, int>(s, no);
				yield break;
			}
			foreach (CMapLayerList ll in layers)
			{
				List<ULayerStore> stores = new List<ULayerStore>();
				if (ll.MapClientID > 0) stores.Add(Store(ll.MapClientID));
				else if (given != null) stores.AddRange(given);
				else foreach (ULayerStore s in Stores()) stores.Add(s);
				foreach (ULayerStore s in stores)
					foreach (int no in ll.LayerList) yield return new KeyValuePair<ULayerStore, int>(s, no);
			}
		}

		/// <summary>図形（グループなら要素）に当たり判定をし、当たった要素の SearchResult を立てる</summary>
		private static bool MarkHits(CAMObject am, Predicate<CAMObject> hit)
		{
			CUGroup g = am.ULayerObject as CUGroup;
			if (g == null)
			{
				am.SearchResult = hit(am);
				return am.SearchResult;
			}
			bool any = false;
			foreach (CAMObject c in g.ULayerObjects) any |= MarkHits(c, hit);
			am.SearchResult = any;
			return any;
		}

		private static bool HitPoint(CAMObject am, int x, int y, double tol)
		{
			CULayerObject uo = am.ULayerObject;
			if (uo is CULine)
			{
				CVertices v = ((CULine)uo).Vertices;
				for (int i = 1; i < v.Count; i++)
					if (CCalcUtil.SegDist(x, y, v[i].X, v[i].Y, v[i + 1].X, v[i + 1].Y) <= tol) return true;
				return v.Count == 1 && Math.Abs(v[1].X - x) <= tol && Math.Abs(v[1].Y - y) <= tol;
			}
			if (uo is CUPoly)
			{
				CUPoly p = (CUPoly)uo;
				if (p.Vertices.Count < 3) return false;
				if (!CCalcUtil.PointInPolygon(p.Vertices, x, y))
				{
					for (int i = 1; i <= p.Vertices.Count; i++)
					{
						IVertex a = p.Vertices[i], b = p.Vertices[i % p.Vertices.Count + 1];
						if (CCalcUtil.SegDist(x, y, a.X, a.Y, b.X, b.Y) <= tol) return true;
					}
					return false;
				}
				foreach (CVertices h in p.InVerticesList) if (h.Count > 2 && CCalcUtil.PointInPolygon(h, x, y)) return false;
				return true;
			}
			CIRect r = am.Rect;
			return x >= Math.Min(r.Left, r.Right) - tol && x <= Math.Max(r.Left, r.Right) + tol
				&& y >= Math.Min(r.Top, r.Bottom) - tol && y <= Math.Max(r.Top, r.Bottom) + tol;
		}

		private static bool HitArea(CAMObject am, CVertices area, bool bAll)
		{
			CULayerObject uo = am.ULayerObject;
			if (uo is CULine) return ActiveMap.Map.MapFigure.CMapSearch.AreaSearchLine(area, ((CULine)uo).Vertices, bAll, true);
			if (uo is CUPoly) return ActiveMap.Map.MapFigure.CMapSearch.AreaSearchPoly(area, ((CUPoly)uo).Vertices, bAll, true);
			return ActiveMap.Map.MapFigure.CMapSearch.AreaSearchPoly(area, am.Rect.ToVertices(), bAll, true);
		}
		#endregion

		#region 塗り（色分け）と選択
		// リンクコード → 塗りの指定（呼び出し側の図形の複製。要素の指定も含む）
		private readonly Dictionary<string, CAMObject> m_Fill = new Dictionary<string, CAMObject>();
		private readonly CAMObjects m_Selects = new CAMObjects();

		/// <summary>図形を塗りリストに入れる：図形（と要素）の BorderColor, FillColor ... で描く</summary>
		public void FillItem(CAMObjects ams)
		{
			foreach (CAMObject am in ams) FillItem(am);
		}

		public void FillItem(CAMObject am)
		{
			if (am == null || string.IsNullOrEmpty(am.LinkCode)) return;
			am.FillItem = true;
			CAMObject c = Copy(am);
			m_Fill[am.LinkCode] = c;
			InvalidateCtrl();
		}

		public void ClearFillItem(CAMObject am)
		{
			if (am == null) return;
			am.FillItem = false;
			m_Fill.Remove(am.LinkCode);
			InvalidateCtrl();
		}

		public void ClearFillItemAll()
		{
			m_Fill.Clear();
			InvalidateCtrl();
		}

		/// <summary>選択中の図形</summary>
		public CAMObject SelectItem
		{
			get { return m_Selects.Count > 0 ? m_Selects[1] : null; }
			set
			{
				m_Selects.Clear();
				m_SelectChild = null;
				if (value != null) m_Selects.Add(value);
				InvalidateCtrl();
			}
		}

		public void AddSelectItem(CAMObject am)
		{
			if (am != null && !m_Selects.Exist(am.LinkCode)) m_Selects.Add(am);
			InvalidateCtrl();
		}

		public void ClearSelectItem()
		{
			m_Selects.Clear();
			m_SelectChild = null;
			InvalidateCtrl();
		}

		private string m_SelectChild;

		/// <summary>親図形と、その中の要素（リンクコード）を選ぶ</summary>
		public void SetSelectItem(CAMObject parent, string childLinkCode)
		{
			SelectItem = parent;
			m_SelectChild = childLinkCode;
		}
		#endregion
	}
}
