/*
 * Builds the simulation program's main window around one map control. The constructor creates a
 * CRsnCommon object bound to the map control and this form, then gives that same object to a
 * CEditFigure and a CMainCommand. It links the figure editor back into the shared object and turns
 * on a ten-step map-state undo list. It also fills the zoom combo box, shows the simulation menus,
 * and loads an icon file if one is present. Dispose reverses the setup: it clears memo clients and
 * disconnects, uninitializes the shared object, then disposes the designer components and the base
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using ActiveMap.Map.MapObject;

namespace Rsn.UIForm
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared state for the whole form: the map control, this form, the figure editor and the
		/// undo list are all reached through this object, so helpers built from it see the same
		/// instances.
		/// </summary>
		public CRsnCommon m_RsnCommon = null;
		/// <summary>
		/// Declared public with type CRsnColoring and left null here; nothing in this constructor
		/// assigns it.
		/// </summary>
		public CRsnColoring m_Tmp = null;

		/// <summary>
		/// Built in the constructor in AppMode.EditAll mode, with this form and the shared
		/// m_RsnCommon as arguments.
		/// </summary>
		private CMainCommand m_MainCommand = null;
		/// <summary>
		/// Also stored in m_RsnCommon.EditFigure, so this field and the shared object point to the
		/// same editor.
		/// </summary>
		private CEditFigure m_EditFigure = null;

		private bool m_bZoomRect = false;		//ズーム矩形（２回目のクリック待ち）表示フラグ
		private bool m_bExit = false;			//終了確認済み（Application.Exit で閉じる時は再確認しない）

		private frmCalc m_frmCalc = null;			//距離面積計測ダイアログ

		private frmDispSample m_frmDispSample = null;	//表示サンプルダイアログ
		private frmSubMap m_frmSubMap = null;		//小地図ダイアログ
		private frmZoom m_frmZoom = null;			//ズーム倍率設定ダイアログ

		private frmPrint m_frmprn = null;			//プリンタ名ダイヤログ
		private frmPrintEx m_frmprnEx = null;			//プリンタ名ダイヤログ

		private frmHirituSelect m_frmHirituSelect = null;	//地図レイヤ比率設定ダイアログ

		private bool				m_bColorMenuEnabled =false;	//コロニング−ＥＤＩＴ時メニューを使用可能なレイヤか

		private frmListChika m_frmListChika = null;	//地価一覧ダイアログ

		/// <summary>
		/// Starts as DragMoveMode.ZOOM in the constructor; its name suggests it holds a drag mode
		/// to come back to, but only that first assignment appears here.
		/// </summary>
		private DragMoveMode m_KeepDragMoveMode;

		private frmMemoMain	m_frmMemoMain	= null;	// 覚書

		private System.Windows.Forms.MainMenu mnuMain;
		private System.Windows.Forms.MenuItem mnuSet;
		private System.Windows.Forms.MenuItem mnuExit;
		/// <summary>
		/// Holds designer-created components and is disposed only on the disposing path of Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imgList;
		private System.Windows.Forms.ToolBarButton tbnZoomIn;
		private System.Windows.Forms.ToolBarButton tbnZoomOut;
		/// <summary>
		/// Filled in the constructor with one non-numeric wide-map entry followed by eight scale
		/// values, and placed at the bottom-left of the client area.
		/// </summary>
		private System.Windows.Forms.ComboBox cboZoom;
		private System.Windows.Forms.TextBox txtMain;
		/// <summary>
		/// Declared internal, unlike the other controls, so other classes in the assembly can reach
		/// the toolbar directly.
		/// </summary>
		internal System.Windows.Forms.ToolBar tbrMain;
		private System.Windows.Forms.MenuItem mnuSearch;
		private System.Windows.Forms.MenuItem mnuZoom;
		private System.Windows.Forms.MenuItem mnuAtri;
		private System.Windows.Forms.MenuItem mnuColor;
		private System.Windows.Forms.MenuItem mnuZukei;
		private System.Windows.Forms.MenuItem mnuPrint;
		private System.Windows.Forms.MenuItem mnuSetDisp;
		private System.Windows.Forms.MenuItem mnuSetData;
		private System.Windows.Forms.MenuItem mnuSetDataRsn;
		private System.Windows.Forms.MenuItem mnuSetDataRsnOut;
		private System.Windows.Forms.MenuItem mnuSetDataHjn;
		private System.Windows.Forms.MenuItem mnuSetDataHjnOut;
		private System.Windows.Forms.MenuItem mnuSetDataHjnRead;
		private System.Windows.Forms.MenuItem mnuSetDataHjnSet;
		private System.Windows.Forms.MenuItem mnuSetDataYoin;
		private System.Windows.Forms.MenuItem mnuSetDataSzk;
		private System.Windows.Forms.MenuItem mnuSetDataSzkOut;
		private System.Windows.Forms.MenuItem mnuSetDataSzkSet;
		private System.Windows.Forms.MenuItem mnuSetDataTika;
		private System.Windows.Forms.MenuItem mnuSetDate;
		private System.Windows.Forms.MenuItem mnuSetLayer;
		private System.Windows.Forms.MenuItem mnuSetHanrei;
		private System.Windows.Forms.MenuItem mnuSetCityInfo;
		private System.Windows.Forms.MenuItem mnuSetYoin;
		private System.Windows.Forms.MenuItem mnuSetYoinKoumoku;
		private System.Windows.Forms.MenuItem mnuSetYoinNum;
		private System.Windows.Forms.MenuItem mnuSetYoinRenzoku;
		private System.Windows.Forms.MenuItem mnuSetYoinKakusa;
		private System.Windows.Forms.MenuItem mnuSetKakusa;
		private System.Windows.Forms.MenuItem mnuSetHasuu;
		private System.Windows.Forms.MenuItem mnuSetPresent;
		private System.Windows.Forms.MenuItem mnuSetNew;
		/// <summary>
		/// Made visible and enabled in the constructor together with mnuSimu, so the simulation
		/// settings entry always shows in this form.
		/// </summary>
		private System.Windows.Forms.MenuItem mnuSetSimulation;
		private System.Windows.Forms.MenuItem mnuSetJiten;
		private System.Windows.Forms.MenuItem mnuSetUnInst;
		private System.Windows.Forms.MenuItem mnuSetUnInstall;
		private System.Windows.Forms.MenuItem mnuSearchAddress;
		private System.Windows.Forms.MenuItem mnuZoomIn;
		private System.Windows.Forms.MenuItem mnuZoomArea;
		private System.Windows.Forms.MenuItem mnuZoomOut;
		private System.Windows.Forms.MenuItem mnuAtriRsn;
		private System.Windows.Forms.MenuItem mnuAtriRsnEdit;
		private System.Windows.Forms.MenuItem mnuAtriHjn;
		private System.Windows.Forms.MenuItem mnuAtriHjnEdit;
		private System.Windows.Forms.MenuItem mnuAtriArea;
		private System.Windows.Forms.MenuItem mnuAtriAreaEdit;
		private System.Windows.Forms.MenuItem mnuAtriTika;
		private System.Windows.Forms.MenuItem mnuAtriSzk;
		private System.Windows.Forms.MenuItem mnuAtriBai;
		private System.Windows.Forms.MenuItem mnuAtriBaiList;
		private System.Windows.Forms.MenuItem mnuAtriJiten;
		private System.Windows.Forms.MenuItem mnuAtriJitenRsn;
		private System.Windows.Forms.MenuItem mnuAtriJitenHjn;
		private System.Windows.Forms.MenuItem mnuAtriJitenDel;
		private System.Windows.Forms.MenuItem mnuAtriPrice;
		private System.Windows.Forms.MenuItem mnuSearchRsn;
		private System.Windows.Forms.MenuItem mnuSearchHjn;
		private System.Windows.Forms.MenuItem mnuSearchArea;
		private System.Windows.Forms.MenuItem mnuSearchSzk;
		private System.Windows.Forms.MenuItem mnuSearchMark;
		private System.Windows.Forms.MenuItem mnuColorPrice;
		private System.Windows.Forms.MenuItem mnuColorRsn;
		private System.Windows.Forms.MenuItem mnuColorRsnDisp;
		private System.Windows.Forms.MenuItem mnuColorRsnArea;
		private System.Windows.Forms.MenuItem mnuColorRsnCity;
		private System.Windows.Forms.MenuItem mnuColorJiten1;
		private System.Windows.Forms.MenuItem mnuColorJiten1Disp;
		private System.Windows.Forms.MenuItem mnuColorJiten1Area;
		private System.Windows.Forms.MenuItem mnuColorJiten1City;
		private System.Windows.Forms.MenuItem mnuColorJiten2;
		private System.Windows.Forms.MenuItem mnuColorJiten3;
		private System.Windows.Forms.MenuItem mnuColorJiten2Disp;
		private System.Windows.Forms.MenuItem mnuColorJiten3Disp;
		private System.Windows.Forms.MenuItem mnuColorJiten2Area;
		private System.Windows.Forms.MenuItem mnuColorJiten3Area;
		private System.Windows.Forms.MenuItem mnuColorJiten2City;
		private System.Windows.Forms.MenuItem mnuColorJiten3City;
		private System.Windows.Forms.MenuItem mnuColorNew;
		private System.Windows.Forms.MenuItem mnuColorRsnRead;
		private System.Windows.Forms.MenuItem mnuColorRsnNew;
		private System.Windows.Forms.MenuItem mnuColorRsnG;
		private System.Windows.Forms.MenuItem mnuColorRsnGDisp;
		private System.Windows.Forms.MenuItem mnuColorRsnGArea;
		private System.Windows.Forms.MenuItem mnuColorBorderRsn;
		private System.Windows.Forms.MenuItem mnuColorBorderRsnDisp;
		private System.Windows.Forms.MenuItem mnuColorBorderRsnArea;
		private System.Windows.Forms.MenuItem mnuColorBorderRsnRect;
		private System.Windows.Forms.MenuItem mnuColorBorderRsnCity;
		private System.Windows.Forms.MenuItem mnuColorBorderHjn;
		private System.Windows.Forms.MenuItem mnuColorBorderHjnDisp;
		private System.Windows.Forms.MenuItem mnuColorBorderHjnRect;
		private System.Windows.Forms.MenuItem mnuColorBorderHjnCity;
		private System.Windows.Forms.MenuItem mnuColorSzkSet;
		private System.Windows.Forms.MenuItem mnuColorSzk;
		private System.Windows.Forms.MenuItem mnuColorSzkDisp;
		private System.Windows.Forms.MenuItem mnuColorSzkArea;
		private System.Windows.Forms.MenuItem mnuColorSzkCity;
		private System.Windows.Forms.MenuItem mnuColorSzkRead;
		private System.Windows.Forms.MenuItem mnuColorTikaSet;
		private System.Windows.Forms.MenuItem mnuColorTika;
		private System.Windows.Forms.MenuItem mnuColorTikaG;
		private System.Windows.Forms.MenuItem mnuColorHjnG;
		private System.Windows.Forms.MenuItem mnuColorDel;
		private System.Windows.Forms.MenuItem mnuZukeiRsn;
		private System.Windows.Forms.MenuItem mnuZukeiRsnAdd;
		private System.Windows.Forms.MenuItem mnuZukeiRsnDel;
		private System.Windows.Forms.MenuItem mnuZukeiRsnE;
		private System.Windows.Forms.MenuItem mnuZukeiRsnEMove;
		private System.Windows.Forms.MenuItem mnuZukeiRsnEAdd;
		private System.Windows.Forms.MenuItem mnuZukeiRsnEDel;
		private System.Windows.Forms.MenuItem mnuZukeiRsnEAMove;
		private System.Windows.Forms.MenuItem mnuZukeiRsnETMove;
		private System.Windows.Forms.MenuItem mnuZukeiRsnELine;
		private System.Windows.Forms.MenuItem mnuZukeiHjn;
		private System.Windows.Forms.MenuItem mnuZukeiHjnAdd;
		private System.Windows.Forms.MenuItem mnuZukeiHjnDel;
		private System.Windows.Forms.MenuItem mnuZukeiHjnE;
		private System.Windows.Forms.MenuItem mnuZukeiHjnEMark;
		private System.Windows.Forms.MenuItem mnuZukeiHjnEText;
		private System.Windows.Forms.MenuItem mnuZukeiHjnEMove;
		private System.Windows.Forms.MenuItem mnuZukeiArea;
		private System.Windows.Forms.MenuItem mnuZukeiAreaAdd;
		private System.Windows.Forms.MenuItem mnuZukeiAreaDel;
		private System.Windows.Forms.MenuItem mnuZukeiAreaSep;
		private System.Windows.Forms.MenuItem mnuZukeiAreaJoint;
		private System.Windows.Forms.MenuItem mnuZukeiAreaE;
		private System.Windows.Forms.MenuItem mnuZukeiAreaEMove;
		private System.Windows.Forms.MenuItem mnuZukeiAreaEAdd;
		private System.Windows.Forms.MenuItem mnuZukeiAreaEDel;
		private System.Windows.Forms.MenuItem mnuZukeiAreaETMove;
		private System.Windows.Forms.MenuItem mnuZukeiAreaEHollow;
		private System.Windows.Forms.MenuItem mnuZukeiTika;
		private System.Windows.Forms.MenuItem mnuZukeiTikaMark;
		private System.Windows.Forms.MenuItem mnuZukeiTikaText;
		private System.Windows.Forms.MenuItem mnuZukeiTikaMove;
		private System.Windows.Forms.MenuItem mnuZukeiEtc;
		private System.Windows.Forms.MenuItem mnuZukeiEtcLine;
		private System.Windows.Forms.MenuItem mnuZukeiEtcPoly;
		private System.Windows.Forms.MenuItem mnuZukeiEtcFill;
		private System.Windows.Forms.MenuItem mnuZukeiEtcText;
		private System.Windows.Forms.MenuItem mnuZukeiEtcDel;
		private System.Windows.Forms.MenuItem mnuZukeiEtcDelEach;
		private System.Windows.Forms.MenuItem mnuZukeiEtcDelAll;
		private System.Windows.Forms.MenuItem mnuZukeiUndo;
		private System.Windows.Forms.MenuItem mnuPrintDisp;
		private System.Windows.Forms.MenuItem mnuPrintSep;
		private System.Windows.Forms.MenuItem mnuColorNewDisp;
		private System.Windows.Forms.MenuItem mnuColorNewArea;
		private System.Windows.Forms.MenuItem mnuColorNewCity;
		private System.Windows.Forms.MenuItem mnuOpt;
		private System.Windows.Forms.MenuItem mnuOptCalDistance;
		private System.Windows.Forms.MenuItem mnuOptCalArea;
		private System.Windows.Forms.MenuItem mnuOptText;
		private System.Windows.Forms.MenuItem mnuOptTextRsn;
		private System.Windows.Forms.MenuItem mnuOptTextRsn3;
		private System.Windows.Forms.MenuItem mnuOptTextRsn5;
		private System.Windows.Forms.MenuItem mnuOptTextRsn7;
		private System.Windows.Forms.MenuItem mnuOptTextHjn;
		private System.Windows.Forms.MenuItem mnuOptTextHjn3;
		private System.Windows.Forms.MenuItem mnuOptTextHjn5;
		private System.Windows.Forms.MenuItem mnuOptTextHjn7;
		private System.Windows.Forms.MenuItem mnuOptTextArea;
		private System.Windows.Forms.MenuItem mnuOptTextArea10;
		private System.Windows.Forms.MenuItem mnuOptTextArea20;
		private System.Windows.Forms.MenuItem mnuOptTextArea30;
		private System.Windows.Forms.MenuItem mnuOptTextSzk;
		private System.Windows.Forms.MenuItem mnuOptTextSzk6;
		private System.Windows.Forms.MenuItem mnuOptTextSzk9;
		private System.Windows.Forms.MenuItem mnuOptTextSzk12;
		private System.Windows.Forms.MenuItem mnuOptTextTika;
		private System.Windows.Forms.MenuItem mnuOptTextTika3;
		private System.Windows.Forms.MenuItem mnuOptTextTika5;
		private System.Windows.Forms.MenuItem mnuOptTextTika7;
		private System.Windows.Forms.MenuItem mnuOptArea;
		/// <summary>
		/// Checked at construction, so the area option starts in its on state.
		/// </summary>
		private System.Windows.Forms.MenuItem mnuOptAreaOn;
		private System.Windows.Forms.MenuItem mnuOptAreaOff;
		private System.Windows.Forms.MenuItem mnuOptEditMenu;
		private System.Windows.Forms.MenuItem mnuOptRsnList;
		private System.Windows.Forms.MenuItem mnuOptHjnList;
		private System.Windows.Forms.MenuItem mnuOptAreaList;
		private System.Windows.Forms.MenuItem mnuOptSzkList;
		/// <summary>
		/// Top-level simulation menu, made visible and enabled in the constructor, after
		/// InitializeComponent.
		/// </summary>
		private System.Windows.Forms.MenuItem mnuSimu;
		private System.Windows.Forms.MenuItem mnuSimuStart;
		private System.Windows.Forms.MenuItem mnuSimuRead;
		private System.Windows.Forms.MenuItem mnuSimuReadData;
		private System.Windows.Forms.MenuItem mnuSimuSave;
		private System.Windows.Forms.MenuItem mnuSimuKakusa;
		private System.Windows.Forms.MenuItem mnuSimuHasuu;
		private System.Windows.Forms.MenuItem mnuSimuZ;
		private System.Windows.Forms.MenuItem mnuSimuYoin;
		private System.Windows.Forms.MenuItem mnuSimuPresent;
		private System.Windows.Forms.MenuItem mnuSimuNew;
		private System.Windows.Forms.MenuItem mnuSimuRsnEdit;
		private System.Windows.Forms.MenuItem mnuSimuHjnEdit;
		private System.Windows.Forms.MenuItem mnuSimuAreaEdit;
		private System.Windows.Forms.MenuItem mnuSimuRsnSearch;
		private System.Windows.Forms.MenuItem mnuSimuHjnSearch;
		private System.Windows.Forms.MenuItem mnuSimuAreaSearch;
		private System.Windows.Forms.MenuItem mnuSimuColorNew;
		private System.Windows.Forms.MenuItem mnuSimuColorDel;
		private System.Windows.Forms.MenuItem mnuSimuNewDisp;
		private System.Windows.Forms.MenuItem mnuSimuOriginDisp;
		private System.Windows.Forms.MenuItem mnuSimuEnd;
		private System.Windows.Forms.MenuItem mnuSimuZRsn;
		private System.Windows.Forms.MenuItem mnuSimuZHjn;
		private System.Windows.Forms.MenuItem mnuSimuZArea;
		private System.Windows.Forms.MenuItem mnuSimuZUndo;
		private System.Windows.Forms.MenuItem mnuSimuZRsnAdd;
		private System.Windows.Forms.MenuItem mnuSimuZRsnDel;
		private System.Windows.Forms.MenuItem mnuSimuZRsnE;
		private System.Windows.Forms.MenuItem mnuSimuZRsnEMove;
		private System.Windows.Forms.MenuItem mnuSimuZRsnEAdd;
		private System.Windows.Forms.MenuItem mnuSimuZRsnEDel;
		private System.Windows.Forms.MenuItem mnuSimuZRsnEAMove;
		private System.Windows.Forms.MenuItem mnuSimuZRsnETMove;
		private System.Windows.Forms.MenuItem mnuSimuZRsnELine;
		private System.Windows.Forms.MenuItem mnuSimuZHjnAdd;
		private System.Windows.Forms.MenuItem mnuSimuZHjnDel;
		private System.Windows.Forms.MenuItem mnuSimuZHjnE;
		private System.Windows.Forms.MenuItem mnuSimuZHjnEMark;
		private System.Windows.Forms.MenuItem mnuSimuZHjnEText;
		private System.Windows.Forms.MenuItem mnuSimuZHjnEMove;
		private System.Windows.Forms.MenuItem mnuSimuZAreaAdd;
		private System.Windows.Forms.MenuItem mnuSimuZAreaDel;
		private System.Windows.Forms.MenuItem mnuSimuZAreaSep;
		private System.Windows.Forms.MenuItem mnuSimuZAreaJoint;
		private System.Windows.Forms.MenuItem mnuSimuZAreaE;
		private System.Windows.Forms.MenuItem mnuSimuZAreaEMove;
		private System.Windows.Forms.MenuItem mnuSimuZAreaEAdd;
		private System.Windows.Forms.MenuItem mnuSimuZAreaEDel;
		private System.Windows.Forms.MenuItem mnuSimuZAreaEText;
		private System.Windows.Forms.MenuItem mnuSimuZAreaEHollow;
		private System.Windows.Forms.MenuItem mnuSimuYoinKoumoku;
		private System.Windows.Forms.MenuItem mnuSimuYoinNum;
		private System.Windows.Forms.MenuItem mnuSimuYoinRenzoku;
		private System.Windows.Forms.MenuItem mnuSimuYoinKakusa;
		private System.Windows.Forms.MenuItem mnuSimuNewArea;
		private System.Windows.Forms.MenuItem mnuSimuNewCity;
		private System.Windows.Forms.MenuItem mnuSimuColorNewDisp;
		private System.Windows.Forms.MenuItem mnuSimuColorNewArea;
		private System.Windows.Forms.MenuItem mnuOptScroll;
		private System.Windows.Forms.SaveFileDialog sfdOutput;
		private System.Windows.Forms.OpenFileDialog ofdInput;
		/// <summary>
		/// The OleDb adapters, connection, commands and typed DataSet below are designer fields;
		/// nothing in this constructor or in Dispose touches them.
		/// </summary>
		private System.Data.OleDb.OleDbDataAdapter daMRsn;
		private System.Data.OleDb.OleDbConnection conRsn;
		private System.Data.OleDb.OleDbDataAdapter daMRuiji;
		private DSRsn dsRsn;
		private System.Data.OleDb.OleDbCommand cmdInsertMRsn;
		private System.Data.OleDb.OleDbCommand cmdSelectMRsn;
		private System.Data.OleDb.OleDbCommand cmdSelectMRuiji;
		private System.Data.OleDb.OleDbDataAdapter daMHjn;
		private System.Data.OleDb.OleDbCommand cmdSelectMHjn;
		private System.Data.OleDb.OleDbCommand cmdInsertMHjn;
		private System.Windows.Forms.ToolBarButton tbnSetDisp;
		private System.Windows.Forms.ToolBarButton tbnSep1;
		private System.Windows.Forms.ToolBarButton tbnSetLayer;
		private System.Windows.Forms.ToolBarButton tbnSetHanrei;
		private System.Windows.Forms.ToolBarButton tbnSep2;
		private System.Windows.Forms.ToolBarButton tbnZoomArea;
		private System.Windows.Forms.ToolBarButton tbnJump;
		private System.Windows.Forms.ToolBarButton tbnCity;
		private System.Windows.Forms.ToolBarButton tbnUndo;
		private System.Windows.Forms.ToolBarButton tbnSep3;
		private System.Windows.Forms.ToolBarButton tbnCalDistance;
		private System.Windows.Forms.ToolBarButton tbnCalArea;
		private System.Windows.Forms.ToolBarButton tbnSep4;
		private System.Windows.Forms.ToolBarButton tbnPrintDisp;
		private System.Windows.Forms.ToolBarButton tbnSep5;
		private System.Windows.Forms.ToolBarButton tbnExit;
		private System.Windows.Forms.MenuItem mnuSetDataRsnRead;
		private System.Windows.Forms.MenuItem mnuSetDataRsnSet;
		private System.Windows.Forms.MenuItem mnuOptSubMap;
		private System.Windows.Forms.MenuItem mnuOptZoom;
		/// <summary>
		/// Passed to CRsnCommon in the constructor; its ChangeMode event is handled by
		/// MapCtrl1_ChangeMode and its AutoScrollMap is turned off.
		/// </summary>
		private ActiveMap.Map.MapObject.MapCtrl MapCtrl1;
		private System.Windows.Forms.MenuItem mnuCheckAttr;
		private System.Windows.Forms.MenuItem mnuCheckConsistency;
		private System.Windows.Forms.MenuItem mnuCheckLogical;
		private System.Windows.Forms.MenuItem mnuCheckMinimFigure;
		private System.Windows.Forms.MenuItem mnuSetDataCD;
		private System.Windows.Forms.MenuItem mnuOptCikaList;
		private System.Windows.Forms.MenuItem mnuCheckConsiArea;
		private System.Windows.Forms.MenuItem mnuCheckConsiList;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem mnuFactor;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.ToolBarButton tbnWideMap;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem mnuMemoView;
		private System.Windows.Forms.MenuItem mnuSetUnInstRedo;

		/// <summary>
		/// Order matters: the designer controls must exist before MapCtrl1 is handed to CRsnCommon.
		/// The shared object must know this form before the editor and command objects are built
		/// from it.
		/// </summary>
		public frmMain()
		{
			// Windows フォーム デザイナ サポートに必要です。
			m_bColorMenuEnabled = false;

			// Creates every designer field (MapCtrl1, cboZoom, all menu items). Any line below
			// that touches one of them would throw a NullReferenceException if it ran before this
			// call.
			InitializeComponent();
			// Set after InitializeComponent, so it replaces any base size assigned there and is
			// the value WinForms uses for auto-scaling this form.
			AutoScaleBaseSize = new Size(5, 12);

			// The area option starts switched on, and mnuOptAreaOff is left to its designer state.
			mnuOptAreaOn.Checked = true;

			//Ｒｓｎ個別クラスにマップコントロールの参照を渡す
			m_RsnCommon = new CRsnCommon(this.MapCtrl1);
			//このフォームクラスの参照を渡す
			m_RsnCommon.MainForm = this;
			// Built only after MainForm has been set, so the editor's shared object already refers
			// to this form.
			m_EditFigure = new CEditFigure(m_RsnCommon);
			// The command handler is tied to this form and to the same m_RsnCommon instance as the
			// figure editor, so both work on one map and one state.
			m_MainCommand = new CMainCommand(AppMode.EditAll, this, m_RsnCommon);

			// Links the editor back into the shared object, so code holding only m_RsnCommon
			// reaches the same CEditFigure created above.
			m_RsnCommon.EditFigure = m_EditFigure;

			//シミュレーションプログラム用ＵｎＤｏを有効にする。
			m_RsnCommon.bMapSteteUndo = true;
			// The flag above turns the map-state undo on, and this creates its list with the
			// argument 10. Both are set before any user action can record a state.
			m_RsnCommon.MapSteteUndo = new CUnDoList(10);

			//フラグ初期化
			m_bZoomRect = false;			//ズーム矩形（２回目のクリック待ち）表示フラグ

			//縮尺一覧
			//ズーム倍率
			cboZoom.Items.Add("広域地図表示");
			// Entries are strings. Index 0 holds the wide-map text and indices 1 to 8 hold the
			// scales, from "500" to "100000". Parsing the selected text as a number only works for
			// indices 1 to 8, since the text at index 0 is not numeric.
			cboZoom.Items.Add("500");
			cboZoom.Items.Add("1000");
			cboZoom.Items.Add("2500");
			cboZoom.Items.Add("5000");
			cboZoom.Items.Add("10000");
			cboZoom.Items.Add("25000");
			cboZoom.Items.Add("50000");
			cboZoom.Items.Add("100000");
			// Starts the kept drag mode as zoom.
			this.m_KeepDragMoveMode = DragMoveMode.ZOOM;

			// モードチェンジイベントを追加（モードを取得するため）
			this.MapCtrl1.ChangeMode += new ChangeModeEventHandler(this.MapCtrl1_ChangeMode);

			// Turns off the map control's automatic scrolling, so the map does not scroll by
			// itself while this form is open.
			this.MapCtrl1.AutoScrollMap = false;

			// フォームタイトル
			this.Text = "シミュレーションプログラム";

			// Puts the combo box on the bottom edge: y = ClientRectangle.Height − cboZoom.Height.
			// For example, a client height of 600 and a combo height of 20 give y = 580, at x = 0.
			cboZoom.Location = new Point(0,this.ClientRectangle.Height-cboZoom.Height);
			// Runs the resize handler once by hand, with null event args, so the layout is applied
			// before the first real Resize event arrives.
			frmMain_Resize(this,null);
			
			// シミュレーションプログラム用メニュー表示
			mnuSimu.Visible = true;
			// Both Visible and Enabled are set, because a visible but disabled menu could not be
			// opened.
			mnuSimu.Enabled = true;
			
			// Same visible-and-enabled pair for the simulation settings entry under the settings
			// menu.
			mnuSetSimulation.Visible = true;
			mnuSetSimulation.Enabled = true;

			// Builds the icon path from the executable's startup folder, the platform separator
			// character and the fixed file name Rsn_Sim.ico.
			string strIconFilePath = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "Rsn_Sim.ico";
			// When the file is missing, the form keeps whatever icon it already had, and no error
			// is raised.
			if( System.IO.File.Exists( strIconFilePath ) )
			{
				// Loads the icon from disk each time the form is constructed.
				this.Icon = new System.Drawing.Icon( strIconFilePath );
			}
		}

		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Cleanup that can throw is kept in this block, so a failure is shown to the user and
			// disposal still goes on to UnInitialize and component disposal below. If
			// ClearMemoClient throws, Disconnect in the same block is skipped.
			try
			{	
				// Gets the memo-common instance for this form's m_RsnCommon and clears its memo
				// client before the connection is dropped on the next line.
				CRsnMemoCommon.GetInstance( this.m_RsnCommon ).ClearMemoClient();
				this.Disconnect();
			}
			catch(Exception ex)
			{
				// Reports the exception through the static helper instead of letting it escape
				// Dispose, where it would break form shutdown.
				CRsnCommon.ShowErrMessage( ex );
			}
			// Guards against a form whose constructor stopped before m_RsnCommon was assigned,
			// such as when InitializeComponent throws. In that case there is nothing to
			// uninitialize.
			if( this.m_RsnCommon != null )
			{
				// Runs after the memo cleanup and Disconnect above, so the shared object is torn
				// down last among the application objects.
				this.m_RsnCommon.UnInitialize();
			}

			// Managed components are disposed only on an explicit Dispose (disposing true), not
			// when the runtime calls Dispose(false) during finalization.
			if( disposing )
			{
				if (components != null) 
				{
					// Disposes every component the designer registered in this container.
					components.Dispose();
				}
			}
			// Called last, so the base Form disposes its own handles and controls after this
			// form's objects have been released.
			base.Dispose( disposing );
		}
	}
}
