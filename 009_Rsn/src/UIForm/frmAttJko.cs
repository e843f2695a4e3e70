/*
 * Shows and edits the attributes of one similar-situation area held in a CJkoData: area number,
 * use zone, main street number, and three time-correction periods with their rates. SetData(mode)
 * works out the effective mode, locks or unlocks the inputs, and then calls SetData(), which
 * copies the data into the controls and takes a snapshot of the current values. The edit button
 * runs UpdateData, which validates the input and writes it back to the CJkoData. In Edit mode it
 * also updates the database and runs one follow-up update for each value that differs from the
 * snapshot. In Add mode it only fills the data and lets the form return OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 状況類似地域属性表示フォーム
	/// 表示（View）・編集（Edit：更新ボタンでＤＢを更新）・登録（Add：登録ボタンで値をCJkoDataに入れてOKを返す）。
	/// 更新では、番号・用途地域・時点修正率の変更を地域内の路線価・標準宅地へ伝え、主要な街路を切り替える。
	/// </summary>
	public class frmAttJko : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtJkoNo;
		private System.Windows.Forms.ComboBox cboYouto;
		private System.Windows.Forms.TextBox txtGairoNo;
		/// <summary>
		/// The period boxes are made read-only in InitializeComponent and are left out of SetData's
		/// lock loop, so only the rates in txtJiten can be edited.
		/// </summary>
		private System.Windows.Forms.TextBox[] txtKikan = new TextBox[3];
		private System.Windows.Forms.TextBox[] txtJiten = new TextBox[3];
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnClose;

		private FormMode m_Mode;
		private CJkoData m_JkoData;
		private CRsnCommon m_RsnCommon;
		/// <summary>
		/// These snapshots are taken by SetData(). UpdateData compares the saved values against
		/// them to decide which follow-up updates to run, so they must be refreshed after each
		/// successful update.
		/// </summary>
		private string m_JkoNoBefore;
		private string m_YoutoBefore;
		private string m_GairoNoBefore;
		private string m_JitenBefore;

		public frmAttJko(FormMode mode, CJkoData data)
		{
			InitializeComponent();
			m_JkoData = data;
			m_RsnCommon = data.EditFigure.RsnCommon;
			// This must come after m_RsnCommon is assigned, because SetData reads EditCityCode
			// from it.
			SetData(mode);
			// 路線現況データ入力：地域の主要な街路の価格形成要因を選ぶ画面をこの画面の下に出す
			if (mode == FormMode.AddFactor) this.Load += new EventHandler(this.ShowAddFactor);
		}

		/// <summary>
		/// Runs on Load so this form already exists as the owner. Looks up the EL of the road
		/// flagged as the main street for this area; ExecuteScalar gives null when no row matches,
		/// and that null is passed on to frmAddFactor.
		/// </summary>
		private void ShowAddFactor(object sender, EventArgs e)
		{
			string el;
			using (System.Data.OleDb.OleDbCommand cmd = m_RsnCommon.GetConnection(m_JkoData.CityCode, true).CreateCommand())
			{
				cmd.CommandText = "SELECT EL FROM M_ROSEN WHERE 状況類似番号 = ? AND 主要街路FLG = '1'";
				// OleDb binds the ? placeholders by position, not by name. A null area number is
				// sent as an empty string.
				cmd.Parameters.AddWithValue("状況類似番号", m_JkoData.JkoNo ?? "");
				el = cmd.ExecuteScalar() as string;
			}
			frmAddFactor frm = new frmAddFactor(m_JkoData, el, m_JkoData.CityCode, this);
			frm.InitForm();
			frm.Show(this);
		}

		/// <summary>
		/// 表示中の画面に別の状況類似地域の属性を表示する（編集対象でない市区町村は閲覧専用）
		/// </summary>
		public void SetData(FormMode mode)
		{
			m_Mode = mode;
			// Add mode is never downgraded. Any other mode becomes OnlyView when the area's city
			// is not the city being edited.
			if (m_Mode != FormMode.Add && m_JkoData.CityCode != m_RsnCommon.EditCityCode)
			{
				m_Mode = FormMode.OnlyView;
			}
			bool edit = (m_Mode == FormMode.Add || m_Mode == FormMode.Edit);
			foreach (TextBox t in new TextBox[] { txtJkoNo, txtGairoNo, txtJiten[0], txtJiten[1], txtJiten[2] })
			{
				t.ReadOnly = !edit;
				t.BackColor = edit ? Color.White : Color.FromArgb(224, 224, 224);
			}
			cboYouto.Enabled = edit;
			btnEdit.Visible = edit;
			btnEdit.Text = (m_Mode == FormMode.Add) ? "登録" : "更新";
			btnClose.Text = (m_Mode == FormMode.Add) ? "キャンセル" : "閉じる";
			SetData();
		}

		public void SetData()
		{
			txtJkoNo.Text = m_JkoData.JkoNo;
			txtGairoNo.Text = m_JkoData.GairoNo;
			string[] kikan = { m_JkoData.Kikan1, m_JkoData.Kikan2, m_JkoData.Kikan3 };
			string[] jiten = { m_JkoData.Jiten1, m_JkoData.Jiten2, m_JkoData.Jiten3 };
			for (int i = 0; i < 3; i++)
			{
				txtKikan[i].Text = kikan[i];
				txtJiten[i].Text = jiten[i];
			}
			frmAttHjn.SetList(cboYouto, m_JkoData.m_YoutoList, m_JkoData.Yuto);
			m_JkoNoBefore = m_JkoData.JkoNo;
			m_YoutoBefore = m_JkoData.Yuto;
			m_GairoNoBefore = m_JkoData.GairoNo;
			// Rates "0.98", "" and "1.02" are stored as "0.98//1.02", so a change in any one of
			// the three shows up as a different string.
			m_JitenBefore = string.Join("/", jiten);
		}

		/// <summary>
		/// 入力チェックの後、CJkoData に値を入れる。編集モードではＤＢと地図の図形を更新する。
		/// </summary>
		private bool UpdateData()
		{
			// The area number is only upper-cased, while the street number is also trimmed. Both
			// are written back to the boxes so the user sees the normalized text.
			txtJkoNo.Text = txtJkoNo.Text.ToUpper();
			txtGairoNo.Text = txtGairoNo.Text.Trim().ToUpper();
			if (txtJkoNo.Text.Length < 1 || !CRsnAttCmn.CheckStringSpace(txtJkoNo.Text))
			{
				MessageBox.Show("状況類似地域番号が未入力です。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtJkoNo.Focus();
				return false;
			}
			// The duplicate check runs only when the number changed, so an unchanged number never
			// collides with itself.
			if (m_JkoNoBefore != txtJkoNo.Text && m_JkoData.IsExistNum(m_RsnCommon.EditCityCode, txtJkoNo.Text))
			{
				MessageBox.Show("入力された状況類似地域番号は既に登録されています。\n他の番号を入力して下さい。", "シミュレーションプログラム",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtJkoNo.Focus();
				return false;
			}
			if (!CRsnAttCmn.CheckSyuYouGairoNo(txtGairoNo.Text))
			{
				MessageBox.Show("主要な街路の路線番号が不正です。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtGairoNo.Focus();
				return false;
			}
			// 主要な街路は地域内の路線から選ぶ（登録時は地域内にまだ路線がない）
			if (m_Mode == FormMode.Edit && txtGairoNo.Text.Length > 0 && txtGairoNo.Text != m_GairoNoBefore
				&& !m_JkoData.IsExistMainGairoRsnNum(m_RsnCommon.EditCityCode, txtGairoNo.Text))
			{
				MessageBox.Show("指定した路線番号はこの状況類似地域にありません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtGairoNo.Focus();
				return false;
			}
			for (int i = 0; i < 3; i++)
			{
				// The first rate that fails CheckStringDouble stops the update; no message is
				// shown here.
				if (!CRsnAttCmn.CheckStringDouble(txtJiten[i])) return false;
			}
			if (m_Mode == FormMode.Edit)
			{
				if (MessageBox.Show("属性を更新しますがよろしいですか？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return false;
				}
			}

			m_JkoData.JkoNo = txtJkoNo.Text;
			m_JkoData.Yuto = (string)cboYouto.SelectedValue;
			m_JkoData.GairoNo = txtGairoNo.Text;
			m_JkoData.Jiten1 = txtJiten[0].Text;
			m_JkoData.Jiten2 = txtJiten[1].Text;
			m_JkoData.Jiten3 = txtJiten[2].Text;
			// In any mode other than Edit, only the data object is filled, and btnEdit_Click turns
			// true into DialogResult.OK for Add.
			if (m_Mode != FormMode.Edit)
			{
				return true;
			}

			m_RsnCommon.SetMainText("属性を更新中…");
			m_RsnCommon.MainForm.SetMenuEnabled(false);
			// If an update throws, finally still re-enables the menu, and the exception reaches
			// btnEdit_Click, which shows it.
			try
			{
				m_JkoData.Update();
				UpdateField update = UpdateField.None;
				if (m_JkoNoBefore != m_JkoData.JkoNo)
				{
					m_JkoData.UpDateChangeJkoNo(m_JkoNoBefore, m_JkoData.JkoNo);
					update |= UpdateField.Num;
				}
				if (m_YoutoBefore != m_JkoData.Yuto)
				{
					// This passes the new number, so it has to run after the renumbering above.
					m_JkoData.UpDateChangeYouto(m_JkoData.JkoNo, m_JkoData.Yuto);
					update |= UpdateField.Flag;
				}
				string[] jiten = { m_JkoData.Jiten1, m_JkoData.Jiten2, m_JkoData.Jiten3 };
				if (m_JitenBefore != string.Join("/", jiten))
				{
					m_JkoData.ReflectJitenRitu(jiten);
				}
				// Clearing the street number does not switch the main street; only a changed,
				// non-empty number does.
				if (m_GairoNoBefore != m_JkoData.GairoNo && m_JkoData.GairoNo.Length > 0)
				{
					m_JkoData.ChagneMainGairo(m_JkoData.GairoNo);
				}
				// The flags are collected so UpdateAttr runs once. When both the number and the
				// zone change, it gets Num | Flag.
				if (update != UpdateField.None)
				{
					m_JkoData.UpdateAttr(update);
				}
				SetData();
			}
			finally
			{
				m_RsnCommon.SetMainText("");
				m_RsnCommon.MainForm.SetMenuEnabled(true);
			}
			return true;
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.cboYouto = new System.Windows.Forms.ComboBox();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.txtJkoNo = frmAttHjn.AddRow(this, "状況類似地域番号", 12, 12, 120);
			this.txtJkoNo.Name = "txtJkoNo";
			frmAttHjn.AddLabel(this, "用途地域", 36, 12);
			this.cboYouto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboYouto.Location = new System.Drawing.Point(116, 36);
			this.cboYouto.Name = "cboYouto";
			this.cboYouto.Size = new System.Drawing.Size(160, 20);
			this.txtGairoNo = frmAttHjn.AddRow(this, "主要な街路", 60, 12, 120);
			this.txtGairoNo.Name = "txtGairoNo";
			for (int i = 0; i < 3; i++)
			{
				this.txtKikan[i] = frmAttHjn.AddRow(this, "時点修正" + (i + 1), 88 + i * 24, 12, 80);
				this.txtKikan[i].ReadOnly = true;
				this.txtJiten[i] = frmAttHjn.AddRow(this, "修正率", 88 + i * 24, 204, 50);
				this.txtJiten[i].Name = "txtJiten" + (i + 1);
			}
			this.btnEdit.Location = new System.Drawing.Point(184, 168);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(80, 28);
			this.btnEdit.Text = "更新";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(280, 168);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 28);
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmAttJko
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(376, 208);
			this.Controls.Add(this.cboYouto);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnClose);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAttJko";
			this.ShowInTaskbar = false;
			this.Text = "状況類似地域属性";
			this.Load += new System.EventHandler(this.frmAttJko_Load);
			this.Closed += new System.EventHandler(this.frmAttJko_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmAttJko_Load(object sender, System.EventArgs e)
		{
			this.Location = CRsnCommon.GetLocation();
		}

		private void frmAttJko_Closed(object sender, System.EventArgs e)
		{
			m_RsnCommon.CloseConnction();
		}

		/// <summary>
		/// When UpdateData throws, ret stays false, so the form stays open in every mode.
		/// </summary>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			bool ret = false;
			try
			{
				ret = UpdateData();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			if (ret && m_Mode == FormMode.Add)
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
