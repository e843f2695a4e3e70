/*
 * Adds one vertex to a line or polygon on the map, driven by mouse clicks and the mode held in
 * m_ActionMode. In Search mode a left click stores the map point and lists the figures found
 * there. SelectFigure steps through that list: a right click moves to the next figure, and
 * stepping past the last one restarts the edit. CertifyFigure runs NearestSide against the stored
 * click to get the point on the nearest side and where to insert it. In Certify mode a left click
 * inserts that point and updates the figure, while a right click discards it; both paths return to
 * EditStart.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	///  図形修正処理：点追加
	///  指示した位置に最も近い辺（線・多角形の外周）に点を挿入する。
	/// </summary>
	public class CEditAddPoint : CEditCommon
	{
		/// <summary>
		/// 追加する点（辺上に落とした位置）
		/// </summary>
		CIVertex m_AddPoint = null;

		/// <summary>
		/// 追加する位置（この番号の点の前に挿入する。1 始まり）
		/// </summary>
		int m_AddIndex = 0;

		/// <summary>
		/// 指示した位置（地図座標）
		/// </summary>
		IVertex m_vtMouse = null;

		//コンストラクタ
		public CEditAddPoint( EditOpMode mode, CEditFigure EditFigure, CCommonData EditData )
			: base( mode, EditFigure, EditData )
		{
		}	//end CEditAddPoint

		//マウス左ボタンクリック後の個別処理
		public override int MouseUpProcL( IVertex vtMap )
		{
			switch( m_ActionMode )
			{
				case EditActionMode.Search:						// 図形検索処理
					// This stored point, not any later click, decides where the new vertex goes;
					// CertifyFigure uses it, and the left click in Certify mode ignores its own
					// vtMap.
					m_vtMouse = vtMap;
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
			switch( m_ActionMode )
			{
				case EditActionMode.Search:						// 編集終了
					EditEnd();
					break;
				// Discards the computed point; the figure has not been changed at this stage.
				case EditActionMode.Certify:					// 編集開始に戻る
					EditStart();
					break;
				case EditActionMode.SelectEditPoint:			// 次の図形を選択
					SelectFigure();
					break;
			}
			return 0;
		}	//end MouseUpProcR

		//再描画処理
		public override void MapCtrl1_Paint( object sender, System.Windows.Forms.PaintEventArgs e )
		{
			base.MapCtrl1_Paint( sender, e );

			// The marker is drawn only while a computed point is waiting for the confirming click.
			if ( m_ActionMode == EditActionMode.Certify && m_AddPoint != null )
			{
				DrawAddPoint( e.Graphics );
			}
		}	//end MapCtrl1_Paint

		// 編集開始処理
		public override void EditStart()
		{
			// Pending state is cleared before base.EditStart runs, so a restart from any mode
			// leaves no point to insert.
			m_ActionMode = EditActionMode.Search;
			m_AddPoint = null;
			m_AddIndex = 0;
			SetMouseRect( true );

			base.EditStart();

			switch( m_EditData.Type )
			{
				case DataKind.Rsn:
				case DataKind.Rij:
					SetDrawPoint( m_EditLayer, DrawPointMode.CIRLE_GREEN );
					break;
			}
			SetColorLight();
			m_EditFigure.SetULayerColorDefault( m_RsnCommon.EditMapClientKey, m_EditData.Type, m_EditLayer, true );

			m_RsnCommon.MapCtrl1.InvalidateCtrl();
		}	//end EditStart

		//図形の検索
		private void SearchFigure()
		{
			MapCtrl pMapCtrl = m_RsnCommon.MapCtrl1;
			CMapIntList pMapIDs = new CMapIntList();
			pMapIDs.Add( pMapCtrl.DefaultMapClientID );

			ArrayList pResult = GetResultItem( SearchFigure( pMapIDs, false ) );
			if ( pResult.Count < 1 )
			{
				MessageBox.Show( "図形が見つかりません。",
								 "シミュレーションプログラム",
								 MessageBoxButtons.OK,
								 MessageBoxIcon.Asterisk );
				// With no hits the mode stays Search, so the next left click searches again.
				return;
			}

			m_SelectItems = pResult;
			// Set to -1 so that the increment in SelectFigure lands on the first result, index 0.
			m_SelectIndex = -1;
			SelectFigure();
		}	//end SearchFigure

		//図形選択（右クリックで次の図形）
		private void SelectFigure()
		{
			if ( m_SelectItems == null ) return;

			MapCtrl pMapCtrl = m_RsnCommon.MapCtrl1;
			// When the index passes the last item, the user has cycled through every figure, so
			// the edit starts over.
			m_SelectIndex++;
			if ( m_SelectIndex >= m_SelectItems.Count )
			{
				EditStart();
				return;
			}
			// A single hit skips the choosing step and goes straight to the nearest-side
			// calculation.
			if ( m_SelectItems.Count == 1 )
			{
				CertifyFigure();
				return;
			}

			m_ActionMode = EditActionMode.SelectEditPoint;
			CSelectAM select = m_SelectItems[m_SelectIndex] as CSelectAM;
			pMapCtrl.ClearFillItemAll();
			pMapCtrl.FillItem( select.Child );
			m_SelectItem = select.Parent;

			string strMessage = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ："
				+ ( ( m_SelectIndex < m_SelectItems.Count - 1 ) ? "次の図形" : "ｷｬﾝｾﾙ" );
			pMapCtrl.InvalidateCtrl();
			m_RsnCommon.SetMainText( strMessage );
		}	//end SelectFigure

		//選択図形の確定：指示位置に最も近い辺を求める
		private void CertifyFigure()
		{
			CSelectAM select = m_SelectItems[m_SelectIndex] as CSelectAM;
			m_SelectItem = select.Parent;
			m_SelectItemSub = select.Child;

			CVertices vts = GetPoints( m_EditOpMode, m_SelectItemSub, false );
			// Only polygons get the closing side that runs from the last point back to the first.
			bool bClose = ( m_SelectItemSub.Type == FigureType.Poly );
			if ( !NearestSide( vts, bClose, m_vtMouse, out m_AddIndex, out m_AddPoint ) )
			{
				EditStart();
				return;
			}

			m_ActionMode = EditActionMode.Certify;
			m_RsnCommon.MapCtrl1.ClearFillItemAll();
			m_RsnCommon.SetMainText( GetMsgText() );
			m_RsnCommon.MapCtrl1.InvalidateCtrl();
		}	//end CertifyFigure

		//図形に対して点追加処理を実行
		private void EditFigure()
		{
			SetMouseRect( false );
			CRsnCommon.UpdateFigure = true;

			// Called with the same arguments as in CertifyFigure, so m_AddIndex refers to
			// positions in this vertex list.
			CVertices vts = GetPoints( m_EditOpMode, m_SelectItemSub, false );
			vts.Insert( m_AddPoint, m_AddIndex );

			m_RsnCommon.SetMainText( "図形を更新中..." );
			m_RsnCommon.MapCtrl1.UpdateItem( m_SelectItemSub, true );

			EditStart();
		}	//end EditFigure

		/// <summary>
		/// 点 vt に最も近い辺を探し、辺上に落とした点と挿入位置（辺の終点の番号）を返す。
		/// 多角形は最後の点から最初の点への辺も含める。
		/// </summary>
		public static bool NearestSide( CVertices vts, bool bClose, IVertex vt, out int nIndex, out CIVertex vtAdd )
		{
			nIndex = 0;
			vtAdd = null;
			// Fewer than two points means there is no side, so false is returned and CertifyFigure
			// restarts the edit.
			if ( vts == null || vt == null || vts.Count < 2 ) return false;

			double dMin = double.MaxValue;
			// Vertices are numbered from 1: an open line of 3 points has 2 sides, and a polygon of
			// 3 points has 3.
			int nSide = bClose ? vts.Count : vts.Count - 1;
			for ( int i = 1; i <= nSide; i++ )
			{
				IVertex a = vts[i];
				// (i % Count) + 1 equals i + 1 except on the polygon's closing side, where it
				// wraps back to vertex 1.
				IVertex b = vts[( i % vts.Count ) + 1];
				double dx = b.X - a.X;
				double dy = b.Y - a.Y;
				double len = dx * dx + dy * dy;
				// t is how far along a→b the point vt projects, as a fraction of the side; a
				// zero-length side projects onto a. Example: a=(0,0), b=(10,0), vt=(4,3) gives
				// t=0.4, foot (4,0), squared distance 9.
				double t = ( len == 0 ) ? 0 : ( ( vt.X - a.X ) * dx + ( vt.Y - a.Y ) * dy ) / len;
				// Clamping keeps the foot on the segment: with vt=(15,2), t=1.5 is clamped to 1
				// and the foot becomes (10,0).
				t = Math.Max( 0, Math.Min( 1, t ) );
				double px = a.X + t * dx;
				double py = a.Y + t * dy;
				double d = ( vt.X - px ) * ( vt.X - px ) + ( vt.Y - py ) * ( vt.Y - py );
				// Squared distances are compared, and the strict < keeps the earlier side on a
				// tie.
				if ( d < dMin )
				{
					dMin = d;
					// The insert position is the number of the side's end vertex; on the closing
					// polygon side it is Count + 1.
					nIndex = i + 1;
					// The result is rounded to whole units because CIVertex takes ints; Math.Round
					// rounds halves to even by default.
					vtAdd = new CIVertex( (int)Math.Round( px ), (int)Math.Round( py ) );
				}
			}
			return vtAdd != null;
		}

		//追加する点をマーキングする
		private void DrawAddPoint( Graphics g )
		{
			IVertex vtPix = m_RsnCommon.MapCtrl1.MapXYToPixel( m_AddPoint );
			// Draws an 8×8 pixel square centred on the pixel position of the added point.
			Rectangle rc = new Rectangle( vtPix.X - 4, vtPix.Y - 4, 8, 8 );
			using ( SolidBrush brush = new SolidBrush( MARK_COLOR ) )
			using ( Pen pen = new Pen( m_RsnCommon.ColorLight ) )
			{
				g.FillRectangle( brush, rc );
				g.DrawRectangle( pen, rc );
			}
		}	//end DrawAddPoint
	}	//end CEditAddPoint
}
