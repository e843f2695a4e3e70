/*
 * Adds lines to an existing map figure through a state machine keyed on m_ActionMode, which mouse
 * and key events advance. EditStart enters Search mode. A left click runs SearchFigure, and a
 * right click in Select mode moves through the hits with SelectFigure. A left click on the
 * highlighted hit runs CertifyFigure, which loads the figure's data and switches to AddLine, where
 * the base class handles drawing. A left click in Certify or CertifyAddLine commits through
 * EditFigure, which ends in EditStart again. The steps share m_SelectItems, m_SelectIndex,
 * m_SelectItem, m_ResultItem and m_KeepItems.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// 線路追加用編集コントロールクラス
	/// </summary>
	public class CEditAddLine : CEditAdd
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="mode">編集モード</param>
		/// <param name="EditFigure">編集対象図形情報へのポインタ</param>
		/// <param name="EditData">データベース処理クラスへのポインタ</param>
		public CEditAddLine(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData):
			base(mode,EditFigure,EditData){}
 
		/// <summary>
		///  左クリック処理
		/// </summary>
		/// <param name="vtMap">マウス座標</param>
		/// <returns>1:未使用,0:追加取り消し,-1:途中で断念</returns>
		public override int MouseUpProcL(IVertex vtMap)
		{
			// nRet only decides whether to clear the start arrow below; the method itself returns
			// 0 whatever the base returned.
			int nRet=0;

			switch(m_ActionMode){
				case EditActionMode.Add :
				case EditActionMode.AddLine :
				case EditActionMode.SelectPoint :
					nRet=base.MouseUpProcL(vtMap);
					// The arrow is cleared only if the mode is still SelectPoint after the base
					// call and the edit object has no vertices yet.
					if(nRet!=0 && m_ActionMode==EditActionMode.SelectPoint){
						MapCtrl this_mapctrl=m_RsnCommon.MapCtrl1;
						CVertices this_Vertices=null;
						CULayerEditContents this_ulayceditcont=null;
						this_ulayceditcont=this_mapctrl.GetULayerEditContents();
						if(this_ulayceditcont!=null && this_ulayceditcont.AMObject!=null){
							this_Vertices=this_ulayceditcont.AMObject.Vertices;
							if(this_Vertices!=null && this_Vertices.Count==0){
								m_RsnCommon.MapCtrl1.UArrowTypeS=ArrowTypeEnum.NoneArrow;
							}
						}
					}
					break;
				case EditActionMode.Search:
					SearchFigure();
					break;
				case EditActionMode.Select :
					CertifyFigure();
					break;
				case EditActionMode.Certify :
					EditFigure();
					break;
				case EditActionMode.CertifyAddLine :
					EditFigure();
					break;
				default:
					break;
			}

			return 0;

		}
		
		/// <summary>
		///  右クリック処理
		/// </summary>
		/// <returns>1:未使用,0:追加取り消し,-1:途中で断念</returns>
		public override int MouseUpProcR()
		{
			switch(m_ActionMode){
				case EditActionMode.Add :
				case EditActionMode.AddLine :
				case EditActionMode.SelectPoint :
					base.MouseUpProcR();
					break;
				case EditActionMode.Select :
				case EditActionMode.SelectAdd :
					SelectFigure();
					break;
				case EditActionMode.Search :
					EditEnd();
					break;
				case EditActionMode.Certify :
					EditStart();
					break;
				case EditActionMode.CertifyAddLine :
					// CertifyAddLine also deletes the edit layer before restarting, while Certify
					// only restarts.
					m_RsnCommon.MapCtrl1.DeleteEditULayer(m_EditLayer);
					EditStart();
					break;
				default:
					break;
			}
			return 0;
		}
		///<summary>
		/// キーダウンイベント
		///</summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベント時のキー</param>
		public override void MapCtrl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// 情報取得
			MapCtrl this_mapctrl=m_RsnCommon.MapCtrl1;
		
			//現在のマウスモードで分岐
			switch(m_ActionMode){
				case EditActionMode.SelectPoint :
				// 選択中
					switch (e.KeyCode){
						case Keys.Return :			// Enterキーが押された
							CSelectPoint selectpoint=null;

							//モードチェンジ
							this_mapctrl.NotInvalidate=true;
							m_ActionMode=EditActionMode.AddLine;
							// If the trace index is past the end of the list, no point is set, but
							// the mode still changes to AddLine.
							if(m_SelectTraceIndex<m_SelectTraces.Count){
								selectpoint=m_SelectTraces[m_SelectTraceIndex] as CSelectPoint;
								if(selectpoint!=null){
									this_mapctrl.SetULayerEditPoint(selectpoint.vtPoint);
								}
							}
							//矢印を元に戻す
							this_mapctrl.UArrowTypeE=ArrowTypeEnum.NoneArrow;
							//編集状態を元に戻す
							this_mapctrl.ResumeEditULayer();
							//編集図形修正
							this_mapctrl.FixUFigure();
							this_mapctrl.NotInvalidate=false;
							m_RsnCommon.SetMainText(GetMsgText());
							// A left click is replayed at the cursor; since the mode is now
							// AddLine, MouseUpProcL hands it to the base drawing logic.
							MouseUpProcL(this_mapctrl.GetXY());
							break;
						default :
							break;
					}
					break;
				default:
					break;
			}
		}
 		
		/// <summary>
		///  編集モードに入る
		/// </summary>
		public override void EditStart()
		{
			MapCtrl this_mapctrl=m_RsnCommon.MapCtrl1;

			// モード変更
			m_ActionMode=EditActionMode.Search;
			SetMouseRect(true);

			base.EditStart();

			SetColorLight();

			m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey,m_EditData.Type,m_EditLayer,true);

			// 構築物のときは工事区間も選択可能にする
			if(m_EditData.Type==DataKind.Tika){
				m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey,DataKind.Kouji,m_EditLayer2,true);
			}

			this_mapctrl.InvalidateCtrl();
		}
		/// <summary>
		///  SearchFigure
		/// </summary>
		private void SearchFigure()
		{
			MapCtrl this_mapctrl=m_RsnCommon.MapCtrl1;
			CAMObjects this_AMObjects=null;
			CMapIntList search_client=null;
			ArrayList SelectItems=null;

			//選択範囲の図形を抽出
			search_client=new CMapIntList();
			// Only the default map client is searched.
			search_client.Add(this_mapctrl.DefaultMapClientID);
			this_AMObjects=SearchFigure(search_client,false);

			// 図形選択
			SelectItems=GetResultItem(this_AMObjects);
			//　該当なし？
			if(SelectItems.Count<1){
				MessageBox.Show("図形が見つかりません。","シミュレーションプログラム",
				MessageBoxButtons.OK,MessageBoxIcon.Information);
			}else{
				// -1 makes the increment in SelectFigure land on the first hit, index 0.
				m_SelectIndex=-1;
				m_SelectItems=SelectItems;
				SelectFigure();
			}
		}
		/// <summary>
		/// SelectFigure
		/// </summary>
		private void SelectFigure()
		{
			if(m_SelectItems==null){
				return;
			}
			// インスタンス代入
			MapCtrl this_mapctrl=m_RsnCommon.MapCtrl1;
			string strMsg   =null;
			CSelectAM pSelect=null;

			// Each call moves to the next hit. With 3 hits the index runs 0, 1, 2, and the fourth
			// call makes it 3, which restarts the edit.
			m_SelectIndex++;

			// Clears the highlight of the previous hit before the next one is filled.
			this_mapctrl.ClearFillItem(m_SelectItem);

			// 最後まで行ったらリセットして終わる
			if(m_SelectIndex>=m_SelectItems.Count){
				EditStart();
			}else{
				pSelect=m_SelectItems[m_SelectIndex] as CSelectAM;
				m_SelectItem=pSelect.Parent;
				m_EditFigure.SetFillItem(m_SelectItem,m_EditData);
				this_mapctrl.FillItem(m_SelectItem);
				m_EditFigure.SetULayerColorLight();

				// １つ？
				if(m_SelectItems.Count==1){
					CertifyFigure();
				}else{
					m_ActionMode=EditActionMode.Select;
					this_mapctrl.InvalidateCtrl();

					// メッセージ表示
					strMsg="図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";
					// Right click means next figure until the last hit, where it means cancel.
					// With 3 hits, indexes 0 and 1 say next and index 2 says cancel.
					if(m_SelectIndex<m_SelectItems.Count-1){
						strMsg=strMsg+"次の図形";
					}else{
						strMsg=strMsg+"ｷｬﾝｾﾙ";
					}
					m_RsnCommon.SetMainText(strMsg);
				}
			}
		}
		/// <summary>
		/// CertifyFigure
		/// </summary>
		private void CertifyFigure()
		{
			if(m_SelectItem==null){
				return;
			}
			MapCtrl this_mapctrl=m_RsnCommon.MapCtrl1;

			// データ照会    :NULLの場合はまだレイヤが作られていない
			// 編集対象(新規) :データがあっても罫線は追加するだけ

			// モード変更
			m_ActionMode=EditActionMode.Certify;

            // The data is loaded by the chosen figure's link code and the current city code before
            // AddFigure runs.
            m_EditData.LinkCode=m_SelectItem.LinkCode;
			m_EditData.CityCode=m_RsnCommon.EditCityCode;
			m_EditData.GetData();

			AddFigure();

			// 選択範囲をもとに戻す
			m_RsnCommon.SetMapColorOriginal();
			m_EditFigure.SetULayerColorDefault();

			// 編集図形の点消し
			this_mapctrl.ClearFillItem(m_SelectItemSub);

			// 罫線引きへ
			m_ActionMode=EditActionMode.AddLine;
			m_BeforeActionMode=EditActionMode.AddLine;

			// 空間ID更新
			m_ResultItem=m_SelectItem;
			m_SelectItem=null;
			m_SelectItemSub=null;

			// メッセージ表示
			m_RsnCommon.SetMainText(GetMsgText());
			m_strText=GetMsgText();

			this_mapctrl.InvalidateCtrl();
		}
		/// <summary>
		/// EditFigure
		/// </summary>
		private void EditFigure()
		{
			MapCtrl this_mapctrl=m_RsnCommon.MapCtrl1;

			// IDの色を戻す
			m_EditFigure.SetULayerColorDefault();
			SetMouseRect(false);

			// The edit layer is flushed before AddGroupEntry records the new lines.
			this_mapctrl.FrushLayer(m_EditLayer,UFigureType.None);
			AddGroupEntry();
			// 追加する場合で、履歴情報があれば新規追加とみなす
			foreach(CAMObject ent in m_KeepItems){
				if(ent.Type==FigureType.Rosenzu){
					if(m_EditData.IsFlag){
						m_RsnCommon.AddCodeList(m_RsnCommon.EditCityCode,ent.LinkCode,m_EditData.Type);
					}
				}
			}
			m_KeepItems.Clear();

			EditStart();
		}
	}
}
