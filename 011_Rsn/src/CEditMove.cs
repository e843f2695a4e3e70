/*
 * Moves a map figure, only its text, or the figure together with its text, depending on the edit
 * mode given at construction (MoveText, Move, MoveAll). A left click in Search mode collects
 * candidates at the click, and right clicks in Select mode step through them, filling the current
 * one. A left click then hands the chosen item to the map control's move operation, starting from
 * the centre of its bounds, in Certify mode. Another click in Certify mode returns to Search
 * through EditStart. m_SelectItem holds the parent figure and m_SelectItemSub the child, and
 * together they decide which item is filled, cleared and moved.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapFigure;

//
//****************************************************************************
//路線価等情報公開システムVer4.3 図形移動編集クラス
//
//概要：
//	選択した図形を移動する編集を行います。
//  移動編集は次の３つの処理を行います。
//	ａ．文字のみ（MoveText）
//	ｂ．赤線図形のみ（Move）
//	ｃ．赤線図形+文字（MoveAll）
//
//作成日：2003/10/15
//****************************************************************************
//
namespace Rsn
{
	//
	/// <summary>
	/// 図形移動編集クラス
	/// </summary>
	//
	public class CEditMove : CEditCommon
	{
		//
		/// <summary>
		/// 図形移動編集クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="mode">編集モード</param>
		//
		public CEditMove(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData) : base(mode, EditFigure, EditData)
		{
		}
		
		//
		/// <summary>
		///	マウス左ボタンが上がった時の処理を行います。(仮想関数)
		/// </summary>
		/// <param name="vtMap">座標</param>
		/// <returns>結果[-1:エラー/0:正常終了/1:再試行]</returns>
		//
		public override int MouseUpProcL(IVertex vtMap)
		{
			// A left click searches in Search mode, starts moving the current candidate in Select
			// mode and restarts the command in Certify mode; the return value is 0 in every case.
			switch (m_ActionMode)
			{
				case EditActionMode.Search:	//図形検索
					SearchFigure();
					break;
				case EditActionMode.Select:	//図形選択
					CertifyFigure();
					break;
				case EditActionMode.Certify:	//図形確認
					EditStart();
					break;
			}
			return 0;
		}

		//
		/// <summary>
		///	マウス右ボタンが上がった時の処理を行います。(仮想関数)
		/// </summary>
		/// <returns>結果[-1:エラー/0:正常終了/1:再試行]</returns>
		//
		public override int MouseUpProcR()
		{
			// A right click shows the next candidate in Select mode, ends the command from Search
			// and restarts from Certify.
			switch (m_ActionMode)
			{
				case EditActionMode.Select:	//図形選択
					SelectFigure();
					break;
				case EditActionMode.Search:	//図形検索
					EditEnd();
					break;
				case EditActionMode.Certify:	//図形確認
					EditStart();
					break;
			}
			return 0;
		}
		//
		/// <summary>
		///	編集処理（コマンド）の開始処理を行います。(仮想関数)
		/// </summary>
		//
		public override void EditStart()
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;

			//編集操作モードを検索に設定
			m_ActionMode = EditActionMode.Search;
			//マウス形状を設定
			SetMouseRect(true);
			//コマンド毎の共通処理
			base.EditStart();
			//編集対象以外を明るく表示
			SetColorLight();
			//編集対象
			switch(m_EditOpMode)
			{
				//文字の移動は編集上のマップクライアントIDが同じなら相手の調整地域Noは無視。
				case EditOpMode.MoveText:
					// Text moves use the edit city code with their own flags; whole-group moves
					// pass true and figure-only moves pass false with the map-client key.
					// Land-price data repeats the call for Kouji on the second edit layer.
					m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditCityCode, m_EditData.Type, m_EditLayer, false, true);
					if (m_EditData.Type == DataKind.Tika)
					{
						m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditCityCode, DataKind.Kouji, m_EditLayer2, false, true);
					}
					break;
				case EditOpMode.MoveAll:
					m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, m_EditData.Type, m_EditLayer, true);
					if (m_EditData.Type == DataKind.Tika)
					{
						m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, DataKind.Kouji, m_EditLayer2, true);
					}
					break;
				default:
					m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, m_EditData.Type, m_EditLayer, false);
					if (m_EditData.Type == DataKind.Tika)
					{
						m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, DataKind.Kouji, m_EditLayer2, false);
					}
					break;
			}
			//画面の再表示
			MapCtrl1.InvalidateCtrl();
		}

		//
		/// <summary>
		///	図形を検索する処理を行います。
		/// </summary>
		//
		private void SearchFigure()
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			CAMObjects FigureList = null;
			CMapIntList MapClientIdList = null;

			//対象とする図形種別のレイヤを下位(0)まで検索。
			MapClientIdList = new CMapIntList();
			MapClientIdList.Add(MapCtrl1.DefaultMapClientID);
			// Only the default map client is searched.
			FigureList = SearchFigure(MapClientIdList, false);
			//編集対象とする図形を特定
			ArrayList SelectItems = null;
			switch (m_EditOpMode)
			{
				// MoveAll needs whole groups, whose members come in sequence, but map data takes a
				// single item instead; other modes take the individual results.
				case EditOpMode.MoveAll:	//赤線図形+文字
					//グループの図形は順に並ぶ。
					if (m_EditData.Type == DataKind.Map)
					{	//地図の場合の例外処理（領域検索の結果が上にあるはずだから…）
						SelectItems = GetSingleItem(FigureList);
					}
					else
					{
						SelectItems = GetGroupItem(FigureList);
					}
					break;
				default:
					SelectItems = GetResultItem(FigureList);
					break;
			}
			//図形が見つからない場合
			if (SelectItems.Count < 1)
			{
				// With no candidate, the command stays in Search mode.
				MessageBox.Show("図形が見つかりません。",
								"路線価等情報公開システムVer4.00",
								MessageBoxButtons.OK,
								MessageBoxIcon.Asterisk);
				return;
			}
			//図形の選択
			m_SelectItems = SelectItems;
			// SelectFigure increments m_SelectIndex before reading it, so the first candidate
			// shown is one past the index held at this point.
			SelectFigure();
		}

		//
		/// <summary>
		///	図形を選択する処理を行います。
		/// </summary>
		//
		private void SelectFigure()
		{
			if (m_SelectItems == null)
			{
				return;
			}
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			string strText = null;

			//インデックスを加算して図形を選択
			m_SelectIndex++;
			//前回の選択図形の塗り潰しを解除
			if (m_SelectItemSub != null)
			{
				// The fill was put on the child when there was one and on the parent otherwise, so
				// clearing follows the same order. It runs before the restart check, so nothing
				// stays filled.
				MapCtrl1.ClearFillItem(m_SelectItemSub);
			}
			else if (m_SelectItem != null)
			{
				MapCtrl1.ClearFillItem(m_SelectItem);
			}
			// Past the last candidate the search starts over: with two candidates, indexes 0 and 1
			// are shown, and a third right click restarts.
			if (m_SelectIndex >= m_SelectItems.Count)
			{
				//編集処理スタートに戻る。
				EditStart();
				return;
			}
			CSelectAM sam = m_SelectItems[m_SelectIndex] as CSelectAM;
			// A candidate with a child moves that child. Without one, the parent itself is filled
			// and m_SelectItemSub is cleared, so Move and MoveText then have nothing to move.
			m_SelectItem = sam.Parent;
			//赤線
			if (sam.Child != null)
			{
				//路中線番号はゴシックにする
				if(m_EditData.Type == DataKind.Rij)
				{
					if(sam.Child.Type == FigureType.Text)
					{
						ActiveMap.Map.MapObject.CUText utext = sam.Child.ULayerObject as ActiveMap.Map.MapObject.CUText;
						if(utext != null)
						{
							// Road-price-line text has its font name set before it is filled and
							// moved.
							utext.FontName = "ＭＳ ゴシック";
						}
					}
				}
				m_SelectItemSub = sam.Child;
				m_EditFigure.SetFillItem(m_SelectItemSub, m_EditData);
				MapCtrl1.FillItem(m_SelectItemSub);
			}
			//属性
			else
			{
				m_SelectItemSub = null;
				m_EditFigure.SetFillItem(m_SelectItem, m_EditData);
				MapCtrl1.FillItem(m_SelectItem);
			}
			//図形を明るく表示
			m_EditFigure.SetULayerColorLight();
			//図形が一つだけ
			if (m_SelectItems.Count == 1)
			{
				// A single candidate goes straight to the move, without the Select-mode prompt.
				CertifyFigure();
				return;
			}
			//編集操作モードを図形選択に設定
			m_ActionMode = EditActionMode.Select;
			MapCtrl1.InvalidateCtrl();	//移動時再描画されないので追加
			//表示位置文字列
			strText = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";
			// The right-click hint reads "next figure" except on the last candidate, where it
			// reads "cancel".
			if (m_SelectIndex < m_SelectItems.Count - 1)
			{
				strText += "次の図形";
			}
			else
			{
				strText += "ｷｬﾝｾﾙ";
			}
			//メッセージ表示エリア文字列
			m_RsnCommon.SetMainText(strText);
		}

		//
		/// <summary>
		///	図形を確認する処理を行います。
		/// </summary>
		//
		private void CertifyFigure()
		{
			if (m_SelectItem == null)
			{
				return;
			}
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			IVertex vtPoint = null;

			//編集操作モードを図形選択に設定
			m_ActionMode = EditActionMode.Certify;
			//移動を開始したらPASTEを待たずに変更フラグを真にする
			CRsnCommon.UpdateFigure = true;
			switch (m_EditOpMode)
			{
				//赤線図形+文字
				case EditOpMode.MoveAll:
					//移動対象レイヤを編集中状態にする
					if (m_SelectItem != null)
					{
						// MoveAll puts the parent's layer into edit state and moves the parent as
						// a whole, starting from the centre of its bounds: left 100, right 300,
						// top 50 and bottom 150 give (200, 100).
						MapCtrl1.EditUlayer(m_SelectItem.ULayerObject.LayerNo, ULayerModeEnum.Edit);
						//Move編集時にカーソルが正しく表示されないので追加
						MapCtrl1.MousePointer = null;
						MapCtrl1.SelectItem = m_SelectItem;
						vtPoint = new CIVertex();
						vtPoint.X = (m_SelectItem.Rect.Left + m_SelectItem.Rect.Right) / 2;
						vtPoint.Y = (m_SelectItem.Rect.Top + m_SelectItem.Rect.Bottom) / 2;
						MapCtrl1.MoveItem(vtPoint);
					}
					break;
				//赤線図形のみ
				case EditOpMode.Move:
				//文字のみ
				case EditOpMode.MoveText:
					//移動対象レイヤを編集中状態にする
					if (m_SelectItemSub != null)
					{
						// Move and MoveText move only the child. Its layer enters edit state,
						// group edit mode is kept, and the selection is the parent narrowed to the
						// child's link code. Without a child nothing is moved, though the mode is
						// still Certify.
						MapCtrl1.EditUlayer(m_SelectItemSub.ULayerObject.LayerNo, ULayerModeEnum.Edit);
						//編集モード据え置き
						MapCtrl1.UGroupEditMode = GroupEditMode.SetMode;
						//Move編集時にカーソルが正しく表示されないので追加
						MapCtrl1.MousePointer = null;
						if (m_SelectItemSub != null)
						{
							MapCtrl1.SetSelectItem(m_SelectItem, m_SelectItemSub.LinkCode);
						}
						else
						{
							MapCtrl1.SelectItem = m_SelectItem;
						}
						//マウス形状を設定						
						SetMouseRect(false);
						vtPoint = new CIVertex();
						vtPoint.X = (m_SelectItemSub.Rect.Left + m_SelectItemSub.Rect.Right) / 2;
						vtPoint.Y = (m_SelectItemSub.Rect.Top + m_SelectItemSub.Rect.Bottom) / 2;
						MapCtrl1.MoveItem(vtPoint);
					}
					break;
			}
			// The prompt for Certify mode comes from GetMsgText.
			m_RsnCommon.SetMainText(GetMsgText());
			MapCtrl1.InvalidateCtrl();
		}

		//
		/// <summary>
		///	図形を編集する処理を行います。
		/// </summary>
		//
		private void EditFigure()
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			IRect rcRect = null;
			FigureType iType = m_EditData.GetFigureType();

			//マウス形状を設定
			SetMouseRect(false);
			//アンドゥ用取得
			m_EditFigure.UndoData = m_EditData;
			m_EditFigure.UndoItem = m_SelectItem;
			//図形の削除
			MapCtrl1.NotInvalidate = true;
			MapCtrl1.MousePointer = Cursors.WaitCursor;
			rcRect = DeleteItem(m_SelectItem);
			MapCtrl1.NotInvalidate = false;
			DeleteAttr(m_SelectItem, m_EditData,true);
			EditStart();
		}
	}
}
