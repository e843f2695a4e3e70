/*
 * Lets the user click a figure on the map, step through the figures found at that point, and
 * confirm one as the result. EditStart resets the selection state, recolors the layers and sets
 * the mode to Search or SearchNoCancel. A left click runs SearchFigure, which collects candidates
 * and hands them to SelectFigure. SelectFigure drops candidates by city code and highlights them
 * one at a time. CertifyFigure then passes the confirmed item to m_EditData or m_EditFigure
 * according to m_EditOpMode. Raw mouse-down/up handlers track dragging so that a drag does not
 * trigger a search, and CheckCancel reports right-click cancellation while a continuous search is
 * running.
 */
using System;
using System.Collections;
using ActiveMap.Map.MapObject;
using Rsn.UIForm;
using System.Windows.Forms;
using System.Drawing;

namespace Rsn
{
	/// <summary>
	/// 属性ﾁｪｯｸ [ 路線・非適用路線 ]の機能を提供します。
	/// </summary>
	public class CEditCheckAttr : CEditCommon
	{
		/// <summary>
		/// Confirmed figure. EditStart fills it and then moves it into m_ResultItemOld, so its
		/// highlight stays until the next SelectFigure clears it.
		/// </summary>
		CAMObject m_ResultItem = null;
		CAMObject m_ResultItemOld = null;
		/// <summary>
		/// Holds the pixel position from the mouse event. MapCtrl1_MouseUp compares it with the
		/// release position.
		/// </summary>
		IVertex		m_vtDownMap = null; 		//ﾏｳｽ押下時座標
		/// <summary>
		/// Reset on every mouse down and set on a moved release. SearchFigure does nothing while it
		/// is true.
		/// </summary>
		bool		m_bDrag = false;		//ﾄﾞﾗｯｸﾞ操作実行の有無
		/// <summary>
		/// In Edit mode this alone decides the final m_EditFigure.bColorLight value in EditStart,
		/// overriding the value set just before it.
		/// </summary>
		bool		m_bDispJiten = false;
		/// <summary>
		/// Only the CheckCancel accessors change this count; subscribing to m_CheckCancel directly
		/// does not.
		/// </summary>
		private int	m_EventCount = 0;		// m_CheckCancelイベントに登録されているメソッドの数
		/// <summary>
		/// Set through SetCancel. When true, CertifyFigure stops right after raising the result in
		/// SearchDataSuccession mode, skipping the cursor and message updates.
		/// </summary>
		private bool m_bCancel = false;
		public CEditCheckAttr(EditOpMode mode,CEditFigure EditFigure,CCommonData EditData):base(mode,EditFigure,EditData)
		{
		}

		/// <summary>
		/// Clears the undo flag that MouseDownProcL set. In either search mode a release starts a
		/// search; in Select mode it confirms the highlighted candidate.
		/// </summary>
		public override int MouseUpProcL( IVertex vtMap )
		{
			m_RsnCommon.bMapSteteUndo = false;
			m_RsnCommon.MapCtrl1.MousePointer = System.Windows.Forms.Cursors.Default;

            if (m_RsnCommon.AppMode == AppMode.ViewOnly)
            {
                m_RsnCommon.MapCtrl1.MousePointer = System.Windows.Forms.Cursors.Help;
            }
			switch(m_ActionMode)
			{
			case EditActionMode.Search:
			case EditActionMode.SearchNoCancel:
				SearchFigure();
				break;

			case EditActionMode.Select:
				CertifyFigure();
				break;
			}
			return 0;
		}

		/// <summary>
		/// In Select mode a right click moves to the next candidate. SearchNoCancel and Certify end
		/// the operation and raise CheckCancel only when AppMode is Edit, so in other modes the
		/// right click is ignored there.
		/// </summary>
		public override int MouseUpProcR()
		{
			switch(m_ActionMode)
			{
			case EditActionMode.Select: 
				SelectFigure();
				break;
			case EditActionMode.Search:
				EditEnd();
				EditEnd();
				break;
			case EditActionMode.SearchNoCancel:
			case EditActionMode.Certify:
				if(m_RsnCommon.AppMode == AppMode.Edit)
				{
					EditEnd();
					OnCheckCancel(null);
				}
				break;
			}

			return 0;
		}

		/// <summary>
		/// Arms the undo flag and drag-or-select behavior before the base class handles the press.
		/// </summary>
		public override int MouseDownProcL(IVertex vtMap)
		{
			m_RsnCommon.bMapSteteUndo = true;
			m_RsnCommon.MapCtrl1.DragMove = DragMoveMode.DragORselect	;
			m_RsnCommon.MapCtrl1.MousePointer = null;
			return base.MouseDownProcL (vtMap);
		}

		public override int MouseDownProcR()
		{
			return base.MouseDownProcR ();
		}

		public override void MapCtrl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			base.MapCtrl1_MouseMove (sender, e);
		}

		/// <summary>
		/// Does not call the base handler; it only records the press point and forwards
		/// right-button presses to MouseDownProcR.
		/// </summary>
		public override void MapCtrl1_MouseDown (object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bDrag = false;
			m_vtDownMap = new CIVertex(e.X,e.Y);

			if(e.Button==System.Windows.Forms.MouseButtons.Right)
				MouseDownProcR();
		}

		/// <summary>
		/// Any pixel difference counts as a drag, e.g. a press at (10,10) released at (11,10). A
		/// release with no recorded press is ignored.
		/// </summary>
		public override void MapCtrl1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(m_vtDownMap==null)
				return;
			if(e.X != m_vtDownMap.X || e.Y != m_vtDownMap.Y)
				m_bDrag = true;
		}

		/// <summary>
		/// Puts the mode into its initial search state. EditStart is also called to restart after a
		/// confirmation or after stepping past the last candidate.
		/// </summary>
		public override void EditStart()
		{
			//凡例原表示対応
			m_RsnCommon.EnvInfo.bDispHjn = true;
			m_RsnCommon.EnvInfo.bDispRsn = true;

			MapCtrl			mapCtrl = m_RsnCommon.MapCtrl1;
			// SearchNoCancel differs from Search only in right-click handling: it ends the
			// operation only in Edit mode.
			m_ActionMode = EditActionMode.Search;
			if(Mode == EditOpMode.SearchDataSuccession)
				m_ActionMode = EditActionMode.SearchNoCancel;
			SetMouseRect(true);

			//枝線情報の編集
			if(frmColorNote.IsShowNote)
			{
				frmColorNote.HideSingle();
				mapCtrl.ClearFillItemAll();
			}

			CRsnCommon.UpdateFigure = false;
			if(m_RsnCommon.MainForm != null)
				m_RsnCommon.MainForm.SetMenuEnabled(false);
			mapCtrl.ClearSelectItem();		//選択状態を解除
			if(!m_bCursorKeep)
				CRsnCommon.ChangeMouseScroollMode((int)MouseScrollMode.DoNothing);

			if(mapCtrl.MousePointer!=Cursors.Help)
			{
				mapCtrl.MousePointer = System.Windows.Forms.Cursors.Default;
			}
			
			mapCtrl.UGroupEditMode		 = GroupEditMode.AMGroupOnly;
			mapCtrl.UAddSelectMode = false;
			mapCtrl.ToULayDatabase = true;
			m_EditData.CityCode = m_RsnCommon.EditCityCode;
			// m_EditLayer2 is used only to recolor the Kouji layer when the edited type is Tika.
			m_EditLayer = m_RsnCommon.GetLayerNo(m_EditData.Type,m_RsnCommon.EditCityCode);
			m_EditLayer2 = m_RsnCommon.GetLayerNo(DataKind.Kouji,m_RsnCommon.EditCityCode);
			mapCtrl.EditUlayer(m_EditLayer,ULayerModeEnum.EditOn);				//ﾚｲﾔｰ編集モードONに変更

			// Edit info is registered for every Rij start, but for Rsn only in AddLine mode; other
			// types register nothing.
			switch(m_EditData.Type)
			{
			case DataKind.Rsn:
				if(m_EditOpMode == EditOpMode.AddLine)
				{
					mapCtrl.SetULayerEditInfo(mapCtrl.DefaultMapClientID,m_EditLayer,this);
				}
				break;

			case DataKind.Rij:
				mapCtrl.SetULayerEditInfo(mapCtrl.DefaultMapClientID,m_EditLayer,this);
				break;
			}
            
			m_SelectItem = null;
			m_SelectItemSub = null;
			m_SelectItems = null;
			// -1 so that the first increment in SelectFigure lands on index 0.
			m_SelectIndex = -1;
			m_SelectTraceIndex = 0;
			m_bAddCancel = true;
			m_strText = "";
			m_BeforeActionMode = m_ActionMode;
			m_SelectTraces.Clear();
			m_KeepTraces.Clear();

			m_strText = GetMsgText();
			m_RsnCommon.SetMainText(m_strText);
			mapCtrl.DragMove = DragMoveMode.DragORselect;
			// The previous result is filled before being moved to m_ResultItemOld, which keeps it
			// visible during the next search.
			mapCtrl.FillItem(m_ResultItem);
			m_ResultItemOld = m_ResultItem;	
			m_ResultItem = null;

			if(m_RsnCommon.AppMode == AppMode.Edit)
			{
				if(Mode == EditOpMode.SearchColoringData)
				{
					SetColorLight();
				}
				else
				{
					//同時会議用
					m_RsnCommon.SetMapColorLight();
					m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode,DataKind.Rsn,14);	//凡例-路線
					m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode,DataKind.Hjn,15);	//凡例-非路線

					m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode,DataKind.Tika,17);	//凡例-路線(地価)
					m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode,DataKind.Tika,18);	//凡例-非路線(地価)
					
					m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode,DataKind.Szk,30); //凡例-試算分析
					m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode,DataKind.Bairitu,31);  //凡例-貸出枝線

					//20051007 ＧＩＳガイド表示追加
					m_RsnCommon.MapCtrl1.SetULayerCommonDisp(16,UFigureType.Polyline,CommonDispMode.CommonDispOn);
					m_RsnCommon.MapCtrl1.SetULayerBorderColor(16,UFigureType.Polyline,System.Drawing.Color.Black); //ﾌﾟﾗｽﾞﾏ版

					SetULayerToFront(m_EditLayer);
					
					m_EditFigure.bColorLight = true;

				}

				// This overrides the assignment made in the branch above, whatever Mode is.
				if(m_bDispJiten)
				{
					m_EditFigure.bColorLight = true;
				}
				else
				{
					m_EditFigure.bColorLight = false;
				}

				// When a continuous search already has a result, only Rsn and Hjn layers are reset
				// to default colors; other layers stay as set above.
				if(m_EditFigure.EditOpMode == EditOpMode.SearchDataSuccession)
				{
					if(m_EditFigure.ResultItem == null)
					{
						m_EditFigure.SetULayerColorDefault(m_EditData.Type,m_EditLayer,false);
					}
					else
					{
						
						if(m_EditData.Type == DataKind.Rsn || m_EditData.Type == DataKind.Hjn)
						{
							//同時会議用
							m_EditFigure.SetULayerColorDefault(m_EditData.Type,m_EditLayer,false);
						}
						mapCtrl.FillItem(m_ResultItem);
					}
				}
				else
				{
					m_EditFigure.SetULayerColorDefault(m_EditData.Type,m_EditLayer,false);
				}

				if(m_EditData.Type==DataKind.Tika)
					m_EditFigure.SetULayerColorDefault(DataKind.Kouji,m_EditLayer2,false);

				//試算分析レイヤはカラー・ライト
				m_EditFigure.SetULayerColorLight(m_RsnCommon.EditCityCode,DataKind.Szk,30);
			}

			mapCtrl.InvalidateCtrl();
		}

		/// <summary>
		/// For GetData, m_EditData is notified before the base teardown. SearchDataSuccession
		/// additionally restores map colors, layer order, selection and fills after the base
		/// teardown.
		/// </summary>
		public override void EditEnd()
		{
			switch(m_EditOpMode)
			{
			case EditOpMode.GetData:
				m_EditData.GetDataEnd();
				base.EditEnd();
				break;

			case EditOpMode.SearchDataSuccession:

				m_EditFigure.RsnCommon.MapCtrl1.MousePointer = System.Windows.Forms.Cursors.Default;
								
				base.EditEnd();
				
				CRsnCommon.UpdateFigure = false;
				
				//同時会議用
				m_RsnCommon.SetMapColorOriginal();
				m_EditFigure.SetULayerOrder();
				m_EditFigure.SetULayerColorDefault();

				m_RsnCommon.MapCtrl1.ClearSelectItem();
				m_RsnCommon.MapCtrl1.ClearFillItemAll();
				
				break;

			case EditOpMode.SearchData:
				
				base.EditEnd();
				break;

			default:
				base.EditEnd();
				break;
			}

		}


		/// <summary>
		/// ﾏｳｽｸﾘｯｸによる図形探索
		/// </summary>
		private void SearchFigure()
		{
			// Bairitu data yields single items; other types yield grouped results. An empty result
			// shows a message box in Edit mode or a modal form otherwise, and leaves the current
			// selection state untouched.
			if(m_bDrag)					//ﾄﾞﾗｯｸﾞ操作なら何もしない
				return ;

			MapCtrl				mapCtrl = m_RsnCommon.MapCtrl1;
			CAMObjects            amObjects = null;
			ArrayList			arlResult = null;
			CMapIntList			mapIds = null;
			mapIds = m_RsnCommon.GetMapClientIDs(false);
			amObjects = SearchFigure(mapIds,true);

			if(m_EditData.Type==DataKind.Bairitu)
				arlResult = GetSingleItem(amObjects);
			else
			{
				arlResult = GetResultItemGroup(amObjects);
			}

			if(arlResult.Count<1)
			{
				if(m_RsnCommon.AppMode == AppMode.Edit)
				{
					System.Windows.Forms.MessageBox.Show("図形が見つかりません。","シミュレーションプログラム",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				else
				{
					frmMessageForm frmMessage = new frmMessageForm(m_RsnCommon.MainForm,"指定した位置には\r\n路線はありません。");
					frmMessage.ShowDialog();
				}
				return;
			}
			// Relies on m_SelectIndex being -1 from EditStart, so SelectFigure shows the first
			// candidate.
			m_SelectItems = arlResult;
			SelectFigure();
		}

		/// <summary>
		/// First filters candidates by the Flag of each Border child in their group. A flag that
		/// passes Check_AttributeCityCode for Rij but differs from EditCityCode removes the
		/// candidate when there are several; with only one, it raises NotEditCityCode and aborts. A
		/// flag that fails the check always removes the candidate.
		/// </summary>
		private void SelectFigure()
		{
			if(m_SelectItems==null)
				return;
			
			ArrayList	 arlRemove = new ArrayList();

			foreach(CSelectAM am in m_SelectItems)
			{
				CAMObject	camParent = am.Parent;
				if(camParent.ULayerObject is CUGroup)
				{
					int cn;
					foreach(CAMObject amObject in ((CUGroup)camParent.ULayerObject).ULayerObjects.Search(UFigureType.Border))
					{	
						cn = amObject.ULayerObject.Flag;
						if(this.m_RsnCommon.Check_AttributeCityCode(cn,DataKind.Rij))
						{
							if(this.m_EditFigure.RsnCommon.EditCityCode != cn)
							{
								if(m_SelectItems.Count>1)
								{
									arlRemove.Add(am);
									continue;
								}
								else
								{
									if(this.NotEditCityCode != null)
										NotEditCityCode(this,null);
									return;
								}
							}
						}
						else
						{
							arlRemove.Add(am);
						}
					}
				}
			}

			// Removal is deferred because changing the list inside the foreach above would throw.
			// A candidate queued twice is harmless, since ArrayList.Remove ignores items not
			// present.
			foreach(CSelectAM am in arlRemove)
			{
				this.m_SelectItems.Remove(am);
			}

			MapCtrl			mapCtrl = m_RsnCommon.MapCtrl1;
			string			strMsg = null;
			CSelectAM		csam = null;

			// Advances to the next candidate and clears the old highlights. With 3 candidates, a
			// right click on index 2 makes it 3, so the search restarts through EditStart.
			m_SelectIndex ++;
			mapCtrl.ClearFillItem(m_ResultItemOld);
			m_ResultItemOld = null;
			mapCtrl.ClearFillItem(m_SelectItem);
			if(m_SelectIndex >= m_SelectItems.Count)
			{
				EditStart();
				return;
			}


			// ViewOnly asks about each candidate with a modal frmAskWhich dialog. Yes confirms the
			// candidate and any other answer advances. After the last candidate it returns without
			// restarting.
			if(m_RsnCommon.AppMode == AppMode.ViewOnly)
			{
				while(m_SelectIndex < m_SelectItems.Count)
				{
					mapCtrl.ClearFillItem(m_ResultItemOld);
					csam = m_SelectItems[m_SelectIndex] as CSelectAM;
					m_ResultItemOld = csam.Parent;
					m_SelectItem = csam.Parent;
					m_EditFigure.SetFillItem(m_SelectItem,m_EditData);
					mapCtrl.FillItem(m_SelectItem);
					
					//鉄軌道始点変更対応＆アニメーションラベル
					m_EditFigure.SetULayerColorLight();

					// A single candidate is confirmed without asking.
					if(m_SelectItems.Count==1)
					{
						CertifyFigure();
						return;
					}

					mapCtrl.InvalidateCtrl();
					
					frmAskWhich frm = new frmAskWhich(m_RsnCommon.MainForm);
					DialogResult		result;
					result = frm.ShowDialog();

					if(result == DialogResult.Yes)
					{
						CertifyFigure();
						return;
					}
					else
					{
						m_SelectIndex ++;
					}
				}
		
				return;
			}

			// Edit mode highlights one candidate and waits in Select mode. A left click confirms
			// it; a right click calls SelectFigure again.
			csam = m_SelectItems[m_SelectIndex] as CSelectAM;
			m_SelectItem = csam.Parent;
			m_EditFigure.SetFillItem(m_SelectItem,m_EditData);
			mapCtrl.FillItem(m_SelectItem);
			
			//鉄軌道始点変更対応＆アニメーションラベル
			m_EditFigure.SetULayerColorLight();

			if(m_SelectItems.Count==1)
			{
				CertifyFigure();
				return;
			}

			m_ActionMode = EditActionMode.Select;
			mapCtrl.InvalidateCtrl();

			strMsg = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：" ;
			// With 3 candidates, index 0 or 1 prompts for the next figure and index 2 prompts to
			// cancel.
			if(m_SelectIndex<m_SelectItems.Count-1)
				strMsg +="次の図形";
			else
				strMsg +="ｷｬﾝｾﾙ";
			m_RsnCommon.SetMainText(strMsg);
		}

		/// <summary>
		/// Moves the highlighted candidate into m_ResultItem and switches to Certify. The remaining
		/// steps depend on m_EditOpMode; CheckAttr does nothing more.
		/// </summary>
		private void CertifyFigure()
		{
			if(m_SelectItem==null)
				return;

			MapCtrl			pMapCtrl = m_RsnCommon.MapCtrl1;

			m_ActionMode = EditActionMode.Certify;
			m_ResultItem = m_SelectItem;
			m_SelectItem = null;

			switch(m_EditOpMode)
			{
			case EditOpMode.GetData:
				// Bairitu marks the item itself. Groups mark every child, except that Szk symbols
				// keep their border color. CityCode ends as the Flag of the last child that has a
				// ULayerObject.
				if(m_EditData.Type==DataKind.Bairitu)
					m_ResultItem.FillColor = MARK_COLOR;
				else
				{
					CUGroup cug = m_ResultItem.ULayerObject as CUGroup;
					if(cug!=null)
					{
						foreach(CAMObject am in cug.ULayerObjects)
						{
							if(m_EditData.Type!=DataKind.Szk 
								|| am.Type!=FigureType.Symbol )
								am.BorderColor = MARK_COLOR;
							
							if(am.Type==FigureType.Text)
							{
								am.FillColor   = MARK_COLOR;
								am.FillStyle   = MARK_FILLSTYLE;
							}
							else
								am.FillColor = MARK_COLOR;

							pMapCtrl.FillItem(am);
							if(am.ULayerObject != null)
								m_EditData.CityCode = am.ULayerObject.Flag;
						}
					}
				}
				m_EditData.ResultData(m_ResultItem);
				EditStart();
				break;

			// Publishes the result through m_EditFigure. A handler may call SetCancel to stop
			// here; otherwise the mode stays Certify, waiting for a right click to end.
			case EditOpMode.SearchDataSuccession:

				m_EditFigure.ResultItem = m_ResultItem;
				m_EditFigure.OnEditResult(new System.EventArgs());
				if(m_bCancel)
					return;
				pMapCtrl.InvalidateCtrl();
				if(m_EditData.Type == DataKind.Rsn)
				{
					pMapCtrl.MousePointer = System.Windows.Forms.Cursors.Help;
				}
				else
				{
					pMapCtrl.MousePointer = System.Windows.Forms.Cursors.Default;
				}
				m_RsnCommon.SetMainText("右クリック：キャンセル");

				break;
			// SearchData and SearchColoringData publish the result and end the operation at once.
			case EditOpMode.SearchData: 

				m_EditFigure.ResultItem = m_ResultItem;
				m_EditFigure.OnEditResult(new System.EventArgs());
				EditEnd();
				break;

			case EditOpMode.CheckAttr:
				break;

			case EditOpMode.SearchColoringData:
				m_EditFigure.ResultItem = m_ResultItem;
				m_EditFigure.OnEditResult(new System.EventArgs());
				EditEnd();
				break;
			}
		}

		private void EditFigure()
		{
			MapCtrl			mapCtrl = m_RsnCommon.MapCtrl1;
			IRect			rctDel = null;

			m_EditData.GetFigureType();
			SetMouseRect(false);
			m_EditFigure.UndoData = m_EditData;
			m_EditFigure.UndoItem = m_SelectItem;
			mapCtrl.NotInvalidate = true;
			mapCtrl.MousePointer = System.Windows.Forms.Cursors.WaitCursor;
			rctDel = DeleteItem(m_SelectItem);
			mapCtrl.NotInvalidate = false;
			DeleteAttr(m_SelectItem,m_EditData,true);
			EditStart();
		}

		public void SetActionMode(EditActionMode mode)
		{
			this.m_ActionMode = mode;
		}

		public void SetCancel()
		{
			m_bCancel = true;
		}

		/// <summary>
		/// EditStart fills whatever item is set here and then moves it to m_ResultItemOld.
		/// </summary>
		public void SetResultItem(CAMObject am)
		{
			m_ResultItem =am;
		}

		public void SetCertify()
		{
			m_ActionMode = EditActionMode.Certify;
		}

		public int EventCount
		{
			get{return m_EventCount;}
		}

		//20051117追加
		public bool IsDispJiten
		{
			get{return m_bDispJiten;}
			set{m_bDispJiten = value;}
		}
		/// <summary>
		/// MouseUpProcR calls this with null event args.
		/// </summary>
		protected virtual void OnCheckCancel(EventArgs e)
		{
			if(m_CheckCancel!=null)
				m_CheckCancel(this,e);
		}

		public event System.EventHandler m_CheckCancel;

		/// <summary>
		/// m_CheckCancelイベントが発生したときに呼び出すデリゲートを表すCheckCancelイベントです。
		/// </summary>
		public event System.EventHandler CheckCancel
		{
			// The count follows add and remove calls rather than the actual delegate list.
			add
			{
				m_CheckCancel+=value;
				m_EventCount++;
			}

			remove
			{
				m_CheckCancel-=value;
				m_EventCount--;
			}
		}
		/// <summary>
		/// Raised by SelectFigure with null args when the only candidate belongs to another city
		/// code.
		/// </summary>
		public event System.EventHandler NotEditCityCode;
	}
}
