/*
 * Moves a single vertex of a figure, or, for road-price-line data, a whole figure by a vertex, as
 * a mouse-driven state machine over m_ActionMode. While m_bMoveAll is false, each click first goes
 * to the base handler, which can fail or ask for a restart, and clicks are ignored while m_bDoing
 * marks a search or confirmation in progress. Choosing the whole move sets m_bMoveAll, after which
 * clicks skip the base handler. A left click then either snaps to a vertex or edge of another
 * road-price-line figure, found by SearchMovePoint and offered one at a time through
 * SelectPointMoveAll, or moves the figure to the clicked point. EditStart clears both flags and
 * returns to Search.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapFigure;

//
//****************************************************************************
//路線価等情報公開システムVer4 点移動編集クラス
//
//概要：
//	ポリゴン・線等の点を移動する編集を行います。
//
//****************************************************************************
//
namespace Rsn
{
	//
	/// <summary>
	/// 点移動編集クラス
	/// </summary>
	//
	public class CEditMovePoint : CEditCommon
	{
		// 全点移動
		private bool m_bMoveAll;

		//
		/// <summary>
		/// 点移動編集クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="mode">編集モード</param>
		//
		public CEditMovePoint(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData) : base(mode, EditFigure, EditData)
		{
			m_bMoveAll = false;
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
			// iRet stays 0 when the click is ignored: a click arriving while m_bDoing is set
			// returns untouched, unless a whole move is under way.
			int iRet = 0;
			IVertex vtMapMove = null;
			//押しっぱなし〜［処理完了すれば強制解除］
			if (m_bDoing && (!m_bMoveAll))
			{
				return iRet;
			}
			//通常処理
			if (!m_bMoveAll)
			{
				//基本処理を実行
				iRet = base.MouseUpProcL(vtMap);
				//失敗終了。
				if (iRet < 0)
				{
					return iRet;
				}
				//再試行
				if (iRet == 1)
				{
					//黄色図形更新
					if (m_UpdateItems.Count > 0)
					{
						// A base result of 1 means retry: the changed figures in m_UpdateItems are
						// redrawn, and the command restarts from Search.
						m_RsnCommon.MapCtrl1.UpdateItem(m_UpdateItems);
					}
					EditStart();
					return 0;
				}
			}
			// Search starts a search, SelectEditPoint confirms the candidate, Certify runs
			// EditFigure and MovePoint restarts; the remaining modes serve the whole move.
			switch (m_ActionMode)
			{
				case EditActionMode.Search:	//図形検索
					SearchFigure();
					break;
				case EditActionMode.SelectEditPoint:	//点のある図形選択
					CertifyFigure();
					break;
				case EditActionMode.Certify:	//図形確認
					EditFigure();
					break;
				case EditActionMode.MovePoint:	//点移動
					EditStart();
					break;
				case EditActionMode.SelectPoint:	//点選択
					//クリックした点の情報返却
					if (m_bMoveAll)
					{
						// In SelectPoint mode a left click takes the snap point currently offered.
						// The figure moves only when a point comes back, and Edit mode is set
						// first so that clicks during the move are ignored.
						vtMapMove = SelectPointMoveAll(true);
						//点の移動処理
						if (vtMapMove != null)
						{
							m_ActionMode = EditActionMode.Edit;
							EditPointAll(vtMapMove);
							//黄色図形更新
							if (m_UpdateItems.Count > 0)
							{
								m_RsnCommon.MapCtrl1.UpdateItem(m_UpdateItems);
							}
							EditStart();
						}
					}
					break;
				case EditActionMode.MoveAllPoint:	//点全体を移動完了
					//最後の線を移動する場合
					if (!SearchMovePoint(vtMap))
					{
						// When SearchMovePoint returns false, there is nothing to snap to, which
						// is always the case for data other than road-price lines, so the whole
						// figure moves to the clicked point. When it returns true, the command
						// stays in SelectPoint mode so a snap point can be chosen.
						m_ActionMode = EditActionMode.Edit;
						EditPointAll(vtMap);
						EditStart();
					}
					break;
				case EditActionMode.CertifyPoint:	//点移動図形確認
					break;
				case EditActionMode.CertifyAddLine:	//点移動図形確認
					break;
				case EditActionMode.Edit:
					//何も処理しない
					break;
			}
			return 0;
		}

		//
		/// <summary>
		/// マウス右ボタンが上がった時の処理を行います。(仮想関数)
		/// </summary>
		/// <returns>結果[-1:エラー/0:正常終了/1:再試行]</returns>
		//
		public override int MouseUpProcR()
		{
			// Same guard and base handling as the left click, except that a retry restarts without
			// redrawing m_UpdateItems.
			int iRet = 0;
			IVertex vtMapMove = null;
			//押しっぱなし〜［処理完了すれば強制解除］
			if (m_bDoing && (!m_bMoveAll))
			{
				return iRet;
			}
			//通常処理
			if (!m_bMoveAll)
			{
				//基本処理を実行
				iRet = base.MouseUpProcR();
				//失敗終了。
				if (iRet < 0)
				{
					return iRet;
				}
				//再試行
				if (iRet == 1)
				{
					EditStart();
					return 0;
				}
			}
			switch (m_ActionMode)
			{
				case EditActionMode.Search:	//図形検索
					EditEnd();
					break;
				case EditActionMode.Certify:	//図形確認
					EditStart();
					break;
				// A right click in SelectEditPoint steps to the next candidate; from the
				// whole-move choice at index -1, this is how a single vertex is chosen instead.
				case EditActionMode.SelectEditPoint:	//点のある図形選択
					//一つ前から再開
					SelectFigurePoint();
					break;
				case EditActionMode.SelectPoint:	//点選択
					//点を選択せずキャンセルした場合
					if (m_bMoveAll)
					{
						// In SelectPoint mode a right click offers the next snap point; after the
						// last one it returns the originally clicked point, and the figure moves
						// there.
						vtMapMove = SelectPointMoveAll(false);
						//点の移動キャンセル処理
						if (vtMapMove != null)
						{
							m_ActionMode = EditActionMode.Edit;
							EditPointAll(vtMapMove);
							EditStart();
						}
					}
					break;
				case EditActionMode.MovePoint:	//点移動
				case EditActionMode.MoveAllPoint:	//点全体を移動完了
					EditStart();
					break;
				case EditActionMode.CertifyPoint:	//点移動図形確認
					break;
				case EditActionMode.CertifyAddLine:	//点移動図形確認
					break;
				case EditActionMode.Edit:
					//何も処理しない
					break;
			}
			return 0;
		}

		//
		/// <summary>
		///	MapCtrl1_Paint のイベントハンドラです。(仮想関数)
		/// </summary>
		/// <param name="sender">イベントソース。</param>
		/// <param name="e">イベントデータ。</param>
		//
		public override void MapCtrl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			//共通処理
			base.MapCtrl1_Paint(sender, e);
			//各モードの処理
			switch (m_ActionMode)
			{
				// The whole-move preview is drawn only in MoveAllPoint mode.
				case EditActionMode.MoveAllPoint:	//点全体移動
					DrawMoveAllPoint(e.Graphics);
					break;
			}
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
			switch (m_EditData.Type)
			{
				case DataKind.Rsn:	//路線
				case DataKind.Rij:	//路線価ライン
					SetDrawPoint(m_EditLayer, DrawPointMode.All);
					break;
			}
			//編集対象以外を明るく表示
			SetColorLight();
			//編集対象
			m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, m_EditData.Type, m_EditLayer, true);
			// Resetting m_bMoveAll and m_bDoing below lets the next click pass the guards in the
			// mouse handlers again.
			if (m_EditData.Type == DataKind.Tika)
			{
				m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, DataKind.Kouji, m_EditLayer2, true);
			}
			//全点移動フラグクリア
			m_bMoveAll = false;
			//処理中フラグクリア
			m_bDoing = false;
			//編集中状態に変更
			MapCtrl1.ResumeEditULayer();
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
			CVertices SearchPoints = null;

			//処理中フラグセット
			m_bDoing = true;
			//対象とする図形種別のレイヤを下位(0)まで検索。
			MapClientIdList = new CMapIntList();
			MapClientIdList.Add(MapCtrl1.DefaultMapClientID);
			FigureList = SearchFigure(MapClientIdList, false);
			//クリックした範囲の図形リスト取得
			SearchPoints = GetMouseMapRect();
			//編集対象とする図形を特定
			ArrayList SelectItems = null;
			SelectItems = GetResultItemPoint(FigureList, SearchPoints, true);
			//図形が見つからない場合
			if (SelectItems.Count < 1)
			{
				// m_bDoing is cleared on this early return too, so the guards do not block later
				// clicks.
				MessageBox.Show("点が見つかりません。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				//処理中フラグリセット
				m_bDoing = false;
				return;
			}
			//図形の選択
			m_SelectItems = SelectItems;
			if (m_EditData.Type == DataKind.Rij)
			{	//路線価ラインの場合は路中線図形含む
				// Road-price-line data starts at -2, so the first increment in SelectFigurePoint
				// gives -1, the whole-move choice; other data starts at -1 and lands on candidate
				// 0.
				m_SelectIndex = -2;
			}
			else
			{	//通常は図形を含む
				m_SelectIndex = -1;
			}
			SelectFigurePoint();
			//処理中フラグリセット
			m_bDoing = false;
		}

		//
		/// <summary>
		///	図形を確認する処理を行います。
		/// </summary>
		//
		private void CertifyFigure()
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;

			//処理中フラグセット
			m_bDoing = true;
			//点の入力
			m_ActionMode = EditActionMode.Certify;
			// A negative index means the whole-move choice was confirmed, and MoveAllPoint mode
			// waits for the destination click; otherwise the vertex move is started through
			// MovePoint.
			if (m_SelectIndex < 0)
			{
				m_ActionMode = EditActionMode.MoveAllPoint;
				m_bMoveAll = true;
			}
			else
			{
				MovePoint();
			}
			m_RsnCommon.SetMainText(GetMsgText());
			MapCtrl1.InvalidateCtrl();
			//処理中フラグリセット
			m_bDoing = false;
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
			// The undo data and figure are captured first. NotInvalidate is held around DeleteItem
			// to hold back redraws, and DeleteAttr then updates the table before the restart.
			rcRect = DeleteItem(m_SelectItem);
			MapCtrl1.NotInvalidate = false;
			//テーブルを更新
			DeleteAttr(m_SelectItem, m_EditData, true);
			EditStart();
		}

		//
		/// <summary>
		///	図形の点を選択する処理を行います。
		/// </summary>
		//
		private void SelectFigurePoint()
		{
			if (m_SelectItems == null)
			{
				return;
			}
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			string strText = null;
			int iNum = 0;
			CSelectPoint csp = null;

			//インデックスを加算して図形を選択
			m_SelectIndex++;
			//先頭に図形を含むか否か
			iNum = CSelectPoint.GetTotalCount(m_SelectItems);
			// With four candidates on road-price-line data, the indexes run -1 (whole move), 0, 1,
			// 2 and 3; a right click on 3 reaches 4 and restarts.
			if (m_SelectIndex >= iNum)
			{
				//編集処理スタートに戻る。
				EditStart();
				return;
			}
			//選択点が一つだけ=>点座標入力
			if (iNum == 1)
			{
				// A single candidate is moved directly as a vertex; forcing the index to 0 means
				// road-price-line data skips the whole-move choice.
				m_SelectIndex = 0;
				MovePoint();
				return;
			}
			//編集操作モードを点選択に設定
			m_ActionMode = EditActionMode.SelectEditPoint;
			if (m_SelectIndex < 0)
			{	//路中線
				// The message shows iNum, the number of points found in the range.
				strText = "指定した範囲に点が" + iNum.ToString() + "点あります。移動方法を選択してください。左ｸﾘｯｸ:全体移動"
					+ "/右ｸﾘｯｸ:点を選択";
			}
			else
			{
				strText = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";
				if (m_SelectIndex < iNum - 1)
				{
					strText += "次の図形";
				}
				else
				{
					strText += "ｷｬﾝｾﾙ";
				}
				//図形を明るく表示
				m_EditFigure.SetULayerColorLight();
				//表示位置文字列
				csp = CSelectPoint.GetEachPoint(m_SelectItems, m_SelectIndex);
				if (csp == null)
				{
					return;
				}
				MapCtrl1.ClearFillItemAll();
				MapCtrl1.FillItem(csp.AMObjects[1] as CAMObject);
				m_SelectItem = csp.AMParents[1] as CAMObject;
			}
			//再描画
			MapCtrl1.InvalidateCtrl();
			//メッセージ表示エリア文字列
			m_RsnCommon.SetMainText(strText);
		}

		//
		/// <summary>
		///	点全体を移動処理を行います。
		/// </summary>
		/// <param name="vtMap">座標</param>
		//
		public bool SearchMovePoint(IVertex vtMap)
		{
			CUPoly upoly;
			CSelectPoint sp = null;
			m_bAddCancel = false;
			// Snapping is tried only for road-price-line data; m_bAddCancel is reset either way.
			if (m_EditData.Type != DataKind.Rij)
			{
				return false;
			}
			m_SelectTraces.Clear();
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			CVertices vtSelect = null;

			//対象とする図形種別のレイヤを下位(0)まで検索。
			CAMObjects FigureList = SearchPolyMouse(m_EditLayer, vtMap, out vtSelect);
			// Polygons under the click in the edit layer become snap candidates; vtSelect, filled
			// by the search, is reused for the vertex and edge tests below.
			ArrayList SelectItems = GetResultItem(FigureList);
			if (SelectItems.Count < 1)
			{
				return false;
			}
			//路線価図形が違うものを除く
			ArrayList dels = new ArrayList();
			bool bDel = false;
			// Candidates whose child shares a link code with any figure in the selection being
			// moved are dropped, so the figure cannot snap to itself.
			for (int sii = 0; sii < SelectItems.Count; sii++)
			{
				CSelectAM sam1 = SelectItems[sii] as CSelectAM;
				if (sam1.Child != null)
				{
					bDel = false;
					for (int sii2 = 0; sii2 < m_SelectItems.Count; sii2++)
					{
						sp = m_SelectItems[sii2] as CSelectPoint;
						if (sp != null)
						{
							foreach (CAMObject am in sp.AMObjects)
							{
								if (sam1.Child.LinkCode == am.LinkCode)
								{
									dels.Add(sam1);
									bDel = true;
									break;
								}
							}
						}
						if (bDel)
						{
							break;
						}
					}
				}
			}
			foreach (CSelectAM sam2 in dels)
			{
				SelectItems.Remove(sam2);
			}
			if (SelectItems.Count < 1)
			{
				return false;
			}
			foreach (CSelectAM sam in SelectItems)
			{
				if (sam.Child != null)
				{
					upoly = sam.Child.ULayerObject as CUPoly;
					if (upoly != null)
					{
						//まずクリックした場所に頂点があるかチェック
						foreach (IVertex v in upoly.Vertices)
						{
							// Vertices matched by SearchMapPoly are recorded first; points on
							// edges are looked for only when no vertex matched.
							if (CMapSearch.SearchMapPoly(vtSelect, v, true, true, 1))
							{
								CSelectPoint.SetSelectPoint(m_SelectTraces,
									new CIVertex(v.X, v.Y), sam.Child, sam.Parent);
							}
						}
					}
				}
			}
			if (m_SelectTraces.Count < 1)
			{
				//次に頂点でなければ線上にあるかチェック
				foreach (CSelectAM sam in SelectItems)
				{
					GetCrossLinerPoint(sam, vtMap, vtSelect, m_SelectTraces);
				}
			}
			if (m_SelectTraces.Count < 1)
			{
				return false;
			}
			// The clicked point is kept as the fallback destination for when the user cycles past
			// the last snap point.
			m_KeepEditPoint.X = vtMap.X;
			m_KeepEditPoint.Y = vtMap.Y;
			m_SelectTraceIndex = 0;
			m_ActionMode = EditActionMode.SelectPoint;
			m_RsnCommon.SetMainText("頂点を選択して下さい。" +
				"左ｸﾘｯｸ：決定/右ｸﾘｯｸ：ｷｬﾝｾﾙ/Enter：入力完了");
			MapCtrl1.Invalidate();
			return true;
		}

		//
		/// <summary>
		///	全体図形処理頂点を選択する処理を行います。
		/// </summary>
		//
		private IVertex SelectPointMoveAll(bool bLeft)
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			CSelectPoint sp = null;
			IVertex vtMapMove = null;
			//選択点取得
			if (bLeft)
			{
				//操作モードを元に戻す
				m_ActionMode = m_BeforeActionMode;
				// A left click restores m_BeforeActionMode and returns the offered point, or null
				// when the index is past the list; a point flagged bOnline is first passed to
				// UpdatePoint.
				if (m_SelectTraceIndex < m_SelectTraces.Count)
				{
					sp = m_SelectTraces[m_SelectTraceIndex] as CSelectPoint;
					if (sp != null)
					{
						vtMapMove = sp.vtPoint;
						//頂点上に点があれば図形更新
						if (sp.bOnline)
						{
							UpdatePoint(sp);
						}
					}
				}
				m_RsnCommon.SetMainText(m_strText);
			}
			//次の選択点を求める
			else
			{
				// A right click moves to the next snap point. With two points, the first right
				// click shows point 1 and returns null; the second reaches 2, restores the mode
				// and returns the kept click point.
				m_SelectTraceIndex++;
				if (m_SelectTraceIndex >= m_SelectTraces.Count)
				{
					//元に戻す
					m_ActionMode = m_BeforeActionMode;
					vtMapMove = m_KeepEditPoint;
					m_RsnCommon.SetMainText(m_strText);
				}
				else
				{
					MapCtrl1.Invalidate();
				}
			}
			return vtMapMove;
		}
	}
}
