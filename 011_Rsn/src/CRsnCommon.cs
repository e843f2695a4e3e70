#define DEBUG

using ActiveMap.Map.MapObject;
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using Rsn.UIForm;
using Rsn.Factor;

namespace Rsn
{
	/// <summary>
	/// Mixes static state, shared by every instance (paths, edit city code, sim flag, map control,
	/// main form), with per-instance caches; each constructor call overwrites the static part.
	/// </summary>
	public class CRsnCommon
	{
		public const string VERSION = "Version 4.0.0";

		public const string VIEWCONFIGFILE = "RsnViewCfg.xml";

		public const string APP_NAME = "路線価等情報公開システムVer4.00";

		public const string APPCIYEXE = "AppCity.exe";
		
		/// <summary>
		/// Background map database file under the application folder, used by GetMapMDBPath.
		/// </summary>
		private const string MAP_MDB = "MapInfoR.mdb";
		/// <summary>
		/// Folder name appended to the application folder as the default attribute root;
		/// InitAttMdbViewMain replaces that root with RootPath plus "AttMdb" plus the chosen
		/// identity.
		/// </summary>
		public const string ATT_MDB = "AttMdb2003";

		public const string MAPVIEW_TBLNAME = "MAP_VIEW2003";

		public const string SIM_DIR = "Sim";			// 路線全区データ作成MDBディレクトリ
		public const string SIM_MDB = "Sim.mdb";		// 路線全区データ作成MDBファイル名
		public const string SIM_MDB_EXT = ".rsd";		// 路線全区データ作成MDBファイルの拡張子
		public const string SIM_ULAYER = "SimULayer.mdb";		// 路線全区データ作成ユーザーレイヤＭＤＢファイル名
		public const string SIM_ULAYER_EXT = ".rsu";	// 路線全区データ作成ユーザーレイヤＭＤＢファイルの拡張子

		public const string MAPTEMP = "MapTemp";		// キャッシュ用の一時ファイルディレクトリ
		public const string BAIRITSU_DIR = "BAIRITSU";	// 倍率地域用ディレクトリ
		public const string WMF_DIR = "WMF";			// 記号用WMFファイル格納ディレクトリ
		public const string ERRLOG_DIR = "ERRLOG";		// エラーログ格納ディレクトリ
		public const string USER_DIR = "User";			// ユーザー用ディレクトリ名
		public const string USER_MDB = "User.mdb";		// ユーザー用マスターMDB名
		/// <summary>
		/// Jet 4.0 provider prefix; every connection string built here is this prefix followed
		/// directly by a file path.
		/// </summary>
		public const string MDB_PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=";

		public const string RSNMAP_INI = "ROSENMAP.INI";
		public const string RSN_INI = "ROSEN.INI";
		public const string MAPINFOR_MDB = "MAPINFOR.MDB";
		public const string RSNK_MDB = "RsnK.MDB";
		private const string RSN_SYM = "RsnSymb.sym";
		public const int SCALE_MIN = 250;
		public const int SCALE_MAX = 100000;

		/// <summary>
		/// Five-digit city code of the district being edited; integer division by 1000 gives its
		/// prefecture part, and sim routing compares against this value.
		/// </summary>
		static private int m_EditCityCode = 0;		// 編集中の自治体コード

		public const string ATTMDBSORT = "AttMdbSort";
		/// <summary>
		/// Set from Application.StartupPath in the constructor; GetAppCurDirPath, the template, WMF
		/// and error-log paths and the settings XML are all built from it.
		/// </summary>
		static private string m_BasePath = null;		// 実行ファイル基準パス
		/// <summary>
		/// Root under which each prefecture has a two-digit folder holding city MDBs and the
		/// prefecture's ULayer.mdb, plus the Sim folder.
		/// </summary>
		static private string m_AttMdbFullPath = null;	// 属性ＭＤＢフルパス

		public const string COMBINCITYINFO_TBLNAME = "合併Info";
		public const string COMBINCITYLIST_TBLNAME = "合併List";

		/// <summary>
		/// Name of the MAP_VIEW table for the active data group, "MAP_VIEW" plus the identity;
		/// MapViewTblIdentity strips the prefix again.
		/// </summary>
		static private string m_MapViewTblName = null;	
		static private string m_DataGroupName = null;
		/// <summary>
		/// Value of the AttMdb.Map column for the chosen identity; GetPrefCode parses it as an
		/// integer and GetInstallMapPath uses it to find the background map folder.
		/// </summary>
		static private string m_MapIdentity = null;
		
		public const int SYMBOL_HJN_SIZE = 8;	// 標準宅地番号
		public const int SYMBOL_TIKA_SIZE = 6;	// 調査用標準地番号

		public const string ULAYER_MESH = "ULAYER_MESH";
		public const string MAPLAYER_FILE = "MapLayerInfo.dat";

		/// <summary>
		/// Current operating mode, shared through a static field; SetMode changes it and raises
		/// ChangeMode.
		/// </summary>
		static private OpMode m_Mode = OpMode.None;

		static private frmViewMain m_MainForm = null;
		public static MapCtrl pMapCtrl = null;	// ActiveX

		/// <summary>
		/// Map clients keyed 1 (background map, added by Connect), MC_SIM_KEY (Sim user layer) or a
		/// prefecture key such as 13000 (ConnectULayer); prefecture keys are multiples of 1000, so
		/// they do not clash with 1 or 2.
		/// </summary>
		private IDictionary m_MapClients;		// 自治体毎のクライアント
		
		public CMapFindCom m_MapFindCom;			// 自治体名表示
		private CMapAttrInfos m_MapAttrs;		// 編集時、地図の属性情報退避用

		private Color m_ColorLight;				// 編集中以外のユーザーレイヤーの表示色
		private CEditFigure m_EditFigure;		// 編集モード時使用される図形クラス

		private CEnvInfo m_EnvInfo;				// 環境情報（オプション設定）

		/// <summary>
		/// Prefecture key to DataSet; each DataSet holds tables named by NAME_RSN and NAME_HJN with
		/// one CODE column, filled by ReadRsnList/ReadHjnList and edited by
		/// AddCodeList/DelCodeList.
		/// </summary>
		private IDictionary m_FlagCodes;		// データ表示フラグ用コードリスト

		// 自治体毎のDBコネクションリスト
		private IDictionary m_ConAttrs;
		// 自治体毎のユーザーレイヤコネクションリスト
		private IDictionary m_ConULayers;
		/// <summary>
		/// Table names inside each flag-code DataSet; GetCodeListTblName maps Rsn and Hjn kinds to
		/// them.
		/// </summary>
		private const string NAME_RSN = "Rsn";
		private const string NAME_HJN = "Hjn";
		public const int ATTR_MAXLEN = 25;

		// 路線、標準宅地、調査地の各表示テキスト用
		private IDictionary m_RsnTexts;
		/// <summary>
		/// Label caches: Rsn and Hjn texts are keyed by LinkCode, Tika and Szk texts by
		/// GetDispTextKey ("clientkey-code"); each is emptied once it passes 3000 entries.
		/// </summary>
		private IDictionary m_HjnTexts;
		private IDictionary m_TikaTexts;
		private IDictionary m_SzkTexts;

		// 路線全区データ作成関係
		static private bool m_bSimMode = false;			// 路線全区データ作成モード
		/// <summary>
		/// Set by SimStart and cleared by SimEnd; marks that the Sim workspace has been attached.
		/// </summary>
		private bool m_bSimRead = false;				// 路線全区データ作成ファイル読み込み済み
		/// <summary>
		/// Fixed map-client keys: 1 for the background map, 2 for the Sim user layer; also used as
		/// the connection-cache key for Sim attribute connections.
		/// </summary>
		public const int MC_MAP_KEY = 1;
		public const int MC_SIM_KEY = 2;
		/// <summary>
		/// MapClientID of the Sim client, 0 while no Sim client is registered.
		/// </summary>
		private int m_SimMapClientID = 0;

		/// <summary>
		/// ShowErrMessage resets this to false so a failure during figure sync does not leave the
		/// flag stuck.
		/// </summary>
		static private bool m_UpdateFigure = false;			// 図形同期処理中か？

		private frmMenuEdit m_frmMenuEdit = null;

		/// <summary>
		/// Map position and zoom history; assigned from outside through MapSteteUndo, since the
		/// constructor does not create it.
		/// </summary>
		private	CUnDoList m_MapStateUndo;
		/// <summary>
		/// Raised only for the duration of MapStateUndo's jump and zoom, so handlers reacting to
		/// map moves can tell an undo from a user move.
		/// </summary>
		private bool m_bMapSteteUndo = false;

		public const int FILL_ALPHA = 64;

		/// <summary>
		/// When true, GetRsnText shows only the 新路線価 column regardless of the display mode.
		/// </summary>
		private bool m_bNewRsn = false;			// 新路線価データ?

		private CDispMapSelect m_DispMapSelect;	// 表示地域選択ダイアログ用の情報
		private IDictionary m_DispMapCodes;		// 表示している自治体のコードリスト

		private CScaleBar m_ScaleBar;

		/// <summary>
		/// AppMode exposes this value; the constructor's last assignment leaves it at ViewOnly.
		/// </summary>
		private AppMode m_AppMode = AppMode.EditAll;

		private CAttrCheckStart m_CheckStart;
		private CColoringConf m_ColoringConf;

		public event EventHandler ChangeMode;

		/// <summary>
		/// Set just before InitAttMdbViewMain throws for lack of any four-character identity row;
		/// read through InitErr.
		/// </summary>
		private bool m_bInitErr = false;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="MapObj">MapCtrl</param>
		public CRsnCommon(MapCtrl MapObj)
		{
			// Order matters: the map control and base path are set first because
			// InitAttMdbViewMain reads the management DB through GetRsnConStr, which uses
			// m_BasePath. If that method throws, the caches below are never created.
			pMapCtrl = MapObj;
			m_MapViewTblName = MAPVIEW_TBLNAME;
			// Application folder; RsnK.MDB, template MDBs, WMF and ERRLOG live under it.
			m_BasePath = Application.StartupPath;
			m_AttMdbFullPath = m_BasePath + Path.DirectorySeparatorChar
										+ ATT_MDB;
			// Chooses the data group and replaces the attribute root, MAP_VIEW table name and map
			// identity; throws when no data is installed.
			InitAttMdbViewMain();
			m_Mode = OpMode.None;

			m_ColorLight = Color.Silver;

			m_MapAttrs = new CMapAttrInfos();
			m_EnvInfo = new CEnvInfo();

			//属性要求用のデータセットリスト
			m_FlagCodes  = new Hashtable();

			// Connection caches filled lazily by GetConnection and GetUConnection.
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

			// Draws the scale bar after each repaint of the map control.
			MapCtrl1.Paint += new PaintEventHandler(MapCtrl1_Paint);

			m_AppMode = AppMode.EditAll;

			// Overrides the EditAll set just above, so AppMode reads ViewOnly after construction.
			m_AppMode = AppMode.ViewOnly;
		}
		
		/// <summary>
		/// Native INI reader; the public wrapper below allocates and frees the unmanaged buffer it
		/// needs.
		/// </summary>
		[DllImport("kernel32.dll", CharSet=CharSet.Auto)]
		private static extern int GetPrivateProfileString(
			string lpAppName,
			string lpKeyName,
			string lpDefault,
			IntPtr lpReturnedString,
			int nSize,
			string lpFileName
		);

		[DllImport("kernel32.dll", CharSet=CharSet.Auto)]
		private static extern bool WritePrivateProfileString(
			string lpAppName,
			string lpKeyName,
			string lpString,
			string lpFileName
		);

		/// <summary>
		/// Static, so every instance sees the identity last set by InitAttMdbViewMain or a caller.
		/// </summary>
		public static string MapIdentity
		{
			get { return m_MapIdentity; }
			set { m_MapIdentity = value; }
		}

		public static string DataGroupName
		{
			get { return m_DataGroupName; }
			set { m_DataGroupName = value; }
		}

		/// <summary>
		/// Backed by m_CombinRsnFlg declared at the end of the class.
		/// </summary>
		public static bool CombinRsnFlg
		{
			get{ return m_CombinRsnFlg; }
			set{ m_CombinRsnFlg = value; } 
		}

		public static string AttMdbFullPath
		{
			get { return m_AttMdbFullPath; }
			set { m_AttMdbFullPath = value; } 
		}

		public static string MapViewTblName
		{
			get { return m_MapViewTblName; }
			set { m_MapViewTblName = value; }
		}

		/// <summary>
		/// Strips "MAP_VIEW" from the table name: "MAP_VIEW2003" gives "2003"; GetPrefCode2 parses
		/// this with int.Parse, so a non-numeric suffix throws there.
		/// </summary>
		public static string MapViewTblIdentity
		{
			get { return m_MapViewTblName.Replace("MAP_VIEW",""); }
		}


		// アクセスメソッド
		public MapCtrl MapCtrl1
		{
			// Returns the static control, which is the one passed to the most recent constructor.
			get{return pMapCtrl;}
		}

		/// <summary>
		/// 編集中の自治体コード
		/// </summary>
		public int EditCityCode
		{
			get{ return m_EditCityCode; }
			set{ m_EditCityCode = value; }
		}
		/// <summary>
		/// 動作モード
		/// </summary>
		public OpMode Mode
		{
			get{ return m_Mode; }
		}
		/// <summary>
		/// 地図コントロールを含むメインフォーム
		/// </summary>
		public frmViewMain MainForm
		{
			get{return m_MainForm;}
			set{m_MainForm = value;}
		}
		/// <summary>
		/// 地図上に表示する為のカラー値(データが無い地区とか)
		/// </summary>
		public Color ColorLight
		{
			get{return m_ColorLight;}
			set{m_ColorLight = value;}
		}
		/// <summary>
		/// MapClientクライアントリスト
		/// </summary>
		public IDictionary MapClients
		{
			get{return m_MapClients;}
		}
		/// <summary>
		/// 環境情報（オプション）
		/// </summary>
		public CEnvInfo EnvInfo
		{
			get{return m_EnvInfo;}
		}

		/// <summary>
		/// 編集モード時使用される図形クラス
		/// </summary>
		public CEditFigure EditFigure
		{
			// Must be assigned before SetEditCity, SimStart or SimEnd run, as they call into it
			// without a null check.
			get{return m_EditFigure;}
			set{m_EditFigure = value;}
		}


		/// <summary>
		/// 地名検索コマンドクラス
		/// </summary>
		public CMapFindCom MapFindCom
		{
			get{ return m_MapFindCom; }
		}



		/// <summary>
		/// 路線全区データ作成モード
		/// </summary>
		public bool SimMode
		{
			get{ return m_bSimMode;}
			// Writes only the static flag; SetSimMode also updates the main form's menus and the
			// edit menu.
			set{ m_bSimMode = value;}
		}

		/// <summary>
		/// 路線全区データ作成ファイル
		/// </summary>
		public bool SimRead
		{
			get{ return m_bSimRead;}
			set{ m_bSimRead = value;}
		}

		/// <summary>
		/// 路線全区データ作成クライアントＩＤ
		/// </summary>
		public int SimMapClientID
		{
			// Stays 0 until ConnectSimULayer registers a client and returns to 0 in
			// DisconnectSimULayer.
			get{ return m_SimMapClientID; }
		}

		/// <summary>
		/// 地図位置、表示範囲のアンドゥバッファ
		/// </summary>
		public CUnDoList MapSteteUndo
		{
			get{ return m_MapStateUndo;}
			set{ m_MapStateUndo = value; }
		}

		/// <summary>
		/// アンドゥ中であることを表すフラグ
		/// </summary>
		public bool bMapSteteUndo
		{
			get{ return m_bMapSteteUndo;}
			set{ m_bMapSteteUndo = value; }
		}

		/// <summary>
		/// 新路線価データであることを表す
		/// </summary>
		public bool bNewRsn
		{
			get{ return m_bNewRsn; }
			set{ m_bNewRsn = value; }
		}
		/// <summary>
		/// 表示している自治体のコードリスト
		/// </summary>
		public IDictionary DispMapCodes
		{
			get{ return m_DispMapCodes;}
		}

		/// <summary>
		/// 図形同期処理中か
		/// </summary>
		public static bool UpdateFigure
		{
			get{ return m_UpdateFigure; }
			set{ m_UpdateFigure = value; }
		}

		/// <summary>
		/// アプリケーションモードを返す (編集許可/閲覧専用)
		/// </summary>
		public AppMode AppMode
		{
			get{ return m_AppMode; }
		}




		//重合図チェック属性参照向け
		public CAttrCheckStart CheckStart
		{
			get
			{
				// Created on first access and reused; CheckConsiArea creates it the same way.
				if(m_CheckStart == null)
				{
					m_CheckStart = new CAttrCheckStart(this);
				}
				return m_CheckStart; 
			}
		}

		public CColoringConf ColoringConf
		{
			get{ return m_ColoringConf; }
		}

		public bool InitErr
		{
			get{ return m_bInitErr; }
		}



		/// <summary>
		/// Copies nothing and checks for null, so raising with no subscribers is a no-op.
		/// </summary>
		protected virtual void OnChangeMode(EventArgs e)
		{
			if(ChangeMode != null)
			{
				ChangeMode(this,e);
			}
		}


		/// <summary>
		/// Shared handler attached to every map client and to the find command; Disconnect and
		/// ReConnect detach it by building an equal delegate.
		/// </summary>
		private void MapClient_MapError(object sender, MapErrorEventArgs e)
		{
			ShowErrMessage(e.MapException);
		}

		private void m_MapFindCom_FormClosed(object sender, EventArgs e)
		{
			MapCtrl1.InvalidateCtrl();
		}

		/// <summary>
		/// Stores the new mode before raising ChangeMode, so handlers read the updated Mode.
		/// </summary>
		public void SetMode(OpMode mode)
		{
			m_Mode = mode;
			OnChangeMode(new EventArgs());
		}

		public static string GetConStr(int CityCode)
		{
			return GetConStr(CityCode, false);
		}

		/// <summary>
		/// Picks the Sim attribute MDB only when all three conditions hold. With edit city 13101 in
		/// sim mode, GetConStr(13101, true) points to Sim\Sim.mdb under the attribute root, while
		/// GetConStr(13102, true) and GetConStr(13101, false) point to the city's own MDB.
		/// </summary>
		public static string GetConStr(int CityCode, bool bSim)
		{
			string sAttrMdbPath = null;

			if(bSim && m_bSimMode && m_EditCityCode == CityCode)
			{
				sAttrMdbPath = GetSimDBPath();	// 路線全区データ作成用
			}
			else
			{
				sAttrMdbPath = GetMDBPath(CityCode);
			}
			return MDB_PROVIDER + sAttrMdbPath;
		}



		public string GetConStrULayer(int CityCode)
		{
			return GetConStrULayer(CityCode, false);
		}

		/// <summary>
		/// Same three-way test as GetConStr, choosing SimULayer.mdb in the Sim folder or the
		/// prefecture's shared ULayer.mdb.
		/// </summary>
		public string GetConStrULayer(int CityCode, bool bSim)
		{
			string sUlyerMdbPath = null;

			// ユーザーレイヤー
			if(bSim && m_bSimMode && m_EditCityCode == CityCode)
			{
				// 路線全区データ用
				sUlyerMdbPath = GetSimULayerPath();
			}
			else
			{
				sUlyerMdbPath = GetULayerPath(CityCode);
			}

			return MDB_PROVIDER + sUlyerMdbPath;
		}

		/// <summary>
		/// Unconditional Sim user-layer connection string, used when attaching the Sim map client.
		/// </summary>
		public string GetConStrSimULayer()
		{
			string sUlyerMdbPath = null;

			// 路線全区データ用
			sUlyerMdbPath = GetSimULayerPath();

			return MDB_PROVIDER + sUlyerMdbPath;
		}

		public static string GetRsnConStr()
		{
			string sRsnMdbPath = GetRsnMDBPath();
			return MDB_PROVIDER + sRsnMdbPath;
		}

		/// <summary>
		/// Wraps any file path as a Jet connection string; used for side databases and user-picked
		/// files.
		/// </summary>
		public static string GetCatFileMdbConStr(string mdbfile)
		{
			return MDB_PROVIDER + mdbfile;
		}




		/// <summary>
		/// City MDB inside its prefecture folder: 13101 gives &lt;root&gt;\13\13101.mdb, and 1101
		/// gives &lt;root&gt;\01\01101.mdb thanks to the zero-padded formats.
		/// </summary>
		public static string GetMDBPath(int CityCode)
		{
			return GetAttrPath(CityCode) + Path.DirectorySeparatorChar
											+ CityCode.ToString("00000") + ".mdb";
		}

		public static string GetMapMDBPath()
		{
			return m_BasePath + Path.DirectorySeparatorChar
											+ MAP_MDB;
		}

		public static string GetMapConStr()
		{
			string sMapMDBPath = GetMapMDBPath();
			return MDB_PROVIDER + sMapMDBPath;
		}

		/// <summary>
		/// Every city in one prefecture shares the same file: 13101 and 13102 both resolve to
		/// &lt;root&gt;\13\13ULayer.mdb.
		/// </summary>
		public static string GetULayerPath(int CityCode)
		{
			// 県下1桁の場合は0を付加
			int PrefCode = GetPrefCode2(CityCode);

			return GetAttrPath(CityCode) + Path.DirectorySeparatorChar
											+ PrefCode.ToString("00") + "ULayer.mdb";
		}

		/// <summary>
		/// Prefecture folder under the current attribute root, named with the two-digit prefecture
		/// number from GetPrefCode2.
		/// </summary>
		private static string GetAttrPath(int CityCode)
		{
			// 県下1桁の場合は0を付加
			int PrefCode = GetPrefCode2(CityCode);

			return m_AttMdbFullPath + Path.DirectorySeparatorChar
									+ PrefCode.ToString("00");
		}

		/// <summary>
		/// Builds the user-layer path of any data group from its RootPath in RsnK.MDB, not from the
		/// current attribute root, so other groups can be inspected.
		/// </summary>
		public static string GetULayerPath(string sIdentity, int PrefCode)
		{
			string sALLATTMDB = GetRootPath(sIdentity);
			string sATTMDB = sALLATTMDB + Path.DirectorySeparatorChar + "AttMdb" + sIdentity;
			string sATTMDBPREF = sATTMDB + Path.DirectorySeparatorChar + PrefCode.ToString("00");
			return sATTMDBPREF + Path.DirectorySeparatorChar + PrefCode.ToString("00") + "ULayer.mdb";
		}

		/// <summary>
		/// Looks up RootPath for an identity in RsnK.MDB's AttMdb table, opening its own connection
		/// each call.
		/// </summary>
		private static string GetRootPath(string sIdentity)
		{
			string sRootPath = "";
			string mdbpath = Path.Combine(Application.StartupPath,RSNK_MDB);
			string constr = MDB_PROVIDER + mdbpath;
			using(OleDbConnection con = new OleDbConnection(constr))
			using(OleDbCommand cmd = con.CreateCommand())
			{
				con.Open();
				cmd.CommandText = "SELECT RootPath FROM AttMdb WHERE Identity = ?";
				// Parameterized so the identity text cannot change the query; a null identity is
				// sent as an empty string.
				cmd.Parameters.AddWithValue("@Identity", sIdentity == null ? "" : sIdentity);
				sRootPath = (string)cmd.ExecuteScalar();
			}
			return sRootPath.Trim();
		}

		/// <summary>
		/// Builds the city path under the application folder rather than under a RootPath.
		/// </summary>
		public static string GetCityMdbPath(string sIdentity, int prefCode, int cityCode)
		{
			string mdbpath = Path.Combine( GetAppCurDirPath(),"AttMdb" + sIdentity );
			mdbpath = Path.Combine(mdbpath , prefCode.ToString("00"));
			mdbpath = Path.Combine(mdbpath , cityCode.ToString("00000") + ".mdb");
			return mdbpath;
		}

		/// <summary>
		/// The Sim workspace lives inside the current attribute root, so each data group has its
		/// own.
		/// </summary>
		private static string GetSimDir()
		{
			return m_AttMdbFullPath + Path.DirectorySeparatorChar
											+ SIM_DIR;
		}

		private static string GetSimDBPath()
		{
			return GetSimDir() + Path.DirectorySeparatorChar
								+ SIM_MDB;
		}

		/// <summary>
		/// Empty template copied over the Sim MDB by MakeSimDB.
		/// </summary>
		private static string GetSimEmptyDBPath()
		{
			return m_BasePath + Path.DirectorySeparatorChar
								+ SIM_MDB;
		}

		private static string GetSimULayerPath()
		{
			return GetSimDir() + Path.DirectorySeparatorChar
								+ SIM_ULAYER;
		}

		private static string GetSimULayerEmptyPath()
		{
			return m_BasePath + Path.DirectorySeparatorChar
								+ SIM_ULAYER;
		}

		/// <summary>
		/// Returns &lt;app&gt;\User\&lt;pref&gt;, creating it on first use so callers can write
		/// there directly.
		/// </summary>
		public static string GetUserLookPath(int cityCode)
		{
			// 県下1桁の場合は0を付加
			int PrefCode = GetPrefCode2(cityCode);

			string sPath = GetAppCurDirPath()
						+ Path.DirectorySeparatorChar + USER_DIR 
						+ Path.DirectorySeparatorChar + PrefCode.ToString("00");
			if(!Directory.Exists(sPath))
			{
				Directory.CreateDirectory(sPath);
			}
			return sPath;
		}

		public static string GetUserMasterMdbPath()
		{
			return GetAppCurDirPath() +  Path.DirectorySeparatorChar + USER_MDB;
		}

		/// <summary>
		/// RsnK.MDB in the application folder: the management database holding AttMdb, the MAP_VIEW
		/// tables, MAP_PATH, MAP_INSTALL, AttMdbView and S_PassWord as queried here.
		/// </summary>
		public static string GetRsnMDBPath()
		{
			return m_BasePath + Path.DirectorySeparatorChar
								+ "RsnK.MDB";
		}

		public static string GetUlayerDat()
		{
			return m_BasePath + Path.DirectorySeparatorChar
								+ "UlayerVer.dat";
		}

		public static string GetBairitsuPath(int CityCode)
		{
			return GetAttrPath(CityCode) + Path.DirectorySeparatorChar
										+ CityCode.ToString("00000");
		}

		public static string GetWMFPath()
		{
			return m_BasePath + Path.DirectorySeparatorChar + WMF_DIR;
		}

		/// <summary>
		/// Creates the ERRLOG folder on demand before returning it.
		/// </summary>
		public static string GetErrLogPath()
		{
			string errLog = m_BasePath + Path.DirectorySeparatorChar + ERRLOG_DIR;
			if(!Directory.Exists(errLog))
			{
				Directory.CreateDirectory(errLog);
			}
			return errLog;
		}
		public static string GetAppCurDirPath()
		{
			return m_BasePath;
		}

		/// <summary>
		/// Closes cached attribute and user-layer connections; map clients are released separately
		/// through Disconnect.
		/// </summary>
		public void UnInitialize()
		{
			CloseConnction();
			CloseUConnction();
		}


		/// <summary>
		/// Layers 18, 19 and 20 select M_KOUJI1, M_KOUJI2 and M_KOUJI3; every other layer,
		/// including 17, uses M_CHOSA.
		/// </summary>
		public string GetTikaTableName(int LayerNo)
		{
			string strTbl = "M_CHOSA";
			switch( (LayerNo) )
			{
			case 18 : 
				strTbl = "M_KOUJI1";
				break;
			case 19 : 
				strTbl = "M_KOUJI2";
				break;
			case 20 : 
				strTbl = "M_KOUJI3";
				break;
			}
			return strTbl;
		}


		// コネクションの取得
		public OleDbConnection GetConnection(int CityCode)
		{
			return GetConnection(CityCode, false);
		}

		/// <summary>
		/// Returns a shared, already-open connection from the cache. The cache is keyed by city
		/// code, or by MC_SIM_KEY when the Sim DB applies.
		/// </summary>
		public OleDbConnection GetConnection(int CityCode, bool bSim)
		{
			// Once more than three connections are cached, all are closed before a new one is
			// opened, so a connection returned by an earlier call may be closed by a later call
			// and must not be held across calls.
			if(m_ConAttrs.Count > 3)
			{
				CloseConnction();
			}
			int Key = CityCode;


			// Same condition as GetConStr, so the Sim connection gets its own key and does not
			// collide with the edit city's regular connection.
			if( bSim && m_bSimMode &&  CityCode == m_EditCityCode)
			{
				Key = CRsnCommon.MC_SIM_KEY;
			}

			OleDbConnection con = m_ConAttrs[Key] 
										as OleDbConnection;
			if(con == null)
			{
				con = new OleDbConnection(GetConStr(CityCode, bSim));
				con.Open();
				m_ConAttrs.Add(Key,con);
			}

			return con;
		}

		// ユーザーレイヤのコネクションの取得
		public OleDbConnection GetUConnection(int CityCode)
		{
			return GetUConnection(CityCode, false);
		}

		/// <summary>
		/// User-layer connections are keyed by GetMapClientKey, so all cities of one prefecture
		/// share one connection, and the Sim user layer uses key 2.
		/// </summary>
		public OleDbConnection GetUConnection(int CityCode, bool bSim)
		{
			if(m_ConULayers.Count > 3)
			{
				CloseUConnction();
			}
			// Example: cities 13101 and 13205 both map to key 13000 outside sim mode.
			int Key = GetMapClientKey(CityCode, bSim);

			OleDbConnection con = m_ConULayers[Key] 
											as OleDbConnection;
			if(con == null)
			{
				con = new OleDbConnection(GetConStrULayer(CityCode, bSim));
				con.Open();
				m_ConULayers.Add(Key, con);
			}

			return con;
		}



		// 表示するデータの種類より対象テーブル名取得
		public string GetTableName(DataKind Kind)
		{
			// Kinds other than Rsn, Hjn, Rij and Tika return null.
			string	sTableName = null;
			switch(Kind)
			{
			case DataKind.Rsn:
				sTableName = "M_ROSEN";
				break;
			case DataKind.Hjn:
				sTableName = "M_HYOJN";
				break;
			case DataKind.Rij:
				sTableName = "M_RUIJI";
				break;
			case DataKind.Tika:
				sTableName = "M_CHOSA";
				break;
			}
			return sTableName;
		}

		/// <summary>
		/// Probes a file by opening and closing a throwaway connection; any exception, from a
		/// missing file or a bad format, yields false.
		/// </summary>
		public static bool CheckConnect(string mdbPath)
		{
			bool isConOk = true;
			string sCon = MDB_PROVIDER + mdbPath;
			OleDbConnection con = new OleDbConnection(sCon);
			try
			{
				con.Open();
				con.Close();
			}
			catch
			{
				isConOk = false;
			}
			finally
			{
				con.Dispose();
			}
			return isConOk;
		}

		// コネクションのクローズ
		public void CloseConnction()
		{
			// Closes and disposes every cached attribute connection and empties the cache, so the
			// next GetConnection opens fresh ones.
			foreach(OleDbConnection con in m_ConAttrs.Values)
			{
				con.Close();
				con.Dispose();
			}
			m_ConAttrs.Clear();
		}

		/// <summary>
		/// Closes and removes the entry stored under the key GetMapClientKey gives; a missing key
		/// is ignored.
		/// </summary>
		public void CloseConnction(int CityCode, bool bSim)
		{
			int MapClientKey = GetMapClientKey(CityCode, bSim);

			OleDbConnection con = m_ConAttrs[MapClientKey] as OleDbConnection;
			if(con != null)
			{
				con.Close();
				con.Dispose();
				m_ConAttrs.Remove(MapClientKey);
			}
		}

		// ユーザーレイヤのコネクションのクローズ
		public void CloseUConnction()
		{
			foreach(OleDbConnection con in m_ConULayers.Values)
			{
				con.Close();
				con.Dispose();
			}
			m_ConULayers.Clear();
		}

		public void CloseUConnction(int CityCode, bool bSim)
		{
			int MapClientKey = GetMapClientKey(CityCode, bSim);

			OleDbConnection con = m_ConULayers[MapClientKey] as OleDbConnection;
			if(con != null)
			{
				con.Close();
				con.Dispose();
				m_ConULayers.Remove(MapClientKey);
			}
		}
		/// <summary>
		/// Opens its own connection to the file, disposing it and rethrowing if the open fails; the
		/// schema is read before the connection is closed in finally.
		/// </summary>
		private static DataTable GetSchemaTable(string strPath)
		{
			DataTable schema = null;
			string strCon = "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source="
				+ strPath;
			OleDbConnection con = new OleDbConnection(strCon);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}
			try
			{
				schema = GetSchemaTable(con);
			}
			finally
			{
				con.Close();
				con.Dispose();
			}
			return schema;
		}

		private static DataTable GetSchemaTable(OleDbConnection con)
		{
			// The "TABLE" restriction returns user tables only, excluding views and system tables.
			DataTable schema = con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, 
														new object[] {null,null,null,"TABLE"});
			return schema;
		}
		/// <summary>
		/// Chooses the data group for the session. The saved identity from RsnViewCfg.xml wins if
		/// it exists in AttMdb; otherwise the highest four-character identity is used, switching to
		/// "0052" when the highest is "2004" or "2005" and that row exists. Errors while reading
		/// the rows are shown and processing continues, but an empty four-character list throws.
		/// </summary>
		private void InitAttMdbViewMain()
		{
			string sIdentity = null;
			string sRootPath = "";
			DataTable dt = new DataTable();
			DataTable dt_all = new DataTable();

			OleDbConnection con = new OleDbConnection( GetRsnConStr() );
			OleDbDataAdapter Adpt = new OleDbDataAdapter();

			try
			{
				try
				{
					// 路線管理データベースファイルのオープン
					con.Open();
				}
				catch ( Exception )
				{
					// Replaces the provider's exception with a fixed message; the original details
					// are not kept.
					throw new Exception( "初期化に失敗しました。路線管理データベースファイルが見つかりません。" );
				}

				using( OleDbCommand cmd = con.CreateCommand() )
				{
					try
					{
						// データを全て呼び込む
						cmd.CommandText = "SELECT RootPath, Identity FROM AttMdb Where LEN(Identity) = " + 4;
						// The first fill reads only rows whose Identity is four characters long;
						// the second reuses the command with the unfiltered query.
						Adpt.SelectCommand = cmd;
						Adpt.Fill( dt );
						// All rows, so a saved identity of any length can still be matched.
						cmd.CommandText = "SELECT RootPath, Identity FROM AttMdb";
						Adpt.Fill( dt_all );
					}
					catch ( Exception errExcep )
					{
						ShowErrMessage(errExcep);
					}
				}
			}
			finally
			{
				// Runs even after an open failure, so the adapter and connection are released
				// before the exception leaves.
				Adpt.Dispose();
				con.Dispose();
				con.Close();
			}

			// 属性情報ファイル一覧において表示を伴うデータの数があるかどうか
			if ( dt.Rows.Count < 1 )
			{
				// 無い場合は例外
				m_bInitErr = true;
				// Reached when no four-character identity exists; callers see both the exception
				// and InitErr.
				throw new Exception( "データがインストールされていません。" );
			}

			string rnsttl;
			string rnstide;
			// A readable settings file whose Identity matches an AttMdb row selects that group
			// immediately.
			if(RsnViewSttingLoadFile(out rnsttl, out rnstide))
			{
				foreach(DataRow dr in dt_all.Rows)
				{
					if( rnstide == dr["Identity"].ToString().Trim() )
					{
						sRootPath = dr["RootPath"].ToString();
						sIdentity = dr["Identity"].ToString();
						m_AttMdbFullPath = Path.Combine(sRootPath, "AttMdb" + sIdentity);
						m_MapViewTblName = "MAP_VIEW" + sIdentity;
						m_MapIdentity = GetMapIdentity(sIdentity);
						return;
					}
				}
			}

			DataView dvDev = dt.DefaultView;
			// Descending text sort: with "0052", "2005" and "2603" the first row is "2603".
			dvDev.Sort = "Identity DESC";
			// 属性情報ファイルのインストールパスを変数に格納
			sRootPath = dvDev[ 0 ].Row.ItemArray[0].ToString();
			sIdentity = dvDev[ 0 ].Row.ItemArray[1].ToString();
			// Here "2004" or "2005" as the highest identity defers to "0052" when such a row
			// exists among the four-character rows.
			if(sIdentity == "2005" || sIdentity == "2004")
			{
				foreach(DataRow dr in dt.Rows)
				{
					if( "0052" == dr["Identity"].ToString().Trim() )
					{
						sRootPath = dr["RootPath"].ToString();
						sIdentity = dr["Identity"].ToString();
						m_AttMdbFullPath = Path.Combine(sRootPath, "AttMdb" + sIdentity);
						m_MapViewTblName = "MAP_VIEW" + sIdentity;
						m_MapIdentity = GetMapIdentity(sIdentity);
						return;
					}
				}
			}

			// 属性情報を格納しているフォルダのパスを生成
			m_AttMdbFullPath = Path.Combine(sRootPath, "AttMdb" + sIdentity);
			// Fallback uses the top row picked by the descending sort.
			m_MapViewTblName = "MAP_VIEW" + sIdentity;
			m_MapIdentity = GetMapIdentity(sIdentity);
		}

		public void ReadCodeList()
		{
			// Keys here are client keys (prefecture keys like 13000 or 2), not city codes;
			// GetPrefCode of such a key returns the key itself, so codes are stored under it.
			foreach(int Key in m_MapClients.Keys)
			{
				if(Key != 1)
				{
					ReadCodeList(Key, false);
				}
			}
		}

		public void ReadCodeList(int CityCode, bool bSim)
		{
			string strULayerCon = GetConStrULayer(CityCode, bSim);

			OleDbConnection conULayer = new OleDbConnection(strULayerCon);

			// Reassigned after the connection string is built, so the file still comes from the
			// original code while the DataSet is stored under the prefecture key that AddCodeList
			// and IsCodeFlg look up.
			CityCode = GetPrefCode(CityCode);

			try
			{
				conULayer.Open();
			}
			catch
			{
				conULayer.Dispose();
				throw;
			}

			try
			{
				ReadRsnList(conULayer, CityCode);
				ReadHjnList(conULayer, CityCode);
			}
			finally
			{
				conULayer.Close();
				conULayer.Dispose();
			}
		}

		/// <summary>
		/// Loads codes of route groups marked for drawing (TYPE=1, FLGDRAW=1) from GROUP14_EL into
		/// the prefecture's Rsn table, creating the DataSet and table on first use.
		/// </summary>
		public void ReadRsnList(OleDbConnection conULayer, int CityCode)
		{
			int Layer = GetLayerNo(DataKind.Rsn, CityCode);
			DataSet dsData = (DataSet)m_FlagCodes[CityCode];
			if(dsData == null)
			{
				dsData = new DataSet();
				m_FlagCodes.Add(CityCode, dsData);
			}
			DataTable dtData = dsData.Tables[NAME_RSN];
			if(dtData == null)
			{
				dtData = new DataTable(NAME_RSN);
				dsData.Tables.Add(dtData);
			}
			// Clears old rows so a reload replaces the list instead of appending to it.
			dtData.Clear();

			// The layer number forms the table name: route layer 14 reads GROUP14_EL.
			OleDbDataAdapter da = new OleDbDataAdapter("SELECT CODE FROM GROUP" + Layer.ToString() + "_EL WHERE TYPE=1 AND FLGDRAW=1",conULayer);
			try
			{
				da.Fill(dtData);
			}
			finally
			{
				da.Dispose();
			}
		}

		/// <summary>
		/// Same as ReadRsnList for standard-lot groups: TYPE=8 rows of GROUP15_EL into the Hjn
		/// table.
		/// </summary>
		public void ReadHjnList(OleDbConnection conULayer, int CityCode)
		{
			int Layer = GetLayerNo(DataKind.Hjn, CityCode);

			DataSet dsData = (DataSet)m_FlagCodes[CityCode];
			if(dsData == null)
			{
				dsData = new DataSet();
				m_FlagCodes.Add(CityCode, dsData);
			}
			DataTable dtData = dsData.Tables[NAME_HJN];
			if(dtData == null)
			{
				dtData = new DataTable(NAME_HJN);
				dsData.Tables.Add(dtData);
			}
			dtData.Clear();

			// Layer 15 gives GROUP15_EL.
			OleDbDataAdapter da = new OleDbDataAdapter("SELECT CODE FROM GROUP" + Layer.ToString() + "_EL WHERE TYPE=8 AND FLGDRAW=1",conULayer);
			try
			{
				da.Fill(dtData);
			}
			finally
			{
				da.Dispose();
			}
		}

		// 表示フラグ用にコードをリストに入れる
		public void AddCodeList(int CityCode, string LinkCode, DataKind Kind)
		{
			// A null LinkCode, a prefecture whose list was never loaded or an unknown kind all
			// return without change.
			if(LinkCode == null)
			{
				return;
			}
			int linkno1 = 0;
			string typecode = null;
			int code = 0;
			UFigureType type = default(UFigureType);

			string tblname = GetCodeListTblName(Kind);
			int PrefCode = GetPrefCode(CityCode);

			DataSet dsData = m_FlagCodes[PrefCode] as DataSet;
			if(dsData == null)
			{
				return;
			}
			DataTable dtData = dsData.Tables[tblname];
			if(dtData == null)
			{
				return;
			}

			// Splits in two steps: first into link number and a type-code string, then that string
			// into figure type and numeric code; only the numeric code is stored.
			CULayCommon.SepLinkCode(LinkCode, ref linkno1, ref typecode);
			CULayCommon.SepLinkCode(typecode, ref type, ref code);

			// No duplicate check, so the same code can appear twice; DelCodeList removes every
			// matching row.
			DataRow row = dtData.NewRow();
			row[0] = code;
			dtData.Rows.Add(row);
		}

		// 表示フラグ用にコードをリストから削除する
		public void DelCodeList(int CityCode, string LinkCode, DataKind Kind)
		{
			if(LinkCode == null)
			{
				return;
			}
			int linkno1 = 0;
			string typecode = null;
			int code = 0;
			UFigureType type = default(UFigureType);

			string tblname = GetCodeListTblName(Kind);
			int PrefCode = GetPrefCode(CityCode);
			DataSet dsData = (DataSet)m_FlagCodes[PrefCode];
			if(dsData == null)
			{
				return;
			}
			DataTable dtData = dsData.Tables[tblname];
			if(dtData == null)
			{
				return;
			}

			CULayCommon.SepLinkCode(LinkCode, ref linkno1, ref typecode);
			CULayCommon.SepLinkCode(typecode, ref type, ref code);

			// Select with "CODE=" plus the number returns all rows holding that code.
			DataRow[] rows = dtData.Select("CODE="+code);
			foreach(DataRow row in rows)
			{
				dtData.Rows.Remove(row);
			}

		}

		/// <summary>
		/// True when at least one row of the prefecture's list for this kind holds the code decoded
		/// from LinkCode; false when the list is not loaded.
		/// </summary>
		public bool IsCodeFlg(int CityCode, string LinkCode, DataKind Kind)
		{
			int linkno1 = 0;
			string typecode = null;
			int code = 0;
			UFigureType type = default(UFigureType);

			bool rev = false;

			string tblname = GetCodeListTblName(Kind);
			int PrefCode = GetPrefCode(CityCode);
			DataSet dsData = (DataSet)m_FlagCodes[PrefCode];
			if(dsData == null)
			{
				return rev;
			}
			DataTable dtData = dsData.Tables[tblname];
			if(dtData == null)
			{
				return rev;
			}

			CULayCommon.SepLinkCode(LinkCode, ref linkno1, ref typecode);
			CULayCommon.SepLinkCode(typecode, ref type, ref code);

			DataRow[] rows = dtData.Select("CODE="+code);

			if(rows.Length > 0)
			{
				rev = true;
			}

			return rev;
		}

		/// <summary>
		/// Kinds other than Rsn and Hjn get an empty name, so callers find no table and return
		/// early.
		/// </summary>
		private string GetCodeListTblName(DataKind Type)
		{
			string tbl = "";
			switch(Type)
			{
			case DataKind.Rsn:
				tbl = NAME_RSN;
				break;
			case DataKind.Hjn:
				tbl = NAME_HJN;
				break;
			}
			return tbl;
		}



		// LinkCodeから書き込みデータを取得
		public string GetDispText(DataKind Kind, int CityCode, string LinkCode)
		{
			// Exceptions from the per-kind builders are shown in a message box and turned into a
			// null result; unlisted kinds also give null.
			string rev = null;
			
			try
			{
				switch(Kind)
				{
				case DataKind.Rsn:
					rev = GetRsnText(CityCode, LinkCode);
					break;
				case DataKind.Hjn:
					rev = GetHjnText(CityCode, LinkCode);
					break;
				case DataKind.Tika:
					rev = GetTikaText(CityCode, LinkCode);
					break;
				case DataKind.Szk:
					rev = GetSzkText(CityCode, LinkCode);
					break;
				default:
					break;
				}
			}
			catch(Exception e)
			{
				ShowErrMessage(e);
			}

			return rev;
		}

		// 路線 ( 表示番号でのキーのみ対応 )
		private string GetRsnText(int CityCode, string LinkCode)
		{
			// Builds the route label: the fields depend on the new-price flag or RsnMode, the row
			// is read from M_ROSEN by route number, prices are scaled, and fields are joined with
			// newline or "/". Results are cached by LinkCode.
			string rev = null;	// 戻り値
			string wk = null;	// ワーク
			string tblName = null;
			string key = null;
			string fldName = null;
			string fldnues = null;
			ArrayList arrFldName = new ArrayList();

			OleDbConnection con = null;

			tblName = "M_ROSEN";
			fldName = "路線番号";
			key = LinkCode;
			// The cache key is the LinkCode alone, so a hit skips the database and the
			// display-mode choice.
			if(m_RsnTexts[key] != null)
			{
				return (string)m_RsnTexts[key];
			}

			string strFldNameEx2 = null;
			// New-price mode overrides the user's display mode and shows only 新路線価.
			if(m_bNewRsn)
			{
				// 新路線価記入時は値段のみ表示
				arrFldName.Add("新路線価");
			}
			else
			{
				// Num returns null (no label text); NumPrice shows number and price; Price shows
				// price only; Koumoku uses the user-chosen columns and returns null when none are
				// chosen.
				switch(m_EnvInfo.RsnMode)
				{
				case RsnDispMode.Num:
					// 名称のみ
					return null;
				case RsnDispMode.NumPrice:
					arrFldName.Add("路線番号");
					arrFldName.Add("路線価格");
					break;
				case RsnDispMode.Price:
					// 値段のみ
					arrFldName.Add("路線価格");
					break;
				case RsnDispMode.Koumoku:
					arrFldName = m_EnvInfo.RsnKoumoku;
					if(arrFldName.Count < 1)
					{
						return null;
					}
					// ORGPRICE is appended only to the SELECT list and never to arrFldName, so the
					// output loop does not print it.
					strFldNameEx2 = "路線価格" + " AS ORGPRICE";
					break;
				}
			}

			// Passing true reads the Sim attribute DB while editing the edit city in sim mode; the
			// connection comes from the shared cache and is not disposed here.
			con = GetConnection(CityCode,true);
			OleDbCommand cmd = con.CreateCommand();

			try
			{
				// SELECT 句を作成
				fldnues = "SELECT ";
				for(int i = 0; i < arrFldName.Count; i++)
				{
					fldnues += (string)arrFldName[i];
					if(i < arrFldName.Count-1)
					{
						fldnues += ",";
					}
				}
				if(strFldNameEx2 != null)
				{
					fldnues += "," + strFldNameEx2;
				}

				// The key goes in as a parameter, while the column list comes from fixed names or
				// the user's column choice.
				cmd.CommandText = fldnues + " FROM " + tblName + " WHERE " + fldName + "= ?";
				cmd.Parameters.AddWithValue("@key", key);

				// データを取得
				OleDbDataReader Reader = cmd.ExecuteReader();
				// 文字列構築
				try
				{
					// Starts from an empty string, so a LinkCode with no row still caches and
					// returns "" rather than null.
					rev = "";
					if(Reader.Read())
					{
						for(int i = 0; i < arrFldName.Count; i++)
						{
							fldnues = (string)arrFldName[i];
							// Skips a column only when its name equals the ORGPRICE expression,
							// which the list does not contain.
							if(fldnues == strFldNameEx2)
							{
								continue;
							}
							wk = null;
							// A null column contributes one space, which keeps the separators in
							// place.
							if(Reader.IsDBNull(Reader.GetOrdinal(fldnues)) == true)
							{
								rev += " ";
							}
							else
							{
								wk = Reader[fldnues].ToString(); 
							}

							// 値段は千円単位 or 千円未満に直す
							if(wk != null)
							{
								// Price columns are divided by the chosen unit: a price of 250000
								// with RsnPrice 1000 shows "250", plus the unit text when bRsnTani
								// is set; with NumPrice and route number "A12" the label reads
								// "A12/250".
								if(IsPriceColumn(DataKind.Rsn, fldnues) == true)
								{
									double wkd = double.Parse(wk);
									// double.Parse and ToString follow the current culture, and
									// the division keeps any fraction, so 250500 / 1000 shows
									// "250.5".
									wkd /= m_EnvInfo.RsnPrice;
									wk = wkd.ToString();
									if(m_EnvInfo.bRsnTani == true)
									{
										wk += m_EnvInfo.GetKakakuTani(m_EnvInfo.RsnPrice);
									}
								}
								rev += wk;
							}

							// No separator after the last field; bRsnDan stacks the fields on
							// separate lines.
							if(i < arrFldName.Count-1)
							{
								if(m_EnvInfo.bRsnDan == true)
								{
									rev += "\n";
								}
								else
								{
									rev += "/";
								}
							}
						}
					}

					// Hashtable.Add throws if the key already exists; the cache is emptied
					// wholesale at 3000 entries to bound memory, and later lookups go back to the
					// database.
					m_RsnTexts.Add(key, rev);
					if(m_RsnTexts.Count > 3000)
					{
						m_RsnTexts.Clear();
					}

				}
				finally
				{
					Reader.Close();
				}

			}
			finally
			{
				if(cmd != null)
				{
					cmd.Dispose();
				}
			}
			return rev;
		}


		// 標準宅地
		private string GetHjnText(int CityCode, string LinkCode)
		{
			string rev = null;	// 戻り値
			string tblName = null;
			string key;
			string wk = null;	// ワーク
			string fldName = null;
			string fldnues = null;
			ArrayList arrFldName = new ArrayList();

			OleDbConnection con = null;

			tblName = "M_HYOJN";
			fldName = "標準宅地番号";
			key = LinkCode;
			if(m_HjnTexts[key] != null)
			{
				return (string)m_HjnTexts[key];
			}
			// Same scheme as GetRsnText for standard lots (M_HYOJN keyed by 標準宅地番号), using
			// HjnMode, HjnPrice and the Hjn layout flags; there is no new-price override.
			switch(m_EnvInfo.HjnMode)
			{
			case RsnDispMode.Num:
				return null;
			case RsnDispMode.NumPrice:
				arrFldName.Add("標準宅地番号");
				arrFldName.Add("価格");
				break;
			case RsnDispMode.Price:
				arrFldName.Add("価格");
				break;
			case RsnDispMode.Koumoku:
				arrFldName = m_EnvInfo.HjnKoumoku;
				if(arrFldName.Count < 1)
				{
					return null;
				}
				break;
			}

			// Sim-aware cached connection, as in GetRsnText.
			con = GetConnection(CityCode, true);
			OleDbCommand cmd = con.CreateCommand();

			try
			{
				// SELECT 句を作成
				fldnues = "SELECT ";
				for(int i = 0; i < arrFldName.Count; i++)
				{
					fldnues += (string)arrFldName[i];
					if(i < arrFldName.Count-1)
					{
						fldnues += ",";
					}
				}

				cmd.CommandText = fldnues + " FROM " + tblName + " WHERE " + fldName + "= ?";
				cmd.Parameters.AddWithValue("@key", key);


				// データを取得
				OleDbDataReader Reader = cmd.ExecuteReader();
				// 文字列構築
				try
				{
					rev = "";
					if(Reader.Read())
					{
						for(int i = 0; i < arrFldName.Count; i++)
						{
							fldnues = (string)arrFldName[i];

							if(Reader.IsDBNull(Reader.GetOrdinal(fldnues)) == true)
							{
								rev += " ";
							}
							else
							{
								wk = Reader[fldnues].ToString(); 
								// 価格 and the three time-adjusted price columns are scaled by
								// HjnPrice.
								if(IsPriceColumn(DataKind.Hjn, fldnues) == true)
								{
									double wkd = double.Parse(wk);
									wkd /= m_EnvInfo.HjnPrice;
									wk = wkd.ToString();
									if(m_EnvInfo.bHjnTani == true)
									{
										wk += m_EnvInfo.GetKakakuTani(m_EnvInfo.HjnPrice);
									}
								}
								rev += wk;
							}

							if(i < arrFldName.Count-1)
							{
								if(m_EnvInfo.bHjnDan == true)
								{
									rev += "\n";
								}
								else
								{
									rev += "/";
								}
							}
						}
					}
					// Cached under the LinkCode, cleared past 3000 entries.
					m_HjnTexts.Add(key, rev);
					if(m_HjnTexts.Count > 3000)
					{
						m_HjnTexts.Clear();
					}

				}
				finally
				{
					Reader.Close();
				}

			}
			finally
			{
				if(cmd != null)
				{
					cmd.Dispose();
				}
			}

			return rev;
		}

		// 調査地標準点
		private string GetTikaText(int CityCode, string LinkCode)
		{
			string rev = null;	// 戻り値
			string tblName = null;
			int TikaCode = 0;
			string key;
			string wk = null;	// ワーク
			string fldnues;
			int LinkNo = 0;
			UFigureType Type = default(UFigureType);
			int TblCode = 0;
			ArrayList arrFldName = new ArrayList();

			OleDbConnection con = null;

			// LinkCode decodes into the layer number, figure type and code; only text figures
			// produce labels, and any other type returns null.
			CULayCommon.SepLinkCode(LinkCode, ref LinkNo, ref Type, ref TikaCode);
			if(Type != UFigureType.cTypeText)
			{
				return null;
			}
			// Key example: code 57 for a city in prefecture 13 outside sim mode gives "13000-57";
			// for the edit city in sim mode, "2-57".
			key = GetDispTextKey(CityCode, TikaCode);
			if(m_TikaTexts[key] != null)
			{
				return (string)m_TikaTexts[key];
			}
			// Num returns null; NumPrice shows 標準地番号 and 地価; Price shows 地価; Koumoku uses
			// TikaKoumoku.
			switch(m_EnvInfo.TikaMode)
			{
			case RsnDispMode.Num:
				return null;
			case RsnDispMode.NumPrice:
				arrFldName.Add("標準地番号");
				arrFldName.Add("地価");
				break;
			case RsnDispMode.Price:
				arrFldName.Add("地価");
				break;
			case RsnDispMode.Koumoku:
				arrFldName = m_EnvInfo.TikaKoumoku;
				if(arrFldName.Count < 1)
				{
					return null;
				}
				break;
			}

			//------------------------------------------
			con = GetUConnection(CityCode, false);
			// Reads the regular prefecture user layer (bSim false) even though the cache key above
			// is sim-aware.
			OleDbCommand cmd = con.CreateCommand();
			string fldNameUL;
			try
			{
				// 表示テーブルと表示名を取得
				fldNameUL = "GROUP"+LinkNo.ToString()+"_EL";
				// Finds the TYPE=5 element of the group whose CODE matches; its LINKCODE links the
				// label to an attribute row.
				cmd.CommandText
					= "SELECT " + "LINKCODE"
					+ " FROM " + fldNameUL
					+ " WHERE " + "CODE" + "=" + TikaCode.ToString()
					+ " AND " + "TYPE" + "=5";


				// データを取得
				object objTblCode = cmd.ExecuteScalar();
				// 文字列構築
				if(objTblCode != null)
				{
					// The cast needs the LINKCODE column to come back as a 32-bit integer.
					TblCode = (int)objTblCode;
				}
				else
				{
					// No linking row returns "" without caching, so the next call queries again.
					return "";
				}
			}
			finally
			{
				if(cmd != null)
				{
					cmd.Dispose();
				}

			}

			//-------------------------------------------
			// 表示テーブルと表示名を取得
			con = GetConnection(CityCode, false);
			// Layer 17 reads M_CHOSA, and layers 18 to 20 read the M_KOUJI tables.
			tblName = GetTikaTableName(LinkNo);
			OleDbCommand cmd2 = con.CreateCommand();
			try
			{
				fldnues = "";
				for(int i = 0; i < arrFldName.Count; i++)
				{
					fldnues += (string)arrFldName[i];
					if(i < arrFldName.Count-1)
					{
						fldnues += ",";
					}
				}

				// Looks the attribute row up by the LINKCODE found in the user layer.
				cmd2.CommandText
					= "SELECT " + fldnues
					+ " FROM " + tblName
					+ " WHERE " + "LINKCODE" + "=" + TblCode.ToString();

				// データを取得
				OleDbDataReader Reader = cmd2.ExecuteReader();
				// 文字列構築
				try
				{
					rev = "";
					if(Reader.Read())
					{
						for(int i = 0; i < arrFldName.Count; i++)
						{
							fldnues = (string)arrFldName[i];
							if(Reader.IsDBNull(Reader.GetOrdinal(fldnues)) == true)
							{
								rev += " ";
							}
							else
							{
								wk = Reader[fldnues].ToString(); 
								// 値段は千円単位に直す
								if(IsPriceColumn(DataKind.Tika, fldnues) == true)
								{
									// Goes through decimal so numeric text with decimals or
									// currency-type values parses before scaling by TikaPrice.
									double wkd = decimal.ToDouble(decimal.Parse(wk));
									wkd /= m_EnvInfo.TikaPrice;
									wk = wkd.ToString();
									if(m_EnvInfo.bTikaTani == true)
									{
										wk += m_EnvInfo.GetKakakuTani(m_EnvInfo.TikaPrice);
									}
								}
								rev += wk;
							}

							if(i < arrFldName.Count-1)
							{
								if(m_EnvInfo.bTikaDan == true)
								{
									rev += "\n";
								}
								else
								{
									rev += "/";
								}
							}
						}
					}
					// Cached under the "clientkey-code" key from GetDispTextKey.
					m_TikaTexts.Add(key, rev);
					if(m_TikaTexts.Count > 3000)
					{
						m_TikaTexts.Clear();
					}

				}
				finally
				{
					Reader.Close();
				}
			}
			finally
			{
				if(cmd2 != null)
				{
					cmd2.Dispose();
				}
			}



			return rev;
		}

		// 借地権割合表示
		private string GetSzkText(int CityCode, string LinkCode)
		{
			string rev = null;	// 戻り値
			int SzkCode = 0;
			string key;
			int LinkNo = 0;
			UFigureType Type = default(UFigureType);
			int TblCode = 0;
			ArrayList arrFldName = new ArrayList();

			string strFldNameEx = "";

			OleDbConnection con = null;

			// 表示用リンクコードをポリゴンリンクコードに変換する。
			CULayCommon.SepLinkCode(LinkCode, ref LinkNo, ref Type, ref SzkCode);
			// Only text figures get inheritance-lot labels; other figure types return null.
			if(Type != UFigureType.cTypeText)
			{
				return null;
			}
			key = GetDispTextKey(CityCode, SzkCode);
			if(m_SzkTexts[key] != null)
			{
				return (string)m_SzkTexts[key];
			}
			// Num shows LINKNO; NumPrice shows LINKNO, ROSEN_K and SHAKUCHI; Price returns null.
			switch(m_EnvInfo.SzkMode)
			{
			case RsnDispMode.Num:
				arrFldName.Add("LINKNO");
				break;
			case RsnDispMode.NumPrice:
				arrFldName.Add("LINKNO");
				arrFldName.Add("ROSEN_K");
				arrFldName.Add("SHAKUCHI");
				break;
			case RsnDispMode.Price:
				return null;
			}

			//------------------------------------------
			// Ｕレイヤーから、関連名称リンクコードを取得
			con = GetUConnection(CityCode, true);	// データ取得用SimモードＤＢ
			// The user-layer lookup here is sim-aware, unlike GetTikaText.
			OleDbCommand cmd = con.CreateCommand();
			string fldNameUL;
			try
			{
				// 表示テーブルと表示名を取得
				fldNameUL = "GROUP"+LinkNo.ToString()+"_EL";
				cmd.CommandText
					= "SELECT " + "LINKCODE"								// Ｕレイヤー上の関連名称リンクコードを求める
					+ " FROM " + fldNameUL									// Ｕレイヤー上の属性リンクテーブル
					+ " WHERE " + "CODE" + "=" + SzkCode.ToString()
					+ " AND " + "TYPE" + "=5";


				// データを取得
				object objTblCode = cmd.ExecuteScalar();
				// 文字列構築
				if(objTblCode != null)
				{
					TblCode = (int)objTblCode;
				}
				else
				{
					return "";
				}
			}
			finally
			{
				if(cmd != null)
				{
					cmd.Dispose();
				}
			}

			//-------------------------------------------
			// 表示テーブルと表示名を取得
			con = GetConnection(CityCode);			// 属性データ取得用ＤＢ
			// The returned name is not used; the attribute table below is fixed as M_SOUZOKU.
			GetTikaTableName(LinkNo);
			OleDbCommand cmd2 = con.CreateCommand();
			try
			{
				// テキスト作成用データ取得
				cmd2.CommandText = "SELECT ";
				int i;
				for(i = 0; i < arrFldName.Count; i++)
				{
					cmd2.CommandText += (string)arrFldName[i];
					if(i < arrFldName.Count-1)
					{
						cmd2.CommandText += ",";
					}
				}
				// strFldNameEx is empty, so the query ends with the chosen columns, then FROM
				// M_SOUZOKU filtered by LINKCODE.
				cmd2.CommandText += strFldNameEx 
								+ " FROM " + "M_SOUZOKU"				// 借地権データ格納属性テーブル
								+ " WHERE " + "LINKCODE" + "=" + TblCode.ToString();		// 借地権データ格納属性テーブルの検索キー

				// データを取得
				OleDbDataReader Reader = cmd2.ExecuteReader();
				// 文字列構築
				try
				{
					rev = "";
					if(Reader.Read())
					{
						string FldNameTxt = null;
						for(i = 0; i < arrFldName.Count; i++)
						{
							FldNameTxt = (string)arrFldName[i];
							if(Reader.IsDBNull(Reader.GetOrdinal(FldNameTxt)) == true)
							{
								rev += " ";
							}
							else
							{
								// ROSEN_K is shown in thousands by integer division: 250999
								// becomes "250".
								if(FldNameTxt == "ROSEN_K")
								{
									// 千円単位で表示
									int wki = System.Convert.ToInt32(Reader[FldNameTxt]);
									// Integer division drops the remainder rather than rounding.
									wki /= 1000;
									FldNameTxt = wki.ToString();
								}
								else
								{
									FldNameTxt = Reader[FldNameTxt].ToString();
								}
								rev += FldNameTxt;
							}

							// 路線価千円単位、地積  "/" か "\n"セット
							if(i < arrFldName.Count-1 
								&& ((string)arrFldName[i]).Equals("ROSEN_K") == false)
							{
								// No separator follows ROSEN_K, so it runs into SHAKUCHI: LINKNO
								// "3", ROSEN_K 250000 and SHAKUCHI "D" give "3/250D", or "3\n250D"
								// with bSzkDan.
								if(m_EnvInfo.bSzkDan == true)
								{
									rev += "\n";
								}
								else
								{
									rev += "/";
								}
							}
						}
					}
					// Cached like the other label caches.
					m_SzkTexts.Add(key, rev);
					if(m_SzkTexts.Count > 3000)
					{
						m_SzkTexts.Clear();
					}

				}
				finally
				{
					Reader.Close();
				}
			}
			finally
			{
				if(cmd2 != null)
				{
					cmd2.Dispose();
				}
			}
			return rev;
		}

		/// <summary>
		/// Drops all four label caches; needed whenever display settings or the data source change,
		/// as in SetEnvironment, SimStart, SimEnd and SetDispMapSelect.
		/// </summary>
		public void ClearDispText()
		{
			m_RsnTexts.Clear();
			m_HjnTexts.Clear();
			m_TikaTexts.Clear();
			m_SzkTexts.Clear();
		}

		/// <summary>
		/// Removes one cached label. CityCode is not part of the key: Rsn and Hjn entries are keyed
		/// by LinkCode, so Tika and Szk callers must pass the "clientkey-code" form.
		/// </summary>
		public void ClearDispText(int CityCode, DataKind Kind, string strNum)
		{
			string Key;
			IDictionary texts = null; 

			Key = strNum;
			switch(Kind)
			{
			case DataKind.Rsn:
				texts = m_RsnTexts;
				break;
			case DataKind.Hjn:
				texts = m_HjnTexts;
				break;
			case DataKind.Tika:
				texts = m_TikaTexts;
				break;
			case DataKind.Szk:
				texts = m_SzkTexts;
				break;
			}

			// Missing entries are skipped; unknown kinds leave texts null and nothing happens.
			if(texts != null && texts[Key] != null)
			{
				texts.Remove(Key);
			}

		}


		/// <summary>
		/// 千円単位設定対象フィールドかどうか
		/// </summary>
		/// <param name="Kind"></param>
		/// <param name="strCol"></param>
		/// <returns></returns>
		private bool IsPriceColumn(DataKind Kind, string strCol)
		{
			// Lists per kind the columns that the label builders divide by the price unit; any
			// other column is printed as stored.
			bool IsPrice = false;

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
					IsPrice = true;
					break;
				default:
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
					IsPrice = true;
					break;
				default:
					break;
				}
				break;
			case DataKind.Tika: 
				switch(strCol)
				{
				case "地価":
					IsPrice = true; 
					break;
				}
				break;
			}

			return IsPrice;
		}

		/// <summary>
		/// Joins the sim-aware client key and the figure code with "-", so the same code in
		/// different prefectures, or in the Sim workspace, gets separate cache entries.
		/// </summary>
		private string GetDispTextKey(int CityCode, int nCode)
		{
			return GetMapClientKey(CityCode, true).ToString()
						+ "-" + nCode.ToString();
		}

		/// <summary>
		/// 時点修正率再計算
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public DataRow CalcJiten(DataRow row)
		{
			// Recomputes the three time-adjusted prices from 路線価格 and the three rates. A null or
			// empty rate becomes the 999.999 sentinel, which leaves that price column untouched.
			JitenRow jirow;
			if(row is JitenRow)
			{
				jirow = row as JitenRow;
				// A JitenRow applies its own fraction handling before the rates are read.
				jirow.ApplyFraction();
			}
									
			double jiten1,jiten2,jiten3;
			jiten1 = jiten2 = jiten3 = 0;

			try
			{
				if(row.IsNull("時点修正率1") == false)
				{
					if(row["時点修正率1"].ToString() == "")
					{
						jiten1 = 999.999;
					}
					else
					{
						jiten1 = System.Convert.ToDouble(row["時点修正率1"]);
					}
				}
				else
				{
					jiten1 = 999.999;
				}
				if(row.IsNull("時点修正率2") == false)
				{
					if(row["時点修正率2"].ToString() == "")
					{
						jiten2 = 999.999;
					}
					else
					{
						jiten2 = System.Convert.ToDouble(row["時点修正率2"]);
					}
				}
				else
				{
					jiten2 = 999.999;
				}
				if(row.IsNull("時点修正率3") == false)
				{
					if(row["時点修正率3"].ToString() == "")
					{
						jiten3 = 999.999;
					}
					else
					{
						jiten3 = System.Convert.ToDouble(row["時点修正率3"]);
					}
				}
				else
				{
					jiten3 = 999.999;
				}
			}
			catch(Exception e)
			{
				ShowErrMessage(e);
			}

			// 時点修正率変更後の、時点修正価格計算
			if(row.IsNull("路線価格") == false)
			{
				int cost;
				// The cast needs 路線価格 to hold a boxed int.
				cost = (int)row["路線価格"];

				// Example with 路線価格 120000, rate 0.97, unit F1000 and RoundOff: 116400 / 1000 =
				// 116.4, rounded to 116, stored as 116000.
				if(jiten1 != 999.999)
				{
					row["時点修正1価格"] = (int)(ApplyFraction(cost * jiten1));
				}

				if(jiten2 != 999.999)
				{
					row["時点修正2価格"] = (int)(ApplyFraction(cost * jiten2));
				}

				if(jiten3 != 999.999)
				{
					row["時点修正3価格"] = (int)(ApplyFraction(cost * jiten3));
				}
			}

			return row;
		}

		/// <summary>
		/// Rounds a price to the configured unit: divide by 100, 1000 or 10000, lift anything under
		/// one unit to exactly one unit, round by the configured format, then multiply back.
		/// </summary>
		public double ApplyFraction(double ApplyedValue)
		{
			double Result = 0;
			int Dev = 0;

			// Fraction selects the unit size used as divisor and multiplier.
			switch(m_EnvInfo.Fraction)
			{
			case EFraction.F100:
				Dev = 100;
				break;
			case EFraction.F1000:
				Dev = 1000;
				break;
			case EFraction.F10000:
				Dev = 10000;
				break;
			}
			// Small values are not rounded to zero: 450 with F1000 gives 0.45, which is lifted to
			// 1 and returned as 1000; zero becomes 1000 as well.
			if((ApplyedValue / Dev) < 1)
			{
				Result = 1;
			}
			else
			{
				Result = (ApplyedValue / Dev);
			}

			// Num 0 means rounding to whole units, for example 116.5 becomes 117 with RoundOff.
			Result = RoundProc(Result, m_EnvInfo.Format, 0);
			// Restores the original scale, so the result is a whole multiple of the unit.
			Result = Result * Dev;

			return Result;
		}

		/// <summary>
		/// Applies the rounding mode from the environment; an unrecognized mode returns the value
		/// unchanged.
		/// </summary>
		private double RoundProc(double RoundedValue, EFractionFormat format, int Num)
		{
			double Result;
			Result = RoundedValue;

			switch(format)
			{
			case EFractionFormat.RoundOff:
				Result = RoundOff(Result, Num);
				break;
			case EFractionFormat.RoundUp:
				Result = RoundUp(Result, Num);
				break;
			case EFractionFormat.RoundDown:
				Result = RoundDown(Result, Num);
				break;
			default:
				break;
			}

			return Result;
		}

		/// <summary>
		/// Rounds half upward: floor(x * 10^num + 0.5) / 10^num, so 2.5 gives 3 and -2.5 gives -2.
		/// </summary>
		private double RoundOff(double RoundedValue, int num)
		{
			double exponent = Math.Pow(10, num);
			// With num 0, exponent is 1 and this reduces to floor(x + 0.5).
			double wk = Math.Floor(RoundedValue * exponent + 0.5) / exponent;

			return wk;
		}

		/// <summary>
		/// Ceiling at num decimals: 116.1 gives 117.
		/// </summary>
		private double RoundUp(double RoundedValue, int num)
		{
			double exponent = Math.Pow(10, num);
			double wk = RoundedValue;

			wk = Math.Ceiling(wk * exponent) / exponent;

			return wk;
		}

		/// <summary>
		/// Floor at num decimals: 116.9 gives 116.
		/// </summary>
		private double RoundDown(double RoundedValue, int num)
		{
			double exponent = Math.Pow(10, num);
			double wk = RoundedValue;

			wk = Math.Floor(RoundedValue * exponent) / exponent;

			return wk;
		}

		/// <summary>
		/// データ種別よりレイヤ番号取得
		/// </summary>
		/// <param name="Kind"></param>
		/// <returns></returns>
		public int GetLayerNo(DataKind Kind, int CityCode)
		{
			// Maps a data kind to its user-layer number; CityCode does not affect the result, and
			// unlisted kinds return 0.
			int LayerNo = 0;

			// These numbers name the user-layer tables elsewhere, as in LINE14, SYMBOL15, POLY16
			// and GROUP14_EL.
			switch(Kind)
			{
			case DataKind.Map:
				LayerNo = 10;
				break;
			case DataKind.Rsn:
				LayerNo = 14;
				break;
			case DataKind.Hjn:
				LayerNo = 15;
				break;
			case DataKind.Rij:
				LayerNo = 16;
				break;
			case DataKind.Tika:
				LayerNo = 17;
				break;
			case DataKind.Kouji:
 				LayerNo = 18;
 				break;
			case DataKind.Szk:
				LayerNo = 30;
				break;
			case DataKind.Bairitu:
				LayerNo = 31;
				break;
			case DataKind.UserFigure:
				LayerNo = 1;
				break;
			}
			return LayerNo;
		}

		public DataKind GetDataKind(int LayerNo, int CityCode)
		{
			// Inverse of GetLayerNo: layers 17 to 20 all map to Tika, and any unlisted number,
			// including 1 and 0, falls back to Rsn.
			DataKind Kind = DataKind.Rsn;
			switch(LayerNo)
			{
			case 10:
				Kind = DataKind.Map;
				break;
			case 14:
				Kind = DataKind.Rsn;
				break;
			case 15:
				Kind = DataKind.Hjn;
				break;
			case 16:
				Kind = DataKind.Rij;
				break;
			case 17:
			case 18:
			case 19:
			case 20:
				Kind = DataKind.Tika;
				break;
			case 30:
				Kind = DataKind.Szk;
				break;
			case 31:
				Kind = DataKind.Bairitu;
				break;
			}

			return Kind;
		}


		/// <summary>
		/// レイヤー表示設定
		/// </summary>
		public void SetEnvironment()
		{
			// 白地図
			pMapCtrl.SetDrawMapLayer(MapNoMode.MapNo1, 82, m_EnvInfo.bDispBuilding);

			// Turns map layers 98 and 99 on or off together from one place-name option; layer 82
			// follows the building option, then the town and 25000 map toggles and a label-cache
			// clear follow.
			pMapCtrl.SetDrawMapLayer(MapNoMode.MapNo1, 98, m_EnvInfo.bDispTimei);
			pMapCtrl.SetDrawMapLayer(MapNoMode.MapNo1, 99, m_EnvInfo.bDispTimei);

			// 町丁目
			pMapCtrl.SetDrawMap(MapNoMode.MapNo1, m_EnvInfo.bDispTown);

			// 25000地形図図郭
			pMapCtrl.SetDrawMap(MapNoMode.MapNo15, m_EnvInfo.bDisp25000);

			// 表示テキストキャッシュクリア
			ClearDispText();
		}


		/// <summary>
		/// Greys the four listed background maps in ColorLight; SetMapColorOriginal restores them.
		/// </summary>
		public void SetMapColorLight()
		{
			SetMapColorLight(MapNoMode.MapNo1);
			SetMapColorLight(MapNoMode.MapNo14);
			SetMapColorLight(MapNoMode.MapNo15);
			SetMapColorLight(MapNoMode.MapNo16);
		}
		/// <summary>
		/// Recolours one map's template attributes in ColorLight after saving a copy of the
		/// originals for SetMapColorOriginal.
		/// </summary>
		public void SetMapColorLight(MapNoMode MapNo)
		{

			MapCtrl axMapCtrl = pMapCtrl;

			
			// A null attribute means this map number has no template in the control, so nothing is
			// saved or changed.
			CMapAttrInfo attr = axMapCtrl.GetMapAttrInfo(axMapCtrl.TemplateID, MapNo);
			if(attr == null)
			{
				// 背景地図じゃなかったら・・・
				return;
			}

			// Saves a copy only the first time, so repeated greying does not overwrite the stored
			// originals with greyed values.
			if(m_MapAttrs[MapNo] == null)
			{
				m_MapAttrs.Add(attr.GetNewObject());
			}
			// Polygons also switch to TargetBrush fill along with fill and border colour; lines
			// and symbols change border colour, and text changes fore colour.
			foreach(CPolyAttrInfo pinfo in attr.PolyAttrInfos.Values)
			{
				pinfo.FillColor = m_ColorLight;
				pinfo.BorderColor = m_ColorLight;
				pinfo.FillStyle = FillStyleEnum.TargetBrush;
			}
			foreach(CLineAttrInfo linfo in attr.LineAttrInfos.Values)
			{
				linfo.BorderColor = m_ColorLight;
			}
			foreach(CSymbAttrInfo sinfo in attr.SymbAttrInfos.Values)
			{
				sinfo.BorderColor = m_ColorLight;
			}
			foreach(CTextAttrInfo tinfo in attr.TextAttrInfos.Values)
			{
				tinfo.ForeColor = m_ColorLight;
			}
			// Changes reach the control only when the edited object is written back.
			axMapCtrl.SetMapAttrInfo(axMapCtrl.TemplateID, attr);
		}
		public void SetMapColorOriginal()
		{
			// Nothing greyed, nothing to restore.
			if(m_MapAttrs.Count < 1)
			{
				return;
			}
			SetMapColorOriginal(MapNoMode.MapNo1);
			SetMapColorOriginal(MapNoMode.MapNo14);
			SetMapColorOriginal(MapNoMode.MapNo15);
			SetMapColorOriginal(MapNoMode.MapNo16);
		}
		/// <summary>
		/// Writes back the saved original for one map and forgets it, so a second restore does
		/// nothing.
		/// </summary>
		public void SetMapColorOriginal(MapNoMode MapNo)
		{
			CMapAttrInfo attr = m_MapAttrs[MapNo];

			MapCtrl axMapCtrl = pMapCtrl;

			if(attr != null)
			{
				axMapCtrl.SetMapAttrInfo(axMapCtrl.TemplateID, attr);
				m_MapAttrs.Remove(MapNo);
			}
		}


		public void SetMapAttrInfo()
		{
			// Layers 82 and 83 and map 1 become visible from the zoom size of scale 5000, with a
			// maximum of 2000 for the map.
			MapCtrl1.SetDrawMapLayerMin(MapNoMode.MapNo1, 82, MapCtrl1.MapScaleToZoomSize(5000));
			MapCtrl1.SetDrawMapLayerMin(MapNoMode.MapNo1, 83, MapCtrl1.MapScaleToZoomSize(5000));
			MapCtrl1.SetDrawMapMin(MapNoMode.MapNo1, MapCtrl1.MapScaleToZoomSize(5000));
			MapCtrl1.SetDrawMapMax(MapNoMode.MapNo1, 2000);

			CMapAttrInfo attr = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID,MapNoMode.MapNo1);
			if(attr != null)
			{
				foreach(CLineAttrInfo linfo in attr.LineAttrInfos.Values)
				{
					// Any line, polygon, text or symbol style whose VisibleMax is 10 or more is
					// raised to 20.
					if(linfo.VisibleMax >= 10)
					{
						linfo.VisibleMax = 20;
					}
				}
				foreach(CPolyAttrInfo pinfo in attr.PolyAttrInfos.Values)
				{
					if(pinfo.VisibleMax >= 10)
					{
						pinfo.VisibleMax = 20;
					}
				}
				foreach(CTextAttrInfo tinfo in attr.TextAttrInfos.Values)
				{
					if(tinfo.VisibleMax >= 10)
					{
						tinfo.VisibleMax = 20;
					}
				}
				foreach(CSymbAttrInfo sinfo in attr.SymbAttrInfos.Values)
				{
					if(sinfo.VisibleMax >= 10)
					{
						sinfo.VisibleMax = 20;
					}
				}
				MapCtrl1.SetMapAttrInfo(MapCtrl1.TemplateID, attr);
			}
			// Finishes with the zoom settings that depend on the edit city's range data.
			SetArea2Zoom();

		}

		/// <summary>
		/// Pops one entry from the undo list and moves the map there; returns false when the list
		/// is empty or the entry is not a CMapState.
		/// </summary>
		public bool MapStateUndo()
		{
			bool rev = false;
			if(m_MapStateUndo.UnDoCount > 0)
			{
				object[] objs = m_MapStateUndo.UnDo(1);
				if(objs != null)
				{
					CMapState cps = objs[0] as CMapState;
					if(cps != null)
					{
						// The flag is raised only around the jump and zoom, so map-moved handlers
						// can skip recording the undo itself.
						m_bMapSteteUndo = true;
						MapCtrl1.JumpXY(cps.CenterXY.X, cps.CenterXY.Y);
						MapCtrl1.ZoomSize = cps.ZoomSize;
						m_bMapSteteUndo = false;
						rev = true;
					}
				}
			}
			return rev;
		}

		/// <summary>
		/// Records the map centre and zoom for undo, skipping a state equal to the current top
		/// entry.
		/// </summary>
		public void SaveMapState()
		{
			CMapState cps = new CMapState();
			IVertex ivtx = MapCtrl1.GetCenterXY();

			cps.CenterXY.X = ivtx.X;
			cps.CenterXY.Y = ivtx.Y;
			cps.ZoomSize = MapCtrl1.ZoomSize;

			if(m_MapStateUndo.UnDoCount > 0)
			{
				// The "as" cast yields null for a non-CMapState entry, and the overloaded == then
				// reports not equal.
				CMapState cpsTop = m_MapStateUndo.CurrentItem as CMapState;
				// Overloaded == compares X, Y and zoom values, so a repeated save at the same
				// place adds nothing.
				if(cps == cpsTop)
				{
					return;
				}
			}

			m_MapStateUndo.AddItem(cps);
		}

		public void ClearMapState()
		{
			m_MapStateUndo.Clear();
		}

		/// <summary>
		/// Needs MainForm to be set, since the menu update dereferences it; the edit menu is
		/// updated only when open.
		/// </summary>
		public void SetSimMode(bool bSim)
		{
			m_bSimMode = bSim;
			// Updates the menus to the new mode after the static flag is set.
			m_MainForm.SetMenuSimMode(bSim);
			if(m_frmMenuEdit != null)
			{
				m_frmMenuEdit.SetStyle(bSim);
			}
		}


		/// <summary>
		/// Builds the Sim workspace for the edit city: empty template MDBs are copied over any
		/// previous Sim files, then attributes, user layer and map cache are filled in.
		/// </summary>
		public void MakeSimDB()
		{
			string SimDBPath = GetSimDBPath();
			string AttrDBPath = GetMDBPath(m_EditCityCode);
			string SimULayerPath = GetSimULayerPath();
			string ULayerPath = GetULayerPath(m_EditCityCode);

			string SimDir = GetSimDir();
			string EmptySimDBPath = GetSimEmptyDBPath();
			string EmptySimULayerPath = GetSimULayerEmptyPath();


			// Returns quietly when the live MDBs or either template is missing, leaving any
			// previous workspace untouched.
			if(!File.Exists(AttrDBPath)
				|| !File.Exists(ULayerPath)
				|| !File.Exists(EmptySimDBPath)
				|| !File.Exists(EmptySimULayerPath))
			{
				return;
			}

			if(!Directory.Exists(SimDir))
			{
				Directory.CreateDirectory(SimDir);
			}
			// Overwrites existing Sim files, so a rebuild discards an earlier Sim session's data.
			File.Copy(EmptySimDBPath, SimDBPath, true);
			File.Copy(EmptySimULayerPath, SimULayerPath, true);

			// Attributes must go first: MakeSimDBUGroup keeps only groups whose LINKCODE exists in
			// the Sim MDB's attribute tables.
			MakeSimDBAttr();
			MakeSimDBULayer();

			// Builds the drawing cache from the new Sim user layer for every layer, since the list
			// passed is null.
			MakeULayerCache(SimULayerPath);
		}

		private void MakeSimDBAttr()
		{
			string SimDBPath = GetSimDBPath();
			string AttrDBPath = GetMDBPath(m_EditCityCode);

			OleDbConnection con = null;
			string Con = null;

			Con = MDB_PROVIDER + SimDBPath;
			con = new OleDbConnection(Con);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}

			OleDbCommand cmd = con.CreateCommand();

			try
			{
				// 属性情報
				InsertAttrDB(cmd, AttrDBPath);
			
				// 市区町村
				cmd.CommandText = "INSERT INTO S_市区町村 VALUES('" + m_EditCityCode.ToString("00000") + "')";
				// Records the city code in S_市区町村; GetSimCityCode reads it back when a saved Sim
				// file is reflected.
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cmd.Dispose();
				con.Close();
				con.Dispose();
			}

		}

		/// <summary>
		/// 属性情報削除
		/// </summary>
		/// <param name="CityCode"></param>
		private void DeleteAttrDB(OleDbCommand cmd, int CityCode)
		{
			string strTbl = null;

			// Reads the table list before any drop, so the loop below works on a snapshot.
			DataTable schema = GetSchemaTable(cmd.Connection);

			// The three master tables hold rows for several cities, so only this city's rows,
			// matched by the five-digit CODE text, are removed.
			cmd.CommandText = "DELETE * FROM " + "M_ROSEN" + " WHERE "
				+ "CODE" + "='" + CityCode.ToString("00000") + "'";
			cmd.ExecuteNonQuery();

			cmd.CommandText = "DELETE * FROM " + "M_HYOJN" + " WHERE "
				+ "CODE" + "='" + CityCode.ToString("00000") + "'";
			cmd.ExecuteNonQuery();

			cmd.CommandText = "DELETE * FROM " + "M_RUIJI" + " WHERE "
				+ "CODE" + "='" + CityCode.ToString("00000") + "'";
			cmd.ExecuteNonQuery();


			// These fixed tables are emptied entirely, not per city.
			DeleteTbl(cmd, "M_要因");
			DeleteTbl(cmd, "M_要因コード");
			DeleteTbl(cmd, "M_要因計算");
			DeleteTbl(cmd, "M_要因数値");
			DeleteTbl(cmd, "M_直接格差率");

			// Drops copied tables found by name pattern so InsertAttrDB can recreate them with
			// SELECT INTO.
			foreach(DataRow row in schema.Rows)
			{
				strTbl = (string)row["TABLE_NAME"];
				// Matches names whose fourth and fifth characters are 要因, such as a name "abc要因";
				// "M_要因コード" has 因コ there and is not matched.
				if(strTbl.Length >= 5 && strTbl.Substring(3,2) == "要因")
				{
					DropTbl(cmd, strTbl);
				}
				// Matches names from the fourth character on equal to 直接格差率, such as "abc直接格差率";
				// "M_直接格差率" gives 接格差率 and is not matched.
				if(strTbl.Length >= 8 && strTbl.Substring(3) == "直接格差率")
				{
					DropTbl(cmd, strTbl);
				}
			}
			// R_ テーブルは、Empty有りで作成されるので、DROPしない

			DeleteTbl(cmd, "R_GAIRO");									
			DeleteTbl(cmd, "R_KIJUNN");
			DeleteTbl(cmd, "R_ROSENYOUTO");
			DeleteTbl(cmd, "R_SHAKUCHI");
			DeleteTbl(cmd, "R_SYUUSEIRITU");
			DeleteTbl(cmd, "R_YOUTO");
			DeleteTbl(cmd, "R_ZEIMUSYO");
			DeleteTbl(cmd, "R_要因条件区分");

		}

		/// <summary>
		/// Empties a whole table through the shared command.
		/// </summary>
		private void DeleteTbl(OleDbCommand cmd, string strTbl)
		{
			cmd.CommandText = "DELETE * FROM " + strTbl;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Removes the table itself; an INSERT into it afterwards would fail until SELECT INTO
		/// recreates it.
		/// </summary>
		private void DropTbl(OleDbCommand cmd, string strTbl)
		{
			cmd.CommandText = "DROP TABLE " + strTbl;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Copies the edit city's attribute data from another MDB into the database behind cmd.
		/// </summary>
		private void InsertAttrDB(OleDbCommand cmd, string sFromDB)
		{
			// Jet's "[;DATABASE=path].[table]" syntax reads a table from another MDB inside one
			// statement, so no second connection is needed.
			string srcmdb = "[;DATABASE=" + sFromDB +"]";
			string strTbl = null;

			// The pattern tables are listed from the source file, so tables present only in the
			// target are not considered.
			DataTable schema = GetSchemaTable(sFromDB);

			// 路線価
			cmd.CommandText = "INSERT INTO " + "M_ROSEN" + " SELECT * FROM "
				+ srcmdb + ".[" + "M_ROSEN" + "]"
				+ " WHERE "  + "CODE" + "='" + m_EditCityCode.ToString("00000") + "'";
			cmd.ExecuteNonQuery();

			// 標準宅地
			cmd.CommandText = "INSERT INTO " + "M_HYOJN" + " SELECT * FROM "
				+ srcmdb + ".[" + "M_HYOJN" + "]"
				+ " WHERE "  + "CODE" + "='" + m_EditCityCode.ToString("00000") + "'";
			cmd.ExecuteNonQuery();

			// 累路
			cmd.CommandText = "INSERT INTO " + "M_RUIJI" + " SELECT * FROM "
				+ srcmdb + ".[" + "M_RUIJI" + "]"
				+ " WHERE "  + "CODE" + "='" + m_EditCityCode.ToString("00000") + "'";
			cmd.ExecuteNonQuery();

			// Fixed tables are copied whole, with no city filter.
			InsertTbl(cmd, "M_要因", sFromDB);
			InsertTbl(cmd, "M_要因コード", sFromDB);
			InsertTbl(cmd, "M_要因計算", sFromDB);
			InsertTbl(cmd, "M_要因数値", sFromDB);
			InsertTbl(cmd, "M_直接格差率", sFromDB);


			// Pattern tables use SELECT INTO, which creates the table; it fails if a table with
			// that name already exists in the target.
			foreach(DataRow row in schema.Rows)
			{
				strTbl = (string)row["TABLE_NAME"];
				if(strTbl.Length >= 5 && strTbl.Substring(3,2) == "要因")
				{
					// Same name patterns as DeleteAttrDB, so what one drops the other recreates.
					cmd.CommandText = "SELECT * INTO " + strTbl + " FROM " + srcmdb + ".[" + strTbl + "]";
					cmd.ExecuteNonQuery();
				}
				if(strTbl.Length >= 8  && strTbl.Substring(3) == "直接格差率")
				{
					cmd.CommandText = "SELECT * INTO " + strTbl + " FROM " + srcmdb + ".[" + strTbl + "]";
					cmd.ExecuteNonQuery();
				}
			}

			InsertTbl(cmd, "R_GAIRO", sFromDB);
			InsertTbl(cmd, "R_KIJUNN", sFromDB);
			InsertTbl(cmd, "R_ROSENYOUTO", sFromDB);
			InsertTbl(cmd, "R_SHAKUCHI", sFromDB);
			InsertTbl(cmd, "R_SYUUSEIRITU", sFromDB);
			InsertTbl(cmd, "R_YOUTO", sFromDB);
			InsertTbl(cmd, "R_ZEIMUSYO", sFromDB);
			InsertTbl(cmd, "R_要因条件区分", sFromDB);


		}

		/// <summary>
		/// Appends every row of the same-named table from sFromDB; column layouts must match since
		/// SELECT * is used.
		/// </summary>
		private void InsertTbl(OleDbCommand cmd, string strTbl, string sFromDB)
		{
			string srcmdb = "[;DATABASE=" + sFromDB +"]";

			cmd.CommandText = "INSERT INTO " + strTbl + " SELECT * FROM " + srcmdb  + ".[" + strTbl + "]";
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Copies the edit city's figures for the route (LINE14), standard-lot (SYMBOL15) and
		/// similar-area (POLY16) layers from the prefecture user layer into the Sim user layer,
		/// with their points, texts, groups and link-code counters.
		/// </summary>
		private void MakeSimDBULayer()
		{
			string SimULayerPath = GetSimULayerPath();
			string ULayerPath = GetULayerPath(m_EditCityCode);

			// Every statement below reads the live prefecture user layer through this
			// external-database prefix.
			string srcmdb = "[;DATABASE=" + ULayerPath +"]";

			int LayerNo = 0;
			string strTbl = null;
			string strDlc = null;

			OleDbConnection con = null;
			string Con = MDB_PROVIDER + SimULayerPath;
			con = new OleDbConnection(Con);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}
			OleDbCommand cmd = con.CreateCommand();

			try
			{
				// 路線
				LayerNo = GetLayerNo(DataKind.Rsn, m_EditCityCode);

				// Line figures belong to a city through FLGDRAW, which holds the five-digit city
				// code.
				strTbl = "LINE" + LayerNo.ToString();
					
				// Copies only figures whose FLGDRAW equals the edit city code.
				cmd.CommandText = "INSERT INTO " + strTbl + " SELECT * FROM " + srcmdb  + ".[" + strTbl + "]"
								+ " WHERE " + "FLGDRAW" + "=" + m_EditCityCode.ToString();
				cmd.ExecuteNonQuery();
				strDlc = "LINE" + LayerNo.ToString() + "_PT";

				// Copies the point rows of exactly those figures by joining figure LINKCODE to
				// point CODE within the source file.
				cmd.CommandText = "INSERT INTO " + strDlc 
								+ " SELECT [" +strDlc+ "].* FROM " 
								+ srcmdb + ".[" + strDlc +  "]," + srcmdb 
								+ ".[" + strTbl + "]"
								+ " WHERE " + "FLGDRAW" + "="+m_EditCityCode.ToString() 
								+ " AND [" + strTbl + "]." + "LINKCODE" + "=" + "[" + strDlc + "]." + "CODE";
				cmd.ExecuteNonQuery();


				// Seeds the line table's next-link-code counter from the source's highest
				// LINKCODE.
				strDlc = "LINE" + LayerNo.ToString() + "_DLC";
				MakeSimDBDLC(strTbl, strDlc, cmd);

				MakeSimDBUText(LayerNo, cmd);

				// Groups are kept only when their LINKCODE exists in the Sim M_ROSEN, which is why
				// MakeSimDBAttr runs first.
				MakeSimDBUGroup(LayerNo, "M_ROSEN", cmd);

				// 標準宅地
				LayerNo = GetLayerNo(DataKind.Hjn, m_EditCityCode);

				// Symbol figures have no point table, so only figures, counter, texts and groups
				// are copied.
				strTbl = "SYMBOL" + LayerNo.ToString();

				cmd.CommandText = "INSERT INTO " + strTbl + " SELECT * FROM " + srcmdb  + ".[" + strTbl + "]"
					+ " WHERE " + "FLGDRAW" + "=" + m_EditCityCode.ToString();
				cmd.ExecuteNonQuery();

				strDlc = "SYMBOL" + LayerNo.ToString() + "_DLC";
				MakeSimDBDLC(strTbl, strDlc, cmd);

				MakeSimDBUText(LayerNo, cmd);

				MakeSimDBUGroup(LayerNo, "M_HYOJN", cmd);

				// 累路
				LayerNo = GetLayerNo(DataKind.Rij, m_EditCityCode);

				strTbl = "POLY" + LayerNo.ToString();
					
				cmd.CommandText = "INSERT INTO " + strTbl + " SELECT * FROM " + srcmdb  + ".[" + strTbl + "]"
					+ " WHERE " + "FLGDRAW" + "=" + m_EditCityCode.ToString();
				cmd.ExecuteNonQuery();
				strDlc = "POLY" + LayerNo.ToString() + "_PT";

				cmd.CommandText = "INSERT INTO " + strDlc 
					+ " SELECT [" +strDlc+ "].* FROM " 
					+ srcmdb + ".[" + strDlc +  "]," + srcmdb 
					+ ".[" + strTbl + "]"
					+ " WHERE " + "FLGDRAW" + "=" + m_EditCityCode.ToString() 
					+ " AND [" + strTbl + "]." + "LINKCODE" + "=" + "[" + strDlc + "]." + "CODE";
				cmd.ExecuteNonQuery();


				strDlc = "POLY" + LayerNo.ToString() + "_DLC";
				MakeSimDBDLC(strTbl, strDlc, cmd);

				MakeSimDBUText(LayerNo, cmd);

				MakeSimDBUGroup(LayerNo, "M_RUIJI", cmd);
			}
			finally
			{
				cmd.Dispose();
				con.Close();
				con.Dispose();
			}
		}

		/// <summary>
		/// Copies the layer's text figures for the edit city (TEXT14 and so on) and seeds their
		/// counter.
		/// </summary>
		private void MakeSimDBUText(int LayerNo, OleDbCommand cmd)
		{
			string ULayerPath = GetULayerPath(m_EditCityCode);
			string sFromDB = "[;DATABASE=" + ULayerPath + "]";

			string strTbl = "TEXT" + LayerNo.ToString();
			string strDlc = null;
			cmd.CommandText =  "INSERT INTO " + strTbl + " SELECT * FROM " + sFromDB + ".[" + strTbl + "]"
				+ " WHERE " + "FLGDRAW" + "=" + m_EditCityCode.ToString();
			cmd.ExecuteNonQuery();

			strDlc = "TEXT" + LayerNo.ToString() + "_DLC";
			MakeSimDBDLC(strTbl, strDlc, cmd);
		}

		/// <summary>
		/// Copies a layer's groups and their element rows, keeping groups that link to a row of
		/// strAttr in the Sim attribute MDB.
		/// </summary>
		private void MakeSimDBUGroup(int LayerNo, string strAttr, OleDbCommand cmd)
		{
			string ULayerPath = GetULayerPath(m_EditCityCode);
			string sFromDB = "[;DATABASE=" + ULayerPath + "]";

			string AttrPath = GetSimDBPath();
			string sToDB = "[;DATABASE=" + AttrPath + "]";

			string strTbl = null;
			string strDlc = null;

			strTbl = "GROUP" + LayerNo.ToString();
			// Joins the source GROUP table with the Sim attribute table so groups of other cities
			// or deleted attributes are left out.
			cmd.CommandText = "INSERT INTO " + strTbl 
				+ " SELECT [" +strTbl+ "].* FROM " 
				+ sFromDB + ".[" + strTbl + "]," + sToDB 
				+ ".[" + strAttr + "]"
				+ " WHERE [" + strTbl + "]." + "LINKCODE" + "=[" 
				+ strAttr + "]." + "LINKCODE";
			cmd.ExecuteNonQuery();

			strDlc = "GROUP" + LayerNo.ToString() + "_DLC";
			MakeSimDBDLC(strTbl, strDlc, cmd);


			// The element query joins against the GROUP table already filled in this database, so
			// only elements of copied groups come across.
			strDlc = "GROUP" + LayerNo.ToString() + "_EL";
			cmd.CommandText = "INSERT INTO " + strDlc 
				+ " SELECT [" +strDlc+ "].* FROM " 
				+ sFromDB + ".[" + strDlc + "]," + strTbl
				+ " WHERE [" + strDlc + "]." + "LINKCODE" + "=[" 
				+ strTbl + "]." + "LINKCODE";
			cmd.ExecuteNonQuery();

		}

		/// <summary>
		/// Writes one row holding the next free link code, the source table's highest LINKCODE plus
		/// one, into strTblTo.
		/// </summary>
		private void MakeSimDBDLC(string strTblFrom, string strTblTo, OleDbCommand cmd)
		{
			string ULayerPath = GetULayerPath(m_EditCityCode);
			string sFromDB = "[;DATABASE=" + ULayerPath + "]";

			int LinkCode = 0;

			// The maximum comes from the whole source table, not only the copied rows, so codes
			// issued in the Sim workspace start above every code already in the prefecture file.
			object objCnt = null;
			// フィーチャーが全て消されていた場合はNullが返る
			cmd.CommandText =  "SELECT MAX(" + "LINKCODE" + ") FROM " + sFromDB + ".[" + strTblFrom + "]";

			objCnt = cmd.ExecuteScalar();

			// Nullのときは最大値を取得しない
			if(objCnt != System.DBNull.Value)
			{
				LinkCode = (int)objCnt;
			}

			// An empty source gives MAX as DBNull, LinkCode stays 0 and the counter starts at 1; a
			// maximum of 345 gives 346.
			LinkCode++;
			cmd.CommandText = "INSERT INTO " + strTblTo + " VALUES(" + LinkCode.ToString() + ")";
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Rebuilds the drawing cache for the current Sim user layer.
		/// </summary>
		public void MakeSimCache()
		{
			string ULayerPath = GetSimULayerPath();

			MakeULayerCache(ULayerPath);
		}


		/// <summary>
		/// 路線全区データをファイルに保存
		/// </summary>
		public void SaveSimData(string strFile)
		{
			// Saves the workspace as two files: the Sim MDB under the chosen name and the Sim user
			// layer beside it with the .rsu extension, such as "a.rsd" and "a.rsu".
			string AttrMdbPath = GetSimDBPath();
			string ULayerPath = GetSimULayerPath();

			// An empty name or a missing workspace returns without writing anything.
			if(strFile == null || strFile.Length < 1)
			{
				return;
			}
			if(!File.Exists(AttrMdbPath)
				|| !File.Exists(ULayerPath))
			{
				return;
			}
			// The existing target is removed first; the copy below also overwrites.
			if(File.Exists(strFile))
			{
				File.Delete(strFile);
			}

			try
			{
				File.Copy(AttrMdbPath, strFile, true);
				// The partner file name is derived by swapping the extension, and CopySimData and
				// ReflectSimData derive it the same way.
				string wk = Path.ChangeExtension(strFile, SIM_ULAYER_EXT);
				if(CMapFunc.FunIsNull(wk))
				{
					return;
				}
				File.Copy(ULayerPath, wk, true);
			}
			catch
			{
				// ファイルの単純コピーエラーはディスク容量不足とみなす
				throw new Exception("ディスク容量が足りません。または、処理に失敗しました。");
			}
		}

		/// <summary>
		/// 路線全区データをファイルからコピー
		/// </summary>
		/// <param name="strFile"></param>
		public void CopySimData(string strFile)
		{
			// Restores a saved Sim session: copies the chosen file and its .rsu partner over the
			// workspace files; returns silently if either file is missing.
			if(strFile == null || strFile.Length < 1 || !File.Exists(strFile))
			{
				return;
			}

			string AttrMdbPath = GetSimDBPath();
			string ULayerPath = GetSimULayerPath();
			// Both halves must exist, or nothing is copied.
			string wk = Path.ChangeExtension(strFile, SIM_ULAYER_EXT);
			if(!File.Exists(wk))
			{
				return;
			}

			try
			{
				// Creates the Sim folder when absent so the copy does not fail for a new data
				// group.
				string basedir = Path.GetDirectoryName(AttrMdbPath);
				if(!Directory.Exists(basedir))
				{
					Directory.CreateDirectory(basedir);
				}
				File.Copy(strFile, AttrMdbPath, true);
				File.Copy(wk, ULayerPath, true);
			}
			catch
			{
				throw new Exception("処理に失敗しました。");
			}
		}

		/// <summary>
		/// 路線全区データ作成開始
		/// </summary>
		public void SimStart()
		{
			// Closes cached attribute connections so the next GetConnection opens the Sim DB, and
			// clears labels so none come from the live data.
			CloseConnction();
			ClearDispText();
			ConnectSimULayer();
			// Reapplies the edit city; GetEditMapClient picks the Sim client only if the sim flag
			// was set before this call.
			SetEditCity(m_EditCityCode);
			m_EditFigure.SetULayerDraw();
			m_EditFigure.ClearUndo();
			m_bSimRead = true;
		}

		/// <summary>
		/// 路線全区データ作成終了
		/// </summary>
		public void SimEnd()
		{
			// Detaches the Sim client and connections first, then clears the flags so later
			// lookups go back to the live databases.
			ClearDispText();
			DisconnectSimULayer();
			CloseConnction();
			m_bSimRead = false;
			m_bNewRsn = false;
			this.SetSimMode(false);
			// Lets pending window messages, such as menu repaints from SetSimMode, run before
			// reloading.
			Application.DoEvents();

			// Reloads the flag codes from the live user layer, replacing any gathered during the
			// Sim session.
			ReadCodeList(m_EditCityCode, false);
			SetEditCity(m_EditCityCode);
			m_EditFigure.ClearUndo();
		}

		/// <summary>
		/// 路線全区データ作成モード判定
		/// </summary>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		public bool CheckSimMode(int CityCode)
		{
			// True only for the edit city while sim mode is on.
			if(SimMode == true && EditCityCode == CityCode)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes a saved Sim file pair back into the live MDBs of the city recorded in the file.
		/// Returns that city code on success and 0 when inputs are missing or unreadable.
		/// </summary>
		public int ReflectSimData(string strFile)
		{
			int CityCode = 0;
			string SimCityCode;

			if(strFile == null || strFile.Length < 1 || !File.Exists(strFile))
			{
				return 0;
			}
			string wk = Path.ChangeExtension(strFile, SIM_ULAYER_EXT);
			if(!File.Exists(wk))
			{
				return 0;
			}
			// The target city comes from the file's S_市区町村 row, not from the current edit city.
			SimCityCode = GetSimCityCode(strFile);
			if(SimCityCode == null)
			{
				return 0;
			}
			try
			{
				CityCode = int.Parse(SimCityCode);
			}
			catch
			{
				return 0;
			}

			string AttrMdbPath = GetMDBPath(CityCode);
			string ULayerPath = GetULayerPath(CityCode);
			if(!File.Exists(AttrMdbPath) || !File.Exists(ULayerPath))
			{
				return 0;
			}
			// Backs up both live files before any change; they are copied back if reflecting
			// throws.
			File.Copy(AttrMdbPath, AttrMdbPath + ".bak", true);
			File.Copy(ULayerPath, ULayerPath + ".bak", true);
			try
			{
				// The user layer goes first because DeleteGroupByCityCode finds the city's groups
				// through the live attribute tables, which ReflectSimDBAttr replaces afterward.
				if(ReflectSimDBULayer(wk, CityCode) == false)
				{
					return 0;
				}
				if(ReflectSimDBAttr(strFile, CityCode) == false)
				{
					return 0;
				}
			}
			catch
			{
				// Restores both backups and rethrows, so a failure partway leaves the live files
				// as they were before the call.
				File.Copy(AttrMdbPath + ".bak", AttrMdbPath, true);
				File.Copy(ULayerPath + ".bak", ULayerPath , true);
				throw;
			}
			// Drops the in-memory cache of the prefecture client so it redraws from the updated
			// file.
			int PrefCode = GetPrefCode(CityCode);
			CMapClient clt = m_MapClients[PrefCode] as CMapClient;
			if(clt != null)
			{
				clt.ClearMemCache();
			}
			// Rebuilds the drawing cache for the route, standard-lot and similar-area layers only.
			MakeULayerCache(ULayerPath,CityCode);

			return CityCode;
		}

		/// <summary>
		/// 路線全区データ属性の反映
		/// </summary>
		/// <param name="strFile"></param>
		/// <returns></returns>
		private bool ReflectSimDBAttr(string strFile, int CityCode)
		{
			// Replaces this city's attribute rows in the live MDB with those from the Sim file,
			// deleting first so no old rows remain.
			string AttrDBPath = GetMDBPath(CityCode);

			OleDbConnection con = null;
			string Con = null;

			Con = MDB_PROVIDER + AttrDBPath;
			con = new OleDbConnection(Con);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}

			OleDbCommand cmd = con.CreateCommand();

			try
			{
				// ファイルにある属性情報を削除
				DeleteAttrDB(cmd,CityCode);
			
				// ファイルから属性情報を取込
				InsertAttrDB(cmd, strFile);

			}
			finally
			{
				cmd.Dispose();
				con.Close();
				con.Dispose();
			}
			return true;
		}

		/// <summary>
		/// 路線全区データユーザーレイヤーの反映
		/// </summary>
		/// <param name="strFile"></param>
		/// <returns></returns>
		private bool ReflectSimDBULayer(string strFile, int CityCode)
		{
			// Ｕレイヤー反映
			string ULayerPath = GetULayerPath(CityCode);

			// For each of the three layers: remove the city's figures and groups plus the
			// counters, then append everything from the Sim file.
			int LayerNo = 0;

			string strTblLine = null;
			string strTblPt = null;

			string Con = MDB_PROVIDER + ULayerPath;

			OleDbConnection con = null;
			con = new OleDbConnection(Con); //Simは対象外
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}
			
			OleDbCommand cmd = con.CreateCommand();

			try
			{
				// 路線
				LayerNo = GetLayerNo(DataKind.Rsn,CityCode);
				// Table names follow the layer number, as in LINE14 and LINE14_PT.
				strTblLine = "LINE" + LayerNo.ToString();
				strTblPt = "LINE" + LayerNo.ToString() + "_PT";

				// Point rows are deleted first because the subquery finds them through figure rows
				// that are deleted next.
				cmd.CommandText = "DELETE * FROM " + strTblPt + " WHERE " + "CODE" + " IN " 
					+ "(SELECT " + "LINKCODE" + " FROM " + strTblLine
					+ " WHERE " + "FLGDRAW" + "="+CityCode.ToString() + ")";
				cmd.ExecuteNonQuery();

				// DeleteDLC empties the counter table entirely, and InsertULayer then brings in
				// the file's counter rows.
				DeleteByCityCode(cmd, LayerNo, UFigureType.cTypeLine, CityCode);
				DeleteDLC(cmd, LayerNo, UFigureType.cTypeLine);
				DeleteByCityCode(cmd, LayerNo, UFigureType.cTypeText, CityCode);
				DeleteDLC(cmd, LayerNo, UFigureType.cTypeText);
				// Must run while the live attribute rows still exist, since groups are found
				// through them.
				DeleteGroupByCityCode(cmd, LayerNo, CityCode);
				DeleteDLC(cmd, LayerNo, UFigureType.cTypeGroup);

				// Appends the file's tables as they are, with the companion table GetTableName
				// returns when it returns one.
				InsertULayer(strFile, cmd, LayerNo, UFigureType.cTypeLine);
				InsertULayer(strFile, cmd, LayerNo, UFigureType.cTypeText);
				InsertULayer(strFile, cmd, LayerNo, UFigureType.cTypeGroup);


				// 標準宅地
				LayerNo = GetLayerNo(DataKind.Hjn,CityCode);

				// Symbol figures have no point table, so no point delete comes first.
				DeleteByCityCode(cmd, LayerNo, UFigureType.cTypeSymbol, CityCode);
				DeleteDLC(cmd, LayerNo, UFigureType.cTypeSymbol);
				DeleteByCityCode(cmd, LayerNo, UFigureType.cTypeText, CityCode);
				DeleteDLC(cmd, LayerNo, UFigureType.cTypeText);
				DeleteGroupByCityCode(cmd, LayerNo, CityCode);
				DeleteDLC(cmd, LayerNo, UFigureType.cTypeGroup);

				InsertULayer(strFile, cmd, LayerNo, UFigureType.cTypeSymbol);
				InsertULayer(strFile, cmd, LayerNo, UFigureType.cTypeText);
				InsertULayer(strFile, cmd, LayerNo, UFigureType.cTypeGroup);

				// ポリゴン
				LayerNo = GetLayerNo(DataKind.Rij,CityCode);
				strTblLine = "POLY" + LayerNo.ToString();
				strTblPt = "POLY" + LayerNo.ToString() + "_PT";

				cmd.CommandText = "DELETE * FROM " + strTblPt + " WHERE " + "CODE" + " IN " 
					+ "(SELECT " + "LINKCODE" + " FROM " + strTblLine
					+ " WHERE " + "FLGDRAW" + "="+CityCode.ToString() + ")";
				cmd.ExecuteNonQuery();

				DeleteByCityCode(cmd, LayerNo, UFigureType.cTypeRegion, CityCode);
				DeleteDLC(cmd, LayerNo, UFigureType.cTypeRegion);
				DeleteByCityCode(cmd, LayerNo, UFigureType.cTypeText, CityCode);
				DeleteDLC(cmd, LayerNo, UFigureType.cTypeText);
				DeleteGroupByCityCode(cmd, LayerNo, CityCode);
				DeleteDLC(cmd, LayerNo, UFigureType.cTypeGroup);

				InsertULayer(strFile, cmd, LayerNo, UFigureType.cTypeRegion);
				InsertULayer(strFile, cmd, LayerNo, UFigureType.cTypeText);
				InsertULayer(strFile, cmd, LayerNo, UFigureType.cTypeGroup);

			}
			finally
			{
				cmd.Dispose();
				con.Close();
				con.Dispose();
			}
			return true;
		}

		private void DeleteDLC(OleDbCommand cmd, int LayerNo, UFigureType Type)
		{
			string tbl = null;
			string tblel = null;
			CULayCommon.GetTableName(LayerNo, Type, ref tbl, ref tblel);
			// Adds "_DLC" to the figure table name from CULayCommon and empties that counter
			// table.
			tbl += "_DLC";
			cmd.CommandText = "DELETE * FROM " + tbl;
			cmd.ExecuteNonQuery();
		}


		/// <summary>
		/// Deletes figures whose FLGDRAW equals the city code from the table CULayCommon names for
		/// this layer and figure type.
		/// </summary>
		private void DeleteByCityCode(OleDbCommand cmd, int LayerNo, UFigureType Type, int CityCode)
		{
			string tbl = null;
			string tblel = null;
			CULayCommon.GetTableName(LayerNo, Type, ref tbl, ref tblel);
			cmd.CommandText = "DELETE * FROM " + tbl
					+ " WHERE " + "FLGDRAW" + "="+CityCode.ToString();
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Deletes groups, and then their elements, whose LINKCODE appears in the city's rows of
		/// the matching live attribute table.
		/// </summary>
		private void DeleteGroupByCityCode(OleDbCommand cmd, int LayerNo, int CityCode)
		{
			string tbl = null;
			string tblel = null;
			string AttrMdbPath = GetMDBPath(CityCode);
			string sSendToDB = "[;DATABASE=" + AttrMdbPath +"]";

			DataKind Kind = GetDataKind(LayerNo, CityCode);

			CULayCommon.GetTableName(LayerNo, UFigureType.cTypeGroup, ref tbl, ref tblel);
			// The data kind of the layer picks the attribute table: layer 14 uses M_ROSEN, 15 uses
			// M_HYOJN and 16 uses M_RUIJI.
			tblel = this.GetTableName(Kind);

			// Reads attribute LINKCODEs straight from the live city MDB with the external-database
			// syntax.
			cmd.CommandText = "DELETE * FROM [" + tbl + "] WHERE " + "LINKCODE"
				+ " IN (SELECT " + "LINKCODE" + " FROM " + sSendToDB + ".[" + tblel + "] WHERE "
				+ "CODE" + "='" + CityCode.ToString("00000") + "')";
			cmd.ExecuteNonQuery();
			// Same filter applied to the _EL element table.
			tbl += "_EL";
			cmd.CommandText = "DELETE * FROM [" + tbl + "] WHERE " + "LINKCODE"
				+ " IN (SELECT " + "LINKCODE" + " FROM " + sSendToDB + ".[" + tblel + "] WHERE "
				+ "CODE" + "='" + CityCode.ToString("00000") + "')";
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// 路線全区データユーザーレイヤを反映
		/// </summary>
		/// <param name="strFile"></param>
		/// <param name="LayerNo"></param>
		private void InsertULayer(string strFile, OleDbCommand cmd, int LayerNo, UFigureType Type)
		{
			string Tbl = null;
			string TblDlc = null;
			string strSOFile = "[;DATABASE=" + strFile +"]";

			// Fills Tbl and the companion name for this layer and figure type.
			CULayCommon.GetTableName(LayerNo,Type, ref Tbl, ref TblDlc);

			cmd.CommandText = "INSERT INTO " + Tbl + " SELECT * FROM " + strSOFile + ".[" + Tbl + "]";
			cmd.ExecuteNonQuery();

			// The second table is copied only when CULayCommon returns a name for it.
			if(TblDlc != null)
			{
				cmd.CommandText = "INSERT INTO " + TblDlc + " SELECT * FROM " + strSOFile + ".[" + TblDlc + "]";
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Reads the first S_市区町村 row; returns null for an empty table or a null CODE, and throws
		/// if the file cannot be opened.
		/// </summary>
		private string GetSimCityCode(string strFile)
		{
			string Con = MDB_PROVIDER + strFile;
			OleDbConnection con = new OleDbConnection(Con);
			string rev = null;
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}
			using(OleDbCommand cmd = con.CreateCommand())
			{
				cmd.CommandText = "SELECT CODE FROM S_市区町村";
				OleDbDataReader rd = cmd.ExecuteReader();
				try
				{
					// The cast expects CODE to be text, as written by MakeSimDBAttr.
					if(rd.Read() && rd.IsDBNull(rd.GetOrdinal("CODE")) == false)
					{
						rev = (string)rd["CODE"];
					}
				}
				finally
				{
					rd.Close();
				}
			}
			return rev;
		}

		/// <summary>
		/// ＵレイヤーファイルからＭＩにキャッシュを作成
		/// </summary>
		/// <param name="sULayer">ＵレイヤーＭＤＢパス名</param>
		public void MakeULayerCache(string sULayer)
		{
			// A null layer list is passed, the form MakeSimDB uses for the whole Sim user layer.
			MakeULayerCache(sULayer, (CMapIntList)null);
		}
		/// <summary>
		/// Rebuilds only the route, standard-lot and similar-area layers, as ReflectSimData needs.
		/// </summary>
		public void MakeULayerCache(string sULayer, int CityCode)
		{
			CMapIntList LayerList = new CMapIntList();
			LayerList.Add(GetLayerNo(DataKind.Rsn,CityCode));
			LayerList.Add(GetLayerNo(DataKind.Hjn,CityCode));
			LayerList.Add(GetLayerNo(DataKind.Rij,CityCode));
			MakeULayerCache(sULayer, LayerList);
		}

		/// <summary>
		/// Two passes over one update object: background map data first, then a fresh mesh table,
		/// then the user-layer cache for the given layers.
		/// </summary>
		private void MakeULayerCache(string sULayer, CMapIntList LayerList)
		{
			// MIにキャッシュを作る
			// 更新情報管理クラス
			CMIUpdateInfo UpdateInfo = new CMIUpdateInfo("");
			// Points the update object at the given user-layer file; the cache goes to a MapTemp
			// folder beside it.
			UpdateInfo.ConnectULayer=CRsnCommon.MDB_PROVIDER + sULayer;

			UpdateInfo.CacheFolderName = Path.GetDirectoryName(sULayer)
				+ Path.DirectorySeparatorChar
				+ CRsnCommon.MAPTEMP;
			// 地図データ引取
			MIUpdateMode UpdateMode = MIUpdateMode.All;
			// The full map pass runs before the mesh table is rewritten and the user-layer pass
			// reads it.
			UpdateInfo.MapUpdate(UpdateMode);

			// Rewrites ULAYER_MESH in the user-layer file with the fixed mesh rows.
			InsertULayerMesh(sULayer);

			// ユーザーレイヤデータ引取
			UpdateMode = MIUpdateMode.RetMapCacheUserLayerFlag;
			// Second pass builds only the user-layer cache for LayerList.
			UpdateInfo.MakeULayerCache = true;
			UpdateInfo.ULayerCacheList = LayerList;
			UpdateInfo.MapUpdate(UpdateMode);
		}

		// 背景地図データベースのパスを返す
		public string MapPath
		{
			// Looked up in MAP_PATH on each read, so changes in the management DB show up at once.
			get { return GetInstallMapPath(); }
		}

		public string StrConMap
		{
			get
			{ 
				string strConMap = GetInstallMapPath();

				// 背景地図がインストールされていなかった場合
				if( strConMap.Length < 1 )
				{
					// With no installed background map path, MapInfoR.dat in the application
					// folder is used instead.
					return CRsnCommon.MDB_PROVIDER + System.IO.Path.Combine(m_BasePath,"MapInfoR.dat");
				}
				else
				{
					return CRsnCommon.MDB_PROVIDER + System.IO.Path.Combine(strConMap,CRsnCommon.MAPINFOR_MDB);
				}
			}
		}

		/// <summary>
		/// Drops the background client (key 1), detaching its handlers and the find command, then
		/// runs Connect again; an open sub map is closed and reopened around it.
		/// </summary>
		public bool ReConnect()
		{
			CMapClient clt = m_MapClients[1] as CMapClient;
			if(clt == null)
			{
				return false;
			}

			// Remembers whether the sub map was open so it can be shown again afterward.
			bool subfrmmap = MainForm.CloseSubMap();
			clt.MapError -= new MapErrorEventHandler(MapClient_MapError);

			clt.DeleteMapView(MapCtrl1);
			m_MapFindCom.MapError -= new MapErrorEventHandler(MapClient_MapError);
			m_MapFindCom.FormClosed -= new EventHandler(m_MapFindCom_FormClosed);
			m_MapFindCom.DeleteMapClient(clt.MapClientID);
			clt.Disconnect();
			clt.UnInitialize();
			m_MapClients.Remove(1);
			// Clears the control's template attributes before the new client is attached.
			MapCtrl1.TemplateAttrInfos.Clear();

			// Connect adds key 1 again, which works only because the entry was removed above.
			bool mapret = Connect();
			if(subfrmmap == true)
			{
				MainForm.ShowSubMap();
			}

			return mapret;
		}

		/// <summary>
		/// 背景地図ファイルの平成14年版、平成15年のデーターを補正する
		/// </summary>
		/// <param name="mdbPath">データベースのパス</param>
		public void MapInfoR_Revise( string mdbPath ) 
		{
			string dbPath = MDB_PROVIDER + mdbPath;
			
			OleDbConnection conn = new OleDbConnection( dbPath );

			OleDbCommand cmd = null;
			int rtnCont = 0;

			try
			{
				conn.Open();
				cmd = conn.CreateCommand();

				// Deletes rows of 地図種類 where 種類 is 101 or 104, and only when at least one exists;
				// Connect runs this on each connect.
				cmd.CommandText = "SELECT COUNT(*) FROM 地図種類 WHERE 種類 = 101 OR 種類 = 104";
				rtnCont = Convert.ToInt32( cmd.ExecuteScalar() );
				if( 0 < rtnCont )
				{
					cmd.CommandText = "DELETE FROM 地図種類 WHERE 種類 = 101";
					cmd.ExecuteNonQuery();

					cmd.CommandText = "DELETE FROM 地図種類 WHERE 種類 = 104";
					cmd.ExecuteNonQuery();
				}

				conn.Close();
			}
			catch( Exception errExcep )
			{
				throw errExcep;
			}
			finally
			{
				if( cmd != null )
				{
					cmd.Dispose();
				}

				conn.Dispose();
			}
		}

		/// <summary>
		/// Creates the background map client, registers it under key 1 and builds the place-name
		/// finder on it. Fails if key 1 is already present, since Hashtable.Add throws on a
		/// duplicate key.
		/// </summary>
		public bool Connect()
		{
			MapCtrl axMapCtrl = MapCtrl1;
			if(axMapCtrl == null)
			{
				return false;
			}
			string sInstallPath = MapPath;
			CMapClient clt = new CMapClient();
			clt.MapError += new MapErrorEventHandler(MapClient_MapError);

			try
			{
				// Uses the installed MAPINFOR.MDB and its MapTemp folder when both the path and
				// the file exist.
				if( 0 < sInstallPath.Length && File.Exists(Path.Combine(sInstallPath,MAPINFOR_MDB)) )
				{
					clt.ConnectMap = MDB_PROVIDER + Path.Combine(sInstallPath,MAPINFOR_MDB);
					clt.CacheFolderName = Path.Combine(sInstallPath , CRsnCommon.MAPTEMP);
					MapInfoR_Revise(Path.Combine(sInstallPath,MAPINFOR_MDB));
				}
				else
				{
					// Without map data the client connects with an empty map connection and caches
					// under the application folder's MapTemp, which is created if missing.
					clt.ConnectMap = "";
					string sMapCacheTemp = Path.Combine(Application.StartupPath ,MAPTEMP);
					if(!System.IO.Directory.Exists(sMapCacheTemp))
					{
						System.IO.Directory.CreateDirectory(sMapCacheTemp);
					}
					clt.CacheFolderName = sMapCacheTemp;
				}

				clt.Connect();

			}
			catch(Exception e)
			{
				// Releases the half-initialized client before rethrowing, so no partial client
				// stays registered.
				clt.UnInitialize();
				throw e;
			}

			clt.SetMapView(axMapCtrl);
			// Registered only after a successful connect.
			m_MapClients.Add(1,clt);
			// 自治体名表示
			m_MapFindCom = new CMapFindCom(m_MainForm, clt, axMapCtrl.MapCtrlID, false);
			m_MapFindCom.MapError += new MapErrorEventHandler(MapClient_MapError);
			m_MapFindCom.FormClosed += new EventHandler(m_MapFindCom_FormClosed);

			// Copies these line and polygon attributes into the environment, where GetMapLineAttr
			// and GetMapPolyAttr keep them.
			GetMapLineAttr(58);		// 境界線外
			GetMapLineAttr(65);
			GetMapLineAttr(66);
			GetMapPolyAttr(82);		// 白地図
			GetMapPolyAttr(83);		// 白地図外枠範囲

			return true;
		}

		/// <summary>
		/// Attaches one user-layer client per prefecture; returns true when there is no map control
		/// or the prefecture is already attached, false after showing an error.
		/// </summary>
		public bool ConnectULayer(int CityCode)
		{
			MapCtrl axMapCtrl = MapCtrl1;

			// With no map control this returns true without connecting anything.
			if(axMapCtrl == null)
			{
				return true;
			}

			// キャッシュフォルダ
			int PrefCode = GetPrefCode(CityCode);
			// The prefecture key is shared, so a second city of the same prefecture reuses the
			// first city's client.
			CMapClient clt = m_MapClients[PrefCode] as CMapClient;
			if(clt != null)
			{
				return true;
			}

			clt = new CMapClient();
			clt.MapError += new MapErrorEventHandler(MapClient_MapError);

			try
			{
				// The prefecture folder must exist under the attribute root before the client is
				// created.
				if(!System.IO.Directory.Exists(GetAttrPath(CityCode)))
				{
					throw new Exception( "初期化に失敗しました。路線管理データベースファイルが見つかりません。" );
				}
				clt.ConnectMap = "";
				clt.ConnectULayer = GetConStrULayer(CityCode);
				clt.CacheFolderName = GetAttrPath(CityCode) + Path.DirectorySeparatorChar
											+ MAPTEMP;
				// Prefecture clients use two worker threads, while the Sim client uses one.
				clt.ThreadCount = 2;
				clt.SymbolFile = Path.Combine(m_BasePath,RSN_SYM) ;
				clt.Connect();
				CMapRemote mr = clt.GetMapRemote();
				// Link-code recycling is turned off on the remote object of each prefecture
				// client.
				mr.LinkCodeRecycleMode = false;
			}
			catch(Exception e)
			{
				// Errors are shown here instead of thrown, and the client is not registered.
				ShowErrMessage(e);
				return false;
			}

			clt.SetMapView(axMapCtrl);
			// Registered under the prefecture key, as GetMapClient looks it up.
			m_MapClients.Add(PrefCode,clt);

			return true;
		}

		/// <summary>
		/// 路線全区データ作成用ユーザーレイヤー接続
		/// </summary>
		public void ConnectSimULayer()
		{
			// Removes any earlier Sim client first so the Add below does not meet an existing key.
			DisconnectSimULayer();

			CMapClient clt = new CMapClient();
			clt.MapError += new MapErrorEventHandler(MapClient_MapError);

			try
			{
				clt.ConnectMap = "";
				clt.ConnectULayer = GetConStrSimULayer();
				clt.CacheFolderName = GetSimDir() + Path.DirectorySeparatorChar
												+ MAPTEMP;
				clt.ThreadCount = 1;
				clt.SymbolFile = Path.Combine(m_BasePath,RSN_SYM) ;
				clt.Connect();
			}
			catch(Exception e)
			{
				// A connect error is shown, but the client is still attached and registered below.
				ShowErrMessage(e);
			}

			clt.SetMapView(MapCtrl1);
			// Stored under key 2, and its ID is kept so SimMapClientID can report it.
			m_MapClients.Add(MC_SIM_KEY,clt);
			m_SimMapClientID = clt.MapClientID;
		}

		/// <summary>
		/// 路線全区データ作成用ユーザーレイヤー切断
		/// </summary>
		public void DisconnectSimULayer()
		{
			// Disconnects and removes the Sim client if present; the stored ID is reset either
			// way.
			CMapClient clt = m_MapClients[MC_SIM_KEY] as CMapClient;
			if(clt != null)
			{
				Disconnect(clt);
				m_MapClients.Remove(MC_SIM_KEY);
			}
			m_SimMapClientID = 0;
		}

		/// <summary>
		/// 全てのユーザーレイヤーを切断
		/// </summary>
		public void Disconnect()
		{
			// Disconnects every client, the background map included, before clearing the table.
			foreach(CMapClient clt in m_MapClients.Values)
			{
				Disconnect(clt);
			}
			m_MapClients.Clear();
		}

		// 指定市町村用のユーザレイヤを切断
		public void Disconnect(int CityCode)
		{
			// Removes the shared client of the city's whole prefecture, which affects every city
			// in it.
			int PrefCode = GetPrefCode(CityCode);
			CMapClient clt = m_MapClients[PrefCode] as CMapClient;
			if(clt != null)
			{
				Disconnect(clt);
				m_MapClients.Remove(PrefCode);
			}
			
		}

		// クライアントの切断
		public void Disconnect(CMapClient MapClient)
		{
			// Detaches the shared error handler before disconnecting so errors raised during
			// teardown are not shown.
			MapClient.MapError -= new MapErrorEventHandler(MapClient_MapError);

			try
			{
				// Disconnect errors are swallowed so the view removal and UnInitialize below still
				// run.
				MapClient.Disconnect();
			}
			catch
			{
				//切断できない場合は例外をだしません。
			}
			// Removes the client's view from the map control, then releases the client.
			MapClient.DeleteMapView(MapCtrl1);
			MapClient.UnInitialize();
		}

		// ベースとなるユーザーレイヤを返す
		public CMapClient GetEditMapClient()
		{
			int Key = 0;

			// In sim mode the Sim client is the edit client; otherwise it is the edit city's
			// prefecture client.
			if(m_bSimMode)
			{
				Key = MC_SIM_KEY;
			}
			else
			{
				Key = GetPrefCode(m_EditCityCode);
			}

			return m_MapClients[Key] as CMapClient;
		}

		public int EditMapClientKey
		{
			get
			{
				// Key of the client that holds edit-city figures: 2 in sim mode, otherwise the
				// prefecture key.
				return GetMapClientKey(m_EditCityCode, true);
			}
		}

		/// <summary>
		/// Gives MC_SIM_KEY only for a sim request on the edit city in sim mode; otherwise the
		/// prefecture key, 13000 for 13101.
		/// </summary>
		private int GetMapClientKey(int CityCode, bool bSim)
		{
			int Key = 0;

			if(bSim == true && m_bSimMode && CityCode == m_EditCityCode)
			{
				Key = MC_SIM_KEY;
			}
			else
			{
				Key = GetPrefCode(CityCode);
			}
			return Key;
		}

		// 指定自治体用のユーザレイヤを返す
		public CMapClient GetMapClient(int CityCode)
		{
			int Key = 0;
			// Keys 1 and 2 pass through unchanged; any other value is treated as a city code, so
			// 13101 looks up 13000.
			switch(CityCode)
			{
			case 1:	// 背景地図用
			case MC_SIM_KEY:	// 路線全区データ作成用
				Key = CityCode;
				break;
			default:
				Key = GetPrefCode(CityCode);
				break;
			}

			return m_MapClients[Key] as CMapClient;
		}

		// 背景地図用のユーザレイヤを返す
		public CMapClient GetMapClient()
		{
			// Returns the background client, or null before Connect.
			return m_MapClients[1] as CMapClient;
		}

		/// <summary>
		/// 編集する自治体を設定する
		/// </summary>
		/// <param name="CityCode"></param>
		public void SetEditCity(int CityCode)
		{

			MapCtrl axMapCtrl = MapCtrl1;

			if(axMapCtrl == null)
			{
				return;
			}

			// Sets the static edit city before looking up the client, since GetEditMapClient reads
			// it.
			m_EditCityCode = CityCode;
			CMapClient clt = GetEditMapClient();
			if(clt != null)
			{
				// New figures go to the edit client by default; if it is not attached, the control
				// keeps its previous default.
				axMapCtrl.DefaultMapClientID = clt.MapClientID;
			}

			// Needs EditFigure to be assigned.
			m_EditFigure.SetEditCity(CityCode);

			// Adjusts place-name zoom depending on whether the new city has range data.
			SetArea2Zoom();
		}

		// 編集地区のコードを取得して、編集地区にセット
		public void SetEditCity()
		{
			// Takes the edit city from the first MAP_VIEW row marked 編集地区; nothing happens with no
			// row or a null CODE.
			DataTable tbCity = GetEditCityDB();
			string CityCode = null;
			int Code = 0;

			if(tbCity.Rows.Count < 1)
			{
				return;
			}
			// Only the first row counts when several are marked.
			DataRow row = tbCity.Rows[0];
			if(row.IsNull("CODE") == false)
			{
				CityCode = (string)row["CODE"];
				Code = int.Parse(CityCode);
			}
			else
			{
				return;
			}
			// The 編集地区 flag is checked again before switching.
			if(row.IsNull("編集地区") == false)
			{
				bool wk = System.Convert.ToBoolean(row["編集地区"]);
				if(wk)
				{
					SetEditCity(Code);
				}
			}
		}

		public int GetMapClientID(int CityCode)
		{
			int rev = 0;
			CMapClient clt = GetMapClient(CityCode);
			if(clt != null)
			{
				rev = clt.MapClientID;
			}
			return rev;
		}

		/// <summary>
		/// Lists the IDs of the attached clients; the background client is included only when bMap
		/// is true.
		/// </summary>
		public CMapIntList GetMapClientIDs(bool bMap)
		{
			CMapIntList mlist = new CMapIntList();
			CMapClient clt;

			foreach(DictionaryEntry de in m_MapClients)
			{
				// Key 1 is skipped unless bMap asks for it.
				if((int)de.Key != 1 || bMap == true)
				{
					clt = de.Value as CMapClient;
					if(clt != null)
					{
						mlist.Add(clt.MapClientID);
					}
				}
			}
			return mlist;
		}

		/// <summary>
		/// 価格を桁区切り表示にする（追加・編集時はそのまま）
		/// </summary>
		/// <param name="txt"></param>
		/// <param name="Mode"></param>
		/// <returns></returns>
		public string KakakuSenTani(string txt, FormMode Mode )
		{
			// Add and Edit forms keep the raw text so typing is not disturbed by separators.
			if( Mode == FormMode.Add )
			{
				return txt;
			}
			if( Mode == FormMode.Edit )
			{
				return txt;
			}
			if(txt.Length == 0)
			{
				return "";
			}
			try
			{
				// Integer text gets thousands separators, "1234567" becoming "1,234,567"; anything
				// int.Parse rejects is returned as given.
				int wk = int.Parse( txt );
				return wk.ToString("#,##0");
			}
			catch
			{
			}
			return txt;
		}
        /// <summary>
        /// KeyPress抜いたバージョン
        /// </summary>
        /// <param name="nuntxt"></param>
        /// <returns></returns>
        public static string KakakuSenTaniEx(string nuntxt)
        {
            // Null or empty input gives "".
            if (nuntxt == null)
            {
                return "";
            }
            if (nuntxt.Length == 0)
            {
                return "";
            }
            try
            {
                // Parsing as decimal accepts text with decimals, and ToInt32 drops the fraction
                // toward zero: "1234.9" becomes "1,234"; unparsable text is returned as given.
                int iwk = decimal.ToInt32(decimal.Parse(nuntxt));
                string swk = iwk.ToString("#,##0");
                return swk;
            }
            catch
            {
            }
            return nuntxt;
        }

		/// <summary>
		/// メイン画面のテキスト領域にテキストを表示
		/// </summary>
		/// <param name="strText"></param>
		public void SetMainText(string strText)
		{
			if(strText == null)
			{
				return;
			}
			if(m_MainForm != null)
			{
				m_MainForm.MainTextCntl.Text = strText;
				// Invalidate then Update repaints the text box at once instead of waiting for the
				// message loop.
				m_MainForm.MainTextCntl.Invalidate();
				m_MainForm.MainTextCntl.Update();
			}
		}

		/// <summary>
		/// 路線・標準宅地・累路の環境情報
		/// </summary>
		public void InitInfo()
		{
			// The management DB supplies environment options, user annotations and data dates.
			OleDbConnection con = new OleDbConnection( GetRsnConStr() );
			try
			{
				con.Open();
			}
			catch ( Exception )
			{
				con.Dispose();
				throw new Exception( "初期化に失敗しました。路線管理データベースファイルが見つかりません。" );
			}

			// The edit city's attribute MDB supplies the fraction settings that ApplyFraction and
			// CalcJiten use.
			OleDbConnection con1 = new OleDbConnection(GetConStr(m_EditCityCode));
			try
			{
				con1.Open();
			}
			catch ( Exception )
			{
				con1.Dispose();
				throw new Exception( "初期化に失敗しました。路線管理データベースファイルが見つかりません。" );
			}

			try
			{
				// The order of these reads follows the connections: three from the management DB,
				// then the fraction settings from the city MDB.
				m_EnvInfo.ReadEnvironment(con);
				m_EnvInfo.ReadUserAnn(con);
				m_EnvInfo.ReadDataDay(con);					// 基準日データ
				// ReadFraction uses con1, the edit city's MDB, not the management DB.
				m_EnvInfo.ReadFraction(con1); 
				// Clears the stored map attributes so the calls below copy them again from the
				// current template.
				m_EnvInfo.MapLineAttrs.Clear();
				m_EnvInfo.MapPolyAttrs.Clear();
				GetMapLineAttr(58);		// 境界線外
				GetMapLineAttr(65);
				GetMapLineAttr(66);
				GetMapPolyAttr(82);		// 白地図
				GetMapPolyAttr(83);		// 白地図外枠範囲
			}
			finally
			{
				con.Close();
				con.Dispose();

				con1.Close();
				con1.Dispose();

			}
		}

		/// <summary>
		/// Screen position of the map control's top-left corner, or (0,0) when no main form is set.
		/// </summary>
		public static Point GetLocation()
		{
			Point p = new Point(0,0);
			if(m_MainForm != null)
			{
				p = m_MainForm.PointToScreen(pMapCtrl.Location);
			}
			return p;
		}

		/// <summary>
		/// Prefecture key used for map clients, user-layer connections and flag codes: the city
		/// code with its last three digits zeroed, 13101 giving 13000.
		/// </summary>
		public static int GetPrefCode(int CityCode)
		{
			// 市下
			int PrefCode = CityCode / 1000;

			// The thousands part times 1000; GetPrefCode2 leaves the division result without
			// multiplying back.
			PrefCode *= 1000;
			// An unparsable MapIdentity stays 0, which turns off the exception below.
			int intMapIdentity = 0;
			try
			{
				intMapIdentity = int.Parse(MapIdentity);
			}
			catch
			{
			}
			// For map identities 2006 and later, city 20431 is moved to prefecture key 21000.
			if(intMapIdentity >= 2006 && CityCode == 20431)
			{
				PrefCode = 21000;	// 飛騨市
			}
			return PrefCode;
		}

		/// <summary>
		/// Parses MapViewTblIdentity before delegating, so a non-numeric table suffix throws here.
		/// </summary>
		public static int GetPrefCode2(int CityCode)
		{
			return GetPrefCode2(CityCode, int.Parse(MapViewTblIdentity));
		}

		/// <summary>
		/// Plain prefecture number used in folder and file names: 13101 gives 13, and 20431 gives
		/// 21 when MapIdentity is 2006 or later.
		/// </summary>
		public static int GetPrefCode2(int CityCode, int Identity)
		{
			// 市下
			int PrefCode = CityCode / 1000;
			int intMapIdentity = 0;
			try
			{
				intMapIdentity = int.Parse(MapIdentity);
			}
			catch
			{
			}
			// Same special case as GetPrefCode, expressed as a two-digit number.
			if(intMapIdentity >= 2006 && CityCode == 20431)
			{
				PrefCode = 21;		// 飛騨市
			}
			return PrefCode;
		}

		/// <summary>
		/// Range of the edit city.
		/// </summary>
		public CIRect GetCityRect()
		{
			return GetCityRect(EditCityCode.ToString("00000"));
		}

		/// <summary>
		/// Returns the city's registered extent in map coordinates, or null when neither table has
		/// a row.
		/// </summary>
		public CIRect GetCityRect(string strCityCode)
		{
			CIRect cirect = null;
			string sConRsn = GetRsnConStr();
			// Reads the city's MAP_VIEW row first.
			string rectsql = "SELECT * FROM " + m_MapViewTblName
				+ " WHERE CODE = '" + strCityCode + "'";
			DataTable dtRect = GetDataTable(rectsql, sConRsn);

			// A MAP_VIEW row with fewer than nine columns makes the code take the range from
			// MAP_INSTALL, keyed by the edit city code.
			if(dtRect.Rows.Count > 0 && dtRect.Rows[0].Table.Columns.Count < 9)
			{
				// 自治体コードでその自治体の範囲を検索
				rectsql = "SELECT 登録範囲LEFT,登録範囲TOP,登録範囲RIGHT,登録範囲BOTTOM FROM MAP_INSTALL "
					+ "WHERE CODE = '" + EditCityCode.ToString("00000") + "'";

				dtRect = GetDataTable(rectsql, sConRsn);
			}

			// Also covers the case where MAP_VIEW had no row at all.
			if(dtRect.Rows.Count == 0)
			{
				return cirect;
			}

			cirect = new CIRect();
			DataRow row = dtRect.Rows[0];
			cirect.Left = (int)row["登録範囲LEFT"];
			cirect.Top = (int)row["登録範囲TOP"];
			cirect.Right = (int)row["登録範囲RIGHT"];
			cirect.Bottom = (int)row["登録範囲BOTTOM"];
			// Stored values are scaled by 10 before conversion, so 12345 becomes 123450.
			cirect.Left *= 10;
			cirect.Top *= 10;
			cirect.Right *= 10;
			cirect.Bottom *= 10;

			// Converts the scaled rectangle in place into the map control's coordinate system.
			CMapConvert mc = new CMapConvert();
			mc.ConvertMap(cirect);

			dtRect.Dispose();

			return cirect;
		}

		/// <summary>
		/// 地図オプション調査地標準地に基づく編集ＯＫの有無
		/// </summary>
		/// <returns>NotUsed</returns>
		public bool CheckMenuOptArea()
		{
			return true; 
		}

		public void SetDispOptArea(bool flg)
		{
			if(m_EditFigure != null)
			{
				m_EditFigure.SetULayerColorDefault();
			}
			MapCtrl1.InvalidateCtrl();
		}

		/// <summary>
		/// Keeps one edit menu at a time; the Closed handler clears the field so the next call can
		/// create a new one.
		/// </summary>
		public void EditMenuShow()
		{
			if(m_frmMenuEdit != null)
			{
				return;
			}
			m_frmMenuEdit = new frmMenuEdit(m_EditFigure);
			m_frmMenuEdit.Owner = m_MainForm;
			// The handler below disposes the form and clears the reference.
			m_frmMenuEdit.Closed += new EventHandler(m_frmMenuEdit_Closed);
			m_frmMenuEdit.Show();
		}

		public void EditMenuClose()
		{
			if(m_frmMenuEdit != null)
			{
				m_frmMenuEdit.Close();
			}
		}

		/// <summary>
		/// Disposing here and nulling the field lets EditMenuShow create a fresh menu.
		/// </summary>
		private void m_frmMenuEdit_Closed(object sender, EventArgs e)
		{
			m_frmMenuEdit.Dispose();
			m_frmMenuEdit = null;
		}


		/// <summary>
		/// Walks the chain of inner exceptions, adding each message and stack trace on new lines;
		/// an outer message "A" with inner "B" gives "A\nB\n" plus B's stack trace.
		/// </summary>
		private static string MakeErrMessage(string msg, Exception err)
		{
			if(err == null)
			{
				return msg;
			}

			// The message is followed by that exception's own stack trace.
			msg = msg +  "\n" + err.Message;
			msg = msg +  "\n" + err.StackTrace;
			// Recursion ends when InnerException is null.
			msg = MakeErrMessage(msg, err.InnerException);

			return msg;
		}

		public static void ShowErrMessage(Exception err)
		{
			// Any failure also ends figure sync, so the flag cannot stay set after an error.
			m_UpdateFigure = false;	// 万が一、図形同期処理中に例外が発生しても中断とする。
			string strMsg = err.Message;
			// The top-level stack trace is not added; only the inner exceptions contribute traces.
			if(err.InnerException != null)
			{
				strMsg = MakeErrMessage(strMsg, err.InnerException);
			}
			ShowErrConsole(err, strMsg);
			// Modal, so the caller waits until the user closes the box.
			MessageBox.Show(strMsg, APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Calls are compiled only where DEBUG or RSN_VIEW_APP is defined; the #define DEBUG at the
		/// top enables the calls made from this file.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		[System.Diagnostics.Conditional("RSN_VIEW_APP")]
		public static void ShowErrConsole(Exception err, string msg)
		{
			Console.WriteLine("");
			Console.WriteLine("");
			Console.WriteLine("エラーメッセージ: ------->  ");
			Console.WriteLine(err.Message);
			Console.WriteLine(">>>>");
			Console.WriteLine(err.StackTrace);
			Console.WriteLine("");
			Console.WriteLine("   msg↓");
			Console.WriteLine(msg);
			Regex re = new Regex(@"([a-z]+)\.cs\:line (\d+)");
			StringReader sr = new StringReader(string.Concat(err.StackTrace));
			string sWk;
			while((sWk = sr.ReadLine())!=null)
			{
				if(re.IsMatch(sWk))
				{
					Console.WriteLine("");
					// Group 2 is the line number and group 1 the file name.
					Console.WriteLine(re.Match(sWk).Groups[2]);
					Console.WriteLine(re.Match(sWk).Groups[1]);
					break;
				}
			}
		}

		public static void ShowErrMessageToDebugPrint(Exception err)
		{
		}

		/// <summary>
		/// Opens a new connection for each call and fills one table; on a fill error the adapter is
		/// released and the connection closed before rethrowing.
		/// </summary>
		public static DataTable GetDataTable(string sql, string mdb)
		{
			OleDbDataAdapter da = new OleDbDataAdapter();
			DataTable rev;
			OleDbConnection con = new OleDbConnection(mdb);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}

			rev = new DataTable();
			da.SelectCommand = con.CreateCommand();
			da.SelectCommand.CommandText = sql;

			// Errors are rethrown to the caller after cleanup.
			try
			{
				da.Fill(rev);
			}
			catch
			{
				da.Dispose();
				con.Close();
				throw;
			}

			da.Dispose();
			con.Close();

			return rev;
		}

		/// <summary>
		/// Runs the query against the edit city's attribute MDB.
		/// </summary>
		public static DataTable GetDataTable(string sql)
		{
			return GetDataTable(sql, m_EditCityCode);
		}

		/// <summary>
		/// Regular MDB of the city, never the Sim DB.
		/// </summary>
		public static DataTable GetDataTable(string sql, int citycode)
		{
			string mdb = GetConStr(citycode);
			return GetDataTable(sql, mdb);
		}

		/// <summary>
		/// Returns an adapter that opens its own connection from the string; the command builder
		/// attached here gives it insert, update and delete commands for Update calls.
		/// </summary>
		public static OleDbDataAdapter GetDataAdapter(string sql, string mdb)
		{
			OleDbDataAdapter Adpt = null;
			try
			{
				Adpt = new OleDbDataAdapter(sql, mdb);
				// The builder stays linked to the adapter through its events, so the new object
				// need not be kept in a variable.
				new OleDbCommandBuilder(Adpt);
			}
			catch
			{
				Adpt = null;
				throw;
			}
			return Adpt;
		}

		/// <summary>
		/// 路線管理ＭＤＢからのデータアダプタ
		/// </summary>
		/// <param name="sql"></param>
		/// <returns></returns>
		public static OleDbDataAdapter GetDataAdapter(string sql)
		{
			string mdb = GetRsnConStr();
			return GetDataAdapter(sql, mdb);
		}

		/// <summary>
		/// City MDB without sim routing.
		/// </summary>
		public static OleDbDataAdapter GetDataAdapter(string sql, int citycode)
		{
			return GetDataAdapter(sql, citycode, false);
		}

		/// <summary>
		/// With bSim true, the Sim DB is used for the edit city in sim mode.
		/// </summary>
		public static OleDbDataAdapter GetDataAdapter(string sql, int citycode, bool bSim)
		{
			string mdb = GetConStr(citycode, bSim);
			return GetDataAdapter(sql, mdb);
		}

		public static void ChangeMouseScroollMode(int mode)
		{
			// 0 turns drag moving off, 1 pans and 2 uses Drag1; any other value changes nothing.
			switch(mode)
			{
			case 0:
				pMapCtrl.DragMove = DragMoveMode.None;
				break;
			case 1:
				pMapCtrl.DragMove = DragMoveMode.Pan;
				pMapCtrl.MousePointer = Cursors.Default;
				break;
			case 2:
				pMapCtrl.DragMove = DragMoveMode.Drag1;
				pMapCtrl.MousePointer = Cursors.Default;
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Lists the alternative attribute MDBs registered in AttMdbView for the edit city and the
		/// current identity, as title and path rows.
		/// </summary>
		public static DataTable GetAttViewList(DataKind kind, bool flg)
		{
			DataTable rev;
			DataRow wkRow;
			string sql;

			// 種類 0 entries show for every kind; 1 adds route entries, 2 standard-lot entries and 3
			// inheritance entries, and other kinds use the route filter.
			switch(kind)
			{
			case DataKind.Rsn:
				sql = "SELECT タイトル,パス FROM AttMdbView WHERE 種類 IN (0,1)"
					+ " AND FLG = TRUE AND 市区町村コード = '"
					+ m_EditCityCode.ToString("00000") 
					+ "' AND 年度 = '" + MapViewTblIdentity + "'";
				break;
			case DataKind.Hjn:
				sql = "SELECT タイトル,パス FROM AttMdbView WHERE 種類 IN (0,2)"
					+ " AND FLG = TRUE AND 市区町村コード = '"
					+ m_EditCityCode.ToString("00000") 
					+ "' AND 年度 = '" + MapViewTblIdentity + "'";
				break;
			case DataKind.Szk:
				sql = "SELECT タイトル,パス FROM AttMdbView WHERE 種類 IN (0,3)"
					+ " AND FLG = TRUE AND 市区町村コード = '"
					+ m_EditCityCode.ToString("00000") 
					+ "' AND 年度 = '" + MapViewTblIdentity + "'";
				break;
			default:
				sql = "SELECT タイトル,パス FROM AttMdbView WHERE 種類 IN (0,1)"
					+ " AND FLG = TRUE AND 市区町村コード = '"
					+ m_EditCityCode.ToString("00000") 
					+ "' AND 年度 = '" + MapViewTblIdentity + "'";
				break;
			}

			// The list comes from the management DB, not from the city MDB.
			rev = GetDataTable(sql, GetRsnConStr());


			// With flg set, the live city MDB is added as the first row titled 実データ.
			if(flg == true)
			{
				// 実データを表示順の最上段に追加
				wkRow = rev.NewRow();
				wkRow["タイトル"] = "実データ";
				wkRow["パス"] = GetMDBPath(m_EditCityCode);
				// InsertAt puts the live DB at the top of the list.
				rev.Rows.InsertAt(wkRow,0);
			}

			return rev;
		}

		/// <summary>
		/// 「同一の番号・記号」を選択してデータ閲覧を開始することができるリスト
		/// </summary>
		/// <param name="kind"></param>
		/// <param name="LinkCode"></param>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		public DataTable GetAttViewSelectList(DataKind kind, string LinkCode, int CityCode)
		{
			DataTable revDisp;
			DataTable revUlayer;
			string sql;
			string wkSearchKey;
			DataRow wkRow;
			string wkPath = null;
			// Numbering of alternative rows starts at 1, since 0 is the live row.
			int no = 1;

			// Returns null in sim mode or for a city other than the edit city.
			if(CheckSimMode(CityCode) || CityCode != m_EditCityCode)
			{
				return null;
			}

			// Without registered alternatives there is nothing to compare.
			revDisp = GetAttViewList(kind, false);
			// データベースがあるのか
			if(revDisp.Rows.Count == 0)
			{	// データベース存在していないので編集対象にすることはできない
				revDisp.Dispose();
				return null;
			}

			// Each kind reads a number column that is used to find the same item in the
			// alternative MDBs.
			switch(kind)
			{
			case DataKind.Rsn:
				// The live row is found by EL (LinkCode), and the alternatives below are matched
				// by route number.
				sql = "SELECT EL,路線番号,路線価格,R_GAIRO.項目 FROM M_ROSEN INNER JOIN R_GAIRO"
					+ " ON M_ROSEN.主要街路FLG = R_GAIRO.CODE"
					+ " WHERE EL = '" + LinkCode + "'";
				wkSearchKey = "路線番号";
				break;
			case DataKind.Hjn:
				sql = "SELECT EL,標準宅地番号,価格,R_KIJUNN.項目 FROM M_HYOJN INNER JOIN R_KIJUNN"
					+ " ON M_HYOJN.基準宅地FLG = R_KIJUNN.CODE"
					+ " WHERE EL = '" + LinkCode + "'";
				wkSearchKey = "標準宅地番号";
				break;
			case DataKind.Szk:
				// Inheritance rows are joined to tax offices with a LEFT JOIN, so rows without a
				// tax office still appear.
				sql = 
					"SELECT DISTINCT EL,R_ZEIMUSYO.NAME AS 管轄税務署,LINKNO,ROSEN_K FROM M_SOUZOKU LEFT JOIN R_ZEIMUSYO ON M_SOUZOKU.Z_CODE = R_ZEIMUSYO.CODE WHERE EL = '" + LinkCode + "'";
				wkSearchKey = "LINKNO";
				break;
			default:
				return null;
			}


			// Reads the regular live MDB of the city.
			revUlayer = GetDataTable(sql, GetConStr(CityCode));
			// No live row means there is no number to search with.
			if(revUlayer.Rows.Count == 0)
			{
				return null;
			}
			// 本データの数値取得 ( ELからキー検索をする為 )
			string wkDataKey = revUlayer.Rows[0][wkSearchKey].ToString();

			// テーブルにデータ番号と名前フラグカラムを追加し、本データを追加
			revUlayer.Rows[0].Table.Columns.Add("データNo", typeof(string));
			// Columns are added after the fill, so the live row gets them too and is then labelled
			// 【0】.
			revUlayer.Rows[0].Table.Columns.Add("名前", typeof(string));
			revUlayer.Rows[0].Table.Columns.Add("No", typeof(int));
			// The live row's display label and path show which database it came from.
			revUlayer.Rows[0]["データNo"] = "【0】実データ";
			revUlayer.Rows[0]["名前"] = GetMDBPath(CityCode);	// 実データのファイル名をフルパスで格納
			revUlayer.Rows[0]["No"] = 0;

			// Alternatives are checked in the list's order, and missing files are skipped.
			foreach(DataRow row in revDisp.Rows)
			{
				wkPath = row["パス"].ToString();
				// A registered path whose file no longer exists is skipped.
				if(System.IO.File.Exists(wkPath))
				{
					wkRow = revUlayer.NewRow();
					// Rows whose lookup fails or finds nothing are not added and do not use up a
					// number.
					if(MakeAttViewItem(kind,wkRow,wkPath,wkDataKey))
					{
						// アタッチデータベースのデータを取得できていれば、
						// テーブルにデータ番号と名前フラグのセットを行い、アタッチデータベースのデータをテーブルに挿入する。
						wkRow["データNo"] = "【" + no.ToString() + "】"+row["タイトル"].ToString();
						wkRow["名前"] = wkPath;
						wkRow["No"] = no;
						revUlayer.Rows.Add(wkRow);
						no++;
					}
				}
			}
			// Returns the table only when at least one alternative matched besides the live row;
			// otherwise null.
			if(revUlayer.Rows.Count > 1)
			{
				return revUlayer;
			}

			revUlayer.Dispose();
			return null;
		}

		/// <summary>
		/// 「同一の番号・記号」のデータを指定MDBから取得する
		/// </summary>
		/// <param name="kind"></param>
		/// <param name="row"></param>
		/// <param name="mdbpath"></param>
		/// <param name="searchkey"></param>
		/// <returns></returns>
		private bool MakeAttViewItem(DataKind kind, DataRow row, string mdbpath, string searchkey)
		{
			DataTable revAttch;
			string sql;

			// Any exception, such as a missing table or column in an old MDB, makes the method
			// return false.
			try
			{
				// Each kind runs the same query as the live lookup but searches by number, and
				// copies the first row's values into the given row.
				switch (kind)
				{
					case (DataKind.Rsn):
						// EL・路線番号・路線価格・模様
						sql = "SELECT EL,路線番号,路線価格,R_GAIRO.項目 FROM M_ROSEN" 
							+ " INNER JOIN R_GAIRO"
							+ " ON M_ROSEN.主要街路FLG = R_GAIRO.CODE"
							+ " WHERE " + "路線番号" + " = '" + searchkey + "'";
						// Uses a connection string built directly from the alternative file's
						// path.
						revAttch = GetDataTable(sql, GetCatFileMdbConStr(mdbpath));
						if(revAttch.Rows.Count == 0)
						{
							return false;
						}
						else
						{
							row["EL"] = revAttch.Rows[0]["EL"];
							row["路線番号"] = revAttch.Rows[0]["路線番号"];
							row["路線価格"] = revAttch.Rows[0]["路線価格"];
							row["項目"] = revAttch.Rows[0]["項目"];
						}
						break;
					case (DataKind.Hjn):
						sql = "SELECT EL,標準宅地番号,価格,R_KIJUNN.項目 FROM M_HYOJN" 
							+ " INNER JOIN R_KIJUNN"
							+ " ON M_HYOJN.基準宅地FLG = R_KIJUNN.CODE"
							+ " WHERE " + "標準宅地番号" + " = '" + searchkey + "'";
						revAttch = GetDataTable(sql, GetCatFileMdbConStr(mdbpath));
						if(revAttch.Rows.Count == 0)
						{
							return false;
						}
						else
						{
							row["EL"] = revAttch.Rows[0]["EL"];
							row["標準宅地番号"] = revAttch.Rows[0]["標準宅地番号"];
							row["価格"] = revAttch.Rows[0]["価格"];
							row["項目"] = revAttch.Rows[0]["項目"];
						}
						break;
					case (DataKind.Szk):
						sql = "SELECT DISTINCT EL,R_ZEIMUSYO.NAME AS 管轄税務署,LINKNO,ROSEN_K FROM M_SOUZOKU"
							+ " LEFT JOIN R_ZEIMUSYO ON M_SOUZOKU.Z_CODE = R_ZEIMUSYO.CODE"
							+ " WHERE " + "LINKNO" + " = '" + searchkey + "'";
						revAttch = GetDataTable(sql, GetCatFileMdbConStr(mdbpath));
						if(revAttch.Rows.Count == 0)
						{
							return false;
						}
						else
						{
							row["EL"] = revAttch.Rows[0]["EL"];
							row["管轄税務署"] = revAttch.Rows[0]["管轄税務署"];
							row["LINKNO"] = revAttch.Rows[0]["LINKNO"];
							row["ROSEN_K"] = revAttch.Rows[0]["ROSEN_K"];
						}
						break;
					default:
						return false;
				}
			}
			catch{ return false; }
			return true;
		}

		/// <summary>
		/// 路線全区データ作成中は作成用DBから取得する
		/// </summary>
		/// <param name="citycode"></param>
		/// <returns></returns>
		public DataTable GetDataTableSimEx(string sql, int citycode)
		{
			string mdb;
			// Sim DB for the edit city in sim mode, otherwise the regular city MDB.
			if(CheckSimMode(citycode))
			{
				mdb = GetConStr(citycode, true);
			}
			else
			{
				mdb = GetConStr(citycode);
			}

			return GetDataTable(sql, mdb);
		}

		/// <summary>
		/// 地図データ管理クラスから、市町村コードを返す。
		/// </summary>
		/// <param name="am"></param>
		/// <returns></returns>
		public int GetAmObjectToCityCode(CAMObject am)
		{
			int rev = 0;
			// A plain figure returns its own Flag; a group returns the Flag of its member at index
			// 1, or 0 when the group is empty or that member has no object.
			CUGroup group = am.ULayerObject as CUGroup;
			if(group == null)
			{
				rev = am.ULayerObject.Flag;
				return rev;
			}
			// An empty group leaves the result at 0.
			if(group.ULayerObjects.Count > 0)
			{
				if(group.ULayerObjects[1].ULayerObject != null)
				{
					rev = group.ULayerObjects[1].ULayerObject.Flag;
				}
			}
			return rev;
		}

		public static bool CheckPassword(string strPasswd)
		{
			bool isRes = false;
			// Input that CMapFunc.FunIsNull treats as null fails without touching the database.
			if(CMapFunc.FunIsNull(strPasswd))
			{
				return isRes;	// 処理中止
			}
			string sConn = GetRsnConStr();
			OleDbConnection oleConn = new OleDbConnection(sConn);
			oleConn.Open();
			OleDbCommand cmd = oleConn.CreateCommand();
			try
			{
				// Only the first row of S_PassWord is compared.
				cmd.CommandText = "SELECT * FROM S_PassWord";
				OleDbDataReader oleRdr = cmd.ExecuteReader();
				try
				{
					if(oleRdr.Read())
					{
						// Exact, case-sensitive comparison with the stored PassWord column.
						string pw = (string)oleRdr["PassWord"];
						if(strPasswd == pw)
						{
							isRes = true;
						}
					}
				}
				finally
				{
					oleRdr.Close();
				}
			}
			finally
			{
				cmd.Dispose();
				oleConn.Close();
				oleConn.Dispose();
			}

			return isRes;
		}

		public static void SetPassword(string strPasswd)
		{
			string sConn = GetRsnConStr();
			OleDbConnection oleConn = new OleDbConnection(sConn);
			oleConn.Open();
			OleDbCommand cmd = oleConn.CreateCommand();
			try
			{
				// Replaces any existing rows so exactly one row remains.
				cmd.CommandText = "DELETE * FROM S_PassWord";
				cmd.ExecuteNonQuery();
				// Both columns of the new row get the same value, with null stored as "".
				cmd.CommandText = "INSERT INTO S_PassWord VALUES(?,?)";
				cmd.Parameters.AddWithValue("@PassWord1", strPasswd == null ? "" : strPasswd);
				cmd.Parameters.AddWithValue("@PassWord2", strPasswd == null ? "" : strPasswd);
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cmd.Dispose();
				oleConn.Close();
				oleConn.Dispose();
			}
		}
		/// <summary>
		/// Lists AttMdb rows sorted per AttMdbSort: How "0" sorts by Title and any other value by
		/// Date, with AscDesc true meaning ascending.
		/// </summary>
		public static DataTable GetDataGroupTitleList()
		{
			DataTable dt = null;
			string sql;
			try
			{
				// Only the first AttMdbSort row is read.
				dt = GetDataTable("SELECT * FROM " + ATTMDBSORT, GetRsnConStr());
				string sAscDesc;
				string sHow;

				// The setting is compared as text.
				if( "0" == dt.Rows[0]["How"].ToString())
				{
					sHow = "Title";
				}
				else
				{
					sHow = "Date";
				}

				// The cast needs a boolean column, and any failure drops to the unsorted query.
				if((bool)dt.Rows[0]["AscDesc"])
				{
					sAscDesc = " ASC";
				}
				else
				{
					sAscDesc = " DESC";
				}
				sql = "SELECT * FROM AttMdb ORDER BY " + sHow + sAscDesc;
			}
			catch
			{
				// A missing table, a missing row or a cast error leaves the list unsorted instead
				// of failing.
				sql = "SELECT * FROM AttMdb";
			}

			if(dt != null)
			{
				dt.Dispose();
			}
			dt = GetDataTable(sql, GetRsnConStr());

			return dt;
		}

		/// <summary>
		/// 選択されている表示地域の自治体リストを返す
		/// </summary>
		public System.Collections.ArrayList GetSelectedCityCodeList()
		{

			DataTable dt;
			System.Collections.ArrayList rev = new System.Collections.ArrayList();

			// Collects the codes of cities that are either edited or displayed, parsed as
			// integers.
			dt = GetDispCityList(true);
			foreach(DataRow row in dt.Rows)
			{
				rev.Add(int.Parse(row["CODE"].ToString()));
			}
			dt.Clear();
			dt.Dispose();
			
			return rev;
		}

		// エリア(=都道府県)コードリストの取得
		public static DataTable GetEriaList()
		{
			// Distinct prefecture code and name pairs from the current MAP_VIEW table.
			string sConRsn = GetRsnConStr();
			string sqlEria = "SELECT DISTINCT 都道府県コード,都道府県名 FROM " + m_MapViewTblName;
			return GetDataTable(sqlEria, sConRsn);
		}

		public static DataTable GetEriaList(string mapview)
		{
			string sConRsn = GetRsnConStr();
			string sqlEria = "SELECT DISTINCT 都道府県コード,都道府県名 FROM " + mapview;
			return GetDataTable(sqlEria, sConRsn);
		}

		// 指定エリア(=都道府県)に属する自治体リストを取得する
		public static DataTable GetCityList(string EriaCode)
		{
			return GetCityList(EriaCode, m_MapViewTblName);
		}
		/// <summary>
		/// Cities of one prefecture from the given MAP_VIEW table, reordered so merged cities
		/// follow their merge target.
		/// </summary>
		public static DataTable GetCityList(string EriaCode, string mapview)
		{
			string sConRsn = GetRsnConStr();
			string sql;
			sql =  "SELECT * FROM " + mapview 
				+ " WHERE 都道府県コード = '"
				+ EriaCode + "' ORDER BY CODE";

			DataTable tblMapView;
			tblMapView = GetDataTable(sql, sConRsn);
			return SortCityMapViewTable(tblMapView);
		}

		/// <summary>
		/// Orders cities by 統廃合CODE and then CODE, filling an empty 統廃合CODE with the city's own
		/// CODE first.
		/// </summary>
		private static DataTable SortCityMapViewTable(DataTable mapviewtb)
		{
			DataTable ALLTb;
			// Clone copies the columns but no rows; the rows are imported in sorted order below.
			ALLTb = mapviewtb.Clone();
			if(mapviewtb.Rows.Count > 0)
			{
				ALLTb.Clear();
				foreach(DataRow tmpRow in mapviewtb.Rows)
				{
					// Writes into the source table's rows, so the caller's table is changed too.
					if(tmpRow["統廃合CODE"].ToString().Length == 0)
						tmpRow["統廃合CODE"] = tmpRow["CODE"];
				}

				// Example: 13101 with 統廃合CODE 13100, and 13100 with none, both sort under 13100,
				// giving 13100 then 13101.
				DataRow[] UnitAry = mapviewtb.Select("", "[統廃合CODE] ASC,[CODE] ASC");
				foreach(DataRow tmpRow in UnitAry)
				{
					ALLTb.ImportRow(tmpRow);
				}
			}
			return ALLTb;
		}


		// 表示地区に属する自治体リストを取得する
		public static DataTable GetDispCityList(bool flg)
		{
			string sConRsn = GetRsnConStr();
			string sql;
			// true returns cities that are edited or displayed; false returns displayed cities
			// that are not the edit city.
			if(flg)
			{
				sql = "SELECT CODE,都道府県名,市区町村名 FROM "
					+ m_MapViewTblName + " WHERE 編集地区 = true " + "OR 表示地区 = true ORDER BY CODE";
			}
			else
			{
				sql = "SELECT CODE,都道府県名,市区町村名 FROM "
					+ m_MapViewTblName + " WHERE 編集地区 = false " + "AND 表示地区 = true ORDER BY CODE";
			}
			return GetDataTable(sql, sConRsn);
		}

		public static DataTable GetDispCityList(bool flg, string mapview)
		{
			string sConRsn = GetRsnConStr();
			string sql;
			if(flg)
			{
				sql = "SELECT CODE,都道府県名,市区町村名 FROM "
					+ mapview + " WHERE 編集地区 = true " + "OR 表示地区 = true ORDER BY CODE";
			}
			else
			{
				sql = "SELECT CODE,都道府県名,市区町村名 FROM "
					+ mapview + " WHERE 編集地区 = false " + "AND 表示地区 = true ORDER BY CODE";
			}
			return GetDataTable(sql, sConRsn);
		}

		/// <summary>
		/// Distinct prefecture codes of any given MAP_VIEW table, in ascending order.
		/// </summary>
		public static DataTable GetInstallPrefList(string sTable)
		{
			string sConRsn = GetRsnConStr();
			string sql = "SELECT DISTINCT 都道府県コード FROM " + sTable + " ORDER BY 都道府県コード" ;
			return GetDataTable(sql, sConRsn) ;
		}

		/// <summary>
		/// データグループ名称(KW)を取得
		/// </summary>
		/// <returns></returns>
		public static DataTable GetDataGroupIdentity()
		{
			// All identities in ascending order; GetULayerCnt walks this list.
			string sConRsn = GetRsnConStr();
			string sql = "SELECT Identity FROM AttMdb ORDER BY Identity" ;
			return GetDataTable(sql, sConRsn) ;
		}

		/// <summary>
		/// True when the user-layer file has a user table with exactly this name; open errors are
		/// shown and give false.
		/// </summary>
		public static bool ExistULayerMesh(string sULayer, string sTable)
		{
			bool bExist = false;
			DataTable dt = null;

			OleDbConnection conn = null;

			try
			{
				conn = new OleDbConnection(MDB_PROVIDER + sULayer);
				conn.Open();
				dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[]{null,null,null,"TABLE"} );
				
				foreach(DataRow dr in dt.Rows)
				{
					// Exact, case-sensitive comparison of the name.
					if( (string)dr["TABLE_NAME"] == sTable)
					{
						bExist = true;
						break;
					}
				}
			}
			catch( Exception excep )
			{
				ShowErrMessage(excep);
			}
			finally
			{
				conn.Close();
				conn.Dispose();
			}

			return bExist;
		}

		/// <summary>
		/// ユーザーレイヤーが2.0.0形式か？
		/// </summary>
		/// <param name="sULayer"></param>
		/// <returns></returns>
		public static bool IsNewDotNetVer( string sULayer )
		{
			// Reports true when the VERSION table's DOTNET value equals "2.0.0"; a missing table
			// or file is shown as an error and reported as false.
			bool isres = false;
			OleDbConnection conn = null;
			try
			{
				conn = new OleDbConnection( MDB_PROVIDER + sULayer );
				conn.Open();

				using(OleDbCommand cmd = conn.CreateCommand())
				{
					// Only the first value is examined.
					cmd.CommandText = "SELECT DOTNET FROM VERSION";
					object oret = cmd.ExecuteScalar();
					// A DBNull value leaves the result false.
					if(oret != System.DBNull.Value)
					{
						if((string)oret == "2.0.0")
						{
							isres = true;
						}
					}
				}
			}
			catch( Exception errExcep )
			{
				// 読込できない。旧形式を使用。
				ShowErrMessage(errExcep);
			}
			finally
			{
				conn.Close();
				conn.Dispose();
			}

			return isres;
		}
		/// <summary>
		/// Counts, across every identity and every installed prefecture, the user-layer files that
		/// IsNewDotNetVer does not report as the new format.
		/// </summary>
		public static int GetULayerCnt(DataTable dtIdentity)
		{
			int cnt = 0;
			foreach( DataRow dr in dtIdentity.Rows )
			{
				string sIdentity = dr[ 0 ].ToString();
				string mapview = "MAP_VIEW" + sIdentity;
				// The prefectures come from that identity's own MAP_VIEW table.
				DataTable dtIdentify = GetInstallPrefList(mapview);
				foreach(DataRow drprefview in dtIdentify.Rows)
				{
					int ipref =  Convert.ToInt32(drprefview[0].ToString());
					string strAttr = GetULayerPath(sIdentity,ipref);
					// Each file is opened separately, and an unreadable one counts as old format.
					if(!IsNewDotNetVer(strAttr))
					{
						cnt++;
					}
				}
			}

			return cnt;
		}

		// ユーザー図形メッシュを作成する
		public static void InsertULayerMesh(string sULayer)
		{
			// Rewrites ULAYER_MESH from scratch with fixed rows of (layer number, mesh size, block
			// size).
			string conString = CRsnCommon.MDB_PROVIDER + sULayer;
			using(OleDbConnection con = new OleDbConnection(conString))
			using(OleDbCommand cmd = con.CreateCommand())
			{
				con.Open();
				// Removes all existing rows first, so repeated runs leave one copy of each row.
				cmd.CommandText = "DELETE FROM " + ULAYER_MESH;
				cmd.ExecuteNonQuery();

				// 路線価------------------------------------
				cmd.CommandText = GetInsertSql( 14, 1000, 50 );
				// The layer numbers match GetLayerNo: 14 route, 15 standard lot, 16 similar area,
				// 17 survey point, 18 Kouji, 30 Szk, 31 Bairitu, plus 19 and 20, which GetDataKind
				// counts as Tika.
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 14, 10000, 50 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 14, 100000, 50 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 14, 1000000, 50 );
				cmd.ExecuteNonQuery();

				// 標準宅地------------------------------------
				cmd.CommandText = GetInsertSql( 15, 2000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 15, 100000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 15, 1000000, 10 );
				cmd.ExecuteNonQuery();

				// 累路
				cmd.CommandText = GetInsertSql( 16, 10000, 100 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 16, 100000, 100 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 16, 1000000, 100 );
				cmd.ExecuteNonQuery();

				// 調査地
				cmd.CommandText = GetInsertSql( 17, 10000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 17, 100000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 17, 1000000, 10 );
				cmd.ExecuteNonQuery();

				// 工事前
				cmd.CommandText = GetInsertSql( 18, 10000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 18, 100000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 18, 1000000, 10 );
				cmd.ExecuteNonQuery();

				// 工事後
				cmd.CommandText = GetInsertSql( 19, 10000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 19, 100000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 19, 1000000, 10 );
				cmd.ExecuteNonQuery();

				// 竣工
				cmd.CommandText = GetInsertSql( 20, 10000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 20, 100000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 20, 1000000, 10 );
				cmd.ExecuteNonQuery();

				// 相続税
				cmd.CommandText = GetInsertSql( 30, 1000, 50);
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 30, 10000, 50);
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 30, 100000, 50);
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 30, 1000000, 50);
				cmd.ExecuteNonQuery();

				// 倍率
				cmd.CommandText = GetInsertSql( 31, 2000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 31, 100000, 10 );
				cmd.ExecuteNonQuery();
				cmd.CommandText = GetInsertSql( 31, 1000000, 10 );
				cmd.ExecuteNonQuery();

			}
		}

		public static void InsertUlayerVer()
		{
			string conString = CRsnCommon.GetRsnConStr();
			using(OleDbConnection con = new OleDbConnection(conString))
			using(OleDbCommand cmd = con.CreateCommand())
			{
				con.Open();
				// No WHERE clause, so every AttMdb row is marked.
				cmd.CommandText = "UPDATE AttMdb SET UlayerVer = '2.0.0'";
				cmd.ExecuteNonQuery();
			}
		}

		private static string GetInsertSql( int nLayerNo, int nMeshSize, int nBlockSize )
		{
			// GetInsertSql(14, 1000, 50) gives "INSERT INTO ULAYER_MESH VALUES ( 14, 1000, 50 )".
			string format = "INSERT INTO {0} VALUES ( {1}, {2}, {3} )";
			return string.Format( format, ULAYER_MESH, nLayerNo, nMeshSize, nBlockSize );
		}

		// 編集地区の取得
		public static DataTable GetEditCityDB()
		{
			// All rows of the current MAP_VIEW table marked 編集地区.
			string sConRsn = GetRsnConStr();
			string sql = "SELECT * FROM " + m_MapViewTblName 
				+ " WHERE 編集地区 = true";
			return GetDataTable(sql, sConRsn);

		}
		/// <summary>
		/// Same query against a named MAP_VIEW table.
		/// </summary>
		public static DataTable GetEditCityDB(string mapview)
		{
			string sConRsn = GetRsnConStr();
			string sql = "SELECT * FROM " + mapview
				+ " WHERE 編集地区 = true";

				return GetDataTable(sql, sConRsn);

		}
		public static string GetCityName(int CityCode)
		{
			string sConRsn = GetRsnConStr();
			string tblMapView = "SELECT * FROM " + m_MapViewTblName 
				+ " WHERE CODE = '" + CityCode.ToString("00000") + "'";
			DataTable  dt = GetDataTable(tblMapView, sConRsn);
			// "" when the city is not in the current MAP_VIEW table.
			if(dt.Rows.Count == 0)
			{
				return "";
			}

			string retStr = dt.Rows[0]["市区町村名"].ToString();
			return retStr;
		}

		// 編集地区の有無判定
		public static bool CheckIsEditCity()
		{
			// True when at least one MAP_VIEW row is marked as the edit district.
			bool bRev = false;
			DataTable dt = GetEditCityDB();
			if(0 < dt.Rows.Count)
			{
				bRev = true;
			}
			dt.Dispose();
			return bRev;

		}

		/// <summary>
		/// <para>表示地域の選択内容をセットして、</para>
		/// <para>表示対象の都道府県のユーザーレイヤを接続・切断する。</para>
		/// </summary>
		/// <param name="DispMap"></param>
		public void SetDispMapSelect(CDispMapSelect DispMap)
		{
			// Wanted client keys: the edit city's prefecture, the background key 1 and every
			// displayed city's prefecture.
			IDictionary ids = new Hashtable();
			int Code = 0;
			CMapClient client = null;
			ArrayList ary = null;
			
			// ChangeCheck 4 forces a full reset: every client except the background map is dropped
			// and reconnected below.
			if(DispMap.ChangeCheck() == 4)
			{
				ClearDispText();
				ary = new ArrayList();

				// Keys are copied out first because a Hashtable cannot be changed while it is
				// being enumerated.
				foreach(DictionaryEntry de in m_MapClients)
				{
					ary.Add((int)de.Key);
				}
				// Key 1, the background map, is kept.
				foreach(int i in ary)
				{
					if(i != 1)
					{
						client = m_MapClients[i] as CMapClient;
						Disconnect(client);
						m_MapClients.Remove(i);
					}
				}
			}

			// Kept for later use as the current display selection.
			m_DispMapSelect = DispMap;

			// Rebuilt from the selection each time.
			m_DispMapCodes.Clear();
			Code = int.Parse(DispMap.GetEditCityCode());
			// Hashtable.Add throws on a code already present, so the display list must not repeat
			// a code or include the edit city.
			m_DispMapCodes.Add(Code, Code);
			m_EditCityCode = Code;

			// Converts to the prefecture key, as used by the client table.
			Code = GetPrefCode(Code);
			ids.Add(Code, Code);
			// Including 1 keeps the background client from being removed as unwanted.
			ids.Add(1, 1);

			// 表示している県域のリスト
			ArrayList Codes = DispMap.GetDispOnList();
			foreach(string DispCode in Codes)
			{
				Code = int.Parse(DispCode);
				// Same duplicate rule as above.
				m_DispMapCodes.Add(Code, Code);

				// 何処の都道府県を追加しなければならないかPrefCodeで判定する
				Code = GetPrefCode(Code);
				// Several cities of one prefecture need only one client.
				if(ids[Code] == null)
				{
					ids.Add(Code, Code);
				}
			}

			// 削除
			ArrayList Keys = new ArrayList();
			// Clients whose key is not wanted, including the Sim client under key 2, are
			// disconnected here and removed after the loop.
			foreach(DictionaryEntry de in m_MapClients)
			{
				Code = (int)de.Key;
				client = de.Value as CMapClient;
				if(ids[Code] == null)
				{
					Disconnect(client);
					Keys.Add(Code);
				}
			}
			// Removal happens after enumeration ends, since the table cannot change while it is
			// being enumerated.
			foreach(int wk in Keys)
			{
				m_MapClients.Remove(wk);
			}

			// 追加
			foreach(int wk in ids.Values)
			{
				// Keys such as 13000 go to ConnectULayer as if they were city codes;
				// GetPrefCode(13000) is 13000 and GetPrefCode2(13000) is 13, so the right folder
				// is used.
				client = m_MapClients[wk] as CMapClient;
				if(client == null)
				{
					// A failed connect shows an error and leaves that prefecture without a client.
					ConnectULayer(wk);
				}
			}

			// Reads the edit city back from the database, which may differ from the code set
			// above.
			SetEditCity();

			// ChangeCheck is called again here; 1 and 3 only reload codes and jump, while 4 also
			// suppresses redraw and closes cached connections.
			switch(DispMap.ChangeCheck())
			{
				// データベースに変更なし
				case 1:
				// Codes are reloaded for every attached prefecture client, then the map centres on
				// the edit city.
				case 3:
					// ユーザー図形情報再読込
					ReadCodeList();

					JumpCity(m_EditCityCode);
					break;
					
				// データベースの変更あり
				case 4:
					// Redraw is held off while caches and connections are rebuilt, then allowed
					// again before the jump.
					MapCtrl1.NotInvalidate = true;    // 再描画を禁止

					// 他の自治体属性・コード削除
					ClearDispText();

					// ユーザー図形情報再読込
					ReadCodeList();
					// データベースのクローズ
					CloseConnction();

					// The jump below triggers the single redraw.
					MapCtrl1.NotInvalidate = false;   // 再描画を許可

					JumpCity(m_EditCityCode);
					break;
			}
		}

		public void GetDispCityList()
		{
			// 表示地区の自治体コードを取得する
			DataTable dt = GetDispCityList(true);
			string sCode = null;
			int code = 0;

			// Rebuilds the displayed-city codes from the database; a duplicate CODE would make
			// Hashtable.Add throw.
			m_DispMapCodes.Clear();
			foreach(DataRow row in dt.Rows)
			{
				if(row.IsNull("CODE") == false)
				{
					sCode = (string)row["CODE"];
					code = int.Parse(sCode);
					m_DispMapCodes.Add(code, code);
				}
			}
			dt.Dispose();
		}


		/// <summary>
		/// <para>指定市町村の中心座標を取得する。</para>
		/// <para>取得できなかった場合は null を返す。</para>
		/// </summary>
		public IVertex GetCityPosition(int CityCode)
		{
			IVertex ivtx = null;

			string sConRsn = GetRsnConStr();
			string latitude = null;
			string longitude = null;

			// The connection is opened before the try, so an open failure throws straight to the
			// caller.
			OleDbConnection connection = new OleDbConnection(sConRsn);
			connection.Open();
			OleDbCommand command = connection.CreateCommand();

			try
			{
				// 市区町村位置情報の項目(経度緯度)から、中心座標を検索
				if(CMapFunc.CheckTableExist(connection, "市区町村位置情報2"))
				{
					// Prefers the 市区町村位置情報2 table when it exists, otherwise the older table.
					command.CommandText = "SELECT * FROM 市区町村位置情報2 WHERE CODE='"
						+ CityCode.ToString("00000") + "'";
				}
				else
				{
					command.CommandText = "SELECT * FROM 市区町村位置情報 WHERE CODE='"
						+ CityCode.ToString("00000") + "'";
				}
				OleDbDataReader oleRdr = command.ExecuteReader();
				try
				{
					if(oleRdr.Read())
					{
						if(oleRdr.IsDBNull(oleRdr.GetOrdinal("緯度")) == false)
						{
							latitude = (string)oleRdr["緯度"];
						}
						if(oleRdr.IsDBNull(oleRdr.GetOrdinal("経度")) == false)
						{
							longitude = (string)oleRdr["経度"];
						}
						// Reuses the latitude variable for the combined "longitude,latitude"
						// string that CMapCalc.ENtoXY parses.
						latitude = longitude + "," + latitude;
						// A row with null coordinates still reaches the conversion with an empty
						// part in the string.
						ivtx = CMapCalc.ENtoXY(latitude);
					}
				}
				finally
				{
					oleRdr.Close();
				}
			}
			finally
			{
				command.Dispose();
				connection.Close();
				connection.Dispose();
			}

			return ivtx;
		}

		/// <summary>
		/// 指定市町村の中心地点へ地図表示領域を移動
		/// </summary>
		public void JumpCity(int CityCode)
		{
			// Merged cities jump to the position of the first code in their merge list.
			int code = CheckGetCityPositon(CityCode);
			IVertex ivTex = GetCityPosition(code);
			if(ivTex != null)
			{
				MapCtrl1.NotInvalidate = true;			// 再描画を禁止
				MapCtrl1.JumpXY(ivTex.X, ivTex.Y);		// 中心点を移動
				// Fixed scale 3000 after each jump, set while redraw is held off so only one
				// repaint follows.
				MapCtrl1.MapScale = 3000;
				MapCtrl1.NotInvalidate = false;			// 再描画を許可
				MapCtrl1.InvalidateCtrl();
			}
		}

		/// <summary>
		/// 合併を加味した中心座標取得用の市町村コードを返す
		/// </summary>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		public int CheckGetCityPositon(int CityCode)
		{
			OleDbConnection oleConn = null;
			OleDbCommand cmd = null;
			OleDbDataReader rd = null;
			string sConn;
			int rtcode = CityCode;

			sConn = GetConStr(CityCode);
			try
			{
				oleConn = new OleDbConnection(sConn);
				oleConn.Open();
				// Only a city MDB with the 合併Info table counts as merged; its 合併List supplies the
				// codes.
				if(CMapFunc.CheckTableExist(oleConn,COMBINCITYINFO_TBLNAME))
				{
					cmd = oleConn.CreateCommand();
					// Ascending order makes the smallest listed code the result.
					cmd.CommandText = "SELECT CODE FROM " + COMBINCITYLIST_TBLNAME + " ORDER BY CODE ASC";
					rd = cmd.ExecuteReader();
					if(rd.Read()
						&& rd.IsDBNull(rd.GetOrdinal("CODE")) == false)
					{
						rtcode = System.Convert.ToInt32(rd["CODE"]);
					}
					rd.Close();
				}
				oleConn.Close();
				oleConn.Dispose();
			}
			catch(Exception e)
			{
				// Errors are shown and the original code is returned.
				ShowErrMessage(e);
			}

			return rtcode;
		}

		/// <summary>
		/// 合併情報を表示する為、合併情報テーブルを取得
		/// </summary>
		/// <param name="CombinCityCode"></param>
		public ArrayList GetCombinCityListData(int CombinCityCode)
		{
			string sConn;
			OleDbConnection oleConn = null;
			OleDbCommand cmd = null;
			OleDbDataReader rd = null;
			ArrayList CombinArrayList = new ArrayList();

			sConn = GetConStr(CombinCityCode);
			try
			{
				oleConn = new OleDbConnection(sConn);
				oleConn.Open();
				// Without 合併Info the list stays empty; with it, each non-null CODE and its city
				// name becomes one item.
				if(CMapFunc.CheckTableExist(oleConn,COMBINCITYINFO_TBLNAME))
				{
					CombinArrayList.Clear();
					cmd = oleConn.CreateCommand();
					cmd.CommandText = "SELECT CODE,市区町村名 FROM " 
						+ COMBINCITYLIST_TBLNAME + " ORDER BY CODE ASC";
					rd = cmd.ExecuteReader();
					while(rd.Read())
					{
						if(rd.IsDBNull(rd.GetOrdinal("CODE")) == false)
						{
							CombinArrayList.Add(new CAttDataListItem(rd["CODE"].ToString(),
								rd["市区町村名"].ToString()));
						}
					}
					rd.Close();
				}
				oleConn.Close();
				oleConn.Dispose();
			}
			catch(Exception e)
			{
				ShowErrMessage(e);
			}
			return CombinArrayList;
		}

		public bool IsCombinCity(int CityCode)
		{
			bool rev = false;
			string sConn;
			OleDbConnection oleConn = null;

			sConn = GetConStr(CityCode);
			try
			{
				oleConn = new OleDbConnection(sConn);
				oleConn.Open();
				// Presence of the 合併Info table alone decides; its contents are not read.
				if(CMapFunc.CheckTableExist(oleConn,COMBINCITYINFO_TBLNAME))
				{
					rev = true;
				}
				oleConn.Close();
				oleConn.Dispose();
			}
			catch(Exception e)
			{
				ShowErrMessage(e);
			}
			return rev;
		}

		public ArrayList CheckGetCityPositonEx(int CityCode)
		{
			OleDbConnection oleConn = null;
			OleDbCommand cmd = null;
			OleDbDataReader rd = null;
			string sConn;
			ArrayList ary = new ArrayList();

			// Starts with the city's own five-digit code, which is kept when no merge table exists
			// or an error occurs before the Clear.
			ary.Add(CityCode.ToString("00000"));
			sConn = GetConStr(CityCode);
			try
			{
				oleConn = new OleDbConnection(sConn);
				oleConn.Open();
				// A merged city replaces the default with every code from 合併List, in ascending
				// order.
				if(CMapFunc.CheckTableExist(oleConn,COMBINCITYINFO_TBLNAME))
				{
					// Cleared only once the merge table is known to exist.
					ary.Clear();
					cmd = oleConn.CreateCommand();
					cmd.CommandText = "SELECT CODE FROM " + COMBINCITYLIST_TBLNAME 
						+ " ORDER BY CODE ASC";
					rd = cmd.ExecuteReader();
					while(rd.Read())
					{
						if(rd.IsDBNull(rd.GetOrdinal("CODE")) == false)
						{
							ary.Add(rd["CODE"].ToString());
						}
					}
					rd.Close();
				}
				oleConn.Close();
				oleConn.Dispose();
			}
			catch(Exception e)
			{
				ShowErrMessage(e);
			}
			return ary;
		}

		/// <summary>
		/// 指定自治体コードを新コードとして返す
		/// </summary>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		public string CheckGetCityNewCode(int CityCode)
		{
			string strNewCode;
			// Zero-pads to five digits, so 1101 gives "01101".
			strNewCode = CityCode.ToString("00000");
			return strNewCode;
		}

		/// <summary>
		/// 表区コードの存在を判定して編集ＯＫかどうか返す
		/// </summary>
		/// <returns></returns>
		public bool CheckDataInstall()
		{
			string sConn = GetRsnConStr();
			bool bRes = true;

			OleDbConnection oleConn = new OleDbConnection(sConn);
			oleConn.Open();
			OleDbCommand cmd = oleConn.CreateCommand();
			// Counts MAP_INSTALL rows in the management DB; an empty table or a failed query gives
			// false.
			cmd.CommandText = "SELECT COUNT(*) FROM MAP_INSTALL";
			try
			{
				// 表区コードがインストールされているかどうか
				int iCnt = (int)cmd.ExecuteScalar();
				// The cast expects the COUNT result as an int.
				if(iCnt < 1)
				{
					bRes = false;
				}
			}
			catch
			{
				bRes = false;
			}
			return bRes;
		}

		/// <summary>
		/// 指定市町村の範囲データが背景地図にあるかどうか
		/// </summary>
		/// <returns></returns>
		public bool CheckTownExist(int CityCode)
		{
			// Starts true, so an error during the query reports the town as present.
			bool rtNullCheck = true;
			int icnt = 0;
			ArrayList cityCodes;
			OleDbConnection olca = null;
			OleDbCommand cmd = null;

			// Merge list of the city, or its own code when not merged.
			cityCodes = CheckGetCityPositonEx(CityCode);
			// Two or more merged cities skip the check and report true.
			if(2 <= cityCodes.Count)
			{
				// 合併Ｌｉｓｔに二市町村以上ある場合
				return true;
			}
			else if(cityCodes.Count > 0)
			{
				// A single merge code, or the city's own code, is checked.
				CityCode = System.Convert.ToInt32(cityCodes[0]);
			}

			// Queries the background map database chosen by StrConMap.
			olca = new OleDbConnection(this.StrConMap);
 			olca.Open();
			cmd = olca.CreateCommand();
			// The code is written without padding, 13101 as "13101".
			cmd.CommandText = "SELECT COUNT(*) FROM 市区町村範囲 WHERE 都道府県市区町村コード="
				+ CityCode.ToString();

			try
			{
				icnt = (int)cmd.ExecuteScalar();
				// True when the background map has at least one range row for the city.
				rtNullCheck = (icnt > 0) ? true:false;
			}
			catch(Exception er)
			{
				ShowErrMessage(er);
			}
			finally
			{
				cmd.Dispose();
				olca.Close();
				olca.Dispose();
			}

			return rtNullCheck;
		}

		/// <summary>
		/// 編集地区の範囲データの有無により地図の表示倍率を設定する
		/// </summary>
		public void SetArea2Zoom()
		{
			// 地名表示用レイヤの最大可視縮小率の設定
			MapCtrl1.SetDrawMapMin(MapNoMode.MapNo15, 0.2);

			// With range data the place-name map shows up to the zoom size of scale 5000; without
			// it the maximum is 2000 and styles with VisibleMax of 10 or more are raised to 20.
			if(CheckTownExist( EditCityCode ))
			{
				MapCtrl1.SetDrawMapMax( MapNoMode.MapNo15, MapCtrl1.MapScaleToZoomSize(5000) );
			}
			else
			{
				// Same widening rule as SetMapAttrInfo, applied to map 15.
				MapCtrl1.SetDrawMapMax( MapNoMode.MapNo15, 2000 );

				CMapAttrInfo attr = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID,MapNoMode.MapNo15);
				if( attr != null )
				{
					// 可視表示範囲が、１０以上の場合は表示範囲を20に拡張
					foreach(CLineAttrInfo linfo in attr.LineAttrInfos.Values)
					{
						if(linfo.VisibleMax >= 10)
						{
							linfo.VisibleMax = 20;
						}
					}
					foreach(CPolyAttrInfo pinfo in attr.PolyAttrInfos.Values)
					{
						if(pinfo.VisibleMax >= 10)
						{
							pinfo.VisibleMax = 20;
						}
					}
					foreach(CTextAttrInfo tinfo in attr.TextAttrInfos.Values)
					{
						if(tinfo.VisibleMax >= 10)
						{
							tinfo.VisibleMax = 20;
						}
					}
					foreach(CSymbAttrInfo sinfo in attr.SymbAttrInfos.Values)
					{
						if(sinfo.VisibleMax >= 10)
						{
							sinfo.VisibleMax = 20;
						}
					}
					MapCtrl1.SetMapAttrInfo(MapCtrl1.TemplateID, attr);
				}
			}
		}

		/// <summary>
		/// 縮尺バーの描画
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MapCtrl1_Paint(object sender, PaintEventArgs e)
		{
			// Nothing is drawn when the scale bar option is off.
			if(EnvInfo.bDispMapScalse == false)		// 縮尺バー表示しないに設定されているなら処理中止
			{
				return;
			}
			// Created on first paint and reused, so its lengths and labels come from one object.
			if(m_ScaleBar == null)
			{
				m_ScaleBar = new CScaleBar(this);		// 縮尺バー情報クラス初期化
			}
			Pen activePen = new Pen(Color.Black);
			activePen.Width = 1.0F;

			int MapSclBarHeight;		// 縮尺バー高
			// Baseline 20 pixels above the bottom edge; with an 800x600 client area it lies at y
			// 580 and ends at x 770.
			MapSclBarHeight = MapCtrl1.ClientRectangle.Bottom - 20;

			Point HoriPoint;		// 横線上点座標
			Point UpSidePoint1;		// 上側　上点座標
			Point UpSidePoint2;		// 上側　下点座標
			Point BottomSidePoint1;	// 下側　上点座標
			Point BottomSidePoint2;	// 下側　下点座標

			// 横線四角用
			string strDispScale;		// 表示縮尺
			Size FillSIZ;			// 倍率用バック矩形サイズ
			Rectangle FillRECT;		// 倍率用バック矩形

			// 縮尺バーの横線を作成
			HoriPoint = new Point(MapCtrl1.ClientRectangle.Right - 30, MapSclBarHeight);
			// Right tick at the bar's right end, from 10 pixels above to 2 below the baseline (y
			// 570 to 582 in that example).
			BottomSidePoint1 = new Point(HoriPoint.X, MapSclBarHeight - 10);
			BottomSidePoint2 = new Point(HoriPoint.X, MapSclBarHeight + 2);

			e.Graphics.DrawLine(activePen, BottomSidePoint1, BottomSidePoint2);

			// The left end lies XLength pixels to the left, so the bar length comes from
			// CScaleBar.
			UpSidePoint1 = new Point(HoriPoint.X - m_ScaleBar.XLength, MapSclBarHeight);
			UpSidePoint2 = UpSidePoint1;
			BottomSidePoint1 = new Point(UpSidePoint2.X, MapSclBarHeight - 10);
			BottomSidePoint2 = new Point(UpSidePoint2.X, MapSclBarHeight + 2);

			e.Graphics.DrawLine(activePen, BottomSidePoint1, BottomSidePoint2);

			// The bar itself is drawn 5 pixels thick between the two ticks.
			activePen.Width = 5;
			e.Graphics.DrawLine(activePen, UpSidePoint1, HoriPoint);

			// Right label: largest displayed distance plus unit text, on a white box.
			strDispScale = m_ScaleBar.MaxDispScale.ToString();
			strDispScale += m_ScaleBar.GetMeasure();

			// ATTR_MAXLEN (25) is used here as the horizontal offset of the labels from each bar
			// end, 30 pixels above the baseline.
			UpSidePoint1 = new Point(HoriPoint.X - ATTR_MAXLEN, HoriPoint.Y - 30);		// 表示開始点
			FillSIZ = m_ScaleBar.GetBackRectMax();

			FillRECT = new Rectangle(UpSidePoint1, FillSIZ);
			e.Graphics.FillRectangle(Brushes.White, FillRECT);
			Font fnt = new Font("ＭＳ Ｐ明朝", 12.0F,FontStyle.Bold);
			e.Graphics.DrawString(strDispScale, fnt, Brushes.Black, UpSidePoint1);

			// Left label "0" plus the unit, placed the same way at the left end.
			UpSidePoint1 = new Point(UpSidePoint2.X - ATTR_MAXLEN, HoriPoint.Y - 30);		// 表示開始点
			FillSIZ = m_ScaleBar.GetBackRectMin();

			FillRECT = new Rectangle(UpSidePoint1, FillSIZ);
			e.Graphics.FillRectangle(Brushes.White, FillRECT);
			fnt = new Font("ＭＳ Ｐ明朝", 12.0F,FontStyle.Bold);
			e.Graphics.DrawString("0" + m_ScaleBar.GetMeasure(), fnt, Brushes.Black, UpSidePoint1);

			// 縮尺バー中央の目盛
			Point p3 = new Point((UpSidePoint2.X + HoriPoint.X) / 2, MapCtrl1.ClientRectangle.Bottom - 30);
			Point p4 = new Point((UpSidePoint2.X + HoriPoint.X) / 2, MapCtrl1.ClientRectangle.Bottom - 20);
			activePen.Width = 1;
			e.Graphics.DrawLine(activePen, p3, p4);
		}

		public void CheckConsiArea()
		{
			if(m_CheckStart == null)
			{
				m_CheckStart = new CAttrCheckStart(this);		// 重複チェック属性参照クラス初期化
			}
			// Runs the overlap check through the lazily created CAttrCheckStart.
			m_CheckStart.CheckConsiArea();
		}


		/// <summary>
		/// 編集中の属性データベースにコマンドを投げる
		/// </summary>
		/// <param name="sql"></param>
		/// <param name="values">パラメータ値</param>
        /// <returns>投げたコマンドからの戻り値</returns>
		private int FactorByRij(string sql, params object[] values)
		{
            // Runs one non-query on a new connection to the edit city's sim-aware attribute MDB
            // and returns the affected row count; errors go to the console and return 0.
            int irev = 0;

			// A fresh connection each call, separate from the cached ones.
			OleDbConnection conn = new OleDbConnection(CRsnCommon.GetConStr(m_EditCityCode, true));
			using(OleDbCommand cmd = conn.CreateCommand())
			{
				try
				{
					conn.Open();
					cmd.CommandText = sql;
					// OLE DB parameters are positional, so values must be passed in the order of
					// the "?" marks.
					foreach(object value in values)
					{
						cmd.Parameters.AddWithValue("?", value);
					}
					irev = cmd.ExecuteNonQuery();
				}
				catch(Exception e)
				{
					// Failures are written to the console only, so callers see 0 rows affected.
					Console.WriteLine(e.Message);
				}
				finally
				{
					conn.Close();
					conn.Dispose();
				}
			}
            return irev;
		}
		

		/// <summary>
		/// 重合図編集：削除。
		/// 累路計算で使用
		/// </summary>
		/// <param name="strJkoNo"></param>
		/// <returns></returns>
        public int DelFactorByRij(string strJkoNo)
        {
            // Empty or null numbers return -1 without touching the database.
            if ((strJkoNo == "") || (strJkoNo == null))
            {
                return -1;
            }


            // Removes every factor row of that similarity number.
            string strSql = "Delete  FROM M_要因 Where 状況類似番号 = ?";
            return FactorByRij(strSql, strJkoNo);
        }

		/// <summary>
		/// 重合図編集：削除。路線単位での訂正を行う際の削除 
		/// 累路計算で使用
		/// </summary>
		/// <param name="RsnData"></param>
		/// <param name="strJkoNo"></param>
		/// <returns></returns>
		public int DelFactorByRsn(CRsnData RsnData, string strJkoNo)
		{
			// Removes the route's factor rows for one similarity number; an empty number returns
			// -1.
			if( ( strJkoNo == "") || (strJkoNo == null))
			{
				return -1;
			}

			// A null LinkCode is sent as "", which matches no real EL.
			string strSql = "Delete * FROM M_要因 Where EL = ?"
							+ " AND 状況類似番号 = ?";
			return FactorByRij(strSql, RsnData.LinkCode == null ? "" : RsnData.LinkCode, strJkoNo);

		}

		/// <summary>
		/// 重合図編集：状況類似番号の変更
		/// </summary>
		/// <param name="OrgJkoNo"></param>
		/// <param name="NewJkoNo"></param>
		/// <returns></returns>
		public int EditFactorbyRij(string OrgJkoNo, string NewJkoNo)
		{
			// Both numbers must be non-empty, or -1 is returned.
			if((OrgJkoNo == "") || (OrgJkoNo == null))
			{
				return -1;
			}
			if((NewJkoNo == "") || (NewJkoNo == null))
			{
				return -1;
			}

			// The new number fills the SET marker and the old one the WHERE marker, matching the
			// argument order passed below.
			string strSql = "Update  M_要因 SET 状況類似番号 = ? Where 状況類似番号 = ?";
			return FactorByRij(strSql, NewJkoNo, OrgJkoNo);
		}
		
		/// <summary>
		/// 指定路線の削除。
		/// </summary>
		/// <param name="strEL"></param>
		/// <returns></returns>
        public int DelFactorByRsn( string strEL ) 
        {
            // Removes every factor row of the route regardless of similarity number.
            if (( strEL == "") || (strEL == null))
            {
                return -1;
            }

            string strSql = "Delete * FROM M_要因 Where EL = ?";
            return FactorByRij(strSql, strEL);
        }

		/// <summary>
		/// 重合図編集：追加
		/// </summary>
		/// <param name="LinkCode"></param>
		/// <param name="JkoNo"></param>
		/// <returns></returns>
		public int AddFactorByRsn(string LinkCode,string JkoNo)
		{
			// Copies the distinct factor settings of a similarity-number group onto the route
			// LinkCode; returns -1 when the group has no rows, 0 otherwise.
			OleDbConnection con = new OleDbConnection(GetConStr(m_EditCityCode, true));
			OleDbDataReader rd = null;
			try
			{
				con.Open();
				using(OleDbCommand cmd = con.CreateCommand())
				{
					// The parameter added here is reused by the SELECT DISTINCT below, which has
					// the same single marker.
					cmd.CommandText = "SELECT Count(*) FROM M_要因 WHERE 状況類似番号 = ?";
					cmd.Parameters.AddWithValue("@JkoNo", JkoNo == null ? "" : JkoNo);
					int iCnt = (int)cmd.ExecuteScalar();
					// An unknown number copies nothing.
					if(iCnt < 1)
					{
						return -1;
					}

					// SELECT 句を作成
					cmd.CommandText = "SELECT DISTINCT 要因項目CODE,要因項目TableNo,要因条件名称,要因条件項目,要因条件項目CODE "+
						" FROM " +
						"M_要因 WHERE 状況類似番号 = ?";
					// All rows are read into memory and the reader is closed before any INSERT,
					// since the connection cannot run a command while a reader is open on it.
					rd = cmd.ExecuteReader();
					ArrayList pArayRecod = new ArrayList();
					while(rd.Read())
					{
						object[] obRec = new object[rd.FieldCount];
						rd.GetValues(obRec);
						pArayRecod.Add(obRec);
					}
					// Closed here so the inserts below can use the connection.
					rd.Close();

					// Existing rows for this EL are not checked, so calling twice inserts the rows
					// twice.
					foreach(object[] OBRecod in pArayRecod)
					{
						cmd.CommandText =
							"INSERT INTO "+
							"M_要因"+
							"( EL,要因項目CODE,要因項目TableNo,要因条件名称,要因条件項目,要因条件項目CODE, 状況類似番号) " +
							" VALUES (?, ?, ?, ?, ?, ?, ?) ";
						// Clears the earlier parameters so the seven markers get exactly the seven
						// values below, in column order.
						cmd.Parameters.Clear();
						cmd.Parameters.AddWithValue("@EL", LinkCode == null ? "" : LinkCode);
						cmd.Parameters.AddWithValue("@Code", Convert.ToString(OBRecod[0]));
						cmd.Parameters.AddWithValue("@TableNo", Convert.ToString(OBRecod[1]));
						cmd.Parameters.AddWithValue("@JokenName", Convert.ToString(OBRecod[2]));
						cmd.Parameters.AddWithValue("@JokenItem", Convert.ToString(OBRecod[3]));
						cmd.Parameters.AddWithValue("@JokenCode", Convert.ToString(OBRecod[4]));
						cmd.Parameters.AddWithValue("@JkoNo", JkoNo == null ? "" : JkoNo);
						cmd.ExecuteNonQuery();
					}
				}
			}
			finally
			{

				// Also closes the reader when an exception struck before it was closed in the try.
				if(rd != null && rd.IsClosed == false)
				{
					rd.Close();
				}
				con.Close();
				con.Dispose();
			}

			return 0;
		}

		/// <summary>
		/// iniファイルから文字列を取得する
		/// </summary>
		/// <param name="AppName"></param>
		/// <param name="KeyName"></param>
		/// <param name="FileName"></param>
		public static string GetPrivateProfileString( string AppName , string KeyName , string FileName )
		{
			// Buffer of 256 characters in the platform's default character size; longer values are
			// cut short by the API.
			IntPtr lpString = Marshal.AllocHGlobal( 256 * Marshal.SystemDefaultCharSize ) ;
			// The default is "", so a missing key returns an empty string; a bare file name makes
			// Windows look in the Windows directory.
			GetPrivateProfileString( AppName , KeyName , "" , lpString , 256 , FileName ) ;
			string strRet = Marshal.PtrToStringAuto( lpString ) ;
			Marshal.FreeHGlobal( lpString ) ;
			return strRet ;
		}
		/// <summary>
		/// Returns the line style for a layer of map 1, copying it into the environment on first
		/// request so later calls and InitInfo reuse the stored copy.
		/// </summary>
		public CLineAttrInfo GetMapLineAttr( int LayerNo )
		{
			CLineAttrInfo lineAttr = m_EnvInfo.MapLineAttrs[LayerNo];

			// Null when the layer is not stored and the template lacks it as well.
			if( lineAttr == null )
			{
				CMapAttrInfo attr = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID, MapNoMode.MapNo1);
				if( attr != null )
				{
					lineAttr = (CLineAttrInfo)attr.LineAttrInfos[LayerNo];
					if( lineAttr != null )
					{
						// Stores a copy, so later changes to the control's template do not change
						// the stored style.
						lineAttr = lineAttr.GetNewObject();
						m_EnvInfo.MapLineAttrs.Add(lineAttr);
					}
				}
			}

			return lineAttr;
		}

		/// <summary>
		/// Polygon version of GetMapLineAttr, with the same caching and copying.
		/// </summary>
		public CPolyAttrInfo GetMapPolyAttr( int LayerNo )
		{
			CPolyAttrInfo polyAttr = m_EnvInfo.MapPolyAttrs[LayerNo];

			if( polyAttr == null )
			{
                CMapAttrInfo attr = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID, MapNoMode.MapNo1);
				if( attr != null )
				{
					polyAttr = (CPolyAttrInfo)attr.PolyAttrInfos[LayerNo];
					if( polyAttr != null )
					{
						polyAttr = polyAttr.GetNewObject();
						m_EnvInfo.MapPolyAttrs.Add(polyAttr);
					}
				}
			}

			return polyAttr;
		}

		/// <summary>
		/// Decides whether data of a city may be shown: the city must be in the displayed list; the
		/// edit city is always allowed, and other cities follow the per-kind show-others option.
		/// </summary>
		public bool Check_AttributeCityCode( int CityCode, DataKind kind )
		{
			bool bRes = false;
			int WCityCode;

			object obj;
			try
			{
				// Cities absent from the displayed list, or stored values that are not ints, give
				// false.
				obj = this.m_DispMapCodes[CityCode];
				if(obj == null)
				{
					return false;
				}
				WCityCode = (int)obj;
			}
			catch
			{
				return false;
			}

			// The edit city needs no option.
			if( WCityCode == EditCityCode )
			{
				return true;
			}

			// 他自治体の表示オプション
			switch(kind)
			{
				case DataKind.Rsn:
					bRes = m_EnvInfo.bDispOtherRsn;
					break;
				case DataKind.Hjn:
					bRes = m_EnvInfo.bDispOtherHjn;
					break;
				case DataKind.Rij:
					bRes = m_EnvInfo.bDispOtherRij;
					break;
				case DataKind.Szk:
					bRes = m_EnvInfo.bDispOtherSzk;
					break;
				// Survey points and Kouji share one option.
				case DataKind.Tika:
				case DataKind.Kouji:
					bRes = m_EnvInfo.bDispOtherTika;
					break;
				case DataKind.Bairitu:
					bRes = m_EnvInfo.bDispOtherBai;
					break;
				default:
					bRes = false;
					break;
			}

			return bRes;
		}

		/// <summary>
		/// Returns the Flag of the last region member of a group, or 0 when it has none.
		/// </summary>
		public int GetCityCodeFromAMObject(CAMObject am)
		{
			int rev = 0;
			CUGroup group = am.ULayerObject as CUGroup;
			// Each region member overwrites the result, so the last one wins.
			foreach(CAMObject cm in group.ULayerObjects.Search(UFigureType.cTypeRegion))
			{
				rev = cm.ULayerObject.Flag;
			}
			return rev;
		}



		/// <summary>
		/// 路線管理データベースのバージョンアップ
		/// </summary>
		public static void RsnK_VersionUp()
		{
			OleDbConnection con = null;
			OleDbCommand cmd = null;
			OleDbDataAdapter da  = null;

			// Upgrades RsnK.MDB in place when it exists, skipping each step whose column or table
			// is already present, so repeated runs change nothing further.
			string mdbpath = Path.Combine(Application.StartupPath,RSNK_MDB);
			if(!File.Exists(mdbpath))
			{
				return;
			}

			try
			{
				con = new OleDbConnection(GetCatFileMdbConStr(mdbpath));
				con.Open();
				cmd = con.CreateCommand();
				da = new OleDbDataAdapter("SELECT * FROM AttMdb", con);
				DataTable dt = new DataTable("AttMdb");

				da.Fill(dt);

				// The new BaseIdentity column is set equal to Identity for each identity listed
				// below.
				if(!dt.Columns.Contains("BaseIdentity"))
				{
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
				if(!dt.Columns.Contains("DBVer"))
				{
					cmd.CommandText = "ALTER TABLE AttMdb ADD DBVer CHAR(255)";
					cmd.ExecuteNonQuery();
				}
				// The new Map column is set to "2003" for every row.
				if(!dt.Columns.Contains("Map"))
				{
					cmd.CommandText = "ALTER TABLE AttMdb ADD Map CHAR(4)";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "UPDATE AttMdb SET Map = '2003'";
					cmd.ExecuteNonQuery();
				}
				// MAP_PATH is created only once, together with one row for identity 2003.
				if(!GetTableName(con, "MAP_PATH"))
				{
					// The map path comes from the [SET] Path key of ROSENMAP.INI.
					string wk = CRsnCommon.GetPrivateProfileString("SET","Path",RSNMAP_INI);
					cmd.CommandText = "CREATE TABLE MAP_PATH ( [Identity] VARCHAR(4), [Name] VARCHAR(32),[Path] VARCHAR(255) )";
					cmd.ExecuteNonQuery();
					// The INI value is used when present; otherwise the fixed folder below is
					// stored.
					if(0 < wk.Length)
					{
						cmd.CommandText = "INSERT INTO MAP_PATH([Identity],[Name],[Path]) VALUES('2003','平成16年8月配布背景地図',?)";
						cmd.Parameters.AddWithValue("@Path", wk);
						cmd.ExecuteNonQuery();
					}
					else
					{
						// Fallback folder used when the INI has no path.
						wk = "C:\\ROSEN\\Map";

						cmd.CommandText = "INSERT INTO MAP_PATH([Identity],[Name],[Path]) VALUES('2003','平成16年8月配布背景地図',?)";
						cmd.Parameters.AddWithValue("@Path", wk);
						cmd.ExecuteNonQuery();
					}
				}
			}
			catch(Exception errE)
			{
				MessageBox.Show(errE.Message);
			}
			finally
			{
				if(da != null) da.Dispose();
				if(cmd != null) cmd.Dispose();
				if(con != null) con.Close();
			}
		}

		/// <summary>
		/// 指定テーブルの有無を判定する
		/// </summary>
		/// <param name="con"></param>
		/// <param name="tbname"></param>
		/// <returns></returns>
		public static bool GetTableName(OleDbConnection con, string tbname)
		{
			DataTable dt = null;
			bool bExist = false;
			try
			{
				// User tables only, compared by exact name.
				dt = con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[]{null,null,null,"TABLE"});
				foreach(DataRow dr in dt.Rows)
				{
					// Comparison is case-sensitive.
					if(dr["TABLE_NAME"].ToString() == tbname)
					{
						bExist = true;
						break;
					}
				}
                dt.Dispose();
			}
			catch(Exception errE)
			{
				// Shows the error and then rethrows, so the caller still sees the exception.
				MessageBox.Show(errE.Message);
				throw;
			}
			return bExist;
		}

		public static Hashtable GetTableNameList(string mdb)
		{
			Hashtable retTableNames = new Hashtable();
			DataTable dt = null;

			OleDbConnection Con = null;

			try
			{
				Con = new OleDbConnection(CRsnCommon.GetCatFileMdbConStr(mdb));
				Con.Open();
				dt = Con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[]{null,null,null,"TABLE"} );
				foreach(DataRow dr in dt.Rows)
				{
					// Name to name, so callers test presence with ContainsKey; Add would throw on
					// a duplicate name.
					retTableNames.Add(dr["TABLE_NAME"].ToString(),dr["TABLE_NAME"].ToString());
				}
				dt.Dispose();
				Con.Close();
			}
			catch(Exception errE)
			{
				MessageBox.Show(errE.Message);
				throw;
			}
			return retTableNames;
		}

		public void VersionUp_RsnK_AttMdb()
		{
			RsnK_VersionUp();
		}

		/// <summary>
		/// Title of the current data group, or グループ不明 when its identity is not in AttMdb.
		/// </summary>
		public string GetGroupName()
		{
			DataTable dt = CRsnCommon.GetDataTable("SELECT Title FROM AttMdb WHERE Identity = '"
				+ CRsnCommon.MapViewTblIdentity + "'",CRsnCommon.GetRsnConStr());
			if(dt == null)
			{
				return "グループ不明";
			}
			if(dt.Rows.Count == 0)
			{
				return "グループ不明";
			}
			return dt.Rows[0][0].ToString();
		}

		public void WriteMapView0052DataDay(int CityCode)
		{
			DataTable dt = CRsnCommon.GetDataTable("SELECT BaseIdentity FROM AttMdb WHERE Identity = '"
				+ CRsnCommon.MapViewTblIdentity + "'",GetRsnConStr());
			if(dt == null)
			{
				return;
			}
			if(dt.Rows.Count == 0)
			{
				return;
			}
			// Trimmed because the column can be padded text.
			string strBaseIdentity = dt.Rows[0][0].ToString().Trim();
			// Only groups whose BaseIdentity is "0052" get their date tables rewritten.
			if(strBaseIdentity == "0052")
			{
				string[] attdates = new string[5];
				attdates[0] = CityCode.ToString("00000");
				attdates[1] = "平成14年1月1日";
				attdates[2] = "平成16年7月1日";
				attdates[3] = "平成17年1月1日";
				attdates[4] = "平成16年分";
				using(OleDbConnection oleadate = new OleDbConnection(CRsnCommon.GetConStr(CityCode)))
				using(OleDbCommand commaadate = oleadate.CreateCommand())
				{
					try
					{
						oleadate.Open();
						// Both date tables are emptied and given one row for this city.
						commaadate.CommandText = "DELETE * FROM S_InvDay";
						commaadate.ExecuteNonQuery();
						commaadate.CommandText = "INSERT INTO S_InvDay VALUES('"
							+ attdates[0] + "','" + attdates[1] + "','"
							+ attdates[2] + "','" + attdates[3] + "')";
						commaadate.ExecuteNonQuery();
						commaadate.CommandText = "DELETE * FROM S_SozokDay";
						commaadate.ExecuteNonQuery();
						commaadate.CommandText = "INSERT INTO S_SozokDay VALUES('"
							+ attdates[0] + "','" + attdates[4] + "')";
						commaadate.ExecuteNonQuery();
					}
					finally
					{
						oleadate.Close();
					}
				}
			}
		}

		/// <summary>
		/// 0 when the saved identity matches the current one, 1 when it differs, 2 when the
		/// settings file is missing or unreadable.
		/// </summary>
		public int CheckLoadStting()
		{
			string rnsttl, rnstyear;
			if(RsnViewSttingLoadFile(out rnsttl, out rnstyear))
			{
				if(rnstyear != CRsnCommon.MapViewTblIdentity)
				{
					return 1;
				}
				return 0;
			}
			else
			{
				return 2;
			}
			
		}

		/// <summary>
		/// 最後に読み込んだデータグループを設定ファイルから取得する
		/// </summary>
		/// <returns></returns>
		public bool RsnViewSttingLoadFile(out string Title, out string Identity)
		{
			// Out values are set first so they are empty strings on every failure path.
			Title = "";
			Identity = "";
			try
			{
				XmlDocument xmldoc = new XmlDocument();
				XmlNode xmln;
				// RsnViewCfg.xml in the application folder, written by RsnViewSttingSaveFile.
				string RsnConFile = Path.Combine(CRsnCommon.m_BasePath,CRsnCommon.VIEWCONFIGFILE);
				if(!File.Exists(RsnConFile))
				{
					return false;
				}
				xmldoc = new XmlDocument();
				xmldoc.Load(RsnConFile);
				// A missing node makes InnerText throw, which the catch turns into false.
				xmln = xmldoc.SelectSingleNode("Group/Title");
				Title = xmln.InnerText;
				xmln = xmldoc.SelectSingleNode("Group/Identity");
				Identity = xmln.InnerText;
			}
			catch
			{
				return false;
			}
			return true;
		}
#region RsnViewSttingSaveFile
		// xmlデータ保存
		public bool RsnViewSttingSaveFile()
		{
			XmlTextWriter writer;
			try
			{
				// Written in Encoding.Default, the system ANSI code page, as
				// <Group><Title>…</Title><Identity>…</Identity></Group>.
				writer = new XmlTextWriter(Path.Combine(CRsnCommon.m_BasePath
															,CRsnCommon.VIEWCONFIGFILE),Encoding.Default);
				writer.Formatting = Formatting.Indented;
				writer.Indentation = 2;
				writer.WriteStartDocument();
				writer.WriteStartElement("Group");
				writer.WriteElementString("Title",CRsnCommon.DataGroupName);
				writer.WriteElementString("Identity"
												,CRsnCommon.MapViewTblIdentity);
				writer.WriteEndElement();
				writer.Flush();
				writer.Close();
			}
			catch
			{
				return false;
			}

			return true;
		}
#endregion


		public System.Data.DataTable GetJitenKikanTable(int CityCode)
		{
			return GetDataTable("SELECT CODE,期間１,期間2,期間3 FROM R_SYUUSEIRITU", CityCode);
		}

		public string GetJitenKikan(int CityCode, out string kikan1, out string kikan2, out string kikan3)
		{
			string retVal = "1";
			DataTable dtKkn;
			DataRow drr;

			// Reads the two newest rows by CODE, using the Sim DB for the edit city in sim mode.
			dtKkn = GetDataTableSimEx("SELECT TOP 2 * FROM R_SYUUSEIRITU ORDER BY CODE DESC", CityCode);
			// 時点修正率テーブルは、直近データと、直近-1データが入る
			kikan1 = "";
			kikan2 = "";
			kikan3 = "";

			try
			{
				// With fewer than two rows the periods become 不明 and "1" is returned.
				if(2 <= dtKkn.Rows.Count)
				{
					string strAttr2003k = dtKkn.Rows[0]["期間１"].ToString();
					// If the newest row's first period starts with "H11", the second-newest row is
					// used instead.
					if(strAttr2003k.Substring(0,3) == "H11")		// 最近の３つの時点修正が全部Ｈ１１になる事はありえないので判定。
					{
						drr = dtKkn.Rows[1];
					}
					else
					{
						drr = dtKkn.Rows[0];
					}
					retVal = drr["CODE"].ToString();
					kikan1 = drr["期間１"].ToString();
					kikan2 = drr["期間2"].ToString();
					kikan3 = drr["期間3"].ToString();
				}
				else
				{
					// Shown as unknown when the table holds fewer than two rows.
					kikan1 = "不明";
					kikan2 = "不明";
					kikan3 = "不明";
				}
			}
			catch
			{
			}
			return retVal;
		}


		public static string GetMapIdentity(string mapviewidentity)
		{
			string sConRsn = GetRsnConStr();
			// AttMdb.Map for the identity, trimmed, or "" when the identity is not found.
			DataTable tbl = GetDataTable("SELECT * FROM AttMdb WHERE Identity = '" + mapviewidentity + "'", sConRsn);

			if(tbl == null || tbl.Rows.Count == 0)
			{
				return "";
			}
			return tbl.Rows[0]["Map"].ToString().Trim();
		}

		public static string GetInstallMapPath()
		{
			return GetInstallMapPath(m_MapIdentity);
		}
		/// <summary>
		/// Path column of MAP_PATH for the map identity, or "" when no row exists.
		/// </summary>
		public static string GetInstallMapPath(string mapIdentity)
		{
			string sConRsn = GetRsnConStr();
			DataTable tbl = GetDataTable("SELECT * FROM MAP_PATH WHERE Identity = '" + mapIdentity + "'", sConRsn);

			if(tbl == null || tbl.Rows.Count == 0)
			{
				return "";
			}

			return tbl.Rows[0]["Path"].ToString();
		}
		/// <summary>
		/// For each AttMdb row whose BaseIdentity is 2603 and whose MAP_VIEW table exists, collects
		/// each installed prefecture's user-layer path, then hands them to IsSozokuInsert.
		/// </summary>
		public static void Sozoku_Bitmap2006(Form Owner)
		{
			DataTable dt;
			string rts;
			Hashtable htbl;
			int prefcode;
			string xmf, xDataIdentity, xmfTableName;
			ArrayList DataPsArray = new ArrayList();

			rts = Path.Combine(Application.StartupPath, RSNK_MDB);
			if(!File.Exists(rts))
			{
				return;
			}
			// Table names of RsnK.MDB, used to skip identities without a MAP_VIEW table.
			htbl = GetTableNameList(rts);
			// Returns without work when no such row exists.
			dt = GetDataTable("SELECT * FROM AttMdb where BaseIdentity = '2603'", GetCatFileMdbConStr(rts));
			if(dt == null || dt.Rows.Count == 0)
			{
				return;
			}
			foreach(DataRow dr in dt.Rows)
			{
				xDataIdentity = dr["Identity"].ToString();
				xmfTableName = "MAP_VIEW" + xDataIdentity;
				xmf = Path.Combine(dr["RootPath"].ToString(), "AttMdb" + xDataIdentity);
				// Identities whose MAP_VIEW table is missing are skipped.
				if(htbl.ContainsKey(xmfTableName))
				{
					DataTable dv = GetDataTable("SELECT DISTINCT 都道府県コード FROM " + xmfTableName, GetCatFileMdbConStr(rts));
					foreach(DataRow drv in dv.Rows)
					{
						prefcode = System.Convert.ToInt32(drv[0].ToString());
						// Path is <RootPath>\AttMdb<identity>\<pref>\<pref>ULayer.mdb with
						// two-digit prefecture numbers.
						DataPsArray.Add(new InsertSozokuData(Path.Combine(xmf,prefcode.ToString("00") + Path.DirectorySeparatorChar + prefcode.ToString("00") + "ULayer.mdb")
											,prefcode));
					}
				}
			}
			IsSozokuInsert(DataPsArray, Owner);
		}
		/// <summary>
		/// For each user layer, adds bitmap symbols from RsnConfig.dat for cities that have LINE30
		/// figures but no BITMAP30 rows and are listed in the config's CITYCODE table, then runs
		/// the cache step for that file.
		/// </summary>
		public static void IsSozokuInsert(ArrayList DataPaths, Form Owner)
		{
			Rsn.UIForm.frmMakeCache frmMCache = new Rsn.UIForm.frmMakeCache(true);
			frmMCache.Owner = Owner;

			int AreaCode;
			string strconfig, SOZUlayerPath;
			int LayerNo;

			OleDbConnection Con = null;
			OleDbCommand cmd = null;
			OleDbDataReader dr = null;

			OleDbConnection con = null;
			OleDbCommand cmd2 = null;
			CMapIntList a30 = new CMapIntList();
			CMapIntList b30 = new CMapIntList();
			CMapIntList z30 = new CMapIntList();

			if(DataPaths.Count == 0)
			{
				return;
			}
			// The config file is opened as a Jet database; without it nothing happens.
			strconfig = Path.Combine(Application.StartupPath, "RsnConfig.dat");
			if(!File.Exists(strconfig))
			{
				return;
			}
			try
			{
				Con = new OleDbConnection(GetCatFileMdbConStr(strconfig));
				Con.Open();
				cmd = Con.CreateCommand();
				foreach(InsertSozokuData isd in DataPaths)
				{
					a30.Clear();
					b30.Clear();
					z30.Clear();
					SOZUlayerPath = isd.UlayerPath;
					AreaCode = isd.AreaCode;
					if(File.Exists(SOZUlayerPath))
					{
						con = new OleDbConnection(GetCatFileMdbConStr(SOZUlayerPath));
						con.Open();
						cmd2 = con.CreateCommand();
						// City codes that have inheritance lines.
						cmd2.CommandText = "SELECT DISTINCT FLGDRAW FROM LINE30";
						dr = cmd2.ExecuteReader();
						while(dr.Read())
						{
							a30.Add(System.Convert.ToInt32(dr[0]));
						}
						dr.Close();
						cmd2.CommandText = "SELECT DISTINCT FLGDRAW FROM BITMAP30";
						dr = cmd2.ExecuteReader();
						while(dr.Read())
						{
							b30.Add(System.Convert.ToInt32(dr[0]));
						}
						dr.Close();
						// Config cities inside the prefecture's range: AreaCode 13 gives CODE from
						// 13000 up to, but not including, 14000.
						cmd.CommandText = "SELECT * FROM CITYCODE WHERE CODE >= "
							+ (AreaCode * 1000) + " AND CODE < " + ((AreaCode + 1) * 1000);
						dr = cmd.ExecuteReader();
						while(dr.Read())
						{
							z30.Add(System.Convert.ToInt32(dr[0]));
						}
						dr.Close();
						bool zool = false;
						// Each city with lines but no bitmaps that the config lists gets its
						// bitmaps copied.
						foreach(int the30 in a30)
						{
							// Cities that already have bitmaps are skipped, so a rerun adds
							// nothing twice.
							if(!b30.Exist(the30) && z30.Exist(the30))
							{
								// The config's BITMAP table stores city-local numbers: 13101 in
								// prefecture 13 becomes 101.
								LayerNo = the30 - (AreaCode * 1000);
								// Runs on the config connection but writes into the user layer
								// through the external-database syntax; each bitmap gets a 64-unit
								// square centred on MAPX/MAPY, and FLGDRAW is shifted back to the
								// full city code.
								cmd.CommandText = "INSERT INTO [;DATABASE=" + SOZUlayerPath + "].[BITMAP30]"
									+ " SELECT [MAPX]-32 AS [RCLEFT],[MAPY]-32 AS [RCTOP],[MAPX]+32 AS [RCRIGHT],"
									+"[MAPY]+32 AS [RCBOTTOM],[LINKCODE],64 AS [BIWIDTH],64 AS [BIHEIGHT],[NORIENTATION],"
									+ "'WMF\\R'+CSTR([STRFILENAME])+'.WMF' AS [STRFILENAME],[FLGDRAW]+"
									+ (AreaCode * 1000) + " AS [FLGDRAW],0 AS [SELLSECOND],0 AS [SELLTHIRD]"
									+ ",0 AS [SELLFOUR],0 AS [TRANSPARENTCOLOR],0 AS [TRANSPARENTFLG],255 AS [AVALUE],NULL AS [NAME] FROM [BITMAP" + AreaCode
									+ "] WHERE FLGDRAW=" + LayerNo.ToString();
								cmd.ExecuteNonQuery();
								zool = true;
							}
						}
						cmd2.Dispose();
						con.Close();
						con.Dispose();
						// The progress form is shown only when something was inserted, and the
						// cache step runs for that file.
						if(zool)
						{
							// 使うときだけ呼び出して、閉じる。
							if(!frmMCache.Visible)
							{
								frmMCache.Show();
								Application.DoEvents();
							}
							// The form must be visible for StartSozoku to run, so it is shown on
							// first use.
							frmMCache.StartSozoku(SOZUlayerPath);
						}
					}
				}
				// Closed only when it was shown; disposed in both cases.
				if(frmMCache.Visible)frmMCache.Close();
				frmMCache.Dispose();
			}
			catch(Exception errE)
			{
				throw errE;
			}
			finally
			{
				if(cmd != null) cmd.Dispose();
				if(Con != null)
				{
					Con.Close();
					Con.Dispose();
				}
			}
		}


		#region CMapState class
		/// <summary>
		/// Snapshot of map centre and zoom kept in the undo list; equality compares values so
		/// SaveMapState can skip repeated states.
		/// </summary>
		private class CMapState
		{
			private CIVertex	m_CenterXY;
			private double		m_ZoomSize;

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
			/// Equal when the type matches and centre X, centre Y and zoom are all the same.
			/// </summary>
			public override bool Equals(object o)
			{
				if (o == null || GetType() != o.GetType())
					return false;

				if(((CMapState)o).m_CenterXY.X != m_CenterXY.X)
				{
					return false;
				}
				if(((CMapState)o).m_CenterXY.Y != m_CenterXY.Y)
				{
					return false;
				}
				if(((CMapState)o).m_ZoomSize != m_ZoomSize)
				{
					return false;
				}

				return true;
			}

			/// <summary>
			/// ToString is not overridden, so every instance yields the same hash; equal states
			/// therefore hash alike, as Equals requires.
			/// </summary>
			public override int GetHashCode()
			{
				return this.ToString().GetHashCode();
			}

			/// <summary>
			/// Casts to object so the null tests do not call this operator again.
			/// </summary>
			public static bool operator ==(CMapState ms1, CMapState ms2)
			{
				// Two nulls are equal; one null is not.
				if ( ((object)ms1) == null )
					return ((object)ms2) == null;	
				if ((object)ms2 == null)
					return false;

				return ms1.Equals(ms2);
			}

			/// <summary>
			/// Defined as the negation of ==, keeping both operators consistent.
			/// </summary>
			public static bool operator !=(CMapState ms1, CMapState ms2)
			{
				return !(ms1 == ms2);
			}
		}
#endregion

		/// <summary>
		/// Backing field for the static CombinRsnFlg property; starts false.
		/// </summary>
		private static bool m_CombinRsnFlg = false;
	}
}
