using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	public partial class frmSetDisp : System.Windows.Forms.Form
	{
		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// frmSetDisp.cs で宣言したコントロールを作り、frmSetDisp.Environment.cs / .CityAndMap.cs のイベント処理をつなぐ。
		/// （市区町村のコンボボックスの SelectedValueChanged などは SetInstMap でつなぐ）
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabMain = new System.Windows.Forms.TabControl();
			this.btnInit = new System.Windows.Forms.Button();
			this.lblVersion = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tpgCity = new System.Windows.Forms.TabPage();
			this.tpgDisp = new System.Windows.Forms.TabPage();
			this.tpgEtc = new System.Windows.Forms.TabPage();
			this.tpgPassword = new System.Windows.Forms.TabPage();
			this.tpgBackMap = new System.Windows.Forms.TabPage();
			this.grpDataMain = new System.Windows.Forms.GroupBox();
			this.cboDataMain = new System.Windows.Forms.ComboBox();
			this.grpCityMain = new System.Windows.Forms.GroupBox();
			this.cboCityMainPref = new System.Windows.Forms.ComboBox();
			this.cboCityMain = new System.Windows.Forms.ComboBox();
			this.grpCityEtc = new System.Windows.Forms.GroupBox();
			this.lblCityEtcOff = new System.Windows.Forms.Label();
			this.cboCityEtcOff = new System.Windows.Forms.ComboBox();
			this.lstCityEtcOff = new System.Windows.Forms.ListBox();
			this.btnCityEtcOffAll = new System.Windows.Forms.Button();
			this.btnCityEtcOffClear = new System.Windows.Forms.Button();
			this.btnCityEtcOff = new System.Windows.Forms.Button();
			this.btnCityEtcOn = new System.Windows.Forms.Button();
			this.lblCityEtcOn = new System.Windows.Forms.Label();
			this.lstCityEtcOn = new System.Windows.Forms.ListBox();
			this.btnCityEtcOnAll = new System.Windows.Forms.Button();
			this.btnCityEtcOnClear = new System.Windows.Forms.Button();
			this.tabDisp = new System.Windows.Forms.TabControl();
			this.tpgRsn = new System.Windows.Forms.TabPage();
			this.tpgHjn = new System.Windows.Forms.TabPage();
			this.tpgTika = new System.Windows.Forms.TabPage();
			this.tpgRij = new System.Windows.Forms.TabPage();
			this.tpgSzk = new System.Windows.Forms.TabPage();
			this.tpgBai = new System.Windows.Forms.TabPage();
			this.grpRsnDisp = new System.Windows.Forms.GroupBox();
			this.rdoRsnDispOn = new System.Windows.Forms.RadioButton();
			this.rdoRsnDispOff = new System.Windows.Forms.RadioButton();
			this.grpRsnText = new System.Windows.Forms.GroupBox();
			this.grpRsnTextDisp = new System.Windows.Forms.GroupBox();
			this.rdoRsnNum = new System.Windows.Forms.RadioButton();
			this.rdoRsnNumPrice = new System.Windows.Forms.RadioButton();
			this.rdoRsnPrice = new System.Windows.Forms.RadioButton();
			this.rdoRsnKoumoku = new System.Windows.Forms.RadioButton();
			this.grpRsnPrice = new System.Windows.Forms.GroupBox();
			this.lblRsnPrice = new System.Windows.Forms.Label();
			this.cboRsnPrice = new System.Windows.Forms.ComboBox();
			this.chkRsnPrice = new System.Windows.Forms.CheckBox();
			this.grpRsnTextKoumoku = new System.Windows.Forms.GroupBox();
			this.lstRsnKoumoku = new System.Windows.Forms.ListBox();
			this.btnRsnKoumoku = new System.Windows.Forms.Button();
			this.grpRsnImage = new System.Windows.Forms.GroupBox();
			this.lblRsnImage = new System.Windows.Forms.Label();
			this.chkRsnImage = new System.Windows.Forms.CheckBox();
			this.grpRsnFont = new System.Windows.Forms.GroupBox();
			this.cboRsnFont = new System.Windows.Forms.ComboBox();
			this.lblRsnFontSize = new System.Windows.Forms.Label();
			this.txtRsnFontSize = new System.Windows.Forms.TextBox();
			this.lblRsnForeColor = new System.Windows.Forms.Label();
			this.picRsnForeColor = new System.Windows.Forms.PictureBox();
			this.grpHjnDisp = new System.Windows.Forms.GroupBox();
			this.rdoHjnDispOn = new System.Windows.Forms.RadioButton();
			this.rdoHjnDispOff = new System.Windows.Forms.RadioButton();
			this.grpHjnText = new System.Windows.Forms.GroupBox();
			this.grpHjnTextDisp = new System.Windows.Forms.GroupBox();
			this.rdoHjnNum = new System.Windows.Forms.RadioButton();
			this.rdoHjnNumPrice = new System.Windows.Forms.RadioButton();
			this.rdoHjnPrice = new System.Windows.Forms.RadioButton();
			this.rdoHjnKoumoku = new System.Windows.Forms.RadioButton();
			this.grpHjnPrice = new System.Windows.Forms.GroupBox();
			this.lblHjnPrice = new System.Windows.Forms.Label();
			this.cboHjnPrice = new System.Windows.Forms.ComboBox();
			this.chkHjnPrice = new System.Windows.Forms.CheckBox();
			this.grpHjnTextKoumoku = new System.Windows.Forms.GroupBox();
			this.lstHjnKoumoku = new System.Windows.Forms.ListBox();
			this.btnHjnKoumoku = new System.Windows.Forms.Button();
			this.grpHjnImage = new System.Windows.Forms.GroupBox();
			this.lblHjnImage = new System.Windows.Forms.Label();
			this.chkHjnImage = new System.Windows.Forms.CheckBox();
			this.grpHjnFont = new System.Windows.Forms.GroupBox();
			this.cboHjnFont = new System.Windows.Forms.ComboBox();
			this.lblHjnFontSize = new System.Windows.Forms.Label();
			this.txtHjnFontSize = new System.Windows.Forms.TextBox();
			this.lblHjnForeColor = new System.Windows.Forms.Label();
			this.picHjnForeColor = new System.Windows.Forms.PictureBox();
			this.grpTikaDisp = new System.Windows.Forms.GroupBox();
			this.rdoTikaDispOn = new System.Windows.Forms.RadioButton();
			this.rdoTikaDispOff = new System.Windows.Forms.RadioButton();
			this.grpTikaText = new System.Windows.Forms.GroupBox();
			this.grpTikaTextDisp = new System.Windows.Forms.GroupBox();
			this.rdoTikaNum = new System.Windows.Forms.RadioButton();
			this.rdoTikaNumPrice = new System.Windows.Forms.RadioButton();
			this.rdoTikaPrice = new System.Windows.Forms.RadioButton();
			this.rdoTikaKoumoku = new System.Windows.Forms.RadioButton();
			this.grpTikaPrice = new System.Windows.Forms.GroupBox();
			this.lblTikaPrice = new System.Windows.Forms.Label();
			this.cboTikaPrice = new System.Windows.Forms.ComboBox();
			this.chkTikaPrice = new System.Windows.Forms.CheckBox();
			this.grpTikaTextKoumoku = new System.Windows.Forms.GroupBox();
			this.lstTikaKoumoku = new System.Windows.Forms.ListBox();
			this.btnTikaKoumoku = new System.Windows.Forms.Button();
			this.grpTikaImage = new System.Windows.Forms.GroupBox();
			this.lblTikaImage = new System.Windows.Forms.Label();
			this.chkTikaImage = new System.Windows.Forms.CheckBox();
			this.grpTikaFont = new System.Windows.Forms.GroupBox();
			this.cboTikaFont = new System.Windows.Forms.ComboBox();
			this.lblTikaFontSize = new System.Windows.Forms.Label();
			this.txtTikaFontSize = new System.Windows.Forms.TextBox();
			this.lblTikaForeColor = new System.Windows.Forms.Label();
			this.picTikaForeColor = new System.Windows.Forms.PictureBox();
			this.grpRijDisp = new System.Windows.Forms.GroupBox();
			this.rdoRijDispOn = new System.Windows.Forms.RadioButton();
			this.rdoRijDispOff = new System.Windows.Forms.RadioButton();
			this.grpJkoText = new System.Windows.Forms.GroupBox();
			this.cboJkoFont = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtJkoFontSize = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.picJkoForeColor = new System.Windows.Forms.PictureBox();
			this.grpSzkDisp = new System.Windows.Forms.GroupBox();
			this.rdoSzkDispOn = new System.Windows.Forms.RadioButton();
			this.rdoSzkDispOff = new System.Windows.Forms.RadioButton();
			this.grpSzkText = new System.Windows.Forms.GroupBox();
			this.grpSzkTextDisp = new System.Windows.Forms.GroupBox();
			this.rdoSzkNum = new System.Windows.Forms.RadioButton();
			this.rdoSzkNumPrice = new System.Windows.Forms.RadioButton();
			this.rdoSzkPrice = new System.Windows.Forms.RadioButton();
			this.grpSzkImage = new System.Windows.Forms.GroupBox();
			this.lblSzkImage = new System.Windows.Forms.Label();
			this.chkSzkImage = new System.Windows.Forms.CheckBox();
			this.grpSzkFont = new System.Windows.Forms.GroupBox();
			this.cboSzkFont = new System.Windows.Forms.ComboBox();
			this.lblSzkFontSize = new System.Windows.Forms.Label();
			this.txtSzkFontSize = new System.Windows.Forms.TextBox();
			this.lblSzkForeColor = new System.Windows.Forms.Label();
			this.picSzkForeColor = new System.Windows.Forms.PictureBox();
			this.grpBaiDisp = new System.Windows.Forms.GroupBox();
			this.rdoBaiDispOn = new System.Windows.Forms.RadioButton();
			this.rdoBaiDispOff = new System.Windows.Forms.RadioButton();
			this.grpEtcDisp = new System.Windows.Forms.GroupBox();
			this.pnlEtcRsn = new System.Windows.Forms.Panel();
			this.lblEtcRsn = new System.Windows.Forms.Label();
			this.rdoEtcRsn1 = new System.Windows.Forms.RadioButton();
			this.imgRsn1 = new System.Windows.Forms.PictureBox();
			this.rdoEtcRsn2 = new System.Windows.Forms.RadioButton();
			this.imgRsn2 = new System.Windows.Forms.PictureBox();
			this.rdoEtcRsn3 = new System.Windows.Forms.RadioButton();
			this.imgRsn3 = new System.Windows.Forms.PictureBox();
			this.pnlEtcRsnOther = new System.Windows.Forms.Panel();
			this.lblEtcRsnOther = new System.Windows.Forms.Label();
			this.rdoEtcRsnOther1 = new System.Windows.Forms.RadioButton();
			this.imgRsnOther1 = new System.Windows.Forms.PictureBox();
			this.rdoEtcRsnOther2 = new System.Windows.Forms.RadioButton();
			this.imgRsnOther2 = new System.Windows.Forms.PictureBox();
			this.rdoEtcRsnOther3 = new System.Windows.Forms.RadioButton();
			this.imgRsnOther3 = new System.Windows.Forms.PictureBox();
			this.pnlEtcHjn = new System.Windows.Forms.Panel();
			this.lblEtcHjn = new System.Windows.Forms.Label();
			this.rdoEtcHjn1 = new System.Windows.Forms.RadioButton();
			this.imgHjn1 = new System.Windows.Forms.Label();
			this.rdoEtcHjn2 = new System.Windows.Forms.RadioButton();
			this.imgHjn2 = new System.Windows.Forms.Label();
			this.rdoEtcHjn3 = new System.Windows.Forms.RadioButton();
			this.imgHjn3 = new System.Windows.Forms.Label();
			this.pnlEtcKjn = new System.Windows.Forms.Panel();
			this.lblEtcKjn = new System.Windows.Forms.Label();
			this.rdoEtcKjn1 = new System.Windows.Forms.RadioButton();
			this.imgKjn1 = new System.Windows.Forms.Label();
			this.rdoEtcKjn2 = new System.Windows.Forms.RadioButton();
			this.imgKjn2 = new System.Windows.Forms.Label();
			this.rdoEtcKjn3 = new System.Windows.Forms.RadioButton();
			this.imgKjn3 = new System.Windows.Forms.Label();
			this.pnlEtcSzk = new System.Windows.Forms.Panel();
			this.lblEtcSzk = new System.Windows.Forms.Label();
			this.rdoEtcSzk1 = new System.Windows.Forms.RadioButton();
			this.imgSzk1 = new System.Windows.Forms.PictureBox();
			this.rdoEtcSzk2 = new System.Windows.Forms.RadioButton();
			this.imgSzk2 = new System.Windows.Forms.PictureBox();
			this.rdoEtcSzk3 = new System.Windows.Forms.RadioButton();
			this.imgSzk3 = new System.Windows.Forms.PictureBox();
			this.pnlEtcHouse = new System.Windows.Forms.Panel();
			this.lblEtcHouse = new System.Windows.Forms.Label();
			this.rdoEtcBuildingOn = new System.Windows.Forms.RadioButton();
			this.rdoEtcBuildingOff = new System.Windows.Forms.RadioButton();
			this.pnlEtcName = new System.Windows.Forms.Panel();
			this.lblEtcName = new System.Windows.Forms.Label();
			this.rdoEtcTimeiOn = new System.Windows.Forms.RadioButton();
			this.rdoEtcTimeiOff = new System.Windows.Forms.RadioButton();
			this.chkDispJitenResult = new System.Windows.Forms.CheckBox();
			this.chkMapScale = new System.Windows.Forms.CheckBox();
			this.pnlDays = new System.Windows.Forms.Panel();
			this.grdInvDay = new System.Windows.Forms.DataGrid();
			this.grdChikaPubDay = new System.Windows.Forms.DataGrid();
			this.grdChikaInvDay = new System.Windows.Forms.DataGrid();
			this.grdSozokDay = new System.Windows.Forms.DataGrid();
			this.panelDays1 = new Rsn.CPanelDays();
			this.uDays1 = new Rsn.CUDays();
			this.grpHyokaJiten = new System.Windows.Forms.GroupBox();
			this.lblJiten1 = new System.Windows.Forms.Label();
			this.txtJiten = new System.Windows.Forms.TextBox();
			this.lblJiten2 = new System.Windows.Forms.Label();
			this.txtJiten2 = new System.Windows.Forms.TextBox();
			this.lblJiten3 = new System.Windows.Forms.Label();
			this.txtJiten3 = new System.Windows.Forms.TextBox();
			this.grpPasswork = new System.Windows.Forms.GroupBox();
			this.lblPassword1 = new System.Windows.Forms.Label();
			this.txtPassword1 = new System.Windows.Forms.TextBox();
			this.lblPassword2 = new System.Windows.Forms.Label();
			this.txtPassword2 = new System.Windows.Forms.TextBox();
			this.grpBackMap = new System.Windows.Forms.GroupBox();
			this.lstBackMap = new System.Windows.Forms.ListBox();
			this.btnBackMapAdd = new System.Windows.Forms.Button();
			this.btnBackMapDel = new System.Windows.Forms.Button();
			this.pnlBackMap = new System.Windows.Forms.Panel();
			this.lblBackMapFont = new System.Windows.Forms.Label();
			this.cboBackMapFont = new System.Windows.Forms.ComboBox();
			this.lblBackMapMark = new System.Windows.Forms.Label();
			this.cboBackMapMark = new System.Windows.Forms.ComboBox();
			this.lblBackMapStyle = new System.Windows.Forms.Label();
			this.cboBackMapStyle = new System.Windows.Forms.ComboBox();
			this.lblBackMapColor = new System.Windows.Forms.Label();
			this.picBackMapColor = new System.Windows.Forms.PictureBox();
			this.lblBackMapSize = new System.Windows.Forms.Label();
			this.txtBackMapSize = new System.Windows.Forms.TextBox();
			this.cdlColor = new System.Windows.Forms.ColorDialog();
			this.tabMain.SuspendLayout();
			this.tpgCity.SuspendLayout();
			this.tpgDisp.SuspendLayout();
			this.tpgEtc.SuspendLayout();
			this.tpgPassword.SuspendLayout();
			this.tpgBackMap.SuspendLayout();
			this.grpDataMain.SuspendLayout();
			this.grpCityMain.SuspendLayout();
			this.grpCityEtc.SuspendLayout();
			this.tabDisp.SuspendLayout();
			this.tpgRsn.SuspendLayout();
			this.tpgHjn.SuspendLayout();
			this.tpgTika.SuspendLayout();
			this.tpgRij.SuspendLayout();
			this.tpgSzk.SuspendLayout();
			this.tpgBai.SuspendLayout();
			this.grpRsnDisp.SuspendLayout();
			this.grpRsnText.SuspendLayout();
			this.grpRsnTextDisp.SuspendLayout();
			this.grpRsnPrice.SuspendLayout();
			this.grpRsnTextKoumoku.SuspendLayout();
			this.grpRsnImage.SuspendLayout();
			this.grpRsnFont.SuspendLayout();
			this.grpHjnDisp.SuspendLayout();
			this.grpHjnText.SuspendLayout();
			this.grpHjnTextDisp.SuspendLayout();
			this.grpHjnPrice.SuspendLayout();
			this.grpHjnTextKoumoku.SuspendLayout();
			this.grpHjnImage.SuspendLayout();
			this.grpHjnFont.SuspendLayout();
			this.grpTikaDisp.SuspendLayout();
			this.grpTikaText.SuspendLayout();
			this.grpTikaTextDisp.SuspendLayout();
			this.grpTikaPrice.SuspendLayout();
			this.grpTikaTextKoumoku.SuspendLayout();
			this.grpTikaImage.SuspendLayout();
			this.grpTikaFont.SuspendLayout();
			this.grpRijDisp.SuspendLayout();
			this.grpJkoText.SuspendLayout();
			this.grpSzkDisp.SuspendLayout();
			this.grpSzkText.SuspendLayout();
			this.grpSzkTextDisp.SuspendLayout();
			this.grpSzkImage.SuspendLayout();
			this.grpSzkFont.SuspendLayout();
			this.grpBaiDisp.SuspendLayout();
			this.grpEtcDisp.SuspendLayout();
			this.pnlEtcRsn.SuspendLayout();
			this.pnlEtcRsnOther.SuspendLayout();
			this.pnlEtcHjn.SuspendLayout();
			this.pnlEtcKjn.SuspendLayout();
			this.pnlEtcSzk.SuspendLayout();
			this.pnlEtcHouse.SuspendLayout();
			this.pnlEtcName.SuspendLayout();
			this.pnlDays.SuspendLayout();
			this.grpHyokaJiten.SuspendLayout();
			this.grpPasswork.SuspendLayout();
			this.grpBackMap.SuspendLayout();
			this.pnlBackMap.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabMain
			// 
			this.tabMain.Controls.Add(this.tpgCity);
			this.tabMain.Controls.Add(this.tpgDisp);
			this.tabMain.Controls.Add(this.tpgEtc);
			this.tabMain.Controls.Add(this.tpgPassword);
			this.tabMain.Controls.Add(this.tpgBackMap);
			this.tabMain.Location = new System.Drawing.Point(8, 8);
			this.tabMain.Name = "tabMain";
			this.tabMain.Size = new System.Drawing.Size(600, 500);
			// 
			// btnInit
			// 
			this.btnInit.Location = new System.Drawing.Point(8, 516);
			this.btnInit.Name = "btnInit";
			this.btnInit.Size = new System.Drawing.Size(80, 28);
			this.btnInit.Text = "初期化";
			this.btnInit.Click += new System.EventHandler(this.btnInit_Click);
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(100, 522);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(200, 20);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(432, 516);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 28);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(520, 516);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 28);
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// tpgCity
			// 
			this.tpgCity.Controls.Add(this.grpDataMain);
			this.tpgCity.Controls.Add(this.grpCityMain);
			this.tpgCity.Controls.Add(this.grpCityEtc);
			this.tpgCity.Location = new System.Drawing.Point(4, 22);
			this.tpgCity.Name = "tpgCity";
			this.tpgCity.Size = new System.Drawing.Size(592, 474);
			this.tpgCity.Text = "市区町村";
			// 
			// tpgDisp
			// 
			this.tpgDisp.Controls.Add(this.tabDisp);
			this.tpgDisp.Location = new System.Drawing.Point(4, 22);
			this.tpgDisp.Name = "tpgDisp";
			this.tpgDisp.Size = new System.Drawing.Size(592, 474);
			this.tpgDisp.Text = "表示";
			// 
			// tpgEtc
			// 
			this.tpgEtc.Controls.Add(this.grpEtcDisp);
			this.tpgEtc.Controls.Add(this.chkDispJitenResult);
			this.tpgEtc.Controls.Add(this.chkMapScale);
			this.tpgEtc.Controls.Add(this.pnlDays);
			this.tpgEtc.Controls.Add(this.panelDays1);
			this.tpgEtc.Controls.Add(this.uDays1);
			this.tpgEtc.Controls.Add(this.grpHyokaJiten);
			this.tpgEtc.Location = new System.Drawing.Point(4, 22);
			this.tpgEtc.Name = "tpgEtc";
			this.tpgEtc.Size = new System.Drawing.Size(592, 474);
			this.tpgEtc.Text = "その他";
			// 
			// tpgPassword
			// 
			this.tpgPassword.Controls.Add(this.grpPasswork);
			this.tpgPassword.Location = new System.Drawing.Point(4, 22);
			this.tpgPassword.Name = "tpgPassword";
			this.tpgPassword.Size = new System.Drawing.Size(592, 474);
			this.tpgPassword.Text = "パスワード";
			// 
			// tpgBackMap
			// 
			this.tpgBackMap.Controls.Add(this.grpBackMap);
			this.tpgBackMap.Location = new System.Drawing.Point(4, 22);
			this.tpgBackMap.Name = "tpgBackMap";
			this.tpgBackMap.Size = new System.Drawing.Size(592, 474);
			this.tpgBackMap.Text = "背景地図";
			// 
			// grpDataMain
			// 
			this.grpDataMain.Controls.Add(this.cboDataMain);
			this.grpDataMain.Location = new System.Drawing.Point(8, 8);
			this.grpDataMain.Name = "grpDataMain";
			this.grpDataMain.Size = new System.Drawing.Size(576, 52);
			this.grpDataMain.Text = "データグループ";
			// 
			// cboDataMain
			// 
			this.cboDataMain.Location = new System.Drawing.Point(12, 20);
			this.cboDataMain.Name = "cboDataMain";
			this.cboDataMain.Size = new System.Drawing.Size(300, 20);
			this.cboDataMain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// grpCityMain
			// 
			this.grpCityMain.Controls.Add(this.cboCityMainPref);
			this.grpCityMain.Controls.Add(this.cboCityMain);
			this.grpCityMain.Location = new System.Drawing.Point(8, 64);
			this.grpCityMain.Name = "grpCityMain";
			this.grpCityMain.Size = new System.Drawing.Size(576, 52);
			this.grpCityMain.Text = "シミュレーション対象の市区町村";
			// 
			// cboCityMainPref
			// 
			this.cboCityMainPref.Location = new System.Drawing.Point(12, 20);
			this.cboCityMainPref.Name = "cboCityMainPref";
			this.cboCityMainPref.Size = new System.Drawing.Size(160, 20);
			this.cboCityMainPref.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCityMainPref.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboCityMainPref_KeyPress);
			// 
			// cboCityMain
			// 
			this.cboCityMain.Location = new System.Drawing.Point(180, 20);
			this.cboCityMain.Name = "cboCityMain";
			this.cboCityMain.Size = new System.Drawing.Size(200, 20);
			this.cboCityMain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// grpCityEtc
			// 
			this.grpCityEtc.Controls.Add(this.lblCityEtcOff);
			this.grpCityEtc.Controls.Add(this.cboCityEtcOff);
			this.grpCityEtc.Controls.Add(this.lstCityEtcOff);
			this.grpCityEtc.Controls.Add(this.btnCityEtcOffAll);
			this.grpCityEtc.Controls.Add(this.btnCityEtcOffClear);
			this.grpCityEtc.Controls.Add(this.btnCityEtcOff);
			this.grpCityEtc.Controls.Add(this.btnCityEtcOn);
			this.grpCityEtc.Controls.Add(this.lblCityEtcOn);
			this.grpCityEtc.Controls.Add(this.lstCityEtcOn);
			this.grpCityEtc.Controls.Add(this.btnCityEtcOnAll);
			this.grpCityEtc.Controls.Add(this.btnCityEtcOnClear);
			this.grpCityEtc.Location = new System.Drawing.Point(8, 120);
			this.grpCityEtc.Name = "grpCityEtc";
			this.grpCityEtc.Size = new System.Drawing.Size(576, 340);
			this.grpCityEtc.Text = "表示する市区町村";
			// 
			// lblCityEtcOff
			// 
			this.lblCityEtcOff.Location = new System.Drawing.Point(324, 18);
			this.lblCityEtcOff.Name = "lblCityEtcOff";
			this.lblCityEtcOff.Size = new System.Drawing.Size(240, 20);
			this.lblCityEtcOff.Text = "表示しない市区町村";
			// 
			// cboCityEtcOff
			// 
			this.cboCityEtcOff.Location = new System.Drawing.Point(324, 40);
			this.cboCityEtcOff.Name = "cboCityEtcOff";
			this.cboCityEtcOff.Size = new System.Drawing.Size(240, 20);
			this.cboCityEtcOff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// lstCityEtcOff
			// 
			this.lstCityEtcOff.Location = new System.Drawing.Point(324, 64);
			this.lstCityEtcOff.Name = "lstCityEtcOff";
			this.lstCityEtcOff.Size = new System.Drawing.Size(240, 232);
			this.lstCityEtcOff.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstCityEtcOff.ItemHeight = 12;
			// 
			// btnCityEtcOffAll
			// 
			this.btnCityEtcOffAll.Location = new System.Drawing.Point(324, 300);
			this.btnCityEtcOffAll.Name = "btnCityEtcOffAll";
			this.btnCityEtcOffAll.Size = new System.Drawing.Size(60, 28);
			this.btnCityEtcOffAll.Text = "全て";
			this.btnCityEtcOffAll.Click += new System.EventHandler(this.btnCityEtcOffAll_Click);
			// 
			// btnCityEtcOffClear
			// 
			this.btnCityEtcOffClear.Location = new System.Drawing.Point(388, 300);
			this.btnCityEtcOffClear.Name = "btnCityEtcOffClear";
			this.btnCityEtcOffClear.Size = new System.Drawing.Size(60, 28);
			this.btnCityEtcOffClear.Text = "解除";
			this.btnCityEtcOffClear.Click += new System.EventHandler(this.btnCityEtcOffClear_Click);
			// 
			// btnCityEtcOff
			// 
			this.btnCityEtcOff.Location = new System.Drawing.Point(258, 100);
			this.btnCityEtcOff.Name = "btnCityEtcOff";
			this.btnCityEtcOff.Size = new System.Drawing.Size(60, 72);
			this.btnCityEtcOff.Text = "≪";
			this.btnCityEtcOff.Click += new System.EventHandler(this.btnCityEtcOff_Click);
			// 
			// btnCityEtcOn
			// 
			this.btnCityEtcOn.Location = new System.Drawing.Point(258, 184);
			this.btnCityEtcOn.Name = "btnCityEtcOn";
			this.btnCityEtcOn.Size = new System.Drawing.Size(60, 72);
			this.btnCityEtcOn.Text = "≫";
			this.btnCityEtcOn.Click += new System.EventHandler(this.btnCityEtcOn_Click);
			// 
			// lblCityEtcOn
			// 
			this.lblCityEtcOn.Location = new System.Drawing.Point(12, 18);
			this.lblCityEtcOn.Name = "lblCityEtcOn";
			this.lblCityEtcOn.Size = new System.Drawing.Size(240, 20);
			this.lblCityEtcOn.Text = "表示する市区町村";
			// 
			// lstCityEtcOn
			// 
			this.lstCityEtcOn.Location = new System.Drawing.Point(12, 64);
			this.lstCityEtcOn.Name = "lstCityEtcOn";
			this.lstCityEtcOn.Size = new System.Drawing.Size(240, 232);
			this.lstCityEtcOn.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstCityEtcOn.ItemHeight = 12;
			this.lstCityEtcOn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lstCityEtcOn_KeyPress);
			// 
			// btnCityEtcOnAll
			// 
			this.btnCityEtcOnAll.Location = new System.Drawing.Point(12, 300);
			this.btnCityEtcOnAll.Name = "btnCityEtcOnAll";
			this.btnCityEtcOnAll.Size = new System.Drawing.Size(60, 28);
			this.btnCityEtcOnAll.Text = "全て";
			this.btnCityEtcOnAll.Click += new System.EventHandler(this.btnCityEtcOnAll_Click);
			// 
			// btnCityEtcOnClear
			// 
			this.btnCityEtcOnClear.Location = new System.Drawing.Point(76, 300);
			this.btnCityEtcOnClear.Name = "btnCityEtcOnClear";
			this.btnCityEtcOnClear.Size = new System.Drawing.Size(60, 28);
			this.btnCityEtcOnClear.Text = "解除";
			this.btnCityEtcOnClear.Click += new System.EventHandler(this.btnCityEtcOnClear_Click);
			// 
			// tabDisp
			// 
			this.tabDisp.Controls.Add(this.tpgRsn);
			this.tabDisp.Controls.Add(this.tpgHjn);
			this.tabDisp.Controls.Add(this.tpgTika);
			this.tabDisp.Controls.Add(this.tpgRij);
			this.tabDisp.Controls.Add(this.tpgSzk);
			this.tabDisp.Controls.Add(this.tpgBai);
			this.tabDisp.Location = new System.Drawing.Point(4, 4);
			this.tabDisp.Name = "tabDisp";
			this.tabDisp.Size = new System.Drawing.Size(580, 460);
			// 
			// tpgRsn
			// 
			this.tpgRsn.Controls.Add(this.grpRsnDisp);
			this.tpgRsn.Controls.Add(this.grpRsnText);
			this.tpgRsn.Location = new System.Drawing.Point(4, 22);
			this.tpgRsn.Name = "tpgRsn";
			this.tpgRsn.Size = new System.Drawing.Size(572, 434);
			this.tpgRsn.Text = "路線価";
			// 
			// tpgHjn
			// 
			this.tpgHjn.Controls.Add(this.grpHjnDisp);
			this.tpgHjn.Controls.Add(this.grpHjnText);
			this.tpgHjn.Location = new System.Drawing.Point(4, 22);
			this.tpgHjn.Name = "tpgHjn";
			this.tpgHjn.Size = new System.Drawing.Size(572, 434);
			this.tpgHjn.Text = "標準宅地";
			// 
			// tpgTika
			// 
			this.tpgTika.Controls.Add(this.grpTikaDisp);
			this.tpgTika.Controls.Add(this.grpTikaText);
			this.tpgTika.Location = new System.Drawing.Point(4, 22);
			this.tpgTika.Name = "tpgTika";
			this.tpgTika.Size = new System.Drawing.Size(572, 434);
			this.tpgTika.Text = "地価公示・調査";
			// 
			// tpgRij
			// 
			this.tpgRij.Controls.Add(this.grpRijDisp);
			this.tpgRij.Controls.Add(this.grpJkoText);
			this.tpgRij.Location = new System.Drawing.Point(4, 22);
			this.tpgRij.Name = "tpgRij";
			this.tpgRij.Size = new System.Drawing.Size(572, 434);
			this.tpgRij.Text = "状況類似";
			// 
			// tpgSzk
			// 
			this.tpgSzk.Controls.Add(this.grpSzkDisp);
			this.tpgSzk.Controls.Add(this.grpSzkText);
			this.tpgSzk.Controls.Add(this.grpSzkFont);
			this.tpgSzk.Location = new System.Drawing.Point(4, 22);
			this.tpgSzk.Name = "tpgSzk";
			this.tpgSzk.Size = new System.Drawing.Size(572, 434);
			this.tpgSzk.Text = "相続税";
			// 
			// tpgBai
			// 
			this.tpgBai.Controls.Add(this.grpBaiDisp);
			this.tpgBai.Location = new System.Drawing.Point(4, 22);
			this.tpgBai.Name = "tpgBai";
			this.tpgBai.Size = new System.Drawing.Size(572, 434);
			this.tpgBai.Text = "倍率";
			// 
			// grpRsnDisp
			// 
			this.grpRsnDisp.Controls.Add(this.rdoRsnDispOn);
			this.grpRsnDisp.Controls.Add(this.rdoRsnDispOff);
			this.grpRsnDisp.Location = new System.Drawing.Point(8, 8);
			this.grpRsnDisp.Name = "grpRsnDisp";
			this.grpRsnDisp.Size = new System.Drawing.Size(552, 48);
			this.grpRsnDisp.Text = "表示";
			// 
			// rdoRsnDispOn
			// 
			this.rdoRsnDispOn.Location = new System.Drawing.Point(12, 18);
			this.rdoRsnDispOn.Name = "rdoRsnDispOn";
			this.rdoRsnDispOn.Size = new System.Drawing.Size(100, 24);
			this.rdoRsnDispOn.Text = "表示する";
			this.rdoRsnDispOn.CheckedChanged += new System.EventHandler(this.rdoDisp_CheckedChanged);
			// 
			// rdoRsnDispOff
			// 
			this.rdoRsnDispOff.Location = new System.Drawing.Point(120, 18);
			this.rdoRsnDispOff.Name = "rdoRsnDispOff";
			this.rdoRsnDispOff.Size = new System.Drawing.Size(100, 24);
			this.rdoRsnDispOff.Text = "表示しない";
			this.rdoRsnDispOff.CheckedChanged += new System.EventHandler(this.rdoDisp_CheckedChanged);
			// 
			// grpRsnText
			// 
			this.grpRsnText.Controls.Add(this.grpRsnTextDisp);
			this.grpRsnText.Controls.Add(this.grpRsnPrice);
			this.grpRsnText.Controls.Add(this.grpRsnTextKoumoku);
			this.grpRsnText.Controls.Add(this.grpRsnImage);
			this.grpRsnText.Controls.Add(this.grpRsnFont);
			this.grpRsnText.Location = new System.Drawing.Point(8, 60);
			this.grpRsnText.Name = "grpRsnText";
			this.grpRsnText.Size = new System.Drawing.Size(552, 368);
			this.grpRsnText.Text = "表示内容";
			// 
			// grpRsnTextDisp
			// 
			this.grpRsnTextDisp.Controls.Add(this.rdoRsnNum);
			this.grpRsnTextDisp.Controls.Add(this.rdoRsnNumPrice);
			this.grpRsnTextDisp.Controls.Add(this.rdoRsnPrice);
			this.grpRsnTextDisp.Controls.Add(this.rdoRsnKoumoku);
			this.grpRsnTextDisp.Location = new System.Drawing.Point(8, 16);
			this.grpRsnTextDisp.Name = "grpRsnTextDisp";
			this.grpRsnTextDisp.Size = new System.Drawing.Size(260, 128);
			this.grpRsnTextDisp.Text = "表示項目";
			// 
			// rdoRsnNum
			// 
			this.rdoRsnNum.Location = new System.Drawing.Point(12, 18);
			this.rdoRsnNum.Name = "rdoRsnNum";
			this.rdoRsnNum.Size = new System.Drawing.Size(200, 24);
			this.rdoRsnNum.Text = "番号";
			this.rdoRsnNum.CheckedChanged += new System.EventHandler(this.rdoRsn_CheckedChanged);
			// 
			// rdoRsnNumPrice
			// 
			this.rdoRsnNumPrice.Location = new System.Drawing.Point(12, 44);
			this.rdoRsnNumPrice.Name = "rdoRsnNumPrice";
			this.rdoRsnNumPrice.Size = new System.Drawing.Size(200, 24);
			this.rdoRsnNumPrice.Text = "番号と価格";
			this.rdoRsnNumPrice.CheckedChanged += new System.EventHandler(this.rdoRsn_CheckedChanged);
			// 
			// rdoRsnPrice
			// 
			this.rdoRsnPrice.Location = new System.Drawing.Point(12, 70);
			this.rdoRsnPrice.Name = "rdoRsnPrice";
			this.rdoRsnPrice.Size = new System.Drawing.Size(200, 24);
			this.rdoRsnPrice.Text = "価格";
			this.rdoRsnPrice.CheckedChanged += new System.EventHandler(this.rdoRsn_CheckedChanged);
			// 
			// rdoRsnKoumoku
			// 
			this.rdoRsnKoumoku.Location = new System.Drawing.Point(12, 96);
			this.rdoRsnKoumoku.Name = "rdoRsnKoumoku";
			this.rdoRsnKoumoku.Size = new System.Drawing.Size(200, 24);
			this.rdoRsnKoumoku.Text = "項目";
			this.rdoRsnKoumoku.CheckedChanged += new System.EventHandler(this.rdoRsn_CheckedChanged);
			// 
			// grpRsnPrice
			// 
			this.grpRsnPrice.Controls.Add(this.lblRsnPrice);
			this.grpRsnPrice.Controls.Add(this.cboRsnPrice);
			this.grpRsnPrice.Controls.Add(this.chkRsnPrice);
			this.grpRsnPrice.Location = new System.Drawing.Point(276, 16);
			this.grpRsnPrice.Name = "grpRsnPrice";
			this.grpRsnPrice.Size = new System.Drawing.Size(268, 72);
			this.grpRsnPrice.Text = "価格の単位";
			// 
			// lblRsnPrice
			// 
			this.lblRsnPrice.Location = new System.Drawing.Point(12, 20);
			this.lblRsnPrice.Name = "lblRsnPrice";
			this.lblRsnPrice.Size = new System.Drawing.Size(40, 20);
			this.lblRsnPrice.Text = "単位";
			// 
			// cboRsnPrice
			// 
			this.cboRsnPrice.Location = new System.Drawing.Point(56, 18);
			this.cboRsnPrice.Name = "cboRsnPrice";
			this.cboRsnPrice.Size = new System.Drawing.Size(120, 20);
			this.cboRsnPrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRsnPrice.SelectedIndexChanged += new System.EventHandler(this.SetRsnSample);
			// 
			// chkRsnPrice
			// 
			this.chkRsnPrice.Location = new System.Drawing.Point(12, 44);
			this.chkRsnPrice.Name = "chkRsnPrice";
			this.chkRsnPrice.Size = new System.Drawing.Size(200, 24);
			this.chkRsnPrice.Text = "単位を表示する";
			this.chkRsnPrice.CheckedChanged += new System.EventHandler(this.SetRsnSample);
			// 
			// grpRsnTextKoumoku
			// 
			this.grpRsnTextKoumoku.Controls.Add(this.lstRsnKoumoku);
			this.grpRsnTextKoumoku.Controls.Add(this.btnRsnKoumoku);
			this.grpRsnTextKoumoku.Location = new System.Drawing.Point(8, 148);
			this.grpRsnTextKoumoku.Name = "grpRsnTextKoumoku";
			this.grpRsnTextKoumoku.Size = new System.Drawing.Size(260, 132);
			this.grpRsnTextKoumoku.Text = "項目";
			// 
			// lstRsnKoumoku
			// 
			this.lstRsnKoumoku.Location = new System.Drawing.Point(12, 18);
			this.lstRsnKoumoku.Name = "lstRsnKoumoku";
			this.lstRsnKoumoku.Size = new System.Drawing.Size(160, 100);
			this.lstRsnKoumoku.ItemHeight = 12;
			// 
			// btnRsnKoumoku
			// 
			this.btnRsnKoumoku.Location = new System.Drawing.Point(180, 18);
			this.btnRsnKoumoku.Name = "btnRsnKoumoku";
			this.btnRsnKoumoku.Size = new System.Drawing.Size(70, 28);
			this.btnRsnKoumoku.Text = "設定...";
			this.btnRsnKoumoku.Click += new System.EventHandler(this.btnKoumoku_Click);
			// 
			// grpRsnImage
			// 
			this.grpRsnImage.Controls.Add(this.lblRsnImage);
			this.grpRsnImage.Controls.Add(this.chkRsnImage);
			this.grpRsnImage.Location = new System.Drawing.Point(276, 92);
			this.grpRsnImage.Name = "grpRsnImage";
			this.grpRsnImage.Size = new System.Drawing.Size(268, 188);
			this.grpRsnImage.Text = "表示例";
			// 
			// lblRsnImage
			// 
			this.lblRsnImage.Location = new System.Drawing.Point(12, 18);
			this.lblRsnImage.Name = "lblRsnImage";
			this.lblRsnImage.Size = new System.Drawing.Size(244, 132);
			this.lblRsnImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblRsnImage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// chkRsnImage
			// 
			this.chkRsnImage.Location = new System.Drawing.Point(12, 156);
			this.chkRsnImage.Name = "chkRsnImage";
			this.chkRsnImage.Size = new System.Drawing.Size(200, 24);
			this.chkRsnImage.Text = "２段で表示する";
			this.chkRsnImage.CheckedChanged += new System.EventHandler(this.chkRsnImage_CheckedChanged);
			// 
			// grpRsnFont
			// 
			this.grpRsnFont.Controls.Add(this.cboRsnFont);
			this.grpRsnFont.Controls.Add(this.lblRsnFontSize);
			this.grpRsnFont.Controls.Add(this.txtRsnFontSize);
			this.grpRsnFont.Controls.Add(this.lblRsnForeColor);
			this.grpRsnFont.Controls.Add(this.picRsnForeColor);
			this.grpRsnFont.Location = new System.Drawing.Point(8, 288);
			this.grpRsnFont.Name = "grpRsnFont";
			this.grpRsnFont.Size = new System.Drawing.Size(536, 52);
			this.grpRsnFont.Text = "文字";
			// 
			// cboRsnFont
			// 
			this.cboRsnFont.Location = new System.Drawing.Point(12, 20);
			this.cboRsnFont.Name = "cboRsnFont";
			this.cboRsnFont.Size = new System.Drawing.Size(180, 20);
			this.cboRsnFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRsnFont.SelectedIndexChanged += new System.EventHandler(this.SetRsnSample);
			// 
			// lblRsnFontSize
			// 
			this.lblRsnFontSize.Location = new System.Drawing.Point(200, 22);
			this.lblRsnFontSize.Name = "lblRsnFontSize";
			this.lblRsnFontSize.Size = new System.Drawing.Size(60, 20);
			this.lblRsnFontSize.Text = "サイズ";
			// 
			// txtRsnFontSize
			// 
			this.txtRsnFontSize.Location = new System.Drawing.Point(264, 20);
			this.txtRsnFontSize.Name = "txtRsnFontSize";
			this.txtRsnFontSize.Size = new System.Drawing.Size(48, 19);
			this.txtRsnFontSize.MaxLength = 3;
			this.txtRsnFontSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtRsnFontSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			this.txtRsnFontSize.Leave += new System.EventHandler(this.txtFontSize_Leave);
			// 
			// lblRsnForeColor
			// 
			this.lblRsnForeColor.Location = new System.Drawing.Point(324, 22);
			this.lblRsnForeColor.Name = "lblRsnForeColor";
			this.lblRsnForeColor.Size = new System.Drawing.Size(40, 20);
			this.lblRsnForeColor.Text = "色";
			// 
			// picRsnForeColor
			// 
			this.picRsnForeColor.Location = new System.Drawing.Point(368, 18);
			this.picRsnForeColor.Name = "picRsnForeColor";
			this.picRsnForeColor.Size = new System.Drawing.Size(40, 24);
			this.picRsnForeColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picRsnForeColor.Click += new System.EventHandler(this.picForeColor_Click);
			// 
			// grpHjnDisp
			// 
			this.grpHjnDisp.Controls.Add(this.rdoHjnDispOn);
			this.grpHjnDisp.Controls.Add(this.rdoHjnDispOff);
			this.grpHjnDisp.Location = new System.Drawing.Point(8, 8);
			this.grpHjnDisp.Name = "grpHjnDisp";
			this.grpHjnDisp.Size = new System.Drawing.Size(552, 48);
			this.grpHjnDisp.Text = "表示";
			// 
			// rdoHjnDispOn
			// 
			this.rdoHjnDispOn.Location = new System.Drawing.Point(12, 18);
			this.rdoHjnDispOn.Name = "rdoHjnDispOn";
			this.rdoHjnDispOn.Size = new System.Drawing.Size(100, 24);
			this.rdoHjnDispOn.Text = "表示する";
			this.rdoHjnDispOn.CheckedChanged += new System.EventHandler(this.rdoDisp_CheckedChanged);
			// 
			// rdoHjnDispOff
			// 
			this.rdoHjnDispOff.Location = new System.Drawing.Point(120, 18);
			this.rdoHjnDispOff.Name = "rdoHjnDispOff";
			this.rdoHjnDispOff.Size = new System.Drawing.Size(100, 24);
			this.rdoHjnDispOff.Text = "表示しない";
			this.rdoHjnDispOff.CheckedChanged += new System.EventHandler(this.rdoDisp_CheckedChanged);
			// 
			// grpHjnText
			// 
			this.grpHjnText.Controls.Add(this.grpHjnTextDisp);
			this.grpHjnText.Controls.Add(this.grpHjnPrice);
			this.grpHjnText.Controls.Add(this.grpHjnTextKoumoku);
			this.grpHjnText.Controls.Add(this.grpHjnImage);
			this.grpHjnText.Controls.Add(this.grpHjnFont);
			this.grpHjnText.Location = new System.Drawing.Point(8, 60);
			this.grpHjnText.Name = "grpHjnText";
			this.grpHjnText.Size = new System.Drawing.Size(552, 368);
			this.grpHjnText.Text = "表示内容";
			// 
			// grpHjnTextDisp
			// 
			this.grpHjnTextDisp.Controls.Add(this.rdoHjnNum);
			this.grpHjnTextDisp.Controls.Add(this.rdoHjnNumPrice);
			this.grpHjnTextDisp.Controls.Add(this.rdoHjnPrice);
			this.grpHjnTextDisp.Controls.Add(this.rdoHjnKoumoku);
			this.grpHjnTextDisp.Location = new System.Drawing.Point(8, 16);
			this.grpHjnTextDisp.Name = "grpHjnTextDisp";
			this.grpHjnTextDisp.Size = new System.Drawing.Size(260, 128);
			this.grpHjnTextDisp.Text = "表示項目";
			// 
			// rdoHjnNum
			// 
			this.rdoHjnNum.Location = new System.Drawing.Point(12, 18);
			this.rdoHjnNum.Name = "rdoHjnNum";
			this.rdoHjnNum.Size = new System.Drawing.Size(200, 24);
			this.rdoHjnNum.Text = "番号";
			this.rdoHjnNum.CheckedChanged += new System.EventHandler(this.rdoHjn_CheckedChanged);
			// 
			// rdoHjnNumPrice
			// 
			this.rdoHjnNumPrice.Location = new System.Drawing.Point(12, 44);
			this.rdoHjnNumPrice.Name = "rdoHjnNumPrice";
			this.rdoHjnNumPrice.Size = new System.Drawing.Size(200, 24);
			this.rdoHjnNumPrice.Text = "番号と価格";
			this.rdoHjnNumPrice.CheckedChanged += new System.EventHandler(this.rdoHjn_CheckedChanged);
			// 
			// rdoHjnPrice
			// 
			this.rdoHjnPrice.Location = new System.Drawing.Point(12, 70);
			this.rdoHjnPrice.Name = "rdoHjnPrice";
			this.rdoHjnPrice.Size = new System.Drawing.Size(200, 24);
			this.rdoHjnPrice.Text = "価格";
			this.rdoHjnPrice.CheckedChanged += new System.EventHandler(this.rdoHjn_CheckedChanged);
			// 
			// rdoHjnKoumoku
			// 
			this.rdoHjnKoumoku.Location = new System.Drawing.Point(12, 96);
			this.rdoHjnKoumoku.Name = "rdoHjnKoumoku";
			this.rdoHjnKoumoku.Size = new System.Drawing.Size(200, 24);
			this.rdoHjnKoumoku.Text = "項目";
			this.rdoHjnKoumoku.CheckedChanged += new System.EventHandler(this.rdoHjn_CheckedChanged);
			// 
			// grpHjnPrice
			// 
			this.grpHjnPrice.Controls.Add(this.lblHjnPrice);
			this.grpHjnPrice.Controls.Add(this.cboHjnPrice);
			this.grpHjnPrice.Controls.Add(this.chkHjnPrice);
			this.grpHjnPrice.Location = new System.Drawing.Point(276, 16);
			this.grpHjnPrice.Name = "grpHjnPrice";
			this.grpHjnPrice.Size = new System.Drawing.Size(268, 72);
			this.grpHjnPrice.Text = "価格の単位";
			// 
			// lblHjnPrice
			// 
			this.lblHjnPrice.Location = new System.Drawing.Point(12, 20);
			this.lblHjnPrice.Name = "lblHjnPrice";
			this.lblHjnPrice.Size = new System.Drawing.Size(40, 20);
			this.lblHjnPrice.Text = "単位";
			// 
			// cboHjnPrice
			// 
			this.cboHjnPrice.Location = new System.Drawing.Point(56, 18);
			this.cboHjnPrice.Name = "cboHjnPrice";
			this.cboHjnPrice.Size = new System.Drawing.Size(120, 20);
			this.cboHjnPrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboHjnPrice.SelectedIndexChanged += new System.EventHandler(this.SetHjnSample);
			// 
			// chkHjnPrice
			// 
			this.chkHjnPrice.Location = new System.Drawing.Point(12, 44);
			this.chkHjnPrice.Name = "chkHjnPrice";
			this.chkHjnPrice.Size = new System.Drawing.Size(200, 24);
			this.chkHjnPrice.Text = "単位を表示する";
			this.chkHjnPrice.CheckedChanged += new System.EventHandler(this.SetHjnSample);
			// 
			// grpHjnTextKoumoku
			// 
			this.grpHjnTextKoumoku.Controls.Add(this.lstHjnKoumoku);
			this.grpHjnTextKoumoku.Controls.Add(this.btnHjnKoumoku);
			this.grpHjnTextKoumoku.Location = new System.Drawing.Point(8, 148);
			this.grpHjnTextKoumoku.Name = "grpHjnTextKoumoku";
			this.grpHjnTextKoumoku.Size = new System.Drawing.Size(260, 132);
			this.grpHjnTextKoumoku.Text = "項目";
			// 
			// lstHjnKoumoku
			// 
			this.lstHjnKoumoku.Location = new System.Drawing.Point(12, 18);
			this.lstHjnKoumoku.Name = "lstHjnKoumoku";
			this.lstHjnKoumoku.Size = new System.Drawing.Size(160, 100);
			this.lstHjnKoumoku.ItemHeight = 12;
			// 
			// btnHjnKoumoku
			// 
			this.btnHjnKoumoku.Location = new System.Drawing.Point(180, 18);
			this.btnHjnKoumoku.Name = "btnHjnKoumoku";
			this.btnHjnKoumoku.Size = new System.Drawing.Size(70, 28);
			this.btnHjnKoumoku.Text = "設定...";
			this.btnHjnKoumoku.Click += new System.EventHandler(this.btnKoumoku_Click);
			// 
			// grpHjnImage
			// 
			this.grpHjnImage.Controls.Add(this.lblHjnImage);
			this.grpHjnImage.Controls.Add(this.chkHjnImage);
			this.grpHjnImage.Location = new System.Drawing.Point(276, 92);
			this.grpHjnImage.Name = "grpHjnImage";
			this.grpHjnImage.Size = new System.Drawing.Size(268, 188);
			this.grpHjnImage.Text = "表示例";
			// 
			// lblHjnImage
			// 
			this.lblHjnImage.Location = new System.Drawing.Point(12, 18);
			this.lblHjnImage.Name = "lblHjnImage";
			this.lblHjnImage.Size = new System.Drawing.Size(244, 132);
			this.lblHjnImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblHjnImage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// chkHjnImage
			// 
			this.chkHjnImage.Location = new System.Drawing.Point(12, 156);
			this.chkHjnImage.Name = "chkHjnImage";
			this.chkHjnImage.Size = new System.Drawing.Size(200, 24);
			this.chkHjnImage.Text = "２段で表示する";
			this.chkHjnImage.Click += new System.EventHandler(this.chkHjnImage_Click);
			// 
			// grpHjnFont
			// 
			this.grpHjnFont.Controls.Add(this.cboHjnFont);
			this.grpHjnFont.Controls.Add(this.lblHjnFontSize);
			this.grpHjnFont.Controls.Add(this.txtHjnFontSize);
			this.grpHjnFont.Controls.Add(this.lblHjnForeColor);
			this.grpHjnFont.Controls.Add(this.picHjnForeColor);
			this.grpHjnFont.Location = new System.Drawing.Point(8, 288);
			this.grpHjnFont.Name = "grpHjnFont";
			this.grpHjnFont.Size = new System.Drawing.Size(536, 52);
			this.grpHjnFont.Text = "文字";
			// 
			// cboHjnFont
			// 
			this.cboHjnFont.Location = new System.Drawing.Point(12, 20);
			this.cboHjnFont.Name = "cboHjnFont";
			this.cboHjnFont.Size = new System.Drawing.Size(180, 20);
			this.cboHjnFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboHjnFont.SelectedIndexChanged += new System.EventHandler(this.SetHjnSample);
			// 
			// lblHjnFontSize
			// 
			this.lblHjnFontSize.Location = new System.Drawing.Point(200, 22);
			this.lblHjnFontSize.Name = "lblHjnFontSize";
			this.lblHjnFontSize.Size = new System.Drawing.Size(60, 20);
			this.lblHjnFontSize.Text = "サイズ";
			// 
			// txtHjnFontSize
			// 
			this.txtHjnFontSize.Location = new System.Drawing.Point(264, 20);
			this.txtHjnFontSize.Name = "txtHjnFontSize";
			this.txtHjnFontSize.Size = new System.Drawing.Size(48, 19);
			this.txtHjnFontSize.MaxLength = 3;
			this.txtHjnFontSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtHjnFontSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			this.txtHjnFontSize.Leave += new System.EventHandler(this.txtFontSize_Leave);
			// 
			// lblHjnForeColor
			// 
			this.lblHjnForeColor.Location = new System.Drawing.Point(324, 22);
			this.lblHjnForeColor.Name = "lblHjnForeColor";
			this.lblHjnForeColor.Size = new System.Drawing.Size(40, 20);
			this.lblHjnForeColor.Text = "色";
			// 
			// picHjnForeColor
			// 
			this.picHjnForeColor.Location = new System.Drawing.Point(368, 18);
			this.picHjnForeColor.Name = "picHjnForeColor";
			this.picHjnForeColor.Size = new System.Drawing.Size(40, 24);
			this.picHjnForeColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picHjnForeColor.Click += new System.EventHandler(this.picForeColor_Click);
			// 
			// grpTikaDisp
			// 
			this.grpTikaDisp.Controls.Add(this.rdoTikaDispOn);
			this.grpTikaDisp.Controls.Add(this.rdoTikaDispOff);
			this.grpTikaDisp.Location = new System.Drawing.Point(8, 8);
			this.grpTikaDisp.Name = "grpTikaDisp";
			this.grpTikaDisp.Size = new System.Drawing.Size(552, 48);
			this.grpTikaDisp.Text = "表示";
			// 
			// rdoTikaDispOn
			// 
			this.rdoTikaDispOn.Location = new System.Drawing.Point(12, 18);
			this.rdoTikaDispOn.Name = "rdoTikaDispOn";
			this.rdoTikaDispOn.Size = new System.Drawing.Size(100, 24);
			this.rdoTikaDispOn.Text = "表示する";
			this.rdoTikaDispOn.CheckedChanged += new System.EventHandler(this.rdoDisp_CheckedChanged);
			// 
			// rdoTikaDispOff
			// 
			this.rdoTikaDispOff.Location = new System.Drawing.Point(120, 18);
			this.rdoTikaDispOff.Name = "rdoTikaDispOff";
			this.rdoTikaDispOff.Size = new System.Drawing.Size(100, 24);
			this.rdoTikaDispOff.Text = "表示しない";
			this.rdoTikaDispOff.CheckedChanged += new System.EventHandler(this.rdoDisp_CheckedChanged);
			// 
			// grpTikaText
			// 
			this.grpTikaText.Controls.Add(this.grpTikaTextDisp);
			this.grpTikaText.Controls.Add(this.grpTikaPrice);
			this.grpTikaText.Controls.Add(this.grpTikaTextKoumoku);
			this.grpTikaText.Controls.Add(this.grpTikaImage);
			this.grpTikaText.Controls.Add(this.grpTikaFont);
			this.grpTikaText.Location = new System.Drawing.Point(8, 60);
			this.grpTikaText.Name = "grpTikaText";
			this.grpTikaText.Size = new System.Drawing.Size(552, 368);
			this.grpTikaText.Text = "表示内容";
			// 
			// grpTikaTextDisp
			// 
			this.grpTikaTextDisp.Controls.Add(this.rdoTikaNum);
			this.grpTikaTextDisp.Controls.Add(this.rdoTikaNumPrice);
			this.grpTikaTextDisp.Controls.Add(this.rdoTikaPrice);
			this.grpTikaTextDisp.Controls.Add(this.rdoTikaKoumoku);
			this.grpTikaTextDisp.Location = new System.Drawing.Point(8, 16);
			this.grpTikaTextDisp.Name = "grpTikaTextDisp";
			this.grpTikaTextDisp.Size = new System.Drawing.Size(260, 128);
			this.grpTikaTextDisp.Text = "表示項目";
			// 
			// rdoTikaNum
			// 
			this.rdoTikaNum.Location = new System.Drawing.Point(12, 18);
			this.rdoTikaNum.Name = "rdoTikaNum";
			this.rdoTikaNum.Size = new System.Drawing.Size(200, 24);
			this.rdoTikaNum.Text = "番号";
			this.rdoTikaNum.CheckedChanged += new System.EventHandler(this.rdoTika_CheckedChanged);
			// 
			// rdoTikaNumPrice
			// 
			this.rdoTikaNumPrice.Location = new System.Drawing.Point(12, 44);
			this.rdoTikaNumPrice.Name = "rdoTikaNumPrice";
			this.rdoTikaNumPrice.Size = new System.Drawing.Size(200, 24);
			this.rdoTikaNumPrice.Text = "番号と価格";
			this.rdoTikaNumPrice.CheckedChanged += new System.EventHandler(this.rdoTika_CheckedChanged);
			// 
			// rdoTikaPrice
			// 
			this.rdoTikaPrice.Location = new System.Drawing.Point(12, 70);
			this.rdoTikaPrice.Name = "rdoTikaPrice";
			this.rdoTikaPrice.Size = new System.Drawing.Size(200, 24);
			this.rdoTikaPrice.Text = "価格";
			this.rdoTikaPrice.CheckedChanged += new System.EventHandler(this.rdoTika_CheckedChanged);
			// 
			// rdoTikaKoumoku
			// 
			this.rdoTikaKoumoku.Location = new System.Drawing.Point(12, 96);
			this.rdoTikaKoumoku.Name = "rdoTikaKoumoku";
			this.rdoTikaKoumoku.Size = new System.Drawing.Size(200, 24);
			this.rdoTikaKoumoku.Text = "項目";
			this.rdoTikaKoumoku.CheckedChanged += new System.EventHandler(this.rdoTika_CheckedChanged);
			// 
			// grpTikaPrice
			// 
			this.grpTikaPrice.Controls.Add(this.lblTikaPrice);
			this.grpTikaPrice.Controls.Add(this.cboTikaPrice);
			this.grpTikaPrice.Controls.Add(this.chkTikaPrice);
			this.grpTikaPrice.Location = new System.Drawing.Point(276, 16);
			this.grpTikaPrice.Name = "grpTikaPrice";
			this.grpTikaPrice.Size = new System.Drawing.Size(268, 72);
			this.grpTikaPrice.Text = "価格の単位";
			// 
			// lblTikaPrice
			// 
			this.lblTikaPrice.Location = new System.Drawing.Point(12, 20);
			this.lblTikaPrice.Name = "lblTikaPrice";
			this.lblTikaPrice.Size = new System.Drawing.Size(40, 20);
			this.lblTikaPrice.Text = "単位";
			// 
			// cboTikaPrice
			// 
			this.cboTikaPrice.Location = new System.Drawing.Point(56, 18);
			this.cboTikaPrice.Name = "cboTikaPrice";
			this.cboTikaPrice.Size = new System.Drawing.Size(120, 20);
			this.cboTikaPrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTikaPrice.SelectedIndexChanged += new System.EventHandler(this.SetTikaSample);
			// 
			// chkTikaPrice
			// 
			this.chkTikaPrice.Location = new System.Drawing.Point(12, 44);
			this.chkTikaPrice.Name = "chkTikaPrice";
			this.chkTikaPrice.Size = new System.Drawing.Size(200, 24);
			this.chkTikaPrice.Text = "単位を表示する";
			this.chkTikaPrice.CheckedChanged += new System.EventHandler(this.SetTikaSample);
			// 
			// grpTikaTextKoumoku
			// 
			this.grpTikaTextKoumoku.Controls.Add(this.lstTikaKoumoku);
			this.grpTikaTextKoumoku.Controls.Add(this.btnTikaKoumoku);
			this.grpTikaTextKoumoku.Location = new System.Drawing.Point(8, 148);
			this.grpTikaTextKoumoku.Name = "grpTikaTextKoumoku";
			this.grpTikaTextKoumoku.Size = new System.Drawing.Size(260, 132);
			this.grpTikaTextKoumoku.Text = "項目";
			// 
			// lstTikaKoumoku
			// 
			this.lstTikaKoumoku.Location = new System.Drawing.Point(12, 18);
			this.lstTikaKoumoku.Name = "lstTikaKoumoku";
			this.lstTikaKoumoku.Size = new System.Drawing.Size(160, 100);
			this.lstTikaKoumoku.ItemHeight = 12;
			// 
			// btnTikaKoumoku
			// 
			this.btnTikaKoumoku.Location = new System.Drawing.Point(180, 18);
			this.btnTikaKoumoku.Name = "btnTikaKoumoku";
			this.btnTikaKoumoku.Size = new System.Drawing.Size(70, 28);
			this.btnTikaKoumoku.Text = "設定...";
			this.btnTikaKoumoku.Click += new System.EventHandler(this.btnKoumoku_Click);
			// 
			// grpTikaImage
			// 
			this.grpTikaImage.Controls.Add(this.lblTikaImage);
			this.grpTikaImage.Controls.Add(this.chkTikaImage);
			this.grpTikaImage.Location = new System.Drawing.Point(276, 92);
			this.grpTikaImage.Name = "grpTikaImage";
			this.grpTikaImage.Size = new System.Drawing.Size(268, 188);
			this.grpTikaImage.Text = "表示例";
			// 
			// lblTikaImage
			// 
			this.lblTikaImage.Location = new System.Drawing.Point(12, 18);
			this.lblTikaImage.Name = "lblTikaImage";
			this.lblTikaImage.Size = new System.Drawing.Size(244, 132);
			this.lblTikaImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblTikaImage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// chkTikaImage
			// 
			this.chkTikaImage.Location = new System.Drawing.Point(12, 156);
			this.chkTikaImage.Name = "chkTikaImage";
			this.chkTikaImage.Size = new System.Drawing.Size(200, 24);
			this.chkTikaImage.Text = "２段で表示する";
			this.chkTikaImage.Click += new System.EventHandler(this.chkTikaImage_Click);
			// 
			// grpTikaFont
			// 
			this.grpTikaFont.Controls.Add(this.cboTikaFont);
			this.grpTikaFont.Controls.Add(this.lblTikaFontSize);
			this.grpTikaFont.Controls.Add(this.txtTikaFontSize);
			this.grpTikaFont.Controls.Add(this.lblTikaForeColor);
			this.grpTikaFont.Controls.Add(this.picTikaForeColor);
			this.grpTikaFont.Location = new System.Drawing.Point(8, 288);
			this.grpTikaFont.Name = "grpTikaFont";
			this.grpTikaFont.Size = new System.Drawing.Size(536, 52);
			this.grpTikaFont.Text = "文字";
			// 
			// cboTikaFont
			// 
			this.cboTikaFont.Location = new System.Drawing.Point(12, 20);
			this.cboTikaFont.Name = "cboTikaFont";
			this.cboTikaFont.Size = new System.Drawing.Size(180, 20);
			this.cboTikaFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTikaFont.SelectedIndexChanged += new System.EventHandler(this.SetTikaSample);
			// 
			// lblTikaFontSize
			// 
			this.lblTikaFontSize.Location = new System.Drawing.Point(200, 22);
			this.lblTikaFontSize.Name = "lblTikaFontSize";
			this.lblTikaFontSize.Size = new System.Drawing.Size(60, 20);
			this.lblTikaFontSize.Text = "サイズ";
			// 
			// txtTikaFontSize
			// 
			this.txtTikaFontSize.Location = new System.Drawing.Point(264, 20);
			this.txtTikaFontSize.Name = "txtTikaFontSize";
			this.txtTikaFontSize.Size = new System.Drawing.Size(48, 19);
			this.txtTikaFontSize.MaxLength = 3;
			this.txtTikaFontSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtTikaFontSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			this.txtTikaFontSize.Leave += new System.EventHandler(this.txtFontSize_Leave);
			// 
			// lblTikaForeColor
			// 
			this.lblTikaForeColor.Location = new System.Drawing.Point(324, 22);
			this.lblTikaForeColor.Name = "lblTikaForeColor";
			this.lblTikaForeColor.Size = new System.Drawing.Size(40, 20);
			this.lblTikaForeColor.Text = "色";
			// 
			// picTikaForeColor
			// 
			this.picTikaForeColor.Location = new System.Drawing.Point(368, 18);
			this.picTikaForeColor.Name = "picTikaForeColor";
			this.picTikaForeColor.Size = new System.Drawing.Size(40, 24);
			this.picTikaForeColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picTikaForeColor.Click += new System.EventHandler(this.picForeColor_Click);
			// 
			// grpRijDisp
			// 
			this.grpRijDisp.Controls.Add(this.rdoRijDispOn);
			this.grpRijDisp.Controls.Add(this.rdoRijDispOff);
			this.grpRijDisp.Location = new System.Drawing.Point(8, 8);
			this.grpRijDisp.Name = "grpRijDisp";
			this.grpRijDisp.Size = new System.Drawing.Size(552, 48);
			this.grpRijDisp.Text = "表示";
			// 
			// rdoRijDispOn
			// 
			this.rdoRijDispOn.Location = new System.Drawing.Point(12, 18);
			this.rdoRijDispOn.Name = "rdoRijDispOn";
			this.rdoRijDispOn.Size = new System.Drawing.Size(100, 24);
			this.rdoRijDispOn.Text = "表示する";
			this.rdoRijDispOn.CheckedChanged += new System.EventHandler(this.rdoDisp_CheckedChanged);
			// 
			// rdoRijDispOff
			// 
			this.rdoRijDispOff.Location = new System.Drawing.Point(120, 18);
			this.rdoRijDispOff.Name = "rdoRijDispOff";
			this.rdoRijDispOff.Size = new System.Drawing.Size(100, 24);
			this.rdoRijDispOff.Text = "表示しない";
			this.rdoRijDispOff.CheckedChanged += new System.EventHandler(this.rdoDisp_CheckedChanged);
			// 
			// grpJkoText
			// 
			this.grpJkoText.Controls.Add(this.cboJkoFont);
			this.grpJkoText.Controls.Add(this.label1);
			this.grpJkoText.Controls.Add(this.txtJkoFontSize);
			this.grpJkoText.Controls.Add(this.label2);
			this.grpJkoText.Controls.Add(this.picJkoForeColor);
			this.grpJkoText.Location = new System.Drawing.Point(8, 60);
			this.grpJkoText.Name = "grpJkoText";
			this.grpJkoText.Size = new System.Drawing.Size(552, 52);
			this.grpJkoText.Text = "文字";
			// 
			// cboJkoFont
			// 
			this.cboJkoFont.Location = new System.Drawing.Point(12, 20);
			this.cboJkoFont.Name = "cboJkoFont";
			this.cboJkoFont.Size = new System.Drawing.Size(180, 20);
			this.cboJkoFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(200, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 20);
			this.label1.Text = "サイズ";
			// 
			// txtJkoFontSize
			// 
			this.txtJkoFontSize.Location = new System.Drawing.Point(264, 20);
			this.txtJkoFontSize.Name = "txtJkoFontSize";
			this.txtJkoFontSize.Size = new System.Drawing.Size(48, 19);
			this.txtJkoFontSize.MaxLength = 3;
			this.txtJkoFontSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtJkoFontSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			this.txtJkoFontSize.Leave += new System.EventHandler(this.txtFontSize_Leave);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(324, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 20);
			this.label2.Text = "色";
			// 
			// picJkoForeColor
			// 
			this.picJkoForeColor.Location = new System.Drawing.Point(368, 18);
			this.picJkoForeColor.Name = "picJkoForeColor";
			this.picJkoForeColor.Size = new System.Drawing.Size(40, 24);
			this.picJkoForeColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picJkoForeColor.Click += new System.EventHandler(this.picForeColor_Click);
			// 
			// grpSzkDisp
			// 
			this.grpSzkDisp.Controls.Add(this.rdoSzkDispOn);
			this.grpSzkDisp.Controls.Add(this.rdoSzkDispOff);
			this.grpSzkDisp.Location = new System.Drawing.Point(8, 8);
			this.grpSzkDisp.Name = "grpSzkDisp";
			this.grpSzkDisp.Size = new System.Drawing.Size(552, 48);
			this.grpSzkDisp.Text = "表示";
			// 
			// rdoSzkDispOn
			// 
			this.rdoSzkDispOn.Location = new System.Drawing.Point(12, 18);
			this.rdoSzkDispOn.Name = "rdoSzkDispOn";
			this.rdoSzkDispOn.Size = new System.Drawing.Size(100, 24);
			this.rdoSzkDispOn.Text = "表示する";
			this.rdoSzkDispOn.CheckedChanged += new System.EventHandler(this.rdoDisp_CheckedChanged);
			// 
			// rdoSzkDispOff
			// 
			this.rdoSzkDispOff.Location = new System.Drawing.Point(120, 18);
			this.rdoSzkDispOff.Name = "rdoSzkDispOff";
			this.rdoSzkDispOff.Size = new System.Drawing.Size(100, 24);
			this.rdoSzkDispOff.Text = "表示しない";
			this.rdoSzkDispOff.CheckedChanged += new System.EventHandler(this.rdoDisp_CheckedChanged);
			// 
			// grpSzkText
			// 
			this.grpSzkText.Controls.Add(this.grpSzkTextDisp);
			this.grpSzkText.Controls.Add(this.grpSzkImage);
			this.grpSzkText.Location = new System.Drawing.Point(8, 60);
			this.grpSzkText.Name = "grpSzkText";
			this.grpSzkText.Size = new System.Drawing.Size(552, 200);
			this.grpSzkText.Text = "表示内容";
			// 
			// grpSzkTextDisp
			// 
			this.grpSzkTextDisp.Controls.Add(this.rdoSzkNum);
			this.grpSzkTextDisp.Controls.Add(this.rdoSzkNumPrice);
			this.grpSzkTextDisp.Controls.Add(this.rdoSzkPrice);
			this.grpSzkTextDisp.Location = new System.Drawing.Point(8, 16);
			this.grpSzkTextDisp.Name = "grpSzkTextDisp";
			this.grpSzkTextDisp.Size = new System.Drawing.Size(260, 104);
			this.grpSzkTextDisp.Text = "表示項目";
			// 
			// rdoSzkNum
			// 
			this.rdoSzkNum.Location = new System.Drawing.Point(12, 18);
			this.rdoSzkNum.Name = "rdoSzkNum";
			this.rdoSzkNum.Size = new System.Drawing.Size(200, 24);
			this.rdoSzkNum.Text = "番号";
			this.rdoSzkNum.CheckedChanged += new System.EventHandler(this.SetSzkSample);
			// 
			// rdoSzkNumPrice
			// 
			this.rdoSzkNumPrice.Location = new System.Drawing.Point(12, 44);
			this.rdoSzkNumPrice.Name = "rdoSzkNumPrice";
			this.rdoSzkNumPrice.Size = new System.Drawing.Size(200, 24);
			this.rdoSzkNumPrice.Text = "番号と価格";
			this.rdoSzkNumPrice.CheckedChanged += new System.EventHandler(this.SetSzkSample);
			// 
			// rdoSzkPrice
			// 
			this.rdoSzkPrice.Location = new System.Drawing.Point(12, 70);
			this.rdoSzkPrice.Name = "rdoSzkPrice";
			this.rdoSzkPrice.Size = new System.Drawing.Size(200, 24);
			this.rdoSzkPrice.Text = "価格";
			this.rdoSzkPrice.CheckedChanged += new System.EventHandler(this.SetSzkSample);
			// 
			// grpSzkImage
			// 
			this.grpSzkImage.Controls.Add(this.lblSzkImage);
			this.grpSzkImage.Controls.Add(this.chkSzkImage);
			this.grpSzkImage.Location = new System.Drawing.Point(276, 16);
			this.grpSzkImage.Name = "grpSzkImage";
			this.grpSzkImage.Size = new System.Drawing.Size(268, 176);
			this.grpSzkImage.Text = "表示例";
			// 
			// lblSzkImage
			// 
			this.lblSzkImage.Location = new System.Drawing.Point(12, 18);
			this.lblSzkImage.Name = "lblSzkImage";
			this.lblSzkImage.Size = new System.Drawing.Size(244, 120);
			this.lblSzkImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSzkImage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// chkSzkImage
			// 
			this.chkSzkImage.Location = new System.Drawing.Point(12, 144);
			this.chkSzkImage.Name = "chkSzkImage";
			this.chkSzkImage.Size = new System.Drawing.Size(200, 24);
			this.chkSzkImage.Text = "２段で表示する";
			this.chkSzkImage.Click += new System.EventHandler(this.chkSzkImage_Click);
			// 
			// grpSzkFont
			// 
			this.grpSzkFont.Controls.Add(this.cboSzkFont);
			this.grpSzkFont.Controls.Add(this.lblSzkFontSize);
			this.grpSzkFont.Controls.Add(this.txtSzkFontSize);
			this.grpSzkFont.Controls.Add(this.lblSzkForeColor);
			this.grpSzkFont.Controls.Add(this.picSzkForeColor);
			this.grpSzkFont.Location = new System.Drawing.Point(8, 268);
			this.grpSzkFont.Name = "grpSzkFont";
			this.grpSzkFont.Size = new System.Drawing.Size(536, 52);
			this.grpSzkFont.Text = "文字";
			// 
			// cboSzkFont
			// 
			this.cboSzkFont.Location = new System.Drawing.Point(12, 20);
			this.cboSzkFont.Name = "cboSzkFont";
			this.cboSzkFont.Size = new System.Drawing.Size(180, 20);
			this.cboSzkFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSzkFont.SelectedIndexChanged += new System.EventHandler(this.SetSzkSample);
			// 
			// lblSzkFontSize
			// 
			this.lblSzkFontSize.Location = new System.Drawing.Point(200, 22);
			this.lblSzkFontSize.Name = "lblSzkFontSize";
			this.lblSzkFontSize.Size = new System.Drawing.Size(60, 20);
			this.lblSzkFontSize.Text = "サイズ";
			// 
			// txtSzkFontSize
			// 
			this.txtSzkFontSize.Location = new System.Drawing.Point(264, 20);
			this.txtSzkFontSize.Name = "txtSzkFontSize";
			this.txtSzkFontSize.Size = new System.Drawing.Size(48, 19);
			this.txtSzkFontSize.MaxLength = 3;
			this.txtSzkFontSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtSzkFontSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			this.txtSzkFontSize.Leave += new System.EventHandler(this.txtFontSize_Leave);
			// 
			// lblSzkForeColor
			// 
			this.lblSzkForeColor.Location = new System.Drawing.Point(324, 22);
			this.lblSzkForeColor.Name = "lblSzkForeColor";
			this.lblSzkForeColor.Size = new System.Drawing.Size(40, 20);
			this.lblSzkForeColor.Text = "色";
			// 
			// picSzkForeColor
			// 
			this.picSzkForeColor.Location = new System.Drawing.Point(368, 18);
			this.picSzkForeColor.Name = "picSzkForeColor";
			this.picSzkForeColor.Size = new System.Drawing.Size(40, 24);
			this.picSzkForeColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picSzkForeColor.Click += new System.EventHandler(this.picForeColor_Click);
			// 
			// grpBaiDisp
			// 
			this.grpBaiDisp.Controls.Add(this.rdoBaiDispOn);
			this.grpBaiDisp.Controls.Add(this.rdoBaiDispOff);
			this.grpBaiDisp.Location = new System.Drawing.Point(8, 8);
			this.grpBaiDisp.Name = "grpBaiDisp";
			this.grpBaiDisp.Size = new System.Drawing.Size(552, 48);
			this.grpBaiDisp.Text = "表示";
			// 
			// rdoBaiDispOn
			// 
			this.rdoBaiDispOn.Location = new System.Drawing.Point(12, 18);
			this.rdoBaiDispOn.Name = "rdoBaiDispOn";
			this.rdoBaiDispOn.Size = new System.Drawing.Size(100, 24);
			this.rdoBaiDispOn.Text = "表示する";
			// 
			// rdoBaiDispOff
			// 
			this.rdoBaiDispOff.Location = new System.Drawing.Point(120, 18);
			this.rdoBaiDispOff.Name = "rdoBaiDispOff";
			this.rdoBaiDispOff.Size = new System.Drawing.Size(100, 24);
			this.rdoBaiDispOff.Text = "表示しない";
			// 
			// grpEtcDisp
			// 
			this.grpEtcDisp.Controls.Add(this.pnlEtcRsn);
			this.grpEtcDisp.Controls.Add(this.pnlEtcRsnOther);
			this.grpEtcDisp.Controls.Add(this.pnlEtcHjn);
			this.grpEtcDisp.Controls.Add(this.pnlEtcKjn);
			this.grpEtcDisp.Controls.Add(this.pnlEtcSzk);
			this.grpEtcDisp.Controls.Add(this.pnlEtcHouse);
			this.grpEtcDisp.Controls.Add(this.pnlEtcName);
			this.grpEtcDisp.Location = new System.Drawing.Point(8, 8);
			this.grpEtcDisp.Name = "grpEtcDisp";
			this.grpEtcDisp.Size = new System.Drawing.Size(576, 236);
			this.grpEtcDisp.Text = "線・記号の表示方法";
			// 
			// pnlEtcRsn
			// 
			this.pnlEtcRsn.Controls.Add(this.lblEtcRsn);
			this.pnlEtcRsn.Controls.Add(this.rdoEtcRsn1);
			this.pnlEtcRsn.Controls.Add(this.imgRsn1);
			this.pnlEtcRsn.Controls.Add(this.rdoEtcRsn2);
			this.pnlEtcRsn.Controls.Add(this.imgRsn2);
			this.pnlEtcRsn.Controls.Add(this.rdoEtcRsn3);
			this.pnlEtcRsn.Controls.Add(this.imgRsn3);
			this.pnlEtcRsn.Location = new System.Drawing.Point(8, 16);
			this.pnlEtcRsn.Name = "pnlEtcRsn";
			this.pnlEtcRsn.Size = new System.Drawing.Size(560, 30);
			// 
			// lblEtcRsn
			// 
			this.lblEtcRsn.Location = new System.Drawing.Point(0, 6);
			this.lblEtcRsn.Name = "lblEtcRsn";
			this.lblEtcRsn.Size = new System.Drawing.Size(120, 20);
			this.lblEtcRsn.Text = "路線価線";
			// 
			// rdoEtcRsn1
			// 
			this.rdoEtcRsn1.Location = new System.Drawing.Point(128, 4);
			this.rdoEtcRsn1.Name = "rdoEtcRsn1";
			this.rdoEtcRsn1.Size = new System.Drawing.Size(20, 24);
			// 
			// imgRsn1
			// 
			this.imgRsn1.Location = new System.Drawing.Point(150, 4);
			this.imgRsn1.Name = "imgRsn1";
			this.imgRsn1.Size = new System.Drawing.Size(100, 24);
			// 
			// rdoEtcRsn2
			// 
			this.rdoEtcRsn2.Location = new System.Drawing.Point(272, 4);
			this.rdoEtcRsn2.Name = "rdoEtcRsn2";
			this.rdoEtcRsn2.Size = new System.Drawing.Size(20, 24);
			// 
			// imgRsn2
			// 
			this.imgRsn2.Location = new System.Drawing.Point(294, 4);
			this.imgRsn2.Name = "imgRsn2";
			this.imgRsn2.Size = new System.Drawing.Size(100, 24);
			// 
			// rdoEtcRsn3
			// 
			this.rdoEtcRsn3.Location = new System.Drawing.Point(416, 4);
			this.rdoEtcRsn3.Name = "rdoEtcRsn3";
			this.rdoEtcRsn3.Size = new System.Drawing.Size(20, 24);
			// 
			// imgRsn3
			// 
			this.imgRsn3.Location = new System.Drawing.Point(438, 4);
			this.imgRsn3.Name = "imgRsn3";
			this.imgRsn3.Size = new System.Drawing.Size(100, 24);
			// 
			// pnlEtcRsnOther
			// 
			this.pnlEtcRsnOther.Controls.Add(this.lblEtcRsnOther);
			this.pnlEtcRsnOther.Controls.Add(this.rdoEtcRsnOther1);
			this.pnlEtcRsnOther.Controls.Add(this.imgRsnOther1);
			this.pnlEtcRsnOther.Controls.Add(this.rdoEtcRsnOther2);
			this.pnlEtcRsnOther.Controls.Add(this.imgRsnOther2);
			this.pnlEtcRsnOther.Controls.Add(this.rdoEtcRsnOther3);
			this.pnlEtcRsnOther.Controls.Add(this.imgRsnOther3);
			this.pnlEtcRsnOther.Location = new System.Drawing.Point(8, 48);
			this.pnlEtcRsnOther.Name = "pnlEtcRsnOther";
			this.pnlEtcRsnOther.Size = new System.Drawing.Size(560, 30);
			// 
			// lblEtcRsnOther
			// 
			this.lblEtcRsnOther.Location = new System.Drawing.Point(0, 6);
			this.lblEtcRsnOther.Name = "lblEtcRsnOther";
			this.lblEtcRsnOther.Size = new System.Drawing.Size(120, 20);
			this.lblEtcRsnOther.Text = "路線価線（他地区）";
			// 
			// rdoEtcRsnOther1
			// 
			this.rdoEtcRsnOther1.Location = new System.Drawing.Point(128, 4);
			this.rdoEtcRsnOther1.Name = "rdoEtcRsnOther1";
			this.rdoEtcRsnOther1.Size = new System.Drawing.Size(20, 24);
			// 
			// imgRsnOther1
			// 
			this.imgRsnOther1.Location = new System.Drawing.Point(150, 4);
			this.imgRsnOther1.Name = "imgRsnOther1";
			this.imgRsnOther1.Size = new System.Drawing.Size(100, 24);
			// 
			// rdoEtcRsnOther2
			// 
			this.rdoEtcRsnOther2.Location = new System.Drawing.Point(272, 4);
			this.rdoEtcRsnOther2.Name = "rdoEtcRsnOther2";
			this.rdoEtcRsnOther2.Size = new System.Drawing.Size(20, 24);
			// 
			// imgRsnOther2
			// 
			this.imgRsnOther2.Location = new System.Drawing.Point(294, 4);
			this.imgRsnOther2.Name = "imgRsnOther2";
			this.imgRsnOther2.Size = new System.Drawing.Size(100, 24);
			// 
			// rdoEtcRsnOther3
			// 
			this.rdoEtcRsnOther3.Location = new System.Drawing.Point(416, 4);
			this.rdoEtcRsnOther3.Name = "rdoEtcRsnOther3";
			this.rdoEtcRsnOther3.Size = new System.Drawing.Size(20, 24);
			// 
			// imgRsnOther3
			// 
			this.imgRsnOther3.Location = new System.Drawing.Point(438, 4);
			this.imgRsnOther3.Name = "imgRsnOther3";
			this.imgRsnOther3.Size = new System.Drawing.Size(100, 24);
			// 
			// pnlEtcHjn
			// 
			this.pnlEtcHjn.Controls.Add(this.lblEtcHjn);
			this.pnlEtcHjn.Controls.Add(this.rdoEtcHjn1);
			this.pnlEtcHjn.Controls.Add(this.imgHjn1);
			this.pnlEtcHjn.Controls.Add(this.rdoEtcHjn2);
			this.pnlEtcHjn.Controls.Add(this.imgHjn2);
			this.pnlEtcHjn.Controls.Add(this.rdoEtcHjn3);
			this.pnlEtcHjn.Controls.Add(this.imgHjn3);
			this.pnlEtcHjn.Location = new System.Drawing.Point(8, 80);
			this.pnlEtcHjn.Name = "pnlEtcHjn";
			this.pnlEtcHjn.Size = new System.Drawing.Size(560, 30);
			// 
			// lblEtcHjn
			// 
			this.lblEtcHjn.Location = new System.Drawing.Point(0, 6);
			this.lblEtcHjn.Name = "lblEtcHjn";
			this.lblEtcHjn.Size = new System.Drawing.Size(120, 20);
			this.lblEtcHjn.Text = "標準宅地";
			// 
			// rdoEtcHjn1
			// 
			this.rdoEtcHjn1.Location = new System.Drawing.Point(128, 4);
			this.rdoEtcHjn1.Name = "rdoEtcHjn1";
			this.rdoEtcHjn1.Size = new System.Drawing.Size(20, 24);
			// 
			// imgHjn1
			// 
			this.imgHjn1.Location = new System.Drawing.Point(150, 4);
			this.imgHjn1.Name = "imgHjn1";
			this.imgHjn1.Size = new System.Drawing.Size(100, 24);
			this.imgHjn1.Text = "●";
			// 
			// rdoEtcHjn2
			// 
			this.rdoEtcHjn2.Location = new System.Drawing.Point(272, 4);
			this.rdoEtcHjn2.Name = "rdoEtcHjn2";
			this.rdoEtcHjn2.Size = new System.Drawing.Size(20, 24);
			// 
			// imgHjn2
			// 
			this.imgHjn2.Location = new System.Drawing.Point(294, 4);
			this.imgHjn2.Name = "imgHjn2";
			this.imgHjn2.Size = new System.Drawing.Size(100, 24);
			this.imgHjn2.Text = "●";
			// 
			// rdoEtcHjn3
			// 
			this.rdoEtcHjn3.Location = new System.Drawing.Point(416, 4);
			this.rdoEtcHjn3.Name = "rdoEtcHjn3";
			this.rdoEtcHjn3.Size = new System.Drawing.Size(20, 24);
			// 
			// imgHjn3
			// 
			this.imgHjn3.Location = new System.Drawing.Point(438, 4);
			this.imgHjn3.Name = "imgHjn3";
			this.imgHjn3.Size = new System.Drawing.Size(100, 24);
			this.imgHjn3.Text = "●";
			// 
			// pnlEtcKjn
			// 
			this.pnlEtcKjn.Controls.Add(this.lblEtcKjn);
			this.pnlEtcKjn.Controls.Add(this.rdoEtcKjn1);
			this.pnlEtcKjn.Controls.Add(this.imgKjn1);
			this.pnlEtcKjn.Controls.Add(this.rdoEtcKjn2);
			this.pnlEtcKjn.Controls.Add(this.imgKjn2);
			this.pnlEtcKjn.Controls.Add(this.rdoEtcKjn3);
			this.pnlEtcKjn.Controls.Add(this.imgKjn3);
			this.pnlEtcKjn.Location = new System.Drawing.Point(8, 112);
			this.pnlEtcKjn.Name = "pnlEtcKjn";
			this.pnlEtcKjn.Size = new System.Drawing.Size(560, 30);
			// 
			// lblEtcKjn
			// 
			this.lblEtcKjn.Location = new System.Drawing.Point(0, 6);
			this.lblEtcKjn.Name = "lblEtcKjn";
			this.lblEtcKjn.Size = new System.Drawing.Size(120, 20);
			this.lblEtcKjn.Text = "基準宅地";
			// 
			// rdoEtcKjn1
			// 
			this.rdoEtcKjn1.Location = new System.Drawing.Point(128, 4);
			this.rdoEtcKjn1.Name = "rdoEtcKjn1";
			this.rdoEtcKjn1.Size = new System.Drawing.Size(20, 24);
			// 
			// imgKjn1
			// 
			this.imgKjn1.Location = new System.Drawing.Point(150, 4);
			this.imgKjn1.Name = "imgKjn1";
			this.imgKjn1.Size = new System.Drawing.Size(100, 24);
			this.imgKjn1.Text = "●";
			// 
			// rdoEtcKjn2
			// 
			this.rdoEtcKjn2.Location = new System.Drawing.Point(272, 4);
			this.rdoEtcKjn2.Name = "rdoEtcKjn2";
			this.rdoEtcKjn2.Size = new System.Drawing.Size(20, 24);
			// 
			// imgKjn2
			// 
			this.imgKjn2.Location = new System.Drawing.Point(294, 4);
			this.imgKjn2.Name = "imgKjn2";
			this.imgKjn2.Size = new System.Drawing.Size(100, 24);
			this.imgKjn2.Text = "●";
			// 
			// rdoEtcKjn3
			// 
			this.rdoEtcKjn3.Location = new System.Drawing.Point(416, 4);
			this.rdoEtcKjn3.Name = "rdoEtcKjn3";
			this.rdoEtcKjn3.Size = new System.Drawing.Size(20, 24);
			// 
			// imgKjn3
			// 
			this.imgKjn3.Location = new System.Drawing.Point(438, 4);
			this.imgKjn3.Name = "imgKjn3";
			this.imgKjn3.Size = new System.Drawing.Size(100, 24);
			this.imgKjn3.Text = "●";
			// 
			// pnlEtcSzk
			// 
			this.pnlEtcSzk.Controls.Add(this.lblEtcSzk);
			this.pnlEtcSzk.Controls.Add(this.rdoEtcSzk1);
			this.pnlEtcSzk.Controls.Add(this.imgSzk1);
			this.pnlEtcSzk.Controls.Add(this.rdoEtcSzk2);
			this.pnlEtcSzk.Controls.Add(this.imgSzk2);
			this.pnlEtcSzk.Controls.Add(this.rdoEtcSzk3);
			this.pnlEtcSzk.Controls.Add(this.imgSzk3);
			this.pnlEtcSzk.Location = new System.Drawing.Point(8, 144);
			this.pnlEtcSzk.Name = "pnlEtcSzk";
			this.pnlEtcSzk.Size = new System.Drawing.Size(560, 30);
			// 
			// lblEtcSzk
			// 
			this.lblEtcSzk.Location = new System.Drawing.Point(0, 6);
			this.lblEtcSzk.Name = "lblEtcSzk";
			this.lblEtcSzk.Size = new System.Drawing.Size(120, 20);
			this.lblEtcSzk.Text = "相続税路線価線";
			// 
			// rdoEtcSzk1
			// 
			this.rdoEtcSzk1.Location = new System.Drawing.Point(128, 4);
			this.rdoEtcSzk1.Name = "rdoEtcSzk1";
			this.rdoEtcSzk1.Size = new System.Drawing.Size(20, 24);
			// 
			// imgSzk1
			// 
			this.imgSzk1.Location = new System.Drawing.Point(150, 4);
			this.imgSzk1.Name = "imgSzk1";
			this.imgSzk1.Size = new System.Drawing.Size(100, 24);
			// 
			// rdoEtcSzk2
			// 
			this.rdoEtcSzk2.Location = new System.Drawing.Point(272, 4);
			this.rdoEtcSzk2.Name = "rdoEtcSzk2";
			this.rdoEtcSzk2.Size = new System.Drawing.Size(20, 24);
			// 
			// imgSzk2
			// 
			this.imgSzk2.Location = new System.Drawing.Point(294, 4);
			this.imgSzk2.Name = "imgSzk2";
			this.imgSzk2.Size = new System.Drawing.Size(100, 24);
			// 
			// rdoEtcSzk3
			// 
			this.rdoEtcSzk3.Location = new System.Drawing.Point(416, 4);
			this.rdoEtcSzk3.Name = "rdoEtcSzk3";
			this.rdoEtcSzk3.Size = new System.Drawing.Size(20, 24);
			// 
			// imgSzk3
			// 
			this.imgSzk3.Location = new System.Drawing.Point(438, 4);
			this.imgSzk3.Name = "imgSzk3";
			this.imgSzk3.Size = new System.Drawing.Size(100, 24);
			// 
			// pnlEtcHouse
			// 
			this.pnlEtcHouse.Controls.Add(this.lblEtcHouse);
			this.pnlEtcHouse.Controls.Add(this.rdoEtcBuildingOn);
			this.pnlEtcHouse.Controls.Add(this.rdoEtcBuildingOff);
			this.pnlEtcHouse.Location = new System.Drawing.Point(8, 176);
			this.pnlEtcHouse.Name = "pnlEtcHouse";
			this.pnlEtcHouse.Size = new System.Drawing.Size(560, 26);
			// 
			// lblEtcHouse
			// 
			this.lblEtcHouse.Location = new System.Drawing.Point(0, 4);
			this.lblEtcHouse.Name = "lblEtcHouse";
			this.lblEtcHouse.Size = new System.Drawing.Size(120, 20);
			this.lblEtcHouse.Text = "建物";
			// 
			// rdoEtcBuildingOn
			// 
			this.rdoEtcBuildingOn.Location = new System.Drawing.Point(128, 2);
			this.rdoEtcBuildingOn.Name = "rdoEtcBuildingOn";
			this.rdoEtcBuildingOn.Size = new System.Drawing.Size(100, 24);
			this.rdoEtcBuildingOn.Text = "表示する";
			// 
			// rdoEtcBuildingOff
			// 
			this.rdoEtcBuildingOff.Location = new System.Drawing.Point(236, 2);
			this.rdoEtcBuildingOff.Name = "rdoEtcBuildingOff";
			this.rdoEtcBuildingOff.Size = new System.Drawing.Size(100, 24);
			this.rdoEtcBuildingOff.Text = "表示しない";
			// 
			// pnlEtcName
			// 
			this.pnlEtcName.Controls.Add(this.lblEtcName);
			this.pnlEtcName.Controls.Add(this.rdoEtcTimeiOn);
			this.pnlEtcName.Controls.Add(this.rdoEtcTimeiOff);
			this.pnlEtcName.Location = new System.Drawing.Point(8, 204);
			this.pnlEtcName.Name = "pnlEtcName";
			this.pnlEtcName.Size = new System.Drawing.Size(560, 26);
			// 
			// lblEtcName
			// 
			this.lblEtcName.Location = new System.Drawing.Point(0, 4);
			this.lblEtcName.Name = "lblEtcName";
			this.lblEtcName.Size = new System.Drawing.Size(120, 20);
			this.lblEtcName.Text = "地名";
			// 
			// rdoEtcTimeiOn
			// 
			this.rdoEtcTimeiOn.Location = new System.Drawing.Point(128, 2);
			this.rdoEtcTimeiOn.Name = "rdoEtcTimeiOn";
			this.rdoEtcTimeiOn.Size = new System.Drawing.Size(100, 24);
			this.rdoEtcTimeiOn.Text = "表示する";
			// 
			// rdoEtcTimeiOff
			// 
			this.rdoEtcTimeiOff.Location = new System.Drawing.Point(236, 2);
			this.rdoEtcTimeiOff.Name = "rdoEtcTimeiOff";
			this.rdoEtcTimeiOff.Size = new System.Drawing.Size(100, 24);
			this.rdoEtcTimeiOff.Text = "表示しない";
			// 
			// chkDispJitenResult
			// 
			this.chkDispJitenResult.Location = new System.Drawing.Point(8, 250);
			this.chkDispJitenResult.Name = "chkDispJitenResult";
			this.chkDispJitenResult.Size = new System.Drawing.Size(260, 24);
			this.chkDispJitenResult.Text = "時点修正の結果を表示する";
			// 
			// chkMapScale
			// 
			this.chkMapScale.Location = new System.Drawing.Point(276, 250);
			this.chkMapScale.Name = "chkMapScale";
			this.chkMapScale.Size = new System.Drawing.Size(260, 24);
			this.chkMapScale.Text = "縮尺を表示する";
			// 
			// pnlDays
			// 
			this.pnlDays.Controls.Add(this.grdInvDay);
			this.pnlDays.Controls.Add(this.grdChikaPubDay);
			this.pnlDays.Controls.Add(this.grdChikaInvDay);
			this.pnlDays.Controls.Add(this.grdSozokDay);
			this.pnlDays.Location = new System.Drawing.Point(8, 278);
			this.pnlDays.Name = "pnlDays";
			this.pnlDays.Size = new System.Drawing.Size(576, 120);
			// 
			// grdInvDay
			// 
			this.grdInvDay.Location = new System.Drawing.Point(0, 0);
			this.grdInvDay.Name = "grdInvDay";
			this.grdInvDay.Size = new System.Drawing.Size(140, 116);
			this.grdInvDay.DataMember = "";
			this.grdInvDay.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// grdChikaPubDay
			// 
			this.grdChikaPubDay.Location = new System.Drawing.Point(144, 0);
			this.grdChikaPubDay.Name = "grdChikaPubDay";
			this.grdChikaPubDay.Size = new System.Drawing.Size(140, 116);
			this.grdChikaPubDay.DataMember = "";
			this.grdChikaPubDay.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// grdChikaInvDay
			// 
			this.grdChikaInvDay.Location = new System.Drawing.Point(288, 0);
			this.grdChikaInvDay.Name = "grdChikaInvDay";
			this.grdChikaInvDay.Size = new System.Drawing.Size(140, 116);
			this.grdChikaInvDay.DataMember = "";
			this.grdChikaInvDay.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// grdSozokDay
			// 
			this.grdSozokDay.Location = new System.Drawing.Point(432, 0);
			this.grdSozokDay.Name = "grdSozokDay";
			this.grdSozokDay.Size = new System.Drawing.Size(140, 116);
			this.grdSozokDay.DataMember = "";
			this.grdSozokDay.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// panelDays1
			// 
			this.panelDays1.Location = new System.Drawing.Point(8, 278);
			this.panelDays1.Name = "panelDays1";
			this.panelDays1.Size = new System.Drawing.Size(576, 120);
			// 
			// uDays1
			// 
			this.uDays1.Location = new System.Drawing.Point(8, 278);
			this.uDays1.Name = "uDays1";
			this.uDays1.Size = new System.Drawing.Size(576, 120);
			// 
			// grpHyokaJiten
			// 
			this.grpHyokaJiten.Controls.Add(this.lblJiten1);
			this.grpHyokaJiten.Controls.Add(this.txtJiten);
			this.grpHyokaJiten.Controls.Add(this.lblJiten2);
			this.grpHyokaJiten.Controls.Add(this.txtJiten2);
			this.grpHyokaJiten.Controls.Add(this.lblJiten3);
			this.grpHyokaJiten.Controls.Add(this.txtJiten3);
			this.grpHyokaJiten.Location = new System.Drawing.Point(8, 404);
			this.grpHyokaJiten.Name = "grpHyokaJiten";
			this.grpHyokaJiten.Size = new System.Drawing.Size(576, 60);
			this.grpHyokaJiten.Text = "評価時点";
			// 
			// lblJiten1
			// 
			this.lblJiten1.Location = new System.Drawing.Point(12, 24);
			this.lblJiten1.Name = "lblJiten1";
			this.lblJiten1.Size = new System.Drawing.Size(60, 20);
			this.lblJiten1.Text = "期間1";
			// 
			// txtJiten
			// 
			this.txtJiten.Location = new System.Drawing.Point(76, 22);
			this.txtJiten.Name = "txtJiten";
			this.txtJiten.Size = new System.Drawing.Size(100, 19);
			this.txtJiten.MaxLength = 20;
			// 
			// lblJiten2
			// 
			this.lblJiten2.Location = new System.Drawing.Point(200, 24);
			this.lblJiten2.Name = "lblJiten2";
			this.lblJiten2.Size = new System.Drawing.Size(60, 20);
			this.lblJiten2.Text = "期間2";
			// 
			// txtJiten2
			// 
			this.txtJiten2.Location = new System.Drawing.Point(264, 22);
			this.txtJiten2.Name = "txtJiten2";
			this.txtJiten2.Size = new System.Drawing.Size(100, 19);
			this.txtJiten2.MaxLength = 20;
			// 
			// lblJiten3
			// 
			this.lblJiten3.Location = new System.Drawing.Point(388, 24);
			this.lblJiten3.Name = "lblJiten3";
			this.lblJiten3.Size = new System.Drawing.Size(60, 20);
			this.lblJiten3.Text = "期間3";
			// 
			// txtJiten3
			// 
			this.txtJiten3.Location = new System.Drawing.Point(452, 22);
			this.txtJiten3.Name = "txtJiten3";
			this.txtJiten3.Size = new System.Drawing.Size(100, 19);
			this.txtJiten3.MaxLength = 20;
			// 
			// grpPasswork
			// 
			this.grpPasswork.Controls.Add(this.lblPassword1);
			this.grpPasswork.Controls.Add(this.txtPassword1);
			this.grpPasswork.Controls.Add(this.lblPassword2);
			this.grpPasswork.Controls.Add(this.txtPassword2);
			this.grpPasswork.Location = new System.Drawing.Point(8, 8);
			this.grpPasswork.Name = "grpPasswork";
			this.grpPasswork.Size = new System.Drawing.Size(576, 96);
			this.grpPasswork.Text = "パスワードの変更";
			// 
			// lblPassword1
			// 
			this.lblPassword1.Location = new System.Drawing.Point(12, 24);
			this.lblPassword1.Name = "lblPassword1";
			this.lblPassword1.Size = new System.Drawing.Size(140, 20);
			this.lblPassword1.Text = "新しいパスワード";
			// 
			// txtPassword1
			// 
			this.txtPassword1.Location = new System.Drawing.Point(160, 22);
			this.txtPassword1.Name = "txtPassword1";
			this.txtPassword1.Size = new System.Drawing.Size(200, 19);
			this.txtPassword1.PasswordChar = '*';
			this.txtPassword1.MaxLength = 50;
			// 
			// lblPassword2
			// 
			this.lblPassword2.Location = new System.Drawing.Point(12, 56);
			this.lblPassword2.Name = "lblPassword2";
			this.lblPassword2.Size = new System.Drawing.Size(140, 20);
			this.lblPassword2.Text = "確認のため再入力";
			// 
			// txtPassword2
			// 
			this.txtPassword2.Location = new System.Drawing.Point(160, 54);
			this.txtPassword2.Name = "txtPassword2";
			this.txtPassword2.Size = new System.Drawing.Size(200, 19);
			this.txtPassword2.PasswordChar = '*';
			this.txtPassword2.MaxLength = 50;
			// 
			// grpBackMap
			// 
			this.grpBackMap.Controls.Add(this.lstBackMap);
			this.grpBackMap.Controls.Add(this.btnBackMapAdd);
			this.grpBackMap.Controls.Add(this.btnBackMapDel);
			this.grpBackMap.Controls.Add(this.pnlBackMap);
			this.grpBackMap.Location = new System.Drawing.Point(8, 8);
			this.grpBackMap.Name = "grpBackMap";
			this.grpBackMap.Size = new System.Drawing.Size(576, 300);
			this.grpBackMap.Text = "背景地図";
			// 
			// lstBackMap
			// 
			this.lstBackMap.Location = new System.Drawing.Point(12, 20);
			this.lstBackMap.Name = "lstBackMap";
			this.lstBackMap.Size = new System.Drawing.Size(200, 240);
			this.lstBackMap.ItemHeight = 12;
			// 
			// btnBackMapAdd
			// 
			this.btnBackMapAdd.Location = new System.Drawing.Point(12, 264);
			this.btnBackMapAdd.Name = "btnBackMapAdd";
			this.btnBackMapAdd.Size = new System.Drawing.Size(60, 28);
			this.btnBackMapAdd.Text = "追加";
			// 
			// btnBackMapDel
			// 
			this.btnBackMapDel.Location = new System.Drawing.Point(80, 264);
			this.btnBackMapDel.Name = "btnBackMapDel";
			this.btnBackMapDel.Size = new System.Drawing.Size(60, 28);
			this.btnBackMapDel.Text = "削除";
			// 
			// pnlBackMap
			// 
			this.pnlBackMap.Controls.Add(this.lblBackMapFont);
			this.pnlBackMap.Controls.Add(this.cboBackMapFont);
			this.pnlBackMap.Controls.Add(this.lblBackMapMark);
			this.pnlBackMap.Controls.Add(this.cboBackMapMark);
			this.pnlBackMap.Controls.Add(this.lblBackMapStyle);
			this.pnlBackMap.Controls.Add(this.cboBackMapStyle);
			this.pnlBackMap.Controls.Add(this.lblBackMapColor);
			this.pnlBackMap.Controls.Add(this.picBackMapColor);
			this.pnlBackMap.Controls.Add(this.lblBackMapSize);
			this.pnlBackMap.Controls.Add(this.txtBackMapSize);
			this.pnlBackMap.Location = new System.Drawing.Point(220, 20);
			this.pnlBackMap.Name = "pnlBackMap";
			this.pnlBackMap.Size = new System.Drawing.Size(344, 200);
			// 
			// lblBackMapFont
			// 
			this.lblBackMapFont.Location = new System.Drawing.Point(0, 4);
			this.lblBackMapFont.Name = "lblBackMapFont";
			this.lblBackMapFont.Size = new System.Drawing.Size(60, 20);
			this.lblBackMapFont.Text = "文字";
			// 
			// cboBackMapFont
			// 
			this.cboBackMapFont.Location = new System.Drawing.Point(64, 2);
			this.cboBackMapFont.Name = "cboBackMapFont";
			this.cboBackMapFont.Size = new System.Drawing.Size(160, 20);
			this.cboBackMapFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// lblBackMapMark
			// 
			this.lblBackMapMark.Location = new System.Drawing.Point(0, 32);
			this.lblBackMapMark.Name = "lblBackMapMark";
			this.lblBackMapMark.Size = new System.Drawing.Size(60, 20);
			this.lblBackMapMark.Text = "記号";
			// 
			// cboBackMapMark
			// 
			this.cboBackMapMark.Location = new System.Drawing.Point(64, 30);
			this.cboBackMapMark.Name = "cboBackMapMark";
			this.cboBackMapMark.Size = new System.Drawing.Size(160, 20);
			this.cboBackMapMark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// lblBackMapStyle
			// 
			this.lblBackMapStyle.Location = new System.Drawing.Point(0, 60);
			this.lblBackMapStyle.Name = "lblBackMapStyle";
			this.lblBackMapStyle.Size = new System.Drawing.Size(60, 20);
			this.lblBackMapStyle.Text = "線種";
			// 
			// cboBackMapStyle
			// 
			this.cboBackMapStyle.Location = new System.Drawing.Point(64, 58);
			this.cboBackMapStyle.Name = "cboBackMapStyle";
			this.cboBackMapStyle.Size = new System.Drawing.Size(160, 20);
			this.cboBackMapStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// lblBackMapColor
			// 
			this.lblBackMapColor.Location = new System.Drawing.Point(0, 88);
			this.lblBackMapColor.Name = "lblBackMapColor";
			this.lblBackMapColor.Size = new System.Drawing.Size(60, 20);
			this.lblBackMapColor.Text = "色";
			// 
			// picBackMapColor
			// 
			this.picBackMapColor.Location = new System.Drawing.Point(64, 86);
			this.picBackMapColor.Name = "picBackMapColor";
			this.picBackMapColor.Size = new System.Drawing.Size(40, 24);
			this.picBackMapColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			// 
			// lblBackMapSize
			// 
			this.lblBackMapSize.Location = new System.Drawing.Point(0, 116);
			this.lblBackMapSize.Name = "lblBackMapSize";
			this.lblBackMapSize.Size = new System.Drawing.Size(60, 20);
			this.lblBackMapSize.Text = "サイズ";
			// 
			// txtBackMapSize
			// 
			this.txtBackMapSize.Location = new System.Drawing.Point(64, 114);
			this.txtBackMapSize.Name = "txtBackMapSize";
			this.txtBackMapSize.Size = new System.Drawing.Size(48, 19);
			this.txtBackMapSize.MaxLength = 3;
			this.txtBackMapSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
			this.txtBackMapSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNum_KeyPress);
			// 
			// frmSetDisp
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(616, 552);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.btnInit);
			this.Controls.Add(this.tabMain);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSetDisp";
			this.ShowInTaskbar = false;
			this.Text = "表示内容の設定";
			this.Load += new System.EventHandler(this.frmSetDisp_Load);
			this.pnlBackMap.ResumeLayout(false);
			this.grpBackMap.ResumeLayout(false);
			this.grpPasswork.ResumeLayout(false);
			this.grpHyokaJiten.ResumeLayout(false);
			this.pnlDays.ResumeLayout(false);
			this.pnlEtcName.ResumeLayout(false);
			this.pnlEtcHouse.ResumeLayout(false);
			this.pnlEtcSzk.ResumeLayout(false);
			this.pnlEtcKjn.ResumeLayout(false);
			this.pnlEtcHjn.ResumeLayout(false);
			this.pnlEtcRsnOther.ResumeLayout(false);
			this.pnlEtcRsn.ResumeLayout(false);
			this.grpEtcDisp.ResumeLayout(false);
			this.grpBaiDisp.ResumeLayout(false);
			this.grpSzkFont.ResumeLayout(false);
			this.grpSzkImage.ResumeLayout(false);
			this.grpSzkTextDisp.ResumeLayout(false);
			this.grpSzkText.ResumeLayout(false);
			this.grpSzkDisp.ResumeLayout(false);
			this.grpJkoText.ResumeLayout(false);
			this.grpRijDisp.ResumeLayout(false);
			this.grpTikaFont.ResumeLayout(false);
			this.grpTikaImage.ResumeLayout(false);
			this.grpTikaTextKoumoku.ResumeLayout(false);
			this.grpTikaPrice.ResumeLayout(false);
			this.grpTikaTextDisp.ResumeLayout(false);
			this.grpTikaText.ResumeLayout(false);
			this.grpTikaDisp.ResumeLayout(false);
			this.grpHjnFont.ResumeLayout(false);
			this.grpHjnImage.ResumeLayout(false);
			this.grpHjnTextKoumoku.ResumeLayout(false);
			this.grpHjnPrice.ResumeLayout(false);
			this.grpHjnTextDisp.ResumeLayout(false);
			this.grpHjnText.ResumeLayout(false);
			this.grpHjnDisp.ResumeLayout(false);
			this.grpRsnFont.ResumeLayout(false);
			this.grpRsnImage.ResumeLayout(false);
			this.grpRsnTextKoumoku.ResumeLayout(false);
			this.grpRsnPrice.ResumeLayout(false);
			this.grpRsnTextDisp.ResumeLayout(false);
			this.grpRsnText.ResumeLayout(false);
			this.grpRsnDisp.ResumeLayout(false);
			this.tpgBai.ResumeLayout(false);
			this.tpgSzk.ResumeLayout(false);
			this.tpgRij.ResumeLayout(false);
			this.tpgTika.ResumeLayout(false);
			this.tpgHjn.ResumeLayout(false);
			this.tpgRsn.ResumeLayout(false);
			this.tabDisp.ResumeLayout(false);
			this.grpCityEtc.ResumeLayout(false);
			this.grpCityMain.ResumeLayout(false);
			this.grpDataMain.ResumeLayout(false);
			this.tpgBackMap.ResumeLayout(false);
			this.tpgPassword.ResumeLayout(false);
			this.tpgEtc.ResumeLayout(false);
			this.tpgDisp.ResumeLayout(false);
			this.tpgCity.ResumeLayout(false);
			this.tabMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
