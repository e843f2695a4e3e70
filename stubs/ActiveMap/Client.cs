// Stand-in for the outside GIS engine: map clients (a connection to a map database and to a
// user-layer database), the cache builder and the address search.
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ActiveMap.Map.MapObject
{
	/// <summary>地図クライアント：背景地図 DB とユーザレイヤ DB への接続</summary>
	public class CMapClient
	{
		private static int s_NextID = 1;
		private readonly ArrayList m_Views = new ArrayList();
		private readonly CMapRemote m_Remote = new CMapRemote();

		public CMapClient() { MapClientID = s_NextID++; }

		public int MapClientID { get; }
		/// <summary>背景地図（MAPINFOR.MDB）の接続文字列</summary>
		public string ConnectMap { get; set; } = "";
		/// <summary>ユーザレイヤ DB の接続文字列</summary>
		public string ConnectULayer { get; set; } = "";
		public string CacheFolderName { get; set; } = "";
		public int ThreadCount { get; set; } = 1;
		public string SymbolFile { get; set; } = "";
		public bool IsConnect { get; private set; }

		public event MapErrorEventHandler MapError;
		public event UlayerEditEventHandler UlayerEdit;

		/// <summary>ユーザレイヤの図形（接続中のみ）</summary>
		internal ULayerStore Store { get; private set; }

		/// <summary>接続してユーザレイヤの図形を読み込む</summary>
		public void Connect()
		{
			try
			{
				Store = new ULayerStore(this);
				Store.Load();
				if (!string.IsNullOrEmpty(CacheFolderName) && !Directory.Exists(CacheFolderName)) Directory.CreateDirectory(CacheFolderName);
				IsConnect = true;
			}
			catch (Exception ex)
			{
				Store = null;
				OnMapError(ex);
				throw;
			}
		}

		public void Disconnect()
		{
			IsConnect = false;
			Store = null;
		}

		public void UnInitialize()
		{
			foreach (MapCtrl v in (ArrayList)m_Views.Clone()) DeleteMapView(v);
			Disconnect();
		}

		/// <summary>地図コントロールにこのクライアントを表示させる</summary>
		public void SetMapView(MapCtrl view)
		{
			if (view == null || m_Views.Contains(view)) return;
			m_Views.Add(view);
			view.AddClient(this);
		}

		public void DeleteMapView(MapCtrl view)
		{
			if (view == null) return;
			m_Views.Remove(view);
			view.RemoveClient(this);
		}

		/// <summary>読み込んだ図形を捨て、DB から読み直す</summary>
		public void ClearMemCache()
		{
			if (Store == null) return;
			Store = new ULayerStore(this);
			Store.Load();
			foreach (MapCtrl v in m_Views) v.InvalidateCtrl();
		}

		public CMapRemote GetMapRemote() { return m_Remote; }

		/// <summary>記号番号ごとの形</summary>
		public CSymbolLists GetSymbolDatas(CMapShortList names)
		{
			CSymbolLists l = new CSymbolLists();
			foreach (short n in names) l[n] = CAmSymbol.GetShapes(n);
			return l;
		}

		internal void OnMapError(Exception ex)
		{
			if (MapError != null) MapError(this, new MapErrorEventArgs(ex));
		}

		internal void OnUlayerEdit(UlayerEditEventArgs e)
		{
			if (UlayerEdit != null) UlayerEdit(this, e);
		}

		internal bool LinkCodeRecycle { get { return m_Remote.LinkCodeRecycleMode; } }
	}

	/// <summary>地図サーバ側の設定</summary>
	public class CMapRemote
	{
		/// <summary>削除したリンクコードを再び使うか</summary>
		public bool LinkCodeRecycleMode { get; set; }
	}

	/// <summary>地図の共通設定（MapConfig.xml）</summary>
	public class CMapCommonInfoSV
	{
		public string ConnectULayer { get; set; } = "";
		public string MapTempPath { get; set; } = "";
		internal string ConnectMap { get; set; } = "";
	}

	/// <summary>MapConfig.xml の読み込み</summary>
	public class CMapConfig
	{
		/// <summary>
		/// MapConfig.xml（&lt;MapConfig&gt;&lt;ConnectMap/&gt;&lt;ConnectULayer/&gt;&lt;MapTempPath/&gt;&lt;/MapConfig&gt;）を読む。
		/// 読めなければ偽。
		/// </summary>
		public static bool GetMapConfigSA(string path, CMapCommonInfoSV info)
		{
			try
			{
				if (!File.Exists(path)) return false;
				XmlDocument doc = new XmlDocument();
				doc.Load(path);
				XmlElement root = doc.DocumentElement;
				if (root == null) return false;
				info.ConnectMap = Value(root, "ConnectMap", info.ConnectMap);
				info.ConnectULayer = Value(root, "ConnectULayer", info.ConnectULayer);
				info.MapTempPath = Value(root, "MapTempPath", info.MapTempPath);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private static string Value(XmlElement root, string name, string def)
		{
			XmlNode n = root.SelectSingleNode(name);
			return n == null ? def : n.InnerText;
		}
	}

	/// <summary>キャッシュ作成の段階</summary>
	public enum MakeCacheMode
	{
		UpdateLayerStart = 0,
		MakeLayer = 1,
		MakeLayerEnd = 2,
	}

	/// <summary>
	/// 地図キャッシュの作成：ユーザレイヤ DB の各レイヤの図形を読み、レイヤごとの索引
	/// （CacheFolderName\ULayer&lt;n&gt;.idx：種別、リンクコード、外接矩形）を書く。進み具合を MakeCache で知らせる。
	/// </summary>
	public class CMIUpdateInfo
	{
		private readonly string m_StartupPath;
		private readonly CMapCommonInfoSV m_Info;
		private string m_ConnectULayer, m_CacheFolder, m_ConnectMap;

		public CMIUpdateInfo(string startupPath) : this(startupPath, null) { }
		public CMIUpdateInfo(string startupPath, CMapCommonInfoSV info)
		{
			m_StartupPath = startupPath ?? "";
			m_Info = info;
		}

		public event MakeCacheEventHandler MakeCache;

		public string ConnectULayer { get { return m_ConnectULayer ?? (m_Info != null ? m_Info.ConnectULayer : ""); } set { m_ConnectULayer = value; } }
		public string CacheFolderName { get { return m_CacheFolder ?? (m_Info != null ? m_Info.MapTempPath : ""); } set { m_CacheFolder = value; } }
		public string ConnectMap { get { return m_ConnectMap ?? (m_Info != null ? m_Info.ConnectMap : ""); } set { m_ConnectMap = value; } }
		public bool MakeULayerCache { get; set; }
		public CMapIntList ULayerCacheList { get; set; } = new CMapIntList();

		/// <summary>起動フォルダの MapConfig.xml を読む</summary>
		public void ReadMapConfig()
		{
			CMapCommonInfoSV info = new CMapCommonInfoSV();
			if (!CMapConfig.GetMapConfigSA(Path.Combine(m_StartupPath, "MapConfig.xml"), info)) return;
			if (m_ConnectMap == null && info.ConnectMap.Length > 0) m_ConnectMap = info.ConnectMap;
			if (m_ConnectULayer == null && info.ConnectULayer.Length > 0) m_ConnectULayer = info.ConnectULayer;
			if (m_CacheFolder == null && info.MapTempPath.Length > 0) m_CacheFolder = info.MapTempPath;
		}

		public void MapUpdate(MIUpdateMode mode)
		{
			if (mode == MIUpdateMode.GetSize) return;
			string con = ConnectULayer;
			if (string.IsNullOrEmpty(con))
			{
				MapCacheBackground();
				return;
			}
			using (OleDbConnection cn = new OleDbConnection(con))
			{
				cn.Open();
				ArrayList tables = ULayerStore.TableNames(cn);
				ArrayList layers = new ArrayList();
				if (MakeULayerCache && ULayerCacheList != null && ULayerCacheList.Count > 0)
				{
					foreach (int l in ULayerCacheList) if (!layers.Contains(l)) layers.Add(l);
				}
				else
				{
					foreach (string t in tables)
					{
						UFigureType ft; int l;
						if (ULayerStore.ParseTable(t, out ft, out l) && !layers.Contains(l)) layers.Add(l);
					}
					layers.Sort();
				}
				if (mode == MIUpdateMode.InsertULayerMesh)
				{
					InsertMesh(cn, tables, layers);
					return;
				}
				string folder = CacheFolderName;
				if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder)) Directory.CreateDirectory(folder);
				for (int li = 0; li < layers.Count; li++)
				{
					int layer = (int)layers[li];
					Raise(MakeCacheMode.UpdateLayerStart, layer, 0, layers.Count);
					StreamWriter w = string.IsNullOrEmpty(folder) ? null : new StreamWriter(Path.Combine(folder, "ULayer" + layer + ".idx"));
					try
					{
						for (UFigureType t = UFigureType.Line; t <= UFigureType.Group; t++)
						{
							string table = CULayCommon.TableBase(t) + layer;
							if (!ULayerStore.Contains(tables, table)) continue;
							DataTable dt = ULayerStore.Query(cn, "SELECT * FROM [" + table + "]");
							int n = dt.Rows.Count;
							for (int i = 0; i < n; i++)
							{
								DataRow r = dt.Rows[i];
								if (w != null)
								{
									w.WriteLine(CULayCommon.MakeLinkCode(layer, CULayCommon.MakeLinkCode(t, ULayerStore.Int(r, "LINKCODE"), false))
										+ "," + ULayerStore.Int(r, "RCLEFT") + "," + ULayerStore.Int(r, "RCTOP")
										+ "," + ULayerStore.Int(r, "RCRIGHT") + "," + ULayerStore.Int(r, "RCBOTTOM"));
								}
								Raise(MakeCacheMode.MakeLayer, layer, i + 1, n);
							}
						}
					}
					finally
					{
						if (w != null) w.Close();
					}
					Raise(MakeCacheMode.MakeLayerEnd, layer, li + 1, layers.Count);
				}
			}
		}

		/// <summary>背景地図のキャッシュ：地図種類ごとに進み具合を知らせる</summary>
		private void MapCacheBackground()
		{
			string con = ConnectMap;
			if (string.IsNullOrEmpty(con)) return;
			using (OleDbConnection cn = new OleDbConnection(con))
			{
				cn.Open();
				if (!ULayerStore.TableExists(cn, "地図種類")) return;
				DataTable dt = ULayerStore.Query(cn, "SELECT 種類 FROM 地図種類");
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					MakeCacheEventArgs e = new MakeCacheEventArgs();
					e.Mode = MakeCacheMode.UpdateLayerStart;
					e.ZuData = new CZuInfo();
					e.ZuData.MapNo = (MapNoMode)Convert.ToInt32(dt.Rows[i][0]);
					e.Progress = i;
					e.MaxCnt = dt.Rows.Count;
					OnMakeCache(e);
					Raise(MakeCacheMode.MakeLayerEnd, 0, i + 1, dt.Rows.Count);
				}
			}
		}

		/// <summary>ULAYER_MESH に無いレイヤの行を足す（メッシュは 10000 単位）</summary>
		private void InsertMesh(OleDbConnection cn, ArrayList tables, ArrayList layers)
		{
			if (!ULayerStore.Contains(tables, "ULAYER_MESH")) return;
			foreach (int l in layers)
			{
				OleDbCommand cmd = cn.CreateCommand();
				cmd.CommandText = "SELECT COUNT(*) FROM ULAYER_MESH WHERE LAYERNO = ?";
				cmd.Parameters.AddWithValue("p1", l);
				if (Convert.ToInt32(cmd.ExecuteScalar()) > 0) continue;
				cmd = cn.CreateCommand();
				cmd.CommandText = "INSERT INTO ULAYER_MESH (LAYERNO, MESHSIZE, BLOCKSIZE) VALUES (?, ?, ?)";
				cmd.Parameters.AddWithValue("p1", l);
				cmd.Parameters.AddWithValue("p2", (int)CellSize.Size10000);
				cmd.Parameters.AddWithValue("p3", 1);
				cmd.ExecuteNonQuery();
			}
		}

		private void Raise(MakeCacheMode mode, int layer, int progress, int max)
		{
			MakeCacheEventArgs e = new MakeCacheEventArgs();
			e.Mode = mode;
			e.LayerNo = layer;
			e.Progress = progress;
			e.MaxCnt = Math.Max(1, max);
			OnMakeCache(e);
		}

		private void OnMakeCache(MakeCacheEventArgs e)
		{
			if (MakeCache != null) MakeCache(this, e);
		}
	}

	/// <summary>住所検索：背景地図 DB の 大字・字丁目 表を引く</summary>
	public class CMapFindCom
	{
		private readonly CMapClient m_Client;
		private readonly Form m_Owner;
		private readonly int m_MapCtrlID;
		private Form m_Form;

		public CMapFindCom(CMapClient client) { m_Client = client; }
		public CMapFindCom(Form owner, CMapClient client, int mapCtrlID, bool bModal)
		{
			m_Owner = owner;
			m_Client = client;
			m_MapCtrlID = mapCtrlID;
		}

		public event MapErrorEventHandler MapError;
		public event EventHandler FormClosed;

		/// <summary>検索画面を表示中か</summary>
		public bool MapFindShow { get { return m_Form != null && m_Form.Visible; } }

		public void DeleteMapClient(int mapClientID) { }

		/// <summary>
		/// 住所の表：cho が空なら市区町村の 大字、そうでなければ 大字 cho の 字丁目。表は背景地図 DB の 接続情報
		/// （種類 1 = TOWN、Area2 は 種類 14）の接続文字の DB から読む。列は元の表の列に、名称（無ければ Null）、読み（Null）、
		/// 経度、緯度（その行の 図番号 の図の中心、"度.分.秒"）を足したもの。表が無ければ表の無い DataSet。
		/// </summary>
		public DataSet GetAddressData(MapNoMode mode, string pref, string city, string cho, string aza, string gaiku)
		{
			DataSet ds = new DataSet();
			DataTable dt = AddressTable(mode, int.Parse(pref), int.Parse(city), string.IsNullOrEmpty(cho) ? (int?)null : int.Parse(cho));
			if (dt != null) ds.Tables.Add(dt);
			return ds;
		}

		/// <summary>大字（oaza が null）または 字丁目 の表。pref・city が null ならすべての市区町村。</summary>
		private DataTable AddressTable(MapNoMode mode, int? pref, int? city, int? oaza)
		{
			string con = m_Client == null ? "" : m_Client.ConnectMap;
			if (string.IsNullOrEmpty(con)) return null;
			try
			{
				using (OleDbConnection map = new OleDbConnection(con))
				{
					map.Open();
					string town = TownConnection(map, mode == MapNoMode.Area2 ? 14 : 1);
					if (town == null) return null;
					using (OleDbConnection cn = new OleDbConnection(town))
					{
						cn.Open();
						string table = oaza == null ? "大字" : "字丁目";
						if (!ULayerStore.TableExists(cn, table)) return null;
						OleDbCommand cmd = cn.CreateCommand();
						string where = "";
						if (pref != null) { where += " AND 都道府県コード = ?"; cmd.Parameters.AddWithValue("p1", pref.Value); }
						if (city != null) { where += " AND 市区町村コード = ?"; cmd.Parameters.AddWithValue("p2", city.Value); }
						if (oaza != null) { where += " AND 大字コード = ?"; cmd.Parameters.AddWithValue("p3", oaza.Value); }
						cmd.CommandText = "SELECT * FROM [" + table + "]" + (where.Length > 0 ? " WHERE" + where.Substring(4) : "");
						DataTable src = new DataTable(table);
						new OleDbDataAdapter(cmd).Fill(src);
						return WithPlace(map, src, oaza == null ? "大字名称" : "字丁目名称");
					}
				}
			}
			catch (Exception ex)
			{
				if (MapError != null) MapError(this, new MapErrorEventArgs(ex));
				return null;
			}
		}

		/// <summary>接続情報 の 接続文字（種類 1 = TOWN、14 = AREA2）。行が無ければ null。</summary>
		private static string TownConnection(OleDbConnection map, int kind)
		{
			if (!ULayerStore.TableExists(map, "接続情報")) return null;
			OleDbCommand cmd = map.CreateCommand();
			cmd.CommandText = "SELECT 接続文字 FROM 接続情報 WHERE 種類 = ?";
			cmd.Parameters.AddWithValue("p1", kind);
			object o = cmd.ExecuteScalar();
			return o == null || o is DBNull ? null : o.ToString();
		}

		/// <summary>名称・読み・経度・緯度の列を足した表</summary>
		private static DataTable WithPlace(OleDbConnection map, DataTable src, string nameColumn)
		{
			DataTable dt = src.Clone();
			if (!dt.Columns.Contains(nameColumn)) dt.Columns.Add(nameColumn, typeof(string));
			dt.Columns.Add("読み", typeof(string));
			dt.Columns.Add("経度", typeof(string));
			dt.Columns.Add("緯度", typeof(string));
			bool sheets = ULayerStore.TableExists(map, "図");
			foreach (DataRow r in src.Rows)
			{
				DataRow n = dt.NewRow();
				foreach (DataColumn c in src.Columns) n[c.ColumnName] = r[c];
				IVertex centre = sheets && src.Columns.Contains("図番号") && !(r["図番号"] is DBNull) ? SheetCentre(map, Convert.ToInt32(r["図番号"])) : null;
				if (centre != null)
				{
					CEN lon, lat;
					CMapCalc.XYtoEN(centre.X, centre.Y, out lon, out lat);
					n["経度"] = CEN.ENToENString(lon);
					n["緯度"] = CEN.ENToENString(lat);
				}
				dt.Rows.Add(n);
			}
			return dt;
		}

		/// <summary>図 の四隅の平均</summary>
		private static IVertex SheetCentre(OleDbConnection map, int sheet)
		{
			OleDbCommand cmd = map.CreateCommand();
			cmd.CommandText = "SELECT * FROM 図 WHERE 図番号 = ?";
			cmd.Parameters.AddWithValue("p1", sheet);
			DataTable dt = new DataTable();
			new OleDbDataAdapter(cmd).Fill(dt);
			if (dt.Rows.Count == 0) return null;
			DataRow r = dt.Rows[0];
			long x = 0, y = 0;
			foreach (string c in new string[] { "左上", "左下", "右上", "右下" })
			{
				x += ULayerStore.Int(r, c + "図郭座標X");
				y += ULayerStore.Int(r, c + "図郭座標Y");
			}
			return new CIVertex((int)(x / 4), (int)(y / 4));
		}

		/// <summary>
		/// 住所検索画面：背景地図の 大字 の一覧、選んだ 大字 の 字丁目 の一覧。ダブルクリック（または 表示）で
		/// その行の 経度・緯度 へ地図（mapCtrlID の MapCtrl）を移す。閉じると FormClosed。
		/// </summary>
		public void MapFind(CMapFindMode param)
		{
			if (MapFindShow) return;
			Form f = new Form();
			f.Text = param.FormText ?? "";
			f.ControlBox = param.ControlBox;
			if (param.FormIcon != null) f.Icon = param.FormIcon;
			f.StartPosition = FormStartPosition.Manual;
			f.Left = param.Left;
			f.Top = param.Top;
			f.Width = 320;
			f.Height = param.Height > 0 ? param.Height : 480;
			f.Tag = param.Tag;
			ListBox oaza = new ListBox(), cho = new ListBox();
			Button show = new Button();
			show.Text = "表示";
			show.Dock = DockStyle.Bottom;
			cho.Dock = DockStyle.Fill;
			oaza.Dock = DockStyle.Top;
			oaza.Height = f.ClientSize.Height / 2;
			f.Controls.Add(cho);
			f.Controls.Add(show);
			f.Controls.Add(oaza);
			Bind(oaza, AddressTable(MapNoMode.WithIko, null, null, null), "大字名称", "大字コード");
			oaza.SelectedIndexChanged += delegate
			{
				DataRowView r = oaza.SelectedItem as DataRowView;
				if (r == null) return;
				Bind(cho, AddressTable(MapNoMode.WithIko, Convert.ToInt32(r["都道府県コード"]), Convert.ToInt32(r["市区町村コード"]), Convert.ToInt32(r["大字コード"])), "字丁目名称", "字丁目コード");
			};
			EventHandler jump = delegate
			{
				DataRowView r = (cho.SelectedItem ?? oaza.SelectedItem) as DataRowView;
				if (r == null || r["経度"] is DBNull || r["緯度"] is DBNull) return;
				MapCtrl m = MapCtrl.FromID(m_MapCtrlID);
				if (m != null) m.JumpMap(r["経度"] + "," + r["緯度"]);
			};
			oaza.DoubleClick += jump;
			cho.DoubleClick += jump;
			show.Click += jump;
			f.FormClosed += delegate { m_Form = null; if (FormClosed != null) FormClosed(this, EventArgs.Empty); };
			m_Form = f;
			f.Show(m_Owner);
		}

		/// <summary>一覧に表を出す（名称が無ければ "市区町村コード-コード"）</summary>
		private static void Bind(ListBox list, DataTable dt, string name, string code)
		{
			list.DataSource = null;
			if (dt == null) return;
			dt.Columns.Add("表示", typeof(string));
			foreach (DataRow r in dt.Rows)
			{
				r["表示"] = r[name] is DBNull || r[name].ToString().Length == 0
					? r["市区町村コード"] + "-" + r[code] : r[name].ToString();
			}
			list.DisplayMember = "表示";
			list.DataSource = dt;
		}
	}
}
