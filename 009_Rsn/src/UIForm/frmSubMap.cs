/*
 * Shows a small overview map that follows a detailed map held by the shared common object
 * (m_RsnCommon.MapCtrl1). On load it binds its own map control to map client 1, limits drawing to
 * one map, lowers the minimum visible scale of line, polygon and text attributes and keeps that
 * attribute set as a baseline. It then centres on the detailed map and subscribes to that map's
 * Zoom, ScrollMapStart, ScrollMapEnd and Position events, which Dispose removes again. A blue
 * rectangle marks the detailed map's window; it is hidden while either map scrolls and redrawn
 * afterwards. Two menu toggles choose whether the two maps' positions are linked and whether the
 * whole city is shown instead of following the detailed map's scale.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn.UIForm
{
	/// <summary>
	/// 広域地図の画面のクラス
	/// </summary>
	public class frmSubMap : System.Windows.Forms.Form,IMoveDrawFilter
	{
		/// <summary>共通クラス</summary>
		private CRsnCommon m_RsnCommon;
		/// <summary>マップクライアントオブジェクト</summary>
		private CMapClient m_MapClient;
		/// <summary>対象エリアを書く長方形オブジェクト</summary>
		private CAMObject m_MapRect;
		/// <summary>文字を非表示するためのMapAttrInfo</summary>
		private CMapAttrInfo m_MapAttr;

		/// <summary>
		/// Set to true when the detailed map starts scrolling and reset when this map starts its
		/// own scroll. While it is true, this map's ScrollMapEnd returns early, so the centre is
		/// copied back only after a scroll that began here.
		/// </summary>
		private bool m_bMoveFlag = false;
		private MapCtrl MapCtrl1;
		private MainMenu mnuMain;
		private MenuItem mnuSet;
		private MenuItem mnuPosition;
		private MenuItem mnuCity;
		/// <summary>必要なデザイナ変数です。</summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="RsnCommon">共通クラス</param>
		public frmSubMap(CRsnCommon RsnCommon)
		{
			InitializeComponent();
			m_RsnCommon = RsnCommon;
			mnuPosition.Checked = true;//初期状態:詳細地図と連動する
			mnuCity.Checked = false;
		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// m_MapClient is still null if Load never ran or GetMapClient threw, so the view is
			// only detached when it was attached.
			if (m_MapClient != null)
			{
				m_MapClient.DeleteMapView(MapCtrl1);
			}
			// These handlers must come off the detailed map, or it would keep calling into this
			// disposed form. Removing with a new delegate works because delegate equality compares
			// the target and the method.
			m_RsnCommon.MapCtrl1.Zoom -= new EventHandler(m_RsnCommon_MapCtrl1_Zoom);
			m_RsnCommon.MapCtrl1.ScrollMapStart -= new EventHandler(m_RsnCommon_MapCtrl1_ScrollMapStart);
			m_RsnCommon.MapCtrl1.ScrollMapEnd -= new EventHandler(m_RsnCommon_MapCtrl1_ScrollMapEnd);
			m_RsnCommon.MapCtrl1.Position -= new EventHandler(m_RsnCommon_MapCtrl1_Position);
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.MapCtrl1 = new ActiveMap.Map.MapObject.MapCtrl();
			this.mnuMain = new System.Windows.Forms.MainMenu();
			this.mnuSet = new System.Windows.Forms.MenuItem();
			this.mnuPosition = new System.Windows.Forms.MenuItem();
			this.mnuCity = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// MapCtrl1
			// 
			this.MapCtrl1.AreaSearchBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.MapCtrl1.AreaSearchBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.bsSolid;
			this.MapCtrl1.AreaSearchBorderWidth = ((System.Int16)(1));
			this.MapCtrl1.AreaSearchFillColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192)));
			this.MapCtrl1.AreaSearchFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.fsTransparent;
			this.MapCtrl1.AutoScrollMap = true;
			this.MapCtrl1.BackColor = System.Drawing.Color.White;
			this.MapCtrl1.bScroll = false;
			this.MapCtrl1.CalcBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.MapCtrl1.CalcBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.bsSolid;
			this.MapCtrl1.CalcBorderWidth = ((System.Int16)(1));
			this.MapCtrl1.CalcFillColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192)));
			this.MapCtrl1.CalcFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.fsTransparent;
			this.MapCtrl1.CalcMode = ActiveMap.Map.MapObject.CalcModeEnum.cmLine;
			this.MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
			this.MapCtrl1.DefaultMapClientID = -1;
			this.MapCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MapCtrl1.DragMove = ActiveMap.Map.MapObject.DragMoveMode.dmJump;
			this.MapCtrl1.DrawCircMode = ActiveMap.Map.MapObject.DrawCircModeEnum.dcmRadius;
			this.MapCtrl1.FillItemFolder = false;
			this.MapCtrl1.FillItemFolderName = null;
			this.MapCtrl1.FillItemInfo = true;
			this.MapCtrl1.Kind = ActiveMap.Map.MapObject.MapKindMode.mdFree;
			this.MapCtrl1.Location = new System.Drawing.Point(0, 0);
			this.MapCtrl1.MapScale = 871;
			this.MapCtrl1.MousePointer = null;
			this.MapCtrl1.MoveDrawFilter = null;
			this.MapCtrl1.Name = "MapCtrl1";
			this.MapCtrl1.NotEditUlayer = false;
			this.MapCtrl1.NotInvalidate = false;
			this.MapCtrl1.PrintFrameBorderColor = System.Drawing.Color.Black;
			this.MapCtrl1.PrintFrameBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.bsSolid;
			this.MapCtrl1.PrintFrameBorderWidth = ((System.Int16)(1));
			this.MapCtrl1.Scroll360 = false;
			this.MapCtrl1.SelectItem = null;
			this.MapCtrl1.ShowScrollBarMap = true;
			this.MapCtrl1.Size = new System.Drawing.Size(432, 277);
			this.MapCtrl1.SmoothScroll = true;
			this.MapCtrl1.TabIndex = 0;
			this.MapCtrl1.TemplateID = (System.Int16)(-1);
			this.MapCtrl1.ToULayDatabase = true;
			this.MapCtrl1.UAddSelectMode = true;
			this.MapCtrl1.UArrowSize = ((System.Int16)(0));
			this.MapCtrl1.UArrowTypeE = ActiveMap.Map.MapObject.ArrowTypeEnum.atNone;
			this.MapCtrl1.UArrowTypeS = ActiveMap.Map.MapObject.ArrowTypeEnum.atNone;
			this.MapCtrl1.UAValue = ((System.Int16)(100));
			this.MapCtrl1.UBmpFileName = "";
			this.MapCtrl1.UBmpTransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.MapCtrl1.UBmpTransparentFlg = false;
			this.MapCtrl1.UBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.MapCtrl1.UBorderStyle = ActiveMap.Map.MapObject.BorderStyleEnum.bsSolid;
			this.MapCtrl1.UBorderWidth = ((System.Int16)(1));
			this.MapCtrl1.UCircLen = 50;
			this.MapCtrl1.UDrawOrder = null;
			this.MapCtrl1.UEditSearchMode = false;
			this.MapCtrl1.UFillColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.MapCtrl1.UFillStyle = ActiveMap.Map.MapObject.FillStyleEnum.fsTransparent;
			this.MapCtrl1.UFlag = 0;
			this.MapCtrl1.UFontBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.MapCtrl1.UFontBold = false;
			this.MapCtrl1.UFontForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.MapCtrl1.UFontItalic = false;
			this.MapCtrl1.UFontName = "ＭＳ ゴシック";
			this.MapCtrl1.UFontSize = ((System.Int16)(12));
			this.MapCtrl1.UFontStrikethru = false;
			this.MapCtrl1.UFontUnderline = false;
			this.MapCtrl1.UGroupEditMode = ActiveMap.Map.MapObject.GroupEditMode.gmItem;
			this.MapCtrl1.UGroupSelectMode = false;
			this.MapCtrl1.ULimitText = ((System.Int16)(50));
			this.MapCtrl1.UOrientation = ((System.Int16)(0));
			this.MapCtrl1.UPlotSize = ((System.Int16)(10));
			this.MapCtrl1.USymbolNo = ((System.Int16)(1));
			this.MapCtrl1.USymbolSize = ((System.Int16)(40));
			this.MapCtrl1.UToolTipMode = ActiveMap.Map.MapObject.UToolTipModeEnum.tmFigure;
			this.MapCtrl1.ZoomMode = ActiveMap.Map.MapObject.ZoomMode.smAuto;
			this.MapCtrl1.ZoomSize = 500;
			this.MapCtrl1.ZoomSizeUnit = ((System.Int16)(50));
			this.MapCtrl1.ScrollMapEnd += new System.EventHandler(this.MapCtrl1_ScrollMapEnd);
			this.MapCtrl1.Load += new System.EventHandler(this.MapCtrl1_Load);
			this.MapCtrl1.MouseDownMap += new System.Windows.Forms.MouseEventHandler(this.MapCtrl1_MouseDownMap);
			this.MapCtrl1.ScrollMapStart += new System.EventHandler(this.MapCtrl1_ScrollMapStart);
			// 
			// mnuMain
			// 
			this.mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuSet});
			// 
			// mnuSet
			// 
			this.mnuSet.Index = 0;
			this.mnuSet.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.mnuPosition,
																				   this.mnuCity});
			this.mnuSet.Text = "設定(&S)";
			// 
			// mnuPosition
			// 
			this.mnuPosition.Index = 0;
			this.mnuPosition.Text = "詳細地図と連動させる";
			this.mnuPosition.Click += new System.EventHandler(this.mnuPosition_Click);
			// 
			// mnuCity
			// 
			this.mnuCity.Index = 1;
			this.mnuCity.Text = "市内全域を表示";
			this.mnuCity.Click += new System.EventHandler(this.mnuCity_Click);
			// 
			// frmSubMap
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(432, 277);
			this.Controls.Add(this.MapCtrl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.Menu = this.mnuMain;
			this.MinimizeBox = false;
			this.Name = "frmSubMap";
			this.ShowInTaskbar = false;
			this.Text = "広域地図";
			this.Resize += new System.EventHandler(this.frmSubMap_Resize);
			this.Load += new System.EventHandler(this.frmSubMap_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 画面表示時の処理
		/// </summary>
		private void frmSubMap_Load(object sender, System.EventArgs e)
		{
			//画面の位置を決める
			this.Location = CRsnCommon.GetLocation();
			// Any failure shows a message, and the steps after the failing call are not run.
			try
			{
				//広域地図用のマップクライアントの取得
				m_MapClient = m_RsnCommon.GetMapClient(1);
				m_MapClient.SetMapView(MapCtrl1);

                //運用画面用と主題切り分けマスタ用
                MapCtrl1.SetDrawMap(MapNoMode.RsnTaikaComon, false);
                MapCtrl1.SetDrawMap(MapNoMode.RsnTaikaKyoukai, false);
                MapCtrl1.SetDrawMap(MapNoMode.RsnTaikaUnyou, false);
                MapCtrl1.SetDrawMap(MapNoMode.RsnTaikaShudai, false);
                // Only RsnTaikaAll is drawn, and only within the 0.1 to 1000 range set next.
                MapCtrl1.SetDrawMap(MapNoMode.RsnTaikaAll, true);
                MapCtrl1.SetDrawMapMin(MapNoMode.RsnTaikaAll, 0.1);
                MapCtrl1.SetDrawMapMax(MapNoMode.RsnTaikaAll, 1000);

                //円・四角・矢印以外のオブジェクトを表示しない
                MapCtrl1.SetDrawULayer(1, true);
                // The outline rectangle is placed on user layer 1 as well, so that layer must stay
                // drawn.
                MapCtrl1.SetULayerCommonDisp(1, UFigureType.ugArc, CommonDispMode.Never);
                //filterの設定
                MapCtrl1.MoveDrawFilter = this;

				// Lowering VisibleMin to 0.005 keeps these features drawn at smaller scales. The
				// object from GetNewObject becomes m_MapAttr, the baseline that SetMapAttr
				// restores when the city view is off.
				m_MapAttr = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID, MapNoMode.RsnTaikaAll);
				if (m_MapAttr != null)
				{
					//縮尺範囲を変更する
					foreach(CLineAttrInfo LineAttr in m_MapAttr.LineAttrInfos.Values)
					{
						LineAttr.VisibleMin = 0.005;
					}
					foreach(CPolyAttrInfo PolyAttr in m_MapAttr.PolyAttrInfos.Values)
					{
						PolyAttr.VisibleMin = 0.005;
					}
					foreach(CTextAttrInfo TextAttr in m_MapAttr.TextAttrInfos.Values)
					{
						TextAttr.VisibleMin = 0.005;
					}
					//複製する
					m_MapAttr = (CMapAttrInfo)m_MapAttr.GetNewObject();
					SetMapAttr();
				}

				//詳細地図を同じところを表示させる
				IVertex Vertex = m_RsnCommon.MapCtrl1.GetCenterXY();
				// The handlers are called once directly, so scale, position and the rectangle
				// match the detailed map without waiting for its first event.
				MapCtrl1.JumpXY(Vertex.X, Vertex.Y);
				MapCtrl1.MousePointer = Cursors.Cross;

				//詳細地図から管理地図の表示領域も取得する
				m_RsnCommon.MapCtrl1.Zoom += new EventHandler(m_RsnCommon_MapCtrl1_Zoom);
				m_RsnCommon.MapCtrl1.ScrollMapStart += new EventHandler(m_RsnCommon_MapCtrl1_ScrollMapStart);
				m_RsnCommon.MapCtrl1.ScrollMapEnd += new EventHandler(m_RsnCommon_MapCtrl1_ScrollMapEnd);
				m_RsnCommon.MapCtrl1.Position += new EventHandler(m_RsnCommon_MapCtrl1_Position);
				m_RsnCommon_MapCtrl1_Zoom(m_RsnCommon.MapCtrl1,null);
				m_RsnCommon_MapCtrl1_Position(m_RsnCommon.MapCtrl1,null);
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>
		/// 関連している文字、シンボルを裏に描画するために、描画順を変える
		/// </summary>
		/// <param name="MapNo">地図番号</param>
		/// <param name="mode">主題モード</param>
		/// <param name="LayerNo">レイヤ番号</param>
		/// <param name="bDraw">描画のオンオフ</param>
		/// <returns>描画順を変更した場合はTRUE、不変の場合はFALSE</returns>
		public bool MoveDrawLayer(MapNoMode MapNo,ZukeiMode mode,int LayerNo,out bool bDraw)
		{
			// bDraw is always true. Only the RsnSubChar mode reports a change of drawing order.
			bDraw = true;
			if (mode == ZukeiMode.RsnSubChar)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// マップの範囲を表示する
		/// </summary>
		private void DispMapRect()
		{
			CVertices Rect = m_RsnCommon.MapCtrl1.GetWindowRect();
			// Rect[1] and Rect[2] of the detailed map's window are taken as the corners of the
			// outline.
			CIRect IRect = new CIRect(Rect[1].X, Rect[1].Y, Rect[2].X, Rect[2].Y);

			// Suppresses invalidation while the item is added or updated; callers call
			// InvalidateCtrl where they need a repaint.
			MapCtrl1.NotInvalidate = true;
			// The first call creates the outline. Later calls move it only while it is visible, so
			// a hidden outline keeps its old place until a ScrollMapEnd handler sets Visible and
			// calls this again.
			if (m_MapRect == null)
			{
				//枠の作成
				m_MapRect = new CAMObject();
				m_MapRect.Type = FigureType.ugMeshRect;
				CURect ULayer = new CURect();
				ULayer.LayerNo = 1;
				ULayer.FillStyle = FillStyleEnum.fsCancel;
				ULayer.BorderColor = Color.Blue;
				ULayer.BorderWidth = 3;
				m_MapRect.ULayerObject = ULayer;
				IRect.CopyTo(m_MapRect.Rect);
				MapCtrl1.AddItem(m_MapRect,false);
			}
			else if (m_MapRect.Visible)
			{
				IRect.CopyTo(m_MapRect.Rect);
				MapCtrl1.UpdateItem(m_MapRect,false);
			}
			MapCtrl1.NotInvalidate = false;
		}
		
		/// <summary>
		/// MapCtrl1の設定を行う
		/// </summary>
		private void SetMapAttr()
		{
			// In city mode the control's own attribute set is edited. All lines are hidden except
			// the 境界線 class, all texts except 地名, and all symbols. Polygons with VisibleMin of
			// 0.05 or less drop to 0.005: 0.03 becomes 0.005, while 0.1 stays. Otherwise the
			// baseline from m_MapAttr is used.
			CMapAttrInfo mapAttrInfo = MapCtrl1.GetMapAttrInfo(MapCtrl1.TemplateID, MapNoMode.RsnTaikaAll);
			if (mapAttrInfo == null)
			{
				return;
			}
			//市内を表示する
			if (mnuCity.Checked)
			{
				//線種はすべて不可視
				foreach(CLineAttrInfo LineAttr in mapAttrInfo.LineAttrInfos.Values)
				{
					LineAttr.VisibleMin = 0.005;
					LineAttr.Visible = false;
					if (LineAttr.LBunrui == "境界線")
					{
						LineAttr.Visible = true;
					}
				}
				foreach(CPolyAttrInfo PolyAttr in mapAttrInfo.PolyAttrInfos.Values)
				{
					if (PolyAttr.VisibleMin <= 0.05)
					{
						PolyAttr.VisibleMin = 0.005;
					}

				}
				foreach(CTextAttrInfo TextAttr in mapAttrInfo.TextAttrInfos.Values)
				{
					TextAttr.VisibleMin = 0.005;
					TextAttr.Visible = false;
					if (TextAttr.LBunrui == "地名")
					{
						TextAttr.Visible = true;
					}
				}
				foreach(CSymbAttrInfo SymbAttr in mapAttrInfo.SymbAttrInfos.Values)
				{
					SymbAttr.Visible = false;
				}
			}
			else
			{
				//詳細地図に合わせる
				mapAttrInfo = (CMapAttrInfo)m_MapAttr.GetNewObject();
			}
			//設定
			MapCtrl1.SetMapAttrInfo(MapCtrl1.TemplateID,mapAttrInfo);
		}


		#region イベント
		
		/// <summary>
		/// ScrollStartのイベント処理(詳細地図からのイベントではない)
		/// </summary>
		private void MapCtrl1_ScrollMapStart(object sender, System.EventArgs e)
		{
			// A scroll that starts here is the user's own, so the next end may push its centre to
			// the detailed map.
			m_bMoveFlag = false;
			//対象範囲の枠線を消す
			if (m_MapRect != null)
			{
				m_MapRect.Visible = false;
				MapCtrl1.UpdateItem(m_MapRect,false);
				MapCtrl1.InvalidateCtrl();
			}
		}

		/// <summary>
		/// ScrollEnd(詳細地図からのイベントではない)
		/// </summary>
		private void MapCtrl1_ScrollMapEnd(object sender, System.EventArgs e)
		{
			//対象範囲を表示する
			if (m_MapRect != null)
			{
				// Visible must be set before DispMapRect, which only moves a visible outline.
				m_MapRect.Visible = true;
				DispMapRect();
			}

			//自分のスクロールを詳細にしない
			if (!mnuPosition.Checked)
			{
				return;
			}
			if (m_bMoveFlag)
			{
				return;
			}
			try
			{
				//同じ範囲にする
				IVertex Vertex = MapCtrl1.GetCenterXY();
				m_RsnCommon.MapCtrl1.JumpXY(Vertex.X,Vertex.Y);
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>
		/// 選択する対象範囲
		/// </summary>
		private void MapCtrl1_MouseDownMap(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Clicking moves the detailed map whether or not the position link is on.
				m_RsnCommon.MapCtrl1.JumpXY(e.X,e.Y);
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		//詳細地図からのイベント
		/// <summary>
		/// 詳細地図にZoomにあわせて、広域も変更する
		/// </summary>
		private void m_RsnCommon_MapCtrl1_Zoom(object sender, System.EventArgs e)
		{
			// In city mode the scale stays fixed, and only the outline follows.
			if (mnuCity.Checked)
			{
				//対象範囲だけ変更する
				DispMapRect();
				MapCtrl1.InvalidateCtrl();
				return;
			}
			//広域地図
			double ZoomSize = m_RsnCommon.MapCtrl1.ZoomSize / 8;
			double MapScale = MapCtrl1.ZoomSizeToMapScale(ZoomSize);
			if (MapScale > 200000)
			{
				MapScale = 200000;
			}
			else if (MapScale < 5000)
			{
				MapScale = 5000;
			}
			MapCtrl1.MapScale = (int)MapScale;
			DispMapRect();
		}

		/// <summary>対象範囲が移動するとき</summary>
		private void m_RsnCommon_MapCtrl1_ScrollMapStart(object sender, System.EventArgs e)
		{
			try
			{
				// bScroll marks a scroll driven by the detailed map. Position then shifts this map
				// relatively, and in unlinked or city mode it leaves the hidden outline alone.
				MapCtrl1.bScroll = true;
				m_bMoveFlag = true;
				//対象範囲の枠線を消す
				if (m_MapRect != null)
				{
					m_MapRect.Visible = false;
					MapCtrl1.UpdateItem(m_MapRect,false);
					MapCtrl1.InvalidateCtrl();
				}
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>対象範囲が移動終わるとき</summary>
		private void m_RsnCommon_MapCtrl1_ScrollMapEnd(object sender, System.EventArgs e)
		{
			try
			{
				MapCtrl1.bScroll = false;
				//対象範囲を表示する
				if (m_MapRect != null)
				{
					m_MapRect.Visible = true;
					DispMapRect();
				}
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>詳細地図と連動するとき</summary>
		private void m_RsnCommon_MapCtrl1_Position(object sender, System.EventArgs e)
		{
			try
			{
				if (!mnuPosition.Checked || mnuCity.Checked)
				{
					// When not linked or showing the whole city, only the outline follows the detailed map; it is not
					// redrawn mid-scroll because it is hidden then.
					if (!MapCtrl1.bScroll)
					{
						DispMapRect();
						MapCtrl1.InvalidateCtrl();
					}
					return;
				}

				IVertex Vertex =m_RsnCommon.MapCtrl1.GetCenterXY();
				if (MapCtrl1.bScroll)
				{
					//同じ画面表示の場合
					IVertex Vertex2 = MapCtrl1.GetCenterXY();
					// The offset is the difference of the two centres. A detailed centre of
					// (1000,2000) and a local one of (900,2050) move this map by (100,-50) without
					// its scroll animation.
					MapCtrl1.MoveMap(Vertex.X - Vertex2.X, Vertex.Y - Vertex2.Y, MoveMapMode.mmNoScroll);

				}
				else
				{
					//広域地図
					MapCtrl1.JumpXY(Vertex.X,Vertex.Y);
					DispMapRect();
				}
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}
		#endregion

		private void mnuPosition_Click(object sender, System.EventArgs e)
		{
			// Turning the link on resyncs at once; turning it off only stops later syncing.
			mnuPosition.Checked = !mnuPosition.Checked;
			if (mnuPosition.Checked)
			{
				try
				{
					m_RsnCommon_MapCtrl1_Position(m_RsnCommon.MapCtrl1,e);
				}
				catch(Exception ex)
				{
					CRsnCommon.ShowErrMessage(ex);
				}
			}
		}

		private void mnuCity_Click(object sender, System.EventArgs e)
		{
			mnuCity.Checked = !mnuCity.Checked;
			// Attributes are switched first, so the refit or restore below draws with the new set.
			SetMapAttr();
			try
			{
				if (mnuCity.Checked)
				{
					frmSubMap_Resize(this,null);
				}
				else
				{
					//戻す
					m_RsnCommon_MapCtrl1_Position(mnuPosition,null);
					m_RsnCommon_MapCtrl1_Zoom(m_RsnCommon.MapCtrl1,null);
				}
			}
			catch(Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		/// <summary>
		/// 画面サイズ変更
		/// </summary>
		private void frmSubMap_Resize(object sender, System.EventArgs e)
		{
			if (mnuCity.Checked)
			{
				// Only city mode refits to the city rectangle on resize, with ZoomSize kept at 0.5
				// or more.
				MapCtrl1.SetWindowRect(m_RsnCommon.GetCityRect());

				if (MapCtrl1.ZoomSize < 0.5)
				{
					MapCtrl1.ZoomSize = 0.5;
				}
			}
		}

		private void MapCtrl1_Load(object sender, System.EventArgs e)
		{
		}
	}
}
