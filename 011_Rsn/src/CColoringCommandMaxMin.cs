/*
 * Colors the highest- and lowest-priced figures among m_Data and builds the query behind the
 * attribute list shown afterwards. Start runs the whole pass. It shows a wait cursor and blocks
 * the menu, collects the corners of each figure, and validates prices with CheckPricesVals. It
 * then sorts with IntPriceSorter and builds m_ShowSQL. Last, it lights the map, shows the legend,
 * colors the figures and zooms to the collected extent, holding off repainting until the end. Init
 * must run before the legend is drawn, because it allocates the labels and sets the colors that
 * GetNoteString and GetColorArray return to the base class.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// CColoringCommandMaxMin の概要の説明です。
	/// </summary>
	public class CColoringCommandMaxMin : CColoringCommand
	{
        /// <summary>
        /// SELECT text for the attribute list, built in Start; in every branch the rows are ordered
        /// by price, highest first.
        /// </summary>
        private string m_ShowSQL;
        /// <summary>
        /// Built from m_Data after the price sort; outside the city-wide case it supplies the WHERE
        /// criteria appended to m_ShowSQL.
        /// </summary>
        private CRsnPrices forListShow;
        private bool m_bShowMode = false;
        /// <summary>
        /// Legend labels: index 0 for the highest price, index 1 for the lowest; null until Init
        /// runs.
        /// </summary>
        private string[] m_MaxMinNote;
        private string m_Name;

		public CColoringCommandMaxMin( EColoringStyle	style, EColoringObj Obj )
            : base( style,Obj )
		{
            this.m_NoteKind = Rsn.NoteKind.MaxMin;      // 最高、最低
		}

        public override void Start()
        {

            // 処理中にマウスボタンを押すといろいろまずい事が起きて
            // そのままFormが表示されないままになる事があるので
            // 処理中はマウスボタンの反応を抑える
            m_RsnCommon.MainForm.Cursor = Cursors.WaitCursor;
            SetMainMenu(false);
            m_RsnCommon.MapCtrl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MapCtrl1_MouseDown);

            m_RsnCommon.SetMainText("データーを取得しています・・・");
            object[] OtherData = null;

            // The corners of every coloured figure; the map is zoomed to their extent below.
            CVertices vtCell = new CVertices();
            foreach (CAMObject am in m_Data)
                foreach (IVertex vt in am.Rect.ToVertices()) vtCell.Add(vt);
            // When CheckPricesVals rejects the data, the menu is turned back on and nothing is
            // sorted, colored or zoomed.
            if (!CheckPricesVals(m_Data, OtherData))
            {
                SetMainMenu(true);
                return;
            }

            m_RsnCommon.SetMainText("色塗りの準備をしています・・・");
            // Sort a list to figure out max&min price
            ArrayList.Adapter(m_Data).Sort(new IntPriceSorter());

            //　リスト表示用データを作る
            m_RsnCommon.SetMainText("リスト表示を作成中・・・");

            forListShow = new CRsnPrices(m_Data, m_RsnCommon);

            // The branch depends on which method procCreateRsnPrices points to. For
            // CreateRsnPricesCity the list covers the whole edited city; otherwise it covers only
            // the figures collected in forListShow. In both cases polylines query M_ROSEN joined
            // to R_GAIRO and points query M_HYOJN joined to R_KIJUNN, while any other figure type
            // leaves m_ShowSQL unchanged.
            if (procCreateRsnPrices.Method.Name != "CreateRsnPricesCity")
            {
                if (m_Data.UFType == ActiveMap.Map.MapObject.UFigureType.Polyline)
                {
                    // '路線価図の路線
                    this.m_ShowSQL = "SELECT R_GAIRO.項目," +
                        "M_ROSEN." + "EL" + " , " +
                        "M_ROSEN." + "路線番号" + " , " +
                        "M_ROSEN." + "主要街路FLG" + " , " +
                        "M_ROSEN." + "状況類似番号" + " , " +
                        "M_ROSEN." + "路線価格" + " " +
                        " FROM M_ROSEN INNER JOIN R_GAIRO ON M_ROSEN.主要街路FLG = R_GAIRO.CODE";
                    this.m_ShowSQL += forListShow.MakeCriteriaForWhereIn(m_RsnCommon);
                    this.m_ShowSQL += " Order By 路線価格 DESC";
                }
                else if (m_Data.UFType == ActiveMap.Map.MapObject.UFigureType.Point)
                {
                    // '路線価図の標準地
                    this.m_ShowSQL = "SELECT R_KIJUNN.項目," +
                        "M_HYOJN." + "EL" + " , " +
                        "M_HYOJN." + "標準宅地番号" + " , " +
                        "M_HYOJN." + "基準宅地FLG" + " , " +
                        "M_HYOJN." + "価格" + "," +
                        "M_HYOJN." + "住所" +
                        " FROM M_HYOJN INNER JOIN R_KIJUNN ON M_HYOJN.基準宅地FLG = R_KIJUNN.CODE";
                    this.m_ShowSQL += forListShow.MakeCriteriaForWhereIn(m_RsnCommon);
                    this.m_ShowSQL += " Order By 価格 DESC";
                }
            }
            else
            {
                if (m_Data.UFType == ActiveMap.Map.MapObject.UFigureType.Polyline)
                {
                    // '市街化
                    this.m_ShowSQL = "SELECT R_GAIRO.項目," +
                        "M_ROSEN." + "EL" + " , " +
                        "M_ROSEN." + "路線番号" + " , " +
                        "M_ROSEN." + "主要街路FLG" + " , " +
                        "M_ROSEN." + "状況類似番号" + " , " +
                        "M_ROSEN." + "路線価格" + " " +
                        " FROM M_ROSEN INNER JOIN R_GAIRO ON M_ROSEN.主要街路FLG = R_GAIRO.CODE";
                    // The D5 format zero-pads the city code to five digits, so 1234 becomes
                    // '01234'; D formatting needs an integral value.
                    this.m_ShowSQL += " Where M_ROSEN.CODE='" + String.Format("{0:D5}", m_RsnCommon.EditCityCode) + "' ";
                    this.m_ShowSQL += " Order By 路線価格 DESC";
                }
                else if (m_Data.UFType == ActiveMap.Map.MapObject.UFigureType.Point)
                {

                    // '市街化
                    this.m_ShowSQL = "SELECT R_KIJUNN.項目," +
                        "M_HYOJN." + "EL" + " , " +
                        "M_HYOJN." + "標準宅地番号" + " , " +
                        "M_HYOJN." + "基準宅地FLG" + " , " +
                        "M_HYOJN." + "価格" + "," +
                        "M_HYOJN." + "住所" +
                        " FROM M_HYOJN INNER JOIN R_KIJUNN ON M_HYOJN.基準宅地FLG = R_KIJUNN.CODE";
                    this.m_ShowSQL += " Where M_HYOJN.CODE='" + String.Format("{0:D5}", m_RsnCommon.EditCityCode) + "' ";
                    this.m_ShowSQL += " Order By 価格 DESC";
                }
            }
            // 再描画しない
            m_RsnCommon.MapCtrl1.NotInvalidate = true;
            m_RsnCommon.SetMainText("色塗りを実行しています・・・");
            
            ArrayList.Adapter(m_Data).Sort(new IntPriceSorter());
            SetColorLight();
            ShowNote();
            ColoringExec(m_Data, m_Data.UFType, OtherData);
            // Zooms the map to the box around every corner collected before validation, so all
            // colored figures are in view.
            CIRect ret = CMapFunc.GetPointRect(vtCell);
            m_RsnCommon.MapCtrl1.SetWindowRect(ret);
            // Layers 14 and 15 each get a status message saying a right click ends the coloring
            // and an attribute list follows; other layers keep the previous status text.
            if (m_Data.LayerNo == 14)
            {
                m_RsnCommon.SetMainText("色塗りは右ｸﾘｯｸで終了します。その後、路線価線属性リストが表示されます。");
            }
            else if (m_Data.LayerNo == 15)
            {
                m_RsnCommon.SetMainText("色塗りは右ｸﾘｯｸで終了します。その後、標準宅地属性リストが表示されます。");
            }

            m_bShowMode = true;

            // Repainting, held off during coloring and zooming, is switched back on and done once
            // here.
            m_RsnCommon.MapCtrl1.NotInvalidate = false;
            m_RsnCommon.MapCtrl1.InvalidateCtrl();
            m_RsnCommon.MainForm.Cursor = Cursors.Default;

        }
        public override void ColoringExec(CAMObjects ams, UFigureType type, object[] custum)
        {

        }

        private void MapCtrl1_MouseDown(Object sender, MouseEventArgs e)
        {
        }
        public override void Init()
        {
            // Fills m_NoteInfo.MaxMinColor, the array GetColorArray hands to the legend.
            m_NoteInfo.SetMaxMinColor();

            m_MaxMinNote = new string[2];
            m_MaxMinNote[0] = "最高価格路線";
            m_MaxMinNote[1] = "最低価格路線";
            // HjnSymb coloring uses standard-lot labels instead of route labels.
            if (m_ColoringObj == EColoringObj.HjnSymb)
            {
                m_MaxMinNote[0] = "最高価格標準宅地";
                m_MaxMinNote[1] = "最低価格標準宅地";
            }
        }

        protected override Color[] GetColorArray()
        {
            return m_NoteInfo.MaxMinColor;
        }
        protected override string[] GetNoteString()
        {
            return m_MaxMinNote;
        }
        /// <summary>
        /// Replaces one legend label and returns the new text. idx must be 0 or 1 and Init must
        /// have run; otherwise the array access throws.
        /// </summary>
        public string SetMaxMinNote(int idx, string str)
        {
            return m_MaxMinNote[idx] = str;
        }
        
	}
}
