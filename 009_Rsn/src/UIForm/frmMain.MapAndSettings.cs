/*
 * Implements the main map form's behaviour: it lays out the map, zoom box and status text, runs
 * the startup sequence, reacts to map control events, and routes toolbar buttons and menu items to
 * dialogs and to the helpers m_RsnCommon, m_MainCommand and m_EditFigure. Map views are recorded
 * through m_RsnCommon.SaveMapState, but the shared flag bMapSteteUndo holds those saves back while
 * a mouse button is down, and MouseUp saves once at the end. Zoom changes made in code detach the
 * Zoom or SelectedIndexChanged handler around the assignment, so that the change does not re-enter
 * the handler. The m_bZoomRect flag links the rectangle-zoom menu to the mouse, zoom and
 * mode-change handlers. The m_bColorMenuEnabled flag, set while coloring runs, stops
 * SetMenuEnabled from turning menus back on.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Threading;
using ActiveMap.Map.MapObject;

namespace Rsn.UIForm
{
	/// <summary>
	/// frmMain の概要の説明です。
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form
	{
		#region テキスト表示領
        /// <summary>
        /// Returns txtMain typed only as Control, so callers outside the form can reach the status
        /// text box through this property.
        /// </summary>
        public Control MainTextCntl
        {
            get { return this.txtMain; }
        } 
		#endregion

        #region Access DA
        /// <summary>
        /// Hands out the form's own daMRsn adapter object, so any change callers make to its
        /// commands or connection also affects the form's adapter.
        /// </summary>
        public OleDbDataAdapter DAMRsn
        {
            get
            {
                return this.daMRsn;
            }
        }
        /// <summary>
        /// Hands out the form's own daMRuiji adapter object, in the same way as DAMRsn.
        /// </summary>
        public System.Data.OleDb.OleDbDataAdapter DAMRuiji
        {
            get
            {
                return this.daMRuiji;
            }
        }
        #endregion

        /// <summary>
        /// Reads the Checked state of the scroll option menu item. The load handler hides that
        /// item, so the user cannot toggle it from the menu, and the value only changes if code
        /// sets Checked.
        /// </summary>
        public bool OptScrollMode
        {
            get
            {
                return this.mnuOptScroll.Checked;
            }
        }

		/// <summary>
		/// Stacks the controls vertically. The map starts at y=28 with a 2-pixel margin on each
		/// side, and its height leaves room for the zoom combo plus 30 pixels. The zoom combo sits
		/// 2 pixels below the map, and the text box fills the rest of that row. Example: with a
		/// 1000x700 client area and a 20-pixel-high combo, the map is 996x650 at (2,28) and ends at
		/// 678. The combo top is then 680, and the text box width is 1000-190-2=808.
		/// </summary>
		private void frmMain_Resize(object sender, System.EventArgs e)
		{
                     // 地図コントロール
			MapCtrl1.Location = new System.Drawing.Point(
				2, 
				28);
			// The height is computed from the combo's current Height, which this handler never
			// changes, so the map and the combo row always fit the client area together.
			MapCtrl1.Size = new System.Drawing.Size(
				this.ClientRectangle.Width - 4,
				this.ClientRectangle.Height - cboZoom.Height - 30);

                     // ズーム数値
			cboZoom.Top = MapCtrl1.Bottom + 2;
			// The width is fixed here, before the text box width below is computed from it.
			// Reversing these steps would size the text box against the old combo width.
			cboZoom.Width = 190;

                     // テキスト
			txtMain.Width = this.ClientRectangle.Width - cboZoom.Width - 2;
			// Places the text box 2 pixels to the right of the combo and level with it. If the
			// combo sits at x=0, the text box starts at x=192.
			txtMain.Location = new Point(
				cboZoom.Right + 2,
				cboZoom.Top);
		}

		/// <summary>
		/// If m_bExit is already set, the close proceeds and Exit() is never called, because
		/// &amp;&amp; short-circuits. Otherwise Exit() decides, and a false result cancels the
		/// close.
		/// </summary>
		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!m_bExit && !Exit())
			{
				e.Cancel = true;
			}
		}

		#region フォームロード（シミュレーションモード）
		/// <summary>
		/// Runs the startup order: shared settings, then mode and environment, then the map state,
		/// then a jump to the edit city, then table and layer preparation. After that, menus are
		/// adjusted, the undo history is reseeded, the window is maximized, the bird's-eye and zoom
		/// options are applied, and the group name is shown in the title.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			// The wait cursor covers all the data and map setup below, and the cursor is put back
			// to Default once the attribute points are stored.
			this.Cursor = Cursors.WaitCursor;

              	// CombinRsnFlg is static and shared with other classes. It is reset first and
              	// becomes true only when AppCity.exe exists in the application's startup folder.
              	CRsnCommon.CombinRsnFlg = false;
			// Path.Combine joins the startup folder and the file name with the right separator, so
			// the check looks beside the running executable and not in the current directory.
			string cityfile = Path.Combine(Application.StartupPath,"AppCity.exe" );
			if (File.Exists(cityfile ))
			{ 
				CRsnCommon.CombinRsnFlg = true;
			}

                     // RsnCommonの各種変数を初期化
			m_RsnCommon.InitInfo();

                     // シミュレーションモード
			m_RsnCommon.SetSimMode(false);
			// The environment is applied after simulation mode has been switched off by
			// SetSimMode(false), so it is set up for normal mode.
			m_RsnCommon.SetEnvironment();
			// マウススクロールモードの設定
			CRsnCommon.ChangeMouseScroollMode(1);		// Default

			// Clearing the flag lets the Zoom and Position handlers save map states as the map
			// moves during setup. While it is true, they skip SaveMapState.
			m_RsnCommon.bMapSteteUndo = false;

                     // 地図の状態を初期化
			m_RsnCommon.SaveMapState();

			// Hiding the item keeps the user from toggling it, so OptScrollMode keeps whatever
			// Checked state the designer gave it.
			this.mnuOptScroll.Visible = false;
              	
			// 現在の縮尺を指定
			m_RsnCommon.JumpCity( m_RsnCommon.EditCityCode );
			// 名称/読みの毎年度テーブルのバージョンアップ
			m_RsnCommon.VersionUp_RsnK_AttMdb();
			// 基本路線／地区区分線の格納
			m_RsnCommon.WriteMapView0052DataDay( m_RsnCommon.EditCityCode );

			// 図形情報を初期化
			m_EditFigure.SetULayerDraw();

                     // 属性地点情報を格納
			m_RsnCommon.SetMapAttrInfo();	

			// The cursor is restored here, before the menu and window adjustments that follow,
			// which do not need the wait cursor.
			this.Cursor = Cursors.Default;
              
              	// 面積表示オプションは初期状態がチェックON
			mnuOptAreaOn.Checked = true;

                     // テキスト
			this.mnuOptText.Visible = false;

			// 登録削除メニューはマスクする
			this.mnuSetUnInst.Visible = false;

			// 地図の状態を初期化
			m_RsnCommon.ClearMapState();
			// The history is cleared and then one state is saved after all the setup jumps. This
			// leaves the view reached by startup as the first saved state, instead of the
			// intermediate views stored earlier in this handler.
			m_RsnCommon.SaveMapState();

			// Maximizing raises Resize, so the map control already fills the screen before the
			// bird's-eye and zoom handlers below run against it.
			WindowState = FormWindowState.Maximized;

			// 地図の俯瞰
			mnuOptSubMap_Click(mnuOptSubMap, null);

			// 状態によるズーム
			mnuOptZoom_Click(this.mnuOptZoom, null);

			// ウィンドウタイトルにグループ名を表示
			DispTitleGroupName();

			// 登録削除メニューはマスクする
			this.mnuSetUnInst.Visible = false;

		}
		#endregion

		/// <summary>
		/// Forwards any exception the map control reports to the shared error dialog, so map
		/// failures appear the same way as menu handler failures.
		/// </summary>
		private void MapCtrl1_MapError(object sender, ActiveMap.Map.MapObject.MapErrorEventArgs e)
		{
			CRsnCommon.ShowErrMessage( e.MapException );
		}

		/// <summary>
		/// Keeps the map scale between 250 and 100000. Example: a zoom that ends at scale 120000 is
		/// set back to 100000, and one at 200 is raised to 250. It then records the view unless a
		/// mouse drag is in progress, refreshes the zoom box, and ends rectangle-zoom mode if it
		/// was active.
		/// </summary>
		private void MapCtrl1_Zoom(object sender, System.EventArgs e)
		{
			double dScale = MapCtrl1.MapScale;

			// 拡大できない
			if ( dScale > 100000 )
			{
				// The handler is detached before the scale is written, so any Zoom event raised by
				// this assignment does not call this method again. It is re-attached right after.
				MapCtrl1.Zoom -= new System.EventHandler(MapCtrl1_Zoom);
				MapCtrl1.MapScale = 100000;
				MapCtrl1.Zoom += new System.EventHandler(MapCtrl1_Zoom);
			}

			// 縮小できない
			else if ( dScale < 250 )
			{
				// The lower bound uses the same detach and re-attach pattern as the upper bound.
				MapCtrl1.Zoom -= new System.EventHandler(MapCtrl1_Zoom);
				MapCtrl1.MapScale = 250;
				MapCtrl1.Zoom += new System.EventHandler(MapCtrl1_Zoom);
			}

			// While a mouse button is held, bMapSteteUndo is true and this save is skipped.
			// MouseUp stores a single state for the whole gesture.
			if ( !m_RsnCommon.bMapSteteUndo )
			{
				m_RsnCommon.SaveMapState();
			}

			// The zoom box is updated after any clamping, so it shows the scale actually in
			// effect.
			SetZoomText();

			// A finished rectangle zoom shows up as a Zoom event. This is where m_bZoomRect, set
			// by mnuZoomArea_Click, is cleared and the mouse mode is reset.
			if ( m_bZoomRect )
			{
				ZoomRectEnd();
			}
		}

		/// <summary>
		/// Ignores every press while figures are being edited. A left click in jump mode moves the
		/// map to the point GetXY returns and ends jump mode. In print, original and coloring
		/// modes, a left click clears the pointer unless 360-degree scrolling is on. A right click
		/// cancels jump mode, or cancels a pending rectangle zoom in original mode.
		/// </summary>
		internal void MapCtrl1_MouseDown(object sender, MouseEventArgs e)
		{
			if (m_RsnCommon.Mode == OpMode.EditFigure)
				return;

			// Set for every press outside figure editing, whichever button is used. MouseUp clears
			// it, and the Zoom, Position and zoom-box handlers skip their own saves until then.
			m_RsnCommon.bMapSteteUndo = true;

			if (e.Button == MouseButtons.Left) 
			{
				if (m_RsnCommon.Mode == OpMode.JumpPoint) 
				{
					// ジャンプポイント
					IVertex iVer = MapCtrl1.GetXY();
					// The map is moved before JumpPointEnd runs, so the jump uses the clicked
					// position while jump mode is still in force.
					MapCtrl1.JumpXY(iVer.X, iVer.Y);
					JumpPointEnd();
				}
				else if ( (m_RsnCommon.Mode == OpMode.Print || m_RsnCommon.Mode == OpMode.Original)
						|| ( m_RsnCommon.Mode == OpMode.DoColoring || m_RsnCommon.Mode == OpMode.DoColoringEditCity )
						) 
				{
					// This pointer change is undone in MouseUp, which restores Cursors.Default
					// under the same mode and Scroll360 conditions.
					if (MapCtrl1.Scroll360 == false)
					{
						MapCtrl1.MousePointer = null;
					}
				}
			}
			else if (e.Button == MouseButtons.Right) 
			{
				if (m_RsnCommon.Mode == OpMode.JumpPoint) 
				{
					JumpPointEnd();
				}
				else if (m_RsnCommon.Mode == OpMode.Original) 
				{
					if (m_bZoomRect) 
					{
						ZoomRectEnd();
					}
				}
			}
		}

		/// <summary>
		/// Mirrors MouseDown. Figure editing is ignored; the pending undo state is saved; then the
		/// default pointer comes back in the four modes where MouseDown cleared it. Memo attribute
		/// view and an active rectangle zoom leave the pointer as it is.
		/// </summary>
		internal void MapCtrl1_MouseUp(object sender, MouseEventArgs e)
		{
			if (m_RsnCommon.Mode == OpMode.EditFigure)
				return;

			// Close the drag started in MouseDown and record one undo state for the whole move.
			// This must run before the memo-view and rectangle-zoom returns below, or the flag would
			// stay set and later zooms would never be saved.
			if ( m_RsnCommon.bMapSteteUndo )
			{
				// The flag is cleared before SaveMapState is called, so the Zoom and Position
				// handlers resume their own saves from the next event on.
				m_RsnCommon.bMapSteteUndo = false;
				m_RsnCommon.SaveMapState();
			}

			// メモ属性参照の場合
			if ( m_RsnCommon.Mode == OpMode.MemoAttrView )
			{
				// In memo attribute view, the pointer is left unchanged after the undo state has
				// been recorded.
				return;
			}

			// During a rectangle zoom, the pointer stays as mnuZoomArea_Click left it, until the
			// Zoom event calls ZoomRectEnd.
			if ( m_bZoomRect )
			{
				return;
			}

			if ( (m_RsnCommon.Mode == OpMode.Print || m_RsnCommon.Mode == OpMode.Original )
				|| (m_RsnCommon.Mode == OpMode.DoColoring || m_RsnCommon.Mode == OpMode.DoColoringEditCity)
				)
			{
				if ( MapCtrl1.Scroll360 == false )
				{
					MapCtrl1.MousePointer = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Saves each position change as an undo state, except during a mouse drag, when MouseUp
		/// saves once instead.
		/// </summary>
		private void MapCtrl1_Position(object sender, System.EventArgs e)
		{
			if ( !m_RsnCommon.bMapSteteUndo )
			{
				m_RsnCommon.SaveMapState();
			}
		}

		/// <summary>
		/// Restores the DragMove setting saved by mnuZoomArea_Click. Because &amp;&amp; binds
		/// tighter than ||, the test means: (RectZoomIn to Simple with the Normal submode) or
		/// (Simple to Simple with any submode). Example: leaving rectangle zoom into Simple with a
		/// non-Normal submode does not restore it.
		/// </summary>
		private void MapCtrl1_ChangeMode(object sender, ActiveMap.Map.MapObject.ChangeModeEventArgs e)
		{
			// ズーム範囲の場合
			if ( e.BeforeMode == OperationMode.RectZoomIn &&
				e.Mode == OperationMode.Simple && e.SubMode == (int)SimpleModeEnum.Normal ||
				e.BeforeMode == OperationMode.Simple && e.Mode == OperationMode.Simple )
			{
				MapCtrl1.DragMove = m_KeepDragMoveMode;
			}
		}

		#region ツールバー表示処理
		/// <summary>
		/// Dispatches a toolbar click on the string in the button's Tag. Most tags call the
		/// matching menu handler with that menu item as sender and null event arguments. A null tag
		/// returns, and an unknown tag does nothing. Any exception, including one thrown by a
		/// called handler, is shown through ShowErrMessage.
		/// </summary>
		private void tbrMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			try 
			{
				// The cast throws InvalidCastException if a Tag holds a non-string value. The
				// catch below then reports it instead of letting it escape the handler.
				string order  = (string)e.Button.Tag;  // ボタンの実行内容を示すタグを取得する
				if (order == null) 
				{
					return;
				}
				switch (order) 
				{
					case "SetDisp":             // 表示項目設定
						this.mnuSetDisp_Click(mnuSetDisp, null);
						break;

					case "SetLayer":            // 表示レイヤ設定
						this.mnuSetLayer_Click(mnuSetLayer, null);
						break;

					case "SetHanrei":           // 凡例表示
						this.DispSample();
						break;

					case "ZoomIn":              // ズームイン
						this.mnuZoomIn_Click(mnuZoomIn, null);
						break;

					case "ZoomOut":             // ズームアウト
						this.mnuZoomOut_Click(mnuZoomOut, null);
						break;

					case "ZoomArea":            // 範囲ズーム
						this.mnuZoomArea_Click(mnuZoomArea, null);
						break;

					case "WideMap":             // 俯瞰図
						this.mnuOptSubMap_Click(mnuOptSubMap, null);
						break;

					case "Jump":                // 指定点移動
						m_MainCommand.JumpPoint();
						break;

					case "City":                // 市区町村単位
						m_MainCommand.SetWindowCityRect();
						break;

					// Undo is handled entirely by m_RsnCommon, which owns the states saved by
					// SaveMapState in this form.
					case "Undo":                // 元に戻す
						m_RsnCommon.MapStateUndo();
						break;

					case "CalDistance":         // 距離計算
						this.CalcStart(CalcModeEnum.DistanceCalc);
						break;

					case "CalArea":             // 面積計算
						this.CalcStart(CalcModeEnum.AreaCalc);
						break;

					case "PrintDisp":           // 印刷
						this.mnuPrintDisp_Click(mnuPrintDisp, null);
						break;

					case "Exit":
						this.mnuExit_Click(mnuExit, null);
						break;

					default:
						break;
				}
			}
			catch (Exception ex) 
			{
				CRsnCommon.ShowErrMessage( ex );
			}
		}
		#endregion

		#region ズーム数値表示処理
              
		/// <summary>
		/// Index 0 is the blank entry and toggles the bird's-eye view. Any higher index is parsed
		/// as a scale and applied with the Zoom handler detached. For that reason, this method
		/// saves the state and updates the text itself, and the 250 to 100000 clamp in
		/// MapCtrl1_Zoom does not run for the chosen value. Index -1, meaning no selection, does
		/// nothing.
		/// </summary>
		private void cboZoom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// 指定縮尺がブランクの場合
				if ( cboZoom.SelectedIndex == 0 )
				{
                              // 俯瞰図の状態
					mnuOptSubMap_Click(mnuOptSubMap, null);
				}
				else if (cboZoom.SelectedIndex > 0 )
				{
					// int.Parse throws FormatException for an item that is not an integer. The
					// catch below reports it before any scale is applied.
					int iMapScale = int.Parse((string)cboZoom.Items[cboZoom.SelectedIndex]);

					// Detaching Zoom keeps MapCtrl1_Zoom from running for this change, so the save
					// and the text update below are done here instead.
					MapCtrl1.Zoom -= new System.EventHandler(MapCtrl1_Zoom);
					MapCtrl1.MapScale = iMapScale;
					MapCtrl1.Zoom += new System.EventHandler(MapCtrl1_Zoom);

					if ( !m_RsnCommon.bMapSteteUndo )
					{
						m_RsnCommon.SaveMapState();
					}

					// SetZoomText may change the combo's selection. Detaching this handler stops
					// that change from calling this method again.
					this.cboZoom.SelectedIndexChanged -= new System.EventHandler(cboZoom_SelectedIndexChanged);
					SetZoomText(iMapScale);
					this.cboZoom.SelectedIndexChanged += new System.EventHandler(cboZoom_SelectedIndexChanged);
				}
			}
			catch (Exception ex) 
			{
				CRsnCommon.ShowErrMessage( ex );

			}
		}

		/// <summary>
		/// 縮尺計算
		/// </summary>
		private void cboZoom_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Acts only on Enter with some text typed. The text must parse as an integer from 250
			// to 100000. Example: 300 is applied; abc, 120000 and 100 each show the range message,
			// and the box is then reset to the current scale. An accepted value follows the same
			// path as a combo selection: Zoom is detached, the state is saved, and the text is
			// updated with SelectedIndexChanged detached.
			try 
			{
				// ブランクの場合は縮尺計算を行わない
				if ( e.KeyCode == Keys.Return && cboZoom.Text.Length > 0)
				{
					// bFlg collects both kinds of failure, a parse error or an out-of-range value,
					// so one message covers them.
					bool bFlg = false;
					int iValue = 0;

                              // エラーチェック
					try
					{
						// When parsing fails, iValue stays 0, which also fails the range test
						// below. Both checks therefore agree on a bad entry.
						iValue = int.Parse( cboZoom.Text );
					}
					catch
					{
						bFlg = true;
					}

                              // 値チェック
					if ( iValue < 250 || iValue > 100000 )
					{
						bFlg = true;
					}
    
					if ( bFlg )
					{
						// The bounds in the message are the same 250 and 100000 that MapCtrl1_Zoom
						// clamps to.
						string str = "縮尺は" + 250.ToString() + "～" + 100000.ToString() + "の整数値で指定してください。";
						MessageBox.Show(str, "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information );

						// The overload without a scale lets m_MainCommand rewrite the box,
						// replacing the rejected text.
						this.SetZoomText();
					}
					else
					{
						// The value was already range-checked, so the Zoom clamp is not needed,
						// and the handler is detached as in the selection path.
						MapCtrl1.Zoom -= new System.EventHandler(MapCtrl1_Zoom);
						MapCtrl1.MapScale = iValue;
						MapCtrl1.Zoom += new System.EventHandler(MapCtrl1_Zoom);

						if ( !m_RsnCommon.bMapSteteUndo )
						{
							m_RsnCommon.SaveMapState();
						}

						// Prevents SetZoomText from firing a selection change that would apply the
						// scale a second time.
						this.cboZoom.SelectedIndexChanged -= new System.EventHandler(cboZoom_SelectedIndexChanged);
						SetZoomText(iValue);
						this.cboZoom.SelectedIndexChanged += new System.EventHandler(cboZoom_SelectedIndexChanged);
					}
				}
			}
			catch (Exception ex) 
			{
				CRsnCommon.ShowErrMessage( ex );

			}
		}
		#endregion

		/// <summary>
		/// Marking every key press as handled stops typed characters from reaching the text box, so
		/// it only shows messages set by code.
		/// </summary>
		private void txtMain_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}

        /// <summary>
        /// Skips the call when m_RsnCommon is null, so Disconnect can be called even if the shared
        /// object was never created.
        /// </summary>
        protected void Disconnect()
        {
            if (m_RsnCommon != null)
            {
                m_RsnCommon.Disconnect();
            }
        }

		#region シミュレーションモード

        /// <summary>
        /// タイトルにグループ名を表示
        /// </summary>
        private void DispTitleGroupName()
        {
            // The name goes into the static DataGroupName first, so other classes see the same
            // group name that the title shows.
            CRsnCommon.DataGroupName = m_RsnCommon.GetGroupName();
            this.Text = "シミュレーションプログラム" + " " + CRsnCommon.DataGroupName;
        }

        /// <summary>
        /// 配色領域の選択ができない時にメニューが操作できないようにする
        /// </summary>
        /// <param name="bEnabled">使用可能不可フラグ(true="使用可能")</param>
        public void SetMenuEnabledForColorlingSelectRij(bool bEnabled)
        {
            // Switches only the coloring delete item that belongs to the current mode:
            // mnuSimuColorDel in simulation mode, mnuColorDel otherwise. The value is written only
            // when it differs from the current state.
            if (m_RsnCommon.SimMode)
            {
                if (this.mnuSimuColorDel.Enabled != bEnabled)
                {
                    this.mnuSimuColorDel.Enabled = bEnabled;
                }
            }
            else
            {
                if (this.mnuColorDel.Enabled != bEnabled)
                {
                    this.mnuColorDel.Enabled = bEnabled;
                }
            }
        }

        /// <summary>
        /// 配色処理中のメニュー管理を行う
        /// </summary>
        /// <param name="bEnabled">使用可能不可フラグ(true="使用可能")</param>
        public void SetMenuEnabledForColorling(bool bEnabled)
        {
            // Stores the inverse of bEnabled. The flag is true while coloring has locked the
            // menus, and it makes SetMenuEnabled return at once so that nothing re-enables them
            // mid-coloring.
            m_bColorMenuEnabled = bEnabled ? false : true;

            //
            // 共用部
            //
            if (this.mnuOptCalDistance.Enabled != bEnabled)
            {
                // Every item in this method is compared before it is assigned, so Enabled is
                // written only when the requested state differs from the current one.
                this.mnuOptCalDistance.Enabled = bEnabled;
            }

            if (this.mnuOptCalArea.Enabled != bEnabled)
            {
                this.mnuOptCalArea.Enabled = bEnabled;
            }

            if (this.mnuOptArea.Enabled != bEnabled)
            {
                this.mnuOptArea.Enabled = bEnabled;
            }

            if (this.mnuOptEditMenu.Enabled != bEnabled)
            {
                this.mnuOptEditMenu.Enabled = bEnabled;
            }

            if (this.mnuOptRsnList.Enabled != bEnabled)
            {
                this.mnuOptRsnList.Enabled = bEnabled;
            }
            if (this.mnuOptHjnList.Enabled != bEnabled)
            {
                this.mnuOptHjnList.Enabled = bEnabled;
            }

            if (this.mnuOptAreaList.Enabled != bEnabled)
            {
                this.mnuOptAreaList.Enabled = bEnabled;
            }

            if (this.mnuOptSzkList.Enabled != bEnabled)
            {
                this.mnuOptSzkList.Enabled = bEnabled;
            }
              
            if (this.mnuOptScroll.Enabled != bEnabled)
            {
                this.mnuOptScroll.Enabled = bEnabled;
            }

            if (this.mnuAtriPrice.Enabled != bEnabled)
            {
                this.mnuAtriPrice.Enabled = bEnabled;
            }

            if (this.mnuCheckAttr.Enabled != bEnabled)
            {
                this.mnuCheckAttr.Enabled = bEnabled;
            }

            if (this.mnuPrint.Enabled != bEnabled)
            {
                this.mnuPrint.Enabled = bEnabled;
            }

            if (this.mnuSearch.Enabled != bEnabled)
            {
                this.mnuSearch.Enabled = bEnabled;
            }

            //
            // 作成モードによる度
            //
            if (m_RsnCommon.SimMode)
            {
                // シミュレーションモード
                if (this.mnuSimuRsnEdit.Enabled != bEnabled)
                {
                    // The simulation branch works on individual Simu submenu items, while the
                    // normal branch below switches whole top-level menus.
                    this.mnuSimuRsnEdit.Enabled = bEnabled;
                }

                if (this.mnuSimuHjnEdit.Enabled != bEnabled)
                {
                    this.mnuSimuHjnEdit.Enabled = bEnabled;
                }

                if (this.mnuSimuAreaEdit.Enabled != bEnabled)
                {
                    this.mnuSimuAreaEdit.Enabled = bEnabled;
                }

                if (this.mnuSimuZ.Enabled != bEnabled)
                {
                    this.mnuSimuZ.Enabled = bEnabled;
                }

                if (this.mnuSimuKakusa.Enabled != bEnabled)
                {
                    this.mnuSimuKakusa.Enabled = bEnabled;
                }

                if (this.mnuSimuHasuu.Enabled != bEnabled)
                {
                    this.mnuSimuHasuu.Enabled = bEnabled;
                }

                if (this.mnuSimuYoin.Enabled != bEnabled)
                {
                    this.mnuSimuYoin.Enabled = bEnabled;
                }

                if (this.mnuSimuPresent.Enabled != bEnabled)
                {
                    this.mnuSimuPresent.Enabled = bEnabled;
                }

                if (this.mnuSimuNew.Enabled != bEnabled)
                {
                    this.mnuSimuNew.Enabled = bEnabled;
                }

                if (this.mnuSimuNewDisp.Enabled != bEnabled)
                {
                    this.mnuSimuNewDisp.Enabled = bEnabled;
                }
                              
                if (this.mnuSimuOriginDisp.Enabled != bEnabled)
                {
                    this.mnuSimuOriginDisp.Enabled = bEnabled;
                }

                if (this.mnuSimuRead.Enabled != bEnabled)
                {
                    this.mnuSimuRead.Enabled = bEnabled;
                }

                if (this.mnuSimuReadData.Enabled != bEnabled)
                {
                    this.mnuSimuReadData.Enabled = bEnabled;
                }

                if (this.mnuSimuSave.Enabled != bEnabled)
                {
                    this.mnuSimuSave.Enabled = bEnabled;
                }

                //
                // ツールバー
                //
                foreach (ToolBarButton btn in this.tbrMain.Buttons)
                {
                    // In simulation mode, the print, distance, area and layer buttons follow
                    // bEnabled. The display-settings button is left alone here, unlike in the
                    // normal-mode loop.
                    string tag; // タグ
                    // A button with no Tag yields null, which falls to the default case and is
                    // left unchanged.
                    tag = (string)btn.Tag;
                    switch (tag)
                    {
                        case "PrintDisp":   // 印刷（クイック）
                        case "CalDistance": // 距離
                        case "CalArea":     // 面積
                        case "SetLayer":    // レイヤー設定
                            if (btn.Enabled != bEnabled)
                            {
                                btn.Enabled = bEnabled;
                            }
                            break;
                        default:
                            break;
                    }
                }
                // Returning here means the SetMenuSimMode call at the end runs only for normal
                // mode.
                return;
            }
            else
            {
                //
                // 通常モード
                //
                if (this.mnuSet.Enabled != bEnabled)
                {
                    // Normal mode switches the settings, attribute, figure, factor and simulation
                    // top-level menus as a whole.
                    this.mnuSet.Enabled = bEnabled;
                }

                if (this.mnuAtri.Enabled != bEnabled)
                {
                    this.mnuAtri.Enabled = bEnabled;
                }

                if (this.mnuZukei.Enabled != bEnabled)
                {
                    this.mnuZukei.Enabled = bEnabled;
                }

                if (this.mnuFactor.Enabled != bEnabled)
                {
                    this.mnuFactor.Enabled = bEnabled;
                }

                if (this.mnuSimu.Enabled != bEnabled)
                {
                    this.mnuSimu.Enabled = bEnabled;
                }

                if (this.menuItem9.Enabled != bEnabled)
                {
                    this.menuItem9.Enabled = bEnabled;
                }

                //
                // ツールバー
                //
                foreach (ToolBarButton btn in this.tbrMain.Buttons)
                {
                    // In normal mode, the same buttons as in the simulation loop follow bEnabled,
                    // plus SetDisp.
                    string tag; // タグ
                    tag = (string)btn.Tag;
                    switch (tag)
                    {
                        case "PrintDisp":   // 印刷（クイック）
                        case "SetDisp":     // 表示項目設定
                        case "CalDistance": // 距離
                        case "CalArea":     // 面積
                        case "SetLayer":    // レイヤー設定
                            if (btn.Enabled != bEnabled)
                            {
                                btn.Enabled = bEnabled;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            //
            // その他
            //
            if (bEnabled)
            {
                // After the items above are switched on, SetMenuSimMode reapplies the menu state
                // for the current mode. It is reached only in normal mode because of the earlier
                // return.
                SetMenuSimMode(m_RsnCommon.SimMode);
            }
        }

		/// <summary>
		/// メニューの使用可否制御を行う
		/// </summary> 
		/// <param name="bEnabled">使用可能不可フラグ(true="使用可能")</param>
		public void SetMenuEnabled(bool bEnabled)
		{
			// While coloring holds the menus (m_bColorMenuEnabled true), the call is ignored
			// entirely. Otherwise the top-level menus and the whole toolbar are set, without the
			// per-item checks used by SetMenuEnabledForColorling.
			if (m_bColorMenuEnabled) return;
			//
			// メニューバー
			//
			this.mnuSet.Enabled    = bEnabled; 
			this.mnuZoom.Enabled   = bEnabled;
			this.mnuAtri.Enabled   = bEnabled;
			this.mnuSearch.Enabled = bEnabled;
			this.mnuColor.Enabled  = bEnabled;
			this.mnuZukei.Enabled  = bEnabled;
			this.mnuFactor.Enabled = bEnabled;
			this.mnuPrint.Enabled  = bEnabled;
			this.mnuSimu.Enabled   = bEnabled;
			this.mnuOpt.Enabled    = bEnabled;
			this.mnuExit.Enabled   = bEnabled;
			//
			// ツールバー
			//
			this.tbrMain.Enabled   = bEnabled;

			// On enabling, SetMenuSimMode runs after the blanket assignment, so it applies the
			// mode-specific state on top of it.
			if (bEnabled)
			{
				SetMenuSimMode(m_RsnCommon.SimMode);
			}
		}
		
		/// <summary>
		/// ズーム範囲終了
		/// </summary>
		private void ZoomRectEnd()
		{
			// The flag is cleared first, so the MouseDown and MouseUp handlers stop treating
			// clicks as part of a rectangle zoom. The scroll mode is then reset to 1, the same
			// default Load uses.
			m_bZoomRect = false;

			m_MainCommand.ZoomRectEnd();

			CRsnCommon.ChangeMouseScroollMode( 1 ); // Default

		}

		/// <summary>
		/// 指定点移動終了
		/// </summary>
		private void JumpPointEnd()
		{
			// Ending jump mode is delegated to m_MainCommand. MouseDown calls this after a
			// left-click jump and on a right-click cancel.
			m_MainCommand.JumpPointEnd();
		}

		/// <summary>
		/// 初期表示
		/// </summary>
		public void Initialize() 
		{
			//
			// 接続取得
			//
			m_RsnCommon.Connect();

			//
			// 市区町村の一覧取得
			//
			m_RsnCommon.GetDispCityList();

			//
			// ユーザーレイヤ接続
			//
			foreach (int iMapCode in m_RsnCommon.DispMapCodes.Values)
			{
				// Connects one user layer per map code. On the first failure, Application.Exit is
				// requested and the loop stops. Application.Exit returns to its caller, so
				// SetEditCity and ReadCodeList below still run.
				if ( !m_RsnCommon.ConnectULayer( iMapCode ) )
				{
					// アプリケーション終了
					Application.Exit();
					break;
				}
			}

                     // 編集地域情報を初期化
			m_RsnCommon.SetEditCity();

                     // コードリスト格納
			m_RsnCommon.ReadCodeList();
		}
		#endregion

		#region ズーム数値表示
		/// <summary>
		/// ズーム数値表示
		/// </summary>
		private void SetZoomText()
		{
			// Passes the combo and m_frmZoom to m_MainCommand, which fills them. This overload
			// supplies no scale.
			m_MainCommand.SetZoomText(cboZoom, m_frmZoom );
		}

		/// <summary>
		/// ズーム数値表示
		/// <param name="nScale"></param>
		/// </summary>
		private void SetZoomText( int nScale )
		{
			// Same as the parameterless overload, but passes the scale just applied. The combo
			// handlers use it while the map change itself raised no Zoom event.
			m_MainCommand.SetZoomText( cboZoom, m_frmZoom, nScale );
		}
		#endregion

		#region メニュー表示処理
		#region 「表示」メニュー

		/// <summary>
		/// 表示項目設定
		/// </summary>
		private void mnuSetDisp_Click(object sender, EventArgs e)
		{
			// Any coloring in progress is ended first. After the dialog closes, an open legend
			// window is refreshed, and the group name is read again for the title.
			try 
			{
				// 保護塗色が描画途中の場合は描画を抜ける
				EndColoring();

                     // フォームオブジェクト
				using (frmSetDisp frmSet = new frmSetDisp( m_EditFigure))
                {
					// The dialog is modal, so the legend refresh and title update below run only
					// after it closes.
					frmSet.ShowDialog();
					frmSet.Dispose();
				}

                     // 凡例
				if ( m_frmDispSample != null )
				{
					// m_frmDispSample is null when no legend window is open, and then the refresh
					// is skipped.
					m_frmDispSample.SetSample();
				}

                     // ウィンドウタイトルにグループ名を表示
				DispTitleGroupName();
			}
			catch (Exception ex) 
			{
				CRsnCommon.ShowErrMessage( ex );
			}
		}

		/// <summary>
		/// データ基準年度設定
		/// </summary>
		private void mnuSetDate_Click(object sender, EventArgs e)
		{
			// After the base-year dialog closes, the user layer drawing is rebuilt and the map is
			// invalidated, so it repaints with the chosen year's data.
			try 
			{
				// フォームオブジェクト
				using (frmSelectNendo frm = new frmSelectNendo(m_RsnCommon))
				{
					frm.ShowDialog(this);
				}
				
				// 図形情報を初期化
				m_EditFigure.SetULayerDraw();

				// The repaint is requested on the map control reached through m_EditFigure's
				// RsnCommon.
				m_EditFigure.RsnCommon.MapCtrl1.InvalidateCtrl();
			}
			catch (Exception ex) 
			{
				CRsnCommon.ShowErrMessage( ex );
			}
		}

		/// <summary>
		/// 表示レイヤ設定
		/// </summary>
		private void mnuSetLayer_Click(object sender, EventArgs e)
		{
			// 保護塗色が描画途中の場合は描画を抜ける
			EndColoring();

			// EndColoring runs before this try block, so an exception from it is not caught by
			// this handler.
			try
			{
				// フォームオブジェクト
				using (frmSelectLayer frm = new frmSelectLayer( m_EditFigure ))
				{
					frm.ShowDialog(this);
				}
			}
			catch (Exception ex) 
			{
				CRsnCommon.ShowErrMessage( ex );
			}
		}

        #region イベント

                /// <summary>
                /// 端数値設定
                /// </summary>
                private void mnuSetHasuu_Click(object sender, EventArgs e)
                {
                    // The form is made the owner before the modal dialog is shown. The dialog
                    // receives m_RsnCommon for its settings.
                    try
                    {
                        frmSetKakakuFraction frm = new frmSetKakakuFraction(m_RsnCommon);
                        frm.Owner = this;
                        frm.ShowDialog();
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// 角棒設定
                /// </summary>
                private void mnuSetKakusa_Click(object sender, EventArgs e)
                {
                    // Shown modally with this form as owner, in the same way as the fraction
                    // setting dialog.
                    try
                    {
                        frmSetCalGap frm = new frmSetCalGap(m_RsnCommon);
                        frm.Owner = this;
                        frm.ShowDialog();
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// 凡例表示
                /// </summary>
                private void mnuSetHanrei_Click(object sender, EventArgs e)
                {
                    try
                    {
                        // Calls the same legend routine as the SetHanrei toolbar button.
                        DispSample();
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

		#endregion
		#endregion
		
		#region 「作成」メニュー
		
		/// <summary>
		/// 路線データ出力
		/// </summary>
		private void mnuSetDataRsnOut_Click(object sender, EventArgs e)
		{
              	// Exports route data through CRsnFileIO. The same pattern, with a different
              	// DataKind, serves the non-route, inheritance-area and zone exports. Unlike most
              	// handlers here, these have no try/catch of their own.
              	CRsnFileIO clsRsn = new CRsnFileIO( DataKind.Rsn, m_RsnCommon );
                   clsRsn.ExportDialog(this);
		}

		/// <summary>
		/// 路線データ読込・追加
		/// </summary>
		private void mnuSetDataRsnRead_Click(object sender, EventArgs e)
		{
              	// Imports route data. The kind to import is passed to InportDialog and not to the
              	// constructor.
              	CRsnWriteInport frm = new CRsnWriteInport(m_RsnCommon);
			frm.InportDialog(this, DataKind.Rsn);
		}

		/// <summary>
		/// 路線区分更新
		/// </summary>
		private void mnuSetDataRsnSet_Click(object sender, EventArgs e)
		{
              	frmViewDataSet  frmDataSet;

			// Shows the category update view for route data modally and disposes it after it
			// closes. The Hjn and Szk handlers differ only in DataKind.
			frmDataSet = new frmViewDataSet(m_RsnCommon, DataKind.Rsn);
              	frmDataSet.ShowDialog(this);
			frmDataSet.Dispose();
		}

		/// <summary>
		/// 非路線データ出力
		/// </summary>
		private void mnuSetDataHjnOut_Click(object sender, EventArgs e)
		{
              	// Exports non-route data, the same as the route export but with DataKind.Hjn.
              	CRsnFileIO clsRsn = new CRsnFileIO( DataKind.Hjn, m_RsnCommon );
                   clsRsn.ExportDialog(this);
		}

		/// <summary>
		/// 非路線データ読込・追加
		/// </summary>
		private void mnuSetDataHjnRead_Click(object sender, EventArgs e)
		{
			// Imports non-route data through the same dialog as the route import, with
			// DataKind.Hjn.
			CRsnWriteInport frm = new CRsnWriteInport(m_RsnCommon);
			frm.InportDialog(this, DataKind.Hjn);
		}

		/// <summary>
		/// 非路線区分更新
		/// </summary>
		private void mnuSetDataHjnSet_Click(object sender, EventArgs e)
		{
              frmViewDataSet  frmDataSet;

              // Opens the same category update view with DataKind.Hjn.
              frmDataSet = new frmViewDataSet(m_RsnCommon, DataKind.Hjn);
              frmDataSet.ShowDialog(this);
              frmDataSet.Dispose();
		}

		/// <summary>
		/// 相続税評価エリア出力
		/// </summary>
		private void mnuSetDataSzkOut_Click(object sender, EventArgs e)
		{
              	// Exports inheritance-tax evaluation areas with DataKind.Szk.
              	CRsnFileIO clsRsn = new CRsnFileIO( DataKind.Szk, m_RsnCommon );
                   clsRsn.ExportDialog(this);
		}

		/// <summary>
		/// 相続税評価エリア区分更新
		/// </summary>
		private void mnuSetDataSzkSet_Click(object sender, EventArgs e)
		{
              	frmViewDataSet  frmDataSet;

              	// Opens the category update view with DataKind.Szk.
              	frmDataSet = new frmViewDataSet(m_RsnCommon, DataKind.Szk);
              	frmDataSet.ShowDialog(this);
              	frmDataSet.Dispose();
		}

		/// <summary>
		/// ゾーンデータ（地価公示対象地域）出力
		/// </summary>
		private void mnuSetDataTika_Click(object sender, EventArgs e)
		{
              	// Exports zone data with DataKind.Tika through the same CRsnFileIO export dialog.
              	CRsnFileIO clsRsn = new CRsnFileIO( DataKind.Tika, m_RsnCommon );
                   clsRsn.ExportDialog(this);
		}

		/// <summary>
		/// 補正要因データ出力
		/// </summary>
		private void mnuSetDataYoin_Click(object sender, EventArgs e)
		{
			try 
			{
				// The dialog receives this form as well as m_RsnCommon, and any exception while it
				// is shown is reported.
				frmYouinIO frm = new frmYouinIO(this, m_RsnCommon);
				frm.ShowDialog();
			}
			catch (Exception ex) 
			{
				CRsnCommon.ShowErrMessage( ex );
			}
		}

		/// <summary>
		/// コードデータ（補正要因係数）出力
		/// </summary>
		private void mnuSetDataCD_Click(object sender, EventArgs e)
		{
              	frmViewCdDataSet  frmDataSet;

			// The code data view is shown modally with this form as owner and disposed afterwards.
			frmDataSet = new frmViewCdDataSet(m_RsnCommon);
              	frmDataSet.ShowDialog(this);
			frmDataSet.Dispose();
		}
        #endregion

        #region 「作成４」メニュー

                /// <summary>
                /// 要因項目表示（「作成－４」 - 「要因項目番号変更」の下層階層）
                /// </summary>
                private void mnuSetYoinKoumoku_Click(object sender, EventArgs e)
                {
                    // The clicked submenu item itself is passed to the dialog. A sender that is
                    // not a MenuItem throws at this cast, outside the try block.
                    MenuItem item = (MenuItem)sender;
                    try
                    {
                        // 補正要因コードを公示価格納テーブルより取得
                        using (CPricingFactor cls = new CPricingFactor(m_RsnCommon.EditCityCode))
                        {
                            // Both the factor object and the dialog sit in using blocks, so the
                            // factor object is disposed only after the dialog closes.
                            using (frmSetFactorCode frm = new frmSetFactorCode(item, cls, m_RsnCommon))
                            {
                                frm.Owner = this;
                                frm.ShowDialog();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// １時現在価格値入力
                /// </summary>
                private void mnuSetPresent_Click(object sender, EventArgs e)
                {
                    // Opens the area data path with FormMode.AddFactor, so the present-price entry
                    // goes through the same RijGetData routine as area viewing and editing.
                    m_EditFigure.RijGetData(FormMode.AddFactor);
                }

                /// <summary>
                /// 改定指数適用後データ確認
                /// </summary>
                private void mnuSetNew_Click(object sender, EventArgs e)
                {
                    // Applies revised prices through a CPricingFactor created with the edit city
                    // code and 2. It then pauses 100 ms, closes the connection, clears the status
                    // text, and invalidates the map so it repaints with the new prices.
                    try
                    {
                        // 改定指数適用後の価格データ確認時の地価等修正画面にする
                        CPricingFactor cls = new CPricingFactor(m_RsnCommon.EditCityCode, 2);

                        // 改定指数反映後の各種価格を表示する
                        cls.ApplyNewRsnPrice();

                        Thread.Sleep(100);

                        m_RsnCommon.CloseConnction();
                        m_RsnCommon.ClearDispText();

                        MapCtrl1.InvalidateCtrl();
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// 管轄支局設定
                /// </summary>
                private void mnuSetJiten_Click(object sender, EventArgs e)
                {
                    // The modal dialog is disposed by the using block when it closes. No exception
                    // handling is done here.
                    using (frmSetRlnTable frmRlnTableSet = new frmSetRlnTable(m_RsnCommon))
                    {
                        frmRlnTableSet.ShowDialog();
                    }
                }

                /// <summary>
                /// 市区町村情報の編集
                /// </summary>
                private void mnuSetCityInfo_Click(object sender, EventArgs e)
                {
                    try
                    {
                        // 市区町村情報の編集ダイアログの表示
                        using (frmAttAza frm = new frmAttAza(m_RsnCommon))
                        {
                            frm.ShowDialog();
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is written to debug output and also shown to the user.
                        CRsnCommon.ShowErrMessageToDebugPrint(ex);
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

        #endregion
        #endregion

        #region 「ズーム」メニュー

                /// <summary>
                /// ズームイン
                /// </summary>
                private void mnuZoomIn_Click(object sender, EventArgs e)
                {
                    // Doubles ZoomSize and caps it at 2000. Example: 800 becomes 1600, and 1600
                    // becomes 3200, which is capped to 2000.
                    double dRatio = MapCtrl1.ZoomSize * 2;
                    // 2007/07 地図拡大率上限変更 1500% →2000%
                    if (dRatio > 2000)
                    {
                        dRatio = 2000;
                    }
                    MapCtrl1.ZoomSize = dRatio;
                }

                /// <summary>
                /// ズームアウト
                /// </summary>
                private void mnuZoomOut_Click(object sender, EventArgs e)
                {
                    // Halves ZoomSize with a floor of 1. Example: 1.5 becomes 0.75, which is
                    // raised to 1.
                    double dRatio = MapCtrl1.ZoomSize / 2;
                    if (dRatio < 1)
                    {
                        dRatio = 1;
                    }
                    MapCtrl1.ZoomSize = dRatio;
                }

                /// <summary>
                /// ズーム範囲
                /// </summary>
                private void mnuZoomArea_Click(object sender, EventArgs e)
                {
                    // Arms rectangle zoom. The current DragMove value is saved so
                    // MapCtrl1_ChangeMode can restore it when the control returns to Simple mode.
                    // The pointer is cleared and the prompt is shown. A right click cancels it
                    // through MouseDown, but only in Original mode, and the resulting Zoom event
                    // ends it through ZoomRectEnd.
                    m_bZoomRect = true;

                    // ドラッグ移動 の状態を取得
                    m_KeepDragMoveMode = MapCtrl1.DragMove;

                    MapCtrl1.MousePointer = null;
                    MapCtrl1.ZoomMode = ZoomMode.RectZoomIn;

                    m_RsnCommon.SetMainText("拡大したい範囲（矩形）をドラッグで指定してください。右クリック：キャンセル");
                }
        #endregion

        #region 「属性」メニュー

                /// <summary>
                /// 路線属性表示
                /// </summary>
                private void mnuAtriRsn_Click(object sender, EventArgs e)
                {
                    try
                    {
                        // Each attribute handler calls the matching GetData routine on
                        // m_EditFigure, with FormMode.View for display or FormMode.Edit for
                        // editing, and reports any exception.
                        m_EditFigure.RsnGetData(FormMode.View);
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// 路線属性
                /// </summary>
                private void mnuAtriRsnEdit_Click(object sender, EventArgs e)
                {
                    try
                    {
                        m_EditFigure.RsnGetData(FormMode.Edit);
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// 非路線属性表示
                /// </summary>
                private void mnuAtriHjn_Click(object sender, EventArgs e)
                {
                    try
                    {
                        m_EditFigure.HjnGetData(FormMode.View);
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// 非路線属性
                /// </summary>
                private void mnuAtriHjnEdit_Click(object sender, EventArgs e)
                {
                    try
                    {
                        m_EditFigure.HjnGetData(FormMode.Edit);
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// 路線価地域表示
                /// </summary>
                private void mnuAtriArea_Click(object sender, EventArgs e)
                {
                    try
                    {
                        m_EditFigure.RijGetData(FormMode.View);
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// 路線価地域属性
                /// </summary>
                private void mnuAtriAreaEdit_Click(object sender, EventArgs e)
                {
                    try
                    {
                        m_EditFigure.RijGetData(FormMode.Edit);
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// ゾーン属性
                /// </summary>
                private void mnuAtriTika_Click(object sender, EventArgs e)
                {
                    try
                    {
                        m_EditFigure.TikaGetData(FormMode.View);
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// 相続税評価エリア
                /// </summary>
                private void mnuAtriSzk_Click(object sender, EventArgs e)
                {
                    try
                    {
                        m_EditFigure.SzkGetData(FormMode.View);
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// 倍率地域属性
                /// </summary>
                private void mnuAtriBai_Click(object sender, EventArgs e)
                {
                    try
                    {
                        m_EditFigure.BaiGetData(FormMode.View);
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// 倍率地域属性リスト
                /// </summary>
                private void mnuAtriBaiList_Click(object sender, EventArgs e)
                {
                    // CBairitsuFileList.ShowDialog returns a bool here. False is taken to mean
                    // there are no multiplier areas for the edit city, and a notice is shown.
                    int cityCode = m_RsnCommon.EditCityCode; ;

                    CBairitsuFileList frmSearchMin = new CBairitsuFileList(m_RsnCommon, cityCode);
                    

                    if (!frmSearchMin.ShowDialog(this))
                    {
                        // 現在の位置から倍率地域属性が選択できませんでした。
                        MessageBox.Show("倍率属性地域はありません。", "シミュレーションプログラム", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
              
                }

        #endregion
        #region 「検索」メニュー

                /// <summary>
                /// 路線名検索
                /// </summary>
                private void mnuSearchRsn_Click(object sender, EventArgs e)
                {
                    // Each search form is shown modally with its own data wrapper built on
                    // m_EditFigure, then disposed. base.Select() then re-selects the main form.
                    frmSearchRsn frm = new frmSearchRsn(m_RsnCommon, new CRsnData(m_EditFigure));
                    frm.ShowDialog(this);
                    frm.Dispose();
                    base.Select();
                }

                /// <summary>
                /// 非路線名検索
                /// </summary>
                private void mnuSearchHjn_Click(object sender, EventArgs e)
                {
                    // Non-route search, built the same way with a CHjnData wrapper.
                    frmSearchHjn frm = new frmSearchHjn(m_RsnCommon, new CHjnData(m_EditFigure));
                    frm.ShowDialog(this);
                    frm.Dispose();
                    base.Select();
                }

                /// <summary>
                /// 路線価地域検索
                /// </summary>
                private void mnuSearchArea_Click(object sender, EventArgs e)
                {
                    // Route-price area search, built the same way with a CJkoData wrapper.
                    frmSearchJko frm = new frmSearchJko(m_RsnCommon, new CJkoData(m_EditFigure));
                    frm.ShowDialog(this);
                    frm.Dispose();
                    base.Select();
                }

                /// <summary>
                /// 相続税評価エリア検索
                /// </summary>
                private void mnuSearchSzk_Click(object sender, EventArgs e)
                {
                    // Inheritance-area search, built the same way with a CSozokData wrapper.
                    frmSearchSozok frm = new frmSearchSozok(m_RsnCommon, new CSozokData(m_EditFigure));
                    frm.ShowDialog(this);
                    frm.Dispose();
                    base.Select();
                }

                /// <summary>
                /// 住所指定
                /// </summary>
                private void mnuSearchAddress_Click(object sender, EventArgs e)
                {
                    // The address search is handled entirely by m_MainCommand.
                    m_MainCommand.MapFind();
                }
        #endregion
        #region 「検索」メニュー

                /// <summary>
                /// マーク検索
                /// </summary>
                private void mnuSearchMark_Click(object sender, EventArgs e)
                {
                    // The mark search form comes from the Create factory and receives m_RsnCommon
                    // through Init before it is shown.
                    frmSearchObj frm = frmSearchObj.Create();
                    frm.Init(m_RsnCommon);
                    frm.ShowDialog();
                }
        #endregion
        #region 「配色」メニュー

                /// <summary>
                /// 倍率標準値設定
                /// </summary>
                private void mnuColorPrice_Click(object sender, EventArgs e)
                {
                    // Before the standard-value dialog opens, m_Tmp receives a Normal-style
                    // CRsnColoring bound to this form, but only when none exists yet. An existing
                    // coloring object is kept as it is.
                    try
                    {
                        // 倍率標準値設定画面
                        frmRsnKakakuSet frm = new frmRsnKakakuSet(m_RsnCommon, this);

                        if (m_Tmp == null)
                        {
                            // 保護配色中でなければ、配色処理保護フラグを生成
                            CRsnColoring tmp = new CRsnColoring(m_RsnCommon, EColoringStyle.Normal);
                            tmp.MainForm = this;
                            m_Tmp = tmp;
                        }
                        
                        frm.ShowDialog();
                        frm.Dispose();
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// 相続税評価額設定
                /// </summary>
                private void mnuColorSzkSet_Click(object sender, System.EventArgs e)
                {
                    try
                    {
                        // The inheritance value dialog is shown modally and then disposed, and any
                        // exception is reported.
                        frmSozokKakakuSet frm = new frmSozokKakakuSet(m_RsnCommon);
                        frm.ShowDialog();
                        frm.Dispose();
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }

                /// <summary>
                /// 地価標準値設定
                /// </summary>
                private void mnuColorTikaSet_Click(object sender, EventArgs e)
                {
                    try
                    {
                        // The land price standard dialog follows the same modal-show-then-dispose
                        // pattern.
                        frmSetChikaHendo frm = new frmSetChikaHendo(m_RsnCommon);
                        frm.ShowDialog();
                        frm.Dispose();
                    }
                    catch (Exception ex)
                    {
                        CRsnCommon.ShowErrMessage(ex);
                    }
                }
        #endregion
	}
}
