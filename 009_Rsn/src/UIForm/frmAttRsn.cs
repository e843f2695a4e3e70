/*
 * Shows and edits the attributes of one road-price line record (m_RsnData) in the mode passed by
 * the caller. The constructor stores the record, builds the table of editable controls and
 * switches to OnlyView when the record's city differs from the city being edited; it then calls
 * SetFormStyle and SetData in that order. The key handlers use the mode and that table to filter
 * keystrokes. The edit button runs UpdateData, which validates, copies the text back into
 * m_RsnData and, in Edit mode only, writes it and propagates number, flag and area changes. At
 * Load the form is narrowed to hide the right-hand pre-merger panel, and the check box widens it
 * again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Xml.Xsl;

namespace Rsn.UIForm
{
	/// <summary>
	/// 路線価属性表示フォーム
	/// </summary>
	public partial class frmAttRsn : System.Windows.Forms.Form
	{
		/// <summary>
		/// Narrow form width used when the pre-merger panel is hidden. It starts as the designer
		/// width and frmAttRsn_Load replaces it with pnlMain.Left.
		/// </summary>
		int			m_FromWidth;
		CRsnData	m_RsnData;
		FormMode	m_Mode;
		/// <summary>
		/// Keyed by control Name. The txtBox key handlers accept input only for names found here,
		/// and SetFormStyle colours each value and sets its read-only state. txtJiten1_1/2_1/3_1
		/// are not listed, so their keystrokes are always marked handled.
		/// </summary>
		IDictionary	m_EditCtrlList;
		/// <summary>
		/// Snapshots of the gairo flag, road-price number and area number as SetData loaded them.
		/// UpdateData compares the edited values against these to decide on duplicate checks,
		/// factor-line rebuilding and UpdateAttr flags.
		/// </summary>
		string		m_GairoBefore;
		string		m_RsnNumBefore;
		string		m_JkoNumBefore;
		CRsnCommon	m_RsnCommon;
		int			m_CityCode;		// コントロールが入力可能な場合は、編集対象と市町村コードが同じはずです
		bool		m_bEditFlg;		// 編集されたか
		/// <summary>
		/// Set by txtNum_KeyDown and read by txtNum_KeyPress for the same keystroke; true means the
		/// character is swallowed.
		/// </summary>
		bool		m_bKey;

		#region 初期化
		/// <summary>
		/// フォームを初期化する
		/// </summary>
		/// <param name="mode">フォームのモード</param>
		/// <param name="RsnData">処理属性情報</param>
		public frmAttRsn(FormMode mode, CRsnData RsnData)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_Mode			= mode;
			m_RsnData		= RsnData;
			m_RsnCommon		= RsnData.RsnCommon;
			m_GairoBefore	= "";
			m_RsnNumBefore	= "";
			m_CityCode		= RsnData.CityCode;

			// 編集可能対象コントロールリストを作成
			m_EditCtrlList = new Hashtable();
			m_EditCtrlList.Add(txtRsnNum.Name,    txtRsnNum);
			m_EditCtrlList.Add(txtAreaNum.Name,    txtAreaNum);
			m_EditCtrlList.Add(cboGairo.Name,    cboGairo);
			m_EditCtrlList.Add(cboYouto.Name,    cboYouto);
			m_EditCtrlList.Add(txtRsnPrice.Name,txtRsnPrice);
			m_EditCtrlList.Add(txtJiten1_2.Name,txtJiten1_2);
			m_EditCtrlList.Add(txtJiten2_2.Name,txtJiten2_2);
			m_EditCtrlList.Add(txtJiten3_2.Name,txtJiten3_2);
			m_EditCtrlList.Add(txtAfterPrice1.Name,txtAfterPrice1);
			m_EditCtrlList.Add(txtAfterPrice2.Name,txtAfterPrice2);
			m_EditCtrlList.Add(txtAfterPrice3.Name,txtAfterPrice3);
			m_EditCtrlList.Add(txtRsnNewPrice.Name,txtRsnNewPrice);
			m_EditCtrlList.Add(txtKakusa.Name,txtKakusa);
			m_EditCtrlList.Add(txtTKakusa.Name,txtTKakusa);

			// 閲覧専用モードに変更
			if (m_CityCode != m_RsnCommon.EditCityCode) {
				// A record from a city other than m_RsnCommon.EditCityCode is read-only whatever
				// mode was requested. SetFormStyle then hides the edit button and makes the listed
				// text boxes read-only.
				m_Mode = FormMode.OnlyView;
			}

			m_FromWidth= this.Width;
			// コントロールの状態を属性編集モードに合せる
			SetFormStyle();
			// ダイアログにデータをセット
			SetData();

			// Replaces the designer text with one containing a line break, so the warning wraps
			// after the comma.
			lblJiten99999.Text = "時点修正率欄に「99999」と表示されている市町村は、\n時点修正率が未入力です。";
		}
		#endregion

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region テキストボックス入力チェック

		/// <summary>
		/// テキストボックスキーダウン処理
		/// </summary>
		private void txtBox_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// In Add or Edit mode, keys on a listed control pass through untouched. Any other
			// mode, or an unlisted control such as txtJiten1_1, has its KeyDown marked handled.
			Control ctrl = sender as Control;
			switch (m_Mode)
			{
				case FormMode.Add:
				case FormMode.Edit:
					if (m_EditCtrlList[ctrl.Name] != null)
					{
						return;
					}
					break;
			}

			e.Handled = true;
		}

		/// <summary>
		/// テキストボックスキー入力処理
		/// </summary>
		private void txtBox_KeyPress(System.Object sender,System.Windows.Forms.KeyPressEventArgs e)
		{
			// A character is kept only when the mode is Add or Edit, the control is listed, and
			// CRsnAttCmn.CheckNumChar accepts the character. For example, a character typed into
			// txtRsnNum in View mode is always discarded.
			Control ctrl = sender as Control;
			switch (m_Mode)
			{
				case FormMode.Add:
				case FormMode.Edit:
					if (m_EditCtrlList[ctrl.Name] != null)
					{
						if (CRsnAttCmn.CheckNumChar(e.KeyChar))
						{
							return;
						}
					}
					break;
			}

			e.Handled = true;
		}

		/// <summary>
		/// 数値文字列テキストボックスキーダウン処理
		/// </summary>
		private void txtNum_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Reset on every KeyDown, so a key blocked earlier does not also block this one.
			m_bKey = false;

			// Backspace and the digit keys on both the main row and the numeric pad leave m_bKey
			// false, so their characters are kept.
			if (e.KeyCode == Keys.Back){
				return;
			}

			if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9){
				return;
			}

			if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9){
				return;
			}

			// Ctrl+C, Ctrl+V and Ctrl+X are allowed. Ctrl+W and other Ctrl combinations fall
			// through to the checks below and end up blocked. Pasted text is not filtered here;
			// the CheckString* calls in UpdateData check the values.
			if (e.Control){
				switch (e.KeyCode){
					case Keys.W:
						break;
					case Keys.C:
					case Keys.V:
					case Keys.X:
						// クリップボード操作は受け付ける
						return;
				}
			}

			// 時点修正率用
			Control ctrl = sender as Control;
			// Only the rate and differential fields accept a decimal point, from either the pad or
			// the main row. For example, '.' in txtJiten1_2 keeps m_bKey false and is typed, while
			// '.' in txtRsnPrice sets m_bKey true and is swallowed.
			switch (ctrl.Name){
				case "txtJiten1_2":
				case "txtJiten2_2":
				case "txtJiten3_2":
				case "txtKakusa":
				case "txtTKakusa":
					if (e.KeyCode == Keys.Decimal ||
						e.KeyCode == Keys.OemPeriod){
						return;
					}
					break;
			}
			
			// Any key not returned above marks the following KeyPress character to be discarded.
			m_bKey = true;
		}

		/// <summary>
		/// 数値文字列テキストボックスキー入力処理
		/// </summary>
		private void txtNum_KeyPress(System.Object sender,System.Windows.Forms.KeyPressEventArgs e)
		{
			// Depends on KeyDown having run for the same key just before.
			e.Handled = m_bKey;
		}
		#endregion

		#region ボタンイベント

		/// <summary>
		/// 閉じるボタンクリック処理
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// 更新／登録ボタンクリック処理
		/// </summary>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			// An exception from UpdateData is shown and bRet stays false. Only a successful Add
			// sets DialogResult to OK, which ends the modal dialog. After an Edit the form stays
			// open, showing the values SetData reloaded.
			bool bRet = false;

			try
			{
				bRet = UpdateData();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}

			if (m_Mode == FormMode.Add)
			{
				// 新規登録成功時はOKを返す
				if (bRet){
					this.DialogResult = DialogResult.OK;
				}
			}
		}
		#endregion

		/// <summary>
		/// 価格形成要因属性ボタンクリック処理
		/// </summary>
		private void btnYouin_Click(object sender, System.EventArgs e)
		{
			try
			{
				// 属性表示
				frmAttRsnFactor sForm = null;

				bool bGairo = (m_RsnData.GairoFlg == "2");

				// The DataTable's name is also used as the table name in the query.
				DataTable dt = new DataTable("M_要因");
				OleDbConnection cn = new OleDbConnection(CRsnCommon.GetConStr(m_CityCode, true));

				try
				{
					cn.Open();
				}
				catch (Exception ex)
				{
					// If Open fails, the connection is disposed before the exception reaches the
					// outer catch.
					cn.Dispose();
					throw ex;
				}

				// The command is handed to frmAttRsnFactor together with the table, so the
				// connection stays open until that dialog closes. The finally block disposes it
				// only after ShowDialog returns.
				OleDbCommand cmd = cn.CreateCommand();

				// 要因テーブルを検索
				string strSQL = "SELECT * FROM " + dt.TableName +
					" WHERE " + "EL = '" + m_RsnData.LinkCode + "'";
				cmd.CommandText = strSQL;

				OleDbDataAdapter da = new OleDbDataAdapter(cmd);
				try
				{
					da.Fill(dt);

					// With no factor rows, a message is shown and the method returns; the finally
					// block still releases the adapter, command and connection.
					if (dt.Rows.Count == 0)
					{
						MessageBox.Show("価格形成要因属性がありません", "シミュレーションプログラム", 
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					
					// An AddFactor record opens the factor dialog in AddFactorView. Any other
					// record passes its own Mode, not this form's m_Mode.
					if (m_RsnData.Mode == FormMode.AddFactor){
						sForm = new frmAttRsnFactor(dt, cmd, this, FormMode.AddFactorView);
					} else {
						// 価格形成要因属性ウィンドウ表示
						sForm = new frmAttRsnFactor(dt, cmd, this, m_RsnData.Mode);
					}
					sForm.ShowDialog();
				}
				finally
				{
					da.Dispose();
					cmd.Dispose();
					cn.Close();
					cn.Dispose();
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		private void pnlRsn3_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void frmAttRsn_Load(object sender, System.EventArgs e)
		{
			this.Location = CRsnCommon.GetLocation();

			// Narrows the form to the left edge of pnlMain (x = 654), so the pre-merger panel lies
			// outside it. This value becomes the width chkOldAttrDisp restores.
			m_FromWidth= pnlMain.Left;
			this.Width = m_FromWidth;

			// 新規登録モードの場合は初期テキストボックスにフォーカスセットする
			if (m_Mode == FormMode.Add)
			{
				txtRsnNum.Select();
			}
		}

		/// <summary>
		/// Closes the database provider through m_RsnCommon and returns focus to the main form.
		/// </summary>
		private void frmAttRsn_Closed(object sender, System.EventArgs e)
		{
			// DBのプロバイダを閉じます
			m_RsnCommon.CloseConnction();
			m_RsnCommon.MainForm.Select();
		}

		private void txtRsnNum_Leave(object sender, System.EventArgs e)
		{	// 路線価番号
			// 未入力の場合や閲覧の場合はチェックなし
			if (txtRsnNum.Text.Length < 1) return;
			if (m_Mode == FormMode.View) return;
			if (m_Mode == FormMode.OnlyView) return;

			// 路線価番号に空白が入っていたらエラー
			if (!CRsnAttCmn.CheckStringSpace(txtRsnNum.Text)){
				txtRsnNum.Text = m_RsnData.RsnNum;
				MessageBox.Show("路線価番号に空白は入力できません。", "シミュレーションプログラム", 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtRsnNum.Focus();
				return;
			}

			// 大文字に変更
			txtRsnNum.Text = txtRsnNum.Text.ToUpper();

			// 登録モード時に既にその番号が登録されていないかチェックする
			if (m_Mode == FormMode.Add){
				// 番号が既に登録されていた場合はエラー
				try{
					if (m_RsnData.IsExistNum(m_RsnData.CityCode, txtRsnNum.Text)){
						MessageBox.Show("入力された路線価番号は既に登録されています。\n他の番号を入力して下さい。", 
							"シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
						txtRsnNum.Text = "";
						txtRsnNum.Focus();
					}
				}
				catch (Exception exped){
					CRsnCommon.ShowErrMessage(exped);
				}
			}
		}

		private void txtAreaNum_Leave(object sender, System.EventArgs e)
		{	// 状況類似地域番号
			// 未入力、非表示、ビューの場合はチェックしない
			if (m_Mode == FormMode.OnlyView) return;
			if (m_Mode == FormMode.View) return;
			// Skipped when the box is disabled or empty. In Add mode SetFormStyle hides this box.
			if (!txtAreaNum.Enabled || !(0 < txtAreaNum.Text.Length)) return;

			// 大文字に変更
			txtAreaNum.Text = txtAreaNum.Text.ToUpper();
		}
	
		/// <summary>
		/// Becomes true once UpdateData passes validation and confirmation. It is assigned only
		/// true, so it stays true for the life of the form.
		/// </summary>
		public bool IsEdit
		{
			get {return m_bEditFlg;}
		}

		#region フォームの表示形式を設定する

		private void SetFormStyle()
		{
			// Defaults are a grey background and writable controls. View and OnlyView keep grey
			// but make the text boxes read-only; Add and Edit switch to white and writable.
			// CheckAttr keeps both defaults and leaves the combo boxes' Enabled state as it was.
			Color Editable   = Color.FromArgb(224, 224, 224);	// グレー
			bool  ReadOnly  = false;

			lblAreaNum.Visible = true;
			txtAreaNum.Visible = true;

			switch (m_Mode)
			{
				case FormMode.View:
				case FormMode.OnlyView:
					btnClose.Text = "閉じる";
					btnEdit.Visible = false;
					btnYouin.Left = 436;
					btnYouin.Visible = true;

					if (m_Mode == FormMode.OnlyView) btnYouin.Visible = false;

					cboGairo.Enabled = false;
					cboYouto.Enabled=false;
					ReadOnly = true;
					break;
				case FormMode.Add:
				case FormMode.Edit:
					cboGairo.Enabled = true;
					cboYouto.Enabled = true;


					btnClose.Text = "キャンセル";
					btnEdit.Visible = true;
					btnYouin.Left = 360;
					Editable = Color.White;				// 背景色を白に設定

					// Add hides the area-number row and the factor button; Edit shows the factor
					// button and relabels the buttons.
					if (m_Mode == FormMode.Add) {
						btnEdit.Text = "登録";
						btnYouin.Visible = false;
						lblAreaNum.Visible = false;
						txtAreaNum.Visible = false;
					} else {
						chkOldAttrDisp.Visible = true;
						btnClose.Text = "閉じる";
						btnEdit.Text = "更新";
						btnYouin.Visible = true;
					}
					break;
				case FormMode.CheckAttr:
					break;
			}

			// 編集モードに合せる
			foreach (Control o in m_EditCtrlList.Values)
			{
				o.BackColor = Editable;
				// Every listed control gets the IME disabled, whatever the mode.
				o.ImeMode = ImeMode.Disable;

				// 読み取り専用は使用不可にする
				if (o is TextBox){
					((TextBox)o).ReadOnly = ReadOnly;
				}
			}

			// This decides the check box's visibility, overriding the Edit branch above. It is
			// shown only when CombinRsnFlg is set and the mode is not Add.
			if (CRsnCommon.CombinRsnFlg) {
				if (m_Mode == FormMode.Add) {
					chkOldAttrDisp.Visible = false;
				} else {
					chkOldAttrDisp.Visible = true;
				}
			}
			else {
				chkOldAttrDisp.Visible = false;
			}
		}
		#endregion

		#region データ設定

		/// <summary>
		/// Reuses the open form for a new mode without recreating it. Unlike the constructor, only
		/// View is downgraded to OnlyView; Edit on another city's record stays Edit.
		/// </summary>
		public void SetData(FormMode mode)
		{
			m_Mode = mode;
			m_GairoBefore	= "";
			m_RsnNumBefore = "";
			m_CityCode	= m_RsnData.CityCode;

			// 閲覧専用モード？
			if (mode == FormMode.View)
			{
				// 閲覧モードで、編集対象ＤＢではない場合は切り替える
				if (m_CityCode != m_RsnCommon.EditCityCode) {
					m_Mode = FormMode.OnlyView;
				}
			}

			// コントロールの状態を属性編集モードに合せる
			SetFormStyle();
			// ダイアログにデータをセット
			SetData();
		}

		public void SetData()
		{
			ArrayList	aList = null;
			CAttDataListItem  val = null;

			txtRsnNum.Text			= m_RsnData.RsnNum;
			// Price fields are formatted through KakakuSenTani with the current mode; the rate
			// fields show the raw ToString values.
			txtRsnPrice.Text		= m_RsnCommon.KakakuSenTani(m_RsnData.RsnPrice.ToString(), m_Mode);
			txtJiten1_1.Text		= m_RsnData.Kikan1.ToString();
			txtJiten2_1.Text		= m_RsnData.Kikan2.ToString();
			txtJiten3_1.Text		= m_RsnData.Kikan3.ToString();
			txtJiten1_2.Text		= m_RsnData.Jiten1.ToString();
			txtJiten2_2.Text		= m_RsnData.Jiten2.ToString();
			txtJiten3_2.Text		= m_RsnData.Jiten3.ToString();
			txtAfterPrice1.Text				= m_RsnCommon.KakakuSenTani(m_RsnData.JitenPrice1.ToString(),	m_Mode);
			txtAfterPrice2.Text				= m_RsnCommon.KakakuSenTani(m_RsnData.JitenPrice2.ToString(),	m_Mode);
			txtAfterPrice3.Text				= m_RsnCommon.KakakuSenTani(m_RsnData.JitenPrice3.ToString(),	m_Mode);
			txtAreaNum.Text		= m_RsnData.RuijiNum.ToString();
			txtRsnNewPrice.Text	= m_RsnCommon.KakakuSenTani(m_RsnData.NewRsnPrice,	m_Mode);
			txtKakusa.Text		= m_RsnData.SouKakusa;
			txtTKakusa.Text		= m_RsnData.TyoseiKakusa;

			// DataSource is cleared before Items.Clear, because the items of a bound combo box
			// cannot be changed directly.
			cboGairo.DataSource = null;
			cboGairo.Items.Clear();			
			// A shallow clone, so inserting the blank first entry does not change m_RsnData's
			// shared list. The blank entry lets a record with no flag select "". UpdateData
			// rejects a blank gairo value.
			aList = (ArrayList) m_RsnData.m_GairoList.Clone();
			val   = new CAttDataListItem("", "");
			aList.Insert(0, val);
			cboGairo.DataSource = aList;
			cboGairo.DisplayMember = "DisplayMember";
			cboGairo.ValueMember = "ValueMember";
			cboGairo.SelectedValue  = m_RsnData.GairoFlg;			

			cboYouto.DataSource = null;
			cboYouto.Items.Clear();			
			aList = (ArrayList) m_RsnData.m_YoutoList.Clone();
			val   = new CAttDataListItem("", "");
			aList.Insert(0, val);
			cboYouto.DataSource = aList;
			cboYouto.DisplayMember = "DisplayMember";
			cboYouto.ValueMember = "ValueMember";
			cboYouto.SelectedValue  = m_RsnData.Youto;

			// 街路フラグの更新前の内容を記憶(街路弧抽出処理用)
			m_GairoBefore = String.Copy(m_RsnData.GairoFlg);
			// 路線価番号更新前の内容を記憶(街路弧抽出処理用)
			m_RsnNumBefore = String.Copy(m_RsnData.RsnNum);
			// 状況類似地域番号を記憶
			m_JkoNumBefore = String.Copy(m_RsnData.RuijiNum);


			// The pre-merger labels are filled only when merged data is in use.
			if(CRsnCommon.CombinRsnFlg){
				SetOldData();
			}
		}
		/// <summary>
		/// 路線価属性データの更新処理
		/// </summary>
		public bool UpdateData()
		{
			// Checks run in this order: number present, gairo chosen, then Edit-only duplicate,
			// area and main-street checks, then numeric formats, then confirmation. The first
			// failure returns false with nothing written. In Add mode a successful call only
			// copies the values into m_RsnData; nothing is written here.
			try
			{
			
				//未入力チェック
				if (txtRsnNum.Text.Length < 1)
				{
					MessageBox.Show("路線価番号が未入力です。", "シミュレーションプログラム", 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					txtRsnNum.Focus();
					return false;
				}

				// 街路種別未入力
				if (((string)cboGairo.SelectedValue) == "")
				{	
					MessageBox.Show("街路種別が未入力です。", "シミュレーションプログラム", 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					cboGairo.Focus();
					return false;
				}


				if(m_Mode == FormMode.Edit)
				{
					// 番号が変化していた場合は重複がないかどうかチェック
					if (m_RsnNumBefore != txtRsnNum.Text)
					{
						// The duplicate lookup runs only when the number differs from the
						// snapshot. On a duplicate the field reverts to the snapshot value.
						if (m_RsnData.IsExistNum(m_RsnData.CityCode, txtRsnNum.Text))
						{
							MessageBox.Show("入力された路線価番号は既に登録されています。\n他の番号を入力して下さい。", 
								"シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
							
							txtRsnNum.Text = m_RsnNumBefore;
							txtRsnNum.Focus();
							return false;
						}
					}


					// 状況類似地域番号が存在するかチェック
					if (m_JkoNumBefore != txtAreaNum.Text && 0 < txtAreaNum.Text.Length)
					{
						// A changed, non-empty area number must pass the space check and exist
						// according to CheckJkoNo_forM_RUIJI. Either failure restores the snapshot
						// value.
						if (false == CRsnAttCmn.CheckStringSpace(txtAreaNum.Text)){
							MessageBox.Show("状況類似地域番号が不正です。", "シミュレーションプログラム", 
								MessageBoxButtons.OK, MessageBoxIcon.Information);
							txtAreaNum.Text = m_JkoNumBefore;
							txtAreaNum.Focus();
							return false;
						}
						if (false == CRsnAttCmn.CheckJkoNo_forM_RUIJI(txtAreaNum.Text, m_RsnData.CityCode, m_RsnCommon))
						{
							MessageBox.Show("指定した状況類似地域番号が見つかりません。\n存在する状況類似地域番号を入力して下さい。", 
								"シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
							txtAreaNum.Text = m_JkoNumBefore;
							txtAreaNum.Focus();
							return false;
						}
					}

					// 主要な街路が既に設定されているかどうかチェック
					if ("1" == cboGairo.SelectedValue.ToString() && 
						0 < txtAreaNum.Text.Length &&
						CRsnAttCmn.CheckGairoFlg_forM_ROSEN(m_RsnNumBefore, txtAreaNum.Text, m_RsnData.CityCode, m_RsnCommon))
					{
						// Reached when gairo "1" is chosen with a non-empty area number and
						// CheckGairoFlg_forM_ROSEN returns true for the old road-price number. The
						// combo box reverts to m_GairoBefore.
						MessageBox.Show("主要な街路が既に設定されています。", "シミュレーションプログラム", 
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						cboGairo.SelectedValue = m_GairoBefore;
						return false;							
					}
				}


				// Each field is checked in order, and the first false aborts the update before any
				// value is copied.
				if (false == CRsnAttCmn.CheckStringNum(txtRsnPrice)){
					// 数値フォーマット間違い
					return false;
				}
				if (false == CRsnAttCmn.CheckStringDouble(txtJiten1_2)){
					return false;
				}
				if (false == CRsnAttCmn.CheckStringDouble(txtJiten2_2)){
					return false;
				}
				if (false == CRsnAttCmn.CheckStringDouble(txtJiten3_2)){
					return false;
				}
				if (false == CRsnAttCmn.CheckStringNum(txtAfterPrice1)){
					return false;
				}
				if (false == CRsnAttCmn.CheckStringNum(txtAfterPrice2)){
					return false;
				}
				if (false == CRsnAttCmn.CheckStringNum(txtAfterPrice3)){
					return false;
				}
				if (false == CRsnAttCmn.CheckStringDouble(txtRsnNewPrice)){
					return false;
				}
				if (false == CRsnAttCmn.CheckStringDouble(txtKakusa)){
					return false;
				}
				if (false == CRsnAttCmn.CheckStringDouble(txtTKakusa)){
					return false;
				}

				// 更新の場合の更新チェック
				if(m_Mode == FormMode.Edit){

					// Only Edit asks for confirmation; answering No returns before anything is
					// copied.
					DialogResult iRet = MessageBox.Show("属性を更新しますがよろしいですか？", this.Text,
						MessageBoxButtons.YesNo, MessageBoxIcon.Question);

					if(iRet == DialogResult.No)
					{
						return false;
					}
				}
			

				// Set before copying, so IsEdit is true even if the later write throws.
				m_bEditFlg = true;

				// ----- 以下更新処理 -----

				m_RsnData.RsnNum	= txtRsnNum.Text;
				m_RsnData.RsnPrice 	= txtRsnPrice.Text;
				m_RsnData.Kikan1 	= txtJiten1_1.Text;
				m_RsnData.Kikan2 	= txtJiten2_1.Text;
				m_RsnData.Kikan3 	= txtJiten3_1.Text;
				m_RsnData.Jiten1 	= txtJiten1_2.Text;
				m_RsnData.Jiten2 	= txtJiten2_2.Text;
				m_RsnData.Jiten3 	= txtJiten3_2.Text;
				m_RsnData.JitenPrice1 	= txtAfterPrice1.Text;
				m_RsnData.JitenPrice2 	= txtAfterPrice2.Text;
				m_RsnData.JitenPrice3 	= txtAfterPrice3.Text;
				m_RsnData.RuijiNum = txtAreaNum.Text;

				// 状況類似地域番号が変更されたら価格形成要因線を無効にする。
				if (m_JkoNumBefore != m_RsnData.RuijiNum)
				{
					// A changed area number removes the factor lines tied to the old number. New
					// ones are added only for a non-empty new number. For example, "A01"→"A02"
					// deletes for A01 and adds for A02, while "A01"→"" only deletes.
					m_RsnCommon.DelFactorByRsn(m_RsnData, m_JkoNumBefore);
					if (m_RsnData.RuijiNum != null && m_RsnData.RuijiNum != "") {
						m_RsnCommon.AddFactorByRsn(m_RsnData.LinkCode, m_RsnData.RuijiNum);
					}
				}

				m_RsnData.NewRsnPrice = txtRsnNewPrice.Text;
				m_RsnData.SouKakusa = txtKakusa.Text;
				m_RsnData.TyoseiKakusa = txtTKakusa.Text;
				m_RsnData.GairoFlg 	= cboGairo.SelectedValue.ToString();
				m_RsnData.Youto 	= cboYouto.SelectedValue.ToString();


				if(m_Mode == FormMode.Edit){

					// Only Edit writes to the database. The finally block clears the status text
					// and re-enables the menus even if the write throws.
					m_RsnCommon.SetMainText("属性を更新中…");
					m_RsnCommon.MainForm.SetMenuEnabled(false);
					this.Cursor = Cursors.WaitCursor;
					try {
						// After the write and the attribute updates, SetData reloads the controls
						// and snapshots, so a second update compares against the saved values.
						m_RsnData.Update();

						// 主要な街路の場合は状況類似地域にも伝搬する
						if ("1" == cboGairo.SelectedValue.ToString())
						{
							// For a main street ("1"), both the old and new area numbers are
							// passed so the change can reach the area records.
							m_RsnData.SetChangeRujiSyuyoGairo(m_RsnData.CityCode, m_JkoNumBefore, m_RsnData.RuijiNum, m_RsnData.RsnNum);
						}

						// 属性の更新(主要な街路フラグ・番号の変更から街画を更新する必要性を判断し、該当する物のみ実施する)
						UpdateField Update = UpdateField.None;
						// A flag change adds Flag and a number change adds Num; changing both
						// passes Flag|Num. With neither, UpdateAttr is skipped. During UpdateAttr
						// the operation mode is set to None, then back to EditFigure.
						if (m_GairoBefore != m_RsnData.GairoFlg) {
							Update |= UpdateField.Flag;
						}
						if (m_RsnNumBefore != m_RsnData.RsnNum) {
							Update |= UpdateField.Num;
						}
						if (Update != UpdateField.None)	{
							m_RsnCommon.SetMode(OpMode.None);
							m_RsnData.UpdateAttr(Update);
							m_RsnCommon.SetMode(OpMode.EditFigure);
						}

						// 属性値を表示しているコントロールを更新
						this.SetData();
					}
					finally {
						m_RsnCommon.SetMainText("");
						m_RsnCommon.MainForm.SetMenuEnabled(true);
					}
				}
				this.Cursor = Cursors.Default;
				return true;
			}
			catch(Exception ex)
			{	
				CRsnCommon.ShowErrMessage(ex);
			}
			this.Cursor = Cursors.Default;
			return false;
		}


		private void SetOldData(){
			// Nothing is shown in Add mode, or when the record has no pre-merger data. The old
			// price is always formatted in View mode, whatever the form's mode.
			if (m_Mode == FormMode.Add) return;

			if (m_RsnData.CombinData.IsOldData ){
				this.lblRsnNo.Text			= m_RsnData.CombinData.RsnNum;
				this.lblRsnPrice_1.Text		=  m_RsnCommon.KakakuSenTani(m_RsnData.CombinData.RsnPrice	, FormMode.View);

				this.lblRsnJkoNo.Text     = m_RsnData.CombinData.RuijiNum;
				
				this.lblJiten1_2.Text     = m_RsnData.CombinData.Jiten1;
				this.lblJiten2_2.Text     = m_RsnData.CombinData.Jiten2;
				this.lblJiten3_2.Text     = m_RsnData.CombinData.Jiten3;
				
				this.lblYouto_1.Text      = m_RsnData.CombinData.Youto;														
			}
		}

		#endregion

		private void chkOldAttrDisp_CheckedChanged(object sender, System.EventArgs e)
		{
			// Toggles between pnlMain.Right (654 + 242 = 896), which shows the panel, and the
			// narrow width saved at Load.
			if (this.chkOldAttrDisp.Checked){
				this.Width = pnlMain.Right;
			} else {
				this.Width = m_FromWidth;
			}
		}
	}
}
