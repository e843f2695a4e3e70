/*
 * Keeps one shared instance that manages the memo-price user layer (layer 35) on the main map. The
 * first GetInstance call builds the 43-entry column definition list, creates the memo folder,
 * copies the HYOJN.dat template to HYOJN.mdb if the mdb is missing, creates the cache folder and
 * connects a dedicated map client whose layer is drawn through this object's DrawObject filter.
 * CreateMemoULayer and UpdateMemoULayer add or move plot-and-text groups by pointing the main
 * MapCtrl at the memo client for the edit and restoring its settings in finally. Other helpers
 * read city lists from two databases, update link codes, and hold an open connection so DrawObject
 * can swap label text for values of the columns in DispItemNames.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
namespace Rsn
{
    /// <summary>
    /// Implements IDrawAMObject because SetMemoClient registers this instance with MapCtrl1 as the
    /// draw filter for layer 35. The map control then calls DrawObject for every object of that
    /// layer.
    /// </summary>
    public class CRsnMemoCommon : IDrawAMObject
    {
        #region 定数
        /// <summary>
        /// メモ価格用メインタイトル文字列
        /// </summary>
        public const string MEMO_MAIN_TITLE = "標準宅地メモ価格";
        /// <summary>
        /// メモ価格データ検索用メインタイトル文字列
        /// </summary>
        public const string MEMO_DATASEARCH_TITLE = "標準宅地メモ価格(条件検索結果)";
        /// <summary>
        /// メモ価格データ検索用メッセージタイトル文字列
        /// </summary>
        public const string MEMO_DATASEARCH_MESSAGE_TITLE = "標準宅地メモ価格データ検索";
        /// <summary>
        /// メモ価格ヘッダ数
        /// </summary>
        public const int HEADER_COUNT = 43;
        /// <summary>
        /// 経度ヘッダ文字列
        /// </summary>
        public const string HEADER_KEIDO = "経度";
        /// <summary>
        /// 緯度ヘッダ文字列
        /// </summary>
        public const string HEADER_IDO = "緯度";
        /// <summary>
        /// メモ価格ユーザーレイヤー番号定数
        /// </summary>
        public const int MEMO_LAYER_NO = 35;

        /// <summary>
        /// 削除ファイル名
        /// </summary>
        public const string DELETE_TEXT_NAME = "削除データ.txt";
        /// <summary>
        /// メモ価格フォルダ名
        /// </summary>
        public const string MEMO_FOLDER_NAME = "HYOJN_MEMO";
        /// <summary>
        /// メモ価格データベースファイル名(DAT)
        /// </summary>
        public const string MEMO_DATABASE_DAT_FILE_NAME = "HYOJN.dat";
        /// <summary>
        /// メモ価格データベースファイル名(MDB)
        /// </summary>
        public const string MEMP_DATABASE_FILE_NAME = "HYOJN.mdb";
        /// <summary>
        /// テンポラリーフォルダ名
        /// </summary>
        public const string TEMP_FOLDER_NAME = "MapTemp";
        /// <summary>
        /// メモ価格エラーログ保存ファイル名
        /// </summary>
        public const string MEMO_IMPORT_ERROR_LOG = "MemoImportErr";
        /// <summary>
        /// メモ価格データ検索設定ファイル名
        /// </summary>
        public const string MEMO_DATASEARCH_FILE_NAME = "MemoDataSearchConfig.xml";
        /// <summary>
        /// デフォルトタブキー
        /// </summary>
        public const int DEF_TAB_CODE = -90000;
        /// <summary>
        /// メモテキスト描画オフセット
        /// </summary>
        public const int MEMO_TEXT_OFFSET = 80;
        #endregion
        #region メンバ変数
        /// <summary>
        /// メモ価格データヘッダ定義リスト
        /// </summary>
        public readonly List<CMemoHeaderDefinition> HEADER_DEFINITIONS;
        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        private static CRsnMemoCommon
            m_RsnMemoCommon = null;
        /// <summary>
        /// メモ価格フォルダパス
        /// </summary>
        private string
            m_MemoFolderPath = null;
        /// <summary>
        /// メモ価格データベース HYOJN.mdb パス
        /// </summary>
        private string
            m_MemoDatabasePath = null;
        /// <summary>
        /// メモ価格データベース テンポラリーフォルダ パス
        /// </summary>
        private string
            m_MemoMapTempPath = null;
        /// <summary>
        /// メモ価格マップコントロール
        /// </summary>
        private CMapClient
            m_MemoMapClient = null;
        /// <summary>
        /// Rsn共通クラス
        /// </summary>
        private CRsnCommon
            m_RsnCommon = null;
        /// <summary>
        /// Group object picked for the memo attribute view. When it is set, DrawObject paints its
        /// plot and text magenta, or hides every memo object if the mode is not MemoAttrView.
        /// </summary>
        private CAMObject
            m_ViewSelectAm = null;
        /// <summary>
        /// デフォルトタブ
        /// </summary>
        private readonly CCityInfo
            m_DefTabInfo = null;

        /// <summary>
        /// Backing field for ChangeColor. It starts true.
        /// </summary>
        private bool
            m_bChangeColor = true;
        /// <summary>
        /// 表示項目
        /// </summary>
        private List<CMemoHeaderDefinition> m_DispItemNames = null;

        /// <summary>
        /// Connection opened by SetDispItem(true) and closed by SetDispItem(false). DrawObject and
        /// GetDispItems query through it while labels show item values.
        /// </summary>
        private CDBAccess
            m_DBAccess = null;

        /// <summary>
        /// When true, DrawObject replaces each label's text with the joined values of the
        /// DispItemNames columns for its group.
        /// </summary>
        private bool m_ViewDispItem = false;

        #endregion
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private CRsnMemoCommon(
            CRsnCommon rsnCommon)
        {
            // The order matters. Paths must be set before CreateMemoDataFolder and
            // CopyMemoDatabase read them, the folder must exist before the mdb is copied into it,
            // and SetMemoClient needs both the mdb and the cache folder.
            m_RsnCommon = rsnCommon;

            // メモ価格ヘッダー定義を生成する
            this.HEADER_DEFINITIONS = new List<CMemoHeaderDefinition>(HEADER_COUNT);
            // メモ価格ヘッダー定義を作成する
            this.CreateHeaderDefinition();

            // メモ価格フォルダパスの作成
            this.m_MemoFolderPath = Path.Combine(CRsnCommon.GetAppCurDirPath(), MEMO_FOLDER_NAME);
            //  メモ価格データベースファイル(mdb)のフルパスの作成
            this.m_MemoDatabasePath = Path.Combine(this.m_MemoFolderPath, MEMP_DATABASE_FILE_NAME);
            //  メモ価格データベースのテンポラリフォルダのフルパスを作成
            this.m_MemoMapTempPath = Path.Combine(this.m_MemoFolderPath, TEMP_FOLDER_NAME);

            // メモ価格フォルダの作成
            this.CreateMemoDataFolder();
            //  メモ価格用のmdbファイルを取得する
            this.CopyMemoDatabase();
            // テンポラリフォルダが存在しない場合はフォルダの作成
            if (!Directory.Exists(this.m_MemoMapTempPath))
            {
                // The map client uses this folder as its CacheFolderName, and
                // CreateMemoULayerCache writes the layer cache here.
                Directory.CreateDirectory(this.m_MemoMapTempPath);
            }
            // メモ価格用のマップクライアントを作成する
            this.SetMemoClient();

            // Placeholder city entry whose code, prefecture code and city code are all
            // DEF_TAB_CODE (-90000), which keeps it apart from rows read by the city queries. It
            // has to be assigned here because the field is readonly.
            this.m_DefTabInfo = new CCityInfo(DEF_TAB_CODE, DEF_TAB_CODE, DEF_TAB_CODE
                , "データなし", "データなし");
        }
        #endregion
        #region Public プロパティ
        /// <summary>
        /// メモ価格共通クラスのインスタンス
        /// </summary>
        public static CRsnMemoCommon GetInstance(CRsnCommon rsnCommon)
        {
            // Lazy creation with no locking. The rsnCommon argument only takes effect on the first
            // call; later calls return the existing instance and ignore it.
            if (m_RsnMemoCommon == null)
            {
                m_RsnMemoCommon = new CRsnMemoCommon(rsnCommon);
            }
            return m_RsnMemoCommon;
        }

        /// <summary>
        /// メモ価格フォルダパス
        /// </summary>
        public string MemoFolderPath { get { return this.m_MemoFolderPath; } }
        /// <summary>
        /// メモ価格データベース パスを取得する
        /// </summary>
        public string MemoDatabasePath { get { return this.m_MemoDatabasePath; } }
        /// <summary>
        /// メモ価格データベース テンポラリフォルダ パスを取得する
        /// </summary>
        public string MemoTempFolderPath { get { return this.m_MemoMapTempPath; } }
        /// <summary>
        /// メモ価格マップクライアント
        /// </summary>
        public CMapClient MemoMapClient { get { return this.m_MemoMapClient; } }

        /// <summary>
        /// デフォルトタブ
        /// </summary>
        public CCityInfo DefTabPageInfo { get { return this.m_DefTabInfo; } }

        /// <summary>
        /// メモ価格を表示している時に地図検索を起動した際の色について
        /// true:マゼンダ,false:レッド
        /// </summary>
        public bool ChangeColor {
            // Only stored here. Callers read and write it.
            get { return m_bChangeColor; } set { m_bChangeColor = value; }
        }
        #endregion
        #region AMObject
        /// <summary>
        /// DrawObject reads this on every call, so setting or clearing it changes the highlighting
        /// on the next redraw.
        /// </summary>
        public CAMObject ViewSelectAm
        {
            get { return m_ViewSelectAm; }
            set { m_ViewSelectAm = value; }
        }
        /// <summary>
        /// Column names that GetSQL puts in its select list. They must be non-null and non-empty
        /// before SetDispItem(true) causes labels to be redrawn.
        /// </summary>
        public List<CMemoHeaderDefinition> DispItemNames
        {
            get { return m_DispItemNames; }
            set { m_DispItemNames = value; }
        }

        #endregion
        #region Public メソッド

        /// <summary>
        /// メモ価格用ULayerレイヤのキャッシュを作成する
        /// </summary>
        public void CreateMemoULayerCache()
        {
            // The client is disconnected first so the cache can be rebuilt from the mdb. The
            // finally block reconnects it whether the update succeeds or fails, so the layer is
            // drawn again afterwards.
            try
            {
                //  メモ価格用MAPクライアント接続を解除する
                this.ClearMemoClient();

                CMIUpdateInfo updateInfo = new CMIUpdateInfo(string.Empty);
                // Uses the shared instance's paths. Inside a method of that instance they are the
                // same values as this.m_MemoDatabasePath and this.m_MemoMapTempPath.
                updateInfo.ConnectULayer = GetConnectStr(m_RsnMemoCommon.MemoDatabasePath);
                updateInfo.CacheFolderName = m_RsnMemoCommon.MemoTempFolderPath;


                //  ユーザーレイヤーの作成
                CMapIntList
                    layerList = new CMapIntList();
                // Only the memo layer (35) is listed, so only its cache is rebuilt.
                layerList.Add(MEMO_LAYER_NO);
                updateInfo.MakeULayerCache = true;
                updateInfo.ULayerCacheList = layerList;
                // キャッシュ作成モードでの更新
                updateInfo.MapUpdate(MIUpdateMode.makeULayerCache);
            }
            catch (Exception ex)
            {
                throw ex; ;
            }
            finally
            {
                // メモ価格のデータベースをから描画を表示する
                this.SetMemoClient();
            }
        }

        /// <summary>
        /// 指定された文字の先頭、終わりから 「"」を取り除く
        /// </summary>
        /// <param name="sValue">文字列</param>
        /// <returns>「sValue」から 「"」を取り除いた文字列</returns>
        public static string TrimDoubleQuote(string sValue)
        {
            // Both checks test the original sValue while the removals work on ret. For example,
            // "\"abc\"" becomes "abc" and "abc\"" becomes "abc". A lone "\"" loses its only
            // character in the first Remove, so the second Remove gets index -1 and throws. A null
            // sValue throws at StartsWith.
            string ret = sValue;

            try
            {
                if (sValue.StartsWith("\""))
                {
                    ret = ret.Remove(0, 1);
                }
                if (sValue.EndsWith("\""))
                {
                    ret = ret.Remove(ret.Length - 1, 1);
                }

                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 指定された文字の先頭、終わりに 「"」を追加する
        /// </summary>
        /// <param name="sValue">文字列</param>
        /// <returns>「sValue」の先頭、終わりに 「"」を加えた文字列</returns>
        public static string AddDoubleQuote(string sValue)
        {
            // Quotes are only wrapped around the value; quotes inside are left as they are, so a"b
            // becomes "a"b". Concatenating null gives an empty pair of quotes.
            string ret = sValue;

            try
            {
                ret = "\"" + ret + "\"";

                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// メモ価格用MAPクライアント接続を解除
        /// </summary>
        public void ClearMemoClient()
        {
            // The field is never reset to null, so later calls rely on IsConnect. A call on a
            // client that is already disconnected returns here and does nothing.
            try
            {
                //  すでに接続されている場合は解放
                if (this.m_MemoMapClient == null || !this.m_MemoMapClient.IsConnect)
                {
                    return;
                }

                // 解除する
                this.m_RsnCommon.MapCtrl1.ClearULayerDrawAMObject(
                    this.MemoMapClient.MapClientID, MEMO_LAYER_NO);

                // マップビューの削除
                this.m_MemoMapClient.DeleteMapView(this.m_RsnCommon.MapCtrl1);

                // 切断
                this.m_MemoMapClient.Disconnect();
                this.m_MemoMapClient.UnInitialize();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// メモ価格用MAPクライアント接続を設定
        /// </summary>
        public void SetMemoClient()
        {
            // Any existing connection is torn down first, so this method also serves as a
            // reconnect after the cache rebuild.
            try
            {
                //  すでに存在しているのならば解除
                this.ClearMemoClient();

                //  新規の接続を行う
                m_MemoMapClient = new CMapClient();
                // An empty ConnectMap means the client carries only the user layer read from the
                // memo mdb, not base map data.
                m_MemoMapClient.ConnectMap = "";
                m_MemoMapClient.ConnectULayer = GetConnectStr
                    (this.m_MemoDatabasePath);
                m_MemoMapClient.CacheFolderName = this.m_MemoMapTempPath;
                m_MemoMapClient.Connect();
                m_MemoMapClient.SetMapView(this.m_RsnCommon.MapCtrl1);

                //  描画指定を行う
                this.m_RsnCommon.MapCtrl1.SetULayerDrawAMObject(
                    this.MemoMapClient.MapClientID, MEMO_LAYER_NO, this);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// グループオブジェクトからプロットオブジェクトとテキストオブジェクトを取得します。
        /// </summary>
        /// <param name="amGroup"> グループオブジェクト</param>
        /// <param name="amPlot"> プロットオブジェクト</param>
        /// <param name="amText"> テキストオブジェクト</param>
        public void GetPlotTextULayer(
            CAMObject amGroup,
            out CAMObject amPlot,
            out CAMObject amText)
        {
            // The outputs are cleared first, so every early return leaves both null, and callers
            // check for that.
            amPlot = null;
            amText = null;

            try
            {
                if (amGroup == null ||
                    amGroup.Type != FigureType.Group ||
                    amGroup.ULayerObject == null)
                {
                    return;
                }

                // Any ULayerObject that is not a CUGroup gives null here, and the foreach then
                // throws.
                CUGroup gL = amGroup.ULayerObject as CUGroup;
                // If a group holds several plots or texts, the last one of each type wins.
                foreach (CAMObject AM in gL.ULayerObjects)
                {
                    if (AM.Type == FigureType.ULayerPlot)
                    {
                        amPlot = AM;
                    }
                    else if (AM.Type == FigureType.ULayerText)
                    {
                        amText = AM;
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// メモ価格のユーザーレイヤーを表示設定する
        /// </summary>
        /// <param name="bShow">ユーザーレイヤーの表示フラグ</param>
        public void ShowMemoULayer(bool bShow)
        {
            // Does nothing while the memo client is missing or disconnected, for example during
            // CreateMemoULayerCache.
            try
            {
                /// クリアされている場合は処理を行わず抜ける
                if (this.m_MemoMapClient == null || !this.m_MemoMapClient.IsConnect)
                {
                    return;
                }
                
                // ユーザーレイヤーの表示
                this.m_RsnCommon.MapCtrl1.SetDrawULayer(
                    this.m_MemoMapClient.MapClientID,
                    MEMO_LAYER_NO, bShow);
                // 再描画
                this.m_RsnCommon.MapCtrl1.InvalidateCtrl();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// メモ価格の表示するマーク(プロット、テキストでグループ化)を生成して、
        /// オブジェクトをデータベースに保存する
        /// グループを生成した後、メインマップの地図に表示させる。
        /// </summary>
        /// <param name="vt">座標</param>
        /// <param name="mapObj">メインのMapCtrlオブジェクト</param>
        /// <param name="hyojunCode">表示テキストに表示させる文字列</param>
        public void CreateMemoULayer(IVertex vt, MapCtrl mapObj, string hyojunCode)
        {
            // These defaults are what the finally block writes back if an exception happens before
            // the current values are read.
            int
                currentMapClient = 0;
            GroupEditMode
                currentEditMode = GroupEditMode.UnConvert;
            bool
                currentToULayDatabase = true;
            try
            {

                // Drawing is suspended, the default map client is switched to the memo client,
                // group conversion is turned off and the database flag forced on (printing,
                // colouring and figure input leave it off), so the new items go into the memo
                // layer and its database. The finally block restores all four, even on failure.
                mapObj.NotInvalidate = true; //　画面描画を行わないように設定する

                 //  メモ価格用レイヤーにデータを設定し直すため、カレントのマップクライアントをメモ用に変更する
                currentMapClient = mapObj.DefaultMapClientID;
                currentEditMode = mapObj.UGroupEditMode;
                currentToULayDatabase = mapObj.ToULayDatabase;
                mapObj.UGroupEditMode = GroupEditMode.UnConvert;
                mapObj.ToULayDatabase = true;
                mapObj.DefaultMapClientID = m_RsnMemoCommon.MemoMapClient.MapClientID;
                // プロットを生成する
                //  題目のテキストを生成する
                CAMObjects
                    amCol = new CAMObjects();
                CAMObject
                    amPlot = CreatePlot(vt);
                amCol.Add(amPlot);
                CAMObject
                    amText = CreateText(vt, hyojunCode);
                amCol.Add(amText);

                // AddItem, the two AddSelectItem calls and CreateGroup run in this order so that
                // the new group contains exactly the new plot and text.
                m_RsnCommon.MapCtrl1.AddItem(amCol);

                m_RsnCommon.MapCtrl1.AddSelectItem(amPlot);
                m_RsnCommon.MapCtrl1.AddSelectItem(amText);
                m_RsnCommon.MapCtrl1.CreateGroup();
                // Shifts the text left by half its width so it is centred horizontally on the
                // point. For example, with Rect.Right = 150 and a centre X of 100, X is reduced by
                // 50.
                amText.X = amText.X -
                    (amText.Rect.Right - amText.Rect.GetCenter().X);

                // Writes the shifted position back. The offset can only be worked out after the
                // text exists and has a Rect.
                m_RsnCommon.MapCtrl1.UpdateItem(amText, true);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // メモ価格用レイヤーにデータを設定した後、元のマップクライアントに戻す
                mapObj.DefaultMapClientID = currentMapClient;
                mapObj.UGroupEditMode = currentEditMode;
                mapObj.ToULayDatabase = currentToULayDatabase;
                mapObj.NotInvalidate = false; //　画面描画を行うように設定する
            }
        }

        /// <summary>
        /// メモ価格の表示するマーク(プロット、テキストのグループ)を
        /// 指定された座標に移動し、データベースに保存する
        /// </summary>
        /// <param name="vt">座標</param>
        /// <param name="mapObj">メインのMapCtrlオブジェクト</param>
        /// <param name="groupLinkCode">変更するLinkCode</param>
        public void UpdateMemoULayer(IVertex vt, MapCtrl mapObj, string groupLinkCode)
        {
            // Unlike CreateMemoULayer, this method does not change ToULayDatabase, so saving
            // follows the control's current setting.
            int
                currentMapClient = 0;
            GroupEditMode
                currentEditMode = GroupEditMode.UnConvert;
            CAMObjects
                amColReturn = new CAMObjects();
            CAMObject
                amGroup = new CAMObject();
            CAMObject
                amText = null,
                amPlot = null;

            try
            {

                mapObj.NotInvalidate = true; //　画面描画を行わないように設定する

                //  データをGroup35_ELから取得し、セットする
                if (string.IsNullOrEmpty(groupLinkCode))
                {
                    // An empty link code throws before the current settings are read, so the
                    // finally block writes client ID 0 and GroupEditMode.UnConvert back to mapObj.
                    throw new Exception();
                }

                //  メモ価格用レイヤーにデータを設定し直すため、カレントのマップクライアントをメモ用に変更する
                currentMapClient = mapObj.DefaultMapClientID;
                currentEditMode = mapObj.UGroupEditMode;
                mapObj.UGroupEditMode = GroupEditMode.UnConvert;
                mapObj.DefaultMapClientID = m_RsnMemoCommon.MemoMapClient.MapClientID;

                // Query template: GetItem returns the items that match a group with this link
                // code.
                amGroup.Type = FigureType.Group;
                amGroup.LinkCode = groupLinkCode;
                amColReturn = mapObj.GetItem(amGroup);
                // GetPlotTextULayer clears its outputs on each call, so only the last returned
                // item decides amPlot and amText. If that item is not a complete group, both end
                // up null and the next check throws.
                foreach (CAMObject amObj in amColReturn)
                {
                    m_RsnMemoCommon.GetPlotTextULayer(amObj,
                        out amPlot, out amText);
                }

                if (amText == null || amPlot == null)
                {
                    throw new Exception();
                }

                // プロットを移動する
                amPlot.X = vt.X;
                amPlot.Y = vt.Y;

                // 題目のテキストを移動する
                amText.X = vt.X;
                // The text is placed 30 units off the point in Y, then centred horizontally the
                // same way as in CreateMemoULayer.
                amText.Y = vt.Y - 30;

                amText.X = amText.X -
                    (amText.Rect.Right - amText.Rect.GetCenter().X);

                // The second returned item is taken as the group, so GetItem must have returned at
                // least two items.
                amGroup = amColReturn[1];

                // The result collection is reused so the moved plot and text are saved in one
                // UpdateItem call.
                amColReturn.Clear();
                amColReturn.Add(amPlot);
                amColReturn.Add(amText);
                mapObj.UpdateItem(amColReturn);

                // グループの構成を更新する
                CUGroup
                    gl = amGroup.ULayerObject as CUGroup;

                // Rebuilds the group's member list with the moved objects and saves the group, so
                // the stored group matches its members' new positions.
                gl.ULayerObjects.Clear();
                gl.ULayerObjects.Add(amPlot);
                gl.ULayerObjects.Add(amText);
                amGroup.ULayerObject = gl;
                mapObj.UpdateItem(amGroup, true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // メモ価格用レイヤーにデータを設定した後、元のマップクライアントに戻す
                mapObj.DefaultMapClientID = currentMapClient;
                mapObj.UGroupEditMode = currentEditMode;
                mapObj.NotInvalidate = false; //　画面描画を行うように設定する

            }
        }

        /// <summary>
        /// メモ価格フォルダの存在チェック
        /// </summary>
        /// <returns>
        /// true:あり
        /// false:なし
        /// </returns>
        public bool IsMemoDataFolder()
        {
            try
            {
                // Only checks that the folder exists. Its contents are not checked.
                return Directory.Exists(m_MemoFolderPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// メモ価格フォルダが存在しない場合は作成する
        /// </summary>
        public void CreateMemoDataFolder()
        {
            try
            {
                if (!this.IsMemoDataFolder())
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(this.m_MemoFolderPath);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// メモ価格用のデータベース取得
        /// </summary>
        public void CopyMemoDatabase()
        {
            try
            {
                string
                    path = Path.Combine(CRsnCommon.GetAppCurDirPath(),
                                        MEMO_DATABASE_DAT_FILE_NAME);

                // An existing mdb is never overwritten, so imported memo data survives restarts.
                // Only the first run copies the HYOJN.dat template from the application folder.
                if (File.Exists(m_MemoDatabasePath))
                {
                    return;
                }

                // If the template is missing from the application folder, File.Copy throws and the
                // constructor fails with it.
                File.Copy(path, m_MemoDatabasePath);
                return;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 取込エラーログファイルパス(フルパス)を返します
        /// </summary>
        /// <returns>取込エラーログファイルパス</returns>
        public string GetMemoImportErrorLogFilePath()
        {
            // The log goes in the shared error-log folder, with a name that changes daily (see
            // GetMemoImportErrorLogFileName).
            return Path.Combine(CRsnCommon.GetErrLogPath(),
                GetMemoImportErrorLogFileName());
        }
        public string GetMemoDataSearchSettingFilePath()
        {
            // The search settings file sits inside the memo folder, next to HYOJN.mdb.
            return Path.Combine(this.m_MemoFolderPath,
                MEMO_DATASEARCH_FILE_NAME);
        }
        /// <summary>
        /// HYOJN.mdbから都道府県コードと市区町村コードの情報取得を行う
        /// </summary>
        public List<CCityInfo> GetHyojnMDBCityInfo()
        {
            CDBAccess
                DBAccess = new CDBAccess();

            List<CCityInfo>
                ret = new List<CCityInfo>();

            try
            {
                // Connects with the plain mdb path, whereas GetNewAttMdbCityInfo passes a
                // connection string from CRsnCommon.
                if (!DBAccess.DBConnect(m_MemoDatabasePath))
                {
                    throw new Exception("HYOJN.mdbへのアクセスに失敗しました。");
                }

                // Rows come back ordered by Code. A DBNull in any of the three code columns makes
                // Convert.ToInt32 throw.
                using (DataTable dt = DBAccess.GetDataTable(
                        "Select * From IMPORT_CITY Order By Code Asc;"))
                {
                    CCityInfo
                        cityInfo = null;
                    foreach (DataRow row in dt.Rows)
                    {
                        cityInfo = new CCityInfo(
                            Convert.ToInt32(row["Code"]),
                            Convert.ToInt32(row["PrefCode"]),
                            Convert.ToInt32(row["CityCode"]),
                            row["PrefName"].ToString(),
                            row["CityName"].ToString());
                        ret.Add(cityInfo);
                    }

                    return ret;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The finally block closes and disposes the access object on success and on
                // failure alike.
                DBAccess.DBClose();
                DBAccess.Dispose();
                DBAccess = null;
            }
        }
        /// <summary>
        /// RSNK.MDB内のmapviewにある対象管内の都道府県コードと市区町村コードの情報取得を行う
        /// </summary>
        public List<CCityInfo> GetNewAttMdbCityInfo()
        {
            try
            {
                int identity = 0;
                // The identity found by the ref overload is not returned to the caller.
                return this.GetNewAttMdbCityInfo(ref identity);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// RSNK.MDB内のmapviewにある対象管内の都道府県コードと市区町村コードの情報取得を行う
        /// </summary>
        public List<CCityInfo> GetNewAttMdbCityInfo(ref int identity)
        {
            CDBAccess
                DBAccess = new CDBAccess();

            List<CCityInfo>
                ret = new List<CCityInfo>();
            try
            {
                if (!DBAccess.DBConnect(CRsnCommon.GetRsnConStr()))
                {
                    throw new Exception("RSNK.mdbへのアクセスに失敗しました。");
                }

                // Takes the highest Identity in AttMdb. If AttMdb has no rows, Max yields DBNull
                // and Convert.ToInt32 throws. The ref value is set before the second query runs,
                // so the caller keeps it even if that query fails.
                identity = Convert.ToInt32(DBAccess.GetDataTable(
                    "Select Max( Identity ) From AttMdb;").Rows[0][0]);

                string
                    selectSql = "";
                // The table name is built from the identity. For example, identity 3 gives
                // MAP_VIEW3.
                selectSql = "MAP_VIEW"
                             + identity;

                // Sorted by prefecture code, then city code, unlike the Code order used for
                // HYOJN.mdb.
                using (DataTable dt = DBAccess.GetDataTable(
                        "Select CODE, 都道府県コード, 市区町村コード, 都道府県名, 市区町村名 From " + selectSql + " Order By 都道府県コード, 市区町村コード Asc;"))
                {
                    CCityInfo
                        cityInfo = null;
                    foreach (DataRow row in dt.Rows)
                    {
                        cityInfo = new CCityInfo(
                            Convert.ToInt32(row["CODE"]),
                            Convert.ToInt32(row["都道府県コード"]),
                            Convert.ToInt32(row["市区町村コード"]),
                            row["都道府県名"].ToString(),
                            row["市区町村名"].ToString());
                        ret.Add(cityInfo);
                    }

                    return ret;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                DBAccess.DBClose();
                DBAccess.Dispose();
                DBAccess = null;
            }
        }

        /// <summary>
        /// データベース接続文字列の取得処理
        /// </summary>
        /// <param name="mdbPath">データベースファイルへのパス</param>
        /// <returns>データベース接続文字列</returns>
        public static string GetConnectStr(string mdbPath)
        {
            // Jet OLE DB 4.0 connection string. SetMemoClient and CreateMemoULayerCache use it for
            // the user-layer connection.
            return "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=" + mdbPath;
        }
        /// <summary>
        /// メモ価格の主キーを更新する
        /// </summary>
        /// <param name="oldLinkCode">更新前のLinkCode</param>
        /// <param name="newLinkCode">更新後のLinkCode</param>
        /// <param name="hyojunCode">標準宅地コード</param>
        /// <returns>
        ///  処理終了状態
        ///  true     正常に処理が終了したとき
        ///  false    処理が異常終了したとき
        /// </returns>
        public bool UpdateMemoRecord(
            int? oldLinkCode,
            int newLinkCode,
            string hyojunCode)
        {
            bool
                ret = false;
            try
            {
                using (CDBAccess
                    DBAccess = new CDBAccess())
                {
                    // A null old code becomes "Is Null" because "= Null" matches no row in SQL.
                    // For example, 12 gives "= 12".
                    string
                        strOldLink = (oldLinkCode == null ?
                        "Is Null" :
                        "= " + oldLinkCode.ToString());
                    string
                        strSQL = "Update HYOJN_MEMO " +
                                    "Set LinkCode = " +
                                    newLinkCode +
                                    " Where 標準宅地番号 = " +
                                    "'" + (hyojunCode ?? string.Empty).Replace("'", "''") + "'" +
                                    " And LinkCode " + strOldLink + ";";
                    // The result of DBConnect is not checked. A failed connection shows up as an
                    // exception from ExecuteNonQuery.
                    DBAccess.DBConnect(m_RsnMemoCommon.MemoDatabasePath);
                    // Returns true only when at least one row matched both the number and the old
                    // link code.
                    ret = DBAccess.ExecuteNonQuery(strSQL) > 0;
                }

                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //  地図値札の表示・非表示の設定用メソッド
        public void SetDispItem(bool bVisible)
        {
            try
            {
                // Turning the mode off clears the flag and releases the connection without a
                // redraw, so labels keep their substituted text until the map is next drawn.
                if (!bVisible)
                {
                    this.m_ViewDispItem = false;
                    if (this.m_DBAccess != null)
                    {
                        this.m_DBAccess.DBClose();
                        this.m_DBAccess.Dispose();
                        this.m_DBAccess = null;
                    }

                    return;
                }

                // The access object is reused on repeated true calls, and DBConnect is called
                // again each time.
                if (this.m_DBAccess == null)
                {
                    this.m_DBAccess = new CDBAccess();
                }

                this.m_DBAccess.DBConnect(m_RsnMemoCommon.MemoDatabasePath);

                this.m_ViewDispItem = true;

                // Forces a redraw so DrawObject runs again and fills in the item values.
                this.m_RsnCommon.MapCtrl1.InvalidateCtrl();

                return;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region メモ価格 非Publicメソッド

        /// <summary>
        /// 値札用の主キーで最新の情報を取得し返します
        /// </summary>
        /// <param name="linkCode">主キー</param>
        /// <returns>最新の情報を取得し返す文字列</returns>
        private string GetDispItems(int linkCode)
        {
            string
                texts = "";
            try
            {
                // Needs the connection from SetDispItem(true). If m_DBAccess is null, this line
                // throws a NullReferenceException instead.
                if (!this.m_DBAccess.IsDBOpen)
                {
                    throw new Exception();
                }

                using (DataTable dt =
                    m_DBAccess.GetDataTable(this.GetSQL(linkCode)))
                {
                    // Only the first row is used. For example, values 12000, 1.5 and "A" give
                    // "12000/1.5/A". With no rows the result stays empty, and DrawObject then
                    // skips the text.
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0;
                            i < dt.Rows[0].ItemArray.Length; i++)
                        {
                            if (i == dt.Rows[0].ItemArray.Length - 1)
                            {
                                texts +=
                                    dt.Rows[0].ItemArray[i].ToString();
                            }
                            else
                            {
                                texts +=
                                    dt.Rows[0].ItemArray[i].ToString() + "/";
                            }
                        }
                    }
                }
                return texts;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// SQL文を文字列で返します
        /// </summary>
        /// <param name="linkCode">主キー</param>
        /// <returns>SQL文</returns>
        private string GetSQL(int linkCode)
        {
            StringBuilder
                sb = new StringBuilder();
            try
            {
                sb.Append("Select ");
                // Column names are inserted as they are, without brackets or escaping.
                m_DispItemNames.ForEach(delegate(CMemoHeaderDefinition header)
                {
                    sb.Append(" " + header.HeaderName + ", ");
                });

                // Removes the last comma and keeps the trailing space. For names A and B the list
                // reads "Select  A,  B " before " From ..." is added. An empty list has no comma
                // to remove, so at least one name is required.
                sb.Remove(sb.Length - 2, 1);
                sb.Append(" From HYOJN_MEMO Where LinkCode = ");
                sb.Append(linkCode);
                sb.Append(";");
                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// テキストを生成し、CAMObject構造体で返す
        /// </summary>
        /// <param name="vt">テキストを生成する座標</param>
        /// <param name="text"> 標準宅地番号</param>
        /// <returns> 生成したテキストのCAMObject構造体</returns>
        private CAMObject CreateText(
            IVertex vt,
            string text)
        {
            CAMObject
                amText = new CAMObject();
            CUText
                uText = new CUText();

            CFontStyle
                font = this.m_RsnCommon.EnvInfo.HjnFont;

            // Tagging the object with layer 35 is what lets DrawObject accept it. Objects on other
            // layers are rejected there.
            uText.LayerNo = MEMO_LAYER_NO;
            uText.Text = text;
            uText.Size = 30;
            uText.BackColor = Color.Transparent;
            // At draw time DrawObject overwrites ForeColor and FontName from EnvInfo.HjnFont, so
            // the black set here lasts only until the first draw.
            uText.ForeColor = Color.Black;
            uText.X = vt.X;
            // The text is placed MEMO_TEXT_OFFSET (80) units off the point in Y. CreateMemoULayer
            // then centres it horizontally.
            uText.Y = vt.Y - MEMO_TEXT_OFFSET;

            // GetPlotTextULayer tells the group's members apart by this type.
            amText.Type = FigureType.ULayerText;
            amText.ULayerObject = uText;

            return amText;
        }
        /// <summary>
        /// プロットを生成し、CAMObject構造体で返す
        /// </summary>
        /// <param name="vt">プロットを生成する座標</param>
        /// <returns> 生成したプロットのCAMObject構造体</returns>
        private CAMObject CreatePlot(IVertex vt)
        {
            CAMObject
                amPlot = new CAMObject();
            CUPlot
                uPlot = new CUPlot();

            uPlot.LayerNo = MEMO_LAYER_NO;
            uPlot.X = vt.X;
            uPlot.Y = vt.Y;
            // A red size-10 mark on the exact coordinate. DrawObject shows it only at scales up to
            // 10000.
            uPlot.Size = 10;
            uPlot.Color = Color.Red;

            amPlot.Type = FigureType.ULayerPlot;
            amPlot.ULayerObject = uPlot;

            return amPlot;
        }
        /// <summary>
        /// メモのデータ取込エラーログ保存ファイル名を
        /// 作成する
        /// </summary>
        /// <returns>メモ取込エラーログファイル名</returns>
        private string GetMemoImportErrorLogFileName()
        {
            // The "D" format is the current culture's long date pattern, so there is one log name
            // per day and its exact form depends on the culture.
            return
                MEMO_IMPORT_ERROR_LOG +
                string.Format("{0:D}", DateTime.Today) + ".log";
        }

        /// <summary>
        /// メモ価格ヘッダー定義を作成する
        /// </summary>
        private void CreateHeaderDefinition()
        {
            // メモ価格データヘッダー定義に項目を追加する
            this.HEADER_DEFINITIONS.Add(
                new CMemoHeaderDefinition(1
                , "市区町村コード", HeaderDataType.Text, 5));
            // Each entry is numbered 1 to 43 to match HEADER_COUNT. Text columns pass a maximum
            // length as their last argument.
            this.HEADER_DEFINITIONS.Add(
                new CMemoHeaderDefinition(2
                , "整理番号", HeaderDataType.Text, 20));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(3
              , "標準宅地番号", HeaderDataType.Text, 20));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(4
              , "所在及び地番", HeaderDataType.Text, 90));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(5
              , "課税用途区分", HeaderDataType.Text, 20));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(6
              , "課税用途区分コード", HeaderDataType.Short));
            // Numeric columns use the overload that takes a unit string before the data type, and
            // no length.
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(7
              , "メモ標準価格　Ａ", "(円/㎡)", HeaderDataType.Integer));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(8
              , "前回標準価格　Ｂ", "(円/㎡)", HeaderDataType.Integer));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(9
              , "メモ鑑定評価価格　Ｃ", "(円/㎡)", HeaderDataType.Integer));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(10
              , "前回鑑定評価価格　Ｄ", "(円/㎡)", HeaderDataType.Integer));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(11
              , "標準価格比　Ａ／Ｂ", "(%)", HeaderDataType.Float));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(12
              , "鑑定評価価格比　Ｃ／Ｄ", "(%)", HeaderDataType.Float));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(13
              , "道路の幅員", "(m)", HeaderDataType.Float));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(14
              , "道路の舗装の状態", HeaderDataType.Text, 30));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(15
              , "道路の種類", HeaderDataType.Text, 30));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(16
              , "道路の系統・連続性", HeaderDataType.Text, 30));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(17
              , "最寄駅・距離", "(m)", HeaderDataType.Integer));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(18
              , "最寄バス停・距離", "(m)", HeaderDataType.Integer));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(19
              , "上水道", HeaderDataType.Text, 20));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(20
              , "下水道", HeaderDataType.Text, 30));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(21
              , "都市ガス", HeaderDataType.Text, 20));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(22
              , "区域区分", HeaderDataType.Text, 20));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(23
              , "用途地域", HeaderDataType.Text, 30));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(24
              , "指定建ぺい率", "(%)", HeaderDataType.Integer));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(25
              , "指定容積率", "(%)", HeaderDataType.Integer));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(26
              , "標準的画地・規模", "(㎡)", HeaderDataType.Float));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(27
              , "標準的画地・形状", HeaderDataType.Text, 20));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(28
              , "標準的画地・間口", "(m)", HeaderDataType.Float));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(29
              , "標準的画地・奥行", "(m)", HeaderDataType.Float));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(30
              , "標準的画地・高低差", HeaderDataType.Text, 10));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(31
              , "標準的画地・接面関係", HeaderDataType.Text, 10));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(32
              , "標準的画地・標準的使用", HeaderDataType.Text, 30));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(33
              , "鑑定地・規模", "(㎡)", HeaderDataType.Float));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(34
              , "鑑定地・形状", HeaderDataType.Text, 20));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(35
              , "鑑定地・間口", "(m)", HeaderDataType.Float));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(36
              , "鑑定地・奥行", "(m)", HeaderDataType.Float));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(37
              , "鑑定地・高低差", HeaderDataType.Text, 10));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(38
              , "鑑定地・接面関係", HeaderDataType.Text, 10));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(39
              , "利用の現況", HeaderDataType.Text, 30));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(40
              , "最有効使用", HeaderDataType.Text, 30));
            // Columns with neither a unit nor a length use the three-argument overload.
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(41
              , "基準・標準宅地区分", HeaderDataType.Integer));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(42
              , "選定区分", HeaderDataType.Integer));
            this.HEADER_DEFINITIONS.Add(
              new CMemoHeaderDefinition(43
              , "旧標準宅地番号", HeaderDataType.Text, 20));
        }
        #endregion
        #region IDrawAMObject メンバ

        /// <summary>
        /// 描画するAMObjectを指示する。
        /// 戻り値：true描画する。false　描画しない。
        /// </summary>
        /// <param name="am">描画の可否を問い合わせるAMObject</param>
        /// <returns>true描画する。false　描画しない。</returns>
        public bool DrawObject(CAMObject am)
        {
            try
            {
                // Only objects of layer 35 are accepted. Everything else returns false, meaning
                // "do not draw".
                if (am.ULayerObject == null ||
                   am.ULayerObject.LayerNo != MEMO_LAYER_NO)
                {
                    return false;
                }
                // While the map scrolls, labels are hidden but plots continue through the checks.
                // The labels return on the next draw after scrolling stops.
                if (this.m_RsnCommon.MapCtrl1.bScroll &&
                    am.Type == FigureType.ULayerText)
                {
                    am.Visible = false;
                    return true;
                }

                if (am.Type == FigureType.ULayerText)
                {
                    // Labels show only at scales up to 2500, and plots (below) up to 10000, so
                    // between those two scales only the marks appear.
                    am.Visible = this.m_RsnCommon.MapCtrl1.MapScale <= 2500 ? true : false;
                    // The zoom text size comes from the environment font. For example, FontSize 12
                    // gives 12 × 1000 / 30 = 400.
                    this.m_RsnCommon.MapCtrl1.SetZoomLayerText(
                        m_RsnMemoCommon.MemoMapClient.MapClientID,
                        MapNoMode.mapNoNumVisible, MEMO_LAYER_NO,
                        this.m_RsnCommon.EnvInfo.HjnFont.FontSize * 1000.0 / 30.0);


                    CUText
                        uText = am.ULayerObject as CUText;

                    uText.FontName = this.m_RsnCommon.EnvInfo.HjnFont.FontName;
                    uText.ForeColor = this.m_RsnCommon.EnvInfo.HjnFont.ForeColor;
                }

                if (am.Type == FigureType.ULayerPlot)
                {

                    am.Visible = this.m_RsnCommon.MapCtrl1.MapScale <= 10000 ? true : false;
                }

                // Item mode depends on m_DBAccess being open, which SetDispItem(true) guarantees.
                // Text is replaced even when the scale check above has made the label invisible.
                if (m_ViewDispItem && am.Type == FigureType.ULayerText)
                {
                    string
                        texts = "";
                    int
                        grpID = 0;
                    UFigureType
                        type = default(UFigureType);
                    int
                        seqno = 0;
                    int
                        linkCodeGroup = 0;

                    // SepLinkCode splits the text's link code. Its seqno is matched to
                    // Text35.LinkCode to find the owning group in Group35_EL (TYPE = 5).
                    CULayCommon.SepLinkCode(
                        am.LinkCode,
                        ref grpID,
                        ref type,
                        ref seqno);

                    //  グループLINKCODEを調べる
                    string
                        sqlDispGroup = "Select Group35_EL.LinkCode From Group35_EL, Text35"
                                + " Where Group35_EL.CODE = Text35.LinkCode"
                                + " And Group35_EL.TYPE = 5 And Text35.LinkCode = "
                                + seqno
                                + ";";
                    using (DataTable dt =
                        this.m_DBAccess.GetDataTable(sqlDispGroup))
                    {
                        // Only the first matching row is used.
                        foreach (DataRow dr in dt.Rows)
                        {
                            linkCodeGroup = Convert.ToInt32(dr[0]);
                            break;
                        }
                    }

                    // A text with no owning group is not drawn in item mode.
                    if (linkCodeGroup == 0)
                    {
                        return false;
                    }

                    texts = this.GetDispItems(linkCodeGroup);
                    if (string.IsNullOrEmpty(texts))
                    {
                        return false;
                    }

                    CUText
                        amTxt = am.ULayerObject as CUText;
                    // The substituted text is changed in memory for drawing only. Nothing here
                    // writes it back to the database.
                    amTxt.Text = texts;
                }

                if (this.m_ViewSelectAm != null && this.m_ViewSelectAm.ULayerObject != null)
                {
                    // While a selection is held, every memo object is hidden in any mode other
                    // than MemoAttrView.
                    if (m_RsnCommon.Mode != OpMode.MemoAttrView)
                    {
                        return false;
                    }

                    //  メモ価格属性ダイアログを接続している場合
                    CAMObject
                        amGroup = m_ViewSelectAm;
                    CAMObject
                        amPlot = null,
                        amText = null;
                    // ViewSelectAm must be a group holding both a plot and a text. Otherwise
                    // amPlot or amText stays null and the comparison below throws.
                    GetPlotTextULayer(amGroup, out amPlot, out amText);

                    // Matches by link code, so only the selected group's own plot and text are
                    // highlighted. All other memo objects are still drawn with their normal
                    // colour.
                    if (am.LinkCode == amPlot.LinkCode)
                    {
                        am.FillColor = Color.Magenta;
                    }

                    if (am.LinkCode == amText.LinkCode)
                    {
                        am.FillColor = Color.Magenta;
                    }

                    return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
