/*
 * Menu handlers of the main form for map coloring, figure editing, options, sub-windows and the
 * simulation workflow. Every coloring item funnels into ColoringProcessStart with a fixed triple
 * of target object, coloring style and area, and EndColoring undoes that state. The figure-edit
 * handlers, like several option and simulation handlers, call EndColoring first and then delegate
 * to m_EditFigure or m_RsnCommon. Modeless helper windows are tracked in the fields
 * m_frmListChika, m_frmSubMap and m_frmZoom, which hold at most one instance each and are set back
 * to null when the window goes away. Simulation handlers start and end a session, rebuild its
 * data, and save or load a .rsd file together with its companion .rsu file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Resources;


using ActiveMap.Map.MapObject;

using Rsn.UIForm;

namespace Rsn.UIForm
{
	public partial class frmMain :Form
	{
		#region メニュー：縮尺　カラーリング

		//画面内　市区町村内　路線内
		private void mnuColorFullClicked(object sender, System.EventArgs e)
		{
			// One handler serves three menu items, and the sender's caption picks the area. Any
			// failure, including a sender that is not a MenuItem, is reported by the catch below.
			try
			{
				// Regex.IsMatch with a plain literal pattern acts as a substring test. The first
				// match wins: "画面内" gives Display, "市区町村内" gives City, and any other caption falls
				// through to Rij.
				if (Regex.IsMatch(((MenuItem)sender).Text, "画面内"))
				{
					ColoringProcessStart(EColoringObj.RsnLine, EColoringStyle.FillDefault, EColoringArea.Display);
				}
				else if (Regex.IsMatch(((MenuItem)sender).Text, "市区町村内"))
				{
					ColoringProcessStart(EColoringObj.RsnLine, EColoringStyle.FillDefault, EColoringArea.City);
				}
				else
				{
					ColoringProcessStart(EColoringObj.RsnLine, EColoringStyle.FillDefault, EColoringArea.Rij);
				}
			}
			catch (Exception ex)
			{
				// The error goes both to debug output and to a message box for the user.
				CRsnCommon.ShowErrMessageToDebugPrint(ex);
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		//路線価目盛り
		private void mnuColorRsnGDisp_Click(object sender, System.EventArgs e)
		{
			try
			{
				// AddStick style for RsnLine over the displayed area; the Rij variant is
				// mnuColorRsnGArea_Click further down.
				ColoringProcessStart(EColoringObj.RsnLine, EColoringStyle.AddStick, EColoringArea.Display);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		//アクティブ路線１
		private void mnuColorJiten1Disp_Click(object sender, System.EventArgs e)
		{
			// The Jiten1, Jiten2 and Jiten3 groups differ only in the coloring object. Each has
			// Display, Rij and City variants, all with FillDefault.
			ColoringProcessStart(EColoringObj.RsnLineJiten1, EColoringStyle.FillDefault, EColoringArea.Display);
		}

		private void mnuColorJiten1Area_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.RsnLineJiten1, EColoringStyle.FillDefault, EColoringArea.Rij);
		}

		private void mnuColorJiten1City_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.RsnLineJiten1, EColoringStyle.FillDefault, EColoringArea.City);
		}

		//アクティブ路線２
		private void mnuColorJiten2Disp_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.RsnLineJiten2, EColoringStyle.FillDefault, EColoringArea.Display);
		}

		private void mnuColorJiten2Area_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.RsnLineJiten2, EColoringStyle.FillDefault, EColoringArea.Rij);
		}

		private void mnuColorJiten2City_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.RsnLineJiten2, EColoringStyle.FillDefault, EColoringArea.City);
		}


		//アクティブ路線３
		private void mnuColorJiten3Disp_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.RsnLineJiten3, EColoringStyle.FillDefault, EColoringArea.Display);
		}

		private void mnuColorJiten3Area_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.RsnLineJiten3, EColoringStyle.FillDefault, EColoringArea.Rij);
		}

		private void mnuColorJiten3City_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.RsnLineJiten3, EColoringStyle.FillDefault, EColoringArea.City);
		}

		//新規路線
		private void mnuColorRsnNew_Click(object sender, System.EventArgs e)
		{
			// Compares with the CompDiff style, using the NewAndOld object over Rij.
			ColoringProcessStart(EColoringObj.NewAndOld, EColoringStyle.CompDiff, EColoringArea.Rij);
		}

		//路線価差額
		private void mnuColorRsnRead_Click(object sender, System.EventArgs e)
		{
			// Difference coloring of ReadRsnLine, limited to the City area.
			ColoringProcessStart(EColoringObj.ReadRsnLine, EColoringStyle.CompDiff, EColoringArea.City);
		}

		//新規路線
		private void mnuColorNewDisp_Click(object sender, EventArgs e)
		{
			// NewRsnLine is filled with the default style in the same three area variants as the
			// Jiten groups.
			ColoringProcessStart(EColoringObj.NewRsnLine, EColoringStyle.FillDefault, EColoringArea.Display);
		}
		private void mnuColorNewArea_Click(object sender, EventArgs e)
		{
			ColoringProcessStart(EColoringObj.NewRsnLine, EColoringStyle.FillDefault, EColoringArea.Rij);
		}
		private void mnuColorNewCity_Click(object sender, EventArgs e)
		{
			ColoringProcessStart(EColoringObj.NewRsnLine, EColoringStyle.FillDefault, EColoringArea.City);
		}

		private void mnuColorRsnGArea_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.RsnLine, EColoringStyle.AddStick, EColoringArea.Rij);
		}

		//路線価塗分け
		private void mnuColorBorderRsnArea_Click(object sender, System.EventArgs e)
		{
			// FillMaxMin is the style for this border-coloring group, run in Rij, Random, City and
			// Display variants.
			ColoringProcessStart(EColoringObj.RsnLine, EColoringStyle.FillMaxMin, EColoringArea.Rij);
		}

		private void mnuColorBorderRsnRect_Click(object sender, System.EventArgs e)
		{
			// Random is used as an area only by the FillMaxMin handlers here: this one and
			// mnuColorBorderHjnRect_Click.
			ColoringProcessStart(EColoringObj.RsnLine, EColoringStyle.FillMaxMin, EColoringArea.Random);
		}

		private void mnuColorBorderRsnCity_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.RsnLine, EColoringStyle.FillMaxMin, EColoringArea.City);
		}

		private void mnuColorBorderRsn_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.RsnLine, EColoringStyle.FillMaxMin, EColoringArea.Display);
		}

		//基準地価塗分け
		private void mnuColorBorderHjnDisp_Click(object sender, System.EventArgs e)
		{
			// The same FillMaxMin coloring, applied to HjnSymb instead of RsnLine.
			ColoringProcessStart(EColoringObj.HjnSymb, EColoringStyle.FillMaxMin, EColoringArea.Display);
		}

		private void mnuColorBorderHjnRect_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.HjnSymb, EColoringStyle.FillMaxMin, EColoringArea.Random);
		}

		private void mnuColorBorderHjnCity_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.HjnSymb, EColoringStyle.FillMaxMin, EColoringArea.City);
		}

		/// <summary>
		/// Enables or disables all top-level menus and the toolbar with one flag. Passing false
		/// locks the user out of every listed menu and tbrMain; true restores them together.
		/// </summary>
		public void SetMenuColorMode(Boolean bDoColoring)
		{
			mnuSet.Enabled   = bDoColoring;
			mnuFactor.Enabled = bDoColoring;
			mnuSearch.Enabled = bDoColoring;
			mnuColor.Enabled = bDoColoring;
			mnuAtri.Enabled = bDoColoring;
			mnuZukei.Enabled = bDoColoring;
			mnuSimu.Enabled = bDoColoring;
			mnuOpt.Enabled = bDoColoring;
			mnuExit.Enabled	 = bDoColoring;
			mnuPrint.Enabled = bDoColoring;
			tbrMain.Enabled  = bDoColoring;
		}


		//相続税路線価発表
		private void mnuColorSzkDisp_Click(object sender, System.EventArgs e)
		{
			// SzkLine uses its own FillDefaultSzk style rather than FillDefault.
			ColoringProcessStart(EColoringObj.SzkLine, EColoringStyle.FillDefaultSzk, EColoringArea.Display);　　//路線価
		}

		private void mnuColorSzkArea_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.SzkLine, EColoringStyle.FillDefaultSzk, EColoringArea.Rij);　　//路線価
		}

		private void mnuColorSzkCity_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.SzkLine, EColoringStyle.FillDefaultSzk, EColoringArea.City);　　//路線価
		}

		//相続税路線価差額
		private void mnuColorSzkRead_Click(object sender, System.EventArgs e)
		{
			// Difference coloring of ReadSzkLine over City, like mnuColorRsnRead_Click for the Rsn
			// data.
			ColoringProcessStart(EColoringObj.ReadSzkLine, EColoringStyle.CompDiff, EColoringArea.City);　　//路線価
		}

		//地価公示
		private void mnuColorTika_Click(object sender, System.EventArgs e)
		{
			try
			{
				// ChkSymb with the AddMeta style over City. mnuColorTikaG_Click below uses
				// AddStick on the same object.
				ColoringProcessStart(EColoringObj.ChkSymb, EColoringStyle.AddMeta, EColoringArea.City);　　//地価公示
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessageToDebugPrint(ex);
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		//地価公示目盛り
		private void mnuColorTikaG_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.ChkSymb, EColoringStyle.AddStick, EColoringArea.City);　　//地価公示
		}


		//基準地価
		private void mnuColorHjnG_Click(object sender, System.EventArgs e)
		{
			ColoringProcessStart(EColoringObj.HjnSymb, EColoringStyle.AddStick, EColoringArea.City);　　//基準地価
		}

		/// <summary>
		/// Shared entry point for every coloring menu item. Any attribute-check coloring and any
		/// figure edit in progress are ended first, so the new coloring starts with no edit session
		/// active.
		/// </summary>
		private void ColoringProcessStart(EColoringObj obj, EColoringStyle style, EColoringArea area)
		{
			try
			{
				CAttrCheckStart.EditColoringCancel();
				m_EditFigure.EditFigureEnd();
				CEditColoring editColoring = m_EditFigure.EditCommon as CEditColoring;
				// Tooltips drawn on the map control's user layer are cleared before the new
				// coloring runs.
				m_RsnCommon.MapCtrl1.ClearULayerDrawToolTip();
				// The instance comes from CreateSingle with the requested style. It is kept in
				// m_Tmp, and MainForm is set before ProcessStart receives the object, style and
				// area.
				CRsnColoring rsnColoring = CRsnColoring.CreateSingle(m_RsnCommon, style);
				rsnColoring.MainForm = this;
				m_Tmp = rsnColoring;
				rsnColoring.ProcessStart(obj, style, area);
			}
			catch (Exception ex)
			{
				// Exceptions from any step are caught here, so the try blocks in some callers do
				// not see them.
				CRsnCommon.ShowErrMessageToDebugPrint(ex);
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		//色削除
		private void mnuColorDel_Click(object sender, System.EventArgs e)
		{
			EndColoring();
		}

		/// <summary>
		/// Removes coloring and returns the UI to an idle edit state. It is called at the start of
		/// every editing, simulation and area-check command, so it must run without a prior
		/// coloring.
		/// </summary>
		public void EndColoring()
		{
			// Menus are re-enabled first, both the main set and the set used while selecting Rij.
			SetMenuEnabledForColorling(true);
			m_RsnCommon.MainForm.SetMenuEnabledForColorlingSelectRij(true);
			// An instance is obtained with EColoringStyle.None, and its note window and open lists
			// are closed before the colors are deleted.
			CRsnColoring rsnColoring = CRsnColoring.CreateSingle(m_RsnCommon, EColoringStyle.None);
			rsnColoring.NoteClose();
			rsnColoring.CloseAllList();
			CRsnColoring.SetDeleteColor();
			// Figure editing is ended, the mode goes back to OpMode.None, the edit state is
			// reinitialised, and the user-layer drawing is set again.
			m_RsnCommon.EditFigure.EditFigureEnd();
			m_RsnCommon.SetMode(OpMode.None);
			m_RsnCommon.EditFigure.EditCommonInit();
			m_RsnCommon.EditFigure.SetULayerDraw();
			#region 地図の塗りを元に戻す
			// The original map colors are restored and all fill items are cleared before
			// InvalidateCtrl. The repaint therefore shows the uncolored map.
			m_RsnCommon.SetMapColorOriginal();
			MapCtrl1.ClearFillItemAll();
			MapCtrl1.InvalidateCtrl();
			#endregion
		}
		#endregion

		private void mnuGraphSet_Click(object sender, System.EventArgs e)
		{
		}

		#region メニュー：編集

		//路線価
		private void mnuZukeiRsnAdd_Click(object sender, System.EventArgs e)
		{
			RsnProc(EditOpMode.Add);
		}

		private void mnuZukeiRsnDel_Click(object sender, System.EventArgs e)
		{
			RsnProc(EditOpMode.Delete);
		}

		private void mnuZukeiRsnEMove_Click(object sender, System.EventArgs e)
		{
			RsnProc(EditOpMode.MovePoint);
		}

		private void mnuZukeiRsnEAdd_Click(object sender, System.EventArgs e)
		{
			RsnProc(EditOpMode.AddPoint);
		}

		private void mnuZukeiRsnEDel_Click(object sender, System.EventArgs e)
		{
			RsnProc(EditOpMode.DeletePoint);
		}

		private void mnuZukeiRsnEAMove_Click(object sender, System.EventArgs e)
		{
			RsnProc(EditOpMode.MoveAll);
		}

		private void mnuZukeiRsnETMove_Click(object sender, System.EventArgs e)
		{
			RsnProc(EditOpMode.MoveText);
		}

		private void mnuZukeiRsnELine_Click(object sender, System.EventArgs e)
		{
			RsnProc(EditOpMode.AddLine);
		}

		/// <summary>
		/// EndColoring runs outside the try, so its exceptions reach the caller. Only errors from
		/// m_EditFigure.RsnProc are shown here.
		/// </summary>
		private void RsnProc(EditOpMode mode)
		{
			EndColoring();
			try
			{
				m_EditFigure.RsnProc(mode);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		//基準地価
		private void mnuZukeiHjnAdd_Click(object sender, System.EventArgs e)
		{
			HjnProc(EditOpMode.Add);
		}

		private void mnuZukeiHjnDel_Click(object sender, System.EventArgs e)
		{
			HjnProc(EditOpMode.Delete);
		}

		private void mnuZukeiHjnEMark_Click(object sender, System.EventArgs e)
		{
			HjnProc(EditOpMode.Move);
		}

		private void mnuZukeiHjnEText_Click(object sender, System.EventArgs e)
		{
			HjnProc(EditOpMode.MoveText);
		}

		private void mnuZukeiHjnEMove_Click(object sender, System.EventArgs e)
		{
			HjnProc(EditOpMode.MoveAll);
		}

		/// <summary>
		/// The same pattern as RsnProc: coloring ends first, then the Hjn edit mode starts, and
		/// only errors from the edit call are caught.
		/// </summary>
		private void HjnProc(EditOpMode mode)
		{
			EndColoring();
			try
			{
				m_EditFigure.HjnProc(mode);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		//状況類似地域
		private void mnuZukeiAreaAdd_Click(object sender, System.EventArgs e)
		{
			RijProc(EditOpMode.Add);
		}

		private void mnuZukeiAreaDel_Click(object sender, System.EventArgs e)
		{
			RijProc(EditOpMode.Delete);
		}

		private void mnuZukeiAreaSep_Click(object sender, System.EventArgs e)
		{
			RijProc(EditOpMode.Separate);
		}

		private void mnuZukeiAreaJoint_Click(object sender, System.EventArgs e)
		{
			RijProc(EditOpMode.Combine);
		}

		private void mnuZukeiAreaEMove_Click(object sender, System.EventArgs e)
		{
			RijProc(EditOpMode.MovePoint);
		}

		private void mnuZukeiAreaEAdd_Click(object sender, System.EventArgs e)
		{
			RijProc(EditOpMode.AddPoint);
		}

		private void mnuZukeiAreaEDel_Click(object sender, System.EventArgs e)
		{
			RijProc(EditOpMode.DeletePoint);
		}

		private void mnuZukeiAreaETMove_Click(object sender, System.EventArgs e)
		{
			RijProc(EditOpMode.MoveText);
		}

		private void mnuZukeiAreaEHollow_Click(object sender, System.EventArgs e)
		{
			RijProc(EditOpMode.HollowPoly);
		}

		/// <summary>
		/// Rij editing. Beyond the shared modes it also passes Separate, Combine and HollowPoly
		/// from its menu items.
		/// </summary>
		private void RijProc(EditOpMode mode)
		{
			EndColoring();
			try
			{
				m_EditFigure.RijProc(mode);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		//地価公示
		private void mnuZukeiTikaMark_Click(object sender, System.EventArgs e)
		{
			TikaProc(EditOpMode.Move);
		}

		private void mnuZukeiTikaText_Click(object sender, System.EventArgs e)
		{
			TikaProc(EditOpMode.MoveText);
		}

		private void mnuZukeiTikaMove_Click(object sender, System.EventArgs e)
		{
			TikaProc(EditOpMode.MoveAll);
		}

		/// <summary>
		/// Tika editing offers only Move, MoveText and MoveAll through its menu items.
		/// </summary>
		private void TikaProc(EditOpMode mode)
		{
			EndColoring();
			try
			{
				m_EditFigure.TikaProc(mode);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		//その他図形
		private void mnuZukeiEtcLine_Click(object sender, System.EventArgs e)
		{
			MapProc(MapEditMode.MapLine);
		}

		private void mnuZukeiEtcPoly_Click(object sender, System.EventArgs e)
		{
			MapProc(MapEditMode.MapPoly);
		}

		private void mnuZukeiEtcFill_Click(object sender, System.EventArgs e)
		{
			MapProc(MapEditMode.MapHollow);
		}

		private void mnuZukeiEtcText_Click(object sender, System.EventArgs e)
		{
			MapProc(MapEditMode.MapText);
		}

		/// <summary>
		/// Unlike MapProc, deleting a single figure does not call EndColoring before
		/// m_EditFigure.MapDelete.
		/// </summary>
		private void mnuZukeiEtcDelEach_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_EditFigure.MapDelete();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>
		/// Starts adding a free figure of the given MapEditMode (line, polygon, hollow or text)
		/// after coloring has ended.
		/// </summary>
		private void MapProc(MapEditMode mode)
		{
			EndColoring();
			try
			{
				m_EditFigure.MapAdd(mode);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>
		/// Deletes every item on the map layer of the city being edited, and only after the user
		/// answers Yes.
		/// </summary>
		private void mnuZukeiEtcDelAll_Click(object sender, System.EventArgs e)
		{
			string strMsg = "図形を一括削除します。よろしいですか？";
			DialogResult dlgRet = MessageBox.Show(strMsg, "シミュレーションプログラム",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (dlgRet == DialogResult.Yes)
			{
				m_RsnCommon.SetMainText("図形を削除中...");
				this.Cursor = Cursors.WaitCursor;
				try
				{
					// The layer number comes from GetLayerNo for DataKind.Map and EditCityCode, so
					// only that city's map layer is cleared.
					MapCtrl1.DeleteAllItem(m_RsnCommon.GetLayerNo(DataKind.Map, m_RsnCommon.EditCityCode));
					MapCtrl1.InvalidateCtrl();
				}
				catch (Exception ex)
				{
					CRsnCommon.ShowErrMessage(ex);
				}
				finally
				{
					// The finally block resets the status text and cursor whether or not the
					// deletion threw.
					m_RsnCommon.SetMainText("");
					this.Cursor = Cursors.Default;
				}
			}
		}

		private void mnuZukeiUndo_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_EditFigure.Undo();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		#endregion

		#region メニュー：オプション
		/// <summary>
		/// Toggles the check mark first, then applies the state that matches it.
		/// </summary>
		private void mnuOptScroll_Click(object sender, System.EventArgs e)
		{
			mnuOptScroll.Checked = !mnuOptScroll.Checked;
			if (mnuOptScroll.Checked)
			{
				// Checked turns on edge scrolling with Scroll360 and sets MousePointer to null.
				// Unchecked turns Scroll360 off, switches dragging to Ok and sets the default
				// cursor.
				MapCtrl1.DragMove = DragMoveMode.EdgeScroll;
				MapCtrl1.Scroll360 = true;
				MapCtrl1.MousePointer = null;
			}
			else
			{
				MapCtrl1.Scroll360 = false;
				MapCtrl1.DragMove = DragMoveMode.Ok;
				MapCtrl1.MousePointer = Cursors.Default;
			}
		}

		/// <summary>
		/// Distance and area measurement both go through CalcStart and differ only in the
		/// CalcModeEnum value.
		/// </summary>
		private void mnuOptCalDistance_Click(object sender, System.EventArgs e)
		{
			CalcStart(CalcModeEnum.Distance);
		}

		private void mnuOptCalArea_Click(object sender, System.EventArgs e)
		{
			CalcStart(CalcModeEnum.Area);
		}

		//路線価一覧
		private void mnuOptRsnList_Click(object sender, System.EventArgs e)
		{
			// Any exception while loading the table or showing the dialog is reported as "no data"
			// rather than as the exception itself.
			try
			{
				DataTable dt = CRsnAttCmn.GetAllRsnList("M_ROSEN", m_RsnCommon);
				frmListRsn listRsn = new frmListRsn(m_RsnCommon, new CRsnData(m_EditFigure), dt, true);
				listRsn.ShowDialog(this);
			}
			catch
			{
				MessageBox.Show("路線価のデータがありません。", "シミュレーションプログラム",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			// Focus goes back to the main form after the modal list closes or the error message is
			// dismissed.
			this.Select();
		}

		//標準宅地一覧
		private void mnuOptHjnList_Click(object sender, System.EventArgs e)
		{
			try
			{
				DataTable dt = CRsnAttCmn.GetAllHjnList("M_HYOJN", m_RsnCommon);
				frmListHjn listHjn = new frmListHjn(m_RsnCommon, new CHjnData(m_EditFigure), dt, true);
				listHjn.ShowDialog(this);
			}
			catch
			{
				MessageBox.Show("標準宅地のデータがありません。", "シミュレーションプログラム",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			this.Select();
		}

		//状況類似地域 データ一覧
		private void mnuOptAreaList_Click(object sender, System.EventArgs e)
		{
			try
			{
				DataTable dt = CRsnAttCmn.GetAllJkoList("M_RUIJI", m_RsnCommon);
				// Opened modally in FormMode.View. mnuCheckConsiList_Click opens the same form
				// modeless in FormMode.CheckAttr.
				frmListJko listJko = new frmListJko(m_RsnCommon, new CJkoData(m_EditFigure), dt, true, FormMode.View);
				listJko.ShowDialog(this);
			}
			catch
			{
				MessageBox.Show("状況類似地域のデータがありません。", "シミュレーションプログラム",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			this.Select();
		}

		//相続税路線価
		private void mnuOptSzkList_Click(object sender, System.EventArgs e)
		{
			try
			{
				// GetAllSozokList is called with only the table name, unlike the other list
				// loaders, which also receive m_RsnCommon.
				DataTable dt = CRsnAttCmn.GetAllSozokList("M_SOUZOKU");
				frmListSozok listSzk = new frmListSozok(m_RsnCommon, new CSozokData(m_EditFigure), dt, true);
				listSzk.ShowDialog(this);
			}
			catch
			{
				MessageBox.Show("相続税路線価データがありません。", "シミュレーションプログラム",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			this.Select();
		}

		//地価志公示一覧
		private void mnuOptCikaList_Click(object sender, System.EventArgs e)
		{
			// At most one Chika list window exists. A new one is created only while the field is
			// null, and a repeated click while it is open does nothing.
			if (m_frmListChika == null)
			{
				m_frmListChika = new frmListChika(m_RsnCommon);
				m_frmListChika.Owner = this;
				m_frmListChika.Show();
				m_frmListChika.Disposed += new EventHandler(m_frmListChika_Disposed);
			}
		}

		private void m_frmListChika_Disposed(object sender, System.EventArgs e)
		{
			// The handler is detached and the field cleared, so the next menu click creates a
			// fresh window.
			m_frmListChika.Disposed -= new EventHandler(m_frmListChika_Disposed);
			m_frmListChika = null;
		}

		//状況類似地域　属才設定
		private void mnuCheckConsiList_Click(object sender, System.EventArgs e)
		{
			// Modeless attribute-check list. Its Closed event routes to frm_Closed, which resets
			// the edit state.
			EndColoring();
			try
			{
				DataTable dt = CRsnAttCmn.GetAllJkoList("M_RUIJI", m_RsnCommon);
				frmListJko checkConsiList = new frmListJko(m_RsnCommon, new CJkoData(m_EditFigure), dt, true, FormMode.CheckAttr);
				checkConsiList.Closed += new EventHandler(frm_Closed);
				checkConsiList.Owner = this;
				checkConsiList.Show();
			}
			catch
			{
				MessageBox.Show("状況類似地域のデータがありません。", "シミュレーションプログラム",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		//状況類似地域　地域設定
		private void mnuCheckConsiArea_Click(object sender, System.EventArgs e)
		{
			EndColoring();
			m_RsnCommon.CheckConsiArea();
		}

		/// <summary>
		/// Cleanup when the attribute-check list closes. If frmCheckAttr is still showing, it is
		/// closed and the cursor reset. The edit end, layer redraw and OpMode.None reset then run
		/// in every case, so they may repeat.
		/// </summary>
		private void frm_Closed(object sender, System.EventArgs e)
		{
			if (frmCheckAttr.IsShowing)
			{
				frmCheckAttr.CloseSingle();
				m_EditFigure.EditFigureEnd();
				m_RsnCommon.SetMode(OpMode.None);
				MapCtrl1.MousePointer = Cursors.Default;
			}
			m_EditFigure.EditFigureEnd();
			m_EditFigure.SetULayerDraw();
			m_RsnCommon.SetMode(OpMode.None);
		}
		#endregion

		#region サブマップ
		/// <summary>
		/// Same single-instance pattern as the Chika list, but the Closed handler also disposes the
		/// form.
		/// </summary>
		private void mnuOptSubMap_Click(object sender, System.EventArgs e)
		{
			if (m_frmSubMap == null)
			{
				m_frmSubMap = new frmSubMap(m_RsnCommon);
				m_frmSubMap.Closed += new EventHandler(m_frmSubMap_Closed);
				m_frmSubMap.Owner = this;
				// Map画面 表示のコンポーネントサイズが350×220の画面であるため
				m_frmSubMap.Size = new Size(350, 220);
				m_frmSubMap.Show();
			}
		}

		private void m_frmSubMap_Closed(object sender, System.EventArgs e)
		{
			// The form is disposed and the field nulled, then the main map is repainted.
			m_frmSubMap.Dispose();
			m_frmSubMap = null;
			m_RsnCommon.MapCtrl1.InvalidateCtrl();
		}

		/// <summary>
		/// Returns true only when a sub-map was open. Close raises Closed, and that handler nulls
		/// m_frmSubMap.
		/// </summary>
		public Boolean CloseSubMap()
		{
			Boolean closed = false;
			if (m_frmSubMap != null)
			{
				m_frmSubMap.Close();
				closed = true;
			}
			return closed;
		}

		public void ShowSubMap()
		{
			// Reuses the click handler, so calling it while the sub-map is open leaves the
			// existing window alone.
			mnuOptSubMap_Click(mnuOptSubMap, EventArgs.Empty);
		}

		#endregion

		#region 拡大率
		private void mnuOptZoom_Click(object sender, System.EventArgs e)
		{
			if (m_frmZoom == null)
			{
				m_frmZoom = new frmZoom(m_RsnCommon);
				m_frmZoom.Owner = this;
				m_frmZoom.Closed += new EventHandler(m_frmZoom_Closed);
				m_frmZoom.Show();
				// SetZoomText runs after Show, once the zoom window exists.
				SetZoomText();
			}
		}


		private void m_frmZoom_Closed(object sender, System.EventArgs e)
		{
			// The null check keeps the handler harmless if it runs after the field is already
			// cleared.
			if (m_frmZoom != null)
			{
				m_frmZoom.Dispose();
				m_frmZoom = null;
				m_RsnCommon.MapCtrl1.InvalidateCtrl();
			}
		}

		#endregion

		#region シミュレーション Prep

		private void SimuPrep()
		{
			EndColoring();
		}

		#endregion

		#region スタート

		/// <summary>
		/// Coloring is removed through SimuPrep before simulation mode is switched on.
		/// </summary>
		private void mnuSimuStart_Click(object sender, System.EventArgs e)
		{
			SimuPrep();
			try
			{
				m_RsnCommon.SetSimMode(true);
				m_RsnCommon.EditMenuClose();
				// DoEvents lets pending window messages run, for example from closing the edit
				// menu, before the map is repainted.
				Application.DoEvents();
				MapCtrl1.InvalidateCtrl();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		#endregion

		#region 終了

		private void mnuSimuEnd_Click(object sender, System.EventArgs e)
		{
			try
			{
				EndColoring();
				// The save prompt appears only when SimRead is true. Answering Yes runs the save
				// handler, and if its file dialog is cancelled nothing is saved, yet SimEnd still
				// runs.
				if (m_RsnCommon.SimRead)
				{
					DialogResult dlgRes = MessageBox.Show("シミュレーションデータを保存しますか？", "シミュレーションプログラム",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dlgRes == DialogResult.Yes)
					{
						mnuSimuSave_Click(mnuSimuSave, e);
					}
				}
				m_RsnCommon.SimEnd();
				MapCtrl1.InvalidateCtrl();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		#endregion

		#region 最新データを読み込む

		/// <summary>
		/// Rebuilds the simulation data from the current data. The user layer is disconnected and
		/// the city's connection closed before MakeSimDB, then SimStart begins a fresh session.
		/// </summary>
		private void mnuSimuRead_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			m_RsnCommon.SetMainText("データを読み込んでいます…");
			SetMenuEnabled(false);
			try
			{
				//全てのデータを読み込む
				m_RsnCommon.DisconnectSimULayer();
				m_RsnCommon.CloseConnction(m_RsnCommon.EditCityCode, true);
				m_RsnCommon.MakeSimDB();
				//編集中でない状態にしてみる
				m_RsnCommon.SimStart();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			// These resets sit after the try/catch rather than in finally. The catch handles every
			// Exception, so they still run after a failure.
			this.Cursor = Cursors.Default;
			m_RsnCommon.SetMainText("");
			SetMenuEnabled(true);
			MapCtrl1.InvalidateCtrl();
		}

		#endregion

		#region シミュレーションデータ（*.rsd）をファイルに保存する

		private void mnuSimuSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Substring(1) drops the leading dot, so the title becomes "rsd" followed by
				// "ファイル保存". The filter reads "RsnSimulationDataﾌｧｲﾙ (*.rsd)|*.rsd".
				sfdOutput.Title = ".rsd".Substring(1)  + "ファイル保存";
				sfdOutput.Filter = "RsnSimulationDataﾌｧｲﾙ (*" + ".rsd" + ")|*"
					+ ".rsd";
				DialogResult dlgRes = sfdOutput.ShowDialog(this);
				if (dlgRes != DialogResult.OK)
				{
					//キャンセル
					return;
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
			Application.DoEvents();
			// errFlg decides whether the completion message is shown. Cursor and status text are
			// reset in both cases, and menus re-enabled last.
			Boolean errFlg = false;
			this.Cursor = Cursors.WaitCursor;
			SetMenuEnabled(false);
			try
			{
				m_RsnCommon.SetMainText("シミュレーションデータを保存しています…");
				m_RsnCommon.SaveSimData(sfdOutput.FileName);
			}
			catch (Exception ex)
			{
				errFlg = true;
				CRsnCommon.ShowErrMessage(ex);
			}
			m_RsnCommon.SetMainText("");
			this.Cursor = Cursors.Default;
			if (!errFlg)
			{
				MessageBox.Show("シミュレーションデータ保存完了！！", "シミュレーションプログラム"
					, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			SetMenuEnabled(true);
		}

		#endregion

		#region シミュレーションデータ（*.rsd）をファイルから読み込む

		/// <summary>
		/// Loads a saved simulation. The chosen .rsd needs a sibling .rsu file, and both must exist
		/// before anything is replaced.
		/// </summary>
		private void mnuSimuReadData_Click(object sender, System.EventArgs e)
		{
			string path = null;
			string fileName = null;
			path = GetSimFileName();
			if (path == null)
			{
				return;
			}

			//ファイル(rsu)
			fileName = Path.ChangeExtension(path, ".rsu");
			Application.DoEvents();
			if (CMapFunc.FunIsNull(path) || !File.Exists(path)
				|| !File.Exists(fileName))
			{
				MessageBox.Show("ファイルが見つかりません。", "シミュレーションプログラム"
					, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// The .rsd file is checked with CheckConnect before the user is asked to overwrite.
			if (!CRsnCommon.CheckConnect(path))
			{
				MessageBox.Show("ファイルが不正です。", "シミュレーションプログラム"
					, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			DialogResult dlgRes = MessageBox.Show("データを上書きしてもよろしいですか？", "シミュレーションプログラム",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			// Only an explicit No cancels; with YesNo buttons, Yes is the only other result.
			if (dlgRes == DialogResult.No)
			{
				return;
			}

			Application.DoEvents();
			Boolean errFlg = false;
			this.Cursor = Cursors.WaitCursor;
			SetMenuEnabled(false);
			try
			{
				m_RsnCommon.SetMainText("シミュレーションデータを読み込んでいます…");
				// The user layer and the city's connection are released before CopySimData
				// overwrites the data, then MakeSimCache rebuilds the cache.
				m_RsnCommon.DisconnectSimULayer();
				m_RsnCommon.CloseConnction(m_RsnCommon.EditCityCode, true);
				m_RsnCommon.CopySimData(path);
				m_RsnCommon.MakeSimCache();
			}
			catch (Exception ex)
			{
				errFlg = true;
				CRsnCommon.ShowErrMessage(ex);
			}
			m_RsnCommon.SetMainText("");
			this.Cursor = Cursors.Default;
			// SimStart, ReadCodeList and the repaint run only when loading succeeded; after an
			// error the session is not restarted here.
			if (!errFlg)
			{
				m_RsnCommon.SimStart();
				m_RsnCommon.ReadCodeList(m_RsnCommon.EditCityCode, true);
				MapCtrl1.InvalidateCtrl();
				MessageBox.Show("シミュレーションデータ読み込み完了！！", "シミュレーションプログラム"
					, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			SetMenuEnabled(true);
		}
		#endregion

		#region 路線価編集（属性編集）
		/// <summary>
		/// The simulation menu's edit, search and price items forward to the matching attribute,
		/// search and setting handlers with the same sender and arguments.
		/// </summary>
		private void mnuSimuRsnEdit_Click(System.Object sender, System.EventArgs e)
		{
			mnuAtriRsnEdit_Click(sender, e);
		}
		#endregion

		#region 基準地価編集
		private void mnuSimuHjnEdit_Click(object sender, System.EventArgs e)
		{
			mnuAtriHjnEdit_Click(sender, e);
		}
		#endregion

		#region 状況類似地域
		private void mnuSimuAreaEdit_Click(System.Object sender, System.EventArgs e)
		{
			mnuAtriAreaEdit_Click(sender, e);
		}
		#endregion

		#region 検索（路線価）
		private void mnuSimuRsnSearch_Click(object sender, System.EventArgs e)
		{
			mnuSearchRsn_Click(sender, e);
		}
		#endregion

		#region 検索（基準地価）
		private void mnuSimuHjnSearch_Click(object sender, System.EventArgs e)
		{
			mnuSearchHjn_Click(sender, e);
		}

		#endregion

		#region 検索（類似地域）
		private void mnuSimuAreaSearch_Click(object sender, System.EventArgs e)
		{
			mnuSearchArea_Click(sender, e);
		}

		#endregion

		#region 価格（格差率）
		private void mnuSimuKakusa_Click(object sender, System.EventArgs e)
		{
			mnuSetKakusa_Click(sender, e);
		}
		#endregion

		#region 価格（端数処理）
		private void mnuSimuHasuu_Click(object sender, System.EventArgs e)
		{
			mnuSetHasuu_Click(sender, e);
		}
		#endregion

	}
}
