/*
 * Collects up to three map figures picked one after another, looks up each figure's price, shows
 * it in one of three grids and fills three text boxes with price ratios. SetModeType picks the
 * figure kind and starts a search on the shared CEditFigure. When that object raises EditResult,
 * the handler runs GetDataTbl once: it queries a table chosen by the kind, appends a CHirituItem
 * to the selection list, then calls DataTblUpdate and HirituCale. The list count drives the grid
 * to fill, the progress label and when ratios are computed. Clear resets the list and all
 * controls, and Dispose detaches the handlers added in the constructor.
 */
using System;
using System.Collections;			// ArrayList
using System.Windows.Forms;
using System.Data;

namespace Rsn.UIForm
{
	/// <summary>
	/// 比準表図形選択処理クラス
	/// </summary>
	public class CHirituSelect
	{
		public   int				m_SelectCnt				= 0;		// 比準表図形選択完了チェック用
		public	 DataKind			m_SelectKind			= DataKind.Rsn;
		public   CEditFigure		m_EditFigure			= null;		// 図形検索オブジェクト

		private  CRsnCommon			m_RsnCommon				= null;

		/// <summary>
		/// Holds CHirituItem entries in selection order. Index 0 to 2 matches m_grd and m_txt, and
		/// the first entry is the base of the ratios.
		/// </summary>
		private	 ArrayList			m_DataList				= new ArrayList();	// 選択図形管理リスト
		private  DataGrid[]			m_grd					= new DataGrid[3];
		private  TextBox[]			m_txt					= new TextBox[3];
		private  Label				m_cntlbe				= null;		// 比準表表示用

		public	 string				m_RsnTblName			= "M_ROSEN";
		public	 string				m_HjnTblName			= "M_HYOJN";
		public	 string				m_SzkTblName			= "M_SOUZOKU";
		public	 string				m_TikTblName			= "M_CHOSA";
		/// <summary>
		/// Set when a search starts and cleared by the first EditResult after it, so each
		/// SetModeType call accepts a single figure result.
		/// </summary>
		private	 bool				m_bSearch				= false;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CHirituSelect( CEditFigure EditFigure, DataGrid grd1, DataGrid grd2, DataGrid grd3,
							  TextBox txt1, TextBox txt2, TextBox txt3, Label cntlabel )
		{
			m_grd[0]   = grd1;
			m_grd[1]   = grd2;
			m_grd[2]   = grd3;
			m_txt[0]   = txt1;
			m_txt[1]   = txt2;
			m_txt[2]   = txt3;
			m_cntlbe   = cntlabel;

			m_SelectKind  = DataKind.Rsn;

			m_DataList.Clear();
			m_bSearch = false;

			m_EditFigure  = EditFigure;
			m_RsnCommon   = EditFigure.RsnCommon;

			// 図形修正終了通知を受け取る
			m_EditFigure.EditResult += new EventHandler(m_EditFigure_EditResult);
			m_EditFigure.EditEnd += new EventHandler(m_EditFigure_EditEnd);
		}
		/// <summary>
		/// イベントハンドラの削除
		/// </summary>
		public void Dispose()
		{
			m_EditFigure.EditResult -= m_EditFigure_EditResult;
			m_EditFigure.EditEnd -= new EventHandler(m_EditFigure_EditEnd);

		}
		/// <summary>
		/// 検索する図形の種類を設定
		/// </summary>
		public void SetModeType( DataKind kind )
		{
			// After a full set of three, choosing a kind starts a fresh set. Otherwise only the
			// running edit is ended and earlier selections are kept.
			if( m_DataList.Count == 3 ){
				this.Clear();
			}
			else	m_EditFigure.EditFigureEnd();

			m_SelectKind = kind;

			// Kinds other than these four, such as Rij, start no search and leave m_bSearch as it
			// was.
			switch ( kind )
			{
				case DataKind.Rsn:
					m_bSearch   = true;
					m_EditFigure.RsnProc( EditOpMode.SearchData );
					break;
				case DataKind.Hjn:
					m_bSearch   = true;
					m_EditFigure.HjnProc( EditOpMode.SearchData );
					break;
				case DataKind.Tika:
					m_bSearch   = true;
					m_EditFigure.TikaProc( EditOpMode.SearchData );
					break;
                case DataKind.Szk:
					m_bSearch   = true;
					m_EditFigure.SzkProc( EditOpMode.SearchData );
					break;
			}
		}
		/// <summary>
		/// 比準表設定クリア
		/// </summary>
		public void Clear()
		{
			// The figure edit is ended first. Each grid then loses its data source and its styles,
			// so DataTblUpdate can add a fresh style later.
			m_EditFigure.EditFigureEnd();

			m_DataList.Clear();

            m_grd[0].CaptionText = "①価格";
			m_grd[0].DataSource = null;
			m_grd[0].TableStyles.Clear();
            m_grd[1].CaptionText = "②価格";
			m_grd[1].DataSource = null;
			m_grd[1].TableStyles.Clear();
            m_grd[2].CaptionText = "③価格";
			m_grd[2].DataSource = null;
			m_grd[2].TableStyles.Clear();

            m_cntlbe.Text = "図形選択 1/3回目";

			m_txt[0].Text = "";
			m_txt[1].Text = "";
			m_txt[2].Text = "";
		}
		/// <summary>
		/// 比率計算
		/// </summary>
		public void HirituCale()
		{
			// A count of 0, or more than 3, falls to the default label. Ratios are written only
			// when exactly three prices are held.
			switch ( m_DataList.Count )
			{
				case 1:
                    m_cntlbe.Text = "図形選択 2/3回目";
					break;
				case 2:
                    m_cntlbe.Text = "図形選択 3/3回目";
					break;
				case 3:
                    m_cntlbe.Text = "図形選択 3/3回目";

					int kakaku1 = ((CHirituItem)m_DataList[0]).m_price;
					int kakaku2 = ((CHirituItem)m_DataList[1]).m_price;
					int kakaku3 = ((CHirituItem)m_DataList[2]).m_price;

					// The first price is the divisor, so a zero there makes all three boxes show
					// 0.
					if ( kakaku1 == 0 ) {
						m_txt[0].Text = "0";
						m_txt[1].Text = "0";
						m_txt[2].Text = "0";
					}
					else {
						// The first price is scaled to 10 and the others are measured against it.
						// For prices 1000, 1500 and 500 the boxes show 10, 15 and 5.
						m_txt[0].Text = "10";
						m_txt[1].Text = Convert.ToString( (double)kakaku2 / (double)kakaku1 * 10 );
						m_txt[2].Text = Convert.ToString( (double)kakaku3 / (double)kakaku1 * 10 );
					}
					break;
				default:
                    m_cntlbe.Text = "図形選択 1/3回目";
					break;
			}
		}
		/// <summary>
		/// データセット 更新
		/// </summary>
		private void DataTblUpdate()
		{
            string[] szk = new string[3] { "①", "②", "③" };
			// A fourth entry resets the whole selection instead of being shown.
			if ( 3 < m_DataList.Count ) {
				Clear();
				return;
			}

			if ( m_DataList.Count == 0 ) {
				return;
			}

			// Only the newest entry is displayed, in the grid with the same index, so grids fill
			// in selection order.
			int idx = m_DataList.Count-1;
			CHirituItem		tbl = (CHirituItem)m_DataList[idx];
			DataGrid		grd = m_grd[idx];
			
			DataGridTableStyle			ts1 = new DataGridTableStyle();
			DataGridColumnStyle			cs1 = new DataGridTextBoxColumn();
			DataGridColumnStyle			cs2 = new DataGridTextBoxColumn();

			// Each kind's mapping names must match the two column names selected for that kind in
			// GetDataTbl.
			switch ( tbl.m_kind )
			{
				case DataKind.Rsn:

                    grd.CaptionText = szk[idx] + " 固定資産税路線価線";
                    cs1.MappingName = "路線番号";
                    cs1.HeaderText = "路線価番号";
                    cs2.MappingName = "路線価格";
                    cs2.HeaderText = "路線価格";
					cs2.NullText = "なし";
					( (DataGridTextBoxColumn) cs2 ).Format = "#,#";

					break;
				case DataKind.Hjn:

                    grd.CaptionText = szk[idx] + " 標準宅地";
                    cs1.MappingName = "標準宅地番号";
                    cs1.HeaderText = "標準宅地番号";
                    cs2.MappingName = "価格";
					cs2.HeaderText = "価格";
					cs2.NullText = "なし";
					( (DataGridTextBoxColumn) cs2 ).Format = "#,#";

					break;
				case DataKind.Szk:

                    grd.CaptionText = szk[idx] + " 相続税路線価線";
                    cs1.MappingName = "LINKNO";
                    cs1.HeaderText = "管理番号";
                    cs2.MappingName = "ROSEN_K";
                    cs2.HeaderText = "路線価格";
					cs2.NullText = "なし";
					( (DataGridTextBoxColumn) cs2 ).Format = "#,#";

					break;
				case DataKind.Tika:

                    grd.CaptionText = szk[idx] + " 地価公示・調査";
                    cs1.MappingName = "標準地番号";
                    cs1.HeaderText = "標準地番号";
                    cs2.MappingName = "地価";
                    cs2.HeaderText = "地価";
					cs2.NullText = "なし";

					// The land price in the first row is rewritten in the table itself through
					// CRsnCommon.KakakuSenTaniEx before binding. An empty result makes Rows[0]
					// throw, and the catch in GetDataTbl then removes the entry.
					string data1 = tbl.m_tb.Rows[0]["地価"].ToString();
					tbl.m_tb.Rows[0]["地価"] = CRsnCommon.KakakuSenTaniEx( data1 );

					break;
                // Kinds without a column layout return before the caption, style or data source is
                // set, so the grid stays unchanged.
                case DataKind.Rij:
					return;
				default:
					return;
			}
			

			cs1.Width = 100;
			ts1.GridColumnStyles.Add(cs1);
			cs2.Width = 100;
			ts1.GridColumnStyles.Add(cs2);

			grd.TableStyles.Add(ts1);
			grd.DataSource = tbl.m_tb;
			grd.ReadOnly=true;

		}
		/// <summary>
		/// 検索結果で路線判定を行い、DataSet検索
		/// </summary>
		public	bool GetDataTbl( string linkCode, int CityCode )
		{
			// An empty link code adds nothing and reports failure.
			if ( linkCode.Length == 0 ) {
				return false;
			}

			DataTable tbl;

			string sq = "";
			// Single quotes in the link code are doubled so the value stays inside the quoted SQL
			// literal.
			string safeCode = linkCode.Replace( "'", "''" );

			switch ( m_SelectKind )
			{
				case DataKind.Rsn:
					sq = @"SELECT 路線番号,路線価格 FROM " + m_RsnTblName +
						@" WHERE EL = '" + safeCode + "'";

					break;
				case DataKind.Hjn:
					sq = @"SELECT 標準宅地番号,価格 FROM " + m_HjnTblName +
						@" WHERE EL = '" + safeCode + "'";

					break;
				case DataKind.Szk:
					sq = @"SELECT LINKNO,ROSEN_K FROM " + m_SzkTblName +
						@" WHERE EL = '" + safeCode + "'";

					break;
				case DataKind.Tika:
					// Land price tables are chosen per code: the first two characters of the link
					// code are read as a number and passed to GetTikaTableName, e.g. a code
					// starting "13" gives 13.
					int CityCode2 = int.Parse( linkCode.Substring(0,2) );
					m_TikTblName = m_EditFigure.RsnCommon.GetTikaTableName( CityCode2 );
					sq = @"SELECT 標準地番号,地価 FROM " + m_TikTblName +
						@" WHERE EL = '" + safeCode + "'";

					break;
			}

			// Remembers where the new entry goes, so a failure after Add removes just that entry
			// and keeps the list count in step with the grids.
			int addIdx = m_DataList.Count;
			try {
				tbl = CRsnCommon.GetDataTable( sq, CityCode );
				m_DataList.Add( new CHirituItem( tbl, m_SelectKind ) );

				// データテーブルのGrid表示
				DataTblUpdate();

				// 比、比率計算
				HirituCale();
			}
			catch( Exception Exp ) {
				if ( m_DataList.Count > addIdx ) {
					m_DataList.RemoveAt( addIdx );
				}
				// Errors are shown to the user and reported as false rather than rethrown.
				CRsnCommon.ShowErrMessage( Exp );
				return false;
			}
			return true;
		}
		/// <summary>
		/// 図形選択終了通知
		/// </summary>
		private void m_EditFigure_EditResult(object sender, EventArgs e)
		{
			if ( !m_bSearch ) {
				return;
			}

			// Cleared before the lookup so a failed search still ends the wait. Another figure
			// needs a new SetModeType call.
			m_bSearch = false;

			// The city code is taken from the selected figure itself through the shared
			// CRsnCommon.
			int cityCode = m_RsnCommon.GetAmObjectToCityCode( m_EditFigure.ResultItem );

			// 検索
			if ( GetDataTbl( m_EditFigure.ResultItem.LinkCode, cityCode ) == false ) {
				return;
			}
		}

		/// <summary>
		/// マップへの図形描画終了通知
		/// </summary>
		private void m_EditFigure_EditEnd(object sender, EventArgs e)
		{
			// メニューを無効化
			if (m_RsnCommon.MainForm != null)
			{
				// Menus are disabled whenever drawing on the map ends; this class never enables
				// them again.
				m_RsnCommon.MainForm.SetMenuEnabled(false);
			}
		}
	}
}
