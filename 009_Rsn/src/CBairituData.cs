/*
 * Shows the attributes of a magnification region figure picked on the map. ResultData takes the
 * figure's layer flag as a code, checks it against the city being edited, and asks the
 * CBairitsuFileList built in the constructor for that region's data. The returned value picks the
 * window: 0 opens a modal detail dialog, 1 opens or refreshes a modeless list window, and anything
 * else reports an error. The list window is kept in a field until its Disposed event or GetDataEnd
 * clears it, so later queries reuse one open window.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using ActiveMap.Map.MapObject;
using System.Windows.Forms;


namespace Rsn
{
	public class CBairituData:CCommonData
	{

		private CEditFigure					m_EditFigure;
		private Rsn.UIForm.frmBairitsu	m_frm = null;
		private Rsn.UIForm.frmListZeimu2 m_frmListZeimu = null;

		private ActiveMap.Map.MapObject.MapCtrl     m_MapCtrl1;
		private FormMode					m_Mode = FormMode.View;
		private Rsn.UIForm.CBairitsuFileList m_BFileList=null;

		/// <summary>
		/// 倍率データの情報を表示するクラスコンストラクタです。
		/// </summary>
		/// <param name="EditFigure">CEditFigureクラス </param>
		public CBairituData (CEditFigure EditFigure)
		{
			m_EditFigure = EditFigure;
			m_Mode = FormMode.View;
			m_BFileList = new Rsn.UIForm.CBairitsuFileList(
				m_EditFigure.RsnCommon
				);
		}
		/// <summary>
		/// Windowsフォームの動作モードを指定します。
		/// </summary>
		/// <param name="mode">FormMode列挙体を指定します。</param>
		public override void SetMode(FormMode mode)
		{
			m_Mode = mode;
		}
		/// <summary>
		/// データ種別 取得
		/// </summary> 
		/// <returns> データ種別</returns>
		public override DataKind Type
		{
			get
			{
				return DataKind.Bairitu;
			}
		}
		/// <summary>地域データの問い合わせ結果表示処理</summary>
		/// <param name="am">地域要素図形オブジェクト</param>
		/// <remarks>
		/// 倍率データの情報を表示するメソッドです。
		/// </remarks> 
		public override void ResultData(ActiveMap.Map.MapObject.CAMObject am)
		{
			if (am == null) return;

			// The layer object's flag serves as the code for both the city check and the file list
			// lookup.
			int iCode = am.ULayerObject.Flag;

			try
			{
				if (!m_EditFigure.RsnCommon.Check_AttributeCityCode(iCode, DataKind.Bairitu))
				{
					CRsnCommon.ShowErrMessage (new Exception("図形が見つかりません。"));
					return;
				}
				int iRval = m_BFileList.GetBairitsuData(iCode);

				switch (iRval)
				{
					case 0:		// 1対1の倍率地域を選択
					{
						// ShowDialog blocks until the dialog closes, and the form is then disposed
						// and the field nulled, so this is normally true on each call.
						if (m_frm == null)
						{
							m_frm = new Rsn.UIForm.frmBairitsu(m_BFileList);
							m_frm.Owner = m_EditFigure.RsnCommon.MainForm as Form;
							m_frm.ShowDialog();
							m_frm.Dispose();
							m_frm = null;
						}
					}
						break;
				
					case 1:		// 1対Nの倍率地域を選択
					{
						// An open list window is refreshed with the new code and brought forward
						// instead of opening a second one.
						if (m_frmListZeimu != null)
						{
							m_frmListZeimu.SetZemuList(iCode);
							m_frmListZeimu.Select();
						}
						else
						{
							m_frmListZeimu = new Rsn.UIForm.frmListZeimu2(m_EditFigure.RsnCommon, iCode, m_BFileList);
							// Clearing the field on dispose keeps a closed window from being
							// reused on the next query.
							m_frmListZeimu.Disposed += new EventHandler(m_frmListZeimu_Disposed);

							m_frmListZeimu.Owner = m_EditFigure.RsnCommon.MainForm as Form;
							m_frmListZeimu.Show();
						}
					}
						break;

					default:
					{
						CRsnCommon.ShowErrMessage(new Exception("倍率地域属性が取得できません。都市コード:" + m_EditFigure.RsnCommon.EditCityCode.ToString() ));
					}
						break;
				
				}
			}
			catch
			{
				CRsnCommon.ShowErrMessage (new Exception("倍率地域属性の取得に失敗しました。"));
			}

	
		}
		private void m_frmListZeimu_Disposed(object sender, EventArgs e)
		{
			m_frmListZeimu.Disposed -= new EventHandler(m_frmListZeimu_Disposed);
			m_frmListZeimu = null;
		}
		/// <summary>
		/// 倍率情報取得終了処理
		/// </summary> 
		public override void GetDataEnd()
		{
			// Closing a modeless form disposes it, so the Disposed handler also runs and clears
			// the field.
			if (m_frmListZeimu != null)
				m_frmListZeimu.Close();
			m_frmListZeimu = null;
		}
		/// <summary>
		/// 図形種別取得関数
		/// </summary>
		/// <returns>
		///  ActiveMap図形種別
		/// </returns>
		public override ActiveMap.Map.MapObject.FigureType GetFigureType()
		{
			// 倍率地域を返す
			return (ActiveMap.Map.MapObject.FigureType)108;
		}

	}

}
