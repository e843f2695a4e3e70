/*
 * Runs the move-editing flow on the map control as a state machine over m_ActionMode: Search,
 * where a region is picked; Select, which steps through found candidates; and Certify, where the
 * chosen figure is handed to the control to move. EditStart resets to Search and recolours layers
 * by operation mode. A left click in Search runs SearchFigure, which fills m_SelectItems and calls
 * SelectFigure to highlight a candidate. A single candidate, or a left click in Select, leads to
 * CertifyFigure. m_SelectItems, m_SelectIndex, m_SelectItem and m_SelectItemSub carry the
 * selection between clicks.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using ActiveMap.Map.MapObject;

namespace Rsn
{
	//--------------------------------------------
	// 一括編集
	//	･一括編集のWindowmessage処理等
	//--------------------------------------------
	//
	public class CEditMove : CEditCommon
	{
		//
		// コンストラクション
		//
		public CEditMove(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData) : base(mode, EditFigure, EditData)
		{
		}

		//
		// マウス左ボタンアップ
		//
		public override int MouseUpProcL(IVertex vtMap)
		{
			// In Select, a left click accepts the highlighted candidate; in Certify it restarts
			// searching. Always returns 0.
			switch(m_ActionMode){
				case EditActionMode.Search:		// 図形探索
					SearchFigure();
					break;
				case EditActionMode.Select:		// 図形探索リストから図形選択
					CertifyFigure();
					break;

				case EditActionMode.Certify:	// 決定？　左ｸﾘｯｸで編集処理開始
					EditStart();
					break;
			}
			return(0);
		}

		//
		// マウス右ボタンアップ
		//
		public override int MouseUpProcR()
		{
			// In Select, a right click shows the next candidate; in Search it ends editing; in
			// Certify it restarts searching like a left click.
			switch(m_ActionMode){
				case EditActionMode.Select:		// 図形探索リストから決定する図形を選択
					SelectFigure();
					break;
				case EditActionMode.Search:		// 範囲指定中にキャンセル
					EditEnd();
					break;
				case EditActionMode.Certify:	// 決定？　左ｸﾘｯｸで編集処理開始
					EditStart();
					break;
			}
			return(0);
		}

		//
		// 初期化処理
		//
		public override void EditStart()
		{
			MapCtrl	Target = m_RsnCommon.MapCtrl1;

			m_ActionMode = EditActionMode.Search;
			SetMouseRect(true);

			base.EditStart();
			SetColorLight();

			// MoveText keys layer colours by city code; the other modes key by map client, with
			// MoveAll passing true where plain Move passes false. Tika data also recolours
			// m_EditLayer2, as Kouji outside MoveText.
			switch(m_EditOpMode){
				case EditOpMode.MoveText:	// 図形名文字を移動
					m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditCityCode, m_EditData.Type, m_EditLayer, false, true);
					if(m_EditData.Type == DataKind.Tika){	// 地価公示・地価調査標字
						m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditCityCode, m_EditData.Type, m_EditLayer2, false, true);
					}
					break;
				case EditOpMode.MoveAll:	// ロック中を含む図形を移動
					m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, m_EditData.Type, m_EditLayer, true);
					if(m_EditData.Type == DataKind.Tika){	// 地価公示・地価調査標字
						m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, DataKind.Kouji, m_EditLayer2, true);
					}
					break;
				default:					// 移動（ロック中を除く）
					m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, m_EditData.Type, m_EditLayer, false);
					if(m_EditData.Type == DataKind.Tika){	// 地価公示・地価調査標字
						m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, DataKind.Kouji, m_EditLayer2, false);
					}
					break;
			}
			Target.InvalidateCtrl();
		}

		//
		// 図形探索
		//
		private void SearchFigure()
		{
			MapCtrl Target = m_RsnCommon.MapCtrl1;
			CAMObjects ObjectList = null;
			CMapIntList MapIDList = null;
			ArrayList Result = null;

			// Searches only the control's default map client.
			MapIDList = new CMapIntList();
			MapIDList.Add(Target.DefaultMapClientID);
			ObjectList = SearchFigure(MapIDList, false);
			// MoveAll on background images takes a single item and otherwise whole groups; other
			// modes use GetResultItem.
			switch(m_EditOpMode){
				case EditOpMode.MoveAll:	// ロック中を含む図形を移動
					if(m_EditData.Type == DataKind.Map){	// 対象図形は画像(背景)
						Result = GetSingleItem(ObjectList);
					}
					else{
						Result = GetGroupItem(ObjectList);
					}
					break;

				default:
					Result = GetResultItem(ObjectList);
					break;
			}
			// With no hits the mode stays Search, so the user can pick a region again.
			if(Result.Count < 1){
				MessageBox.Show("図形が見つかりません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			m_SelectItems = Result;
			SelectFigure();
		}

		//
		// 図形の決定
		//
		private void SelectFigure()
		{
			string	sMessageText;

			if(m_SelectItems == null){
				return;
			}
			MapCtrl Target = m_RsnCommon.MapCtrl1;

			//	全探索図形リストを全て表示し終えたら最初から再開する
			m_SelectIndex++;

			// Clears whichever item was filled last time, child before parent, matching the fill
			// choice below.
			if(m_SelectItemSub != null){
				Target.ClearFillItem(m_SelectItemSub);
			}
			else if(m_SelectItem != null){
				Target.ClearFillItem(m_SelectItem);
			}
			// Past the last candidate the search restarts rather than wrapping.
			if(m_SelectIndex >= m_SelectItems.Count){
				EditStart();
				return;
			}

			CSelectAM SelectAM = null;
			SelectAM = m_SelectItems[m_SelectIndex] as CSelectAM;
			m_SelectItem = SelectAM.Parent;
			m_SelectItemSub = SelectAM.Child;
			// A linked child is highlighted in place of its parent when one exists.
			if(m_SelectItemSub != null){
				if(m_EditData.Type == DataKind.Rij){
					if(m_SelectItemSub.Type == FigureType.UText){	// 図形アイテムにストリングが設定されている
						CUText UTextLayer = (m_SelectItemSub.ULayerObject as CUText);
						if(UTextLayer != null){
							UTextLayer.FontName = "ＭＳ ゴシック";
						}
					}
				}
				m_EditFigure.SetFillItem(m_SelectItemSub, m_EditData);
				Target.FillItem(m_SelectItemSub);
			}
			else{
				m_EditFigure.SetFillItem(m_SelectItem, m_EditData);
				Target.FillItem(m_SelectItem);
			}
			m_EditFigure.SetULayerColorLight();

			// A lone candidate needs no choosing and is accepted at once.
			if(m_SelectItems.Count == 1){		// 対象図形が１つだけ
				CertifyFigure();
				return;
			}
			m_ActionMode = EditActionMode.Select;
			Target.InvalidateCtrl();

			sMessageText = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";
			// The right-click hint reads "next" until the last candidate, where another right
			// click restarts the search.
			if(m_SelectIndex < m_SelectItems.Count-1){
				sMessageText += "次の図形";
			}
			else{
				sMessageText += "ｷｬﾝｾﾙ";
			}
			m_RsnCommon.SetMainText(sMessageText);
		}

		//
		// 決定図形の確認
		//
		private void CertifyFigure()
		{
			if(m_SelectItem == null){
				return;
			}
			MapCtrl Target = m_RsnCommon.MapCtrl1;
			CIVertex MoveArea = null;

			m_ActionMode = EditActionMode.Certify;
			// A static flag, shared across instances.
			CRsnCommon.UpdateFigure = true;
			switch(m_EditOpMode){
				case EditOpMode.MoveAll:	// ロック中を含む図形を移動
					if(m_SelectItem != null){
						Target.EditUlayer(m_SelectItem.ULayerObject.LayerNo, ULayerModeEnum.Update);
						Target.MousePointer = null;
						Target.SelectItem = m_SelectItem;
						MoveArea = new CIVertex();
						// The move starts from the rectangle's midpoint; Left 100, Right 200, Top
						// 40, Bottom 60 gives (150, 50).
						MoveArea.X = (m_SelectItem.Rect.Left + m_SelectItem.Rect.Right)/2;
						MoveArea.Y = (m_SelectItem.Rect.Top + m_SelectItem.Rect.Bottom)/2;
						Target.MoveItem(MoveArea);
					}
					break;
				case EditOpMode.Move:		// 移動
				case EditOpMode.MoveText:	// 図形名文字を移動
					// Move and MoveText act only on a linked child; without one the mode still
					// becomes Certify but nothing is handed to the control.
					if(m_SelectItemSub != null){
						Target.EditUlayer(m_SelectItemSub.ULayerObject.LayerNo, ULayerModeEnum.Update);
						Target.UGroupEditMode = GroupEditMode.SubgroupSelect;	// 子グループ選択
						Target.MousePointer = null;
						if(m_SelectItemSub != null){
							// Passing LinkCode pins down which child of the parent is moved.
							Target.SetSelectItem(m_SelectItem, m_SelectItemSub.LinkCode);	// 親図形と連携子図形を厳密に指定
						}
						else{
							Target.SelectItem = m_SelectItem;
						}
						SetMouseRect(false);
						MoveArea = new CIVertex();
						MoveArea.X = (m_SelectItemSub.Rect.Left + m_SelectItemSub.Rect.Right)/2;
						MoveArea.Y = (m_SelectItemSub.Rect.Top + m_SelectItemSub.Rect.Bottom)/2;
						Target.MoveItem(MoveArea);
					}
					break;
			}
			m_RsnCommon.SetMainText(GetMsgText());
			Target.InvalidateCtrl();
		}

		//
		// 決定図形を編集する
		//
		private void EditFigure()
		{
			MapCtrl Target = m_RsnCommon.MapCtrl1;
			FigureType Mode = m_EditData.GetFigureType();
			IRect Rect = null;

			SetMouseRect(false);

			// Undo 情報設定
			m_EditFigure.UndoData = m_EditData;
			// Undo data is recorded before DeleteItem removes the figure.
			m_EditFigure.UndoItem = m_SelectItem;

			// NotInvalidate is raised only around DeleteItem and cleared before DeleteAttr runs.
			Target.NotInvalidate = true;
			Target.MousePointer = Cursors.WaitCursor;
			Rect = DeleteItem(m_SelectItem);
			Target.NotInvalidate = false;
			DeleteAttr(m_SelectItem, m_EditData, true);
			// Returns to Search for the next edit.
			EditStart();
		}
	}
}
