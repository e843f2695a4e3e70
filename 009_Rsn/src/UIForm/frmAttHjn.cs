/*
 * Shows, edits or registers one standard residential lot held in a CHjnData. SetData(mode) picks
 * the effective mode, applies read-only styling and copies the fields into the controls, recording
 * the lot number and base-lot flag as shown. The edit button runs UpdateData, which validates the
 * input and writes the controls back into CHjnData. In Edit mode it also updates the database and,
 * when the number or flag changed, the map figure; in Add mode the form returns OK instead.
 * Closing the form closes the shared connection.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 標準宅地属性表示フォーム
	/// 表示（View）・編集（Edit：更新ボタンでＤＢを更新）・登録（Add：登録ボタンで値をCHjnDataに入れてOKを返す）。
	/// 編集対象でない市区町村の標準宅地は閲覧専用（OnlyView）で表示する。
	/// </summary>
	public class frmAttHjn : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtHjnNum;
		private System.Windows.Forms.ComboBox cboKijun;
		private System.Windows.Forms.TextBox txtJyuusyo;
		private System.Windows.Forms.ComboBox cboTiku;
		private System.Windows.Forms.TextBox txtPrice;
		private System.Windows.Forms.TextBox txtAreaNum;
		private System.Windows.Forms.TextBox[] txtKikan = new TextBox[3];
		private System.Windows.Forms.TextBox[] txtJiten = new TextBox[3];
		private System.Windows.Forms.TextBox[] txtAfterPrice = new TextBox[3];
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// Effective mode after SetData, which may be OnlyView even when Edit was requested.
		/// </summary>
		private FormMode m_Mode;
		private CHjnData m_HjnData;
		private CRsnCommon m_RsnCommon;
		private bool m_bEdit;
		/// <summary>
		/// Number and flag as last loaded; UpdateData compares against them for the duplicate check
		/// and the map update.
		/// </summary>
		private string m_NumBefore;
		private string m_FlgBefore;

		public frmAttHjn(FormMode mode, CHjnData data)
		{
			InitializeComponent();
			m_HjnData = data;
			m_RsnCommon = data.EditFigure.RsnCommon;
			SetData(mode);
		}

		/// <summary>属性を更新したか</summary>
		public bool IsEdit
		{
			get { return m_bEdit; }
		}

		/// <summary>
		/// 表示中の画面に別の標準宅地の属性を表示する（編集対象でない市区町村は閲覧専用）
		/// </summary>
		public void SetData(FormMode mode)
		{
			m_Mode = mode;
			// Add mode skips the city check; any other mode for a lot outside the edit city
			// becomes view-only.
			if (m_Mode != FormMode.Add && m_HjnData.CityCode != m_RsnCommon.EditCityCode)
			{
				m_Mode = FormMode.OnlyView;
			}
			SetFormStyle();
			SetData();
		}

		private void SetFormStyle()
		{
			bool edit = (m_Mode == FormMode.Add || m_Mode == FormMode.Edit);
			Color back = edit ? Color.White : Color.FromArgb(224, 224, 224);
			// txtAreaNum and the txtKikan boxes are left out, so they stay read-only as set in
			// InitializeComponent whatever the mode.
			foreach (Control c in new Control[] { txtHjnNum, txtJyuusyo, txtPrice, txtJiten[0], txtJiten[1], txtJiten[2],
				txtAfterPrice[0], txtAfterPrice[1], txtAfterPrice[2] })
			{
				((TextBox)c).ReadOnly = !edit;
				c.BackColor = back;
			}
			cboKijun.Enabled = edit;
			cboTiku.Enabled = edit;
			btnEdit.Visible = edit;
			btnEdit.Text = (m_Mode == FormMode.Add) ? "登録" : "更新";
			btnClose.Text = (m_Mode == FormMode.Add) ? "キャンセル" : "閉じる";
		}

		internal static void SetList(ComboBox cbo, ArrayList list, string val)
		{
			// Cloned so that inserting the blank first item leaves the list held by CHjnData
			// unchanged; a null value selects that blank item.
			ArrayList a = (ArrayList)list.Clone();
			a.Insert(0, new CAttDataListItem("", ""));
			cbo.DataSource = a;
			cbo.DisplayMember = CAttDataListItem.DISPMEMBER;
			cbo.ValueMember = CAttDataListItem.VALUEMEMBER;
			cbo.SelectedValue = val ?? "";
		}

		public void SetData()
		{
			txtHjnNum.Text = m_HjnData.HyojnTakuNo;
			txtJyuusyo.Text = m_HjnData.Jyuusyo;
			txtPrice.Text = m_RsnCommon.KakakuSenTani(m_HjnData.Price, m_Mode);
			txtAreaNum.Text = m_HjnData.RuijiNo;
			string[] kikan = { m_HjnData.Kikan1, m_HjnData.Kikan2, m_HjnData.Kikan3 };
			string[] jiten = { m_HjnData.Jiten1, m_HjnData.Jiten2, m_HjnData.Jiten3 };
			string[] price = { m_HjnData.JitenPrice1, m_HjnData.JitenPrice2, m_HjnData.JitenPrice3 };
			for (int i = 0; i < 3; i++)
			{
				txtKikan[i].Text = kikan[i];
				txtJiten[i].Text = jiten[i];
				txtAfterPrice[i].Text = m_RsnCommon.KakakuSenTani(price[i], m_Mode);
			}
			SetList(cboKijun, m_HjnData.m_TakuList, m_HjnData.KijnTakuFlg);
			SetList(cboTiku, m_HjnData.m_YoutoList, m_HjnData.Tikukubun);
			// Snapshot is retaken on every reload, including after a successful update, so the
			// next update compares against the saved values.
			m_NumBefore = m_HjnData.HyojnTakuNo;
			m_FlgBefore = m_HjnData.KijnTakuFlg;
		}

		/// <summary>
		/// 入力チェックの後、CHjnData に値を入れる。編集モードではＤＢと地図の図形を更新する。
		/// </summary>
		private bool UpdateData()
		{
			// Uppercased before the checks, so the duplicate check and the stored number both use
			// the uppercase form.
			txtHjnNum.Text = txtHjnNum.Text.ToUpper();
			if (txtHjnNum.Text.Length < 1 || !CRsnAttCmn.CheckStringSpace(txtHjnNum.Text))
			{
				MessageBox.Show("標準宅地番号が未入力です。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtHjnNum.Focus();
				return false;
			}
			// Skipped when the number is unchanged, so re-saving a lot does not match its own
			// record; the check uses the edit city code.
			if (m_NumBefore != txtHjnNum.Text && m_HjnData.IsExistNum(m_RsnCommon.EditCityCode, txtHjnNum.Text))
			{
				MessageBox.Show("入力された標準宅地番号は既に登録されています。\n他の番号を入力して下さい。", "シミュレーションプログラム",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtHjnNum.Focus();
				return false;
			}
			// Validation stops at the first field that fails.
			if (!CRsnAttCmn.CheckStringNum(txtPrice)) return false;
			for (int i = 0; i < 3; i++)
			{
				if (!CRsnAttCmn.CheckStringDouble(txtJiten[i])) return false;
				if (!CRsnAttCmn.CheckStringNum(txtAfterPrice[i])) return false;
			}
			if (m_Mode == FormMode.Edit)
			{
				if (MessageBox.Show("属性を更新しますがよろしいですか？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return false;
				}
			}

			m_HjnData.HyojnTakuNo = txtHjnNum.Text;
			// SelectedValue is the item's value string; the inserted blank item gives "".
			m_HjnData.KijnTakuFlg = (string)cboKijun.SelectedValue;
			m_HjnData.Jyuusyo = txtJyuusyo.Text;
			m_HjnData.Tikukubun = (string)cboTiku.SelectedValue;
			m_HjnData.Price = txtPrice.Text;
			m_HjnData.Jiten1 = txtJiten[0].Text;
			m_HjnData.Jiten2 = txtJiten[1].Text;
			m_HjnData.Jiten3 = txtJiten[2].Text;
			m_HjnData.JitenPrice1 = txtAfterPrice[0].Text;
			m_HjnData.JitenPrice2 = txtAfterPrice[1].Text;
			m_HjnData.JitenPrice3 = txtAfterPrice[2].Text;
			// Add mode stops here without touching the database; the filled CHjnData is what the
			// caller gets back with OK.
			if (m_Mode != FormMode.Edit)
			{
				return true;
			}

			// Set before the database update starts, so it stays true even if that update throws.
			m_bEdit = true;
			m_RsnCommon.SetMainText("属性を更新中…");
			// The menu stays disabled during the update and is re-enabled in finally, even when
			// Update throws.
			m_RsnCommon.MainForm.SetMenuEnabled(false);
			try
			{
				m_HjnData.Update();
				// 基準宅地FLG・番号が変わったときは地図の図形も更新する
				UpdateField update = UpdateField.None;
				if (m_FlgBefore != m_HjnData.KijnTakuFlg) update |= UpdateField.Flag;
				if (m_NumBefore != m_HjnData.HyojnTakuNo) update |= UpdateField.Num;
				if (update != UpdateField.None)
				{
					m_HjnData.UpdateAttr(update);
				}
				// Reloads the controls and the number and flag snapshots from the saved object.
				SetData();
			}
			finally
			{
				m_RsnCommon.SetMainText("");
				m_RsnCommon.MainForm.SetMenuEnabled(true);
			}
			return true;
		}

		/// <summary>項目名のラベルを置く（属性画面で共通）</summary>
		internal static void AddLabel(Control parent, string name, int y, int x)
		{
			Label lbl = new Label();
			lbl.Text = name;
			// Offset by 3 so the label text lines up with a 19-pixel text box at the same y.
			lbl.Location = new Point(x, y + 3);
			lbl.Size = new Size(100, 16);
			parent.Controls.Add(lbl);
		}

		/// <summary>項目名のラベルと値のテキストボックスを１行置く（属性画面で共通）</summary>
		internal static TextBox AddRow(Control parent, string name, int y, int x, int width)
		{
			AddLabel(parent, name, y, x);
			TextBox txt = new TextBox();
			// The box starts 104 pixels right of the label, leaving 4 pixels after the 100-pixel
			// label.
			txt.Location = new Point(x + 104, y);
			txt.Size = new Size(width, 19);
			parent.Controls.Add(txt);
			return txt;
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.cboKijun = new System.Windows.Forms.ComboBox();
			this.cboTiku = new System.Windows.Forms.ComboBox();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.txtHjnNum = AddRow(this, "標準宅地番号", 12, 12, 120);
			this.txtHjnNum.Name = "txtHjnNum";
			AddLabel(this, "基準宅地", 36, 12);
			this.cboKijun.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboKijun.Location = new System.Drawing.Point(116, 36);
			this.cboKijun.Name = "cboKijun";
			this.cboKijun.Size = new System.Drawing.Size(120, 20);
			this.txtJyuusyo = AddRow(this, "所在", 60, 12, 300);
			this.txtJyuusyo.Name = "txtJyuusyo";
			AddLabel(this, "地区区分", 84, 12);
			this.cboTiku.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTiku.Location = new System.Drawing.Point(116, 84);
			this.cboTiku.Name = "cboTiku";
			this.cboTiku.Size = new System.Drawing.Size(160, 20);
			this.txtPrice = AddRow(this, "価格(円/㎡)", 108, 12, 120);
			this.txtPrice.Name = "txtPrice";
			// 状況類似地域番号は標準宅地を含む状況類似地域の図形から決まるので表示だけ
			this.txtAreaNum = AddRow(this, "状況類似地域番号", 132, 12, 120);
			this.txtAreaNum.Name = "txtAreaNum";
			this.txtAreaNum.ReadOnly = true;
			for (int i = 0; i < 3; i++)
			{
				this.txtKikan[i] = AddRow(this, "時点修正" + (i + 1), 160 + i * 24, 12, 80);
				this.txtKikan[i].ReadOnly = true;
				this.txtJiten[i] = AddRow(this, "修正率", 160 + i * 24, 204, 50);
				this.txtJiten[i].Name = "txtJiten" + (i + 1);
				this.txtAfterPrice[i] = AddRow(this, "修正後価格", 160 + i * 24, 362, 90);
				this.txtAfterPrice[i].Name = "txtAfterPrice" + (i + 1);
			}
			this.btnEdit.Location = new System.Drawing.Point(376, 240);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(80, 28);
			this.btnEdit.Text = "更新";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(472, 240);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 28);
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmAttHjn
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(568, 280);
			this.Controls.Add(this.cboKijun);
			this.Controls.Add(this.cboTiku);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnClose);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAttHjn";
			this.ShowInTaskbar = false;
			this.Text = "標準宅地属性";
			this.Load += new System.EventHandler(this.frmAttHjn_Load);
			this.Closed += new System.EventHandler(this.frmAttHjn_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmAttHjn_Load(object sender, System.EventArgs e)
		{
			this.Location = CRsnCommon.GetLocation();
		}

		private void frmAttHjn_Closed(object sender, System.EventArgs e)
		{
			// Runs on every close, including Cancel and closes in view-only mode.
			m_RsnCommon.CloseConnction();
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			bool ret = false;
			try
			{
				// An exception is shown and leaves ret false, so the form stays open in every
				// mode.
				ret = UpdateData();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			// 登録は成功したらOKで閉じる。更新は画面を開いたままにする
			if (ret && m_Mode == FormMode.Add)
			{
				// An Edit-mode update leaves the form open showing the reloaded values.
				this.DialogResult = DialogResult.OK;
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Cancel is returned even after Edit-mode updates; callers can tell whether anything
			// was saved from IsEdit.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
