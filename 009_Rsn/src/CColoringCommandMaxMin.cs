/*
 * Colours the fetched price figures for the max/min map and prepares a price-ordered attribute
 * query for the list view. Start collects the corners of each figure in m_Data and validates the
 * data with CheckPricesVals. It then sorts m_Data with IntPriceSorter and builds m_ShowSQL for a
 * line (street) or symbol (standard lot) layer. Last, it applies colours and the legend, fits the
 * map to the collected corners and repaints. Init loads the max/min colours and picks the two
 * legend labels that GetColorArray and GetNoteString return; until Init runs, the label array is
 * null.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using ActiveMap.Map.MapObject;                     //ActiveMapのObject名前空間
using ActiveMap.Map.MapFigure;

namespace Rsn
{
    /// <summary>
    /// コロ5 個人戦 最高価格・最低価格占有図ロジックを受け持つクラス
    /// </summary>
    public class CColoringCommandMaxMin : CColoringCommand
    {
        /// <summary>
        /// Built by Start as a price-descending SELECT over either M_ROSEN or M_HYOJN, depending on
        /// the figure type of m_Data.
        /// </summary>
        private string m_ShowSQL;  //リスト表示で表示する路線価属性SQLを保存する。DBで作成しておく。
        /// <summary>
        /// Price collection built from the sorted m_Data; in this class it only supplies the
        /// WHERE-IN filter for m_ShowSQL.
        /// </summary>
        private CRsnPrices forListShow;
        private bool m_bShowMode;  //最高価格路線か最低価格路線かの判定フラグ
        /// <summary>
        /// Two legend labels, index 0 for the highest price and index 1 for the lowest, filled by
        /// Init.
        /// </summary>
        private string[] m_MaxMinNote;

        string m_Name;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="style"></param>
        /// <param name="Obj"></param>
        public CColoringCommandMaxMin(EColoringStyle style, EColoringObj Obj)
            : base(style, Obj)
        {
            // Marks the legend kind as MaxMin.
            m_NoteKind = NoteKind.MaxMin;
        }

        /// <summary>
        /// 色塗りの開始をコマンド側で分岐して実行する
        /// </summary>
        public override void Start()
        {

            //まず最初に処理中であることをユーザーに伝える
            m_RsnCommon.MainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            //ボタンを使用不可にする
            SetMainMenu(false);
            //イベントの追加
            m_RsnCommon.MapCtrl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MapCtrl1_MouseDown);
            //色塗り処理中によるユーザーガイダンスの表示
            m_RsnCommon.SetMainText("データーを取得しています・・・");
            //データを取得する。////////////////////////////////////////////////////////////////

            object[] custum = null;

            // Holds the corners of every coloured figure; GetPointRect below turns them into the
            // map extent.
            CVertices v = new CVertices();//マップ表示範囲を計算するために検索した世帯全体の図形の頂点を抽出する
            // Each figure's bounding rectangle contributes its vertices, so v spans every figure
            // in m_Data as it stands when Start is called.
            foreach (CAMObject am in m_Data)
                foreach (IVertex vt in am.Rect.ToVertices()) v.Add(vt);
            // On failure the menu is re-enabled, the MouseDown handler added above is removed
            // and the cursor is restored.
            if (!CheckPricesVals(m_Data, custum))
            {//条件チェックは共通
                SetMainMenu(true);
                m_RsnCommon.MapCtrl1.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.MapCtrl1_MouseDown);
                m_RsnCommon.MainForm.Cursor = System.Windows.Forms.Cursors.Default;
                return;//データが取得できないとき
            }

            //色データ配列の作成///////////////////////////////////////////////////////////////           
            m_RsnCommon.SetMainText("色塗りの準備をしています・・・");
            // ArrayList.Adapter wraps m_Data as an IList so it is sorted in place, and the
            // CRsnPrices built below sees the figures in that order.
            ArrayList.Adapter(m_Data).Sort(new IntPriceSorter());//'20100615　降順にソートする
            //リスト表示は整理が終わった後から「リスト表示の作成を始める」
            m_RsnCommon.SetMainText("リスト表示を作成中・・・");
            // Built after the sort, so its order follows m_Data.
            forListShow = new CRsnPrices(m_Data, m_RsnCommon);
            //路線価属性　データセット作成///////////////////////////////////////////////////////
            //市全域用
            if (procCreateRsnPrices.Method.Name != "CreateRsnPricesCity")
            {
                // The branch depends on the delegate's method name: any creator other than
                // CreateRsnPricesCity filters rows with a WHERE-IN built from the selected prices,
                // while the city-wide creator filters by city code.
                if (m_Data.UFType == UFigureType.Line)
                {
                    // Street layer: joins M_ROSEN to R_GAIRO on 主要街路FLG to get the category label
                    // along with EL, route number, similarity number and price.
                    m_ShowSQL = "SELECT R_GAIRO.項目," + "EL" +
                        " , " + "路線番号" +
                        " , " + "主要街路FLG" +
                        " , " + "状況類似番号" +
                        " , " + "路線価格" +
                        " FROM M_ROSEN INNER JOIN R_GAIRO ON M_ROSEN.主要街路FLG = R_GAIRO.CODE";
                    // The filter built by MakeCriteriaForWhereIn is appended before the ORDER BY,
                    // which has to come last.
                    m_ShowSQL += forListShow.MakeCriteriaForWhereIn(m_RsnCommon);
                    m_ShowSQL += " Order By 路線価格 DESC";  //'20120411ADD
                }//基準宅地の時。
                else if (m_Data.UFType == UFigureType.Symb)
                {
                    // Standard-lot layer: joins M_HYOJN to R_KIJUNN on 基準宅地FLG and returns the
                    // label, EL, lot number, price and address.
                    m_ShowSQL = "SELECT R_KIJUNN.項目," + "EL" +
                        " , " + "標準宅地番号" +
                        " , " + "基準宅地FLG" +
                        " , " + "価格" +
                        "," + "住所" +
                        " FROM M_HYOJN INNER JOIN R_KIJUNN ON M_HYOJN.基準宅地FLG = R_KIJUNN.CODE";//'20110310 ChangeQUERY
                    m_ShowSQL += forListShow.MakeCriteriaForWhereIn(m_RsnCommon);
                    m_ShowSQL += " Order By 価格 DESC";  //'20120411ADD
                }
            }
            else
            {//コロ9と10の市域のとき
                if (m_Data.UFType == UFigureType.Line)
                {
                m_ShowSQL = "SELECT R_GAIRO.項目," + "EL" +
                        " , " + "路線番号" +
                        " , " + "主要街路FLG" +
                        " , " + "状況類似番号" +
                        " , " + "路線価格" +
                        " FROM M_ROSEN INNER JOIN R_GAIRO ON M_ROSEN.主要街路FLG = R_GAIRO.CODE";
                // The edit city code is zero-padded to five digits to compare with M_ROSEN.CODE;
                // e.g. 1234 becomes 01234.
                m_ShowSQL += " Where M_ROSEN.CODE='" + string.Format("{0:D5}", m_RsnCommon.EditCityCode) + "' ";
                m_ShowSQL += " Order By 路線価格 DESC";  //'20120411ADD
                }//基準宅地の時。
                else if (m_Data.UFType == UFigureType.Symb)
                {
                    m_ShowSQL = "SELECT R_KIJUNN.項目," + "EL" +
                     " , " + "標準宅地番号" +
                     " , " + "基準宅地FLG" +
                     " , " + "価格" +
                     "," + "住所" +
                     " FROM M_HYOJN INNER JOIN R_KIJUNN ON M_HYOJN.基準宅地FLG = R_KIJUNN.CODE";//'20110310 ChangeQUERY
                // Same five-digit padding as the street query, compared here against M_HYOJN.CODE.
                m_ShowSQL = m_ShowSQL + " Where M_HYOJN.CODE='" + string.Format("{0:D5}", m_RsnCommon.EditCityCode) + "' ";//'20110606 changeQUERY
                m_ShowSQL += " Order By 価格 DESC";  //'20120411ADD
                }


            }////////////////////////////////////////////////////////////////////////////////////
            //色塗り開始の通知
            m_RsnCommon.MapCtrl1.NotInvalidate = true;
            m_RsnCommon.SetMainText("色塗りを実行しています・・・");
            //設定
            ArrayList.Adapter(m_Data).Sort(new IntPriceSorter());//'20100615　降順にソートする

            SetColorLight();
            ShowNote();//色塗りの営業と凡例表示
            //色塗りを実行する
            ColoringExec(m_Data, m_Data.UFType, custum);
            //対象都道府県の範囲をマップ表示する
            CIRect rect = CMapFunc.GetPointRect(v);
            // Zooms the map to the rectangle around the collected corners, so the coloured figures
            // are in view.
            m_RsnCommon.MapCtrl1.SetWindowRect(rect);
            /////////////
            if (m_Data.LayerNo == 14)
            {
                // Layer 14 gets the street-list hint and layer 15 the standard-lot hint; any other
                // layer keeps the previous status text.
                m_RsnCommon.SetMainText("色塗りは右ｸﾘｯｸで終了します。その後、路線価線属性リストが表示されます。");
            }
            else if (m_Data.LayerNo == 15)
            {
                m_RsnCommon.SetMainText("色塗りは右ｸﾘｯｸで終了します。その後、標準宅地属性リストが表示されます。");
            }
            m_bShowMode = true;
            //色塗りの完了
            m_RsnCommon.MapCtrl1.NotInvalidate = false;
            // Repaints were held off by NotInvalidate while the legend and colours were applied;
            // one forced repaint now shows the result.
            m_RsnCommon.MapCtrl1.InvalidateCtrl();
            m_RsnCommon.MainForm.Cursor = System.Windows.Forms.Cursors.Default;

        }
        /// <summary>
        /// 色塗りを行う
        /// </summary>
        /// <param name="ams"></param>
        /// <param name="type"></param>
        /// <param name="custum"></param>
        public override void ColoringExec(CAMObjects ams, UFigureType type, object[] custum)
        {
        }

        /// <summary>
        /// マップ上でマウスが押されたときの処理
        /// </summary>
        private void MapCtrl1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// 各色塗りコマンド毎の初期化処理
        /// </summary>
        public override void Init()
        {
            // Loads the max/min colour pair into m_NoteInfo, which GetColorArray later returns as
            // MaxMinColor.
            m_NoteInfo.SetMaxMinColor();

            // Street wording is the default; the HjnSymb object switches both labels to
            // standard-lot wording.
            m_MaxMinNote = new string[2];
            m_MaxMinNote[0] = "最高価格路線";
            m_MaxMinNote[1] = "最低価格路線";
            if (m_ColoringObj == EColoringObj.HjnSymb)
            {
                m_MaxMinNote[0] = "最高価格標準宅地";
                m_MaxMinNote[1] = "最低価格標準宅地";
            }
        }

        /// <summary>
        /// 色データ配列を返す
        /// </summary>
        /// <returns></returns>
        protected override Color[] GetColorArray()
        {
            return m_NoteInfo.MaxMinColor;
        }

        /// <summary>
        /// 凡例名称を返す
        /// </summary>
        /// <returns></returns>
        protected override string[] GetNoteString()
        {
            return m_MaxMinNote;
        }

        /// <summary>
        /// 凡例名称を変更する
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public string SetMaxMinNote(int idx, string str)
        {
            // Overwrites one label and returns the new text; an idx other than 0 or 1 throws, as
            // does any call before Init.
            return m_MaxMinNote[idx] = str;
        }
    }
}
