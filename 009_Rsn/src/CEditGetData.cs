/*
 * Lets the user pick one data figure on the map by clicking, then hands it over according to
 * m_EditOpMode. It follows the same flow as the attribute check: EditStart resets and recolors,
 * SearchFigure collects candidates, SelectFigure highlights them in turn, and CertifyFigure
 * confirms one. Unlike that flow, it applies no city-code filtering and no ViewOnly dialog.
 * Searches are ignored while coloring is in progress.
 */
using System;
using System.Collections;
using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// 路線データ取得の機能を提供します。
	/// </summary>
	public class CEditGetData : CEditCommon
	{
		/// <summary>
		/// Filled by EditStart and then moved to m_ResultItemOld, so the last result stays
		/// highlighted until the next selection.
		/// </summary>
		CAMObject m_ResultItem = null;	
		CAMObject m_ResultItemOld = null;
		public CEditGetData(EditOpMode mode,CEditFigure EditFigure,CCommonData EditData):base(mode,EditFigure,EditData)
		{
		}

		public override int MouseUpProcL( IVertex vtMap )
		{
			switch(m_ActionMode)
			{
			case EditActionMode.Search: 
				SearchFigure();
				break;

			case EditActionMode.Select: 
				CertifyFigure();
				break;
			}
			return 0;
		}

		/// <summary>
		/// The second switch runs after SelectFigure. When stepping past the last candidate,
		/// SelectFigure calls EditStart, which sets Search, so that right click also ends the
		/// operation.
		/// </summary>
		public override int MouseUpProcR()
		{
			switch(m_ActionMode)
			{
			case EditActionMode.Select: 
			case EditActionMode.SelectAdd: 
				SelectFigure();
				break;
			}

			switch(m_ActionMode)
			{
			case EditActionMode.Search: 
				EditEnd();
				break;
			}
			return 0;
		}

		/// <summary>
		/// The mode and mouse rectangle are set before base.EditStart. The previous result is
		/// filled after base.EditStart and then cleared.
		/// </summary>
		public override void EditStart()
		{
			MapCtrl			mapCtrl = m_RsnCommon.MapCtrl1;

			m_ActionMode = EditActionMode.Search;
			SetMouseRect(true);

			base.EditStart();
			//鉄軌道始点変更+アニメーションラベルのため
			mapCtrl.FillItem(m_ResultItem);
			m_ResultItemOld = m_ResultItem;	
			m_ResultItem = null;
			SetColorLight();
			m_EditFigure.SetMemoULayerLight();
			m_EditFigure.bColorLight = false;
			// In Rij AddFactor mode the layer is reset by city code and stays color-lit. Otherwise
			// the layer is reset to default, plus the Kouji layer for Tika.
			if(m_EditData.Type==DataKind.Rij
				&& ((CJkoData)m_EditData).Mode==FormMode.AddFactor)
			{
				m_EditFigure.SetULayerColorDefault(m_RsnCommon.EditCityCode,m_EditData.Type,m_EditLayer,false);
				m_EditFigure.bColorLight = true;
			}
			else
			{
				m_EditFigure.SetULayerColorDefault(m_EditData.Type,m_EditLayer,false);
				if(m_EditData.Type==DataKind.Tika)
					m_EditFigure.SetULayerColorDefault(DataKind.Kouji,m_EditLayer2,false);
			}

			mapCtrl.InvalidateCtrl();
		}

		/// <summary>
		/// For GetData, m_EditData is notified before the base teardown.
		/// </summary>
		public override void EditEnd()
		{
			switch(m_EditOpMode)
			{
			case EditOpMode.GetData:
				m_EditData.GetDataEnd();
				break;
			}
			base.EditEnd();
		}


		/// <summary>
		/// ﾏｳｽｸﾘｯｸによる図形探索
		/// </summary>
		private void SearchFigure()
		{
			if(m_EditFigure.RsnCommon.Mode==OpMode.DoColoring)
				return;

			MapCtrl				mapCtrl = m_RsnCommon.MapCtrl1;
			CAMObjects			amObjects = null;
			ArrayList			arlResult = null;
			CMapIntList			mapIds = null;
			mapIds = m_RsnCommon.GetMapClientIDs(false);
			amObjects = SearchFigure(mapIds,true);


			// The true argument is passed to both collectors. In Rij AddFactor mode the candidates
			// are narrowed by GetEditItem using SimMode before grouping.
			if(m_EditData.Type==DataKind.Bairitu)
				arlResult = GetSingleItem(amObjects,true);
			else
			{
				if(m_EditData.Type==DataKind.Rij
					&& ((CJkoData)m_EditData).Mode==FormMode.AddFactor)
					amObjects = GetEditItem(amObjects,m_RsnCommon.SimMode);
				arlResult = GetResultItemGroup(amObjects,true);
			}

			// An empty result always shows a message box and leaves the selection state untouched.
			if(arlResult.Count<1)
			{
				System.Windows.Forms.MessageBox.Show("図形が見つかりません。","シミュレーションプログラム",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
				return;
			}
			m_SelectItems = arlResult;
			SelectFigure();
		}

		/// <summary>
		/// Steps to the next candidate; past the end it restarts through EditStart. A single
		/// candidate is confirmed at once; otherwise it waits in Select mode with a next/cancel
		/// prompt.
		/// </summary>
		private void SelectFigure()
		{
			if(m_SelectItems==null)
				return;

			MapCtrl			mapCtrl = m_RsnCommon.MapCtrl1;
			string			strMsg = null;
			CSelectAM		csam = null;

			m_SelectIndex ++;
			mapCtrl.ClearFillItem(m_ResultItemOld);
			m_ResultItemOld = null;
			mapCtrl.ClearFillItem(m_SelectItem);
			if(m_SelectIndex >= m_SelectItems.Count)
			{
				EditStart();
				return;
			}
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
			if(m_SelectIndex<m_SelectItems.Count-1)
				strMsg +="次の図形";
			else
				strMsg +="ｷｬﾝｾﾙ";
			m_RsnCommon.SetMainText(strMsg);
		}

		/// <summary>
		/// Every mode except CheckAttr passes the result on. GetData marks the figures and
		/// restarts. SearchDataSuccession publishes the result and restarts with the Help cursor,
		/// so the next click searches again.
		/// </summary>
		private void CertifyFigure()
		{
			if(m_SelectItem==null)
				return;

			MapCtrl			m_MapCtrl = m_RsnCommon.MapCtrl1;

			m_ActionMode = EditActionMode.Certify;
			m_ResultItem = m_SelectItem;
			m_SelectItem = null;

			switch(m_EditOpMode)
			{
			case EditOpMode.GetData:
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

							m_MapCtrl.FillItem(am);
							if(am.ULayerObject != null)
								m_EditData.CityCode = am.ULayerObject.Flag;
						}									 
					}
				}
				m_EditData.ResultData(m_ResultItem);
				EditStart();
				break;

			case EditOpMode.SearchData:
				m_EditFigure.ResultItem = m_ResultItem;
				m_EditFigure.OnEditResult(new System.EventArgs());
				EditEnd();
				break;

			case EditOpMode.SearchDataSuccession:
				m_EditFigure.ResultItem = m_ResultItem;
				m_EditFigure.OnEditResult(new System.EventArgs());
				EditStart();
				m_MapCtrl.MousePointer = System.Windows.Forms.Cursors.Help;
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
	}
}
