/*
 * Runs a mouse-driven command that deletes one vertex from a figure on the map. Three action modes
 * in m_ActionMode drive it: Search finds vertices under the mouse rectangle, SelectEditPoint steps
 * through the candidates, and Certify waits for a last left click before deleting. The candidate
 * list (m_SelectItems), the current index (m_SelectIndex) and the chosen objects (m_SelectItem,
 * m_SelectItemSub) are shared between the click handlers and the paint handler. Before a vertex is
 * removed, minimum vertex counts and hollow-polygon containment are checked. The edited object is
 * then pushed to the map, and EditStart resets everything back to Search.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	///  図形修正処理：点削除
	/// </summary>
	public class CEditDeletePoint : CEditCommon
	{
		/// <summary>
		/// ﾏｯﾌﾟ上の点情報
		/// </summary>
		CVertices m_SelectPoints;

		/// <summary>
		/// 対象となる点情報のIndex
		/// </summary>
		int m_SelectPointIndex;

		/// <summary>
		/// 設定色(Border)
		/// </summary>
		Color m_BorderColor;

		//コンストラクタ
		public CEditDeletePoint( EditOpMode mode, CEditFigure EditFigure, CCommonData EditData )
			: base( mode, EditFigure, EditData )
		{
			// Created once here, so EditStart can clear it on each restart without a null check.
			m_SelectPoints = new CVertices();
		}	//end CEditDeletePoint

		//マウス左ボタンクリック後の個別処理
		public override int MouseUpProcL( IVertex vtMap )
		{
			// アクションモードにより分岐
			switch( m_ActionMode )
			{
				// Left click moves the command forward: Search gathers candidates, SelectEditPoint
				// accepts the highlighted one, and Certify deletes the point.
				case EditActionMode.Search:						// 図形検索処理
					SearchFigure();
					break;

				case EditActionMode.SelectEditPoint:			// 図形選択処理
					CertifyFigure();
					break;

				case EditActionMode.Certify:					// 確定処理
					EditFigure();
					break;
			}

			return 0;
		}	//end MouseUpProcL

		//マウス右ボタンクリック後の個別処理
		public override int MouseUpProcR()
		{
			// アクションモードにより分岐
			switch( m_ActionMode )
			{
				// Right click backs out: from Search it leaves edit mode, from Certify it restarts
				// the search, and from SelectEditPoint it moves to the next candidate (after the
				// last one, it restarts).
				case EditActionMode.Search:						// 図形検索処理
					EditEnd();
					break;
				case EditActionMode.Certify:					// 確定処理：編集開始に戻る
					EditStart();
					break;
				case EditActionMode.SelectEditPoint:			// 次の図形を選択
					SelectFigurePoint();
					break;
			}

			return 0;
		}	//end MouseUpProcR

		//再描画処理
		public override void MapCtrl1_Paint(object sender,System.Windows.Forms.PaintEventArgs e)
		{
			// The base drawing comes first, so the selection marker is painted on top of it; the
			// marker is drawn only in Certify mode.
			base.MapCtrl1_Paint(sender,e);

			// アクションモードにより分岐
			switch( m_ActionMode )
			{
				case EditActionMode.Certify:		// 対象図形が確定したら強調描画する（点強調）
					DrawSelectPoint( e.Graphics );
					break;
			}
		}	//end MapCtrl1_Paint

		// 編集開始処理
		public override void EditStart()
		{
			//マップコントロール取得
			MapCtrl	pMapCtrl = m_RsnCommon.MapCtrl1;

			//ｱｸｼｮﾝﾓｰﾄﾞ確定
			m_ActionMode = EditActionMode.Search;
			//対象となる点情報の情報位置を初期化
			m_SelectPointIndex = 0;
			//ﾏｯﾌﾟ上の点情報のクリア
			 m_SelectPoints.Clear();
			// 図形選択用矩形領域の初期化
			SetMouseRect( true );

			// 編集開始処理
			base.EditStart();

			//点も検索対象にする
			switch( m_EditData.Type )
			{
				// For Rsn and Rij data, vertices are drawn as green circles so they are visible as
				// point targets.
				case DataKind.Rsn:
				case DataKind.Rij:
					SetDrawPoint( m_EditLayer, DrawPointMode.CIRLE_GREEN );
					break;
			}

			// 表示色設定（明）
			SetColorLight();

			// 編集対象データの表示色設定（明と暗の反転）
			m_EditFigure.SetULayerColorDefault( m_RsnCommon.EditMapClientKey, 
												m_EditData.Type, 
												m_EditLayer, true );

			// 地下情報の場合のみ下地も
			if ( m_EditData.Type == DataKind.Tika )
			{
				// Only Tika data also gets the Kouji base layer on m_EditLayer2 recoloured.
				m_EditFigure.SetULayerColorDefault( m_RsnCommon.EditMapClientKey, 
													DataKind.Kouji, 
													m_EditLayer2, true );
			}

			// 再描画
			pMapCtrl.InvalidateCtrl();
		}	//end EditStart

		//図形の検索
		private void SearchFigure()
		{
			//マップコントロールを取得
			MapCtrl			pMapCtrl = m_RsnCommon.MapCtrl1;
			CAMObjects		pAMObjs = null;
			CMapIntList		pMapIDs = null;
			CVertices		vtsMap = null;
			ArrayList		pResult = null;

			//修正対象となるﾏｯﾌﾟｸﾗｲｱﾝﾄID
			pMapIDs = new CMapIntList();
			// Only the control's default map client is searched for figures.
			pMapIDs.Add( pMapCtrl.DefaultMapClientID );

			//修正対象となる図形検索
			pAMObjs = SearchFigure( pMapIDs, false );

			//選択図形の矩形
			vtsMap = GetMouseMapRect();

			//選択した地図座標矩形上にある図形の点情報を取得
			pResult = GetResultItemPoint( pAMObjs, vtsMap );

			//検索図形の件数がゼロの場合、該当個所の図形を検索できない旨、メッセージを出力
			if ( pResult.Count < 1 )
			{
				// The mode stays Search, so the next left click simply retries.
				MessageBox.Show( "点が見つかりません。",
								 "シミュレーションプログラム",
								 MessageBoxButtons.OK,
								 MessageBoxIcon.Asterisk );
				return;
			}

			//検索した図形情報をクラスフィールドに保持
			m_SelectItems = pResult;
			//対象となるアイテム識別子を初期化
			m_SelectIndex = -1;

			//図形一件ごとの個別処理を実行
			SelectFigurePoint();
		}	//end SearchFigure

		//図形選択
		private void SelectFigurePoint()
		{
			//図形情報のアイテムが確定していない場合、終了
			if ( m_SelectItems == null )
				return;

			//マップコントロール取得
			MapCtrl			pMapCtrl = m_RsnCommon.MapCtrl1;

			string			strMessage = null;

			//図形識別子を増加する
			m_SelectIndex++;
			//対象図形の件数をセットし、対象図形がゼロの場合は編集開始処理を実行
			int num_count = CSelectPoint.GetTotalCount( m_SelectItems );
			// SearchFigure sets the index to -1, so the first call lands on 0. For example, with 3
			// candidates, a right click that pushes the index to 3 restarts editing.
			if ( m_SelectIndex >= num_count )
			{
				EditStart();
				return;
			}

			//対象図形が一件の場合、図形確定処理を実行する
			if ( num_count == 1 )
			{
				// A single candidate skips the choose step and goes straight to confirmation.
				CertifyFigure(); 
				return;
			}

			//アクションモードを切り替える
			m_ActionMode = EditActionMode.SelectEditPoint;

			//案内メッセージを作成
			strMessage = "図形を選択してください。"
						 + "左ｸﾘｯｸ：決定／"
						 + "右ｸﾘｯｸ：";
			// With 3 candidates, indexes 0 and 1 label the right click "次の図形" and index 2 labels
			// it "ｷｬﾝｾﾙ".
			if ( m_SelectIndex < ( num_count - 1 ) )
				strMessage = strMessage + "次の図形";
			else
				strMessage = strMessage + "ｷｬﾝｾﾙ";

			//表示色を更新
			m_EditFigure.SetULayerColorLight();

			//対象図形の強調表示
			CSelectPoint pSelectItem = CSelectPoint.GetEachPoint( m_SelectItems, 
																  m_SelectIndex );
			if ( pSelectItem == null ) return;

			//マップコントロールのFillItem追加
			pMapCtrl.ClearFillItemAll();
			// Earlier fill items are cleared first, so only the current candidate is highlighted.
			pMapCtrl.FillItem( pSelectItem.AMObjects[1] );

			//後続処理用のデータを確定
			m_SelectItem = pSelectItem.AMParents[1];

			pMapCtrl.InvalidateCtrl();
			m_RsnCommon.SetMainText( strMessage );
		}	//end SelectFigurePoint

		//選択図形の確定
		private void CertifyFigure()
		{
			//検索図形を取り出す
			CSelectPoint pSelectItem = null;
			//アクションモードを確定状態に更新
			m_ActionMode = EditActionMode.Certify;
			// The mode is set to Certify before the lookup, so it stays Certify even when this
			// returns early.
			pSelectItem = CSelectPoint.GetEachPoint( m_SelectItems, 
													 m_SelectIndex );
			if ( pSelectItem == null || pSelectItem.AMObjects.Count < 1 )
			{
				return;
			}

			//図形情報を確定
			m_SelectItem	 = pSelectItem.AMParents[1];
			// This sub-object is the one DeletePoint edits and later passes to UpdateItem.
			m_SelectItemSub	 = pSelectItem.AMObjects[1];

			// 図形が削除可能かどうか調べる
			// 出来ない場合はそのままエディットスタートを呼ぶ
			if ( CheckDeletePoint( m_SelectItemSub ) == false )
			{
				// CheckDeletePoint has already shown the reason, so editing just restarts.
				EditStart();
				return;
			}

			//案内メッセージを編集
			m_RsnCommon.SetMainText( GetMsgText() );

			//再描画処理
			m_RsnCommon.MapCtrl1.InvalidateCtrl();
		}	//end CertifyFigure

		//図形に対して点削除処理を実行
		private void EditFigure()
		{
			//マップコントロールを取得
			MapCtrl pMapCtrl = m_RsnCommon.MapCtrl1;

			//対象図形の図形情報を取得
			FigureType eFigType = m_EditData.GetFigureType();
			//編集時の図形矩形を確定サイズに修正する
			SetMouseRect( false );
			//図形を更新状態にセット
			CRsnCommon.UpdateFigure = true;

			//図形修正処理
			DeletePoint();

			//初期化
			EditStart();
			return;
		}	//end EditFigure

		/// <summary>
		/// Looks up the clicked vertex in the outer coordinates. An index of zero or less sends the
		/// search into the polygon's inner rings instead. The map item is updated only when the
		/// deletion passes its checks.
		/// </summary>
		private void DeletePoint()
		{
			// 対象図形を取得
			CSelectPoint pSelectItem = null;
			pSelectItem = CSelectPoint.GetEachPoint( m_SelectItems,
				m_SelectIndex );
			if ( pSelectItem == null || pSelectItem.AMObjects.Count < 1 )
				return;

			// 座標群を取得
			CVertices vts = GetPoints( m_EditOpMode, pSelectItem.AMObjects[1], false);

			//削除する座標のインデックス
			int			num_index = vts.IndexOf( pSelectItem.vtPoint );

			CUPoly upoly;

			// Only Poly objects get upoly, so lines never take the inner-ring path.
			if( m_SelectItemSub.ULayerObject.Type == UFigureType.Poly )
				upoly = m_SelectItemSub.ULayerObject as CUPoly;
			else
				upoly = null;

			// 外周の場合
			if( num_index <= 0 )
			{
				// ポリゴン型で中座標座標群がnullではない場合のみ行う
				if( upoly != null && upoly.InVerticesList != null )
				{
					foreach(CVertices tmp in upoly.InVerticesList)
					{
						// An inner ring matches only at an index above zero, and the loop stops at
						// the first match.
						num_index = tmp.IndexOf( pSelectItem.vtPoint );
						// 見つかったら
						if( num_index > 0 )
						{
							// 座標を検査する為にアイテム群を作り直す
							CAMObject asub_item = new CAMObject();
							// A temporary polygon that wraps only this ring lets CheckDeletePoint
							// apply its polygon vertex-count rule to the ring.
							asub_item.Type = FigureType.Poly;

							CUPoly sub_upoly = new CUPoly();
							sub_upoly.Vertices = tmp;
							asub_item.ULayerObject = sub_upoly;

							// 削除できるかどうか
							if( CheckDeletePoint( asub_item ) == false )
							{
								return;
							}

							// The ring is edited in place through the list it came from.
							tmp.Delete( num_index );
							break;
						}
					}
				}
			}
			else
			{
				// The vertex is removed before the hollow-polygon check; a failed check puts it
				// back and returns with a message, without calling UpdateItem.
				IVertex vtDeleted = vts[num_index];
				vts.Delete( num_index );
				if( upoly != null && upoly.InVerticesList != null )
				{
					// 外周、中座標共に存在しているかどうか
					if( CULayPoly.CheckHollowPoly( upoly.Vertices,
						upoly.InVerticesList ) == false )
					{
						// Putting the vertex back at its old index restores the original order.
						vts.Insert( vtDeleted, num_index );
						MessageBox.Show( "指定した点を削除すると中抜き部分が多角形の外に出ます。",
										 "シミュレーションプログラム",
										 MessageBoxButtons.OK,
										 MessageBoxIcon.Asterisk );
						return;
					}
				}
			}

			// This is also reached when no inner ring matched, so UpdateItem still runs in that
			// case.
			m_RsnCommon.SetMainText( "図形を更新中...");
			m_RsnCommon.MapCtrl1.UpdateItem( m_SelectItemSub, true );

			return;
		}

		//ﾏｯﾌﾟに対して、選択直後となる点をﾏｰｷﾝｸﾞする
		private void DrawSelectPoint( Graphics g )
		{
			//マップコントロールを取得
			MapCtrl			pMapCtrl = m_RsnCommon.MapCtrl1;
			IVertex			vtPix = null;
			int				nSize = 6;
			System.Drawing.Rectangle recPoint = new System.Drawing.Rectangle( 0,
																			  0,
																			  0,
																			  0 );

			//拡張性のための処理・強調色にする
			Pen				pPen = new Pen( this.m_RsnCommon.ColorLight );

			//選択対象図形を取得
			CSelectPoint pSelectPoint = CSelectPoint.GetEachPoint( m_SelectItems, m_SelectIndex );
			if ( pSelectPoint == null || pSelectPoint.AMObjects.Count < 1 ) return;

			try
			{
				// Starting from 6, the marker becomes an 8×8 square. Its corner sits 4 pixels up
				// and left of the vertex's pixel, so the square is centred on the vertex.
				nSize += 2;
				recPoint.Width = nSize;
				recPoint.Height = nSize;
				// The border is drawn with m_BorderColor, and the fill uses MARK_COLOR.
				pPen.Color = m_BorderColor;

				using ( SolidBrush brush = new SolidBrush( MARK_COLOR ) )
				{
					vtPix = pMapCtrl.MapXYToPixel( pSelectPoint.vtPoint );
					recPoint.X = vtPix.X - ( nSize / 2 );
					recPoint.Y = vtPix.Y - ( nSize / 2 );

					//前景色・背景色で点を表示
					g.FillRectangle( brush, recPoint );
					g.DrawRectangle( pPen, recPoint );
				}
			}
			finally
			{
				// The pen is disposed here, and the brush by its using block.
				pPen.Dispose();
			}
		}	//end DrawSelectPoint

		// 指定したデータの所定の点が削除可能かどうか調べる
		private bool CheckDeletePoint( CAMObject am )
		{
			// A null object counts as deletable.
			if ( am == null ) return true;

			string errMessage = null;

			switch ( am.Type )
			{
				case FigureType.Line:
					var line = am.ULayerObject as CULine;
					// A line needs at least 3 vertices, so that removing one still leaves its
					// start and end points.
					if ( line != null && line.Vertices.Count < 3 )
						errMessage = "指定した線に始点と終点以外の点が存在しません。";
					break;
				case FigureType.Poly:
					var poly = am.ULayerObject as CUPoly;
					// A polygon without inner rings needs at least 4 vertices, so at least 3
					// remain after a deletion. Polygons with inner rings skip this count.
					if ( poly != null && poly.InVerticesList == null &&
						poly.Vertices.Count < 4 )
						errMessage =
							"指定した多角形に削除可能な点が存在しません。";
					break;
			}
			// The message is shown here, so callers only need to stop or restart.
			if ( errMessage != null )
			{
				System.Windows.Forms.MessageBox.Show( errMessage,
					"シミュレーションプログラム",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Asterisk );
				return false;
			}
			return true;
		}
	}	//end CEditDeletePoint
}
