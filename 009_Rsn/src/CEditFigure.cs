/*
 * Forwards the map control's mouse, key, paint and user-layer edit events to the current edit
 * object, and decides for each figure how the thematic layers are shown and styled. Each *Proc,
 * *GetData, MapAdd and MapDelete call makes the matching kind visible, saves the environment when
 * it had to switch that kind on, raises EditStart and replaces m_EditCommon with a new edit object
 * built around one of the data holders created in the constructor. The event handlers then pass
 * input to that object until EditCommonInit clears it. DrawObject, which SetULayerDraw registers
 * for the thematic layers, hides or restyles single figures based on the environment switches, the
 * operating mode, the map scale and the scroll state. The SetULayer* methods set layer-wide
 * colours, widths, visibility and draw order, and Undo puts back the figure and data record held
 * in UndoItem and UndoData.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using ActiveMap.Map.MapObject;
using Microsoft.Win32;
using System.Data;

namespace Rsn
{
	/// <summary>
	/// 地図データの編集を行うクラスです。
	/// </summary>
	public partial class CEditFigure : IDrawAMObject , IULayerVisibleFilter
	{

		/// <summary>
		/// DrawObject returns false for figures on this layer number, but only after the hide rules
		/// above that check have run.
		/// </summary>
		public const int TEMP_LAYER = 1;//一時描画用のレイヤ

		public const FillStyleEnum MARK_FILLSTYLE = FillStyleEnum.HatchDiagonalCross;
		/// <summary>
		/// Shared application state handed to the constructor: operating mode, edit city code,
		/// environment settings, map control and map clients. Almost all methods here read through
		/// it.
		/// </summary>
		private CRsnCommon m_RsnCommon;

		/// <summary>
		/// Edit map client whose UlayerEdit event is subscribed. SetEditCity unhooks the old client
		/// before it hooks the new one, so at most one client is subscribed through this field.
		/// </summary>
		private ActiveMap.Map.MapObject.CMapClient m_MapClient;

		private bool m_bContinue;

		/// <summary>
		/// Data holders created once in the constructor and reused by every edit of their kind.
		/// m_JkoData serves the Rij kind. The *GetData methods call SetMode on the holder before
		/// they build the edit object.
		/// </summary>
		private CRsnData m_RsnData;
		private CHjnData m_HjnData;
		private CJkoData m_JkoData;
		private CChikaData m_TikaData;
		private CSozokData m_SzkData;
		private CBairituData m_BaiData;

		private CAMObject m_ResultItem;
		/// <summary>
		/// Undo needs both UndoItem and UndoData to be non-null. Undo and ClearUndo reset the two
		/// together.
		/// </summary>
		private CAMObject m_UndoItem;
		private CCommonData m_UndoData;

		/// <summary>
		/// Set by SetULayerColorLight and cleared by SetULayerColorDefault for the Rsn and Hjn
		/// kinds. While set, DrawObject skips the flagged red line or flagged ellipse border, so
		/// the layer-wide light colour stays in place.
		/// </summary>
		private bool m_bRsnLight;
		private bool m_bHjnLight;

		/// <summary>
		/// Set by the city-wide SetULayerColorLight() and cleared by SetULayerColorDefault(). In
		/// EditFigure mode, DrawObject paints figures of other cities solid in ColorLight while
		/// this is set.
		/// </summary>
		private bool m_bColorLight;
		/// <summary>
		/// A figure whose border or fill already equals this colour is returned from DrawObject
		/// unchanged, before any scroll, scale or kind-specific styling.
		/// </summary>
		public readonly Color MARK_COLOR = Color.Magenta;

		/// <summary>
		/// The current edit object. Each edit entry method replaces it and EditCommonInit sets it
		/// to null. Every map event handler returns early while it is null.
		/// </summary>
		private CEditCommon m_EditCommon;

		/// <summary>
		/// Number of handlers added through the EditResult accessors, minus those removed.
		/// OnEditResult raises MultiEvent when it is above one.
		/// </summary>
		private int m_EventCount;

		public event EventHandler EditStart;
		/// <summary>
		/// Backing delegate of the EditResult event. EditResultMethods can also read or replace it
		/// as a whole.
		/// </summary>
		private event EventHandler m_EditResult;
		public event EventHandler MultiEvent;
		public event EventHandler EditEnd;
        /// <summary>
        /// RijProc asks this handler whether other cities' Rij figures should be shown, and only
        /// when a handler is attached.
        /// </summary>
        public event IsOtherDispHandler IsOtherDisp;

		//編集編集レイヤのカーソル位置維持
		bool m_bCursorKeep;

		/// <summary>
		/// Creates the data holders, each given this instance, and then subscribes the handlers
		/// below to the map control. Editing is therefore driven by control events once an edit
		/// object has been set.
		/// </summary>
		public CEditFigure(CRsnCommon RsnCommon)
		{
			m_RsnCommon = RsnCommon;

			m_RsnData = new CRsnData(this);
			m_HjnData = new CHjnData(this);
			m_JkoData = new CJkoData(this);
			m_TikaData = new CChikaData(this);
			m_SzkData = new CSozokData(this);
			m_BaiData = new CBairituData(this);

			MapCtrl mapCtrl1 = m_RsnCommon.MapCtrl1;

			// MouseUpMap and MouseDownMap are turned into CIVertex clicks below. The raw
			// MouseDown, MouseUp and MouseMove events are passed to the edit object unchanged.
			mapCtrl1.MouseUpMap += new MouseEventHandler(this.MapCtrl1_MouseUpMap);
			mapCtrl1.MouseDownMap += new MouseEventHandler(this.MapCtrl1_MouseDownMap);

			mapCtrl1.MouseMove += new MouseEventHandler(this.MapCtrl1_MouseMove);
			mapCtrl1.MouseEnter += new System.EventHandler(this.MapCtrl1_MouseEnter);
			mapCtrl1.MouseLeave += new System.EventHandler(this.MapCtrl1_MouseLeave);
			mapCtrl1.MouseDown += new MouseEventHandler(this.MapCtrl1_MouseDown);
			mapCtrl1.MouseUp += new MouseEventHandler(this.MapCtrl1_MouseUp);
			mapCtrl1.Paint += new PaintEventHandler(this.MapCtrl1_Paint);
			mapCtrl1.KeyDown += new KeyEventHandler(this.MapCtrl1_KeyDown);
			mapCtrl1.ULayerEditLocal += new ULayerEditLocalEventHandler(this.MapCtrl1_ULayerEditLocal);
			mapCtrl1.ULayerEditBefore += new ULayerEditBeforeEventHandler(this.MapCtrl1_ULayerEditBefore);

		}

		#region プロパティ

		public CAMObject ResultItem
		{
			get { return m_ResultItem; }
			set { m_ResultItem = value; }
		}

		public CRsnCommon RsnCommon
		{
			get
			{
				return m_RsnCommon;
			}
		}
		/// <summary>
		/// 複数の帳票を連続して開く時のフラグ
		/// </summary>
		public bool bContinue
		{
			get
			{
				return m_bContinue;
			}
			set
			{
				m_bContinue = value;
			}

		}

		/// <summary>
		/// Setting this only changes the flag that DrawObject reads. SetULayerColorLight and
		/// SetULayerColorDefault also restyle the layers.
		/// </summary>
		public bool bColorLight
		{
			get
			{
				return m_bColorLight;
			}
			set
			{
				m_bColorLight = value;
			}

		}

		/// <summary>
		/// 元に戻すデータ
		/// </summary>
		public CAMObject UndoItem
		{
			get
			{
				return m_UndoItem;
			}
			set
			{
				m_UndoItem = value;
			}
		}

		/// <summary>
		/// 元に戻すグループに登録するデータオブジェクト
		/// </summary>
		public CCommonData UndoData
		{
			get
			{
				return m_UndoData;
			}
			set
			{
				m_UndoData = value;
			}
		}

		/// <summary>
		/// 図形編集の編集モード
		/// </summary>
		public EditOpMode EditOpMode
		{
			// m_EditCommon is dereferenced without a check, so this throws NullReferenceException
			// if no edit has started since construction or since EditCommonInit.
			get
			{
				return m_EditCommon.Mode;
			}
		}

		/// <summary>
		/// 図形編集の編集クラス
		/// </summary>
		public CEditCommon EditCommon
		{
			get
			{
				return m_EditCommon;
			}
		}

		/// <summary>
		/// イベントの数
		/// </summary>
		public int EventCount
		{
			get
			{
				return m_EventCount;
			}
		}
		/// <summary>
		/// Reads or replaces the whole EditResult delegate. Assigning it goes around the add/remove
		/// accessors, so EventCount keeps its value.
		/// </summary>
		public EventHandler EditResultMethods
		{
			get{return this.m_EditResult;}
			set
			{
				this.m_EditResult = value;
			}
		}
		/// <summary>
		/// Adding the same handler twice counts twice, and the handler is then invoked twice per
		/// OnEditResult.
		/// </summary>
		public event EventHandler EditResult
		{
			add
			{
				m_EditResult += value;
				m_EventCount++;
			}
			remove
			{
				m_EditResult -= value;
				m_EventCount--;
			}
		}

		/// <summary>
		/// カーソル位置が維持されるか
		/// </summary>
		public bool IsCursorKeep
		{
			// Only RijProc copies this into the edit object, and only when the edit starts.
			// Changing it later has no effect on a running edit.
			get { return m_bCursorKeep; }
			set { m_bCursorKeep = value; }
		}

		#endregion

		#region MapCtrlイベント関連

		/// <summary>
		/// Passes a mouse release on the map to the edit object as a CIVertex of the pixel
		/// position: the left button goes to MouseUpProcL and the right button to MouseUpProcR.
		/// Unlike MouseDownMap, it also runs in the DoColoring and DoColoringEditCity modes. Any
		/// exception is shown and the current edit is ended.
		/// </summary>
		private void MapCtrl1_MouseUpMap(object sender, MouseEventArgs e)
		{
			try
			{
				if (m_EditCommon == null)
				{
					return;
				}

				if (m_RsnCommon.Mode == OpMode.EditFigure || m_RsnCommon.Mode == OpMode.DoColoring || m_RsnCommon.Mode == OpMode.DoColoringEditCity)
				{

					CIVertex iv = new CIVertex(e.X, e.Y);

					if (e.Button == System.Windows.Forms.MouseButtons.Left)
					{
						m_EditCommon.MouseUpProcL(iv);
					}
					else if (e.Button == System.Windows.Forms.MouseButtons.Right)
					{
						m_EditCommon.MouseUpProcR();
					}
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage (ex);
				m_EditCommon.EditEnd();
			}
		}

		/// <summary>
		/// Presses are passed on only in EditFigure mode. In the two coloring modes a click
		/// therefore reaches the edit object only on release.
		/// </summary>
		private void MapCtrl1_MouseDownMap(object sender, MouseEventArgs e)
		{
			try
			{
				if (m_EditCommon == null)
				{
					return;
				}
				if (m_RsnCommon.Mode != OpMode.EditFigure)
				{
					return;
				}

				CIVertex iv = new CIVertex(e.X, e.Y);

				if (e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					m_EditCommon.MouseDownProcL(iv);
				}
				else if (e.Button == System.Windows.Forms.MouseButtons.Right)
				{
					m_EditCommon.MouseDownProcR();
				}
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage (ex);
				m_EditCommon.EditEnd();
			}
		}


		/// <summary>
		/// The edit object draws during Paint in the edit and coloring modes. Errors are reported,
		/// but unlike the mouse handlers they do not end the edit.
		/// </summary>
		private void MapCtrl1_Paint(object sender, PaintEventArgs e)
		{
			if (m_RsnCommon.Mode == OpMode.EditFigure || m_RsnCommon.Mode == OpMode.DoColoring || m_RsnCommon.Mode == OpMode.DoColoringEditCity)
			{
				if (m_EditCommon == null)
				{
					return;
				}
				try
				{
					m_EditCommon.MapCtrl1_Paint(sender, e);
				}
				catch (Exception ex)
				{
					CRsnCommon.ShowErrMessage (ex);
				}
			}
		}

		/// <summary>
		/// Passed on whatever the current OpMode, unlike the map-area handlers above. A failure
		/// ends the edit.
		/// </summary>
		private void MapCtrl1_MouseDown(object sender, MouseEventArgs e)
		{
			if (m_EditCommon == null)
			{
				return;
			}
			try
			{
				m_EditCommon.MapCtrl1_MouseDown(sender, e);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage (ex);
				m_EditCommon.EditEnd();
			}
		}

		/// <summary>
		/// Same rule as MapCtrl1_MouseDown: no mode filter, and an exception ends the edit.
		/// </summary>
		private void MapCtrl1_MouseUp(object sender, MouseEventArgs e)
		{
			if (m_EditCommon == null)
			{
				return;
			}
			try
			{
				m_EditCommon.MapCtrl1_MouseUp(sender, e);
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage (ex);
				m_EditCommon.EditEnd();
			}
		}

		/// <summary>
		/// Runs on every pointer move in the three edit and coloring modes. A failure is reported
		/// and the edit continues.
		/// </summary>
		private void MapCtrl1_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_RsnCommon.Mode == OpMode.EditFigure || m_RsnCommon.Mode == OpMode.DoColoring || m_RsnCommon.Mode == OpMode.DoColoringEditCity)
			{
				if (m_EditCommon == null)
				{
					return;
				}
				try
				{
					m_EditCommon.MapCtrl1_MouseMove(sender, e);
				}
				catch (Exception ex)
				{
					CRsnCommon.ShowErrMessage (ex);
				}
			}
		}

		/// <summary>
		/// Mouse enter and leave reach the edit object only in EditFigure mode, and errors do not
		/// end the edit.
		/// </summary>
		private void MapCtrl1_MouseEnter(object sender, System.EventArgs e)
		{
			if (m_RsnCommon.Mode != OpMode.EditFigure)
			{
				return;
			}

			if (m_EditCommon != null)
			{
				try
				{
					m_EditCommon.MapCtrl1_MouseEnter(sender, e);
				}
				catch (Exception ex)
				{
					CRsnCommon.ShowErrMessage (ex);
				}
			}
		}

		private void MapCtrl1_MouseLeave(object sender, System.EventArgs e)
		{
			if (m_RsnCommon.Mode != OpMode.EditFigure)
			{
				return;
			}

			if (m_EditCommon != null)
			{
				try
				{
					m_EditCommon.MapCtrl1_MouseLeave(sender, e);
				}
				catch (Exception ex)
				{
					CRsnCommon.ShowErrMessage (ex);
				}
			}
		}

		/// <summary>
		/// Keys reach the edit object only in EditFigure mode, and an exception ends the edit.
		/// </summary>
		private void MapCtrl1_KeyDown(object sender, KeyEventArgs e)
		{
			MapCtrl mapCtrl1 = m_RsnCommon.MapCtrl1;
			if (m_RsnCommon.Mode != OpMode.EditFigure)
			{
				return;
			}

			if (m_EditCommon != null)
			{
				try
				{
					m_EditCommon.MapCtrl1_KeyDown(sender, e);
				}
				catch (Exception ex)
				{
					CRsnCommon.ShowErrMessage (ex);
					m_EditCommon.EditEnd();
				}
			}
		}

		/// <summary>
		/// User-layer edit notifications from the control are passed on only in EditFigure mode. A
		/// failure is shown and the edit is ended.
		/// </summary>
		private void MapCtrl1_ULayerEditLocal(object sender, ActiveMap.Map.MapObject.ULayerEditLocalEventArgs e)
		{
			if (m_RsnCommon.Mode != OpMode.EditFigure)
			{
				return;
			}

			if (m_EditCommon != null)
			{
				try
				{
					m_EditCommon.MapCtrl1_ULayerEditLocal(sender, e);
				}
				catch (Exception ex)
				{
					CRsnCommon.ShowErrMessage (ex);
					m_EditCommon.EditEnd();
				}
			}
		}

		/// <summary>
		/// Same mode rule and failure handling as ULayerEditLocal, for the control's before-edit
		/// notification.
		/// </summary>
		private void MapCtrl1_ULayerEditBefore(object sender, ActiveMap.Map.MapObject.ULayerEditBeforeEventArgs e)
		{
			if (m_RsnCommon.Mode != OpMode.EditFigure)
			{
				return;
			}

			if (m_EditCommon != null)
			{
				try
				{
					m_EditCommon.MapCtrl1_ULayerEditBefore(sender, e);
				}
				catch (Exception ex)
				{
					CRsnCommon.ShowErrMessage (ex);
					m_EditCommon.EditEnd();
				}
			}
		}

		/// <summary>
		/// SetEditCity subscribes this to the edit map client rather than to the control, so it
		/// fires only for edits on that client.
		/// </summary>
		private void MapClient_UlayerEdit(object sender, ActiveMap.Map.MapObject.UlayerEditEventArgs e)
		{
			if (m_RsnCommon.Mode != OpMode.EditFigure)
			{
				return;
			}

			if (m_EditCommon != null)
			{
				try
				{
					m_EditCommon.MapClient_UlayerEdit(sender, e);
				}
				catch (Exception ex)
				{
					CRsnCommon.ShowErrMessage (ex);
					m_EditCommon.EditEnd();
				}
			}
		}

		/// <summary>
		/// レイヤの表示切り替え
		/// </summary>
		/// <param name="LinkCode"></param>
		/// <returns></returns>
		public bool VisibleFilter(string LinkCode)
		{
			// Decides from a link code alone whether a figure is shown. The code is split into
			// layer number, figure type and figure number, and the layer number is mapped to a
			// DataKind through the edit city's layout. Rsn, Rij and Szk figures are hidden while
			// the map scrolls, and Rij text is also hidden above MapScale 10000. Every other case
			// returns true.
			bool bRet = true;

			int LayerNo = 0;
			int FigureNo = 0;
			UFigureType UFigType = UFigureType.NONE;

			CULayCommon.SepLinkCode(LinkCode, ref LayerNo, ref UFigType, ref FigureNo);

			DataKind dk = m_RsnCommon.GetDataKind(LayerNo, m_RsnCommon.EditCityCode);

			MapCtrl mapCtrl = m_RsnCommon.MapCtrl1;

			switch (dk)
			{
				case DataKind.Rsn:
					{
						if (mapCtrl.bScroll)
						{
							bRet = false;
						}
					}
					break;
				case DataKind.Rij:
					{
						if (mapCtrl.bScroll)
						{
							bRet = false;
						}
						else if (CULayCommon.GetFigureType(UFigType) == FigureType.TEXT)
						{
							// The limit is strict: Rij text stays visible at exactly 10000 and is
							// hidden at 10001 and above.
							if (mapCtrl.MapScale > 10000) bRet = false;
						}
					}
					break;
				case DataKind.Szk:
					{
						if (mapCtrl.bScroll)
						{
							bRet = false;
						}
					}
					break;
				case DataKind.User:
					{
					}
					break;
				case DataKind.Kouji:
					{
					}
					break;
			}

			return bRet;
		}

		/// <summary>
		/// 編集レイヤ
		/// </summary>
		/// <param name="am"></param>
		/// <returns></returns>
		public bool DrawObject(CAMObject am)
		{
			// Adjusts one figure's visibility and style before it is drawn. It checks, in order: a
			// usable ULayerObject and a non-zero Flag, the display codes of the figure's city, the
			// per-kind display switches, simulation mode, fill items in the coloring modes, marked
			// figures, scroll and scale limits, the light colour, local figures, and finally
			// styling by kind. It mostly returns true when it hid or restyled the figure and false
			// when it left it alone. The simulation step can set Visible false and still fall
			// through.
			if (am != null)
			{
				if (am.ULayerObject == null)
				{
					return false;
				}
			}
			else
				return false;

			bool bRet = false;

			int LayerNo = am.ULayerObject.LayerNo;
			// The kind is resolved against the edit city's layer layout, also for figures whose
			// Flag names another city.
			DataKind dk = m_RsnCommon.GetDataKind(LayerNo, m_RsnCommon.EditCityCode);
			string ResultStr = null;
			MapCtrl mapCtrl = m_RsnCommon.MapCtrl1;
			CEnvInfo l_EnvInfo = m_RsnCommon.EnvInfo;

			// Flag is used as a city code here: it indexes DispMapCodes and is compared with
			// EditCityCode. A zero Flag leaves the figure unchanged.
			if (am.ULayerObject.Flag == 0)
				return false;

			if (m_RsnCommon.DispMapCodes[am.ULayerObject.Flag] == null)
			{
				//表示コードにデータが無いので消します。
				am.Visible = false;
				return true;
			}

			// Edit-city figures follow the bDisp* switches and other cities' figures follow the
			// bDispOther* switches. The User kind is never hidden here, and Map, Kouji and
			// UserFigure are not listed, so they fall through.
			if (am.ULayerObject.Flag == m_RsnCommon.EditCityCode)
			{
				switch (dk)
				{
					case DataKind.Rsn:
						if (!l_EnvInfo.bDispRsn)
						{
							am.Visible = false;
							return true;
						}
						break;
					case DataKind.Hjn:
						if (!l_EnvInfo.bDispHjn)
						{
							am.Visible = false;
							return true;
						}
						break;
					case DataKind.Rij:
						if (!l_EnvInfo.bDispRij)
						{
							am.Visible = false;
							return true;
						}
						break;
					case DataKind.Tika:
						if (!m_RsnCommon.EnvInfo.bDispTika)
						{
							am.Visible = false;
							return true;
						}
						break;
					case DataKind.Szk:
						if (!l_EnvInfo.bDispSzk)
						{
							am.Visible = false;
							return true;
						}
						break;
					case DataKind.User:
						break;
					case DataKind.Bairitu:
						if (!l_EnvInfo.bDispBai)
						{
							am.Visible = false;
							return true;
						}
						break;
				}
			}
			else
			{
				switch (dk)
				{
					case DataKind.Rsn:
						if (!l_EnvInfo.bDispOtherRsn)
						{
							am.Visible = false;
							return true;
						}
						break;
					case DataKind.Hjn:
						if (!l_EnvInfo.bDispOtherHjn)
						{
							am.Visible = false;
							return true;
						}
						break;
					case DataKind.Rij:
						if (!l_EnvInfo.bDispOtherRij)
						{
							am.Visible = false;
							return true;
						}
						break;
					case DataKind.Tika:
						if (!m_RsnCommon.EnvInfo.bDispOtherTika)
						{
							am.Visible = false;
							return true;
						}
						break;
					case DataKind.Szk:
						if (!l_EnvInfo.bDispOtherSzk)
						{
							am.Visible = false;
							return true;
						}
						break;
					case DataKind.User:
						break;
					case DataKind.Bairitu:
						if (!l_EnvInfo.bDispOtherBai)
						{
							am.Visible = false;
							return true;
						}
						break;
				}
			}

			//差分指定
			if  (m_RsnCommon.SimMode && am.ULayerObject.Flag == m_RsnCommon.EditCityCode &&
				am.MapClientID != m_RsnCommon.SimMapClientID)
			{
				// In simulation mode, edit-city figures from any client other than the simulation
				// client are suppressed. Rsn, Hjn and Rij are hidden and returned at once. Tika,
				// Kouji, Szk and Bairitu are hidden only in DoColoring mode, and they go on
				// through the checks below with Visible already false. The kind is worked out
				// again from the figure's own Flag.
				DataKind mode = m_RsnCommon.GetDataKind(am.ULayerObject.LayerNo, am.ULayerObject.Flag);
				switch(mode)
				{
					case DataKind.Rsn:
					case DataKind.Hjn:
					case DataKind.Rij:
						am.Visible = false;
						return true;
					case DataKind.Tika:
					case DataKind.Kouji:
					case DataKind.Szk:
					case DataKind.Bairitu:
						if (m_RsnCommon.Mode == OpMode.DoColoring)
						{
							am.Visible = false;
						}
						break;
				}
			}

			// This check runs after the hide rules, so temporary figures can still be hidden above
			// but are never restyled.
			if (am.ULayerObject.LayerNo == TEMP_LAYER)
			{
				//一時描画用レイヤは表示不要
				return false;
			}

			// Fill items are styled only in the two coloring modes, and only text of the Rsn, Hjn
			// and Tika kinds. Every other fill item returns false and keeps its own look.
			if (am.FillItem)
			{
				if (m_RsnCommon.Mode == OpMode.DoColoring || m_RsnCommon.Mode == OpMode.DoColoringEditCity)
				{
					bRet =  false;
					switch (dk)
					{
						case DataKind.Rsn:
							if (am.Type == FigureType.TEXT)
							{
								CUText text = am.ULayerObject as CUText;
								if (text == null)
								{
									return false;
								}

								// Above scale 2500 or while scrolling, the label is hidden.
								// Otherwise its text is replaced by GetDispText's result when that
								// result is non-null, and it is left unchanged when the result is
								// null.
								if (mapCtrl.MapScale > 2500 || mapCtrl.bScroll)
								{
									text.Visible = false;
									bRet =  true;
								}
								else
								{
									if (m_RsnCommon.Mode != OpMode.EditFigure)
									{
										ResultStr = m_RsnCommon.GetDispText(
											dk, text.Flag, text.Text);
										if (ResultStr != null)
										{
											text.Text = ResultStr;

											bRet = true;
										}
									}
								}
							}
							break;

						case DataKind.Hjn:
							if (am.Type == FigureType.TEXT)
							{
								CUText text = am.ULayerObject as CUText;
								if (text == null)
								{
									return false;
								}

								if (mapCtrl.MapScale > 2500 || mapCtrl.bScroll)
								{
									text.Visible = false;
									bRet =  true;
								}
								else
								{
									if (m_RsnCommon.Mode != OpMode.EditFigure)
									{
										ResultStr = m_RsnCommon.GetDispText(
											dk, text.Flag, text.Text);
										if (ResultStr != null)
										{
											// Hjn and Tika labels also get their kind's font
											// colour and font name through SetFillItem before the
											// text is replaced. The Rsn branch above skips that
											// step.
											SetFillItem(am, m_HjnData);

											text.Text = ResultStr;

											bRet = true;
										}
									}
								}
							}
							break;

						case DataKind.Tika:
							if (am.Type == FigureType.TEXT)
							{
								CUText text = am.ULayerObject as CUText;
								if (text == null)
								{
									return false;
								}

								if (mapCtrl.MapScale > 2500 || mapCtrl.bScroll)
								{
									text.Visible = false;
									bRet =  true;
								}
								else
								{
									if (m_RsnCommon.Mode != OpMode.EditFigure)
									{
										// For Tika, the display text is looked up by the figure's
										// link code rather than by its current text.
										ResultStr = m_RsnCommon.GetDispText(
											dk, text.Flag, am.LinkCode);
										if (ResultStr != null)
										{
											SetFillItem(am, m_TikaData);

											text.Text = ResultStr;

											bRet = true;
										}
									}
								}
							}
							break;
					}
					return bRet;

				}
				return false;
			}
			else
			{
				// For non-fill figures in DoColoringEditCity, figures of other cities are hidden.
				// With IsLinghtAll set, lines are drawn silver and get no further styling.
				if (m_RsnCommon.Mode == OpMode.DoColoringEditCity)
				{
					if (am.ULayerObject.Flag != m_RsnCommon.EditCityCode)
					{
						am.Visible = false;
						return true;
					}

					if (am.ULayerObject.Type == UFigureType.LINE)
					{
						if (m_RsnCommon.ColoringConf.IsLinghtAll)
						{
							am.BorderColor = Color.Silver;
							return true;
						}
					}
				}
			}

			// This comes before the Rij scroll and scale rules, so this method does not hide
			// marked Rij figures.
			if (am.BorderColor == MARK_COLOR || am.FillColor == MARK_COLOR)
			{
				return false;
			}

			// Rij figures follow the same rules as VisibleFilter: hidden while scrolling, and text
			// hidden above scale 10000.
			switch (dk)
			{
				case DataKind.Rij:
					if (mapCtrl.bScroll)
					{
						am.Visible = false;
						return true;
					}
					if (am.Type == FigureType.TEXT)
					{
						if (mapCtrl.MapScale > 10000)
						{
							am.Visible = false;
							return true;
						}
					}
					break;
			}

			// With the light colour on, nothing more is styled outside EditFigure mode. In
			// EditFigure mode, other cities' figures are filled solid in ColorLight, and edit-city
			// figures go on to normal styling.
			if (m_bColorLight)
			{
				if(m_RsnCommon.Mode != OpMode.EditFigure)
				{
					return false;
				}

				if (am.ULayerObject.Flag != m_RsnCommon.EditCityCode)
				{
					am.BorderColor = m_RsnCommon.ColorLight;
					am.FillColor = m_RsnCommon.ColorLight;
					am.FillStyle = FillStyleEnum.Color;
					return true;
				}
			}

			// A local figure, as IsLocal judges its link code, gets one adjustment only: an Hjn
			// ellipse takes the true border colour when m_HjnData.KijnTakuFlg equals "1", and the
			// false colour for any other value. The flag comes from the shared holder, not from
			// data attached to the figure. All other local figures return false.
			if (CULayCommon.IsLocal(am.LinkCode))
			{
				switch (dk)
				{
					case DataKind.Hjn:
						if (am.Type == FigureType.ELLIPSE)
						{
							if (m_HjnData.KijnTakuFlg == "1")
							{
								am.BorderColor = m_RsnCommon.EnvInfo.GetHjnBorderColor(true);
							}
							else
							{
								am.BorderColor = m_RsnCommon.EnvInfo.GetHjnBorderColor(false);
							}
							return true;
						}
						break;
				}
				return false;
			}

			// Styling by kind for the remaining edit-city and non-local figures. bRet becomes true
			// only where a property was changed.
			switch (dk)
			{
				case DataKind.Rsn:
					// An Rsn line that IsCodeFlg reports as flagged is drawn red with the flagged
					// border style, unless the light colour has been applied to Rsn layers.
					if (am.Type == FigureType.LINE)
					{
						if (!m_bRsnLight)
						{
							if (m_RsnCommon.IsCodeFlg(am.ULayerObject.Flag, am.LinkCode, dk))
							{
								am.BorderColor = Color.Red;
								am.BorderStyle = l_EnvInfo.GetRsnBorderStyle(true);
								bRet =  true;
							}
						}
					}
					else if (am.Type == FigureType.TEXT)
					{
						CUText text = am.ULayerObject as CUText;
						if (text == null)
						{
							return false;
						}

						if (mapCtrl.MapScale > 2500 || mapCtrl.bScroll)
						{
							text.Visible = false;
							bRet =  true;
						}
						else
						{
							// Rsn labels are rewritten only outside EditFigure and DoColoring, so
							// in those modes they keep their stored text.
							if (m_RsnCommon.Mode != OpMode.EditFigure && m_RsnCommon.Mode != OpMode.DoColoring)
							{
								ResultStr = m_RsnCommon.GetDispText(
									dk, text.Flag, text.Text);
								if (ResultStr != null)
								{
										SetFillItem(am, m_RsnData);

										text.Text = ResultStr;

									bRet = true;
								}
							}
						}
					}
					break;
				case DataKind.Hjn:
					// A flagged Hjn ellipse gets the true border colour unless m_bHjnLight is set.
					// Unflagged ellipses keep the layer settings.
					if (am.Type == FigureType.ELLIPSE)
					{
						if (!m_bHjnLight)
						{
							if (m_RsnCommon.IsCodeFlg(am.ULayerObject.Flag, am.LinkCode, dk))
							{
								am.BorderColor = l_EnvInfo.GetHjnBorderColor(true);
								bRet =  true;
							}
						}
					}
					else if (am.Type == FigureType.TEXT)
					{
						CUText text = am.ULayerObject as CUText;
						if (text == null)
						{
							return false;
						}

						if (mapCtrl.MapScale > 2500 || mapCtrl.bScroll)
						{
							text.Visible = false;
							bRet =  true;
						}
						else
						{
							if (m_RsnCommon.Mode != OpMode.EditFigure)
							{
								ResultStr = m_RsnCommon.GetDispText(
									dk, text.Flag, text.Text);
								if (ResultStr != null)
								{
										SetFillItem(am, m_HjnData);

										text.Text = ResultStr;

									bRet = true;
								}
							}
						}
					}
					break;
				case DataKind.Rij:
					// An Rij polygon with opaque black fill and no fill style gets whatever fill
					// colour and style CJkoData returns for an empty code.
					if (am.Type == FigureType.POLYGON && am.FillColor == Color.FromArgb(255, 0,	0,	0) && am.FillStyle == FillStyleEnum.None)
					{
						am.FillColor = CJkoData.GetFillColor("");
						am.FillStyle = CJkoData.GetFillStyle("");
						bRet = true;
					}
					break;
				case DataKind.Tika:
				// Kouji labels go through the same path as Tika: they are looked up by link code
				// and styled with the Tika data holder.
				case DataKind.Kouji:
					if (am.Type == FigureType.TEXT)
					{
						CUText text = am.ULayerObject as CUText;
						if (text == null)
						{
							return false;
						}

						if (mapCtrl.MapScale > 2500 || mapCtrl.bScroll)
						{
							text.Visible = false;
							bRet =  true;
						}
						else
						{
							if (m_RsnCommon.Mode != OpMode.EditFigure)
							{
								ResultStr = m_RsnCommon.GetDispText(
									dk, text.Flag, am.LinkCode);
								if (ResultStr != null)
								{
										SetFillItem(am, m_TikaData);

										text.Text = ResultStr;

									bRet = true;
								}
							}
						}
					}
					break;

				case DataKind.Szk:
					if (am.Type == FigureType.TEXT)
					{
						CUText text = am.ULayerObject as CUText;
						if (text == null)
						{
							return false;
						}

						if (mapCtrl.MapScale > 2500 || mapCtrl.bScroll)
						{
							text.Visible = false;
							bRet =  true;
						}
						else
						{
							// Szk labels are only restyled, never rewritten, and only outside the
							// edit and coloring modes.
							if (m_RsnCommon.Mode != OpMode.EditFigure && m_RsnCommon.Mode != OpMode.DoColoring && m_RsnCommon.Mode != OpMode.DoColoringEditCity)
							{
								SetFillItem(am, m_SzkData);
								bRet = true;
							}
						}
					}
					break;

				// Map-kind figures take their look from attribute tables keyed by the figure's
				// Name parsed as an integer. If common display for that figure type is Off on the
				// edit city's Map layer, if Name is empty, or if the table has no entry, the
				// method returns false.
				case DataKind.Map:
					CommonDispMode cdm;
					int MapLayerNo;
					
					MapLayerNo = m_RsnCommon.GetLayerNo(DataKind.Map,m_RsnCommon.EditCityCode);
					if (am.Type == FigureType.LINE)
					{
						cdm = mapCtrl.GetULayerCommonDisp(MapLayerNo , UFigureType.LINE);

						if (cdm == CommonDispMode.Off)
						{
							return false;
						}

						CULine ln = am.ULayerObject as CULine;
						if (ln == null)
						{
							return false;
						}

						if (ln.Name == null || ln.Name.Length < 1)
						{
							return false;
						}

						// int.Parse throws FormatException if Name is not a whole number, and that
						// exception leaves DrawObject.
						CLineAttrInfo LineData = m_RsnCommon.GetMapLineAttr(int.Parse(ln.Name));
						if (LineData == null)
						{
							return false;
						}

						ln.BorderColor = LineData.BorderColor;
						ln.BorderStyle = LineData.BorderStyle  ;
						ln.BorderWidth = LineData.BorderWidth;

						bRet = true;
					}
					else if (am.Type == FigureType.POLYGON)
					{
						CUPoly pol = am.ULayerObject as CUPoly;
						if (pol == null)
						{
							return false;
						}
						if (pol.Name == null || pol.Name.Length < 1)
						{
							return false;
						}
						cdm = mapCtrl.GetULayerCommonDisp(MapLayerNo , UFigureType.POLYGON);
						// A polygon named "999" is drawn white with no fill. The exception is a
						// Map delete edit, where it gets a black border of width 2; that branch
						// returns false instead if common display is Off.
						if (pol.Name == "999")
						{
							if(m_EditCommon != null && m_EditCommon.EditData.Type == DataKind.Map && m_EditCommon.Mode == Rsn.EditOpMode.Delete)
							{
								if (cdm == CommonDispMode.Off)
								{
									return false;
								}

								pol.BorderColor = Color.Black;
								pol.BorderWidth = 2;
							}
							else
							{	
								pol.BorderColor = Color.White;
							}

							pol.FillColor = Color.White;
							pol.FillStyle = FillStyleEnum.None;
						}
						else
						{
							if (cdm == CommonDispMode.Off)
							{
								return false;
							}

							CPolyAttrInfo LineData = m_RsnCommon.GetMapPolyAttr(int.Parse(am.ULayerObject.Name));
							if (LineData == null)
							{
								return false;
							}
							
							pol.BorderColor = LineData.BorderColor;
							pol.FillStyle = LineData.FillStyle  ;
							pol.BorderStyle = LineData.BorderStyle;
							pol.BorderWidth = LineData.BorderWidth;
							pol.FillColor = LineData.FillColor;						}
						bRet = true;
					}
					else if(am.Type == FigureType.TEXT)
					{
						cdm = mapCtrl.GetULayerCommonDisp(MapLayerNo , UFigureType.TEXT);

						if (cdm == CommonDispMode.Off)
						{
							return false;
						}
						CUText text = am.ULayerObject as CUText;
						if (text == null)
						{
							return false;
						}

						if (text.Name == null || text.Name.Length < 1)
						{
							return false;
						}

						CFontStyle userFont = m_RsnCommon.EnvInfo.GetUserFontStyle(text.Name);
						if (userFont == null)
						{
							return false;
						}
						
						text.FontName = userFont.FontName;
						// The size is stored in tenths: a FontSize of 9 gives a Size of 90, cast
						// to short.
						text.Size = (short)(userFont.FontSize * 10);
						text.ForeColor = userFont.ForeColor;
						bRet = true;
					}
					break;
				case DataKind.UserFigure:
					break;
			}
			return bRet;
		}

		/// <summary>
		/// 図形編集が開始したとき
		/// </summary>
		/// <param name="e"></param>
		public virtual void OnEditStart(System.EventArgs e)
		{
			// Every edit entry method raises this just before it creates the new edit object. Undo
			// raises it as well.
			if (EditStart != null)
			{
				this.EditStart(this, e);
			}
		}

		/// <summary>
		/// 図形編集が終了したとき
		/// </summary>
		/// <param name="e"></param>
		public virtual void OnEditEnd(System.EventArgs e)
		{
			// Raised at the end of Undo, also when the undo throws or finds no group. It is not
			// raised for the early "no data" return.
			if (EditEnd != null)
			{
				this.EditEnd(this, e);
			}
		}

		/// <summary>
		/// 図形編集が終了したとき
		/// </summary>
		/// <param name="e"></param>
		public virtual void OnEditResult(System.EventArgs e)
		{
			// Invokes all EditResult handlers. MultiEvent follows only when EventCount, the count
			// of handlers added through the accessor, is above one.
			if (m_EditResult != null)
			{
				this.m_EditResult(this, e);
			}
			if (m_EventCount > 1)
			{
				//イベントが２個以上のとき
				if (MultiEvent != null)
				{
					this.MultiEvent(this, e);
				}
			}
		}

		#endregion

		#region レイヤ編集

		/// <summary>
		/// Steps shared by the *Proc methods. If the kind's display flag is off, it is switched on,
		/// saved with WriteEnvironment and the layers are registered again. Then EditStart is
		/// raised and the edit object is replaced by one for the given mode and started. Any
		/// previous edit object is replaced, not ended, here.
		/// </summary>
		public void RsnProc(EditOpMode mode)
		{
			if (!m_RsnCommon.EnvInfo.bDispRsn)
			{
				m_RsnCommon.EnvInfo.bDispRsn = true;
				m_RsnCommon.EnvInfo.WriteEnvironment();
				SetULayerDraw();
			}

			OnEditStart(new System.EventArgs());
			m_EditCommon = CEditCommon.CreateEditObj(mode, this, m_RsnData);

			m_EditCommon.EditStart();
		}

		/// <summary>
		/// The *GetData variants first put the shared data holder into the requested FormMode, then
		/// start a GetData edit with it.
		/// </summary>
		public void RsnGetData(FormMode mode)
		{
			if (!m_RsnCommon.EnvInfo.bDispRsn)
			{
				m_RsnCommon.EnvInfo.bDispRsn = true;
				m_RsnCommon.EnvInfo.WriteEnvironment();
				SetULayerDraw();
			}
			m_RsnData.SetMode(mode);

			OnEditStart(new System.EventArgs());
			m_EditCommon = CEditCommon.CreateEditObj(EditOpMode.GetData, this, m_RsnData);

			m_EditCommon.EditStart();
		}

		/// <summary>
		/// Besides the shared steps, this records in bDispRijMem whether Rij was switched on during
		/// DoColoring. It also lets IsOtherDisp decide the other-city Rij switch, and passes
		/// IsCursorKeep to the new edit object.
		/// </summary>
		public void RijProc(EditOpMode mode)
		{
			if (!m_RsnCommon.EnvInfo.bDispRij)
			{
				m_RsnCommon.EnvInfo.bDispRij = true;
				if (m_RsnCommon.Mode == OpMode.DoColoring)
				{
					m_RsnCommon.EnvInfo.bDispRijMem = true;
				}
				else
				{
					m_RsnCommon.EnvInfo.bDispRijMem = false;
				}

				m_RsnCommon.EnvInfo.WriteEnvironment();
				SetULayerDraw();
			}

            // The handler's answer is applied only when it differs from the current bDispOtherRij,
            // and bDispOtherRijMem becomes true in both directions. The layers are registered
            // again whenever a handler is attached, even if nothing changed.
            if (IsOtherDisp != null)
            {
                if (!m_RsnCommon.EnvInfo.bDispOtherRij)
                {
                    if (IsOtherDisp())
                    {
                        // ON
                        m_RsnCommon.EnvInfo.bDispOtherRij = true;
                        m_RsnCommon.EnvInfo.bDispOtherRijMem = true;
                    }
                }
                else
                {
                    if (!IsOtherDisp())
                    {
                        // OFF
                        m_RsnCommon.EnvInfo.bDispOtherRij = false;
                        m_RsnCommon.EnvInfo.bDispOtherRijMem = true;
                    }
                }
                SetULayerDraw();
            }

			OnEditStart(new System.EventArgs());
			m_EditCommon = CEditCommon.CreateEditObj(mode, this, m_JkoData);
			// Only the Rij edit receives the cursor-keep setting.
			m_EditCommon.IsCursorKeep = m_bCursorKeep;
			m_EditCommon.EditStart();
		}

		public void RijGetData(FormMode mode)
		{
			if (!m_RsnCommon.EnvInfo.bDispRij)
			{
				m_RsnCommon.EnvInfo.bDispRij = true;
				// Unlike RijProc, this sets bDispRijMem to true whatever the current mode.
				m_RsnCommon.EnvInfo.bDispRijMem = true;
				m_RsnCommon.EnvInfo.WriteEnvironment();
				SetULayerDraw();
			}
			m_JkoData.SetMode(mode);

			OnEditStart(new System.EventArgs());
			m_EditCommon = CEditCommon.CreateEditObj(EditOpMode.GetData, this, m_JkoData);

			m_EditCommon.EditStart();
		}

		public void HjnProc(EditOpMode mode)
		{
			if (!m_RsnCommon.EnvInfo.bDispHjn)
			{
				m_RsnCommon.EnvInfo.bDispHjn = true;
				m_RsnCommon.EnvInfo.WriteEnvironment();
				SetULayerDraw();
			}

			OnEditStart(new System.EventArgs());
			m_EditCommon = CEditCommon.CreateEditObj(mode, this, m_HjnData);

			m_EditCommon.EditStart();
		}

		public void HjnGetData(FormMode mode)
		{
			if (!m_RsnCommon.EnvInfo.bDispHjn)
			{
				m_RsnCommon.EnvInfo.bDispHjn = true;
				m_RsnCommon.EnvInfo.WriteEnvironment();
				SetULayerDraw();
			}
			m_HjnData.SetMode(mode);

			OnEditStart(new System.EventArgs());
			m_EditCommon = CEditCommon.CreateEditObj(EditOpMode.GetData, this, m_HjnData);

			m_EditCommon.EditStart();
		}

		public void TikaProc(EditOpMode mode)
		{
			if (!m_RsnCommon.EnvInfo.bDispTika)
			{
				m_RsnCommon.EnvInfo.bDispTika = true;
				m_RsnCommon.EnvInfo.WriteEnvironment();
				SetULayerDraw();
			}

			OnEditStart(new System.EventArgs());
			m_EditCommon = CEditCommon.CreateEditObj(mode, this, m_TikaData);

			m_EditCommon.EditStart();
		}

		public void TikaGetData(FormMode mode)
		{
			if (!m_RsnCommon.EnvInfo.bDispTika)
			{
				m_RsnCommon.EnvInfo.bDispTika = true;
				m_RsnCommon.EnvInfo.WriteEnvironment();
				SetULayerDraw();
			}
			m_TikaData.SetMode(mode);

			OnEditStart(new System.EventArgs());
			m_EditCommon = CEditCommon.CreateEditObj(EditOpMode.GetData, this, m_TikaData);

			m_EditCommon.EditStart();
		}

		public void SzkProc(EditOpMode mode)
		{
			if (!m_RsnCommon.EnvInfo.bDispSzk)
			{
				m_RsnCommon.EnvInfo.bDispSzk = true;
				m_RsnCommon.EnvInfo.WriteEnvironment();
				SetULayerDraw();
			}

			OnEditStart(new System.EventArgs());
			m_EditCommon = CEditCommon.CreateEditObj(mode, this, m_SzkData);

			m_EditCommon.EditStart();
		}

		public void SzkGetData(FormMode mode)
		{
			if (!m_RsnCommon.EnvInfo.bDispSzk)
			{
				m_RsnCommon.EnvInfo.bDispSzk = true;
				m_RsnCommon.EnvInfo.WriteEnvironment();
				SetULayerDraw();
			}
			m_SzkData.SetMode(mode);

			OnEditStart(new System.EventArgs());
			m_EditCommon = CEditCommon.CreateEditObj(EditOpMode.GetData, this, m_SzkData);

			m_EditCommon.EditStart();
		}

		/// <summary>
		/// Puts back the figure in UndoItem and the record in UndoData. With EditFigure mode set
		/// and the menus disabled, the figure is added back to the map, the record is inserted
		/// under the figure's link code, and CEditAdd.AddFlagList registers its flags again. Once
		/// past the empty check, the finally block clears the undo pair, sets the mode back to
		/// None, enables the menus and raises EditEnd, so at most one undo step exists.
		/// </summary>
		public void Undo()
		{
			MapCtrl mapCtrl1 = m_RsnCommon.MapCtrl1;

			// With no stored pair, only a message box is shown. Nothing below runs, so neither
			// EditStart nor EditEnd is raised.
			if (m_UndoItem == null|| m_UndoData == null)
			{
				MessageBox.Show("データがありません。","シミュレーションプログラム",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			// Mouse scroll mode 0 here is paired with mode 1 in the finally block.
			CRsnCommon.ChangeMouseScroollMode(0);
			m_RsnCommon.SetMode(OpMode.EditFigure);
			OnEditStart(new System.EventArgs());
			m_RsnCommon.MainForm.SetMenuEnabled(false);
			// DoEvents processes pending window messages, so the mode and menu changes appear
			// before the blocking work starts.
			Application.DoEvents();

			try
			{
				mapCtrl1.MousePointer = System.Windows.Forms.Cursors.WaitCursor;
				// NotInvalidate is set around the adds and cleared before a single InvalidateCtrl.
				// The finally block clears it again if an add throws.
				mapCtrl1.NotInvalidate = true;
				// A Map figure is put back as a single item. Other kinds are stored as a group
				// whose members are added one by one before the group object itself.
				if (m_UndoData.Type == DataKind.Map)
				{
					mapCtrl1.AddItem(m_UndoItem, true);
				}
				else
				{
					CUGroup ResultGrp = m_UndoItem.ULayerObject as CUGroup;
					// A non-Map undo item must be a group. Otherwise the undo stops here, and the
					// finally block still clears the pair and ends the edit.
					if (ResultGrp == null)
					{
						return;
					}

					// The loop reads indexes 1 to Count inclusive, so ULayerObjects is treated as
					// 1-based.
					for (int i=1; i<=ResultGrp.ULayerObjects.Count; i++)
					{
						mapCtrl1.AddItem(ResultGrp.ULayerObjects[i], true);	
					}
					mapCtrl1.AddItem(m_UndoItem, true);
				}
				mapCtrl1.NotInvalidate = false;
				mapCtrl1.InvalidateCtrl();
       
				// The record takes the restored figure's link code before Insert, which ties the
				// data row to the figure again.
				m_UndoData.LinkCode = m_UndoItem.LinkCode;
				m_UndoData.Insert();
				CEditAdd eAdd = new CEditAdd(EditOpMode.Add, this, m_UndoData);
				eAdd.AddFlagList(m_UndoItem, m_UndoData);
				// Deleting a main street also cleared its area's main street number (CRsnData.Delete); AddFlagList
				// writes it to the area of an entered route, which an undo has not looked up.
				CRsnData Rsn = m_UndoData as CRsnData;
				if (Rsn != null && Rsn.GairoFlg == "1")
				{
					Rsn.SetChangeRujiSyuyoGairo(Rsn.CityCode, Rsn.RuijiNum, Rsn.RuijiNum, Rsn.RsnNum);
				}
			}
			finally
			{
				m_RsnCommon.SetMainText("");
				mapCtrl1.NotInvalidate = false;
				mapCtrl1.MousePointer = System.Windows.Forms.Cursors.Default;
				m_UndoItem = null;
				m_UndoData = null;
				CRsnCommon.ChangeMouseScroollMode(1);
				m_RsnCommon.SetMode(OpMode.None);
				m_RsnCommon.MainForm.SetMenuEnabled(true);
				OnEditEnd(new System.EventArgs());
			}
		}

		/// <summary>
		/// Drops the undo pair, so a later Undo shows the no-data message.
		/// </summary>
		public void ClearUndo()
		{
			m_UndoItem = null;
			m_UndoData = null;
		}

		/// <summary>
		/// Hides the thematic layers of every client key except 1 and repaints. It then starts a
		/// Map add edit with a new CMapEditData in the given MapEditMode, set both on the data and
		/// on the edit object.
		/// </summary>
		public void MapAdd(MapEditMode mode)
		{
			if (!m_RsnCommon.EnvInfo.bDispEditMap){
				m_RsnCommon.EnvInfo.bDispEditMap = true;
				m_RsnCommon.EnvInfo.WriteEnvironment();
				SetULayerDraw();
			}

			SetULayerHide();
			m_RsnCommon.MapCtrl1.InvalidateCtrl();

			CMapEditData mapEdit = new CMapEditData();
			mapEdit.MapMode = mode;
			OnEditStart(new System.EventArgs());
			m_EditCommon = CEditCommon.CreateEditObj(EditOpMode.Add, this, mapEdit);
			m_EditCommon.MapMode = mode;
			m_EditCommon.EditStart();
		}

		/// <summary>
		/// Same as MapAdd, except that the layers are hidden and repainted after the delete edit
		/// has started, not before.
		/// </summary>
		public void MapDelete()
		{
			if (!m_RsnCommon.EnvInfo.bDispEditMap)
			{
				m_RsnCommon.EnvInfo.bDispEditMap = true;
				m_RsnCommon.EnvInfo.WriteEnvironment();
				SetULayerDraw();
			}

			OnEditStart(new System.EventArgs());
			m_EditCommon = CEditCommon.CreateEditObj(EditOpMode.Delete, this, new CMapEditData());
			m_EditCommon.EditStart();
			SetULayerHide();
			m_RsnCommon.MapCtrl1.InvalidateCtrl();
		}

		public void BaiGetData(FormMode mode)
		{
			if (!m_RsnCommon.EnvInfo.bDispBai)
			{
				m_RsnCommon.EnvInfo.bDispBai = true;
				m_RsnCommon.EnvInfo.WriteEnvironment();
				SetULayerDraw();
			}
			m_BaiData.SetMode(mode);

			OnEditStart(new System.EventArgs());
			m_EditCommon = CEditCommon.CreateEditObj(EditOpMode.GetData, this, m_BaiData);

			m_EditCommon.EditStart();
		}

		#endregion

		#region レイヤ表示切り替え

		/// <summary>
		/// Runs SetULayerDraw(int) for every map client key except 1.
		/// </summary>
		public void SetULayerDraw()
		{
			foreach(int CityCode in m_RsnCommon.MapClients.Keys)
			{
				if (CityCode != 1) SetULayerDraw(CityCode);
			}
		}

		/// <summary>
		/// 指定地区の主題レイヤを描画可にし、DrawObject に描かせる（SetULayerHide の逆）。
		/// 図形ごとの表示・非表示とラベルは DrawObject が環境設定（bDisp*）で決める。
		/// </summary>
		public void SetULayerDraw(int CityCode)
		{
			// GetLayerNo is called with the given city, so each city's own layer numbers are
			// registered.
			MapCtrl mapCtrl1 = m_RsnCommon.MapCtrl1;
			CMapClient mapClient = m_RsnCommon.GetMapClient(CityCode);

			if (mapCtrl1 == null || mapClient == null)
			{
				return;
			}

			int ClientId = mapClient.MapClientID;
			// For these five kinds, drawing is enabled and this object is registered as the
			// DrawObject handler through the overloads that take the client id.
			DataKind[] kinds = { DataKind.Rsn, DataKind.Szk, DataKind.Hjn, DataKind.Rij, DataKind.Bairitu };
			foreach (DataKind dk in kinds)
			{
				mapCtrl1.SetDrawULayer(ClientId, m_RsnCommon.GetLayerNo(dk, CityCode), true);
				mapCtrl1.SetULayerDrawAMObject(ClientId, m_RsnCommon.GetLayerNo(dk, CityCode), this);
			}

			// Six consecutive layer numbers from the Tika layer are enabled; for example, a Tika
			// layer of 40 covers 40 to 45. These calls use the SetDrawULayer overload without a
			// client id.
			int LayerNo = m_RsnCommon.GetLayerNo(DataKind.Tika, CityCode);
			for (int LayerNo2 = LayerNo; LayerNo2 < LayerNo+6; LayerNo2 ++)
			{
				mapCtrl1.SetDrawULayer(LayerNo2, true);
				mapCtrl1.SetULayerDrawAMObject(ClientId, LayerNo2, this);
			}
		}


		/// <summary>
		/// Runs SetULayerHide(int) for every map client key except 1.
		/// </summary>
		public void SetULayerHide()
		{
			foreach(int CityCode in m_RsnCommon.MapClients.Keys)
			{
				if (CityCode != 1) SetULayerHide(CityCode);
			}
		}

		/// <summary>
		/// Turns off drawing for the same layers that SetULayerDraw(int) enables, including the
		/// six-layer range from the Tika number, which uses the overload without a client id. The
		/// DrawObject registration is left in place.
		/// </summary>
		public void SetULayerHide(int CityCode)
		{
			MapCtrl mapCtrl1 = m_RsnCommon.MapCtrl1;
			int LayerNo = 0;
			CEnvInfo EnvInfo = m_RsnCommon.EnvInfo;

			CMapClient mapClient = m_RsnCommon.GetMapClient(CityCode);

			if (mapCtrl1 == null || mapClient == null)
			{
				return;
			}

			int ClientId = mapClient.MapClientID;

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Rsn, CityCode);
			mapCtrl1.SetDrawULayer(ClientId, LayerNo, false);
			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Szk, CityCode);
			mapCtrl1.SetDrawULayer(ClientId, LayerNo, false);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Hjn, CityCode);
			mapCtrl1.SetDrawULayer(ClientId, LayerNo, false);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Rij, CityCode);
			mapCtrl1.SetDrawULayer(ClientId, LayerNo, false);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Tika, CityCode);
			for (int LayerNo2 = LayerNo; LayerNo2 < LayerNo+6; LayerNo2 ++)
			{
				mapCtrl1.SetDrawULayer(LayerNo2, false);
			}

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Bairitu, CityCode);
			mapCtrl1.SetDrawULayer(ClientId, LayerNo, false);
		}


		/// <summary>
		/// Unlike SetULayerDraw, this loops over every client key, including 1.
		/// </summary>
		public void SetULayerColorLight()
		{
			m_bColorLight = true;

			foreach(int CityCode in m_RsnCommon.MapClients.Keys)
			{
				SetULayerColorLight(CityCode);
			}
		}
		public void SetULayerColorLight(int CityCode)
		{
			int LayerNo = 0;

			// The layer numbers come from EditCityCode and the client comes from CityCode, so
			// every client has the edit city's layer numbers restyled.
			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Rsn, m_RsnCommon.EditCityCode);
			SetULayerColorLight(CityCode, DataKind.Rsn, LayerNo);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Hjn, m_RsnCommon.EditCityCode);
			SetULayerColorLight(CityCode, DataKind.Hjn, LayerNo);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Rij, m_RsnCommon.EditCityCode);
			SetULayerColorLight(CityCode, DataKind.Rij, LayerNo);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Tika, m_RsnCommon.EditCityCode);
			SetULayerColorLight(CityCode, DataKind.Tika, LayerNo);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Kouji, m_RsnCommon.EditCityCode);
			SetULayerColorLight(CityCode, DataKind.Kouji, LayerNo);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Szk, m_RsnCommon.EditCityCode);
			SetULayerColorLight(CityCode, DataKind.Szk, LayerNo);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Map, m_RsnCommon.EditCityCode);
			SetULayerColorLight(CityCode, DataKind.Map, LayerNo);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Bairitu, m_RsnCommon.EditCityCode);
			SetULayerColorLight(CityCode, DataKind.Bairitu, LayerNo);

			//データ分割線表示(データ分割機能)
			if (m_EditCommon !=null && m_RsnCommon.Mode != OpMode.DoColoring && !(m_EditCommon.Mode == EditOpMode.SearchDataSuccession) & !(m_EditCommon.Mode == EditOpMode.SearchJitenDraw))
			{
				// Runs when an edit object exists, the mode is not DoColoring and the edit is in
				// neither search mode. Because this method is called once per city, the edit
				// city's UserFigure layer is deleted again for each client, and
				// CRsnColoring.m_bDrawMeta is reset.
				LayerNo = m_RsnCommon.GetLayerNo(DataKind.UserFigure, m_RsnCommon.EditCityCode);
				m_RsnCommon.MapCtrl1.DeleteEditULayer(LayerNo);		//データ分割線削除
				CRsnColoring.m_bDrawMeta = false;
			}

		}

		public void SetULayerColorLight(int CityCode, DataKind mode, int LayerNo)
		{
			MapCtrl mapCtrl1 = m_RsnCommon.MapCtrl1;

			CMapClient mapClient = m_RsnCommon.GetMapClient(CityCode);

			if (mapCtrl1 == null || mapClient == null)
			{
				return;
			}

			int ClientId = mapClient.MapClientID;

			// Labels are lightened for every kind before the figure settings for the kind.
			mapCtrl1.SetULayerCommonDisp(ClientId,
				LayerNo,
				UFigureType.TEXT,
				CommonDispMode.Off);
			mapCtrl1.SetULayerFillColor(ClientId,
				LayerNo,
				UFigureType.TEXT,
				m_RsnCommon.ColorLight);
			switch (mode)
			{
				case DataKind.Rsn:
					m_bRsnLight = true;
					mapCtrl1.SetULayerCommonDisp(ClientId,
						LayerNo,
						UFigureType.LINE,
						CommonDispMode.Off);
					mapCtrl1.SetULayerBorderColor(ClientId,
						LayerNo,
						UFigureType.LINE,
						m_RsnCommon.ColorLight);
					mapCtrl1.SetULayerBorderWidth(ClientId,
						LayerNo,
						UFigureType.LINE,
						3);
					break;
				case DataKind.Hjn:
				case DataKind.Tika:
				case DataKind.Kouji:
					if(mode == DataKind.Hjn)
					{
						m_bHjnLight = true;
					}

					mapCtrl1.SetULayerCommonDisp(ClientId,
						LayerNo,
						UFigureType.ELLIPSE,
						CommonDispMode.Off);
					mapCtrl1.SetULayerBorderColor(ClientId,
						LayerNo,
						UFigureType.ELLIPSE,
						m_RsnCommon.ColorLight);
					mapCtrl1.SetULayerBorderWidth(ClientId,
						LayerNo,
						UFigureType.ELLIPSE,
						8);
					break;

				case DataKind.Rij:
					mapCtrl1.SetULayerCommonDisp(ClientId,
						LayerNo,
						UFigureType.POLYGON,
						CommonDispMode.Off);
					mapCtrl1.SetULayerFillColor(ClientId,
						LayerNo,
						UFigureType.POLYGON,
						m_RsnCommon.ColorLight);
					mapCtrl1.SetULayerFillStyle(ClientId,
						LayerNo,
						UFigureType.POLYGON,
						FillStyleEnum.Color);
					mapCtrl1.SetULayerBorderColor(ClientId,
						LayerNo,
						UFigureType.POLYGON,
						System.Drawing.Color.FromArgb(64, System.Drawing.Color.Gray));
					mapCtrl1.SetULayerBorderWidth(ClientId,
						LayerNo,
						UFigureType.POLYGON,
						3);
					break;
				case DataKind.Szk:
					mapCtrl1.SetULayerCommonDisp(ClientId,
						LayerNo,
						UFigureType.LINE,
						CommonDispMode.Off);
					mapCtrl1.SetULayerBorderColor(ClientId,
						LayerNo,
						UFigureType.LINE,
						m_RsnCommon.ColorLight);
					mapCtrl1.SetULayerBorderWidth(ClientId,
						LayerNo,
						UFigureType.LINE,
						3);

					//空の□は行い
					mapCtrl1.SetULayerCommonDisp(ClientId,
						LayerNo, 
						UFigureType.NOMAL_RECTANGLE,
						CommonDispMode.Off);
					// Szk rectangles are hidden here. SetULayerColorDefault makes them visible
					// again when it restores the figure styles.
					mapCtrl1.SetULayerVisible(ClientId,
						LayerNo,
						UFigureType.NOMAL_RECTANGLE,
						false);
					break;
				case DataKind.Map:
					mapCtrl1.SetULayerCommonDisp(ClientId,
						LayerNo,
						UFigureType.LINE,
						CommonDispMode.Off);
					mapCtrl1.SetULayerBorderColor(ClientId,
						LayerNo,
						UFigureType.LINE,
						m_RsnCommon.ColorLight);
					mapCtrl1.SetULayerBorderWidth(ClientId,
						LayerNo,
						UFigureType.LINE,
						1);

					mapCtrl1.SetULayerCommonDisp(ClientId,
						LayerNo,
						UFigureType.POLYGON,
						CommonDispMode.Off);
					mapCtrl1.SetULayerFillColor(ClientId,
						LayerNo,
						UFigureType.POLYGON,
						m_RsnCommon.ColorLight);
					mapCtrl1.SetULayerFillStyle(ClientId,
						LayerNo,
						UFigureType.POLYGON,
						FillStyleEnum.Color);
					mapCtrl1.SetULayerBorderColor(ClientId,
						LayerNo,
						UFigureType.POLYGON,
						m_RsnCommon.ColorLight );
					mapCtrl1.SetULayerBorderWidth(ClientId,
						LayerNo,
						UFigureType.POLYGON,
						1);
					break;
			}
		}

		/// <summary>
		/// Lightens layer 35 of the memo client, both polygons and text, only when the memo
		/// ChangeColor setting is on and that layer's polygons are currently visible. Exceptions
		/// are passed on to the caller.
		/// </summary>
		public void SetMemoULayerLight()
		{
			try
			{
				CRsnMemoCommon rMemoCommon = CRsnMemoCommon.GetInstance(m_RsnCommon);
				CMapClient mapClient = rMemoCommon.MemoMapClient;

				MapCtrl mapCtrl1 = m_RsnCommon.MapCtrl1;

				if (rMemoCommon.ChangeColor &&
					mapCtrl1.GetULayerVisible(mapClient.MapClientID, 35, UFigureType.NOMAL_POLYGON ))
				{
					mapCtrl1.SetULayerCommonDisp(mapClient.MapClientID,
						35,
						UFigureType.NOMAL_POLYGON,
						ActiveMap.Map.MapObject.CommonDispMode.Off);
					mapCtrl1.SetULayerCommonDisp(mapClient.MapClientID,
						35,
						UFigureType.TEXT,
						ActiveMap.Map.MapObject.CommonDispMode.Off);
					mapCtrl1.SetULayerFillColor(mapClient.MapClientID,
					35,
					UFigureType.NOMAL_POLYGON,m_RsnCommon.ColorLight);
					mapCtrl1.SetULayerFillStyle(mapClient.MapClientID,
					35,UFigureType.NOMAL_POLYGON,
					ActiveMap.Map.MapObject.FillStyleEnum.Color);
					mapCtrl1.SetULayerFillColor(mapClient.MapClientID,
					35,UFigureType.TEXT,
					m_RsnCommon.ColorLight);
					mapCtrl1.SetULayerBorderColor(mapClient.MapClientID,
					35,UFigureType.TEXT,
					m_RsnCommon.ColorLight);
				}
			}
			catch(Exception ex)
			{
				throw(ex);
			}
		}

		/// <summary>
		/// Clears m_bColorLight and restores the default styles for every client, including key 1.
		/// </summary>
		public void SetULayerColorDefault()
		{
			m_bColorLight = false;

			foreach(int CityCode in m_RsnCommon.MapClients.Keys)
			{
				SetULayerColorDefault(CityCode);
			}
		}
		/// <summary>
		/// As in SetULayerColorLight, the layer numbers come from the edit city, and both figure
		/// and text styles are restored.
		/// </summary>
		public void SetULayerColorDefault(int CityCode)
		{
			int LayerNo = 0;

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Rsn, m_RsnCommon.EditCityCode);
			SetULayerColorDefault(CityCode, DataKind.Rsn, LayerNo, true);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Hjn, m_RsnCommon.EditCityCode);
			SetULayerColorDefault(CityCode, DataKind.Hjn, LayerNo, true);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Rij, m_RsnCommon.EditCityCode);
			SetULayerColorDefault(CityCode, DataKind.Rij, LayerNo, true);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Tika, m_RsnCommon.EditCityCode);
			SetULayerColorDefault(CityCode, DataKind.Tika, LayerNo, true);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Kouji, m_RsnCommon.EditCityCode);
			SetULayerColorDefault(CityCode, DataKind.Kouji, LayerNo, true);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Map, m_RsnCommon.EditCityCode);
			SetULayerColorDefault(CityCode, DataKind.Map, LayerNo, true);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Szk, m_RsnCommon.EditCityCode);
			SetULayerColorDefault(CityCode, DataKind.Szk, LayerNo, true);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Bairitu, m_RsnCommon.EditCityCode);
			SetULayerColorDefault(CityCode, DataKind.Bairitu, LayerNo, true);

		}
		/// <summary>
		/// Restores one kind's layer in every client.
		/// </summary>
		public void SetULayerColorDefault(DataKind mode, int LayerNo, bool bText)
		{
			foreach(int CityCode in m_RsnCommon.MapClients.Keys)
			{
				SetULayerColorDefault(CityCode, mode, LayerNo, bText);
			}
		}
		/// <summary>
		/// Overload that always restores the figure styles, with bZukei set to true.
		/// </summary>
		public void SetULayerColorDefault(int CityCode, DataKind mode, int LayerNo, bool bText)
		{
			SetULayerColorDefault(CityCode, mode, LayerNo, true, bText);
		}

		/// <summary>
		/// Restores the default styling of one kind on one client. bZukei covers border, fill and
		/// width; bText covers label colour, font and size. Label sizes follow the environment
		/// fonts, except in EditFigure mode, where fixed sizes are passed: 3 for most kinds and 16
		/// for Rij. Rsn and Hjn figure restores clear the light flags that DrawObject reads.
		/// </summary>
		public void SetULayerColorDefault(int CityCode, DataKind mode, int LayerNo, bool bZukei, bool bText)
		{
			MapCtrl mapCtrl1 = m_RsnCommon.MapCtrl1;
			CEnvInfo EnvInfo = m_RsnCommon.EnvInfo;
			CMojiSize l_municipalSize = new CMojiSize(m_RsnCommon);
			CMapClient mapClient = m_RsnCommon.GetMapClient(CityCode);
			// For the edit city, the edit map client replaces the one from GetMapClient, so its
			// client id is the one restyled.
			if (CityCode == m_RsnCommon.EditCityCode)
			{
				mapClient = m_RsnCommon.GetEditMapClient();
			}

			if (mapCtrl1 == null || mapClient == null)
			{
				return;
			}

			int ClientId = mapClient.MapClientID;

			switch (mode)
			{
				case DataKind.Rsn:
					if (bZukei)
					{
						m_bRsnLight = false;
						mapCtrl1.SetULayerCommonDisp(ClientId,
							LayerNo,
							UFigureType.LINE,
							CommonDispMode.Off);
						mapCtrl1.SetULayerBorderColor(ClientId,
							LayerNo,
							UFigureType.LINE,
							CEnvInfo.RSN_COLOR);
						mapCtrl1.SetULayerBorderWidth(ClientId,
							LayerNo,
							UFigureType.LINE,
							3);
						mapCtrl1.SetULayerBorderStyle(ClientId,
							LayerNo,
							UFigureType.LINE,
							EnvInfo.GetRsnBorderStyle(false));
					}
					if (bText)
					{
						mapCtrl1.SetULayerCommonDisp(ClientId,
							LayerNo,
							UFigureType.TEXT,
							CommonDispMode.Off);
						mapCtrl1.SetULayerFillColor(ClientId,
							LayerNo,
							UFigureType.TEXT,
							EnvInfo.RsnFont.ForeColor);
						mapCtrl1.SetULayerFontName(ClientId,
							LayerNo,
							EnvInfo.RsnFont.FontName);
						if (m_RsnCommon.Mode != OpMode.EditFigure)
						{
							l_municipalSize.RsnSizeChange(ClientId, EnvInfo.RsnFont.FontSize);
						}
						else
						{
							l_municipalSize.RsnSizeChange(ClientId, 3);
						}
					}

					break;
				case DataKind.Hjn:
					if (bZukei)
					{
						m_bHjnLight = false;
						mapCtrl1.SetULayerCommonDisp(ClientId,
							LayerNo,
							UFigureType.ELLIPSE,
							CommonDispMode.Off);
						mapCtrl1.SetULayerFillStyle(ClientId,
							LayerNo,
							UFigureType.ELLIPSE,
							FillStyleEnum.Color);
						mapCtrl1.SetULayerBorderColor(ClientId,
							LayerNo,
							UFigureType.ELLIPSE,
							EnvInfo.GetHjnBorderColor(false));
						mapCtrl1.SetULayerBorderWidth(ClientId,
							LayerNo,
							UFigureType.ELLIPSE,
							8);
					}
					if (bText)
					{
						mapCtrl1.SetULayerCommonDisp(ClientId,
							LayerNo,
							UFigureType.TEXT,
							CommonDispMode.Off);
						mapCtrl1.SetULayerFillColor(ClientId,
							LayerNo,
							UFigureType.TEXT,
							EnvInfo.HjnFont.ForeColor);
						mapCtrl1.SetULayerFontName(ClientId,
							LayerNo,
							EnvInfo.HjnFont.FontName);
						if (m_RsnCommon.Mode != OpMode.EditFigure)
						{
							l_municipalSize.HjnSizeChange(ClientId, EnvInfo.HjnFont.FontSize);
						}
						else
						{
							l_municipalSize.HjnSizeChange(ClientId, 3);
						}
					}
					break;
				case DataKind.Tika:
				case DataKind.Kouji:
					if (bZukei)
					{
						mapCtrl1.SetULayerCommonDisp(ClientId,
							LayerNo,
							UFigureType.ELLIPSE,
							CommonDispMode.Off);
						mapCtrl1.SetULayerFillStyle(ClientId,
							LayerNo,
							UFigureType.ELLIPSE,
							FillStyleEnum.Color);
						if (mode == DataKind.Tika)
						{
							mapCtrl1.SetULayerBorderColor(ClientId,
								LayerNo,
								UFigureType.ELLIPSE,
								Color.Red);
						}
						else
						{
							mapCtrl1.SetULayerBorderColor(ClientId,
								LayerNo,
								UFigureType.ELLIPSE,
								Color.DarkGreen);
						}
						mapCtrl1.SetULayerBorderWidth(ClientId,
							LayerNo,
							UFigureType.ELLIPSE,
							6);
					}
					if (bText)
					{
						mapCtrl1.SetULayerCommonDisp(ClientId,
							LayerNo,
							UFigureType.TEXT,
							CommonDispMode.Off);

							mapCtrl1.SetULayerFillColor(ClientId,
								LayerNo,
								UFigureType.TEXT,
								EnvInfo.TikaFont.ForeColor);
							mapCtrl1.SetULayerFontName(ClientId,
								LayerNo,
								EnvInfo.TikaFont.FontName);
							if (m_RsnCommon.Mode != OpMode.EditFigure)
							{
								l_municipalSize.ChikaSizeChange(ClientId, EnvInfo.TikaFont.FontSize);
							}
							else
							{
								l_municipalSize.ChikaSizeChange(ClientId, 3);
							}
					}
					break;
				case DataKind.Rij:
					if (bZukei)
					{
						// With CheckMenuOptArea true, Rij polygons only get common display On and
						// no colours are set. Otherwise the black-border, solid-fill defaults with
						// width 3 are applied.
						if (m_RsnCommon.CheckMenuOptArea())
						{
							mapCtrl1.SetULayerCommonDisp(ClientId,
								LayerNo,
								UFigureType.POLYGON,
								CommonDispMode.On);
						}
						else
						{
							mapCtrl1.SetULayerCommonDisp(ClientId,
								LayerNo,
								UFigureType.POLYGON,
								CommonDispMode.Off);
							mapCtrl1.SetULayerFillStyle(ClientId,
								LayerNo,
								UFigureType.POLYGON,
								FillStyleEnum.Color);
							mapCtrl1.SetULayerBorderColor(ClientId,
								LayerNo,
								UFigureType.POLYGON,
								System.Drawing.Color.Black);
							mapCtrl1.SetULayerBorderWidth(ClientId,
								LayerNo,
								UFigureType.POLYGON,
								3);
						}
					}
					if (bText)
					{
						mapCtrl1.SetULayerCommonDisp(ClientId,
							LayerNo,
							UFigureType.TEXT,
							CommonDispMode.Off);
						mapCtrl1.SetULayerFillColor(ClientId,
							LayerNo,
							UFigureType.TEXT,
							EnvInfo.RijFont.ForeColor);
						mapCtrl1.SetULayerFontName(ClientId,
							LayerNo,
							EnvInfo.RijFont.FontName);
						if (m_RsnCommon.Mode != OpMode.EditFigure)
						{
							l_municipalSize.RijSizeChange(ClientId, EnvInfo.RijFont.FontSize);
						}
						else
						{
							l_municipalSize.RijSizeChange(ClientId, 16);
						}
					}

					break;
					//マップ
				case DataKind.Map:
					// Map ignores bZukei: lines and polygons always get common display On, and
					// text gets it only when bText is set.
					mapCtrl1.SetULayerCommonDisp(ClientId,
						LayerNo,
						UFigureType.LINE,
						CommonDispMode.On);
					mapCtrl1.SetULayerCommonDisp(ClientId,
						LayerNo,
						UFigureType.POLYGON,
						CommonDispMode.On);
					if (bText)
					{
						mapCtrl1.SetULayerCommonDisp(ClientId,
							LayerNo,
							UFigureType.TEXT,
							CommonDispMode.On);
					}

					break;
				case DataKind.Szk:
					if (bZukei)
					{
						mapCtrl1.SetULayerCommonDisp(ClientId,
							LayerNo,
							UFigureType.LINE,
							CommonDispMode.Off);
						mapCtrl1.SetULayerBorderColor(ClientId,
							LayerNo,
							UFigureType.LINE,
							EnvInfo.GetSzkBorderColor());
						mapCtrl1.SetULayerBorderWidth(ClientId,
							LayerNo,
							UFigureType.LINE,
							3);

						mapCtrl1.SetULayerVisible(ClientId,
							LayerNo,
							UFigureType.NOMAL_RECTANGLE,
							true);
					}
					if (bText)
					{
						mapCtrl1.SetULayerCommonDisp(ClientId,
							LayerNo,
							UFigureType.TEXT,
							CommonDispMode.Off);
						mapCtrl1.SetULayerFillColor(ClientId,
							LayerNo,
							UFigureType.TEXT,
							EnvInfo.SzkFont.ForeColor);
						mapCtrl1.SetULayerBorderColor(ClientId,
							LayerNo,
							UFigureType.TEXT,
							System.Drawing.Color.White);
						mapCtrl1.SetULayerFontName(ClientId,
							LayerNo,
							EnvInfo.SzkFont.FontName);
						if (m_RsnCommon.Mode != OpMode.EditFigure)
						{
							l_municipalSize.SozokSizeChange(ClientId, EnvInfo.SzkFont.FontSize);
						}
						else
						{
							l_municipalSize.SozokSizeChange(ClientId, 3);
						}
					}
					break;

				case DataKind.Bairitu:
						// Bairitu ignores both flags: only its text is restyled, in red.
						mapCtrl1.SetULayerCommonDisp(ClientId,
							LayerNo,
							UFigureType.TEXT,
							CommonDispMode.Off);
						mapCtrl1.SetULayerFillColor(ClientId,
							LayerNo,
							UFigureType.TEXT,
							System.Drawing.Color.Red);
					break;
			}
		}

		/// <summary>
		/// Reverses SetMemoULayerLight on layer 35 under the same condition: red polygons with no
		/// fill style and black text. Exceptions are passed on.
		/// </summary>
		public void SetMemoULayerDefault()
		{
			try
			{
				CRsnMemoCommon rMemoCommon = CRsnMemoCommon.GetInstance(m_RsnCommon);
				CMapClient mapClient = rMemoCommon.MemoMapClient;

				MapCtrl mapCtrl1 = m_RsnCommon.MapCtrl1;

				if (rMemoCommon.ChangeColor &&
					mapCtrl1.GetULayerVisible(mapClient.MapClientID, 35, UFigureType.NOMAL_POLYGON ))
				{
					mapCtrl1.SetULayerCommonDisp(mapClient.MapClientID,
						35,
						UFigureType.NOMAL_POLYGON,
						ActiveMap.Map.MapObject.CommonDispMode.Off);

					mapCtrl1.SetULayerCommonDisp(mapClient.MapClientID,
						35,
						UFigureType.TEXT,
						ActiveMap.Map.MapObject.CommonDispMode.Off);

					mapCtrl1.SetULayerFillColor(mapClient.MapClientID,
						35,
						UFigureType.NOMAL_POLYGON,
						System.Drawing.Color.Red);

					mapCtrl1.SetULayerFillStyle(mapClient.MapClientID,
						35,
						UFigureType.NOMAL_POLYGON,
						ActiveMap.Map.MapObject.FillStyleEnum.None);

					mapCtrl1.SetULayerFillColor(mapClient.MapClientID,
						35,
						UFigureType.TEXT,
						System.Drawing.Color.Black);
				}
			}
			catch(Exception ex)
			{
				throw(ex);
			}
		}

		#endregion

		#region レイヤ順序変更

		/// <summary>
		/// Sets the draw order of LayerNo to 10 through the overload without a client id.
		/// </summary>
		public void SetULayerToFront(int LayerNo)
		{
			MapCtrl mapCtrl1 = m_RsnCommon.MapCtrl1;

			mapCtrl1.SetULayerDrawOrder(LayerNo, 10);
		}

		/// <summary>
		/// Same as SetULayerToFront, but with order 11.
		/// </summary>
		private void SetULayerToFront2(int LayerNo)
		{
			MapCtrl mapCtrl1 = m_RsnCommon.MapCtrl1;

			mapCtrl1.SetULayerDrawOrder(LayerNo, 11);
		}

		/// <summary>
		/// Runs SetULayerOrder(int) for every client key.
		/// </summary>
		public void SetULayerOrder()
		{
			foreach(int CityCode in m_RsnCommon.MapClients.Keys)
			{
				SetULayerOrder(CityCode);
			}
		}

		/// <summary>
		/// Gives the Map, Rij, Rsn and Hjn layers of the given city draw orders 1 to 4, in that
		/// sequence, on its own client.
		/// </summary>
		public void SetULayerOrder(int CityCode)
		{
			MapCtrl mapCtrl1 = m_RsnCommon.MapCtrl1;
			ActiveMap.Map.MapObject.CMapClient mapClient = m_RsnCommon.GetMapClient(CityCode);

			int LayerNo = 0;

			if (mapCtrl1 == null || mapClient == null)
			{
				return;
			}

			int ClientId = mapClient.MapClientID;

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Map, CityCode);
			mapCtrl1.SetULayerDrawOrder(ClientId, LayerNo, 1);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Rij, CityCode);
			mapCtrl1.SetULayerDrawOrder(ClientId, LayerNo, 2);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Rsn, CityCode);
			mapCtrl1.SetULayerDrawOrder(ClientId, LayerNo, 3);

			LayerNo = m_RsnCommon.GetLayerNo(DataKind.Hjn, CityCode);
			mapCtrl1.SetULayerDrawOrder(ClientId, LayerNo, 4);
		}
		#endregion

		/// <summary>
		/// 塗りつぶし図形の処理(建物被害以外)
		/// </summary>
		/// <param name="am"></param>
		public void SetFillItem(CAMObject am, CCommonData EditData)
		{
			// Applies the default look of EditData.Type to a figure. A group recurses into its
			// members with the same EditData. Text takes the kind's font colour and name, and Map
			// text uses the user font named by the figure. Other figures get border settings for
			// their kind. For Rsn and Hjn, the flagged state comes from EditData.IsFlag for
			// mesh-user link codes and from IsCodeFlg otherwise.
			CEnvInfo EnvInfo = m_RsnCommon.EnvInfo;

			EditData.GetFigureType();
			UFigureType ConvData = default(UFigureType);

			CUGroup ResultGrp = null;

			bool bFlagFlg = false;

			if (am == null)
			{
				return;
			}
			if (am.ULayerObject == null)
			{
				return;
			}
			if (EditData == null)
			{
				return;
			}

			int LayerNo = 0;
			string LinkCode = null;

			//レイヤ番号の取得
			bool bMeshUser = false;
			// The link code is split into the layer number and the rest, and bMeshUser is set from
			// the rest. Only that out value is read afterwards.
			CULayCommon.SepLinkCode(am.LinkCode, ref LayerNo, ref LinkCode);
			CULayCommon.GetUFigureType(LinkCode, ref bMeshUser);

			if (am.Type == FigureType.GROUP)
			{
				ResultGrp = am.ULayerObject as CUGroup;

				foreach (CAMObject LinkAM in ResultGrp.ULayerObjects)
				{
					SetFillItem(LinkAM, EditData);
				}
			}
			else if (am.Type == FigureType.TEXT)
			{
				CFontStyle LocalFont = null;
				
				//アップロード用(自治体データ分割時のユーザー作成テキスト対応)
				if (EditData.Type == DataKind.Map) 
				{
					// For Map data, the user font is found by the figure's Name. Other kinds use
					// the environment font for the kind. With no font found, the text is left
					// unchanged.
					LocalFont = m_RsnCommon.EnvInfo.GetUserFontStyle(am.ULayerObject.Name);
				}
				else
				{
					LocalFont = EnvInfo.GetFontStyle(EditData.Type);
				}

				if (LocalFont != null)
				{
					am.FillColor = LocalFont.ForeColor;
					CUText text = am.ULayerObject as CUText;
					if (text != null)
					{
						text.FontName = LocalFont.FontName;
					}
				}
			}
			else
			{
				switch (EditData.Type)
				{
					case DataKind.Rsn:
						if (bMeshUser == true)
						{
							bFlagFlg = EditData.IsFlag;
						}
						else
						{
							bFlagFlg = m_RsnCommon.IsCodeFlg(am.ULayerObject.Flag, am.LinkCode,
							EditData.Type);
						}
						am.BorderStyle = m_RsnCommon.EnvInfo.GetRsnBorderStyle(bFlagFlg);
						am.BorderColor = m_RsnCommon.EnvInfo.GetRsnBorderColor(bFlagFlg);
						am.BorderWidth = (short)3;		//固定値

						break;
					case DataKind.Hjn:
						if (bMeshUser == true)
						{
							bFlagFlg = EditData.IsFlag;
						}
						else
						{
							bFlagFlg = m_RsnCommon.IsCodeFlg(am.ULayerObject.Flag, am.LinkCode,
							EditData.Type);
						}
						am.BorderColor = m_RsnCommon.EnvInfo.GetHjnBorderColor(bFlagFlg);
						am.BorderWidth = 8;

						break;
					case DataKind.Szk:
						am.BorderStyle = BorderStyleEnum.Solid;
						am.BorderColor = m_RsnCommon.EnvInfo.GetSzkBorderColor();
						am.BorderWidth = 3;
						break;
					case DataKind.Tika:
						int lno;
						int tno;
						int fno;
						lno = m_RsnCommon.GetLayerNo(EditData.Type, m_RsnCommon.EditCityCode);
						tno = 0;
						fno = 0;
						// Tika and Kouji share this branch, and the figure's own layer number
						// picks the colour. For example, with an edit-city Tika layer of 40, a
						// figure whose link code gives 40 gets the Tika colour, and one that gives
						// 41 gets the Kouji colour.
						CULayCommon.SepLinkCode(am.LinkCode, ref tno, ref ConvData, ref fno);

						if (tno == lno)
						{
							am.BorderColor = EnvInfo.GetTikaBorderColor();
						}
						else
						{
							am.BorderColor = EnvInfo.GetKoujiBorderColor();
						}
						am.BorderWidth = 6;
						break;
					case DataKind.Map:
						if (CMapFunc.FunIsNull(am.ULayerObject.Name))
						{
							return;
						}

						// Only polygons are styled. Name "999" gives a solid black border and a
						// white colour with no fill. Any other name is parsed as a row of the
						// polygon attribute table, and a non-numeric name or a missing row leaves
						// the figure unchanged.
						if (am.ULayerObject.Type == UFigureType.POLYGON)
						{
							switch (am.ULayerObject.Name)
							{
								case "999":
									am.BorderStyle = BorderStyleEnum.Solid;
									am.BorderColor = Color.Black;
									am.FillColor = Color.White;
									am.FillStyle = FillStyleEnum.None;
									break;
								default:
									int wRowNo=0;	//読み取りエラー対策
									try
									{
										wRowNo = int.Parse(am.ULayerObject.Name);
									}
									catch
									{
										return;
									}
									CPolyAttrInfo MapPlyData = m_RsnCommon.GetMapPolyAttr(wRowNo);

									if (MapPlyData == null)
									{
										return;
									}
										am.FillColor = MapPlyData.FillColor;
										am.FillStyle = MapPlyData.FillStyle;
										am.BorderColor = MapPlyData.BorderColor;
										am.BorderStyle = MapPlyData.BorderStyle;
										am.BorderWidth = MapPlyData.BorderWidth;
										break;
							}
						}
						break;
				}
			}
		}

		/// <summary>
		/// Ends the current edit if there is one. m_EditCommon itself stays set until
		/// EditCommonInit clears it.
		/// </summary>
		public void EditFigureEnd()
		{
			if (m_EditCommon != null)
			{
				m_EditCommon.EditEnd();
			}
		}

		/// <summary>
		/// While this is null, every map event handler above does nothing until the next edit
		/// starts.
		/// </summary>
		public void EditCommonInit()
		{
			m_EditCommon = null;
		}

		/// <summary>
		/// Moves the UlayerEdit subscription from the previous edit map client to the one
		/// GetEditMapClient now returns. Unsubscribing with a new delegate instance works because
		/// delegates compare by target and method.
		/// </summary>
		public void SetEditCity(int CityCode)
		{
			int PrefCode = CRsnCommon.GetPrefCode(CityCode);

			if (m_MapClient != null)
			{
				m_MapClient.UlayerEdit -= new ActiveMap.Map.MapObject.UlayerEditEventHandler(this.MapClient_UlayerEdit);
				m_MapClient = null;
			}

			m_MapClient = m_RsnCommon.GetEditMapClient();

			if (m_MapClient != null)
			{
				m_MapClient.UlayerEdit += new ActiveMap.Map.MapObject.UlayerEditEventHandler(this.MapClient_UlayerEdit);
			}
		}

		/// <summary>
		/// Drops every EditResult handler at once. EventCount keeps its value.
		/// </summary>
		public void RemoveAllEditResultEvent()
		{
			this.m_EditResult = null;
		}

	}

}
