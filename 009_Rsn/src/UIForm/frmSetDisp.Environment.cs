/*
 * Lets the user edit display settings for several label kinds, each kept as a group of radio
 * buttons, price and font combos, item lists and color boxes. ReadEnvironment opens an OleDb
 * connection, fills the combos, loads the shared EnvInfo from the database and copies its values
 * into the controls. On OK, SetInfo copies the controls back into that same EnvInfo object and
 * WriteEnvironment saves it; RsnCommon is then refreshed and the map is redrawn. The SetXxxSample
 * methods rebuild a preview label from the current control state whenever a related control
 * changes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Rsn.UIForm
{
	public partial class frmSetDisp : System.Windows.Forms.Form
	{
		/// <summary>
		/// Load runs in a fixed order: relabel the form for ViewOnly mode (or place it at
		/// CRsnCommon.GetLocation otherwise), read the settings, build the previews, then
		/// initialise uDays1. SetHyokaJiten runs only in ViewOnly mode, which matches
		/// WriteHyokaJiten in btnOK_Click.
		/// </summary>
		private void frmSetDisp_Load(object sender, System.EventArgs e)
		{
			if (m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly)
			{
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				this.Text = "環境設定";
				this.tpgBai.Hide();
				this.tabDisp.SelectedTab = this.tpgRsn;
				this.grpCityMain.Text = "最初に表示する市区町村の選定";
				this.grpCityEtc.Text = "その他の市区町村の選定";
				this.lblCityEtcOn.Text = "表示の対象とする市区町村の選定";
				this.lblCityEtcOn.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
				this.lblCityEtcOff.Text = "表示させない市区町村の選定";
				this.lblCityEtcOff.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
				this.btnCityEtcOff.Text = "≪ 表示の対象とする市区町村へ";
				this.btnCityEtcOn.Text = "表示させない市区町村へ ≫";
			}
			else
			{
				this.Location = CRsnCommon.GetLocation();
			}
			// A failed read is reported but not rethrown, so the dialog still opens and any
			// control that was not filled keeps its designer default.
			try
			{
				ReadEnvironment();
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			// The previews are built after ReadEnvironment so that they show the loaded modes,
			// fonts and colors.
			SetRsnSample();
			SetHjnSample();
			SetTikaSample();
			this.pnlDays.Visible = false;
			this.panelDays1.Visible = false;
			this.uDays1.Init(this.m_EditFigure, this);
			if (m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly)
			{
				SetHyokaJiten(m_EditFigure.RsnCommon.EditCityCode);
			}
			SetInstMap();
		}

		/// <summary>
		/// Each save step runs in order. SetPassWord or SetEditCityCode can stop the save by
		/// returning false, which leaves the dialog open with nothing written. An exception is
		/// shown and also keeps the dialog open, but any step that ran before it has already been
		/// saved.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				//パスワード変更
				if (this.SetPassWord() == false)
				{
					return;
				}

				//表示でき市区町村選択
				if (this.SetEditCityCode() == false)
				{
					return;
				}

				// The map selection is saved to the database before the environment values are
				// written.
				m_DispMapSelect.SaveDB(m_EditFigure.RsnCommon, this);

				// WriteEnvironment fills the shared EnvInfo from the controls and saves it;
				// RsnCommon.SetEnvironment runs after it so that RsnCommon picks up the saved
				// values.
				WriteEnvironment();
				m_EditFigure.RsnCommon.SetEnvironment();
				m_EditFigure.RsnCommon.SetDispMapSelect(m_DispMapSelect);
				// 属性マスターDB再読込み
				m_EditFigure.RsnCommon.SetMapAttrInfo();

				// 利用日数設定
				uDays1.WriteDays();

				// The evaluation-point value is written only in ViewOnly mode; in other modes
				// SetInfo has already set HyokaJiten to 0.
				if (m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly)
				{
					WriteHyokaJiten();
				}
				// The layer drawing and cached display text are rebuilt before the map control is
				// invalidated, so the repaint uses the new settings.
				m_EditFigure.SetULayerDraw();
				m_EditFigure.RsnCommon.ClearDispText();
				m_EditFigure.RsnCommon.MapCtrl1.InvalidateCtrl();

				m_EditFigure.RsnCommon.VersionUp_RsnK_AttMdb();

				//日数再読み込み
				m_EditFigure.RsnCommon.WriteMapView0052DataDay(m_EditFigure.RsnCommon.EditCityCode);
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
				return;
			}
			
			// The result is set only when every step succeeded; assigning DialogResult closes the
			// modal dialog.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// One handler serves every color box. The PictureBox BackColor is the stored value:
		/// ReadEnvironment loads it from the font ForeColor and SetInfo reads it back. All four
		/// previews are refreshed because the handler does not know which group the box belongs to.
		/// </summary>
		private void picForeColor_Click(object sender, System.EventArgs e)
		{
			PictureBox pic = sender as PictureBox;
			if (pic == null)
			{
				return;
			}
			cdlColor.Color = pic.BackColor;
			DialogResult dlgRes = cdlColor.ShowDialog();
			if (dlgRes == DialogResult.OK)
			{
				pic.BackColor = cdlColor.Color;
				this.SetRsnSample();
				this.SetHjnSample();
				this.SetTikaSample();
				this.SetSzkSample();
			}
		}

		/// <summary>
		/// The button's Tag must hold the target ListBox, and that ListBox's Tag must hold a
		/// DataKind. The items are copied into an ArrayList and edited in frmDispSetAnn. The
		/// ListBox is replaced from DispList only on OK; Cancel leaves the list as it was.
		/// </summary>
		private void btnKoumoku_Click(object sender, System.EventArgs e)
		{
			Button btn = sender as Button;
			ListBox lst = btn.Tag as ListBox;
			ArrayList arr = new ArrayList();
			for (int i = 0; i < lst.Items.Count; i++)
			{
				arr.Add(lst.Items[i]);
			}
			using(frmDispSetAnn frm = new frmDispSetAnn((DataKind)lst.Tag, arr))
			{
				DialogResult res = frm.ShowDialog(this);
				if (res == DialogResult.OK)
				{
					arr = frm.DispList;
					lst.Items.Clear();
					for (int i = 0; i < arr.Count; i++)
					{
						lst.Items.Add(arr[i]);
					}
				}
			}
		}

		/// <summary>
		/// CheckedChanged fires for the button being unchecked as well as the one being checked, so
		/// the early return does the work once. Each text group is enabled from the state of its
		/// own On button.
		/// </summary>
		private void rdoDisp_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton rdo = sender as RadioButton;
			if (!rdo.Checked)
			{
				return;
			}
			this.grpRsnText.Enabled = rdoRsnDispOn.Checked;
			this.grpHjnText.Enabled = rdoHjnDispOn.Checked;
			this.grpTikaText.Enabled = rdoTikaDispOn.Checked;
			this.grpSzkText.Enabled = rdoSzkDispOn.Checked;
			this.grpSzkFont.Enabled = rdoSzkDispOn.Checked;
			this.grpJkoText.Enabled = rdoRijDispOn.Checked;
		}

		/// <summary>
		/// KeyDown decides and KeyPress acts through the shared m_bKey flag, because typed input
		/// can only be cancelled from KeyPress. Backspace and digits from the top row or the number
		/// pad are allowed; for example, pressing A sets m_bKey to true, so KeyPress marks the key
		/// handled and no character is entered.
		/// </summary>
		private void txtNum_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			m_bKey = false;
			switch (e.KeyCode)
			{
				case Keys.Back:
					return;
			}
			if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
			{
				return;
			}
			if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
			{
				return;
			}
			m_bKey = true;
		}

		private void txtNum_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = m_bKey;
		}

		/// <summary>
		/// The confirmation differs by mode: Edit mode uses a MessageBox, other modes use
		/// frmAskWhich, and only Yes continues. InitEnv resets the stored values, ReadEnvironment
		/// loads them into the controls, and SetEnvironment pushes them into RsnCommon.
		/// </summary>
		private void btnInit_Click(object sender, System.EventArgs e)
		{
			DialogResult res;
			if (m_EditFigure.RsnCommon.AppMode == AppMode.Edit)
			{
				res = MessageBox.Show("初期化しますか？", "シミュレーションプログラム", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			}
			else
			{
				frmAskWhich frm = new frmAskWhich(this);
				frm.ChangeMsgString("初期化しますか？");
				res = frm.ShowDialog();
			}
			if (res == DialogResult.Yes)
			{
                // The finally block restores the cursor even when an error occurs; the completion
                // message is shown only when no exception was raised.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                try
                {
                    InitEnv();
                    ReadEnvironment();
                    SetRsnSample();
                    SetHjnSample();
                    SetTikaSample();
                    m_EditFigure.RsnCommon.SetEnvironment();
                    m_EditFigure.SetULayerDraw();
                    m_EditFigure.RsnCommon.ClearDispText();
                    m_EditFigure.RsnCommon.MapCtrl1.InvalidateCtrl();
                }
                catch (Exception ex)
                {
                    CRsnCommon.ShowErrMessage(ex);
                    return;
                }
                finally
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
				MessageBox.Show("終了しました。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Question);
			}
		}

		/// <summary>
		/// In Num mode the preview shows only SAMPLE_NO, so the price combo and the unit checkbox
		/// are disabled. The item button is enabled only in Koumoku mode.
		/// </summary>
		private void rdoRsn_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton rdo = sender as RadioButton;
			if (!rdo.Checked)
			{
				return;
			}
			if (this.rdoRsnNum.Checked)
			{
				this.cboRsnPrice.Enabled = false;
				this.chkRsnPrice.Enabled = false;
			}
			else
			{
				this.cboRsnPrice.Enabled = true;
				this.chkRsnPrice.Enabled = true;
			}
			this.btnRsnKoumoku.Enabled = this.rdoRsnKoumoku.Checked;
			this.SetRsnSample();
		}

		private void chkRsnImage_CheckedChanged(object sender, System.EventArgs e)
		{
			SetRsnSample();
		}

		/// <summary>
		/// This overload has the event-handler signature, so controls can be wired to it directly
		/// to refresh the preview.
		/// </summary>
		private void SetRsnSample(object sender, System.EventArgs e)
		{
			SetRsnSample();
		}

		/// <summary>
		/// Same rules as rdoRsn_CheckedChanged, applied to the Hjn controls.
		/// </summary>
		private void rdoHjn_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton rdo = sender as RadioButton;
			if (!rdo.Checked)
			{
				return;
			}
			if (this.rdoHjnNum.Checked)
			{
				this.cboHjnPrice.Enabled = false;
				this.chkHjnPrice.Enabled = false;
			}
			else
			{
				this.cboHjnPrice.Enabled = true;
				this.chkHjnPrice.Enabled = true;
			}
			this.btnHjnKoumoku.Enabled = this.rdoHjnKoumoku.Checked;
			SetHjnSample();
		}

		private void chkHjnImage_Click(object sender, System.EventArgs e)
		{
			SetHjnSample();
		}

		private void SetHjnSample(object sender, System.EventArgs e)
		{
			SetHjnSample();
		}

		/// <summary>
		/// Same rules as rdoRsn_CheckedChanged, applied to the Tika controls.
		/// </summary>
		private void rdoTika_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton rdo = sender as RadioButton;
			if (!rdo.Checked)
			{
				return;
			}
			if (this.rdoTikaNum.Checked)
			{
				this.cboTikaPrice.Enabled = false;
				this.chkTikaPrice.Enabled = false;
			}
			else
			{
				this.cboTikaPrice.Enabled = true;
				this.chkTikaPrice.Enabled = true;
			}
			this.btnTikaKoumoku.Enabled = this.rdoTikaKoumoku.Checked;
			SetTikaSample();
		}

		private void chkTikaImage_Click(object sender, System.EventArgs e)
		{
			SetTikaSample();
		}

		private void SetTikaSample(object sender, System.EventArgs e)
		{
			SetTikaSample();
		}

		private void SetSzkSample(object sender, System.EventArgs e)
		{
			SetSzkSample();
		}

		private void chkSzkImage_Click(object sender, System.EventArgs e)
		{
			SetSzkSample();
		}

		/// <summary>
		/// 設定値読み込み
		/// </summary>
		private void ReadEnvironment()
		{
			// If Open fails, the connection is disposed and the exception is rethrown to the
			// caller, where frmSetDisp_Load and btnInit_Click show it.
			string strCon = CRsnCommon.GetRsnConStr();
			CEnvInfo envInfo = this.m_EditFigure.RsnCommon.EnvInfo;
			OleDbConnection con = new OleDbConnection(strCon);
			CFontStyle fs = null;
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}
			try
			{
				// コンボボックスの値の取得
				//  戸建用
				this.cboRsnPrice.DataSource = CEnvInfo.ReadKakaku(con);
				this.cboRsnPrice.DisplayMember = "Kakaku";
				this.cboRsnPrice.ValueMember = "Code";
				//  共同用
				this.cboHjnPrice.DataSource = CEnvInfo.ReadKakaku(con);
				this.cboHjnPrice.DisplayMember = "Kakaku";
				this.cboHjnPrice.ValueMember = "Code";
				//  土地用
				this.cboTikaPrice.DataSource = CEnvInfo.ReadKakaku(con);
				this.cboTikaPrice.DisplayMember = "Kakaku";
				this.cboTikaPrice.ValueMember = "Code";
				//  フォント名取得
				SetFontName(con, cboRsnFont);
				SetFontName(con, cboHjnFont);
				SetFontName(con, cboTikaFont);
				SetFontName(con, cboSzkFont);
				SetFontName(con, cboJkoFont);
			}
			catch
			{
				con.Close();
				con.Dispose();
			}
			// This loads the stored values into the EnvInfo shared with RsnCommon; the finally
			// block closes and disposes the connection whether or not the read succeeds.
			try
			{
				// 設定値取得
				envInfo.ReadEnvironment(con);
			}
			finally
			{
				con.Close();
				con.Dispose();
			}

			//画面に取り込んでコントロールを設定する
			//路線価表示
			if (envInfo.bDispRsn)
			{
				rdoRsnDispOn.Checked = true;
			}
			else
			{
				rdoRsnDispOff.Checked = true;
			}
			//  表示方式
			switch (envInfo.RsnMode)
			{
				case RsnDispMode.Num:
					rdoRsnNum.Checked = true;
					break;
				case RsnDispMode.NumPrice:
					rdoRsnNumPrice.Checked = true;
					break;
				case RsnDispMode.Price:
					rdoRsnPrice.Checked = true;
					break;
				case RsnDispMode.Koumoku:
					rdoRsnKoumoku.Checked = true;
					break;
			}
			//  img
			this.cboRsnPrice.SelectedValue = envInfo.RsnPrice;
			this.chkRsnPrice.Checked = envInfo.bRsnTani;
			this.chkRsnImage.Checked = envInfo.bRsnDan;
			//   項目
			int i;
			this.lstRsnKoumoku.Items.Clear();
			for (i = 0; i < envInfo.RsnKoumoku.Count; i++)
			{
				this.lstRsnKoumoku.Items.Add(envInfo.RsnKoumoku[i]);
			}
			//  フォント
			fs = envInfo.RsnFont;
			// The stored font name is matched against the names SetFontName added to the combo.
			this.cboRsnFont.SelectedItem = fs.FontName;
			this.txtRsnFontSize.Text = fs.FontSize.ToString();
			this.picRsnForeColor.BackColor = fs.ForeColor;
			//共同名称表示
			if (envInfo.bDispHjn)
			{
				rdoHjnDispOn.Checked = true;
			}
			else
			{
				rdoHjnDispOff.Checked = true;
			}
			//  表示方式
			switch (envInfo.HjnMode)
			{
				case RsnDispMode.Num:
					rdoHjnNum.Checked = true;
					break;
				case RsnDispMode.NumPrice:
					rdoHjnNumPrice.Checked = true;
					break;
				case RsnDispMode.Price:
					rdoHjnPrice.Checked = true;
					break;
				case RsnDispMode.Koumoku:
					rdoHjnKoumoku.Checked = true;
					break;
			}
			//  img
			this.cboHjnPrice.SelectedValue = envInfo.HjnPrice;
			this.chkHjnPrice.Checked = envInfo.bHjnTani;
			this.chkHjnImage.Checked = envInfo.bHjnDan;
			//   項目
			this.lstHjnKoumoku.Items.Clear();
			for (i = 0; i < envInfo.HjnKoumoku.Count; i++)
			{
				this.lstHjnKoumoku.Items.Add(envInfo.HjnKoumoku[i]);
			}
			//  フォント
			fs = envInfo.HjnFont;
			this.cboHjnFont.SelectedItem = fs.FontName;
			this.txtHjnFontSize.Text = fs.FontSize.ToString();
			this.picHjnForeColor.BackColor = fs.ForeColor;
			//土地単価表示
			if (envInfo.bDispTika)
			{
				rdoTikaDispOn.Checked = true;
			}
			else
			{
				rdoTikaDispOff.Checked = true;
			}
			//  表示方式
			switch (envInfo.TikaMode)
			{
				case RsnDispMode.Num:
					rdoTikaNum.Checked = true;
					break;
				case RsnDispMode.NumPrice:
					rdoTikaNumPrice.Checked = true;
					break;
				case RsnDispMode.Price:
					rdoTikaPrice.Checked = true;
					break;
				case RsnDispMode.Koumoku:
					rdoTikaKoumoku.Checked = true;
					break;
			}
			//  img
			this.cboTikaPrice.SelectedValue = envInfo.TikaPrice;
			this.chkTikaPrice.Checked = envInfo.bTikaTani;
			this.chkTikaImage.Checked = envInfo.bTikaDan;
			//   項目
			this.lstTikaKoumoku.Items.Clear();
			for (i = 0; i < envInfo.TikaKoumoku.Count; i++)
			{
				this.lstTikaKoumoku.Items.Add(envInfo.TikaKoumoku[i]);
			}
			//  フォント
			fs = envInfo.TikaFont;
			this.cboTikaFont.SelectedItem = fs.FontName;
			this.txtTikaFontSize.Text = fs.FontSize.ToString();
			this.picTikaForeColor.BackColor = fs.ForeColor;
			//住所・地番表示
			if (envInfo.bDispRij)
			{
				rdoRijDispOn.Checked = true;
			}
			else
			{
				rdoRijDispOff.Checked = true;
			}
			//  フォント
			fs = envInfo.RijFont;
			this.cboJkoFont.SelectedItem = fs.FontName;
			this.txtJkoFontSize.Text = fs.FontSize.ToString();
			this.picJkoForeColor.BackColor = fs.ForeColor;

			//市区町村名称表示
			if (envInfo.bDispSzk)
			{
				rdoSzkDispOn.Checked = true;
			}
			else
			{
				rdoSzkDispOff.Checked = true;
			}
			this.chkSzkImage.Checked = envInfo.bSzkDan;
			// Szk has no Koumoku case, which matches SetInfo, where SzkMode is chosen from three
			// radio buttons.
			switch (envInfo.SzkMode)
			{
				case RsnDispMode.Num:
					rdoSzkNum.Checked = true;
					break;
				case RsnDispMode.NumPrice:
					rdoSzkNumPrice.Checked = true;
					break;
				case RsnDispMode.Price:
					rdoSzkPrice.Checked = true;
					break;
			}
			fs = envInfo.SzkFont;
			this.cboSzkFont.SelectedItem = fs.FontName;
			this.txtSzkFontSize.Text = fs.FontSize.ToString();
			this.picSzkForeColor.BackColor = fs.ForeColor;

			if (envInfo.bDispBai)
			{
				rdoBaiDispOn.Checked = true;
			}
			else
			{
				rdoBaiDispOff.Checked = true;
			}

			// Each style value selects one of three radio buttons; SetInfo maps them back, with
			// Type3 as the fallback.
			switch (envInfo.RsnOtherStyle)
			{
				case RsnStyleMode.Type1:
					rdoEtcRsnOther1.Checked = true;
					break;
				case RsnStyleMode.Type2:
					rdoEtcRsnOther2.Checked = true;
					break;
				case RsnStyleMode.Type3:
					rdoEtcRsnOther3.Checked = true;
					break;
			}
			switch (envInfo.RsnStyle)
			{
				case RsnStyleMode.Type1:
					rdoEtcRsn1.Checked = true;
					break;
				case RsnStyleMode.Type2:
					rdoEtcRsn2.Checked = true;
					break;
				case RsnStyleMode.Type3:
					rdoEtcRsn3.Checked = true;
					break;
			}
			switch (envInfo.HjnStyle)
			{
				case RsnStyleMode.Type1:
					rdoEtcHjn1.Checked = true;
					break;
				case RsnStyleMode.Type2:
					rdoEtcHjn2.Checked = true;
					break;
				case RsnStyleMode.Type3:
					rdoEtcHjn3.Checked = true;
					break;
			}
			switch (envInfo.KjnStyle)
			{
				case RsnStyleMode.Type1:
					rdoEtcKjn1.Checked = true;
					break;
				case RsnStyleMode.Type2:
					rdoEtcKjn2.Checked = true;
					break;
				case RsnStyleMode.Type3:
					rdoEtcKjn3.Checked = true;
					break;
			}
			switch (envInfo.SzkStyle)
			{
				case RsnStyleMode.Type1:
					rdoEtcSzk1.Checked = true;
					break;
				case RsnStyleMode.Type2:
					rdoEtcSzk2.Checked = true;
					break;
				case RsnStyleMode.Type3:
					rdoEtcSzk3.Checked = true;
					break;
			}
			if (envInfo.bDispBuilding)
			{
				rdoEtcBuildingOn.Checked = true;
			}
			else
			{
				rdoEtcBuildingOff.Checked = true;
			}
			if (envInfo.bDispTimei)
			{
				rdoEtcTimeiOn.Checked = true;
			}
			else
			{
				rdoEtcTimeiOff.Checked = true;
			}
			// These checkboxes are only ever set to true here; a false value leaves them in their
			// current state.
			if (envInfo.bDispJitenResult)
			{
				chkDispJitenResult.Checked = true;
			}
			if(envInfo.bDispMapScalse)
			{
				chkMapScale.Checked = true;
			}
			// In ViewOnly mode grpHyokaJiten ends at Y = 420 - 120 = 300. In other modes the group
			// is hidden.
			if (m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly)
			{
				this.chkDispJitenResult.Visible = false;
				this.pnlDays.Location = new System.Drawing.Point(8, 288);
				this.uDays1.Location = new System.Drawing.Point(8, 288);
				this.grpHyokaJiten.Location = new System.Drawing.Point(8, 420);
				this.grpHyokaJiten.Location = 
					new System.Drawing.Point(this.grpHyokaJiten.Location.X, this.grpHyokaJiten.Location.Y - 120);
			}
			else
			{
				this.grpHyokaJiten.Visible = false;
			}
		}

		/// <summary>
		/// Font names are read into a new list and appended to the combo's items. The first item is
		/// selected when the list is not empty, so SelectedItem is not null and the previews can
		/// apply a font.
		/// </summary>
		private void SetFontName(OleDbConnection con, ComboBox cbo)
		{
			ArrayList arr = new ArrayList();
			CEnvInfo.ReadFontName(con, arr);
			for (int i = 0; i < arr.Count; i++)
			{
				cbo.Items.Add(arr[i]);
			}
			if (cbo.Items.Count > 0)
			{
				cbo.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Copies the control state into Info, reversing the mapping in ReadEnvironment. The
		/// CFontStyle objects are taken from Info and changed in place. int.Parse throws on an
		/// empty or non-numeric size box; btnOK_Click catches the exception and the dialog stays
		/// open. The (int) casts unbox SelectedValue, so each price combo needs a selection.
		/// </summary>
		private void SetInfo(CEnvInfo Info)
		{
			CFontStyle fs = null;

			//路線価
			Info.bDispRsn = this.rdoRsnDispOn.Checked;
			// If none of the mode radio buttons is checked, RsnMode keeps its previous value.
			if (this.rdoRsnNum.Checked)
			{
				Info.RsnMode = RsnDispMode.Num;
			}
			else if (this.rdoRsnNumPrice.Checked)
			{
				Info.RsnMode = RsnDispMode.NumPrice;
			}
			else if (this.rdoRsnPrice.Checked)
			{
				Info.RsnMode = RsnDispMode.Price;
			}
			else if (this.rdoRsnKoumoku.Checked)
			{
				Info.RsnMode = RsnDispMode.Koumoku;
			}
			Info.RsnPrice = (int)this.cboRsnPrice.SelectedValue;
			Info.bRsnTani = this.chkRsnPrice.Checked;
			Info.bRsnDan = this.chkRsnImage.Checked;
			Info.RsnKoumoku.Clear();
			for (int i = 0; i < this.lstRsnKoumoku.Items.Count; i++)
			{
				Info.RsnKoumoku.Add(this.lstRsnKoumoku.Items[i]);
			}
			fs = Info.RsnFont;
			fs.FontName = (string)this.cboRsnFont.SelectedItem;
			fs.FontSize = int.Parse(this.txtRsnFontSize.Text);
			fs.ForeColor = this.picRsnForeColor.BackColor;
			//共同名称
			Info.bDispHjn = this.rdoHjnDispOn.Checked;
			if (this.rdoHjnNum.Checked)
			{
				Info.HjnMode = RsnDispMode.Num;
			}
			else if (this.rdoHjnNumPrice.Checked)
			{
				Info.HjnMode = RsnDispMode.NumPrice;
			}
			else if (this.rdoHjnPrice.Checked)
			{
				Info.HjnMode = RsnDispMode.Price;
			}
			else if (this.rdoHjnKoumoku.Checked)
			{
				Info.HjnMode = RsnDispMode.Koumoku;
			}
			Info.HjnPrice = (int)this.cboHjnPrice.SelectedValue;
			Info.bHjnTani = this.chkHjnPrice.Checked;
			Info.bHjnDan = this.chkHjnImage.Checked;
			Info.HjnKoumoku.Clear();
			for (int i = 0; i < this.lstHjnKoumoku.Items.Count; i++)
			{
				Info.HjnKoumoku.Add(this.lstHjnKoumoku.Items[i]);
			}
			fs = Info.HjnFont;
			fs.FontName = (string)this.cboHjnFont.SelectedItem;
			fs.FontSize = int.Parse(this.txtHjnFontSize.Text);
			fs.ForeColor = this.picHjnForeColor.BackColor;
			//土地単価
			Info.bDispTika = this.rdoTikaDispOn.Checked;
			if (this.rdoTikaNum.Checked)
			{
				Info.TikaMode = RsnDispMode.Num;
			}
			else if (this.rdoTikaNumPrice.Checked)
			{
				Info.TikaMode = RsnDispMode.NumPrice;
			}
			else if (this.rdoTikaPrice.Checked)
			{
				Info.TikaMode = RsnDispMode.Price;
			}
			else if (this.rdoTikaKoumoku.Checked)
			{
				Info.TikaMode = RsnDispMode.Koumoku;
			}
			Info.TikaPrice = (int)this.cboTikaPrice.SelectedValue;
			Info.bTikaTani = this.chkTikaPrice.Checked;
			Info.bTikaDan = this.chkTikaImage.Checked;
			Info.TikaKoumoku.Clear();
			for (int i = 0; i < this.lstTikaKoumoku.Items.Count; i++)
			{
				Info.TikaKoumoku.Add(this.lstTikaKoumoku.Items[i]);
			}
			fs = Info.TikaFont;
			fs.FontName = (string)this.cboTikaFont.SelectedItem;
			fs.FontSize = int.Parse(this.txtTikaFontSize.Text);
			fs.ForeColor = this.picTikaForeColor.BackColor;
			//住所
			Info.bDispRij = this.rdoRijDispOn.Checked;
			fs = Info.RijFont;
			fs.FontName = (string)this.cboJkoFont.SelectedItem;
			fs.FontSize = int.Parse(this.txtJkoFontSize.Text);
			fs.ForeColor = this.picJkoForeColor.BackColor;
			//市区町村名称
			Info.bDispSzk = this.rdoSzkDispOn.Checked;
			Info.bSzkDan = this.chkSzkImage.Checked;
			if (this.rdoSzkNum.Checked)
			{
				Info.SzkMode = RsnDispMode.Num;
			}
			else if (this.rdoSzkNumPrice.Checked)
			{
				Info.SzkMode = RsnDispMode.NumPrice;
			}
			else if (this.rdoSzkPrice.Checked)
			{
				Info.SzkMode = RsnDispMode.Price;
			}
			fs = Info.SzkFont;
			fs.FontName = (string)this.cboSzkFont.SelectedItem;
			fs.FontSize = int.Parse(this.txtSzkFontSize.Text);
			fs.ForeColor = this.picSzkForeColor.BackColor;
			Info.bDispBai = this.rdoBaiDispOn.Checked;
			// Any state other than button 1 or 2 maps to Type3.
			if (this.rdoEtcRsnOther1.Checked)
			{
				Info.RsnOtherStyle = RsnStyleMode.Type1;
			}
			else if (this.rdoEtcRsnOther2.Checked)
			{
				Info.RsnOtherStyle = RsnStyleMode.Type2;
			}
			else
			{
				Info.RsnOtherStyle = RsnStyleMode.Type3;
			}
			if (this.rdoEtcRsn1.Checked)
			{
				Info.RsnStyle = RsnStyleMode.Type1;
			}
			else if (this.rdoEtcRsn2.Checked)
			{
				Info.RsnStyle = RsnStyleMode.Type2;
			}
			else
			{
				Info.RsnStyle = RsnStyleMode.Type3;
			}
			if (this.rdoEtcHjn1.Checked)
			{
				Info.HjnStyle = RsnStyleMode.Type1;
			}
			else if (this.rdoEtcHjn2.Checked)
			{
				Info.HjnStyle = RsnStyleMode.Type2;
			}
			else
			{
				Info.HjnStyle = RsnStyleMode.Type3;
			}
			if (this.rdoEtcKjn1.Checked)
			{
				Info.KjnStyle = RsnStyleMode.Type1;
			}
			else if (this.rdoEtcKjn2.Checked)
			{
				Info.KjnStyle = RsnStyleMode.Type2;
			}
			else
			{
				Info.KjnStyle = RsnStyleMode.Type3;
			}
			if (this.rdoEtcSzk1.Checked)
			{
				Info.SzkStyle = RsnStyleMode.Type1;
			}
			else if (this.rdoEtcSzk2.Checked)
			{
				Info.SzkStyle = RsnStyleMode.Type2;
			}
			else
			{
				Info.SzkStyle = RsnStyleMode.Type3;
			}
			Info.bDispBuilding = this.rdoEtcBuildingOn.Checked;
			Info.bDispTimei = this.rdoEtcTimeiOn.Checked;

			Info.bDispJitenResult = chkDispJitenResult.Checked;
			Info.bDispMapScalse = chkMapScale.Checked;
			// In ViewOnly mode HyokaJiten is left for WriteHyokaJiten; in other modes it is reset
			// to 0.
			if (m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly)
			{
				return;
			}
			Info.HyokaJiten = 0;
		}

		/// <summary>
		/// 設定値書き込み
		/// </summary>
		private void WriteEnvironment()
		{
			// SetInfo runs before the connection opens, so the shared EnvInfo is updated even if
			// opening or writing fails.
			string strCon = CRsnCommon.GetRsnConStr();
			CEnvInfo envInfo = this.m_EditFigure.RsnCommon.EnvInfo;
			SetInfo(envInfo);
			OleDbConnection con = new OleDbConnection(strCon);
			try
			{
				con.Open();
			}
			catch
			{
				con.Dispose();
				throw;
			}
			try
			{
				envInfo.WriteEnvironment(con);
			}
			finally
			{
				con.Close();
				con.Dispose();
			}
		}

		/// <summary>
		/// Builds the preview text from the selected mode. The separator is "/" or, when
		/// chkRsnImage is checked, a line break. The price is SAMPLE_KAKAKU divided by the selected
		/// Code using integer division; for example, a hypothetical 25000 divided by 1000 gives
		/// "25". When chkRsnPrice is checked, the item's Kakaku text is appended. Koumoku mode
		/// leaves the label empty.
		/// </summary>
		private void SetRsnSample()
		{
			int nKakaku = 0;
			string sep = "/";
			lblRsnImage.Text = "";
			if (chkRsnImage.Checked)
			{
				sep = "\n";
			}
			if (this.rdoRsnNum.Checked)
			{
				lblRsnImage.Text = SAMPLE_NO;
			}
			else if (this.rdoRsnNumPrice.Checked)
			{
				nKakaku = SAMPLE_KAKAKU / (int)this.cboRsnPrice.SelectedValue;
				if (this.chkRsnPrice.Checked)
				{
					CKakakuList kl = this.cboRsnPrice.SelectedItem as CKakakuList;
					if (kl != null)
					{
						lblRsnImage.Text = SAMPLE_NO + sep + nKakaku.ToString() + kl.Kakaku;
					}
				}
				else
				{
					lblRsnImage.Text = SAMPLE_NO + sep + nKakaku.ToString();
				}
			}
			else if (this.rdoRsnPrice.Checked)
			{
				nKakaku = SAMPLE_KAKAKU / (int)this.cboRsnPrice.SelectedValue;
				if (this.chkRsnPrice.Checked)
				{
					CKakakuList kl = this.cboRsnPrice.SelectedItem as CKakakuList;
					if (kl != null)
					{
						lblRsnImage.Text = nKakaku.ToString() + kl.Kakaku;
					}
				}
				else
				{
					lblRsnImage.Text = nKakaku.ToString();
				}
			}
			// The selected font name is applied at the label's current size, and the color is
			// taken from the color box.
			if (this.cboRsnFont.SelectedItem != null)
			{
				lblRsnImage.Font = new System.Drawing.Font((string)this.cboRsnFont.SelectedItem, lblRsnImage.Font.Size);
				lblRsnImage.ForeColor = this.picRsnForeColor.BackColor;
			}
		}

		/// <summary>
		/// Same rules as SetRsnSample, using the Hjn controls.
		/// </summary>
		private void SetHjnSample()
		{
			int nKakaku = 0;
			string sep = "/";
			lblHjnImage.Text = "";
			if (chkHjnImage.Checked)
			{
				sep = "\n";
			}
			if (this.rdoHjnNum.Checked)
			{
				lblHjnImage.Text = SAMPLE_NO;
			}
			else if (this.rdoHjnNumPrice.Checked)
			{
				nKakaku = SAMPLE_KAKAKU / (int)this.cboHjnPrice.SelectedValue;
				if (this.chkHjnPrice.Checked)
				{
					CKakakuList kl = this.cboHjnPrice.SelectedItem as CKakakuList;
					if (kl != null)
					{
						lblHjnImage.Text = SAMPLE_NO + sep + nKakaku.ToString() + kl.Kakaku;
					}

				}
				else
				{
					lblHjnImage.Text = SAMPLE_NO + sep + nKakaku.ToString();
				}
			}
			else if (this.rdoHjnPrice.Checked)
			{
				nKakaku = SAMPLE_KAKAKU / (int)this.cboHjnPrice.SelectedValue;
				if (this.chkHjnPrice.Checked)
				{
					CKakakuList kl = this.cboHjnPrice.SelectedItem as CKakakuList;
					if (kl != null)
					{
						lblHjnImage.Text = nKakaku.ToString() + kl.Kakaku;
					}
				}
				else
				{
					lblHjnImage.Text = nKakaku.ToString();
				}
			}
			if (this.cboHjnFont.SelectedItem != null)
			{
				lblHjnImage.Font = new System.Drawing.Font((string)this.cboHjnFont.SelectedItem, lblHjnImage.Font.Size);
				lblHjnImage.ForeColor = this.picHjnForeColor.BackColor;
			}
		}

		/// <summary>
		/// Same rules as SetRsnSample, using the Tika controls.
		/// </summary>
		private void SetTikaSample()
		{
			int nKakaku = 0;
			string sep = "/";
			lblTikaImage.Text = "";
			if (chkTikaImage.Checked)
			{
				sep = "\n";
			}
			if (this.rdoTikaNum.Checked)
			{
				lblTikaImage.Text = SAMPLE_NO;
			}
			else if (this.rdoTikaNumPrice.Checked)
			{
				nKakaku = SAMPLE_KAKAKU / (int)this.cboTikaPrice.SelectedValue;
				if (this.chkTikaPrice.Checked)
				{
					CKakakuList kl = this.cboTikaPrice.SelectedItem as CKakakuList;
					if (kl != null)
					{
						lblTikaImage.Text = SAMPLE_NO + sep + nKakaku.ToString() + kl.Kakaku;
					}
				}
				else
				{
					lblTikaImage.Text = SAMPLE_NO + sep + nKakaku.ToString();
				}
			}
			else if (this.rdoTikaPrice.Checked)
			{
				nKakaku = SAMPLE_KAKAKU / (int)this.cboTikaPrice.SelectedValue;
				if (this.chkTikaPrice.Checked)
				{
					CKakakuList kl = this.cboTikaPrice.SelectedItem as CKakakuList;
					if (kl != null)
					{
						lblTikaImage.Text = nKakaku.ToString() + kl.Kakaku;
					}
				}
				else
				{
					lblTikaImage.Text = nKakaku.ToString();
				}
			}
			if (this.cboTikaFont.SelectedItem != null)
			{
				lblTikaImage.Font = new System.Drawing.Font((string)this.cboTikaFont.SelectedItem, lblTikaImage.Font.Size);
				lblTikaImage.ForeColor = this.picTikaForeColor.BackColor;
			}
		}

		/// <summary>
		/// Shows SAMPLE_SZK in place of a price, so no division is involved; the separator rule
		/// matches the other previews.
		/// </summary>
		private void SetSzkSample()
		{
			string strSep = "/";
			this.lblSzkImage.Text = "";
			if (this.chkSzkImage.Checked)
			{
				strSep = "\n";
			}
			if (this.rdoSzkNum.Checked)
			{
				this.lblSzkImage.Text = SAMPLE_NO;
			}
			else if (this.rdoSzkNumPrice.Checked)
			{
				this.lblSzkImage.Text = SAMPLE_NO + strSep + SAMPLE_SZK;
			}
			else if (this.rdoSzkPrice.Checked)
			{
				this.lblSzkImage.Text = SAMPLE_SZK;
			}
			if (this.cboSzkFont.SelectedItem != null)
			{
				lblSzkImage.Font = new System.Drawing.Font((string)this.cboSzkFont.SelectedItem, lblSzkImage.Font.Size);
				lblSzkImage.ForeColor = this.picSzkForeColor.BackColor;
			}
		}
	}
}
