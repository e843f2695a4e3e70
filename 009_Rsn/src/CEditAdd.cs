/*
 * Runs the interactive workflow that adds a new route-value line, standard site point,
 * similar-area polygon or free map figure on the map control. EditStart collects attributes
 * through a dialog and calls AddFigure to put the control's edit layer into the matching drawing
 * mode. Mouse and key handlers then move m_ActionMode through drawing, optional region search and
 * selection, and certification, until EditFigure stores the data and groups the new parts.
 * MapClient_UlayerEdit collects the added parts into m_KeepItems for that grouping. TracePoint and
 * SelectTrace let a polygon follow the border of an existing polygon, with m_VtsList, m_InIndexes
 * and m_KeepItems holding the candidate paths in parallel. EditEnd either restarts the workflow or
 * clears this state and hands back to the base class.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Collections;
using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// Add-mode editor built on CEditCommon; most handlers call the base implementation first and
	/// only continue with their own step when the base reports no special result.
	/// </summary>
	public class CEditAdd : Rsn.CEditCommon
	{
		/// <summary>
		/// A Rij edit reuses its own data object as m_JkoData; any other kind gets a fresh CJkoData
		/// that GetRsnAttr(string) later loads with the region the new figure falls in. HollowPoly
		/// is folded into Add here, so the rest of the class only ever sees Add and uses
		/// m_bHollowPoly to decide whether EditFigure cuts holes.
		/// </summary>
		public CEditAdd( EditOpMode mode, CEditFigure EditFigure, CCommonData EditData)
			: base( mode, EditFigure, EditData)
		{
			if( EditData.Type == DataKind.Rij)
			{
				m_JkoData = EditData as CJkoData;
			}
			else
			{
				m_JkoData = new CJkoData( m_EditFigure);
			}
			m_VtsList = new CVerticesList();
			m_KeepItems = new CAMObjects();
			m_bHollowPoly = false;
			m_InIndexes = new ArrayList();
			if( m_EditOpMode == EditOpMode.HollowPoly)
			{
				m_bHollowPoly = true;
				m_EditOpMode = EditOpMode.Add;
			}
		}

		#region 変数
		/// <summary>
		/// Result of the attribute or layer dialog shown by EditStart; for Map data EditEnd
		/// restarts the workflow unless this is Cancel.
		/// </summary>
		private DialogResult m_drSelect;
		private CLineAttrInfo m_LineAttr;
		private CPolyAttrInfo m_PolyAttr;
		private CJkoData m_JkoData;
		/// <summary>
		/// 1-based collection. During normal entry it holds at most two placeholders (entries 1 and
		/// 2) that CreateGroup or AddGroupEntry combine; during tracing it holds the polygon behind
		/// each candidate path instead.
		/// </summary>
		protected CAMObjects m_KeepItems;
		private bool m_bHollowPoly;
		/// <summary>
		/// Existing group that AddSamePoly found by link code and that AddGroupEntry extends.
		/// </summary>
		protected ActiveMap.Map.MapObject.CAMObject m_ResultItem;
		/// <summary>
		/// Candidate trace paths, 1-based; m_VtsListIndex picks the one drawn and accepted, and 0
		/// means no path is shown.
		/// </summary>
		private CVerticesList m_VtsList;
		private int m_VtsListIndex;
		/// <summary>
		/// When set, SelectFigure fills candidates using this data instead of m_EditData, so region
		/// candidates are drawn with region colours.
		/// </summary>
		private CCommonData m_FillEditData;
		/// <summary>
		/// 0-based list running parallel to m_VtsList, holding for each path the ring index it
		/// follows: 0 for the outer ring, above 0 for an inner ring.
		/// </summary>
		private ArrayList m_InIndexes;
		#endregion

		#region イベント
		/// <summary>
		/// Left-click handler. A base result of 1 restarts the workflow and any other non-zero
		/// result is passed back unchanged; only 0 lets the current action mode decide the next
		/// step.
		/// </summary>
		public override int MouseUpProcL( ActiveMap.Map.MapObject.IVertex vtMap)
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			int nRtn = 0;

			nRtn = base.MouseUpProcL (vtMap);
			if( nRtn == 1)
			{
				EditStart();
				return nRtn;
			}
			else if( nRtn != 0)
				return nRtn;

			switch( this.m_ActionMode)
			{
				case EditActionMode.Add:
				case EditActionMode.AddLine:
					// A map text is placed by the click: its position is set to the control's
					// current coordinates before the item is added.
					if( m_EditData.Type == DataKind.Map &&
						m_MapMode == MapEditMode.MapText)
					{
						if( m_SelectItem == null) break;
						CUText UText;
						UText = m_SelectItem.ULayerObject as CUText;
						if( UText == null) break;
						IVertex vt;
						vt = MapCtrl1.GetXY();
						UText.X = vt.X;
						UText.Y = vt.Y;
						MapCtrl1.AddItem( m_SelectItem, false);
					}
					// Clearing the flag re-arms the two-click cancel in MouseUpProcR, so a left
					// click between two right clicks stops the edit from ending.
					m_bAddCancel = false;
					if( m_SelectItem != null)
					{
						this.m_RsnCommon.SetMapColorLight();
						this.m_EditFigure.SetULayerColorLight();

						// 編集中レイヤをされれる可能性のある図形より表示順を後ろにする。
						this.m_EditFigure.SetULayerToFront( this.m_EditLayer);

						if( this.m_ActionMode == EditActionMode.Add)
							CertifyFigure();	// 確定
						else
							CertifyAddLine();	// 確定（線）
					}
					// Holding Alt on a left click while adding a Rij polygon shows how many
					// vertices the figure being edited has.
					if( Control.ModifierKeys == Keys.Alt &&
						this.m_ActionMode == EditActionMode.Add &&
						this.m_EditData.Type == DataKind.Rij)
					{
						CULayerEditContents EditContents;
						EditContents = m_RsnCommon.MapCtrl1.GetULayerEditContents();
						if( EditContents != null &&
							EditContents.AMObject != null)
						{
							MessageBox.Show( "ポリゴン数:" +
								EditContents.AMObject.Vertices.Count.ToString(),
								"状況類似現在のポリゴン数");
						}
					}
					break;
				case EditActionMode.Search:
					SearchFigure();			// 検索
					break;
				case EditActionMode.Select:
					CertifyFigure();		// 確定
					break;
				// Both Certify and SelectAdd commit through EditFigure; in SelectAdd the chosen
				// candidate in m_SelectItem is taken as the region.
				case EditActionMode.Certify:
				case EditActionMode.SelectAdd:
					EditFigure();			// 編集
					break;
				case EditActionMode.SelectTrace:
					// 追跡で選択された線から図形を選択
					SelectTrace( true);
					break;
				case EditActionMode.SearchNoCancel:
					break;
				default:
					break;
			}
			return 0;
		}
		/// <summary>
		/// Right-click handler. With an empty figure in Add mode, the first right click only sets
		/// m_bAddCancel and the second ends the edit, e.g. right, right ends it but right, left,
		/// right does not. In select modes it steps to the next candidate; in Certify it discards
		/// the figure.
		/// </summary>
		public override int MouseUpProcR()
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			CULayerEditContents EditContents = null;
			CVertices EditVertices = null;
			int rtn = 0;

			rtn = base.MouseUpProcR();
			if( rtn < 0) return rtn;
			else if( rtn == 1)
			{
				EditStart();
				return rtn;
			}

			switch( this.m_ActionMode)
			{
				case EditActionMode.Add:
				case EditActionMode.AddLine:
					switch( this.m_EditData.Type)
					{
						case DataKind.Rsn:
						case DataKind.Rij:
						case DataKind.Map:
							if( m_EditData.Type == DataKind.Map)
							{
								// Forcing Cancel for Map data keeps EditEnd from looping straight
								// back into EditStart after this right click.
								m_drSelect = DialogResult.Cancel;
								if( m_MapMode == MapEditMode.MapText)
									EditEnd();
							}
							EditContents = MapCtrl1.GetULayerEditContents();
							if(EditContents != null && EditContents.AMObject != null)
							{
								EditVertices = EditContents.AMObject.Vertices;
								if( EditVertices != null &&
									EditVertices.Count < 1)
								{
									// For route-value lines the start arrow is set back to solid
									// while nothing has been drawn yet.
									if( m_EditData.Type == DataKind.Rsn)
										MapCtrl1.UArrowTypeS = ArrowTypeEnum.mapArrowSolid;
									if( m_bAddCancel)
									{
										EditEnd();
									}
									else
										m_bAddCancel = true;
								}
							}
							break;
						case DataKind.Hjn:
							EditEnd();
							break;
						default:
							break;
					}
					break;
				case EditActionMode.Select:
				case EditActionMode.SelectAdd:
					SelectFigure();		// 選択
					break;
				case EditActionMode.Certify:
					MapCtrl1.DeleteEditULayer( m_EditLayer);
					EditEnd();			// 終了
					break;
				// Leaving trace selection restores the mode saved before tracing and resumes
				// ordinary point entry without adding any path.
				case EditActionMode.SelectTrace:
					this.m_ActionMode = this.m_BeforeActionMode;
					MapCtrl1.ResumeEditULayer();
					m_RsnCommon.SetMainText( GetMsgText());
					break;
				case EditActionMode.Search:
				case EditActionMode.SearchNoCancel:
					break;
			}
			return 0;
		}
		/// <summary>
		/// In Add mode the base paint only runs while a point or trace is being chosen; every other
		/// action mode returns early. The trace path is drawn before the base paint.
		/// </summary>
		public override void MapCtrl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			switch( Mode)
			{
				case EditOpMode.Add:
					switch( this.m_ActionMode)
					{
						case EditActionMode.SelectPoint:
						case EditActionMode.SelectTrace:
							break;
						default:
							return;
					}
					break;
				default:
					break;
			}

			switch( this.m_ActionMode)
			{
				case EditActionMode.SelectTrace:
					DrawTraceLine( e.Graphics);
					break;
			}
			base.MapCtrl1_Paint (sender, e);
		}
		/// <summary>
		/// When the figure being drawn matches the data's figure type, it and its label are filled
		/// as feedback and kept in m_SelectItem, which the next left click certifies. Objects of
		/// another type are ignored.
		/// </summary>
		public override void MapCtrl1_ULayerEditLocal( object sender, ULayerEditLocalEventArgs e)
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			FigureType EditFigureType = m_EditData.GetFigureType();

			base.MapCtrl1_ULayerEditLocal (sender, e);

			switch( this.m_EditData.Type)
			{
				case DataKind.Rsn:
				case DataKind.Hjn:
				case DataKind.Rij:
					if( e.EditObject.Type != EditFigureType) return;
					// 図形色ﾌﾗｯｼｭ（新規入力時だけ）
					this.m_EditFigure.SetFillItem( e.EditObject, m_EditData);
					MapCtrl1.FillItem( e.EditObject);
					MapCtrl1.FillItem( this.CreateText( e.EditObject, m_EditData, true));
					m_SelectItem = e.EditObject;
					break;
				case DataKind.Map:
					ActiveMap.Map.MapObject.CAMObject amTemp = e.EditObject;
					// For a text named "999", the black border is set on the object returned by
					// GetNewObject and that object is filled, while m_SelectItem still refers to
					// e.EditObject.
					if( e.EditObject.ULayerObject.Type == UFigureType.mapUText &&
						!CMapFunc.FunIsNull(e.EditObject.ULayerObject.Name) && 
						e.EditObject.ULayerObject.Name == "999")	// マクロ用白地
					{
						amTemp = amTemp.GetNewObject();
						amTemp.BorderColor = Color.Black;
					}
					MapCtrl1.FillItem( amTemp);
					m_SelectItem = e.EditObject;
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Key handler for choosing snap points and trace paths. Return accepts the current choice
		/// and then replays a left click at the current position so the normal add flow continues;
		/// Space cycles or, for Rij, tries to trace.
		/// </summary>
		public override void MapCtrl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			base.MapCtrl1_KeyDown (sender, e);

			switch( this.m_ActionMode)
			{
				case EditActionMode.SelectPoint:
					CSelectPoint item;
					switch( e.KeyCode)
					{
						case Keys.Return:
							item = null;
							// NotInvalidate brackets the point change, resume and fix so the
							// control is not redrawn until the whole step is done.
							MapCtrl1.NotInvalidate = true;
							this.m_ActionMode = EditActionMode.Add;
							if( m_SelectTraceIndex < m_SelectTraces.Count)
							{
								item = m_SelectTraces[m_SelectTraceIndex] as CSelectPoint;
								if( item != null)
								{
									MapCtrl1.SetULayerEditPoint( item.vtPoint);
									if( item.bOnline)
									{
										this.UpdatePoint( item);
									}
								}
							}
							MapCtrl1.ResumeEditULayer();
							MapCtrl1.FixUFigure();
							MapCtrl1.NotInvalidate = false;
							m_RsnCommon.SetMainText( GetMsgText());
							MouseUpProcL( MapCtrl1.GetXY());
							break;
						case Keys.Space:
							if( m_EditData.Type != DataKind.Rij) return;
							// When a path along an existing polygon is found, a repaint shows it;
							// otherwise Space moves on to the next snap point.
							if( TracePoint())
							{
								MapCtrl1.Invalidate();
							}
							else
							{
								SelectPoint( true);
							}
							break;
					}
					break;
				case EditActionMode.SelectTrace:
					switch( e.KeyCode)
					{
						case Keys.Return:
							SelectTrace( true);
							// Emptied so that MapClient_UlayerEdit, which stops recording once two
							// items are held, can record the parts added when the figure is fixed.
							m_KeepItems.Clear();
							this.m_ActionMode = EditActionMode.Add;
							MapCtrl1.FixUFigure();
							MouseUpProcL( MapCtrl1.GetXY());
							break;
						case Keys.Space:
							SelectTrace( false);
							break;
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Records, for Rsn, Hjn and Rij data only, up to two placeholders for newly added parts;
		/// later add events are ignored once two are held.
		/// </summary>
		public override void MapClient_UlayerEdit(object sender, ActiveMap.Map.MapObject.UlayerEditEventArgs e)
		{
			base.MapClient_UlayerEdit (sender, e);
			foreach( CULinkCode ULinkCode in e.ULinkCodes)
			{
				switch( ULinkCode.EditMode)
				{
					case ULayerEditMode.mapAdd:	// 追加
						switch( this.m_EditData.Type)
						{
							case DataKind.Rsn:
							case DataKind.Hjn:
							case DataKind.Rij:
								break;
							default:
								continue;
						}

						if( m_KeepItems.Count < 2)// 既存部分＋追加された部分
						{
							m_KeepItems.Add( CreateItem( ULinkCode));
						}
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Modes other than Add use the base start. In Add mode the state is reset and the
		/// attribute or layer dialog is shown; a Cancel there returns before AddFigure, so no
		/// drawing mode is set. Map line, polygon and text cancels end the edit instead.
		/// </summary>
		public override void EditStart()
		{
			if( m_EditOpMode != EditOpMode.Add)
			{
				base.EditStart();
				return;
			}

			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			this.m_ActionMode = EditActionMode.Add;
			this.m_ResultItem = null;
			this.m_FillEditData = null;
			m_KeepItems.Clear();
			m_VtsList.Clear();
			SetMouseRect( true);
			base.EditStart ();
			if( m_EditData.Type == DataKind.Rij)
				SetDrawPoint( m_EditLayer, ActiveMap.Map.MapObject.DrawPointMode.mapAllPoints);
			m_RsnCommon.SetMapColorOriginal();
			m_EditFigure.SetULayerColorDefault();
			MapCtrl1.InvalidateCtrl();
			switch( this.m_EditData.Type)
			{
				case DataKind.Rsn:
				case DataKind.Hjn:
				case DataKind.Rij:
					m_EditData.SetMode( FormMode.Add);
					// The data object's own entry dialog decides whether drawing begins.
					m_drSelect = m_EditData.AddData();
					m_RsnCommon.MainForm.Select();
					if( m_drSelect == DialogResult.Cancel)
					{
						return;
					}
					break;
				case DataKind.Map:
					switch( this.m_MapMode)
					{
						case MapEditMode.MapLine:
						case MapEditMode.MapPoly:
							Rsn.UIForm.frmMapLayerSelect frmMap;
							frmMap = new Rsn.UIForm.frmMapLayerSelect( m_RsnCommon, this.m_MapMode);
							m_drSelect = frmMap.ShowDialog( m_RsnCommon.MainForm);
							m_RsnCommon.MainForm.Select();
							if( m_drSelect == DialogResult.Cancel)
							{
								frmMap.Dispose();
								EditEnd();
								return;
							}
							m_LineAttr = frmMap.LineAttr;
							m_PolyAttr = frmMap.PolyAttr;
							frmMap.Dispose();
							break;
						case MapEditMode.MapText:
							// 文字の場合は最初にリスト選択しないとコントロール画面の位置が計算できない
							Rsn.UIForm.frmFontSelect frmFont;
							frmFont = new Rsn.UIForm.frmFontSelect( m_RsnCommon);
							m_drSelect = frmFont.ShowDialog( m_RsnCommon.MainForm);
							if( m_drSelect == DialogResult.Cancel)
							{
								frmFont.Dispose();
								EditEnd();
								return;
							}
							m_SelectItem = new ActiveMap.Map.MapObject.CAMObject();
							CUText UText = new CUText();
							m_SelectItem.ULayerObject = UText;
							m_SelectItem.Type = FigureType.mapUText;
							UText.LayerNo = this.m_EditLayer;
							UText.Text = frmFont.InputText;
							UText.ForeColor = frmFont.SelectForeColor;
							UText.FontName = frmFont.SelectFontName;
							// The size is stored times ten, e.g. a chosen size of 12 becomes 120.
							UText.Size =(short)(frmFont.SelectSize * 10);
							// Formatted to three digits, e.g. 7 becomes "007".
							UText.Name = frmFont.SelectNo.ToString("000");
							UText.Flag = m_RsnCommon.EditCityCode;
							frmFont.Dispose();
							break;
						default:
							break;
					}
					break;
				default:
					break;
			}

			MapCtrl1.ImeMode = ImeMode.Disable;
			AddFigure();
		}
		/// <summary>
		/// Restores colours, then in Add mode may restart instead of finishing. Map data restarts
		/// unless m_drSelect is Cancel; other kinds ask a Yes/No question, and Yes restarts without
		/// clearing the trace and keep lists. Only a real finish clears them and calls the base
		/// end.
		/// </summary>
		public override void EditEnd()
		{
			String strMsg = null;
			m_RsnCommon.SetMapColorOriginal();
			m_EditFigure.SetULayerColorDefault();
			m_RsnCommon.MapCtrl1.InvalidateCtrl();
			switch( Mode)
			{
				case EditOpMode.Add:
					if( m_EditData.Type == DataKind.Map)
					{
						if(m_drSelect != DialogResult.Cancel)
						{
							EditStart();
							return;
						}
					}
					else
					{
						strMsg = null;
						switch( m_EditData.Type)
						{
							case DataKind.Rsn:
								CRsnData Rsn;
								Rsn = m_EditData as CRsnData;
								if(Rsn.drRsn != DialogResult.Cancel)
								{
									strMsg = "続けて路線価線を入力しますか？";
								}
								break;
							case DataKind.Rij:
								if(m_JkoData.drRsn != DialogResult.Cancel)
								{
									strMsg = "続けて状況類似地域を入力しますか？";
								}
								break;
							case DataKind.Hjn:
								CHjnData Hjn;
								Hjn = m_EditData as CHjnData;
								if(Hjn.drRsn != DialogResult.Cancel)
								{
									strMsg = "続けて標準宅地を入力しますか？";
								}
								break;
							default:
								break;
						}
						// No question is asked when the edit ended through the two-click right
						// cancel, since m_bAddCancel is still set then.
						if( strMsg != null && !m_bAddCancel)
						{
							DialogResult Result;
							Result = MessageBox.Show( strMsg, "シミュレーションプログラム",
								MessageBoxButtons.YesNo ,MessageBoxIcon.Question);
							if( Result == DialogResult.Yes)
							{
								EditStart();
								return;
							}
						}
					}
					break;
				default:
					break;
			}
			m_VtsList.Clear();
			m_KeepItems.Clear();
			base.EditEnd();
		}
		#endregion

		#region メソッド
		/// <summary>
		/// Searches the default map client, groups the hits (single figures for Map data, groups
		/// sharing a link code otherwise), and hands them to SelectFigure; with no hits it shows a
		/// message and leaves the mode unchanged.
		/// </summary>
		private void SearchFigure()
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			CAMObjects Items = null;
			CMapIntList ClientIds = null;
			ClientIds = new CMapIntList();
			ClientIds.Add( MapCtrl1.DefaultMapClientID);
			Items = SearchFigure( ClientIds, false);
			ArrayList List = null;
			if( this.m_EditData.Type == DataKind.Map)
			{
				List = GetSingleItem( Items);	// 指定したレイヤの図形すべて
			}
			else
			{
				List = GetGroupItem( Items);	// 指定したﾚｲﾔかつ同一LinkCode
			}
			if( List.Count < 1)
			{
				MessageBox.Show( "図形が見つかりません。", "シミュレーションプログラム",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			m_SelectItems = List;
			SelectFigure();
		}
		/// <summary>
		/// Steps to the next candidate in m_SelectItems, clearing the previous highlight first.
		/// Example with three candidates: indexes 0 and 1 offer the next figure, index 2 offers
		/// cancel, and one more step reaches 3, which ends the edit. A single candidate is
		/// certified at once.
		/// </summary>
		private void SelectFigure()
		{
			if( m_SelectItems == null) return;

			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			String strMsg = null;
			CSelectAM am = null;
			++m_SelectIndex;
			MapCtrl1.ClearFillItem( m_SelectItem);
			// Running past the last candidate discards the figure being drawn; for Rsn and Hjn a
			// message says no region was chosen.
			if( m_SelectIndex >= m_SelectItems.Count)
			{
				switch( m_EditData.Type)
				{
					case DataKind.Rsn:
						MessageBox.Show( "状況類似地域が選択されませんでした。\n路線価線の入力を取り消します。",
							"シミュレーションプログラム",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					case DataKind.Hjn:
						MessageBox.Show( "状況類似地域が選択されませんでした。\n標準宅地の入力を取り消します。",
							"シミュレーションプログラム",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					default:
						break;
				}
				MapCtrl1.DeleteEditULayer( m_EditLayer);
				EditEnd();
				return;
			}
			// Entries are CSelectAM; the group in Parent is what gets highlighted and later
			// certified.
			am = m_SelectItems[ m_SelectIndex] as CSelectAM;
			m_SelectItem = am.Parent;
			if( m_FillEditData != null)
				m_EditFigure.SetFillItem( m_SelectItem, m_FillEditData);
			else
				m_EditFigure.SetFillItem( m_SelectItem, m_EditData);
			MapCtrl1.FillItem( m_SelectItem);
			m_EditFigure.SetULayerColorLight();

			if( m_SelectItems.Count == 1)
			{
				CertifyFigure();
				return;
			}

			m_ActionMode = EditActionMode.SelectAdd;
			MapCtrl1.InvalidateCtrl();
			strMsg = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：" ;
			if( m_SelectIndex < m_SelectItems.Count - 1)
				strMsg += "次の図形";
			else
				strMsg += "ｷｬﾝｾﾙ";
			m_RsnCommon.SetMainText( strMsg);
		}
		/// <summary>
		/// Puts the edit layer into entry mode and switches to Certify, so the next left click
		/// commits through EditFigure and a right click discards.
		/// </summary>
		private void CertifyFigure()
		{
			if( m_SelectItem == null) return;

			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			MapCtrl1.EditUlayer( m_EditLayer, ULayerModeEnum.mapEditEntry);
			MapCtrl1.MousePointer = Cursors.Default;
			this.m_ActionMode = EditActionMode.Certify;
			m_RsnCommon.SetMainText( this.GetMsgText());
			MapCtrl1.InvalidateCtrl();
		}
		/// <summary>
		/// Same as CertifyFigure for line entry but sets CertifyAddLine and shows its own confirm
		/// prompt.
		/// </summary>
		private void CertifyAddLine()
		{
			if( m_SelectItem == null) return;

			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			String strMsg = null;
			this.m_ActionMode = EditActionMode.CertifyAddLine;
			MapCtrl1.EditUlayer( m_EditLayer, ULayerModeEnum.mapEditEntry);
			MapCtrl1.MousePointer = Cursors.Default;
			strMsg = "この図形を登録しますか？" +
				"左クリック：決定／右クリック：キャンセル";
			m_RsnCommon.SetMainText( strMsg);
			MapCtrl1.InvalidateCtrl();
		}
		/// <summary>
		/// Commits the figure. nAttr is 0 to proceed, 1 when several regions contain it and the
		/// user must choose, or 2 when the chosen region already has a main street. After the
		/// checks it optionally cuts holes, groups the two kept parts, inserts the data row and
		/// updates dependent attributes.
		/// </summary>
		private void EditFigure()
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			m_EditData.GetFigureType();
			int nAttr = 0;
			if( this.m_ActionMode == EditActionMode.SelectAdd)
			{
				// m_SelectItem here is the region group the user chose in SelectFigure, so only
				// the link-code check is needed.
				if( GetRsnAttr( m_SelectItem.LinkCode, m_EditData))
					nAttr = 2;
			}
			else
			{
				nAttr = GetRsnAttr( m_SelectItem, m_EditData);
				// Several regions: the user picks one with SelectFigure and a later left click in
				// SelectAdd comes back into this method.
				if( nAttr == 1)
				{
					// 複数の状況類似地域から選択させる
					MapCtrl1.MousePointer = Cursors.Default;
					this.m_ActionMode = EditActionMode.SelectAdd;
					if( !m_RsnCommon.EnvInfo.bDispRij)
					{
						m_RsnCommon.EnvInfo.bDispRij = true;
						m_EditFigure.SetULayerDraw();
						MapCtrl1.InvalidateCtrl();
					}
					// Region data for the fill so candidate regions are drawn in region colours.
					m_FillEditData = new CJkoData( m_EditFigure);
					m_SelectItem = null;
					MessageBox.Show( "入力範囲に複数の状況類似地域が見つかりました。\n状況類似地域を選択して下さい。",
						"シミュレーションプログラム",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					SelectFigure();
					return;
				}
			}
			// A region that already has a main street rejects the line: the figure is discarded
			// and the edit ends.
			if( nAttr == 2)
			{
				MessageBox.Show( "指示した状況類似地域は既に主要な街路が設定されています。" +
					Environment.NewLine + "路線価線の入力を取り消します。" +
					Environment.NewLine + "「属性チェック」機能を使って確認してください。",
					"シミュレーションプログラム",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				MapCtrl1.DeleteEditULayer( m_EditLayer);
				EditEnd();
				return;
			}
			// Hollow mode punches the new polygon into overlapping polygons and writes back each
			// changed group.
			if( m_bHollowPoly)
			{
				CAMObjects HollowItems = null;
				if( !CreateHollowPoly( m_SelectItem, out HollowItems))
				{
					MessageBox.Show( "中抜き処理に失敗しました。", "シミュレーションプログラム",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					EditEnd();
					return;
				}
				MapCtrl1.NotInvalidate = true;
				foreach( CAMObject amHollow in HollowItems)
				{
					MapCtrl1.UpdateItem( amHollow, true);
				}
				MapCtrl1.NotInvalidate = false;
			}
			switch( this.m_EditData.Type)
			{
				case DataKind.Rsn:
				case DataKind.Hjn:
					MapCtrl1.FrushLayer( m_EditLayer, UFigureType.mapPoly);
					// Grouping needs both kept parts; with fewer, no data row is inserted and
					// m_SelectItem stays the drawn object.
					if( m_KeepItems.Count >= 2)
					{
						m_SelectItem = CreateGroup(
						m_KeepItems[ 1],
						m_KeepItems[ 2]);
						m_EditData.LinkCode = m_SelectItem.LinkCode;
						m_EditData.Insert();
						// The route-value line is linked to the region number that
						// GetRsnAttr(string) loaded into m_JkoData.
						if( this.m_EditData.Type == DataKind.Rsn)
							this.m_RsnCommon.AddFactorByRsn(m_SelectItem.LinkCode,
								m_JkoData.JkoNo);
						m_RsnCommon.ClearDispText();
					}
					break;
				case DataKind.Rij:
					// A Rij polygon is first offered to an existing group with the same link code;
					// only when that fails is a new group built.
					if( !this.AddSamePoly( m_EditData))
					{
						MapCtrl1.FrushLayer( m_EditLayer, UFigureType.mapPoly);
						if( m_KeepItems.Count >= 2)
						{
							m_SelectItem = CreateGroup(
								m_KeepItems[ 1],
								m_KeepItems[ 2]);
							if( this.m_UpdateItems.Count > 0) 
								m_RsnCommon.MapCtrl1.UpdateItem( m_UpdateItems);
							m_EditData.LinkCode = m_SelectItem.LinkCode;
							m_EditData.Insert();
						}
					}
					break;
				case DataKind.Map:
					MapCtrl1.FrushLayer( m_EditLayer, UFigureType.mapPoly);
					break;
			}
			// UpdateAttrByRij only acts for Rij data; AddFlagList runs for all three kinds.
			switch( m_EditData.Type)
			{
				case DataKind.Rsn:
				case DataKind.Hjn:
				case DataKind.Rij:
					this.UpdateAttrByRij( m_SelectItem, m_EditData);
					m_RsnCommon.SetMainText( "");
					this.AddFlagList( m_SelectItem, m_EditData);
					break;
			}
			this.m_EditFigure.ClearUndo();
			EditEnd();
		}
		/// <summary>
		/// Configures the control's edit layer for the data kind: line, point or polygon mode,
		/// border, fill and arrows. The Gairo flag "1" picks the alternate line style and colour;
		/// Rij fill follows the region's use; Map layers get their layer number as a three-digit
		/// name.
		/// </summary>
		protected void AddFigure()
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			CEnvInfo EnvInfo = m_RsnCommon.EnvInfo;

			CRsnCommon.UpdateFigure = true;
			MapCtrl1.UFlag = m_RsnCommon.EditCityCode;
			MapCtrl1.UName = null;
			switch( m_EditData.Type)
			{
				case DataKind.Rsn:
					CRsnData Rsn;
					Rsn = m_EditData as CRsnData;
					MapCtrl1.EditUlayer(
						m_EditLayer, ULayerModeEnum.mapEditLine);
					MapCtrl1.MousePointer = null;
					MapCtrl1.UBorderWidth = 3;
					MapCtrl1.UArrowTypeS =
						ActiveMap.Map.MapObject.ArrowTypeEnum.mapArrowSolid;
					MapCtrl1.UArrowTypeE =
						ActiveMap.Map.MapObject.ArrowTypeEnum.mapArrowSolid;
					MapCtrl1.ToULayDatabase = false;
					if( Rsn.GairoFlg == "1")
					{
						MapCtrl1.UBorderStyle = EnvInfo.GetRsnBorderStyle( true);
						MapCtrl1.UBorderColor = CEnvInfo.RSN_COLOR_GAIRO;
						break;
					}
					MapCtrl1.UBorderStyle = EnvInfo.GetRsnBorderStyle( false);
					MapCtrl1.UBorderColor = CEnvInfo.RSN_COLOR;
					break;
				case DataKind.Hjn:
					MapCtrl1.EditUlayer(
						m_EditLayer, ULayerModeEnum.mapEditPoint);
					MapCtrl1.MousePointer = null;
					MapCtrl1.USymbolNo = 1;
					MapCtrl1.USymbolSize = 20;
					MapCtrl1.UBorderColor = Color.Red;
					MapCtrl1.UBorderWidth = 3;
					MapCtrl1.UAValue = 255;
					MapCtrl1.ToULayDatabase = false;
					break;
				case DataKind.Rij:
					CJkoData Jko;
					Jko = m_EditData as CJkoData;
					MapCtrl1.EditUlayer(
						m_EditLayer, ULayerModeEnum.mapEditPoly);
					MapCtrl1.MousePointer = null;
					MapCtrl1.UBorderColor = CEnvInfo.RIJ_BORDER_COLOR;
					MapCtrl1.UBorderWidth = 3;
					MapCtrl1.UBorderStyle = BorderStyleEnum.mapSolidLine;
					MapCtrl1.UFillColor = CJkoData.GetFillColor( Jko.Yuto);
					MapCtrl1.UFillStyle = CJkoData.GetFillStyle( Jko.Yuto);
					MapCtrl1.ToULayDatabase = false;
					break;
				case DataKind.Map:
					switch( this.m_MapMode)
					{
						case MapEditMode.MapLine:
							MapCtrl1.EditUlayer(
								m_EditLayer, ULayerModeEnum.mapEditLine);
							MapCtrl1.MousePointer = null;
							MapCtrl1.UArrowTypeS = ArrowTypeEnum.mapArrowNone;
							MapCtrl1.UArrowTypeE = ArrowTypeEnum.mapArrowNone;
							if( m_LineAttr != null)
							{
								MapCtrl1.UBorderColor = this.m_LineAttr.BorderColor;
								MapCtrl1.UBorderWidth = this.m_LineAttr.BorderWidth;
								MapCtrl1.UBorderStyle = this.m_LineAttr.BorderStyle;
								MapCtrl1.UName = 
									this.m_LineAttr.LayerNo.ToString( "000");
							}
							MapCtrl1.ToULayDatabase = false;
							break;
						case MapEditMode.MapPoly:
							MapCtrl1.EditUlayer(
								m_EditLayer, ULayerModeEnum.mapEditPoly);
							MapCtrl1.MousePointer = null;
							if( m_PolyAttr != null)
							{
								MapCtrl1.UBorderColor = this.m_PolyAttr.BorderColor;
								MapCtrl1.UBorderWidth = this.m_PolyAttr.BorderWidth;
								MapCtrl1.UBorderStyle = this.m_PolyAttr.BorderStyle;
								MapCtrl1.UFillColor = this.m_PolyAttr.FillColor;
								MapCtrl1.UFillStyle = this.m_PolyAttr.FillStyle;
								MapCtrl1.UName = 
									this.m_PolyAttr.LayerNo.ToString( "000");
							}
							MapCtrl1.ToULayDatabase = false;
							break;
						// The hollow figure is drawn as a transparent polygon named "999", the
						// same name the Map branch of MapCtrl1_ULayerEditLocal checks for.
						case MapEditMode.MapHollow:
							MapCtrl1.EditUlayer(
								m_EditLayer, ULayerModeEnum.mapEditPoly);
							MapCtrl1.MousePointer = null;
							MapCtrl1.UBorderColor = Color.Black;
							MapCtrl1.UBorderWidth = 2;
							MapCtrl1.UBorderStyle = BorderStyleEnum.mapSolidLine;
							MapCtrl1.UFillColor = Color.White;
							MapCtrl1.UFillStyle = FillStyleEnum.mapFillTransparent;
							MapCtrl1.UName = "999";
							MapCtrl1.ToULayDatabase = false;
							break;
						default:
							break;
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Appends the objects of kept parts 1 and 2 to the existing group in m_ResultItem and
		/// writes the group back; it does nothing without both parts and a group.
		/// </summary>
		protected void AddGroupEntry()
		{
			if( m_KeepItems.Count < 2 || m_ResultItem == null) return;
			ActiveMap.Map.MapObject.CAMObject am = m_ResultItem;
			CUGroup Group = am.ULayerObject as CUGroup;
			if( Group == null) return;
			Group.ULayerObjects.Add( GetItem( m_KeepItems[ 1]));
			Group.ULayerObjects.Add( GetItem( m_KeepItems[ 2]));
			m_RsnCommon.MapCtrl1.UpdateItem( am, true);
		}
		/// <summary>
		/// Builds a placeholder holding only the link code (edit layer plus the new code), the
		/// figure type derived from that code and the new bounding rectangle.
		/// </summary>
		private CAMObject CreateItem( CULinkCode ULinkCode)
		{
			CAMObject am = new CAMObject();
			am.LinkCode = CULayCommon.MakeLinkCode(
				m_EditLayer, ULinkCode.AfterCode);
			am.Type = CULayCommon.GetFigureType(
				CULayCommon.GetUFigureType( ULinkCode.AfterCode));
			ULinkCode.AfterRect.CopyTo( am.Rect);
			return am;
		}
		/// <summary>
		/// Walks the 1-based ring from nIndex1 to nIndex2, forward or backward with wraparound,
		/// collecting visited vertices and adding distances between vertices visited in the loop.
		/// Example with five vertices from 4 to 2: forward collects 4, 5, 1 then appends 2;
		/// backward collects 4, 3 then appends 2. Equal indexes give one vertex and 0.
		/// </summary>
		private double GetPolyDistance( CVertices vts, int nIndex1, int nIndex2,
			bool bDirection, out CVertices vtsLine)
		{
			double dblRtn = 0;
			int i = nIndex1;
			IVertex vt1 = null, vt2 = null;

			vtsLine = new CVertices();
			while( i != nIndex2)
			{
				vt1 = vt2;
				vt2 = vts[ i];
				vtsLine.Add( vt2);
				if( vt1 != null)
					dblRtn += ActiveMap.Map.MapFigure.CCalculation.GetDistance(
						vt1, vt2);
				if( bDirection)
				{
					i++;
					if( i > vts.Count) i = 1;
				}
				else
				{
					i--;
					if( i < 1) i = vts.Count;
				}
			}
			vtsLine.Add( vts[ i]);
			return dblRtn;
		}
		/// <summary>
		/// For Rij data with SameAdd set, looks up the existing group by the data's link code with
		/// a probe object and adds the new parts to it. The edit layer's polygon is flushed before
		/// the lookup, even when no group is found and false is returned.
		/// </summary>
		private bool AddSamePoly( CCommonData EditData)
		{
			if( EditData == null || EditData.Type != DataKind.Rij)
				return false;

			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			CJkoData JkoData = EditData as CJkoData;
			if( !JkoData.SameAdd) return false;
			MapCtrl1.FrushLayer( m_EditLayer, UFigureType.mapPoly);
			m_ResultItem = new CAMObject();
			m_ResultItem.Type = FigureType.mapGroup;
			m_ResultItem.LinkCode = JkoData.LinkCode;
			CAMObjects result = MapCtrl1.GetItem( m_ResultItem);
			if( result == null || result.Count < 1) return false;
			m_ResultItem = result[ 1];
			AddGroupEntry();
			return true;
		}

		/// <summary>
		/// Finds the similar-area regions of the current city under the new line or point, using
		/// its bounding rectangle as the search polygon. Returns 0 when none apply or input is null
		/// or of another kind, 1 when several apply (candidates prepared for SelectFigure), or 2
		/// when the single region already has a main street.
		/// </summary>
		private int GetRsnAttr(ActiveMap.Map.MapObject.CAMObject am, CCommonData EditData)
		{
			int ReturnValue = 0;
			MapCtrl MapCtrl1;
			CVertices VtsPoly;

			MapCtrl1 = m_RsnCommon.MapCtrl1;

			// 初期化処理
			VtsPoly = new CVertices();
			if( am == null || EditData == null) return ReturnValue;
			switch(EditData.Type)
			{
				case DataKind.Rsn:
					if( am.Type != FigureType.mapLine) return ReturnValue;
    				break;
				case DataKind.Hjn:
					if( am.Type != FigureType.mapPoint) return ReturnValue;
					break;
				default:
					return ReturnValue;
			}

			// 検索用のポリゴン作成
			VtsPoly.Add( am.Rect.Left,  am.Rect.Top);
			VtsPoly.Add( am.Rect.Right, am.Rect.Top);
			VtsPoly.Add( am.Rect.Right, am.Rect.Bottom);
			VtsPoly.Add( am.Rect.Left,  am.Rect.Bottom);

			CMapLayerLists LayerNo;
			LayerNo = new CMapLayerLists();
			CMapLayerList LayerNos;
			LayerNos = new CMapLayerList( -1);
			LayerNos.LayerList.Add(
				m_RsnCommon.GetLayerNo( DataKind.Rij, m_RsnCommon.EditCityCode));
			LayerNo.Add( LayerNos);

			// 全レイヤ検索
			CMapIntList ClientIds;
			ClientIds = new CMapIntList();
			ClientIds.Add( MapCtrl1.DefaultMapClientID);

			CAMObjects Items;

			Items = MapCtrl1.AreaSearchEx( ClientIds, LayerNo,
				AreaSearchMode.mapAreaSearchIn, 0, false, true, null, VtsPoly);
			
			CAMObjects Items2 = new CAMObjects();
			foreach(CAMObject AM in Items)
			{
				if( AM.Type == FigureType.mapGroup)
				{
					CUGroup Group = AM.ULayerObject as CUGroup;
					if(Group == null)continue;
					foreach(CAMObject Child in Group.ULayerObjects)
					{
						// A group counts only when one of its polygon children was a search hit
						// and carries the current city code.
						if(Child.SearchResult &&
							Child.Type == FigureType.mapPoly &&
							Child.ULayerObject != null && 
							Child.ULayerObject.Flag == m_RsnCommon.EditCityCode )
						{
							// 検索はポリゴンを含んでいることが前提なので
							// 厳密にはポリゴンの線上に線があってもいいことになるが、
							// ここでは割り切って扱う。
							Items2.Add(AM);
							break;
						}
					}
				}
			}
			Items = Items2;

			if( Items.Count < 1) return ReturnValue;

			CAMObjects cams = new CAMObjects();
			CULine cul = null;
			if(m_EditData.Type == DataKind.Rsn)
			{
				cul = am.ULayerObject as CULine;
				if(cul == null)return ReturnValue;
				foreach(CAMObject AM in Items)
				{
					if( AM.Type == FigureType.mapGroup)
					{
						// 路線価と状況類似地域の順方向が異なると選択されてしまうので状況類似地域の画面内での
						// グループを取ってきて、以下の処理で路線価線の状況類似地域への線属性処理で、
						// グループコード⇔路線価線コードの対応を調べるように変更
						CUGroup Group = AM.ULayerObject as CUGroup;
						if( Group != null)
						{
							CUPoly cup = null;
							foreach( CAMObject Child in Group.ULayerObjects)
							{
								if( Child.SearchResult &&
									Child.Type == FigureType.mapPoly &&
									Child.ULayerObject != null && 
									Child.ULayerObject.Flag ==
									m_RsnCommon.EditCityCode )
								{
									cup = Child.ULayerObject as CUPoly;
									break;
								}
							}
							if( cup != null)
							{
								// A line must hit the region's outer ring and none of its inner
								// rings, so a line lying inside a hole does not count for that
								// region.
								bool blHit = ActiveMap.Map.MapFigure.CMapSearch.AreaSearchLine( cup.Vertices, cul.Vertices, false, true);
								if(blHit && cup.InVerticesList != null)
								{
									bool blHitInner = false;
									foreach(CVertices vts in cup.InVerticesList)
									{
										blHitInner = ActiveMap.Map.MapFigure.CMapSearch.AreaSearchLine( vts, cul.Vertices, true, true);
										if(blHitInner)
										{
											blHit = false;
											break;
										}
									}
								}
								if(blHit) cams.Add(AM);
							}
						}
					}
				}
			}
			else
			{
				// Hjn points take every region found, copied with 1-based indexes.
				for(int i = 1; i <= Items.Count; i++) cams.Add(Items[i]);
			}
			if(cams.Count < 1)return ReturnValue;
			Items2 = cams;
			if(Items2.Count > 1)
			{
				// 複数地域
				ReturnValue = 1;
				CSelectAM select = null;
				m_SelectItems = new ArrayList();
				for( int i = 1; i <= Items2.Count; i++)
				{
					am = Items2[i];
					select = new CSelectAM();
					select.Parent = am;
					select.Child = GetSubItem( am, FigureType.mapPoly);
					m_SelectItems.Add(select);
				}
				// -1 so that SelectFigure's pre-increment shows candidate 0 first.
				m_SelectIndex = -1;
			}
			else
			{
				// １地域
				am = Items2[1];
				if(GetRsnAttr(am.LinkCode, EditData))
				{
					// 敷地にグループ化されている状況あり
					ReturnValue = 2;
				}
			}
			return ReturnValue;
		}
		/// <summary>
		/// Loads the region for the link code into m_JkoData, then fills blank route-value or site
		/// attributes from it without overwriting existing values. Returns true only for a
		/// main-street line whose region already has one; in that case nothing is filled, but
		/// m_JkoData is still loaded.
		/// </summary>
		private bool GetRsnAttr(String LinkCode, CCommonData EditData)
		{
			m_JkoData.GetJkoData(m_RsnCommon.EditCityCode, LinkCode);
			switch( EditData.Type)
			{
				case DataKind.Rsn:
					CRsnData Rsn;
					Rsn = EditData as CRsnData;
					if( Rsn != null)
					{
						if( Rsn.GairoFlg == "1" && 
							Rsn.IsExistGairoFlg(
							m_RsnCommon.EditCityCode,
							this.m_JkoData.JkoNo))
						{
							return true;
						}
						if( ActiveMap.Map.MapObject.CMapFunc.FunIsNull( Rsn.RuijiNum))
							Rsn.RuijiNum = this.m_JkoData.JkoNo;
						if( ActiveMap.Map.MapObject.CMapFunc.FunIsNull( Rsn.Youto))
							Rsn.Youto = this.m_JkoData.Yuto;
						if( ActiveMap.Map.MapObject.CMapFunc.FunIsNull( Rsn.Jiten1))
							Rsn.Jiten1 = this.m_JkoData.Jiten1;
						if( ActiveMap.Map.MapObject.CMapFunc.FunIsNull( Rsn.Jiten2))
							Rsn.Jiten2 = this.m_JkoData.Jiten2;
						if( ActiveMap.Map.MapObject.CMapFunc.FunIsNull( Rsn.Jiten3))
							Rsn.Jiten3 = this.m_JkoData.Jiten3;
					}
					break;
				case DataKind.Hjn:
					CHjnData Hjn;
					Hjn = EditData as CHjnData;
					if( Hjn != null)
					{
						if( ActiveMap.Map.MapObject.CMapFunc.FunIsNull( Hjn.RuijiNo))
							Hjn.RuijiNo = this.m_JkoData.JkoNo;
						if( ActiveMap.Map.MapObject.CMapFunc.FunIsNull( Hjn.Tikukubun))
							Hjn.Tikukubun = m_JkoData.Yuto;
						if( ActiveMap.Map.MapObject.CMapFunc.FunIsNull( Hjn.Jiten1))
							Hjn.Jiten1 = this.m_JkoData.Jiten1;
						if( ActiveMap.Map.MapObject.CMapFunc.FunIsNull( Hjn.Jiten2))
							Hjn.Jiten2 = this.m_JkoData.Jiten2;
						if( ActiveMap.Map.MapObject.CMapFunc.FunIsNull( Hjn.Jiten3))
							Hjn.Jiten3 = this.m_JkoData.Jiten3;
					}
					break;
				default:
					break;
			}
			return false;
		}
		/// <summary>
		/// Only after a Rij polygon is stored: refreshes the attributes of route-value lines and
		/// standard sites against the region, showing progress in the status text.
		/// </summary>
		private void UpdateAttrByRij( ActiveMap.Map.MapObject.CAMObject am, CCommonData EditData)
		{
			if( EditData.Type == DataKind.Rij)
			{
				CRsnData Rsn;
				Rsn = new CRsnData( m_EditFigure);
				m_RsnCommon.SetMainText( "路線価線の属性を更新中...");
				this.UpdateAttr( am, EditData, Rsn);
				CHjnData Hjn;
				Hjn = new CHjnData( m_EditFigure);
				m_RsnCommon.SetMainText( "標準宅地の属性を更新中...");
				this.UpdateAttr( am, EditData, Hjn);
				m_RsnCommon.SetMainText( "");
			}
		}
		/// <summary>
		/// When the data is flagged, registers the link code of each part of the figure's type for
		/// the current city. For route-value lines it also records the line number as the region's
		/// main-street number, using the region loaded earlier into m_JkoData.
		/// </summary>
		public void AddFlagList(ActiveMap.Map.MapObject.CAMObject am, CCommonData EditData)
		{
			ActiveMap.Map.MapObject.CAMObjects Items = null;
			if( EditData.IsFlag)
			{
				Items = GetSubItems( am, EditData.GetFigureType());
				if(Items != null)
				{
					foreach( ActiveMap.Map.MapObject.CAMObject amObj in Items)
					{
						m_RsnCommon.AddCodeList( m_RsnCommon.EditCityCode,
							amObj.LinkCode, EditData.Type);
					}
				}
				if( EditData.Type == DataKind.Rsn)
				{
					this.m_JkoData.GairoNo = EditData.Num;
					this.m_JkoData.Update();
				}
			}
		}
		/// <summary>
		/// Uses amPoly as a hole in overlapping polygons on the same layer. For each one, the new
		/// outline starts a hole list; each existing inner ring that overlaps a hole there is
		/// merged with it, others are kept. Example: holes [new], inner A overlaps, giving
		/// [merged]; inner B does not, giving [merged, B]. Changed groups are returned in amsRtn.
		/// </summary>
		private bool CreateHollowPoly( CAMObject amPoly, out CAMObjects amsRtn)
		{
			amsRtn = new CAMObjects();
			if( amPoly == null || amPoly.Type != FigureType.mapPoly)
				return false;
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			CUPoly PolyBase = amPoly.ULayerObject as CUPoly;
			CUPoly PolyCk = null;
			CAMObjects amsBase = null;
			CMapIntList ClientIds = new CMapIntList();
			CMapLayerLists LayerNoLists = new CMapLayerLists();
			CMapLayerList LayerNoList = new CMapLayerList( -1);
			CVerticesList vtsList = new CVerticesList();
			ArrayList amsCheck = null;
			int rc = 0;

			if( PolyBase == null) return false;
			LayerNoList.LayerList.Add( PolyBase.LayerNo);
			LayerNoLists.Add( LayerNoList);
			ClientIds.Add( MapCtrl1.DefaultMapClientID);
			amsBase = MapCtrl1.AreaSearchEx( ClientIds, LayerNoLists,
				AreaSearchMode.mapAreaSearchIn, 0, false, true, null,
				PolyBase.Vertices);
			// 中抜き対象ポイント確定
			amsBase = GetEditItem( amsBase, true);
			amsCheck = GetResultItem( amsBase);
			amsCheck = GetSimItem( amsCheck);
			// No overlapping polygon means success with nothing to update.
			if( amsCheck.Count < 1) return true;
			foreach( CSelectAM amsChk in amsCheck)
			{
				if( amsChk.Child == null) continue;
				PolyCk = amsChk.Child.ULayerObject as CUPoly;
				if( PolyCk == null) continue;

				CAMObject am1, am2;
				CUPoly up1, up2;
				CVerticesList vtsList2;
				am1 = new CAMObject();
				am2 = new CAMObject();
				up1 = new CUPoly();
				up2 = new CUPoly();
				vtsList2 = null;
				am1.Type = FigureType.mapPoly;
				am1.ULayerObject = up1;
				am2.Type = FigureType.mapPoly;
				am2.ULayerObject = up2;
				if( ActiveMap.Map.MapFigure.CMapSearch.AreaSearchPoly(
					PolyCk.Vertices, PolyBase.Vertices, true, false))
				{
					vtsList = new CVerticesList();
					vtsList.Add( PolyBase.Vertices);
					if(PolyCk.InVerticesList != null)
					{
						foreach( CVertices vtsIn in PolyCk.InVerticesList)
						{
							int ReverseIndex = 0;
							CVertices vtsWork = null;
							for( int i = 1; i <= vtsList.Count; i++)
							{
								vtsWork = vtsList[ i];
								if( ActiveMap.Map.MapFigure.CMapSearch.AreaSearchPoly( vtsIn,
									vtsWork, false, true))
								{
									up1.Vertices = vtsIn;
									up2.Vertices = vtsWork;
									rc = ActiveMap.Map.MapFigure.CCalculation.Combine(
										am1, am2, false, ref vtsList2);
									// A failed merge aborts the whole operation with false, and
									// the caller shows a failure message.
									if(rc < 0 || vtsList2 == null || vtsList2.Count < 1)
									{
										return false;
									}
									// Only the first ring of the merge result replaces the
									// overlapped hole; it is moved to the end of the list.
									vtsWork = vtsList2[ 1];// 合併領域
									ReverseIndex = i;
									break;
								}
							}
							if( ReverseIndex > 0)
							{
								vtsList.Delete(ReverseIndex);
								vtsList.Add( vtsWork);
							}
							else
							{
								vtsList.Add( vtsIn);
							}
						}
					}
					am1 = GetSubItem( amsChk.Parent, amsChk.Child.LinkCode);// 合併図形
					if(am1 != null)
					{
						up1 = am1.ULayerObject as CUPoly;
						if(up1 != null)
						{
							up1.InVerticesList = vtsList;
							amsRtn.Add(amsChk.Parent);
						}
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Looks for paths along an existing polygon ring from the last vertex of the polygon being
		/// drawn to the selected snap point. For each polygon both points lie on, on the same ring,
		/// both directions are built and the shorter is listed first. Returns true and enters
		/// SelectTrace when a path exists.
		/// </summary>
		private bool TracePoint()
		{
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			IVertex vtPoint = null;
			CUPoly Poly = null;
			CSelectPoint item, item2;
			item = item2 = null;
			int nStartIndex, nNextIndex, InIndex, InIndex2;
			nStartIndex = nNextIndex = InIndex = InIndex2 = 0;
			bool bRetuen = false;
			double dblNextDistance, dblRevrseDistance;
			CVertices vts = null;
			CVertices vtsTemp1, vtsTemp2;
			vtsTemp1 = vtsTemp2 = null;

			// リストクリア
			m_VtsList.Clear(); // 検出された経路
			m_VtsListIndex = 0;// 経路表示
			m_KeepItems.Clear();// 経路の図形
			m_InIndexes.Clear();// 経路の内のポイント番号

			// 編集点図形検索
			if( m_SelectTraceIndex <= m_SelectTraces.Count)
				item = m_SelectTraces[ m_SelectTraceIndex] as CSelectPoint;
			if( item == null) return false;// 線選択無し

			// 開始点と合致する図形検索
			// 追加ポイントを既存図形とリンクさせる
			// 開始点は追加中ポイントか既存編集図形点
			CULayerEditContents EditContents = MapCtrl1.GetULayerEditContents();
			if( EditContents != null && EditContents.AMObject != null &&
				EditContents.AMObject.Type == FigureType.mapPoly)
			{
				Poly = EditContents.AMObject.ULayerObject as CUPoly;
				if( Poly != null && Poly.Vertices.Count > 0)
				{
					// Vertices are 1-based, so this is the last point drawn so far.
					vtPoint = Poly.Vertices[ Poly.Vertices.Count];
					item2 = CSelectPoint.GetSelectPoint( m_KeepTraces, vtPoint);
				}
			}
			if(item2 == null)
			{
				return false;// 線選択開始点図形無し
			}

			// 実際の経路を検出
			foreach(CAMObject am in item2.AMObjects)
			{
				// 終了点と開始点が同じ図形なら
				if(item.AMObjects.Exist(am.LinkCode))
				{
					Poly = am.ULayerObject as CUPoly;
					if(Poly != null)
					{
						InIndex = item2.GetInVertexIndex( am.LinkCode);
						if( InIndex == item.GetInVertexIndex( am.LinkCode))
						{
							// When an updated version of this polygon is held in m_UpdateItems,
							// the path follows that version.
							InIndex2 = m_UpdateItems.IndexOf( am.LinkCode); 
							if( InIndex2 > 0)
							{
								Poly = m_UpdateItems[ InIndex2].ULayerObject as CUPoly;
								if( Poly == null) continue;
							}
							if(InIndex > 0)
							{
								vts = Poly.InVerticesList[ InIndex];
							}
							else
							{
								vts = Poly.Vertices;
							}
							vts = vts.GetNewObject(); // 複製（図形更新のため）
							nStartIndex = vts.IndexOf( item.vtPoint);
							if( nStartIndex < 1)
							{
								// 更新しないで線選択で発生した中間ポイントに
								// 置き換えると実際の部分と順逆が１ポイントずれる
								InsertPoint( vts, item.vtPoint,
									item.GetVertexIndex( am.LinkCode));
							}
							nNextIndex = vts.IndexOf( item2.vtPoint);
							if( nNextIndex < 1)
							{
								InsertPoint( vts, item2.vtPoint,
									item2.GetVertexIndex( am.LinkCode));
							}
							// Indexes are read again because inserting one point shifts the other,
							// e.g. inserting at 3 moves a vertex at 5 to 6.
							nStartIndex = vts.IndexOf( item.vtPoint);
							nNextIndex = vts.IndexOf( item2.vtPoint);
							dblNextDistance = GetPolyDistance( vts,
								nNextIndex, nStartIndex, true, out vtsTemp1);
							dblRevrseDistance = GetPolyDistance( vts,
								nNextIndex, nStartIndex, false, out vtsTemp2);
							// Both walks start at the figure's last vertex and end at the selected
							// point; the shorter one becomes path 1, the first shown.
							if( dblNextDistance < dblRevrseDistance)
							{
								m_VtsList.Add( vtsTemp1);
								m_VtsList.Add( vtsTemp2);
							}
							else
							{
								m_VtsList.Add( vtsTemp2);
								m_VtsList.Add( vtsTemp1);
							}
							// Each polygon and ring index is stored twice so that m_KeepItems and
							// m_InIndexes line up with the two paths just added.
							m_KeepItems.Add( am);// 表示用
							m_KeepItems.Add( am);// これがないと表示されない
							m_InIndexes.Add( InIndex);
							m_InIndexes.Add( InIndex);
						}
					}
				}
			}
			if( m_VtsList.Count > 0)
			{
				bRetuen = true;
				m_VtsListIndex = 1;
				m_ActionMode = EditActionMode.SelectTrace;
				this.m_RsnCommon.SetMainText( GetMsgText());
			}
			return bRetuen;
		}
		/// <summary>
		/// Left accepts the shown path; otherwise the next path is shown, wrapping from the last
		/// back to 1.
		/// </summary>
		private void SelectTrace( bool bLeft)
		{
			MapCtrl MapCtrl1 = this.m_RsnCommon.MapCtrl1;
			if(bLeft)
			{
				CVertices vts;
				CAMObject am;
				int InIndex= 0;
				this.m_ActionMode = this.m_BeforeActionMode;
				vts = this.m_VtsList[ m_VtsListIndex];
				am = this.m_KeepItems[ m_VtsListIndex];
				// Guarded read. m_InIndexes is 0-based while m_VtsListIndex is 1-based, so one
				// is subtracted to read the entry of the shown path.
				if(m_VtsListIndex <= m_InIndexes.Count)
					InIndex = (int)this.m_InIndexes[ this.m_VtsListIndex - 1];
				// 追跡用にポイント（点）を作る。
				for( int i = 2; i <= vts.Count; i++)
				{
					// Vertex 1 of the path is the figure's current end, so adding starts at 2.
					MapCtrl1.SetULayerEditPoint( vts[ i]);
					// Intermediate vertices are registered as trace points on the followed polygon
					// and ring so later traces can start from them; the final vertex is registered
					// below as the chosen snap point.
					if( i < vts.Count)
					{
						CSelectPoint.SetSelectPoint( m_KeepTraces, vts[ i], am, am,
							InIndex, InIndex, false );
					}
				}
				CSelectPoint item = m_SelectTraces[ m_SelectTraceIndex] as CSelectPoint;
				CSelectPoint.SetSelectPoint( m_KeepTraces, item);
				if( item.bOnline)
				{
					UpdatePoint( item);
				}
				MapCtrl1.ResumeEditULayer();
				this.m_RsnCommon.SetMainText( m_strText);
				this.m_KeepItems.Clear();
			}
			else
			{
				this.m_VtsListIndex++;
				if( m_VtsListIndex > this.m_VtsList.Count)
				{
					this.m_VtsListIndex = 1;
				}
				MapCtrl1.Invalidate();
			}
		}
		/// <summary>
		/// Draws the current path in screen pixels as a thick marker line; nothing is drawn when no
		/// path is selected or it has fewer than two points.
		/// </summary>
		private void DrawTraceLine( System.Drawing.Graphics g)
		{
			if( m_VtsListIndex < 1 || m_VtsListIndex > m_VtsList.Count) return;
			MapCtrl MapCtrl1 = m_RsnCommon.MapCtrl1;
			CVertices vtsMap = this.m_VtsList[ m_VtsListIndex];
			CVertices vtsPix = new CVertices();
			foreach( IVertex vt in vtsMap)
			{
				vtsPix.Add( MapCtrl1.MapXYToPixel( vt));
			}
			if( vtsPix.Count < 2) return;
			using( System.Drawing.Pen pn = new System.Drawing.Pen( MARK_COLOR, 3))
			{
				System.Drawing.Point[] Points;
				Points = vtsPix.GetPoints();
				g.DrawLines( pn, Points);
			}
		}
		/// <summary>
		/// Inserts vt after position nIndex. When nIndex is below 1 it finds the first edge,
		/// including the closing edge from last to first, whose X and Y ranges include the point.
		/// Example with four vertices: a point on edge 2 to 3 goes in at 3; on edge 4 to 1 it is
		/// appended. When nIndex is 0 and no edge matches, the point goes in at 1.
		/// </summary>
		private int InsertPoint( CVertices vts, IVertex vt, int nIndex)
		{
			ActiveMap.Map.MapFigure.CLineData ld = null;
			if( nIndex < 1)
			{
				for( int i = 1; i <= vts.Count; i++)
				{
					if( i == vts.Count)
						ld = new ActiveMap.Map.MapFigure.CLineData( vts[i], vts[1]);
					else
						ld = new ActiveMap.Map.MapFigure.CLineData( vts[i], vts[i + 1]);
					if( ld.RangeX.IsIncluded( vt.X, false) &&
						ld.RangeY.IsIncluded( vt.Y, false))
					{
						nIndex = i;
						break;
					}
				}
			}

			nIndex++;
			if( nIndex > vts.Count)
				vts.Add( vt.GetNewObject());
			else if( nIndex > 0)
				vts.Insert( vt.X, vt.Y, nIndex);
			return nIndex;
		}
		#endregion
	}
}
