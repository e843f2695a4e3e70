/*
 * Keeps the settings form's database values, password, city selections and font sizes in step with
 * its controls. SetHyokaJiten loads three period values of the edited city from R_SYUUSEIRITU into
 * text boxes, and WriteHyokaJiten writes them back unless m_bFirst was set by an earlier load with
 * no edited city. The map-view, area, city and other-city lists are filled through
 * m_DispMapSelect, and their change handlers are attached only after filling. Validation failures
 * show a plain MessageBox in ViewOnly mode and a modal frmMessageForm otherwise, then return
 * false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
namespace Rsn.UIForm 
{
	/// <summary>
	/// frmSetDisp の概略の説明です。
	/// </summary>
	public partial class frmSetDisp : System.Windows.Forms.Form
	{
		private void SetDays()
		{
		
			int citycode = m_EditFigure.RsnCommon.EditCityCode;
		}
		/// <summary>
		/// The guard tests the shared EditCityCode, not the CityCode argument. When it is zero,
		/// m_bFirst is set so WriteHyokaJiten skips its write. The query assumes a row with CODE
		/// '1' exists and reads columns 1 to 3 by position, leaving column 0 unread. The finally
		/// block closes the connection even when Open or the read throws.
		/// </summary>
		private void SetHyokaJiten(int CityCode) 
		{
			if(m_EditFigure.RsnCommon.EditCityCode == 0)
			{
				m_bFirst = true;
				return;
			}
			OleDbConnection objCon;
			string strCon = CRsnCommon.GetConStr(CityCode);
			objCon = new System.Data.OleDb.OleDbConnection(strCon);
			try
			{
				using(OleDbCommand objCommand = objCon.CreateCommand())
				{
					objCommand.CommandText = "SELECT * FROM R_SYUUSEIRITU Where CODE = '1'";
					objCon.Open();
					OleDbDataReader objDB = objCommand.ExecuteReader();

					objDB.Read();
					this.txtJiten.Text = objDB[1].ToString();
					this.txtJiten2.Text = objDB[2].ToString();
					this.txtJiten3.Text = objDB[3].ToString();
					objDB.Close();
				}
			}
			finally
			{	
				objCon.Close();
			}
		}
		/// <summary>
		/// OLE DB binds ? placeholders by position, not by name, so the three Add calls must stay
		/// in the same order as the SET list. The row is written to the database of EditCityCode,
		/// not to the city chosen in the combo box.
		/// </summary>
		private void WriteHyokaJiten() 
		{
			if(m_bFirst)
				return;
			OleDbConnection objCon;
			string strCon = CRsnCommon.GetConStr(m_EditFigure.RsnCommon.EditCityCode);
			objCon = new System.Data.OleDb.OleDbConnection(strCon);
			try
			{
				using(OleDbCommand objCommand = objCon.CreateCommand())
				{
					objCon.Open();
					objCommand.CommandText = "UPDATE R_SYUUSEIRITU SET 期間１ = ?, 期間2 = ?, 期間3 = ? Where CODE = '1'";
					objCommand.Parameters.Add("期間１", OleDbType.VarChar, 20, "期間１");
					objCommand.Parameters.Add("期間2", OleDbType.VarChar, 20, "期間2");
					objCommand.Parameters.Add("期間3", OleDbType.VarChar, 20, "期間3");
					objCommand.Parameters[0].Value = this.txtJiten.Text;
					objCommand.Parameters[1].Value = this.txtJiten2.Text;
					objCommand.Parameters[2].Value = this.txtJiten3.Text;
					objCommand.ExecuteNonQuery();
				}
			}
			finally
			{
				objCon.Close();
			}
		}
	
			/// <summary>
			/// Returns true and stores nothing when FunIsNull reports the first box empty. The
			/// checks then run in order: confirmation present, no spaces, byte length, and match.
			/// Only input that passes all four reaches CRsnCommon.SetPassword.
			/// </summary>
			private bool SetPassWord()
		{
			
			string strPassword1 = this.txtPassword1.Text;
			string strPassword2 = this.txtPassword2.Text;

			if(ActiveMap.Map.MapObject.CMapFunc.FunIsNull(strPassword1))
				return true;

			if(ActiveMap.Map.MapObject.CMapFunc.FunIsNull(strPassword2))
			{
				if(m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly)
				{ 
					MessageBox.Show("確認パスワードが入力されていません。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					frmMessageForm frm = new frmMessageForm(this, "確認パスワードを入力して下さい。");
					frm.ShowDialog();
				}
				return false;
			}

			//空白チェック
			for(int i = 0; i < strPassword1.Length;i++)
			{
				char chkChar = strPassword1[i];

				// 0x20 is the half-width space and 0x3000 the full-width ideographic space, so
				// both kinds are rejected.
				if(chkChar == 0x20 || chkChar == 0x3000)
				{
					if(m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly)
					{
						MessageBox.Show("パスワードには空白を設定することはできません。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						frmMessageForm frm = new frmMessageForm(this, "パスワードには空白を設定することはできません。");
						frm.ShowDialog();
					}
					return false;
				}

			}

						//文字数チェック
			System.Text.Encoding ec = System.Text.Encoding.GetEncoding("Shift_JIS");
			// The limit counts Shift_JIS bytes, not characters. A half-width letter takes one byte
			// and a typical full-width character takes two, so 50 half-width or 25 full-width
			// characters fit.
			if(ec.GetByteCount( strPassword1 ) >50)
			{
			
				if(m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly)
				{
					MessageBox.Show("文字数が不正です。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					frmMessageForm frm = new frmMessageForm(this, "パスワードは半角５０文字以内で指定してください。");
					frm.ShowDialog();
				}
				return false;
			}

			//パスワードチェック
			if(strPassword1 != strPassword2)
			{
				if(m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly)
				{
					MessageBox.Show("確認パスワードに入力ミスがあります。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					frmMessageForm frm = new frmMessageForm(this, "入力したパスワードが一致しません。");
					frm.ShowDialog();
				}
				return false;
			}
			CRsnCommon.SetPassword(strPassword1);
			return true;
		}
			
		/// <summary>
		/// Only checks that a city is selected (SelectedIndex -1 means none) and stores no code
		/// itself.
		/// </summary>
		private bool SetEditCityCode()
		{
			int cityMain = this.cboCityMain.SelectedIndex;
			
			if(cityMain == -1)//市区町村 
			{
				if(m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly)
				{
					MessageBox.Show("業務管理市区町村が選択されていません。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
				else
				{
					int nFormX = m_EditFigure.RsnCommon.MainForm.Left;
					int nFormY = m_EditFigure.RsnCommon.MainForm.Top;
					Point StartLocal = new Point(nFormX,nFormY);
					StartLocal = PointToScreen(StartLocal);
					frmMessageForm frm = new frmMessageForm(this, "対象市区町村が選択されていません。");
						frm.ShowDialog();
					return false;
				}
			}
		
			return true;
		}
		/// <summary>
		/// Open is wrapped on its own, so a failed open disposes the connection and rethrows to the
		/// caller. Errors from the DELETE or INSERT are shown through ShowErrMessage and not
		/// rethrown. The INSERT copies every column of S_環境設定Init, so both tables need matching
		/// columns.
		/// </summary>
		private void InitEnv()
		{
			 
			string strSQL;
			string strCon = CRsnCommon.GetRsnConStr();
			
			OleDbConnection objCon = new System.Data.OleDb.OleDbConnection(strCon);
			try
			{
				objCon.Open();
			}
			catch
			{
				objCon.Dispose();
				throw;
			}
			try
			{
				using (OleDbCommand objCommand = objCon.CreateCommand())
				{
					strSQL = "DELETE * FROM S_環境設定";
					objCommand.CommandText = strSQL;
					objCommand.ExecuteNonQuery();
					strSQL = "INSERT INTO S_環境設定 SELECT * FROM S_環境設定Init";
					objCommand.CommandText = strSQL;
					objCommand.ExecuteNonQuery();
				}
			}
			catch(Exception e)
			{
				CRsnCommon.ShowErrMessage(e);
			}
			finally
			{
				objCon.Close();
				objCon.Dispose();
			}
		}

		/// <summary>
		/// A MapViewTblIdentity that does not parse leaves nMapView at 0. The area combo is filled
		/// before the city combo because the city fill reads the area combo's SelectedValue, and
		/// the other-city area combo comes before its lists for the same reason. Handlers are
		/// attached after all fills, so filling does not raise them.
		/// </summary>
		private void SetInstMap()
		{
			int nMapView = 0;
			try
			{
				nMapView = int.Parse(CRsnCommon.MapViewTblIdentity);
			}
			catch
			{
			}
			//地域
			m_DispMapSelect.SetEriaCity(this.cboCityMainPref, 0);
			m_DispMapSelect.SetDefEiraCity(this.cboCityMainPref, nMapView);
	
			//市区町村
			m_DispMapSelect.SetCity(this.cboCityMain, this.cboCityMainPref.SelectedValue.ToString(), 0);
			m_DispMapSelect.SetDefCity(this.cboCityMain);

			//他市区町村
			m_DispMapSelect.SetEriaCity(this.cboCityEtcOff, 0);
			m_DispMapSelect.SetDispNotCityList(this.lstCityEtcOff, this.cboCityEtcOff.SelectedValue.ToString());
			m_DispMapSelect.SetDispOkCityList(this.lstCityEtcOn);

			//イベント設定
			cboCityMainPref.SelectedValueChanged  += new EventHandler(cboCityMainPref_SelectedValueChanged);
			cboCityMain.SelectedIndexChanged	  += new EventHandler(cboCityMain_SelectedIndexChanged);
			cboCityEtcOff.SelectedValueChanged	  += new EventHandler(cboCityEtcOff_SelectedValueChanged);
		

			//対象データ
			m_DispMapSelect.SetDefData(this.cboDataMain);
			cboDataMain.SelectedValueChanged			+= new EventHandler(cboDataMain_SelectedValueChanged);

		}
		/// <summary>
		/// Runs from cboDataMain's handler. It detaches the three city handlers so the refill below
		/// does not trigger them and reattaches them at the end. A ValueMember of "MAP_VIEW3" gives
		/// nMapView 3. ChangeMapView runs before the lists are rebuilt for the new view.
		/// </summary>
		private void SetInstMap(CDispMapSelectItem item)
		{
			cboCityMainPref.SelectedValueChanged  -= new EventHandler(cboCityMainPref_SelectedValueChanged);
			cboCityMain.SelectedIndexChanged	  -= new EventHandler(cboCityMain_SelectedIndexChanged);
			cboCityEtcOff.SelectedValueChanged	  -= new EventHandler(cboCityEtcOff_SelectedValueChanged);
		
			int nMapView = 0;
			try
			{
				nMapView = int.Parse(item.ValueMember.Replace("MAP_VIEW",""));
			}
			catch
			{
			}
			m_DispMapSelect.ChangeMapView(item);

		//地域
			m_DispMapSelect.SetEriaCity(this.cboCityMainPref, 0);
			m_DispMapSelect.SetDefEiraCity(this.cboCityMainPref, nMapView);
	
			//市区町村
			m_DispMapSelect.SetCity(this.cboCityMain, this.cboCityMainPref.SelectedValue.ToString(), 0);
			m_DispMapSelect.SetDefCity(this.cboCityMain);

			//他市区町村
			m_DispMapSelect.SetEriaCity(this.cboCityEtcOff, 0);
			m_DispMapSelect.SetDispNotCityList(this.lstCityEtcOff, this.cboCityEtcOff.SelectedValue.ToString());
			m_DispMapSelect.SetDispOkCityList(this.lstCityEtcOn);

			//イベント設定
			cboCityMainPref.SelectedValueChanged  += new EventHandler(cboCityMainPref_SelectedValueChanged);
			cboCityMain.SelectedIndexChanged	  += new EventHandler(cboCityMain_SelectedIndexChanged);
			cboCityEtcOff.SelectedValueChanged	  += new EventHandler(cboCityEtcOff_SelectedValueChanged);
		


		}
		private void cboCityMain_SelectedIndexChanged(object sender, EventArgs e)
		{
			
			if(this.cboCityMain.SelectedIndex == -1)
				return;
		
			if(!m_DispMapSelect.SetGyoumuCityCodeEx(this.cboCityMain.SelectedValue.ToString(), this.lstCityEtcOn))
			{
				this.cboCityMain.Text = "";
				this.cboCityMain.SelectedIndex = -1;
				return;				
			}
			// Only in ViewOnly mode are the period values reloaded for the chosen city. Parse or
			// database errors are swallowed, leaving the text boxes unchanged.
			if(m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly)
			{
				try
				{
					int nCityCode = int.Parse(this.cboCityMain.SelectedValue.ToString());
					SetHyokaJiten(nCityCode);
				}
				catch
				{
				}
			}
			// Runs after any reload, so it sees the newly chosen city.
			m_DispMapSelect.CheckUsedGyoumuCode(this.lstCityEtcOn, this.lstCityEtcOff);
	}

		/// <summary>
		/// Refills the city list for the new area with -1 instead of the 0 used at setup, and
		/// blanks the text so no city from the old area stays shown.
		/// </summary>
		private void cboCityMainPref_SelectedValueChanged(object sender, EventArgs e)
		{

			m_DispMapSelect.SetCity(cboCityMain, cboCityMainPref.SelectedValue.ToString(), -1);			
			this.cboCityMain.Text = "";
		
		}
		
		/// <summary>
		/// Refills the list of cities not shown for the newly chosen area.
		/// </summary>
		private void cboCityEtcOff_SelectedValueChanged(object sender, EventArgs e)
		{
			m_DispMapSelect.SetDispNotCityList(lstCityEtcOff, cboCityEtcOff.SelectedValue.ToString());	}

		private void btnCityEtcOffAll_Click(object sender, EventArgs e)
		{
			for(int ic = 0; ic < this.lstCityEtcOff.Items.Count; ic++)
			{
				this.lstCityEtcOff.SetSelected(ic, true);
			}
		}

		private void btnCityEtcOffClear_Click(object sender, EventArgs e)
		{
			this.lstCityEtcOff.ClearSelected();
		}

		private void btnCityEtcOff_Click(object sender, EventArgs e)
		{
			// Moves the selected cities from the not-shown list to the shown list through
			// m_DispMapSelect.
			m_DispMapSelect.DispOKSelectAdd(this.lstCityEtcOff, this.lstCityEtcOn);
		}

		private void btnCityEtcOn_Click(object sender, EventArgs e)
		{
			// Moves the selected shown cities back to the not-shown list.
			m_DispMapSelect.DispOKSelectClear(this.lstCityEtcOn, this.lstCityEtcOff);
		}

		private void btnCityEtcOnAll_Click(object sender, EventArgs e)
		{
			for(int ic = 0; ic < this.lstCityEtcOn.Items.Count; ic++)
			{
				this.lstCityEtcOn.SetSelected(ic, true);
			}
		}

		private void btnCityEtcOnClear_Click(object sender, EventArgs e)
		{
			this.lstCityEtcOn.ClearSelected();
		}

		private void cboDataMain_SelectedValueChanged(object sender, EventArgs e)
		{
			// SelectedValue is null while no item is selected, and the cast below expects every
			// item to be a CDispMapSelectItem.
			if(this.cboDataMain.SelectedValue == null)
				return;
			SetInstMap((CDispMapSelectItem)this.cboDataMain.SelectedItem);
		}

		private void cboCityMainPref_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Marking every key press handled blocks typing, so the value changes only by
			// selection.
			e.Handled = true;
		}

		private void lstCityEtcOn_KeyPress(object sender, KeyPressEventArgs e)
		{
		
			e.Handled = true;
		}

		/// <summary>
		/// The text box's Tag must hold a DataKind. Invalid input puts focus back and selects the
		/// text so the user must correct it before moving on.
		/// </summary>
		private void txtFontSize_Leave(object sender, EventArgs e)
		{
			TextBox txt = sender as TextBox;
			if(!CheckFontSize(txt.Text, (DataKind)txt.Tag))
			{
				txt.Focus();
				txt.SelectAll();
			}
		}
		/// <summary>
		/// Both bounds use integer division by 10, with the default size as the lower bound. For
		/// example, sizes 80 and 300 give the range 8 to 30, so "35" fails. A non-numeric entry
		/// fails through the parse exception. An unlisted Kind leaves Name empty in the message.
		/// </summary>
		private bool CheckFontSize(string strSize, DataKind Kind)
		{
			int nDefMinSize = CMojiSize.GetDefSize(Kind) /10;
			int nDefMaxSize = CMojiSize.GetMaxSize(Kind) /10;
			int nChkSize	= nDefMinSize;
			bool  bChk	= false;
			string Name = "";
			string strErrMessage = "";
			switch(Kind)
			{
				case DataKind.Rsn:
					Name = "路線価線";
					break;
				case DataKind.Hjn:
					Name = "標準宅地";
					break;
				case DataKind.Tika:
					Name = "地価公示・地価調査";
					break;
				case DataKind.Rij:
					Name = "状況類似地域";
					break;
				case DataKind.Szk:
					Name = "相続税路線価線";
					break;
				default:
					break;
			}
			// An empty box gets its own message asking for a value, rather than the range message.
			if(strSize.Length < 1)
			{
				strErrMessage = Name + "のフォントサイズを設定してください。";
				MessageBox.Show(strErrMessage, "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			try
			{
				nChkSize = int.Parse(strSize);
				if(nChkSize < nDefMinSize || nChkSize > nDefMaxSize)
				{
					bChk = true;
				}
			}
			catch
			{
				bChk = true;
			}
			if(bChk)
			{
				strErrMessage = Name + "のフォントサイズを"+ nDefMinSize.ToString() + "～" + nDefMaxSize.ToString() + "の範囲で設定してください。";
				MessageBox.Show(strErrMessage, "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			return true;
		}
	
		}
}
