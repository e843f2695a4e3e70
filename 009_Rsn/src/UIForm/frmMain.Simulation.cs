/*
 * Loads a simulation result into the map and drives the simulation menus of the main form.
 * Importing asks for an .rsd file, requires an .rsu file of the same base name, checks it with
 * CRsnCommon.CheckConnect, applies it through m_RsnCommon on the client number it returns, then
 * resets edit state and redraws. SetMenuSimMode and SetMenuSimModeOther switch menu availability
 * from the mode flag and m_RsnCommon.SimRead. Other handlers compute new prices, switch between
 * new and previous price display, forward simulation figure-edit items to the ordinary handlers,
 * and guard exit. Child forms are held in fields, created on demand, and disposed and cleared in
 * their Closed handlers.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.IO;

using ActiveMap.Map.MapObject;


namespace Rsn.UIForm
{
	/// <summary>
	/// frmMain の概要の説明
	/// </summary>

	public partial class frmMain : System.Windows.Forms.Form
	{
		#region "シミュレーション実施メニュー"

		//*****************************************************************************
		//機　能： シミュレーション実施メニューの処理
		//
		//パラメータ： なし
		//
		//戻り値： なし
		//*****************************************************************************
		private void mnuSetSimulation_Click(object sender, System.EventArgs e)
		{
			String strFName = null;		//入力ファイル名
			// Holds the companion file path built from the chosen file, not a second user choice.
			String strUFileName = null;		//入力ファイル名

			//入力シミュレーションDBファイルのチェック
			//-----------------------------------
			strFName = GetSimFileName();

			// GetSimFileName returns null when the dialog is cancelled or fails, so nothing
			// further happens.
			if (strFName == null)
				return;
			
                // Only the extension is swapped, so "sim.rsd" in a folder gives "sim.rsu" in the
                // same folder.
                strUFileName = System.IO.Path.ChangeExtension(strFName, ".rsu");

			// Lets the form repaint after the file dialog closes, before the checks and message
			// boxes that follow.
			Application.DoEvents();

            // Import stops unless the chosen .rsd file and the .rsu file of the same base name
            // both exist.
            if (CMapFunc.FunIsNull(strFName) || (!File.Exists(strFName)) || (!File.Exists(strUFileName)))
			{
				MessageBox.Show("ファイルが見つかりません。","シミュレーションプログラム",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

            // The file must pass CheckConnect before the user is asked to overwrite, so the
            // overwrite prompt only ever appears for a file that passed this check.
            if (! CRsnCommon.CheckConnect(strFName))
            {
                MessageBox.Show("ファイルが不正です。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

			// Only an explicit Yes continues; this is the last point where the import can be
			// cancelled without side effects.
			DialogResult ret = MessageBox.Show("データを上書きしてもよろしいですか？","シミュレーションプログラム",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if (ret == DialogResult.No)
			{
				return;
			}

			Application.DoEvents();

			bool bErr;

			// bErr records whether any import step threw; it decides between the completion
			// message and silence once the wait cursor is cleared.
			bErr = false;
			this.Cursor = Cursors.WaitCursor;

			// Menus stay disabled for the whole import so no other command runs against
			// half-applied data; they are re-enabled at the end on both success and failure.
			SetMenuEnabled(false);

			try
			{
				//入力データ読込み
				m_RsnCommon.SetMainText("シミュレーション結果を反映しています…");

                // ReflectSimData returns the map client number that every following call works on,
                // so these calls must stay after it and use the same clientNo.
                int clientNo = m_RsnCommon.ReflectSimData(strFName);

                // GetMapClient, Disconnect and ConnectULayer run in this order on the returned
                // client before its code list is reread.
                m_RsnCommon.GetMapClient(clientNo);
                m_RsnCommon.Disconnect(clientNo);
                m_RsnCommon.ConnectULayer(clientNo);

                // Cached display text is dropped so labels are rebuilt from the imported data on
                // the next redraw.
                m_RsnCommon.ClearDispText();	//データ削除

                m_RsnCommon.ReadCodeList(clientNo, false);	//コードリスト読込

                // Drawing is pointed at the U layer and the undo history is cleared, so undo
                // cannot step back past the import.
                m_EditFigure.SetULayerDraw();
                m_EditFigure.ClearUndo();
            }
			catch(Exception ex)
			{
				// The exception is shown and the flag suppresses the redraw and the completion
				// message.
				bErr = true;
				CRsnCommon.ShowErrMessage(ex);		//"メインで、ｴﾗｰ"
			}

			// Status text and cursor are reset whether the import succeeded or failed.
			m_RsnCommon.SetMainText("");
			this.Cursor = Cursors.Default;

			if (bErr == false)
			{
				//地図再描画
				MapCtrl1.InvalidateCtrl();

				MessageBox.Show("シミュレーション結果反映完了！！","シミュレーションプログラム",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}

			// Reached on every path after the overwrite confirmation, so menus disabled above are
			// always restored.
			SetMenuEnabled(true);

		}

		//*****************************************************************************
		//機　能： シミュレーションメニューでの各種編集メニューEnabled処理
		//
		//パラメータ： なし
		//
		//戻り値： なし
		//*****************************************************************************
		public void SetMenuSimMode(bool bSim)
		{
			//シミュレーション開始メニュー
			mnuSimuStart.Enabled = !bSim;

			//シミュレーション取込み、同反映
			mnuSimuRead.Enabled = bSim;
			mnuSimuReadData.Enabled = bSim;

			//シミュレーション終了
			mnuSimuEnd.Enabled = bSim;

			// List and search menus are first enabled unconditionally; outside simulation mode
			// they stay enabled.
			mnuOptEditMenu.Enabled = true;
			mnuOptRsnList.Enabled = true;
			mnuOptHjnList.Enabled = true;
			mnuOptAreaList.Enabled = true;
			mnuOptSzkList.Enabled = true;
			mnuSearchRsn.Enabled = true;
			mnuSearchHjn.Enabled = true;
			mnuSearchArea.Enabled = true;
			mnuSearchSzk.Enabled = true;

			//シミュレーション編集メニュー（shapeのみ）のＥｎａｂｌｅｄ切り替え
			if (bSim == true)
			{
				// In simulation mode these menus follow SimRead: with bSim true and SimRead false,
				// start is disabled, read and end are enabled, and the list and search menus are
				// disabled.
				mnuOptEditMenu.Enabled = m_RsnCommon.SimRead;
				mnuOptRsnList.Enabled = m_RsnCommon.SimRead;
				mnuOptHjnList.Enabled = m_RsnCommon.SimRead;
				mnuOptAreaList.Enabled = m_RsnCommon.SimRead;
				mnuOptSzkList.Enabled = m_RsnCommon.SimRead;
				mnuSearchRsn.Enabled = m_RsnCommon.SimRead;
				mnuSearchHjn.Enabled = m_RsnCommon.SimRead;
				mnuSearchArea.Enabled = m_RsnCommon.SimRead;
				mnuSearchSzk.Enabled = m_RsnCommon.SimRead;
			}

			//属性メニュー
			//図形編集メニューなど
			SetMenuSimModeOther(bSim);

			// bSim is overwritten after SetMenuSimModeOther has used the caller's value, so every
			// menu below depends only on SimRead, whatever mode was passed in.
			bSim = m_RsnCommon.SimRead;
			mnuSimuSave.Enabled = bSim;
			mnuSimuKakusa.Enabled = bSim;
			mnuSimuHasuu.Enabled = bSim;
			mnuSimuZ.Enabled = bSim;

			mnuSimuYoin.Enabled = bSim;
			mnuSimuPresent.Enabled = bSim;
			mnuSimuNew.Enabled = bSim;

			mnuSimuRsnEdit.Enabled = bSim;
			mnuSimuHjnEdit.Enabled = bSim;
			mnuSimuAreaEdit.Enabled = bSim;
			mnuSimuRsnSearch.Enabled = bSim;
			mnuSimuHjnSearch.Enabled = bSim;
			mnuSimuAreaSearch.Enabled = bSim;
			mnuSimuColorNew.Enabled = bSim;
			mnuSimuColorDel.Enabled = bSim;
			mnuSimuNewDisp.Enabled = bSim;
			mnuSimuOriginDisp.Enabled = bSim;
		}

		//*****************************************************************************
		//機　能： シミュレーションメニューでの各種編集メニューEnabled処理 属性部分以外
		//
		//パラメータ： なし
		//
		//戻り値： なし
		//*****************************************************************************
		public void SetMenuSimModeOther(bool bSim)
		{
			//属性メニュー
            mnuSet.Enabled = !bSim;
			// Each item here is the inverse of bSim; the price and attribute-check items are
			// hidden rather than disabled during simulation.
			mnuAtri.Enabled = !bSim;
            mnuAtriPrice.Visible = !bSim;
            mnuCheckAttr.Visible = !bSim;
			mnuColor.Enabled = !bSim;
			mnuZukei.Enabled = !bSim;
			mnuFactor.Enabled = !bSim;

			// Exit menu and exit toolbar button are disabled in simulation mode, matching the
			// SimMode refusal in Exit.
			mnuExit.Enabled = !bSim;
			tbnSetDisp.Enabled = !bSim;
			tbnExit.Enabled = !bSim;
		}

		//*****************************************************************************
		//機　能： シミュレーションファイル名ダイアログで入力
		//
		//パラメータ：	なし
		//
		//戻り値：	選択ファイル名
		//
		//*****************************************************************************
		private String GetSimFileName()
		{
			// Stays null if the dialog is cancelled or an exception is shown, which the caller
			// treats as no selection.
			String strFName = null;

			try
			{
				// The title drops the leading dot, giving "rsdファイル読込", and the filter lists only
				// *.rsd files.
				ofdInput.Title = ".rsd".Substring(1) + "ファイル読込";
				ofdInput.Filter = "RsnSimulationDataﾌｧｲﾙ (*" + ".rsd" + ")|*" + ".rsd";

				DialogResult ret = ofdInput.ShowDialog(this);

				if (ret != DialogResult.OK)
				{
					return null;
				}

                strFName = ofdInput.FileName;
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}

			return strFName;

		}

		#endregion

		#region "シミュレーションメニュー「既存図形標準価格」メニュー"

		//新規エリア標準価格
		private void mnuSimuNewArea_Click(object sender, System.EventArgs e)
		{
			// The result of the area search arrives later through EditResult, so the handler is
			// attached before RijProc starts the search.
			m_EditFigure.EditResult += new EventHandler(m_EditFigure_EditResult);
			m_EditFigure.RijProc(EditOpMode.SearchData);
		}

		private void m_EditFigure_EditResult(object sender, System.EventArgs e)
		{
			// Created before the try so the finally block can always dispose it.
			CPricingFactor		pricingFactor = new CPricingFactor(m_RsnCommon.EditCityCode);

			try
			{
				CAMObject result = m_EditFigure.ResultItem;
				// A null ResultItem skips the price calculation, but the handler is still detached
				// and the new-price display is still selected.
				if (result != null)
					pricingFactor.CalcNewPriceInJko(result.LinkCode, m_RsnCommon, this);

				// Detaching with a new delegate works because delegates with the same target and
				// method compare equal; without it, later RijProc results would rerun the
				// calculation.
				m_EditFigure.EditResult -= new EventHandler(m_EditFigure_EditResult);

				// After the calculation the connection is closed and the new-price display handler
				// is reused to clear cached text and redraw.
				m_RsnCommon.CloseConnction();
				mnuSimuNewDisp_Click(mnuSimuNewDisp, e);
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			finally
			{
				pricingFactor.Dispose();
			}
		}


		//新規市区町村新規 標準価格
		private void mnuSimuNewCity_Click(object sender, System.EventArgs e)
		{
			// Disposed in finally; the connection close and display switch below run even when the
			// calculation throws.
			CPricingFactor		pricingFactor = new CPricingFactor(m_RsnCommon.EditCityCode);
			try
			{
				pricingFactor.CalcNewPriceInMuni(m_RsnCommon, this);
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			finally
			{
				pricingFactor.Dispose();
			}

			m_RsnCommon.CloseConnction();
			mnuSimuNewDisp_Click(mnuSimuNewDisp, e);

		}
		#endregion

		#region "シミュレーションメニュー「選定の地価」メニュー"

		/// <summary>
		/// Both coloring items compare new and old prices by difference; they differ only in area,
		/// the visible display here and the Rij area in the next handler.
		/// </summary>
		private void mnuSimuColorNewDisp_Click(object sender, System.EventArgs e)
		{
			//表示地域・新旧比較
			ColoringProcessStart(
				EColoringObj.NewAndOld,
				EColoringStyle.CompDiff,
				EColoringArea.Display);
		}

		private void mnuSimuColorNewArea_Click(object sender, System.EventArgs e)
		{
			//行政区域・新旧比較
			ColoringProcessStart(
				EColoringObj.NewAndOld,
				EColoringStyle.CompDiff,
				EColoringArea.Rij);
		}


		private void mnuSimuColorDel_Click(object sender, System.EventArgs e)
		{
			// EndColoring is also called first by many menu handlers below, so coloring never
			// survives into printing, option changes or editing.
			EndColoring();
		}
		#endregion

		#region "シミュレーションメニュー「価格」メニュー"

		private void mnuSimuNewDisp_Click(object sender, System.EventArgs e)
		{
			// true selects new prices for display and false in the next handler selects previous
			// prices; the cached text is cleared so labels are rebuilt on the redraw.
			m_RsnCommon.bNewRsn = true;

			m_RsnCommon.ClearDispText();		//テキスト一時退避ﾃﾞｰﾀ全削除

			MapCtrl1.InvalidateCtrl();

		}

		private void mnuSimuOriginDisp_Click(object sender, System.EventArgs e)
		{
			m_RsnCommon.bNewRsn = false;

			m_RsnCommon.ClearDispText();		//テキスト一時退避ﾃﾞｰﾀ全削除

			MapCtrl1.InvalidateCtrl();

		}

		#endregion

		#region "シミュレーションメニュー「図形編集」メニュー"

		//*****************************************************************************
		//機　能： シミュレーションメニュー「図形編集」メニュー）路線価、地区設定
		//
		//*****************************************************************************
		private void mnuSimuZRsnAdd_Click(object sender, System.EventArgs e)
		{
			// Each simulation figure-edit item passes its sender and arguments unchanged to the
			// matching ordinary 図形編集 handler, so behaviour lives in one place.
			mnuZukeiRsnAdd_Click(sender, e);
		}

		private void mnuSimuZRsnDel_Click(object sender, System.EventArgs e)
		{
			mnuZukeiRsnDel_Click(sender, e);
		}

		private void mnuSimuZRsnEMove_Click(object sender, System.EventArgs e)
		{
			mnuZukeiRsnEMove_Click(sender, e);
		}

		private void mnuSimuZRsnEAdd_Click(object sender, System.EventArgs e)
		{
			mnuZukeiRsnEAdd_Click(sender, e);
		}

		private void mnuSimuZRsnEDel_Click(object sender, System.EventArgs e)
		{
			mnuZukeiRsnEDel_Click(sender, e);
		}

		private void mnuSimuZRsnEAMove_Click(object sender, System.EventArgs e)
		{
			mnuZukeiRsnEAMove_Click(sender, e);
		}

		private void mnuSimuZRsnETMove_Click(object sender, System.EventArgs e)
		{
			mnuZukeiRsnETMove_Click(sender, e);
		}

		private void mnuSimuZRsnELine_Click(object sender, System.EventArgs e)
		{
			mnuZukeiRsnELine_Click(sender, e);
		}


		//*****************************************************************************
		//機　能： シミュレーションメニュー図形編集isu比準点図形登録メニュー
		//
		//*****************************************************************************
		private void mnuSimuZHjnAdd_Click(object sender, System.EventArgs e)
		{
			mnuZukeiHjnAdd_Click(sender, e);
		}

		private void mnuSimuZHjnDel_Click(object sender, System.EventArgs e)
		{
			mnuZukeiHjnDel_Click(sender, e);

		}

		private void mnuSimuZHjnEMark_Click(object sender, System.EventArgs e)
		{
			mnuZukeiHjnEMark_Click(sender, e);

		}

		private void mnuSimuZHjnEText_Click(object sender, System.EventArgs e)
		{
			mnuZukeiHjnEText_Click(sender, e);
		}


		private void mnuSimuZHjnEMove_Click(object sender, System.EventArgs e)
		{
			mnuZukeiHjnEMove_Click(sender, e);
		}

		//*****************************************************************************
		//機　能： シミュレーションメニュー図形編集isu行政地域図形登録メニュー
		//
		//*****************************************************************************
		private void mnuSimuZAreaAdd_Click(object sender, System.EventArgs e)
		{
			mnuZukeiAreaAdd_Click(sender, e);
		}

		private void mnuSimuZAreaDel_Click(object sender, System.EventArgs e)
		{
			mnuZukeiAreaDel_Click(sender, e);
		}

		private void mnuSimuZAreaSep_Click(object sender, System.EventArgs e)
		{
			mnuZukeiAreaSep_Click(sender, e);
		}

		private void mnuSimuZAreaJoint_Click(object sender, System.EventArgs e)
		{
			mnuZukeiAreaJoint_Click(sender, e);
		}

		private void mnuSimuZAreaEMove_Click(object sender, System.EventArgs e)
		{
			mnuZukeiAreaEMove_Click(sender, e);
		}

		private void mnuSimuZAreaEAdd_Click(object sender, System.EventArgs e)
		{
			mnuZukeiAreaEAdd_Click(sender, e);
		}

		private void mnuSimuZAreaEDel_Click(object sender, System.EventArgs e)
		{
			mnuZukeiAreaEDel_Click(sender, e);
		}

		private void mnuSimuZAreaEText_Click(object sender, System.EventArgs e)
		{
			// The area text item is routed to the area text-move handler.
			mnuZukeiAreaETMove_Click(sender, e);
		}

		private void mnuSimuZAreaEHollow_Click(object sender, System.EventArgs e)
		{
			mnuZukeiAreaEHollow_Click(sender, e);
		}

		#endregion

		#region "終了"
		
		//*****************************************************************************
		//機　能： システムの終了
		//
		//パラメータ： なし
		//				
		//戻り値： なし
		//
		//備　考： なし
		//*****************************************************************************
		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			Exit();
		}

        public bool Exit()
        {
            // Returns true only when the user confirms; the simulation guard, the figure-edit
            // guard and a No answer all return false.
            bool bRet = false;

            // Exit is refused while a simulation is running or figures are being edited, checked
            // in that order.
            if (m_RsnCommon.SimMode == true)
            {
                MessageBox.Show("シミュレーション中はシステムを終了できません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return bRet;
            }

            if (CRsnCommon.UpdateFigure == true)
            {
                MessageBox.Show("図形編集中はシステムを終了できません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return bRet;
            }

            DialogResult ret = MessageBox.Show("シミュレーションプログラム" + "を終了します。\nよろしいですか？", "シミュレーションプログラム", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (ret == DialogResult.Yes)
            {
                // m_bExit is set before Application.Exit is called.
                m_bExit = true;
                Application.Exit();
                bRet = true;
            }

            return bRet;
        }
		#endregion

		#region "見本画面"

		//*****************************************************************************
		//機　能： 見本画面表示
		//
		//
		//*****************************************************************************
		private void DispSample()
		{
			// Only one sample form exists at a time; while one is open this call does nothing.
			if (m_frmDispSample == null)
			{
				m_frmDispSample = new frmDispSample(m_RsnCommon);

				m_frmDispSample.Closed += new System.EventHandler(this.m_frmDispSample_Closed);
				m_frmDispSample.Owner = this;	
				m_frmDispSample.Show();
			}

		}

		private void m_frmDispSample_Closed(object sender, System.EventArgs e)
		{
			// Disposing and clearing the field lets the next DispSample create a fresh form; the
			// map is redrawn afterwards.
			m_frmDispSample.Dispose();
			m_frmDispSample = null;

			m_RsnCommon.MapCtrl1.InvalidateCtrl();
		}

		#endregion

		#region "シミュレーションフォーム"

		//*****************************************************************************
		//機　能： シミュレーション「路線価エリア変更」帳票フォーム
		//
		//
		//*****************************************************************************
		private void CalcStart(CalcModeEnum mode)
		{

			// A new calculation form is created on every call, replacing the field even if an
			// earlier form is still open.
			m_frmCalc = new frmCalc(m_RsnCommon, mode);
			m_frmCalc.Closed += new System.EventHandler(this.m_frmCalc_Closed);

			m_frmCalc.Owner = this;	
			m_frmCalc.Show();

			// CalcStart runs after Show, so the form is visible while the calculation starts.
			m_frmCalc.CalcStart();
		}

		private void m_frmCalc_Closed(object sender, System.EventArgs e)
		{
			// The closed form is taken from sender, and the field is cleared only if it still
			// points to that form, so an older form closing does not drop the reference to a newer
			// one.
			frmCalc closedCalc = (frmCalc)sender;
			closedCalc.CalcEnd();
			closedCalc.Dispose();
			if (m_frmCalc == closedCalc)
				m_frmCalc = null;

			m_RsnCommon.MapCtrl1.InvalidateCtrl();
		}

        #endregion

		#region "画面印刷"

		//*****************************************************************************
		//機　能： 画面印刷メニューの処理
		//
		//パラメータ： なし
		//				
		//戻り値： なし
		//*****************************************************************************
		private void mnuPrintDisp_Click(object sender, System.EventArgs e)
		{
			// The screen print and separate print forms exclude each other: while either is open,
			// neither menu opens a form.
			if ((m_frmprn == null) && (m_frmprnEx == null))
			{
				m_frmprn = new frmPrint(m_RsnCommon);

				m_frmprn.Owner = this;	
				m_frmprn.Show();

				m_frmprn.Closed += new System.EventHandler(this.m_frmprn_Closed);
			}
		}

		private void m_frmprn_Closed(object sender, System.EventArgs e)
		{
			// After disposal the field is cleared so the menu can open a new form, and focus
			// returns to the main form.
			m_frmprn.Dispose();
			m_frmprn = null;
			this.Select();

			m_RsnCommon.MapCtrl1.InvalidateCtrl();
		}

		//*****************************************************************************
		//機　能： 分離図面印刷
		//
		//*****************************************************************************
		private void mnuPrintSep_Click(object sender, System.EventArgs e)
		{
			// Coloring is ended even when a print form is already open and no new form is shown.
			EndColoring();

			if ((m_frmprnEx == null) && (m_frmprn == null))
			{
				m_frmprnEx = new frmPrintEx(m_EditFigure);

				m_frmprnEx.Owner = this;	
				m_frmprnEx.Show();

				m_frmprnEx.Closed += new System.EventHandler(this.m_frmprnEx_Closed);
			}
		}

		private void m_frmprnEx_Closed(object sender, System.EventArgs e)
		{
			// Same cleanup as the screen print form: dispose, clear, refocus and redraw.
			m_frmprnEx.Dispose();
			m_frmprnEx = null;
			this.Select();

			m_RsnCommon.MapCtrl1.InvalidateCtrl();
		}

		#endregion

		#region "色塗り"

		private void mnuOptEditMenu_Click(object sender, System.EventArgs e)
		{
			EndColoring();

			try
			{
				// Errors from opening the edit menu are shown instead of propagating.
				m_RsnCommon.EditMenuShow();
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		#endregion

		#region "オプション"

		//*****************************************************************************
		//機　能： オプション「文字」メニューの特定確認文字描画　路線価
		//
		//*****************************************************************************
		private void mnuOptTextRsn3_Click(object sender, System.EventArgs e)
		{
			CMojiSize mojiSize = new CMojiSize(m_RsnCommon);

			MenuItem	menu = (MenuItem)sender;


			// The clicked item's text is parsed as the size, so an item labelled "10" applies size
			// 10 to every map client returned by GetMapClientIDs(false); text that is not an
			// integer makes Convert.ToInt32 throw.
			CollectionBase mapClientIDs = m_RsnCommon.GetMapClientIDs(false);
			foreach (int clientID in mapClientIDs)
			{
				mojiSize.RsnSizeChange(clientID, Convert.ToInt32(menu.Text));
			}
		}

		//*****************************************************************************
		//機　能： オプション「文字」メニューの特定確認文字描画　標準地
		//
		//*****************************************************************************
		private void mnuOptTextHjn3_Click(object sender, System.EventArgs e)
		{
			CMojiSize mojiSize = new CMojiSize(m_RsnCommon);

			MenuItem	menu = (MenuItem)sender;

            // Same pattern as the 路線価 size handler, applied to 標準地 labels.
            CollectionBase mapClientIDs = m_RsnCommon.GetMapClientIDs(false);
            foreach (int clientID in mapClientIDs)
            {
				mojiSize.HjnSizeChange(clientID, Convert.ToInt32(menu.Text));
			}
		}

		//*****************************************************************************
		//機　能： オプション「文字」メニューの特定確認文字描画　行政区域
		//
		//*****************************************************************************
		private void mnuOptTextArea10_Click(object sender, System.EventArgs e)
		{
			CMojiSize mojiSize = new CMojiSize(m_RsnCommon);

			MenuItem	menu = (MenuItem)sender;

            // Same pattern, applied to 行政区域 labels.
            CollectionBase mapClientIDs = m_RsnCommon.GetMapClientIDs(false);
            foreach (int clientID in mapClientIDs)
            {
				mojiSize.RijSizeChange(clientID, Convert.ToInt32(menu.Text));
			}
		}


		//*****************************************************************************
		//機　能： オプション「文字」メニューの特定確認文字描画　相続税路線価
		//
		//*****************************************************************************
		private void mnuOptTextSzk6_Click(object sender, System.EventArgs e)
		{
			CMojiSize mojiSize = new CMojiSize(m_RsnCommon);

			MenuItem	menu = (MenuItem)sender;

            // Same pattern, applied to 相続税路線価 labels.
            CollectionBase mapClientIDs = m_RsnCommon.GetMapClientIDs(false);
            foreach (int clientID in mapClientIDs)
            {
                mojiSize.SozokSizeChange(clientID, Convert.ToInt32(menu.Text));
            }
        }

		//*****************************************************************************
		//機　能： オプション「文字」メニューの特定確認文字描画　地価公示
		//
		//*****************************************************************************
		private void mnuOptTextTika3_Click(object sender, System.EventArgs e)
		{
			CMojiSize mojiSize = new CMojiSize(m_RsnCommon);

			MenuItem	menu = (MenuItem)sender;

            // Same pattern, applied to 地価公示 labels.
            CollectionBase mapClientIDs = m_RsnCommon.GetMapClientIDs(false);
            foreach (int clientID in mapClientIDs)
            {
				mojiSize.ChikaSizeChange(clientID, Convert.ToInt32(menu.Text));
			}
		}
        
		//*****************************************************************************
		//機　能： オプション「行政区域を表示する」メニューの項目が選択された場合
		//
		//*****************************************************************************
		private void mnuOptAreaOn_Click(object sender, System.EventArgs e)
		{
			EndColoring();
			// The on and off items are kept mutually exclusive, and CheckMenu_OptAreaOn reads the
			// on item's state.
			mnuOptAreaOn.Checked = true;
			mnuOptAreaOff.Checked = false;

			m_RsnCommon.SetDispOptArea(true);

		}

		//*****************************************************************************
		//機　能： オプション「行政区域を表示しない」メニューの項目が選択された場合
		//
		//*****************************************************************************
		private void mnuOptAreaOff_Click(object sender, System.EventArgs e)
		{
			EndColoring();

			mnuOptAreaOn.Checked = false;
			mnuOptAreaOff.Checked = true;

			m_RsnCommon.SetDispOptArea(false);
		}


		//*****************************************************************************
		//機　能： 属性メニューの処理 - 価格を登録
		//
		//パラメータ： なし
		//				
		//戻り値： なし
		//*****************************************************************************
		private void mnuAtriPrice_Click(object sender, System.EventArgs e)
		{
			// The edit menu is closed and any open ratio-select form is closed first; closing it
			// runs its Closed handler, which disposes and clears the field before the new form is
			// assigned.
			m_RsnCommon.EditMenuClose();

			if (m_frmHirituSelect != null)
			{
				m_frmHirituSelect.Close();
			}

			m_frmHirituSelect = new frmHirituSelect(m_EditFigure);

			m_frmHirituSelect.Closed += new System.EventHandler(m_frmHirituSelect_Closed);
			m_frmHirituSelect.Owner = this;	
			m_frmHirituSelect.Show();
		}

		private void m_frmHirituSelect_Closed(object sender, System.EventArgs e)
		{
			m_frmHirituSelect.Dispose();
			m_frmHirituSelect = null;
			this.Select();
		}

		public bool CheckMenu_OptAreaOn()
		{
			// Reports the current area display option from the menu check state.
			return mnuOptAreaOn.Checked;
		}
		#endregion

		#region "各種編集"

		private void mnuDebugJko_Click(object sender, System.EventArgs e)
		{
			// Same flow as the new-area price item: the result is handled by
			// m_EditFigure_EditResult.
			m_EditFigure.EditResult += new EventHandler(m_EditFigure_EditResult);
			m_EditFigure.RijProc(EditOpMode.SearchData);
		}

		private void mnuDebugMuni_Click(object sender, System.EventArgs e)
		{
			// Runs the municipality calculation directly, without the error handling, connection
			// close or display switch of mnuSimuNewCity_Click.
			CPricingFactor		pricingFactor = new CPricingFactor(m_RsnCommon.EditCityCode);
            pricingFactor.CalcNewPriceInMuni(m_RsnCommon, this);
			pricingFactor.Dispose();
		}

        //新規価格一括

        private void mnuNewPrice_Click(object sender, System.EventArgs e)
        {
            // Same as the new-price display item: selects new prices, clears cached text and
            // redraws.
            m_RsnCommon.bNewRsn = true;

            m_RsnCommon.ClearDispText();		//テキスト一時退避ﾃﾞｰﾀ全削除

            MapCtrl1.InvalidateCtrl();
        }

        //従前価格一括

        private void mnuOrig_Click(object sender, System.EventArgs e)
        {
            // Same as the previous-price display item.
            m_RsnCommon.bNewRsn = false;

            m_RsnCommon.ClearDispText();		//テキスト一時退避ﾃﾞｰﾀ全削除

            MapCtrl1.InvalidateCtrl();
        }
        
        private void mnuDebug_Click(object sender, System.EventArgs e)
        {

        }

		//*****************************************************************************
		//機　能： 各種編集メニュー選択での自動路線、一括で比準点、一括で画地の読込処理
		//				
		//戻り値： なし
		//*****************************************************************************
		private void mnuAtriJitenRsn_Click(object sender, System.EventArgs e)
		{
			// CDrawJiten is created in EditAll mode before each search; unlike the 比準点 item,
			// errors here are not caught.
			CDrawJiten.Create(m_EditFigure, AppMode.EditAll);

			CDrawJiten.SearchRsn();

		}
        
		private void mnuAtriJitenHjn_Click(object sender, System.EventArgs e)
		{
			try
			{
				CDrawJiten.Create(m_EditFigure, AppMode.EditAll);

                CDrawJiten.SearchHjn();
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}
        
		private void mnuAtriJitenDel_Click(object sender, System.EventArgs e)
		{
			// Bulk deletion through CDrawJiten.Close runs only after an explicit Yes.
			DialogResult result = MessageBox.Show("データを一括削除します。よろしいですか？", "シミュレーションプログラム", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
			{
				CDrawJiten.Close();
			}
		}

		#endregion

		#region "図形編集"

		//*****************************************************************************
		//機　能： 図形編集メニューの処理（標準地の選択解除）
		//
		//パラメータ： なし
		//				
		//戻り値： なし
		//*****************************************************************************
		private void mnuZukei_Click(object sender, System.EventArgs e)
		{
			// Opening the 図形編集 or factor menu ends any active coloring first.
			EndColoring();
		}


		private void mnuFactor_Click(object sender, System.EventArgs e)
		{
			EndColoring();
		}

		#endregion

		#region "路線価情報閲覧メニュー"

		private void mnuMemoView_Click(object sender, System.EventArgs e)
		{
			ShowMemoView();
		}

		//*****************************************************************************
		//機　能： 路線価情報閲覧呼び出し
		//*****************************************************************************		
		private void ShowMemoView()
		{
			// Only one memo viewer exists at a time; while it is open the menu does nothing.
			if (m_frmMemoMain != null)
			{
				return;
			}

			m_frmMemoMain = new frmMemoMain(m_RsnCommon);
			// Removing before adding keeps exactly one subscription of the closed handler.
			m_frmMemoMain.Closed -= new System.EventHandler(this.m_frmMemoMain_Closed);
			m_frmMemoMain.Closed += new System.EventHandler(this.m_frmMemoMain_Closed);

			m_frmMemoMain.TopLevel = true;
			m_frmMemoMain.Show(this);

		}

		private void m_frmMemoMain_Closed(object sender, EventArgs e)
		{
			// The handler detaches itself and clears the field so the next request opens a new
			// viewer.
			m_frmMemoMain.Closed -= new System.EventHandler(this.m_frmMemoMain_Closed);
			m_frmMemoMain = null;
		}

		#endregion
	}
}
