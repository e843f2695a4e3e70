/*
 * Implements the map "get information" tool: a left click in search mode finds figures under the
 * cursor, and the user then picks and confirms one. SearchFigure gathers candidates into
 * m_SelectItems, and SelectFigure steps through them, highlighting one at a time. Right clicks
 * move to the next candidate, and a left click confirms the current one through CertifyFigure.
 * CertifyFigure acts on the confirmed figure according to m_EditOpMode, then either restarts the
 * search through EditStart or leaves the tool through EditEnd. m_ResultItem holds the confirmed
 * figure, and m_ResultItemOld keeps it highlighted until the next selection clears it.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// CEditGetData 情報取得
	/// </summary>
	public class CEditGetData : CEditCommon 
	{
		/// <summary> 検索結果 </summary>
		private CAMObject m_ResultItem;
		/// <summary> 検索結果 </summary>
		private CAMObject	m_ResultItemOld;         

		#region 初期化
		//初期化
		public CEditGetData(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData) :
			base(mode, EditFigure, EditData)
		{
		}
		#endregion

		#region マウス操作（左クリック）
		//マウス左ボタンアップ
		public override int MouseUpProcL(IVertex vtMap)
		{
			// Left click searches when idle and confirms the highlighted candidate while choosing;
			// the other modes ignore it.
			switch (m_ActionMode) {
				case EditActionMode.Search:			//検索
					SearchFigure();
					break;
				case EditActionMode.Select:			//選択
					CertifyFigure();
					break;
			}
			return (0);
		}
		#endregion

		#region 右クリック
		//マウス右ボタンアップ
		public override int MouseUpProcR()
		{
			// Right click cancels the tool while idle, does nothing in SearchNoCancel, and moves
			// to the next candidate while choosing.
			switch (m_ActionMode) {
				case EditActionMode.Search:			//検索
					EditEnd();
					break;
				case EditActionMode.SearchNoCancel:
					break;
				case EditActionMode.Select:
				case EditActionMode.SelectAdd:			//選択
					SelectFigure();
					break;
			}
			return (0);
		}

		#endregion

		#region 編集開始
		//編集開始
		public override void EditStart()
		{
			MapCtrl cMapCtrl = m_RsnCommon.MapCtrl1;

			m_ActionMode = EditActionMode.Search;
			SetMouseRect(true);
			base.EditStart();

			//前回描画物の取り消し
			cMapCtrl.FillItem(m_ResultItem);
			// The last result stays filled on the map as the old item, so it remains visible until
			// SelectFigure clears it.
			m_ResultItemOld = m_ResultItem;
			m_ResultItem = null;
			SetColorLight();

			m_EditFigure.bColorLight = false;
			// 元の色を戻す
			if( m_EditData.Type == DataKind.Rij && ((CJkoData)m_EditData).Mode == FormMode.AddFactor ) {
				// An Rij record in AddFactor mode resets colours with the city-code overload, and
				// it is the only case that leaves bColorLight set.
				m_EditFigure.SetULayerColorDefault(
					 m_RsnCommon.EditCityCode,
					 m_EditData.Type,
					 m_EditLayer,
					 false
					);
				m_EditFigure.bColorLight = true;
			}
			else {
				m_EditFigure.SetULayerColorDefault(m_EditData.Type, m_EditLayer, false);
				if( m_EditData.Type==DataKind.Tika ) {
					// Tika data also shows the Kouji layer through m_EditLayer2, so that layer is
					// reset as well.
					m_EditFigure.SetULayerColorDefault(DataKind.Kouji, m_EditLayer2, false);
				}
			}
			//地図再表示
			cMapCtrl.InvalidateCtrl();
		}
		#endregion

		#region 編集終了
		//編集終了
		public override void EditEnd()
		{
			switch (m_EditOpMode) {
				case EditOpMode.GetData:					//情報取得
					// Only the GetData operation tells the data object that retrieval has finished
					// before the base class ends editing.
					m_EditData.GetDataEnd();
					break;
			}
			base.EditEnd();
		}
		#endregion

		#region 図形検索
		//図形検索
		private void SearchFigure() 
		{
			MapCtrl			cMapCtrl = m_RsnCommon.MapCtrl1;
			CAMObjects		cItems   = null;
			CMapIntList		cIDs     = null;
			ArrayList		cSearchItems;

			// 環境変数に影響されないように
			if( m_EditFigure.RsnCommon.Mode == OpMode.DoColoring ) return;

			//表示MapClientID取得
			cIDs = m_RsnCommon.GetMapClientIDs(false);

			//図形検索
			cItems = SearchFigure(cIDs, true);
			// 自分自身が含まれている可能性があるので削除する
			if(m_EditData.Type==DataKind.Bairitu ) {
				// Bairitu uses a single-item filter instead of grouping, which drops the figure
				// being edited from the candidates.
				cSearchItems = GetSingleItem(cItems,true);
			}
			else {
				// 追加済み用途地域を編集する場合、候補図形を作成する
				if( m_EditData.Type == DataKind.Rij && ((CJkoData)m_EditData).Mode == FormMode.AddFactor ) {
					cItems = GetEditItem(cItems,m_RsnCommon.SimMode);
				}
				cSearchItems = GetResultItemGroup(cItems,true);
			}
			//図形あり
			if (cSearchItems.Count > 0) {
				//検索結果保存
				m_SelectItems = cSearchItems;
				//選択処理
				SelectFigure();
			}
				//図形なし
			else {
				//メッセージボックス：図形なし
				//（MsgBoxStyle.OkOnly）
				MessageBox.Show("図形が見つかりません。",
					"路線価等情報公開システムVer4.00",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		#endregion

		#region 図形選択
		//図形選択
		private void SelectFigure() 
		{
			MapCtrl		cMapCtrl  = m_RsnCommon.MapCtrl1;
			string		strMessage= null;
			CSelectAM	cSelectItem;

			//有効
			if (m_SelectItems == null) {
				return;
			}

			// With three candidates, the index goes 0, 1, 2, and the next right click makes it 3,
			// so the check below restarts the search.
			m_SelectIndex++;
			// Both the previous result and the previous candidate are cleared before the new
			// candidate is filled, so only one figure is highlighted.
			cMapCtrl.ClearFillItem(m_ResultItemOld);
			m_ResultItemOld = null;
			cMapCtrl.ClearFillItem(m_SelectItem);

			//異常
			if (m_SelectIndex >= m_SelectItems.Count) {
				EditStart();
				return;
			}
			cSelectItem = m_SelectItems[m_SelectIndex] as CSelectAM;
			m_SelectItem = cSelectItem.Parent;
			m_EditFigure.SetFillItem(m_SelectItem, m_EditData);
			cMapCtrl.FillItem(m_SelectItem);
			// A single candidate needs no choice and is confirmed at once, without entering Select
			// mode.
			m_EditFigure.SetULayerColorLight();
			//１個
			if (m_SelectItems.Count == 1) {
				//図形確定
				CertifyFigure();
			}
				//複数個
			else {
				//コンディションは選択
				m_ActionMode = EditActionMode.Select;
				//地図再表示
				cMapCtrl.InvalidateCtrl();
				//メッセージバー：選択図形メッセージ
				strMessage = "図形を選択してください。" +
					"左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";
				//次の図形ボタンあり
				if (m_SelectIndex < (m_SelectItems.Count - 1)) {
					// The hint offers the next figure while candidates remain, and offers cancel
					// on the last one, because that right click restarts the search.
					strMessage += "次の図形";
				}
					//次の図形ボタンなし
				else {
					strMessage += "ｷｬﾝｾﾙ";
				}
				m_RsnCommon.SetMainText(strMessage);
			}
		}
		#endregion

		#region 図形確定
		//図形確定
		private void CertifyFigure() 
		{
			MapCtrl cMapCtrl = m_RsnCommon.MapCtrl1;
			CUGroup	cUGroup;

			//無効
			if (m_SelectItem == null) {
				return;
			}
			//コンディションは確定
			m_ActionMode = EditActionMode.Certify;
			//検索図形（選択図形）
			m_ResultItem = m_SelectItem;
			// Clearing the selection here stops a repeated confirm from acting on the same figure
			// twice.
			m_SelectItem = null;
			switch (m_EditOpMode) {
				case EditOpMode.GetData:				//情報取得
					if (m_EditData.Type == DataKind.Bairitu) {
						m_ResultItem.FillColor = MARK_COLOR;
					}
					else {
						cUGroup = m_ResultItem.ULayerObject as CUGroup;
						CAMObject cItem;
						if (cUGroup != null) {
							foreach (CAMObject item in cUGroup.ULayerObjects) {
								cItem = item;
								// In Szk data, CHOSA members keep their own border colour, while
								// every member gets the mark fill colour.
								if (m_EditData.Type != DataKind.Szk || item.Type != FigureType.cttCHOSA) {
                                    cItem.BorderColor = MARK_COLOR;
								}
								//POLYLINEのとき
								if (cItem.Type == FigureType.cttPOLYLINE) {
									cItem.FillColor = MARK_COLOR;
									cItem.FillStyle = MARK_FILLSTYLE;
								}
								else {
									cItem.FillColor = MARK_COLOR;
								}
								//地図再描画
								cMapCtrl.FillItem(item);
								//地区コードを格納する
								if (cItem.ULayerObject != null) {
									// Each member with an upper-layer object overwrites CityCode,
									// so the last such member in the group sets the value.
									m_EditData.CityCode = cItem.ULayerObject.Flag;
								}
							}
						}
					}

					//検索結果を設定する
                    m_EditData.ResultData(m_ResultItem);
					//編集開始
					EditStart();
					break;
				case EditOpMode.SearchData:				//関連データ検索
					//編集図形
					m_EditFigure.ResultItem = m_ResultItem;
					//編集結果
					m_EditFigure.OnEditResult(new EventArgs());
					//編集終了（ヘルプモード終了）
					EditEnd();
					break;
				case EditOpMode.SearchDataSuccession:	//関連データ検索継続
					//編集図形
					m_EditFigure.ResultItem = m_ResultItem;
					//編集結果
					m_EditFigure.OnEditResult(new EventArgs());
					//編集開始
					EditStart();
					//地図コントロール：ヘルプカーソル
					cMapCtrl.MousePointer = System.Windows.Forms.Cursors.Help;
					// The help cursor is set after EditStart, so it is the last cursor assigned
					// and stays in place for the continued search.
					break;
				case EditOpMode.SearchColoringData:		//色塗物件検索
					//編集図形
					m_EditFigure.ResultItem = m_ResultItem;
					//編集結果
					m_EditFigure.OnEditResult(new EventArgs());
					//編集終了
					EditEnd();
					break;
				case EditOpMode.CheckAttr:				//内部属性検索
					// CheckAttr does nothing more, so the mode stays Certify and clicks no longer
					// search until the tool is restarted.
					break;
			}
		}
		#endregion

		#region 図形編集
		//図形編集
		private void EditFigure() 
		{
			MapCtrl		cMapCtrl = m_RsnCommon.MapCtrl1;
			IRect		cRect    = null;

			//図形種別取得
			m_EditData.GetFigureType();
			//マウスカーソル：解除
			SetMouseRect(false);
			//Undo用データ格納
			m_EditFigure.UndoData = m_EditData;
			// The undo record is stored before the figure is deleted, while m_SelectItem still
			// refers to it.
			m_EditFigure.UndoItem = m_SelectItem;
			//地図不可視
			cMapCtrl.NotInvalidate = true;
			//マウスポインタ：砂時計
			cMapCtrl.MousePointer = System.Windows.Forms.Cursors.WaitCursor;
			//図形削除
			cRect = DeleteItem(m_SelectItem);
			//地図更新
			cMapCtrl.NotInvalidate = false;
			//属性変更
			DeleteAttr(m_SelectItem, m_EditData, true);
			//編集開始
			EditStart();
		}
		#endregion

	}
}
