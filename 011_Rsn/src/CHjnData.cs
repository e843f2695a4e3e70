using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;

using System.Windows.Forms;

using ActiveMap.Map.MapObject;
using Rsn.UIForm;

namespace Rsn
{
    /// <summary>
    /// 標準値情報を格納するデータクラスです。
    /// </summary>
    public class CHjnData : CCommonData
    {
        #region メンバー変数
        /// <summary>
        /// Source of RsnCommon, which supplies the map control, the main form, the edit city code
        /// and editing end; set once in the constructor.
        /// </summary>
        private CEditFigure m_EditFigure;
        /// <summary>
        /// Attribute form that is open now, or null when none is open; created by ResultData,
        /// AddData or DebugShow and set back to null by m_frmAttHjn_Closed.
        /// </summary>
        private frmAttHjn m_frmAttHjn;
        private MapCtrl m_MapCtrl1;
        /// <summary>
        /// Current form mode; ResultData may lower it to View for a single call without changing
        /// this field.
        /// </summary>
        private FormMode m_Mode;
        private CAMObject m_am;
        /// <summary>
        /// Table that every query here targets, except SetRijNull, which asks RsnCommon for the
        /// table name.
        /// </summary>
        private string m_TblName;
        /// <summary>
        /// History rows for the past-list form; MakeHjnDataList rebuilds it and ResultData hands it
        /// to frmRsnPastList.
        /// </summary>
        private DataTable m_ListDispTbl;
        /// <summary>
        /// Past-list form that is open now, or null; m_frmPastList_Closed and ResultData set it
        /// back to null.
        /// </summary>
        private frmRsnPastList m_frmPastList;
        private CRsnCommon m_RsnCommon;
        private JitenTable m_dtJiten;  // 時点修正率(Kikan1,2,3)を調査するためのロケールデータ
        private CHjnDataCombin m_CombinData; //結合評価システムデータ （新規データが保持されていれば新データ、たければ旧データ）
        #endregion

        #region メンバー
        /// <summary>
        /// CEDitFigureオブジェクトを取得します。読み出しのみです。
        /// </summary>
        public CEditFigure EditFigure
        {
            get { return m_EditFigure; }
        }

        /// <summary>
        /// CHjnDataCombinオブジェクトを取得します。読み出しのみです。
        /// </summary>
        public CHjnDataCombin CombinData
        {
            get { return m_CombinData; }
        }

        /// <summary>
        /// 結合地価評価システムの宅地標準値の入力形式が不十分のデータ（旧データ）でした。
        /// </summary>
        public bool IsOldCombin
        {
            // Delegates to m_CombinData, which is filled only when a read runs while
            // CRsnCommon.CombinRsnFlg is set.
            get { return m_CombinData.IsOldData; }
        }

        /// <summary>
        /// 宅地標準値の整理番号を取得または設定します。
        /// </summary>
        public string HyojnTakuNo
        {
            get { return m_HyojnTakuNo; }
            set { m_HyojnTakuNo = value; }
        }

        /// <summary>
        /// 基準宅地のフラグを取得または設定します。
        /// </summary>
        /// <remarks>
        /// 基準宅地の場合は "1"をセットします。
        /// </remarks>
        public string KijnTakuFlg
        {
            get { return m_KijnTakuFlg; }
            set { m_KijnTakuFlg = value; }
        }

        /// <summary>
        /// 宅地の住所を取得または設定します。
        /// </summary>
        public string Jyuusyo
        {
            get { return m_Jyuusyo; }
            set { m_Jyuusyo = value; }
        }

        /// <summary>
        /// 地区区分を取得または設定します。
        /// </summary>
        public string Tikukubun
        {
            get { return m_Tikukubun; }
            set { m_Tikukubun = value; }
        }
        /// <summary>
        /// 宅地価格を取得または設定します。
        /// </summary>
        public string Price
        {
            get { return m_Price; }
            set { m_Price = value; }
        }
        /// <summary>
        /// 時点修正率FLG の値を取得または設定します。
        /// </summary>
        public string JitenFlg
        {
            get { return m_JitenFlg; }
            set { m_JitenFlg = value; }
        }
        /// <summary>
        /// 時点修正率1 の値を取得または設定します。
        /// </summary>
        public string Jiten1
        {
            get { return m_Jiten1; }
            set { m_Jiten1 = value; }
        }
        /// <summary>
        /// 時点修正率2 の値を取得または設定します。
        /// </summary>
        public string Jiten2
        {
            get { return m_Jiten2; }
            set { m_Jiten2 = value; }
        }
        /// <summary>
        /// 時点修正率3 の値を取得または設定します。
        /// </summary>
        public string Jiten3
        {
            get { return m_Jiten3; }
            set { m_Jiten3 = value; }
        }
        /// <summary>
        /// 状況類似番号の値を取得または設定します。
        /// </summary>
        public string RuijiNo
        {
            get { return m_RuijiNo; }
            set { m_RuijiNo = value; }
        }
        /// <summary>
        /// 時点修正１価格の値を取得または設定します。
        /// </summary>
        public string JitenPrice1
        {
            get { return m_JitenPrice1; }
            set { m_JitenPrice1 = value; }
        }
        /// <summary>
        /// 時点修正２価格の値を取得または設定します。
        /// </summary>
        public string JitenPrice2
        {
            get { return m_JitenPrice2; }
            set { m_JitenPrice2 = value; }
        }
        /// <summary>
        /// 時点修正３価格の値を取得または設定します。
        /// </summary>
        public string JitenPrice3
        {
            get { return m_JitenPrice3; }
            set { m_JitenPrice3 = value; }
        }
       
        /// <summary>
        /// 基準地価の時点修正の比較元日付 の文字列を取得します。（ex 「2001年1月1日」）
        /// </summary>
        public string Kikan1
        {
            // Read-only because only SetMode(Add) and GetHjnDataRread fill the period strings;
            // Clear empties them.
            get { return m_Kikan1; }
        }
        /// <summary>
        /// 基準地価の時点修正の比較先日付 の文字列を取得します。（ex 「2002年1月1日」）
        /// </summary>
        public string Kikan2
        {
            get { return m_Kikan2; }
        }
        /// <summary>
        /// 時点修正のなしの文字列を取得します。（ex 「なし」）
        /// </summary>
        public string Kikan3
        {
            get { return m_Kikan3; }
        }    
        
        /// <summary>
        /// 標準値属性画面の表示モードを取得または設定します。
        /// </summary>
        /// <remarks>
        /// FormMode列挙体の値。
        /// </remarks>
        public FormMode Mode
        {
            // Setting Mode directly only records the value, while SetMode(Add) also clears the
            // fields and reloads the periods and lists.
            get { return m_Mode; }
            set { m_Mode = value; }
        }
        //用途のリスト表示を取得します。
        public ArrayList m_YoutoList = new System.Collections.ArrayList();
        //状況類似番号リスト表示を取得します。
        public ArrayList m_TakuList = new System.Collections.ArrayList();
       
        #endregion

        #region メンバー変数
        /// <summary>
        /// The three period strings are display text for the correction periods, not dates, and
        /// start empty until a read or SetMode(Add) fills them.
        /// </summary>
        private string m_Kikan1 = "";           //  基準地価の時点修正の比較元日付 の文字列を格納。
        private string m_Kikan2 = "";           //  基準地価の時点修正の比較先日付 の文字列を格納。
        private string m_Kikan3 = "";           //  時点修正なし。 の文字列を格納
        
        private string m_HyojnTakuNo = "";      // 宅地標準値の整理番号を格納
        private string m_KijnTakuFlg = "";      // 基準宅地のフラグを格納 基準宅地の場合は"1"
        private string m_Jyuusyo = "";          // 宅地の住所を格納
        private string m_Tikukubun = "";        // 地区区分を格納
        /// <summary>
        /// All values, prices included, are kept as strings: an empty string is written as DB NULL,
        /// and a non-empty price must parse as Int32 or Update throws.
        /// </summary>
        private string m_Price = "";            // 宅地価格を格納
        private string m_JitenFlg = "";         // 時点修正FLG
        private string m_Jiten1 = "";           // 時点修正率1
        private string m_Jiten2 = "";           // 時点修正率2
        private string m_Jiten3 = "";           // 時点修正率3
        private string m_RuijiNo = "";          // 状況類似番号
        private string m_JitenPrice1 = "";      // 時点修正1価格
        private string m_JitenPrice2 = "";      // 時点修正2価格
        private string m_JitenPrice3 = "";      // 時点修正3価格
        #endregion

        #region コンストラクタ
        /// <summary>
        /// CHjnDataクラスのコンストラクタです。
        /// </summary>
        /// <param name="EditFigure">
        /// 連携元のCEditFigureオブジェクト
        /// </param>
        public CHjnData(CEditFigure EditFigure)
        {
            // m_RsnCommon has to be set before JitenTable is built on it, and both take it from
            // the EditFigure passed in.
            m_EditFigure = EditFigure;
            m_MapCtrl1 = EditFigure.RsnCommon.MapCtrl1;
            // A new object starts in View mode with the default table until SetMode or Mode
            // changes it.
            m_Mode = FormMode.View;
            m_TblName = "M_HYOJN";
            m_RsnCommon = EditFigure.RsnCommon;
            m_CombinData = new CHjnDataCombin();
            m_dtJiten = new JitenTable(m_RsnCommon);
        }

        /// <summary>
        /// CHjnDataクラスのコンストラクタです。 テーブル名を指定した場合
        /// </summary>
        /// <param name="EditFigure">
        /// 連携元のCEditFigureオブジェクト
        /// </param>
        /// <param name="tblname">
        /// 使用するテーブル名
        /// </param>
        public CHjnData(CEditFigure EditFigure, string tblname)
            : this(EditFigure)
        {
            // The chained constructor runs first, so this assignment replaces its default table
            // name.
            m_TblName = tblname;
        }
        #endregion //コンストラクタ

        #region オーバーライド メソッド プロパティ

        /// <summary>
        /// この属性オブジェクトの属性型（DataKind）を取得します。読み取りのみです。
        /// </summary>
        public override DataKind Type { get { return DataKind.Hjn; } }

        /// <summary>
        /// この属性オブジェクトに関連する図形の番号を表すプロパティ。読み書きができます。
        /// </summary>
        /// <remarks>道標のときは標準値番号、住所のときは番地番号、標準値の場合は宅地番号が相当します。</remarks>
        public override string Num
        {
            // Num and HyojnTakuNo share the same field, so a write through either is seen by both.
            get { return m_HyojnTakuNo; }
            set { m_HyojnTakuNo = value; }
        }

        /// <summary>
        /// この属性オブジェクトの基準標準値 Flagが立っているか(基準データか)を返却します。読み取りのみです。
        /// </summary>
        public override bool IsFlag
        {
            get
            {
                // Only the exact string "1" counts as a reference lot; "", null or " 1" all give
                // false.
                if (m_KijnTakuFlg == "1")
                    return true;
                return false;
            }
        }

        /// <summary>
        /// この属性オブジェクトが整理意向調査にセットされている場合、DialogResultが返却されます。読み取りのみです。
        /// </summary>
        /// <remarks>返り値は残し、滅失、移転、再設定、挿入、新規のいずれかのダイアログリザルトが返ります。また、属性関連情報表示画面上で設定された場合もこれが返ります。</remarks>
        public override DialogResult drRsn { get { return base.drRsn; } }

        /// <summary>
        /// この属性オブジェクトのビジュアルを設定または取得します。
        /// </summary>
        /// <remarks>
        /// この属性オブジェクトのビジュアルを設定または取得します。
        /// </remarks>
        public override bool Visible
        {
            get
            {
                // With no attribute form open the figure is reported as hidden, and the setter
                // below does nothing.
                if (m_frmAttHjn == null)
                {
                    return false;
                }
                return m_frmAttHjn.Visible;
            }
            set
            {
                if (m_frmAttHjn != null)
                {
                    m_frmAttHjn.Visible = value;
                }
            }
        }

        /// <summary>
        /// 指定した自治体コードとLINKCODEから当位置より過去の地図を遡り、該当する標準値図形をすべて検出し、
        /// そのLinkCodeと自治体の住所を取得する機能を持つ
        /// </summary>
        /// <param name="CityCode">自治体コード</param>
        /// <param name="LinkCode">エリアID</param>
        private bool MakeHjnDataList(int CityCode, string LinkCode)
        {
            // The previous history table is cleared and disposed before it is replaced, so a new
            // call never shows rows from an earlier figure.
            if (m_ListDispTbl != null)
            {
                // DataTable のデータをクリア
                this.m_ListDispTbl.Clear();
                // データを解放
                this.m_ListDispTbl.Dispose();
            }

            // 過去一覧表示用のデータのデータテーブルを取得
            // LinkCodeで識別される一つの図形のに関連する、過去地図の同じ座標にある図形情報を古い順に返す
            m_ListDispTbl = m_RsnCommon.GetAttViewSelectList(DataKind.Hjn, LinkCode, CityCode);
            // A null table means there is no history to list, and ResultData then skips the
            // past-list form.
            if (m_ListDispTbl == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// このクラスが保持しているデータをクリアします。通常、このプロパティを使う必要はありません。
        /// </summary>
        public override void Clear()
        {
            //フィールド配列に入っているものを消して、
            m_YoutoList.Clear();
            // Both lists are emptied so that SetMode(Add) or a later read fills them from empty.
            m_TakuList.Clear();
            //（外で）またListの内容を入れなおします。
            //時点修正率（フィールドジャストです。）
            m_Kikan1 = "";
            m_Kikan2 = "";
            m_Kikan3 = "";
            // The link code is reset along with the values; GetHjnDataRread sets it again right
            // after calling Clear.
            m_LinkCode = "";
            m_HyojnTakuNo = "";
            m_KijnTakuFlg = "";
            m_Jyuusyo = "";
            m_Tikukubun = "";
            m_Price = "";
            m_JitenFlg = "";
            m_Jiten1 = "";
            m_Jiten2 = "";
            m_Jiten3 = "";
            m_RuijiNo = "";
            m_JitenPrice1 = "";
            m_JitenPrice2 = "";
            m_JitenPrice3 = "";  
          
        }

        /// <summary>
        /// 編集モード用に属性の表示画面を表示したとき、 入力がしやすいよう属性値の整理を行うメソッドです。
        /// </summary>
        /// <param name="mode">
        /// Addの場合、標準値番号、住所、地区区分、時点修正率、価格の値を残したまま表示画面を開きます。
        /// </param>
        public override void SetMode(FormMode mode)
        {
            // Only Add changes data here: it clears the fields, fetches the period flag and the
            // three period strings for the edit city, and rebuilds the use list and the lot list,
            // while View and Edit only record the mode and keep loaded values.
            m_Mode = mode;
            switch (m_Mode)
            {
                case FormMode.Add:    // 新規モードの場合は、入力値をリセット
                    Clear();
                    //少しは年代を用意しておいて、
                    m_JitenFlg = m_RsnCommon.GetJitenKikan(m_RsnCommon.EditCityCode, out m_Kikan1, out m_Kikan2, out m_Kikan3);
                    //状態類似番号と、用途のリストを作成します
                    CRsnAttCmn.GetYoutoList(m_YoutoList);
                    CRsnAttCmn.GetKijnTakuList(m_TakuList);
                    break;
                case FormMode.View:
                    break;
                case FormMode.Edit:
                    break;
            }
        }
        /// <summary>
        /// 属性値をデータベースに書き込みます。書き込みには ここで指定した自治体コードと
        /// CEditFigureクラスのプロパティ LinkCodeで指定される場所を検索し、補間入力を行います。
        /// </summary>
        public override bool Insert()
        {
            // Add mode makes Update first insert a row holding only EL, then fill that row from
            // the fields.
            return Update(FormMode.Add);
        }

        /// <summary>
        /// 該当する宅地標準値属性を更新します。
        /// 場所は SetDataで指定した自治体コードと
        /// LinkCodeで指定されます。
        /// </summary>
        public override bool Update()
        {
            // Edit mode rewrites the existing row for the current link code and returns false if
            // there is none.
            return Update(FormMode.Edit);
        }
        /// <summary>
        /// 該当する標準値属性を削除します。
        /// </summary>
        public override void Delete()
        {
            // OLEDBの接続オジェクトを作成
            String ConStr = CRsnCommon.GetConStr(m_CityCode, true);
            // Uses its own connection for m_CityCode; if opening fails, the connection is disposed
            // before the exception is passed on.
            OleDbConnection myCn = new OleDbConnection(ConStr);
            try
            {
                myCn.Open();
            }
            catch
            {
                myCn.Dispose();
                throw;
            }

            OleDbCommand myCmd = myCn.CreateCommand();
            // Removes every row whose EL equals the current link code; OleDb binds '?' by
            // position, so the single parameter fills it.
            myCmd.CommandText = "DELETE FROM " + m_TblName + " WHERE " + "EL" + "=?";
            // A null link code is sent as an empty string rather than NULL.
            myCmd.Parameters.AddWithValue("EL", m_LinkCode ?? "");
            try
            {
                myCmd.ExecuteNonQuery();
            }
            finally
            {
                // The finally block releases the command and connection whether or not the delete
                // succeeds.
                myCmd.Dispose();
                myCn.Close();
                myCn.Dispose();
            }
        }

        /// <summary>
        /// 指定された座標の図形の属性画面を開いたり、データを取得したりするメソッドです。
        /// </summary>
        /// <param name="am">指定されたマップオブジェクト</param>
        public override void ResultData(CAMObject am)
        {
            // ct holds the city code of the picked figure, or -1 when none can be found.
            int ct = 0;
            bool bListDispFlg = false;
            // fm starts as the stored mode and is lowered to View for figures of another city,
            // without changing m_Mode.
            FormMode fm = m_Mode;

            // データの存在チェックは行っていない
            if (am == null)
            {
                // A null figure is ignored without any message.
                return;
            }
            ct = m_EditFigure.RsnCommon.GetAmObjectToCityCode(am);
            if (ct == -1)
            {
                return;
            }
            // The link code is stored before the later checks, so m_LinkCode names this figure
            // even when loading fails below.
            m_LinkCode = am.LinkCode;

            // Check file exist
            if (m_EditFigure.RsnCommon.Check_AttributeCityCode(ct, DataKind.Hjn) == false)
            {
                // The city has no standard-value attribute store, so nothing can be shown.
                CRsnCommon.ShowErrMessage(new Exception("図形が見つかりません。"));
                return;
            }

            try
            {
                // Loading fills the fields for this figure; errors are shown only in RsnAtt mode
                // and are silent in other modes.
                GetHjnData(ct, m_LinkCode);
            }
            catch
            {
                // 表示モードがRsnAttのときのみエラーを表示する
                if (m_RsnCommon.AppMode == AppMode.RsnAtt)
                {
                    CRsnCommon.ShowErrMessage(new Exception("標準宅地属性の取得に失敗しました。"));
                }
                return;
            }
            // Figures from a city other than the one being edited open read-only and never get a
            // history list.
            if (ct != m_EditFigure.RsnCommon.EditCityCode)
            {
                fm = FormMode.View;
            }
            else
            {
                if (m_Mode == FormMode.Add)
                {
                    // 過去の画地属性一覧を取得
                    bListDispFlg = MakeHjnDataList(m_EditFigure.RsnCommon.EditCityCode, m_LinkCode);
                }
            }


            // ----------------------------------
            if (m_frmPastList == null && bListDispFlg == true)
            {
                // frmRsnPastList表示されていない場合に
                // 表示する
                if (m_RsnCommon.AppMode == AppMode.RsnAtt)
                {
                    // The attribute form's Closed handler is removed before closing it, so
                    // m_frmAttHjn_Closed does not run and end editing while the list takes over.
                    if (m_frmAttHjn != null)
                    {
                        m_frmAttHjn.Closed -= new EventHandler(m_frmAttHjn_Closed);
                        m_frmAttHjn.Close();
                        m_frmAttHjn.Dispose();
                        m_frmAttHjn = null;
                    }

                    // --------------------------------
                    m_frmPastList = new frmRsnPastList(DataKind.Hjn, m_EditFigure, m_ListDispTbl, fm);
                    // The main form owns the list so the list stays above it.
                    m_frmPastList.Owner = (System.Windows.Forms.Form)m_EditFigure.RsnCommon.MainForm;
                    m_frmPastList.Show();
                    // The handler ends editing when the user closes the list.
                    m_frmPastList.Closed += new EventHandler(m_frmPastList_Closed);
                    // Returns without opening the attribute form; the past list is shown in its
                    // place.
                    return;
                }
            }
            else
            {
                // A list that is already open gets the new history table instead of a second
                // window; outside RsnAtt mode control falls through to the attribute form.
                if (m_frmPastList != null && bListDispFlg == true)
                {
                    // 残存表示画面が出ている
                    if (m_RsnCommon.AppMode == AppMode.RsnAtt)
                    {
                        // RsnAtt(画地属性入力) なら表示 
                        m_frmPastList.SetData(m_ListDispTbl);
                        return;
                    }
                }
            }

            // ----------------------------------

            // 属性入力画面が出ていなければ新規作成と表示
            if (m_frmAttHjn == null)
            {
                // Any open past list is closed before the attribute form opens, with its handler
                // removed first so closing it does not end editing.
                if (m_frmPastList != null)
                {
                    m_frmPastList.Closed -= new EventHandler(m_frmPastList_Closed);
                    m_frmPastList.Close();
                    m_frmPastList.Dispose();
                    m_frmPastList = null;
                }
                // ----------------------------------------

                if (m_RsnCommon.AppMode == AppMode.ViewOnly)
                {
                    // In ViewOnly mode a separate modal form is shown and not kept in m_frmAttHjn,
                    // so the method returns once it is closed.
                    frmAttHjnPub frmHjn = new frmAttHjnPub(fm, this);
                    frmHjn.SetData();
                    frmHjn.ShowDialog();
                    return;
                }
                // 属性表示フォームのインスタンスを生成する
                m_frmAttHjn = new frmAttHjn(fm, this);
                m_frmAttHjn.Owner = (System.Windows.Forms.Form)m_EditFigure.RsnCommon.MainForm;
                m_frmAttHjn.Closed += new EventHandler(m_frmAttHjn_Closed);
                m_frmAttHjn.Show();
            }
            else
            {
                // データをセットする
                m_frmAttHjn.SetData(fm);
            }
        }

        /// <summary>
        /// 指定された自治体コードとLinkCodeの条件で属性値を取得します。
        /// </summary>
        public override void GetData()
        {
            // Reads from the edit city using the stored link code; unlike ResultData, failures are
            // always shown.
            try
            {
                // 標準値データを取得
                GetHjnData(m_EditFigure.RsnCommon.EditCityCode, m_LinkCode);
            }
            catch
            {
                // The exception is replaced by a fixed message, and the fields stay in whatever
                // state the read left them.
                CRsnCommon.ShowErrMessage(new Exception("標準宅地属性の取得に失敗しました。"));
            }
        }

        /// <summary>
        /// 属性データの一覧表示を行う画面（残存表示）を開じます。 処理が終わったときに実行して下さい。
        /// </summary>
        /// <remarks>
        /// 道標属性関連情報表示画面、属性画面（道標属性情報画面もしくは宅根属性情報画面）を閉じる
        /// </remarks>
        public override void GetDataEnd()
        {
            // 同図形、属性入力画面を閉じる
            if (m_frmAttHjn != null)
            {
                // Closing raises the Closed handlers, which dispose the forms and set the fields
                // to null.
                m_frmAttHjn.Close();
            }
            // 残存過去画地属性一覧表示画面を閉じる
            if (m_frmPastList != null)
            {
                m_frmPastList.Close();
            }
        }

        /// <summary>
        /// Opens the attribute form as a modal dialog owned by the main form and returns its
        /// result, creating the form only if none exists yet.
        /// </summary>
        public override DialogResult AddData()
        {
            if (m_frmAttHjn == null)
            {

                // 属性表示フォームのインスタンスを生成する
                m_frmAttHjn = new frmAttHjn(m_Mode, this);
                m_frmAttHjn.Owner = (System.Windows.Forms.Form)m_EditFigure.RsnCommon.MainForm;
                // The handler sets m_frmAttHjn back to null after the dialog closes, so the next
                // call builds a new form.
                m_frmAttHjn.Closed += new EventHandler(m_frmAttHjn_Closed);
            }
            return m_frmAttHjn.ShowDialog(m_EditFigure.RsnCommon.MainForm);
        }

        public override FigureType GetFigureType()
        {
            return FigureType.Hjn;
        }

        /// <summary>
        /// For each figure it fills in the similarity number, district class and three correction
        /// rates from JkoData, but only on rows whose similarity number is NULL or empty.
        /// </summary>
        public override void UpdateByRij(int CityCode, CAMObjects ams, CJkoData JkoData)
        {
            // Missing figures or source data make the call do nothing.
            if (ams == null || JkoData == null)
            {
                return;
            }

            // DBへのコネクション生成
            OleDbConnection mycn = m_EditFigure.RsnCommon.GetConnection(CityCode, true);

            OleDbDataAdapter myada = new OleDbDataAdapter();

            DataTable tbl = new DataTable(m_TblName);

            DataRow r = null;

            OleDbCommand myCmd1 = mycn.CreateCommand();
            OleDbCommand myCmd2 = mycn.CreateCommand();
            // myCmd2 becomes the adapter's UPDATE, and its parameters take their values from the
            // named columns of the changed row.
            SetUpdateParamByRij(myCmd2);
            myada.UpdateCommand = myCmd2;
            myada.SelectCommand = myCmd1;

            try
            {
                foreach (CAMObject am in ams)
                {
                    // The table is emptied on each pass, so Rows[0] below always belongs to the
                    // current figure.
                    tbl.Clear();

                    myCmd1.CommandText = "SELECT "
                        + "状況類似番号" + ", "
                        + "地区区分" + ","
                        + "時点修正率1" + ", "
                        + "時点修正率2" + ","
                        + "時点修正率3" + ","
                        + "EL"
                        + " FROM "
                        + m_TblName
                        + " WHERE "
                        + "EL"
                        + "=? AND ("
                        + "状況類似番号" + " IS NULL OR "
                        + "状況類似番号" + "='')";
                    // The SELECT command is reused, so the previous figure's parameter is removed
                    // before this one's is added.
                    myCmd1.Parameters.Clear();
                    myCmd1.Parameters.AddWithValue("EL", am.LinkCode ?? "");

                    // Fill runs the SELECT for this figure; rows that already have a similarity
                    // number are not returned.
                    myada.Fill(tbl);

                    // Figures with no row, or whose row is already numbered, are skipped; only the
                    // first matching row is changed.
                    if (tbl.Rows.Count >= 1)
                    {
                        r = tbl.Rows[0];

                        r["状況類似番号"] = JkoData.JkoNo;
                        r["地区区分"] = JkoData.Yuto;
                        r["時点修正率1"] = JkoData.Jiten1;
                        r["時点修正率2"] = JkoData.Jiten2;
                        r["時点修正率3"] = JkoData.Jiten3;
                        // Only the changed row is sent, through the UPDATE prepared by
                        // SetUpdateParamByRij and keyed by its EL value.
                        myada.Update(tbl);
                    }
                }
            }
            finally
            {
                tbl.Dispose();
                myCmd2.Dispose();
                myCmd1.Dispose();
                myada.Dispose();
            }
        }

        /// <summary>
        /// Sets the similarity number to NULL on every row of this city that holds RijNum, which
        /// detaches those lots from that number.
        /// </summary>
        public override void SetRijNull(int CityCode, string RijNum)
        {

            // DBへのコネクション
            OleDbConnection mycn = m_EditFigure.RsnCommon.GetConnection(CityCode, true);

            using (OleDbCommand myCmd = mycn.CreateCommand())
            {
                string tblname = m_EditFigure.RsnCommon.GetTableName(DataKind.Hjn);
                myCmd.CommandText = "UPDATE " + tblname + " SET "
                    + "状況類似番号" + "=NULL WHERE "
                    + "状況類似番号" + "=? AND "
                    + "CODE" + "=?";
                myCmd.Parameters.AddWithValue("状況類似番号", RijNum ?? "");
                // The city code is padded to five digits to match the CODE column, for example
                // 1234 gives "01234".
                myCmd.Parameters.AddWithValue("CODE", CityCode.ToString("00000"));
                myCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Closing runs m_frmAttHjn_Closed, which disposes the form and may end editing if its
        /// result was Cancel.
        /// </summary>
        public override void CloseForm()
        {
            if (m_frmAttHjn != null)
            {
                m_frmAttHjn.Close();
            }
        }
        #endregion //オーバーライド メソッド プロパティ

        #region 追加メソッド
        #region Update
        /// <summary>
        /// リボンタイプのコンボボックスやテキストボックスの内容に従って属性テーブルを更新するメソッドです。
        /// </summary>
        /// <param name="mode">
        /// モードFormMode列挙体で、Add（属性を新規追加）Edit（既存属性を更新する）を指定できます。
        /// </param>
        /// <returns>
        /// 処理が正常に終了した場合はtrue、エラーが生じた場合はfalse
        /// </returns>
        private bool Update(FormMode mode)
        {
            // uft only receives the figure type split out of the link code; the row does not store
            // it.
            ActiveMap.Map.MapObject.UFigureType uft = new ActiveMap.Map.MapObject.UFigureType();
            string sql = "";
            OleDbDataAdapter da;
            DataSet ds = new DataSet(m_TblName);

            // Writes always go to the city being edited, whatever city the data was read from.
            m_CityCode = m_EditFigure.RsnCommon.EditCityCode;
            // Add inserts a row holding only EL first, so that the SELECT below finds a row to
            // fill.
            if (mode == FormMode.Add)
            {
                // 属性レコードを追加する
                AddTable();
            }

            try
            {
                // 属性テーブルへのデータアダプタを取得
                sql = "SELECT * FROM " + m_TblName + " WHERE " + "EL" + "='" + (m_LinkCode ?? "").Replace("'", "''") + "'";
                // The adapter is built on a SELECT * for this link code so that da.Update can
                // write the changed row back.
                da = CRsnCommon.GetDataAdapter(sql, m_CityCode, true);

                // レコードセット取得
                da.Fill(ds, m_TblName);

                // With no row for the link code nothing is written and false is returned.
                if (ds.Tables[m_TblName].Rows.Count < 1)
                {
                    return false;
                }
                // Only the first matching row is rewritten; every value column below is replaced
                // from the fields.
                DataRow dr = ds.Tables[m_TblName].Rows[0];
                dr["標準宅地番号"] = m_HyojnTakuNo;
                dr["基準宅地FLG"] = m_KijnTakuFlg;
                dr["住所"] = m_Jyuusyo;
                dr["地区区分"] = m_Tikukubun;
                dr["時点修正率FLG"] = m_JitenFlg;
                dr["時点修正率1"] = m_Jiten1;
                dr["時点修正率2"] = m_Jiten2;
                dr["時点修正率3"] = m_Jiten3;
                dr["状況類似番号"] = m_RuijiNo;
                // Each numeric column is first set to NULL and replaced only when text is present:
                // "" stays NULL, "12000" stores 12000, and "12,000" makes Convert.ToInt32 throw
                // FormatException.
                dr["時点修正1価格"] = DBNull.Value;
                if (0 < m_JitenPrice1.Length)
                {
                    dr["時点修正1価格"] = System.Convert.ToInt32(m_JitenPrice1);
                }
                dr["時点修正2価格"] = DBNull.Value;
                if (0 < m_JitenPrice2.Length)
                {
                    dr["時点修正2価格"] = System.Convert.ToInt32(m_JitenPrice2);
                }
                dr["時点修正3価格"] = DBNull.Value;
                if (0 < m_JitenPrice3.Length)
                {
                    dr["時点修正3価格"] = System.Convert.ToInt32(m_JitenPrice3);
                }
                dr["価格"] = DBNull.Value;
                if (0 < m_Price.Length)
                {
                    dr["価格"] = System.Convert.ToInt32(m_Price);
                }

				int iCityCode = 0;
				int iLinkCode = 0;
				// SepLinkCode splits the link code into a city code, a figure type and a numeric
				// link; only the numeric part goes into LINKCODE.
				CULayCommon.SepLinkCode(LinkCode, ref iCityCode, ref uft, ref iLinkCode);
				dr["LINKCODE"] = iLinkCode;
				// CODE is stored as five digits, for example 1234 is saved as "01234".
				dr["CODE"] = m_CityCode.ToString("00000");     // 自治体コードが入る

                // 属性テーブル更新
                da.Update(ds, m_TblName);
                da.Dispose();

                // The RsnCommon connection is closed only after the write; an exception above
                // skips this line and the ClearDispText call.
                m_RsnCommon.CloseConnction();
            }
            catch
            {
                throw;
            }
            // This runs only after a successful write, with the new lot number for the edited
            // city.
            m_EditFigure.RsnCommon.ClearDispText(m_CityCode, this.Type, m_HyojnTakuNo);
            return true;
        }
        /// <summary>
        /// 属性入力テーブルを指定コードとタイプにあった位置に作成します
        /// </summary>
        public void AddTable()
        {
            // マップファイル名、接続用文字列取得
            String ConStr = CRsnCommon.GetConStr(m_CityCode, true);
            // OLEDBの接続オジェクトを作成
            OleDbConnection myCn = new OleDbConnection(ConStr);
            // Inserts a row that sets only EL, so every other column keeps its database default
            // until Update fills it; if opening fails, the connection is disposed before the
            // exception is passed on.
            try
            {
                myCn.Open();
            }
            catch
            {
                myCn.Dispose();
                throw;
            }

            OleDbCommand myCmd = myCn.CreateCommand();
            myCmd.CommandText = "INSERT INTO " + m_TblName + "(" + "EL" + ") VALUES (?)";
            // A null link code is inserted as an empty string.
            myCmd.Parameters.AddWithValue("EL", m_LinkCode ?? "");
            try
            {
                myCmd.ExecuteNonQuery();
            }
            finally
            {
                myCmd.Dispose();
                myCn.Close();
                myCn.Dispose();
            }
            return;
        }
        #endregion
        /// <summary>
        /// 標準値属性画面を表示します。デバッグ用なので無視してください（たぶん）
        /// </summary>
        /// <param name="mode"></param>
        public void DebugShow(int mode)
        {
            // Mode 1 runs the add path: it resets the fields, shows the form modally, then calls
            // Insert whatever the dialog returned; any other value loads a fixed link code in Edit
            // mode and shows the form.
            if (mode == 1)
            {
                m_Mode = FormMode.Add;
                SetMode(m_Mode);
                m_frmAttHjn = new frmAttHjn(m_Mode, this);
                m_frmAttHjn.ShowDialog();
                m_frmAttHjn.Dispose();
                Insert();
                return;
            }
            m_Mode = FormMode.Edit;
            GetHjnData(m_EditFigure.RsnCommon.EditCityCode, "あああ");
            m_frmAttHjn = new frmAttHjn(m_Mode, this);
            m_frmAttHjn.ShowDialog();
            m_frmAttHjn.Dispose();
            return;
        }
        /// <summary>
        /// 指定された接続文字列と自治体コードとLinkCodeの条件で属性値を取得します。
        /// 既存データの取得
        /// </summary>
        /// <param name="ConStr">データベースの場所を指し示す文字列</param>
        /// <param name="CityCode">自治体コード</param>
        /// <param name="LinkCode">社会基盤ID</param>
        /// <returns>
        /// データの存在の有無
        /// </returns>
        /// <remarks>
        /// 残存値一覧画面の一覧に追加する行を取得する処理から呼ばれる
        /// </remarks>
        private bool GetHjnDataRread(string ConStr, int CityCode, string LinkCode)
        {
            // ret stays true unless no row matches; exceptions are passed to the caller instead of
            // being turned into false.
            bool ret = true;

            // ----   変数初期化     -------
            Clear();
            // -----------------------------

            // 引数で指定されたLinkCode、CityCodeで属性を再設定
            m_LinkCode = LinkCode;
            // Both the fields and the CityCode/LinkCode properties are set to the arguments before
            // querying, so they point at this figure even if no row exists.
            m_CityCode = CityCode;
            this.CityCode = CityCode;
            this.LinkCode = LinkCode;

            // OLEDBの接続オジェクトを作成
            OleDbConnection myCn = new OleDbConnection(ConStr);
            try
            {
                myCn.Open();
            }
            catch
            {
                myCn.Dispose();
                throw;
            }

            //  結合システム入力形式データの取得
            if (CRsnCommon.CombinRsnFlg)
            {
                // Combined-system data is read on the same open connection, before the main query,
                // and only when the global flag is set.
                m_CombinData.GetData(LinkCode, myCn);
            }

            // 属性入力データの取得
            OleDbDataReader myDataReader = null;
            OleDbCommand myCmd = myCn.CreateCommand();
            // The key is the EL column; only the first returned row is read.
            myCmd.CommandText = "SELECT * FROM " + m_TblName + " WHERE " + "EL" + "=?";
            myCmd.Parameters.AddWithValue("EL", LinkCode ?? "");

            try
            {
                myDataReader = myCmd.ExecuteReader();
            }
            catch
            {
                myCmd.Dispose();
                myCn.Close();
                myCn.Dispose();
                throw;
            }

            try
            {
                // Each column below is copied only when it is not NULL, so NULL columns keep the
                // "" that Clear left.
                if (myDataReader.Read())
                {
                    //  テーブルから取得できた場合は 各メンバ変数にデータ格納
                    if (!myDataReader.IsDBNull(myDataReader.GetOrdinal("標準宅地番号")))
                    {
                        m_HyojnTakuNo = myDataReader["標準宅地番号"].ToString();
                    }
                    if (!myDataReader.IsDBNull(myDataReader.GetOrdinal("基準宅地FLG")))
                    {
                        m_KijnTakuFlg = myDataReader["基準宅地FLG"].ToString();
                    }
                    if (!myDataReader.IsDBNull(myDataReader.GetOrdinal("住所")))
                    {
                        m_Jyuusyo = myDataReader["住所"].ToString();
                    }
                    if (!myDataReader.IsDBNull(myDataReader.GetOrdinal("地区区分")))
                    {
                        m_Tikukubun = myDataReader["地区区分"].ToString();
                    }
                    if (!myDataReader.IsDBNull(myDataReader.GetOrdinal("価格")))
                    {
                        m_Price = myDataReader["価格"].ToString();
                    }
                    if (!myDataReader.IsDBNull(myDataReader.GetOrdinal("時点修正率FLG")))
                    {
                        m_JitenFlg = myDataReader["時点修正率FLG"].ToString();
                    }
                    if (!myDataReader.IsDBNull(myDataReader.GetOrdinal("時点修正率1")))
                    {
                        m_Jiten1 = myDataReader["時点修正率1"].ToString();
                    }
                    if (!myDataReader.IsDBNull(myDataReader.GetOrdinal("時点修正率2")))
                    {
                        m_Jiten2 = myDataReader["時点修正率2"].ToString();
                    }
                    if (!myDataReader.IsDBNull(myDataReader.GetOrdinal("時点修正率3")))
                    {
                        m_Jiten3 = myDataReader["時点修正率3"].ToString();
                    }
                    if (!myDataReader.IsDBNull(myDataReader.GetOrdinal("状況類似番号")))
                    {
                        m_RuijiNo = myDataReader["状況類似番号"].ToString();
                    }
                    if (!myDataReader.IsDBNull(myDataReader.GetOrdinal("時点修正1価格")))
                    {
                        m_JitenPrice1 = myDataReader["時点修正1価格"].ToString();
                    }
                    if (!myDataReader.IsDBNull(myDataReader.GetOrdinal("時点修正2価格")))
                    {
                        m_JitenPrice2 = myDataReader["時点修正2価格"].ToString();
                    }
                    if (!myDataReader.IsDBNull(myDataReader.GetOrdinal("時点修正3価格")))
                    {
                        m_JitenPrice3 = myDataReader["時点修正3価格"].ToString();
                    }

					// In the found branch the reader and connection are released before the period
					// lookup; the lines after the try block release them again for every path.
					myDataReader.Close();
					myCmd.Dispose();
					myCn.Close();
					myCn.Dispose();

                    // 基準地価の時点修正を比較するための日付を取得
                    CRsnAttCmn.GetDefJtenKikanEx(
                        m_EditFigure.RsnCommon,
                        CityCode,
                        this.m_JitenFlg);
                    // GetDefJtenKikanEx returns its results through static fields of CRsnAttCmn,
                    // so they must be read right after the call and before anything else changes
                    // them.
                    m_Kikan1 = CRsnAttCmn.m_JtenKikan1;
                    m_Kikan2 = CRsnAttCmn.m_JtenKikan2;
                    m_Kikan3 = CRsnAttCmn.m_JtenKikan3;

                    // The lists are refilled only when a row was found; when none is found they
                    // stay empty after Clear.
                    CRsnAttCmn.GetYoutoList(m_YoutoList);
                    CRsnAttCmn.GetKijnTakuList(m_TakuList);

                }
                else
                {
                    // No row: the fields stay empty and the caller gets false.
                    ret = false;
                }
            }
            catch
            {
                // On a read error the reader, command and connection are released, then the
                // exception is passed on.
                myDataReader.Close();
                myCmd.Dispose();
                myCn.Close();
                myCn.Dispose();
                throw;
            }
            myDataReader.Close();
            myCmd.Dispose();
            myCn.Close();
            myCn.Dispose();

            // データの存在の有無
            return ret;
        }
        /// <summary>
        /// RsnViewモード時、ファイル参照する時に使う
        /// </summary>
        public bool GetHjnDataMdb(string LinkCode, string mdb)
        {
            // マップファイル名、接続用文字列取得
			string ConStr = CRsnCommon.GetCatFileMdbConStr(mdb);

            // Reads from the given mdb file but records the edit city code, since the file name
            // alone carries no city.
            return GetHjnDataRread(ConStr, m_RsnCommon.EditCityCode, LinkCode);
        }

        /// <summary>
        /// RsnViewモード時、参照する時に使う
        /// </summary>
        public bool GetHjnReferDataMdb(string LinkCode, string mdb)
        {
            // Follows the same path as GetHjnDataMdb: a connection string for the mdb file, then
            // GetHjnDataRread with the edit city.
            string ConStr = CRsnCommon.GetCatFileMdbConStr(mdb);

            bool ret = false;
            ret = GetHjnDataRread(ConStr, m_RsnCommon.EditCityCode, LinkCode);
            return ret;
        }
	
        /// <summary>
        /// 指定された自治体コードとLinkCodeの条件で属性値を取得します。
        /// </summary>
        /// <param name="CityCode">自治体コード</param>
        /// <param name="LinkCode">社会基盤ID</param>
        /// <returns>
        /// データの存在の有無
        /// </returns>
        public bool GetHjnData(int CityCode, string LinkCode)
        {
            // Builds the connection string for that city's database, then runs the common read.
            String ConStr = CRsnCommon.GetConStr(CityCode, true);

            return GetHjnDataRread(ConStr, CityCode, LinkCode);
        }


        /// <summary>
        /// 入力番号の重複をチェックするメソッドです。
        /// </summary>
        /// <param name="CityCode">精査するデータベースの自治体コード</param>
        /// <param name="strNum">整理番号</param>
        /// <returns>
        /// 重複していた場合はtrue、重複していない場合はfalse
        /// </returns>
        public bool IsExistNum(int CityCode, string strNum)
        {
            // Counts rows of this city that hold the number, so a row already holding it is
            // reported as a duplicate, even the record being edited.
            bool ret = false;

            // マップファイル名、接続用文字列取得
            String ConStr = CRsnCommon.GetConStr(CityCode, true);
            // OLEDBの接続オジェクトを作成
            OleDbConnection myCn = new OleDbConnection(ConStr);
            // The connection is opened without a try block, so a failure here is passed to the
            // caller.
            myCn.Open();
            // 件数を取得
            using (OleDbCommand myCmd = myCn.CreateCommand())
            {
                myCmd.CommandText = "SELECT COUNT(*) FROM " + m_TblName + " WHERE "
                    + "標準宅地番号" + "=? AND "
                    + "CODE"
                    + "=?";
                myCmd.Parameters.AddWithValue("標準宅地番号", strNum ?? "");
                // The city code is padded to five digits to match CODE, for example 1234 gives
                // "01234".
                myCmd.Parameters.AddWithValue("CODE", CityCode.ToString("00000"));

                int iQueryResult = (int)myCmd.ExecuteScalar();
                // Any count above zero counts as a duplicate; zero gives false.
                if (iQueryResult > 0)
                {
                    ret = true;
                }
            }
            myCn.Close();
            myCn.Dispose();
            return ret;
        }
        #region OleDbutil
        private void SetUpdateParamByRij(OleDbCommand cmd)
        {
            // A null command is ignored.
            if (cmd == null) { return; }

            string sql = null;

            sql = "UPDATE " + m_TblName + " SET ";
            sql += "状況類似番号" + "=?,";
            sql += "地区区分" + "=?,";
            sql += "時点修正率1" + "=?,";
            sql += "時点修正率2" + "=?,";
            sql += "時点修正率3" + "=?";
            sql += " WHERE ";
            sql += "EL" + "=?";

            cmd.CommandText = sql;
            // Existing parameters are removed first, because the parameter order must match the
            // '?' order in the SQL: five SET values, then EL.
            cmd.Parameters.Clear();

            // Each parameter is bound to the row column of the same name with a fixed width: 25,
            // 3, 5, 5 and 5 characters for the values and 31 for EL.
            cmd.Parameters.Add("状況類似番号", OleDbType.VarWChar, 25, "状況類似番号");
            cmd.Parameters.Add("地区区分", OleDbType.VarWChar, 3, "地区区分");
            cmd.Parameters.Add("時点修正率1", OleDbType.VarWChar, 5, "時点修正率1");
            cmd.Parameters.Add("時点修正率2", OleDbType.VarWChar, 5, "時点修正率2");
            cmd.Parameters.Add("時点修正率3", OleDbType.VarWChar, 5, "時点修正率3");
            cmd.Parameters.Add("EL", OleDbType.VarWChar, 31, "EL");
        }
        #endregion

        #region MyMethod
        /// <summary>
        /// 属性が変更された時に、地図図形を修正・更新します。
        /// </summary>
        /// <param name="mode">更新する地図図形のフィールド</param>
        public bool UpdateAttr(UpdateField mode)
        {
            // Finds the group figure for this link code, sets its flag, updates its child figures
            // as chosen by the mode bits, then writes the group back to the map.
            MapCtrl mapctrl = m_EditFigure.RsnCommon.MapCtrl1;
            CAMObject ams = new CAMObject();
            //グループ図形を得る
            ams.Type = FigureType.Hjn_Group;
            ams.LinkCode = m_LinkCode;
            CAMObjects get = mapctrl.GetItem(ams);
            // No group figure for the link code means nothing to update, so false is returned.
            if (get.Count < 1)
                return false;
            // The item at index 1 of the result is the one used as the group.
            ams = get[1];
            // A figure that is not a CUGroup cannot be updated, so false is returned.
            CUGroup group = ams.ULayerObject as CUGroup;
            if (group == null)
                return false;

            //フラグ属性を再設定（基準地であれば標準値の図形フラグを1にする））
            if (m_KijnTakuFlg == "1")
            {
                // The group flag follows the reference-lot flag: 1 for "1", 2 for any other value,
                // empty included; it is set whatever mode bits are passed.
                group.Flag = 1;
            }
            else
            {
                group.Flag = 2;
            }

            //標準値の中身を走査します
            foreach (CAMObject ams1 in group.ULayerObjects)
            {
                // mode is a bit mask, so UpdateField.Flag | UpdateField.Num updates both the code
                // list and the label in one pass.
                switch (ams1.Type)
                {
                    case FigureType.Hjn:
                        //フラグを変更された時に無条件で図形フラグを反映し
                        if ((mode & UpdateField.Flag) != 0)
                        {
                            // A reference lot is added to the code list for this city and type,
                            // and any other lot is removed from it.
                            if (m_KijnTakuFlg == "1")
                                m_EditFigure.RsnCommon.AddCodeList(m_CityCode, ams1.LinkCode, this.Type);
                            else
                                m_EditFigure.RsnCommon.DelCodeList(m_CityCode, ams1.LinkCode, this.Type);
                        }
                        break;
                    case FigureType.Hjn_Text:
                        // The label text is replaced with the lot number, even when the number is
                        // empty.
                        if ((mode & UpdateField.Num) != 0)
                        {
                            //整理番号は値がNULLならば変更処理を行わず、
                            //整理番号が反映されるのは、テキストが変更された場合となる
                            CUText text = ams1.ULayerObject as CUText;
                            if (text != null)
                            {
                                text.Text = m_HyojnTakuNo;
                                // The label's own Flag value is passed as the first argument here,
                                // not m_CityCode.
                                m_EditFigure.RsnCommon.ClearDispText(text.Flag, this.Type, m_HyojnTakuNo);
                            }
                        }
                        break;
                }
            }

            //最後に図形を更新
            mapctrl.UpdateItem(ams, true);
            // Returns true once the group has been written back, whatever mode bits were passed.
            return true;
        }
        #endregion
        #endregion //追加メソッド

        #region イベントハンドラ
        /// <summary>
        /// 属性を表示しているフォーム（frmAttHjn）が閉じたときに呼ばれるハンドラです。
        /// </summary>
        /// <param name="sender">通常はfrmAttHjnオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void m_frmAttHjn_Closed(object sender, EventArgs e)
        {
            // closeflg records whether the form returned Cancel; only then may editing be ended.
            bool closeflg = false;

            //表示されていたプロパティ画面の戻り値によって属性入力編集用フォームを閉じる
            m_drRsn = m_frmAttHjn.DialogResult;
            // Only Cancel counts as quitting; any other result leaves editing running.
            if (m_drRsn == DialogResult.Cancel)
            {
                closeflg = true;
            }

            // Listeners are told before the form is disposed, so they can still read it.
            OnAttrFormClosed(m_frmAttHjn, e);

            m_frmAttHjn.Dispose();
            m_frmAttHjn.Closed -= new EventHandler(m_frmAttHjn_Closed);

            // Setting the field to null makes the next ResultData or AddData create a new form.
            m_frmAttHjn = null;

            // 相続日の場合「CEditFigure.EditFigureEnd」はスルーする。
            if (m_EditFigure.EditOpMode == EditOpMode.SearchDataSuccession)
            {
            }
            else
            {
                // 項目表示操作が「やめる」の場合。
                if (closeflg)
                {
                    // Editing ends only on Cancel, and never in SearchDataSuccession mode.
                    m_EditFigure.EditFigureEnd();                // 編集終了
                }
            }
        }
        /// <summary>
        /// 表示されている一覧表示用の属性表示フォームが 「z」ボタンか「c」ボタンで閉じられる時に呼ばれるハンドラです。
        /// </summary>
        /// <param name="sender">通常はfrmRsnPastListオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void m_frmPastList_Closed(object sender, EventArgs e)
        {
            // Closing the list always ends editing; ResultData removes this handler before it
            // closes the list itself, so switching to the attribute form does not end editing.
            m_frmPastList.Closed -= new EventHandler(m_frmPastList_Closed);
            m_frmPastList.Dispose();
            m_frmPastList = null;
            m_EditFigure.EditFigureEnd();
        }
        #endregion
    }
}
