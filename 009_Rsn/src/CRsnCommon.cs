using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Xml;
using System.Text;
using ActiveMap.Map.MapObject;
using Rsn.Factor;
using Rsn.UIForm;

namespace Rsn
{
	/// <summary>
	/// 共通処理をまとめたクラス
	/// </summary>
	public class CRsnCommon
	{
		public const string VERSION = "Version 4.0.0";

		/// <summary>
		/// Name of the XML settings file in the startup folder. RsnViewSttingLoadFile reads its
		/// Group/Title and Group/Identity elements and RsnViewSttingSaveFile rewrites them, so
		/// InitAttMdbViewMain can reopen the data group chosen last time.
		/// </summary>
		public const string VIEWCONFIGFILE = "RsnViewCfg.xml";
		public const string APP_NAME = "シミュレーションプログラム";
		public const string APPCIYEXE = "AppCity.exe";

		private const string MAP_MDB = "MapInfoR.mdb";
		/// <summary>
		/// Folder name under the startup path that serves as the attribute root only until
		/// InitAttMdbViewMain replaces m_AttMdbFullPath with RootPath\AttMdb&lt;Identity&gt; read
		/// from the master database.
		/// </summary>
		public const string ATT_MDB	= "AttMdb2003";
		/// <summary>
		/// Default MAP_VIEW table. MapViewTblIdentity strips the "MAP_VIEW" prefix, so this default
		/// yields the identity "2003" until InitAttMdbViewMain picks another table.
		/// </summary>
		public const string MAPVIEW_TBLNAME = "MAP_VIEW2003";

		// シミュレーション
		public const string SIM_DIR = "Sim";
		/// <summary>
		/// The simulation attribute and ULayer databases keep these names inside the Sim folder.
		/// SaveSimData and CopySimData exchange them with user files that carry the .rsd and .rsu
		/// extensions, and both files of one saved set share a base name.
		/// </summary>
		public const string SIM_MDB = "Sim.mdb";
		public const string SIM_MDB_EXT = ".rsd";
		public const string SIM_ULAYER = "SimULayer.mdb";
		public const string SIM_ULAYER_EXT = ".rsu";

		/// <summary>
		/// Cache subfolder used next to each ULayer or map database; Connect, ConnectULayer,
		/// ConnectSimULayer and MakeULayerCache all append it to their database folder.
		/// </summary>
		public const string MAPTEMP = @"MapTemp";
		public const string BAIRITSU_DIR = @"BAIRITSU";
		public const string WMF_DIR = @"WMF";
		public const string ERRLOG_DIR = @"ERRLOG";
		public const string USER_DIR = @"User";
		public const string USER_MDB = @"User.mdb";

		/// <summary>
		/// Every connection string in this class is this Jet 4.0 prefix followed directly by a file
		/// path, so the helpers take plain paths and prepend the prefix themselves.
		/// </summary>
		public const string MDB_PROVIDER = @"Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=";

		/// <summary>
		/// Table in the master database that holds the sort column and direction
		/// GetDataGroupTitleList uses when listing data groups.
		/// </summary>
		public const string ATTMDBSORT = "AttMdbSort";

		/// <summary>
		/// A city attribute database that contains the 合併Info table is treated as a merged city.
		/// The member city codes are then read from 合併List by CheckGetCityPositon,
		/// CheckGetCityPositonEx and GetCombinCityListData.
		/// </summary>
		public const string COMBINCITYINFO_TBLNAME = "合併Info";
		public const string COMBINCITYLIST_TBLNAME = "合併List";

		// 属性データの種類（1:路線価　2:標準宅地　3:相続税路線価）
		public const int MODE_ROSEN = 1;
		public const int MODE_HYOJUN = 2;
		public const int MODE_SOUZOKU = 3;

		// 路線価図の記号文字サイズ
		public const int SYMBOL_HJN_SIZE = 8;
		public const int SYMBOL_TIKA_SIZE= 6;

		/// <summary>
		/// Table in each ULayer database that InsertULayerMesh empties and refills with layer,
		/// mesh-size and block-size rows before the ULayer cache is rebuilt.
		/// </summary>
		public const string ULAYER_MESH = "ULAYER_MESH";

		// 地図情報レイヤ定義ファイル
		public const string MAPLAYER_FILE = "MapLayerInfo.dat";

		// 実空間DB
		static int m_EditCityCode = 0;

		// マスターDBの一時場所
		static string m_BasePath = null;
		/// <summary>
		/// Root of the attribute tree. Per-city files live at &lt;root&gt;\&lt;two-digit
		/// prefecture&gt;\&lt;five-digit city&gt;.mdb and the Sim folder sits directly below the
		/// root, so changing this value redirects every path helper at once.
		/// </summary>
		static string m_AttMdbFullPath = null;
		/// <summary>
		/// MAP_VIEW table of the active data group. City lists, edit-city lookups and the identity
		/// returned by MapViewTblIdentity all derive from this name.
		/// </summary>
		static string m_MapViewTblName = null;

		// 結合路線価
		static bool m_CombinRsnFlg = false;

		// メインフォーム
		static frmMain m_MainForm = null;
		// MapCtrlコントロール
		public static MapCtrl pMapCtrl = null;

		// 動作モード
		static OpMode m_Mode = OpMode.None;

		// 属性帳票作成用データ名称
		static string m_DataGroupName = null;

		// 属性帳票作成用識別子
		static string m_MapIdentity = null;

		/// <summary>
		/// Created by Connect for the background map client and torn down by ReConnect. Its
		/// MapError and FormClosed handlers are wired and unwired together with that client.
		/// </summary>
		public ActiveMap.Map.MapObject.CMapFindCom m_MapFindCom = null;

		// 環境設定
		private ActiveMap.Map.MapObject.CMapAttrInfos m_MapAttrs;
		/// <summary>
		/// Colour that SetMapColorLight applies to fills, borders and text of every background map
		/// mode when the map is dimmed.
		/// </summary>
		private Color m_ColorLight = Color.Silver;

		// 編集用
		private CEditFigure	m_EditFigure = null;

		/// <summary>
		/// Static so that the static GetConStr overloads can switch to the simulation database
		/// without an instance. It only has an effect when a caller also asks for the simulation
		/// path.
		/// </summary>
		static bool m_bSimMode = false;
		/// <summary>
		/// True between SimStart and SimEnd, that is, while the map and the connections point at
		/// the simulation copy.
		/// </summary>
		bool m_bSimRead = false;
		/// <summary>
		/// MapClientID of the simulation client. ConnectSimULayer records it and
		/// DisconnectSimULayer resets it to 0.
		/// </summary>
		int m_SimMapClientID = 0;
		/// <summary>
		/// Static flag exposed through UpdateFigure; ShowErrMessage sets it to false whenever an
		/// error is shown.
		/// </summary>
		static bool m_UpdateFigure = false;
		
		CEnvInfo m_EnvInfo = null;

		/// <summary>
		/// Maps a prefecture code to a DataSet holding the tables "Rsn" and "Hjn", each a single
		/// CODE column listing group codes that ReadRsnList and ReadHjnList found with FLGDRAW=1.
		/// AddCodeList, DelCodeList and IsCodeFlg edit and query these tables in memory only.
		/// </summary>
		IDictionary m_FlagCodes = null;
		/// <summary>
		/// Open attribute-database connections, keyed by city code or by MC_SIM_KEY for the
		/// simulation copy. GetConnection reuses them and closes the whole set once more than three
		/// are held.
		/// </summary>
		IDictionary m_ConAttrs = null;
		/// <summary>
		/// Open ULayer connections, keyed by the value GetMapClientKey returns (a prefecture code
		/// or MC_SIM_KEY). GetUConnection caps this pool the same way as m_ConAttrs.
		/// </summary>
		IDictionary m_ConULayers = null;
		/// <summary>
		/// Map clients are keyed by MC_MAP_KEY for the background map, MC_SIM_KEY for the
		/// simulation ULayer and a prefecture code for each connected ULayer. Prefecture codes from
		/// GetPrefCode are multiples of 1000, so for any city code of 1000 or more they differ from
		/// 1 and 2.
		/// </summary>
		IDictionary m_MapClients;

		/// <summary>
		/// Label text caches. Rsn and Hjn entries are keyed by link code, Tika and Szk entries by
		/// GetDispTextKey. Each getter clears its whole cache once it holds more than 3000 entries,
		/// and ClearDispText empties them when data or display settings change.
		/// </summary>
		IDictionary m_RsnTexts = null;
		IDictionary m_HjnTexts = null;
		IDictionary m_TikaTexts = null;
		IDictionary m_SzkTexts = null;

		frmMenuEdit m_frmMenuEdit = null;

		/// <summary>
		/// Undo list of map positions. This class never creates it, so it must be assigned through
		/// MapSteteUndo before MapStateUndo, SaveMapState or ClearMapState run.
		/// </summary>
		CUnDoList m_MapStateUndo;
		bool m_bMapSteteUndo = false;

		/// <summary>
		/// When true, GetRsnText shows only the 新路線価 column instead of the columns chosen by the
		/// display mode; SimEnd resets it.
		/// </summary>
		bool m_bNewRsn = false;

		// 地図切り替えメニュー
		CDispMapSelect m_DispMapSelect = null;
		public event EventHandler ChangeMode;

		/// <summary>
		/// Codes of the cities currently shown, stored as code to code. SetDispMapSelect and
		/// GetDispCityList rebuild it, and Check_AttributeCityCode requires a city to be in it
		/// before any of its attributes are shown.
		/// </summary>
		IDictionary m_DispMapCodes = new Hashtable();

		CScaleBar m_ScaleBar = null;

		AppMode m_AppMode = AppMode.EditAll;
		CAttrCheckStart m_CheckStart = null;

		CColoringConf m_ColoringConf = new CColoringConf();

		/// <summary>
		/// Set only when InitAttMdbViewMain finds no data group with a four-character Identity,
		/// just before it throws.
		/// </summary>
		bool m_bInitErr = false;

		public const int SCALE_MIN = 250;
		public const int SCALE_MAX = 100000;

		/// <summary>
		/// Native INI reader from kernel32. It is called through the public string wrapper further
		/// down, which allocates and frees the unmanaged buffer.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, System.IntPtr lpReturnedString, int nSize, string lpFileName);
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

		public const string RSNMAP_INI = "ROSENMAP.INI";
		public const string RSN_INI = "ROSEN.INI";
		public const string MAPINFOR_MDB = "MAPINFOR.MDB";
		public const string RSNK_MDB = "RsnK.MDB";
		private const string NAME_RSN = "Rsn";
		private const string NAME_HJN = "Hjn";
		private const string RSN_SYM = "RsnSymb.sym";
		public const int ATTR_MAXLEN = 25;

		/// <summary>
		/// Fixed keys in m_MapClients for the background map client and the simulation client;
		/// every other key is a prefecture code.
		/// </summary>
		public const int MC_MAP_KEY = 1;
		public const int MC_SIM_KEY = 2;

		public const int FILL_ALPHA = 64;

		/// <summary>
		/// Stores the map control in the static pMapCtrl, so the most recently constructed instance
		/// decides which control the static helpers, such as ChangeMouseScroollMode and
		/// GetLocation, act on.
		/// </summary>
		public CRsnCommon(MapCtrl MapObj)
		{
			pMapCtrl = MapObj;

			m_MapViewTblName = MAPVIEW_TBLNAME;

			// The base path and the default attribute root must be set before InitAttMdbViewMain
			// runs, because that method opens the master database through GetRsnConStr, which is
			// built from m_BasePath.
			m_BasePath = Application.StartupPath;
			// InitAttMdbViewMain, called next, throws when the master database is missing or holds
			// no data group. Construction then fails before the Paint handler is attached.
			m_AttMdbFullPath = m_BasePath + Path.DirectorySeparatorChar + CRsnCommon.ATT_MDB;
			// 使用するデータグループ（AttMdb の RootPath・Identity）から属性フォルダ・MAP_VIEW・背景図を決める
			InitAttMdbViewMain();
			m_Mode = OpMode.None;
			m_ColorLight = Color.Silver;
			m_MapAttrs = new CMapAttrInfos();

			m_EnvInfo = new CEnvInfo();
			m_FlagCodes = new Hashtable();
			m_ConAttrs = new Hashtable();
			m_ConULayers = new Hashtable();

			m_RsnTexts = new Hashtable();
			m_HjnTexts = new Hashtable();
			m_TikaTexts = new Hashtable();
			m_SzkTexts = new Hashtable();

			m_MapClients = new Hashtable();
			
			m_DispMapCodes = new Hashtable();

			m_bSimMode = false;

			m_bNewRsn = false;

			m_ColoringConf = new CColoringConf();
			// MapCtrl1_Paint draws the scale-bar overlay on every repaint of the control, gated by
			// EnvInfo.bDispMapScalse.
			pMapCtrl.Paint += new System.Windows.Forms.PaintEventHandler(this.MapCtrl1_Paint);

			m_AppMode = AppMode.EditAll;
		}

		/// <summary>
		/// Identity of the background map for the active data group, taken from the Map column of
		/// AttMdb by InitAttMdbViewMain. GetPrefCode and GetPrefCode2 parse it as an integer and
		/// fall back to 0 when it is not numeric.
		/// </summary>
		public static string MapIdentity
		{
			get{ return m_MapIdentity; }
			set{ m_MapIdentity = value; }
		}


		public static string DataGroupName
		{
			get{ return m_DataGroupName; }
			set{ m_DataGroupName = value; }
		}


		public static bool CombinRsnFlg
		{
			get{ return m_CombinRsnFlg; }
			set{ m_CombinRsnFlg = value; }
		}

		public static string AttMdbFullPath
		{
			get{ return m_AttMdbFullPath; }
			set{ m_AttMdbFullPath = value; }
		}

		public static string MapViewTblName
		{
			get{ return m_MapViewTblName; }
			set{ m_MapViewTblName = value; }
		}

		public static string MapViewTblIdentity
		{
			// Removes the "MAP_VIEW" prefix from the active table name, for example "MAP_VIEW2005"
			// gives "2005". GetPrefCode2 parses this result, so a non-numeric suffix makes it
			// throw.
			get{ return m_MapViewTblName.Replace("MAP_VIEW",""); }
		}

		public MapCtrl MapCtrl1
		{
			get{ return pMapCtrl; }
		}

		/// <summary>
		/// Instance accessor for the static edit city code, so every instance and every static
		/// helper sees the same value.
		/// </summary>
		public int EditCityCode
		{
			get{ return m_EditCityCode; }
			set{ m_EditCityCode = value; }
		}


		/// <summary>
		/// Read-only here; SetMode changes the mode and raises ChangeMode.
		/// </summary>
		public OpMode Mode
		{
			get{ return m_Mode; }
		}


		public frmMain MainForm
		{
			get{ return m_MainForm; }
			set{ m_MainForm = value; }
		}

		public Color ColorLight
		{
			get{ return m_ColorLight; }
			set{ m_ColorLight = value; }
		}

		/// <summary>
		/// Exposes the live map-client table, so callers see the additions and removals made by
		/// Connect, ConnectULayer and the Disconnect overloads.
		/// </summary>
		public IDictionary MapClients
		{
			get{ return m_MapClients; }
		}


		public CEnvInfo EnvInfo
		{
			get{ return m_EnvInfo; }
		}


		public CEditFigure EditFigure
		{
			set{ m_EditFigure = value; }
			get{ return m_EditFigure; }
		}


		public ActiveMap.Map.MapObject.CMapFindCom MapFindCom
		{
			get{ return m_MapFindCom; }
		}


		public bool SimMode
		{
			get{ return m_bSimMode; }
			set{ m_bSimMode = value; }
		}


		public bool SimRead
		{
			get{ return m_bSimRead; }
			set{ m_bSimRead = value; }
		}


		/// <summary>
		/// Zero while no simulation client is connected.
		/// </summary>
		public int SimMapClientID
		{
			get{ return m_SimMapClientID; }
		}


		/// <summary>
		/// Must be set before any map-state undo call, because this class never creates the list
		/// itself.
		/// </summary>
		public CUnDoList MapSteteUndo
		{
			get{ return m_MapStateUndo; }
			set{ m_MapStateUndo = value; }
		}


		/// <summary>
		/// True only during the jump and zoom inside MapStateUndo.
		/// </summary>
		public bool bMapSteteUndo
		{
			get{ return m_bMapSteteUndo; }
			set{ m_bMapSteteUndo = value; }
		}


		public bool bNewRsn
		{
			get{ return m_bNewRsn; }
			set{ m_bNewRsn = value; }
		}


		public IDictionary DispMapCodes
		{
			get{ return m_DispMapCodes; }
		}


		public static bool UpdateFigure
		{
			get{ return m_UpdateFigure; }
			set{ m_UpdateFigure = value; }
		}


		public AppMode AppMode
		{
			get{ return m_AppMode; }
		}

		public CAttrCheckStart CheckStart
		{
			get
			{
				// Created on first access and then reused; CheckConsiArea shares the same
				// instance.
				if( null == m_CheckStart )
				{
					m_CheckStart = new CAttrCheckStart(this);
				}
				return m_CheckStart;
			}
		}

		public CColoringConf ColoringConf
		{
			get{return m_ColoringConf;}
		}

		public bool InitErr
		{
			get{ return m_bInitErr; }
		}

		/// <summary>
		/// チェンジモードイベント
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnChangeMode(EventArgs e)
		{
			if (ChangeMode != null)
			{
				ChangeMode(this, e);
			}
		}


		/// <summary>
		/// 地図エラー時のメッセージ表示
		/// </summary>
		/// <param name="e"></param>
		private void MapClient_MapError(object sender, MapErrorEventArgs e)
		{
			// Forwards every map-client and find-form error to the shared message box.
			ShowErrMessage(e.MapException);
		}


		/// <summary>
		/// 地図検索フォーム終了時処理
		/// </summary>
		/// <param name="e"></param>
		private void m_MapFindCom_FormClosed(object sender, EventArgs e)
		{
			// Repaints the map once the search form closes.
			MapCtrl1.InvalidateCtrl();
		}


		/// <summary>
		/// 動作モードの設定
		/// </summary>
		/// <param name="mode">新モード</param>
		public void SetMode(OpMode mode)
		{
			// The mode is stored before ChangeMode fires, so handlers that read Mode see the new
			// value.
			m_Mode = mode;
			OnChangeMode(new System.EventArgs());
		}


		/// <summary>SQL文字列リテラル用に引用符をエスケープする</summary>
		private static string EscapeSqlText(string value)
		{
			if( value == null )
			{
				return null;
			}
			// Doubles single quotes so the value can sit inside a quoted SQL literal, for example
			// a'b becomes a''b; null passes through unchanged.
			return value.Replace("'", "''");
		}


		/// <summary>ユーザーマスターMDBファイルへの接続文字列＞</summary>
		/// <param name="CityCode">市区町村コード</param>
		/// <returns>接続文字列</returns>
		public static string GetConStr(int CityCode)
		{
			// Always the real attribute database; only the two-argument overload can select the
			// simulation copy.
			return GetConStr(CityCode, false);
		}

		/// <summary>ユーザーマスターMDBファイルへの接続文字列＞</summary>
		/// <param name="CityCode">市区町村コード</param>
		/// <param name="bSim">編集とシミュレーション切り替え</param>
		/// <returns>接続文字列</returns>
		public static string GetConStr(int CityCode, bool bSim)
		{
			string path = null;
			// The simulation copy is chosen only when the caller asks for it, simulation mode is
			// on and the city is the one being edited. Otherwise the path is <attribute
			// root>\<pref>\<city>.mdb, for example 13101 gives ...\13\13101.mdb.
			if( bSim && m_bSimMode && m_EditCityCode == CityCode )
			{
				path = GetSimDBPath();
			}
			else
			{
				path = GetMDBPath(CityCode);
			}

			return MDB_PROVIDER + path;
		}


		/// <summary>ユーザーファイルへの接続文字列＞</summary>
		/// <param name="CityCode">市区町村コード</param>
		/// <returns>接続文字列</returns>
		public string GetConStrULayer(int CityCode)
		{
			return GetConStrULayer(CityCode, false);
		}

		/// <summary>ユーザーファイルへの接続文字列＞</summary>
		/// <param name="CityCode">市区町村コード</param>
		/// <param name="bSim">編集とシミュレーション切り替え</param>
		/// <returns>接続文字列</returns>
		public string GetConStrULayer(int CityCode, bool bSim)
		{
			string path = null;
			// Unlike GetConStr, this does not compare the city code, so with bSim true in
			// simulation mode any city resolves to the simulation ULayer.
			if( bSim && m_bSimMode ) {
				path = GetSimULayerPath();
			}
			else {
				path = GetULayerPath(CityCode);
			}

			return MDB_PROVIDER + path;
		}


		/// <summary>シミュレーションユーザーファイルへの接続文字列＞</summary>
		/// <returns>接続文字列</returns>
		public string GetConStrSimULayer()
		{
			// The simulation ULayer, regardless of the current mode.
			string path = GetSimULayerPath();
			return MDB_PROVIDER + path;
		}


		/// <summary>ルートマスターMDBファイル取得</summary>
		public static string GetRsnConStr()
		{
			// Master database RsnK.MDB in the startup folder.
			string path = GetRsnMDBPath();
			return MDB_PROVIDER + path;
		}

		public static string GetCatFileMdbConStr(string mdbfile)
		{
			// Takes a full file path, unlike the helpers that build paths from codes.
			return MDB_PROVIDER + mdbfile;
		}

		public static string GetMDBPath(int CityCode)
		{
			// City code 13101 gives <attribute root>\13\13101.mdb; the five-digit format keeps
			// leading zeros for codes below 10000.
			string filePath = GetAttrPath(CityCode) + Path.DirectorySeparatorChar + CityCode.ToString("00000") + ".mdb";
			return filePath;
		}

		#region *** 背景地図 ***

		public static string GetMapMDBPath()
		{
			// Background map database beside the executable; it depends only on m_BasePath.
			string filePath = m_BasePath + Path.DirectorySeparatorChar + MAP_MDB;
			return filePath;
		}

		public static string GetMapConStr()
		{
			string path = GetMapMDBPath();
			return MDB_PROVIDER + path;
		}

		#endregion


		/// <summary>紐付け済みユーザーファイル＞</summary>
		public static string GetULayerPath(int CityCode)
		{
			int prefCode = GetPrefCode2(CityCode);
			// There is one ULayer file per prefecture, so all cities of a prefecture share it;
			// 13101 gives <attribute root>\13\13ULayer.mdb.
			return GetAttrPath(CityCode) + Path.DirectorySeparatorChar + prefCode.ToString("00") + "ULayer.mdb";
		}

		private static string GetAttrPath(int CityCode)
		{
			int prefCode = GetPrefCode2(CityCode);
			// Folder of one prefecture under the attribute root, named by the two-digit code from
			// GetPrefCode2.
			return m_AttMdbFullPath + Path.DirectorySeparatorChar + prefCode.ToString("00");
		}
		
		public static string GetULayerPath(string sIdentity, int PrefCode)
		{
			// Builds the same layout as the per-city overload, but for any data group: RootPath
			// from RsnK, then AttMdb<identity>, the prefecture folder and <pref>ULayer.mdb.
			string path = GetRootPath(sIdentity);
			string mdbpath = path + Path.DirectorySeparatorChar + "AttMdb" + sIdentity;
			string prefpath = mdbpath + Path.DirectorySeparatorChar + PrefCode.ToString("00");
			return prefpath + Path.DirectorySeparatorChar + PrefCode.ToString("00") + "ULayer.mdb";
		}

		private static string GetRootPath(string sIdentity)
		{
			string RootPath;
			// Opens RsnK.MDB directly and reads RootPath from the AttMdb row whose Identity
			// matches; the value is trimmed of surrounding spaces before use.
			string RsnK = Path.Combine(Application.StartupPath, RSNK_MDB);
			string strConnection = MDB_PROVIDER + RsnK;

			using( OleDbConnection Connection = new OleDbConnection(strConnection) ) {
				using( OleDbCommand Command = Connection.CreateCommand() ) {
					Connection.Open();
					Command.CommandText = string.Format("SELECT RootPath FROM AttMdb WHERE Identity = '{0}'", EscapeSqlText(sIdentity));
					RootPath = (string)Command.ExecuteScalar();
				}
			}
			
			return RootPath.Trim();
		}

		public static string GetCityMdbPath(string sIdentity, int prefCode, int cityCode)
		{
			// Same folder layout as GetULayerPath(string,int), but ending in the five-digit city
			// file. For example, identity "2005", prefecture 13 and city 13101 give
			// <root>\AttMdb2005\13\13101.mdb.
			string path = GetRootPath(sIdentity);
			string path1 = Path.Combine(path, "AttMdb" + sIdentity);
			string path2 = Path.Combine(path1, prefCode.ToString("00"));
			string path3 = Path.Combine(path2, cityCode.ToString("00000") + ".mdb");
			
			return path3;
		}

		private static string GetSimDir()
		{
			// The simulation folder sits inside the active attribute root, so switching the data
			// group also switches the simulation files.
			return m_AttMdbFullPath + Path.DirectorySeparatorChar + CRsnCommon.SIM_DIR;
		}

		private static string GetSimDBPath()
		{
			return GetSimDir() + Path.DirectorySeparatorChar + CRsnCommon.SIM_MDB;
		}

		static string GetSimEmptyDBPath()
		{
			// Empty template databases are kept beside the executable; MakeSimDB copies them into
			// the Sim folder before filling them.
			return m_BasePath + Path.DirectorySeparatorChar + SIM_MDB;
		}

		private static string GetSimULayerPath()
		{
			return GetSimDir() + Path.DirectorySeparatorChar + CRsnCommon.SIM_ULAYER;
		}

		static string GetSimULayerEmptyPath()
		{
			return m_BasePath + Path.DirectorySeparatorChar + SIM_ULAYER;
		}

		/// <summary> 独自規制店ファイルのパス
		/// </summary>
		/// <param name="cityCode">市区町村コード</param>
		/// <returns></returns>
		public static string GetUserLookPath(int cityCode)
		{
			string userPath;
			int prefCode = GetPrefCode2(cityCode);

			// Per-prefecture user folder under the startup path. It is created on the first
			// request, so callers can write into it straight away.
			userPath = GetAppCurDirPath() 
					+ Path.DirectorySeparatorChar + USER_DIR
					+ Path.DirectorySeparatorChar + prefCode.ToString("00");

			if(!Directory.Exists(userPath))
			{
				Directory.CreateDirectory(userPath);
			}

			return userPath;
		}

		/// <summary>
		/// ユーザーマスターMDBファイル取得
		/// </summary>
		/// <returns></returns>
		public static string GetUserMasterMdbPath()
		{
			return GetAppCurDirPath()
					+ Path.DirectorySeparatorChar
					+ CRsnCommon.USER_MDB;
		}

		/// <summary> ルートマスターMDBファイル取得
		/// </summary>
		/// <returns>ルートマスターMDBファイルのパス</returns>
		public static string GetRsnMDBPath()
		{
			// Same file as RSNK_MDB, built from m_BasePath.
			return m_BasePath + Path.DirectorySeparatorChar + @"RsnK.MDB";
		}

		/// <summary>
		/// ユーレイヤーキャッシュファイルパス
		/// </summary>
		/// <returns></returns>
		public static string GetUlayerDat()
		{
			// Path of UlayerVer.dat beside the executable.
			return m_BasePath + Path.DirectorySeparatorChar + @"UlayerVer.dat";
		}

		/// <summary> 背景図面用ユーザーマスターファイル格納パスを取得
		/// </summary>
		/// <param name="CityCode">市区町村コード</param>
		/// <returns></returns>
		public static string GetBairitsuPath(int CityCode)
		{
			// Folder named by the five-digit city code inside the prefecture folder of the
			// attribute root.
			string filePath = GetAttrPath(CityCode) + Path.DirectorySeparatorChar + CityCode.ToString("00000");
			return filePath;
		}

		/// <summary> ＷＭＦファイル格納パスを取得
		/// </summary>
		/// <returns></returns>
		public static string GetWMFPath()
		{
			return m_BasePath + Path.DirectorySeparatorChar + CRsnCommon.WMF_DIR;
		}

		/// <summary> ＥＲＲＬＯＧファイル格納パスを取得
		/// </summary>
		/// <returns></returns>
		public static string GetErrLogPath()
		{
			// Created on demand, so callers can write log files into it directly.
			string path = m_BasePath + Path.DirectorySeparatorChar + CRsnCommon.ERRLOG_DIR;
			if( !Directory.Exists(path) ) {
				Directory.CreateDirectory(path);
			}
			return path;
		}

		public static string GetAppCurDirPath()
		{
			return m_BasePath;
		}

		#region *** 終了処理 ***
		/// <summary>
		/// 終了処理
		/// </summary>
		public void UnInitialize()
		{
			// Closes every pooled attribute connection and then every pooled ULayer connection;
			// map clients stay connected.
			CloseConnction();
			// ユーレイヤー
			CloseUConnction();
		}

		#endregion


		#region *** 地図データ ***
		public string GetTikaTableName(int LayerNo)
		{
			// Layer 17 and any layer not listed use M_CHOSA, and layers 18 to 20 use the three
			// M_KOUJI tables. GetTikaText and GetSzkText pass the layer decoded from a link code.
			string TblName = "M_CHOSA";
			switch(LayerNo)
			{
				case 17:
					TblName = "M_CHOSA";
					break;
				case 18:
					TblName = "M_KOUJI1";
					break;
				case 19:
					TblName = "M_KOUJI2";
					break;
				case 20:
					TblName = "M_KOUJI3";
					break;
			}
			return TblName;
		}
		

		/// <summary>ユーザーマスターMDBファイル＞</summary>
		/// <param name="CityCode">市区町村コード</param>
		/// <returns>属性テーブル</returns>
		public OleDbConnection GetConnection(int CityCode)
		{
			// Real database only; see the two-argument overload for how pooling works.
			return GetConnection(CityCode, false);
		}

		/// <summary>ユーザーマスターMDBファイル＞</summary>
		/// <param name="CityCode">市区町村コード</param>
		/// <param name="bSim">編集とシミュレーション切り替え</param>
		/// <returns>属性テーブル</returns>
		public OleDbConnection GetConnection(int CityCode, bool bSim)
		{
			// The pool is capped by closing every connection once more than three are open. A
			// caller therefore must not keep a connection from an earlier call across later
			// GetConnection calls, because it may already be closed.
			if( m_ConAttrs.Count > 3 ) {
				CloseConnction();
			}
			int key = CityCode;
			// The simulation connection is pooled under MC_SIM_KEY rather than the city code, so
			// the real and the simulation database of the edit city can be open at the same time.
			if( bSim && m_bSimMode && CityCode == m_EditCityCode ) {
				key = MC_SIM_KEY;
			}
			OleDbConnection con = m_ConAttrs[key] as OleDbConnection;
			if( null == con ) {
				// Opened once and kept. The connection belongs to the pool and is closed by
				// CloseConnction, not by the caller.
				con = new OleDbConnection(GetConStr(CityCode, bSim));
				con.Open();
				m_ConAttrs.Add(key, con);
			}
			return con;
		}


		/// <summary>ユーザーファイルの接続文字列＞</summary>
		/// <param name="CityCode">市区町村コード</param>
		/// <returns>属性テーブル</returns>
		public OleDbConnection GetUConnection(int CityCode)
		{
			return GetUConnection(CityCode, false);
		}

		/// <summary>ユーザーファイルの接続文字列＞</summary>
		/// <param name="CityCode">市区町村コード</param>
		/// <param name="bSim">編集とシミュレーション切り替え</param>
		/// <returns>属性テーブル</returns>
		public OleDbConnection GetUConnection(int CityCode, bool bSim)
		{
			// Same cap as the attribute pool: with more than three open ULayer connections, all of
			// them are closed before the new one is added.
			if( m_ConULayers.Count > 3 ) {
				CloseUConnction();
			}
			// Cities of one prefecture share a key and therefore one ULayer connection; in
			// simulation the edit city gets MC_SIM_KEY.
			int key = GetMapClientKey(CityCode, bSim);
			OleDbConnection con = m_ConULayers[key] as OleDbConnection;
			if (con == null)
			{
				con = new OleDbConnection(GetConStrULayer(CityCode, bSim));
				con.Open();
				m_ConULayers.Add(key, con);
			}
			return con;
		}


		/// <summary>データ種類からテーブル名を取得する関数＞</summary>
		/// <param name="Kind">Rsn .. 路線価図 Hjn ... 評価倍率表 Rij .... 状況類似地域 Tika .... 地価調査/公示</param>
		/// <returns>テーブル名</returns>
		public string GetTableName(DataKind Kind)
		{
			// Returns null for kinds other than these four, so callers that build SQL from the
			// result must pass one of them.
			string name = null;
			switch(Kind)
			{
				case DataKind.Rsn:
					name = "M_ROSEN";
					break;
				case DataKind.Hjn:
					name = "M_HYOJN";
					break;
				case DataKind.Rij:
					name = "M_RUIJI";
					break;
				case DataKind.Tika:
					name = "M_CHOSA";
					break;
			}
			return name;
		}


		/// <summary>mdbファイルへのコネクションを確認するか否か＞</summary>
		/// <param name="mdbPath">mdbファイルパス</param>
		/// <returns>true ... 成功 false .... エラー</returns>
		public static bool CheckConnect(string mdbPath)
		{
			// Opens and closes a throwaway connection. Any failure, including a missing file,
			// yields false instead of an exception.
			bool flg = true;
			string strCon = MDB_PROVIDER + mdbPath;
			OleDbConnection Connection = new OleDbConnection(strCon);
			try
			{
				Connection.Open();
				Connection.Close();
			}
			catch
			{
				flg = false;
			}
			finally
			{
				Connection.Dispose();
			}
			return flg;
		}


		/// <summary>コネクションを閉じるかどうか＞</summary>
		public void CloseConnction()
		{
			// Closes and disposes each pooled attribute connection and empties the pool;
			// connections handed out earlier become unusable.
			foreach( OleDbConnection Connection in m_ConAttrs.Values )
			{
				Connection.Close();
				Connection.Dispose();
			}
			m_ConAttrs.Clear();
		}

		/// <summary>
		/// コネクションを閉じるかどうか
		/// </summary>
		/// <param name="CityCode"></param>
		/// <param name="bSim"></param>
		public void CloseConnction(int CityCode, bool bSim)
		{
			// Looks up the key through GetMapClientKey and removes just that entry when it exists.
			int key = GetMapClientKey(CityCode, bSim);
			OleDbConnection Connection = m_ConAttrs[key] as OleDbConnection;
			if( Connection != null ) {
				Connection.Close();
				Connection.Dispose();
				m_ConAttrs.Remove(key);
			}
		}

		/// <summary>コネクションを閉じるかどうか＞</summary>
		public void CloseUConnction()
		{
			// Same as CloseConnction, for the ULayer pool.
			foreach( OleDbConnection Connection in m_ConULayers.Values ) {
				Connection.Close();
				Connection.Dispose();
			}
			m_ConULayers.Clear();
		}

		public void CloseUConnction(int CityCode, bool bSim)
		{
			// Removes one ULayer connection, keyed the same way as in GetUConnection.
			int key = GetMapClientKey(CityCode, bSim);
			OleDbConnection Connection = m_ConULayers[key] as OleDbConnection;
			if( Connection != null ) {
				Connection.Close();
				Connection.Dispose();
				m_ConULayers.Remove(key);
			}
		}


		/// <summary>指定パスのユーザーマスターファイルに対して
		/// スキーマテーブルを取得する関数
		/// </summary>
		/// <param name="strPath">ファイルパス</param>
		/// <returns>スキーマテーブル</returns>
		static DataTable GetSchemaTable(string strPath)
		{
			// Uses its own connection and closes it on every path; if opening fails, it disposes
			// the connection and rethrows.
			DataTable schemaTable = null;
			string strCon = MDB_PROVIDER + strPath;
			OleDbConnection Connection = new OleDbConnection(strCon);
			try
			{
				Connection.Open();
			}
			catch
			{
				Connection.Dispose();
				throw;
			}

			try
			{
				schemaTable = GetSchemaTable(Connection);
			}
			finally
			{
				Connection.Close();
				Connection.Dispose();
			}

			return schemaTable;
		}


		/// <summary>指定コネクションのユーザーマスターファイルに対して
		/// スキーマテーブルを取得する関数
		/// </summary>
		/// <param name="con">コネクション</param>
		/// <returns>スキーマテーブル</returns>
		static DataTable GetSchemaTable(OleDbConnection con)
		{
			// Lists only user tables (restriction "TABLE"); DeleteAttrDB and InsertAttrDB scan
			// this list for factor tables.
			DataTable schemaTable = con.GetOleDbSchemaTable(
						OleDbSchemaGuid.Tables,
						new object[] {null, null, null, "TABLE"});

			return schemaTable;
		}

		#region *** 市区町村IDの取得 ***

		/// <summary> DBより、市区町村IDを取得する関数＞</summary>
		private void InitAttMdbViewMain()
		{
			// Picks the data group at start-up. It reads every AttMdb row with a four-character
			// Identity, then all rows. A group named in the view settings file wins; otherwise the
			// highest four-character Identity is used, with the "0052" preference described below.
			// The result sets the attribute root, the MAP_VIEW table name and the background map
			// identity.
			string strPath	= null;
			string Identity	= "";

			DataTable mastertbl2005	= new DataTable();
			DataTable mastertbl2006	= new DataTable();

			string connect = GetRsnConStr();
			OleDbConnection connection = new OleDbConnection(connect);
			OleDbDataAdapter dataadapter = new OleDbDataAdapter();

			try {
				try {
					// A failure to open RsnK is reported with a fixed message instead of the
					// provider's error.
					connection.Open();
				}
				catch( Exception ) {
					throw new Exception("初期化に失敗しました。路線管理データベースファイルが見つかりません。");
				}

				using( OleDbCommand command = connection.CreateCommand() ) {

					try {
						// Rows whose Identity is four characters long form the candidate list for
						// the default group. The unfiltered query below is used only to match the
						// identity saved in the settings file.
						command.CommandText = "SELECT RootPath, Identity FROM AttMdb Where LEN(Identity) = 4";
						dataadapter.SelectCommand = command;
						dataadapter.Fill(mastertbl2005);
						command.CommandText = "SELECT RootPath, Identity FROM AttMdb";
						dataadapter.Fill(mastertbl2006);
					}
					catch( Exception ex ) {
						// A query failure is shown but not rethrown. The tables stay empty, which
						// then triggers the "not installed" exception below.
						ShowErrMessage(ex);
					}
				}
			}
			finally {
				dataadapter.Dispose();
				connection.Dispose();
				connection.Close();
			}

			// With no four-character group there is nothing to open, so the init error flag is set
			// and construction stops with an exception.
			if( mastertbl2005.Rows.Count < 1 ) {
				m_bInitErr = true;
				throw new Exception ("データがインストールされていません。");
			}

			string viewIdentity;
			// The saved identity wins when it matches the trimmed Identity of any AttMdb row. A
			// missing or unreadable settings file falls through to the default choice.
			if( RsnViewSttingLoadFile( out strPath, out viewIdentity ) ) {

				foreach( DataRow row in mastertbl2006.Rows ) {
					if( viewIdentity == row["Identity"].ToString().Trim() ) {
						strPath	= row["RootPath"].ToString();
						Identity = row["Identity"].ToString();
						// The attribute root becomes <RootPath>\AttMdb<Identity>, for example
						// identity 2005 gives <RootPath>\AttMdb2005, and the table name becomes
						// MAP_VIEW2005.
						m_AttMdbFullPath = Path.Combine(strPath, "AttMdb" + Identity);
						m_MapViewTblName = "MAP_VIEW" + Identity;
						//背景図のIdentityも取得する
						m_MapIdentity =  GetMapIdentity(Identity);
						return;
					}
				}
			}
					
			// Sorting the four-character identities in descending string order puts the largest
			// first, for example "2005" before "2004" and "0052". ItemArray[0] and [1] are
			// RootPath and Identity, in query order.
			DataView dataview = new DataView(mastertbl2005);
			dataview.Sort = "Identity DESC";
			strPath	= dataview[0].Row.ItemArray[0].ToString();
			Identity = dataview[0].Row.ItemArray[1].ToString();

			// 2005年の基礎年度で最新版と判断する
			if( Identity == "2005" || Identity == "2004" )
			{
				// When the top identity is "2005" or "2004", a row with identity "0052" takes
				// precedence if one exists; otherwise the top identity is kept.
				foreach( DataRow row in mastertbl2005.Rows ) {
					if( "0052" == row["Identity"].ToString().Trim() ) {
						strPath	= row["RootPath"].ToString();
						Identity = row["Identity"].ToString();
						m_AttMdbFullPath = Path.Combine(strPath, "AttMdb" + Identity);
						m_MapViewTblName = "MAP_VIEW" + Identity;
						//背景図のIdentityも取得する
						m_MapIdentity =  GetMapIdentity(Identity);
						return;
					}
				}
			}
			// Default path: the highest identity, used when no "0052" row took precedence.
			m_AttMdbFullPath = Path.Combine(strPath, "AttMdb" + Identity);
			m_MapViewTblName = "MAP_VIEW" + Identity;
			//背景図のIdentityも取得する
			m_MapIdentity =  GetMapIdentity(Identity);
		}
		#endregion *** 市区町村IDの取得 ***


		#region *** フラグコードの設定 ***

		/// <summary>路線価図のデータベースの全路線番号を取得する
		/// </summary>
		public void ReadCodeList()
		{
			// Refreshes the flag code lists for every connected client except the background map
			// client.
			foreach(int CityCode in m_MapClients.Keys)
			{
				if (CityCode != MC_MAP_KEY)
				{
					ReadCodeList(CityCode, false);
				}
			}
		}

		/// <summary>路線価図のデータベースの全路線番号を取得する
		/// </summary>
		public void ReadCodeList(int CityCode, bool bSim)
		{
			// The connection string is built from the original city code before the code is
			// replaced by its prefecture code, which from then on serves only as the cache key in
			// m_FlagCodes.
			string strCon = GetConStrULayer(CityCode, bSim);
			OleDbConnection conULayer = new OleDbConnection(strCon);
			CityCode = GetPrefCode(CityCode);

			try
			{
				// This connection is private to the call, not taken from the ULayer pool, and is
				// closed after both lists are read.
				conULayer.Open();
			}
			catch
			{
				conULayer.Dispose();
				throw;
			}
			try
			{
				// コードリスト情報の作成
				ReadRsnList(conULayer, CityCode);		// 路線価図
				ReadHjnList(conULayer, CityCode);		// 評価倍率表
			}
			finally
			{
				conULayer.Close();
				conULayer.Dispose();
			}
		}

		/// <summary>路線価図のデータベースの全路線番号を取得する
		/// </summary>
		/// <param name="conULayer">コネクション</param>
		/// <param name="CityCode">市区町村コード</param>
		public void ReadRsnList(OleDbConnection conULayer, int CityCode)
		{
			// The group element table is GROUP<layer>_EL, for the layer GetLayerNo assigns to
			// route prices.
			int LayerNo = GetLayerNo(DataKind.Rsn, CityCode);

			// The DataSet and its table are created on first use and then reused. Clearing the
			// table before the fill makes a reload replace the old codes rather than append to
			// them.
			DataSet Set = m_FlagCodes[CityCode] as DataSet;
			if( Set == null ) {
				Set = new DataSet();
				m_FlagCodes.Add(CityCode, Set);
			}

			DataTable Table = Set.Tables[NAME_RSN];
			if( Table == null ) {
				Table = new DataTable(NAME_RSN);
				Set.Tables.Add(Table);
			}
			Table.Clear();
			// Only CODE is read, from rows with TYPE=1 and FLGDRAW=1; ReadHjnList does the same
			// with TYPE=8.
			OleDbDataAdapter DataAdapter = new OleDbDataAdapter("SELECT CODE FROM GROUP" + LayerNo.ToString() + "_EL WHERE TYPE=1 AND FLGDRAW=1", conULayer);
			try
			{
				DataAdapter.Fill(Table);
			}
			finally
			{
				DataAdapter.Dispose();
			}
		}


		/// <summary>評価倍率表のレーヤー番号
		/// </summary>
		/// <param name="conULayer">コネクション</param>
		/// <param name="CityCode">市区町村コード</param>
		public void ReadHjnList(OleDbConnection conULayer, int CityCode)
		{
			int LayerNo = GetLayerNo(DataKind.Hjn, CityCode);

			DataSet Set = m_FlagCodes[CityCode] as DataSet;
			if( Set == null ) {
				Set = new DataSet();
				m_FlagCodes.Add(CityCode, Set);
			}
			
			DataTable Table = Set.Tables[NAME_HJN];
			if( Table == null ) {
				Table = new DataTable(NAME_HJN);
				Set.Tables.Add(Table);
			}
			Table.Clear();
			// Same as ReadRsnList, but for the Hjn layer and TYPE=8, filling the "Hjn" table.
			OleDbDataAdapter DataAdapter = new OleDbDataAdapter("SELECT CODE FROM GROUP" + LayerNo.ToString() + "_EL WHERE TYPE=8 AND FLGDRAW=1", conULayer);
			try
			{
				DataAdapter.Fill(Table);
			}
			finally
			{
				DataAdapter.Dispose();
			}
		}


		/// <summary>コードリストのレコードを追加する
		/// </summary>
		/// <param name="LayerNo">レーヤー番号</param>
		/// <param name="LinkNo">追加するコード</param>
		public void AddCodeList(int CityCode, string LinkCode, DataKind Kind)
		{
			// A null link code is ignored. So is a prefecture or kind with no cached table, since
			// the list was never loaded for it.
			if( LinkCode == null )
				return;

			int CityCode2 = 0;
			string LinkCode2 = null;
			int ObjNo = 0;
			UFigureType ObjKind = 0;

			// Only Rsn and Hjn have tables. Other kinds get an empty name, which finds no table,
			// so the method returns.
			string Name = GetCodeListTblName(Kind);
			int PrefCode = GetPrefCode(CityCode);
			DataSet Set = m_FlagCodes[PrefCode] as DataSet;
			if( Set == null ) {
				return;
			}
			DataTable Table = Set.Tables[Name];
			if( Table == null ) {
				return;
			}

			// リンクコードの分解
			CULayCommon.SepLinkCode(LinkCode, ref CityCode2, ref LinkCode2);
			// The link code is split twice: first into a city code and a remainder, then the
			// remainder into a figure type and an object number. Only the object number is stored
			// in CODE.
			CULayCommon.SepLinkCode(LinkCode2, ref ObjKind, ref ObjNo);

			// データ行の作成
			DataRow Row = Table.NewRow();
			// The new row is added in memory only; the ULayer database is not written.
			Row[0] = ObjNo;
			Table.Rows.Add(Row);
		}


		/// <summary>コードリストのレコードを削除する
		/// </summary>
		/// <param name="LayerNo">レーヤー番号</param>
		/// <param name="LinkNo">削除するコード</param>
		public void DelCodeList(int CityCode, string LinkCode, DataKind Kind)
		{
			// Mirrors AddCodeList: the link code is decoded the same way, then every row whose
			// CODE equals the object number is removed.
			if( LinkCode == null )
				return;

			int CityCode2 = 0;
			string LinkCode2 = null;
			int ObjNo = 0;
			UFigureType ObjKind = 0;

			string Name = GetCodeListTblName(Kind);
			int PrefCode = GetPrefCode(CityCode);
			DataSet Set = m_FlagCodes[PrefCode] as DataSet;
			if( Set == null ) {
				return;
			}
			DataTable Table = Set.Tables[Name];
			if( Table == null ) {
				return;
			}

			// リンクコードの分解
			CULayCommon.SepLinkCode(LinkCode, ref CityCode2, ref LinkCode2);
			CULayCommon.SepLinkCode(LinkCode2, ref ObjKind, ref ObjNo);

			// 該当行の削除
			DataRow[] Rows = Table.Select("CODE=" + ObjNo);
			// Select returns an array copy of the matching rows, so removing them inside the loop
			// does not disturb the enumeration.
			foreach( DataRow row in Rows )
				Table.Rows.Remove(row);
		}


		/// <summary>フラグコード参照するか否か</summary>
		/// <param name="LayerNo">レーヤー番号</param>
		/// <param name="LinkNo">リンクコード</param>
		/// <returns>true コード内ある false 無し</returns>
		public bool IsCodeFlg(int CityCode, string LinkCode, DataKind Kind)
		{
			// Returns false when no list is cached for the prefecture or kind. Otherwise it
			// returns true when any CODE row equals the object number decoded from the link code.
			int CityCode2 = 0;
			string LinkCode2 = null;
			int ObjNo = 0;
			UFigureType ObjKind = 0;
			bool Flg = false;

			string Name = GetCodeListTblName(Kind);
			int PrefCode = GetPrefCode(CityCode);
			DataSet Set = m_FlagCodes[PrefCode] as DataSet;
			if( Set == null ) {
				return Flg;
			}
			DataTable Table = Set.Tables[Name];
			if( Table == null ) {
				return Flg;
			}

			// リンクコードの分解
			CULayCommon.SepLinkCode(LinkCode, ref CityCode2, ref LinkCode2);
			CULayCommon.SepLinkCode(LinkCode2, ref ObjKind, ref ObjNo);

			DataRow[] Rows = Table.Select("CODE=" + ObjNo);
			if( Rows.Length > 0 )
				Flg = true;

			return Flg;
		}

		private string GetCodeListTblName(DataKind Type)
		{
			// Maps a data kind to its table name in m_FlagCodes; other kinds get an empty string.
			string name = "";
			switch(Type)
			{
				case DataKind.Rsn:
					name = NAME_RSN;
					break;
				case DataKind.Hjn:
					name = NAME_HJN;
					break;
				default:
					//名称をブランクにする
					break;
			}
			return name;
		}
		#endregion *** フラグコードの設定 ***

		#region *** 地図テキスト表示 ***
		/// <summary>
		/// 地図テキスト表示
		/// </summary>
		/// <param name="Kind">種類</param>
		/// <param name="CityCode">市区町村コード</param>
		/// <param name="LinkCode">リンクコード</param>
		/// <returns>テキスト</returns>
		public string GetDispText(DataKind Kind, int CityCode, string LinkCode)
		{
			// Dispatches to the builder for each kind. Any exception is shown in a message box and
			// null is returned, so the caller receives null rather than an exception.
			string txt = null;
			try {
				switch(Kind)
				{
					case DataKind.Rsn:
						txt = GetRsnText(CityCode, LinkCode);
						break;
					case DataKind.Hjn:
						txt = GetHjnText(CityCode, LinkCode);
						break;
					case DataKind.Tika:
						txt = GetTikaText(CityCode, LinkCode);
						break;
					case DataKind.Szk:
						txt = GetSzkText(CityCode, LinkCode);
						break;
				}
			}
			catch (Exception ex) {
				ShowErrMessage(ex);
			}
			return txt;
		}

		string GetRsnText(int CityCode, string LinkCode)
		{
			string txt			= null;
			string val			= null;
			string key			= null;
			string loadKey		= null;
			string find			= null;
			ArrayList cols		= new ArrayList();
			OleDbConnection con	= null;

			// Route-price texts are cached by link code. A cached text is returned without
			// touching the database, and ClearDispText removes entries after edits.
			key = LinkCode;
			if( m_RsnTexts[key] != null ) {
				return (string)m_RsnTexts[key];
			}

			//表示する選択項目文字列
			string selectSQLInfo = null;

			//同一項目を扱わないように注意
			if( m_bNewRsn )
			{
				// While the flag is set, the new-price column replaces every other column.
				cols.Add("新路線価");
			}
			//通常表示
			else
			{
				// Num returns null (no label text), NumPrice shows number and price, Price shows
				// only the price, and Koumoku shows the columns chosen in the environment
				// settings.
				switch(m_EnvInfo.RsnMode)
				{
					case RsnDispMode.Num:
						return (string)null;
					case RsnDispMode.NumPrice:
						cols.Add("路線番号");
						cols.Add("路線価格");
						break;
					case RsnDispMode.Price:
						cols.Add("路線価格");
						break;
					case RsnDispMode.Koumoku:
						/*
						 * 環境設定が優先されている
						 * */
						cols = m_EnvInfo.RsnKoumoku;
						// An empty column selection means there is nothing to show.
						if( cols.Count < 1 )
							return (string)null;

						//倍率比較時の、上限値、下限値利用状況フィールド
						selectSQLInfo = "路線価格" + " AS ORGPRICE";
						// Koumoku mode also fetches the price under the alias ORGPRICE; the alias
						// is appended to the SELECT list only.
						break;
				}
			}
			// Uses the pooled attribute connection with bSim true, so in simulation the edit
			// city's text comes from the simulation copy.
			con = GetConnection(CityCode, true);
			OleDbCommand Command = con.CreateCommand();
			try {
				// Column names are joined with commas; for example, NumPrice gives SELECT
				// 路線番号,路線価格 FROM M_ROSEN WHERE 路線番号= '<link code>'.
				string SQL = "SELECT ";
				for( int i=0; i<cols.Count; i++ ) {
					SQL += (string)cols[i];
					if( i < cols.Count-1 )
						SQL += ",";
				}
				if( selectSQLInfo != null ) {
					SQL = SQL + "," + selectSQLInfo;
				}
				SQL = SQL + " FROM " + GetTableName(DataKind.Rsn) + " WHERE 路線番号= '" + EscapeSqlText(key) + "'";
				Command.CommandText = SQL;
				OleDbDataReader reader = Command.ExecuteReader();
				try {
					// An unmatched link code still caches and returns an empty string.
					txt = "";
					if( reader.Read() ) {
						for( int i=0; i<cols.Count; i++ ) {
							loadKey = (string)cols[i];
							// Skips any column equal to the alias expression, so the extra
							// ORGPRICE field never reaches the text.
							if( loadKey == selectSQLInfo ) continue;
							val = null;
							// A NULL column contributes a single space, and the separator after it
							// is still added.
							if( reader.IsDBNull(reader.GetOrdinal(loadKey)) ) {
								txt += " ";
							}
							else {
								val = reader[loadKey].ToString();
							}
							if( null != val ) {
								// Price columns are divided by the configured unit, for example
								// 250000 with RsnPrice 1000 shows 250, and the unit name is
								// appended when bRsnTani is set.
								if( IsPriceColumn(DataKind.Rsn, loadKey) ) {
									double val2 = double.Parse(val);
									val2 /= m_EnvInfo.RsnPrice;
									val = val2.ToString();
									if( m_EnvInfo.bRsnTani )
										val += m_EnvInfo.GetKakakuTani(m_EnvInfo.RsnPrice);
								}
								txt += val;
							}
							// Columns are separated by a newline when bRsnDan is set and by "/"
							// otherwise, so NumPrice gives "A12/250", or "A12" and "250" on two
							// lines.
							if( i<cols.Count-1 ) {
								if( m_EnvInfo.bRsnDan ) {
									txt += "\n";
								}
								else {
									txt += "/";
								}
							}
						}
					}
					// The entry is added before the size check, so the cache is cleared as soon as
					// it reaches 3001 entries and rebuilds from the next call.
					m_RsnTexts.Add(key, txt);
					if( m_RsnTexts.Count > 3000 ) {
						m_RsnTexts.Clear();
					}
				}
				finally {
					reader.Close();
				}
			}
			finally {
				if( Command != null )
					Command.Dispose();
			}
			return txt;
		}


		private string GetHjnText(int CityCode, string LinkCode)
		{
			string txt			= null;
			string val			= null;
			string key			= null;
			string loadKey		= null;
			string find			= null;
			ArrayList cols		= new ArrayList();
			OleDbConnection con	= null;

			// Same scheme as GetRsnText, for standard lots: cache by link code, columns by
			// HjnMode, prices scaled by HjnPrice and separators by bHjnDan, through the pooled
			// connection with bSim true.
			key = LinkCode;
			if( m_HjnTexts[key] != null ) {
				return (string)m_HjnTexts[key];
			}
			switch(m_EnvInfo.HjnMode)
			{
				case RsnDispMode.Num:
					return null;
				case RsnDispMode.NumPrice:
					cols.Add("標準宅地番号");
					cols.Add("価格");
					break;
				case RsnDispMode.Price:
					cols.Add("価格");
					break;
				case RsnDispMode.Koumoku:
					cols = m_EnvInfo.HjnKoumoku;
					if( cols.Count < 1 )
						return null;
					break;
			}
			con = GetConnection(CityCode, true);
			OleDbCommand Command = con.CreateCommand();
			try {
				string SQL = "SELECT ";
				for( int i=0; i<cols.Count; i++ ) {
					SQL += (string)cols[i];
					if( i < cols.Count-1 )
						SQL += ",";
				}
				// The link code is matched against 標準宅地番号 in M_HYOJN.
				SQL += " FROM " + GetTableName(DataKind.Hjn) + " WHERE 標準宅地番号= '" + EscapeSqlText(key) + "'";
				Command.CommandText = SQL;
				OleDbDataReader reader = Command.ExecuteReader();
				try {
					txt = "";
					if( reader.Read() ) {
						for( int i=0; i<cols.Count; i++ ) {
							loadKey = (string)cols[i];
							if( reader.IsDBNull(reader.GetOrdinal(loadKey)) ) {
								txt += " ";
							}
							else {
								val = reader[loadKey].ToString();
								// Only the Hjn price columns named by IsPriceColumn are scaled;
								// all other values are shown as stored.
								if( IsPriceColumn(DataKind.Hjn, loadKey) ) {
									double val2 = double.Parse(val);
									val2 /= m_EnvInfo.HjnPrice;
									val = val2.ToString();
									if( m_EnvInfo.bHjnTani )
										val += m_EnvInfo.GetKakakuTani(m_EnvInfo.HjnPrice);

								}
								txt += val;
							}
							if( i<cols.Count-1 ) {
								if( m_EnvInfo.bHjnDan ) {
									txt += "\n";
								}
								else {
									txt += "/";
								}
							}
						}
					}
					// Cleared whole once it holds more than 3000 texts.
					m_HjnTexts.Add(key, txt);
					if( m_HjnTexts.Count > 3000 ) {
						m_HjnTexts.Clear();
					}
				}
				finally {
					reader.Close();
				}
			}
			finally {
				if( Command != null )
					Command.Dispose();
			}
			return txt;
		}


		private string GetTikaText(int CityCode, string LinkCode)
		{
			string txt			= null;
			string val			= null;
			string key			= null;
			string loadKey		= null;
			string find			= null;
			int LayerNo			= 0;
			UFigureType ObjNo	= 0;
			int ObjCode			= 0;
			int LinkNo			= 0;
			ArrayList cols		= new ArrayList();
			OleDbConnection con	= null;

			// The link code carries the layer, the figure type and the object code. Only text
			// figures have a land-price label; any other type returns null.
			CULayCommon.SepLinkCode(LinkCode, ref LayerNo, ref ObjNo, ref ObjCode);
			if( ObjNo != UFigureType.UTEXT ) {
				return null;
			}
			// The cache key combines the client key and the object code, for example "13000-57"
			// for object 57 in city 13101, so equal object codes under different client keys are
			// cached separately.
			key = GetDispTextKey(CityCode, ObjCode);
			if( m_TikaTexts[key] != null ) {
				return (string)m_TikaTexts[key];
			}
			switch(m_EnvInfo.TikaMode)
			{
				case RsnDispMode.Num:
					return null;
				case RsnDispMode.NumPrice:
					cols.Add("標準地番号");
					cols.Add("地価");
					break;
				case RsnDispMode.Price:
					cols.Add("地価");
					break;
				case RsnDispMode.Koumoku:
					cols = m_EnvInfo.TikaKoumoku;
					if( cols.Count < 1 )
						return null;
					break;
			}
			// The first step reads the real ULayer, not the simulation copy, to turn the object
			// code into the LINKCODE of its group element with TYPE=5.
			con = GetUConnection(CityCode, false);
			OleDbCommand cmd = con.CreateCommand();
			try {
				string name = "GROUP" + LayerNo.ToString() + "_EL";
				cmd.CommandText = "SELECT LINKCODE FROM " + name + " WHERE CODE=" + ObjCode.ToString() + " AND TYPE=" + "5";
				object val3 = cmd.ExecuteScalar();
				if( val3 != null ) {
					LinkNo = (int)val3;
				}
				else {
					// With no matching element the label is an empty string, and nothing is
					// cached.
					return "";
				}
			}
			finally {
				if( cmd != null )
					cmd.Dispose();
			}
			// The second step reads the attribute row from the table that GetTikaTableName picks
			// for the layer, using the real database.
			con = GetConnection(CityCode, false);
			string tbname = GetTikaTableName(LayerNo);
			OleDbCommand Command = con.CreateCommand();
			try {
				string SQL = "SELECT ";
				for( int i=0; i<cols.Count; i++ ) {
					SQL += (string)cols[i];
					if( i < cols.Count-1 )
						SQL += ",";
				}
				SQL += " FROM " + tbname + " WHERE LINKCODE=" + LinkNo.ToString();
				Command.CommandText = SQL;
				OleDbDataReader reader = Command.ExecuteReader();
				try {
					txt = "";
					if( reader.Read() ) {
						for( int i=0; i<cols.Count; i++ ) {
							loadKey = (string)cols[i];
							if( reader.IsDBNull(reader.GetOrdinal(loadKey)) ) {
								txt += " ";
							}
							else {
								val = reader[loadKey].ToString();
								if( IsPriceColumn(DataKind.Tika, loadKey) ) {
									// The value is parsed through decimal and converted to double
									// before it is scaled by TikaPrice, like the other kinds.
									double val2 = decimal.ToDouble(decimal.Parse(val));
									val2 /= m_EnvInfo.TikaPrice;
									val = val2.ToString();
									if( m_EnvInfo.bTikaTani )
										val += m_EnvInfo.GetKakakuTani(m_EnvInfo.TikaPrice);
								}
								txt += val;
							}
							if( i<cols.Count-1 ) {
								if( m_EnvInfo.bTikaDan ) {
									txt += "\n";
								}
								else {
									txt += "/";
								}
							}
						}
					}
					// Cached under the composite key and cleared whole above 3000 entries.
					m_TikaTexts.Add(key, txt);
					if( m_TikaTexts.Count > 3000 ) {
						m_TikaTexts.Clear();
					}
				}
				finally {
					reader.Close();
				}
			}
			finally {
				if( Command != null )
					Command.Dispose();
			}
			return txt;
		}
		
		
		private string GetSzkText(int CityCode, string LinkCode)
		{
			string txt			= null;
			string key			= null;
			string loadKey		= null;
			string find			= null;
			int LayerNo			= 0;
			UFigureType ObjNo	= 0;
			int ObjCode			= 0;
			int LinkNo			= 0;
			ArrayList cols		= new ArrayList();
			OleDbConnection con	= null;

			// Inheritance-tax route labels follow GetTikaText: only text figures, cached by client
			// key and object code.
			CULayCommon.SepLinkCode(LinkCode, ref LayerNo, ref ObjNo, ref ObjCode);
			if( ObjNo != UFigureType.UTEXT ) {
				return null;
			}
			key = GetDispTextKey(CityCode, ObjCode);
			if( m_SzkTexts[key] != null ) {
				return (string)m_SzkTexts[key];
			}
			// Num shows LINKNO, NumPrice adds ROSEN_K and SHAKUCHI, and Price returns null.
			switch(m_EnvInfo.SzkMode)
			{
				case RsnDispMode.Num:
					cols.Add("LINKNO");
					break;
				case RsnDispMode.NumPrice:
					cols.Add("LINKNO");
					cols.Add("ROSEN_K");
					cols.Add("SHAKUCHI");
					break;
				case RsnDispMode.Price:
					return null;
			}
			// The ULayer lookup here is simulation-aware, while the attribute query below uses the
			// real database.
			con = GetUConnection(CityCode, true);
			OleDbCommand cmd = con.CreateCommand();
			try {
				string name = "GROUP" + LayerNo.ToString() + "_EL";
				cmd.CommandText = "SELECT LINKCODE FROM " + name + " WHERE CODE=" + ObjCode.ToString() + " AND TYPE=" + "5";
				object val3 = cmd.ExecuteScalar();
				if( val3 != null ) {
					LinkNo = (int)val3;
				}
				else {
					return "";
				}
			}
			finally {
				if( cmd != null )
					cmd.Dispose();
			}
			con = GetConnection(CityCode);
			string tbname = GetTikaTableName(LayerNo);
			OleDbCommand Command = con.CreateCommand();
			try {
				string SQL = "SELECT ";
				for( int i=0; i<cols.Count; i++ ) {
					SQL += (string)cols[i];
					if( i < cols.Count-1 )
						SQL += ",";
				}
				// Rows are read from M_SOUZOKU by LINKCODE.
				SQL += " FROM M_SOUZOKU WHERE LINKCODE=" + LinkNo.ToString();
				Command.CommandText = SQL;
				OleDbDataReader reader = Command.ExecuteReader();
				try {
					txt = "";
					if( reader.Read() ) {
						for( int i=0; i<cols.Count; i++ ) {
							loadKey = (string)cols[i];
							if( reader.IsDBNull(reader.GetOrdinal(loadKey)) ) {
								txt += " ";
							}
							else {
								if( loadKey == "ROSEN_K" ) {
									int tempint = Convert.ToInt32(reader[loadKey]);
									// ROSEN_K is shown in thousands using integer division, for
									// example 152500 gives 152.
									tempint /= 1000;
									loadKey = tempint.ToString();
								}
								else {
									loadKey = reader[loadKey].ToString();
								}
								txt += loadKey;
							}
							// No separator follows ROSEN_K, so NumPrice with LINKNO 12, ROSEN_K
							// 150000 and SHAKUCHI C gives "12/150C", or "12" and "150C" on two
							// lines with bSzkDan.
							if( i<cols.Count-1 && (string)cols[i] != "ROSEN_K" ) {
								if( m_EnvInfo.bSzkDan ) {
									txt += "\n";
								}
								else {
									txt += "/";
								}
							}
						}
					}
					// Cleared whole above 3000 entries.
					m_SzkTexts.Add(key, txt);
					if( m_SzkTexts.Count > 3000 ) {
						m_SzkTexts.Clear();
					}
				}
				finally {
					reader.Close();
				}
			}
			finally {
				if( Command != null )
					Command.Dispose();
			}
			return txt;
		}


		public void ClearDispText()
		{
			// Empties all four caches; callers use this when data, settings or the active database
			// change.
			m_RsnTexts.Clear();
			m_HjnTexts.Clear();
			m_TikaTexts.Clear();
			m_SzkTexts.Clear();
		}


		public void ClearDispText(int CityCode, DataKind Kind, string strNum)
		{
			string key = null;
			IDictionary dic = null;
			// Removes one cached text. For Tika and Szk the key must be in the composite
			// GetDispTextKey form; for Rsn and Hjn it is the link code. Unknown kinds and missing
			// keys do nothing.
			key = strNum;
			switch(Kind)
			{
				case DataKind.Rsn:
					dic = m_RsnTexts;
					break;
				case DataKind.Hjn:
					dic = m_HjnTexts;
					break;
				case DataKind.Tika:
					dic = m_TikaTexts;
					break;
				case DataKind.Szk:
					dic = m_SzkTexts;
					break;
			}
			if( dic != null && dic[key] != null ) {
				dic.Remove(key);
			}
		}

		#endregion *** 地図テキスト表示 ***

		/// <summary>列名が価格と関連するか否か</summary>
		/// <param name="Kind">種類</param>
		/// <param name="strCol">列名</param>
		private bool IsPriceColumn(DataKind Kind, string strCol)
		{
			// Decides which columns are divided by the price unit. Tika has only 地価, and Szk and
			// all other kinds have none.
			bool flg = false;
			switch(Kind)
			{
				case DataKind.Rsn:
					switch(strCol)
					{
						case "路線価格":
						case "時点修正1価格":
						case "時点修正2価格":
						case "時点修正3価格":
						case "新路線価":
							flg = true;
							break;
					}
					break;
				case DataKind.Hjn:
					switch(strCol)
					{
						case "価格":
						case "時点修正1価格":
						case "時点修正2価格":
						case "時点修正3価格":
							flg = true;
							break;
					}
					break;
				case DataKind.Tika:
					switch(strCol)
					{
						case "地価":
							flg = true;
							break;
					}
					break;
			}
			return flg;
		}


		string GetDispTextKey(int CityCode, int nCode)
		{
			// Example: city 13101 outside simulation gives "13000-57" for object 57, while the
			// edit city in simulation gives "2-57".
			return GetMapClientKey(CityCode, true).ToString() + "-" + nCode.ToString();
		}

		/// <summary>時点修正価格計算</summary>
		/// <param name="row">路線価行</param>
		/// <returns>時点修正価格行</returns>
		public DataRow CalcJiten(DataRow row)
		{
			JitenRow jitenrow;
			// A JitenRow first applies its own fraction handling before the modified prices are
			// recomputed.
			if(row is JitenRow)
			{
				jitenrow = row as JitenRow;
				jitenrow.ApplyFraction();
			}

			// 999.999 marks a rate that is NULL or empty; the matching modified price is then left
			// as it is.
			double KJ1 = 0.0;
			double KJ2 = 0.0;
			double KJ3 = 0.0;
			
			try
			{
				if( !row.IsNull("時点修正率1") ) {
					if( row["時点修正率1"].ToString() == "" ) {
						KJ1 = 999.999;
					}
					else {
						KJ1 = Convert.ToDouble(row["時点修正率1"]);
					}
				}
				else {
					KJ1 = 999.999;
				}
				if ( !row.IsNull("時点修正率2")) {
					if( row["時点修正率2"].ToString() == "" ) {
						KJ2 = 999.999;
					}
					else {
						KJ2 = Convert.ToDouble(row["時点修正率2"]);
					}
				}
				else {
					KJ2 = 999.999;
				}
				if ( !row.IsNull("時点修正率3")) {
					if( row["時点修正率3"].ToString() == "" ) {
						KJ3 = 999.999;
					}
					else {
						KJ3 = Convert.ToDouble(row["時点修正率3"]);
					}
				}
				else {
					KJ3 = 999.999;
				}
			}
			catch (Exception e)
			{
				// A rate that cannot be converted shows an error; rates not yet read by then keep
				// 0.0.
				ShowErrMessage(e);
			}


			if ( !row.IsNull("路線価格"))
			{
				// 路線価格 is cast to int, so the column must hold an integer. Example: price 100000
				// and rate 0.95 with thousand-unit rounding off give ApplyFraction(95000) = 95000.
				int price = (int)row["路線価格"];
				if (KJ1 != 999.999) {
					row["時点修正1価格"] = (int)ApplyFraction(price * KJ1);
				}
				if (KJ2 != 999.999) {
					row["時点修正2価格"] = (int)ApplyFraction(price * KJ2);
				}
				if (KJ3 != 999.999) {
					row["時点修正3価格"] = (int)ApplyFraction(price * KJ3);
				}
			}
			return row;
		}

		/// <summary>分数端数計算</summary>
		/// <param name="row">路線価行</param>
		/// <returns>時点修正価格行</returns>
		/// <remarks>分数端数指定を設定の上、端数処理方法，整理度数から値段を計算する
		///時点修正価格２と時点修正価格３の値段が999.999の場合、該当フィールドには何も記入しない。</remarks>
		public double ApplyFraction(double ApplyedValue)
		{
			// Divides by the unit chosen in EFraction (100, 1000 or 10000), rounds to a whole
			// number with the configured method and multiplies back. Example with F1000 and
			// rounding off: 123456.7 / 1000 = 123.4567, which rounds to 123, giving 123000.
			double FractionValue =0;
			int Fraction=0;
			switch( m_EnvInfo.Fraction )
			{
				case Factor.EFraction.F100:
					Fraction =100;
					break;
				case Factor.EFraction.F1000:
					Fraction=1000;
					break;
				case Factor.EFraction.F10000:
					Fraction=10000;
					break;
			}
			// A value smaller than one unit takes the unit itself as the quotient before rounding.
			if( ApplyedValue/Fraction <1) {
				FractionValue = Fraction;
			}else {
				FractionValue = ApplyedValue/Fraction;
			}
			// Num is 0, so RoundProc rounds to whole units.
			FractionValue = RoundProc(FractionValue,m_EnvInfo.Format,0);
			FractionValue *=Fraction;
			return FractionValue;
		}

		/// <summary>
		/// 端数処理方法	　・切り捨て
		///	　				・切り上げ
		///	　				・四捨五入
		/// </summary>
		/// <param name="RoundedValue">分数端数指定で処理する値</param>
		/// <param name="format">割合</param>
		/// <param name="Num">整理度数</param>
		/// <returns>計算された値</returns>
		private double RoundProc(double RoundedValue,EFractionFormat format,int Num)
		{
			double FracValue =RoundedValue;
			// Formats other than the three listed return the value unrounded.
			switch(format)
			{
				case Factor.EFractionFormat.RoundOff:
					FracValue = RoundOff(FracValue,Num);
					break;
				case Factor.EFractionFormat.RoundUp:
					FracValue =RoundUp(FracValue,Num);
					break;
				case Factor.EFractionFormat.RoundDown:
					FracValue = RoundDown(FracValue,Num);
					break;
			}
			return FracValue;
		}

		/// <summary>
		/// 割合処理 - 四捨五入
		/// </summary>
		/// <param name="RoundedValue">分数端数指定で処理する値</param>
		/// <param name="num">整理度数</param>
		/// <returns>計算された値</returns>
		private double RoundOff(double RoundedValue,int num)
		{
			//公式：round({x}*10^{n},0) 次に10^{n}で割る
			double m = Math.Pow(10.0,(double)num);
			// Adds 0.5 and floors, so 2.5 gives 3 and -2.5 gives -2; halves always go toward
			// positive infinity.
			double FTValue = (Math.Floor((RoundedValue* m) + 0.5))/m;
			return FTValue;
		}

		/// <summary>
		/// 割合処理 - 切り上げ
		/// </summary>
		/// <param name="RoundedValue">分数端数指定で処理する値</param>
		/// <param name="num">整理度数</param>
		/// <returns>計算された値</returns>
		private double RoundUp(double RoundedValue,int num)
		{
			//公式：{x}を10^{n}倍して切り上げて、10^{n}で割る
			double m = Math.Pow(10.0,(double)num);
			double FTValue = RoundedValue;
			// Takes the ceiling after scaling by 10^num; with num 0, 123.01 gives 124.
			FTValue = Math.Ceiling(FTValue*m)/m;
			return FTValue;
		}

		/// <summary>
		/// 割合処理 - 切り捨て
		/// </summary>
		/// <param name="RoundedValue">分数端数指定で処理する値</param>
		/// <param name="num">整理度数</param>
		/// <returns>計算された値</returns>
		private double RoundDown(double RoundedValue,int num)
		{
			//公式：floor({x}*10^{n}) 次に10^{n}で割る
			double m = Math.Pow(10.0,num);
			double FTValue = RoundedValue;
			// Takes the floor after scaling; with num 0, 123.99 gives 123 and -1.5 gives -2.
			FTValue = (Math.Floor(RoundedValue*m))/m;
			return FTValue;
		}



		/// <summary>レーヤー番号の取得
		/// </summary>
		/// <param name="Kind">種類</param>
		public int GetLayerNo(DataKind Kind, int CityCode)
		{
			// Maps a data kind to its ULayer layer number from CFigureID.ELayer; kinds not listed
			// give 0.
			int LayerNo = 0;
			switch(Kind)
			{
				case DataKind.Map:
					LayerNo = (int)CFigureID.ELayer.通常地図図形;
					break;
				case DataKind.Rsn:
					LayerNo = (int)CFigureID.ELayer.路線価図図形;
					break;
				case DataKind.Hjn:
					LayerNo = (int)CFigureID.ELayer.評価倍率表図形;
					break;
				case DataKind.Rij:
					LayerNo = (int)CFigureID.ELayer.類似地域等図形;
					break;
				case DataKind.Tika:
					LayerNo = (int)CFigureID.ELayer.地価調査図形;
					break;
				case DataKind.Kouji:
					LayerNo = (int)CFigureID.ELayer.公示地価図形;
					break;
				case DataKind.Szk:
					LayerNo = (int)CFigureID.ELayer.相続税路線価図形;
					break;
				case DataKind.Bairitu:
					LayerNo = (int)CFigureID.ELayer.マンション倍率図形;
					break;
				case DataKind.UserFigure:
					LayerNo = (int)CFigureID.ELayer.任意編集図面図形;
					break;
			}
			return LayerNo;
		}

		public DataKind GetDataKind(int LayerNo, int CityCode)
		{
			// Reverse of GetLayerNo. The three land-survey layers and the public land-price layer
			// all give Tika, and an unknown layer defaults to Rsn.
			DataKind Kind = DataKind.Rsn;
			switch(LayerNo)
			{
				case (int)CFigureID.ELayer.通常地図図形:
					Kind = DataKind.Map;
					break;
				case (int)CFigureID.ELayer.路線価図図形:
					Kind = DataKind.Rsn;
					break;
				case (int)CFigureID.ELayer.評価倍率表図形:
					Kind = DataKind.Hjn;
					break;
				case (int)CFigureID.ELayer.類似地域等図形:
					Kind = DataKind.Rij;
					break;
				case (int)CFigureID.ELayer.地価調査図形:
				case (int)CFigureID.ELayer.地価調査図形２:
				case (int)CFigureID.ELayer.地価調査図形３:
				case (int)CFigureID.ELayer.公示地価図形:
					Kind = DataKind.Tika;
					break;
				case (int)CFigureID.ELayer.相続税路線価図形:
					Kind = DataKind.Szk;
					break;
				case (int)CFigureID.ELayer.マンション倍率図形:
					Kind = DataKind.Bairitu;
					break;
			}
			return Kind;
		}
		#endregion


		#region *** 各環境設定 ***
		/// <summary>環境設定をする関数＞</summary>
		public void SetEnvironment()
		{
			MapCtrl ctrl = MapCtrl1;
			// 背景地図レイヤの表示可否
			ctrl.SetDrawMapLayer(MapNoMode.Common, 82, m_EnvInfo.bDispBuilding);
			// Layer visibility of the common background map follows the environment flags; layers
			// 98 and 99 share bDispTimei.
			ctrl.SetDrawMapLayer(MapNoMode.Common, 98, m_EnvInfo.bDispTimei);
			ctrl.SetDrawMapLayer(MapNoMode.Common, 99, m_EnvInfo.bDispTimei);
			// 背景地図表示可否
			ctrl.SetDrawMap(MapNoMode.Common, m_EnvInfo.bDispTown);
			ctrl.SetDrawMap(MapNoMode.Research, m_EnvInfo.bDisp25000);

			// Label texts depend on the environment settings, so all caches are dropped.
			ClearDispText();
		}


		public void SetMapColorLight()
		{
			// Dims the four background map modes in turn.
			SetMapColorLight(MapNoMode.Common);
			SetMapColorLight(MapNoMode.Note);
			SetMapColorLight(MapNoMode.Research);
			SetMapColorLight(MapNoMode.Sousan);
		}

		public void SetMapColorLight(MapNoMode MapNo)
		{
			MapCtrl ctrl = MapCtrl1;
			// Works on the attribute info of the current template; a mode without one is skipped.
			CMapAttrInfo attr = ctrl.GetMapAttrInfo(ctrl.TemplateID, MapNo);
			if( attr == null ) {
				return;
			}
			// The original attributes are copied only the first time, so repeated dimming keeps
			// the undimmed copy that SetMapColorOriginal restores.
			if( m_MapAttrs[MapNo] == null ) {
				m_MapAttrs.Add(attr.GetNewObject());
			}
			
			foreach(CPolyAttrInfo Info in attr.PolyAttrInfos.Values)
			{
				Info.FillColor = m_ColorLight;
				Info.BorderColor = m_ColorLight;
				// Polygons also become 50 percent translucent.
				Info.FillStyle = FillStyleEnum.Translucent50;
			}

			foreach(CLineAttrInfo Info in attr.LineAttrInfos.Values)
			{
				Info.BorderColor = m_ColorLight;
			}


			foreach(CSymbAttrInfo Info in attr.SymbAttrInfos.Values)
			{
				Info.BorderColor = m_ColorLight;
			}

			foreach(CTextAttrInfo Info in attr.TextAttrInfos.Values) {
				Info.ForeColor = m_ColorLight;
			}

			// The modified attributes must be written back to the control to take effect.
			ctrl.SetMapAttrInfo(ctrl.TemplateID, attr);
		}
		
		public void SetMapColorOriginal()
		{
			// Nothing was dimmed, so there is nothing to restore.
			if( m_MapAttrs.Count < 1 ) {
				return;
			}
			SetMapColorOriginal(MapNoMode.Common);
			SetMapColorOriginal(MapNoMode.Note);
			SetMapColorOriginal(MapNoMode.Research);
			SetMapColorOriginal(MapNoMode.Sousan);
		}

		public void SetMapColorOriginal(MapNoMode MapNo)
		{
			CMapAttrInfo attr = m_MapAttrs[MapNo];
			MapCtrl ctrl = MapCtrl1;
			if( attr != null ) {
				ctrl.SetMapAttrInfo(ctrl.TemplateID, attr);
				// The saved copy is dropped after restoring, so the next SetMapColorLight saves a
				// fresh one.
				m_MapAttrs.Remove(MapNo);
			}
		}

		/// <summary>
		/// 市街図ツールの地図の表示変更
		/// </summary>
		public void SetMapAttrInfo()
		{
			// The minimum draw sizes of common layers 82 and 83 and of the whole common map come
			// from MapScaleToZoomSize(5000), and the maximum is then set to 2000.
			MapCtrl1.SetDrawMapLayerMin(MapNoMode.Common, 82, MapCtrl1.MapScaleToZoomSize(5000));
			MapCtrl1.SetDrawMapLayerMin(MapNoMode.Common, 83, MapCtrl1.MapScaleToZoomSize(5000));
			MapCtrl1.SetDrawMapMin(MapNoMode.Common, MapCtrl1.MapScaleToZoomSize(5000));

			MapCtrl1.SetDrawMapMax(MapNoMode.Common, 2000);
			CMapAttrInfo mapattr = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID, MapNoMode.Common);
			if( mapattr != null ) {
				foreach( CLineAttrInfo attrinfo in mapattr.LineAttrInfos.Values ) {
					// Any element whose VisibleMax is 10 or more is capped at 20; smaller limits
					// stay as they are.
					if( attrinfo.VisibleMax >= 10 ) {
						attrinfo.VisibleMax = 20;
					}
				}
				foreach( CPolyAttrInfo attrinfo in mapattr.PolyAttrInfos.Values ) {
					if( attrinfo.VisibleMax >= 10 ) {
						attrinfo.VisibleMax = 20;
					}
				}
				foreach( CTextAttrInfo attrinfo in mapattr.TextAttrInfos.Values ) {
					if( attrinfo.VisibleMax >= 10 ) {
						attrinfo.VisibleMax = 20;
					}
				}
				foreach( CSymbAttrInfo attrinfo in mapattr.SymbAttrInfos.Values ) {
					if( attrinfo.VisibleMax >= 10 ) {
						attrinfo.VisibleMax = 20;
					}
				}
				MapCtrl1.SetMapAttrInfo(MapCtrl1.TemplateID, mapattr);
			}
			// Then adjusts the research-map limits for the edit city.
			SetArea2Zoom();
		}
		#endregion *** 各環境設定 ***


		#region *** 地図状態記録 ***
		public bool MapStateUndo()
		{
			bool flg = false;
			// Steps back one saved position. With nothing to undo it returns false and leaves the
			// map alone.
			if( m_MapStateUndo.UnDoCount > 0 ) {
				object[] mslog = m_MapStateUndo.UnDo(1);
				if( mslog != null ) {
					CMapState ms = mslog[0] as CMapState;
					if( ms != null ) {
						// The flag stays true only while the jump and the zoom run.
						m_bMapSteteUndo = true;
						MapCtrl1.JumpXY(ms.CenterXY.X, ms.CenterXY.Y);
						MapCtrl1.ZoomSize = ms.ZoomSize;
						m_bMapSteteUndo = false;
						flg = true;
					}
				}
			}
			return flg;
		}

		public void SaveMapState()
		{
			// Captures the current centre and zoom size.
			CMapState ms = new CMapState();
			IVertex iv = MapCtrl1.GetCenterXY();
			ms.CenterXY.X = iv.X;
			ms.CenterXY.Y = iv.Y;
			ms.ZoomSize = MapCtrl1.ZoomSize;
			if( m_MapStateUndo.UnDoCount > 0 ) {
				CMapState pre = m_MapStateUndo.CurrentItem as CMapState;
				// Uses the overloaded == of CMapState, which compares centre and zoom, so an
				// unchanged view is not pushed twice in a row.
				if( ms == pre ) {
					return;
				}
			}
			m_MapStateUndo.AddItem(ms);
		}

		public void ClearMapState()
		{
			// Drops every saved position.
			m_MapStateUndo.Clear();
		}

		/// <summary>
		/// Snapshot of a map position, holding centre coordinates and zoom size and compared by
		/// value.
		/// </summary>
		class CMapState
		{
			CIVertex m_CenterXY;
			double   m_ZoomSize;
			public CMapState()
			{
				m_CenterXY = new CIVertex();
			}
			public CIVertex CenterXY
			{
				get{ return m_CenterXY; }
			}
			public double ZoomSize
			{
				get{ return m_ZoomSize; }
				set{ m_ZoomSize = value; }
			}
			/// <summary>
			/// Two states are equal when their types match and X, Y and zoom size are all equal;
			/// floating-point zoom values must match exactly.
			/// </summary>
			public override bool Equals(object o)
			{
				if( o == null || this.GetType() != o.GetType() )
				{
					return false;
				}

				if( m_CenterXY.X != ((CMapState)o).m_CenterXY.X )
				{
					return false;
				}

				if( m_CenterXY.Y != ((CMapState)o).m_CenterXY.Y )
				{
					return false;
				}

				if( m_ZoomSize != ((CMapState)o).m_ZoomSize )
				{
					return false;
				}

				return true;
			}
			public override int GetHashCode()
			{
				// Hash derived from the string form of the object.
				return ToString().GetHashCode();
			}

			public static bool operator == (CMapState ms1, CMapState ms2)
			{
				// Nulls are checked through object casts so this operator does not call itself;
				// two nulls compare equal.
				if( (object)ms1 == null ) return ((object)ms2 == null);
				if( (object)ms2 == null ) return false;
				return ms1.Equals(ms2);
			}
		 
			public static bool operator != (CMapState ms1, CMapState ms2)
			{
				return !(ms1 == ms2);
			}
 		}
		#endregion *** 地図状態記録 ***


		#region *** シミュレーション ***
		/// <summary>
		/// Stores the static flag, then updates the main-form menu and, if it is open, the
		/// edit-menu style; MainForm must be set.
		/// </summary>
		public void SetSimMode(bool bSim)
		{
			m_bSimMode = bSim;
			MainForm.SetMenuSimMode(bSim);
			if( m_frmMenuEdit != null ) {
				m_frmMenuEdit.SetStyle(bSim);
			}
		}

		/// <summary>
		/// 実験用ＤＢ／ファイルを作成
		/// 実空間からそれぞれコピーして作る
		/// </summary>
		public void MakeSimDB()
		{
			// Builds a fresh simulation set for the edit city. It copies the empty templates into
			// the Sim folder, fills the attribute copy, then the ULayer copy, then builds its map
			// cache.
			string simdb = GetSimDBPath();
			string attrdb = GetMDBPath(m_EditCityCode);
			string simulayer = GetSimULayerPath();
			string ulayerdb = GetULayerPath(m_EditCityCode);
			string simpath = GetSimDir();
			string simempty = GetSimEmptyDBPath();
			string simulayerempty = GetSimULayerEmptyPath();

			// If any source or template is missing, the method returns quietly and no files are
			// changed.
			if( !File.Exists(attrdb) || !File.Exists(ulayerdb)
				|| !File.Exists(simempty) || !File.Exists(simulayerempty) ) {
				return;
			}

			if( !Directory.Exists(simpath) ) {
				Directory.CreateDirectory(simpath);
			}

			// Earlier simulation files are overwritten, so an unsaved simulation is lost.
			File.Copy(simempty, simdb, true);
			File.Copy(simulayerempty, simulayer, true);

			// Order matters: MakeSimDBULayer reads the attribute rows just copied to decide which
			// groups to bring over.
			MakeSimDBAttr();
			MakeSimDBULayer();
			// The cache is built from the new simulation ULayer into its MapTemp folder.
			MakeULayerCache(simulayer);
		}

		private void MakeSimDBAttr()
		{
			string simdb = GetSimDBPath();
			string attrdb = GetMDBPath(m_EditCityCode);
			OleDbConnection connection = null;
			string strConnection = null;

			// Works on its own connection to the simulation database; if opening fails, it
			// disposes the connection and rethrows.
			strConnection = MDB_PROVIDER + simdb;
			connection = new OleDbConnection(strConnection);
			try
			{
				connection.Open();
			}
			catch
			{
				connection.Dispose();
				throw;
			}
			OleDbCommand command = connection.CreateCommand();

			try
			{
				// After the rows are copied, the edit city code is written to S_市区町村;
				// GetSimCityCode reads it back when a saved simulation is reflected.
				InsertAttrDB(command, attrdb);
				command.CommandText = "INSERT INTO S_市区町村 VALUES('" + m_EditCityCode.ToString("00000") + "')";
				command.ExecuteNonQuery();
			}
			finally
			{
				command.Dispose();
				connection.Close();
				connection.Dispose();
			}
		}


		private void DeleteAttrDB(OleDbCommand cmd, int CityCode)
		{
			string tblname = null;
			// The schema is read before any table is dropped, so the loop below sees the table
			// list as it was before the deletes.
			DataTable schema = GetSchemaTable(cmd.Connection);
			// Route, standard-lot and similar-area rows are deleted only for this city; the factor
			// and R_ tables below are emptied entirely.
			cmd.CommandText = "DELETE * FROM " + GetTableName(DataKind.Rsn) + " WHERE CODE='" + CityCode.ToString("00000") + "'" ;
			cmd.ExecuteNonQuery();
			cmd.CommandText = "DELETE * FROM " + GetTableName(DataKind.Hjn) + " WHERE CODE='" + CityCode.ToString("00000") + "'" ;
			cmd.ExecuteNonQuery();
			cmd.CommandText = "DELETE * FROM " + GetTableName(DataKind.Rij) + " WHERE CODE='" + CityCode.ToString("00000") + "'" ;
			cmd.ExecuteNonQuery();

			DeleteTbl(cmd, "M_要因");
			DeleteTbl(cmd, "M_要因コード");
			DeleteTbl(cmd, "M_要因計算");
			DeleteTbl(cmd, "M_要因数値");
			DeleteTbl(cmd, "M_直接格差率");
			// Tables whose fourth and fifth characters are 要因, or whose name from the fourth
			// character on is 直接格差率, are dropped so InsertAttrDB can recreate them with SELECT
			// INTO. The M_ tables have 要因 at the third position, so they are only emptied.
			foreach(DataRow row in schema.Rows) {
				tblname = (string)row["TABLE_NAME"];
				if( tblname.Length >= 5 && tblname.Substring(3,2) == "要因" ) {
					DropTbl(cmd, tblname);
				}
				if( tblname.Length >= 8 && tblname.Substring(3) == "直接格差率" )
				{
					DropTbl(cmd, tblname);
				}
			}
			DeleteTbl(cmd, "R_GAIRO");
			DeleteTbl(cmd, "R_KIJUNN");
			DeleteTbl(cmd, "R_ROSENYOUTO");
			DeleteTbl(cmd, "R_SHAKUCHI");
			DeleteTbl(cmd, "R_SYUUSEIRITU");
			DeleteTbl(cmd, "R_YOUTO");
			DeleteTbl(cmd, "R_ZEIMUSYO");

			DeleteTbl(cmd, "R_要因条件区分");
		}


		private void DeleteTbl(OleDbCommand cmd, string strTbl)
		{
			// Jet's DELETE * syntax removes all rows of the table.
			cmd.CommandText = "DELETE * FROM " + strTbl;
			cmd.ExecuteNonQuery();
		}


		private void DropTbl(OleDbCommand cmd, string strTbl)
		{
			// Used for tables that are recreated rather than refilled.
			cmd.CommandText = "DROP TABLE " + strTbl;
			cmd.ExecuteNonQuery();
		}


		private void InsertAttrDB(OleDbCommand cmd, string sFromDB)
		{
			string tblname = null;
			// Jet's [;DATABASE=path] prefix lets one statement read tables of another file through
			// the current connection.
			string strFromDB = "[;DATABASE=" + sFromDB + "]";
			// The table list comes from the source file, so pattern-matched factor tables that
			// exist there are created in the target.
			DataTable schema = GetSchemaTable(sFromDB);
			// The main tables are filtered by the edit city code in five-digit form.
			cmd.CommandText = "INSERT INTO " + GetTableName(DataKind.Rsn) + " SELECT * FROM " + strFromDB + ".[" + GetTableName(DataKind.Rsn) + "]" + " WHERE CODE='" + m_EditCityCode.ToString("00000") + "'" ;
			cmd.ExecuteNonQuery();
			cmd.CommandText = "INSERT INTO " + GetTableName(DataKind.Hjn) + " SELECT * FROM " + strFromDB + ".[" + GetTableName(DataKind.Hjn) + "]" + " WHERE CODE='" + m_EditCityCode.ToString("00000") + "'" ;
			cmd.ExecuteNonQuery();
			cmd.CommandText = "INSERT INTO " + GetTableName(DataKind.Rij) + " SELECT * FROM " + strFromDB + ".[" + GetTableName(DataKind.Rij) + "]" + " WHERE CODE='" + m_EditCityCode.ToString("00000") + "'" ;
			cmd.ExecuteNonQuery();

			// Factor and code tables are copied whole.
			InsertTbl(cmd, "M_要因", sFromDB);
			InsertTbl(cmd, "M_要因コード", sFromDB);
			InsertTbl(cmd, "M_要因計算", sFromDB);
			InsertTbl(cmd, "M_要因数値", sFromDB);
			InsertTbl(cmd, "M_直接格差率", sFromDB);
			foreach(DataRow row in schema.Rows) {
				tblname = (string)row["TABLE_NAME"];
				if( tblname.Length >= 5 && tblname.Substring(3,2) == "要因" ) {
					// SELECT INTO creates the table, so it must not already exist in the target;
					// before a reflect, DeleteAttrDB drops such tables.
					cmd.CommandText = "SELECT * INTO " + tblname + " FROM " + strFromDB + ".[" + tblname + "]";
					cmd.ExecuteNonQuery();
				}
				if( tblname.Length >= 8 && tblname.Substring(3) == "直接格差率" )
				{
					cmd.CommandText = "SELECT * INTO " + tblname + " FROM " + strFromDB + ".[" + tblname + "]";
					cmd.ExecuteNonQuery();
				}
			}
			// Reference tables are copied whole.
			InsertTbl(cmd, "R_GAIRO", sFromDB);
			InsertTbl(cmd, "R_KIJUNN", sFromDB);
			InsertTbl(cmd, "R_ROSENYOUTO", sFromDB);
			InsertTbl(cmd, "R_SHAKUCHI", sFromDB);
			InsertTbl(cmd, "R_SYUUSEIRITU", sFromDB);
			InsertTbl(cmd, "R_YOUTO", sFromDB);
			InsertTbl(cmd, "R_ZEIMUSYO", sFromDB);

			InsertTbl(cmd, "R_要因条件区分", sFromDB);
		}


		private void InsertTbl(OleDbCommand cmd, string strTbl, string sFromDB)
		{
			string strFromDB = "[;DATABASE=" + sFromDB + "]";
			// Appends every row of the table with the same name in the source file.
			cmd.CommandText = "INSERT INTO " + strTbl + " SELECT * FROM " + strFromDB + ".[" + strTbl + "]";
			cmd.ExecuteNonQuery();
		}


		/// <summary>
		/// 実験用ディジタルマップ作成
		/// </summary>
		private void MakeSimDBULayer()
		{
			// Copies the edit city's ULayer figures into the simulation ULayer for the route,
			// standard-lot and similar-area layers, each with its points, _DLC value, texts and
			// groups.
			string simulayer = GetSimULayerPath();
			string ulayer = GetULayerPath(m_EditCityCode);
			string ulayers = "[;DATABASE=" + ulayer + "]";
			string simdb = GetSimDBPath();
			string simdbs = "[;DATABASE=" + simdb + "]";

			int LayerNo = 0;
			string UFigureTable = null;
			string DLCTable = null;

			OleDbConnection conSimUlayer = null;
			string strSim = null;

			strSim = MDB_PROVIDER + simulayer;
			conSimUlayer = new OleDbConnection(strSim);
			try
			{
				conSimUlayer.Open();
			}
			catch
			{
				conSimUlayer.Dispose();
				throw;
			}
			OleDbCommand cmdSim = conSimUlayer.CreateCommand();
			
			try {
				// ライン属性
				LayerNo = GetLayerNo(DataKind.Rsn, m_EditCityCode);
				// Line figures of the route layer whose FLGDRAW equals the edit city code.
				UFigureTable = "LINE" + LayerNo.ToString();
				cmdSim.CommandText = "INSERT INTO " + UFigureTable + " SELECT * FROM " + ulayers + ".[" + UFigureTable + "]" + " WHERE FLGDRAW=" + m_EditCityCode.ToString();
				cmdSim.ExecuteNonQuery();
				DLCTable = "LINE" + LayerNo.ToString() + "_PT";
				// Points are copied only for this city's lines, matched by the line's LINKCODE to
				// the point table's CODE.
				cmdSim.CommandText = "INSERT INTO " + DLCTable + " SELECT [" + DLCTable + "].* FROM " + ulayers + ".[" + DLCTable + "],"
									  + ulayers + ".[" + UFigureTable + "]" + " WHERE FLGDRAW=" + m_EditCityCode.ToString() + " AND "
									  + "[" + UFigureTable + "].LINKCODE=" + "[" + DLCTable + "].CODE";
				cmdSim.ExecuteNonQuery();
				DLCTable = "LINE" + LayerNo.ToString() + "_DLC";
				// Seeds the _DLC table of the simulation file from the largest LINKCODE of the
				// source table.
				MakeSimDBDLC(UFigureTable, DLCTable, cmdSim);
				// Texts of the same layer, filtered by city in the same way.
				MakeSimDBUText(LayerNo, cmdSim);
				// Groups are selected through the attribute rows in M_ROSEN of the simulation
				// database, so only groups linked to this city's routes come over.
				MakeSimDBUGroup(LayerNo, "M_ROSEN", cmdSim);
				
				// シンボル属性
				LayerNo = GetLayerNo(DataKind.Hjn, m_EditCityCode);
				// Standard lots are symbols; no point table is copied for them.
				UFigureTable = "SYMBOL" + LayerNo.ToString();
				cmdSim.CommandText = "INSERT INTO " + UFigureTable + " SELECT * FROM " + ulayers + ".[" + UFigureTable + "]" + " WHERE FLGDRAW=" + m_EditCityCode.ToString();
				cmdSim.ExecuteNonQuery();
				DLCTable = "SYMBOL" + LayerNo.ToString() + "_DLC";
				MakeSimDBDLC(UFigureTable, DLCTable, cmdSim);
				MakeSimDBUText(LayerNo, cmdSim);
				MakeSimDBUGroup(LayerNo, "M_HYOJN", cmdSim);

				// 面属性（状況類似地域等用）
				LayerNo = GetLayerNo(DataKind.Rij, m_EditCityCode);
				// Similar-area polygons follow the line pattern, including a point table.
				UFigureTable = "POLY" + LayerNo.ToString();
				cmdSim.CommandText = "INSERT INTO " + UFigureTable + " SELECT * FROM " + ulayers + ".[" + UFigureTable + "]" + " WHERE FLGDRAW=" + m_EditCityCode.ToString();
				cmdSim.ExecuteNonQuery();
				DLCTable = "POLY" + LayerNo.ToString() + "_PT";
				cmdSim.CommandText = "INSERT INTO " + DLCTable + " SELECT [" + DLCTable + "].* FROM " + ulayers + ".[" + DLCTable + "],"
									  + ulayers + ".[" + UFigureTable + "]" + " WHERE FLGDRAW=" + m_EditCityCode.ToString() + " AND "
									  + "[" + UFigureTable + "].LINKCODE=" + "[" + DLCTable + "].CODE";
				cmdSim.ExecuteNonQuery();
				DLCTable = "POLY" + LayerNo.ToString() + "_DLC";
				MakeSimDBDLC(UFigureTable, DLCTable, cmdSim);
				MakeSimDBUText(LayerNo, cmdSim);
				MakeSimDBUGroup(LayerNo, "M_RUIJI", cmdSim);
			}
			finally {
				cmdSim.Dispose();
				conSimUlayer.Close();
				conSimUlayer.Dispose();
			}
		}


		private void MakeSimDBUText(int LayerNo, OleDbCommand cmd)
		{
			string ulayer = GetULayerPath(m_EditCityCode);
			string ulayers = "[;DATABASE=" + ulayer + "]";
			string UTextTable = "TEXT" + LayerNo.ToString();
			string DLCTable = null;
			// テキスト属性
			cmd.CommandText = "INSERT INTO " + UTextTable + " SELECT * FROM " + ulayers + ".[" + UTextTable + "]" + " WHERE FLGDRAW=" + m_EditCityCode.ToString();
			cmd.ExecuteNonQuery();
			DLCTable = "TEXT" + LayerNo.ToString() + "_DLC";
			MakeSimDBDLC(UTextTable, DLCTable, cmd);
		}
		

		private void MakeSimDBUGroup(int LayerNo, string strAttr, OleDbCommand cmd)
		{
			string ulayer = GetULayerPath(m_EditCityCode);
			string ulayers = "[;DATABASE=" + ulayer + "]";

			string simdb = GetSimDBPath();
			string simdbs = "[;DATABASE=" + simdb + "]";

			string UGroupTable = null;
			string DLCTable = null;

			// グループ属性
			UGroupTable = "GROUP" + LayerNo.ToString();
			// Keeps the group rows whose LINKCODE appears in the attribute table of the simulation
			// database, so the attribute copy must already exist.
			cmd.CommandText = "INSERT INTO " + UGroupTable + " SELECT [" + UGroupTable + "].* FROM " + ulayers + ".[" + UGroupTable + "]," 
				+ simdbs + ".[" + strAttr + "]"  + " WHERE [" + UGroupTable + "].LINKCODE=[" + strAttr + "].LINKCODE";
			cmd.ExecuteNonQuery();
			DLCTable = "GROUP" + LayerNo.ToString() + "_DLC";
			MakeSimDBDLC(UGroupTable, DLCTable, cmd);
			DLCTable = "GROUP" + LayerNo.ToString() + "_EL";
			// Element rows follow the groups just inserted, joined on LINKCODE against the group
			// table of the simulation ULayer itself.
			cmd.CommandText = "INSERT INTO " + DLCTable + " SELECT [" + DLCTable + "].* FROM " + ulayers + ".[" + DLCTable + "]," 
				+ UGroupTable + " WHERE [" + DLCTable + "].LINKCODE=[" + UGroupTable + "].LINKCODE";
			cmd.ExecuteNonQuery();
		}


		private void MakeSimDBDLC(string strTblFrom, string strTblTo, OleDbCommand cmd)
		{
			string ulayer = GetULayerPath(m_EditCityCode);
			string ulayers = "[;DATABASE=" + ulayer + "]";
			int CityCode = 0;
			// Writes a single value: the largest LINKCODE in the source ULayer table plus one.
			// Example: a maximum of 523 writes 524; an empty table yields NULL and writes 1.
			cmd.CommandText = "SELECT MAX(LINKCODE) FROM " + ulayers + ".[" + strTblFrom + "]";
			object val = cmd.ExecuteScalar();
			if( val != DBNull.Value ) {
				CityCode = (int)val;
			}
			CityCode++;
			cmd.CommandText = "INSERT INTO " + strTblTo + " VALUES(" + CityCode.ToString() + ")";
			cmd.ExecuteNonQuery();
		}


		/// <summary>地図用キャッシュ作成</summary>	
		public void MakeSimCache()
		{
			// Rebuilds the map cache of the current simulation ULayer.
			string ulayer = GetSimULayerPath();
			MakeULayerCache(ulayer);
		}


		/// <summary>DB/ファイル保存</summary>
		/// <param name="strFile">mdb拡張子ファイル名</param>	
		public void SaveSimData(string strFile)
		{
			string simdb = GetSimDBPath();
			string simulayer = GetSimULayerPath();
			// An empty name or a missing simulation set returns without doing anything.
			if( strFile == null || strFile.Length < 1 ) {
				return;
			}
			if( !File.Exists(simdb) || !File.Exists(simulayer) ) {
				return;
			}
			// An existing target is deleted first; any copy failure is reported as a disk-space or
			// processing failure.
			if( File.Exists(strFile) ) {
				File.Delete(strFile);
			}
			try {
				File.Copy(simdb, strFile, true);
				// The ULayer goes beside the attribute file with the .rsu extension, for example
				// plan.rsd and plan.rsu.
				string SimULayer = Path.ChangeExtension(strFile, CRsnCommon.SIM_ULAYER_EXT);
				if( CMapFunc.FunIsNull(SimULayer) ) {
					return;
				}
				File.Copy(simulayer, SimULayer, true);
			}
			catch {
				throw new Exception("ディスク容量が足りません。または、処理に失敗しました。");
			}
		}


		/// <summary>ファイルからの読み込み</summary>
		/// <param name="strFile">mdb拡張子ファイル名</param>	
		public void CopySimData(string strFile)
		{
			// Loads a saved set into the Sim folder. Both the given attribute file and its .rsu
			// companion are required.
			if( strFile == null || strFile.Length < 1 || !File.Exists(strFile) ) {
				return;
			}

			string simdb = GetSimDBPath();
			string simulayer = GetSimULayerPath();

			string strULayer	= Path.ChangeExtension(strFile, CRsnCommon.SIM_ULAYER_EXT);
			if( !File.Exists(strULayer) ) {
				return;
			}
			try {
				// Creates the Sim folder when it does not exist yet.
				string dirPath	= Path.GetDirectoryName(simdb);
				if( ! Directory.Exists( dirPath ) ) {
					Directory.CreateDirectory( dirPath );
				}
				File.Copy(strFile, simdb, true);
				File.Copy(strULayer, simulayer, true);
			}
			catch {
				// Copy failures surface as one generic exception.
				throw new Exception("処理に失敗しました。");
			}
		}


		/// <summary>
		/// Switches the editor to the simulation data. Pooled attribute connections and texts
		/// cached from the real data are dropped, the simulation ULayer client is connected, the
		/// edit city is reselected so its default client becomes the edit client, and the edit undo
		/// history is cleared.
		/// </summary>
		public void SimStart()
		{
			CloseConnction();
			ClearDispText();
			ConnectSimULayer();
			// GetEditMapClient returns the simulation client only when simulation mode is already
			// on, so SetSimMode(true) must come before this call.
			SetEditCity(m_EditCityCode);
			m_EditFigure.SetULayerDraw();
			//UndoRedo情報をクリア
			m_EditFigure.ClearUndo();
			m_bSimRead = true;
		}


		/// <summary>
		/// Returns to the real data in reverse order, resets the simulation flags and reloads the
		/// code lists from the real ULayer.
		/// </summary>
		public void SimEnd()
		{
			ClearDispText();
			DisconnectSimULayer();
			CloseConnction();
			m_bSimRead = false;
			m_bNewRsn = false;
			SetSimMode(false);
			// Lets pending window messages run after the menu change, before the lists are
			// reloaded.
			System.Windows.Forms.Application.DoEvents();
			// The flag code lists are reloaded from the real ULayer because simulation edits
			// changed them in memory.
			ReadCodeList(m_EditCityCode, false);
			SetEditCity(m_EditCityCode);
			m_EditFigure.ClearUndo();

		}

		public bool CheckSimMode( int CityCode )
		{
			// True only for the edit city while simulation mode is on.
			if( SimMode && EditCityCode == CityCode ) {
				return true;
			}
			return false;
		}


		/// <summary>データを反映する</summary>
		public int ReflectSimData(string strFile)
		{
			// Writes a saved simulation back into the real databases of the city recorded in it.
			// Returns that city code, or 0 when anything needed is missing.
			int citycode = 0;
			if( strFile == null || strFile.Length < 1 || !File.Exists(strFile) ) {
				return 0;
			}
			string strULayer = Path.ChangeExtension(strFile, CRsnCommon.SIM_ULAYER_EXT);
			if( !File.Exists(strULayer) ) {
				return 0;
			}

			// The city code comes from S_市区町村 of the saved attribute file, where MakeSimDBAttr
			// wrote it.
			string simCityName = GetSimCityCode(strFile);
			if( null == simCityName ) {
				return 0;
			}
			try {
				// A code that is not numeric also returns 0.
				citycode = int.Parse(simCityName);
			}
			catch {
				return 0;
			}

			//実管理用 データベースのパス設定
			string attdb = GetMDBPath(citycode);
			string ulayer = GetULayerPath(citycode);
			if( !File.Exists(attdb) || !File.Exists(ulayer) ) {
				return 0;
			}

			// Backups are taken first; any exception during the reflect copies both backups back
			// and is rethrown.
			File.Copy(attdb, attdb + ".bak", true);
			File.Copy(ulayer, ulayer + ".bak", true);
			try {
				// The ULayer is reflected before the attributes because its group deletion reads
				// the city's current attribute rows to find which groups to remove.
				if( !ReflectSimDBULayer(strULayer, citycode) )
					return 0;
				if( !ReflectSimDBAttr(strFile, citycode) )
					return 0;
			}
			catch {
				File.Copy(attdb + ".bak", attdb, true);
				File.Copy(ulayer + ".bak", ulayer, true);
				throw;
			}
			int PrefCode = GetPrefCode(citycode);
			CMapClient mapClient = m_MapClients[PrefCode] as CMapClient;
			if( mapClient != null ) {
				// The prefecture client's memory cache is dropped so the map reloads the replaced
				// figures.
				mapClient.ClearMemCache();
			}
			// Rebuilds the cache of the real ULayer for the three edited layers.
			MakeULayerCache(ulayer, citycode);
			return citycode;
		}


		/// <summary>属性ＤＢに反映</summary>
		private bool ReflectSimDBAttr(string strFile, int CityCode)
		{
			string attrdb = GetMDBPath(CityCode);
			// Replaces the city's rows: DeleteAttrDB clears them and drops the pattern tables,
			// then InsertAttrDB copies everything from the saved file.
			string simdb = "[;DATABASE=" + strFile + "]";
			string strCon = MDB_PROVIDER + attrdb;

			OleDbConnection Connection = new OleDbConnection(strCon);
			try
			{
				Connection.Open();
			}
			catch
			{
				Connection.Dispose();
				throw;
			}
			OleDbCommand command = Connection.CreateCommand();
			try
			{
				DeleteAttrDB(command, CityCode);
				InsertAttrDB(command, strFile);
			}
			finally
			{
				command.Dispose();
				Connection.Close();
				Connection.Dispose();
			}
			return true;
		}

		/// <summary>ユレイヤーに反映</summary>
		private bool ReflectSimDBULayer(string strFile, int CityCode)
		{
			string ulayer = GetULayerPath(CityCode);
			// For each of the three layers it deletes the city's figures, points, texts, groups
			// and _DLC rows in the real ULayer, then appends all rows of the same tables from the
			// saved file.
			string ulayers = "[;DATABASE=" + strFile + "]";

			string strCon = MDB_PROVIDER + ulayer;
			int LayerNo = 0;
			string Attr = null;
			string DLC = null;

			OleDbConnection Connection = new OleDbConnection(strCon);
			try
			{
				Connection.Open();
			}
			catch
			{
				Connection.Dispose();
				throw;
			}
			OleDbCommand command = Connection.CreateCommand();

			try {
				LayerNo = GetLayerNo(DataKind.Rsn, CityCode);
				Attr = "LINE" + LayerNo.ToString();
				DLC = "LINE" + LayerNo.ToString() + "_PT";

				// まず削除
				// 折れ点を削除しておく
				command.CommandText = "DELETE * FROM " + DLC + " WHERE CODE IN (SELECT LINKCODE FROM " + Attr + " WHERE FLGDRAW=" + CityCode.ToString() + ")" ;
				// Points are deleted before their lines, since the subquery finds them through the
				// lines' LINKCODE.
				command.ExecuteNonQuery();
				// Figures are removed by FLGDRAW equal to the city code, then the whole matching
				// _DLC table is emptied so the saved file's value can replace it.
				DeleteByCityCode(command, LayerNo, UFigureType.ULINE, CityCode);
				DeleteDLC(command, LayerNo, UFigureType.ULINE);
				DeleteByCityCode(command, LayerNo, UFigureType.UTEXT, CityCode);
				DeleteDLC(command, LayerNo, UFigureType.UTEXT);
				// Groups are removed by the LINKCODE values the attribute database lists for this
				// city.
				DeleteGroupByCityCode(command, LayerNo, CityCode);
				DeleteDLC(command, LayerNo, UFigureType.UGROUP);
				// The inserts copy every row of the saved tables; the saved file holds only this
				// city's figures, because MakeSimDBULayer filtered them.
				InsertULayer(strFile, command, LayerNo, UFigureType.ULINE);
				InsertULayer(strFile, command, LayerNo, UFigureType.UTEXT);
				InsertULayer(strFile, command, LayerNo, UFigureType.UGROUP);

				// Standard-lot symbols, without a point table.
				LayerNo = GetLayerNo(DataKind.Hjn, CityCode);
				DeleteByCityCode(command, LayerNo, UFigureType.USYMBOL, CityCode);
				DeleteDLC(command, LayerNo, UFigureType.USYMBOL);
				DeleteByCityCode(command, LayerNo, UFigureType.UTEXT, CityCode);
				DeleteDLC(command, LayerNo, UFigureType.UTEXT);
				DeleteGroupByCityCode(command, LayerNo, CityCode);
				DeleteDLC(command, LayerNo, UFigureType.UGROUP);

				InsertULayer(strFile, command, LayerNo, UFigureType.USYMBOL);
				InsertULayer(strFile, command, LayerNo, UFigureType.UTEXT);
				InsertULayer(strFile, command, LayerNo, UFigureType.UGROUP);

				LayerNo = GetLayerNo(DataKind.Rij, CityCode);
				Attr = "POLY" + LayerNo.ToString();
				DLC = "POLY" + LayerNo.ToString() + "_PT";
				// Similar-area polygons, with their points deleted first as for lines.
				command.CommandText = "DELETE * FROM " + DLC + " WHERE CODE IN (SELECT LINKCODE FROM " + Attr + " WHERE FLGDRAW=" + CityCode.ToString() + ")" ;
				command.ExecuteNonQuery();
				DeleteByCityCode(command, LayerNo, UFigureType.UPOLYGON, CityCode);
				DeleteDLC(command, LayerNo, UFigureType.UPOLYGON);
				DeleteByCityCode(command, LayerNo, UFigureType.UTEXT, CityCode);
				DeleteDLC(command, LayerNo, UFigureType.UTEXT);
				DeleteGroupByCityCode(command, LayerNo, CityCode);
				DeleteDLC(command, LayerNo, UFigureType.UGROUP);

				InsertULayer(strFile, command, LayerNo, UFigureType.UPOLYGON);
				InsertULayer(strFile, command, LayerNo, UFigureType.UTEXT);
				InsertULayer(strFile, command, LayerNo, UFigureType.UGROUP);
			}
			finally {
				command.Dispose();
				Connection.Close();
				Connection.Dispose();
			}
			return true;
		}


		private void DeleteDLC(OleDbCommand cmd, int LayerNo, UFigureType Type)
		{
			string AttrTable = null;
			string DLCTable = null;
			// Table names come from CULayCommon.GetTableName; only the first name is used here,
			// with the _DLC suffix, and all of that table's rows are deleted.
			CULayCommon.GetTableName(LayerNo, Type, ref AttrTable, ref DLCTable);

			AttrTable += "_DLC";
			cmd.CommandText = "DELETE * FROM " + AttrTable ;
			cmd.ExecuteNonQuery();
		}


		private void DeleteByCityCode(OleDbCommand cmd, int LayerNo, UFigureType Type, int CityCode)
		{
			string AttrTable = null;
			string DLCTable = null;
			CULayCommon.GetTableName(LayerNo, Type, ref AttrTable, ref DLCTable);
			// FLGDRAW holds the city code in these tables, so only this city's figures are
			// deleted.
			cmd.CommandText = "DELETE * FROM " + AttrTable + " WHERE FLGDRAW=" + CityCode.ToString() ;
			cmd.ExecuteNonQuery();
		}


		private void DeleteGroupByCityCode(OleDbCommand cmd, int LayerNo, int CityCode)
		{
			string AttrTable = null;
			string DLCTable = null;
			// The group ids are looked up, through the [;DATABASE=] prefix, in the city's
			// attribute database, in the table matching the layer's data kind; for example, the
			// route layer uses M_ROSEN.
			string ULayer = GetMDBPath(CityCode);
			string ULayers = "[;DATABASE=" + ULayer + "]";
			DataKind kind = GetDataKind(LayerNo, CityCode);

			CULayCommon.GetTableName(LayerNo, UFigureType.UGROUP, ref AttrTable, ref DLCTable);
			DLCTable = GetTableName(kind);

			// Group rows, and then their element rows in the _EL table, are deleted by the same
			// LINKCODE set.
			cmd.CommandText = "DELETE * FROM [" + AttrTable + "] WHERE LINKCODE IN (SELECT LINKCODE FROM " 
				+ ULayers + ".[" + DLCTable + "]" + " WHERE CODE='" + CityCode.ToString("00000") + "')";
			cmd.ExecuteNonQuery();

			AttrTable += "_EL";
			cmd.CommandText = "DELETE * FROM [" + AttrTable + "] WHERE LINKCODE IN (SELECT LINKCODE FROM " 
				+ ULayers + ".[" + DLCTable + "]" + " WHERE CODE='" + CityCode.ToString("00000") + "')";
			cmd.ExecuteNonQuery();
		}

		private void InsertULayer(string strFile, OleDbCommand cmd, int LayerNo, UFigureType Type)
		{
			string AttrTable = null;
			string DLCTable = null;
			string strULayer = "[;DATABASE=" + strFile + "]";
			// Copies every row of the figure table and, when GetTableName returns a second table
			// name, of that table too.
			CULayCommon.GetTableName(LayerNo, Type, ref AttrTable, ref DLCTable);
			cmd.CommandText = "INSERT INTO " + AttrTable + " SELECT * FROM " + strULayer + ".[" + AttrTable + "]";
			cmd.ExecuteNonQuery();
			if( DLCTable != null ) {
				cmd.CommandText = "INSERT INTO " + DLCTable + " SELECT * FROM " + strULayer + ".[" + DLCTable + "]";
				cmd.ExecuteNonQuery();
			}
		}


		private string GetSimCityCode(string strFile)
		{
			// Opens the given file directly as a Jet database.
			string simULayer = MDB_PROVIDER + strFile;

			OleDbConnection Connection = new OleDbConnection(simULayer);
			string CityCode = null;
			try
			{
				Connection.Open();
			}
			catch
			{
				Connection.Dispose();
				throw;
			}
			using( OleDbCommand command = Connection.CreateCommand() ) {
				command.CommandText = "SELECT CODE FROM S_市区町村";
				OleDbDataReader reader = command.ExecuteReader();
				try {
					// Only the first row is read. A NULL or missing row gives null, which
					// ReflectSimData treats as failure.
					if( reader.Read() && !reader.IsDBNull(reader.GetOrdinal("CODE")) ) {
						CityCode = (string)reader["CODE"];
					}
				}
				finally {
					reader.Close();
				}
			}
			return CityCode;
		}


		public void MakeULayerCache(string sULayer)
		{
			// A null layer list is passed on to the cache builder unchanged.
			MakeULayerCache(sULayer, (CMapIntList)null);
		}

		public void MakeULayerCache(string sULayer, int CityCode)
		{
			// The three layers that simulation reflects: route, standard lot and similar area.
			CMapIntList LayerList = new CMapIntList();
			LayerList.Add(GetLayerNo(DataKind.Rsn, CityCode));
			LayerList.Add(GetLayerNo(DataKind.Hjn, CityCode));
			LayerList.Add(GetLayerNo(DataKind.Rij, CityCode));
			MakeULayerCache(sULayer, LayerList);
		}

		/// <summary>地図用キャッシュ作成</summary>	
		/// <param name="sULayer">DBファイル名</param>
		private void MakeULayerCache(string sULayer, CMapIntList LayerList)
		{
			// Cache files go to MapTemp beside the ULayer file.
			CMIUpdateInfo upulayer = new CMIUpdateInfo("");
			upulayer.ConnectULayer = MDB_PROVIDER + sULayer;
			upulayer.CacheFolderName = Path.GetDirectoryName(sULayer) + Path.DirectorySeparatorChar + MAPTEMP;
			MIUpdateMode md2 = MIUpdateMode.Magnification;
			// The first update runs in Magnification mode; then the mesh table is rewritten, and a
			// ULayerCache update builds the cache for the listed layers.
			upulayer.MapUpdate(md2);

			InsertULayerMesh(sULayer);

			MIUpdateMode md = MIUpdateMode.ULayerCache;
			upulayer.MakeULayerCache = true;
			upulayer.ULayerCacheList = LayerList;
			upulayer.MapUpdate(md);
		}
		#endregion *** シミュレーション ***


		#region *** 地図への登録・接続 ***

		/// <summary>現在有効になっている地図ＤＢへのパスを返します</summary>
		public string MapPath
		{
			// Folder of the installed background map for the current MapIdentity, or empty when
			// MAP_PATH has no entry for it.
			get{ return GetInstallMapPath(); }
		}

		public string StrConMap
		{
			get
			{
				string Connect = GetInstallMapPath();

				// Without an installed path it falls back to MapInfoR.dat beside the executable.
				if( Connect.Length < 1 ) {
					return MDB_PROVIDER + Path.Combine(m_BasePath, "MapInfoR.dat");
				}

				return MDB_PROVIDER + Path.Combine(Connect, MAPINFOR_MDB);
			}
		}


		/// <summary>地図との再接続＞</summary>
		public bool ReConnect()
		{
			// Rebuilds the background map client. The old client is detached from the view and the
			// find component and disposed before Connect creates a new one.
			CMapClient mapClient = m_MapClients[MC_MAP_KEY] as CMapClient;
			if( mapClient == null ) {
				return false;
			}
			// Remembers whether the sub-map window was open, so it can be reopened after
			// reconnecting.
			bool bShow = MainForm.CloseSubMap();
			// Handlers are removed with new delegate instances, which works because delegate
			// equality compares the target and the method.
			mapClient.MapError -= new ActiveMap.Map.MapObject.MapErrorEventHandler(this.MapClient_MapError);
			mapClient.DeleteMapView(MapCtrl1);
			m_MapFindCom.MapError -= new ActiveMap.Map.MapObject.MapErrorEventHandler(this.MapClient_MapError);
			m_MapFindCom.FormClosed -= new EventHandler(this.m_MapFindCom_FormClosed);
			m_MapFindCom.DeleteMapClient(mapClient.MapClientID);
			mapClient.Disconnect();
			mapClient.UnInitialize();
			m_MapClients.Remove(MC_MAP_KEY);

			// Template attributes are cleared so the new connection loads them again.
			MapCtrl1.TemplateAttrInfos.Clear();

			bool rc = Connect();
			if( bShow ) {
				MainForm.ShowSubMap();
			}
			return rc;
		}

		/// <summary> MapR.mdb のレビジョンアップ
		///           終了時処理に特殊なことを行うものではない
		/// </summary>
		/// <param name="mdbPath"></param>
		public void MapInfoR_Revise( string mdbPath )
		{
			// Deletes the 地図種類 rows whose 種類 is 101 or 104 when any exist; a database without them
			// is left alone.
			string strConnection = MDB_PROVIDER + mdbPath;
			OleDbConnection cn = new OleDbConnection( strConnection );
			OleDbCommand cmd = null;
			int reviseSetFlg = 0;
			try
			{
				cn.Open();
				cmd = cn.CreateCommand();
				cmd.CommandText = "SELECT COUNT(*) FROM 地図種類 WHERE 種類 = 101 OR 種類 = 104";
				reviseSetFlg = System.Convert.ToInt32(cmd.ExecuteScalar() );
				// The count covers both values; the two deletes run only if at least one row
				// exists.
				if ( 0 < reviseSetFlg )
				{
					cmd.CommandText = "DELETE FROM 地図種類 WHERE 種類 = 101";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "DELETE FROM 地図種類 WHERE 種類 = 104";
					cmd.ExecuteNonQuery();
				}
				cn.Close();
			}
			catch (Exception err)
			{
				// Errors are rethrown; the command and the connection are released in finally.
				throw err;
			}
			finally
			{
				if (cmd != null ) cmd.Dispose();
				cn.Dispose();
			}
		}

		/// <summary>地図との接続＞</summary>
		public bool Connect()
		{
			MapCtrl mapCtrl = MapCtrl1;
			if( mapCtrl == null ) {
				return false;
			}

			// The installed map is used only when its folder holds MAPINFOR.MDB. Otherwise the
			// client connects without a map database and caches under the startup folder.
			string strConDspMap = MapPath;
			CMapClient mapClient = new CMapClient();
			mapClient.MapError += new MapErrorEventHandler(this.MapClient_MapError);
			try {
				if( 0 < strConDspMap.Length && File.Exists(Path.Combine(strConDspMap, MAPINFOR_MDB))) {
					mapClient.ConnectMap = MDB_PROVIDER + Path.Combine(strConDspMap, MAPINFOR_MDB);
					mapClient.CacheFolderName = Path.Combine(strConDspMap, MAPTEMP);
					// The map database is revised before the client connects to it.
					MapInfoR_Revise( Path.Combine(strConDspMap, MAPINFOR_MDB));
				}
				else {
					mapClient.ConnectMap = "";
					string cacheFolder = Path.Combine(Application.StartupPath, MAPTEMP);
					if( !Directory.Exists(cacheFolder) ) {
						Directory.CreateDirectory(cacheFolder);
					}
					mapClient.CacheFolderName = cacheFolder;
				}
				mapClient.Connect();
			}
			catch( Exception err ) {
				// A failed connect releases the client before rethrowing, and nothing is
				// registered.
				mapClient.UnInitialize();
				throw err;
			}
			mapClient.SetMapView(mapCtrl);
			// Registered under MC_MAP_KEY; a second Connect without ReConnect would throw on the
			// duplicate Hashtable key.
			m_MapClients.Add(MC_MAP_KEY, mapClient);

			// The find component is bound to this client and to the map control.
			m_MapFindCom = new CMapFindCom(m_MainForm, mapClient, MapCtrl1.MapCtrlID, false);
			m_MapFindCom.MapError += new ActiveMap.Map.MapObject.MapErrorEventHandler(MapClient_MapError);
			m_MapFindCom.FormClosed += new EventHandler(m_MapFindCom_FormClosed);

			// Caches copies of selected common-map line and polygon attributes in EnvInfo.
			GetMapLineAttr(58);
			GetMapLineAttr(65);
			GetMapLineAttr(66);
			GetMapPolyAttr(82);
			GetMapPolyAttr(83);

			return true;
		}


		/// <summary>
		/// 市区町村コードに基づいて対応するULayer.mdbに接続する
		/// </summary>
		/// <param name="CityCode"></param>
		/// <returns>接続成功で true, 失敗で false</returns>
		public bool ConnectULayer(int CityCode)
		{
			MapCtrl mapCtrl = MapCtrl1;
			if( mapCtrl == null ) {
				// Without a map control nothing is connected, yet true is returned.
				return true;
			}

			// There is one client per prefecture; a city whose prefecture is already connected
			// reuses that client.
			int PrefCode = GetPrefCode(CityCode);
			CMapClient mapClient = m_MapClients[PrefCode] as CMapClient;
			if( mapClient != null ) {
				return true;
			}

			mapClient = new CMapClient();
			mapClient.MapError += new MapErrorEventHandler(this.MapClient_MapError);
			try {
				// A missing prefecture folder is treated as an error.
				if( !Directory.Exists(GetAttrPath(CityCode)) ) {
					throw new Exception("初期化に失敗しました。路線管理データベースファイルが見つかりません。");
				}

				mapClient.ConnectMap = "";
				mapClient.ConnectULayer = GetConStrULayer(CityCode);
				mapClient.CacheFolderName = GetAttrPath(CityCode) + Path.DirectorySeparatorChar + MAPTEMP;
				// Prefecture clients get two worker threads; the simulation client uses one.
				mapClient.ThreadCount =  2;
				mapClient.SymbolFile = Path.Combine(m_BasePath, RSN_SYM);
				mapClient.Connect();
				CMapRemote remote = mapClient.GetMapRemote();
				// LinkCodeRecycleMode is switched off on the remote after connecting.
				remote.LinkCodeRecycleMode = false;
			}
			catch( Exception err ) {
				// Errors are shown and false is returned; the failed client is not registered.
				ShowErrMessage(err);
				return false;
			}
			mapClient.SetMapView(mapCtrl);
			m_MapClients.Add(PrefCode, mapClient);
			return true;
		}

		
		public void ConnectSimULayer()
		{
			// Any earlier simulation client is disconnected first, so MC_SIM_KEY is free for the
			// Add below.
			DisconnectSimULayer();
			CMapClient mapClient = new CMapClient();
			mapClient.MapError += new MapErrorEventHandler(this.MapClient_MapError);
			try {
				mapClient.ConnectMap = "";
				mapClient.ConnectULayer = GetConStrSimULayer();
				mapClient.CacheFolderName = GetSimDir() + Path.DirectorySeparatorChar + MAPTEMP;
				// The cache goes under Sim\MapTemp.
				mapClient.ThreadCount =  1;
				mapClient.SymbolFile = Path.Combine(m_BasePath, RSN_SYM);
				mapClient.Connect();
			}
			catch( Exception err ) {
				ShowErrMessage(err);
			}
			mapClient.SetMapView(MapCtrl1);
			m_MapClients.Add(MC_SIM_KEY, mapClient);
			// Recorded so that SimMapClientID reflects the client now in use.
			m_SimMapClientID = mapClient.MapClientID;
		}


		public void DisconnectSimULayer()
		{
			CMapClient mapClient = m_MapClients[MC_SIM_KEY] as CMapClient;
			if( mapClient != null ) {
				Disconnect(mapClient);
				m_MapClients.Remove(MC_SIM_KEY);
			}
			// Cleared whether or not a client existed.
			m_SimMapClientID = 0;
		}


		public void Disconnect()
		{
			// Disconnects every client, including the background map, and empties the table.
			foreach( CMapClient mapClient in m_MapClients.Values ) {
				Disconnect(mapClient);
			}
			m_MapClients.Clear();
		}


		public void Disconnect(int CityCode)
		{
			// The city is turned into its prefecture key, so the other cities of that prefecture
			// lose the client too.
			int PrefCode = GetPrefCode(CityCode);
			CMapClient mapClient = m_MapClients[PrefCode] as CMapClient;
			if( mapClient != null ) {
				Disconnect(mapClient);
				m_MapClients.Remove(PrefCode);
			}
		}

		/// <summary>接続解除＞</summary>
		public void Disconnect(CMapClient MapClient)
		{
			// Disconnect errors are swallowed so the view is still detached and the client still
			// uninitialised.
			MapClient.MapError -= new ActiveMap.Map.MapObject.MapErrorEventHandler(this.MapClient_MapError);
			try {
				MapClient.Disconnect();
			}
			catch {
			}
			MapClient.DeleteMapView(MapCtrl1);
			MapClient.UnInitialize();
		}

		public CMapClient GetEditMapClient()
		{
			int key = 0;
			// In simulation mode edits go to the simulation client, otherwise to the edit city's
			// prefecture client; null when that client is not connected.
			if( m_bSimMode ) {
				key = MC_SIM_KEY;
			}
			else {
				key = GetPrefCode(m_EditCityCode);
			}
			return m_MapClients[key] as CMapClient;
		}

		public int EditMapClientKey
		{
			get{
				// Same key rule as GetMapClientKey, with simulation enabled.
				return GetMapClientKey(m_EditCityCode, true);
			}
		}

		private int GetMapClientKey(int CityCode, bool bSim)
		{
			int key = 0;
			// Example: with edit city 13101 in simulation the key is 2; city 14100 gives 14000.
			if( bSim && m_bSimMode && CityCode == m_EditCityCode ) {
				key = MC_SIM_KEY;
			}
			else {
				key = GetPrefCode(CityCode);
			}
			return key;
		}

		public CMapClient GetMapClient(int CityCode)
		{
			int key = 0;
			// 1 and 2 are taken as the fixed keys; any other value is treated as a city code and
			// reduced to its prefecture.
			switch(CityCode)
			{
				case MC_MAP_KEY:
				case MC_SIM_KEY:
					key = CityCode;
					break;
				default:
					key = GetPrefCode(CityCode);
					break;
			}
			return m_MapClients[key] as CMapClient;
		}

		public CMapClient GetMapClient()
		{
			return m_MapClients[MC_MAP_KEY] as CMapClient;
		}


		public void SetEditCity(int CityCode)
		{
			MapCtrl mapCtrl = MapCtrl1;
			if( mapCtrl == null ) {
				return;
			}
			// Requires EditFigure to be set. The new code is stored before the edit client is
			// looked up, so the lookup uses it.
			m_EditCityCode = CityCode;
			CMapClient mapClient = GetEditMapClient();
			if( mapClient != null ) {
				// New figures are drawn through the edit client by default.
				mapCtrl.DefaultMapClientID = mapClient.MapClientID;
			}
			m_EditFigure.SetEditCity(CityCode);
			// Research-map limits depend on whether the city has town areas.
			SetArea2Zoom();
		}

		public void SetEditCity()
		{
			// Uses the first MAP_VIEW row with 編集地区 true. No row, a NULL CODE or 編集地区 false leaves
			// the edit city unchanged.
			DataTable CtiyDB = GetEditCityDB();
			string CityCode = null;
			int CityCode2 = 0;
			if( CtiyDB.Rows.Count < 1 ) return;
			DataRow dr1 = CtiyDB.Rows[0];
			if( !dr1.IsNull("CODE") ) {
				CityCode = (string)dr1["CODE"];
				CityCode2 = Int32.Parse(CityCode);
			}
			else {
				return;
			}
			if( !dr1.IsNull("編集地区") ) {
				bool bFlg = Convert.ToBoolean(dr1["編集地区"]);
				if( bFlg ) {
					SetEditCity(CityCode2);
				}
			}
		}


		/// <summary>
		/// 0 when no client exists for the key.
		/// </summary>
		public int GetMapClientID(int CityCode)
		{
			int ID = 0;
			CMapClient mapClient = GetMapClient(CityCode);
			if( mapClient != null ) {
				ID = mapClient.MapClientID;
			}
			return ID;
		}

		public CMapIntList GetMapClientIDs(bool bMap)
		{
			CMapIntList IDs = new CMapIntList();
			CMapClient mapClient = null;
			foreach( DictionaryEntry de in m_MapClients ) {
				// The background map client is skipped unless bMap is true.
				if( (int)de.Key != MC_MAP_KEY || bMap ) {
					mapClient = de.Value as CMapClient;
					if( mapClient != null ) {
						IDs.Add(mapClient.MapClientID);
					}
				}
			}
			return IDs;
		}

		/// <summary>
		/// 価格千単位
		/// </summary>
		/// <param name="txt"></param>
		/// <param name="Mode"></param>
		/// <returns></returns>
		public string KakakuSenTani(string txt, FormMode Mode)
		{
			// Add and Edit modes return the text untouched.
			if( FormMode.Add == Mode )
				return txt;

			if( FormMode.Edit == Mode )
				return txt;

			if( txt.Length == 0 )
				return "";

			try {
				// Integers get thousands separators, for example "1234567" gives "1,234,567"; text
				// that is not an integer is returned as it is.
				int num = Int32.Parse(txt);
				return num.ToString("#,##0");	
			}
			catch { 
			}
			return txt;
		}

		public static string KakakuSenTaniEx(string nuntxt)
		{
			if( nuntxt == null )
				return "";
			
			if( nuntxt.Length == 0 )
				return "";
			
			try {
				// Parses as decimal and truncates toward zero, so "1234.9" gives "1,234".
				// Unparseable text is returned unchanged, and null or empty input gives "".
				int num = Decimal.ToInt32(Decimal.Parse(nuntxt));
				string Kakakutani =  num.ToString("#,##0");
				return Kakakutani;	
			}
			catch { 
				return nuntxt;
			}
		}

		public void SetMainText(string strText)
		{
			if( strText == null )
				return;
			if( m_MainForm != null )
			{
				// Null text is ignored. The label is invalidated and updated at once, so the new
				// text appears before a long operation continues.
				m_MainForm.MainTextCntl.Text = strText;
				m_MainForm.MainTextCntl.Invalidate();
				m_MainForm.MainTextCntl.Update();
			}
		}


		public void InitInfo()
		{
			string strConnection = GetRsnConStr();
			OleDbConnection Connection = new OleDbConnection(strConnection);
			try
			{
				Connection.Open();
			}
			catch(Exception)
			{
				Connection.Dispose();
				throw new Exception("初期化に失敗しました。路線管理データベースファイルが見つかりません。");
			}
			// シミュレーションマスター接続
			string strCnSim = GetConStr(m_EditCityCode);
			OleDbConnection ConnectionSim = new OleDbConnection(strCnSim);
			try
			{
				ConnectionSim.Open();
			}
			catch(Exception)
			{
				ConnectionSim.Dispose();
				throw new Exception("初期化に失敗しました。路線管理データベースファイルが見つかりません。");
			}
			try
			{
				// 環境情報取得
				m_EnvInfo.ReadEnvironment(Connection);
				// Environment, annotation and date settings come from RsnK.
				m_EnvInfo.ReadUserAnn(Connection);
				m_EnvInfo.ReadDataDay(Connection);
				m_EnvInfo.ReadFraction(ConnectionSim);
				// The cached map attributes are cleared and fetched again from the current
				// template.
				m_EnvInfo.MapLineAttrs.Clear();
				m_EnvInfo.MapPolyAttrs.Clear();
				GetMapLineAttr(58);
				GetMapLineAttr(65);
				GetMapLineAttr(66);
				GetMapPolyAttr(82);
				GetMapPolyAttr(83);
			}
			finally
			{
				Connection.Close();
				Connection.Dispose();

				// シミュレーションマスターのクローズ
				ConnectionSim.Close();
				ConnectionSim.Dispose();
			}
		}

		public static Point GetLocation()
		{
			Point pt = new Point(0, 0);
			if( m_MainForm != null )
			{
				// Screen position of the map control's location relative to the main form; (0,0)
				// when there is no main form.
				pt = m_MainForm.PointToScreen(pMapCtrl.Location);
			}
			return pt;
		}


		/// <summary>都道府県コードを取得する＞</summary>
		public static int GetPrefCode(int CityCode)
		{
			// Truncates to thousands, for example 13101 gives 13000; city 20431 is reassigned to
			// 21000 when MapIdentity parses to 2006 or more.
			int nCode = CityCode/1000;
			nCode *= 1000;

			int nIdentity = 0;
			try
			{
				// A non-numeric or missing MapIdentity leaves nIdentity at 0, so the reassignment
				// does not apply.
				nIdentity = int.Parse(CRsnCommon.MapIdentity);
			}
			catch
			{
			}

			//地図データが2006年以降のバージョン
			if( nIdentity >= 2006 && CityCode == 20431 )
			{
				nCode = 21000;
			}

			// Used as the key for map clients, ULayer connections and flag lists.
			return nCode;
		}

		/// <summary>都道府県コードを取得する＞</summary>
		public static int GetPrefCode2(int CityCode)
		{
			// Two-digit form used in folder and file names.
			return GetPrefCode2(CityCode,int.Parse(MapViewTblIdentity));
		}

		public static int GetPrefCode2(int CityCode, int Identity)
		{
			// Example: 13101 gives 13; city 20431 gives 21 under the same identity condition.
			int nCode = CityCode/1000;

			int nIdentity = 0;
			try
			{
				nIdentity = int.Parse(CRsnCommon.MapIdentity);
			}
			catch
			{
			}

			//地図データが2006年以降のバージョン
			if( nIdentity >= 2006 && CityCode == 20431 )
			{
				nCode = 21;
			}

			return nCode;
		}

		public CIRect GetCityRect()
		{
			// Five-digit form of the edit city code.
			return GetCityRect(m_EditCityCode.ToString("00000"));
		}

		public CIRect GetCityRect(string strCityCode)
		{
			CIRect rect = null;
			string connect = GetRsnConStr();
			string sql = "SELECT * FROM " + m_MapViewTblName
				+ " WHERE CODE = '" + EscapeSqlText(strCityCode) + "'";

			DataTable table;
			// Reads the city's row from the active MAP_VIEW table in RsnK.
			table = GetDataTable(sql, connect);

			//旧タイプ(2004年のマスターMDB)の場合の特殊処理
			if( 0 < table.Rows.Count && table.Rows[0].Table.Columns.Count < 9 )
			{
				//MAPINSTALL から 矩形を抽出する
				sql = "SELECT 登録範囲LEFT,登録範囲TOP,登録範囲RIGHT,登録範囲BOTTOM FROM MAP_INSTALL"
					+ " WHERE CODE = '" + m_EditCityCode.ToString("00000") + "'";

				// Tables with fewer than nine columns lack the range fields, so the range is read
				// from MAP_INSTALL for the edit city instead.
				table = GetDataTable(sql, connect);
			}

			// No row gives null.
			if( table.Rows.Count == 0 ) {
				return rect;
			}

			rect = new CIRect();
			DataRow row = table.Rows[0];
			// The four range fields must hold integers.
			rect.Left =  (int)row["登録範囲LEFT"];
			rect.Top =  (int)row["登録範囲TOP"];
			rect.Right = (int)row["登録範囲RIGHT"];
			rect.Bottom =  (int)row["登録範囲BOTTOM"];

			//10 倍
			rect.Left *= 10;
			// Coordinates are scaled by ten, for example 12345 becomes 123450, before CMapConvert
			// converts the rectangle.
			rect.Top *= 10;
			rect.Right *= 10;
			rect.Bottom *= 10;

			CMapConvert convert = new CMapConvert();
			convert.ConvertMap(rect);
			table.Dispose();
			return rect;
		}

		/// <summary>属性編集オプション</summary>
		public bool CheckMenuOptArea()
		{
			// Reads the option-area menu check from the main form.
			return MainForm.CheckMenu_OptAreaOn();
		}


		public void SetDispOptArea(bool flg)
		{
			//色を戻す
			if( m_EditFigure != null )
			{
				// Restores the default ULayer colours, then repaints.
				m_EditFigure.SetULayerColorDefault();
			}
			MapCtrl1.InvalidateCtrl();
		}
		
		public void EditMenuShow()
		{
			// Only one edit-menu window exists at a time.
			if( m_frmMenuEdit != null ) {
				return;
			}
			m_frmMenuEdit = new frmMenuEdit(m_EditFigure);
			m_frmMenuEdit.Owner = m_MainForm;
			// The Closed handler disposes the form and clears the field, so the next call opens a
			// new window.
			m_frmMenuEdit.Closed += new EventHandler(m_frmMenuEdit_Closed);
			m_frmMenuEdit.Show();
		}


		public void EditMenuClose()
		{
			if( m_frmMenuEdit != null ) {
				m_frmMenuEdit.Close();
			}
		
		}

		private void m_frmMenuEdit_Closed( object sender, EventArgs e )
		{
			// Releases the form and allows a new one to be opened.
			m_frmMenuEdit.Dispose();
			m_frmMenuEdit = null;
		}

		#endregion *** 地図への登録・接続 ***

		#region *** メッセージ表示 ***


		private static string MakeErrMessage(string msg, Exception err)
		{
			// Appends the message and stack trace of each exception in the inner chain, recursing
			// until the chain ends.
			if (err == null)
			{
				return msg;
			}
			msg += "\n" + err.Message;
			msg += "\n" + err.StackTrace;
			msg = MakeErrMessage(msg, err.InnerException);
			return msg;
		}

		public static void ShowErrMessage(Exception err)
		{
			// Clears the UpdateFigure flag before showing any error.
			m_UpdateFigure = false;
			string msg = err.Message;
			// Inner exception details are added only when one exists.
			if (err.InnerException != null)
			{
				msg = MakeErrMessage(msg, err.InnerException);
			}
			MessageBox.Show(msg, CRsnCommon.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}


		/// <summary>
		/// Console へのエラー情報出力
		/// </summary>
		/// <param name="err">発生したエラー</param>
		/// <param name="msg">カスタムメッセージ</param>
		[System.Diagnostics.Conditional("RSN_VIEW_APP")]
		[System.Diagnostics.Conditional("DEBUG")]
		public static void ShowErrConsole( Exception err, string msg )
		{
			// Calls to this method are compiled only in builds that define RSN_VIEW_APP or DEBUG,
			// because of the Conditional attributes.
			System.Console.WriteLine( "" );
			System.Console.WriteLine( "" );
			System.Console.WriteLine( "エラーメッセージ: ------->  " );
			System.Console.WriteLine( err.Message );
			
			System.Console.WriteLine( ">>>>" );
			System.Console.WriteLine( err.StackTrace );

			System.Console.WriteLine( "" );
			System.Console.WriteLine( "   msg↓" );
			System.Console.WriteLine( msg );


			// Matches a stack frame ending in a lowercase file name, ".cs:line" and a number, and
			// prints the line number, then the file name.
			Regex rex = new Regex( "([a-z]+)\\.cs\\:line (\\d+)" );
			
			StringReader sr = new StringReader( err.StackTrace + "" );
			
			string line;
			// Stops at the first matching frame.
			while ( (line = sr.ReadLine()) != null )
			{ 
				//ファイル名とライン数の取得
				if ( rex.IsMatch( line ) )
				{
					System.Console.WriteLine( "" );
					System.Console.WriteLine( rex.Match( line ).Groups[2] );
					System.Console.WriteLine( rex.Match( line ).Groups[1] );
					return;
				}
			}
		}

		/// <summary>
		/// ColoringDebug の出力機能でエラー情報を出力する
		/// </summary>
		/// <param name="err"></param>
		public static void ShowErrMessageToDebugPrint( Exception err )
		{
			// Output goes through the operators that CRsnColoring.COut overloads; no other state
			// is touched here.
			CRsnColoring.COut cOut = new CRsnColoring.COut();
			cOut += "";
			cOut += "";
			cOut -= "エラーメッセージ: ------->  ";
			
			cOut >>= 3;

			cOut += err.Message;
			
			cOut <<= 3;

			cOut += ">>>>";
			cOut += err.StackTrace;
		}
		#endregion *** メッセージ表示 ***


		#region *** 汎用関数 ***


		/// <summary>SQL文から路線価図テーブルのデータを取得する＞</summary>
		public static DSRsn.M_ROSENDataTable GetMRsnDataTable(string sql, int citycode)
		{
			// Connection string for the given city's real attribute database.
			string connect = GetConStr(citycode);
			return GetMRsnDataTable(sql, connect);
		}

		/// <summary>SQL文から路線価図テーブルのデータを取得する＞</summary>
		public static DSRsn.M_ROSENDataTable GetMRsnDataTable(string sql)
		{
			// Defaults to the edit city.
			return GetMRsnDataTable(sql, m_EditCityCode);
		}

		/// <summary>SQL文から路線価図テーブルのデータを取得する＞</summary>
		public static DSRsn.M_ROSENDataTable GetMRsnDataTable(string sql, string mdbConnectString)
		{
			DSRsn.M_ROSENDataTable table = new DSRsn().M_ROSEN;
			OleDbConnection conn = new OleDbConnection(mdbConnectString);
			try
			{
				conn.Open();
			}
			catch
			{
				conn.Dispose();
				throw;
			}
			// The fill goes through the main form's DAMRsn adapter, whose connection string is set
			// to the edit city's database; MainForm must be assigned.
			OleDbDataAdapter dataadapter = CRsnCommon.m_MainForm.DAMRsn;
			dataadapter.SelectCommand.Connection.ConnectionString = GetConStr(m_EditCityCode);
			dataadapter.SelectCommand.CommandText = sql;
			try
			{
				dataadapter.Fill(table);
			}
			catch
			{
				dataadapter.Dispose();
				conn.Close();
				throw;
			}
			conn.Close();
			// Returns the typed M_ROSEN table of a new DSRsn.
			return table;
		}

		/// <summary>SQL文からデータテーブルを取得する関数＞</summary>
		/// <param name="sql">SQL文</param>
		/// <param name="mdb">mdbファイル名</param>
		public static DataTable GetDataTable(string sql, string mdb)
		{
			// Here mdb is a full connection string, not a file path.
			OleDbDataAdapter dataadapter = new OleDbDataAdapter();
			DataTable table;

			OleDbConnection conn = new OleDbConnection(mdb);
			try
			{
				// If opening fails, the connection is disposed and the exception rethrown.
				conn.Open();
			}
			catch
			{
				conn.Dispose();
				throw;
			}

			table = new DataTable();
			dataadapter.SelectCommand = conn.CreateCommand();
			dataadapter.SelectCommand.CommandText = sql;
			
			try
			{
				// The adapter is disposed and the connection closed on both success and failure.
				dataadapter.Fill(table);
			}
			catch 
			{
				dataadapter.Dispose();
				conn.Close();
				throw;
			}

			dataadapter.Dispose();
			conn.Close();
			return table;
		}
		
		/// <summary>SQL文からデータテーブルを取得する関数＞</summary>
		/// <param name="sql">SQL文</param>
		public static DataTable GetDataTable(string sql)
		{
			// The edit city's real attribute database.
			return GetDataTable(sql, CRsnCommon.m_EditCityCode);
		}
		
		/// <summary>SQL文からデータテーブルを取得する関数＞</summary>
		/// <param name="sql">SQL文</param>
		public static DataTable GetDataTable(string sql, int citycode)
		{
			string connect = GetConStr(citycode);
			return GetDataTable(sql, connect);
		}

		/// <summary>SQL文からデータテーブルを取得する関数＞</summary>
		/// <param name="sql">SQL文</param>
		/// <param name="mdb">mdbファイル名</param>
		public static OleDbDataAdapter GetDataAdapter(string sql, string mdb)
		{
			OleDbDataAdapter adapter = null;
			try {
				adapter = new OleDbDataAdapter(sql, mdb);
				// Attaching a command builder lets the adapter generate insert, update and delete
				// commands from the SELECT, so callers can call Update.
				OleDbCommandBuilder cmdbuilder = new OleDbCommandBuilder(adapter);
			}
			catch {
				adapter = null;
				throw;
			}
			return adapter;
		}

		/// <summary>SQL文からデータテーブルを取得する関数＞</summary>
		/// <param name="sql">SQL文</param>
		public static OleDbDataAdapter GetDataAdapter(string sql)
		{
			// Master database.
			string connect = CRsnCommon.GetRsnConStr();
			return GetDataAdapter(sql, connect);
		}

		/// <summary>SQL文からデータテーブルを取得する関数＞</summary>
		/// <param name="sql">SQL文</param>
		/// <param name="citycode">市区町村コード</param>
		public static OleDbDataAdapter GetDataAdapter(string sql, int citycode)
		{
			return GetDataAdapter(sql, citycode, false);
		}

		/// <summary>SQL文からデータテーブルを取得する関数＞</summary>
		/// <param name="sql">SQL文</param>
		/// <param name="citycode">市区町村コード</param>
		/// <param name="bSim">編集とシミュレーション切り替え</param>
		public static OleDbDataAdapter GetDataAdapter(string sql, int citycode, bool bSim)
		{
			// With bSim the simulation copy is used, under the same conditions as in GetConStr.
			string connect = GetConStr(citycode, bSim);
			return GetDataAdapter(sql, connect);
		}
		#endregion *** 汎用関数 ***

		#region *** 地図操作 ***
		/// <summary>像のマウス操作を DragMove に設定するか否か</summary>
		/// <param name="mode">モード 0 を任意選択、他をDragMoveに設定</param>
		public static void ChangeMouseScroollMode(int mode)
		{
			// 0 sets normal drag, 1 low speed and 2 high speed with the default cursor; other
			// values change nothing.
			switch(mode)
			{
				case 0:
					CRsnCommon.pMapCtrl.DragMove = DragMoveMode.Normal;
					break;
				case 1:
					CRsnCommon.pMapCtrl.DragMove = DragMoveMode.LowSpeed;
					CRsnCommon.pMapCtrl.MousePointer = Cursors.Default;
					break;
				case 2:
					CRsnCommon.pMapCtrl.DragMove = DragMoveMode.HighSpeed;
					CRsnCommon.pMapCtrl.MousePointer = Cursors.Default;
					break;
			}
		}
		#endregion *** 地図操作 ***
		#region *** データリストを映像に表示するか否か ***

		public static DataTable GetAttViewList( DataKind kind, bool flg )
		{
			DataTable table;
			string sql;
			switch(kind)
			{
				// Lists alternative attribute databases for the edit city and the current
				// identity. 種類 0 rows appear for every kind, while 1, 2 and 3 select route,
				// standard lot and inheritance tax; other kinds use the route filter.
				case DataKind.Rsn:
					sql = "SELECT タイトル,パス FROM AttMdbView"
						+ " WHERE 種類 IN (0,1)"
						+ " AND FLG = TRUE AND 市区町村コード = '" + CRsnCommon.m_EditCityCode.ToString("00000") + "'"
						+ " AND 年度 = '" + CRsnCommon.MapViewTblIdentity + "'";
					break;
				case DataKind.Hjn:
					sql = "SELECT タイトル,パス FROM AttMdbView"
						+ " WHERE 種類 IN (0,2)"
						+ " AND FLG = TRUE AND 市区町村コード = '" + CRsnCommon.m_EditCityCode.ToString("00000") + "'"
						+ " AND 年度 = '" + CRsnCommon.MapViewTblIdentity + "'";

					break;
				case DataKind.Szk:
					sql = "SELECT タイトル,パス FROM AttMdbView"
						+ " WHERE 種類 IN (0,3)"
						+ " AND FLG = TRUE AND 市区町村コード = '" + CRsnCommon.m_EditCityCode.ToString("00000") + "'"
						+ " AND 年度 = '" + CRsnCommon.MapViewTblIdentity + "'";
					break;
				default:
					sql = "SELECT タイトル,パス FROM AttMdbView"
						+ " WHERE 種類 IN (0,1)"
						+ " AND FLG = TRUE AND 市区町村コード = '" + CRsnCommon.m_EditCityCode.ToString("00000") + "'"
						+ " AND 年度 = '" + CRsnCommon.MapViewTblIdentity + "'";
					break;
			}

			table = GetDataTable(sql, GetRsnConStr());
			// Optionally puts the real database first, under the title 実データ.
			if( flg ) {
				DataRow row = table.NewRow();
				row["タイトル"] = "実データ";
				row["パス"] = GetMDBPath(m_EditCityCode);
				table.Rows.InsertAt(row, 0);
			}
			return table;
		}

		public DataTable GetAttViewSelectList(DataKind kind, string LinkCode, int CityCode)
		{
			// A comparison is offered only outside simulation and only for the edit city.
			if( CheckSimMode(CityCode) || CityCode != CRsnCommon.m_EditCityCode ) {
				return null;
			}
			DataTable View = GetAttViewList(kind, false);
			if( View.Rows.Count == 0 ) {
				View.Dispose();
				return null;
			}

			DataTable Rosen;
			DataRow NewRow;
			string SQL = null, MdbPath, Number, Key;
			int itemNo = 1;

			// Chooses the query and the key column for each kind; other kinds return null.
			switch(kind)
			{
				case DataKind.Rsn:
					SQL = "SELECT EL,路線番号,路線価格,R_GAIRO.項目 FROM M_ROSEN INNER JOIN R_GAIRO ON M_ROSEN.主要街路FLG = R_GAIRO.CODE WHERE EL = '" + EscapeSqlText(LinkCode) + "'";
					Key = "路線番号";
					break;
				case DataKind.Hjn:
					SQL = "SELECT EL,標準宅地番号,価格,R_KIJUNN.項目 FROM M_HYOJN INNER JOIN R_KIJUNN ON M_HYOJN.基準宅地FLG = R_KIJUNN.CODE WHERE EL = '" + EscapeSqlText(LinkCode) + "'";
					Key = "標準宅地番号";
					break;
				case DataKind.Szk:
					SQL = "SELECT DISTINCT EL,R_ZEIMUSYO.NAME AS 管轄税務署,LINKNO,ROSEN_K FROM M_SOUZOKU LEFT JOIN R_ZEIMUSYO ON M_SOUZOKU.Z_CODE = R_ZEIMUSYO.CODE WHERE EL = '" + EscapeSqlText(LinkCode) + "'";
					Key = "LINKNO";
					break;
				default:
					return null;
			}

			// Reads the real row first; without it there is nothing to compare.
			Rosen = GetDataTable(SQL, GetConStr(CityCode));
			if( Rosen.Rows.Count == 0 ) {
				return null;
			}
			// The number found here, not the link code, is used to find the same item in the other
			// databases.
			Number = Rosen.Rows[0][Key].ToString();

			// Adds the データNo, 名前 and No columns; the real row becomes "【0】実データ" with No 0.
			Rosen.Rows[0].Table.Columns.Add("データNo", typeof(string));
			Rosen.Rows[0].Table.Columns.Add("名前", typeof(string));
			Rosen.Rows[0].Table.Columns.Add("No", typeof(int));
			Rosen.Rows[0]["データNo"] = "【0】実データ";
			Rosen.Rows[0]["名前"] = GetMDBPath(CityCode);
			Rosen.Rows[0]["No"] = 0;

			foreach( DataRow row in View.Rows ) {
				MdbPath = row["パス"].ToString();
				// Listed files that no longer exist are skipped.
				if( !File.Exists(MdbPath) ) continue;
				NewRow = Rosen.NewRow();

				// Only databases that hold the same number are added, numbered from 1 in list
				// order, for example "【1】<title>".
				if( MakeAttViewItem(kind, NewRow, MdbPath, Number) ) {
					NewRow["データNo"] = "【" + itemNo.ToString() + "】" + row["タイトル"].ToString();
					NewRow["名前"] = MdbPath;
					NewRow["No"] = itemNo;
					Rosen.Rows.Add(NewRow);
					itemNo++;
				}
			}
			// Returned only when at least one other database matched; otherwise null.
			if( Rosen.Rows.Count > 1 ) {
				return Rosen;
			}
			Rosen.Dispose();
			return null;
		}

		private bool MakeAttViewItem(DataKind kind, DataRow row, string mdbpath, string searchkey)
		{
			DataTable table;
			string strSQL;
			try
			{
				// Copies the compared columns of the first matching row into the new row. If
				// nothing is found, or any error occurs, it returns false.
				switch(kind)
				{
					case DataKind.Rsn:
                        strSQL = "SELECT EL,路線番号,路線価格,R_GAIRO.項目 FROM M_ROSEN "
							+ "INNER JOIN R_GAIRO ON M_ROSEN.主要街路FLG = R_GAIRO.CODE "
                            + "WHERE 路線番号 = '" + EscapeSqlText(searchkey) + "'";
						table = GetDataTable(strSQL, GetCatFileMdbConStr(mdbpath));
						if( table.Rows.Count == 0 ) {
							return false;
						}
                        row["EL"]       = table.Rows[0]["EL"];
                        row["路線番号"]   = table.Rows[0]["路線番号"];
                        row["路線価格"] = table.Rows[0]["路線価格"];
						row["項目"]     = table.Rows[0]["項目"];
						break;
					case DataKind.Hjn:
                        strSQL = "SELECT EL,標準宅地番号,価格,R_KIJUNN.項目 FROM M_HYOJN "
							+ "INNER JOIN R_KIJUNN ON M_HYOJN.基準宅地FLG = R_KIJUNN.CODE "
                            + "WHERE 標準宅地番号 = '" + EscapeSqlText(searchkey) + "'";
						table = GetDataTable(strSQL, GetCatFileMdbConStr(mdbpath));
						if( table.Rows.Count == 0 ) {
							return false;
						}
                        row["EL"]       = table.Rows[0]["EL"];
						row["標準宅地番号"]  = table.Rows[0]["標準宅地番号"];
						row["価格"] = table.Rows[0]["価格"];
						row["項目"]     = table.Rows[0]["項目"];
						break;
					case DataKind.Szk:
						strSQL = "SELECT DISTINCT EL,R_ZEIMUSYO.NAME AS 管轄税務署,LINKNO,ROSEN_K FROM M_SOUZOKU "
							+ "LEFT JOIN R_ZEIMUSYO ON M_SOUZOKU.Z_CODE = R_ZEIMUSYO.CODE "
                            + "WHERE LINKNO = '" + EscapeSqlText(searchkey) + "'";
						table = GetDataTable(strSQL, GetCatFileMdbConStr(mdbpath));
						if( table.Rows.Count == 0 ) {
							return false;
						}
                        row["EL"]       = table.Rows[0]["EL"];
						row["管轄税務署"] = table.Rows[0]["管轄税務署"];
						row["LINKNO"]	= table.Rows[0]["LINKNO"];
						row["ROSEN_K"]	= table.Rows[0]["ROSEN_K"];
						break;
					default:
						return false;
				}
				if( table.Rows.Count == 0 ) {
					return false;
				}
			}
			catch {
				return false;
			}
			return true;
		}
		#endregion *** データリストを映像に表示するか否か ***


		/// <summary>SQL文からデータテーブルを取得する関数＞</summary>
		public DataTable GetDataTableSimEx(string sql, int citycode)
		{
			string connect = null;
			// Uses the simulation copy for the edit city while simulation is on, and the real
			// database otherwise.
			if( CheckSimMode(citycode) ) {
				connect = GetConStr(citycode, true);
			}
			else {
				connect = GetConStr(citycode);
			}
			return GetDataTable(sql, connect);
		}


		/// <summary>市区町村コードの取得＞</summary>
		public int GetAmObjectToCityCode(CAMObject am)
		{
			int CityCode = 0;
			// A non-group object gives its own Flag. A group gives the Flag of its member at index
			// 1, or 0 if that member has no ULayer object.
			CUGroup group = am.ULayerObject as CUGroup;
			if( group == null ) {
				CityCode = am.ULayerObject.Flag;
				return CityCode;
			}
			if( group.ULayerObjects.Count > 0 
					&& group.ULayerObjects[1].ULayerObject != null ) {
				CityCode = group.ULayerObjects[1].ULayerObject.Flag;
			}
			return CityCode;

		}


		/// <summary>パスワードチェックを行う</summary>
		public static bool CheckPassword(string strPasswd)
		{
			bool bCheck = false;
			// A null or empty password fails without opening the database.
			if( CMapFunc.FunIsNull(strPasswd) ) {
				return bCheck;
			}
			string strConnection = GetRsnConStr();
			OleDbConnection Connection =  new OleDbConnection(strConnection);
			Connection.Open();
			OleDbCommand command = Connection.CreateCommand();
			try {
				command.CommandText = "SELECT * FROM S_PassWord";
				OleDbDataReader reader = command.ExecuteReader();
				try {
					if ( reader.Read() ) {
						string retPass = (string)reader["PassWord"];
						// Exact comparison with the PassWord column of the first row; an empty
						// table gives false.
						if( strPasswd == retPass ) {
							bCheck = true;
						}
					}

				}
				finally {
					reader.Close();
				}
			}
			finally {
				command.Dispose();
				Connection.Close();
				Connection.Dispose();
			}
			return bCheck;
		}


		/// <summary>パスワードセット</summary>
		public static void SetPassword(string strPasswd)
		{
			string strConnection = GetRsnConStr();
			OleDbConnection Connection = new OleDbConnection(strConnection);
			Connection.Open();
			OleDbCommand command = Connection.CreateCommand();

			try {
				// Replaces all rows with one row that holds the password twice.
				command.CommandText = "DELETE * FROM S_PassWord";
				command.ExecuteNonQuery();
				command.CommandText = "INSERT INTO S_PassWord VALUES('" + EscapeSqlText(strPasswd) + "','" + EscapeSqlText(strPasswd) + "')";
				command.ExecuteNonQuery();
			}
			finally {
				command.Dispose();
				Connection.Close();
				Connection.Dispose();
			}
		}


		/// <summary>全ＤＢリストの取得</summary>
		public static DataTable GetDataGroupTitleList()
		{
			DataTable Table = null;
			string strSQL = null;

			try {
				// The sort setting decides the order: How "0" sorts by Title and anything else by
				// Date, and AscDesc true means ascending.
				Table = GetDataTable("SELECT * FROM " + ATTMDBSORT, GetRsnConStr());
				string strAscDesc, strHowByWhich;
				if( "0" == Table.Rows[0]["How"].ToString() ) {
					strHowByWhich = "Title";
				}
				else {
					strHowByWhich = "Date";
				}
				if( (bool)Table.Rows[0]["AscDesc"] ) {
					strAscDesc = " ASC";
				}
				else {
					strAscDesc = " DESC";
				}
				strSQL = "SELECT * FROM AttMdb ORDER BY " + strHowByWhich + strAscDesc;
			}
			catch {
				// Any failure reading the setting, such as a missing table or row, falls back to
				// the unsorted list.
				strSQL = "SELECT * FROM AttMdb";
			}
			if( Table != null )
				Table.Dispose();
			Table = GetDataTable(strSQL, GetRsnConStr());
			return Table;
		}


		/// <summary>現在表示されている市区町村コードのリストを取得する</summary>
		public System.Collections.ArrayList GetSelectedCityCodeList()
		{
			DataTable Table;
			System.Collections.ArrayList ret = new System.Collections.ArrayList();

			// Codes of the edit and display cities, as integers.
			Table = GetDispCityList(true);
			foreach(DataRow row in Table.Rows)
				ret.Add(int.Parse(row["CODE"].ToString()));
			Table.Clear();
			Table.Dispose();
			return ret;
		}

		/// <summary>地域リスト取得＞</summary>
		public static DataTable GetEriaList()
		{
			// Distinct prefecture codes and names from the active MAP_VIEW table.
			string connect = GetRsnConStr();
			string sql = "SELECT DISTINCT 都道府県コード,都道府県名 FROM " + m_MapViewTblName;

			return GetDataTable(sql, connect);
		}

		/// <summary>地域リスト取得＞</summary>
		public static DataTable GetEriaList(string mapview)
		{
			string connect = GetRsnConStr();
			string sql = "SELECT DISTINCT 都道府県コード,都道府県名 FROM " + mapview;

			return GetDataTable(sql, connect);
		}


		/// <summary>地域リストから市区町村リスト取得＞</summary>
		public static DataTable GetCityList(string EriaCode)
		{
			return GetCityList(EriaCode, m_MapViewTblName);
		}

		/// <summary>地域リストから市区町村リスト取得＞</summary>
		public static DataTable GetCityList(string EriaCode, string mapview)
		{
			// Rows of one prefecture ordered by CODE, then regrouped by merger code.
			string connect = GetRsnConStr();
			string sql = "SELECT * FROM " + mapview + " WHERE 都道府県コード = '" + EscapeSqlText(EriaCode) + "'"
							+ " ORDER BY CODE";
			DataTable cityList = GetDataTable(sql, connect);
			return SortCityMapViewTable(cityList);
		}


		/// <summary>MapViewテーブルを市区町村名順にソートして返す
		/// </summary>
		/// <param name="mapviewtb">市区町村リストを持っているテーブル</param>
		/// <returns>市区町村名順ソートされたテーブル</returns>
		private static DataTable SortCityMapViewTable(DataTable mapviewtb)
		{
			DataTable rettable = mapviewtb.Clone();
			// An empty table returns an empty clone.
			if( 0 < mapviewtb.Rows.Count )
			{
				rettable.Clear();
				DataRow[] foundrows;
				
				//統廃合CODEが無いレコードに対して、処理
				// 統廃合CODE が空白であった場合、現在の市区町村コードをセットする
				foreach( DataRow row in mapviewtb.Rows )
				{
					//結合内市区町村レコードかどうか
					if( row["統廃合CODE"].ToString().Length == 0 )
					{
						// The input table is modified: a blank 統廃合CODE gets the row's own CODE, so
						// stand-alone cities sort among the merged groups by their own code.
						row["統廃合CODE"] = row["CODE"];
					}
				}

				// Sorts by merger code, then by city code, so a city whose 統廃合CODE equals another
				// row's CODE is listed right after that row.
				foundrows = mapviewtb.Select("", "[統廃合CODE] ASC,[CODE] ASC");
				
				foreach( DataRow row in foundrows )
				{
					rettable.ImportRow(row);
				}
			}
			return rettable;
		}



		/// <summary>表示地区または編集地区のレコードを取得する＞</summary>
		public static DataTable GetDispCityList(bool flg)
		{
			string connect = GetRsnConStr();
			string sql;
			// true selects edit or display cities; false selects display cities that are not the
			// edit city.
			if( flg ) {
				sql = "SELECT CODE,都道府県名,市区町村名 FROM " + m_MapViewTblName
					+ " WHERE 編集地区 = true OR 表示地区 = true"
					+ " ORDER BY CODE";
			}
			else {
				sql = "SELECT CODE,都道府県名,市区町村名 FROM " + m_MapViewTblName
					+ " WHERE 編集地区 = false AND 表示地区 = true"
					+ " ORDER BY CODE";
			}

			return GetDataTable(sql, connect);
		}


		/// <summary>表示地区または編集地区のレコードを取得する＞</summary>
		public static DataTable GetDispCityList(bool flg, string mapview)
		{
			string connect = GetRsnConStr();
			string sql;
			if( flg ) {
				sql = "SELECT CODE,都道府県名,市区町村名 FROM " + mapview
					+ " WHERE 編集地区 = true OR 表示地区 = true"
					+ " ORDER BY CODE";
			}
			else {
				sql = "SELECT CODE,都道府県名,市区町村名 FROM " + mapview
					+ " WHERE 編集地区 = false AND 表示地区 = true"
					+ " ORDER BY CODE";
			}

			return GetDataTable(sql, connect);
		}


		/// <summary>
		/// Distinct prefecture codes installed in the given MAP_VIEW table.
		/// </summary>
		public static DataTable GetInstallPrefList(string sTable)
		{
			string connect = GetRsnConStr();
			string sql = "SELECT DISTINCT 都道府県コード FROM " + sTable + " ORDER BY 都道府県コード";

			return GetDataTable(sql, connect);
		}

		/// <summary>
		/// All data group identities in ascending order.
		/// </summary>
		public static DataTable GetDataGroupIdentity()
		{
			string connect = GetRsnConStr();
			string sql = "SELECT Identity"
						 + " FROM AttMdb"
						 + " ORDER BY Identity";

			return GetDataTable(sql, connect);
		}

		/// <summary>レーヤー番号を与えて、メッシュが存在するかチェックする</summary>
		public static bool ExistULayerMesh(string sULayer, string sTable)
		{
			bool rc = false;
			DataTable table = null;
			OleDbConnection cn = null;
			try {
				cn = new OleDbConnection(MDB_PROVIDER + sULayer);
				cn.Open();
				// Case-sensitive exact comparison against user table names; errors are shown and
				// give false.
				table = cn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new Object[] {null, null, null, "TABLE"});
				foreach( DataRow row in table.Rows ) {
					if( (string)row["TABLE_NAME"] == sTable ) {
						rc = true;
						 break;
					}
				}
			}
			catch( Exception err ) {
				ShowErrMessage(err);
			}
			finally {
				cn.Close();
				cn.Dispose();
			}
			return rc;
		}


		public static bool IsNewDotNetVer(string sULayer)
		{
			bool rc = false;
			OleDbConnection cn = null;
			try {
				cn = new OleDbConnection(MDB_PROVIDER + sULayer);
				cn.Open();
				using( OleDbCommand cmd = cn.CreateCommand() ) {
					// True only when VERSION.DOTNET reads exactly "2.0.0".
					cmd.CommandText = "SELECT DOTNET FROM VERSION";
					object val = cmd.ExecuteScalar();
					if( val != DBNull.Value && (string)val == "2.0.0" ) {
						rc = true;
					}
				}
			}
			catch( Exception err ) {
				ShowErrMessage(err);
			}
			finally {
				cn.Close();
				cn.Dispose();
			}
			return rc;
		}

		/// <summary>
		/// Counts the prefecture ULayer files, over all given identities, that are not at version
		/// "2.0.0".
		/// </summary>
		public static int GetULayerCnt(DataTable dtIdentity)
		{
			int rc = 0;
			foreach( DataRow row in dtIdentity.Rows ) {
                string ident = row[0].ToString();
                string tbl = "MAP_VIEW" + ident;
				DataTable dt = GetInstallPrefList(tbl);
				foreach( DataRow rw in dt.Rows ) {
					int nPref = System.Convert.ToInt32(rw[0].ToString());
					// The path is built through RsnK's RootPath for the identity.
					string ulayer = GetULayerPath(ident, nPref);

					if(! IsNewDotNetVer(ulayer) )
					{
						rc++;
					}
				}
			}
			return rc;
		}

		public static void InsertULayerMesh(string sULayer)
		{
			string strConnection = MDB_PROVIDER + sULayer;
			using( OleDbConnection Connection = new OleDbConnection(strConnection) ) {
				using( OleDbCommand command = Connection.CreateCommand() ) {
					Connection.Open();

					// Rewrites the whole mesh table with fixed rows; each row holds a layer
					// number, a mesh size and a block size, formatted by GetInsertSql.
					command.CommandText = "DELETE FROM " + ULAYER_MESH;
					command.ExecuteNonQuery();

					command.CommandText = GetInsertSql(14, 1000, 50);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(14, 10000, 50);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(14, 100000, 50);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(14, 1000000, 50);
					command.ExecuteNonQuery();

					command.CommandText = GetInsertSql(15, 2000, 10);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(15, 100000, 10);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(15, 1000000, 10);
					command.ExecuteNonQuery();

					command.CommandText = GetInsertSql(16, 10000, 100);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(16, 100000, 100);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(16, 1000000, 100);
					command.ExecuteNonQuery();

					command.CommandText = GetInsertSql(17, 10000, 10);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(17, 100000, 10);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(17, 1000000, 10);
					command.ExecuteNonQuery();

					command.CommandText = GetInsertSql(18, 10000, 10);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(18, 100000, 10);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(18, 1000000, 10);
					command.ExecuteNonQuery();

					command.CommandText = GetInsertSql(19, 10000, 10);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(19, 100000, 10);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(19, 1000000, 10);
					command.ExecuteNonQuery();

					command.CommandText = GetInsertSql(20, 10000, 10);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(20, 100000, 10);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(20, 1000000, 10);
					command.ExecuteNonQuery();

					command.CommandText = GetInsertSql(30, 1000, 50);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(30, 10000, 50);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(30, 100000, 50);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(30, 1000000, 50);
					command.ExecuteNonQuery();

					command.CommandText = GetInsertSql(31, 2000, 10);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(31, 100000, 10);
					command.ExecuteNonQuery();
					command.CommandText = GetInsertSql(31, 1000000, 10);
					command.ExecuteNonQuery();
				}
			}
		}

		public static void InsertUlayerVer()
		{
			string strConnection = GetRsnConStr();
			using( OleDbConnection Connection = new OleDbConnection(strConnection) ) {
				using( OleDbCommand command = Connection.CreateCommand() ) {
					Connection.Open();

					// Marks every data group in AttMdb with UlayerVer "2.0.0".
					command.CommandText = "UPDATE AttMdb SET UlayerVer = '2.0.0'";
					command.ExecuteNonQuery();
				}
			}
		}

		private static string GetInsertSql(int nLayerNo, int nMeshSize, int nBlockSize)
		{
			// Example: (14, 1000, 50) gives INSERT INTO ULAYER_MESH VALUES ( 14, 1000, 50 ).
			return string.Format("INSERT INTO {0} VALUES ( {1}, {2}, {3} )", ULAYER_MESH, nLayerNo, nMeshSize, nBlockSize);
		}

		/// <summary>
		/// 編集地区のレコードを取得する＞
		/// </summary>
		/// <returns></returns>
		public static DataTable GetEditCityDB()
		{
			// All MAP_VIEW rows marked 編集地区.
			string connect = GetRsnConStr();
			string sql = "SELECT * FROM " + m_MapViewTblName
				+ " WHERE 編集地区 = true";

			return GetDataTable(sql, connect);
		}


		/// <summary>編集地区のレコードを取得する＞ </summary>
		public static DataTable GetEditCityDB(string mapview)
		{
			string connect = GetRsnConStr();
			string sql = "SELECT * FROM " + mapview
				+ " WHERE 編集地区 = true";

			return GetDataTable(sql, connect);
		}


		/// <summary>市区町村名を取得する＞</summary>
		public static string GetCityName(int CityCode)
		{
			DataTable dt;
			string strConnection = CRsnCommon.GetRsnConStr();
			string strCityCode = CityCode.ToString("00000");
			// Returns an empty string when the code is not in the active MAP_VIEW table.
			string sql = "SELECT * FROM " + m_MapViewTblName
				+ " WHERE CODE = '" + strCityCode + "'";
			string name;

			dt = GetDataTable(sql, strConnection);
			if( dt.Rows.Count == 0 ) {
				return "";
			}

			name = dt.Rows[0]["市区町村名"].ToString();
			return name;
		}

		/// <summary> MapViewに書かれた、編集地区が存在するかチェック
		/// </summary>
		/// <returns>編集地区の有無</returns>
		public static bool CheckIsEditCity()
		{
			// True when at least one row is marked as the edit city.
			bool retMode = false;
			DataTable dt = CRsnCommon.GetEditCityDB();
			if( 0 < dt.Rows.Count )
			{
				retMode = true;
			}
			dt.Dispose();
			return retMode;
		}


		public void SetDispMapSelect(CDispMapSelect DispMap)
		{
			IDictionary PrefCodes = new Hashtable();
			int nCode = 0;
			CMapClient mapClient = null;
			// ChangeCheck 4 drops every prefecture and simulation client, and the label caches,
			// before the new selection is applied; the background map client stays.
			if( DispMap.ChangeCheck() == 4 )	// 編集：変更
			{
				ClearDispText();
				// Keys are copied first, because removing entries while enumerating a Hashtable
				// throws.
				ArrayList arListIndex = new ArrayList();
				foreach(DictionaryEntry node in m_MapClients) {
					arListIndex.Add((int)node.Key);
				}
				foreach(int MapKey in arListIndex) {
					if( MapKey != MC_MAP_KEY ) {
						mapClient = m_MapClients[MapKey] as CMapClient;
						Disconnect(mapClient);
						m_MapClients.Remove(MapKey);
					}
				}
			}
			
			m_DispMapSelect = DispMap;
			m_DispMapCodes.Clear();
			// The selection's edit city becomes the edit city and seeds the set of required client
			// keys, together with MC_MAP_KEY.
			nCode = int.Parse(DispMap.GetEditCityCode());
			m_DispMapCodes.Add(nCode, nCode);
			m_EditCityCode = nCode;
			nCode = GetPrefCode(nCode);
			PrefCodes.Add(nCode, nCode);
			PrefCodes.Add(MC_MAP_KEY, MC_MAP_KEY);

			// 表示地区の情報取得
			ArrayList list = DispMap.GetDispOnList();
			// Each display city is recorded, and its prefecture is added to the required set once.
			foreach(string strCode in list) {
				nCode = int.Parse(strCode);
				m_DispMapCodes.Add(nCode, nCode);
				nCode = GetPrefCode(nCode);
				if( PrefCodes[nCode] == null ) {
					PrefCodes.Add(nCode, nCode);
				}
			}

			// 編集マスター消去、新編集作成
			ArrayList list2 = new ArrayList();
			// Clients not in the required set are disconnected; their keys are removed after the
			// loop, for the same enumeration reason.
			foreach(DictionaryEntry node in m_MapClients) {
				nCode = (int)node.Key;
				mapClient = node.Value as CMapClient;
				if( PrefCodes[nCode] == null ) {
					Disconnect(mapClient);
					list2.Add(nCode);
				}
			}
			foreach(int MapKey in list2) {
				m_MapClients.Remove(MapKey);
			}
			// Missing prefecture clients are connected; ConnectULayer reduces the key again, which
			// leaves a prefecture code unchanged.
			foreach(int MapKey in PrefCodes.Values) {
				mapClient = m_MapClients[MapKey] as CMapClient;
				if( mapClient == null )
					ConnectULayer(MapKey);
			}

			// 編集地区
			SetEditCity();

			// Display changes reload the flag codes and jump to the edit city. An edit change also
			// drops the pooled attribute connections while repaints are suspended. A removed edit
			// city does neither.
			switch(DispMap.ChangeCheck())
			{
				case 1:			// 表示：削除
				case 3:			// 表示：追加
					ReadCodeList();
					JumpCity(m_EditCityCode);
					break;
				case 2:			// 編集：削除
					break;
				case 4:			// 編集：変更
					MapCtrl1.NotInvalidate = true;
					ClearDispText();
					ReadCodeList();
					CloseConnction();
					MapCtrl1.NotInvalidate = false;
					JumpCity(m_EditCityCode);
					break;
			}
		}


		public void GetDispCityList()
		{
			DataTable table = GetDispCityList(true);
			string strCode = null;
			int nCode = 0;
			// Rebuilds the display set from the MAP_VIEW rows marked edit or display.
			m_DispMapCodes.Clear();
			foreach(DataRow row in table.Rows) {
				if( !row.IsNull("CODE") ) {
					strCode = (string)row["CODE"];
					nCode = Int32.Parse(strCode);
					m_DispMapCodes.Add(nCode, nCode);
				}
			}
			table.Dispose();
		}

		public IVertex GetCityPosition(Int32 CityCode)
		{
			IVertex vertex = null;
			string ULayer	= GetRsnConStr();
			string Lat		= null;
			string Lon		= null;
			OleDbConnection Connection = new OleDbConnection(ULayer);
			Connection.Open();
			OleDbCommand command = Connection.CreateCommand();
			try {
				// Prefers 市区町村位置情報2 when that table exists.
				if( CMapFunc.CheckTableExist(Connection, "市区町村位置情報2") ) {
					command.CommandText = "SELECT * FROM 市区町村位置情報2 WHERE CODE='" + CityCode.ToString("00000") + "'";
				}
				else {
					command.CommandText = "SELECT * FROM 市区町村位置情報 WHERE CODE='" + CityCode.ToString("00000") + "'";
				}
				OleDbDataReader reader = command.ExecuteReader();
				try {
					if ( reader.Read() ) {
						if ( !reader.IsDBNull(reader.GetOrdinal("緯度")) ) {
							Lat = (string)reader["緯度"];
						}
						if ( !reader.IsDBNull(reader.GetOrdinal("経度")) ) {
							Lon = (string)reader["経度"];
						}

						// Builds "longitude,latitude" from the two text columns for
						// CMapCalc.ENtoXY; returns null when the city has no row.
						Lat = Lon + "," + Lat;
						vertex = CMapCalc.ENtoXY(Lat);
					}
				}
				finally {
					reader.Close();
				}
			}
			finally {
				command.Dispose();
				Connection.Close();
				Connection.Dispose();
			}
			return vertex;
		}

		public void JumpCity(Int32 CityCode)
		{
			// A merged city jumps to the first member of its list.
			int nCode = CheckGetCityPositon(CityCode);
			IVertex pt = GetCityPosition(nCode);
			if( pt != null ) {
				// Repaints are suspended during the jump and the change to scale 3000, then one
				// repaint follows.
				MapCtrl1.NotInvalidate = true;
				MapCtrl1.JumpXY(pt.X, pt.Y);
				MapCtrl1.MapScale = 3000;
				MapCtrl1.NotInvalidate = false;
				MapCtrl1.InvalidateCtrl();
			}
		}

		/// <summary>市区町村位置情報を取得</summary>
		/// <remarks>結合を解除した状態では統廃合によってもとのテーブルにもとの市区町村のデータがあるが、結合により新市区町村のデータに統合されたため値が０が返却するので、合併Listから情報抜き出し作業を行う。
		///     旧システムの実装方法に合わせる
		/// </remarks>
		public int CheckGetCityPositon(Int32 CityCode)
		{
			OleDbConnection cn=null;
			OleDbCommand cmd = null;
			OleDbDataReader dataReader =null;
			string connstr;

			connstr = GetConStr(CityCode);
			try{
				cn = new OleDbConnection(connstr);
				cn.Open();

				// For a merged city the smallest CODE in 合併List is returned; otherwise, and on
				// errors (which are shown), the input code.
				if (CMapFunc.CheckTableExist(cn,COMBINCITYINFO_TBLNAME))
				{
					cmd=cn.CreateCommand();
					cmd.CommandText="SELECT CODE FROM 合併List ORDER BY CODE ASC";
					dataReader=cmd.ExecuteReader();
					if (dataReader.Read() && !dataReader.IsDBNull(dataReader.GetOrdinal("CODE")))
					{
						CityCode= Convert.ToInt32(dataReader["CODE"]);
					}
					dataReader.Close();
				}
				cn.Close();
				cn.Dispose();
			}
			catch(Exception err){
				ShowErrMessage(err);
			}
			return CityCode;
		}


		/// <summary>合併リストの市区町村リストを取得</summary>
		public System.Collections.ArrayList GetCombinCityListData(int CombinCityCode)
		{
			OleDbConnection cn=null;
			OleDbCommand cmd = null;
			OleDbDataReader dataReader =null;
			string connstr;
			System.Collections.ArrayList arCombinCityList = new System.Collections.ArrayList();

			connstr = GetConStr(CombinCityCode);
			try{
				cn = new OleDbConnection(connstr);
				cn.Open();

				// Each member with a non-NULL code becomes a CAttDataListItem of code and name; an
				// unmerged city gives an empty list.
				if (CMapFunc.CheckTableExist(cn,COMBINCITYINFO_TBLNAME))
				{
					arCombinCityList.Clear();
					cmd=cn.CreateCommand();
					cmd.CommandText="SELECT CODE,市区町村名 FROM 合併List ORDER BY CODE ASC";
					dataReader=cmd.ExecuteReader();
					while (dataReader.Read())
					{
						if (!dataReader.IsDBNull(dataReader.GetOrdinal("CODE")))
						{
							arCombinCityList.Add( new CAttDataListItem(dataReader["CODE"].ToString(),dataReader["市区町村名"].ToString())); 
						}
					}
					dataReader.Close();
				}
				cn.Close();
				cn.Dispose();
			}
			catch(Exception err){
				ShowErrMessage(err);
			}
			return arCombinCityList;
		}
		public bool IsCombinCity( int CityCode)
		{
			bool rc = false;
			string connstr;
			OleDbConnection cn=null;

			connstr = GetConStr(CityCode);
			try{
				cn = new OleDbConnection(connstr);
				cn.Open();

				// True when the 合併Info table exists; errors are shown and give false.
				if ( CMapFunc.CheckTableExist(cn,COMBINCITYINFO_TBLNAME))
				{
					rc = true;
				}
				cn.Close();
				cn.Dispose();
			}
			catch(Exception err){
				ShowErrMessage(err);
			}
			return rc;
		}

		/// <summary>
		/// 市区町村が山分けされた場合、対象となる市区町村コードのリストを返却する
		/// </summary>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		public System.Collections.ArrayList CheckGetCityPositonEx(Int32 CityCode)
		{
			OleDbConnection cn=null;
			OleDbCommand cmd = null;
			OleDbDataReader dataReader =null;
			string connstr;
			System.Collections.ArrayList arCityCode = new System.Collections.ArrayList();
			// Starts with the five-digit input code; for a merged city it is replaced by all
			// member codes.
			arCityCode.Add(CityCode.ToString("00000"));

			connstr = GetConStr(CityCode);
			try{
				cn = new OleDbConnection(connstr);
				cn.Open();

				if (CMapFunc.CheckTableExist(cn,COMBINCITYINFO_TBLNAME))
				{
					arCityCode.Clear();
					cmd=cn.CreateCommand();
					cmd.CommandText="SELECT CODE FROM 合併List ORDER BY CODE ASC";
					dataReader=cmd.ExecuteReader();
					while (dataReader.Read())
					{
						if (!dataReader.IsDBNull(dataReader.GetOrdinal("CODE")))
						{
							arCityCode.Add(dataReader["CODE"].ToString()); 
						}
					}
					dataReader.Close();
				}
				cn.Close();
				cn.Dispose();
			}
			catch(Exception err){
				ShowErrMessage(err);
			}
			return arCityCode;
		}

		/// <summary>
		/// 結合後のコードを返却する
		/// </summary>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		public string CheckGetCityNewCode( Int32 CityCode )
		{
			// Returns the code in five-digit form, without any lookup.
			string sRetCode = CityCode.ToString("00000");
			return sRetCode;
		}

		/// <summary>表示地域が存在しているかを確認する</summary>
		public bool CheckDataInstall()
		{
			string ULayer	= GetRsnConStr();
			bool rc			= true;
			OleDbConnection Connection = new OleDbConnection(ULayer);
			Connection.Open();
			OleDbCommand command = Connection.CreateCommand();
			command.CommandText = 
				"SELECT COUNT(*) FROM MAP_INSTALL";
			try {
				// True when MAP_INSTALL has rows; a query error gives false.
				int count = (int)command.ExecuteScalar();
				if (count < 1)
				{
					rc = false;
				}
			}
			catch{
				rc = false;
			}
			return rc;
		}


		/// <summary>増加したデータの正当性をチェックする
		/// 条件　
		/// 　　　街界地域が無い市区町村の場合
		///        50000スケールは 街界地域が無いので使用出来ない。
		///　	   市区町村が増加した件にかかわらず、地図DB内に街界地域の定義がない市区町村で
		///　	   ULayerに、路線等,凡例線等,街区線,凡例表示,状況類似,地価調査記号,公示地価記号,相続路線が登録され、
		///　	   条件１のデータがある場合はエラーが発症する。抽出方法はわからない。
		///　	   対応方法→エラーメッセージのとおり、50000スケールで開かない旨を表示するが、エラーを返却
		///
		/// </summary>
		/// <returns></returns>
		public bool CheckTownExist(int CityCode)
		{
			bool rc = true;
			int nCnt = 0;
			System.Collections.ArrayList arCityCode;
			OleDbConnection cn = null;
			OleDbCommand cmd;
			// Two or more codes mean a merged city, which is accepted without a check; otherwise
			// the single code is checked.
			arCityCode = this.CheckGetCityPositonEx(CityCode);

			//合併後なので、判断には関係なくなるコードとする
			if ( 2 <= arCityCode.Count )
			{
				return true;
			}
			else
			{
				if (0 < arCityCode.Count )
				{
					CityCode = Convert.ToInt32(arCityCode[0]);
				}
			}

			// Counts the 市区町村範囲 rows for the city in the background map database; errors are shown
			// and leave the result true.
			cn=new OleDbConnection(StrConMap);
			cn.Open();
			cmd = cn.CreateCommand();
			cmd.CommandText = "SELECT COUNT(*) FROM 市区町村範囲 WHERE 都道府県市区町村コード=" + CityCode.ToString();
			try{
				nCnt = (int)cmd.ExecuteScalar();
				rc = nCnt > 0;
			}
			catch ( Exception err ) {
				ShowErrMessage(err);
			}
			finally
			{
				cmd.Dispose();
				cn.Close();
				cn.Dispose();
			}
			return rc;
		}


		/// <summary>表示される倍率を無理やり変更する
		/// 市区町村に、街界地域が無い場合は２００の倍率以下の情報は表示しない</summary>
		public void SetArea2Zoom()
		{
			// The research-map minimum is fixed; the maximum depends on whether the edit city has
			// town areas.
			this.MapCtrl1.SetDrawMapMin(MapNoMode.Research, 0.2);
			if( CheckTownExist(EditCityCode) )
			{
				//属性情報の最低MAX値でセットすればよい
				this.MapCtrl1.SetDrawMapMax(MapNoMode.Research, MapCtrl1.MapScaleToZoomSize(5000));
				return;
			}
			// Without town areas the maximum becomes 2000, and element visibility limits of 10 or
			// more are capped at 20, as in SetMapAttrInfo.
			this.MapCtrl1.SetDrawMapMax(MapNoMode.Research, 2000);
			CMapAttrInfo mapattr = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID, MapNoMode.Research);
			if( mapattr != null )
			{
				foreach(CLineAttrInfo attrinfo in mapattr.LineAttrInfos.Values )
				{
					if( attrinfo.VisibleMax >= 10 )
					{
						attrinfo.VisibleMax = 20.0;
					}
				}
				foreach(CPolyAttrInfo attrinfo in mapattr.PolyAttrInfos.Values )
				{
					if( attrinfo.VisibleMax >= 10 )
					{
						attrinfo.VisibleMax = 20.0;
					}
				}
				foreach(CTextAttrInfo attrinfo in mapattr.TextAttrInfos.Values )
				{
					if( attrinfo.VisibleMax >= 10 )
					{
						attrinfo.VisibleMax = 20.0;
					}
				}
				foreach(CSymbAttrInfo attrinfo in mapattr.SymbAttrInfos.Values )
				{
					if( attrinfo.VisibleMax >= 10 )
					{
						attrinfo.VisibleMax = 20.0;
					}
				}
				MapCtrl1.SetMapAttrInfo(MapCtrl1.TemplateID, mapattr);
			}
		}

		/// <summary>
		/// スケールバー描画
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MapCtrl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Drawn only when the environment enables the scale bar; the helper object is created
			// on the first paint.
			if( this.EnvInfo.bDispMapScalse )
			{
				if( m_ScaleBar == null )
				{
					m_ScaleBar = new CScaleBar(this);
				}

				// ペンを作成
				Pen myPen = new Pen( Color.Black );

				myPen.Width = 1;

				//Barの各点を作成　右枠線から３０pix
				int nY   = MapCtrl1.ClientRectangle.Bottom - 20;     //[Pixel]枠に対して－２０した値をセット
				// The right end sits 30 px from the right edge and 20 px above the bottom, for
				// example (770, 580) in an 800x600 client area.
				Point pntRight = new Point( MapCtrl1.ClientRectangle.Right -30, nY );
				Point pntTop;
				Point pntBottom;
				// Tick marks run from 10 px above to 2 px below the bar line.
				pntTop    = new Point( pntRight.X, nY - 10 );			//Y軸[Pixel]アナウンスライン値
				pntBottom = new Point( pntRight.X, nY + 2);				//Y軸[Pixel]アナウンスライン値

				//ノッチ線を描画
				e.Graphics.DrawLine( myPen, pntTop, pntBottom );

				// The left end is XLength pixels further left, with the length taken from
				// CScaleBar.
				Point pntLeft = new Point( pntRight.X- m_ScaleBar.XLength, nY);

				pntTop = new Point( pntLeft.X, nY - 10);		//Y軸[Pixel]アナウンスライン値
				pntBottom = new Point( pntLeft.X, nY + 2);		//Y軸[Pixel]アナウンスライン値
				
				//ノッチ線を描画
				e.Graphics.DrawLine( myPen, pntTop, pntBottom );
					
				//メジャー線幅
				myPen.Width = 5;
				// The bar itself is drawn 5 px wide between the two ticks.
				e.Graphics.DrawLine( myPen, pntLeft, pntRight );

				// Right label: the maximum distance plus the unit from GetMeasure, on a white box
				// 30 px above the bar and ATTR_MAXLEN px left of the right end.
				string sDest = m_ScaleBar.MaxDispScale.ToString();		//最大値
				sDest += m_ScaleBar.GetMeasure();						//メジャー（[m]or[Km]）

				//最大値描画位置
				pntTop = new Point( pntRight.X - ATTR_MAXLEN,  pntRight.Y -30);			//[Pixel]属性情報値

				Rectangle rect;

				//属性情報
				Size size = m_ScaleBar.GetBackRectMax();
				rect = new Rectangle(pntTop, size);
				e.Graphics.FillRectangle( Brushes.White, rect);


				System.Drawing.Font font;
				font  = new System.Drawing.Font("ＭＳ Ｐ明朝", 12, FontStyle.Bold);
				e.Graphics.DrawString( sDest, font, Brushes.Black, pntTop );


				
				//０ｍの描画位置
				pntTop = new Point( pntLeft.X - ATTR_MAXLEN,  pntRight.Y -30);			//[Pixel]属性情報値


				// Left label: "0" plus the unit, with its own background size.
				size = m_ScaleBar.GetBackRectMin();
				rect = new Rectangle(pntTop, size);
				e.Graphics.FillRectangle( Brushes.White, rect);


				font  = new System.Drawing.Font("ＭＳ Ｐ明朝", 12, FontStyle.Bold);
				e.Graphics.DrawString( "0" + m_ScaleBar.GetMeasure(), font, Brushes.Black, pntTop );



				//中間位置を表示
				Point pntMiddle;
				// Middle tick, from 30 to 20 px above the bottom, at the bar's midpoint.
				pntMiddle = new Point((pntLeft.X + pntRight.X)/2, MapCtrl1.ClientRectangle.Bottom - 30);
				pntBottom = new Point((pntLeft.X + pntRight.X)/2, MapCtrl1.ClientRectangle.Bottom - 20);

				myPen.Width = 1;
				e.Graphics.DrawLine(myPen, pntMiddle, pntBottom);
			}
		}

		public void CheckConsiArea()
		{
			// Shares the lazily created CAttrCheckStart with the CheckStart property.
			if( m_CheckStart == null )
			{
				m_CheckStart = new CAttrCheckStart(this);
			}
			m_CheckStart.CheckConsiArea();
		}


		/// <summary>類似地域から要因項目テーブルへの登録を行う</summary>
		/// <param name="sql"></param>
		private int FactorByRij(string sql)
		{
			int rc = 0;
			string
				connstr = GetConStr(m_EditCityCode,true);
			// Runs one statement against the edit city's database, simulation-aware; returns the
			// number of rows affected, or 0 after writing the error to the console.
			OleDbConnection cn=new OleDbConnection(connstr);
			using( OleDbCommand cmd = cn.CreateCommand() ) {
				try {
					cn.Open();
					cmd.CommandText = sql;
					rc = cmd.ExecuteNonQuery();
				}
				catch( Exception err ) {
					Console.WriteLine(err.Message);
				}finally
				{
					cn.Close();
					cn.Dispose();
				}
			}
			return rc;
		}


		/// <summary>
		/// 状況類似に紐づいた要因項目を削除する	
		/// </summary>
		/// <param name="strJkoNo">状況類似番号</param>
		/// <returns>処理件数</returns>
		public int DelFactorByRij(string strJkoNo)
		{
			// A null or empty number returns -1 without touching the database.
			if( strJkoNo == "" || strJkoNo == null )
			{
				return -1;
			}

			string sql =
				"Delete  FROM M_要因" +
				" Where 状況類似番号 ='" + EscapeSqlText(strJkoNo) + "'";
			return FactorByRij(sql);
		}
		
		/// <summary> 状況類似の削除に紐付いた路線の
		///           要因登録を解除
		/// </summary>
		/// <param name="RsnData"></param>
		/// <param name="strJkoNo"></param>
		/// <returns></returns>
		public int DelFactorByRsn(CRsnData RsnData, string strJkoNo)
		{
			if( strJkoNo == "" || strJkoNo == null )
			{
				return -1;
			}

			// Deletes only the rows of this route link code under the given similar-area number.
			string sql =
				"Delete * FROM M_要因" +
				" Where EL = '" + EscapeSqlText(RsnData.LinkCode) + "'" +
				" AND 状況類似番号 ='" + EscapeSqlText(strJkoNo) + "'";
			
			return FactorByRij(sql);
		}

		/// <summary>
		/// 状況類似の変更に紐づいた要因項目を変更する
		/// </summary>
		/// <param name="OrgJkoNo">変更前の状況類似番号</param>
		/// <param name="NewJkoNo">変更後の状況類似番号</param>
		/// <returns>処理件数</returns>
		public int EditFactorbyRij(string OrgJkoNo,string NewJkoNo)
		{
			if( OrgJkoNo == "" || OrgJkoNo == null )
			{
				return -1;
			}
			if( NewJkoNo == "" || NewJkoNo == null )
			{
				return -1;
			}

			// Moves every factor row from the old number to the new one.
			string sql =
				"Update  M_要因 SET 状況類似番号 = '" + EscapeSqlText(NewJkoNo) + "'" +
				" Where 状況類似番号 ='" + EscapeSqlText(OrgJkoNo) + "'";
			
			return FactorByRij(sql);
		}


		/// <summary>
		/// 要因項目テーブルへのＥＬ番号削除を行う
		/// </summary>
		/// <param name="strEL"></param>
		/// <returns></returns>
		
		public int DelFactorByRsn(string strEL)
		{
			// Deletes all factor rows of the link code.
			if( strEL == "" || strEL == null )
			{
				return -1;
			}

			string sql =
				"Delete * FROM M_要因" +
				" Where EL ='" + EscapeSqlText(strEL) + "'";
			return FactorByRij(sql);
		}

		/// <summary>
		/// 要因項目テーブルへの登録を行う
		/// </summary>
		/// <param name="LinkCode"></param>
		/// <param name="JkoNo"></param>
		/// <returns></returns>
		public int AddFactorByRsn(string LinkCode, string JkoNo)
		{
			int rc = 0;
			string
				connstr = GetConStr(m_EditCityCode,true);
			OleDbConnection cn = new OleDbConnection(connstr);
			OleDbDataReader dr = null;
			try{
				cn.Open();
				using( OleDbCommand cmd = cn.CreateCommand() ) {

					// Copies the factor settings of a similar area to a route. It returns -1 when
					// the area has no factor rows; otherwise each distinct setting is inserted
					// with the new EL and 0 is returned.
					cmd.CommandText = "SELECT Count(*) FROM M_要因 WHERE 状況類似番号 = '" + EscapeSqlText(JkoNo) + "'";
					int nCnt = (int)cmd.ExecuteScalar();
					if( nCnt < 1 )
					{
						return -1;
					}

					cmd.CommandText = "SELECT DISTINCT 要因項目CODE,要因項目TableNo,要因条件名称,要因条件項目,要因条件項目CODE " +
						" FROM M_要因 WHERE 状況類似番号 = '" + EscapeSqlText(JkoNo) + "'";
					dr = cmd.ExecuteReader();

					//先にリストに追加し、サーチ終了後Insert
					ArrayList al = new ArrayList();
					// The reader is drained into a list and closed first, because the same
					// connection cannot run the inserts while a reader is open.
					object[] values;
					while( dr.Read() )
					{
						values = new object[dr.FieldCount];
						dr.GetValues(values);
						al.Add(values);
					}
					dr.Close();
					foreach( object[] row in al )
					{
						// All values are inserted as quoted text after escaping.
						cmd.CommandText = string.Format("INSERT INTO M_要因( EL,要因項目CODE,要因項目TableNo,要因条件名称,要因条件項目,要因条件項目CODE, 状況類似番号) "
															+ " VALUES ('{0}', '{1}','{2}','{3}','{4}','{5}' ,'{6}' ) ",
															EscapeSqlText(LinkCode),
															EscapeSqlText(Convert.ToString(row[0])),
															EscapeSqlText(Convert.ToString(row[1])),
															EscapeSqlText(Convert.ToString(row[2])),
															EscapeSqlText(Convert.ToString(row[3])),
															EscapeSqlText(Convert.ToString(row[4])),
															EscapeSqlText(JkoNo));
						cmd.ExecuteNonQuery();
					}
				}
			}
			finally
			{
				//Closeしていなかったら、Closeする
				if( dr != null && !dr.IsClosed )
				{
					dr.Close();
				}
				
				cn.Close();
				cn.Dispose();
			}
			return rc;
		}

		#region Wikiの件（Win32API）

		public static string GetPrivateProfileString(string AppName, string KeyName, string FileName)
		{
			// Reads the key into an unmanaged buffer; a missing key gives the default empty
			// string, and a bare file name such as ROSENMAP.INI is looked up in the Windows
			// directory.
			System.IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
			GetPrivateProfileString(AppName, KeyName, "", ptr, 256, FileName);
			string strBack = System.Runtime.InteropServices.Marshal.PtrToStringAuto(ptr);
			// The unmanaged buffer is freed after the string has been copied out.
			System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
			return strBack;
		}




		#endregion


		#region マップ指定色の取得
		public CLineAttrInfo GetMapLineAttr(int LayerNo)
		{
			// Returns the copy cached in EnvInfo when present. Otherwise it copies the attribute
			// from the common map template and caches it, so later template changes are not seen
			// until InitInfo clears the cache.
			CLineAttrInfo attrinfo = m_EnvInfo.MapLineAttrs[LayerNo];
			if( attrinfo == null )
			{
				CMapAttrInfo mapattr = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID, MapNoMode.Common);
				if( mapattr != null ) {
					attrinfo = mapattr.LineAttrInfos[LayerNo];
					if( attrinfo != null )
					{
						attrinfo = attrinfo.GetNewObject();
						m_EnvInfo.MapLineAttrs.Add(attrinfo);
					}
				}
			}
			return attrinfo;
		}

		public CPolyAttrInfo GetMapPolyAttr(int LayerNo)
		{
			// Same caching, for polygon attributes.
			CPolyAttrInfo attrinfo = m_EnvInfo.MapPolyAttrs[LayerNo];
			if( attrinfo == null )
			{
				CMapAttrInfo mapattr = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID, MapNoMode.Common);
				if( mapattr != null ) {
					attrinfo = mapattr.PolyAttrInfos[LayerNo];
					if( attrinfo != null )
					{
						attrinfo = attrinfo.GetNewObject();
						m_EnvInfo.MapPolyAttrs.Add(attrinfo);
					}
				}
			}
			return attrinfo;
		}

		#endregion

		public bool Check_AttributeCityCode(int CityCode, DataKind kind)
		{
			bool rc = false;
			int nTemp;
			object oTemp = null;

			try
			{
			    // Cities outside the display set are rejected; a lookup failure also returns
			    // false.
			    oTemp = m_DispMapCodes[CityCode];
				if (oTemp == null) 
				{
					return false;
				}
				nTemp = (int) oTemp;
			}
			catch
			{
				return false;
			}

			//編集地区街区はOK 
			if (nTemp == this.EditCityCode) 
			{
				// The edit city always shows its attributes.
				return true;
			}

			// Other displayed cities depend on the environment flag for the kind; Tika and Kouji
			// share one flag.
			switch(kind)
			{
				
				case DataKind.Rsn:
					rc = m_EnvInfo.bDispOtherRsn;
					break;
				case DataKind.Hjn:
					rc = m_EnvInfo.bDispOtherHjn;
					break;
				case DataKind.Rij:
					rc = m_EnvInfo.bDispOtherRij;
					break;
				case DataKind.Szk:
					rc = m_EnvInfo.bDispOtherSzk;
					break;
				case DataKind.Tika:
				case DataKind.Kouji:
					rc = m_EnvInfo.bDispOtherTika;
					break;
				case DataKind.Bairitu:
					rc = m_EnvInfo.bDispOtherBai;
					break;
				default:
					rc = false;
					break;
			}
			return rc;
		}


		/// <summary>市区町村コードの特殊な取得方法</summary>
		/// <remarks>路線価図でのみ市区町村コードがMapLayerInfo内に配置されていた為、
		///地図を読み込むと、市区町村を取得できないバグがあった。</remarks>
		public int GetCityCodeFromAMObject(CAMObject am)
		{
			int nCityCode = 0;
			// The object must be a group. The Flag of its last polygon member is returned, or 0
			// when it has none.
			foreach( CAMObject ulayer in ((CUGroup)am.ULayerObject).ULayerObjects.Search(UFigureType.UPOLYGON))
			{
				nCityCode = ulayer.ULayerObject.Flag;
			}
			return nCityCode;
		}

		/// <summary>背景切替メニューから利用されるULayerの更新(2003)＞</summary>
		public static void RsnK_VersionUp()
		{
			OleDbConnection cn = null;
			OleDbCommand cmd = null;
			OleDbDataAdapter adapter = null;

			// Upgrades the master database schema in place by adding the missing AttMdb columns
			// and the MAP_PATH table; errors are shown, not thrown.
			string RsnK = System.IO.Path.Combine(Application.StartupPath, RSNK_MDB);
			//ファイルが存在したら
			if( !File.Exists(RsnK) ) return;

			try{
				cn=new OleDbConnection(GetCatFileMdbConStr(RsnK));
				cn.Open();
				cmd = cn.CreateCommand();
				adapter = new OleDbDataAdapter( "SELECT * FROM AttMdb", cn );
				DataTable table = new DataTable("AttMdb");
				// Column checks use a DataTable filled from AttMdb, whose columns mirror the
				// table.
				adapter.Fill(table);

				//Version2.4.5 より BaseIdentity の追加とAttMdbの初期化
				//背景地図契約年度を追加
				if( !table.Columns.Contains("BaseIdentity") )
				{
					// Each new BaseIdentity value copies the Identity of its row, for the listed
					// groups.
					cmd.CommandText = "ALTER TABLE AttMdb ADD BaseIdentity CHAR(255)";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2004' WHERE Identity = '2004'";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2005' WHERE Identity = '2005'";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '0052' WHERE Identity = '0052'";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2601' WHERE Identity = '2601'";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2602' WHERE Identity = '2602'";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "UPDATE AttMdb SET BaseIdentity = '2603' WHERE Identity = '2603'";
					cmd.ExecuteNonQuery();

				}
				//Version2.4.6 DBVer を追加
				if( !table.Columns.Contains("DBVer") )
				{
					cmd.CommandText = "ALTER TABLE AttMdb ADD DBVer CHAR(255)";
					cmd.ExecuteNonQuery();
				}

				//Version2.4.6 Map を追加 計算上での背景地図情報を取得
				if( !table.Columns.Contains("Map") )
				{
					// The new Map column is set to "2003" for every row.
					cmd.CommandText = "ALTER TABLE AttMdb ADD Map CHAR(4)";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "UPDATE AttMdb SET Map = '2003'";
					cmd.ExecuteNonQuery();
				}

				//地図パステーブルが無ければ作成し、標準パスを登録する
				if( !GetTableName(cn, "MAP_PATH") )
				{
					// The map path comes from the INI file; an empty value falls back to a default
					// path.
					string RsnmapIni = GetPrivateProfileString( "SET", "Path", RSNMAP_INI );
					cmd.CommandText = "CREATE TABLE MAP_PATH ( [Identity] VARCHAR(4), [Name] VARCHAR(32),[Path] VARCHAR(255) )";
					cmd.ExecuteNonQuery();

					if ( 0 < RsnmapIni.Length )
					{
						cmd.CommandText = "INSERT INTO MAP_PATH([Identity],[Name],[Path]) VALUES('2003','平成16年8月配布背景地図','" + EscapeSqlText(RsnmapIni) + "')";
						cmd.ExecuteNonQuery();
					}
					else
					{
						//標準値を代入しておく
						RsnmapIni = @"C:\ROSEN\Map";
						cmd.CommandText = "INSERT INTO MAP_PATH([Identity],[Name],[Path]) VALUES('2003','平成16年8月配布背景地図','" + EscapeSqlText(RsnmapIni) + "')";
						cmd.ExecuteNonQuery();
					}								
				}
			}
			catch( Exception err ) {
				MessageBox.Show(err.Message);
			}
			finally
			{
				if( adapter != null )
					adapter.Dispose();
				if( cmd != null )
					cmd.Dispose();
				if( cn != null )
					cn.Close();
			}
		}

		/// <summary>データベースにテーブルが存在するかを確認する</summary>
		/// <param name="con">コネクション</param>
		/// <param name="tbname">テーブル名</param>
		/// <returns>true 存在 false テーブル無し</returns>
		public static bool GetTableName( OleDbConnection con, string tbname )
		{
			// Scans the user tables for an exact name; errors are shown and rethrown.
			Hashtable tblh = new Hashtable();
			DataTable table = null;
			bool bExist = false;
			try
			{
				table = con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables ,new object[] {null, null, null, "TABLE"});
				foreach( DataRow row in table.Rows )
				{
					if( row["TABLE_NAME"].ToString() == tbname )
					{
						bExist = true;
						break;
					}
				}
				table.Dispose();
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
				throw;
			}
			return bExist;
		}
	
				
		/// <summary>データベースに存在する全テーブルを取得する</summary>
		/// <param name="mdb">mdbファイル名</param>
		/// <returns>テーブル名の一覧</returns>
		public static Hashtable GetTableNameList( string mdb )
		{
			Hashtable rethash = new Hashtable();
			DataTable table = null;
			OleDbConnection con = null;
			try
			{
				con = new OleDbConnection(GetCatFileMdbConStr(mdb));
				con.Open();
				table = con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables ,new object[] {null, null, null, "TABLE"});
				foreach( DataRow row in table.Rows )
				{
					// The name serves as both key and value, so callers can use ContainsKey.
					rethash.Add( row["TABLE_NAME"].ToString(), row["TABLE_NAME"].ToString() );
				}
				table.Dispose();
				con.Close();
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
				// Errors are shown and rethrown.
				throw;
			}
			return rethash;
		}


		/// <summary>登録済みデータをアップデートする</summary>
		public void VersionUp_RsnK_AttMdb()
		{
			RsnK_VersionUp();
		}

		/// <summary>データグループ名を取得</summary>
		public string GetGroupName()
		{
			// Title of the active data group, or グループ不明 when there is none.
			DataTable dt = GetDataTable("SELECT Title FROM AttMdb WHERE Identity = '" + MapViewTblIdentity + "'",GetRsnConStr());
			if( dt == null )
			{
				return "グループ不明";
			}
			if( dt.Rows.Count == 0 )
			{
				return "グループ不明";
			}
			return dt.Rows[0][0].ToString();
		}

		/// <summary>０００５２のデータベースに書き込む</summary>
		public void WriteMapView0052DataDay( int CityCode )
		{
			DataTable dt = GetDataTable("SELECT BaseIdentity FROM AttMdb WHERE Identity = '" + MapViewTblIdentity + "'",GetRsnConStr());
			if( dt == null )
			{
				return;
			}
			if( dt.Rows.Count == 0 )
			{
				return;
			}
			// Fixed day rows are written only when the active group's BaseIdentity is "0052".
			string base_identity = dt.Rows[0][0].ToString().Trim();

			if(base_identity == "0052")
			{
				string[] writeDate = new string[5];
				writeDate[0] = CityCode.ToString("00000");
				writeDate[1] = "平成14年1月1日";
				writeDate[2] = "平成16年7月1日";
				writeDate[3] = "平成17年1月1日";

				writeDate[4] = "平成16年分";
			
				using( OleDbConnection con = new OleDbConnection(GetConStr(CityCode)) ) {
					using( OleDbCommand cmd = con.CreateCommand() ) {
						try {
							con.Open();
							// Each table is emptied and given a single row for this city.
							cmd.CommandText = "DELETE * FROM S_InvDay";
							cmd.ExecuteNonQuery();

							cmd.CommandText = "INSERT INTO S_InvDay VALUES('" + writeDate[0] + "','" + writeDate[1] + "','" + writeDate[2] + "','" + writeDate[3] + "')";
							cmd.ExecuteNonQuery();

							cmd.CommandText = "DELETE * FROM S_SozokDay";
							cmd.ExecuteNonQuery();
							cmd.CommandText = "INSERT INTO S_SozokDay VALUES('" + writeDate[0] + "','" + writeDate[4] + "')";
							cmd.ExecuteNonQuery();
						}
						finally {
							con.Close();
						}
					}
				}
			}
		}

		/// <summary>戻り値が1の場合、市区町村マスターは切り替え済み</summary>
		public int CheckLoadStting()
		{
			string Title;
			string Identity;
			// Returns 2 when there is no usable settings file, 1 when the file names an identity
			// other than the active table's, and 0 when the identities match.
			if( RsnViewSttingLoadFile( out Title, out Identity) ) {
				if( Identity != MapViewTblIdentity ) {
					return 1;
				}
				return 0;
			}
			else{
				return 2;
			}
					
		}

		public bool RsnViewSttingLoadFile( out string Title, out string Identity )
		{
			Title = "";
			Identity = "";
			try
			{
				XmlDocument Doc = new XmlDocument();
				XmlNode node;
				// Any read error, including a missing Title or Identity node, makes the load
				// return false, leaving the out values as set so far.
				string sXMLFile = Path.Combine(Application.StartupPath, CRsnCommon.VIEWCONFIGFILE);
				//Identityのファイルが存在したら
				if( !File.Exists(sXMLFile) ) 
				{
					return false;
				}

				Doc = new XmlDocument();
				Doc.Load(sXMLFile);

				node = Doc.SelectSingleNode("Group/Title");
				Title = node.InnerText;
				node = Doc.SelectSingleNode("Group/Identity");
				Identity = node.InnerText;
			}
			catch
			{
				return false;
			}
			return true;
		}

		public bool RsnViewSttingSaveFile()
		{
			try
			{
				// Overwrites the file using the system default encoding and two-space indentation.
				XmlTextWriter xtw = new XmlTextWriter(Path.Combine(Application.StartupPath, CRsnCommon.VIEWCONFIGFILE), Encoding.Default );
				xtw.Formatting = Formatting.Indented;
				xtw.Indentation = 2;
				xtw.WriteStartDocument(); 
				xtw.WriteStartElement(@"Group");
				// Saves DataGroupName and the identity of the active MAP_VIEW table.
				xtw.WriteElementString("Title", CRsnCommon.DataGroupName);
				xtw.WriteElementString("Identity", CRsnCommon.MapViewTblIdentity);
				xtw.WriteEndElement();
                xtw.Flush();
                xtw.Close();  
			}
			catch
			{
				return false;
			}
			return true;
		}


		/// <summary>
		/// 時点修正期間テーブルを取得する
		/// </summary>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		public DataTable GetJitenKikanTable(int CityCode)
		{
			// Period table of the city's real attribute database.
			return GetDataTable("SELECT CODE,期間１,期間2,期間3 FROM R_SYUUSEIRITU", CityCode);
		}

		/// <summary>
		/// 期間1を返す。時点修正確認メニューでの
		/// </summary>
		/// <returns></returns>
		public string GetJitenKikan(int CityCode, out string kikan1, out string kikan2, out string kikan3)
		{
			string code = "1";
			DataTable dt;
			DataRow nrow;

			// Reads the two rows with the highest CODE, from the simulation copy when applicable.
			dt = this.GetDataTableSimEx("SELECT TOP 2 * FROM R_SYUUSEIRITU ORDER BY CODE DESC",CityCode);
			kikan1 = "";
			kikan2 = "";
			kikan3 = "";
			try
			{
				// When the top row's 期間１ starts with "H11", the second row is used. With fewer
				// than two rows, all three periods are set to 不明 and "1" is returned.
				if( 2 <= dt.Rows.Count )
				{
					//１行めに削除データもあるから、ここで絞込みを行う
					if(dt.Rows[0]["期間１"].ToString().Substring(0,3) == "H11" )
					{
						nrow = dt.Rows[1];
					}
					else
					{
						nrow = dt.Rows[0];
					}
					code = nrow["CODE"].ToString();
					kikan1 = nrow["期間１"].ToString();
					kikan2 = nrow["期間2"].ToString();
					kikan3 = nrow["期間3"].ToString();
				
					return code;
				}
				else
				{
					kikan1 = "不明";
					kikan2 = "不明";
					kikan3 = "不明";
				}
			}
			catch{}
			// An exception, such as a period shorter than three characters, is swallowed and the
			// default code "1" is returned.
			return code;
		}
		#region 背景図関連
		public static string GetMapIdentity( string mapviewidentity )
		{
			string connect = GetRsnConStr();

			// Map column of the AttMdb row, trimmed; "" when there is no row.
			DataTable table = GetDataTable("SELECT * FROM AttMdb WHERE Identity = '" + EscapeSqlText(mapviewidentity) + "'", connect);
			if( null == table || 0 == table.Rows.Count )
			{
				return "";
			}
			return table.Rows[0]["Map"].ToString().Trim();
		}

		/// <summary>
		/// Uses the static MapIdentity.
		/// </summary>
		public static string GetInstallMapPath()
		{
			//RsnKから値を取得する
			return GetInstallMapPath(MapIdentity);
		}

		public static string GetInstallMapPath( string mapIdentity )
		{
			string connect = GetRsnConStr();

			// Path column of MAP_PATH for the identity, or "" when there is none.
			DataTable table = GetDataTable("SELECT * FROM MAP_PATH WHERE Identity = '" + EscapeSqlText(mapIdentity) + "'", connect);
			if( null == table || 0 == table.Rows.Count )
			{
				return "";
			}
			return table.Rows[0]["Path"].ToString();
		}
		#endregion

		#region *** 相続塗りつぶしファイルを作成 ***
		public static void Sozoku_Bitmap2006(Form Owner)
		{
			// Collects the prefecture ULayer paths of every data group whose BaseIdentity is
			// "2603" and whose MAP_VIEW table exists, then passes them to IsSozokuInsert.
			string RsnK = Path.Combine(Application.StartupPath, RSNK_MDB);
			if( !File.Exists(RsnK) )
			{
				return;
			}

			Hashtable RsnKTableName = GetTableNameList(RsnK);

			DataTable Root = GetDataTable("SELECT * FROM AttMdb where BaseIdentity = '2603'",
				GetCatFileMdbConStr(RsnK));
			if( Root == null || Root.Rows.Count == 0 )
			{
				return;
			}

			DataTable Harf;
			string ident, title, mapviewname;
			int nPref;
			ArrayList Paths = new ArrayList();

			foreach( DataRow row in Root.Rows )
			{
				ident = row["Identity"].ToString();
				mapviewname = "MAP_VIEW" + ident;
				title = Path.Combine(row["RootPath"].ToString(), "AttMdb" + ident);

				if( RsnKTableName.ContainsKey( mapviewname ) )
				{
					Harf = GetDataTable("SELECT DISTINCT 都道府県コード FROM " + mapviewname, GetCatFileMdbConStr(RsnK));
					foreach( DataRow Harfrow in Harf.Rows )
					{
						nPref = Convert.ToInt32(Harfrow[0].ToString());
						// The path is <RootPath>\AttMdb<identity>\<pref>\<pref>ULayer.mdb.
						Paths.Add( new InsertSozokuData(
								Path.Combine(title, nPref.ToString("00"), nPref.ToString("00") + "ULayer.mdb"),
								nPref));
					}
				}
			}
			CRsnCommon.IsSozokuInsert(Paths, Owner);
		}

		/// <summary>相続税路線価で塗りつぶしを行う</summary>
		public static void IsSozokuInsert( ArrayList DataPaths, Form Owner)
		{
			//Access接続
			OleDbConnection cn = null;
			OleDbConnection cn2 = null;
			OleDbCommand cmd = null;
			OleDbDataReader dr = null;
			// Progress dialog, shown only once an insert has happened.
			frmMakeCache dlg = new frmMakeCache(true);
			dlg.Owner = Owner;

			string ulayerpath;
			string configPath;
			int nkey;
			CMapIntList bitmapList = new CMapIntList();
			CMapIntList retulayerList = new CMapIntList();
			CMapIntList bordlayerList = new CMapIntList();
			
			// Nothing is done without paths, or without RsnConfig.dat beside the executable.
			if( DataPaths.Count == 0 )
			{
				return;
			}

			configPath = Path.Combine(Application.StartupPath, "RsnConfig.dat");
			if( !File.Exists(configPath) )
			{
				return;
			}
			try{
				// RsnConfig.dat is opened as a Jet database; its connection runs the inserts into
				// each ULayer file.
				cn=new OleDbConnection(GetCatFileMdbConStr(configPath));
				cn.Open();
				cmd = cn.CreateCommand();

				foreach( InsertSozokuData ulayerdatpath in DataPaths )
				{
					bitmapList.Clear();
					retulayerList.Clear();
					bordlayerList.Clear();

					ulayerpath = ulayerdatpath.UlayerPath;
					nkey = ulayerdatpath.AreaCode;
					//ファイルが存在したら
					if ( File.Exists(ulayerpath) )
					{
						cn2 = new OleDbConnection(GetCatFileMdbConStr(ulayerpath));
						cn2.Open();
						OleDbCommand cmd2 = cn2.CreateCommand();
						// Three lists are read: cities with inheritance-tax lines, cities that
						// already have bitmaps, and the configured cities of the prefecture.
						cmd2.CommandText = "SELECT DISTINCT FLGDRAW FROM LINE30";
						dr = cmd2.ExecuteReader();
						while ( dr.Read() )
						{
							bitmapList.Add( Convert.ToInt32(dr[0]) );
						}
						dr.Close();

						cmd2.CommandText = "SELECT DISTINCT FLGDRAW FROM BITMAP30";
						dr = cmd2.ExecuteReader();
						while ( dr.Read() )
						{
							retulayerList.Add( Convert.ToInt32(dr[0]) );
						}
						dr.Close();

						// Configured cities are those with CODE from pref*1000 up to, but
						// excluding, (pref+1)*1000, for example 13000 to 13999 for prefecture 13.
						cmd.CommandText = "SELECT * FROM CITYCODE WHERE CODE >= " + nkey *1000 + " AND CODE < " + (nkey+1) * 1000;
						dr = cmd.ExecuteReader();
						while ( dr.Read() )
						{
							bordlayerList.Add( Convert.ToInt32(dr[0]) );
						}
						dr.Close();

						bool bExist = false;
						foreach (int BitmapCode in bitmapList) 
						{
							// Bitmaps are added for each city that has lines, has no bitmaps yet
							// and is configured.
							if ( !retulayerList.Exist(BitmapCode) && bordlayerList.Exist(BitmapCode) ) 
							{
								// Example: prefecture 13 and city 13101 give 101, which selects
								// the BITMAP13 rows with FLGDRAW 101 and stores them with FLGDRAW
								// 13101.
								int nCode = BitmapCode - nkey * 1000;
								// Each bitmap becomes a 64 by 64 box centred on MAPX, MAPY (MAPX
								// 5000 gives 4968 to 5032), with a WMF file name built from
								// STRFILENAME.
								cmd.CommandText = "INSERT INTO [;DATABASE=" + ulayerpath + "].[BITMAP30]"
									+ " SELECT [MAPX]-32 AS [RCLEFT],[MAPY]-32 AS [RCTOP],[MAPX]+32 AS [RCRIGHT],[MAPY]+32 AS [RCBOTTOM],[LINKCODE],64 AS [BIWIDTH],64 AS [BIHEIGHT],[NORIENTATION],"
									+ "'WMF\\R'+CSTR([STRFILENAME])+'.WMF' AS [STRFILENAME],[FLGDRAW]+"
									+ nkey * 1000
									+ " AS [FLGDRAW],0 AS [SELLSECOND],0 AS [SELLTHIRD]"
									+ ",0 AS [SELLFOUR],0 AS [TRANSPARENTCOLOR],0 AS [TRANSPARENTFLG],255 AS [AVALUE],NULL AS [NAME] FROM [BITMAP" + nkey + "] WHERE FLGDRAW=" + nCode.ToString();
								cmd.ExecuteNonQuery();
								bExist = true;
							}
						}

						// The ULayer connection is closed before the dialog processes the file.
						cmd2.Dispose();
						cn2.Close();
						cn2.Dispose();

						// Files that gained bitmaps are processed by the dialog, which is shown on
						// first use.
						if( bExist ) 
						{
							if( !dlg.Visible ) 
							{
								dlg.Show();
								Application.DoEvents();
							}
							dlg.StartSozoku(ulayerpath);
						}
					}
				}
				if( dlg.Visible )
				{
					dlg.Close();
				}
				dlg.Dispose();
			}
			catch( Exception err )
			{
				// Errors are rethrown; the configuration connection is closed in finally.
				throw err;
			}
			finally
			{
				if( cmd != null )
				{
					cmd.Dispose();
				}
				if( cn != null )
				{
					cn.Close();
					cn.Dispose();
				}
			}

		}
		#endregion
	}
}
