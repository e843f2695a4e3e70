using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using ActiveMap.Map.MapObject;
using System.ComponentModel;
using System.Data.OleDb;
using System.Data;

namespace Rsn.UIForm
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code
        /// <summary>
        ///  This method is required to support the Forms Designer.
        ///  Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.mnuMain = new System.Windows.Forms.MainMenu(this.components);
            this.mnuSet = new System.Windows.Forms.MenuItem();
            this.mnuSetDisp = new System.Windows.Forms.MenuItem();
            this.mnuSetData = new System.Windows.Forms.MenuItem();
            this.mnuSetDataRsn = new System.Windows.Forms.MenuItem();
            this.mnuSetDataRsnOut = new System.Windows.Forms.MenuItem();
            this.mnuSetDataRsnRead = new System.Windows.Forms.MenuItem();
            this.mnuSetDataRsnSet = new System.Windows.Forms.MenuItem();
            this.mnuSetDataHjn = new System.Windows.Forms.MenuItem();
            this.mnuSetDataHjnOut = new System.Windows.Forms.MenuItem();
            this.mnuSetDataHjnRead = new System.Windows.Forms.MenuItem();
            this.mnuSetDataHjnSet = new System.Windows.Forms.MenuItem();
            this.mnuSetDataYoin = new System.Windows.Forms.MenuItem();
            this.mnuSetDataSzk = new System.Windows.Forms.MenuItem();
            this.mnuSetDataSzkOut = new System.Windows.Forms.MenuItem();
            this.mnuSetDataSzkSet = new System.Windows.Forms.MenuItem();
            this.mnuSetDataTika = new System.Windows.Forms.MenuItem();
            this.mnuSetDataCD = new System.Windows.Forms.MenuItem();
            this.mnuSetDate = new System.Windows.Forms.MenuItem();
            this.mnuSetLayer = new System.Windows.Forms.MenuItem();
            this.mnuSetHanrei = new System.Windows.Forms.MenuItem();
            this.mnuSetCityInfo = new System.Windows.Forms.MenuItem();
            this.mnuSetKakusa = new System.Windows.Forms.MenuItem();
            this.mnuSetHasuu = new System.Windows.Forms.MenuItem();
            this.mnuSetSimulation = new System.Windows.Forms.MenuItem();
            this.mnuSetJiten = new System.Windows.Forms.MenuItem();
            this.mnuSetUnInst = new System.Windows.Forms.MenuItem();
            this.mnuSetUnInstall = new System.Windows.Forms.MenuItem();
            this.mnuSetUnInstRedo = new System.Windows.Forms.MenuItem();
            this.mnuZoom = new System.Windows.Forms.MenuItem();
            this.mnuZoomIn = new System.Windows.Forms.MenuItem();
            this.mnuZoomArea = new System.Windows.Forms.MenuItem();
            this.mnuZoomOut = new System.Windows.Forms.MenuItem();
            this.mnuOptZoom = new System.Windows.Forms.MenuItem();
            this.mnuAtri = new System.Windows.Forms.MenuItem();
            this.mnuAtriRsn = new System.Windows.Forms.MenuItem();
            this.mnuAtriHjn = new System.Windows.Forms.MenuItem();
            this.mnuAtriArea = new System.Windows.Forms.MenuItem();
            this.mnuAtriTika = new System.Windows.Forms.MenuItem();
            this.mnuAtriSzk = new System.Windows.Forms.MenuItem();
            this.mnuAtriBai = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.mnuAtriRsnEdit = new System.Windows.Forms.MenuItem();
            this.mnuAtriHjnEdit = new System.Windows.Forms.MenuItem();
            this.mnuAtriAreaEdit = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.mnuAtriBaiList = new System.Windows.Forms.MenuItem();
            this.mnuAtriJiten = new System.Windows.Forms.MenuItem();
            this.mnuAtriJitenRsn = new System.Windows.Forms.MenuItem();
            this.mnuAtriJitenHjn = new System.Windows.Forms.MenuItem();
            this.mnuAtriJitenDel = new System.Windows.Forms.MenuItem();
            this.mnuSearch = new System.Windows.Forms.MenuItem();
            this.mnuSearchRsn = new System.Windows.Forms.MenuItem();
            this.mnuSearchHjn = new System.Windows.Forms.MenuItem();
            this.mnuSearchArea = new System.Windows.Forms.MenuItem();
            this.mnuSearchSzk = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuSearchAddress = new System.Windows.Forms.MenuItem();
            this.mnuSearchMark = new System.Windows.Forms.MenuItem();
            this.mnuColor = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnuColorRsn = new System.Windows.Forms.MenuItem();
            this.mnuColorRsnDisp = new System.Windows.Forms.MenuItem();
            this.mnuColorRsnArea = new System.Windows.Forms.MenuItem();
            this.mnuColorRsnCity = new System.Windows.Forms.MenuItem();
            this.mnuColorRsnG = new System.Windows.Forms.MenuItem();
            this.mnuColorRsnGDisp = new System.Windows.Forms.MenuItem();
            this.mnuColorRsnGArea = new System.Windows.Forms.MenuItem();
            this.mnuColorBorderRsn = new System.Windows.Forms.MenuItem();
            this.mnuColorBorderRsnDisp = new System.Windows.Forms.MenuItem();
            this.mnuColorBorderRsnArea = new System.Windows.Forms.MenuItem();
            this.mnuColorBorderRsnRect = new System.Windows.Forms.MenuItem();
            this.mnuColorBorderRsnCity = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.mnuColorJiten1 = new System.Windows.Forms.MenuItem();
            this.mnuColorJiten1Disp = new System.Windows.Forms.MenuItem();
            this.mnuColorJiten1Area = new System.Windows.Forms.MenuItem();
            this.mnuColorJiten1City = new System.Windows.Forms.MenuItem();
            this.mnuColorJiten2 = new System.Windows.Forms.MenuItem();
            this.mnuColorJiten2Disp = new System.Windows.Forms.MenuItem();
            this.mnuColorJiten2Area = new System.Windows.Forms.MenuItem();
            this.mnuColorJiten2City = new System.Windows.Forms.MenuItem();
            this.mnuColorJiten3 = new System.Windows.Forms.MenuItem();
            this.mnuColorJiten3Disp = new System.Windows.Forms.MenuItem();
            this.mnuColorJiten3Area = new System.Windows.Forms.MenuItem();
            this.mnuColorJiten3City = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.mnuColorNew = new System.Windows.Forms.MenuItem();
            this.mnuColorNewDisp = new System.Windows.Forms.MenuItem();
            this.mnuColorNewArea = new System.Windows.Forms.MenuItem();
            this.mnuColorNewCity = new System.Windows.Forms.MenuItem();
            this.mnuColorRsnNew = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.mnuColorRsnRead = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.mnuColorHjnG = new System.Windows.Forms.MenuItem();
            this.mnuColorBorderHjn = new System.Windows.Forms.MenuItem();
            this.mnuColorBorderHjnDisp = new System.Windows.Forms.MenuItem();
            this.mnuColorBorderHjnRect = new System.Windows.Forms.MenuItem();
            this.mnuColorBorderHjnCity = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.mnuColorTikaG = new System.Windows.Forms.MenuItem();
            this.mnuColorTika = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.mnuColorSzk = new System.Windows.Forms.MenuItem();
            this.mnuColorSzkDisp = new System.Windows.Forms.MenuItem();
            this.mnuColorSzkArea = new System.Windows.Forms.MenuItem();
            this.mnuColorSzkCity = new System.Windows.Forms.MenuItem();
            this.mnuColorSzkRead = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.mnuColorPrice = new System.Windows.Forms.MenuItem();
            this.mnuColorTikaSet = new System.Windows.Forms.MenuItem();
            this.mnuColorSzkSet = new System.Windows.Forms.MenuItem();
            this.mnuColorDel = new System.Windows.Forms.MenuItem();
            this.mnuZukei = new System.Windows.Forms.MenuItem();
            this.mnuZukeiRsn = new System.Windows.Forms.MenuItem();
            this.mnuZukeiRsnAdd = new System.Windows.Forms.MenuItem();
            this.mnuZukeiRsnDel = new System.Windows.Forms.MenuItem();
            this.mnuZukeiRsnE = new System.Windows.Forms.MenuItem();
            this.mnuZukeiRsnEMove = new System.Windows.Forms.MenuItem();
            this.mnuZukeiRsnEAdd = new System.Windows.Forms.MenuItem();
            this.mnuZukeiRsnEDel = new System.Windows.Forms.MenuItem();
            this.mnuZukeiRsnEAMove = new System.Windows.Forms.MenuItem();
            this.mnuZukeiRsnETMove = new System.Windows.Forms.MenuItem();
            this.mnuZukeiRsnELine = new System.Windows.Forms.MenuItem();
            this.mnuZukeiHjn = new System.Windows.Forms.MenuItem();
            this.mnuZukeiHjnAdd = new System.Windows.Forms.MenuItem();
            this.mnuZukeiHjnDel = new System.Windows.Forms.MenuItem();
            this.mnuZukeiHjnE = new System.Windows.Forms.MenuItem();
            this.mnuZukeiHjnEMark = new System.Windows.Forms.MenuItem();
            this.mnuZukeiHjnEText = new System.Windows.Forms.MenuItem();
            this.mnuZukeiHjnEMove = new System.Windows.Forms.MenuItem();
            this.mnuZukeiArea = new System.Windows.Forms.MenuItem();
            this.mnuZukeiAreaAdd = new System.Windows.Forms.MenuItem();
            this.mnuZukeiAreaDel = new System.Windows.Forms.MenuItem();
            this.mnuZukeiAreaSep = new System.Windows.Forms.MenuItem();
            this.mnuZukeiAreaJoint = new System.Windows.Forms.MenuItem();
            this.mnuZukeiAreaE = new System.Windows.Forms.MenuItem();
            this.mnuZukeiAreaEMove = new System.Windows.Forms.MenuItem();
            this.mnuZukeiAreaEAdd = new System.Windows.Forms.MenuItem();
            this.mnuZukeiAreaEDel = new System.Windows.Forms.MenuItem();
            this.mnuZukeiAreaETMove = new System.Windows.Forms.MenuItem();
            this.mnuZukeiAreaEHollow = new System.Windows.Forms.MenuItem();
            this.mnuZukeiTika = new System.Windows.Forms.MenuItem();
            this.mnuZukeiTikaMark = new System.Windows.Forms.MenuItem();
            this.mnuZukeiTikaText = new System.Windows.Forms.MenuItem();
            this.mnuZukeiTikaMove = new System.Windows.Forms.MenuItem();
            this.mnuZukeiEtc = new System.Windows.Forms.MenuItem();
            this.mnuZukeiEtcLine = new System.Windows.Forms.MenuItem();
            this.mnuZukeiEtcPoly = new System.Windows.Forms.MenuItem();
            this.mnuZukeiEtcFill = new System.Windows.Forms.MenuItem();
            this.mnuZukeiEtcText = new System.Windows.Forms.MenuItem();
            this.mnuZukeiEtcDel = new System.Windows.Forms.MenuItem();
            this.mnuZukeiEtcDelEach = new System.Windows.Forms.MenuItem();
            this.mnuZukeiEtcDelAll = new System.Windows.Forms.MenuItem();
            this.mnuZukeiUndo = new System.Windows.Forms.MenuItem();
            this.mnuFactor = new System.Windows.Forms.MenuItem();
            this.mnuSetYoin = new System.Windows.Forms.MenuItem();
            this.mnuSetYoinKoumoku = new System.Windows.Forms.MenuItem();
            this.mnuSetYoinNum = new System.Windows.Forms.MenuItem();
            this.mnuSetYoinRenzoku = new System.Windows.Forms.MenuItem();
            this.mnuSetYoinKakusa = new System.Windows.Forms.MenuItem();
            this.mnuSetPresent = new System.Windows.Forms.MenuItem();
            this.mnuSetNew = new System.Windows.Forms.MenuItem();
            this.mnuPrint = new System.Windows.Forms.MenuItem();
            this.mnuPrintDisp = new System.Windows.Forms.MenuItem();
            this.mnuPrintSep = new System.Windows.Forms.MenuItem();
            this.mnuOpt = new System.Windows.Forms.MenuItem();
            this.mnuOptCalDistance = new System.Windows.Forms.MenuItem();
            this.mnuOptCalArea = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuOptText = new System.Windows.Forms.MenuItem();
            this.mnuOptTextRsn = new System.Windows.Forms.MenuItem();
            this.mnuOptTextRsn3 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextRsn5 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextRsn7 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextHjn = new System.Windows.Forms.MenuItem();
            this.mnuOptTextHjn3 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextHjn5 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextHjn7 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextArea = new System.Windows.Forms.MenuItem();
            this.mnuOptTextArea10 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextArea20 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextArea30 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextSzk = new System.Windows.Forms.MenuItem();
            this.mnuOptTextSzk6 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextSzk9 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextSzk12 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextTika = new System.Windows.Forms.MenuItem();
            this.mnuOptTextTika3 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextTika5 = new System.Windows.Forms.MenuItem();
            this.mnuOptTextTika7 = new System.Windows.Forms.MenuItem();
            this.mnuOptArea = new System.Windows.Forms.MenuItem();
            this.mnuOptAreaOn = new System.Windows.Forms.MenuItem();
            this.mnuOptAreaOff = new System.Windows.Forms.MenuItem();
            this.mnuOptEditMenu = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnuOptRsnList = new System.Windows.Forms.MenuItem();
            this.mnuOptHjnList = new System.Windows.Forms.MenuItem();
            this.mnuOptAreaList = new System.Windows.Forms.MenuItem();
            this.mnuOptSzkList = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuOptScroll = new System.Windows.Forms.MenuItem();
            this.mnuOptSubMap = new System.Windows.Forms.MenuItem();
            this.mnuAtriPrice = new System.Windows.Forms.MenuItem();
            this.mnuCheckAttr = new System.Windows.Forms.MenuItem();
            this.mnuCheckConsistency = new System.Windows.Forms.MenuItem();
            this.mnuCheckLogical = new System.Windows.Forms.MenuItem();
            this.mnuCheckMinimFigure = new System.Windows.Forms.MenuItem();
            this.mnuCheckConsiArea = new System.Windows.Forms.MenuItem();
            this.mnuCheckConsiList = new System.Windows.Forms.MenuItem();
            this.mnuOptCikaList = new System.Windows.Forms.MenuItem();
            this.mnuSimu = new System.Windows.Forms.MenuItem();
            this.mnuSimuStart = new System.Windows.Forms.MenuItem();
            this.mnuSimuRead = new System.Windows.Forms.MenuItem();
            this.mnuSimuReadData = new System.Windows.Forms.MenuItem();
            this.mnuSimuSave = new System.Windows.Forms.MenuItem();
            this.mnuSimuEnd = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.mnuSimuRsnEdit = new System.Windows.Forms.MenuItem();
            this.mnuSimuHjnEdit = new System.Windows.Forms.MenuItem();
            this.mnuSimuAreaEdit = new System.Windows.Forms.MenuItem();
            this.mnuSimuZ = new System.Windows.Forms.MenuItem();
            this.mnuSimuZRsn = new System.Windows.Forms.MenuItem();
            this.mnuSimuZRsnAdd = new System.Windows.Forms.MenuItem();
            this.mnuSimuZRsnDel = new System.Windows.Forms.MenuItem();
            this.mnuSimuZRsnE = new System.Windows.Forms.MenuItem();
            this.mnuSimuZRsnEMove = new System.Windows.Forms.MenuItem();
            this.mnuSimuZRsnEAdd = new System.Windows.Forms.MenuItem();
            this.mnuSimuZRsnEDel = new System.Windows.Forms.MenuItem();
            this.mnuSimuZRsnEAMove = new System.Windows.Forms.MenuItem();
            this.mnuSimuZRsnETMove = new System.Windows.Forms.MenuItem();
            this.mnuSimuZRsnELine = new System.Windows.Forms.MenuItem();
            this.mnuSimuZHjn = new System.Windows.Forms.MenuItem();
            this.mnuSimuZHjnAdd = new System.Windows.Forms.MenuItem();
            this.mnuSimuZHjnDel = new System.Windows.Forms.MenuItem();
            this.mnuSimuZHjnE = new System.Windows.Forms.MenuItem();
            this.mnuSimuZHjnEMark = new System.Windows.Forms.MenuItem();
            this.mnuSimuZHjnEText = new System.Windows.Forms.MenuItem();
            this.mnuSimuZHjnEMove = new System.Windows.Forms.MenuItem();
            this.mnuSimuZArea = new System.Windows.Forms.MenuItem();
            this.mnuSimuZAreaAdd = new System.Windows.Forms.MenuItem();
            this.mnuSimuZAreaDel = new System.Windows.Forms.MenuItem();
            this.mnuSimuZAreaSep = new System.Windows.Forms.MenuItem();
            this.mnuSimuZAreaJoint = new System.Windows.Forms.MenuItem();
            this.mnuSimuZAreaE = new System.Windows.Forms.MenuItem();
            this.mnuSimuZAreaEMove = new System.Windows.Forms.MenuItem();
            this.mnuSimuZAreaEAdd = new System.Windows.Forms.MenuItem();
            this.mnuSimuZAreaEDel = new System.Windows.Forms.MenuItem();
            this.mnuSimuZAreaEText = new System.Windows.Forms.MenuItem();
            this.mnuSimuZAreaEHollow = new System.Windows.Forms.MenuItem();
            this.mnuSimuZUndo = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.mnuSimuKakusa = new System.Windows.Forms.MenuItem();
            this.mnuSimuHasuu = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.mnuSimuYoin = new System.Windows.Forms.MenuItem();
            this.mnuSimuYoinKoumoku = new System.Windows.Forms.MenuItem();
            this.mnuSimuYoinNum = new System.Windows.Forms.MenuItem();
            this.mnuSimuYoinRenzoku = new System.Windows.Forms.MenuItem();
            this.mnuSimuYoinKakusa = new System.Windows.Forms.MenuItem();
            this.mnuSimuPresent = new System.Windows.Forms.MenuItem();
            this.mnuSimuNew = new System.Windows.Forms.MenuItem();
            this.mnuSimuNewArea = new System.Windows.Forms.MenuItem();
            this.mnuSimuNewCity = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.mnuSimuColorNew = new System.Windows.Forms.MenuItem();
            this.mnuSimuColorNewDisp = new System.Windows.Forms.MenuItem();
            this.mnuSimuColorNewArea = new System.Windows.Forms.MenuItem();
            this.mnuSimuColorDel = new System.Windows.Forms.MenuItem();
            this.mnuSimuNewDisp = new System.Windows.Forms.MenuItem();
            this.mnuSimuOriginDisp = new System.Windows.Forms.MenuItem();
            this.mnuSimuRsnSearch = new System.Windows.Forms.MenuItem();
            this.mnuSimuHjnSearch = new System.Windows.Forms.MenuItem();
            this.mnuSimuAreaSearch = new System.Windows.Forms.MenuItem();
            this.mnuExit = new System.Windows.Forms.MenuItem();
            this.tbrMain = new System.Windows.Forms.ToolBar();
            this.tbnSetDisp = new System.Windows.Forms.ToolBarButton();
            this.tbnSep1 = new System.Windows.Forms.ToolBarButton();
            this.tbnSetLayer = new System.Windows.Forms.ToolBarButton();
            this.tbnSetHanrei = new System.Windows.Forms.ToolBarButton();
            this.tbnSep2 = new System.Windows.Forms.ToolBarButton();
            this.tbnZoomIn = new System.Windows.Forms.ToolBarButton();
            this.tbnZoomOut = new System.Windows.Forms.ToolBarButton();
            this.tbnZoomArea = new System.Windows.Forms.ToolBarButton();
            this.tbnWideMap = new System.Windows.Forms.ToolBarButton();
            this.tbnJump = new System.Windows.Forms.ToolBarButton();
            this.tbnCity = new System.Windows.Forms.ToolBarButton();
            this.tbnUndo = new System.Windows.Forms.ToolBarButton();
            this.tbnSep3 = new System.Windows.Forms.ToolBarButton();
            this.tbnCalDistance = new System.Windows.Forms.ToolBarButton();
            this.tbnCalArea = new System.Windows.Forms.ToolBarButton();
            this.tbnSep4 = new System.Windows.Forms.ToolBarButton();
            this.tbnPrintDisp = new System.Windows.Forms.ToolBarButton();
            this.tbnSep5 = new System.Windows.Forms.ToolBarButton();
            this.tbnExit = new System.Windows.Forms.ToolBarButton();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.cboZoom = new System.Windows.Forms.ComboBox();
            this.txtMain = new System.Windows.Forms.TextBox();
            this.sfdOutput = new System.Windows.Forms.SaveFileDialog();
            this.ofdInput = new System.Windows.Forms.OpenFileDialog();
            this.daMRsn = new System.Data.OleDb.OleDbDataAdapter();
            this.cmdInsertMRsn = new System.Data.OleDb.OleDbCommand();
            this.conRsn = new System.Data.OleDb.OleDbConnection();
            this.cmdSelectMRsn = new System.Data.OleDb.OleDbCommand();
            this.daMRuiji = new System.Data.OleDb.OleDbDataAdapter();
            this.cmdSelectMRuiji = new System.Data.OleDb.OleDbCommand();
            this.daMHjn = new System.Data.OleDb.OleDbDataAdapter();
            this.cmdInsertMHjn = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectMHjn = new System.Data.OleDb.OleDbCommand();
            this.MapCtrl1 = new ActiveMap.Map.MapObject.MapCtrl();
            this.dsRsn = new Rsn.DSRsn();
            this.menuItem19 = new System.Windows.Forms.MenuItem();
            this.mnuMemoView = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dsRsn)).BeginInit();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSet,
            this.mnuZoom,
            this.mnuAtri,
            this.mnuSearch,
            this.mnuColor,
            this.mnuZukei,
            this.mnuFactor,
            this.mnuPrint,
            this.mnuOpt,
            this.mnuSimu,
            this.mnuExit});
            // 
            // mnuSet
            // 
            this.mnuSet.Index = 0;
            this.mnuSet.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSetDisp,
            this.mnuSetData,
            this.mnuSetDate,
            this.mnuSetLayer,
            this.mnuSetHanrei,
            this.mnuSetCityInfo,
            this.mnuSetKakusa,
            this.mnuSetHasuu,
            this.mnuSetSimulation,
            this.mnuSetJiten,
            this.mnuSetUnInst});
            this.mnuSet.Text = "設定(&S)";
            // 
            // mnuSetDisp
            // 
            this.mnuSetDisp.Index = 0;
            this.mnuSetDisp.Text = "表示内容の設定(&E)";
            this.mnuSetDisp.Click += new System.EventHandler(this.mnuSetDisp_Click);
            // 
            // mnuSetData
            // 
            this.mnuSetData.Index = 1;
            this.mnuSetData.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSetDataRsn,
            this.mnuSetDataHjn,
            this.mnuSetDataYoin,
            this.mnuSetDataSzk,
            this.mnuSetDataTika,
            this.mnuSetDataCD});
            this.mnuSetData.Text = "データ設定(&D)";
            // 
            // mnuSetDataRsn
            // 
            this.mnuSetDataRsn.Index = 0;
            this.mnuSetDataRsn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSetDataRsnOut,
            this.mnuSetDataRsnRead,
            this.mnuSetDataRsnSet});
            this.mnuSetDataRsn.Text = "路線価線(&R)";
            // 
            // mnuSetDataRsnOut
            // 
            this.mnuSetDataRsnOut.Index = 0;
            this.mnuSetDataRsnOut.Text = "データ出力(&E)";
            this.mnuSetDataRsnOut.Click += new System.EventHandler(this.mnuSetDataRsnOut_Click);
            // 
            // mnuSetDataRsnRead
            // 
            this.mnuSetDataRsnRead.Index = 1;
            this.mnuSetDataRsnRead.Text = "データ読み込み(上書き）(&I)";
            this.mnuSetDataRsnRead.Click += new System.EventHandler(this.mnuSetDataRsnRead_Click);
            // 
            // mnuSetDataRsnSet
            // 
            this.mnuSetDataRsnSet.Index = 2;
            this.mnuSetDataRsnSet.Text = "データ設定(&S)";
            this.mnuSetDataRsnSet.Click += new System.EventHandler(this.mnuSetDataRsnSet_Click);
            // 
            // mnuSetDataHjn
            // 
            this.mnuSetDataHjn.Index = 1;
            this.mnuSetDataHjn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSetDataHjnOut,
            this.mnuSetDataHjnRead,
            this.mnuSetDataHjnSet});
            this.mnuSetDataHjn.Text = "標準宅地(&H)";
            // 
            // mnuSetDataHjnOut
            // 
            this.mnuSetDataHjnOut.Index = 0;
            this.mnuSetDataHjnOut.Text = "データ出力(&E)";
            this.mnuSetDataHjnOut.Click += new System.EventHandler(this.mnuSetDataHjnOut_Click);
            // 
            // mnuSetDataHjnRead
            // 
            this.mnuSetDataHjnRead.Index = 1;
            this.mnuSetDataHjnRead.Text = "データ読み込み(上書き)(&I)";
            this.mnuSetDataHjnRead.Click += new System.EventHandler(this.mnuSetDataHjnRead_Click);
            // 
            // mnuSetDataHjnSet
            // 
            this.mnuSetDataHjnSet.Index = 2;
            this.mnuSetDataHjnSet.Text = "データ設定(&S)";
            this.mnuSetDataHjnSet.Click += new System.EventHandler(this.mnuSetDataHjnSet_Click);
            // 
            // mnuSetDataYoin
            // 
            this.mnuSetDataYoin.Index = 2;
            this.mnuSetDataYoin.Text = "価格形成要因(&I)";
            this.mnuSetDataYoin.Click += new System.EventHandler(this.mnuSetDataYoin_Click);
            // 
            // mnuSetDataSzk
            // 
            this.mnuSetDataSzk.Index = 3;
            this.mnuSetDataSzk.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSetDataSzkOut,
            this.mnuSetDataSzkSet});
            this.mnuSetDataSzk.Text = "相続税路線価線(&R)";
            // 
            // mnuSetDataSzkOut
            // 
            this.mnuSetDataSzkOut.Index = 0;
            this.mnuSetDataSzkOut.Text = "データ出力(&E)";
            this.mnuSetDataSzkOut.Click += new System.EventHandler(this.mnuSetDataSzkOut_Click);
            // 
            // mnuSetDataSzkSet
            // 
            this.mnuSetDataSzkSet.Index = 1;
            this.mnuSetDataSzkSet.Text = "データ設定(&S)";
            this.mnuSetDataSzkSet.Click += new System.EventHandler(this.mnuSetDataSzkSet_Click);
            // 
            // mnuSetDataTika
            // 
            this.mnuSetDataTika.Index = 4;
            this.mnuSetDataTika.Text = "地価公示・地価調査(&C)";
            this.mnuSetDataTika.Click += new System.EventHandler(this.mnuSetDataTika_Click);
            // 
            // mnuSetDataCD
            // 
            this.mnuSetDataCD.Index = 5;
            this.mnuSetDataCD.Text = "CDからデータ設定(&D)";
            this.mnuSetDataCD.Click += new System.EventHandler(this.mnuSetDataCD_Click);
            // 
            // mnuSetDate
            // 
            this.mnuSetDate.Index = 2;
            this.mnuSetDate.Text = "データ基準日選択(&Y)";
            this.mnuSetDate.Visible = false;
            this.mnuSetDate.Click += new System.EventHandler(this.mnuSetDate_Click);
            // 
            // mnuSetLayer
            // 
            this.mnuSetLayer.Index = 3;
            this.mnuSetLayer.Text = "表示切り替え(&K)";
            this.mnuSetLayer.Click += new System.EventHandler(this.mnuSetLayer_Click);
            // 
            // mnuSetHanrei
            // 
            this.mnuSetHanrei.Index = 4;
            this.mnuSetHanrei.Text = "凡例表示(&S)";
            this.mnuSetHanrei.Click += new System.EventHandler(this.mnuSetHanrei_Click);
            // 
            // mnuSetCityInfo
            // 
            this.mnuSetCityInfo.Index = 5;
            this.mnuSetCityInfo.Text = "市区町村情報(&A)";
            this.mnuSetCityInfo.Click += new System.EventHandler(this.mnuSetCityInfo_Click);
            // 
            // mnuSetKakusa
            // 
            this.mnuSetKakusa.Index = 6;
            this.mnuSetKakusa.Text = "格差率計算方式設定(&W)";
            this.mnuSetKakusa.Click += new System.EventHandler(this.mnuSetKakusa_Click);
            // 
            // mnuSetHasuu
            // 
            this.mnuSetHasuu.Index = 7;
            this.mnuSetHasuu.Text = "路線価の端数処理の設定(&I)";
            this.mnuSetHasuu.Click += new System.EventHandler(this.mnuSetHasuu_Click);
            // 
            // mnuSetSimulation
            // 
            this.mnuSetSimulation.Enabled = false;
            this.mnuSetSimulation.Index = 8;
            this.mnuSetSimulation.Text = "シミュレーション結果反映(&S)";
            this.mnuSetSimulation.Visible = false;
            this.mnuSetSimulation.Click += new System.EventHandler(this.mnuSetSimulation_Click);
            // 
            // mnuSetJiten
            // 
            this.mnuSetJiten.Index = 9;
            this.mnuSetJiten.Text = "時点修正率設定(&G)";
            this.mnuSetJiten.Click += new System.EventHandler(this.mnuSetJiten_Click);
            // 
            // mnuSetUnInst
            // 
            this.mnuSetUnInst.Index = 10;
            this.mnuSetUnInst.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSetUnInstall,
            this.mnuSetUnInstRedo});
            this.mnuSetUnInst.Text = "データアンインストール(&D)";
            // 
            // mnuSetUnInstall
            // 
            this.mnuSetUnInstall.Index = 0;
            this.mnuSetUnInstall.Text = "アンインストール(&U)";
            // 
            // mnuSetUnInstRedo
            // 
            this.mnuSetUnInstRedo.Index = 1;
            this.mnuSetUnInstRedo.Text = "データ復元(&R)";
            // 
            // mnuZoom
            // 
            this.mnuZoom.Index = 1;
            this.mnuZoom.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZoomIn,
            this.mnuZoomArea,
            this.mnuZoomOut,
            this.mnuOptZoom});
            this.mnuZoom.Text = "拡大・縮小(&D)";
            // 
            // mnuZoomIn
            // 
            this.mnuZoomIn.Index = 0;
            this.mnuZoomIn.Text = "拡大(２倍)(&I)";
            this.mnuZoomIn.Click += new System.EventHandler(this.mnuZoomIn_Click);
            // 
            // mnuZoomArea
            // 
            this.mnuZoomArea.Index = 1;
            this.mnuZoomArea.Text = "拡大(任意範囲)(&A)";
            this.mnuZoomArea.Click += new System.EventHandler(this.mnuZoomArea_Click);
            // 
            // mnuZoomOut
            // 
            this.mnuZoomOut.Index = 2;
            this.mnuZoomOut.Text = "縮小(１/２)(&O)";
            this.mnuZoomOut.Click += new System.EventHandler(this.mnuZoomOut_Click);
            // 
            // mnuOptZoom
            // 
            this.mnuOptZoom.Index = 3;
            this.mnuOptZoom.Text = "拡大・縮小ウィンドウ表示(&Z)";
            this.mnuOptZoom.Click += new System.EventHandler(this.mnuOptZoom_Click);
            // 
            // mnuAtri
            // 
            this.mnuAtri.Index = 2;
            this.mnuAtri.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAtriRsn,
            this.mnuAtriHjn,
            this.mnuAtriArea,
            this.mnuAtriTika,
            this.mnuAtriSzk,
            this.mnuAtriBai,
            this.menuItem11,
            this.mnuAtriRsnEdit,
            this.mnuAtriHjnEdit,
            this.mnuAtriAreaEdit,
            this.menuItem10,
            this.mnuAtriBaiList,
            this.mnuAtriJiten});
            this.mnuAtri.Text = "属性(&A)";
            // 
            // mnuAtriRsn
            // 
            this.mnuAtriRsn.Index = 0;
            this.mnuAtriRsn.Text = "路線価線属性表示(&A)";
            this.mnuAtriRsn.Click += new System.EventHandler(this.mnuAtriRsn_Click);
            // 
            // mnuAtriHjn
            // 
            this.mnuAtriHjn.Index = 1;
            this.mnuAtriHjn.Text = "標準宅地属性表示(&C)";
            this.mnuAtriHjn.Click += new System.EventHandler(this.mnuAtriHjn_Click);
            // 
            // mnuAtriArea
            // 
            this.mnuAtriArea.Index = 2;
            this.mnuAtriArea.Text = "状況類似地域属性表示(&E)";
            this.mnuAtriArea.Click += new System.EventHandler(this.mnuAtriArea_Click);
            // 
            // mnuAtriTika
            // 
            this.mnuAtriTika.Index = 3;
            this.mnuAtriTika.Text = "地価公示標準地・地価調査基準地属性表示(&G)";
            this.mnuAtriTika.Click += new System.EventHandler(this.mnuAtriTika_Click);
            // 
            // mnuAtriSzk
            // 
            this.mnuAtriSzk.Index = 4;
            this.mnuAtriSzk.Text = "相続税路線価線属性表示(&H)";
            this.mnuAtriSzk.Click += new System.EventHandler(this.mnuAtriSzk_Click);
            // 
            // mnuAtriBai
            // 
            this.mnuAtriBai.Index = 5;
            this.mnuAtriBai.Text = "倍率地域属性表示(&I)";
            this.mnuAtriBai.Click += new System.EventHandler(this.mnuAtriBai_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 6;
            this.menuItem11.Text = "-";
            // 
            // mnuAtriRsnEdit
            // 
            this.mnuAtriRsnEdit.Index = 7;
            this.mnuAtriRsnEdit.ShowShortcut = false;
            this.mnuAtriRsnEdit.Text = "路線価線属性変更(&B)";
            this.mnuAtriRsnEdit.Click += new System.EventHandler(this.mnuAtriRsnEdit_Click);
            // 
            // mnuAtriHjnEdit
            // 
            this.mnuAtriHjnEdit.Index = 8;
            this.mnuAtriHjnEdit.Text = "標準宅地属性変更(&D)";
            this.mnuAtriHjnEdit.Click += new System.EventHandler(this.mnuAtriHjnEdit_Click);
            // 
            // mnuAtriAreaEdit
            // 
            this.mnuAtriAreaEdit.Index = 9;
            this.mnuAtriAreaEdit.Text = "状況類似地域属性変更(&F)";
            this.mnuAtriAreaEdit.Click += new System.EventHandler(this.mnuAtriAreaEdit_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 10;
            this.menuItem10.Text = "-";
            // 
            // mnuAtriBaiList
            // 
            this.mnuAtriBaiList.Index = 11;
            this.mnuAtriBaiList.Text = "倍率表閲覧(&J)";
            this.mnuAtriBaiList.Click += new System.EventHandler(this.mnuAtriBaiList_Click);
            // 
            // mnuAtriJiten
            // 
            this.mnuAtriJiten.Index = 12;
            this.mnuAtriJiten.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAtriJitenRsn,
            this.mnuAtriJitenHjn,
            this.mnuAtriJitenDel});
            this.mnuAtriJiten.Text = "時点修正率表示(&K)";
            // 
            // mnuAtriJitenRsn
            // 
            this.mnuAtriJitenRsn.Index = 0;
            this.mnuAtriJitenRsn.Text = "路線価線(&R)";
            this.mnuAtriJitenRsn.Click += new System.EventHandler(this.mnuAtriJitenRsn_Click);
            // 
            // mnuAtriJitenHjn
            // 
            this.mnuAtriJitenHjn.Index = 1;
            this.mnuAtriJitenHjn.Text = "標準宅地(&H)";
            this.mnuAtriJitenHjn.Click += new System.EventHandler(this.mnuAtriJitenHjn_Click);
            // 
            // mnuAtriJitenDel
            // 
            this.mnuAtriJitenDel.Index = 2;
            this.mnuAtriJitenDel.Text = "消去(&I)";
            this.mnuAtriJitenDel.Click += new System.EventHandler(this.mnuAtriJitenDel_Click);
            // 
            // mnuSearch
            // 
            this.mnuSearch.Index = 3;
            this.mnuSearch.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSearchRsn,
            this.mnuSearchHjn,
            this.mnuSearchArea,
            this.mnuSearchSzk,
            this.menuItem4,
            this.mnuSearchAddress,
            this.mnuSearchMark});
            this.mnuSearch.Text = "検索(&K)";
            // 
            // mnuSearchRsn
            // 
            this.mnuSearchRsn.Index = 0;
            this.mnuSearchRsn.Text = "路線価線検索(&R)";
            this.mnuSearchRsn.Click += new System.EventHandler(this.mnuSearchRsn_Click);
            // 
            // mnuSearchHjn
            // 
            this.mnuSearchHjn.Index = 1;
            this.mnuSearchHjn.Text = "標準宅地検索(&T)";
            this.mnuSearchHjn.Click += new System.EventHandler(this.mnuSearchHjn_Click);
            // 
            // mnuSearchArea
            // 
            this.mnuSearchArea.Index = 2;
            this.mnuSearchArea.ShowShortcut = false;
            this.mnuSearchArea.Text = "状況類似地域検索(&J)";
            this.mnuSearchArea.Click += new System.EventHandler(this.mnuSearchArea_Click);
            // 
            // mnuSearchSzk
            // 
            this.mnuSearchSzk.Index = 3;
            this.mnuSearchSzk.Text = "相続税路線価線検索(&S)";
            this.mnuSearchSzk.Click += new System.EventHandler(this.mnuSearchSzk_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 4;
            this.menuItem4.Text = "-";
            // 
            // mnuSearchAddress
            // 
            this.mnuSearchAddress.Index = 5;
            this.mnuSearchAddress.Text = "住所検索(&A)";
            this.mnuSearchAddress.Click += new System.EventHandler(this.mnuSearchAddress_Click);
            // 
            // mnuSearchMark
            // 
            this.mnuSearchMark.Index = 6;
            this.mnuSearchMark.Text = "目標物検索(&O)";
            this.mnuSearchMark.Click += new System.EventHandler(this.mnuSearchMark_Click);
            // 
            // mnuColor
            // 
            this.mnuColor.Index = 4;
            this.mnuColor.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem5,
            this.menuItem6,
            this.menuItem7,
            this.menuItem8,
            this.menuItem9,
            this.mnuColorDel});
            this.mnuColor.Text = "色塗り(&C)";
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 0;
            this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorRsn,
            this.mnuColorRsnG,
            this.mnuColorBorderRsn,
            this.menuItem12,
            this.mnuColorJiten1,
            this.mnuColorJiten2,
            this.mnuColorJiten3,
            this.menuItem13,
            this.mnuColorNew,
            this.mnuColorRsnNew,
            this.menuItem14,
            this.mnuColorRsnRead});
            this.menuItem5.Text = "路線価色塗り(&R)";
            // 
            // mnuColorRsn
            // 
            this.mnuColorRsn.Index = 0;
            this.mnuColorRsn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorRsnDisp,
            this.mnuColorRsnArea,
            this.mnuColorRsnCity});
            this.mnuColorRsn.Text = "路線価の価格帯の色塗り(&P)";
            // 
            // mnuColorRsnDisp
            // 
            this.mnuColorRsnDisp.Index = 0;
            this.mnuColorRsnDisp.Text = "画面内(&N)";
            this.mnuColorRsnDisp.Click += new System.EventHandler(this.mnuColorFullClicked);
            // 
            // mnuColorRsnArea
            // 
            this.mnuColorRsnArea.Index = 1;
            this.mnuColorRsnArea.Text = "状況類似地域指定(&J)";
            this.mnuColorRsnArea.Click += new System.EventHandler(this.mnuColorFullClicked);
            // 
            // mnuColorRsnCity
            // 
            this.mnuColorRsnCity.Index = 2;
            this.mnuColorRsnCity.Text = "市区町村内(&A)";
            this.mnuColorRsnCity.Click += new System.EventHandler(this.mnuColorFullClicked);
            // 
            // mnuColorRsnG
            // 
            this.mnuColorRsnG.Index = 1;
            this.mnuColorRsnG.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorRsnGDisp,
            this.mnuColorRsnGArea});
            this.mnuColorRsnG.Text = "路線価の価格帯の棒グラフ(&G)";
            // 
            // mnuColorRsnGDisp
            // 
            this.mnuColorRsnGDisp.Index = 0;
            this.mnuColorRsnGDisp.Text = "画面内(&N)";
            this.mnuColorRsnGDisp.Click += new System.EventHandler(this.mnuColorRsnGDisp_Click);
            // 
            // mnuColorRsnGArea
            // 
            this.mnuColorRsnGArea.Index = 1;
            this.mnuColorRsnGArea.Text = "状況類似地域指定(&J)";
            this.mnuColorRsnGArea.Click += new System.EventHandler(this.mnuColorRsnGArea_Click);
            // 
            // mnuColorBorderRsn
            // 
            this.mnuColorBorderRsn.Index = 2;
            this.mnuColorBorderRsn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorBorderRsnDisp,
            this.mnuColorBorderRsnArea,
            this.mnuColorBorderRsnRect,
            this.mnuColorBorderRsnCity});
            this.mnuColorBorderRsn.Text = "最高・最低路線価色塗り(&D)";
            // 
            // mnuColorBorderRsnDisp
            // 
            this.mnuColorBorderRsnDisp.Index = 0;
            this.mnuColorBorderRsnDisp.Text = "画面内(&N)";
            this.mnuColorBorderRsnDisp.Click += new System.EventHandler(this.mnuColorBorderRsn_Click);
            // 
            // mnuColorBorderRsnArea
            // 
            this.mnuColorBorderRsnArea.Index = 1;
            this.mnuColorBorderRsnArea.Text = "状況類似地域指定(&J)";
            this.mnuColorBorderRsnArea.Click += new System.EventHandler(this.mnuColorBorderRsnArea_Click);
            // 
            // mnuColorBorderRsnRect
            // 
            this.mnuColorBorderRsnRect.Index = 2;
            this.mnuColorBorderRsnRect.Text = "任意範囲(&L)";
            this.mnuColorBorderRsnRect.Click += new System.EventHandler(this.mnuColorBorderRsnRect_Click);
            // 
            // mnuColorBorderRsnCity
            // 
            this.mnuColorBorderRsnCity.Index = 3;
            this.mnuColorBorderRsnCity.Text = "市区町村内(&A)";
            this.mnuColorBorderRsnCity.Click += new System.EventHandler(this.mnuColorBorderRsnCity_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 3;
            this.menuItem12.Text = "-";
            // 
            // mnuColorJiten1
            // 
            this.mnuColorJiten1.Index = 4;
            this.mnuColorJiten1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorJiten1Disp,
            this.mnuColorJiten1Area,
            this.mnuColorJiten1City});
            this.mnuColorJiten1.Text = "時点修正率１色塗り(&1)";
            // 
            // mnuColorJiten1Disp
            // 
            this.mnuColorJiten1Disp.Index = 0;
            this.mnuColorJiten1Disp.Text = "画面内(&N)";
            this.mnuColorJiten1Disp.Click += new System.EventHandler(this.mnuColorJiten1Disp_Click);
            // 
            // mnuColorJiten1Area
            // 
            this.mnuColorJiten1Area.Index = 1;
            this.mnuColorJiten1Area.Text = "状況類似地域指定(&J)";
            this.mnuColorJiten1Area.Click += new System.EventHandler(this.mnuColorJiten1Area_Click);
            // 
            // mnuColorJiten1City
            // 
            this.mnuColorJiten1City.Index = 2;
            this.mnuColorJiten1City.Text = "市区町村内(&A)";
            this.mnuColorJiten1City.Click += new System.EventHandler(this.mnuColorJiten1City_Click);
            // 
            // mnuColorJiten2
            // 
            this.mnuColorJiten2.Index = 5;
            this.mnuColorJiten2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorJiten2Disp,
            this.mnuColorJiten2Area,
            this.mnuColorJiten2City});
            this.mnuColorJiten2.Text = "時点修正率２色塗り(&2)";
            // 
            // mnuColorJiten2Disp
            // 
            this.mnuColorJiten2Disp.Index = 0;
            this.mnuColorJiten2Disp.Text = "画面内(&N)";
            this.mnuColorJiten2Disp.Click += new System.EventHandler(this.mnuColorJiten2Disp_Click);
            // 
            // mnuColorJiten2Area
            // 
            this.mnuColorJiten2Area.Index = 1;
            this.mnuColorJiten2Area.Text = "状況類似地域指定(&J)";
            this.mnuColorJiten2Area.Click += new System.EventHandler(this.mnuColorJiten2Area_Click);
            // 
            // mnuColorJiten2City
            // 
            this.mnuColorJiten2City.Index = 2;
            this.mnuColorJiten2City.Text = "市区町村内(&A)";
            this.mnuColorJiten2City.Click += new System.EventHandler(this.mnuColorJiten2City_Click);
            // 
            // mnuColorJiten3
            // 
            this.mnuColorJiten3.Index = 6;
            this.mnuColorJiten3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorJiten3Disp,
            this.mnuColorJiten3Area,
            this.mnuColorJiten3City});
            this.mnuColorJiten3.Text = "時点修正率３色塗り(&3)";
            // 
            // mnuColorJiten3Disp
            // 
            this.mnuColorJiten3Disp.Index = 0;
            this.mnuColorJiten3Disp.Text = "画面内(&N)";
            this.mnuColorJiten3Disp.Click += new System.EventHandler(this.mnuColorJiten3Disp_Click);
            // 
            // mnuColorJiten3Area
            // 
            this.mnuColorJiten3Area.Index = 1;
            this.mnuColorJiten3Area.Text = "状況類似地域指定(&J)";
            this.mnuColorJiten3Area.Click += new System.EventHandler(this.mnuColorJiten3Area_Click);
            // 
            // mnuColorJiten3City
            // 
            this.mnuColorJiten3City.Index = 2;
            this.mnuColorJiten3City.Text = "市区町村内(&A)";
            this.mnuColorJiten3City.Click += new System.EventHandler(this.mnuColorJiten3City_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 7;
            this.menuItem13.Text = "-";
            // 
            // mnuColorNew
            // 
            this.mnuColorNew.Index = 8;
            this.mnuColorNew.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorNewDisp,
            this.mnuColorNewArea,
            this.mnuColorNewCity});
            this.mnuColorNew.Text = "新路線価色塗り(&N)";
            // 
            // mnuColorNewDisp
            // 
            this.mnuColorNewDisp.Index = 0;
            this.mnuColorNewDisp.Text = "画面内(&N)";
            this.mnuColorNewDisp.Click += new System.EventHandler(this.mnuColorNewDisp_Click);
            // 
            // mnuColorNewArea
            // 
            this.mnuColorNewArea.Index = 1;
            this.mnuColorNewArea.Text = "状況類似地域指定(&J)";
            this.mnuColorNewArea.Click += new System.EventHandler(this.mnuColorNewArea_Click);
            // 
            // mnuColorNewCity
            // 
            this.mnuColorNewCity.Index = 2;
            this.mnuColorNewCity.Text = "市区町村内(&A)";
            this.mnuColorNewCity.Click += new System.EventHandler(this.mnuColorNewCity_Click);
            // 
            // mnuColorRsnNew
            // 
            this.mnuColorRsnNew.Index = 9;
            this.mnuColorRsnNew.Text = "現路線価と新路線価の色塗り(&B)";
            this.mnuColorRsnNew.Click += new System.EventHandler(this.mnuColorRsnNew_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.Index = 10;
            this.menuItem14.Text = "-";
            // 
            // mnuColorRsnRead
            // 
            this.mnuColorRsnRead.Index = 11;
            this.mnuColorRsnRead.Text = "現路線価と読込み路線価の色塗り(&A)";
            this.mnuColorRsnRead.Click += new System.EventHandler(this.mnuColorRsnRead_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 1;
            this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorHjnG,
            this.mnuColorBorderHjn});
            this.menuItem6.Text = "標準宅地色塗り(&H)";
            // 
            // mnuColorHjnG
            // 
            this.mnuColorHjnG.Index = 0;
            this.mnuColorHjnG.Text = "標準宅地価格の価格帯棒グラフ(&Z)";
            this.mnuColorHjnG.Click += new System.EventHandler(this.mnuColorHjnG_Click);
            // 
            // mnuColorBorderHjn
            // 
            this.mnuColorBorderHjn.Index = 1;
            this.mnuColorBorderHjn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorBorderHjnDisp,
            this.mnuColorBorderHjnRect,
            this.mnuColorBorderHjnCity});
            this.mnuColorBorderHjn.Text = "最高・最低標準宅地価格色塗り(&H)";
            // 
            // mnuColorBorderHjnDisp
            // 
            this.mnuColorBorderHjnDisp.Index = 0;
            this.mnuColorBorderHjnDisp.Text = "画面内(&N)";
            this.mnuColorBorderHjnDisp.Click += new System.EventHandler(this.mnuColorBorderHjnDisp_Click);
            // 
            // mnuColorBorderHjnRect
            // 
            this.mnuColorBorderHjnRect.Index = 1;
            this.mnuColorBorderHjnRect.Text = "任意範囲(&L)";
            this.mnuColorBorderHjnRect.Click += new System.EventHandler(this.mnuColorBorderHjnRect_Click);
            // 
            // mnuColorBorderHjnCity
            // 
            this.mnuColorBorderHjnCity.Index = 2;
            this.mnuColorBorderHjnCity.Text = "市区町村内(&A)";
            this.mnuColorBorderHjnCity.Click += new System.EventHandler(this.mnuColorBorderHjnCity_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 2;
            this.menuItem7.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorTikaG,
            this.mnuColorTika});
            this.menuItem7.Text = "地価色塗り(&C)";
            // 
            // mnuColorTikaG
            // 
            this.mnuColorTikaG.Index = 0;
            this.mnuColorTikaG.Text = "地価の価格帯の棒グラフ(&C)";
            this.mnuColorTikaG.Click += new System.EventHandler(this.mnuColorTikaG_Click);
            // 
            // mnuColorTika
            // 
            this.mnuColorTika.Index = 1;
            this.mnuColorTika.Text = "地価変動率表示(&Y)";
            this.mnuColorTika.Click += new System.EventHandler(this.mnuColorTika_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 3;
            this.menuItem8.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorSzk,
            this.mnuColorSzkRead});
            this.menuItem8.Text = "相続税路線価色塗り(&S)";
            // 
            // mnuColorSzk
            // 
            this.mnuColorSzk.Index = 0;
            this.mnuColorSzk.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorSzkDisp,
            this.mnuColorSzkArea,
            this.mnuColorSzkCity});
            this.mnuColorSzk.Text = "相続税路線価の価格帯の色塗り(&P)";
            // 
            // mnuColorSzkDisp
            // 
            this.mnuColorSzkDisp.Index = 0;
            this.mnuColorSzkDisp.Text = "画面内(&N)";
            this.mnuColorSzkDisp.Click += new System.EventHandler(this.mnuColorSzkDisp_Click);
            // 
            // mnuColorSzkArea
            // 
            this.mnuColorSzkArea.Index = 1;
            this.mnuColorSzkArea.Text = "状況類似地域指定(&J)";
            this.mnuColorSzkArea.Click += new System.EventHandler(this.mnuColorSzkArea_Click);
            // 
            // mnuColorSzkCity
            // 
            this.mnuColorSzkCity.Index = 2;
            this.mnuColorSzkCity.Text = "市区町村内(&A)";
            this.mnuColorSzkCity.Click += new System.EventHandler(this.mnuColorSzkCity_Click);
            // 
            // mnuColorSzkRead
            // 
            this.mnuColorSzkRead.Index = 1;
            this.mnuColorSzkRead.Text = "現相続税路線価と読込み相続税路線価の価格色塗り(&A)";
            this.mnuColorSzkRead.Click += new System.EventHandler(this.mnuColorSzkRead_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 4;
            this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuColorPrice,
            this.mnuColorTikaSet,
            this.mnuColorSzkSet});
            this.menuItem9.Text = "色塗り設定(&I)";
            // 
            // mnuColorPrice
            // 
            this.mnuColorPrice.Index = 0;
            this.mnuColorPrice.Text = "価格色塗り設定(&K)";
            this.mnuColorPrice.Click += new System.EventHandler(this.mnuColorPrice_Click);
            // 
            // mnuColorTikaSet
            // 
            this.mnuColorTikaSet.Index = 1;
            this.mnuColorTikaSet.Text = "地価変動率設定(&W)";
            this.mnuColorTikaSet.Click += new System.EventHandler(this.mnuColorTikaSet_Click);
            // 
            // mnuColorSzkSet
            // 
            this.mnuColorSzkSet.Index = 2;
            this.mnuColorSzkSet.Text = "相続税路線価の価格色塗り設定(&K)";
            this.mnuColorSzkSet.Click += new System.EventHandler(this.mnuColorSzkSet_Click);
            // 
            // mnuColorDel
            // 
            this.mnuColorDel.Index = 5;
            this.mnuColorDel.Text = "色塗り図面消去(&I)";
            this.mnuColorDel.Click += new System.EventHandler(this.mnuColorDel_Click);
            // 
            // mnuZukei
            // 
            this.mnuZukei.Index = 5;
            this.mnuZukei.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZukeiRsn,
            this.mnuZukeiHjn,
            this.mnuZukeiArea,
            this.mnuZukeiTika,
            this.mnuZukeiEtc,
            this.mnuZukeiUndo});
            this.mnuZukei.Text = "図形入力(&U)";
            this.mnuZukei.Click += new System.EventHandler(this.mnuZukei_Click);
            // 
            // mnuZukeiRsn
            // 
            this.mnuZukeiRsn.Index = 0;
            this.mnuZukeiRsn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZukeiRsnAdd,
            this.mnuZukeiRsnDel,
            this.mnuZukeiRsnE});
            this.mnuZukeiRsn.Text = "路線価線(&R)";
            // 
            // mnuZukeiRsnAdd
            // 
            this.mnuZukeiRsnAdd.Index = 0;
            this.mnuZukeiRsnAdd.Text = "新規(&A)";
            this.mnuZukeiRsnAdd.Click += new System.EventHandler(this.mnuZukeiRsnAdd_Click);
            // 
            // mnuZukeiRsnDel
            // 
            this.mnuZukeiRsnDel.Index = 1;
            this.mnuZukeiRsnDel.Text = "削除(&D)";
            this.mnuZukeiRsnDel.Click += new System.EventHandler(this.mnuZukeiRsnDel_Click);
            // 
            // mnuZukeiRsnE
            // 
            this.mnuZukeiRsnE.Index = 2;
            this.mnuZukeiRsnE.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZukeiRsnEMove,
            this.mnuZukeiRsnEAdd,
            this.mnuZukeiRsnEDel,
            this.mnuZukeiRsnEAMove,
            this.mnuZukeiRsnETMove,
            this.mnuZukeiRsnELine});
            this.mnuZukeiRsnE.Text = "変更(&C)";
            // 
            // mnuZukeiRsnEMove
            // 
            this.mnuZukeiRsnEMove.Index = 0;
            this.mnuZukeiRsnEMove.Text = "点移動(&A)";
            this.mnuZukeiRsnEMove.Click += new System.EventHandler(this.mnuZukeiRsnEMove_Click);
            // 
            // mnuZukeiRsnEAdd
            // 
            this.mnuZukeiRsnEAdd.Index = 1;
            this.mnuZukeiRsnEAdd.Text = "点追加(&B)";
            this.mnuZukeiRsnEAdd.Click += new System.EventHandler(this.mnuZukeiRsnEAdd_Click);
            // 
            // mnuZukeiRsnEDel
            // 
            this.mnuZukeiRsnEDel.Index = 2;
            this.mnuZukeiRsnEDel.Text = "点削除(&C)";
            this.mnuZukeiRsnEDel.Click += new System.EventHandler(this.mnuZukeiRsnEDel_Click);
            // 
            // mnuZukeiRsnEAMove
            // 
            this.mnuZukeiRsnEAMove.Index = 3;
            this.mnuZukeiRsnEAMove.Text = "全体移動(&D)";
            this.mnuZukeiRsnEAMove.Click += new System.EventHandler(this.mnuZukeiRsnEAMove_Click);
            // 
            // mnuZukeiRsnETMove
            // 
            this.mnuZukeiRsnETMove.Index = 4;
            this.mnuZukeiRsnETMove.Text = "文字移動(&E)";
            this.mnuZukeiRsnETMove.Click += new System.EventHandler(this.mnuZukeiRsnETMove_Click);
            // 
            // mnuZukeiRsnELine
            // 
            this.mnuZukeiRsnELine.Index = 5;
            this.mnuZukeiRsnELine.Text = "追加路線価線(&R)";
            this.mnuZukeiRsnELine.Click += new System.EventHandler(this.mnuZukeiRsnELine_Click);
            // 
            // mnuZukeiHjn
            // 
            this.mnuZukeiHjn.Index = 1;
            this.mnuZukeiHjn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZukeiHjnAdd,
            this.mnuZukeiHjnDel,
            this.mnuZukeiHjnE});
            this.mnuZukeiHjn.Text = "標準宅地(&H)";
            // 
            // mnuZukeiHjnAdd
            // 
            this.mnuZukeiHjnAdd.Index = 0;
            this.mnuZukeiHjnAdd.Text = "新規(&A)";
            this.mnuZukeiHjnAdd.Click += new System.EventHandler(this.mnuZukeiHjnAdd_Click);
            // 
            // mnuZukeiHjnDel
            // 
            this.mnuZukeiHjnDel.Index = 1;
            this.mnuZukeiHjnDel.Text = "削除(&D)";
            this.mnuZukeiHjnDel.Click += new System.EventHandler(this.mnuZukeiHjnDel_Click);
            // 
            // mnuZukeiHjnE
            // 
            this.mnuZukeiHjnE.Index = 2;
            this.mnuZukeiHjnE.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZukeiHjnEMark,
            this.mnuZukeiHjnEText,
            this.mnuZukeiHjnEMove});
            this.mnuZukeiHjnE.Text = "変更(&C)";
            // 
            // mnuZukeiHjnEMark
            // 
            this.mnuZukeiHjnEMark.Index = 0;
            this.mnuZukeiHjnEMark.Text = "マーク移動(&A)";
            this.mnuZukeiHjnEMark.Click += new System.EventHandler(this.mnuZukeiHjnEMark_Click);
            // 
            // mnuZukeiHjnEText
            // 
            this.mnuZukeiHjnEText.Index = 1;
            this.mnuZukeiHjnEText.Text = "文字移動(&B)";
            this.mnuZukeiHjnEText.Click += new System.EventHandler(this.mnuZukeiHjnEText_Click);
            // 
            // mnuZukeiHjnEMove
            // 
            this.mnuZukeiHjnEMove.Index = 2;
            this.mnuZukeiHjnEMove.Text = "全体移動(&C)";
            this.mnuZukeiHjnEMove.Click += new System.EventHandler(this.mnuZukeiHjnEMove_Click);
            // 
            // mnuZukeiArea
            // 
            this.mnuZukeiArea.Index = 2;
            this.mnuZukeiArea.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZukeiAreaAdd,
            this.mnuZukeiAreaDel,
            this.mnuZukeiAreaSep,
            this.mnuZukeiAreaJoint,
            this.mnuZukeiAreaE});
            this.mnuZukeiArea.Text = "状況類似地域(&J)";
            // 
            // mnuZukeiAreaAdd
            // 
            this.mnuZukeiAreaAdd.Index = 0;
            this.mnuZukeiAreaAdd.Text = "新規(&N)";
            this.mnuZukeiAreaAdd.Click += new System.EventHandler(this.mnuZukeiAreaAdd_Click);
            // 
            // mnuZukeiAreaDel
            // 
            this.mnuZukeiAreaDel.Index = 1;
            this.mnuZukeiAreaDel.Text = "削除(&D)";
            this.mnuZukeiAreaDel.Click += new System.EventHandler(this.mnuZukeiAreaDel_Click);
            // 
            // mnuZukeiAreaSep
            // 
            this.mnuZukeiAreaSep.Index = 2;
            this.mnuZukeiAreaSep.Text = "分割(&A)";
            this.mnuZukeiAreaSep.Click += new System.EventHandler(this.mnuZukeiAreaSep_Click);
            // 
            // mnuZukeiAreaJoint
            // 
            this.mnuZukeiAreaJoint.Index = 3;
            this.mnuZukeiAreaJoint.Text = "統合(&B)";
            this.mnuZukeiAreaJoint.Click += new System.EventHandler(this.mnuZukeiAreaJoint_Click);
            // 
            // mnuZukeiAreaE
            // 
            this.mnuZukeiAreaE.Index = 4;
            this.mnuZukeiAreaE.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZukeiAreaEMove,
            this.mnuZukeiAreaEAdd,
            this.mnuZukeiAreaEDel,
            this.mnuZukeiAreaETMove,
            this.mnuZukeiAreaEHollow});
            this.mnuZukeiAreaE.Text = "変更(&C)";
            // 
            // mnuZukeiAreaEMove
            // 
            this.mnuZukeiAreaEMove.Index = 0;
            this.mnuZukeiAreaEMove.Text = "点移動(&C)";
            this.mnuZukeiAreaEMove.Click += new System.EventHandler(this.mnuZukeiAreaEMove_Click);
            // 
            // mnuZukeiAreaEAdd
            // 
            this.mnuZukeiAreaEAdd.Index = 1;
            this.mnuZukeiAreaEAdd.Text = "点追加(&G)";
            this.mnuZukeiAreaEAdd.Click += new System.EventHandler(this.mnuZukeiAreaEAdd_Click);
            // 
            // mnuZukeiAreaEDel
            // 
            this.mnuZukeiAreaEDel.Index = 2;
            this.mnuZukeiAreaEDel.Text = "点削除(&V)";
            this.mnuZukeiAreaEDel.Click += new System.EventHandler(this.mnuZukeiAreaEDel_Click);
            // 
            // mnuZukeiAreaETMove
            // 
            this.mnuZukeiAreaETMove.Index = 3;
            this.mnuZukeiAreaETMove.Text = "文字移動(&X)";
            this.mnuZukeiAreaETMove.Click += new System.EventHandler(this.mnuZukeiAreaETMove_Click);
            // 
            // mnuZukeiAreaEHollow
            // 
            this.mnuZukeiAreaEHollow.Index = 4;
            this.mnuZukeiAreaEHollow.Text = "中抜き登録(&M)";
            this.mnuZukeiAreaEHollow.Click += new System.EventHandler(this.mnuZukeiAreaEHollow_Click);
            // 
            // mnuZukeiTika
            // 
            this.mnuZukeiTika.Index = 3;
            this.mnuZukeiTika.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZukeiTikaMark,
            this.mnuZukeiTikaText,
            this.mnuZukeiTikaMove});
            this.mnuZukeiTika.Text = "地価公示標準地・地価調査標準地(&W)";
            // 
            // mnuZukeiTikaMark
            // 
            this.mnuZukeiTikaMark.Index = 0;
            this.mnuZukeiTikaMark.Text = "マーク移動(&C)";
            this.mnuZukeiTikaMark.Click += new System.EventHandler(this.mnuZukeiTikaMark_Click);
            // 
            // mnuZukeiTikaText
            // 
            this.mnuZukeiTikaText.Index = 1;
            this.mnuZukeiTikaText.Text = "文字移動(&B)";
            this.mnuZukeiTikaText.Click += new System.EventHandler(this.mnuZukeiTikaText_Click);
            // 
            // mnuZukeiTikaMove
            // 
            this.mnuZukeiTikaMove.Index = 2;
            this.mnuZukeiTikaMove.Text = "全体移動(&A)";
            this.mnuZukeiTikaMove.Click += new System.EventHandler(this.mnuZukeiTikaMove_Click);
            // 
            // mnuZukeiEtc
            // 
            this.mnuZukeiEtc.Index = 4;
            this.mnuZukeiEtc.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZukeiEtcLine,
            this.mnuZukeiEtcPoly,
            this.mnuZukeiEtcFill,
            this.mnuZukeiEtcText,
            this.mnuZukeiEtcDel});
            this.mnuZukeiEtc.Text = "道路・建物・文字等(&B)";
            // 
            // mnuZukeiEtcLine
            // 
            this.mnuZukeiEtcLine.Index = 0;
            this.mnuZukeiEtcLine.Text = "道路線(&A)";
            this.mnuZukeiEtcLine.Click += new System.EventHandler(this.mnuZukeiEtcLine_Click);
            // 
            // mnuZukeiEtcPoly
            // 
            this.mnuZukeiEtcPoly.Index = 1;
            this.mnuZukeiEtcPoly.Text = "建物(&B)";
            this.mnuZukeiEtcPoly.Click += new System.EventHandler(this.mnuZukeiEtcPoly_Click);
            // 
            // mnuZukeiEtcFill
            // 
            this.mnuZukeiEtcFill.Index = 2;
            this.mnuZukeiEtcFill.Text = "白塗り(&C)";
            this.mnuZukeiEtcFill.Click += new System.EventHandler(this.mnuZukeiEtcFill_Click);
            // 
            // mnuZukeiEtcText
            // 
            this.mnuZukeiEtcText.Index = 3;
            this.mnuZukeiEtcText.Text = "文字(&E)";
            this.mnuZukeiEtcText.Click += new System.EventHandler(this.mnuZukeiEtcText_Click);
            // 
            // mnuZukeiEtcDel
            // 
            this.mnuZukeiEtcDel.Index = 4;
            this.mnuZukeiEtcDel.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZukeiEtcDelEach,
            this.mnuZukeiEtcDelAll});
            this.mnuZukeiEtcDel.Text = "道路・建物・文字削除(&D)";
            // 
            // mnuZukeiEtcDelEach
            // 
            this.mnuZukeiEtcDelEach.Index = 0;
            this.mnuZukeiEtcDelEach.Text = "図形指示(&P)";
            this.mnuZukeiEtcDelEach.Click += new System.EventHandler(this.mnuZukeiEtcDelEach_Click);
            // 
            // mnuZukeiEtcDelAll
            // 
            this.mnuZukeiEtcDelAll.Index = 1;
            this.mnuZukeiEtcDelAll.Text = "一括削除(&I)";
            this.mnuZukeiEtcDelAll.Click += new System.EventHandler(this.mnuZukeiEtcDelAll_Click);
            // 
            // mnuZukeiUndo
            // 
            this.mnuZukeiUndo.Index = 5;
            this.mnuZukeiUndo.Text = "削除やり直し(&U)";
            this.mnuZukeiUndo.Click += new System.EventHandler(this.mnuZukeiUndo_Click);
            // 
            // mnuFactor
            // 
            this.mnuFactor.Index = 6;
            this.mnuFactor.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSetYoin,
            this.mnuSetPresent,
            this.mnuSetNew});
            this.mnuFactor.Text = "比準計算(&H)";
            this.mnuFactor.Click += new System.EventHandler(this.mnuFactor_Click);
            // 
            // mnuSetYoin
            // 
            this.mnuSetYoin.Index = 0;
            this.mnuSetYoin.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSetYoinKoumoku,
            this.mnuSetYoinNum,
            this.mnuSetYoinRenzoku,
            this.mnuSetYoinKakusa});
            this.mnuSetYoin.Text = "価格形成要因設定(&T)";
            // 
            // mnuSetYoinKoumoku
            // 
            this.mnuSetYoinKoumoku.Index = 0;
            this.mnuSetYoinKoumoku.Text = "マトリックス型(項目)(&C)";
            this.mnuSetYoinKoumoku.Click += new System.EventHandler(this.mnuSetYoinKoumoku_Click);
            // 
            // mnuSetYoinNum
            // 
            this.mnuSetYoinNum.Index = 1;
            this.mnuSetYoinNum.Text = "マトリックス型(数値)(&N)";
            this.mnuSetYoinNum.Click += new System.EventHandler(this.mnuSetYoinKoumoku_Click);
            // 
            // mnuSetYoinRenzoku
            // 
            this.mnuSetYoinRenzoku.Index = 2;
            this.mnuSetYoinRenzoku.Text = "連続量型(&S)";
            this.mnuSetYoinRenzoku.Click += new System.EventHandler(this.mnuSetYoinKoumoku_Click);
            // 
            // mnuSetYoinKakusa
            // 
            this.mnuSetYoinKakusa.Index = 3;
            this.mnuSetYoinKakusa.Text = "直接格差率(&L)";
            this.mnuSetYoinKakusa.Click += new System.EventHandler(this.mnuSetYoinKoumoku_Click);
            // 
            // mnuSetPresent
            // 
            this.mnuSetPresent.Index = 1;
            this.mnuSetPresent.Text = "路線現況データ入力(&J)";
            this.mnuSetPresent.Click += new System.EventHandler(this.mnuSetPresent_Click);
            // 
            // mnuSetNew
            // 
            this.mnuSetNew.Index = 2;
            this.mnuSetNew.Text = "新路線価反映(&N)";
            this.mnuSetNew.Click += new System.EventHandler(this.mnuSetNew_Click);
            // 
            // mnuPrint
            // 
            this.mnuPrint.Index = 7;
            this.mnuPrint.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuPrintDisp,
            this.mnuPrintSep});
            this.mnuPrint.Text = "印刷(&P)";
            // 
            // mnuPrintDisp
            // 
            this.mnuPrintDisp.Index = 0;
            this.mnuPrintDisp.Text = "画面内印刷(&D)";
            this.mnuPrintDisp.Click += new System.EventHandler(this.mnuPrintDisp_Click);
            // 
            // mnuPrintSep
            // 
            this.mnuPrintSep.Index = 1;
            this.mnuPrintSep.Text = "管内分割印刷(&K)";
            this.mnuPrintSep.Click += new System.EventHandler(this.mnuPrintSep_Click);
            // 
            // mnuOpt
            // 
            this.mnuOpt.Index = 8;
            this.mnuOpt.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOptCalDistance,
            this.mnuOptCalArea,
            this.menuItem1,
            this.mnuOptText,
            this.mnuOptArea,
            this.mnuOptEditMenu,
            this.menuItem3,
            this.mnuOptRsnList,
            this.mnuOptHjnList,
            this.mnuOptAreaList,
            this.mnuOptSzkList,
            this.menuItem2,
            this.mnuOptScroll,
            this.mnuOptSubMap,
            this.mnuAtriPrice,
            this.mnuCheckAttr,
            this.mnuOptCikaList,
            this.menuItem19,
            this.mnuMemoView});
            this.mnuOpt.Text = "オプション(&O)";
            // 
            // mnuOptCalDistance
            // 
            this.mnuOptCalDistance.Index = 0;
            this.mnuOptCalDistance.Text = "距離計測(&L)";
            this.mnuOptCalDistance.Click += new System.EventHandler(this.mnuOptCalDistance_Click);
            // 
            // mnuOptCalArea
            // 
            this.mnuOptCalArea.Index = 1;
            this.mnuOptCalArea.Text = "面積計測(&A)";
            this.mnuOptCalArea.Click += new System.EventHandler(this.mnuOptCalArea_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 2;
            this.menuItem1.Text = "-";
            // 
            // mnuOptText
            // 
            this.mnuOptText.Index = 3;
            this.mnuOptText.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOptTextRsn,
            this.mnuOptTextHjn,
            this.mnuOptTextArea,
            this.mnuOptTextSzk,
            this.mnuOptTextTika});
            this.mnuOptText.Text = "文字サイズ(&M)";
            // 
            // mnuOptTextRsn
            // 
            this.mnuOptTextRsn.Index = 0;
            this.mnuOptTextRsn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOptTextRsn3,
            this.mnuOptTextRsn5,
            this.mnuOptTextRsn7});
            this.mnuOptTextRsn.Text = "路線価線(&R)";
            // 
            // mnuOptTextRsn3
            // 
            this.mnuOptTextRsn3.Index = 0;
            this.mnuOptTextRsn3.Text = "3";
            this.mnuOptTextRsn3.Click += new System.EventHandler(this.mnuOptTextRsn3_Click);
            // 
            // mnuOptTextRsn5
            // 
            this.mnuOptTextRsn5.Index = 1;
            this.mnuOptTextRsn5.Text = "5";
            this.mnuOptTextRsn5.Click += new System.EventHandler(this.mnuOptTextRsn3_Click);
            // 
            // mnuOptTextRsn7
            // 
            this.mnuOptTextRsn7.Index = 2;
            this.mnuOptTextRsn7.Text = "7";
            this.mnuOptTextRsn7.Click += new System.EventHandler(this.mnuOptTextRsn3_Click);
            // 
            // mnuOptTextHjn
            // 
            this.mnuOptTextHjn.Index = 1;
            this.mnuOptTextHjn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOptTextHjn3,
            this.mnuOptTextHjn5,
            this.mnuOptTextHjn7});
            this.mnuOptTextHjn.Text = "標準宅地(&H)";
            // 
            // mnuOptTextHjn3
            // 
            this.mnuOptTextHjn3.Index = 0;
            this.mnuOptTextHjn3.Text = "3";
            this.mnuOptTextHjn3.Click += new System.EventHandler(this.mnuOptTextHjn3_Click);
            // 
            // mnuOptTextHjn5
            // 
            this.mnuOptTextHjn5.Index = 1;
            this.mnuOptTextHjn5.Text = "5";
            this.mnuOptTextHjn5.Click += new System.EventHandler(this.mnuOptTextHjn3_Click);
            // 
            // mnuOptTextHjn7
            // 
            this.mnuOptTextHjn7.Index = 2;
            this.mnuOptTextHjn7.Text = "7";
            this.mnuOptTextHjn7.Click += new System.EventHandler(this.mnuOptTextHjn3_Click);
            // 
            // mnuOptTextArea
            // 
            this.mnuOptTextArea.Index = 2;
            this.mnuOptTextArea.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOptTextArea10,
            this.mnuOptTextArea20,
            this.mnuOptTextArea30});
            this.mnuOptTextArea.Text = "状況類似地域(&J)";
            // 
            // mnuOptTextArea10
            // 
            this.mnuOptTextArea10.Index = 0;
            this.mnuOptTextArea10.Text = "10";
            this.mnuOptTextArea10.Click += new System.EventHandler(this.mnuOptTextArea10_Click);
            // 
            // mnuOptTextArea20
            // 
            this.mnuOptTextArea20.Index = 1;
            this.mnuOptTextArea20.Text = "20";
            this.mnuOptTextArea20.Click += new System.EventHandler(this.mnuOptTextArea10_Click);
            // 
            // mnuOptTextArea30
            // 
            this.mnuOptTextArea30.Index = 2;
            this.mnuOptTextArea30.Text = "30";
            this.mnuOptTextArea30.Click += new System.EventHandler(this.mnuOptTextArea10_Click);
            // 
            // mnuOptTextSzk
            // 
            this.mnuOptTextSzk.Index = 3;
            this.mnuOptTextSzk.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOptTextSzk6,
            this.mnuOptTextSzk9,
            this.mnuOptTextSzk12});
            this.mnuOptTextSzk.Text = "相続税路線価線(&S)";
            // 
            // mnuOptTextSzk6
            // 
            this.mnuOptTextSzk6.Index = 0;
            this.mnuOptTextSzk6.Text = "6";
            this.mnuOptTextSzk6.Click += new System.EventHandler(this.mnuOptTextSzk6_Click);
            // 
            // mnuOptTextSzk9
            // 
            this.mnuOptTextSzk9.Index = 1;
            this.mnuOptTextSzk9.Text = "9";
            this.mnuOptTextSzk9.Click += new System.EventHandler(this.mnuOptTextSzk6_Click);
            // 
            // mnuOptTextSzk12
            // 
            this.mnuOptTextSzk12.Index = 2;
            this.mnuOptTextSzk12.Text = "12";
            this.mnuOptTextSzk12.Click += new System.EventHandler(this.mnuOptTextSzk6_Click);
            // 
            // mnuOptTextTika
            // 
            this.mnuOptTextTika.Index = 4;
            this.mnuOptTextTika.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOptTextTika3,
            this.mnuOptTextTika5,
            this.mnuOptTextTika7});
            this.mnuOptTextTika.Text = "地価公示・地価調査(&C)";
            // 
            // mnuOptTextTika3
            // 
            this.mnuOptTextTika3.Index = 0;
            this.mnuOptTextTika3.Text = "3";
            this.mnuOptTextTika3.Click += new System.EventHandler(this.mnuOptTextTika3_Click);
            // 
            // mnuOptTextTika5
            // 
            this.mnuOptTextTika5.Index = 1;
            this.mnuOptTextTika5.Text = "5";
            this.mnuOptTextTika5.Click += new System.EventHandler(this.mnuOptTextTika3_Click);
            // 
            // mnuOptTextTika7
            // 
            this.mnuOptTextTika7.Index = 2;
            this.mnuOptTextTika7.Text = "7";
            this.mnuOptTextTika7.Click += new System.EventHandler(this.mnuOptTextTika3_Click);
            // 
            // mnuOptArea
            // 
            this.mnuOptArea.Index = 4;
            this.mnuOptArea.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOptAreaOn,
            this.mnuOptAreaOff});
            this.mnuOptArea.Text = "状況類似地域表示(&J)";
            // 
            // mnuOptAreaOn
            // 
            this.mnuOptAreaOn.Index = 0;
            this.mnuOptAreaOn.Text = "網掛け表示(&N)";
            this.mnuOptAreaOn.Click += new System.EventHandler(this.mnuOptAreaOn_Click);
            // 
            // mnuOptAreaOff
            // 
            this.mnuOptAreaOff.Index = 1;
            this.mnuOptAreaOff.Text = "網掛け非表示(&F)";
            this.mnuOptAreaOff.Click += new System.EventHandler(this.mnuOptAreaOff_Click);
            // 
            // mnuOptEditMenu
            // 
            this.mnuOptEditMenu.Index = 5;
            this.mnuOptEditMenu.ShowShortcut = false;
            this.mnuOptEditMenu.Text = "図形編集メニュー(&V)";
            this.mnuOptEditMenu.Click += new System.EventHandler(this.mnuOptEditMenu_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 6;
            this.menuItem3.Text = "-";
            // 
            // mnuOptRsnList
            // 
            this.mnuOptRsnList.Index = 7;
            this.mnuOptRsnList.Text = "路線価線属性リスト(&R)";
            this.mnuOptRsnList.Click += new System.EventHandler(this.mnuOptRsnList_Click);
            // 
            // mnuOptHjnList
            // 
            this.mnuOptHjnList.Index = 8;
            this.mnuOptHjnList.Text = "標準宅地属性リスト(&H)";
            this.mnuOptHjnList.Click += new System.EventHandler(this.mnuOptHjnList_Click);
            // 
            // mnuOptAreaList
            // 
            this.mnuOptAreaList.Index = 9;
            this.mnuOptAreaList.Text = "状況類似地域属性リスト(&I)";
            this.mnuOptAreaList.Click += new System.EventHandler(this.mnuOptAreaList_Click);
            // 
            // mnuOptSzkList
            // 
            this.mnuOptSzkList.Index = 10;
            this.mnuOptSzkList.Text = "相続税路線価線属性リスト(&S)";
            this.mnuOptSzkList.Click += new System.EventHandler(this.mnuOptSzkList_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 11;
            this.menuItem2.Text = "-";
            // 
            // mnuOptScroll
            // 
            this.mnuOptScroll.Index = 12;
            this.mnuOptScroll.Text = "ハイパースクロール(&Y)";
            this.mnuOptScroll.Click += new System.EventHandler(this.mnuOptScroll_Click);
            // 
            // mnuOptSubMap
            // 
            this.mnuOptSubMap.Index = 13;
            this.mnuOptSubMap.Text = "広域地図表示(&K)";
            this.mnuOptSubMap.Click += new System.EventHandler(this.mnuOptSubMap_Click);
            // 
            // mnuAtriPrice
            // 
            this.mnuAtriPrice.Index = 14;
            this.mnuAtriPrice.Text = "価格比率表示(&L)";
            this.mnuAtriPrice.Click += new System.EventHandler(this.mnuAtriPrice_Click);
            // 
            // mnuCheckAttr
            // 
            this.mnuCheckAttr.Index = 15;
            this.mnuCheckAttr.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuCheckConsistency,
            this.mnuCheckLogical,
            this.mnuCheckMinimFigure,
            this.mnuCheckConsiArea,
            this.mnuCheckConsiList});
            this.mnuCheckAttr.Text = "属性チェック(&C)";
            // 
            // mnuCheckConsistency
            // 
            this.mnuCheckConsistency.Index = 0;
            this.mnuCheckConsistency.Text = "整合性チェック(&J)";
            this.mnuCheckConsistency.Visible = false;
            // 
            // mnuCheckLogical
            // 
            this.mnuCheckLogical.Index = 1;
            this.mnuCheckLogical.Text = "論理チェック(&L)";
            this.mnuCheckLogical.Visible = false;
            // 
            // mnuCheckMinimFigure
            // 
            this.mnuCheckMinimFigure.Index = 2;
            this.mnuCheckMinimFigure.Text = "微小図形チェック(&M)";
            this.mnuCheckMinimFigure.Visible = false;
            // 
            // mnuCheckConsiArea
            // 
            this.mnuCheckConsiArea.Index = 3;
            this.mnuCheckConsiArea.ShowShortcut = false;
            this.mnuCheckConsiArea.Text = "状況類似地域指定(&J)";
            this.mnuCheckConsiArea.Click += new System.EventHandler(this.mnuCheckConsiArea_Click);
            // 
            // mnuCheckConsiList
            // 
            this.mnuCheckConsiList.Index = 4;
            this.mnuCheckConsiList.ShowShortcut = false;
            this.mnuCheckConsiList.Text = "状況類似地域属性リスト(&I)";
            this.mnuCheckConsiList.Click += new System.EventHandler(this.mnuCheckConsiList_Click);
            // 
            // mnuOptCikaList
            // 
            this.mnuOptCikaList.Index = 16;
            this.mnuOptCikaList.Text = "地価公示標準地リスト";
            this.mnuOptCikaList.Visible = false;
            this.mnuOptCikaList.Click += new System.EventHandler(this.mnuOptCikaList_Click);
            // 
            // mnuSimu
            // 
            this.mnuSimu.Enabled = false;
            this.mnuSimu.Index = 9;
            this.mnuSimu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSimuStart,
            this.mnuSimuRead,
            this.mnuSimuReadData,
            this.mnuSimuSave,
            this.mnuSimuEnd,
            this.menuItem15,
            this.mnuSimuRsnEdit,
            this.mnuSimuHjnEdit,
            this.mnuSimuAreaEdit,
            this.mnuSimuZ,
            this.menuItem16,
            this.mnuSimuKakusa,
            this.mnuSimuHasuu,
            this.menuItem17,
            this.mnuSimuYoin,
            this.mnuSimuPresent,
            this.mnuSimuNew,
            this.menuItem18,
            this.mnuSimuColorNew,
            this.mnuSimuColorDel,
            this.mnuSimuNewDisp,
            this.mnuSimuOriginDisp,
            this.mnuSimuRsnSearch,
            this.mnuSimuHjnSearch,
            this.mnuSimuAreaSearch});
            this.mnuSimu.Text = "シミュレーション(&E)";
            this.mnuSimu.Visible = false;
            // 
            // mnuSimuStart
            // 
            this.mnuSimuStart.Index = 0;
            this.mnuSimuStart.Text = "シミュレーション開始(&S)";
            this.mnuSimuStart.Click += new System.EventHandler(this.mnuSimuStart_Click);
            // 
            // mnuSimuRead
            // 
            this.mnuSimuRead.Index = 1;
            this.mnuSimuRead.Text = "実データ読み込み(&N)";
            this.mnuSimuRead.Click += new System.EventHandler(this.mnuSimuRead_Click);
            // 
            // mnuSimuReadData
            // 
            this.mnuSimuReadData.Index = 2;
            this.mnuSimuReadData.Text = "シミュレーションデータ読み込み(&F)";
            this.mnuSimuReadData.Click += new System.EventHandler(this.mnuSimuReadData_Click);
            // 
            // mnuSimuSave
            // 
            this.mnuSimuSave.Index = 3;
            this.mnuSimuSave.Text = "シミュレーション保存(&B)";
            this.mnuSimuSave.Click += new System.EventHandler(this.mnuSimuSave_Click);
            // 
            // mnuSimuEnd
            // 
            this.mnuSimuEnd.Index = 4;
            this.mnuSimuEnd.Text = "シミュレーション終了(&E)";
            this.mnuSimuEnd.Click += new System.EventHandler(this.mnuSimuEnd_Click);
            // 
            // menuItem15
            // 
            this.menuItem15.Index = 5;
            this.menuItem15.Text = "-";
            // 
            // mnuSimuRsnEdit
            // 
            this.mnuSimuRsnEdit.Index = 6;
            this.mnuSimuRsnEdit.Text = "路線価線属性変更(&R)";
            this.mnuSimuRsnEdit.Click += new System.EventHandler(this.mnuSimuRsnEdit_Click);
            // 
            // mnuSimuHjnEdit
            // 
            this.mnuSimuHjnEdit.Index = 7;
            this.mnuSimuHjnEdit.Text = "標準宅地属性変更(&H)";
            this.mnuSimuHjnEdit.Click += new System.EventHandler(this.mnuSimuHjnEdit_Click);
            // 
            // mnuSimuAreaEdit
            // 
            this.mnuSimuAreaEdit.Index = 8;
            this.mnuSimuAreaEdit.Text = "状況類似地域属性変更(&J)";
            this.mnuSimuAreaEdit.Click += new System.EventHandler(this.mnuSimuAreaEdit_Click);
            // 
            // mnuSimuZ
            // 
            this.mnuSimuZ.Index = 9;
            this.mnuSimuZ.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSimuZRsn,
            this.mnuSimuZHjn,
            this.mnuSimuZArea,
            this.mnuSimuZUndo});
            this.mnuSimuZ.Text = "図形入力(&E)";
            // 
            // mnuSimuZRsn
            // 
            this.mnuSimuZRsn.Index = 0;
            this.mnuSimuZRsn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSimuZRsnAdd,
            this.mnuSimuZRsnDel,
            this.mnuSimuZRsnE});
            this.mnuSimuZRsn.Text = "路線価線(&R)";
            // 
            // mnuSimuZRsnAdd
            // 
            this.mnuSimuZRsnAdd.Index = 0;
            this.mnuSimuZRsnAdd.Text = "新規(&N)";
            this.mnuSimuZRsnAdd.Click += new System.EventHandler(this.mnuSimuZRsnAdd_Click);
            // 
            // mnuSimuZRsnDel
            // 
            this.mnuSimuZRsnDel.Index = 1;
            this.mnuSimuZRsnDel.Text = "削除(&D)";
            this.mnuSimuZRsnDel.Click += new System.EventHandler(this.mnuSimuZRsnDel_Click);
            // 
            // mnuSimuZRsnE
            // 
            this.mnuSimuZRsnE.Index = 2;
            this.mnuSimuZRsnE.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSimuZRsnEMove,
            this.mnuSimuZRsnEAdd,
            this.mnuSimuZRsnEDel,
            this.mnuSimuZRsnEAMove,
            this.mnuSimuZRsnETMove,
            this.mnuSimuZRsnELine});
            this.mnuSimuZRsnE.Text = "変更(&C)";
            // 
            // mnuSimuZRsnEMove
            // 
            this.mnuSimuZRsnEMove.Index = 0;
            this.mnuSimuZRsnEMove.Text = "点移動(&A)";
            this.mnuSimuZRsnEMove.Click += new System.EventHandler(this.mnuSimuZRsnEMove_Click);
            // 
            // mnuSimuZRsnEAdd
            // 
            this.mnuSimuZRsnEAdd.Index = 1;
            this.mnuSimuZRsnEAdd.Text = "点追加(&B)";
            this.mnuSimuZRsnEAdd.Click += new System.EventHandler(this.mnuSimuZRsnEAdd_Click);
            // 
            // mnuSimuZRsnEDel
            // 
            this.mnuSimuZRsnEDel.Index = 2;
            this.mnuSimuZRsnEDel.Text = "点削除(&C)";
            this.mnuSimuZRsnEDel.Click += new System.EventHandler(this.mnuSimuZRsnEDel_Click);
            // 
            // mnuSimuZRsnEAMove
            // 
            this.mnuSimuZRsnEAMove.Index = 3;
            this.mnuSimuZRsnEAMove.Text = "全体移動(&D)";
            this.mnuSimuZRsnEAMove.Click += new System.EventHandler(this.mnuSimuZRsnEAMove_Click);
            // 
            // mnuSimuZRsnETMove
            // 
            this.mnuSimuZRsnETMove.Index = 4;
            this.mnuSimuZRsnETMove.Text = "文字移動(&E)";
            this.mnuSimuZRsnETMove.Click += new System.EventHandler(this.mnuSimuZRsnETMove_Click);
            // 
            // mnuSimuZRsnELine
            // 
            this.mnuSimuZRsnELine.Index = 5;
            this.mnuSimuZRsnELine.Text = "追加路線価線(&F)";
            this.mnuSimuZRsnELine.Click += new System.EventHandler(this.mnuSimuZRsnELine_Click);
            // 
            // mnuSimuZHjn
            // 
            this.mnuSimuZHjn.Index = 1;
            this.mnuSimuZHjn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSimuZHjnAdd,
            this.mnuSimuZHjnDel,
            this.mnuSimuZHjnE});
            this.mnuSimuZHjn.Text = "標準宅地(&H)";
            // 
            // mnuSimuZHjnAdd
            // 
            this.mnuSimuZHjnAdd.Index = 0;
            this.mnuSimuZHjnAdd.Text = "新規(&N)";
            this.mnuSimuZHjnAdd.Click += new System.EventHandler(this.mnuSimuZHjnAdd_Click);
            // 
            // mnuSimuZHjnDel
            // 
            this.mnuSimuZHjnDel.Index = 1;
            this.mnuSimuZHjnDel.Text = "削除(&D)";
            this.mnuSimuZHjnDel.Click += new System.EventHandler(this.mnuSimuZHjnDel_Click);
            // 
            // mnuSimuZHjnE
            // 
            this.mnuSimuZHjnE.Index = 2;
            this.mnuSimuZHjnE.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSimuZHjnEMark,
            this.mnuSimuZHjnEText,
            this.mnuSimuZHjnEMove});
            this.mnuSimuZHjnE.Text = "変更(&C)";
            // 
            // mnuSimuZHjnEMark
            // 
            this.mnuSimuZHjnEMark.Index = 0;
            this.mnuSimuZHjnEMark.Text = "マーク移動(&A)";
            this.mnuSimuZHjnEMark.Click += new System.EventHandler(this.mnuSimuZHjnEMark_Click);
            // 
            // mnuSimuZHjnEText
            // 
            this.mnuSimuZHjnEText.Index = 1;
            this.mnuSimuZHjnEText.Text = "文字移動(&B)";
            this.mnuSimuZHjnEText.Click += new System.EventHandler(this.mnuSimuZHjnEText_Click);
            // 
            // mnuSimuZHjnEMove
            // 
            this.mnuSimuZHjnEMove.Index = 2;
            this.mnuSimuZHjnEMove.Text = "全体移動(&C)";
            this.mnuSimuZHjnEMove.Click += new System.EventHandler(this.mnuSimuZHjnEMove_Click);
            // 
            // mnuSimuZArea
            // 
            this.mnuSimuZArea.Index = 2;
            this.mnuSimuZArea.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSimuZAreaAdd,
            this.mnuSimuZAreaDel,
            this.mnuSimuZAreaSep,
            this.mnuSimuZAreaJoint,
            this.mnuSimuZAreaE});
            this.mnuSimuZArea.Text = "状況類似(&J)";
            // 
            // mnuSimuZAreaAdd
            // 
            this.mnuSimuZAreaAdd.Index = 0;
            this.mnuSimuZAreaAdd.Text = "新規(&N)";
            this.mnuSimuZAreaAdd.Click += new System.EventHandler(this.mnuSimuZAreaAdd_Click);
            // 
            // mnuSimuZAreaDel
            // 
            this.mnuSimuZAreaDel.Index = 1;
            this.mnuSimuZAreaDel.Text = "削除(&D)";
            this.mnuSimuZAreaDel.Click += new System.EventHandler(this.mnuSimuZAreaDel_Click);
            // 
            // mnuSimuZAreaSep
            // 
            this.mnuSimuZAreaSep.Index = 2;
            this.mnuSimuZAreaSep.Text = "分割(&B)";
            this.mnuSimuZAreaSep.Click += new System.EventHandler(this.mnuSimuZAreaSep_Click);
            // 
            // mnuSimuZAreaJoint
            // 
            this.mnuSimuZAreaJoint.Index = 3;
            this.mnuSimuZAreaJoint.Text = "統合(&G)";
            this.mnuSimuZAreaJoint.Click += new System.EventHandler(this.mnuSimuZAreaJoint_Click);
            // 
            // mnuSimuZAreaE
            // 
            this.mnuSimuZAreaE.Index = 4;
            this.mnuSimuZAreaE.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSimuZAreaEMove,
            this.mnuSimuZAreaEAdd,
            this.mnuSimuZAreaEDel,
            this.mnuSimuZAreaEText,
            this.mnuSimuZAreaEHollow});
            this.mnuSimuZAreaE.Text = "変更(&C)";
            // 
            // mnuSimuZAreaEMove
            // 
            this.mnuSimuZAreaEMove.Index = 0;
            this.mnuSimuZAreaEMove.Text = "点移動(&A)";
            this.mnuSimuZAreaEMove.Click += new System.EventHandler(this.mnuSimuZAreaEMove_Click);
            // 
            // mnuSimuZAreaEAdd
            // 
            this.mnuSimuZAreaEAdd.Index = 1;
            this.mnuSimuZAreaEAdd.Text = "点追加(&B)";
            this.mnuSimuZAreaEAdd.Click += new System.EventHandler(this.mnuSimuZAreaEAdd_Click);
            // 
            // mnuSimuZAreaEDel
            // 
            this.mnuSimuZAreaEDel.Index = 2;
            this.mnuSimuZAreaEDel.Text = "点削除(&C)";
            this.mnuSimuZAreaEDel.Click += new System.EventHandler(this.mnuSimuZAreaEDel_Click);
            // 
            // mnuSimuZAreaEText
            // 
            this.mnuSimuZAreaEText.Index = 3;
            this.mnuSimuZAreaEText.Text = "文字移動(&D)";
            this.mnuSimuZAreaEText.Click += new System.EventHandler(this.mnuSimuZAreaEText_Click);
            // 
            // mnuSimuZAreaEHollow
            // 
            this.mnuSimuZAreaEHollow.Index = 4;
            this.mnuSimuZAreaEHollow.Text = "中抜き登録(&E)";
            this.mnuSimuZAreaEHollow.Click += new System.EventHandler(this.mnuSimuZAreaEHollow_Click);
            // 
            // mnuSimuZUndo
            // 
            this.mnuSimuZUndo.Index = 3;
            this.mnuSimuZUndo.Text = "削除やり直し(U)";
            this.mnuSimuZUndo.Click += new System.EventHandler(this.mnuZukeiUndo_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 10;
            this.menuItem16.Text = "-";
            // 
            // mnuSimuKakusa
            // 
            this.mnuSimuKakusa.Index = 11;
            this.mnuSimuKakusa.Text = "格差率計算方式設定(&T)";
            this.mnuSimuKakusa.Click += new System.EventHandler(this.mnuSimuKakusa_Click);
            // 
            // mnuSimuHasuu
            // 
            this.mnuSimuHasuu.Index = 12;
            this.mnuSimuHasuu.Text = "路線価の端数処理の設定(&W)";
            this.mnuSimuHasuu.Click += new System.EventHandler(this.mnuSimuHasuu_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Index = 13;
            this.menuItem17.Text = "-";
            // 
            // mnuSimuYoin
            // 
            this.mnuSimuYoin.Index = 14;
            this.mnuSimuYoin.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSimuYoinKoumoku,
            this.mnuSimuYoinNum,
            this.mnuSimuYoinRenzoku,
            this.mnuSimuYoinKakusa});
            this.mnuSimuYoin.Text = "価格形成要因設定(&G)";
            // 
            // mnuSimuYoinKoumoku
            // 
            this.mnuSimuYoinKoumoku.Index = 0;
            this.mnuSimuYoinKoumoku.Text = "マトリックス型(項目)(&C)";
            this.mnuSimuYoinKoumoku.Click += new System.EventHandler(this.mnuSetYoinKoumoku_Click);
            // 
            // mnuSimuYoinNum
            // 
            this.mnuSimuYoinNum.Index = 1;
            this.mnuSimuYoinNum.Text = "マトリックス型(数値)(&N)";
            this.mnuSimuYoinNum.Click += new System.EventHandler(this.mnuSetYoinKoumoku_Click);
            // 
            // mnuSimuYoinRenzoku
            // 
            this.mnuSimuYoinRenzoku.Index = 2;
            this.mnuSimuYoinRenzoku.Text = "連続量型(&S)";
            this.mnuSimuYoinRenzoku.Click += new System.EventHandler(this.mnuSetYoinKoumoku_Click);
            // 
            // mnuSimuYoinKakusa
            // 
            this.mnuSimuYoinKakusa.Index = 3;
            this.mnuSimuYoinKakusa.Text = "直接格差率(&L)";
            this.mnuSimuYoinKakusa.Click += new System.EventHandler(this.mnuSetYoinKoumoku_Click);
            // 
            // mnuSimuPresent
            // 
            this.mnuSimuPresent.Index = 15;
            this.mnuSimuPresent.Text = "路線現況データ入力(&F)";
            this.mnuSimuPresent.Click += new System.EventHandler(this.mnuSetPresent_Click);
            // 
            // mnuSimuNew
            // 
            this.mnuSimuNew.Index = 16;
            this.mnuSimuNew.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSimuNewArea,
            this.mnuSimuNewCity});
            this.mnuSimuNew.Text = "新路線価計算(&C)";
            // 
            // mnuSimuNewArea
            // 
            this.mnuSimuNewArea.Index = 0;
            this.mnuSimuNewArea.Text = "状況類似地域指定(&J)";
            this.mnuSimuNewArea.Click += new System.EventHandler(this.mnuSimuNewArea_Click);
            // 
            // mnuSimuNewCity
            // 
            this.mnuSimuNewCity.Index = 1;
            this.mnuSimuNewCity.Text = "市区町村内(&A)";
            this.mnuSimuNewCity.Click += new System.EventHandler(this.mnuSimuNewCity_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.Index = 17;
            this.menuItem18.Text = "-";
            // 
            // mnuSimuColorNew
            // 
            this.mnuSimuColorNew.Index = 18;
            this.mnuSimuColorNew.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSimuColorNewDisp,
            this.mnuSimuColorNewArea});
            this.mnuSimuColorNew.Text = "現路線価と新路線価の色塗り(&D)";
            // 
            // mnuSimuColorNewDisp
            // 
            this.mnuSimuColorNewDisp.Index = 0;
            this.mnuSimuColorNewDisp.Text = "画面内(&N)";
            this.mnuSimuColorNewDisp.Click += new System.EventHandler(this.mnuSimuColorNewDisp_Click);
            // 
            // mnuSimuColorNewArea
            // 
            this.mnuSimuColorNewArea.Index = 1;
            this.mnuSimuColorNewArea.Text = "状況類似地域指定(&J)";
            this.mnuSimuColorNewArea.Click += new System.EventHandler(this.mnuSimuColorNewArea_Click);
            // 
            // mnuSimuColorDel
            // 
            this.mnuSimuColorDel.Index = 19;
            this.mnuSimuColorDel.Text = "色塗り消去(&I)";
            this.mnuSimuColorDel.Click += new System.EventHandler(this.mnuSimuColorDel_Click);
            // 
            // mnuSimuNewDisp
            // 
            this.mnuSimuNewDisp.Index = 20;
            this.mnuSimuNewDisp.Text = "新路線価を表示(&A)";
            this.mnuSimuNewDisp.Click += new System.EventHandler(this.mnuSimuNewDisp_Click);
            // 
            // mnuSimuOriginDisp
            // 
            this.mnuSimuOriginDisp.Index = 21;
            this.mnuSimuOriginDisp.Text = "元の路線価を表示(&F)";
            this.mnuSimuOriginDisp.Click += new System.EventHandler(this.mnuSimuOriginDisp_Click);
            // 
            // mnuSimuRsnSearch
            // 
            this.mnuSimuRsnSearch.Index = 22;
            this.mnuSimuRsnSearch.Text = "路線価線検索(&K)";
            this.mnuSimuRsnSearch.Visible = false;
            this.mnuSimuRsnSearch.Click += new System.EventHandler(this.mnuSimuRsnSearch_Click);
            // 
            // mnuSimuHjnSearch
            // 
            this.mnuSimuHjnSearch.Index = 23;
            this.mnuSimuHjnSearch.Text = "標準宅地検索(&H)";
            this.mnuSimuHjnSearch.Visible = false;
            this.mnuSimuHjnSearch.Click += new System.EventHandler(this.mnuSimuHjnSearch_Click);
            // 
            // mnuSimuAreaSearch
            // 
            this.mnuSimuAreaSearch.Index = 24;
            this.mnuSimuAreaSearch.Text = "状況類似地域検索(&J)";
            this.mnuSimuAreaSearch.Visible = false;
            this.mnuSimuAreaSearch.Click += new System.EventHandler(this.mnuSimuAreaSearch_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Index = 10;
            this.mnuExit.Text = "終了(&Q)";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // tbrMain
            // 
            this.tbrMain.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.tbrMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbnSetDisp,
            this.tbnSep1,
            this.tbnSetLayer,
            this.tbnSetHanrei,
            this.tbnSep2,
            this.tbnZoomIn,
            this.tbnZoomOut,
            this.tbnZoomArea,
            this.tbnWideMap,
            this.tbnJump,
            this.tbnCity,
            this.tbnUndo,
            this.tbnSep3,
            this.tbnCalDistance,
            this.tbnCalArea,
            this.tbnSep4,
            this.tbnPrintDisp,
            this.tbnSep5,
            this.tbnExit});
            this.tbrMain.DropDownArrows = true;
            this.tbrMain.ImageList = this.imgList;
            this.tbrMain.Location = new System.Drawing.Point(0, 0);
            this.tbrMain.Name = "tbrMain";
            this.tbrMain.ShowToolTips = true;
            this.tbrMain.Size = new System.Drawing.Size(1280, 28);
            this.tbrMain.TabIndex = 1;
            this.tbrMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbrMain_ButtonClick);
            // 
            // tbnSetDisp
            // 
            this.tbnSetDisp.ImageIndex = 0;
            this.tbnSetDisp.Name = "tbnSetDisp";
            this.tbnSetDisp.Tag = "SetDisp";
            this.tbnSetDisp.ToolTipText = "環境設定を行います。";
            // 
            // tbnSep1
            // 
            this.tbnSep1.Name = "tbnSep1";
            this.tbnSep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbnSetLayer
            // 
            this.tbnSetLayer.ImageIndex = 1;
            this.tbnSetLayer.Name = "tbnSetLayer";
            this.tbnSetLayer.Tag = "SetLayer";
            this.tbnSetLayer.ToolTipText = "地図の表示切り替えを行います。";
            // 
            // tbnSetHanrei
            // 
            this.tbnSetHanrei.ImageIndex = 2;
            this.tbnSetHanrei.Name = "tbnSetHanrei";
            this.tbnSetHanrei.Tag = "SetHanrei";
            this.tbnSetHanrei.ToolTipText = "凡例表示を行います。";
            // 
            // tbnSep2
            // 
            this.tbnSep2.Name = "tbnSep2";
            this.tbnSep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbnZoomIn
            // 
            this.tbnZoomIn.ImageIndex = 3;
            this.tbnZoomIn.Name = "tbnZoomIn";
            this.tbnZoomIn.Tag = "ZoomIn";
            this.tbnZoomIn.ToolTipText = "地図を２倍拡大表示します。";
            // 
            // tbnZoomOut
            // 
            this.tbnZoomOut.ImageIndex = 4;
            this.tbnZoomOut.Name = "tbnZoomOut";
            this.tbnZoomOut.Tag = "ZoomOut";
            this.tbnZoomOut.ToolTipText = "地図を１／２縮小表示します。";
            // 
            // tbnZoomArea
            // 
            this.tbnZoomArea.ImageIndex = 5;
            this.tbnZoomArea.Name = "tbnZoomArea";
            this.tbnZoomArea.Tag = "ZoomArea";
            this.tbnZoomArea.ToolTipText = "マウスドラッグで指定した範囲を拡大表示します。";
            // 
            // tbnWideMap
            // 
            this.tbnWideMap.ImageIndex = 13;
            this.tbnWideMap.Name = "tbnWideMap";
            this.tbnWideMap.Tag = "WideMap";
            this.tbnWideMap.ToolTipText = "広域地図を表示します。";
            // 
            // tbnJump
            // 
            this.tbnJump.ImageIndex = 6;
            this.tbnJump.Name = "tbnJump";
            this.tbnJump.Tag = "Jump";
            this.tbnJump.ToolTipText = "クリックした位置を中心に表示します。";
            // 
            // tbnCity
            // 
            this.tbnCity.ImageIndex = 7;
            this.tbnCity.Name = "tbnCity";
            this.tbnCity.Tag = "City";
            this.tbnCity.ToolTipText = "市内全域を表示します。";
            // 
            // tbnUndo
            // 
            this.tbnUndo.ImageIndex = 8;
            this.tbnUndo.Name = "tbnUndo";
            this.tbnUndo.Tag = "Undo";
            this.tbnUndo.ToolTipText = "一つ前の範囲を表示します。";
            // 
            // tbnSep3
            // 
            this.tbnSep3.Name = "tbnSep3";
            this.tbnSep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbnCalDistance
            // 
            this.tbnCalDistance.ImageIndex = 9;
            this.tbnCalDistance.Name = "tbnCalDistance";
            this.tbnCalDistance.Tag = "CalDistance";
            this.tbnCalDistance.ToolTipText = "距離計測を行います。";
            // 
            // tbnCalArea
            // 
            this.tbnCalArea.ImageIndex = 10;
            this.tbnCalArea.Name = "tbnCalArea";
            this.tbnCalArea.Tag = "CalArea";
            this.tbnCalArea.ToolTipText = "面積計測を行います。";
            // 
            // tbnSep4
            // 
            this.tbnSep4.Name = "tbnSep4";
            this.tbnSep4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbnPrintDisp
            // 
            this.tbnPrintDisp.ImageIndex = 11;
            this.tbnPrintDisp.Name = "tbnPrintDisp";
            this.tbnPrintDisp.Tag = "PrintDisp";
            this.tbnPrintDisp.ToolTipText = "画面の印刷を行います。";
            // 
            // tbnSep5
            // 
            this.tbnSep5.Name = "tbnSep5";
            this.tbnSep5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbnExit
            // 
            this.tbnExit.ImageIndex = 12;
            this.tbnExit.Name = "tbnExit";
            this.tbnExit.Tag = "Exit";
            this.tbnExit.ToolTipText = "システムを終了します。";
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "");
            this.imgList.Images.SetKeyName(1, "");
            this.imgList.Images.SetKeyName(2, "");
            this.imgList.Images.SetKeyName(3, "");
            this.imgList.Images.SetKeyName(4, "");
            this.imgList.Images.SetKeyName(5, "");
            this.imgList.Images.SetKeyName(6, "");
            this.imgList.Images.SetKeyName(7, "");
            this.imgList.Images.SetKeyName(8, "");
            this.imgList.Images.SetKeyName(9, "");
            this.imgList.Images.SetKeyName(10, "");
            this.imgList.Images.SetKeyName(11, "");
            this.imgList.Images.SetKeyName(12, "");
            this.imgList.Images.SetKeyName(13, "");
            // 
            // cboZoom
            // 
            this.cboZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cboZoom.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cboZoom.Location = new System.Drawing.Point(0, 636);
            this.cboZoom.Name = "cboZoom";
            this.cboZoom.Size = new System.Drawing.Size(176, 27);
            this.cboZoom.TabIndex = 2;
            this.cboZoom.SelectedIndexChanged += new System.EventHandler(this.cboZoom_SelectedIndexChanged);
            this.cboZoom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboZoom_KeyDown);
            // 
            // txtMain
            // 
            this.txtMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.txtMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMain.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtMain.Location = new System.Drawing.Point(248, 320);
            this.txtMain.Name = "txtMain";
            this.txtMain.ReadOnly = true;
            this.txtMain.Size = new System.Drawing.Size(400, 26);
            this.txtMain.TabIndex = 3;
            this.txtMain.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtMain.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMain_KeyPress);
            // 
            // daMRsn
            // 
            this.daMRsn.InsertCommand = this.cmdInsertMRsn;
            this.daMRsn.SelectCommand = this.cmdSelectMRsn;
            this.daMRsn.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "M_ROSEN", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("EL", "EL"),
                        new System.Data.Common.DataColumnMapping("XMAX", "XMAX"),
                        new System.Data.Common.DataColumnMapping("XMIN", "XMIN"),
                        new System.Data.Common.DataColumnMapping("YMAX", "YMAX"),
                        new System.Data.Common.DataColumnMapping("YMIN", "YMIN"),
                        new System.Data.Common.DataColumnMapping("ZNAME", "ZNAME"),
                        new System.Data.Common.DataColumnMapping("主要街路FLG", "主要街路FLG"),
                        new System.Data.Common.DataColumnMapping("新路線価", "新路線価"),
                        new System.Data.Common.DataColumnMapping("時点修正1価格", "時点修正1価格"),
                        new System.Data.Common.DataColumnMapping("時点修正2価格", "時点修正2価格"),
                        new System.Data.Common.DataColumnMapping("時点修正3価格", "時点修正3価格"),
                        new System.Data.Common.DataColumnMapping("時点修正率1", "時点修正率1"),
                        new System.Data.Common.DataColumnMapping("時点修正率2", "時点修正率2"),
                        new System.Data.Common.DataColumnMapping("時点修正率3", "時点修正率3"),
                        new System.Data.Common.DataColumnMapping("時点修正率FLG", "時点修正率FLG"),
                        new System.Data.Common.DataColumnMapping("状況類似番号", "状況類似番号"),
                        new System.Data.Common.DataColumnMapping("用途区分", "用途区分"),
                        new System.Data.Common.DataColumnMapping("総合調整格差率", "総合調整格差率"),
                        new System.Data.Common.DataColumnMapping("総括格差率", "総括格差率"),
                        new System.Data.Common.DataColumnMapping("路線価格", "路線価格"),
                        new System.Data.Common.DataColumnMapping("路線番号", "路線番号")})});
            this.cmdInsertMRsn.CommandText = resources.GetString("cmdInsertMRsn.CommandText");
            this.cmdInsertMRsn.Connection = this.conRsn;
            this.cmdInsertMRsn.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("EL", System.Data.OleDb.OleDbType.VarWChar, 31, "EL"),
            new System.Data.OleDb.OleDbParameter("XMAX", System.Data.OleDb.OleDbType.Double, 0, "XMAX"),
            new System.Data.OleDb.OleDbParameter("XMIN", System.Data.OleDb.OleDbType.Double, 0, "XMIN"),
            new System.Data.OleDb.OleDbParameter("YMAX", System.Data.OleDb.OleDbType.Double, 0, "YMAX"),
            new System.Data.OleDb.OleDbParameter("YMIN", System.Data.OleDb.OleDbType.Double, 0, "YMIN"),
            new System.Data.OleDb.OleDbParameter("ZNAME", System.Data.OleDb.OleDbType.VarWChar, 31, "ZNAME"),
            new System.Data.OleDb.OleDbParameter("主要街路FLG", System.Data.OleDb.OleDbType.VarWChar, 1, "主要街路FLG"),
            new System.Data.OleDb.OleDbParameter("新路線価", System.Data.OleDb.OleDbType.Double, 0, "新路線価"),
            new System.Data.OleDb.OleDbParameter("時点修正1価格", System.Data.OleDb.OleDbType.Integer, 0, "時点修正1価格"),
            new System.Data.OleDb.OleDbParameter("時点修正2価格", System.Data.OleDb.OleDbType.Integer, 0, "時点修正2価格"),
            new System.Data.OleDb.OleDbParameter("時点修正3価格", System.Data.OleDb.OleDbType.Integer, 0, "時点修正3価格"),
            new System.Data.OleDb.OleDbParameter("時点修正率1", System.Data.OleDb.OleDbType.VarWChar, 5, "時点修正率1"),
            new System.Data.OleDb.OleDbParameter("時点修正率2", System.Data.OleDb.OleDbType.VarWChar, 5, "時点修正率2"),
            new System.Data.OleDb.OleDbParameter("時点修正率3", System.Data.OleDb.OleDbType.VarWChar, 5, "時点修正率3"),
            new System.Data.OleDb.OleDbParameter("時点修正率FLG", System.Data.OleDb.OleDbType.VarWChar, 1, "時点修正率FLG"),
            new System.Data.OleDb.OleDbParameter("状況類似番号", System.Data.OleDb.OleDbType.VarWChar, 25, "状況類似番号"),
            new System.Data.OleDb.OleDbParameter("用途区分", System.Data.OleDb.OleDbType.VarWChar, 3, "用途区分"),
            new System.Data.OleDb.OleDbParameter("総合調整格差率", System.Data.OleDb.OleDbType.Double, 0, "総合調整格差率"),
            new System.Data.OleDb.OleDbParameter("総括格差率", System.Data.OleDb.OleDbType.Double, 0, "総括格差率"),
            new System.Data.OleDb.OleDbParameter("路線価格", System.Data.OleDb.OleDbType.Integer, 0, "路線価格"),
            new System.Data.OleDb.OleDbParameter("路線番号", System.Data.OleDb.OleDbType.VarWChar, 25, "路線番号")});
            this.conRsn.ConnectionString = resources.GetString("conRsn.ConnectionString");
            this.cmdSelectMRsn.CommandText = "SELECT EL, XMAX, XMIN, YMAX, YMIN, ZNAME, 主要街路FLG, 新路線価, 時点修正1価格, 時点修正2価格, " +
                "時点修正3価格, 時点修正率1, 時点修正率2, 時点修正率3, 時点修正率FLG, 状況類似番号, 用途区分, 総合調整" +
                "格差率, 総括格差率, 路線価格, 路線番号 FROM M_ROSEN";
            this.cmdSelectMRsn.Connection = this.conRsn;
            // 
            // daMRuiji
            // 
            this.daMRuiji.SelectCommand = this.cmdSelectMRuiji;
            this.daMRuiji.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "M_RUIJI", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("Expr1", "Expr1"),
                        new System.Data.Common.DataColumnMapping("JkoNo", "JkoNo"),
                        new System.Data.Common.DataColumnMapping("LTP", "LTP"),
                        new System.Data.Common.DataColumnMapping("Expr2", "Expr2"),
                        new System.Data.Common.DataColumnMapping("Expr3", "Expr3"),
                        new System.Data.Common.DataColumnMapping("Expr4", "Expr4"),
                        new System.Data.Common.DataColumnMapping("Expr5", "Expr5"),
                        new System.Data.Common.DataColumnMapping("主要街路路線番号", "主要街路路線番号"),
                        new System.Data.Common.DataColumnMapping("Expr6", "Expr6"),
                        new System.Data.Common.DataColumnMapping("Expr7", "Expr7"),
                        new System.Data.Common.DataColumnMapping("Expr8", "Expr8"),
                        new System.Data.Common.DataColumnMapping("Expr9", "Expr9"),
                        new System.Data.Common.DataColumnMapping("用途地域", "用途地域"),
                        new System.Data.Common.DataColumnMapping("EL", "EL"),
                        new System.Data.Common.DataColumnMapping("XMAX", "XMAX"),
                        new System.Data.Common.DataColumnMapping("XMIN", "XMIN"),
                        new System.Data.Common.DataColumnMapping("YMAX", "YMAX"),
                        new System.Data.Common.DataColumnMapping("YMIN", "YMIN"),
                        new System.Data.Common.DataColumnMapping("ZNAME", "ZNAME"),
                        new System.Data.Common.DataColumnMapping("住所", "住所"),
                        new System.Data.Common.DataColumnMapping("価格", "価格"),
                        new System.Data.Common.DataColumnMapping("地区区分", "地区区分"),
                        new System.Data.Common.DataColumnMapping("基準宅地FLG", "基準宅地FLG"),
                        new System.Data.Common.DataColumnMapping("時点修正1価格", "時点修正1価格"),
                        new System.Data.Common.DataColumnMapping("時点修正2価格", "時点修正2価格"),
                        new System.Data.Common.DataColumnMapping("時点修正3価格", "時点修正3価格"),
                        new System.Data.Common.DataColumnMapping("時点修正率1", "時点修正率1"),
                        new System.Data.Common.DataColumnMapping("時点修正率2", "時点修正率2"),
                        new System.Data.Common.DataColumnMapping("時点修正率3", "時点修正率3"),
                        new System.Data.Common.DataColumnMapping("時点修正率FLG", "時点修正率FLG"),
                        new System.Data.Common.DataColumnMapping("標準宅地番号", "標準宅地番号"),
                        new System.Data.Common.DataColumnMapping("状況類似番号", "状況類似番号")})});
            this.cmdSelectMRuiji.CommandText = resources.GetString("cmdSelectMRuiji.CommandText");
            this.cmdSelectMRuiji.Connection = this.conRsn;
            // 
            // daMHjn
            // 
            this.daMHjn.InsertCommand = this.cmdInsertMHjn;
            this.daMHjn.SelectCommand = this.cmdSelectMHjn;
            this.daMHjn.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "M_HYOJN", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("EL", "EL"),
                        new System.Data.Common.DataColumnMapping("XMAX", "XMAX"),
                        new System.Data.Common.DataColumnMapping("XMIN", "XMIN"),
                        new System.Data.Common.DataColumnMapping("YMAX", "YMAX"),
                        new System.Data.Common.DataColumnMapping("YMIN", "YMIN"),
                        new System.Data.Common.DataColumnMapping("ZNAME", "ZNAME"),
                        new System.Data.Common.DataColumnMapping("住所", "住所"),
                        new System.Data.Common.DataColumnMapping("価格", "価格"),
                        new System.Data.Common.DataColumnMapping("地区区分", "地区区分"),
                        new System.Data.Common.DataColumnMapping("基準宅地FLG", "基準宅地FLG"),
                        new System.Data.Common.DataColumnMapping("時点修正1価格", "時点修正1価格"),
                        new System.Data.Common.DataColumnMapping("時点修正2価格", "時点修正2価格"),
                        new System.Data.Common.DataColumnMapping("時点修正3価格", "時点修正3価格"),
                        new System.Data.Common.DataColumnMapping("時点修正率1", "時点修正率1"),
                        new System.Data.Common.DataColumnMapping("時点修正率2", "時点修正率2"),
                        new System.Data.Common.DataColumnMapping("時点修正率3", "時点修正率3"),
                        new System.Data.Common.DataColumnMapping("時点修正率FLG", "時点修正率FLG"),
                        new System.Data.Common.DataColumnMapping("標準宅地番号", "標準宅地番号"),
                        new System.Data.Common.DataColumnMapping("状況類似番号", "状況類似番号")})});
            this.cmdInsertMHjn.CommandText = resources.GetString("cmdInsertMHjn.CommandText");
            this.cmdInsertMHjn.Connection = this.conRsn;
            this.cmdInsertMHjn.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("EL", System.Data.OleDb.OleDbType.VarWChar, 31, "EL"),
            new System.Data.OleDb.OleDbParameter("XMAX", System.Data.OleDb.OleDbType.Double, 0, "XMAX"),
            new System.Data.OleDb.OleDbParameter("XMIN", System.Data.OleDb.OleDbType.Double, 0, "XMIN"),
            new System.Data.OleDb.OleDbParameter("YMAX", System.Data.OleDb.OleDbType.Double, 0, "YMAX"),
            new System.Data.OleDb.OleDbParameter("YMIN", System.Data.OleDb.OleDbType.Double, 0, "YMIN"),
            new System.Data.OleDb.OleDbParameter("ZNAME", System.Data.OleDb.OleDbType.VarWChar, 31, "ZNAME"),
            new System.Data.OleDb.OleDbParameter("住所", System.Data.OleDb.OleDbType.VarWChar, 254, "住所"),
            new System.Data.OleDb.OleDbParameter("価格", System.Data.OleDb.OleDbType.Integer, 0, "価格"),
            new System.Data.OleDb.OleDbParameter("地区区分", System.Data.OleDb.OleDbType.VarWChar, 3, "地区区分"),
            new System.Data.OleDb.OleDbParameter("基準宅地FLG", System.Data.OleDb.OleDbType.VarWChar, 1, "基準宅地FLG"),
            new System.Data.OleDb.OleDbParameter("時点修正1価格", System.Data.OleDb.OleDbType.Integer, 0, "時点修正1価格"),
            new System.Data.OleDb.OleDbParameter("時点修正2価格", System.Data.OleDb.OleDbType.Integer, 0, "時点修正2価格"),
            new System.Data.OleDb.OleDbParameter("時点修正3価格", System.Data.OleDb.OleDbType.Integer, 0, "時点修正3価格"),
            new System.Data.OleDb.OleDbParameter("時点修正率1", System.Data.OleDb.OleDbType.VarWChar, 5, "時点修正率1"),
            new System.Data.OleDb.OleDbParameter("時点修正率2", System.Data.OleDb.OleDbType.VarWChar, 5, "時点修正率2"),
            new System.Data.OleDb.OleDbParameter("時点修正率3", System.Data.OleDb.OleDbType.VarWChar, 5, "時点修正率3"),
            new System.Data.OleDb.OleDbParameter("時点修正率FLG", System.Data.OleDb.OleDbType.VarWChar, 1, "時点修正率FLG"),
            new System.Data.OleDb.OleDbParameter("標準宅地番号", System.Data.OleDb.OleDbType.VarWChar, 25, "標準宅地番号"),
            new System.Data.OleDb.OleDbParameter("状況類似番号", System.Data.OleDb.OleDbType.VarWChar, 25, "状況類似番号")});
            this.cmdSelectMHjn.CommandText = "SELECT EL, XMAX, XMIN, YMAX, YMIN, ZNAME, 住所, 価格, 地区区分, 基準宅地FLG, 時点修" +
                "正1価格, 時点修正2価格, 時点修正3価格, 時点修正率1, 時点修正率2, 時点修正率3, 時点修" +
                "正率FLG, 標準宅地番号, 状況類似番号 FROM M_HYOJN";
            this.cmdSelectMHjn.Connection = this.conRsn;
            // 
            // MapCtrl1
            // 
            this.MapCtrl1.AmMeshes = null;
            this.MapCtrl1.AreaSearchBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MapCtrl1.AreaSearchBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.BORDER_SOLID;
            this.MapCtrl1.AreaSearchBorderWidth = ((short)(1));
            this.MapCtrl1.AreaSearchFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.MapCtrl1.AreaSearchFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.FILL_SS71;
            this.MapCtrl1.AutoScrollMap = true;
            this.MapCtrl1.AutoScrollRange = 40;
            this.MapCtrl1.BackColor = System.Drawing.Color.White;
            this.MapCtrl1.bScroll = false;
            this.MapCtrl1.CalcBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MapCtrl1.CalcBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.BORDER_SOLID;
            this.MapCtrl1.CalcBorderWidth = ((short)(1));
            this.MapCtrl1.CalcFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.MapCtrl1.CalcFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.FILL_SS71;
            this.MapCtrl1.CalcMode = ActiveMap.Map.MapObject.CalcModeEnum.ModeD;
            this.MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.MapCtrl1.DefaultMapClientID = -1;
            this.MapCtrl1.DragMove = ActiveMap.Map.MapObject.DragMoveMode.NODRAGMOVE;
            this.MapCtrl1.DragMoveButton = System.Windows.Forms.MouseButtons.Left;
            this.MapCtrl1.DrawCircMode = ActiveMap.Map.MapObject.DrawCircModeEnum.DrawCircPolyLine;
            this.MapCtrl1.FillItemFolder = false;
            this.MapCtrl1.FillItemFolderName = null;
            this.MapCtrl1.FillItemInfo = true;
            this.MapCtrl1.Kind = ActiveMap.Map.MapObject.MapKindMode.Normal;
            this.MapCtrl1.Location = new System.Drawing.Point(256, 56);
            this.MapCtrl1.MapAngle = ((float)(0));
            this.MapCtrl1.MapScale = 636;
            this.MapCtrl1.MapThroughMode = false;
            this.MapCtrl1.MousePointer = null;
            this.MapCtrl1.MoveDrawFilter = null;
            this.MapCtrl1.MultiDisplayMode = false;
            this.MapCtrl1.Name = "MapCtrl1";
            this.MapCtrl1.NoScrollRange = 50;
            this.MapCtrl1.NotEditUlayer = false;
            this.MapCtrl1.NotInvalidate = false;
            this.MapCtrl1.PrintFrameBorderColor = System.Drawing.Color.Black;
            this.MapCtrl1.PrintFrameBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.BORDER_SOLID;
            this.MapCtrl1.PrintFrameBorderWidth = ((short)(1));
            this.MapCtrl1.PrintSearchArea = false;
            this.MapCtrl1.Scroll360 = false;
            this.MapCtrl1.ScrollRate = 0.5F;
            this.MapCtrl1.SelectItem = null;
            this.MapCtrl1.ShowScrollBarMap = true;
            this.MapCtrl1.Size = new System.Drawing.Size(247, 155);
            this.MapCtrl1.SizePrintDisplay = false;
            this.MapCtrl1.SmoothScroll = true;
            this.MapCtrl1.StrokeFontFileName = null;
            this.MapCtrl1.TabIndex = 4;
            this.MapCtrl1.TemplateID = ((short)(-1));
            this.MapCtrl1.ToULayDatabase = true;
            this.MapCtrl1.ToULayFile = false;
            this.MapCtrl1.UAddSelectMode = true;
            this.MapCtrl1.UArrowSize = ((short)(0));
            this.MapCtrl1.UArrowTypeE = ActiveMap.Map.MapObject.ArrowTypeEnum.ATYPE_NON;
            this.MapCtrl1.UArrowTypeS = ActiveMap.Map.MapObject.ArrowTypeEnum.ATYPE_NON;
            this.MapCtrl1.UAValue = ((short)(100));
            this.MapCtrl1.UBmpFileName = "";
            this.MapCtrl1.UBmpTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MapCtrl1.UBmpTransparentFlg = false;
            this.MapCtrl1.UBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MapCtrl1.UBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.BORDER_SOLID;
            this.MapCtrl1.UBorderWidth = ((short)(1));
            this.MapCtrl1.UCircLen = 50;
            this.MapCtrl1.UCircLenMax = 0;
            this.MapCtrl1.UDragMoveItemMode = false;
            this.MapCtrl1.UDrawOrder = null;
            this.MapCtrl1.UEditSearchMode = false;
            this.MapCtrl1.UEditSelectMode = ActiveMap.Map.MapObject.ULayerEditSelectMode.Default;
            this.MapCtrl1.UFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MapCtrl1.UFillOrigin = true;
            this.MapCtrl1.UFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.FILL_SS71;
            this.MapCtrl1.UFlag = ((long)(0));
            this.MapCtrl1.UFontBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.MapCtrl1.UFontBold = false;
            this.MapCtrl1.UFontForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MapCtrl1.UFontItalic = false;
            this.MapCtrl1.UFontName = "ＭＳ ゴシック";
            this.MapCtrl1.UFontSize = ((short)(12));
            this.MapCtrl1.UFontStrikethru = false;
            this.MapCtrl1.UFontUnderline = false;
            this.MapCtrl1.UGroupEditMode = ActiveMap.Map.MapObject.GroupEditMode.Edit;
            this.MapCtrl1.UGroupSelectMode = false;
            this.MapCtrl1.ULimitText = ((short)(50));
            this.MapCtrl1.UName = null;
            this.MapCtrl1.UOrientation = ((short)(0));
            this.MapCtrl1.UPlotSize = ((short)(10));
            this.MapCtrl1.USelectMovePointMode = true;
            this.MapCtrl1.USelectSearchMode = true;
            this.MapCtrl1.UserOperationMode = null;
            this.MapCtrl1.USymbolNo = ((short)(1));
            this.MapCtrl1.USymbolSize = ((short)(40));
            this.MapCtrl1.UToolTipMode = ActiveMap.Map.MapObject.UToolTipModeEnum.TOOLTIPMODE_NOUSE;
            this.MapCtrl1.ZoomMode = ActiveMap.Map.MapObject.ZoomMode.High;
            this.MapCtrl1.ZoomSize = 500D;
            this.MapCtrl1.ZoomSizeUnit = ((short)(50));
            this.MapCtrl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MapCtrl1_MouseDown);
            this.MapCtrl1.MapError += new ActiveMap.Map.MapObject.MapErrorEventHandler(this.MapCtrl1_MapError);
            this.MapCtrl1.Zoom += new System.EventHandler(this.MapCtrl1_Zoom);
            this.MapCtrl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MapCtrl1_MouseUp);
            this.MapCtrl1.Position += new System.EventHandler(this.MapCtrl1_Position);
            // 
            // dsRsn
            // 
            this.dsRsn.DataSetName = "DSRsn";
            this.dsRsn.Locale = new System.Globalization.CultureInfo("ja-JP");
            this.dsRsn.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // menuItem19
            // 
            this.menuItem19.Index = 17;
            this.menuItem19.Text = "-";
            // 
            // mnuMemoView
            // 
            this.mnuMemoView.Index = 18;
            this.mnuMemoView.Text = "標準宅地メモ価格表示";
            this.mnuMemoView.Click += new System.EventHandler(this.mnuMemoView_Click);
            // 
            // frmMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(1280, 673);
            this.Controls.Add(this.MapCtrl1);
            this.Controls.Add(this.txtMain);
            this.Controls.Add(this.cboZoom);
            this.Controls.Add(this.tbrMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mnuMain;
            this.Name = "frmMain";
            this.Text = "路線価等業務管理システム";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dsRsn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
