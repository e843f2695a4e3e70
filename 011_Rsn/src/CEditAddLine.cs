/*
 * Adds lines to the map by driving an edit session from mouse clicks and the Return key, with
 * m_ActionMode as the state. EditStart enters Search. A left click searches the default map for
 * figures, and SelectFigure highlights one candidate at a time; right clicks step to the next one.
 * CertifyFigure loads the chosen figure's data, adds it and switches to AddLine for drawing. A
 * later left click in Certify mode commits through EditFigure, which registers group entries and
 * calls EditStart again.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;
using Rsn.UIForm;

namespace Rsn
{
	/// <summary>
	/// CEditAddLine は、Rsn の概要の説明です
	/// </summary>
	public class CEditAddLine : CEditAdd
	{
		/// <summary>
		/// RsnView4.00追加：複数地図表示・直線追加で登録
		/// </summary>
		public CEditAddLine(EditOpMode mode, CEditFigure EditFigure, CCommonData EditData) : base(mode, EditFigure, EditData)
		{
		}

		/// <summary>
		///  RsnView4.00追加：複数地図表示・直線追加で登録
		/// </summary>
		public override int MouseUpProcL(IVertex vtMap)
		{
			// Result only decides whether the vertex check runs; the method returns 0 in every
			// case.
			int Result = 0;

			switch (m_ActionMode)
			{
				case EditActionMode.Add:
				case EditActionMode.AddLine:
				case EditActionMode.SelectPoint:
					Result = base.MouseUpProcL(vtMap);
					// 編集点が無ければ始点の矢印を消す
					if ((Result != 0) && (m_ActionMode == EditActionMode.SelectPoint))
					{
						MapCtrl lmapCtrl = m_RsnCommon.MapCtrl1;
						CVertices lvtSub = null;
						CULayerEditContents loContents = null;

						loContents = lmapCtrl.GetULayerEditContents();
						if ((loContents != null) && (loContents.AMObject != null))
						{
							lvtSub = loContents.AMObject.Vertices;
							if ((lvtSub != null) && (lvtSub.Count == 0))
							{
								lmapCtrl.UArrowTypeS = ArrowTypeEnum.ArrowNone;
							}
						}
					}
					break;
				// Left click: Search looks for figures, Select confirms the highlighted candidate,
				// and the Certify modes commit and restart.
				case EditActionMode.Search:
					SearchFigure();
					break;
				case EditActionMode.Select:
					CertifyFigure();
					break;
				case EditActionMode.Certify:
					EditFigure();
					break;
				case EditActionMode.CertifyAddLine:
					EditFigure();
					break;
				default:
					break;
			}

			return 0;

		}

		/// <summary>
		///  RsnView4.00追加：複数地図表示・直線追加で登録
		/// </summary>
		public override int MouseUpProcR()
		{
			// Right click: Select steps to the next candidate, Search ends editing, and the
			// Certify modes restart the search without calling EditFigure.
			switch (m_ActionMode)
			{
				case EditActionMode.Add:
				case EditActionMode.AddLine:
				case EditActionMode.SelectPoint:
					base.MouseUpProcR();
					break;
				case EditActionMode.Select:
				case EditActionMode.SelectAdd:
					SelectFigure();
					break;
				case EditActionMode.Search:
					EditEnd();
					break;
				case EditActionMode.Certify:
					EditStart();
					break;
				case EditActionMode.CertifyAddLine:
					// ULayerを一旦削除して、再度登録しなおす
					// （凡例図形も編集対象だと、凡例図形も一緒に残るので）
					m_RsnCommon.MapCtrl1.DeleteEditULayer(m_EditLayer);
					EditStart();
					break;
			}

			return 0;
		}

		/// <summary>
		///  RsnView4.00追加：複数地図表示・直線追加で登録
		/// </summary>
		public override void MapCtrl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			MapCtrl lmapCtrl = m_RsnCommon.MapCtrl1;
			CSelectPoint lsPoint = null;

			switch (m_ActionMode)
			{
				case EditActionMode.SelectPoint:
					switch (e.KeyCode)
					{
						case Keys.Return:	// 編集図形で図形を選択

							lsPoint = null;

							lmapCtrl.NotInvalidate = true;
							// 編集作業選択を「線直入力」に変更する
							m_ActionMode = EditActionMode.AddLine;

							// 選択列に点が存在
							if (m_SelectTraceIndex < m_SelectTraces.Count)
							{
								lsPoint = m_SelectTraces[m_SelectTraceIndex] as CSelectPoint;
								if (lsPoint != null)
								{
									// 編集中座標を図形上の点に移動する
									lmapCtrl.SetULayerEditPoint(lsPoint.vtPoint);
								}
							}
                            lmapCtrl.UArrowTypeE = ArrowTypeEnum.ArrowNone;
							lmapCtrl.ResumeEditULayer();		// 図形の編集始点を再開
							lmapCtrl.FixUFigure();
							lmapCtrl.NotInvalidate = false;
							m_RsnCommon.SetMainText(GetMsgText());

							// Replays a left click at the current position; since the mode is now
							// AddLine, it reaches base.MouseUpProcL.
							MouseUpProcL(lmapCtrl.GetXY());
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
		///  RsnView4.00追加：複数地図表示・直線追加で登録
		/// </summary>
		public override void EditStart()
		{
			MapCtrl lmapCtrl = m_RsnCommon.MapCtrl1;

			// Search is set first so that the next left click starts a figure search.
			m_ActionMode = EditActionMode.Search;
			SetMouseRect(true);
			base.EditStart();
			SetColorLight();

			// 凡例図形をfalse
			m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, m_EditData.Type, m_EditLayer, true);
			// Tika data uses a second edit layer holding Kouji figures, so both layers are reset.
			if (m_EditData.Type == DataKind.Tika)
				m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditMapClientKey, DataKind.Kouji, m_EditLayer2, true);

			lmapCtrl.InvalidateCtrl();
		}

		/// <summary>
		///  RsnView4.00追加：複数地図表示・直線追加で登録
		/// </summary>
		private void SearchFigure()
		{
			MapCtrl lmapCtrl = m_RsnCommon.MapCtrl1;
			CAMObjects lAMObjects = null;
			CMapIntList lMapClientKeys = null;

			// 検索対象はRsnView.exeで処理しているのファイル番号
			lMapClientKeys = new CMapIntList();
			lMapClientKeys.Add(lmapCtrl.DefaultMapClientID);

			lAMObjects = SearchFigure(lMapClientKeys, false);

			// 結果ファイル作成処理
			ArrayList ldResultColl = null;
			ldResultColl = GetResultItem(lAMObjects);

			// 選択数が０なら、終了
			if (ldResultColl.Count < 1)
			{
				// MessageBox(指定された位置の図形が見つかりません。)
				MessageBox.Show("図形が見つかりません。", "路線価等情報公開システムVer4.00", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// 候補者が存在するなら、検索処理を継続
			m_SelectIndex = -1;
			m_SelectItems = ldResultColl;
			SelectFigure();
		}

		/// <summary>
		///  RsnView4.00追加：複数地図表示・直線追加で登録
		/// </summary>
		private void SelectFigure()
		{
			if (m_SelectItems == null) return;

			MapCtrl lmapCtrl = m_RsnCommon.MapCtrl1;
			string lstrText = null;
			CSelectAM lsItem = null;

			// Each call advances one candidate and clears the highlight of the previously shown
			// one.
			m_SelectIndex++;

			lmapCtrl.ClearFillItem(m_SelectItem);

			// Stepping past the last candidate restarts the search, which acts as a cancel.
			if (m_SelectIndex >= m_SelectItems.Count)
			{
				EditStart();
				return;
			}

			lsItem = m_SelectItems[m_SelectIndex] as CSelectAM;
			m_SelectItem = lsItem.Parent;

			m_EditFigure.SetFillItem(m_SelectItem, m_EditData);
			lmapCtrl.FillItem(m_SelectItem);

			// 地図をSelectに戻す
			m_EditFigure.SetULayerColorLight();

			// 図形が一つだったら当該図形の確定処理へ移行
			if (m_SelectItems.Count == 1)
			{
				CertifyFigure();
				return;
			}

			m_ActionMode = EditActionMode.Select;
			lmapCtrl.InvalidateCtrl();

			lstrText = "図形を選択してください。左ｸﾘｯｸ：決定／右ｸﾘｯｸ：";
			// With 3 candidates, indexes 0 and 1 say "次の図形" and index 2 says "ｷｬﾝｾﾙ"; one more
			// right click reaches index 3 and restarts.
			if (m_SelectIndex < (m_SelectItems.Count - 1))
			{
				lstrText = lstrText + "次の図形";
			}
			else
			{
				lstrText = lstrText + "ｷｬﾝｾﾙ";
			}

			m_RsnCommon.SetMainText(lstrText);
		}

		/// <summary>
		///  RsnView4.00追加：複数地図表示・直線追加で登録
		/// </summary>
		private void CertifyFigure()
		{
			if (m_SelectItem == null) return;

			MapCtrl lmapCtrl = m_RsnCommon.MapCtrl1;

			m_ActionMode = EditActionMode.Certify;

			// 値を修正する場合のために確保しておく
			m_EditData.LinkCode = m_SelectItem.LinkCode;
			m_EditData.CityCode = m_RsnCommon.EditCityCode;
			// 図形データ取得
			m_EditData.GetData();

			AddFigure();

			// 地図上の色を元へ戻す
			m_RsnCommon.SetMapColorOriginal();

			// 編集中の表示は、デフォルトの色にする
			m_EditFigure.SetULayerColorDefault();

			lmapCtrl.ClearFillItem(m_SelectItemSub);

			// 処理詳細を更新
			m_ActionMode = EditActionMode.AddLine;
			m_BeforeActionMode = EditActionMode.AddLine;

			// The confirmed figure is kept as m_ResultItem, and the selection fields are emptied
			// for the next search.
			m_ResultItem = m_SelectItem;
			m_SelectItem = null;
			m_SelectItemSub = null;
			m_RsnCommon.SetMainText(GetMsgText());
			m_strText = GetMsgText();

			lmapCtrl.InvalidateCtrl();
		}

		/// <summary>
		///  RsnView4.00追加：複数地図表示・直線追加で登録
		/// </summary>
		/// <remarks>
		/// 引数なしの実行時は上で確定した図形を使って実行
		/// </remarks>
		private void EditFigure()
		{
			MapCtrl lmapCtrl = m_RsnCommon.MapCtrl1;
			
			m_EditFigure.SetULayerColorDefault();

			SetMouseRect(false);

			// ＵＬａｙｅｒに変更があったかもしれないので再確認
			lmapCtrl.FrushLayer(m_EditLayer, 0);

			AddGroupEntry();
			// Group-entry items left by AddGroupEntry register their link code only when IsFlag is
			// set. The list is then cleared so the same items are not registered again at the next
			// commit.
			foreach (CAMObject lItem in m_KeepItems)
			{
				if (lItem.Type == FigureType.GrpEntry)
				{
					if (m_EditData.IsFlag)
					{
						m_RsnCommon.AddCodeList(m_RsnCommon.EditCityCode, lItem.LinkCode, m_EditData.Type);
					}
				}
			}
			m_KeepItems.Clear();

			// Returns to Search so the next figure can be picked.
			EditStart();
		}

	}
}
