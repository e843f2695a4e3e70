/*
 * Finds the map figure under a click, lets the user step through the candidates, and confirms one
 * as the result for the current edit mode. MapCtrl1_MouseDown and MapCtrl1_MouseUp record whether
 * the pointer moved between press and release. MouseUpProcL and MouseUpProcR then dispatch on
 * m_ActionMode. SearchFigure collects the hits into m_SelectItems, SelectFigure filters them by
 * city code and highlights one per call, and CertifyFigure hands the chosen item either to
 * m_EditData or to m_EditFigure. EditStart resets all selection state and runs again when the
 * candidates run out or after a GetData confirmation.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
using Rsn.UIForm;

namespace Rsn
{
	public class CEditCheckAttr : CEditCommon
	{
		/// <summary>
		/// 編集結果図形
		/// </summary>
		private CAMObject m_ResultItem;
		/// <summary>
		/// Keeps the previous result after EditStart so that the next SelectFigure can clear its
		/// fill; in the ViewOnly loop it tracks the candidate currently filled.
		/// </summary>
		private CAMObject m_ResultItemOld;
		/// <summary>
		/// マップ左ボタン押下時の座標
		/// </summary>
		private IVertex m_vtDownMap;
		/// <summary>
		/// Reset on every press and set when the release point differs, so a pan drag does not
		/// start a search in SearchFigure.
		/// </summary>
		private bool m_bDrag;
		/// <summary>
		/// Read by EditStart in ViewOnly, where it decides m_EditFigure.bColorLight and overrides
		/// the value set just before it.
		/// </summary>
		private bool m_bDispJiten;
		/// <summary>
		/// Counts handlers through the CheckCancel accessors and is exposed as EventCount; removing
		/// a handler that was never added still decrements it.
		/// </summary>
		private int m_EventCount;
		/// <summary>
		/// Set through SetCancel; in SearchDataSuccession, CertifyFigure returns right after
		/// OnEditResult when it is true, so no redraw, cursor change or prompt follows.
		/// </summary>
		private bool m_bCancel;

		#region Event
		/// <summary>
		/// キャンセル時に子供からのイベントを受け取る為の
		/// イベント変数(とプロパティ)
		/// </summary>
		public event EventHandler m_CheckCancel;
		/// <summary>
		/// キャンセルイベントプロパティ
		/// </summary>
		public event EventHandler CheckCancel
		{
			add
			{
				m_CheckCancel += value;
				m_EventCount++;
			}
			remove
			{
				m_CheckCancel -= value;
				m_EventCount--;
			}
		}
		/// <summary>
		/// 位置指定で登録不可の都市コードの場合に発生するイベント
		/// </summary>
		public event EventHandler NotEditCityCode;
		#endregion

		#region Initialize
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="EditFigure"></param>
		/// <param name="EditData"></param>
		public CEditCheckAttr(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData)
			:base(mode, EditFigure, EditData)
		{
		}
		#endregion

		#region 描画制御関数
		/// <summary>
		/// マウス左クリック処理
		/// </summary>
		/// <param name="vtMap"></param>
		/// <returns></returns>
		public override int MouseUpProcL(IVertex vtMap)
		{
			// bMapSteteUndo is set true in MouseDownProcL and cleared here, which brackets one
			// left press.
			m_RsnCommon.bMapSteteUndo = false;
			m_RsnCommon.MapCtrl1.MousePointer = Cursors.Default;
			if(m_RsnCommon.AppMode == AppMode.ViewOnly)
			{
				m_RsnCommon.MapCtrl1.MousePointer = Cursors.Help;
			}

			// Search modes start a lookup and Select confirms the highlighted candidate; left
			// clicks in Certify mode do nothing.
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
		/// マウス右クリック処理
		/// </summary>
		/// <returns></returns>
		public override int MouseUpProcR()
		{
			// In Select, a right click moves to the next candidate. SearchNoCancel and Certify
			// end, and raise CheckCancel, only in ViewOnly; otherwise the right click is ignored
			// there.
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
					//模擬端末の場合
					if(m_RsnCommon.AppMode == AppMode.ViewOnly)
					{
						EditEnd();
						OnCheckCancel(null);
					}
					break;
			}
			return 0;
		}
		/// <summary>
		/// マウス左クリック前処理
		/// </summary>
		/// <param name="vtMap"></param>
		/// <returns></returns>
		public override int MouseDownProcL(IVertex vtMap)
		{
			m_RsnCommon.bMapSteteUndo = true;
			m_RsnCommon.MapCtrl1.DragMove = DragMoveMode.Screen;
			m_RsnCommon.MapCtrl1.MousePointer = null;

			return base.MouseDownProcL(vtMap);
		}
		/// <summary>
		/// マウス右クリック前処理
		/// </summary>
		/// <returns></returns>
		public override int MouseDownProcR()
		{
			return base.MouseDownProcR();
		}
		#endregion

		#region イベント
		/// <summary>
		/// マウス移動イベント制御関数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void MapCtrl1_MouseMove(object sender, MouseEventArgs e)
		{
			base.MapCtrl1_MouseMove(sender, e);
		}
		/// <summary>
		/// マウスダウンイベント制御関数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void MapCtrl1_MouseDown(object sender, MouseEventArgs e)
		{
			// A left press is only recorded here; only a right press is forwarded to
			// MouseDownProcR.
			m_bDrag = false;
			m_vtDownMap = new CIVertex(e.X,e.Y);
			if(e.Button == MouseButtons.Right)
			{
				MouseDownProcR();
			}
		}
		/// <summary>
		/// マウスアップイベント制御関数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void MapCtrl1_MouseUp(object sender, MouseEventArgs e)
		{
			if(m_vtDownMap == null)
			{
				return;
			}
			// Any one-pixel difference counts as a drag: a press at (100,50) and a release at
			// (101,50) set m_bDrag.
			if(e.X != m_vtDownMap.X || e.Y != m_vtDownMap.Y)
			{
				m_bDrag = true;
			}

		}
		#endregion

		#region 編集関数
		/// <summary>
		/// 編集開始を行うための初期化
		/// </summary>
		public override void EditStart()
		{
			m_RsnCommon.EnvInfo.bDispHjn = true;
			m_RsnCommon.EnvInfo.bDispRsn = true;
			MapCtrl d = m_RsnCommon.MapCtrl1;
			//編集アクションモードを捜査から始める
			m_ActionMode = EditActionMode.Search;
			//表示路線価を探すときにキャンセルなしで動作するように変更
			if(Mode == EditOpMode.SearchDataSuccession)
			{
				m_ActionMode = EditActionMode.SearchNoCancel;
			}
			//マウスの四角いマークをUIで作るかActiveMapで作るかの選択
			SetMouseRect(true);
			//色図りノート表示中の場合
			if(frmColorNote.IsShowNote)
			{
				frmColorNote.HideSingle();
				d.ClearFillItemAll();
			}
			//図形確認中を解除
			CRsnCommon.UpdateFigure = false;
			//メニューを使用不可に
			if(m_RsnCommon.MainForm != null)
			{
				m_RsnCommon.MainForm.SetMenuEnabled(false);
			}
			//選択図形をクリアする
			d.ClearSelectItem();
			//カーソルをいじる
			if(!m_bCursorKeep)
			{
				CRsnCommon.ChangeMouseScroollMode((int)MouseScroolMode.ScroolMove);
			}
			if(d.MousePointer != Cursors.Help)
			{
				d.MousePointer = Cursors.Default;
			}
			//ユーザレイヤの編集モード
			d.UGroupEditMode = GroupEditMode.All;
			d.UAddSelectMode = false;
			d.ToULayDatabase = true;
			// Layer numbers come from the data type plus the edit city code; m_EditLayer2 (Kouji)
			// is used below only when the type is Tika.
			m_EditData.CityCode = m_RsnCommon.EditCityCode;
			m_EditLayer = m_RsnCommon.GetLayerNo(
				m_EditData.Type, m_RsnCommon.EditCityCode);
			m_EditLayer2 = m_RsnCommon.GetLayerNo(
				DataKind.Kouji, m_RsnCommon.EditCityCode);
			d.EditUlayer(m_EditLayer, ULayerModeEnum.Original);
			// Rsn registers this object as the layer edit handler only in AddLine mode, while Rij
			// registers it every time.
			switch(m_EditData.Type)
			{
				case DataKind.Rsn:
					if(m_EditOpMode == EditOpMode.AddLine)
					{
						d.SetULayerEditInfo(d.DefaultMapClientID,
							m_EditLayer, this);
					}
					break;
				case DataKind.Rij:
					d.SetULayerEditInfo(d.DefaultMapClientID,
						m_EditLayer, this);
					break;
			}

			//選択されている論理アイテムがあったら選択解除にする
			m_SelectItem = null;
			m_SelectItemSub = null;
			m_SelectItems = null;
			m_SelectIndex = -1;
			m_SelectTraceIndex = 0;
			m_bAddCancel = true;
			m_strText = "";
			m_BeforeActionMode = m_ActionMode;
			m_SelectTraces.Clear();
			m_KeepTraces.Clear();

			m_strText = GetMsgText();
			m_RsnCommon.SetMainText(m_strText);

			//マウスドラッグを地図画面スクロールに
			d.DragMove = DragMoveMode.Screen;

			//地図上では表示液価路線を赤色表示
			d.FillItem(m_ResultItem);
			m_ResultItemOld = m_ResultItem;
			m_ResultItem = null;

			if(m_RsnCommon.AppMode == AppMode.ViewOnly)
			{
				// SearchColoringData dims every layer at once; other modes dim the map and
				// selected layers one by one and bring the edit layer to the front.
				if(Mode == EditOpMode.SearchColoringData)
				{
					//全てのレイヤをグレイに
					SetColorLight();
				}
				else
				{
					m_RsnCommon.SetMapColorLight();
					m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode,
						DataKind.Rsn, 14);
					m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode,
						DataKind.Hjn, 15);
					m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode,
						DataKind.Tika, 17);
					m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode,
						DataKind.Tika, 18);
					m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode,
						DataKind.Szk, 30);
					m_EditFigure.SetULayerColorLight(m_EditFigure.RsnCommon.EditCityCode,
						DataKind.Bairitu, 31);
					d.SetULayerCommonDisp (
						11+5,
						UFigureType.Polygon,
						CommonDispMode.NotCommon
						);
					d.SetULayerBorderColor (
						11+5,
						UFigureType.Polygon,
						Color.Black
						);

					//編集対象レイヤを一番上にあげる
					SetULayerToFront(m_EditLayer);
					m_EditFigure.bColorLight = true;
				}

				if(m_bDispJiten)
				{
					m_EditFigure.bColorLight = true;
				}
				else
				{
					m_EditFigure.bColorLight = false;
				}
				// Default colours are restored on the edit layer, except in SearchDataSuccession
				// when a result exists and the type is neither Rsn nor Hjn.
				if(m_EditFigure.EditOpMode == EditOpMode.SearchDataSuccession)
				{
					if(m_EditFigure.ResultItem == null)
					{
						m_EditFigure.SetULayerColorDefault(m_EditData.Type, m_EditLayer, false);
					}
					else
					{
						if(m_EditData.Type == DataKind.Rsn ||
							m_EditData.Type == DataKind.Hjn)
						{
							m_EditFigure.SetULayerColorDefault(m_EditData.Type, m_EditLayer, false);
						}
						d.FillItem(m_ResultItem);
					}
				}
				else
				{
					m_EditFigure.SetULayerColorDefault(m_EditData.Type, m_EditLayer, false);
				}
				if(m_EditData.Type == DataKind.Tika)
				{
					m_EditFigure.SetULayerColorDefault(DataKind.Kouji, m_EditLayer2, false);
				}

				//支区界だけ毎回表示する
				m_EditFigure.SetULayerColorLight(m_RsnCommon.EditCityCode,
					DataKind.Szk, 30);
			}

			//地図の再更新
			d.InvalidateCtrl();
		}
		/// <summary>
		/// 編集関数終了処理
		/// </summary>
		public override void EditEnd()
		{
			// GetData finishes data capture before the base teardown. SearchDataSuccession also
			// restores map colours, layer order and layer colours, and clears selection and fills.
			switch(m_EditOpMode)
			{
				case EditOpMode.GetData:
					m_EditData.GetDataEnd();
					base.EditEnd();
					break;
				case EditOpMode.SearchDataSuccession:
					m_EditFigure.RsnCommon.MapCtrl1.MousePointer = Cursors.Default;
					base.EditEnd();
					CRsnCommon.UpdateFigure = false;
					m_RsnCommon.SetMapColorOriginal();
					m_EditFigure.SetULayerOrder();
					m_EditFigure.SetULayerColorDefault();
					//選択を解除
					m_RsnCommon.MapCtrl1.ClearSelectItem();
					m_RsnCommon.MapCtrl1.ClearFillItemAll();

					break;
				default:
					base.EditEnd();
					break;
			}
		}
		/// <summary>
		/// 選択されたマウス位置にある線を探す関数
		/// </summary>
		private void SearchFigure()
		{
			//ドラッグ時は処理を抜ける
			if(m_bDrag)
			{
				return;
			}
			// Hits come from every map client ID; Bairitu uses GetSingleItem, and other types are
			// grouped by GetResultItemGroup.
			MapCtrl d = m_RsnCommon.MapCtrl1;
			CAMObjects ams = null;
			CMapIntList maps = null;
			maps = m_RsnCommon.GetMapClientIDs(false);
			ams = SearchFigure(maps, true);

			ArrayList arys = null;
			if(m_EditData.Type == DataKind.Bairitu)
			{
				arys = GetSingleItem(ams);
			}
			else
			{
				arys = GetResultItemGroup(ams);
			}
			// With no hit, a message is shown and the mode stays as it is, so the user can click
			// again.
			if(arys.Count < 1)
			{
				if(m_RsnCommon.AppMode == AppMode.ViewOnly)
				{
					MessageBox.Show("図形が見つかりません。","路線価等情報公開システムVer4.00",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
				else
				{
					frmMessageForm fm = new frmMessageForm(m_RsnCommon.MainForm,
						"指定した位置には\r\n路線はありません。");
					fm.ShowDialog();
				}
				return;
			}

			//選択アイテムの配列を持たせる


			m_SelectItems = arys;
			SelectFigure();
		}
		/// <summary>
		/// 選択図形が複数あった場合にユーザに選択し直させる関数
		/// </summary>
		private void SelectFigure()
		{
			//選択図形群がなかったら何もしない
			if(m_SelectItems == null)
			{
				return;
			}
			//編集対象のみ選択
			ArrayList aryNotEdit = new ArrayList();

			// A candidate whose parent is a group is checked through each border child's Flag as a
			// city code. If the attribute check fails, it is dropped. If the city code differs
			// from the edit city, it is dropped when there are several candidates; a single
			// candidate instead raises NotEditCityCode and stops without highlighting.
			foreach(CSelectAM am in m_SelectItems)
			{
				CAMObject amParent = am.Parent;
				if(!(amParent.ULayerObject is CUGroup))
				{
					continue;
				}
				CUGroup ugroup = amParent.ULayerObject as CUGroup;
				foreach(CAMObject rij in ugroup.ULayerObjects.Search(UFigureType.Border))
				{
					int nRijJiten = rij.ULayerObject.Flag;
					if (!m_RsnCommon.Check_AttributeCityCode (nRijJiten, DataKind.Rij)) {
						aryNotEdit.Add (am);
						continue;
					}

					if(m_EditFigure.RsnCommon.EditCityCode != nRijJiten)
					{
						if(m_SelectItems.Count>1)
						{
							aryNotEdit.Add(am);
						}
						else
						{
							if(NotEditCityCode!=null)
							{
								NotEditCityCode(this,null);
							}
							return;
						}
					}

				}
			}
			// Removal waits until after the scan because changing an ArrayList inside foreach
			// throws; removing an item twice has no effect, so duplicates in aryNotEdit are
			// harmless.
			foreach(CSelectAM check in aryNotEdit)
			{
				m_SelectItems.Remove(check);
			}
			MapCtrl d = m_RsnCommon.MapCtrl1;
			string str = null;
			CSelectAM am1 = null;
					//選択図形のインデックスを増やす
			m_SelectIndex++;
			d.ClearFillItem(m_ResultItemOld);
			m_ResultItemOld = null;
			d.ClearFillItem(m_SelectItem);
			//インデックスが選択図形群のサイズ以下の場合
			if(m_SelectIndex < m_SelectItems.Count)
			{
				//表示液価路線の場合
				if(m_RsnCommon.AppMode == AppMode.ViewOnly)
				{
					// ViewOnly asks about each candidate in turn and confirms on Yes. If every
					// answer is something else, the loop ends with the index equal to the count
					// and the last candidate still filled.
					while(m_SelectIndex < m_SelectItems.Count)
					{
						d.ClearFillItem(m_ResultItemOld);
						am1 = m_SelectItems[m_SelectIndex] as CSelectAM;
						m_ResultItemOld = am1.Parent;
						m_SelectItem = am1.Parent;
						m_EditFigure.SetFillItem(m_SelectItem, m_EditData);
						d.FillItem(m_SelectItem);
						m_EditFigure.SetULayerColorLight();

						if(m_SelectItems.Count == 1)
						{
							CertifyFigure();
							return;
						}
						d.InvalidateCtrl();
						frmAskWhich askfrm = new frmAskWhich(m_RsnCommon.MainForm);
						DialogResult dresult = askfrm.ShowDialog();
						if(dresult == DialogResult.Yes)
						{
							CertifyFigure();
							return;
						}
						m_SelectIndex++;
					}
				}
				else
				{
					am1 = m_SelectItems[m_SelectIndex] as CSelectAM;
					m_SelectItem = am1.Parent;
					m_EditFigure.SetFillItem(m_SelectItem, m_EditData);
					d.FillItem(m_SelectItem);
					m_EditFigure.SetULayerColorLight();

					//見つかった図形が一つの場合はキャンセルさせない
					if(m_SelectItems.Count == 1)
					{
						CertifyFigure();
						return;
					}
					m_ActionMode = EditActionMode.Select;
					d.InvalidateCtrl();
					str = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";
					// With three candidates, index 2 shows the cancel prompt, and the next right
					// click pushes the index to 3, which reaches EditStart.
					if(m_SelectIndex<m_SelectItems.Count-1)
					{
						str += "次の図形";
					}
					else
					{
						str += "ｷｬﾝｾﾙ";
					}
					m_RsnCommon.SetMainText(str);
				}
			}
			//インデックスが選択図形群のサイズと一致した場合
			else
			{
				//編集を開始し直す
				EditStart();
			}
		}
		/// <summary>
		/// 対象図形を確定する関数
		/// </summary>
		private void CertifyFigure()
		{
			//図形なしの場合は処理を抜ける
			if(m_SelectItem == null)
			{
				return;
			}

			MapCtrl d = m_RsnCommon.MapCtrl1;

			m_ActionMode = EditActionMode.Certify;
			m_ResultItem = m_SelectItem;
			m_SelectItem = null;
			switch(m_EditOpMode)
			{
				case EditOpMode.GetData:
					// Bairitu fills the whole object. For other types, every child of the group is
					// marked: Szk map symbols keep their border colour, and lines also get the
					// fill style. The city code comes from the last child that has a layer object.
					if(m_EditData.Type == DataKind.Bairitu)
					{
						m_ResultItem.FillColor = MARK_COLOR;
					}
					else
					{
						CUGroup ugroup = m_ResultItem.ULayerObject as CUGroup;
						if(ugroup != null)
						{
							foreach(CAMObject child in ugroup.ULayerObjects)
							{
								if(m_EditData.Type != DataKind.Szk ||
									child.Type != FigureType.MapSymbol)
								{
									child.BorderColor = MARK_COLOR;
								}
								if(child.Type == FigureType.Line)
								{
									child.FillColor = MARK_COLOR;
									child.FillStyle = MARK_FILLSTYLE;
								}
								else
								{
									child.FillColor = MARK_COLOR;
								}
								d.FillItem(child);
								if(child.ULayerObject != null)
								{
									m_EditData.CityCode = child.ULayerObject.Flag;
								}
							}
						}
					}
					m_EditData.ResultData(m_ResultItem);
					// After the result is passed on, EditStart resets state so another figure can
					// be picked.
					EditStart();

					break;
				case EditOpMode.SearchDataSuccession:
					// The result is published and the mode stays Certify; outside ViewOnly a right
					// click cannot end it.
					m_EditFigure.ResultItem = m_ResultItem;
					m_EditFigure.OnEditResult(new EventArgs());
					if(m_bCancel)
					{
						return;
					}
					d.InvalidateCtrl();
					if(m_EditData.Type == DataKind.Rsn)
					{
						d.MousePointer = Cursors.Help;
					}
					else
					{
						d.MousePointer = Cursors.Default;
					}
					m_RsnCommon.SetMainText("右クリック：キャンセル");
					break;
				case EditOpMode.SearchData:
					m_EditFigure.ResultItem = m_ResultItem;
					m_EditFigure.OnEditResult(new EventArgs());

					EditEnd();
					break;
				case EditOpMode.SearchColoringData:
					m_EditFigure.ResultItem = m_ResultItem;
					m_EditFigure.OnEditResult(new EventArgs());
					EditEnd();
					break;
				// CheckAttr only records the result and enters Certify.
				case EditOpMode.CheckAttr:
					break;
			}
		}
		/// <summary>
		/// 図形を編集する
		/// </summary>
		private void EditFigure()
		{
			// Undo data is stored before deletion. Redraw is suppressed only while DeleteItem
			// runs, and the attributes are then deleted and editing restarts.
			MapCtrl d = m_RsnCommon.MapCtrl1;
			IRect rt = null;

			FigureType option = m_EditData.GetFigureType();

			SetMouseRect(false);
			m_EditFigure.UndoData = m_EditData;
			m_EditFigure.UndoItem = m_SelectItem;
			d.NotInvalidate = true;
			d.MousePointer = Cursors.WaitCursor;

			rt = DeleteItem(m_SelectItem);
			d.NotInvalidate = false;

			DeleteAttr(m_SelectItem, m_EditData, true);

			EditStart();
		}
		#endregion
		#region プロパティ
		/// <summary>
		/// 動作状態を決めます
		/// 他のコントロールから動作状態をコントロールできます
		/// </summary>
		/// <param name="mode"></param>
		public void SetActionMode(EditActionMode mode)
		{
			// Lets outside code change the mode that the next mouse release dispatches on.
			m_ActionMode = mode;
		}
		/// <summary>
		/// キャンセルをコントロールから行うために
		/// 他のコントロールが使う変数
		/// </summary>
		public void SetCancel()
		{
			m_bCancel = true;
		}
		/// <summary>
		/// 編集結果図形をコントロールから取得できる
		/// </summary>
		/// <param name="am"></param>
		public void SetResultItem(CAMObject am)
		{
			m_ResultItem = am;
		}
		/// <summary>
		/// 確定モードに移行
		/// </summary>
		public void SetCertify()
		{
			m_ActionMode = EditActionMode.Certify;
		}
		/// <summary>
		/// キャンセルイベントの数
		/// </summary>
		public int EventCount
		{
			get
			{
				return m_EventCount;
			}
		}
		/// <summary>
		/// EditStart reads this only in ViewOnly, to choose whether layers stay dimmed.
		/// </summary>
		public bool IsDispJiten
		{
			get
			{
				return m_bDispJiten;
			}
			set
			{
				m_bDispJiten = value;
			}
		}
		#endregion
		#region protected methods
		/// <summary>
		/// キャンセル(検索モードで編集画面をキャンセルしたとき発生)
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCheckCancel( EventArgs e )
		{
			// Raised only from a right click in ViewOnly, after EditEnd.
			if(m_CheckCancel != null)
			{
				m_CheckCancel(this, e);
			}
		}
		#endregion
	}
}
