/*
 * Prints map areas through an AmPrinter bound to a MapCtrl, using user layer LAYER_NO for
 * on-screen helper figures. In normal mode the user picks a rectangle on that layer and
 * Preview/Print send that rectangle, or the current view at m_Scale, to the printer. In split mode
 * GetKuwariCalcEx first works out how many paper-sized tiles cover a city or a given area,
 * KuwariDraw draws numbered tile rectangles, and Preview_Kuwari/Print_Kuwari print one tile or the
 * whole set. The constructor chooses which AfterPrintMap handler decorates each page with titles,
 * a 3x3 neighbour index and legends (drawn by the nested CRsnDrawWMF). SetRsnCommon must be called
 * right after construction, because handlers, zoom changes and Dispose all use m_Common; Dispose
 * removes the handlers again.
 */
using System;

using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ActiveMap.Map.MapObject;

namespace Rsn
{
    /// <summary>
    /// 路・路線・図郭の印刷
    /// </summary>
    public class CRsnPrinter
    {

        /// <summary>
        /// Chosen once in the constructor. Dispose reads m_Mode to decide which event handlers to
        /// remove, so it has to match the value the constructor used.
        /// </summary>
        public enum PrinModeEnum
        {
            NormalPrintmode = 0,			//通常印刷
            KuwariPrintmode = 1,			//区割印刷
        };
        /// <summary>
        /// Both the user-drawn print rectangle and the tile rectangles with their number labels
        /// live on this layer. Preview and print turn the layer's drawing off around the printer
        /// call so these helper figures do not appear on paper.
        /// </summary>
        public const int LAYER_NO = 150;		//印刷用レイヤー番号
        private const int intPntA4Y_X = 260;		//Ｙ形印刷 基準上幅
        private const int intPntA4Y_Y = 155;		//Ｙ形印刷 基準上幅Ｙ座標
        private const int IntPntA4T_X = 70;		//Ｔ形印刷基準上幅ｘ座標
        private const int IntPntA4T_Y = 246;		//Ｔ形印刷 Y座標
        private const int IntPntA3Y_X = 375;		//３形印刷 基準上幅
        private const int IntPntA3Y_Y = 224;		//３形印刷 Y座標
        private const int IntPntA3T_X = 257;		//３形印刷 ｔ字座標
        private const int IntPntA3T_Y = 358;		//３形印刷 Y座標
        private const int intPntA0Y_X = 1105;	//路線価印刷 基準上幅
        private const int intPntA0Y_Y = 760;		//路線価印刷 基準上幅Ｙ座標
        private const int intPntA0T_X = 765;		//路線価印刷 ｔ字座標
        private const int intPntA0T_Y = 1090;	//路線価印刷 Y座標
        private const int intPntA1Y_X = 785;		//路線印刷 基準上幅
        private const int intPntA1Y_Y = 490;		//路線印刷 Y座標
        private const int intPntA1T_X = 525;		//路線印刷 ｔ字座標
        private const int intPntA1T_Y = 770;		//路線印刷 Y座標
        /// <summary>
        /// 印刷用紙サイズ
        /// </summary>
        private const int A0_W = 841;
        /// <summary>
        /// Widths and heights in millimetres of the ISO 216 A sizes, given in portrait.
        /// GetPaperKuwariHW swaps them according to m_PrinType.
        /// </summary>
        private const int A0_H = 1189;
        private const int A1_W = 594;
        private const int A1_H = 841;
        private const int A3_W = 297;
        private const int A3_H = 420;
        private const int A4_W = 210;
        private const int A4_H = 297;

        //罫線：上部用紙余白(印刷描画用)
        private const int A3_MarignT = 15;
        /// <summary>
        /// Margins in millimetres. The A3 top margin is used by the whole-set calculations, where
        /// it is subtracted from the paper size.
        /// </summary>
        private const int A3_MarignB = 10;
        private const int A3_MarignL = 10;
        private const int A3_MarignR = 10;
        /// <summary>
        /// The A4T set is used when m_PrinType is true and the A4Y set when it is false, both in
        /// GetKuwariCalcEx and SetOneKuwariPaperMargin. A4Y_MarignT also gives the box size of the
        /// neighbour index drawn in DrawIndexRect.
        /// </summary>
        private const int A4T_MarignT = 30;
        private const int A4T_MarignB = 10;
        private const int A4T_MarignL = 10;
        private const int A4T_MarignR = 10;
        private const int A4Y_MarignT = 20;
        private const int A4Y_MarignB = 30;
        private const int A4Y_MarignL = 10;
        private const int A4Y_MarignR = 10;

        private CRsnDrawWMF m_WmfDraw;						//印刷専用wmfクラス
        private AmPrinter m_AmPrinter;					//ＡｃｔｉｖｅＭａｐ標準印刷コントロールオブジェクト
        private MapCtrl m_MapCtrl;						//ＡｃｔｉｖｅＭａｐＭａｐコントロールオブジェクト
        private CAMObject m_AmObj;						//編集範囲設定図形
        private CPrintScaleBar m_PrtScaleBar;            //スケールバー用印刷クラス
        /// <summary>
        /// Besides choosing the margin set, this flag selects the page decoration: true runs
        /// SouzokuPrintMain and false runs KoteiPrintMain. When it is false, GetPaperKuwariHW puts
        /// the longer paper side on x.
        /// </summary>
        public bool m_PrinType; 						//印刷物の種類(False:通常の縦、Ture：:通常の横）
        /// <summary>
        /// 0 means the whole tile set and 1..N means one tile. It is set by
        /// Preview_Kuwari/Print_Kuwari before the printer runs and is read back in the
        /// AfterPrintMap handler.
        /// </summary>
        private int m_PrinIndex;						    //区割り印刷でプレビュー、印刷をする印刷物index
        /// <summary>
        /// Set to true by Preview_Kuwari and to false by Print and Print_Kuwari. When it is true,
        /// page headers show a fixed "1/1" instead of m_PritCnt/m_PritNum.
        /// </summary>
        public bool m_PraviewFlg;						//区割り印刷でプレビューかどうか判定する
        /// <summary>
        /// m_PritNum and m_PritCnt are not changed here. Callers set them, and they are only read
        /// when the page counter in the header is built.
        /// </summary>
        public int m_PritNum;							//印刷物の総数
        public int m_PritCnt;							//印刷物の現在の印刷している印刷物のＩＮＤＥＸ
        public PrinModeEnum m_Mode;					//印刷の全体の設定
        /// <summary>
        /// A scale denominator such as 2500. It starts from the map's scale and CheckScale replaces
        /// it. GetKuwariCalcEx uses it to turn paper millimetres into ground distance.
        /// </summary>
        public int m_Scale;							//印刷縮尺

        public string m_title = "";					//タイトル枠のタイトル
        public string m_center_title = "";		//印刷センター見出しに、市町名、調整区域、官公署地名、固定資産補助地名を埋める
        public string m_left_title = "";

        private bool m_EditRectFlg = false;			//編集範囲設定図形を作成済みかどうか
        private bool m_MoveRectFlg = false;			//編集範囲設定図形を移動中どうか

        /// <summary>
        /// Tiles are stored in row-major order, top row first and left to right within a row. The
        /// code indexes them from 1 to Count, so tile number equals position; JumpItem's range
        /// check and DrawIndexRect's neighbour arithmetic both depend on this.
        /// </summary>
        public CAMObjects m_CutItems;					//区割りされた図形を管理
        private CAMObject m_JumpMarkAm = null;			//印刷している図形を知らせる
        /// <summary>
        /// In map coordinates where y grows upward, so Top is greater than Bottom. GetKuwariCalcEx
        /// fills it through GetCitySize or GetAreaSize, and it must be set before KuwariDraw runs.
        /// </summary>
        private CIRect m_CityRect = null;				//区域の大きさを管理（印刷できる範囲ｍ)
        /// <summary>
        /// m_MapPaperW and m_MapPaperH give the extent of one tile in map units, converted from
        /// ground distance by DistanceToMapXY.
        /// </summary>
        private int m_MapPaperW;						//地図用紙の幅(ｍ)
        private int m_MapPaperH;						//地図用紙の高さ(ｍ)
        /// <summary>
        /// Text size for the tile number labels. It is derived from the tile height and capped at
        /// 32767 in OneRectDraw.
        /// </summary>
        private int m_FontSize;							//用紙指定印刷の最初の画面を作成するの文字の高さ
        private CRsnCommon m_Common;					//印刷ツール共通部
        /// <summary>
        /// m_KuwariX and m_KuwariY are the tile columns and rows. Their product is the tile count
        /// returned by GetKuwariCalcEx.
        /// </summary>
        public int m_KuwariX;							//用紙指定印刷のX軸インデックス数
        public int m_KuwariY;							//用紙指定印刷のｙ軸インデックス数
        private CEditFigure m_EditFigure;               //編集ツール図形作成クラス

        /// <summary>
        /// Magenta cross-hatch used by JumpItem to mark the tile currently shown.
        /// </summary>
        private readonly Color MARK_COLOR = Color.Magenta;
        private readonly FillStyleEnum MARK_FILLSTYLE = FillStyleEnum.CrossDiagFill;

        /// <summary>
        /// Written only through the setter below and reset in Dispose. KuwariDraw reads it: City
        /// anchors the grid at the area's top-left corner, and any other value centres the grid
        /// over the area.
        /// </summary>
        private PrintSplitType	m_SplitType;
        public PrintSplitType SplitType
        {
            set { m_SplitType = value; }
        }

        #region 主処理

        public CRsnPrinter(AmPrinter prinobj, MapCtrl mapobj, PrinModeEnum mode)
		{
            // The scale bar helper and the legend drawer are created before anything else so both
            // AfterPrintMap handlers can use them.
            m_PrtScaleBar = new CPrintScaleBar(mapobj);
			m_WmfDraw = new CRsnDrawWMF();
			m_AmPrinter = prinobj;
			m_MapCtrl   = mapobj;
            m_AmPrinter.MapView  = (IAmPrint)m_MapCtrl;
            m_AmPrinter.MapScale = m_MapCtrl.MapScale;
            m_Scale              = m_MapCtrl.MapScale;
			m_Mode      = mode;
			// LAYER_NO is prepared before any figure goes on it. Common display is turned off for
			// rectangles and text, figures are not written to the layer database, and drawing of
			// the layer is enabled.
			m_MapCtrl.SetULayerCommonDisp(LAYER_NO, UFigureType.Rect, CommonDispMode.Nodisp);
			m_MapCtrl.SetULayerCommonDisp(LAYER_NO, UFigureType.Text, CommonDispMode.Nodisp);
			m_MapCtrl.ToULayDatabase = false;
			m_MapCtrl.SetDrawULayer(LAYER_NO, true);
			m_EditRectFlg = false;
			// Normal mode listens for figure selection and mouse-up so the user can pick and move
			// a print rectangle, and its AfterPrintMap only adds a scale bar. Split mode hooks
			// only the page-decoration handler.
			if(m_Mode == PrinModeEnum.NormalPrintmode)
			{
				m_AmPrinter.DocumentName = "地図印刷";
				m_MapCtrl.SelectItemResult += new SelectItemResultEventHandler(m_MapCtrl_SelectItemResult);
				m_MapCtrl.MouseUp          += new System.Windows.Forms.MouseEventHandler(this.m_MapCtrl_MouseUp);
				m_AmPrinter.AfterPrintMap  += new PrintMapEventHandler(this.m_AmPrinter_AfterPrintMap);

			}
			else 
			{
				m_AmPrinter.DocumentName = "管内分割印刷";
				m_AmPrinter.AfterPrintMap  += new PrintMapEventHandler(this.m_AmPrinter_KuwariAfterPrintMap);
			}
			//マージンは手動で設定するには左右、上下並びに同じにしない　とエラーが発生する
			m_AmPrinter.MarginBottom = 10;
			m_AmPrinter.MarginLeft   = 10;
			m_AmPrinter.MarginRight  = 10;
			m_AmPrinter.MarginTop    = 10;
			// The tile list starts empty; KuwariDraw fills it.
			m_CutItems = new CAMObjects();
			m_CutItems.Clear();
		}
		/// <summary>
		/// SelectItem and DoubleClick both store the chosen figure in m_AmObj as the print area,
		/// set the layer to Nomenu and raise m_EditRectFlg. The next MouseUp then restores scroll
		/// mode 1. Only SelectItem repaints. Move applies the move and resets the pointer.
		/// </summary>
		private void m_MapCtrl_SelectItemResult(object sender, SelectItemResultEventArgs e)
		{
			switch(e.SelectMode)
			{
				case SelectModeEnum.SelectItem:			//図形選択モード
					m_AmObj = ((MapCtrl)sender).SelectItem;
					m_MapCtrl.EditUlayer(LAYER_NO, ULayerModeEnum.Nomenu);
					m_Common.SetMainText("");
					m_MapCtrl.InvalidateCtrl();
					m_EditRectFlg = true;
					break;
			
				case SelectModeEnum.Move:
					m_MapCtrl.MoveItem();
					m_MapCtrl.MousePointer = null;
					m_MapCtrl.InvalidateCtrl();
					break;

				case SelectModeEnum.DoubleClick:		//ダブルクリック
					m_AmObj = ((MapCtrl)sender).SelectItem;
					m_MapCtrl.EditUlayer(LAYER_NO, ULayerModeEnum.Nomenu);
					m_Common.SetMainText("");
					m_EditRectFlg = true;
					break;
			}
		}
		
		/// <summary>
		/// Teardown runs in this order: handlers are removed; in split mode the layer zoom is put
		/// back to the 100000 setting, which needs m_Common; menus are re-enabled; the mode is
		/// cleared; metafiles are released; the tile list is emptied and set to null;
		/// PrintRectCancel deletes the layer's figures. Because m_CutItems is null afterwards, the
		/// instance cannot be reused.
		/// </summary>
		public void Dispose()
		{
			m_SplitType = PrintSplitType.None;
			if(m_Mode == PrinModeEnum.NormalPrintmode)
			{
				m_MapCtrl.SelectItemResult -= new SelectItemResultEventHandler(this.m_MapCtrl_SelectItemResult);
				m_AmPrinter.AfterPrintMap -= new PrintMapEventHandler(this.m_AmPrinter_AfterPrintMap);    					
				m_MapCtrl.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.m_MapCtrl_MouseUp);
			}
			else 
			{
				m_AmPrinter.AfterPrintMap -= new PrintMapEventHandler(this.m_AmPrinter_KuwariAfterPrintMap);
				PrintZoomChange(false);
			}
			if(m_Common.MainForm != null)	m_Common.MainForm.SetMenuEnabled(true);
			m_Common.SetMode(OpMode.None);	
			m_WmfDraw.Dispose();
			m_CutItems.Clear();
			m_CutItems= null;
			PrintRectCancel();				
		}
		public void SetEditFigure(CEditFigure EditFigure)
		{
			m_EditFigure = EditFigure;
		}
		/// <summary>
		/// Besides storing the common object, this puts the application into print mode, closes the
		/// edit menu and disables the main menu, which Dispose re-enables. It also hands the object
		/// to the legend drawer, whose KoteiDraw reads EnvInfo from it.
		/// </summary>
		public void SetRsnCommon(CRsnCommon common)
		{
			m_Common = common;
			m_Common.SetMode(OpMode.Print);	
			if(m_Common.MainForm != null)
			{
				m_Common.EditMenuClose();
				m_Common.MainForm.SetMenuEnabled(false);
			}
			m_WmfDraw.m_RsnCommon = common;
		}
		/// <summary>
		/// 印刷前にズームを設定する
		/// </summary>
		/// <param name="flg">True:図割なので200000  False:全域図割なので100000</param>
		private void PrintZoomChange(bool flg)
		{
			// The layer number and map client id are looked up for the city being edited. Passing
			// true sets that layer's minimum zoom from scale 200000 just before a whole-set
			// preview or print; passing false puts it back to the 100000 setting. Only the false
			// branch repaints, since the true branch is followed directly by the printer call.
			int CityCode;
			int mapid;
			CityCode = m_Common.GetLayerNo(DataKind.Rij, m_Common.EditCityCode);
			mapid    = m_Common.GetMapClientID(m_Common.EditCityCode);
			if(flg)
			{
				//図割なので200000
				m_MapCtrl.SetULayerZoomMin(mapid, CityCode, m_MapCtrl.MapScaleToZoomSize(200000));
			}
			else 
			{
				//全域図割なので100000
				m_MapCtrl.SetULayerZoomMin(mapid, CityCode, m_MapCtrl.MapScaleToZoomSize(100000));
			}
            m_MapCtrl.SetULayerCommonDisp(mapid, CityCode, UFigureType.Polygon, CommonDispMode.Nodisp);
			m_MapCtrl.SetULayerCommonDisp(mapid, CityCode, UFigureType.Text   , CommonDispMode.Nodisp);
			if(flg){}
			else
			{
				m_MapCtrl.InvalidateCtrl();
			} 
		}

		/// <summary>
		/// Layer figures are deleted only when tiles exist. The tile list and the highlight
		/// reference are always cleared.
		/// </summary>
		public void KuwariClear()
		{
			if(0 < m_CutItems.Count)
			{
				m_MapCtrl.DeleteEditULayer(LAYER_NO);
				m_MapCtrl.InvalidateCtrl();
			}
			m_CutItems.Clear();
			m_JumpMarkAm = null;
		}
		#endregion

		#region 印刷情報設定
		/// <summary>
		/// 印刷が利用できるかチェック
		/// </summary>
		public bool CheckUsedPrinter()
		{
			// A failure to read printer information shows up as both dimensions being zero; a
			// printer reporting only one zero dimension still passes.
			if((m_AmPrinter.PrinterHeight == 0) && (m_AmPrinter.PrinterWidth == 0))
			{
				MessageBox.Show("プリンター情報取得に失敗しました。",
					"印刷",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return false;
			}

			return true;
		}
		/// <summary>
		/// Convert.ToInt32 throws FormatException for non-numeric text and returns 0 for null. The
		/// values go to the printer unchecked.
		/// </summary>
		public void SetMargin(string left, string right, string top, string bottom)
		{
			m_AmPrinter.MarginLeft   = Convert.ToInt32(left);
			m_AmPrinter.MarginRight  = Convert.ToInt32(right);
			m_AmPrinter.MarginTop    = Convert.ToInt32(top);
			m_AmPrinter.MarginBottom = Convert.ToInt32(bottom);
		}
		/// <summary>
		/// Both modes offer the same six scales, and 2500 is preselected. CheckScale accepts any
		/// typed value from 500 to 50000, so entries beyond this list are possible.
		/// </summary>
		public void SetZoomCboText(ComboBox cbo)
		{
			cbo.Items.Clear();
			if(m_Mode == PrinModeEnum.NormalPrintmode)
			{
				//通常
				cbo.Items.Add("500");
				cbo.Items.Add("1000");
				cbo.Items.Add("2500");
				cbo.Items.Add("5000");
				cbo.Items.Add("10000");
				cbo.Items.Add("25000");
			}
			else
			{
				//区割り印刷
				cbo.Items.Add("500");
				cbo.Items.Add("1000");
				cbo.Items.Add("2500");
				cbo.Items.Add("5000");
				cbo.Items.Add("10000");
				cbo.Items.Add("25000");

			}
			cbo.Text = "2500";

		}
		/// <summary>
		/// Parsing errors of any kind, including overflow, fall into the catch. Bounds are
		/// inclusive: "500" and "50000" pass, "499" fails. For example "2500" sets the printer to
		/// scale 2500 in WidthToScale mode and sets m_Scale to 2500. m_Scale changes only on
		/// success.
		/// </summary>
		public bool CheckScale(string scale)
		{
			int width;
			try
			{
				 width = int.Parse(scale);
				if(width < 500)
				{
					MessageBox.Show("指定範囲内の縮尺にしてください。(500～50000)",
						"印刷",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					return false;
				}
				else if(width > 50000)
				{
					MessageBox.Show("指定範囲内の縮尺にしてください。(500～50000)",
						"印刷",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					return false;
				}
				m_AmPrinter.MapScale = width;
				m_AmPrinter.PrintType = AMPrintType.WidthToScale;
			}
			catch
			{
				MessageBox.Show("縮尺に正しい数字を入力してください。",
					"印刷",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return false;
			}
			 m_Scale = width;
			return true;
		}

		#endregion

		#region　区割印刷

		/// <summary>
		/// 区割印刷中に図のページにジャンプする
		/// </summary>
		/// <param name="index"></param>
		public void JumpItem(int index)
		{
			// The index is 1-based; 0 and out-of-range values do nothing. The previous highlight
			// is cleared first so only one tile is ever marked. The style is then set on the tile
			// object, the tile is filled, and the map view jumps to it.
			if(0 < index && index <= m_CutItems.Count)
			{
				if(m_JumpMarkAm != null)   m_MapCtrl.ClearFillItem(m_JumpMarkAm);
				m_JumpMarkAm = (CAMObject)m_CutItems[index];                
				m_JumpMarkAm.BorderWidth = 5;
				m_JumpMarkAm.BorderColor = MARK_COLOR;
				m_JumpMarkAm.FillColor   = MARK_COLOR;
				m_JumpMarkAm.FillStyle   = MARK_FILLSTYLE;
				m_MapCtrl.FillItem(m_JumpMarkAm);
				m_MapCtrl.JumpItem((CAMObject)m_CutItems[index]);
			}
		
		}
		/// <summary>
		/// 全域を印刷できるようにズームを調節する
		/// A3は固定とする
		/// </summary>
		/// <returns></returns>
		private bool AllKuwariCale2()
		{
			// Fits the whole tile grid onto A3 landscape. Tile 1 supplies the top-left corner and
			// the last tile the bottom-right, which works because tiles are stored row-major. The
			// grid is enlarged by 20% and the longer side is matched to the paper's aspect ratio.
			if(m_CutItems.Count == 0) return false;
			if(!CheckPaperA3())
			{
				MessageBox.Show("全域印刷はA3横のみです。プリンター設定をしてください。",
					"印刷",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return false;
			}
			int topx, topy;
			int bottomx, bottomy;
			int x, y;
			//１枚目の左上
			topx = ((CAMObject)m_CutItems[1]).Rect.Left;
			topy = ((CAMObject)m_CutItems[1]).Rect.Top;
			//盤面最後の右下
			bottomx = ((CAMObject)m_CutItems[m_CutItems.Count]).Rect.Right - topx + 1;
			bottomy = topy - ((CAMObject)m_CutItems[m_CutItems.Count]).Rect.Bottom + 1;
			//全域のサイズ
			Rectangle rtCity  = new Rectangle(topx, topy, bottomx, bottomy);

			int paperw, paperh;
			// The printer's paper size, divided by 10, is converted from thousandths of an inch to
			// hundredths of a millimetre.
			paperw = PrinterUnitConvert.Convert(m_AmPrinter.PaperInchWidth / 10, PrinterUnit.ThousandthsOfAnInch, PrinterUnit.HundredthsOfAMillimeter);
			paperh = PrinterUnitConvert.Convert(m_AmPrinter.PaperInchHeight / 10, PrinterUnit.ThousandthsOfAnInch, PrinterUnit.HundredthsOfAMillimeter);
			int paperwm, paperhm;
			// The margin subtracted here, 10 on the sides and bottom and A3_MarignT on top, is the
			// same margin written to the printer on the next lines.
			paperwm = (paperw -10 -10 )				 * 1000 / 1000;
			paperhm = (paperh -A3_MarignT -10 )		 * 1000 / 1000;
			m_AmPrinter.MarginBottom = 10;
			m_AmPrinter.MarginLeft   = 10;
			m_AmPrinter.MarginTop    = A3_MarignT;
			m_AmPrinter.MarginRight  = 10;
			int initwidth = (int)m_MapCtrl.DistanceToMapXY(DistanceMapMode.DMapX,paperwm);
			int initheight = (int)m_MapCtrl.DistanceToMapXY(DistanceMapMode.DMapY,paperhm);
			// Here x holds the vertical span and y the horizontal one. Example: a grid 10000 wide
			// and 6000 high gives 7200 <= 12000, so y = 12000 and x = 12000 * initheight /
			// initwidth.
			if((int)(rtCity.Height * 1.2) <= (int)(rtCity.Width * 1.2))
			{
				y = (int)(rtCity.Width * 1.2);
				x = y * initheight / initwidth;
			}
			else
			{
				x = (int)(rtCity.Height * 1.2);
				y = x * initwidth / initheight;
					
			}	
			// The print window is centred on the midpoint of the grid's outer corners. Top adds
			// half the span because map y grows upward.
			m_AmPrinter.rtPrintMap.Top = (int)(m_CutItems[1].Rect.Top + m_CutItems[(m_CutItems.Count)].Rect.Bottom) /2 + x /2;
			m_AmPrinter.rtPrintMap.Left = (int)(m_CutItems[1].Rect.Left + m_CutItems[(m_CutItems.Count)].Rect.Right) /2 -y/2;
			m_AmPrinter.rtPrintMap.Bottom = (int)(m_CutItems[1].Rect.Top + m_CutItems[(m_CutItems.Count)].Rect.Bottom) /2 - x /2;
			m_AmPrinter.rtPrintMap.Right = (int)(m_CutItems[1].Rect.Left + m_CutItems[(m_CutItems.Count)].Rect.Right) /2 + y/2;

			m_AmPrinter.PrintType = AMPrintType.MapPosToScale;
			return true;
		}
		/// <summary>
		/// 全域を印刷できるようにズームを調節する
		/// </summary>
		/// <returns></returns>
		private bool AllKuwariCale()
		{
			// This is the whole-set fit used by Preview_Kuwari and Print_Kuwari with index 0. It
			// requires A3 landscape. The printable size in mm is the printer's pixel size
			// converted to mm, less 20 horizontally and A3_MarignT+10 vertically.
			if(m_CutItems.Count == 0) return false;
			if(!CheckPaperA3())
			{
				MessageBox.Show("全域印刷はA3横のみです。プリンター設定をしてください。",
					"印刷",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return false;
			}
			int paperw, paperh;
			paperw = (int)m_AmPrinter.ScaleX_PixtoMill(m_AmPrinter.PrinterWidth)   -10-10;
			paperh = (int)m_AmPrinter.ScaleY_PixtoMill(m_AmPrinter.PrinterHeight)  -A3_MarignT-10; 

			// vr runs along the grid's top edge and vx down its left edge. Their ground lengths,
			// each enlarged by 20%, are the minimum spans that must fit on the page.
			CVertices vr, vx;
			vr = new CVertices();
			vr.Add(m_CutItems[1].Rect.Left, m_CutItems[1].Rect.Top);
			vr.Add(m_CutItems[(m_CutItems.Count)].Rect.Right, m_CutItems[1].Rect.Top);
			vx = new CVertices();
			vx.Add(m_CutItems[1].Rect.Left, m_CutItems[1].Rect.Top);
			vx.Add(m_CutItems[1].Rect.Left, m_CutItems[(m_CutItems.Count)].Rect.Bottom);
			double xdist, ydist;
			double initx = CMapCalc.CalDistance(vr) * 1.2;
			double inity = CMapCalc.CalDistance(vx) * 1.2;
			xdist = initx;
			ydist = inity;
			// The spans are widened to the paper's aspect ratio without shrinking either one.
			// Example: paper 400x270 mm with initx 12000 and inity 6000 gives ydist =
			// 270*12000/400 = 8100, which is at least 6000, so xdist stays 12000. If the derived
			// span had been smaller than its minimum, the other span would be recomputed from that
			// minimum instead.
			if(inity < initx)
			{
				ydist = (paperh * initx) / paperw;
				if(ydist < inity)
				{
					ydist = inity;
					xdist = (paperw * inity)/ paperh;
				}
										
			}
			else
			{
				xdist = (paperw * inity)/ paperh;
				if(xdist < initx)
				{
					xdist = initx;
					ydist = (paperh * initx) / paperw;
				}
			}
			// The ground spans are truncated to int and converted into map units along each axis
			// before centring.
			int mapsitex = (int)m_MapCtrl.DistanceToMapXY(DistanceMapMode.DMapX, (int)xdist);
			int mapsitey = (int)m_MapCtrl.DistanceToMapXY(DistanceMapMode.DMapY, (int)ydist);

			m_AmPrinter.rtPrintMap.Top = (int)(m_CutItems[1].Rect.Top + m_CutItems[(m_CutItems.Count)].Rect.Bottom) /2 + mapsitey /2;
			m_AmPrinter.rtPrintMap.Left = (int)(m_CutItems[1].Rect.Left + m_CutItems[(m_CutItems.Count)].Rect.Right) /2 - mapsitex/2;
			m_AmPrinter.rtPrintMap.Bottom = (int)(m_CutItems[1].Rect.Top + m_CutItems[(m_CutItems.Count)].Rect.Bottom) /2 - mapsitey /2;
			m_AmPrinter.rtPrintMap.Right = (int)(m_CutItems[1].Rect.Left + m_CutItems[(m_CutItems.Count)].Rect.Right) /2 + mapsitex/2;

			m_AmPrinter.PrintType = AMPrintType.MapPosToScale;
			return true;
		}
		/// <summary>
		/// 照会用紙がＡ３横かどうか
		/// </summary>
		/// <returns></returns>
		private bool CheckPaperA3()
		{
			// A3 with Orientation true is the only combination accepted; the callers' message
			// calls this landscape (横).
			if(m_AmPrinter.KindPaper == PaperKind.A3 && m_AmPrinter.Orientation == true)
					return true;

			return false;
		}
		/// <summary>
		/// 用紙サイズを参照して、幅と高さを取得する
		/// </summary>
		/// <param name="kind"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		void GetPaperKuwariHW(string kind, out long x, out long y)
		{
			// Both labels of a size, 横 and 縦, give the same dimensions, because orientation comes
			// from m_PrinType rather than from the label. Unknown names fall back to A3. Example:
			// "A4縦" with m_PrinType false gives x = 297 and y = 210.
			int initw;
			int inith;
			switch (kind)
			{	
				case "A4横":
				case "A4縦":
					initw = A4_W;
					inith = A4_H;
					break;
				case "A3横":
				case "A3縦":
					initw = A3_W;
					inith = A3_H;
					break;
				case "A1横":
				case "A1縦":
					initw = A1_W;
					inith = A1_H;
					break;
				case "A0横":
				case "A0縦":
					initw = A0_W;
					inith = A0_H;
					break;
				default:
					initw = A3_W;
					inith = A3_H;
					break;
			}
			if(m_PrinType == false)
			{
				//印刷物が縦ならば
				x = inith;
				y = initw;
			}
			else
			{
				x = initw;
				y = inith;
			}
		}
		/// <summary>
		/// 用紙指定秋幅区域の分割数計算
		/// </summary>
		/// <param name="kind">用紙名前</param>
		/// <param name="type">印刷物全体・図郭区割り</param>
		/// <param name="areaRect">全体・図郭区割りの範囲・ｍ</param>
		/// <returns></returns>
		public int GetKuwariCalcEx(string kind, PrintSplitType type, CIRect	areaRect)
		{
			// City ignores areaRect and reads the extent from m_Common; every other type copies
			// areaRect. Either way m_CityRect is replaced.
			if(type == PrintSplitType.City)
			{
				GetCitySize();
			}
			else
			{
				GetAreaSize(areaRect);
			}
			//用紙の実寸を参考
			long mapw,maph, paperwcm, paperhcm;
			int marginL, marginR, marginT, marginB;
			if(this.m_PrinType == false)
			{
				marginL = A4Y_MarignL;
				marginR = A4Y_MarignR;
				marginT = A4Y_MarignT;
				marginB = A4Y_MarignB;
			}
			else
			{
				marginL = A4T_MarignL;
				marginR = A4T_MarignR;
				marginT = A4T_MarignT;
				marginB = A4T_MarignB;
			}
			GetPaperKuwariHW(kind, out paperwcm, out paperhcm);
			// Printable paper millimetres times the scale, divided by 1000, gives ground metres.
			// Example: A4 with m_PrinType false gives 297x210; less margins 10+10 and 20+30 that
			// is 277x160 mm; at scale 2500 this becomes mapw = 692 and maph = 400.
			mapw = ((paperwcm - marginL - marginR) * m_Scale / 1000);
			maph = ((paperhcm - marginT - marginB) * m_Scale / 1000);
			// The label size comes from the tile height with integer steps. With maph 400 it is
			// (400/10)*2*10 = 800.
			m_FontSize = (int)((maph / 10) * 2) * 10;
			m_MapPaperW = (int)m_MapCtrl.DistanceToMapXY(DistanceMapMode.DMapX, (int)(mapw));
			m_MapPaperH = (int)m_MapCtrl.DistanceToMapXY(DistanceMapMode.DMapY, (int)(maph));
				  
		   // Column and row counts are ceilings, so the grid always covers the area, and the tile
		   // size must be non-zero. Example: width 5000 with tile width 692 leaves a remainder,
		   // giving 7+1 = 8 columns; height 3000 with 400 gives 8 rows, so 64 tiles are returned.
		   if(m_CityRect.Width % m_MapPaperW == 0) m_KuwariX = m_CityRect.Width / m_MapPaperW;
		   else		m_KuwariX = ((m_CityRect.Width / m_MapPaperW) + 1);
		   if(m_CityRect.Height % m_MapPaperH == 0) m_KuwariY = m_CityRect.Height / m_MapPaperH;
		   else		m_KuwariY = ((m_CityRect.Height / m_MapPaperH) + 1);

			 return m_KuwariY * m_KuwariX;

		}

		#endregion


		#region 印刷範囲設定

		    /// <summary>
		    /// Each layout checks for its own paper orientation: m_PrinType false requires
		    /// CheckA4Ijyou(true) and true requires CheckA4Ijyou(false). On a mismatch the user may
		    /// still continue. Margins then leave room for the header and index: bottom 30 and top
		    /// 20 for false, top 30 for true. It returns false only when the user answers No.
		    /// Preview_Kuwari calls it for single tiles; Print_Kuwari does not.
		    /// </summary>
		    public bool SetOneKuwariPaperMargin()
			{
				if(m_PrinType == false)
				{
					if(CheckA4Ijyou(true) == false)
					{
						if(MessageBox.Show("固定資産税図割り指定印刷は区割りした用紙サイズを横にしてください。\nそれ以外は正しく印刷されない場合があります。よろしいですか？",
							"印刷",
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) == DialogResult.No)
						{
							return false;
						}
					}
					m_AmPrinter.MarginBottom = 30;
					m_AmPrinter.MarginLeft   = 10;
					m_AmPrinter.MarginTop    = A4Y_MarignT;
					m_AmPrinter.MarginRight  = 10;
				}
				else
				{
					if(CheckA4Ijyou(false) == false)
					{
						if(MessageBox.Show("相続税図割り指定印刷は区割りした用紙サイズを縦にしてください。\nそれ以外は正しく印刷されない場合があります。よろしいですか？",
							"印刷",
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) == DialogResult.No)
						{
							return false;
						}
					}
					m_AmPrinter.MarginBottom = 10;
					m_AmPrinter.MarginLeft   = 10;
					m_AmPrinter.MarginTop    = 30;
					m_AmPrinter.MarginRight  = 10;
				}
				return true;
			}


		/// <summary>
		/// 指定した位置をプレビューする
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public bool Preview_Kuwari(int index)
		{
			// Any tile highlight is cleared first so the cross-hatch is not previewed. Every path
			// returns false, so callers cannot tell success from cancellation by the result.
			m_PraviewFlg = true;
			if(m_JumpMarkAm != null)
			{
				m_MapCtrl.ClearFillItem(m_JumpMarkAm);
				m_JumpMarkAm = null;
			}
			if(m_CutItems.Count == 0)
			{
				MessageBox.Show("図郭区割りされていません。",
					"印刷",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return false;
			}
			m_PrinIndex = index;
			// Index 0 fits the whole grid and raises the layer zoom setting only for the duration
			// of the preview. Any other index previews exactly that tile's rectangle, with
			// LAYER_NO hidden so outlines and numbers stay off the page.
			if(index == 0)
			{
				//全部印刷
				if(AllKuwariCale() == false) return false;
				PrintZoomChange(true);
				m_AmPrinter.Preview();
				PrintZoomChange(false);
				//ズームを戻す
			}
			else
			{
				//図郭指定印刷
				if(SetOneKuwariPaperMargin() == false) return false;
				m_AmPrinter.rtPrintMap.Bottom = ((CAMObject)m_CutItems[index]).Rect.Bottom;
				m_AmPrinter.rtPrintMap.Top    = ((CAMObject)m_CutItems[index]).Rect.Top;
				m_AmPrinter.rtPrintMap.Left    = ((CAMObject)m_CutItems[index]).Rect.Left;
				m_AmPrinter.rtPrintMap.Right = ((CAMObject)m_CutItems[index]).Rect.Right;
				m_AmPrinter.PrintType = AMPrintType.MapPosToScale;
				m_MapCtrl.SetDrawULayer(LAYER_NO, false);
				m_AmPrinter.Preview();
				m_MapCtrl.SetDrawULayer(LAYER_NO, true);
			}

			m_MapCtrl.InvalidateCtrl();
			return false;
		}


		/// <summary>
		/// Returns true only for Custom, A2, A3 or A4 paper, and only when the printer orientation
		/// equals the argument. Example: A3 with orientation true checked against true gives true,
		/// while A1 always gives false.
		/// </summary>
		public bool CheckA4Ijyou(bool Orientation)
		{
			bool check_flg = false;
			switch(m_AmPrinter.KindPaper)
			{
				case PaperKind.Custom:
				case PaperKind.A2:
				case PaperKind.A3:
				case PaperKind.A4:
					check_flg = true;
					break;
			}
			if(m_AmPrinter.Orientation != Orientation)
				check_flg = false;

			return check_flg;

		}



		/// <summary>
		/// A picked rectangle is printed as that map window. Without one, the printer falls back to
		/// WidthToScale, printing the current view at m_Scale. The helper layer is hidden only
		/// while the preview runs.
		/// </summary>
		public bool Preview()
		{
			if(m_AmObj != null)
			{
				m_AmPrinter.rtPrintMap.Bottom = m_AmObj.Rect.Bottom;
				m_AmPrinter.rtPrintMap.Top    = m_AmObj.Rect.Top;
				m_AmPrinter.rtPrintMap.Left   = m_AmObj.Rect.Left;
				m_AmPrinter.rtPrintMap.Right  = m_AmObj.Rect.Right;
				m_AmPrinter.PrintType         = AMPrintType.MapPosToScale;
			}
			else
			{
                m_AmPrinter.PrintType = AMPrintType.WidthToScale;
			}
			m_AmPrinter.MapScale  = m_Scale;
			m_MapCtrl.SetDrawULayer(LAYER_NO, false);
			m_AmPrinter.Preview();
			m_MapCtrl.SetDrawULayer(LAYER_NO, true);
			m_MapCtrl.InvalidateCtrl();
			return false;
		}

		/// <summary>
		/// Same window choice as Preview but prints. It clears m_PraviewFlg, which is only read by
		/// the split-mode headers. The return value is always false.
		/// </summary>
		public bool Print()
		{
			m_PraviewFlg = false;
			if(m_AmObj != null)
			{
				m_AmPrinter.rtPrintMap.Bottom = m_AmObj.Rect.Bottom;
				m_AmPrinter.rtPrintMap.Top    = m_AmObj.Rect.Top;
				m_AmPrinter.rtPrintMap.Left   = m_AmObj.Rect.Left;
				m_AmPrinter.rtPrintMap.Right  = m_AmObj.Rect.Right;
				m_AmPrinter.PrintType         = AMPrintType.MapPosToScale;
			}
			else
			{
				m_AmPrinter.PrintType = AMPrintType.WidthToScale;
			}
			m_AmPrinter.MapScale  = m_Scale;
			m_MapCtrl.SetDrawULayer(LAYER_NO, false);
			m_AmPrinter.Print();
			m_MapCtrl.SetDrawULayer(LAYER_NO, true);
			m_MapCtrl.InvalidateCtrl();
			return false;
		}

		/// <summary>
		/// 区割り図を印刷する
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public bool Print_Kuwari(int index)
		{
			// Unlike Preview_Kuwari, this neither sets single-tile margins nor clears the tile
			// highlight. Index 0 goes through the same whole-set fit and zoom bracket as the
			// preview.
			m_PraviewFlg = false;
			if(m_CutItems.Count == 0)
			{
				MessageBox.Show("図郭区割りされていません。",
					"印刷",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return false;
			}
			m_PrinIndex = index;
			if(index == 0)
			{
				//全部印刷
				if(AllKuwariCale()== false) return false;
				PrintZoomChange(true);
				m_AmPrinter.Print();
				PrintZoomChange(false); //ズームを戻す
			}
			else
			{
				//図郭指定印刷
				m_AmPrinter.rtPrintMap.Bottom = ((CAMObject)m_CutItems[index]).Rect.Bottom;
				m_AmPrinter.rtPrintMap.Top    = ((CAMObject)m_CutItems[index]).Rect.Top;
				m_AmPrinter.rtPrintMap.Left   = ((CAMObject)m_CutItems[index]).Rect.Left;
				m_AmPrinter.rtPrintMap.Right  = ((CAMObject)m_CutItems[index]).Rect.Right;
				m_AmPrinter.PrintType = AMPrintType.MapPosToScale;
				m_MapCtrl.SetDrawULayer(LAYER_NO, false);
				// The dialog type is switched to the print dialog only for this call and then set
				// back to the preview dialog type, which is also the state the other print paths
				// assume.
				m_AmPrinter.prtDialogType = AMPrintDialogType.PrintDial;
				m_AmPrinter.Print();
				m_AmPrinter.prtDialogType = AMPrintDialogType.PreiewDial;
				m_MapCtrl.SetDrawULayer(LAYER_NO, true);
				m_MapCtrl.InvalidateCtrl();

			}
			return false;
		}


		/// <summary>
		/// 区割り図画面の作成
		/// </summary>
		/// <returns></returns>
		public bool KuwariDraw()
		{
			// Requires GetKuwariCalcEx to have run, since it supplies tile size, grid counts and
			// m_CityRect. Old layer figures are deleted only for a City split that already has
			// tiles; the tile list itself is always emptied.
			Cursor.Current = Cursors.WaitCursor;
			if(m_SplitType == PrintSplitType.City && 0 < m_CutItems.Count)
			{
				m_MapCtrl.DeleteEditULayer(LAYER_NO);
				m_JumpMarkAm = null;
			}
			m_CutItems.Clear();
			//サイズを考える
			int box_width, box_height;
			int ikuwariw, ikuwarih;
			int sx, sy;
			int w, h;
			int bx;
			int kazu, kaz2;
			CAMObject am;
			box_width  = m_MapPaperW * m_KuwariX;
			box_height = m_MapPaperH * m_KuwariY;

		    // Because the grid counts are ceilings, w and h are zero or negative. A non-City split
		    // shifts the start left by half the overshoot and up by half of it. Example: width
		    // 5000 with 8 tiles of 692 gives w = -536, so the start is Left - 268.
		    w = m_CityRect.Width - box_width;
			h = m_CityRect.Height - box_height;
           

			if(m_SplitType == PrintSplitType.City)
			{
				sx = m_CityRect.Left;
				sy = m_CityRect.Top;
			}
			else
			{
				sx = m_CityRect.Left+w/2;
				sy = m_CityRect.Top - h/2;          

			}

			bx = 1;
			try
			{
			

				// Repaints are suppressed while tiles are added. The finally block restores them
				// even if adding a figure throws, and a single repaint follows.
				m_MapCtrl.NotInvalidate = true;
				// Rows run top to bottom with sy decreasing and columns left to right, and bx
				// starts at 1. Tile number therefore equals row*m_KuwariX + column + 1, which
				// DrawIndexRect reverses to find neighbours.
				for(kaz2 = 0; kaz2 < m_KuwariY; kaz2++)
				{
					if(m_SplitType == PrintSplitType.City)
					{
						sx = m_CityRect.Left;
					}
					else
					{
						sx = m_CityRect.Left+w/2;
					}
					for(kazu = 0; kazu < m_KuwariX; kazu++) 
					{
						//開始座標を考える
						ikuwariw = sx;
						ikuwarih = sy;
                          
						am = OneRectDraw(bx, ikuwariw, ikuwarih, m_MapPaperW, m_MapPaperH);
						m_CutItems.Add(am);

						sx += m_MapPaperW;
                  
						bx ++;
					}
					sy -= m_MapPaperH;
				}
			}
			finally
			{
				m_MapCtrl.NotInvalidate = false;
			}

			m_MapCtrl.InvalidateCtrl();
			Cursor.Current = Cursors.Default;
			return true;

		}

		/// <summary>
		/// 図郭の作成
		/// </summary>
		/// <param name="No"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="w"></param>
		/// <param name="h"></param>
		/// <returns></returns>
		private CAMObject OneRectDraw(int No, int  x,int  y,int w,int  h)
		{
			// Adds a black outline tile of w by h hanging down from (x, y), then a red number
			// label. Only the rectangle is returned and stored; the label exists only on the
			// layer.
			CAMObject amobj = new CAMObject();
			
			CURect ur = new CURect();
			ur.LayerNo = LAYER_NO;
			ur.BorderColor = Color.Black;
			ur.BorderWidth = 2;
			ur.BorderStyle = BorderStyleEnum.SolidLine;
			ur.FillColor   = Color.Red;
			ur.FillStyle   = FillStyleEnum.Nofill;

			amobj.Type = FigureType.URect;
			amobj.Rect.Top    = y;
			amobj.Rect.Left   = x;
			amobj.Rect.Bottom = y - h;
			amobj.Rect.Right  = x + w;
			amobj.ULayerObject = ur;

            m_MapCtrl.AddItem(amobj ,false);


			
			CUText ut = new CUText();
			ut.LayerNo = LAYER_NO;
            ut.Text = Convert.ToString(No);
			// CUText.Size is a short, so larger label sizes are clamped to its maximum before the
			// cast.
			if(32767 < m_FontSize)
				ut.Size = 32767;
			else
				ut.Size = (short)m_FontSize;
			ut.ForeColor = Color.Red;
			// The label is first placed at the tile centre. Once AddItem has given amobj2 a Rect,
			// it is moved left by half its width and up by half its height (map y grows upward),
			// centring the text, and then updated.
			ut.X = ((amobj.Rect.Right + amobj.Rect.Left) / 2);
			ut.Y = ((amobj.Rect.Top + amobj.Rect.Bottom) / 2);

			CAMObject amobj2 = new CAMObject();
			amobj2.Type = FigureType.UText;
			amobj2.ULayerObject = ut;

			m_MapCtrl.AddItem(amobj2, false);
			ut.X -= amobj2.Rect.Width / 2;
			ut.Y += amobj2.Rect.Height / 2;
			amobj2.ULayerObject = ut;
			m_MapCtrl.UpdateItem(amobj2, false);			

			return amobj;
		}

		/// <summary>
		/// 区域内から印刷するときの範囲取得
		/// </summary>
		
		public void GetCitySize()
		{
			// m_CityRect gets its own CIRect with the four coordinates copied over.
			CIRect newsit = m_Common.GetCityRect();
			m_CityRect = new CIRect();
			m_CityRect.Top    = newsit.Top;
			m_CityRect.Left   = newsit.Left;
			m_CityRect.Right  = newsit.Right;
			m_CityRect.Bottom = newsit.Bottom;


		}
		/// <summary>
		/// 範囲内から印刷するときの範囲取得
		/// </summary>
		/// <param name="rt"></param>
		public void GetAreaSize(CIRect rt)
		{
			m_CityRect = new CIRect();
			m_CityRect.Top    = rt.Top;
			m_CityRect.Left   = rt.Left;
			m_CityRect.Right  = rt.Right;
			m_CityRect.Bottom = rt.Bottom;

			
		}
		/// <summary>
		/// Prepares the layer for drawing a new print rectangle. It sets scroll mode 0, switches
		/// the layer edit modes, deletes existing figures, sets the style for the next drawn figure
		/// (plum, 5 wide, no fill) and forgets any previously picked rectangle.
		/// </summary>
		public void PrintRectMode()
		{
			CRsnCommon.ChangeMouseScroollMode(0);
			m_MapCtrl.EditUlayer(LAYER_NO, ULayerModeEnum.Nomenu);
			m_MapCtrl.EditUlayer(LAYER_NO, ULayerModeEnum.ReProcMode);
			m_MapCtrl.DeleteEditULayer(LAYER_NO);
			m_MapCtrl.InvalidateCtrl();
			m_MapCtrl.UBorderWidth = 5;
			m_MapCtrl.UBorderStyle = BorderStyleEnum.SolidLine;
			m_MapCtrl.UFillStyle   = FillStyleEnum.Nofill;
			m_MapCtrl.UBorderColor = Color.Plum;
            m_AmObj                = null;
		}		
		/// <summary>
		/// 編集範囲を変更する
		/// </summary>
		public bool PrintRectEdit()
		{
			// Works only when a rectangle has been picked. It enables full editing with a cross
			// pointer and raises m_MoveRectFlg so MouseUp keeps the cross pointer. It returns
			// false when there is nothing to edit.
			if(m_AmObj != null)
			{
				CRsnCommon.ChangeMouseScroollMode(0);
				m_MapCtrl.MousePointer = Cursors.Cross;
				m_MapCtrl.EditUlayer(LAYER_NO, ULayerModeEnum.AllMenuno);
				m_MapCtrl.InvalidateCtrl();
				m_MoveRectFlg = true;
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Restores scroll mode 1, removes every figure on LAYER_NO and clears the pick and both
		/// flags. Dispose also calls it, so in split mode the tiles are removed from the map as
		/// well.
		/// </summary>
		public void PrintRectCancel()
		{
			CRsnCommon.ChangeMouseScroollMode(1);
			m_MapCtrl.EditUlayer(LAYER_NO, ULayerModeEnum.Nomenu);
			m_MapCtrl.DeleteEditULayer(LAYER_NO);
			m_MapCtrl.InvalidateCtrl();
			m_AmObj          = null;
			m_MapCtrl.Cursor = Cursors.Default;
			m_EditRectFlg    = false;
			m_MoveRectFlg    = false;
		}

		#endregion

		#region イベントハンドラ
		/// <summary>
		/// マウスボタンが離されたときの特殊な動き
		/// m_EditRectFlgがTrueのとき（印刷範囲図形が指定されて編集モードに入っているとき）
		/// ・上面ULayerModeを読取専用モードにする
		/// ・ズーム/移動モードを有効にする
		/// m_MoveRectFlgがTrueのとき（印刷範囲図形が移動中の時）
		/// ・マウスポインタを十字にする
		/// </summary>
		private void	m_MapCtrl_MouseUp(object sender,  System.Windows.Forms.MouseEventArgs e)
		{
			// The first mouse-up after a selection returns the layer to Nomenu and scroll mode 1
			// and clears both flags. As a result, the cross-pointer branch below does not run on
			// that same event.
			if(m_EditRectFlg)
			{
				m_MapCtrl.EditUlayer(LAYER_NO, ULayerModeEnum.Nomenu);
				CRsnCommon.ChangeMouseScroollMode(1);
				m_EditRectFlg = false;
				m_MoveRectFlg = false;
			}
			if(m_MoveRectFlg)
				m_MapCtrl.MousePointer = Cursors.Cross;

		}
		/// <summary>
		/// In normal mode the page gets only a scale bar, and only when the environment flag is on.
		/// It is drawn for the map window reported by the event.
		/// </summary>
		private void m_AmPrinter_AfterPrintMap(object sender, PrintMapEventArgs e)
		{
            // スケールバーを印刷する
            if (m_Common.EnvInfo.bDispMapScalse == true)
            {
                CIRect rect = new CIRect();
                e.rtMapPos.CopyTo(rect);
                m_PrtScaleBar.DrawScaleBar(rect, e);
            }
		}
		private void m_AmPrinter_KuwariAfterPrintMap(object sender, PrintMapEventArgs e)
		{
            // The whole set gets titles only, while a single tile gets the layout chosen by
            // m_PrinType. The scale bar here uses rtPrintMap, which the split-mode print methods
            // set, rather than the event's map position.
            if(m_PrinIndex == 0)
			{
				ALLKuawriPrintMain(e);
			}
			else
			{
				if(this.m_PrinType == true) SouzokuPrintMain(e);
				else KoteiPrintMain(e);
			}

            // スケールバーを印刷する
            if (m_Common.EnvInfo.bDispMapScalse == true)
            {
                CIRect rect = new CIRect();
                m_AmPrinter.rtPrintMap.CopyTo(rect);
                m_PrtScaleBar.DrawScaleBar(rect, e);
            }
        }

		#endregion
		#region 印刷関連

		/// <summary>
		/// 相続税全般印刷
		/// </summary>
		/// <param name="e"></param>
		private void SouzokuPrintMain(PrintMapEventArgs e)
		{
			// Titles of zero or one character are skipped, together with the legend and the centre
			// title that depend on them. The title sits 4 units above the print area, with the
			// centre title one line above it, left-aligned. A non-preview header reads, for
			// example, "title  3/12枚". The index box is drawn in every case.
			Font printFont;
			SizeF  pageSize; 		
			Point  basepnt;
			string type;
			//印刷用font取得
			printFont = new Font("", 10);
			//見出し表示
			if(1 < this.m_title.Length)
			{
				if(this.m_PraviewFlg==true)
					type = m_title + "  1/ 1枚";
				else
					type = m_title + "  " + m_PritCnt + "/" + m_PritNum + "枚";

				pageSize = e.ePrintPage.Graphics.MeasureString(type, printFont);
				basepnt = new Point();
                basepnt.X = e.rtPrint.Left;
				basepnt.Y = e.rtPrint.Top - (int)pageSize.Height - 4; 
				e.ePrintPage.Graphics.DrawString(type,
					printFont,
					Brushes.Black,
					basepnt);


				this.SozokHanreiDraw(e, (int)(basepnt.X + pageSize.Width));

				if(1 < this.m_center_title.Length)
				{
					pageSize = e.ePrintPage.Graphics.MeasureString(m_center_title, printFont);
					basepnt = new Point();
                    basepnt.X = e.rtPrint.Left;
					basepnt.Y = e.rtPrint.Top - (int)pageSize.Height * 2 - 4; 
					e.ePrintPage.Graphics.DrawString(m_center_title,
						printFont,
						Brushes.Black,
						basepnt);

				}
				printFont.Dispose();
			}
			//索引表示
			DrawIndexRect(m_PrinIndex, e);


		}

		/// <summary>
		/// 相続税の凡例
		/// </summary>
		/// <param name="e"></param>
		/// <param name="x"></param>
		private void SozokHanreiDraw(PrintMapEventArgs e, int x)
        {
            // Each legend column is as wide as "高度商業地区" measured at 6 points; this replaces the
            // rtPrint-based width computed just before. The legend occupies the lower two thirds
            // of the space above rtPrint. Example: rtPrint.Top 90 gives a start at y = 30 with
            // height 60. Seven entries and the leasehold table then follow left to right.
            int boxw,boxh,iniposx,iniposy,boxnow,boxnoh;
            //mojifont取得
          
            Font printFont = new Font("", 6,  FontStyle.Regular);
            SizeF  pageSize = e.ePrintPage.Graphics.MeasureString("高度商業地区", printFont);
            printFont.Dispose();
            
            boxw = e.rtPrint.Right - e.rtPrint.Left;
            boxh = e.rtPrint.Top;
            iniposx = x;
            iniposy = boxh / 3;

            boxnow = (int)(boxw / 12);
            boxnoh = (boxh / 3 * 2);

    
            boxnow = (int)pageSize.Width;

            //繁華街
		 	m_WmfDraw.DrawWMF(e, CRsnDrawWMF.WMFEnum.WMF_BIRU,
                                        iniposx, iniposy,
                                        boxnow, boxnoh);

            m_WmfDraw.DrawWMF(e, CRsnDrawWMF.WMFEnum.WMF_KOUDO,
					iniposx + boxnow, iniposy,
					boxnow, boxnoh);

			m_WmfDraw.DrawWMF(e, CRsnDrawWMF.WMFEnum.WMF_HANKA,
                iniposx + boxnow*2, iniposy,
                boxnow, boxnoh);

			m_WmfDraw.DrawWMF(e, CRsnDrawWMF.WMFEnum.WMF_FUTUSYO,
                iniposx + boxnow*3, iniposy,
                boxnow, boxnoh);

			m_WmfDraw.DrawWMF(e, CRsnDrawWMF.WMFEnum.WMF_TYUSYO,
                iniposx + boxnow*4, iniposy,
                boxnow, boxnoh);

			m_WmfDraw.DrawWMF(e, CRsnDrawWMF.WMFEnum.WMF_DAIKOU,
                iniposx + boxnow*5, iniposy,
                boxnow, boxnoh);

			m_WmfDraw.DrawWMF(e, CRsnDrawWMF.WMFEnum.WMF_FUTUJYU,
                iniposx + boxnow*6, iniposy,
                boxnow, boxnoh);

			//借地権割合
			m_WmfDraw.DrawSyakutiWariai(e, iniposx + boxnow*7, iniposy,
                boxnow, boxnoh);

        }

		/// <summary>
		/// 固定資産税
		/// </summary>
		/// <param name="e"></param>
		private void KoteiPrintMain(PrintMapEventArgs e)
		{
			// The title is left-aligned and the centre title horizontally centred, both on the
			// same row just above the print area. The neighbour index and the fixed-asset legend
			// below the map are drawn whether or not titles exist.
			Font printFont;
			SizeF  pageSize; 		
			Point  basepnt;
			//印刷用font取得
			printFont = new Font("", 11);
			//見出し表示
			if(1 < this.m_title.Length)
			{
				string type;
				if(m_PraviewFlg == true)
					type = m_title + "  1/1枚";
				else
					type = m_title + "  " + m_PritCnt + "/" + m_PritNum + "枚";
				
				pageSize = e.ePrintPage.Graphics.MeasureString(type, printFont);
				basepnt = new Point();
                basepnt.X = e.rtPrint.Left;
				basepnt.Y = e.rtPrint.Top - (int)pageSize.Height - 4; 
				e.ePrintPage.Graphics.DrawString(type,
														printFont,
														Brushes.Black,
														basepnt);

			}
			if(1 < this.m_center_title.Length)
			{
				pageSize = e.ePrintPage.Graphics.MeasureString(m_center_title, printFont);
				basepnt = new Point();
				int posx = (e.rtPrint.Left + e.rtPrint.Right) / 2 - (int)(pageSize.Width / 2);
				basepnt.X = posx;
				basepnt.Y = e.rtPrint.Top - (int)pageSize.Height - 4; 
				e.ePrintPage.Graphics.DrawString(m_center_title,
														printFont,
														Brushes.Black,
														basepnt);
			}

			//索引表示
			DrawIndexRect(m_PrinIndex, e);
			//別記資料
			m_WmfDraw.KoteiDraw(e);
		}
        /// <summary>
        /// 地域別価格情報図の全体印刷
        /// </summary>
        /// <param name="e"></param>
        private void ALLKuawriPrintMain(PrintMapEventArgs e)
        {
            //タイトルのみ
            Font printFont;
            // A whole-set page carries only the two titles: no page counter, index or legend.
            SizeF pageSize;
            Point basepnt;
            int posx;
            //印刷用font取得
            printFont = new Font("", 11);
            //見出し表示
            if (1 < this.m_title.Length)
            {
                pageSize = e.ePrintPage.Graphics.MeasureString(m_title, printFont);
                basepnt = new Point();
                basepnt.X = e.rtPrint.Left;
                basepnt.Y = e.rtPrint.Top - (int)pageSize.Height - 4;
                e.ePrintPage.Graphics.DrawString(m_title,
                                                        printFont,
                                                        Brushes.Black,
                                                        basepnt);
            }
            if (1 < this.m_center_title.Length)
            {
                pageSize = e.ePrintPage.Graphics.MeasureString(m_center_title, printFont);
                basepnt = new Point();
                posx = (e.rtPrint.Left + e.rtPrint.Right) / 2 - (int)(pageSize.Width / 2);
                basepnt.X = posx;
                basepnt.Y = e.rtPrint.Top - (int)pageSize.Height - 4;
                e.ePrintPage.Graphics.DrawString(m_center_title,
                                                        printFont,
                                                        Brushes.Black,
                                                        basepnt);
            }
        }
		private void DrawIndexRect(int index,PrintMapEventArgs e)
		{
			// Draws a 3x3 grid of boxes, each A4Y_MarignT (20) units square, with its bottom 5
			// units above the print area. Its left edge is two boxes left of rtPrint.Right, so the
			// grid reaches one box past it. The centre box, cell 4, is shaded for the current
			// tile; cells are numbered 0 to 8 row-major.
			int i, j;
			Pen p= new Pen(Color.Black, 1);
			int boxwh,posx,posy;
			
			boxwh = A4Y_MarignT;
			

			posx = e.rtPrint.Right - boxwh * 2;
			posy = e.rtPrint.Top - 5 - boxwh * 3;

			int DrawPosX = posx + boxwh;
			int DrawPosY = posy + boxwh;
			e.ePrintPage.Graphics.FillRectangle(Brushes.LightGray,DrawPosX, DrawPosY, boxwh, boxwh);
			
			for(j = 0; j < 3 ; j++)
			{
				DrawPosY = posy + j * boxwh;
				for(i = 0 ; i < 3 ; i++)
				{
					DrawPosX = posx + boxwh * i;
					e.ePrintPage.Graphics.DrawRectangle(p, DrawPosX, DrawPosY, boxwh, boxwh);
				}
			}
			// Column and row are recovered from the 1-based tile number, and each neighbour is
			// printed only if it lies inside the grid. Example: with 8 columns, tile 10 is at
			// column 1, row 1 and shows 1,2,3 / 9,10,11 / 17,18,19. Tile 1 shows only 2, 9 and 10.
			int x = (index - 1) % m_KuwariX;
			int y = (index - 1) / m_KuwariX;
			PrintIndexStr(4, posx, posy, boxwh, Convert.ToString(index), e);
			if(0 <= x-1) PrintIndexStr(3, posx, posy, boxwh, Convert.ToString(index-1), e);
			if(m_KuwariX > x+1) PrintIndexStr(5, posx, posy, boxwh, Convert.ToString(index+1), e);
			if(0 <= y-1) PrintIndexStr(1, posx, posy, boxwh, Convert.ToString(index-m_KuwariX), e);
			if(m_KuwariY > y+1) PrintIndexStr(7, posx, posy, boxwh, Convert.ToString(index+m_KuwariX), e);
			if(0 <= x-1 && 0 <= y-1) PrintIndexStr(0, posx, posy, boxwh, Convert.ToString(index-1-m_KuwariX), e);
			if(0 <= y-1 && m_KuwariX > x+1) PrintIndexStr(2, posx, posy, boxwh, Convert.ToString(index+1-m_KuwariX), e);
			if(0 <= x-1 && m_KuwariY > y+1) PrintIndexStr(6, posx, posy, boxwh, Convert.ToString(index-1+m_KuwariX), e);
			if(m_KuwariX > x+1 && m_KuwariY > y+1) PrintIndexStr(8, posx, posy, boxwh, Convert.ToString(index+1+m_KuwariX), e);
	
		}
		/// <summary>
		/// pos%3 picks the column and pos/3 the row, and the text is centred in that box. Example:
		/// pos 5 is column 2, row 1. Integer wh/2 can shift the text by half a unit.
		/// </summary>
		private void PrintIndexStr(int pos, int x, int y, int wh, string index, PrintMapEventArgs e)
		{
			float ini,iniy;
			Font f = new Font("", 6,  FontStyle.Regular);
			SizeF  pageSize = e.ePrintPage.Graphics.MeasureString(index, f); 		
			ini = x + (pos % 3  * wh)  +  wh / 2 - (pageSize.Width / 2); 
			iniy =  y + (pos / 3 * wh) + wh / 2 - (pageSize.Height / 2);
			e.ePrintPage.Graphics.DrawString(index,
				f,
				Brushes.Black,
				ini,
				iniy);
			
		}
	

		#endregion

		/// <summary>
		/// 印刷専用に照会用紙を作るクラス
		/// </summary>
		private class CRsnDrawWMF
		{
			/// <summary>
			///  wmfので使うファイル名
			/// </summary>
			public enum WMFEnum
			{
				/// <summary>
				/// A value picks which text array and which pair of images Draw uses. It is not an
				/// index into m_Wmf; for example WMF_TYUSYO draws images 8 and 9.
				/// </summary>
				WMF_BIRU = 0,
				WMF_KOUDO = 1,
				WMF_HANKA = 2,
				WMF_FUTUSYO = 3,
				WMF_TYUSYO = 4,
				WMF_DAIKOU = 5,
				WMF_FUTUJYU = 6
			}
			/// <summary>
			/// ＥＮＶ情報を参照する際に利用する
			/// </summary>
			public CRsnCommon m_RsnCommon;
			/// <summary>
			/// wmfイメージ
			/// </summary>
			private System.Drawing.Imaging.Metafile[] m_Wmf = new System.Drawing.Imaging.Metafile[13];
			/// <summary>
			/// WMFのファイル名
			/// </summary>
			private string[] m_WmfFilename = { "R400.wmf",  "R403.wmf",  "R410.wmf",  "R414.wmf",  "R424.wmf",  "R421.wmf",
				"R430.wmf",  "R431.wmf",  "R441.wmf",  "R442.wmf",  "R453.wmf",  "R453.wmf",  "R460.wmf"};

			/// <summary>
			/// 用道Text
			/// </summary>
			private string[] m_WmfTxt1 = { "ビル街地区",  "道路を中",  "心として",  "全地域",  " ",  "北側全地",  "域",  " ",  " "};
			private string[] m_WmfTxt2 = {"高度商業地区",  "全地域",  " ",  " ",  " ",  "道路沿い",  " ",  " ",  " "};
			private string[] m_WmfTxt3 = { "繁華街地区",  "南側道路",  "沿い",  " ",  " ",  "南側全地",  "域",  " ",  " "};
			private string[] m_WmfTxt4 = { "普通商業・",  "全地域",  " ",  " ",  " ",  "北側全地",  "域",  "南側道路",  "沿い",  "併用住宅地区"};
			private string[] m_WmfTxt5 = { "中小工場地区",  "北側道路",  "沿い",  "南側全地",  "域 ",  "北側道路",  "沿い",  " ",  " "};
			private string[] m_WmfTxt6 = { "大工場地区",  "南側全地",  "域",  " ",  " ",  "北側全地",  "域",  " ",  " "};
			private string[] m_WmfTxt7 = { "普通住宅地区",  "無印は",  "全地域",  " ",  "",  "",  "",  "",  ""};


			public CRsnDrawWMF()
			{
				// All 13 metafiles are loaded up front. A file that fails to load leaves its slot
				// null instead of stopping construction.
				for(int kaz = 0; kaz < m_Wmf.Length; kaz++)
				{
					OpneWmf(kaz);
				}
			}
			public void Dispose()
			{
				// Every slot is set to null after disposal, so calling this twice does no harm.
				for(int kaz = 0; kaz < m_Wmf.Length; kaz++)
				{
					if(m_Wmf[kaz] != null)			
					{
						m_Wmf[kaz].Dispose();
					}
					m_Wmf[kaz] = null;
				}

			}


			/// <summary>
			/// wmfを読み込む
			/// </summary>
			/// <param name="index"></param>
			/// <returns></returns>
			private bool OpneWmf(int index)
			{	
				try
				{
					// The path is the WMF folder returned by CRsnCommon plus the file name at the
					// same index. Any exception is caught and the method returns true in every
					// case.
					string filepath = CRsnCommon.GetWMFPath() + System.IO.Path.DirectorySeparatorChar + m_WmfFilename[index];
					m_Wmf[index] = new System.Drawing.Imaging.Metafile(filepath);
				}
				catch
				{
					m_Wmf[index] = null;
				}
				return true;
			}

			/// <summary>
			/// 借地権割合
			/// </summary>
			/// <param name="e"></param>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <param name="w"></param>
			/// <param name="h"></param>
			public void DrawSyakutiWariai(PrintMapEventArgs e, int x, int y,int w, int h)
			{
				// The heading is centred vertically on y, and each of the five ratio rows follows
				// one measured line height below the previous.
				Font f = new System.Drawing.Font( "",6);
				SizeF basesz;
				
				basesz = e.ePrintPage.Graphics.MeasureString("借地権割合", f);
				e.ePrintPage.Graphics.DrawString( "  　　借地権割合",f,Brushes.Black, x, (y-basesz.Height /2));

				y = y + (int)basesz.Height;
				e.ePrintPage.Graphics.DrawString( "　Ａ： ９０%　Ｆ：　４０%",
					f, Brushes.Black, x,y);
				
				y = y + (int)basesz.Height;
				e.ePrintPage.Graphics.DrawString( "　Ｂ： ８０%　Ｇ：　３０%",
					f, Brushes.Black, x,y);
				
				y = y + (int)basesz.Height;
				e.ePrintPage.Graphics.DrawString( "　Ｃ： ７０%",
					f, Brushes.Black, x,y);
				
				y = y + (int)basesz.Height;
				e.ePrintPage.Graphics.DrawString( "　Ｄ： ６０%",
					f, Brushes.Black, x,y);
				
				y = y + (int)basesz.Height;
				e.ePrintPage.Graphics.DrawString( "　Ｅ： ５０%",
					f, Brushes.Black, x,y);

				f.Dispose();
			}

		
			/// <summary>
			/// 用道画像に説明書を追加して出力
			/// </summary>
			/// <param name="e"></param>
			/// <param name="kind"></param>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <param name="w"></param>
			/// <param name="h"></param>
			public void DrawWMF(PrintMapEventArgs e,
				WMFEnum kind,
				int x, int y,int w, int h)
			{
				// Each kind is paired with its own text array; a value outside the enum draws
				// nothing.
				switch(kind)
				{
					case WMFEnum.WMF_BIRU:
						Draw(e, kind,x,y,w,h,m_WmfTxt1);
						break;
					case WMFEnum.WMF_KOUDO:
						Draw(e, kind,x,y,w,h,m_WmfTxt2);
						break;
					case WMFEnum.WMF_HANKA:
						Draw(e, kind,x,y,w,h,m_WmfTxt3);
						break;
					case WMFEnum.WMF_FUTUSYO:
						Draw(e, kind,x,y,w,h,m_WmfTxt4);
						break;
					case WMFEnum.WMF_TYUSYO:
						Draw(e, kind,x,y,w,h,m_WmfTxt5);
						break;
					case WMFEnum.WMF_DAIKOU:
						Draw(e, kind,x,y,w,h,m_WmfTxt6);
						break;
					case WMFEnum.WMF_FUTUJYU:
						Draw(e, kind,x,y,w,h,m_WmfTxt7);
						break;
				}

				
			}
			/// <summary>
			/// The entry fills a w-wide cell. The heading goes at the top; WMF_FUTUSYO uses two
			/// heading lines, txt[0] above y and txt[9] at y. Two square images of side w/2 are
			/// stacked in the left half, and txt[1..4] and txt[5..8] are written in the right half
			/// beside them. Example: w = 40 gives images 20 units square.
			/// </summary>
			private void Draw(PrintMapEventArgs e, WMFEnum kind,
				int x, int y,int w, int h, string[] txt)
			{
				SizeF txsz,txsz2;
				int initx, inity;
				Font f = new System.Drawing.Font( "",6);
				Font f2 = new System.Drawing.Font("", 4);
				initx = x;
				inity = y;

                int wmfh = w/2;
				if(kind == WMFEnum.WMF_FUTUSYO)
				{
					txsz  = e.ePrintPage.Graphics.MeasureString(txt[0], f);
					e.ePrintPage.Graphics.DrawString( txt[0], f, Brushes.Black, x, y - txsz.Height );
					e.ePrintPage.Graphics.DrawString( txt[9], f, Brushes.Black, x, y );
					y = inity + (int)txsz.Height;
				}
				else
				{
					txsz  = e.ePrintPage.Graphics.MeasureString(txt[0], f);
					e.ePrintPage.Graphics.DrawString( txt[0], f, Brushes.Black, x, y - txsz.Height / 2 );
					y += (int)txsz.Height;
				}
				//画像を表示
				switch(kind)
				{
					case WMFEnum.WMF_BIRU:
						e.ePrintPage.Graphics.DrawImage( m_Wmf[0], x, y, wmfh, wmfh);
						y += wmfh;
						// A negative height drawn from y+wmfh fills the same square mirrored
						// vertically; WMF_FUTUSYO and WMF_DAIKOU do the same with their second
						// image.
						e.ePrintPage.Graphics.DrawImage( m_Wmf[1], x, y+wmfh, wmfh, -wmfh);
						break;

					case WMFEnum.WMF_KOUDO:
						e.ePrintPage.Graphics.DrawImage( m_Wmf[2], x, y, wmfh, wmfh);
						y += wmfh;
						e.ePrintPage.Graphics.DrawImage( m_Wmf[3], x, y, wmfh, wmfh);
						break;
					case WMFEnum.WMF_HANKA:
						e.ePrintPage.Graphics.DrawImage( m_Wmf[4], x, y, wmfh, wmfh);
						y += wmfh;
						e.ePrintPage.Graphics.DrawImage( m_Wmf[5], x, y, wmfh, wmfh);
						break;
					case WMFEnum.WMF_FUTUSYO:
						e.ePrintPage.Graphics.DrawImage( m_Wmf[6], x, y, wmfh, wmfh);
						y += wmfh;
						e.ePrintPage.Graphics.DrawImage( m_Wmf[7], x, y+wmfh, wmfh, -wmfh);
						break;
					case WMFEnum.WMF_TYUSYO:
						e.ePrintPage.Graphics.DrawImage( m_Wmf[8], x, y, wmfh, wmfh);
						y += wmfh;
						e.ePrintPage.Graphics.DrawImage( m_Wmf[9], x, y, wmfh, wmfh);
						break;
					case WMFEnum.WMF_DAIKOU:
						e.ePrintPage.Graphics.DrawImage( m_Wmf[10], x, y, wmfh, wmfh);
						y += wmfh;
						e.ePrintPage.Graphics.DrawImage( m_Wmf[11], x, y+wmfh, wmfh, -wmfh);
						break;
					case WMFEnum.WMF_FUTUJYU:
						e.ePrintPage.Graphics.DrawImage( m_Wmf[12], x, y, wmfh, wmfh);
						break;
				}
				//説明
				x = initx + w / 2;
				// The description restarts just below the heading, one fifth of an image height
				// down, independent of where the images ended.
				y = inity + (int)txsz.Height + wmfh / 5;
				txsz2  = e.ePrintPage.Graphics.MeasureString(txt[1], f2);
				e.ePrintPage.Graphics.DrawString( txt[1], f2, Brushes.Black, x, y);
				y += (int)txsz2.Height;
				e.ePrintPage.Graphics.DrawString( txt[2],  f2, Brushes.Black, x, y);
				y += (int)txsz2.Height;
				e.ePrintPage.Graphics.DrawString( txt[3], f2, Brushes.Black, x, y);
				y += (int)txsz2.Height;
				e.ePrintPage.Graphics.DrawString( txt[4], f2, Brushes.Black, x, y);
				// Only m_WmfTxt7 has an empty seventh entry, so the normal-housing entry gets one
				// text block and the method returns early after releasing its fonts.
				if(txt[6].Length == 0) 
				{
					f.Dispose();
					f2.Dispose();
				
					return;
				}
				x = initx + w / 2;
				y = inity + (int)txsz.Height + w / 2 + wmfh / 5;
				txsz2  = e.ePrintPage.Graphics.MeasureString(txt[5], f2);
				e.ePrintPage.Graphics.DrawString( txt[5], f2, Brushes.Black, x, y);
				y += (int)txsz2.Height;
				e.ePrintPage.Graphics.DrawString( txt[6],  f2, Brushes.Black, x, y);
				y += (int)txsz2.Height;
				e.ePrintPage.Graphics.DrawString( txt[7], f2, Brushes.Black, x, y);
				y += (int)txsz2.Height;
				e.ePrintPage.Graphics.DrawString( txt[8], f2, Brushes.Black, x, y);
				
				f.Dispose();
				f2.Dispose();
			}
	
			/// <summary>
			/// 別記資料を選択中にする
			/// 条件を記入
			/// </summary>
			/// <param name="e"></param>
			public void KoteiDraw(PrintMapEventArgs e)
			{
				// Draws the fixed-asset legend box under the map, as wide as rtPrint and six text
				// lines high, starting half a line below rtMap.Bottom. Columns run left to right.
				// In each column the upper rows discard the helper's return value, and the last
				// row's returned x starts the next column.
				Pen			p = new Pen(Color.Black, 1.0F);
				Font		f = new System.Drawing.Font("", 6);
				CEnvInfo	env = m_RsnCommon.EnvInfo;

				int boxw, boxh, inix, iniy, boxline,boxhh;
				SizeF sz;
				sz = e.ePrintPage.Graphics.MeasureString("基準上下幅高さ", f);
                boxline = (int)sz.Height;
                boxhh = boxline *2;
				boxw = e.rtPrint.Width;
				boxh = (int)(sz.Height * 6.0);
				//全体の枠
				inix = e.rtMap.Left;
				iniy = e.rtMap.Bottom + boxline / 2;

			    e.ePrintPage.Graphics.DrawRectangle(p, inix, iniy, boxw,boxh);

				inix = e.rtMap.Left + boxhh;
				iniy = e.rtMap.Bottom + boxline / 2;
				//道路
				_ = this.ArrowLine(e,env.GetRsnBorderColor(true),(System.Drawing.Drawing2D.DashStyle)env.GetRsnBorderStyle(true), "主要な道路",inix, iniy + boxh / 3) ;
				int tmpx =  this.ArrowLine(e,env.GetRsnBorderColor(false),(System.Drawing.Drawing2D.DashStyle)env.GetRsnBorderStyle(false), "その他の街路",inix, iniy + boxh / 3*2) ;
				
				//基準宅地・標準宅地
				inix = tmpx + boxhh;		
				_ = this.KoteiSybmlDraw(e, env.GetHjnBorderColor(true),"基準宅地",
					inix,iniy + boxh / 3 ,
					boxline,0);

				tmpx = this.KoteiSybmlDraw(e, env.GetHjnBorderColor(false),"標準宅地",
					inix,iniy + boxh / 3 *2,
					boxline,0);

				//地価公示基準地・地価調査基準地
				inix = tmpx + boxhh;			
				_ = this.KoteiSybmlDraw(e, env.GetKoujiBorderColor(),"地価公示基準地",
								inix,iniy + boxh / 3 ,
								boxline,1);
					
				tmpx = this.KoteiSybmlDraw(e, env.GetTikaBorderColor(),"地価調査基準地",
								inix,iniy + boxh / 3 *2,
								boxline,2);


				// The swatch height is three thirteenths of the box height, computed with integer
				// division. Example: a line height of 10 gives box height 60, then 60/13 = 4 and
				// 4*3 = 12.
				int boxwidth = boxh / 13 *3 ;
				boxhh = boxline;
				//繁華街・高度商業Ⅰ・高度商業Ⅱ
				inix = tmpx + boxhh;
				_ = this.YoutoDraw(e,f, "400","繁華街", 
									inix,iniy + boxh / 4, boxwidth);
				_ = this.YoutoDraw(e,f, "401","高度商業Ⅰ", 
									inix,iniy + boxh / 4 * 2, boxwidth);
				tmpx = this.YoutoDraw(e,f,	 "402","高度商業Ⅱ", 
									inix,iniy + boxh / 4 * 3, boxwidth);
				
				//普通商業・高級住宅・普通住宅
				inix = tmpx + boxhh;
				_ = this.YoutoDraw(e,f,"403", "普通商業", 
								inix,iniy + boxh / 4, boxwidth);
				_ = this.YoutoDraw(e, f, "404","高級住宅", 
								inix,iniy + boxh / 4 * 2, boxwidth);
				tmpx = this.YoutoDraw(e, f, "405", "普通住宅", 
								inix,iniy + boxh / 4 * 3, boxwidth);

				//併用住宅・大工場・中小工場
				inix = tmpx + boxhh;
				_ = this.YoutoDraw(e,f, "406","併用住宅", 
							inix,iniy + boxh / 4, boxwidth);
				_ = this.YoutoDraw(e,f, "407", "大工場", 
								inix,iniy + boxh / 4 * 2, boxwidth);
				tmpx = this.YoutoDraw(e, f, "408", "中小工場", 
								inix,iniy + boxh / 4 * 3, boxwidth);

				//家内工業・観光・散在
				inix = tmpx + boxhh;
				_ = this.YoutoDraw(e, f, "409", "家内工業", 
							inix,iniy + boxh / 4, boxwidth);
				_ = this.YoutoDraw(e,f, "410", "観光", 
								inix,iniy + boxh / 4 * 2, boxwidth);
				tmpx = this.YoutoDraw(e, f, "411", "散在", 
								inix,iniy + boxh / 4 * 3, boxwidth);
			
				//村落・集落・商業
				inix = tmpx + boxhh;
				_ = this.YoutoDraw(e, f, "412", "村落", 
							inix,iniy + boxh / 4, boxwidth);
				_ = this.YoutoDraw(e,f, "413", "集落", 
								inix,iniy + boxh / 4 * 2, boxwidth);
				tmpx = this.YoutoDraw(e, f, "414", "商業", 
								inix,iniy + boxh / 4 * 3, boxwidth);

				//集合・その他・調整区域
				inix = tmpx + boxhh;
				_ = this.YoutoDraw(e, f, "415", "集合", 
					inix,iniy + boxh / 4, boxwidth);
				_ = this.YoutoDraw(e,f, "416", "その他", 
								inix,iniy + boxh / 4 * 2, boxwidth);
				tmpx = this.YoutoDraw(e, f, "417", "調整区域", 
					inix,iniy + boxh / 4 * 3, boxwidth);

				//ビル街・高度商業
				inix = tmpx + boxhh;
				_ = this.YoutoDraw(e, f, "418", "ビル街", 
					inix,iniy + boxh / 4, boxwidth);
				_ = this.YoutoDraw(e, f,"419", "高度商業",
					inix,iniy + boxh / 4 * 2, boxwidth);

				f.Dispose();
				p.Dispose();
			}

			/// <summary>
			/// 用途区分表示
			/// </summary>
			/// <param name="e"></param>
			/// <param name="font"></param>
			/// <param name="youtocode"></param>
			/// <param name="txt"></param>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <param name="h"></param>
			/// <returns></returns>
			private int YoutoDraw(PrintMapEventArgs	e, Font font, string youtocode,string txt,
				int x, int y,  int h)
			{

				// The swatch is as wide as six full-width digits and h high, centred on y, and
				// filled with the colour and pattern that CJkoData gives for the code. The next
				// column starts at a fixed offset of two sample widths plus half a line, whatever
				// the label length.
				Pen			p = new Pen(Color.Black, 2);
				Brush       b;
				SizeF sz;
				b = CMapFunc.GetBrush(CJkoData.GetFillColor(youtocode),CJkoData.GetFillStyle(youtocode));

				sz = e.ePrintPage.Graphics.MeasureString("１２３４５６", font);

				Rectangle rtdraw = new Rectangle(x, y - h /2, (int)sz.Width, h); 

				e.ePrintPage.Graphics.FillRectangle(b, rtdraw);
				e.ePrintPage.Graphics.DrawString(txt,font,Brushes.Black,x  + (int)sz.Width + (int)sz.Height/2, y- (int)(sz.Height /2) );
				e.ePrintPage.Graphics.DrawRectangle(p, rtdraw);

				int tmpx =  x + (int)(sz.Width * 2) + (int)(sz.Height /2);

				p.Dispose();
				b.Dispose();
	

				return tmpx;

			}

			/// <summary>
			/// 矢印線表示
			/// </summary>
			/// <param name="e"></param>
			/// <param name="col"></param>
			/// <param name="style"></param>
			/// <param name="txt"></param>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			private int ArrowLine(PrintMapEventArgs e, Color col, 
				System.Drawing.Drawing2D.DashStyle style, string txt,
				int x, int y)
			{
				// Draws a width-3 line with arrow heads at both ends, using the colour and dash
				// style stored in the environment. It is one sample width long with the label
				// after it, and it returns x plus two sample widths as the next column start.
				Pen p= new Pen(col, 3);
				Font f = new System.Drawing.Font( "",6);
				p.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
				p.EndCap   = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
				p.DashStyle= style;
				int tmpx;

				SizeF sz= e.ePrintPage.Graphics.MeasureString("１２３４５６", f);

                e.ePrintPage.Graphics.DrawLine(p, x, y, x + (int)sz.Width, y);
				e.ePrintPage.Graphics.DrawString(txt, f, Brushes.Black, x + (int)sz.Width, y - (int)(sz.Height / 2));

				tmpx = x + (int)(sz.Width * 2);

				f.Dispose();
				p.Dispose();

				return tmpx;

			}
			/// <summary>
			/// 地点表示
			/// </summary>
			/// <param name="e"></param>
			/// <param name="col"></param>
			/// <param name="txt"></param>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <param name="boxw"></param>
			/// <param name="mode"></param>
			/// <returns></returns>
			private int KoteiSybmlDraw(PrintMapEventArgs e, Color col, string txt, 
						int x, int y, int boxw, int mode)
			{
				// Mode 0 draws a circle, 1 a square and 2 an upward-pointing triangle, since page
				// y grows downward; any other mode draws only the label. The symbol is boxw
				// across, centred on (x, y). The return value is the x just past the label.
				Font f = new System.Drawing.Font( "",6);
				Pen p= new Pen(col, 2);

				Point[] points = new Point[3];
				int ini_x = boxw / 2;
				int ini_y = boxw / 2;
				int tmpx;
				//文字数を取得
				SizeF sz = e.ePrintPage.Graphics.MeasureString(txt, f);
				int npoint = mode;
                switch (npoint)
				{
					case 0:
						//円
						e.ePrintPage.Graphics.DrawEllipse(p, x - ini_x, y - ini_y, boxw, boxw);
						break;
					case 1:
					//四角
						e.ePrintPage.Graphics.DrawRectangle(p, x - ini_x, y - ini_y, boxw, boxw);
						break;
					case 2:
					//三角
						points[0].X = x - ini_x;
						points[0].Y = y + ini_y;
						points[1].X = x + ini_x;
						points[1].Y = y + ini_y;
						points[2].X = x;
						points[2].Y = y - ini_y;
					
						e.ePrintPage.Graphics.DrawPolygon( p, points);
						break;
				}
				
				e.ePrintPage.Graphics.DrawString(txt, f, Brushes.Black, x + boxw, y - ini_y );

				tmpx = x + boxw + (int)sz.Width;

				p.Dispose();
				f.Dispose();
				
				return tmpx;
			}
		}
	}
}
