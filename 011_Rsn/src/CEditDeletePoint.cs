/*
 * Removes one vertex from a line or polygon, including a vertex of a polygon's hole, as a command
 * driven by mouse-up events through m_ActionMode. A left click in Search mode collects the
 * vertices under the mouse rectangle. When there are several candidates, right clicks step through
 * them in SelectEditPoint mode, and a left click confirms one in Certify mode, where the paint
 * handler marks it. A further left click deletes the vertex, and EditStart returns to Search. The
 * candidate list m_SelectItems and the cursor m_SelectIndex, filled by the search, are read by the
 * selection, confirmation, drawing and deletion steps.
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
//路線価等情報公開システムVer4 点削除編集クラス
//
//概要：
//	ポリゴン等の点を削除する編集を行います。
//
//作成日：2003/10/15
//****************************************************************************
//
namespace Rsn
{
	//
	/// <summary>
	/// 点削除編集クラス
	/// </summary>
	//
	public class CEditDeletePoint : CEditCommon
	{
		// 該当点レイヤ
		private CVertices m_SelectPoints;
		// 該当点インデックス
		private int m_SelectPointIndex;
		// 枠線色
		private Color m_BorderColor;
		//
		/// <summary>
		/// 点削除編集クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="mode">編集モード</param>
		//
		public CEditDeletePoint(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData) : base(mode, EditFigure, EditData)
		{
			m_SelectPoints = new CVertices();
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
			// A left click advances the command: it searches in Search mode, confirms the
			// highlighted candidate in SelectEditPoint mode and deletes the confirmed vertex in
			// Certify mode; other modes ignore the click, and 0 is returned in every case.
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
			// A right click ends the command from Search and drops a confirmed vertex for a fresh
			// search from Certify. From SelectEditPoint it moves on to the next candidate, and
			// past the last one that also restarts the search.
			switch (m_ActionMode)
			{
				case EditActionMode.Search:	//図形検索
					EditEnd();
					break;
				case EditActionMode.Certify:	//図形確認
					EditStart();
					break;
				case EditActionMode.SelectEditPoint:	//点のある図形選択
					//一つ前から再開
					SelectFigurePoint();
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
			base.MapCtrl1_Paint(sender, e);
			//各モードの処理
			if (m_ActionMode == EditActionMode.Certify)	//図形確認
			{
				// The vertex marker is drawn only once a vertex has been confirmed, on top of what
				// the base handler painted.
				DrawSelectPoint(e.Graphics);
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
			//選択点　クリア
			m_SelectPointIndex = 0;
			// Resetting the point index and list here means no point state carries over from the
			// previous pass, whether the deletion succeeded or was refused.
			m_SelectPoints.Clear();
			//マウス形状を設定
			SetMouseRect(true);
			//コマンド毎の共通処理
			base.EditStart();
			// Road and road-price-line data have every vertex of the edit layer drawn; other data
			// types skip this.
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
			// Land-price data also restores the default colour of the second edit layer for Kouji
			// figures, so both layers stand out against the lightened rest.
			if (m_EditData.Type == DataKind.Tika)
			{
				m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, DataKind.Kouji, m_EditLayer2, true);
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
			CVertices SearchPoints = null;

			//対象とする図形種別のレイヤを下位(0)まで検索。
			MapClientIdList = new CMapIntList();
			// Only the control's default map client is searched.
			MapClientIdList.Add(MapCtrl1.DefaultMapClientID);
			FigureList = SearchFigure(MapClientIdList, false);
			//クリックした範囲の図形リスト取得
			SearchPoints = GetMouseMapRect();
			//編集対象とする図形を特定
			ArrayList SelectItems = null;
			// Candidates are the vertices of the found figures that fall inside the clicked
			// rectangle; an empty list leaves the command in Search mode after the message.
			SelectItems = GetResultItemPoint(FigureList, SearchPoints);
			//図形が見つからない場合
			if (SelectItems.Count < 1)
			{
				MessageBox.Show("点が見つかりません。",
								"路線価等情報公開システムVer4.00",
								MessageBoxButtons.OK,
								MessageBoxIcon.Asterisk);
				return;
			}
			//図形の選択
			m_SelectItems = SelectItems;
			// Starting at -1 lets the increment in SelectFigurePoint land on candidate 0.
			m_SelectIndex = -1;
			SelectFigurePoint();
		}

		//
		/// <summary>
		///	図形の点を選択する処理を行います。
		/// </summary>
		//
		private void SelectFigurePoint()
		{
			// Each call advances m_SelectIndex by one. With three candidates, indexes 0 and 1
			// offer the next figure on a right click and index 2 offers cancel; one more right
			// click gives 3, which is not below the count, so EditStart restarts the search. A
			// single candidate skips this mode and is confirmed at once.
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
			if (m_SelectIndex >= iNum)
			{
				//編集処理スタートに戻る。
				EditStart();
				return;
			}
			//選択点が一つだけ=>点座標入力
			if (iNum == 1)
			{
				CertifyFigure();
				return;
			}
			//編集操作モードを点選択に設定
			m_ActionMode = EditActionMode.SelectEditPoint;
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
			// When there is no candidate at this index, the method returns before the fill, redraw
			// and message, and the mode stays SelectEditPoint.
			if (csp == null)
			{
				return;
			}
			MapCtrl1.ClearFillItemAll();
			// Only the current candidate is filled: entry 1 of its object list is the filled
			// figure, and entry 1 of its parent list becomes m_SelectItem.
			MapCtrl1.FillItem(csp.AMObjects[1] as CAMObject);
			m_SelectItem = csp.AMParents[1] as CAMObject;
			//再描画
			MapCtrl1.InvalidateCtrl();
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
			CSelectPoint csp = null;
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;

			//編集操作モードを図形確認に設定
			m_ActionMode = EditActionMode.Certify;
			// Certify mode is set before the lookup, so an empty candidate still leaves the
			// command waiting for a left click in Certify mode.
			csp = CSelectPoint.GetEachPoint(m_SelectItems, m_SelectIndex);
			if (csp == null || csp.AMObjects.Count < 1)
			{
				return;
			}
			// The parent goes to m_SelectItem and the figure that owns the vertex goes to
			// m_SelectItemSub, which DeletePoint later checks and updates.
			m_SelectItem = csp.AMParents[1] as CAMObject;
			m_SelectItemSub = csp.AMObjects[1] as CAMObject;
			// A figure with no removable vertex shows a message, and the command restarts from
			// Search.
			if (!CheckDeletePoint(m_SelectItemSub))	//削除可能か確認する
			{
				EditStart();
				return;
			}
			//メッセージ表示エリア文字列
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
			FigureType iType = m_EditData.GetFigureType();

			//マウス形状を設定
			SetMouseRect(false);
			// The change flag is set before the deletion runs, so it is true even when the
			// deletion is refused; EditStart then restarts whatever the outcome.
			CRsnCommon.UpdateFigure = true;
			DeletePoint();
			EditStart();
		}
		
		//
		/// <summary>
		/// 点削除を行います。
		/// </summary>
		//
		private void DeletePoint()
		{
			CSelectPoint csp = CSelectPoint.GetEachPoint(m_SelectItems, m_SelectIndex);
			if (csp == null || csp.AMObjects.Count < 1)
			{
				return;
			}
			CVertices points = GetPoints(m_EditOpMode, csp.AMObjects[1] as CAMObject, false);
			// Finds the clicked vertex in the outer ring; -1 means it is not there.
			int iIndex = points.IndexOf(csp.vtPoint);
			int iIndex2;

			// poly stays null for lines, so hole handling and the hole-layout check apply only to
			// polygons.
			ActiveMap.Map.MapObject.CUPoly poly = null;
			if (m_SelectItemSub.ULayerObject.Type == UFigureType.Poly)
				poly = m_SelectItemSub.ULayerObject as ActiveMap.Map.MapObject.CUPoly;

			// An outer index below 1 sends the search to the hole rings, and the first hole whose
			// index for the vertex is above 0 loses that vertex. When no hole matches, nothing is
			// removed, but the figure is still updated below.
			if (iIndex < 1)
			{
				if (poly != null)
				if (poly.InVerticesList != null)
				{
					foreach(CVertices v2 in poly.InVerticesList)
					{
						iIndex2 = v2.IndexOf(csp.vtPoint);
						if (iIndex2 > 0)
						{
							//内側の多角形で削除可能か確認する
							CAMObject inner = new CAMObject();
							// A temporary polygon wrapping only the hole ring lets
							// CheckDeletePoint apply its vertex-count rule to that hole; its
							// InVerticesList stays null, so the count check is not skipped.
							inner.Type = FigureType.Polygon;
							CUPoly innerPoly = new CUPoly();
							innerPoly.Vertices = v2;
							inner.ULayerObject = innerPoly;
							if (!CheckDeletePoint(inner))
							{
								return;
							}
							v2.Delete(iIndex2);
							break;
						}
					}
				}
			}
			else
			{
				// The outer point is removed first and the hole layout checked afterwards. If that
				// check fails, the point is put back and the method returns with a message, before
				// the figure is redrawn or saved with UpdateItem.
				IVertex vtDeleted = points[iIndex];
				points.Delete(iIndex);
				if (poly != null)
					if (poly.InVerticesList != null)
					{
						if (!CULayPoly.CheckHollowPoly(poly.Vertices, poly.InVerticesList))
						{
							points.Insert(vtDeleted, iIndex);
							MessageBox.Show("指定した点を削除すると中抜き部分が多角形の外に出ます。",
								"路線価等情報公開システムVer4.00",
								MessageBoxButtons.OK,
								MessageBoxIcon.Asterisk);
							return;
						}
					}
			}
			// Both the outer-ring path and the hole path reach this update; the refused cases have
			// already returned.
			m_RsnCommon.SetMainText("図形を更新中...");
			m_RsnCommon.MapCtrl1.UpdateItem(m_SelectItemSub, true);
		}

		//
		/// <summary>
		/// 点描画を行います。
		/// </summary>
		/// <param name="g">クライアント グラフィック</param>
		//
		private void DrawSelectPoint(Graphics g)
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			IVertex vtPoint = null;
			int iBufMark = 6;
			Rectangle rcRect = new Rectangle(0, 0, 0, 0);

			// The using blocks dispose of the pen and brush even on the early return when there is
			// no candidate. The pen starts with ColorLight, and its colour is then replaced by
			// m_BorderColor for the outline.
			Pen MarkPen;	using(MarkPen = new Pen(m_RsnCommon.ColorLight))
			{
				// 該当点
				CSelectPoint csp = CSelectPoint.GetEachPoint(m_SelectItems, m_SelectIndex);
				if (csp == null || csp.AMObjects.Count < 1)
				{
					return;
				}

				//描画サイズ設定
				iBufMark += 2;
				rcRect.Width = iBufMark;
				rcRect.Height = iBufMark;

				//枠線色
				MarkPen.Color = m_BorderColor;

				using(SolidBrush SampBrush = new SolidBrush(MARK_COLOR))
				{
					vtPoint = MapCtrl1.MapXYToPixel(csp.vtPoint);
					//編集マーク描画
					rcRect.X = vtPoint.X - iBufMark / 2;
					rcRect.Y = vtPoint.Y - iBufMark / 2;

					g.FillRectangle(SampBrush,rcRect);
					g.DrawRectangle(MarkPen,rcRect);
				}
			}
		}
		
		//
		/// <summary>
		/// 図形の削除ができるかどうかを判定する。
		/// </summary>
		/// <param name="am">判定対象の図形</param>
		/// <returns>削除可能ならtrue</returns>
		//
		private bool CheckDeletePoint(CAMObject am)
		{
			// A null figure counts as deletable. Lines need at least 3 vertices, so a 2-vertex
			// line keeps its endpoints. Polygons without holes need at least 4, so 3 are refused
			// and 4 pass; polygons with holes and all other figure types pass.
			if (am == null)
				return true;
			string message = null;
			switch (am.Type)
			{
				case FigureType.Line:
					CULine line = am.ULayerObject as CULine;
					if (line != null && line.Vertices.Count < 3)
					{
						message = "指定した線に始点と終点以外の点が存在しません。";
					}
					break;
				case FigureType.Polygon:
					CUPoly poly = am.ULayerObject as CUPoly;
					if (poly != null && poly.InVerticesList == null && poly.Vertices.Count < 4)
					{
						message = "指定した多角形に削除可能な点が存在しません。";
					}
					break;
			}
			if (message != null)
			{
				MessageBox.Show(message,
					"路線価等情報公開システムVer4.00",
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);
				return false;
			}

			return true;
		}

	}
}
