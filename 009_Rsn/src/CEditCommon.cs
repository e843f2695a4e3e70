/*
 * Drives interactive figure editing on the map control's user layers and holds state shared by the
 * edit modes. CreateEditObj builds the derived object for an EditOpMode. EditStart must run first
 * to set up map flags, layers, menus and fields. EditEnd restores colors, layer order and map
 * flags, then raises OnEditEnd. In between, the virtual mouse and paint handlers keep a pixel
 * cursor box that is used for area searches. EditULayer gathers candidate vertices near a clicked
 * point into m_SelectTraces and switches to SelectPoint, where mouse-ups confirm or cycle
 * candidates, keeping confirmed ones in m_KeepTraces and inserted vertices in m_UpdateItems.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ActiveMap.Map.MapObject;
using ActiveMap.Map.MapFigure;
using System.Collections;
using Rsn.UIForm;

namespace Rsn
{
	/// <summary>
	/// CEditCommon の概要の説明です。
	/// </summary>
	public class CEditCommon : IULayerEditInfo, IDrawPoint
	{
		/// <summary>
		/// Side length in pixels of the square cursor box that MouseMove centres on the mouse.
		/// SearchFigure converts that box to map coordinates, so this also sets the click search
		/// area, except in MovePoint and DeletePoint, which use MOUSERECT_S instead.
		/// </summary>
		protected const int MOUSERECT = 16;
		
		/// <summary>
        /// 削除、移動モードの時の幅
		/// </summary>
        private const int MOUSERECT_S = 8;

		protected const int MARK_ALPHA = 96;

        /// <summary>
        /// Half the side in pixels of the square SearchPolyMouse builds around a point, and also
        /// the diameter of the circle DrawMarkPoint paints. With a point at pixel (200,100), the
        /// search square runs from (190,90) to (210,110).
        /// </summary>
        private const int GETPOINT_RANGE = 10;
		
		/// <summary>
		/// EditOpMode一時退避
		/// </summary>
		protected EditOpMode	m_EditOpMode;

		/// <summary>
		/// 編集モード
		/// </summary>
		protected EditActionMode m_ActionMode;

		/// <summary>
		/// EditActionMode一時退避(Search処理にて2番退避している)
		/// </summary>
		protected EditActionMode m_BeforeActionMode;

		/// <summary>
		/// 編集処理用クラス
		/// </summary>
		protected CEditFigure	m_EditFigure = null;

        /// <summary>
        /// Taken from the CEditFigure passed to the constructor. Nearly every method reaches the
        /// map control, the edit city code and the status text through it, so it must be non-null
        /// before any handler runs.
        /// </summary>
        protected CRsnCommon    m_RsnCommon = null;
		
		/// <summary>
		/// 編集属性
		/// </summary>
		protected CCommonData	m_EditData = null;

		/// <summary>
        /// 選択されたオブジェクトリスト
		/// </summary>
        protected ArrayList m_SelectItems = null;

        /// <summary>
        /// 編集対象のレイヤ
        /// </summary>
        protected int m_EditLayer = 0;
        /// <summary>
        /// Layer number of DataKind.Kouji for the edit city code, set in EditStart. SearchFigure
        /// adds it to the searched layers only when the edit data type is DataKind.Tika.
        /// </summary>
        protected int m_EditLayer2 = 0;

		/// <summary>
        /// マウスの座標
		/// </summary>
        protected Point m_ptMouse = new Point( 0, 0 );

        /// <summary>
        /// マウスのピクセル幅
        /// </summary>
        private Rectangle m_rtMouse = new Rectangle( 0, 0, 0, 0 );

		/// <summary>
		/// マウスの描画フラグ
		/// </summary>
		private bool	m_bDrawFlg = false;

		/// <summary>
		/// マウスの描画が有効か
		/// </summary>
        private bool m_bDrawMouse = false;

		/// <summary>
		/// 選択オブジェクトリストのリストインデックス
		/// </summary>
		protected int	m_SelectIndex = -1;

		/// <summary>
		/// 選択オブジェクト
		/// </summary>
		protected CAMObject m_SelectItem = null;

		/// <summary>
		/// 選択オブジェクト（サブ)
		/// </summary>
		protected CAMObject m_SelectItemSub = null;

		/// <summary>
		/// 地図編集モード(地図用)
		/// </summary>
		protected MapEditMode m_MapMode;

		/// <summary>
		/// 作成キャンセルフラグ
		/// </summary>
		protected bool	m_bAddCancel = false;
		
		/// <summary>
		/// 選択されたオブジェクト用のトレースインデックス
		/// </summary>
		protected int	m_SelectTraceIndex = 0;

		/// <summary>
		/// 選択されたオブジェクト用のトレースリスト
		/// </summary>
		protected ArrayList m_SelectTraces = new ArrayList();

		/// <summary>
		/// 図形入力後に選択されたオブジェクト用のトレースリスト(保持時)
		/// </summary>
		protected ArrayList m_KeepTraces = new ArrayList();

		/// <summary>
		/// マウスの座標(選択解除用に保持)
		/// </summary>
		protected	CIVertex	m_KeepEditPoint = new CIVertex();

		/// <summary>
		/// マウスアップ
		/// </summary>
		private bool	m_bMouseUpFlg = false;

        /// <summary>
        /// 処理中の表示用
        /// </summary>
        protected string m_strText = "";

        /// <summary>
        /// Set to true in MapCtrl1_ULayerEditBefore when a registration, update or delete starts.
        /// It is cleared by MapClient_UlayerEdit in MovePoint mode and by EditULayer once it
        /// switches to vertex selection.
        /// </summary>
        protected bool m_bDoing = false;
        /// <summary>
        /// This class only stores the flag and exposes it through IsCursorKeep; it is not read
        /// anywhere else here.
        /// </summary>
        protected bool m_bCursorKeep = false;

        /// <summary>
        /// 連動して変更 点の移動一括 
        /// </summary>
        protected CAMObjects m_UpdateItems = new CAMObjects();

		/// <summary>
		/// 描画ポイントサイズ
		/// </summary>
		private readonly short POINT_RECT_SIZE = 6;		// 変えたら任意図化システムも変更すること

		/// <summary>
		/// 描画ポイント色
		/// </summary>
		protected readonly System.Drawing.Color MARK_COLOR;
		
		/// <summary>
		/// 描画ポイントモード
		/// </summary>
		protected readonly FillStyleEnum MARK_FILLSTYLE = FillStyleEnum.SolidQualityAdd;

        protected readonly int TEMP_LAYER = 1;
        #region "CEditCommon"
        /// <summary>
        /// Stores the mode, edit figure and attribute data, and copies MARK_COLOR from the edit
        /// figure; MARK_COLOR is readonly, so this is the only place it can be set. EditFigure must
        /// be non-null because its RsnCommon is read at once. The lists made by the field
        /// initializers are created again here, so a new instance starts with empty trace and
        /// update lists.
        /// </summary>
        public CEditCommon(EditOpMode Mode, CEditFigure EditFigure, CCommonData EditData)
		{
            this.m_EditOpMode = Mode;
            this.m_EditFigure = EditFigure;
            this.m_RsnCommon  = EditFigure.RsnCommon;
            this.m_EditData   = EditData;
			m_bAddCancel      = false;
			m_SelectTraces    = new ArrayList();
			m_KeepTraces      = new ArrayList();
			m_KeepEditPoint   = new CIVertex();
			m_UpdateItems = new CAMObjects();
			MARK_COLOR = m_EditFigure.MARK_COLOR;
		}
		#endregion
		
		#region "Properties"
		#region public EditOpMode Mode
        /// <summary>
        /// Read-only from outside. Inside the class, m_EditOpMode changes only when EditEnd sets it
        /// to EditOpMode.None, so after EditEnd this property reports None.
        /// </summary>
        public EditOpMode Mode
        {
            get { return m_EditOpMode;  }
        }
		#endregion
		
		#region public MapEditMode MapMode
        /// <summary>
        /// MapHollow makes MapCtrl1_ULayerEditBefore draw the edited object's border white for map
        /// data. MapText changes the prompt GetMsgText returns when map data is added.
        /// </summary>
        public MapEditMode MapMode
        {
            set { m_MapMode  = value; }
            get { return m_MapMode;   }
        }
		#endregion
		
		#region public CCommonData EditData
        public CCommonData EditData
        {
            get { return m_EditData;  }
        }
		#endregion

        #region public bool IsCursorKeep
        public bool IsCursorKeep
        {
            get { return  m_bCursorKeep;  }
            set { m_bCursorKeep = value;  }
        }
        #endregion
        #endregion
		
		#region Events
		#region public virtual int MouseUpProcL(IVertex vtMap)
        /// <summary>
        /// Returns -1 and does nothing else on the first call after EditULayer has set
        /// m_bMouseUpFlg, so one left mouse-up after vertex selection opens is consumed before a
        /// candidate can be confirmed. After that, in SelectPoint mode it confirms the current
        /// candidate and returns SelectPoint's code (1 or 2). In every other action mode it returns
        /// 0.
        /// </summary>
        public virtual int MouseUpProcL( IVertex vtMap )
        {
            if ( m_bMouseUpFlg )
            {
                m_bMouseUpFlg = false;
                return -1;
            }

            int nRet = 0;
            switch ( this.m_ActionMode )
            {
                case EditActionMode.SelectPoint:
                    nRet = SelectPoint( true );
                    break;
            }
            return nRet;
        }
        #endregion
		
		#region public virtual int MouseUpProcR()
        /// <summary>
        /// In SelectPoint mode a right button release moves to the next candidate, or ends
        /// selection after the last one. The flag that swallows one left mouse-up is not checked
        /// here.
        /// </summary>
        public virtual int MouseUpProcR()
        {
            int nRet = 0;
            switch ( this.m_ActionMode )
            {
                case EditActionMode.SelectPoint:
                    nRet = SelectPoint( false );
                    break;
            }
            return nRet;
        }
        #endregion
		
		#region public virtual int MouseDownProcL(ActiveMap.Map.MapObject.IVertex vtMap)
        /// <summary>
        /// The base version does nothing and returns 0. It is virtual so a derived mode can supply
        /// its own press handling; the right-button version below behaves the same way.
        /// </summary>
        public virtual int MouseDownProcL( IVertex vtMap )
        {
            int nRet = 0;
            return nRet;
        }
        #endregion
		
		#region public virtual int MouseDownProcR()
        public virtual int MouseDownProcR()
        {
            int nRet = 0;
            return nRet;
        }
        #endregion
		
		#region public virtual void MapCtrl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        /// <summary>
        /// Paints edit feedback over the map. In SelectPoint mode it draws the current candidate
        /// vertex as a filled circle. It then draws the black cursor box when the pointer is the
        /// default or help cursor and both m_bDrawFlg and m_bDrawMouse are set.
        /// </summary>
        public virtual void MapCtrl1_Paint( object sender, System.Windows.Forms.PaintEventArgs e )
        {
            MapCtrl Map = m_RsnCommon.MapCtrl1;
            try
            {
                switch ( this.m_ActionMode )
                {
                    case EditActionMode.SelectPoint:
                    {
                        if ( m_SelectTraceIndex <= m_SelectTraces.Count )
                        {
                            // The as-cast leaves sp null for an entry that is not a CSelectPoint,
                            // and nothing is drawn in that case. The vertex is stored in map
                            // coordinates and converted to pixels before drawing.
                            CSelectPoint sp = m_SelectTraces[m_SelectTraceIndex] as CSelectPoint;
                            if ( sp != null )
                            {
                                DrawMarkPoint(e.Graphics, Map.MapXYToPixel(sp.vtPoint));
                            }
                        }
                        break;
                    }
                    case EditActionMode.MoveAllPoint:
                        // While a set of points is being moved together, the cursor box is not
                        // drawn at all.
                        return;
                }

                // Any other pointer, such as the wait cursor set during registration, hides the
                // box.
                if ( m_RsnCommon.MapCtrl1.MousePointer == Cursors.Default 
                    || m_RsnCommon.MapCtrl1.MousePointer == Cursors.Help )
                {
                    if ( m_bDrawFlg && m_bDrawMouse )
                    {
                        e.Graphics.DrawRectangle( Pens.Black, m_rtMouse );
                    }
                }
            }
            catch ( Exception ex )
            {
                // Errors are reported through ShowErrMessage instead of leaving the paint handler.
                CRsnCommon.ShowErrMessage( ex );
            }
        }
        #endregion
		
		#region public virtual void MapCtrl1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        /// <summary>
        /// Empty in the base class, like the mouse-up, edit-local and key-down handlers; all are
        /// virtual so a derived mode can react to these events.
        /// </summary>
        public virtual void MapCtrl1_MouseDown( object sender, System.Windows.Forms.MouseEventArgs e )
		{
		}
		#endregion
		
		#region public virtual void MapCtrl1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        public virtual void MapCtrl1_MouseUp( object sender, System.Windows.Forms.MouseEventArgs e )
		{
		}
		#endregion
		
		#region public virtual void MapCtrl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        /// <summary>
        /// Records the pixel mouse position and moves the cursor box. The old box area and the new
        /// one are each grown by 4 pixels on every side and invalidated, so the outline is erased
        /// and redrawn. With the mouse at (100,50) and the normal size of 16, the new box is
        /// (92,42,16,16) and the repainted area is (88,38,24,24).
        /// </summary>
        public virtual void MapCtrl1_MouseMove( object sender, System.Windows.Forms.MouseEventArgs e )
        {
            MapCtrl Map = m_RsnCommon.MapCtrl1;
            
            int nMouseRect = MOUSERECT;

            m_ptMouse = new Point( e.X, e.Y );
            switch ( m_ActionMode )
            {
                // m_ptMouse is already updated here, and DrawMoveAllPoint uses it as the moving
                // end of its lines. So the whole control is repainted and the cursor box is left
                // untouched.
                case EditActionMode.MoveAllPoint:
                    Map.Invalidate();
                    return;
            }

            // The smaller 8-pixel box used in MovePoint and DeletePoint narrows both the drawn box
            // and the area SearchFigure searches.
            switch ( m_EditOpMode )
            {
                case EditOpMode.MovePoint:
                case EditOpMode.DeletePoint:
                    nMouseRect = MOUSERECT_S;
                    break;
            }

			m_bDrawFlg = false;
			Rectangle rt = m_rtMouse;
            rt.Inflate( 4, 4 );
            Map.Invalidate( rt );
            
			// Integer division centres the box: for size 8 and the mouse at (100,50), it starts at
			// (96,46).
			m_rtMouse = new Rectangle( e.X - nMouseRect / 2, e.Y - nMouseRect / 2, nMouseRect, nMouseRect );
			m_bDrawFlg = true;
			rt = m_rtMouse;
            rt.Inflate( 4, 4 );
            Map.Invalidate( rt );
		}
		#endregion
		
		#region public virtual void MapCtrl1_MouseEnter(object sender, System.EventArgs e)
        /// <summary>
        /// Only sets the flag; nothing is invalidated here, so the box shows again after the next
        /// repaint.
        /// </summary>
        public virtual void MapCtrl1_MouseEnter( object sender, System.EventArgs e )
        {
            this.m_bDrawMouse = true;
        }
		#endregion
		
		#region public virtual void MapCtrl1_MouseLeave(object sender, System.EventArgs e)
        /// <summary>
        /// Clears the flag and repaints the last box area, grown by 4 pixels as in
        /// MapCtrl1_MouseMove, so the box is erased when the mouse leaves the control.
        /// </summary>
        public virtual void MapCtrl1_MouseLeave( object sender, System.EventArgs e )
        {
            this.m_bDrawMouse = false;
            Rectangle rt = m_rtMouse;
            rt.Inflate( 4, 4 );
            m_RsnCommon.MapCtrl1.Invalidate( rt );
        }
		#endregion
		
		#region public virtual void MapCtrl1_ULayerEditBefore(object sender, ActiveMap.Map.MapObject.ULayerEditBeforeEventArgs e)
        /// <summary>
        /// Runs before the map commits an edit of a user-layer object and only adjusts feedback:
        /// status text, cursor box visibility, border color and the wait cursor. Calls without an
        /// edit object are ignored.
        /// </summary>
        public virtual void MapCtrl1_ULayerEditBefore( object sender, ULayerEditBeforeEventArgs e )
        {
			if ( e.EditObject == null )
			{
				return;
			}

            switch ( m_EditOpMode )
            {
                // For these two search modes, the status text is set and the method returns, so
                // none of the later steps run.
                case EditOpMode.SearchDataSuccession:
                case EditOpMode.SearchJitenDraw:
                   m_RsnCommon.SetMainText("時点修正率を取得中…");
                    return;
                case EditOpMode.Add:
                case EditOpMode.MoveAll:
                case EditOpMode.MoveText:
                case EditOpMode.MovePoint:
                case EditOpMode.AddLine:
                case EditOpMode.Undo:
                    break;
                default:
                    // Modes not listed hide the cursor box. SetMouseRect also pumps pending
                    // messages, so the box is removed before this handler returns.
                    SetMouseRect( false );
                    break;
            }

            // 地図(空) 白く表示
            if ( m_EditData.Type == DataKind.Map &&
                 m_MapMode == MapEditMode.MapHollow )
            {
                e.EditObject.BorderColor = Color.White;
            }


			// The wait cursor, m_bDoing and the progress text are set only for additions, or for
			// objects whose LinkCode CULayCommon.IsLocal does not accept.
			if ( e.EditMode == ULayerEditMode.Add || !CULayCommon.IsLocal( e.EditObject.LinkCode ) )
			{
                // An add-point edit still in Search action mode returns here, without the wait
                // cursor, m_bDoing or progress text.
                if ( this is CEditAddPoint )
                {
                    if ( m_ActionMode == EditActionMode.Search )
                    {
                        return;
                    }
                }
                m_RsnCommon.MapCtrl1.MousePointer = Cursors.WaitCursor;
                m_bDoing = true;
				// The progress text names the kind of edit. Any other edit mode leaves the status
				// text unchanged.
				switch ( e.EditMode )
				{
					case ULayerEditMode.Add:
                        m_RsnCommon.SetMainText("図形を登録中…");
						break;
					case ULayerEditMode.Modify:
                        m_RsnCommon.SetMainText("図形を更新中…");
						break;
					case ULayerEditMode.Delete:
                        m_RsnCommon.SetMainText("図形を削除中…");
						break;
				}
			}
        }
		#endregion
		
		#region public virtual void MapCtrl1_ULayerEditLocal(object sender, ULayerEditLocalEventArgs e)
        public virtual void MapCtrl1_ULayerEditLocal( object sender, ULayerEditLocalEventArgs e )
        {
        }
		#endregion
		
		#region public virtual void MapCtrl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        public virtual void MapCtrl1_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
        {
        }
		#endregion

		#region public virtual void MapClient_UlayerEdit(object sender, ActiveMap.Map.MapObject.UlayerEditEventArgs e)
        /// <summary>
        /// Once the map reports a user-layer edit, MovePoint is the only mode that clears m_bDoing
        /// here.
        /// </summary>
        public virtual void MapClient_UlayerEdit( object sender, UlayerEditEventArgs e )
		{
			switch ( m_EditOpMode )
			{
                case EditOpMode.MovePoint:
					m_bDoing = false;
					break;
			}
		}
		#endregion
		#endregion
		
		#region Methods
		#region public virtual void EditStart()
        /// <summary>
        /// Puts the map and shared state into editing for the current m_EditOpMode and m_EditData.
        /// It disables the main menu, switches the application mode to EditFigure, stops mouse
        /// scrolling and hides the color note. It then clears fills and selection, resolves the
        /// layer numbers for this city code, opens the edit layer, and applies colors and layer
        /// order. Last, it resets the selection fields and shows the prompt for the current action
        /// mode.
        /// </summary>
        public virtual void EditStart()
        {
            MapCtrl Map = m_RsnCommon.MapCtrl1;
            CRsnCommon.UpdateFigure = false;
            if ( m_RsnCommon.MainForm != null )
            {
                m_RsnCommon.MainForm.SetMenuEnabled( false );
            }
            // EditEnd switches back to OpMode.None, except in the three search modes.
            m_RsnCommon.SetMode( OpMode.EditFigure );

            // マウススクロール止める
            CRsnCommon.ChangeMouseScroollMode( 0 );

            // 色メモ非表示
            if (UIForm.frmColorNote.IsShowNote)
            {
                UIForm.frmColorNote.HideSingle();
            }

            // 初期化
            Map.ClearFillItemAll();
            Map.ClearSelectItem();
            // A help pointer already on the control is kept; any other pointer becomes the default
            // arrow, which MapCtrl1_Paint requires before it draws the cursor box.
            if ( Map.MousePointer != Cursors.Help )
            {
                Map.MousePointer = Cursors.Default;
            }
            // Group editing, no additive selection, and edits written to the user-layer database;
            // EditEnd turns UAddSelectMode back on.
            Map.UGroupEditMode = GroupEditMode.Edit;
            Map.UAddSelectMode = false;
            Map.ToULayDatabase = true;
            this.m_EditData.CityCode = m_RsnCommon.EditCityCode;
            // The layer numbers are worked out before EditUlayer uses m_EditLayer, so that
            // call sees the layer of this edit.
            m_EditLayer = m_RsnCommon.GetLayerNo( m_EditData.Type, m_RsnCommon.EditCityCode );
            m_EditLayer2 = m_RsnCommon.GetLayerNo( DataKind.Kouji, m_RsnCommon.EditCityCode );
            Map.EditUlayer( m_EditLayer, ULayerModeEnum.Edit );

            // 選択属性色に変更
            m_EditFigure.SetULayerColorDefault( m_EditData.Type, m_EditLayer, true );
            m_EditFigure.SetMemoULayerDefault();
            m_EditFigure.SetULayerOrder();
            m_RsnCommon.SetMainText("");

            // 路線価線上に道路図データがあったら、路線価線上を外さない対応
            switch (m_EditData.Type )
            {
                // Only these two data kinds register this object with the map as edit info for the
                // edit layer. DataKind.Rsn registers only in AddLine mode, and other kinds are not
                // registered here.
                case DataKind.Rsn:
                    if (m_EditOpMode == EditOpMode.AddLine)
                    {
                        Map.SetULayerEditInfo( Map.DefaultMapClientID, m_EditLayer, this );
                    }
                    break;
                case DataKind.Rij:
                    Map.SetULayerEditInfo( Map.DefaultMapClientID, m_EditLayer, this );
                    break;
            }


            // 変数初期化
            m_SelectItem    = null;
            m_SelectItemSub = null;
            m_SelectItems   = null;
            m_SelectIndex   = -1;
            m_SelectTraceIndex = 0;
            // Starts as true; every call to EditULayer sets it false, so it stays true only if
            // EditULayer has not been called in this edit.
            m_bAddCancel    = true;
            m_strText       = "";
            // SelectPoint restores m_ActionMode from this copy when vertex selection ends. It is
            // captured here, before any selection can start.
            m_BeforeActionMode = m_ActionMode;
            m_SelectTraces.Clear();
            m_KeepTraces.Clear();
            m_UpdateItems.Clear();

            // GetMsgText returns null when no prompt matches the current action and operation
            // modes. SelectPoint shows m_strText again when a selection ends.
            m_strText = GetMsgText();
            m_RsnCommon.SetMainText( m_strText );
        }
        #endregion
		
		#region public virtual void EditEnd()
        /// <summary>
        /// Undoes EditStart in a fixed order. For map data it restores layer drawing; outside the
        /// search modes it then resets the application mode, colors, layer order and selection, and
        /// recolors. It then clears the remembered display toggles, returns the edit layer to
        /// normal, clears the point marks, sets the mode to None, and re-enables scrolling and the
        /// menu. OnEditEnd is raised last, after all of this is restored.
        /// </summary>
        public virtual void EditEnd()
        {
            MapCtrl Map = m_RsnCommon.MapCtrl1;

			// 地図の場合、色・順番を戻す
			if ( m_EditData.Type == DataKind.Map )
			{
				m_EditFigure.SetULayerDraw();
			}

            if ( Mode != EditOpMode.SearchColoringData && 
                 Mode != EditOpMode.SearchDataSuccession && 
				 Mode != EditOpMode.SearchJitenDraw )
            {
                // The three search modes skip this block and leave the application mode, map
                // colors, layer order, selection and coloring as they are.
                CRsnCommon.UpdateFigure = false;
                m_RsnCommon.SetMode( OpMode.None );
                m_RsnCommon.SetMapColorOriginal();
                m_EditFigure.SetULayerOrder();
                m_EditFigure.SetULayerColorDefault();
                m_EditFigure.SetMemoULayerDefault();

                // ステータス等保持
                Map.ClearSelectItem();
                Map.ClearFillItemAll();

                CRsnColoring.ReColoring(m_RsnCommon);

                // 彩色メモ表示
                if ( !UIForm.frmColorNote.IsShowNote &&
                    UIForm.frmColorNote.m_Single != null && 
                    ! UIForm.frmColorNote.m_Single.IsDisposed )
                {
                    // The color note is shown again only if it exists, has not been disposed and
                    // is not already visible, which pairs with the hide in EditStart.
                    UIForm.frmColorNote.ShowSingle();
                }
            }


            // 路線価線上に道路図データがあったら、路線価線上を外さない対応
            if ( m_RsnCommon.EnvInfo.bDispRijMem && 
                 m_RsnCommon.Mode != OpMode.DoColoring )
            {
                // When the remembered flag is set and coloring is not running, drawing of the
                // DataKind.Rij layer for the edit city code is switched off and both flags are
                // cleared.
                int nRijLayer = m_RsnCommon.GetLayerNo( DataKind.Rij, m_RsnCommon.EditCityCode );
                m_RsnCommon.MapCtrl1.SetDrawULayer( nRijLayer, false );
                m_RsnCommon.EnvInfo.bDispRij = false;
                m_RsnCommon.EnvInfo.bDispRijMem = false;
            }

            // 他の路線価線上を外すモードを保持解除
            // 路線価線登録時の処理で直接解除しない対応
            if ( m_RsnCommon.EnvInfo.bDispOtherRijMem &&
                m_RsnCommon.Mode != OpMode.DoColoring)
            {
                // Flips bDispOtherRij back and clears the remembered flag, again only outside
                // coloring mode.
                m_RsnCommon.EnvInfo.bDispOtherRij = !m_RsnCommon.EnvInfo.bDispOtherRij;
                m_RsnCommon.EnvInfo.bDispOtherRijMem = false;
             }

            // その他レイヤーの色を元に戻す
            Map.EditUlayer( this.m_EditLayer, ULayerModeEnum.Edit );
            // The edit layer is put back into edit mode and its flag filter cleared before the
            // map's edit-info registration is reset below.
            Map.ClearULayerFlagFilterEdit( m_EditLayer );

            // マップを戻す
            Map.UAddSelectMode = true;
            // Registers this instance for the edit layer once more, then calls
            // ClearULayerEditInfo.
            Map.SetULayerEditInfo( Map.DefaultMapClientID, m_EditLayer, this );
            Map.ClearULayerEditInfo();
            // DrawPointMode.None takes neither branch in SetDrawPoint, so the point marks are
            // reset without a user draw mode or size.
            SetDrawPoint( m_EditLayer, DrawPointMode.None );
            m_EditFigure.bColorLight = false;
            Map.InvalidateCtrl();

            m_RsnCommon.SetMainText("");

            // 図形入力後に選択されたオブジェクト用のトレースリスト(保持時)
            m_KeepTraces.Clear();

			// From here on, Mode reports EditOpMode.None. EditULayer then takes its default case,
			// and DrawPoint skips its mode-specific filter.
			m_EditOpMode = EditOpMode.None;
			
            // マウススクロール戻す
            CRsnCommon.ChangeMouseScroollMode( 1 );

            if ( m_RsnCommon.MainForm != null )
            {
                m_RsnCommon.MainForm.SetMenuEnabled( true );
            }

            // 編集処理終了
            m_EditFigure.OnEditEnd(new System.EventArgs());
        }
        #endregion
		
		#region protected CAMObjects SearchFigure(ActiveMap.Map.MapObject.CMapIntList IDs, bool bSim)
        /// <summary>
        /// Searches the current cursor box, converted to a map-coordinate quadrilateral, on the
        /// edit layer (plus m_EditLayer2 for DataKind.Tika) across the given map client IDs.
        /// Results for Bairitu and Map data are returned unfiltered. For other kinds, the data and
        /// search modes use GetAllItem, which keeps groups with any valid child. Every other mode
        /// uses GetEditItem, which keeps only groups with a child of the edit city code.
        /// </summary>
        protected CAMObjects SearchFigure( CMapIntList IDs, bool bSim )
        {
            MapCtrl Map = m_RsnCommon.MapCtrl1;
            CAMObjects ams = null;
            CVertices vts = null;

            // 検索対象あり
            CMapLayerLists CinLayerLists = new CMapLayerLists();
            CMapLayerList ListInList = new CMapLayerList((short)-1);
            ListInList.LayerList.Add( m_EditLayer );
            if ( m_EditData.Type == DataKind.Tika )
            {
                ListInList.LayerList.Add( m_EditLayer2 );
            }
            CinLayerLists.Add( ListInList );

            vts = GetMouseMapRect();

            // 範囲探査
            ams = Map.AreaSearchEx( IDs, CinLayerLists, AreaSearchMode.SmMapList, 0, false, true, null, vts );

            // 編集データが建物、地図以外は詳細データを取得しない　建物、地図は削除に対応
            if ( m_EditData.Type != DataKind.Bairitu &&
                 m_EditData.Type != DataKind.Map )
            {
                switch ( m_EditOpMode )
                {
                    case EditOpMode.GetData:
                    case EditOpMode.SearchData:
                    case EditOpMode.SearchDataSuccession:
                    case EditOpMode.SearchColoringData:
                    case EditOpMode.SearchJitenDraw:
                        ams = GetAllItem( ams, bSim );
                        break;
                    default:
                        ams = GetEditItem( ams, bSim );
                        break;
                }
            }
            return ams;
        }
		#endregion

		#region public static CEditCommon CreateEditObj(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData)
        /// <summary>
        /// Maps each edit operation to the derived class that handles it; several operations share
        /// one class. An operation not listed, such as EditOpMode.None or Undo, yields null, so
        /// callers must check the result before calling EditStart.
        /// </summary>
        public static CEditCommon CreateEditObj( EditOpMode mode, CEditFigure EditFigure, CCommonData EditData )
        {
            CEditCommon ered = null;
            switch ( mode )
            {
                case EditOpMode.Delete:
                    ered = new CEditDelete( mode, EditFigure, EditData );
					break;
                case EditOpMode.SearchColoringData:
                    ered = new CEditColoring( mode, EditFigure, EditData );
                    break;
                case EditOpMode.SearchDataSuccession:
                case EditOpMode.CheckAttr:
                    ered = new CEditCheckAttr( mode, EditFigure, EditData );
                    break;
				case EditOpMode.SearchJitenDraw:
					ered = new CEditJitenDraw( mode, EditFigure, EditData );
					break;
                case EditOpMode.GetData:
                case EditOpMode.SearchData:
                    ered = new CEditGetData( mode, EditFigure, EditData );
                    break;
                case EditOpMode.Add:
                case EditOpMode.HollowPoly:
                    ered = new CEditAdd( mode, EditFigure, EditData );
                    break;
                case EditOpMode.AddLine:
                    ered = new CEditAddLine( mode, EditFigure, EditData );
                    break;
                case EditOpMode.Move:
                case EditOpMode.MoveAll:
                case EditOpMode.MoveText:
                    ered = new CEditMove( mode, EditFigure, EditData );
                    break;
                case EditOpMode.AddPoint:
                    ered = new CEditAddPoint( mode, EditFigure, EditData );
                    break;
                case EditOpMode.MovePoint:
                    ered = new CEditMovePoint( mode, EditFigure, EditData );
                    break;
                case EditOpMode.DeletePoint:
                    ered = new CEditDeletePoint( mode, EditFigure, EditData );
                    break;
                case EditOpMode.Combine:
                    ered = new CEditCombine( mode, EditFigure, EditData );
                    break;
                case EditOpMode.Separate:
                    ered = new CEditSeparate( mode, EditFigure, EditData );
                    break;
            }
            return ered;
        }
		#endregion

		#region protected CAMObjects GetEditItem( CAMObjects ams, bool bSim )
        /// <summary>
        /// Keeps only group objects, each at most once, and only when at least one child has a
        /// layer object whose Flag equals the edit city code. With bSim true and simulation mode
        /// on, groups from a map client other than the default are dropped. Non-group results are
        /// never returned, so a plain figure hit by the search is ignored.
        /// </summary>
        protected CAMObjects GetEditItem( CAMObjects ams, bool bSim )
        {
            CAMObjects aftersams = new CAMObjects();
            bool bSimFlag = false;
            if ( bSim )
            {
                bSimFlag = m_RsnCommon.SimMode;
            }
            foreach ( CAMObject am in ams )
            {
                // 一筆地図以外対応
                if ( am.Type == FigureType.Group )
                {
                    CUGroup ug = am.ULayerObject as CUGroup;
                    if ( ug == null )
                    {
                        continue;
                    }
                    foreach ( CAMObject subam in ug.ULayerObjects )
                    {
                        if ( subam.ULayerObject == null || 
                            subam.ULayerObject.Flag != m_RsnCommon.EditCityCode )
                        {
                            continue;
                        }
					    if ( bSimFlag )
					    {
						    if ( am.MapClientID != m_RsnCommon.MapCtrl1.DefaultMapClientID )
						    {
							    continue;
						    }
					    }

                        // シミュレーション以外は、group以外は半地図データが、店以外は除外する。
                        aftersams.Add( am );
                        break;
                    }
                }
            }
            return aftersams;
        }
        #endregion
		
		#region protected CAMObjects GetEditItemSingle( CAMObjects ams, bool bSim )
        /// <summary>
        /// Returns a list with at most one object. It is the first result whose own layer object
        /// has the edit city code as Flag and, in simulation mode with bSim, that comes from the
        /// default map client. Groups are not looked into.
        /// </summary>
        protected CAMObjects GetEditItemSingle( CAMObjects ams, bool bSim )
        {
            CAMObjects aftersams = new CAMObjects();
            bool bSimFlag = false;
            if ( bSim )
            {
                bSimFlag = m_RsnCommon.SimMode;
            }
            foreach ( CAMObject am in ams )
            {
                if ( am.ULayerObject != null )
                {
                    // シミュレーション以外は、group以外は半地図データが、店以外は除外する。
                    if ( am.ULayerObject.Flag == m_RsnCommon.EditCityCode )
                    {
					    if ( bSimFlag )
					    {
						    if ( am.MapClientID != m_RsnCommon.MapCtrl1.DefaultMapClientID )
						    {
							    continue;
						    }
					    }
                        aftersams.Add( am );
                        break;
                    }
                }
            }
            return aftersams;
        }
		#endregion

		#region protected CAMObjects GetEditItemSingleBairitu( CAMObjects ams, bool bSim )
        /// <summary>
        /// Works like GetEditItemSingle but without the city-code check. The first result that has
        /// a layer object and passes the simulation client test is returned alone.
        /// </summary>
        protected CAMObjects GetEditItemSingleBairitu( CAMObjects ams, bool bSim )
        {
            CAMObjects aftersams = new CAMObjects();
            bool bSimFlag = false;
            if ( bSim )
            {
                bSimFlag = m_RsnCommon.SimMode;
            }
            foreach ( CAMObject am in ams )
            {
                if ( am.ULayerObject != null )
                {
                    if ( bSimFlag )
                    {
                        if ( am.MapClientID != m_RsnCommon.MapCtrl1.DefaultMapClientID )
                        {
                            continue;
                        }
                    }

                    aftersams.Add( am );
                    break;
                }
            }
            return aftersams;
        }
        #endregion

		#region protected CAMObjects GetAllItem( CAMObjects ams, bool bSim )
        /// <summary>
        /// Keeps each group that has at least one child with a layer object. In simulation mode
        /// with bSim, a child with the edit city code counts only when the group comes from the
        /// default client, while children of other city codes always count. So a non-default-client
        /// group whose only child has the edit city code is dropped, but the same group with a
        /// child of another code is kept.
        /// </summary>
        protected CAMObjects GetAllItem( CAMObjects ams, bool bSim )
        {
            CAMObjects aftersams = new CAMObjects();
            bool bSimFlag = false;
            if ( bSim )
            {
                bSimFlag = m_RsnCommon.SimMode;
            }
            foreach ( CAMObject am in ams )
            {
                if ( am.Type == FigureType.Group )
                {
                    CUGroup ug = am.ULayerObject as CUGroup;
                    if ( ug == null )
                    {
                        continue;
                    }
                    foreach ( CAMObject subam in ug.ULayerObjects )
                    {
                        if ( subam.ULayerObject == null )
                        {
                            continue;
                        }
					    if ( bSimFlag )
					    {
                            if ( subam.ULayerObject.Flag == m_RsnCommon.EditCityCode )
                            {
							    if ( am.MapClientID != m_RsnCommon.MapCtrl1.DefaultMapClientID )
							    {
								    continue;
							    }
                            }
					    }

                        // シミュレーション以外は、group以外は半地図データが、店以外は除外する。
                        aftersams.Add( am );
                        break;
                    }
                }
            }
            return aftersams;
        }
        #endregion
		#region protected ArrayList GetGroupItem(CAMObjects ams)
        /// <summary>
        /// Wraps every group result in a CSelectAM with Parent set and Child left empty; non-group
        /// results are skipped.
        /// </summary>
        protected ArrayList GetGroupItem( CAMObjects ams )
        {
            ArrayList List = new ArrayList();
            CSelectAM select = new CSelectAM();
            foreach ( CAMObject am in ams )
            {
                if ( am.Type == FigureType.Group )
                {
                    select = new CSelectAM();
                    select.Parent = am;
                    List.Add( select );
                }
            }
            return List;
        }
        #endregion

        #region protected CAMObject GetSubItem(CAMObject am, FigureType Type)
        /// <summary>
        /// Returns the first child of a group whose figure type matches. It returns null when am is
        /// null, is not a group, has no CUGroup layer object, or has no such child.
        /// </summary>
        protected CAMObject GetSubItem( CAMObject am, FigureType Type )
        {
            CAMObject oam = null;
            if ( am == null )
            {
                return oam;
            }
            if ( am.Type == FigureType.Group )
            {
                CUGroup ug = am.ULayerObject as CUGroup;
                if ( ug == null )
                {
                    return oam;
                }
                foreach ( CAMObject subam in ug.ULayerObjects )
                {
                    if ( subam.Type == Type )
                    {
                        oam = subam;
                        break;
                    }
                }
            }
            return oam;
        }
        #endregion

        #region protected CAMObject GetSubItem(CAMObject am, string LinkCode)
        /// <summary>
        /// Same lookup as the figure-type overload, but it matches the child's LinkCode by string
        /// equality instead.
        /// </summary>
        protected CAMObject GetSubItem( CAMObject am, string LinkCode )
        {
            CAMObject oam = null;
            if ( am == null )
            {
                return oam;
            }
            if ( am.Type == FigureType.Group )
            {
                CUGroup ug = am.ULayerObject as CUGroup;
                if ( ug == null )
                {
                    return oam;
                }
                foreach ( CAMObject subam in ug.ULayerObjects )
                {
                    if ( subam.LinkCode == LinkCode )
                    {
                        oam = subam;
                        break;
                    }
                }
            }
            return oam;
        }
        #endregion

        #region protected CAMObjects GetSubItems(CAMObject am, FigureType Type)
        /// <summary>
        /// Collects every matching child. The result is null rather than an empty list when nothing
        /// matches, and DelFlagList checks for that.
        /// </summary>
        protected CAMObjects GetSubItems( CAMObject am, FigureType Type )
        {
            CAMObjects oams = null;
            if ( am == null )
            {
                return oams;
            }
            if ( am.Type == FigureType.Group )
            {
                CUGroup ug = am.ULayerObject as CUGroup;
                if ( ug == null )
                {
                    return oams;
                }
                foreach ( CAMObject subam in ug.ULayerObjects )
                {
                    if ( subam.Type == Type )
                    {
                        if ( oams == null )
                        {
                            oams = new CAMObjects();
                        }
                        oams.Add( subam );
                    }
                }
            }
            return oams;
        }
        #endregion

        #region protected CAMObject GetSubItemResult(CAMObject am, FigureType Type)
        /// <summary>
        /// Works like GetSubItem by type, but the child must also have SearchResult set, so
        /// children not flagged by the last area search are passed over.
        /// </summary>
        protected CAMObject GetSubItemResult( CAMObject am, FigureType Type )
        {
            CAMObject oam = null;
            if ( am == null )
            {
                return oam;
            }
            if ( am.Type == FigureType.Group )
            {
                CUGroup ug = am.ULayerObject as CUGroup;
                if ( ug == null )
                {
                    return oam;
                }
                foreach ( CAMObject subam in ug.ULayerObjects )
                {
                    if ( subam.Type == Type && subam.SearchResult )
                    {
                        oam = subam;
                        break;
                    }
                }
            }
            return oam;
        }
        #endregion
        #region protected ArrayList GetResultItemGroup(CAMObjects ams)
        protected ArrayList GetResultItemGroup( CAMObjects ams )
        {
            // Same as the overload below with VisibleOnly false.
            return GetResultItemGroup( ams, false );
        }
        #endregion

		#region protected ArrayList GetResultItemGroup(CAMObjects ams, bool VisibleOnly)
        /// <summary>
        /// For each group result, pairs the group with its first child that has the edit data's
        /// figure type and SearchResult set. With VisibleOnly, a child whose Flag and data kind
        /// fail Check_AttributeCityCode is skipped and the next child is tried. At most one entry
        /// per group is produced.
        /// </summary>
        protected ArrayList GetResultItemGroup( CAMObjects ams, bool VisibleOnly )
        {
            ArrayList List = new ArrayList();
            FigureType Type = m_EditData.GetFigureType();
            CSelectAM select = new CSelectAM();
            foreach ( CAMObject am in ams )
            {
                if ( am.Type == FigureType.Group )
                {
                    CUGroup ug = am.ULayerObject as CUGroup;
                    if ( ug == null )
                    {
                        continue;
                    }
                    foreach ( CAMObject subam in ug.ULayerObjects )
                    {
                        if ( subam.Type == Type )
                        {
                            if ( !subam.SearchResult )
                            {
                                continue;
                            }
							if ( VisibleOnly )
							{
								DataKind dk = m_RsnCommon.GetDataKind( subam.ULayerObject.LayerNo, subam.ULayerObject.Flag );
								if ( !m_RsnCommon.Check_AttributeCityCode( subam.ULayerObject.Flag, dk ) )
								{
									continue;
								}
							}
                            select = new CSelectAM();
                            select.Parent = am;
                            select.Child = subam;
                            List.Add( select );
                            break;
                        }
                    }
                }
            }
            return List;
        }
        #endregion

        #region protected ArrayList GetSingleItem(CAMObjects ams)
        protected ArrayList GetSingleItem( CAMObjects ams )
        {
            return GetSingleItem( ams, false );
        }
        #endregion

        #region protected ArrayList GetSingleItem(CAMObjects ams, bool VisibleOnly)
        /// <summary>
        /// Wraps each non-group result in a CSelectAM with only Parent set. With VisibleOnly,
        /// results whose Flag and layer data kind fail Check_AttributeCityCode are left out.
        /// </summary>
        protected ArrayList GetSingleItem( CAMObjects ams, bool VisibleOnly )
        {
            ArrayList List = new ArrayList();
            CSelectAM select = new CSelectAM();
            foreach ( CAMObject am in ams )
            {
                if ( am.Type != FigureType.Group )
                {
					if ( VisibleOnly )
					{
						DataKind dk = m_RsnCommon.GetDataKind( am.ULayerObject.LayerNo, am.ULayerObject.Flag );
						if ( !m_RsnCommon.Check_AttributeCityCode( am.ULayerObject.Flag, dk ) )
						{
							continue;
						}
					}
                    select = new CSelectAM();
                    select.Parent = am;
                    List.Add( select );
                }
            }
            return List;
        }
        #endregion

        #region protected ArrayList GetResultItem(CAMObjects ams)
        protected ArrayList GetResultItem( CAMObjects ams )
        {
            return GetResultItem( ams, false );
        }
        #endregion

		#region protected ArrayList GetResultItem(CAMObjects ams, bool VisibleOnly)
        /// <summary>
        /// Unlike GetResultItemGroup, every matching child of a group becomes its own entry, so one
        /// group can appear several times. The target type is Text in MoveText mode and the edit
        /// data's figure type otherwise.
        /// </summary>
        protected ArrayList GetResultItem( CAMObjects ams, bool VisibleOnly )
        {
            ArrayList List = new ArrayList();
            FigureType Type = FigureType.None;
            CSelectAM select = new CSelectAM();
            switch ( Mode )
            {
                case EditOpMode.MoveText:
                    Type = FigureType.Text;
                    break;
                default:
                    Type = m_EditData.GetFigureType();
                    break;
            }

            foreach ( CAMObject am in ams )
            {
                if ( am.Type == FigureType.Group )
                {
                    CUGroup ug = am.ULayerObject as CUGroup;
                    if ( ug == null )
                    {
                        continue;
                    }
                    foreach ( CAMObject subam in ug.ULayerObjects )
                    {
                        if ( subam.Type == Type &&
                            subam.SearchResult )
                        {
							if ( VisibleOnly )
							{
								DataKind dk = m_RsnCommon.GetDataKind( subam.ULayerObject.LayerNo, subam.ULayerObject.Flag );
								if ( !m_RsnCommon.Check_AttributeCityCode( subam.ULayerObject.Flag, dk ) )
								{
									continue;
								}
							}
                            select = new CSelectAM();
                            select.Parent = am;
                            select.Child  = subam;
                            List.Add( select );
                        }
                    }
                }
            }
            return List;
        }
        #endregion
		#region protected IRect DeleteItem(CAMObject amDel)
        /// <summary>
        /// Deletes an object and, for a group, each of its children, writing the deletions to the
        /// user-layer database. The object's rectangle is copied before deletion and returned only
        /// for a group whose layer object is a CUGroup; for any other object, or null input, the
        /// result is null. ToULayDatabase is restored in the finally block even when a deletion
        /// throws.
        /// </summary>
        protected IRect DeleteItem( CAMObject amDel )
        {
            if ( amDel == null )
            {
                return null;
            }
            MapCtrl Map = m_RsnCommon.MapCtrl1;
            IRect rt = amDel.Rect.GetNewObject();
            bool bOldDBFlgV = Map.ToULayDatabase;
            try
            {
                Map.ToULayDatabase = true;
                Map.DeleteItem( amDel.LinkCode );
                if ( amDel.Type != FigureType.Group )
                {
                    return null;
                }
                CUGroup subg = amDel.ULayerObject as CUGroup;
                if ( subg == null )
                {
                    return null;
                }
                foreach ( CAMObject subam in subg.ULayerObjects )
                {
                    Map.DeleteItem( subam.LinkCode );
                }
            }
            finally
            {
                Map.ToULayDatabase = bOldDBFlgV;    
            }
            return rt;
        }
        #endregion
		#region protected CAMObjects SearchPolyMouse(int LayerNo, IVertex vtMouse, out CVertices vtsMouseMap)
        /// <summary>
        /// Builds a square of 2 × GETPOINT_RANGE pixels around the point and converts its four
        /// corners back to map coordinates, returned through vtsMouseMap. It then searches that
        /// area on the given layer across the client IDs from GetMapClientIDs(false). The corners
        /// run clockwise on screen from top-left, the same order GetMouseMapRect uses.
        /// </summary>
        protected CAMObjects SearchPolyMouse( int LayerNo, IVertex vtMouse, out CVertices vtsMouseMap )
        {
            vtsMouseMap = new CVertices();
            MapCtrl Map = m_RsnCommon.MapCtrl1;
            CMapLayerLists CinLayerLists = new CMapLayerLists();
            CMapLayerList ListInList = new CMapLayerList( -1 );
            ListInList.LayerList.Add( LayerNo );
            CinLayerLists.Add( ListInList );
            // The point is converted to pixels first, so the search margin stays a fixed number of
            // screen pixels at any zoom.
            CIVertex vtMouseP = Map.MapXYToPixel( vtMouse );
            CVertices vtsMouse = new CVertices();

            vtsMouse.Add( vtMouseP.X - GETPOINT_RANGE, vtMouseP.Y - GETPOINT_RANGE );
            vtsMouse.Add( vtMouseP.X + GETPOINT_RANGE, vtMouseP.Y - GETPOINT_RANGE );
            vtsMouse.Add( vtMouseP.X + GETPOINT_RANGE, vtMouseP.Y + GETPOINT_RANGE );
            vtsMouse.Add( vtMouseP.X - GETPOINT_RANGE, vtMouseP.Y + GETPOINT_RANGE );
            foreach ( IVertex vt in vtsMouse )
            {
                vtsMouseMap.Add( Map.PixelToMapXY( vt ) );
            }
            CMapIntList IntIDs = m_RsnCommon.GetMapClientIDs( false );
            return Map.AreaSearchEx( IntIDs, CinLayerLists, AreaSearchMode.SmMapList, 0, false, true, null, vtsMouseMap );
        }
        #endregion

		#region protected CAMObject CreateGroup(CAMObject am1, CAMObject am2)
        /// <summary>
        /// Combines two objects into a new group on the edit layer and adds it to the map. Each
        /// member is replaced by the map's own copy through GetItem. If either argument is null, an
        /// empty CAMObject is returned and nothing is added.
        /// </summary>
        protected CAMObject CreateGroup( CAMObject am1, CAMObject am2 )
        {
            CAMObject am = new CAMObject();
            if ( am1 == null || am2 == null )
            {
                return am;
            }
            am.Type = FigureType.Group;
            CUGroup ug = new CUGroup();
            am.ULayerObject = ug;
            ug.LayerNo = m_EditLayer;
            ug.ULayerObjects.Add( GetItem( am1 ) );
            ug.ULayerObjects.Add( GetItem( am2 ) );
            
            // The group Flag is 1 when GairoFlg or KijnTakuFlg is "1" and 2 otherwise; other data
            // kinds leave Flag unchanged.
            switch ( m_EditData.Type )
            {
                case DataKind.Rsn:
                    CRsnData rd = m_EditData as CRsnData;
                    if ( rd.GairoFlg == "1" )
                    {
                        ug.Flag = 1;
                    }
                    else
                    {
                        ug.Flag = 2;
                    }
                    break;
                case DataKind.Hjn:
                    CHjnData hd = m_EditData as CHjnData;
                    if ( hd.KijnTakuFlg == "1" )
                    {
                        ug.Flag = 1;
                    }
                    else
                    {
                        ug.Flag = 2;
                    }
                    break;
            }
            m_RsnCommon.MapCtrl1.AddItem( am, true );
            return am;
        }
        #endregion
		#region protected CAMObject GetItem( CAMObject am )
        /// <summary>
        /// Returns the first object of the map's lookup, since CAMObjects index from 1, or the
        /// argument itself when the map finds nothing.
        /// </summary>
        protected CAMObject GetItem( CAMObject am )
        {
            CAMObjects ams = m_RsnCommon.MapCtrl1.GetItem( am );
            if ( ams != null && ams.Count > 0 )
            {
                return ams[1];
            }
            return am;
        }
        #endregion

        #region protected void GetCrossLinerPoint(CSelectAM sAM, IVertex vt, CVertices vts, ArrayList List)
        /// <summary>
        /// Collects on-line candidate points on the outline of sAM.Child and, for a polygon, on
        /// each of its inner rings. If the child already has a modified copy in m_UpdateItems, that
        /// copy's vertices are used, so vertices inserted earlier in this edit are taken into
        /// account.
        /// </summary>
        protected void GetCrossLinerPoint(
            CSelectAM sAM, 
            IVertex vt, 
            CVertices vts, 
            ArrayList List )
        {
            if ( sAM == null || 
                 sAM.Child == null || 
                 vt == null || 
                 List == null )
            {
                return;
            }
            CVertices vtsTest = sAM.Child.Vertices;

            // 連動して変更 点の移動一括
            // 一括の時は、交差上線は、連動した線の交差線
            CAMObject amTemp = sAM.Child;
            int nIndex = m_UpdateItems.IndexOf( sAM.Child.LinkCode );
            // Entries in m_UpdateItems are counted from 1, so a found entry is any value above 0.
            if ( nIndex > 0 )
            {
                amTemp = m_UpdateItems[nIndex];
            }
            vtsTest = amTemp.Vertices;

            GetCrossLinerPoint( sAM, vt, vts, vtsTest, 0, List );
            if ( amTemp.Type == ActiveMap.Map.MapObject.FigureType.Poly )
            {
                CUPoly up = amTemp.ULayerObject as CUPoly;
                if ( up != null &&
                    up.InVerticesList != null )
                {
                    // InVerticesList is also 1-based; its rings are passed as ring index 1 to
                    // Count, while the outline above used 0.
                    for ( int i = 1; i <= up.InVerticesList.Count; i++ )
                    {
                        GetCrossLinerPoint( sAM, vt, vts, up.InVerticesList[i], i, List );
                    }
                }
            }
            
        }
        /// <summary>
        /// Walks the ring edge by edge, from vertex i to i+1 and from the last vertex back to the
        /// first. For a Line child the closing edge is skipped, so a 4-vertex polygon tests edges
        /// 1-2, 2-3, 3-4 and 4-1, while a 4-vertex line tests only the first three. Each point
        /// GetCrossLinerFunction returns for vt that lies inside vts is added, marked as on-line,
        /// with ring index nInIndex and edge start i.
        /// </summary>
        protected void GetCrossLinerPoint(
            CSelectAM sAM, 
            IVertex vt, 
            CVertices vts, 
            CVertices vtsTest, 
            int nInIndex,
            ArrayList List )
        {
            CLineData ld = null;
            CLinerFunction lf = null;
            IVertex PointTo = null;

            if ( sAM == null || 
                sAM.Child == null || 
                vt == null || 
                List == null ||
                vtsTest == null )
            {
                return;
            }

            for ( int i = 1; i <= vtsTest.Count; i++ )
            {
                if ( sAM.Child.Type == ActiveMap.Map.MapObject.FigureType.Line
                    && i == vtsTest.Count )
                {
                    return;
                }

			    if ( i == vtsTest.Count )
			    {
				    // The closing edge pairs the last vertex with vertex 1.
				    ld = new CLineData( vtsTest[i], vtsTest[1] );
			    }
			    else
			    {
				    ld = new CLineData( vtsTest[i], vtsTest[i + 1] );					
			    }

                // 頂点同士が同じ場合、計算出来ない
                lf = ld.GetCrossLinerFunction( vt, ref PointTo );
                if ( lf != null && 
                    PointTo != null && 
                    CMapSearch.SearchMapPoly( vts, PointTo, true, true, 1 ) )
                {
                    // GetNewObject stores a separate copy of the point, so the candidate does not
                    // share PointTo.
                    CSelectPoint.SetSelectPoint( List, PointTo.GetNewObject(), sAM.Child, sAM.Parent, nInIndex, i, true );
                }
            }
        }
        #endregion

        #region protected int GetIndexOfInPoint( CAMObject am, IVertex vt )
        /// <summary>
        /// Turns a vertex on an inner ring into an index counted across the whole polygon: the
        /// outline's vertex count, plus the counts of earlier rings, plus the vertex's position in
        /// its ring. With a 10-vertex outline, a 4-vertex first ring and vt second in the second
        /// ring, the result is 10 + 4 + 2 = 16. It returns 0 when am's layer object is not a CUPoly
        /// with inner rings, and the sum of all counts when vt is on no ring.
        /// </summary>
        protected int GetIndexOfInPoint( CAMObject am, IVertex vt )
        {
            int nRet = 0;
            CVertices vts = null;
            CUPoly up = am.ULayerObject as CUPoly;
            int nCount = 0;
            if ( up != null &&
                up.InVerticesList != null )
            {
                nCount = up.Vertices.Count;
                for ( int i = 1; i <= up.InVerticesList.Count; i++ )
                {
                    vts = up.InVerticesList[i];
                    nRet = vts.IndexOf( vt );
                    if ( nRet > 0 )
                    {
                        nCount = nCount + nRet;
                        break;
                    }
                    nCount = nCount + vts.Count;
                }
            }
            
            return nCount;
        }
        

        #endregion

        #region protected ArrayList GetSimItem(ArrayList amList)
        /// <summary>
        /// Outside simulation mode, the list is returned unchanged. In simulation mode, an entry is
        /// kept when its child comes from the simulation map client or carries a Flag other than
        /// the edit city code. Objects of the edit city code on other clients, and entries without
        /// a child, are dropped.
        /// </summary>
        protected ArrayList GetSimItem( ArrayList amList )
        {
            if ( !m_RsnCommon.SimMode )
            {
                return amList;
            }
            ArrayList aftList = new ArrayList();
            foreach ( CSelectAM sAM in amList )
            {
                if ( sAM.Child != null )
                {
                    if ( sAM.Child.MapClientID == m_RsnCommon.SimMapClientID )
                    {
                        aftList.Add( sAM );
                    }
                    else if ( sAM.Child.ULayerObject.Flag != m_RsnCommon.EditCityCode )
                    {
                        aftList.Add( sAM );
                    }
                }
            }
            return aftList;
        }
        #endregion

        #region protected CVertices GetMouseMapRect()
        /// <summary>
        /// Converts the cursor box's top-left and bottom-right pixel corners to map coordinates and
        /// returns all four corners in SearchPolyMouse's order. The box comes from the last mouse
        /// move, so a search before any move uses the empty box at the origin.
        /// </summary>
        protected CVertices GetMouseMapRect()
        {
            MapCtrl Map = m_RsnCommon.MapCtrl1;
            CVertices mt = new CVertices();
            CIVertex vt1, vt2;
            vt1 = Map.PixelToMapXY( new CIVertex( m_rtMouse.Left, m_rtMouse.Top ) );
            vt2 = Map.PixelToMapXY( new CIVertex( m_rtMouse.Right, m_rtMouse.Bottom ) );
            mt.Add( vt1 );
            mt.Add( vt2.X, vt1.Y );
            mt.Add( vt2 );
            mt.Add( vt1.X, vt2.Y );
            return mt;
        }
        #endregion

        #region protected void SetMouseRect( bool bDisp )
        /// <summary>
        /// Shows or hides the cursor box by setting the flag and invalidating the last box area
        /// grown by 4 pixels. Application.DoEvents then processes pending messages, including the
        /// queued repaint, before the method returns.
        /// </summary>
        protected void SetMouseRect( bool bDisp )
        {
            MapCtrl Map = m_RsnCommon.MapCtrl1;
            this.m_bDrawMouse = bDisp;
            Rectangle rt = m_rtMouse;
            rt.Inflate( 4, 4 );
            Map.Invalidate( rt );
            System.Windows.Forms.Application.DoEvents();
        }
        #endregion

        #region protected string GetMsgText()
        /// <summary>
        /// Picks the status prompt from the action mode first and the operation mode second.
        /// Combinations not listed return null; for example, action mode Add with operation AddLine
        /// matches no inner case.
        /// </summary>
        protected string GetMsgText()
        {
            string strText = null;
            switch ( m_ActionMode )
            {
                case EditActionMode.Add:
                    switch ( m_EditOpMode )
                    {
                        case EditOpMode.Add:
                            // For adding, the prompt depends on the data kind; other kinds get no
                            // prompt, and map data in MapText mode asks for a single position.
                            switch ( m_EditData.Type )
                            {
                                case DataKind.Rsn:
                                    strText = "路線価線を入力して下さい。"
                                           + "左ｸﾘｯｸ：点の追加／右ｸﾘｯｸ：ｷｬﾝｾﾙ／左ﾀﾞﾌﾞﾙｸﾘｯｸ：決定";
                                    break;
                                case DataKind.Hjn:
                                    strText = "登録位置を指示して下さい。右クリック：キャンセル";
                                    break;
                                case DataKind.Rij:
                                    strText = "図形を入力して下さい。"
                                           + "左ｸﾘｯｸ：点の追加／右ｸﾘｯｸ：ｷｬﾝｾﾙ／左ﾀﾞﾌﾞﾙｸﾘｯｸ：決定";
                                    break;
                                case DataKind.Map:
                                    if ( m_MapMode == MapEditMode.MapText )
                                    {
                                        strText = "登録位置を指示して下さい。右クリック：キャンセル";
                                    }
                                    else
                                    {
                                        strText = "図形を入力して下さい。"
                                           + "左ｸﾘｯｸ：点の追加／右ｸﾘｯｸ：ｷｬﾝｾﾙ／左ﾀﾞﾌﾞﾙｸﾘｯｸ：決定";
                                    }
                                    break;
                            }
                            break;
                    }
                    break;
                case EditActionMode.AddLine:
                    switch ( m_EditOpMode )
                    {
                        case EditOpMode.AddLine:
                            strText = "路線価線を入力して下さい。"
                                        + "左ｸﾘｯｸ：点の追加／右ｸﾘｯｸ：ｷｬﾝｾﾙ／左ﾀﾞﾌﾞﾙｸﾘｯｸ：決定";
                            break;
                    }
                    break;
                case EditActionMode.Search:
                case EditActionMode.SearchNoCancel:
                    switch ( m_EditOpMode )
                    {
                        case EditOpMode.GetData:
                        case EditOpMode.SearchData:
                        case EditOpMode.SearchDataSuccession:
                        case EditOpMode.SearchColoringData:
                        case EditOpMode.SearchJitenDraw:
                            strText = "図形を指示して下さい。右クリック：キャンセル";
                            break;
                        case EditOpMode.DeletePoint:
                            strText = "削除する点を指示して下さい。右クリック：キャンセル";
                            break;
                        case EditOpMode.Delete:
                            strText = "削除する図形を指示して下さい。右クリック：キャンセル";
                            break;
                        case EditOpMode.MovePoint:
                            strText = "移動する点を指示して下さい。右クリック：キャンセル";
                            break;
                        case EditOpMode.Move:
                        case EditOpMode.MoveAll:
                        case EditOpMode.MoveText:
                            strText = "移動する図形を指示して下さい。右クリック：キャンセル";
                            break;
                        case EditOpMode.AddPoint:
                            strText = "点を追加する位置を指示して下さい。右クリック：キャンセル";
                            break;
                        case EditOpMode.AddLine:
                            strText = "路線価線図形を指示して下さい。右クリック：キャンセル";
                            break;
                        case EditOpMode.Combine:
                            strText = "統合する図形を指示して下さい。左ｸﾘｯｸ：統合する図形を指示／右ｸﾘｯｸ：図形選択終了";
                            break;
                        case EditOpMode.Separate:
                            strText = "分割する図形を指示して下さい。左ｸﾘｯｸ：分割する図形を指示／右ｸﾘｯｸ：ｷｬﾝｾﾙ";
                            break;
                    }
                    break;
                case EditActionMode.Certify:
                    switch ( m_EditOpMode )
                    {
                        case EditOpMode.Add:
                            strText = "この図形を登録しますか？"
                                    + "左クリック：決定／右クリック：キャンセル";
                            break;
                        case EditOpMode.Delete:
                            strText = "この図形を削除してよろしいですか？"
                                    + "左クリック：決定／右クリック：キャンセル";
                            break;
                        case EditOpMode.MovePoint:
                            strText = "点を左ｸﾘｯｸ：移動開始／移動先で左ｸﾘｯｸ：決定／移動中の右ｸﾘｯｸ：ｷｬﾝｾﾙ"
                                    + "／右ｸﾘｯｸ：完了";
                            break;
                        case EditOpMode.MoveAll:
                            strText = "ﾏｳｽ移動：図形移動／左ｸﾘｯｸ：決定／右ｸﾘｯｸ：ｷｬﾝｾﾙ";
                            break;
                        case EditOpMode.Move:
                        case EditOpMode.MoveText:
                            strText = "ﾏｳｽ移動：図形移動／左ｸﾘｯｸ：決定／右ｸﾘｯｸ：ｷｬﾝｾﾙ";
                            break;
                        case EditOpMode.DeletePoint:
                            strText = "この点を削除してよろしいですか？"
                                    + "左クリック：決定／右クリック：キャンセル";
                            break;
                        case EditOpMode.AddPoint:
                            strText = "この位置に点を追加してよろしいですか？"
                                    + "左クリック：決定／右クリック：キャンセル";
                            break;
                        case EditOpMode.Combine:
                            strText = "統合する図形を指示して下さい。左ｸﾘｯｸ：統合する図形を指示／右ｸﾘｯｸ：図形選択終了";
                            break;

                    }
                    break;
                case EditActionMode.CertifyPoint:
                    switch ( m_EditOpMode )
                    {
                        case EditOpMode.DeletePoint:
                            strText = "この点を削除してよろしいですか？"
                                    + "左クリック：決定／右クリック：キャンセル";
                            break;
                    }
                    break;
                case EditActionMode.SelectTrace:
                    // The trace prompt is the same for every operation mode.
                    strText = "ﾄﾚｰｽを実行しますか？"
                        + "左ｸﾘｯｸ：決定/ｽﾍﾟｰｽｷｰ：次のﾄﾚｰｽを表示"
                        + "/右ｸﾘｯｸ：ｷｬﾝｾﾙ/Enter：入力完了";

                    break;
                case EditActionMode.Separate:
                    strText = "分割線を入力して下さい。"
                              + "左ｸﾘｯｸ：線入力／左ﾀﾞﾌﾞﾙｸﾘｯｸ：入力終了／右ｸﾘｯｸ：ｷｬﾝｾﾙ";
                    break;
                case EditActionMode.MoveAllPoint:
                    strText = "移動する位置を指示して下さい。"
                        + "移動先で左ｸﾘｯｸ：決定／右ｸﾘｯｸ：ｷｬﾝｾﾙ";
                    break;

            }

            return strText;
        }
        #endregion
		
		#region protected void SetColorLight()
        /// <summary>
        /// Switches the map and the user layers to their light colors, moves the edit layer forward
        /// in the draw order, and records the state in bColorLight, which EditEnd resets.
        /// </summary>
        protected void SetColorLight()
        {
            m_RsnCommon.SetMapColorLight();
            m_EditFigure.SetULayerColorLight();
            SetULayerToFront( m_EditLayer );
            m_EditFigure.bColorLight = true;
        }
		#endregion
		
		#region protected void SetULayerToFront(int LayerNo)
        protected void SetULayerToFront( int LayerNo )
        {
            MapCtrl Map = m_RsnCommon.MapCtrl1;
            // The draw-order value 40 is passed to the map for this layer.
            Map.SetULayerDrawOrder( LayerNo, 40 );
        }
		#endregion

		#region protected void SetDrawPoint(int LayerNo, DrawPointMode mode)
        /// <summary>
        /// Sets how the map draws vertex marks of the layer's figures for every client from
        /// GetMapClientIDs(false), with this object as the attribute's DrawPoint. Delete becomes
        /// UserDelete with size 14, and Normal becomes UserNormal with POINT_RECT_SIZE (6). Other
        /// modes, such as None from EditEnd, are passed on unchanged. Rij data targets polygon
        /// figures; every other kind targets UFigureType.Ef.
        /// </summary>
        protected void SetDrawPoint( int LayerNo, DrawPointMode mode )
        {
            CDrawPointAttr DrawPointAttr = new CDrawPointAttr();
            DrawPointAttr.PointMode = mode;
            DrawPointAttr.PointWidth = 1;

            if ( mode == DrawPointMode.Delete )
            {
                DrawPointAttr.PointSize = 14;		// ×図形サイズ
                DrawPointAttr.PointMode = DrawPointMode.UserDelete;
            }
            else if ( mode == DrawPointMode.Normal )
            {
                DrawPointAttr.PointSize = POINT_RECT_SIZE;
                DrawPointAttr.PointMode = DrawPointMode.UserNormal;
            }
            DrawPointAttr.DrawPoint = this;
            CMapIntList IntIDs = m_RsnCommon.GetMapClientIDs( false );
            foreach ( int ID in IntIDs )
            {
                if ( m_EditData.Type == DataKind.Rij )
                {
                    m_RsnCommon.MapCtrl1.SetULayerDrawPointAttr( ID, LayerNo, UFigureType.Poly, DrawPointAttr );
                }
                else
                {
                    m_RsnCommon.MapCtrl1.SetULayerDrawPointAttr( ID, LayerNo, UFigureType.Ef, DrawPointAttr );
                }
            }
        }
		#endregion
		
		#region protected void DeleteAttr(CAMObject am, CCommonData EditData, bool bGetData)
        /// <summary>
        /// Deletes the attribute record linked to am; with bGetData, the record is loaded first.
        /// For DataKind.Rij data, SetRijNull then runs on new CRsnData and CHjnData objects for the
        /// edit city code and JkoNo, DelFactorByRij runs for that JkoNo, and the code-list entries
        /// are removed last. JkoNo is read after Delete, so it must already be filled in, by
        /// GetData or by the caller.
        /// </summary>
        protected void DeleteAttr( CAMObject am, CCommonData EditData, bool bGetData )
        {
            EditData.LinkCode = am.LinkCode;
            if ( bGetData )
            {
                EditData.GetData();
            }
            EditData.Delete();

            // 道路
            if ( EditData.Type == DataKind.Rij )
            {
                CJkoData jkod = EditData as CJkoData;
                if ( jkod != null )
                {
                    // 路線価線のﾚｺｰﾄ更新
                    CRsnData rsnd = new CRsnData( m_EditFigure );
                    rsnd.SetRijNull( m_RsnCommon.EditCityCode, jkod.JkoNo );
                    m_RsnCommon.DelFactorByRij( jkod.JkoNo );

                    // 標準地のﾚｺｰﾄ更新
                    CHjnData hjnd = new CHjnData( m_EditFigure );
                    hjnd.SetRijNull( m_RsnCommon.EditCityCode, jkod.JkoNo );
                }
            }

            // コードリスト削除
            DelFlagList( am, EditData );
        }
        #endregion

        #region protected void DelFlagList(CAMObject am, CCommonData EditData)
        /// <summary>
        /// Runs only for data whose IsFlag is set. For each child of am with the data's figure
        /// type, it removes the code-list entry built from the edit city code and the child's
        /// LinkCode.
        /// </summary>
        protected void DelFlagList( CAMObject am, CCommonData EditData )
        {
            CAMObjects ams = null;
            if ( EditData.IsFlag )
            {
                ams = GetSubItems( am, EditData.GetFigureType() );
                if ( ams != null )
                {
                    foreach ( CAMObject subam in ams )
                    {
                        m_RsnCommon.DelCodeList( m_RsnCommon.EditCityCode, subam.LinkCode, EditData.Type );
                    }
                }
            }
        }
        #endregion

        #region protected void UpdateAttr(CAMObject am, CCommonData EditData, CCommonData UpdateData)
        /// <summary>
        /// Handles only DataKind.Rij edits of a group. For each polygon child, it searches the
        /// UpdateData layer of the default client inside the polygon outline, collects groups that
        /// have a search-result child of UpdateData's figure type, and passes them with the
        /// CJkoData to UpdateByRij. A polygon whose search finds nothing ends the whole method, so
        /// later polygon children are not processed.
        /// </summary>
        protected void UpdateAttr( CAMObject am, CCommonData EditData, CCommonData UpdateData )
        {
            if ( am == null ||
                EditData == null ||
                EditData.Type != DataKind.Rij ||
                UpdateData == null )
            {
                return;
            }

            MapCtrl Map = m_RsnCommon.MapCtrl1;
            CUPoly up = null;
            CJkoData jkod = EditData as CJkoData;

            CUGroup ug = am.ULayerObject as CUGroup;
            if ( ug == null ||
                 jkod == null )
            {
                return;
            }
            foreach ( CAMObject subam in ug.ULayerObjects )
            {
                if ( subam.Type == FigureType.Poly )
                {
                    // 一筆地図と関連付ける
                    up = subam.ULayerObject as CUPoly;
                    if ( up != null )
                    {
                        CMapLayerLists CinLayerLists = new CMapLayerLists();
                        CMapLayerList ListInList = new CMapLayerList( -1 );
                        ListInList.LayerList.Add( m_RsnCommon.GetLayerNo( UpdateData.Type, m_RsnCommon.EditCityCode ) );
                        CinLayerLists.Add( ListInList );
                        CMapIntList IntIDs = new CMapIntList();
                        IntIDs.Add( Map.DefaultMapClientID );
                        CAMObjects ams = Map.AreaSearchEx( IntIDs, CinLayerLists, AreaSearchMode.SmMapList, 0, false, true, null, up.Vertices );
                        if ( ams.Count < 1 )
                        {
                            return;
                        }
                        CAMObjects updateams = new CAMObjects();
                        FigureType type = UpdateData.GetFigureType();
                        foreach ( CAMObject tam in ams )
                        {
                            if ( tam.Type == FigureType.Group )
                            {
                                // ug is reassigned here, but the outer foreach took its enumerator
                                // from the original group when the loop began, so the outer loop
                                // keeps walking the first group's children.
                                ug = tam.ULayerObject as CUGroup;
                                if ( ug != null )
                                {
                                    foreach ( CAMObject uam in ug.ULayerObjects )
                                    {
                                        if ( uam.SearchResult && uam.Type == type )
                                        {
                                            updateams.Add( tam );
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if ( updateams == null )
                        {
                            return;
                        }
                        UpdateData.UpdateByRij( m_RsnCommon.EditCityCode, updateams, jkod );
                    }
                }
            }
        }
        #endregion

        #region protected DialogResult InputRijAttr(CCommonData EditData, ArrayList strNumsOn, ArrayList strNumsOff)
        /// <summary>
        /// Asks for Rij attributes in two dialogs shown over the main form: first the number,
        /// seeded from EditData.Num and given the on and off number lists, then the map layer
        /// selection. Cancel in either dialog returns Cancel at once. JkoNo is written before the
        /// second dialog, so cancelling there keeps the new number while Yuto stays unchanged.
        /// Input that is not Rij data, or not a CJkoData, returns Cancel without any dialog.
        /// </summary>
        protected DialogResult InputRijAttr( CCommonData EditData, ArrayList strNumsOn, ArrayList strNumsOff )
        {
            DialogResult result = DialogResult.Cancel;
            CJkoData data = null;
            if ( EditData == null ||
                 EditData.Type != DataKind.Rij )
            {
                return result;
            }

            data = EditData as CJkoData;
            if ( data == null )
            {
                return result;
            }
            // The using blocks dispose each dialog, even on the early returns.
            using ( frmInputNum fInput = new frmInputNum( this.m_RsnCommon ) )
            {
                fInput.InputText = EditData.Num;
                fInput.StrNumsOn = strNumsOn;
                fInput.StrNumsOff = strNumsOff;
                result = fInput.ShowDialog( m_RsnCommon.MainForm );
                if ( result == DialogResult.Cancel )
                {
                    return result;
                }
                data.JkoNo = fInput.InputText;
            }

            using ( frmMapLayerSelect fMap = new frmMapLayerSelect( this.m_RsnCommon, m_EditData.Type ) )
            {
                result = fMap.ShowDialog( m_RsnCommon.MainForm );
                if ( result == DialogResult.Cancel )
                {
                    return result;
                }
                data.Yuto = fMap.Youto;
            }
            return result;
        }
        #endregion
		
		#region protected void SetAddRijPoly(CULayerObject UObj, CCommonData EditData)
        /// <summary>
        /// Fills in a newly added Rij polygon: edit layer, edit city code as Flag,
        /// CEnvInfo.RIJ_BORDER_COLOR with width 3, and fill color and style derived from the data's
        /// Yuto. Anything other than a polygon with Rij data is left untouched.
        /// </summary>
        protected void SetAddRijPoly( CULayerObject UObj, CCommonData EditData )
        {
            if ( UObj == null || UObj.Type != UFigureType.Poly )
            {
                return;
            }
            if ( EditData == null || EditData.Type != DataKind.Rij )
            {
                return;
            }

            CJkoData data = EditData as CJkoData;

            CUPoly UObject = UObj as CUPoly;
            UObject.LayerNo = m_EditLayer;
            UObject.Flag = m_RsnCommon.EditCityCode;
            UObject.BorderColor = CEnvInfo.RIJ_BORDER_COLOR;
            UObject.BorderWidth = 3;
            UObject.FillColor = CJkoData.GetFillColor( data.Yuto );
            UObject.FillStyle = CJkoData.GetFillStyle( data.Yuto );
        }
		#endregion
		
		#region public bool EditULayer(CULayerEditContents ULayerEditContents)
        /// <summary>
        /// Handles a map edit on the edit layer so the user can snap to existing vertices. This
        /// applies for Add, AddPoint (only in Edit action mode), MovePoint and AddLine, with Rij
        /// data or in AddLine, when the edited object has the expected figure type. It finds
        /// vertices of search-result figures near the clicked point, or falls back to on-line
        /// points if there are none. With candidates, it cancels the map's edit, suspends map
        /// editing, switches to SelectPoint and returns true; every other path returns false.
        /// </summary>
        public bool EditULayer( CULayerEditContents ULayerEditContents )
        {
            CVertices vts = null;
            IVertex vt = null;
            m_bAddCancel = false;
            switch ( this.m_EditOpMode )
            {
				case EditOpMode.AddPoint:
                case EditOpMode.Add:
                case EditOpMode.MovePoint:
				case EditOpMode.AddLine:
                    if ( m_EditOpMode == EditOpMode.AddPoint &&
                         m_ActionMode != EditActionMode.Edit )
                    {
                        return false;
                    }

                    // 道路と路線価の時は、編集線をたどって頂点を追加できる機能追加のため、
                    // 編集モードが路線価単独モードと違いキャンセル処理をする。
                    if ( m_EditOpMode != EditOpMode.AddLine && 
                        m_EditData.Type != DataKind.Rij )
                    {
                        return false;
                    }
					
                    if ( ULayerEditContents.AMObject == null ||
                        ULayerEditContents.AMObject.Type != m_EditData.GetFigureType() )
                    {
                         return false;
                    }
					
					// Candidates from an earlier click are discarded, even if this call then finds
					// none.
					m_SelectTraces.Clear();

                    // 先に登録した頂点を選択した場合、頂点を引く
                    if ( ULayerEditContents.EditMode == ULayerEditMode.Delete )
                    {
                        // A delete on a point picked earlier removes it from m_KeepTraces. If that
                        // point was an on-line point, the matching vertex is also deleted from
                        // each modified copy in m_UpdateItems, which undoes the insertion
                        // UpdatePoint queued for it.
                        CSelectPoint select = CSelectPoint.GetSelectPoint( m_KeepTraces, ULayerEditContents.EditPoint );
                        if ( select != null &&
                             select.bOnline )
                        {
                            int nRet = 0;
                            CAMObject amTemp = null;
                            foreach ( CAMObject am in select.AMObjects )
                            {
                                // 一括場合
                                nRet = m_UpdateItems.IndexOf( am.LinkCode );
                                if ( nRet > 0 )
                                {
                                    amTemp = m_UpdateItems[nRet];
                                    if ( amTemp.Vertices != null )
                                    {
                                        nRet = amTemp.Vertices.IndexOf( select.vtPoint );
                                        if ( nRet > 0 )
                                        {
                                            amTemp.Vertices.Delete( nRet );
                                        }
                                    }
                                    
                                }
                            }
                            
                            
                        }
                        CSelectPoint.Remove( m_KeepTraces, ULayerEditContents.EditPoint );
                        return false;

                    }

                    MapCtrl Map = m_RsnCommon.MapCtrl1;
                    // vts receives the 20-pixel search square in map coordinates, and the vertex
                    // tests below reuse it.
                    CAMObjects ams = SearchPolyMouse( m_EditLayer, ULayerEditContents.EditPoint, out vts );
                    ArrayList SelectList = GetResultItem( ams, true );

                    // シミュレーション表示されている場合、実態を優先する
                    SelectList = GetSimItem( SelectList );


                    if ( SelectList.Count < 1 )
                    {
                         return false;
                    }
					
					// 対象が1件しない対応
                    if ( m_EditOpMode == EditOpMode.MovePoint )
                    {
					    // In MovePoint mode, the figure being moved (m_SelectItemSub) is removed
					    // from the candidates, so its own vertices are not offered. If nothing
					    // else remains, the method returns false.
					    ArrayList delList = new ArrayList();
                        if ( m_SelectItemSub != null )
                        {
						    for ( int i = 0; i < SelectList.Count; i++ )
						    {
							    CSelectAM sam = SelectList[i] as CSelectAM;
							    if ( sam.Child != null )
							    {
								    if ( sam.Child.LinkCode == m_SelectItemSub.LinkCode )
								    {
									    delList.Add( sam );
								    }
							    }
						    }
							
						    foreach ( CSelectAM sam in delList )
						    {
							    SelectList.Remove( sam );
						    }
						    if ( SelectList.Count < 1 )
						    {
							    return false;
						    }
                        }
                    }

                    // Each outline vertex of a candidate child that lies inside the search square
                    // becomes a candidate, with ring index 0 and its 1-based vertex index;
                    // inner-ring vertices follow with ring index i. Coordinates are copied into a
                    // new CIVertex, so the candidate keeps its own point.
                    foreach ( CSelectAM sAM in SelectList )
                    {
                        if ( sAM.Child == null )
                        {
                            continue;
                        }
                        CVertices vtsSelect = sAM.Child.Vertices;
                        if ( vtsSelect != null )
                        {
                            for ( int i = 1; i <= vtsSelect.Count; i++ )
                            {
                                vt = vtsSelect[i];
                                if ( CMapSearch.SearchMapPoly( vts, vt, true, true, 1 ) )
                                {
                                    CSelectPoint.SetSelectPoint( m_SelectTraces, new CIVertex( vt.X, vt.Y ), sAM.Child, sAM.Parent, 0, i, false );
                                }
                            }
                            
                            // ポリゴンの内部線
                            if ( sAM.Child.Type == FigureType.Poly )
                            {
                                CUPoly up = sAM.Child.ULayerObject as CUPoly;
                                if ( up != null &&
                                     up.InVerticesList != null )
                                {
                                    for ( int i = 1; i <= up.InVerticesList.Count; i++ )
                                    {
                                        vtsSelect = up.InVerticesList[i];
                                        for ( int j = 1; j <= vtsSelect.Count; j++ )
                                        {
                                            vt = vtsSelect[j];
                                            if ( CMapSearch.SearchMapPoly( vts, vt, true, true, 1 ) )
                                            {
                                                CSelectPoint.SetSelectPoint( m_SelectTraces, new CIVertex( vt.X, vt.Y ), sAM.Child, sAM.Parent, i, j, false );
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }


                    // 線上超え対応 
                    if ( m_SelectTraces.Count < 1)
                    {
                        // On-line points are searched only when no vertex lies inside the square,
                        // so a nearby vertex takes precedence over a point on an edge.
                        foreach ( CSelectAM sAM in SelectList )
                        {
                            this.GetCrossLinerPoint( sAM, ULayerEditContents.EditPoint, vts, m_SelectTraces );
                        }
                    }

                    if ( m_SelectTraces.Count < 1 )
                    {
                        return false;
                    }
					
                    // The clicked point is kept so SelectPoint can hand it back to the map when
                    // the user cycles past the last candidate.
                    m_KeepEditPoint.X = ULayerEditContents.EditPoint.X;
                    m_KeepEditPoint.Y = ULayerEditContents.EditPoint.Y;

                    // 選択ルーチンに遷移
                    m_SelectTraceIndex = 0;
                    // When selection ends, SelectPoint returns to m_BeforeActionMode, captured in
                    // EditStart. m_bMouseUpFlg makes MouseUpProcL ignore one left mouse-up first.
                    m_ActionMode = EditActionMode.SelectPoint;
                    m_bMouseUpFlg = true;
                    // Cancel is set before the vertex check below, so the map edit stays cancelled
                    // even when that check returns false.
                    ULayerEditContents.Cancel = true;
					
                    vts = ULayerEditContents.AMObject.Vertices;
                    if ( vts == null )
                    {
                         return false;
                    }
                    // Add with at least two vertices already entered also offers polygon tracing
                    // with the space key.
                    if ( m_EditOpMode == EditOpMode.Add && vts.Count >= 2 )
                    {
                        m_RsnCommon.SetMainText("頂点を選択して下さい。"
                                                  + "左ｸﾘｯｸ：決定/右ｸﾘｯｸ：ｷｬﾝｾﾙ/ｽﾍﾟｰｽ：多角形をﾄﾚｰｽ/Enter：入力完了" );
                    }
                    else if ( m_EditOpMode == EditOpMode.MovePoint )
                    {
                        m_RsnCommon.SetMainText("頂点を選択して下さい。"
                                                  + "左ｸﾘｯｸ：決定/右ｸﾘｯｸ：ｷｬﾝｾﾙ" );
                    }
                    else
                    {
                        m_RsnCommon.SetMainText("頂点を選択して下さい。"
                                                  + "左ｸﾘｯｸ：決定/右ｸﾘｯｸ：ｷｬﾝｾﾙ/Enter：入力完了" );
                    }
                    m_bDoing = false;
                    // The map's edit stays suspended until SelectPoint calls ResumeEditULayer.
                    Map.SuspendEditULayer();
                    return true;
                default:
                    return false;
            }
        }
		#endregion

        private bool FlagFilter(int Flag, string LinkCode)
        {
            // Returns true when LinkCode equals the LinkCode of m_SelectItemSub or, failing that,
            // of m_SelectItem. A null selection or a null link code never matches.
            bool bRet = false;
            if ( m_SelectItemSub != null &&
                 m_SelectItemSub.LinkCode != null &&
                 m_SelectItemSub.LinkCode == LinkCode )
            {
                bRet = true;
            }

            if ( !bRet &&
                m_SelectItem != null &&
                m_SelectItem.LinkCode != null &&
                m_SelectItem.LinkCode == LinkCode )
            {
                bRet = true;
            }
            return bRet;
        }

		#region protected int SelectPoint(bool bLeft)
        /// <summary>
        /// Finishes or advances the vertex selection started by EditULayer. On a left click it
        /// restores the previous action mode, hands the chosen candidate to the map as the edit
        /// point, keeps it in m_KeepTraces, queues it through UpdatePoint when it is an on-line
        /// point, and resumes map editing. On a right click it moves to the next candidate and
        /// repaints, or after the last one hands back the clicked point and resumes. It returns 1
        /// when selection ends in MovePoint mode and 2 otherwise.
        /// </summary>
        protected int SelectPoint( bool bLeft )
        {
            MapCtrl Map = m_RsnCommon.MapCtrl1;
            CSelectPoint sp = null;

            if ( bLeft )
            {
                // 選択された場合
                m_ActionMode = m_BeforeActionMode;
                // An index past the list, as with an empty list, just resumes without setting an
                // edit point.
                if ( m_SelectTraceIndex < m_SelectTraces.Count )
                {
                    sp = m_SelectTraces[m_SelectTraceIndex] as CSelectPoint;
                    if ( sp != null )
                    {

                        // 保持しておく多角形の線上
                        Map.SetULayerEditPoint( sp.vtPoint );

                        // 次回選んだ多角形のトレース対応
                        m_KeepTraces.Add( sp );

                        // 線上を超えて登録して図形の対応
                        if ( sp.bOnline )
                        {
                            // UpdatePoint inserts the point into the figure's modified copy in
                            // m_UpdateItems, which GetCrossLinerPoint reads on later clicks.
                            UpdatePoint( sp );
                        }
                    }
                }

                Map.ResumeEditULayer();
                m_RsnCommon.SetMainText( m_strText );

                if ( m_EditOpMode == EditOpMode.MovePoint )
                {
                    return 1;
                }
            }
            else
            {
                // 選択取消しの場合、先に選択されたのを選択する
                m_SelectTraceIndex++;

                // 最後に達した場合は、最初に戻る
                if ( m_SelectTraceIndex >= m_SelectTraces.Count )
                {
                    // With three candidates, right clicks show indexes 1 and 2; the third right
                    // click reaches 3, which equals the count, so selection ends here with the
                    // original clicked point.
                    m_ActionMode = m_BeforeActionMode;

                    // 保持しておく多角形の線上
                    Map.SetULayerEditPoint( m_KeepEditPoint );

                    Map.ResumeEditULayer();

                    m_RsnCommon.SetMainText( m_strText );
                    if ( m_EditOpMode == EditOpMode.MovePoint )
                    {
                        return 1;
                    }
                }
                else
                {
                    // The repaint makes MapCtrl1_Paint draw the mark at the new index.
                    Map.Invalidate();
                }
            }
            return 2;
        }
		#endregion
				
		#region protected CVertices GetPoints( EditOpMode mode, CAMObject am, bool bCopy )
        /// <summary>
        /// Returns the line or polygon outline of am, either the live vertex list or, with bCopy, a
        /// copy. A line copy in DeletePoint mode loses its first and last vertices, so a 5-vertex
        /// line yields its 3 inner vertices. Null input, other figure types or a missing layer
        /// object give an empty list, never null.
        /// </summary>
        protected CVertices GetPoints( EditOpMode mode, CAMObject am, bool bCopy )
        {
            CVertices vts = null;

            if ( am == null )
            {
                return new CVertices();
            }
            switch ( am.Type )
            {
                case FigureType.Line:
                    CULine ul = am.ULayerObject as CULine;
                    if ( ul != null )
                    {
                        if ( bCopy )
                        {
                            vts = ul.Vertices.GetNewObject();
                            if ( mode == EditOpMode.DeletePoint )
                            {
                                vts.Delete( 1 );
                                vts.Delete( vts.Count );
                            }
                        }
                        else
                        {
                            vts = ul.Vertices;
                        }
                    }
                    break;
                case FigureType.Poly:
                    CUPoly up = am.ULayerObject as CUPoly;
                    if ( up != null )
                    {
                        if ( bCopy )
                        {
                            vts = up.Vertices.GetNewObject();
                        }
                        else
                        {
                            vts = up.Vertices;
                        }
                    }
                    break;
            }
            if ( vts == null )
            {
                vts = new CVertices();
            }
            return vts;
        }
		#endregion

        #region protected void MovePoint()
        /// <summary>
        /// Starts dragging the vertex at m_SelectIndex in m_SelectItems. The edit layer becomes
        /// read-only, group editing acts on parents, the pointer is cleared, the point's first
        /// parent and child are selected, and the vertex index is passed to MoveItemPoint. The
        /// layer and pointer changes are already made when a missing point or object ends the
        /// method early.
        /// </summary>
        protected void MovePoint()
        {
            MapCtrl Map = m_RsnCommon.MapCtrl1;

            string strCaption = null;
            CSelectPoint sp = null;

            Map.EditUlayer( m_EditLayer, ULayerModeEnum.ReadOnly );


			Map.UGroupEditMode = GroupEditMode.Parent;

            // マウスポインター変更
            Map.MousePointer = null;

            sp = CSelectPoint.GetEachPoint( m_SelectItems, m_SelectIndex );
            if ( sp == null )
            {
                return;
            }

            if ( sp.AMObjects.Count < 1 ||
                 sp.AMParents.Count < 1 )
            {
                return;
            }
            // Only the first parent and the first child are used, even when the point belongs to
            // several objects.
            Map.SetSelectItem( sp.AMParents[1], sp.AMObjects[1].LinkCode );

			
			// 親
			CVertices vts = sp.AMObjects[1].Vertices;
			if ( vts == null )
			{
				return;
			}
            int nIndex = vts.IndexOf( sp.vtPoint );
            // For Rij data, a vertex not on the outline is searched in the inner rings and turned
            // into a combined index the same way GetIndexOfInPoint does: outline count, plus
            // earlier ring counts, plus the position in the ring. Other kinds pass the outline
            // index unchanged.
            if ( m_EditData.Type == DataKind.Rij && nIndex < 1 )
            {
                // 30xxで始まる専用品目の頂点取得対応
                int nCount = 0;
                CUPoly up = sp.AMObjects[1].ULayerObject as CUPoly;
                nIndex = vts.Count;
                if ( up != null &&
                    up.InVerticesList != null )
                {
                    for ( int i = 1; i <= up.InVerticesList.Count; i++ )
                    {
                        vts = up.InVerticesList[i];
                        nCount = vts.IndexOf( sp.vtPoint );
                        if ( nCount > 0 )
                        {
                            nIndex = nIndex + nCount;
                            break;
                        }
                        nIndex = nIndex + vts.Count;
                    }
                }
            }

            // Kept so EditULayer leaves this figure's own vertices out of the snap candidates
            // while it is being moved.
            m_SelectItemSub = sp.AMObjects[1];

            m_ActionMode = EditActionMode.MovePoint;
            Map.MoveItemPoint( nIndex );

            strCaption = "移動する位置を指示して下さい。"
                       + "移動先で左ｸﾘｯｸ：決定／右ｸﾘｯｸ：ｷｬﾝｾﾙ";
            m_RsnCommon.SetMainText( strCaption );
        }
        #endregion
		#region protected ArrayList GetResultItemPoint(CAMObjects ams, CVertices vtsMouse)
        protected ArrayList GetResultItemPoint( CAMObjects ams, CVertices vtsMouse )
        {
            // Same as the overload below with bFlg false.
            return GetResultItemPoint( ams, vtsMouse, false );
        }
        #endregion
		#region protected ArrayList GetResultItemPoint(CAMObjects ams, CVertices vtsMouse, bool bFlg)
        /// <summary>
        /// Turns search results into selection points. Every vertex of a search-result child of the
        /// edit figure type that lies inside vtsMouse is added as an on-line entry, outline first
        /// (ring 0), then inner rings. With bFlg, scanning stops at the first hit: a hit on the
        /// outline ends that group's children, and a hit on an inner ring ends that child's rings.
        /// </summary>
        protected ArrayList GetResultItemPoint( CAMObjects ams, CVertices vtsMouse, bool bFlg )
        {
            ArrayList List = new ArrayList();
            FigureType Type = FigureType.None;
            CVertices vts = null;
            IVertex vt = null;
            bool bFind = false;

            Type = m_EditData.GetFigureType();
            foreach ( CAMObject am in ams )
            {
                if ( am.Type == FigureType.Group )
                {
                    CUGroup ug = am.ULayerObject as CUGroup;
                    if ( ug == null )
                    {
                        continue;
                    }
                    foreach ( CAMObject subam in ug.ULayerObjects )
                    {
                        if ( subam.Type == Type &&
                            subam.SearchResult )
                        {
                            vts = subam.Vertices;
                            if ( vts != null )
                            {
                                bFind = false;
                                // 外輪
                                for ( int i = 1; i <= vts.Count; i++ )
                                {
                                    vt = vts[i];
                                    if ( CMapSearch.SearchMapPoly( vtsMouse, vt, true, true, 1 ) )
                                    {
                                        CSelectPoint.SetSelectPoint( List, vt, subam, am, 0, i, true );
                                        if ( bFlg )
                                        {
                                            bFind = true;
                                            break;
                                        }
                                    }
                                }
                                if ( bFind )
                                {
                                    break;
                                }

                                // ポリゴンの内部線
                                if ( subam.Type == FigureType.Poly )
                                {
                                    CUPoly up = subam.ULayerObject as CUPoly;
                                    if ( up != null &&
                                         up.InVerticesList != null )
                                    {
                                        for ( int i = 1; i <= up.InVerticesList.Count; i++ )
                                        {
                                            vts = up.InVerticesList[i];
                                            bFind = false;
                                            for ( int j = 1; j <= vts.Count; j++ )
                                            {
                                                vt = vts[j];
                                                if ( CMapSearch.SearchMapPoly( vtsMouse, vt, true, true, 1 ) )
                                                {
                                                    CSelectPoint.SetSelectPoint( List, vt, subam, am, i, j, true );
                                                    if ( bFlg )
                                                    {
                                                        bFind = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            if ( bFind )
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return List;
        }
        #endregion
		
		#region protected void EditPointAll(IVertex vtMap)
        /// <summary>
        /// Moves every selected vertex to vtMap in the map's current copy of its parent group, then
        /// writes the group back with UpdateItem. A selection point is skipped unless it has as
        /// many parents as objects. NotInvalidate is true while the loop runs. An exception from
        /// UpdateItem is caught, so the remaining groups are still processed.
        /// </summary>
        protected void EditPointAll( IVertex vtMap )
        {
            CSelectPoint sp = null;
            CAMObject amp = null;
            CAMObject amc = null;
            CAMObjects ams = null;
            CVertices vts = null;
            CUGroup ug = null;
            IVertex vt = null;
            ArrayList Items = (ArrayList)m_SelectItems.Clone();
            
            MapCtrl Map = m_RsnCommon.MapCtrl1;
            Map.NotInvalidate = true;

            int nIndex = 0;
            for ( int i = 0; i < Items.Count; i++ )
            {
                sp = Items[i] as CSelectPoint;
                if ( sp != null && sp.AMObjects.Count == sp.AMParents.Count )
                {
                    for ( int j = 1; j <= sp.AMObjects.Count; j++ )
                    {
                        amc = sp.AMObjects[j];
                        amp = sp.AMParents[j];
                        // The parent is looked up again in the map and its current copy replaces
                        // the stored one; a parent the map no longer returns is skipped.
                        ams = Map.GetItem( amp );
                        if ( ams.Count < 1 )
                        {
                            continue;
                        }
                        amp = ams[1];

                        // 子検索                        
                        ug = amp.ULayerObject as CUGroup;
                        if ( ug == null )
                        {
                            continue;
                        }
                        foreach ( CAMObject am in ug.ULayerObjects )
                        {
                            if ( am.LinkCode != amc.LinkCode )
                            {
                                continue;
                            }
                            vts = am.Vertices;
                            if ( vts == null )
                            {
                                break;
                            }
                            nIndex = vts.IndexOf( sp.vtPoint );
                            // A vertex not found on a polygon's outline is looked up in the inner
                            // rings; vts then refers to the ring that holds it, so the write below
                            // changes that ring.
                            if ( nIndex < 1 && am.Type == FigureType.Poly )
                            {
                                CUPoly up = am.ULayerObject as CUPoly;
                                if ( up == null ||
                                    up.InVerticesList == null )
                                {
                                    continue;
                                }
                                // ポリゴンの内部線
                                bool bFind = false;
                                for ( int k = 1; k <= up.InVerticesList.Count; k++ )
                                {
                                    vts = up.InVerticesList[k];
                                    nIndex = vts.IndexOf( sp.vtPoint );
                                    if ( nIndex > 0 )
                                    {
                                        bFind = true;
                                        break;
                                    }
                                }
                                if ( !bFind )
                                {
                                    continue;
                                }
                            }
                            // Writing through vts changes the vertex inside the map's copy of the
                            // group, and UpdateItem then stores that copy.
                            vt = vts[nIndex];
                            vt.X = vtMap.X;
                            vt.Y = vtMap.Y;
                        }
                        try
                        {
                            Map.UpdateItem( amp, true );
                        }
                        catch
                        {
                        }
                    }
                }
            }

            Map.NotInvalidate = false;
        }
        #endregion
		
		#region protected void UpdatePoint( CSelectPoint sp )
        /// <summary>
        /// 連動して動かす一括対応
        /// </summary>
        /// <param name="sp">選択されたポイント</param>
        protected void UpdatePoint( CSelectPoint sp )
        {
            // For each object of the point whose Flag is the edit city code and that has a vertex
            // index for it, the point is inserted right after that vertex in the object's entry in
            // m_UpdateItems. The object is added first if it has no entry yet. With a vertex index
            // of 3, the new point becomes vertex 4, and repeated calls for the same object keep
            // working on the same entry.
            int nIndex = 0;
            int nTempIndex = 0;
            CAMObject amtemp = null;
            CVertices vts = null;
            foreach ( CAMObject am in sp.AMObjects )
            {
                if ( am.ULayerObject.Flag == m_RsnCommon.EditCityCode )
                {
                    nIndex = sp.GetVertexIndex( am.LinkCode );
                    if ( nIndex >= 1 )
                    {
                        nTempIndex = m_UpdateItems.IndexOf( am.LinkCode );
                        if ( nTempIndex > 0 )
                        {
                            amtemp = m_UpdateItems[nTempIndex];
                        }
                        else
                        {
                            amtemp = am;
                            m_UpdateItems.Add( amtemp );
                        }
                        vts = sp.GetVertices( amtemp );
                        if ( vts != null )
                        {
                            vts.Insert( sp.vtPoint.X, sp.vtPoint.Y, nIndex + 1 );
                        }
                    }
                }
            }
        }
        #endregion

        #region  描画
        /// <summary>
        /// 選択点の描画．
        /// </summary>
        /// <param name="g"></param>
        /// <param name="vt"></param>
        private void DrawMarkPoint(Graphics g, IVertex vt)
        {
            // Fills a 10-pixel circle in MARK_COLOR centred on vt: the rectangle starts 5 pixels
            // left of and above the point. Null input draws nothing.
            if (g == null || vt == null)
                return;
            Rectangle rt = new Rectangle((vt.X - 5), vt.Y - 5, GETPOINT_RANGE, GETPOINT_RANGE);
            using (var br = new System.Drawing.SolidBrush(MARK_COLOR))
            {
                g.FillEllipse(br, rt);
            }
        }
        #endregion

        #region protected void DrawMoveAllPoint( Graphics g )
        /// <summary>
        /// Draws rubber lines while points are moved together. For each selected point and each of
        /// its objects, two 3-pixel black lines run from the mouse to the vertices before and after
        /// the point, wrapping at the ends. In a 5-vertex ring, point 1 connects to vertices 5 and
        /// 2, and point 5 to vertices 4 and 1.
        /// </summary>
        protected void DrawMoveAllPoint( Graphics g )
        {
            // 一括移動 ずっと線を描く
            if ( m_SelectItems == null )
            {
                return;
            }
            CSelectPoint sp = null;
            CVertices vts = null;
            int nIndex = 0;
            int nCopy = 0;
            Point p1 = new Point( 0, 0 );
            Point p2 = new Point( 0, 0 );
            Pen pen = new Pen( Color.Black, 3.0f );
            int nCopyX = 0;
            int nCopyY = 0;
            MapCtrl Map = m_RsnCommon.MapCtrl1;
            for ( int i = 0; i < m_SelectItems.Count; i++ )
            {
                sp = m_SelectItems[i] as CSelectPoint;
                if ( sp != null )
                {
                    foreach ( CAMObject am in sp.AMObjects )
                    {
                        vts = sp.GetVertices( am );
                        if ( vts != null )
                        {
                            nIndex = vts.IndexOf( sp.vtPoint );
                            // Only a found vertex (an index greater than 0) is drawn.
                            if ( nIndex > 0 )
                            {
                                // 1頂点目は終了を考慮
                                p1.X = m_ptMouse.X;
                                p1.Y = m_ptMouse.Y;

                                if ( nIndex == 1 )
                                {
                                    nCopy = vts.Count;
                                }
                                else
                                {
                                    nCopy = nIndex - 1;
                                }
                                Map.MapXYToPixel( vts[nCopy].X, vts[nCopy].Y, out nCopyX, out nCopyY );
                                p2.X = nCopyX;
                                p2.Y = nCopyY;
                                g.DrawLine( pen, p1, p2 );

                                if ( nIndex == vts.Count )
                                {
                                    nCopy = 1;
                                }
                                else
                                {
                                    nCopy = nIndex + 1;
                                }
                                Map.MapXYToPixel( vts[nCopy].X, vts[nCopy].Y, out nCopyX, out nCopyY );
                                p2.X = nCopyX;
                                p2.Y = nCopyY;
                                g.DrawLine( pen, p1, p2 );

                            }
                        }
                    }
                }
            }
            pen.Dispose();

        }
        #endregion

        #region  共有
        protected CAMObject CreateText(CAMObject am, CCommonData EditData, bool bAdd)
        {
            // Builds a label from the data number: Rsn data from a line, Rij from a polygon, Hjn
            // from a symbol; other kinds give null. With bAdd, a non-null label is added to the
            // map through AddItem with false.
            CAMObject result = null;
            switch (EditData.Type)
            {
                case DataKind.Rsn:
                    result = this.CreateTextOfLine(am, EditData);
                    break;
                case DataKind.Rij:
                    result = this.CreateTextOfPoly(am, EditData);
                    break;
                case DataKind.Hjn:
                    result = this.CreateTextOfSymb(am, EditData);
                    break;
            }
            if (bAdd && null != result)
            {
                this.m_RsnCommon.MapCtrl1.AddItem(result, false);
            }
            return result;
        }
        #endregion

        #region  路線価または標準地
        /// <summary>
        /// 路線価の図形から文字を生成
        /// </summary>
        /// <param name="am"></param>
        /// <param name="EditData"></param>
        /// <returns></returns>
        private CAMObject CreateTextOfLine(CAMObject am, CCommonData EditData)
        {

            // Places the data number as a label at the middle of the line's longest segment,
            // rotated to that segment's angle. Lengths and angles use coordinates scaled by the
            // correction factors CMapCalc.GetHosei returns for the first vertex; the final offset
            // is scaled back. Invalid input returns an empty CAMObject.
            CAMObject result = new CAMObject();
            
            CVertices distinctPoint = null;
            CVertices Orientationspoint = null;
            CVertices BeforeconPoint = new CVertices();


            IVertex Point, Point1;
            IVertex Point2 = null;
            IVertex CenterPoint = null;
            IRect GetPointRect = null;

            ArrayList dis = new ArrayList();

            double dHoseiX = 0, dHoseiY = 0;
            double dHalfWidth, dHalfHeight;
            double dis_buff = 0;
            double angle_buff = 0;

            int nmaxIndex = 0;
            int minIndex = 0;

            CEnvInfo envinfo = this.m_RsnCommon.EnvInfo;

            // 空チェック
            if (null == am || am.Type != FigureType.Line)
            {
                return result;
            }
            CULine uline = am.ULayerObject as CULine;
            if (null == uline)
            {
                return result;
            }


            MapCtrl map = this.m_RsnCommon.MapCtrl1;


            // 図形情報取得
            distinctPoint = CCalculation.GetDistinctVertices(uline.Vertices, true);
            // Point is first the line's first original vertex, where the correction factors are
            // taken.
            Point = uline.Vertices[1];


            // 図形補正値取得
            CMapCalc.GetHosei(Point, ref dHoseiX, ref dHoseiY);
            //補正飲み図形
            Reversible_Convertpoint(1, distinctPoint, BeforeconPoint, dHoseiX, dHoseiY);

            // dis is a 0-based ArrayList whose entry k holds the length from corrected vertex k+1
            // to k+2, so n distinct vertices give n-1 lengths.
            for (int j = 1; j < BeforeconPoint.Count; j++)
            {
                Point1 = BeforeconPoint[j];
                Point2 = BeforeconPoint[j + 1];
                dis_buff = CCalculation.GetDistance(Point1, Point2);
                dis.Add(dis_buff);
            }

            CCalculation.GetUpperLowerValue(dis, typeof(double), ref nmaxIndex, ref minIndex);
            // The increment turns the ArrayList position of the longest length into the 1-based
            // index of that segment's first vertex: lengths 5, 12 and 7 give position 1, and so
            // vertices 2 and 3.
            nmaxIndex++;
            Point1 = BeforeconPoint[nmaxIndex];
            Point2 = BeforeconPoint[nmaxIndex + 1];
            //中心座標
            CenterPoint = new CIVertex();
            CenterPoint.X = (Point1.X + Point2.X) / 2;
            CenterPoint.Y = (Point1.Y + Point2.Y) / 2;

            Point = new CIVertex();
            // The label starts at the midpoint of the longest segment in original map coordinates,
            // taken from the uncorrected distinct vertices.
            Point.X = (distinctPoint[nmaxIndex].X + distinctPoint[nmaxIndex + 1].X) / 2;
            Point.Y = (distinctPoint[nmaxIndex].Y + distinctPoint[nmaxIndex + 1].Y) / 2;

            result.Type = FigureType.Text;
            CUText ltext = new CUText();
            result.ULayerObject = ltext;

            ltext.X = Point.X;
            ltext.Y = Point.Y;
            ltext.LayerNo = uline.LayerNo;
            ltext.ForeColor = envinfo.RsnFont.ForeColor;
            ltext.Text = EditData.Num;
            // The size is fixed at 30; the color and font come from the environment's RsnFont
            // settings.
            ltext.Size = 30;
            ltext.FontName = envinfo.RsnFont.FontName;
            ltext.Flag = this.m_RsnCommon.EditCityCode;

            // The map measures the label's footprint. Half its width and height, scaled into
            // corrected units, set the offset used to shift the text along the segment.
            Orientationspoint = map.GetUTextPoint(ltext);
            GetPointRect = CMapFunc.GetPointRect(Orientationspoint);

            //Orz計算用補正値
            dHalfWidth = GetPointRect.Width / 2;
            dHalfWidth *= dHoseiX;
            dHalfHeight = GetPointRect.Height / 2;
            dHalfHeight *= dHoseiY;

            // 図形始終点の並びで角度取得を変更する
            if (Point1.X == Point2.X)
            {
                // For a vertical segment, the angle is taken from the point with the lower Y to
                // the one with the higher Y.
                if (Point1.Y >= Point2.Y)
                {
                    angle_buff = CCalculation.GetAngle(Point2, Point1, true);
                }
                else
                {
                    angle_buff = CCalculation.GetAngle(Point1, Point2, true);
                }
            }
            else if (Point1.Y != Point2.Y)
            {
                // A sloped segment is measured from its left point to its right point. A
                // horizontal segment matches neither branch and keeps the angle 0.
                if (Point1.X <= Point2.X)
                {
                    angle_buff = CCalculation.GetAngle(Point1, Point2, true);
                }
                else
                {
                    angle_buff = CCalculation.GetAngle(Point2, Point1, true);
                }
            }

            // Point1 and Point2 are reused as the two ends of a half-width vector centred on the
            // origin: with a half width of 40 they are (-40,0) and (40,0) before rotation.
            Point1.X = (int)(dHalfWidth * -1);
            Point1.Y = 0;
            Point2.X = (int)(dHalfWidth);
            Point2.Y = 0;
            distinctPoint.Clear();
            distinctPoint.Add(Point1);
            distinctPoint.Add(Point2);
            Orientations(distinctPoint, BeforeconPoint, angle_buff);
            // For angles between 90 and 270 degrees the second rotated end is used, otherwise the
            // first. At angle 0 that is (-40,0), so the anchor moves 40 corrected units back along
            // the segment.
            if (angle_buff > 90 && angle_buff < 270)
            {
                Point1 = BeforeconPoint[2];
            }
            else
            {
                Point1 = BeforeconPoint[1];
            }

            distinctPoint.Clear();
            distinctPoint.Add(Point1);
            // The chosen offset is divided by the correction factors to return to map units and
            // added to the label position. An offset of -40 with a factor of 2 moves X by -20.
            Reversible_Convertpoint(2, distinctPoint, BeforeconPoint, dHoseiX, dHoseiY);

            ltext.X = ltext.X + BeforeconPoint[1].X;
            ltext.Y = ltext.Y + BeforeconPoint[1].Y;

            // The angle is stored truncated to a short.
            ltext.Orientation = (short)angle_buff;

            return result;
        }
        /// <summary>
        /// 路線価専用品目、道路、都市計画の図形から文字を生成
        /// </summary>
        /// <param name="am"></param>
        /// <param name="EditData"></param>
        /// <returns></returns>
        private CAMObject CreateTextOfPoly(CAMObject am, CCommonData EditData)
        {
            // Builds a black label of size 160 with the data number for a polygon. It starts at
            // the centre of the outline's bounding box; after the map measures the text, half the
            // width is subtracted from X and half the height is added to Y. Invalid input returns
            // an empty CAMObject.
            CAMObject result = new CAMObject();
            IRect pointRect = null;
            IVertex Point = null;


            // 空チェック
            if (null == am || am.Type != FigureType.Poly)
            {
                return result;
            }
            CUPoly upoly = am.ULayerObject as CUPoly;
            if (null == upoly)
            {
                return result;
            }
            MapCtrl map = this.m_RsnCommon.MapCtrl1;
           
            //ポリゴンの中心座標
            pointRect = CMapFunc.GetPointRect(upoly.Vertices);

            Point = new CIVertex();
            Point.X = (pointRect.Left + pointRect.Right) / 2;
            Point.Y = (pointRect.Bottom + pointRect.Top) / 2;

            result.Type = FigureType.Text;
            CUText ltext = new CUText();
            result.ULayerObject = ltext;

            ltext.X = Point.X;
            ltext.Y = Point.Y;
            ltext.LayerNo = upoly.LayerNo;
            ltext.ForeColor = Color.Black;
            ltext.Text = EditData.Num;
            ltext.Size = 160;
            ltext.Flag = this.m_RsnCommon.EditCityCode;

            CVertices Orientationspoint = map.GetUTextPoint(ltext);
            pointRect = CMapFunc.GetPointRect(Orientationspoint);


            ltext.X = ltext.X - (pointRect.Width / 2);
            ltext.Y = ltext.Y + (pointRect.Height / 2);

            return result;
        }
        /// <summary>
        /// 標準地の図形から文字を生成
        /// </summary>
        /// <param name="am"></param>
        /// <param name="EditData"></param>
        /// <returns></returns>
        private CAMObject CreateTextOfSymb(CAMObject am, CCommonData EditData)
        {
            // Puts the data number at the symbol's position, in the HjnFont color and font at size
            // 30, then adds half the measured text height to Y; X stays at the symbol's X. Invalid
            // input returns an empty CAMObject.
            CAMObject result = new CAMObject();

            CEnvInfo envinfo = this.m_RsnCommon.EnvInfo;
            
            // 空チェック
            if (null == am || am.Type != FigureType.Symb)
            {
                return result;
            }
            CUSymb usymb = am.ULayerObject as CUSymb;
            if (null == usymb)
            {
                return result;
            }
			MapCtrl map = this.m_RsnCommon.MapCtrl1;


            result.Type = FigureType.Text;
            CUText ltext = new CUText();
            result.ULayerObject = ltext;

            ltext.X = usymb.X;
            ltext.Y = usymb.Y;
            ltext.LayerNo = usymb.LayerNo;
            ltext.ForeColor = envinfo.HjnFont.ForeColor;
            ltext.Text = EditData.Num;
            ltext.Size = 30;
            ltext.FontName = envinfo.HjnFont.FontName;
            ltext.Flag = this.m_RsnCommon.EditCityCode;

            CVertices Orientationspoint = map.GetUTextPoint(ltext);
            IRect pointRect = CMapFunc.GetPointRect(Orientationspoint);

            ltext.Y = ltext.Y + (pointRect.Height / 2);

            return result;
        }

        /// <summary>
        /// 補正値を判定して座標に飲ます//Y軸反転
        /// </summary>
        /// <param name="nType">1:補正 2:戻し</param>
        /// <param name="BeforePoint">補正前図形</param>
        /// <param name="AfterPoint">補正後図形</param>
        /// <param name="dHoseiX">X補正値</param>
        /// <param name="dHoseiY">Y補正値</param>
        /// <returns></returns>
        private void Reversible_Convertpoint(int nType, CVertices BeforePoint, CVertices AfterPoint, double dHoseiX, double dHoseiY)
        {
            // Type 1 multiplies each vertex by the correction factors and type 2 divides by them,
            // truncating to int. With factors 1.5 and 2, (10,10) becomes (15,20) under type 1, and
            // (15,20) returns to (10,10) under type 2. AfterPoint is cleared before the loop, so
            // it must be a different list from BeforePoint.
            int X = 0;
            int Y = 0;

            if (null == BeforePoint || null == AfterPoint)
                return;

            AfterPoint.Clear();

            for (int i = 1; i <= BeforePoint.Count; i++)
            {
                if (1 == nType)
                {
                    X = (int)(BeforePoint[i].X * dHoseiX);
                    Y = (int)(BeforePoint[i].Y * dHoseiY);
                }
                else if (2 == nType)
                {
                    X = (int)(BeforePoint[i].X / dHoseiX);
                    Y = (int)(BeforePoint[i].Y / dHoseiY);
                }
                AfterPoint.Add(X, Y);
            }
        }
        /// <summary>
        /// 多角形を回転（返還後のため反転状態）
        /// </summary>
        /// <param name="BeforePoint">反転ずみ座標値</param>
        /// <param name="AfterPoint">結果格納先</param>
        /// <param name="degree">回転角</param>
        private void Orientations(CVertices BeforePoint, CVertices AfterPoint, double degree)
        {
            // Rotates each point about the origin by degree, using the standard rotation formulas
            // with int truncation. At 90 degrees, (10,0) becomes (0,10). AfterPoint is cleared
            // before the loop, so it must be a different list from BeforePoint.
            int X = 0;
            int Y = 0;
            double d = degree * Math.PI / 180;
            if (null == BeforePoint || null == AfterPoint)
                return;

            AfterPoint.Clear();
            for (int i = 1; i <= BeforePoint.Count; i++)
            {
                X = (int)(BeforePoint[i].X * Math.Cos(d) - BeforePoint[i].Y * Math.Sin(d));
                Y = (int)(BeforePoint[i].Y * Math.Cos(d) + BeforePoint[i].X * Math.Sin(d));
                AfterPoint.Add(X, Y);
            }
        }

        #endregion

		#region 点マーク描画用
		/// <summary>
		/// 描画ポイント描画時の設定
		/// </summary>
		/// <remarks>
		/// 編集図形の描画ポイントの、
		/// 描画サイズ、描画幅、描画色、線スタイルを設定している。
		/// </remarks>
		public void DrawPoint(Graphics g, Point pt, Pen pen, CDrawPointAttr DrawPointAttr, CAMObject am) 
		{
			// In AddPoint and DeletePoint modes, normal marks of objects whose Flag is not the
			// edit city code are not drawn. A normal mark is a white square with a black outline.
			// A delete mark is a black X across the same square: size 6 gives a half size of 3, so
			// the square spans pt ± 3, and size 14 spans pt ± 7.
			switch ( m_EditOpMode )
			{
				case EditOpMode.AddPoint:				// 点の追加
				case EditOpMode.DeletePoint:			// 点の削除
					if ( DrawPointAttr.PointMode == DrawPointMode.UserNormal
						&& am.ULayerObject.Flag != m_RsnCommon.EditCityCode )
					{
						return;
					}
					break;
			}

            short size = DrawPointAttr.PointSize; 
            short hsize = (short)(size / 2);

			// The width, color and dash style are set on the pen that is passed in, so it stays
			// changed after this call.
			pen.Width = DrawPointAttr.PointWidth;       // 線のサイズ
			pen.Color = Color.Black;                    // 色
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

			switch ( DrawPointAttr.PointMode )          // 描画モードで分岐
			{
				case DrawPointMode.UserNormal:          // 通常表示
					Rectangle rct = new Rectangle(pt.X - hsize, pt.Y - hsize, size, size);
					g.FillRectangle( Brushes.White, rct );
					g.DrawRectangle( pen, rct );
					break;
				case DrawPointMode.UserDelete:          // 削除表示
					Point from = new Point( pt.X - hsize, pt.Y - hsize);                
					Point to = new Point( pt.X + hsize, pt.Y + hsize );                 
					g.DrawLine( pen, from, to );       
					from.Y = pt.Y + hsize;                                           		
					to.Y   = pt.Y - hsize;                                            		
					g.DrawLine( pen, from, to );       
					break;
			}
		}
		#endregion
		#endregion
		
	}
}
