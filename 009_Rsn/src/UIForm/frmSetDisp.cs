/*
 * A tabbed settings dialog whose controls come from InitializeComponent in the form's other
 * partial part. The constructor keeps the given CEditFigure and sets Tag values: each Koumoku
 * button's Tag holds its list box, and each list box and font-size box holds its DataKind, so code
 * holding only the sender can reach both. It then builds a CDispMapSelect from the figure's
 * RsnCommon and removes the background-map tab. In ViewOnly mode it also drops the tpgBai tab and
 * rewrites the city-selection captions. Dispose releases the designer container before the base
 * form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;

using System.Timers;

namespace Rsn.UIForm
{
	/// <summary>
	/// frmSetDisp の概要の説明です。
	/// </summary>
	public partial class frmSetDisp : System.Windows.Forms.Form
	{
		private const string SAMPLE_NO = "0001";
		private const int SAMPLE_KAKAKU = 15000;
		private const string SAMPLE_SZK = "100A";

		/// <summary>
		/// Set once in the constructor from its argument. Its RsnCommon feeds both the
		/// CDispMapSelect and the AppMode check, so a null argument fails while the form is being
		/// constructed.
		/// </summary>
		private CEditFigure m_EditFigure;

		/// <summary>
		/// Built once per form instance from the same RsnCommon held by m_EditFigure.
		/// </summary>
		private CDispMapSelect m_DispMapSelect;

		/// <summary>
		/// As bool fields these start false; neither the constructor nor Dispose changes them.
		/// </summary>
		private bool m_bKey;
		private bool m_bFirst;

		private System.Windows.Forms.TabPage tpgPassword;
		private System.Windows.Forms.TabPage tpgDisp;
		private System.Windows.Forms.TabPage tpgEtc;
		private System.Windows.Forms.TabPage tpgCity;
		private System.Windows.Forms.TabPage tpgBackMap;
		private Button btnCancel;
		private Button btnOK;
		private Button btnInit;

		private System.Windows.Forms.GroupBox grpPasswork;
		private System.Windows.Forms.Label lblPassword1;
		private System.Windows.Forms.TextBox txtPassword1;
		private System.Windows.Forms.TextBox txtPassword2;
		private System.Windows.Forms.Label lblPassword2;
		private TabControl tabMain;
		private TabControl tabDisp;
		private TabPage tpgRsn;
		private TabPage tpgHjn;
		private TabPage tpgTika;
		private TabPage tpgSzk;
		private TabPage tpgBai;
		private GroupBox grpRsnDisp;
		private RadioButton rdoRsnDispOn;
		private RadioButton rdoRsnDispOff;
		private GroupBox grpRsnText;
		private GroupBox grpRsnTextDisp;
		private RadioButton rdoRsnNum;
		private RadioButton rdoRsnNumPrice;
		private RadioButton rdoRsnPrice;
		private RadioButton rdoRsnKoumoku;
		private GroupBox grpRsnPrice;
		private Label lblRsnPrice;
		private ComboBox cboRsnPrice;
		private CheckBox chkRsnPrice;
		private GroupBox grpRsnTextKoumoku;
		private ListBox lstRsnKoumoku;
		private Button btnRsnKoumoku;
		private GroupBox grpRsnImage;
		private Label lblRsnImage;
		private CheckBox chkRsnImage;
		private GroupBox grpRsnFont;
		private ComboBox cboRsnFont;
		private Label lblRsnFontSize;
		private TextBox txtRsnFontSize;
		private Label lblRsnForeColor;
		private PictureBox picRsnForeColor;
		private GroupBox grpHjnText;
		private GroupBox grpHjnImage;
		private CheckBox chkHjnImage;
		private Label lblHjnImage;
		private GroupBox grpHjnFont;
		private ComboBox cboHjnFont;
		private PictureBox picHjnForeColor;
		private TextBox txtHjnFontSize;
		private Label lblHjnForeColor;
		private Label lblHjnFontSize;
		private GroupBox grpHjnTextKoumoku;
		private Button btnHjnKoumoku;
		private ListBox lstHjnKoumoku;
		private GroupBox grpHjnPrice;
		private CheckBox chkHjnPrice;
		private ComboBox cboHjnPrice;
		private Label lblHjnPrice;
		private GroupBox grpHjnTextDisp;
		private RadioButton rdoHjnKoumoku;
		private RadioButton rdoHjnPrice;
		private RadioButton rdoHjnNumPrice;
		private RadioButton rdoHjnNum;
		private GroupBox grpHjnDisp;
		private RadioButton rdoHjnDispOff;
		private RadioButton rdoHjnDispOn;
		private GroupBox grpTikaText;
		private GroupBox grpTikaImage;
		private CheckBox chkTikaImage;
		private Label lblTikaImage;
		private GroupBox grpTikaTextKoumoku;
		private Button btnTikaKoumoku;
		private ListBox lstTikaKoumoku;
		private GroupBox grpTikaPrice;
		private CheckBox chkTikaPrice;
		private ComboBox cboTikaPrice;
		private Label lblTikaPrice;
		private GroupBox grpTikaTextDisp;
		private RadioButton rdoTikaKoumoku;
		private RadioButton rdoTikaPrice;
		private RadioButton rdoTikaNumPrice;
		private RadioButton rdoTikaNum;
		private GroupBox grpTikaDisp;
		private RadioButton rdoTikaDispOff;
		private RadioButton rdoTikaDispOn;
		private GroupBox grpTikaFont;
		private ComboBox cboTikaFont;
		private TextBox txtTikaFontSize;
		private Label lblTikaFontSize;
		private PictureBox picTikaForeColor;
		private Label lblTikaForeColor;
		private GroupBox grpSzkText;
		private GroupBox grpSzkImage;
		private CheckBox chkSzkImage;
		private Label lblSzkImage;
		private GroupBox grpSzkFont;
		private ComboBox cboSzkFont;
		private PictureBox picSzkForeColor;
		private TextBox txtSzkFontSize;
		private Label lblSzkForeColor;
		private Label lblSzkFontSize;
		private GroupBox grpSzkTextDisp;
		private RadioButton rdoSzkPrice;
		private RadioButton rdoSzkNumPrice;
		private RadioButton rdoSzkNum;
		private GroupBox grpSzkDisp;
		private RadioButton rdoSzkDispOff;
		private RadioButton rdoSzkDispOn;
		private GroupBox grpBaiDisp;
		private RadioButton rdoBaiDispOff;
		private RadioButton rdoBaiDispOn;
		private GroupBox grpEtcDisp;
		private Panel pnlEtcRsnOther;
		private RadioButton rdoEtcRsnOther1;
		private Label lblEtcRsnOther;
		private RadioButton rdoEtcRsnOther2;
		private RadioButton rdoEtcRsnOther3;
		private Panel pnlEtcRsn;
		private RadioButton rdoEtcRsn3;
		private RadioButton rdoEtcRsn2;
		private RadioButton rdoEtcRsn1;
		private Label lblEtcRsn;
		private Panel pnlEtcKjn;
		private RadioButton rdoEtcKjn3;
		private RadioButton rdoEtcKjn2;
		private RadioButton rdoEtcKjn1;
		private Label lblEtcKjn;
		private Panel pnlEtcHjn;
		private RadioButton rdoEtcHjn3;
		private RadioButton rdoEtcHjn2;
		private RadioButton rdoEtcHjn1;
		private Label lblEtcHjn;
		private Panel pnlEtcSzk;
		private RadioButton rdoEtcSzk3;
		private RadioButton rdoEtcSzk2;
		private RadioButton rdoEtcSzk1;
		private Label lblEtcSzk;
		private Panel pnlEtcHouse;
		private Label lblEtcHouse;
		private Panel pnlEtcName;
		private Label lblEtcName;
		private GroupBox grpCityMain;
		private ComboBox cboCityMainPref;
		private ComboBox cboCityMain;
		private GroupBox grpCityEtc;
		private ListBox lstCityEtcOn;
		private ComboBox cboCityEtcOff;
		private Label lblCityEtcOff;
		private ListBox lstCityEtcOff;
		private Button btnCityEtcOn;
		private Button btnCityEtcOnAll;
		private Button btnCityEtcOnClear;
		private Button btnCityEtcOff;
		private Button btnCityEtcOffClear;
		private Button btnCityEtcOffAll;
		private GroupBox grpBackMap;
		private ListBox lstBackMap;
		private Panel pnlBackMap;
		private Label lblBackMapFont;
		private ComboBox cboBackMapFont;
		private Label lblBackMapMark;
		private ComboBox cboBackMapMark;
		private ComboBox cboBackMapStyle;
		private Label lblBackMapStyle;
		private Label lblBackMapColor;
		private Label lblBackMapSize;
		private PictureBox picBackMapColor;
		private TextBox txtBackMapSize;
		private Button btnBackMapDel;
		private Button btnBackMapAdd;
		/// <summary>
		/// These image controls are public, unlike the rest, so code outside the form can read or
		/// change them directly.
		/// </summary>
		public Label imgHjn1;
		public Label imgHjn2;
		public Label imgHjn3;
		public Label imgKjn1;
		public Label imgKjn2;
		public Label imgKjn3;
		public PictureBox imgSzk1;
		public PictureBox imgSzk2;
		public PictureBox imgSzk3;
		private TabPage tpgRij;
		private GroupBox grpRijDisp;
		private RadioButton rdoRijDispOff;
		private RadioButton rdoRijDispOn;
		public PictureBox imgRsn3;
		public PictureBox imgRsn2;
		public PictureBox imgRsn1;
		public PictureBox imgRsnOther3;
		public PictureBox imgRsnOther2;
		public PictureBox imgRsnOther1;
		private RadioButton rdoEtcBuildingOff;
		private RadioButton rdoEtcBuildingOn;
		private RadioButton rdoEtcTimeiOff;
		private RadioButton rdoEtcTimeiOn;
		/// <summary>
		/// One color dialog field; none of the shown members open it.
		/// </summary>
		private ColorDialog cdlColor;
		private Panel pnlDays;
		private DataGrid grdInvDay;
		private DataGrid grdChikaInvDay;
		private DataGrid grdChikaPubDay;
		private DataGrid grdSozokDay;
		/// <summary> 
		/// 必要なデザイナ変数。
		/// </summary>
		private System.ComponentModel.Container components;

		private ComboBox cboJkoFont;
		private PictureBox picJkoForeColor;
		private TextBox txtJkoFontSize;
		private Label label1;
		private Label label2;
		private GroupBox grpJkoText;
		private CheckBox chkDispJitenResult;
		private CheckBox chkMapScale;
		private Label lblJiten1;
        private Label lblJiten2;
        private Label lblJiten3;
        private GroupBox grpHyokaJiten;
        private TextBox txtJiten;
        private TextBox txtJiten2;
        private TextBox txtJiten3;
        private Label lblCityEtcOn;
        private CPanelDays panelDays1;
        private CUDays uDays1;
        private GroupBox grpDataMain;
        private ComboBox cboDataMain;
        private Label lblVersion;

		/// <summary>
		/// Requires a non-null EditFigure with a non-null RsnCommon, because both are dereferenced
		/// before the constructor returns.
		/// </summary>
		public frmSetDisp(CEditFigure EditFigure)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

            // Runs after InitializeComponent, since the controls only exist from then on. Any
            // designer-set text in the three boxes is replaced with an empty string.
            this.txtJiten.Text  = "";
            this.txtJiten2.Text = "";
            this.txtJiten3.Text = "";
			m_EditFigure = EditFigure;

			// Each button's Tag holds the list box it belongs to. For example, code that receives
			// btnHjnKoumoku as the sender can cast its Tag to reach lstHjnKoumoku.
			btnRsnKoumoku.Tag = lstRsnKoumoku;
			btnHjnKoumoku.Tag = lstHjnKoumoku;
			btnTikaKoumoku.Tag = lstTikaKoumoku;

			// The list boxes carry their DataKind in Tag. Together with the button tags above,
			// this gives two steps from a button to its data kind: button, then list, then kind.
			lstRsnKoumoku.Tag = DataKind.Rsn;
			lstHjnKoumoku.Tag = DataKind.Hjn;
			lstTikaKoumoku.Tag = DataKind.Tika;

			// Each font-size box is tagged with its kind. The fifth box, txtJkoFontSize, is paired
			// with DataKind.Rij, not a Jko value.
			txtRsnFontSize.Tag = DataKind.Rsn;
			txtHjnFontSize.Tag = DataKind.Hjn;
			txtTikaFontSize.Tag = DataKind.Tika;
			txtSzkFontSize.Tag = DataKind.Szk;
			txtJkoFontSize.Tag = DataKind.Rij;

			// This must come after m_EditFigure is assigned, because it reads
			// m_EditFigure.RsnCommon.
			m_DispMapSelect = new CDispMapSelect(m_EditFigure.RsnCommon);

			// The page is removed in every mode, not only ViewOnly. The tpgBackMap field still
			// references it, so it stays reachable but is not shown in tabMain.
			tabMain.TabPages.Remove(tpgBackMap);

			// Only ViewOnly changes the layout here. Every other AppMode keeps tpgBai and the
			// captions set by the designer.
			if(m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly)
			{
				// Removing the page hides it from tabDisp, but the controls on it stay in their
				// fields.
				tabDisp.TabPages.Remove(tpgBai);

				// The captions of both city groups and the on and off list labels are replaced
				// with wording for this mode.
				grpCityMain.Text = "最初に表示する市区町村の選定";
				grpCityEtc.Text = "その他の市区町村の選定";
				lblCityEtcOn.Text = "表示の対象とする市区町村の選定";
                // Each relabeled caption label gets a new Font object: same face, 9.75 points,
                // regular style, measured in points.
                lblCityEtcOn.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
				lblCityEtcOff.Text = "表示させない市区町村の選定";
                lblCityEtcOff.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
                // The two move buttons' texts are also replaced to match the new list labels, so
                // the button captions stay consistent with the lists they move items between.
                btnCityEtcOff.Text = "≪ 表示の対象とする市区町村へ";
                btnCityEtcOn.Text = "表示させない市区町村へ ≫";
			}

            // The data group is made visible in every mode, after any ViewOnly changes.
            grpDataMain.Visible =true;
            grpDataMain.Visible = true;

            // The version text is set in code at construction, so it overrides whatever the
            // designer placed in lblVersion.
            lblVersion.Text = "Version 4.0.0";


			//起動時必ず市区町村選定タブから表示 
			tabMain.SelectTab(tpgCity);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true when called through Dispose(). Only then are managed components
			// released; on the finalizer path, only base.Dispose runs.
			if( disposing )
			{
				// components stays null when the designer created no container-managed components,
				// so the check avoids a NullReferenceException.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// This is called on both paths so that the Form base class always releases its own
			// handle and child controls.
			base.Dispose( disposing );
		}
	}
}
