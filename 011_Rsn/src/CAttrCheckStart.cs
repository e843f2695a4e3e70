/*
 * Runs an attribute-check session on the map. CheckConsiArea puts the editor into check mode,
 * registers the edit-result handler once, and subscribes to the check object's cancel and
 * city-code events. When a figure is picked, the edit-result handler calls CheckAttr. CheckAttr
 * looks up the figure's similar-area number by link code in the city's database, fills two
 * DataSets with the matching route and standard-lot rows, and opens a frmCheckAttr form on them.
 * The number is kept in a field and announced through JkoFound. Cancelling, aborting the form or a
 * failed lookup end the session through EndProc and editColor_CheckCancel.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
using Rsn.UIForm;


namespace Rsn
{
    /**
    * @brief	状況類似地域情報の検索、属性チェック実行クラス
    */
	public class CAttrCheckStart
	{
        private CRsnCommon m_RsnCommon;             // システム共通クラス
        private CEditFigure m_EditFigure;           // 地図編集制御クラス
        /// <summary>
        /// Holds the number from the last successful lookup in CheckAttr. It is null until then and
        /// stays unchanged when a lookup finds nothing.
        /// </summary>
        private String m_nActiveJko;                // アクティブ地図時点
        /// <summary>
        /// CheckAttr raises this with null event args right after m_nActiveJko is set, so handlers
        /// can read the number through ActiveJkoNum.
        /// </summary>
        public event EventHandler JkoFound;
        /**
        * @brief	Itemセットタイプコンストラクタ
        * @param	m_RsnCommon			システム共通クラス
        */
        public CAttrCheckStart(CRsnCommon RsnCommon)
        {
            m_RsnCommon = RsnCommon;
            m_EditFigure = RsnCommon.EditFigure;
        }

        public String ActiveJkoNum
        {
            get
            {
                return m_nActiveJko;
            }
        }

        /**
        * @brief	地域情報検索の前処理
        */
        public void CheckConsiArea()
        {
            // 編集操作をアトリビュート的に変更します。
            m_RsnCommon.SetMode(OpMode.DoColoringEditCity);

            // 選択アイテムをクリアして
            m_EditFigure.ResultItem = null;

            // イベントハンドラ登録処理です
            // ２度以上追加してしまうのを防止したい！
            bool bShouldAddHandler = true;
            // The invocation list is only walked when the editor reports at least one subscriber.
            if (m_RsnCommon.EditFigure.EventCount > 0)
            {
                foreach (Delegate del in m_RsnCommon.EditFigure.EditResultMethods.GetInvocationList())
                {
                    // Handlers are matched by method name only, so one registered from any
                    // instance of this class counts as already present.
                    if (del.Method.Name == "m_EditFigure_EditResultForAttrCheck")
                    {
                        bShouldAddHandler = false;
                    }
                }
            }
            // A second registration would make each Set click run the check and open the form
            // twice.
            if (bShouldAddHandler)
            {
                // m_EditFigure.EditResultイベントハンドラを登録
                // EditCommonのEditFigureEndでここで登録したハンドラを削除します
                m_EditFigure.EditResult += new EventHandler(m_EditFigure_EditResultForAttrCheck);
            }

            // 編集対象市区町村
            m_EditFigure.RijProc(EditOpMode.SearchDataSuccession);


            // 表示テーマを削除する
            m_RsnCommon.MapCtrl1.DeleteEditULayer(1);

            // 選択コントロールを登録する
            CEditCheckAttr editColor = m_EditFigure.EditCommon as CEditCheckAttr;
            // If the active edit object is not a CEditCheckAttr, this throws, but the mode and the
            // EditResult handler set above stay in place.
            if (editColor == null)
            {
                throw new Exception("図形の取得に失敗しました。");
            }

            // Unlike EditResult, these two subscriptions are added on every call;
            // editColor_CheckCancel later removes the CheckCancel one.
            editColor.CheckCancel += new EventHandler(editColor_CheckCancel);
            editColor.NotEditCityCode += new EventHandler(editColor_NotEditCityCode);
        }

        // 設定ボタンを押した時のイベント
        public void m_EditFigure_EditResultForAttrCheck(object sender, EventArgs e)
        {
            // Exceptions from the check or the colouring are shown to the user instead of escaping
            // into the editor that raised the event.
            try
            {
                // アクティブな状況変更情報を取得する
                CAMObject am = m_EditFigure.ResultItem;

                // 図形が見つからなかったら処理をしない
                if ( am == null )
                {
                    // A null ResultItem means the click found no figure, so nothing is checked or
                    // coloured.
                    return;
                }

                // 属性チェック処理
                CheckAttr( am, m_RsnCommon.EditCityCode );

                // 属性チェックに使った図形を選択状態にしておく処理（色を塗る）
                if (am.ULayerObject is CUGroup)
                {
                    // クリックした図形が道路リンクの場合はグループ化されている
                    // グループ化されている場合はリンク図形の線を黒く着色
                    foreach (CAMObject line in (am.ULayerObject as CUGroup).ULayerObjects.Search(UFigureType.ULINE))
                    {
                        // 中で着色
                        line.FillColor = Color.Black;
                        // Each line in a grouped figure is coloured black one by one, and the
                        // group figure itself is filled after the loop.
                        m_RsnCommon.MapCtrl1.FillItem(line);
                    }
                }
                // ほかの図形の場合は選択図形を状況を着色
                m_RsnCommon.MapCtrl1.FillItem(am);
            }
            catch (Exception exp)
            {
                CRsnCommon.ShowErrMessage(exp);
            }
        }


        /// <summary>
        /// 属性チェックを行います。
        /// </summary>
        /// <param name="am">クリック対象図形</param>
        /// <param name="CurrentCityCode">クリック対象図形が存在する且つ有する市区町村コード</param>
        public void CheckAttr(CAMObject am, int CurrentCityCode)
        {
            // マウスポインタを変更する
            m_RsnCommon.MapCtrl1.MousePointer = Cursors.WaitCursor;

            // 属性チェックに関係する界を最前面に移動
            m_RsnCommon.MapCtrl1.SetULayerDrawOrder(+16, 100);

            // 属性チェック画面が表示中であればそれを閉じてから続行する
            if (frmCheckAttr.IsShowing)
            {
                // An open check form is closed first, so the form from the previous pick does not
                // stay open while the new lookup runs.
                frmCheckAttr.CloseEditForm();
            }

            // 選択図形が属する状況図を取り出してマージする（線につながる線をすべて取り出す）
            CVerticesList allLineList = new CVerticesList();
            // A clicked figure that does not belong to a group has no polygons to collect here.
            CUGroup amGpObj = am.ULayerObject as CUGroup;
            // rect starts null and is combined with each polygon's point rectangle through the
            // type's | operator.
            CIRect rect = null;
            
            // A figure that is not a CUGroup skips the loop, leaving the list empty and rect null.
            if (amGpObj != null)
            foreach (CAMObject obj in amGpObj.ULayerObjects.Search(UFigureType.UPOLY))
            {
                CUPoly polyObj = obj.ULayerObject as CUPoly;
                if (polyObj == null)
                {
                    // A UPOLY hit whose layer object is not a CUPoly ends the whole check here,
                    // before any database work or form display.
                    return;
                }
                CVertices verties = polyObj.Vertices;
                allLineList.Add(verties);
                CIRect PointRect = CMapFunc.GetPointRect(verties);
                rect |= PointRect;
            }

            // 検索する
            DataSet setRsnStdAttr = new DataSet();
            DataSet setRsnStdNum = new DataSet();
            // nJkoNum keeps the empty string if opening the connection or the first query throws,
            // because the catch below only reports the error.
            String nJkoNum = "";
            // ODBCオブジェクトの生成
            String cnStr = CRsnCommon.GetConStr(CurrentCityCode);
            using (OleDbConnection cn = new OleDbConnection(cnStr))
            {
                try
                {
                    // DB接続
                    cn.Open();

                    // 状況類似IDを取得します。
                    using (OleDbCommand cmd = cn.CreateCommand())
                    {
                        // OLE DB parameters are positional (? markers), so @EL is only a label;
                        // the link code is the single value, with null replaced by an empty
                        // string.
                        cmd.CommandText = "Select " + "JkoNo" + " FROM " + "M_RUIJI" + " Where EL = ?";
                        cmd.Parameters.AddWithValue("@EL", am.LinkCode ?? String.Empty);
                        // ExecuteScalar gives null when no row matches, and that case is handled
                        // below; the cast expects the first column to be text.
                        nJkoNum = (String) cmd.ExecuteScalar();
                        
                        if (nJkoNum == null)
                        {
                            // 認証地域情報の取得の場合（地点した地図がとある市区町村に該当するか）
                            int pointFlag = 0;
                            // pointFlag ends as the Flag of the last polygon in the group, or 0
                            // without one. For example, polygons flagged 13101 then 13102 with
                            // edit city 13102 show the "data not found" message rather than the
                            // "other city" one.
                            if (amGpObj != null)
                            foreach (CAMObject obj in amGpObj.ULayerObjects.Search(UFigureType.UPOLY))
                            {
                                pointFlag = obj.ULayerObject.Flag;
                            }
                            if (pointFlag == m_RsnCommon.EditCityCode)
                            {
                                // 状況類似とれませんでした
                                MessageBox.Show("状況類似地域の属性データの取得に失敗しました。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                // アトリビュートチェックは編集対象市区町村以外では使用できません
                                MessageBox.Show("属性チェックは編集対象市区町村以外では使用できません。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                            CEditCheckAttr editColor = m_EditFigure.EditCommon as CEditCheckAttr;
                            if (editColor == null)
                            {
                                throw new Exception("図形の取得に失敗しました。");
                            }
                            // Teardown order: cancel the check object, end the edit and clear undo
                            // and selection through EndProc, close the form and unhook handlers
                            // through the cancel handler, then reset the mode and end the figure
                            // edit again.
                            editColor.SetCancel();
                            this.EndProc();
                            this.editColor_CheckCancel(null,null);
                            m_RsnCommon.SetMode(OpMode.None);
                            m_RsnCommon.EditFigure.EditFigureEnd();
                            return;
                        }

                        // 状況類似IDを保持する
                        m_nActiveJko = nJkoNum;

                        // 状況類似IDをイベントハンドラ経由で通知する
                        if (JkoFound != null)
                        {
                            JkoFound.Invoke(this, null);
                        }

                        // The EL value is swapped for the found number; every query below keeps
                        // this one ? value.
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@JkoNo", nJkoNum);

                        // 状況類似から得た路線価チェック
                        cmd.CommandText = "SELECT M_ROSEN.EL AS EL, " + "路線番号" + ", " + "状況類似番号" + " ,M_RUIJI.EL " +
                                            " FROM M_ROSEN INNER JOIN M_RUIJI ON M_ROSEN." + "状況類似番号" + " = M_RUIJI.JkoNo" +
                                            " WHERE " + "状況類似番号" + "= ?";

                        // DataAdapter生成
                        OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                        // SQLを作成してデータアダプタに放り込みます。
                        da.Fill(setRsnStdAttr, "状況類似から得た路線価");

                        // 状況類似から得た標準宅地チェック
                        OleDbCommand rsHyojunCmd = da.SelectCommand;
                        // da.SelectCommand is cmd itself, so each block below only replaces the
                        // command text and refills with the same JkoNo parameter.
                        rsHyojunCmd.CommandText = "Select M_HYOJN." + "EL" + " AS EL , " + "標準宅地番号" + ", " + "状況類似番号" + " ,M_RUIJI.EL " +
                                                    " FROM " + "M_HYOJN" + " INNER JOIN M_RUIJI ON M_HYOJN." + "状況類似番号" + " = M_RUIJI.JkoNo" +
                                                    " WHERE " + "状況類似番号" + "=?";

                        // SQLを作成してデータアダプタに放り込みます。
                        da.Fill(setRsnStdAttr, "状況類似から得た標準宅地");

                        // 標準宅地を作成する
                        OleDbCommand StandardJutakuCmd = da.SelectCommand;
                        // setRsnStdAttr receives the route and standard-lot rows that become list
                        // entries, while setRsnStdNum receives the tables passed to CheckLogical.
                        StandardJutakuCmd.CommandText = "Select M_HYOJN." + "EL" + " AS EL , " + "標準宅地番号" + ", " + "状況類似番号" + " ,M_RUIJI.EL " +
                         " FROM " + "M_HYOJN" + " INNER JOIN M_RUIJI ON M_HYOJN." + "状況類似番号" + " = M_RUIJI.JkoNo" +
                         " WHERE " + "状況類似番号" + "=?";

                        // データアダプタに放り込みます。
                        da.Fill(setRsnStdNum, "標準宅地の数");


                        // 路線価線を作成する
                        OleDbCommand RosenKN = da.SelectCommand;
                        RosenKN.CommandText = "SELECT M_ROSEN.EL AS EL, " + "路線番号" + ", " + "状況類似番号" + " ,M_RUIJI.EL " +
                                                " FROM M_ROSEN INNER JOIN M_RUIJI ON M_ROSEN." + "状況類似番号" +
                                                " = M_RUIJI.JkoNo" +
                                                " WHERE " + "状況類似番号" + "= ?";
                        // データアダプタに放り込みます。
                        da.Fill(setRsnStdNum, "路線価線の数");


                        // 主要街路リンクを作成する
                        OleDbCommand StreetLinkCmd = da.SelectCommand;
                        // This is the same route query, narrowed to rows whose main-street flag
                        // column holds the text '1'.
                        StreetLinkCmd.CommandText = "SELECT M_ROSEN.EL AS EL, " + "路線番号" + ", " + "状況類似番号" + " ,M_RUIJI.EL " +
                                                    " FROM M_ROSEN INNER JOIN M_RUIJI ON M_ROSEN." + "状況類似番号" + " = M_RUIJI.JkoNo" +
                                                    " WHERE " + "状況類似番号" + "=?" +
                                                    " AND " + "主要街路FLG" + "= '1'";

                        // データアダプタに放り込みます。
                        da.Fill(setRsnStdNum, "主要街路の数");
                    }

                }
                catch (Exception exp)
                {
                    // The error is reported but not rethrown, so the form below still opens with
                    // whatever tables were filled before the failure.
                    CRsnCommon.ShowErrMessage(exp);
                }
                finally
                {
                    cn.Close();
                }
            }

            // 属性チェック画面が表示中であれば状況数字の書き換えだけでよい
            if (frmCheckAttr.IsShowing)
            {
                // A form still showing at this point is closed and all map fill highlights are
                // cleared before a new form replaces it.
                frmCheckAttr.CloseSingle();
                m_RsnCommon.MapCtrl1.ClearFillItemAll();
            }

            // 属性チェック画面がクローズ中であれば作成する

            // 属性チェック画面の作成
            frmCheckAttr.RememberAMObject = am;

            // はじめの地域にチェックさせる
            frmCheckAttr frm = new frmCheckAttr(m_EditFigure);
            // The form gets the number and both DataSets: the count tables go to CheckLogical, and
            // the row tables go to CreateList together with the clicked figure.
            frm.JkoNo = nJkoNum;
            frm.CheckLogical(setRsnStdNum);
            // 地域情報より得る標準宅地とスタイルのデータを表に出す
            frm.CreateList(setRsnStdAttr, am);

            // 属性チェック画面の表示
            frm.Owner = m_RsnCommon.MainForm;
            // frm_Closed checks this form's DialogResult on close to decide whether the edit must
            // be ended.
            frm.Closed += new EventHandler(frm_Closed);

            // 強制リサイズ
            frm.ResizeControl();

            // shoowで呼び出している間もコントロールを返しているので同じフォームが２回出力されない
            frm.Show();

        }

        // 属性システム格納先フォームがCLOSEされたときのイベント
        void frm_Closed(object sender, EventArgs e)
        {
            // Only an Abort result ends the edit; any other close leaves the edit state and the
            // registered handlers in place.
            bool bNeededToEndProc = false;

            // イベントハンドラのセンダーをキャストする
            frmCheckAttr frmCheck = sender as frmCheckAttr;

            // close直前にresultがabortであれば途中で処理を中断したということ
            if (frmCheck.DialogResult == DialogResult.Abort)
            {
                bNeededToEndProc = true;
                frmCheck.SetCloseFlg();
            }

            if (bNeededToEndProc)
            {
                EndProc();
            }
        }

        /// <summary>
        /// Ends the figure edit, empties the undo buffer and clears the selected item, in that
        /// order; unhooking handlers and resetting the mode are left to editColor_CheckCancel.
        /// </summary>
        private void EndProc()
        {
            // 編集アイテムの終了処理
            m_EditFigure.EditFigureEnd();

            // アンドウバッファの削除
            m_RsnCommon.EditFigure.ClearUndo();

            // リストに選択中の図形を削除する
            m_RsnCommon.EditFigure.ResultItem = null;
        }

        /// <summary>
        /// 属性チェック地图制御イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void editColor_CheckCancel(object sender, EventArgs e)
        {
            // Closing the form, ending the edit and restoring the cursor happen only while a check
            // form is open; the unhooking and redraw below run in every case.
            if (frmCheckAttr.IsShowing)
            {
                frmCheckAttr.CloseSingle();

                // 編集アイテムの終了処理
                m_EditFigure.EditFigureEnd();

                m_RsnCommon.MapCtrl1.MousePointer = Cursors.Default;
            }

            // A new delegate for the same instance method compares equal to the one added in
            // CheckConsiArea, so this detaches it.
            m_EditFigure.EditResult -= new EventHandler(m_EditFigure_EditResultForAttrCheck);

            // 属性チェック時のエディットオブジェクトを取得
            CEditCheckAttr editColor = m_EditFigure.EditCommon as CEditCheckAttr;
            if (editColor != null)
            {
                editColor.CheckCancel -= new EventHandler(editColor_CheckCancel);
            }

            // 属性チェック線を非表示状態にする
            m_RsnCommon.MapCtrl1.ClearULayerDrawToolTip();

            // 画面更新
            m_RsnCommon.MapCtrl1.InvalidateCtrl();

            // 操作モードを変更
            m_RsnCommon.SetMode(OpMode.None);

            // 全体の描画順を再設定する
            m_EditFigure.SetULayerDraw();
        }

        /// <summary>
        /// This static method lets callers without an instance close an open check form, leaving
        /// handlers, mode and edit state untouched.
        /// </summary>
        public static void EditColoringCancel()
        {
            if (frmCheckAttr.IsShowing)
            {
                frmCheckAttr.CloseSingle();
            }
        }

        void editColor_NotEditCityCode(object sender, EventArgs e)
        {
            MessageBox.Show("図形が見つかりません。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // After the message, the common class is asked to start a new area check.
            m_EditFigure.RsnCommon.CheckConsiArea();
        }
	}

}
