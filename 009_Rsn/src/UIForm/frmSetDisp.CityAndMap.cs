/*
 * Backs the city and map part of a settings form. It loads and saves three period values in a
 * city's database and checks a password and its confirmation before storing it. It also resets
 * environment settings to their defaults and fills the prefecture, city and other-city controls
 * through m_DispMapSelect. SetInstMap fills those controls and only then attaches their change
 * handlers. Picking another map view in cboDataMain runs the overload, which detaches those
 * handlers, refills the controls and attaches the handlers again. When no edit city is set,
 * SetHyokaJiten sets m_bFirst, and that flag makes WriteHyokaJiten skip its update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Text;

namespace Rsn.UIForm
{
	public partial class frmSetDisp : System.Windows.Forms.Form
	{
		#region 初期化処理

		#region SetDays
		private void SetDays()
		{
			int CityCode = m_EditFigure.RsnCommon.EditCityCode;
		}
		#endregion

		#region SetHyokaJiten
		/// <summary>
		/// Reads the CODE '1' row of R_SYUUSEIRITU from the database of the given city and copies
		/// columns 1 to 3 into the three period boxes; column 0 is not used. The guard tests the
		/// edit city code held in RsnCommon, while the query uses the CityCode argument.
		/// </summary>
		private void SetHyokaJiten(int CityCode)
		{
			if( m_EditFigure.RsnCommon.EditCityCode == 0 )
			{
				// Nothing was loaded, so this flag makes WriteHyokaJiten return without writing.
				m_bFirst = true;
				return;
			}

			string strSQL;
			using( OleDbConnection conn = new OleDbConnection( CRsnCommon.GetConStr( CityCode ) ) )
			{
				using( OleDbCommand cmd = conn.CreateCommand() )
				{
					strSQL = @"SELECT * FROM R_SYUUSEIRITU Where CODE = '1'";
					cmd.CommandText = strSQL;
					conn.Open();
					OleDbDataReader dr = cmd.ExecuteReader();
					dr.Read();
					// Columns are read by position, so the table's column order decides which
					// value lands in which box.
					txtJiten.Text = dr[1].ToString();
					txtJiten2.Text = dr[2].ToString();
					txtJiten3.Text = dr[3].ToString();
					dr.Close();
				}
			}
		}
		#endregion

		#region WriteHyokaJiten
		/// <summary>
		/// Writes the three period boxes back to the CODE '1' row in the edit city's database, the
		/// reverse of SetHyokaJiten.
		/// </summary>
		private void WriteHyokaJiten()
		{
			if( m_bFirst )
				return;

			string strSQL;
			using( OleDbConnection conn = new OleDbConnection( CRsnCommon.GetConStr( m_EditFigure.RsnCommon.EditCityCode ) ) )
			{
				using( OleDbCommand cmd = conn.CreateCommand() )
				{
					conn.Open();
					strSQL = "UPDATE R_SYUUSEIRITU SET 期間１ = ?, 期間2 = ?, 期間3 = ? Where CODE = '1'";
					cmd.CommandText = strSQL;

					// OleDb binds ? placeholders by position, not by name, so the parameters must
					// be added in the same order as the columns in the SET clause; each is a
					// VarChar of size 20.
					cmd.Parameters.Add( "期間１", OleDbType.VarChar, 20, "期間１");
					cmd.Parameters.Add( "期間2", OleDbType.VarChar, 20, "期間2");
					cmd.Parameters.Add( "期間3", OleDbType.VarChar, 20, "期間3");
					cmd.Parameters[0].Value =  txtJiten.Text;
					cmd.Parameters[1].Value =  txtJiten2.Text;
					cmd.Parameters[2].Value =  txtJiten3.Text;
					cmd.ExecuteNonQuery();
				}
			}
		}
		#endregion

		#region SetPassWord
		/// <summary>
		/// Checks the password and confirmation boxes and calls CRsnCommon.SetPassword only when
		/// every check passes; on the first failed check it shows a message and returns false. An
		/// empty first box returns true without calling SetPassword.
		/// </summary>
		private bool SetPassWord()
		{
			string strPassword1;
			string strPassword2;
			strPassword1 = this.txtPassword1.Text;
			strPassword2 = this.txtPassword2.Text;
			if( ActiveMap.Map.MapObject.CMapFunc.FunIsNull( strPassword1 ) )
				return true;

			if (ActiveMap.Map.MapObject.CMapFunc.FunIsNull( strPassword2 ) )
			{
				// AppMode 0 shows a standard MessageBox; any other mode shows the modal
				// frmMessageForm, sometimes with different wording.
				if( m_EditFigure.RsnCommon.AppMode == 0 )
				{
					System.Windows.Forms.MessageBox.Show("確認パスワードが入力されていません。", "シミュレーションプログラム", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				else
				{
					frmMessageForm frm = new frmMessageForm( this, "確認パスワードを入力して下さい。" );
					frm.ShowDialog();
				}
				return false;
			}
			
			//半角スペース、もしくは全角スペース１６進表現
			char h3000 = new char(); 
    		char h0020 = new char(); 
			System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding("Shift_JIS");
			// Rejects the password if any character is a half-width space (U+0020) or a full-width
			// ideographic space (U+3000); other whitespace such as a tab passes.
			for (int i = 0; i < strPassword1.Length; i++) 
			{
				h0020 = strPassword1[i];
				if (h0020 == 0x0020)
				{
					if( m_EditFigure.RsnCommon.AppMode == 0 )
					{
						System.Windows.Forms.MessageBox.Show("パスワードには空白を設定することはできません。", "シミュレーションプログラム", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk );
					}
					else
					{
						frmMessageForm frm = new frmMessageForm( this, "パスワードには空白を設定することはできません。" );
						frm.ShowDialog();
					}
					return false;	
				}
				h3000 = strPassword1[i];
				if (h3000 == 0x3000)
				{
					if( m_EditFigure.RsnCommon.AppMode == 0 )
					{
						System.Windows.Forms.MessageBox.Show("パスワードには空白を設定することはできません。", "シミュレーションプログラム", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk );
					}
					else
					{
						frmMessageForm frm = new frmMessageForm( this, "パスワードには空白を設定することはできません。" );
						frm.ShowDialog();
					}
					return false;	
				}
			}
			// The limit counts Shift_JIS bytes, not characters: a half-width letter is 1 byte and
			// a full-width character 2, so at most 50 half-width or 25 full-width characters fit.
			if( sjisEnc.GetByteCount(strPassword1 ) > 50 )
			{
				if( m_EditFigure.RsnCommon.AppMode == 0 )
				{
					System.Windows.Forms.MessageBox.Show("文字数が不正です。", "シミュレーションプログラム", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk );
				}
				else
				{
					frmMessageForm frm = new frmMessageForm( this, "パスワードは半角５０文字以内で指定してください。" );
					frm.ShowDialog();
				}
				return false;
			}
			// The boxes are compared only after the space and length checks, so a password already
			// rejected above never gets a mismatch message.
			if( strPassword1 != strPassword2 )
			{
				if( m_EditFigure.RsnCommon.AppMode == 0 )
				{
					System.Windows.Forms.MessageBox.Show("確認パスワードに入力ミスがあります。", "シミュレーションプログラム", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk );
				}
				else
				{
					frmMessageForm frm = new frmMessageForm( this, "入力したパスワードが一致しません。" );
					frm.ShowDialog();
				}
				return false;
			}
			CRsnCommon.SetPassword( strPassword1 );
			return true;
		}
		#endregion

		#region SetEditCityCode
		/// <summary>
		/// Returns false after a message when nothing is selected in cboCityMain, true otherwise.
		/// </summary>
		private bool SetEditCityCode()
		{
			if( cboCityMain.SelectedIndex == -1 )
			{
				if( m_EditFigure.RsnCommon.AppMode == 0 )
				{
					System.Windows.Forms.MessageBox.Show("業務管理市区町村が選択されていません。", "シミュレーションプログラム", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk );
					return false;
				}
				int iMainWndLeft = m_EditFigure.RsnCommon.MainForm.Left;
				int iMainWndTop = m_EditFigure.RsnCommon.MainForm.Top;
				Point pos = new Point( iMainWndLeft, iMainWndTop );
				pos = this.PointToScreen( pos );
				frmMessageForm frm = new frmMessageForm( this, "対象市区町村が選択されていません。" );
				frm.ShowDialog();
				return false;
			}
			return true;
		}
		#endregion

		#region InitEnv
		/// <summary>
		/// Replaces every row of S_環境設定 with the rows of S_環境設定Init in the database given by
		/// GetRsnConStr. If the connection fails to open, it is disposed and the exception is
		/// rethrown to the caller. A failure in the delete or the insert is shown through
		/// ShowErrMessage and is not rethrown.
		/// </summary>
		private void InitEnv()
		{
			String strCon = CRsnCommon.GetRsnConStr();
			OleDbConnection conn = new OleDbConnection(strCon );
			try
			{
				conn.Open();
			}
			catch 
			{
				conn.Dispose();
				throw;
			}
			OleDbCommand cmd = conn.CreateCommand();

			try 
			{
				// すべての現設定を破棄する。
				cmd.CommandText = "DELETE * FROM S_環境設定";  
				// The delete runs before the insert so that the default rows do not stack on top
				// of the existing ones.
				cmd.ExecuteNonQuery();
				// 全部のデフォルト設定をセットする。
				cmd.CommandText = "INSERT INTO S_環境設定 SELECT * FROM S_環境設定Init"; 
				cmd.ExecuteNonQuery();
			}
			catch( Exception ex )
			{
				CRsnCommon.ShowErrMessage( ex );
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
			}
		}
		#endregion

		#region SetInstMap
		private void SetInstMap()
		{
			//市区町村を数値変換して取得(例 MAP_VIEW101→101)
			int iGyomCode = 0;
			// If MapViewTblIdentity does not parse as an integer, the exception is swallowed and
			// iGyomCode stays 0.
			try
			{
				//市区町村用の地域(都道府県)を表示
				iGyomCode = Int32.Parse(CRsnCommon.MapViewTblIdentity);
			}
			catch
			{
			}
			// Order matters: cboCityMainPref is filled and given its default before SetCity reads
			// its SelectedValue, and cboCityEtcOff is filled before SetDispNotCityList reads its
			// value; a null SelectedValue at either point would throw in ToString.
			m_DispMapSelect.SetEriaCity( cboCityMainPref, 0 );
			//都道府県をセットする
			m_DispMapSelect.SetDefEiraCity( cboCityMainPref, iGyomCode);
			//市区町村をセットする
			m_DispMapSelect.SetCity( cboCityMain, cboCityMainPref.SelectedValue.ToString(), 0 );
			//業務市区町村をセットする
			m_DispMapSelect.SetDefCity( cboCityMain );
			//その他市区町村を表示する
			m_DispMapSelect.SetEriaCity( cboCityEtcOff, 0 );
			m_DispMapSelect.SetDispNotCityList( lstCityEtcOff, cboCityEtcOff.SelectedValue.ToString() );
			m_DispMapSelect.SetDispOkCityList( lstCityEtcOn );
			
			//都道府県指定が選択された場合、市区町村のコンボボックスの項目を検索する。
			cboCityMainPref.SelectedValueChanged += new EventHandler(cboCityMainPref_SelectedValueChanged);
			//市区町村指定が選択された場合、
			cboCityMain.SelectedIndexChanged += new EventHandler( cboCityMain_SelectedIndexChanged );
			//市区町村指定(その他市区町村の地方単位)がチェックされた場合、町村をクリアする。
			cboCityEtcOff.SelectedValueChanged += new EventHandler(cboCityEtcOff_SelectedValueChanged);

			// cboDataMain is filled before its handler is attached, so filling it does not start a
			// map-view change.
			m_DispMapSelect.SetDefData( cboDataMain );
			cboDataMain.SelectedValueChanged += new EventHandler( cboDataMain_SelectedValueChanged );
		}
		/// <summary>
		/// Switches to the chosen item's map view and refills the same controls as the
		/// parameterless SetInstMap. The three handlers are removed first so the refills do not
		/// fire them, and they are added back at the end. The cboDataMain handler stays attached
		/// throughout.
		/// </summary>
		private void SetInstMap( CDispMapSelectItem item )
		{
			// Removing works with a new delegate instance because delegates compare equal when
			// their target and method match.
			cboCityMainPref.SelectedValueChanged -= new EventHandler(cboCityMainPref_SelectedValueChanged);
			cboCityMain.SelectedIndexChanged -= new EventHandler( cboCityMain_SelectedIndexChanged );
			//市区町村指定(その他市区町村の地方単位)がチェックされた場合、町村をクリアする。
			cboCityEtcOff.SelectedValueChanged -= new EventHandler(cboCityEtcOff_SelectedValueChanged);
			int iGyomCode = 0;
			try
			{
				// Uses the same conversion as the other overload, but strips MAP_VIEW from the
				// item's ValueMember; text that does not parse leaves 0.
				iGyomCode = Int32.Parse(item.ValueMember.Replace("MAP_VIEW",""));
			}
			catch
			{
			}
			m_DispMapSelect.ChangeMapView( item );
			m_DispMapSelect.SetEriaCity( cboCityMainPref, 0 );
			
			m_DispMapSelect.SetDefEiraCity(cboCityMainPref,iGyomCode);

			//市区町村をセットする
			m_DispMapSelect.SetCity( cboCityMain, cboCityMainPref.SelectedValue.ToString(), 0 );
			//業務市区町村をセットする
			m_DispMapSelect.SetDefCity( cboCityMain );
			//その他市区町村を表示する
			m_DispMapSelect.SetEriaCity( cboCityEtcOff, 0 );
			m_DispMapSelect.SetDispNotCityList( lstCityEtcOff, cboCityEtcOff.SelectedValue.ToString() );
			m_DispMapSelect.SetDispOkCityList( lstCityEtcOn );
			cboCityMainPref.SelectedValueChanged += new EventHandler(cboCityMainPref_SelectedValueChanged);
			//市区町村指定が選択された場合、
			cboCityMain.SelectedIndexChanged += new EventHandler( cboCityMain_SelectedIndexChanged );
			//市区町村指定(その他市区町村の地方単位)がチェックされた場合、町村をクリアする。
			cboCityEtcOff.SelectedValueChanged += new EventHandler(cboCityEtcOff_SelectedValueChanged);
		}
		#endregion

		#endregion

		#region 共用イベント

		#region cboCityMain_SelectedIndexChanged
		//市区町村指定(地方単位)がチェックされた場合、町村をクリアする。
		private void cboCityMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Returns for a cleared selection, which includes the reset below, because setting
			// SelectedIndex to -1 raises this event again.
			if( cboCityMain.SelectedIndex == -1 )
				return;
			// If SetGyoumuCityCodeEx rejects the code against lstCityEtcOn, the selection is
			// cleared and the steps below are skipped.
			if( !m_DispMapSelect.SetGyoumuCityCodeEx( cboCityMain.SelectedValue.ToString(), lstCityEtcOn ) )
			{
				cboCityMain.Text = "";
				cboCityMain.SelectedIndex = -1;
				return;
			}

			// Only in ViewOnly mode are the period boxes reloaded for the new city; a code that
			// does not parse or a failing query is swallowed.
			if( m_EditFigure.RsnCommon.AppMode == AppMode.ViewOnly )
			{
				try
				{
					int cityCode = Int32.Parse( cboCityMain.SelectedValue.ToString() );
					SetHyokaJiten( cityCode );
				}
				catch
				{
				}
			}
			// After a valid city change, the two other-city lists are checked against the chosen
			// code.
			m_DispMapSelect.CheckUsedGyoumuCode( lstCityEtcOn, lstCityEtcOff );
		}
		#endregion

		#region cboCityMainPref_SelectedValueChanged
		//都道府県指定が選択された場合、市区町村のコンボボックスの項目を検索する。
		private void cboCityMainPref_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Refills cboCityMain for the new prefecture, passing -1 as the last argument where
			// the initial fills pass 0, then blanks its text.
			m_DispMapSelect.SetCity( cboCityMain, cboCityMainPref.SelectedValue.ToString(), -1 );
			cboCityMain.Text = "";
		}
		#endregion

		#region cboCityEtcOff_SelectedValueChanged
		//市区町村指定(その他市区町村の地方単位)がチェックされた場合、町村をクリアする。
		private void cboCityEtcOff_SelectedValueChanged(object sender, System.EventArgs e)
		{
			m_DispMapSelect.SetDispNotCityList( lstCityEtcOff, cboCityEtcOff.SelectedValue.ToString() );
		}
		#endregion

		#region btnCityEtcOffAll_Click
		//表示候補市区町村<Fullの場合>
		//全てクリック・・・すべての町村を選択する。
		//解除クリック・・・選択した町村を解除する。
		//表示対象市区町村＞＞クリック・・・選択した町村を表示対象市区町村にする。
		private void btnCityEtcOffAll_Click(object sender, System.EventArgs e)
		{
			// Selects the items one by one, so every item ends up selected only when the list box
			// allows multiple selection.
			for( int i = 0; i < lstCityEtcOff.Items.Count; i ++ )
			{
				lstCityEtcOff.SetSelected( i, true );
			}
		}
		#endregion

		#region btnCityEtcOffClear_Click
		private void btnCityEtcOffClear_Click(object sender, System.EventArgs e)
		{
			lstCityEtcOff.ClearSelected();
		}
		#endregion

		#region btnCityEtcOff_Click
		private void btnCityEtcOff_Click(object sender, System.EventArgs e)
		{
			// Hands the selected candidate items to DispOKSelectAdd together with the target list;
			// btnCityEtcOn_Click calls DispOKSelectClear with the same two lists in the other
			// order.
			m_DispMapSelect.DispOKSelectAdd( lstCityEtcOff, lstCityEtcOn );
		}
		#endregion

		#region btnCityEtcOn_Click
		//表示対象市区町村・・・解除クリック・・・選択した市区町村を非表示にする
		//<	<	解除クリック・・・すべての町村を解除する。
		//＞＞　＞…クリック・・・すべての市区町村を表示対象市区町村にする。

		private void btnCityEtcOn_Click(object sender, System.EventArgs e)
		{
			m_DispMapSelect.DispOKSelectClear( lstCityEtcOn, lstCityEtcOff );
		}
		#endregion
		#region btnCityEtcOnAll_Click
		private void btnCityEtcOnAll_Click(object sender, System.EventArgs e)
		{
			for( int i = 0; i < lstCityEtcOn.Items.Count; i ++ )
			{
				lstCityEtcOn.SetSelected( i, true );
			}
		}
		#endregion

		#region btnCityEtcOnClear_Click
		private void btnCityEtcOnClear_Click(object sender, System.EventArgs e)
		{
			lstCityEtcOn.ClearSelected();
		}
		#endregion

		private void cboDataMain_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// A null SelectedValue is skipped. Otherwise SelectedItem is cast to
			// CDispMapSelectItem, so the combo must hold only that type.
			if( cboDataMain.SelectedValue == null )
				return;
			SetInstMap( (CDispMapSelectItem)cboDataMain.SelectedItem );
		}
		/// <summary>
		/// Marks every typed character handled so typing cannot change the box; arrow keys are not
		/// KeyPress events and still move the selection.
		/// </summary>
		private void cboCityMainPref_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void lstCityEtcOn_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}
		#endregion

		/// <summary>
		/// The sending box's Tag must hold a DataKind. On a bad value, focus goes back to the box
		/// with its text selected, so the user can retype it at once.
		/// </summary>
		private void txtFontSize_Leave(object sender, System.EventArgs e)
		{
			TextBox ctl = sender as TextBox;
			bool ret = CheckFontSize( ctl.Text, (DataKind)ctl.Tag );
			if( ret == false )
			{
				ctl.Focus();
				ctl.SelectAll();
			}
		}

		#region CheckFontSize
		/// <summary>
		/// フォントサイズチェック
		/// </summary>
		/// <param name="strSize">入力されたサイズ</param>
		/// <returns>入力OK NG</returns>
		private bool CheckFontSize( string strSize, DataKind Kind )
		{
			// Both limits are divided by 10 with integer division; for example, a default of 95
			// and a maximum of 720 give an accepted range of 9 to 72.
			int minSize = CMojiSize.GetDefSize( Kind ) / 10;
			int maxSize = CMojiSize.GetMaxSize( Kind ) / 10;

			int iVal = minSize;
			bool bMsg = false;
			string strName = "";
			string strMsg = "";
			// A kind not listed here leaves strName empty, so the messages begin straight with the
			// fixed text.
			switch( Kind )
			{
				case DataKind.Rsn:
					strName = "路線価線";
					break;
				case DataKind.Hjn:
					strName = "標準宅地";
					break;
				case DataKind.Tika:
					strName = "地価公示・地価調査";
					break;
				case DataKind.Rij:
					strName = "状況類似地域";
					break;
				case DataKind.Szk:
					strName = "相続税路線価線";
					break;
			}

			// Empty text gets its own message. A value Int32.Parse cannot read, such as letters or
			// an overflowing number, gets the same range message as an out-of-range number.
			if( strSize.Length < 1 )
			{
				strMsg = strName + "のフォントサイズを設定してください。";
				MessageBox.Show( strMsg, "シミュレーションプログラム", 
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
				return false;
			}

			try
			{
				iVal = Int32.Parse( strSize );
				// Both bounds are inclusive, so minSize and maxSize themselves are accepted.
				if( iVal < minSize || iVal > maxSize )
				{
					bMsg = true;
				}
			}
			catch
			{
				bMsg = true;
			}
			if( bMsg )
			{
				strMsg = strName + "のフォントサイズを" + minSize.ToString() + "～" + maxSize.ToString() + "の範囲で設定してください。";
				MessageBox.Show( strMsg, "シミュレーションプログラム", 
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
				return false;
			}
			return true;
		}
		#endregion
	}
}
