using System;
using System.Data;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// スラズレ率計算クラス
	/// </summary>
	public class CHirituItem
	{
		public DataTable	m_tb;
		public DataKind		m_kind;
		public int			m_price;	// 登録値（評点数）

		public CHirituItem( DataTable tb, DataKind kind )
		{
			m_tb = tb;
			m_kind = kind;
			// An empty result still becomes an item, with price 0, so it counts as one of the
			// three picks.
			if( tb.Rows.Count < 1 )
			{
				m_price = 0;
			}
			else
			{
				string col;
				switch( m_kind )
				{
					case DataKind.Rsn:
						col = tb.Rows[0]["路線価格"].ToString();
						break;
					case DataKind.Hjn:
						col = tb.Rows[0]["価格"].ToString();
						break;
					case DataKind.Szk:
						col = tb.Rows[0]["ROSEN_K"].ToString();
						break;
					case DataKind.Tika:
						col = tb.Rows[0]["地価"].ToString();
						break;
					default:
						col = "0";
						break;

				}
				// 価格を数値（int）に変換して取得
				m_price = PriceToNum( col );
			}
		}

        /// <summary>
        /// 金額に文字が入っていた場合は、０にする
        /// </summary>
        /// <param name="str">検査する文字列</param>
        /// <returns>数値に変換した文字列</returns>
		private int PriceToNum( string str )
		{
			if( str == null )
			{
				return 0;
			}
			if( str.Length == 0 )
			{
				return 0;
			}

			int num;
			try
			{
				// Parsing goes through Decimal so that values such as "12000.0" are accepted; the
				// fraction is dropped toward zero, and out-of-range or non-numeric text falls to
				// the catch and yields 0.
				num = Decimal.ToInt32( Decimal.Parse( str ) );
			}
			catch
			{
				return 0;
			}
			return num;
		}
	}

#if !RSNVIEW
    /// <summary>
    /// バラツキ率・スラズレ率編集クラス
    /// </summary>
    public class CHirituSelect
    {
        /// <summary>
        /// 選択枚数
        /// </summary>
        public int m_SelectCnt;

        /// <summary>
        /// 照会種別
        /// </summary>
        public DataKind m_SelectKind;

        public CEditFigure m_EditFigure;
        private CRsnCommon m_RsnCommon;

        public string m_RsnTblName;	// 路線価線参照テーブル名
        public string m_HjnTblName; // 標準宅地番号参照テーブル名
        public string m_SzkTblName; // 相続税路線価線参照テーブル名
        public string m_TikTblName;	// 地価公示用
        private System.Collections.ArrayList m_DataList = new System.Collections.ArrayList();

        private DataGrid[] m_grd = new DataGrid[3];
        private TextBox[]  m_txt = new TextBox[3];
        private Label      m_cntlbe;
		private bool m_bSearch;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="EditFigure"></param>
		/// <param name="grd1"></param>
		/// <param name="grd2"></param>
		/// <param name="grd3"></param>
		/// <param name="txt1"></param>
		/// <param name="txt2"></param>
		/// <param name="txt3"></param>
		/// <param name="cntlabel"></param>
		public CHirituSelect( CEditFigure EditFigure
			, DataGrid grd1, DataGrid grd2, DataGrid grd3
			, TextBox txt1, TextBox txt2, TextBox txt3
			, Label cntlabel
		  )
		{
			m_RsnTblName = "M_ROSEN";
			m_HjnTblName = "M_HYOJN";
			m_SzkTblName = "M_SOUZOKU";
			m_TikTblName = "M_CHOSA";

			m_grd[0] = grd1;
			m_grd[1] = grd2;
			m_grd[2] = grd3;
			m_txt[0] = txt1;
			m_txt[1] = txt2;
			m_txt[2] = txt3;
			m_cntlbe = cntlabel;

			m_SelectKind = DataKind.Rsn;	// 路線価線

			m_DataList.Clear();
			m_bSearch = false;
			m_EditFigure = EditFigure;
			m_RsnCommon = EditFigure.RsnCommon;
			// These handlers stay attached until Dispose runs; Dispose removes them using fresh
			// delegates that compare equal to the ones added here.
			m_EditFigure.EditResult += new EventHandler( this.m_EditFigure_EditResult );
			m_EditFigure.EditEnd += new EventHandler( this.m_EditFigure_EditEnd );
		}
        /// <summary>
        ///  終了処理
        /// </summary>
		public void Dispose()
		{
			m_EditFigure.EditResult -= new EventHandler( this.m_EditFigure_EditResult );
			m_EditFigure.EditEnd -= new EventHandler( this.m_EditFigure_EditEnd );
		}

        /// <summary>
		/// 照会種別切替
        /// </summary>
        /// <param name="kind"></param>
		public void SetModeType( DataKind kind )
		{
			// After all three picks, choosing a kind starts a new set; with fewer picks the
			// earlier ones are kept, so one set can mix kinds.
			if( m_DataList.Count == 3 )
			{
				Clear();
			}
			else
			{
				m_EditFigure.EditFigureEnd();
			}
			m_SelectKind = kind;
   			switch( kind )
			{
				case DataKind.Rsn:
					// The flag lets only the next EditResult be taken as a pick; it is set again
					// for each kind so that exactly one search result is consumed per request.
					m_bSearch = true;
					m_EditFigure.RsnProc( EditOpMode.SearchData );
					break;
				case DataKind.Hjn:
					m_bSearch = true;
					m_EditFigure.HjnProc( EditOpMode.SearchData );
					break;
				case DataKind.Tika:
					m_bSearch = true;
					m_EditFigure.TikaProc( EditOpMode.SearchData );
					break;
				case DataKind.Szk:
					m_bSearch = true;
					m_EditFigure.SzkProc( EditOpMode.SearchData );
					break;
                case DataKind.Rij:
                default:
                    //なし
                    break;
			}
		}

		/// <summary>
		/// バラツキ･スラズレ率リセット
		/// </summary>
		public void Clear()
		{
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
        /// 選択した図形ごとにバラツキ･スラズレ率を算出する
        /// </summary>
		public void HirituCale()
		{
			switch( m_DataList.Count )
			{
				case 1:
					m_cntlbe.Text = "図形選択 2/3回目";
					return;
				case 2:
					m_cntlbe.Text = "図形選択 3/3回目";
					return;
				case 3:
					m_cntlbe.Text = "図形選択 3/3回目";
					break;
				default:
					m_cntlbe.Text = "図形選択 1/3回目";
					return;
			}
			// Only reached with exactly three picks; the first pick is the base. Example:
			// p1=20000, p2=25000, p3=15000 gives 10, 12.5 and 7.5.
			int p1 = ((CHirituItem)m_DataList[0]).m_price;
			int p2 = ((CHirituItem)m_DataList[1]).m_price;
			int p3 = ((CHirituItem)m_DataList[2]).m_price;
			// A zero base price, including one from an empty result or an unparsable value, shows
			// all three as 0 instead of dividing by zero.
			if( p1 == 0 )
			{
				m_txt[0].Text = "0";
				m_txt[1].Text = "0";
				m_txt[2].Text = "0";
				return;
			}
			m_txt[0].Text = "10";
			// The text is not rounded, so a ratio such as 10/3 of the base shows every digit
			// Convert.ToString produces.
			m_txt[1].Text = Convert.ToString( (double)p2 / (double)p1 * 10.0 );
			m_txt[2].Text = Convert.ToString( (double)p3 / (double)p1 * 10.0 );
		}

		private void DataTblUpdate()
		{
			string[] ID = new string[]{ "①",  "②",  "③" };
			DataGridTableStyle ts = new DataGridTableStyle();
			DataGridColumnStyle cs;
			DataGridColumnStyle cs2;

			// A fourth item only arrives if a pick comes after the third without a reset; it
			// clears everything, including that item, so nothing is shown for it.
			if( m_DataList.Count > 3 )
			{
				Clear();
				return;
			}
			else if( m_DataList.Count == 0 )
			{
				return;
			}
			// The newest item always goes to the grid matching its position: the first pick fills
			// grid ①, the second ②, the third ③.
			int i = m_DataList.Count - 1;
			CHirituItem item = (CHirituItem)m_DataList[i];

			DataGrid grd = m_grd[i];
			cs = new DataGridTextBoxColumn();
			cs2 = new DataGridTextBoxColumn();
			switch( item.m_kind )
			{
				case DataKind.Rsn:
					grd.CaptionText = ID[i] + " 固定資産税路線価線";
					cs.MappingName = "路線番号";
					cs.HeaderText = "路線価番号";
					cs2.MappingName = "路線価格";
					cs2.HeaderText = "路線価格";
                    cs2.NullText = "なし";
					((DataGridTextBoxColumn)cs2).Format = "#,#";
					break;
				case DataKind.Hjn:
					grd.CaptionText = ID[i] + " 標準宅地";
					cs.MappingName = "標準宅地番号";
					cs.HeaderText = "標準宅地番号";
					cs2.MappingName = "価格";
					cs2.HeaderText = "価格";
                    cs2.NullText = "なし";
					((DataGridTextBoxColumn)cs2).Format = "#,#";
					break;
				case DataKind.Szk:
					grd.CaptionText = ID[i] + " 相続税路線価線";
					cs.MappingName = "LINKNO";
					cs.HeaderText = "管理番号";
					cs2.MappingName = "ROSEN_K";
					cs2.HeaderText = "路線価格";
                    cs2.NullText = "なし";
					((DataGridTextBoxColumn)cs2).Format = "#,#";
					break;
				case DataKind.Tika:
					grd.CaptionText = ID[i] + " 地価公示・調査";
					cs.MappingName = "標準地番号";
					cs.HeaderText = "標準地番号";
					cs2.MappingName = "地価";
					cs2.HeaderText = "地価";
                    cs2.NullText = "なし";
					// The stored land price in the first row is replaced by the text from
					// KakakuSenTaniEx before binding, so this grid shows that converted value
					// rather than the raw one. The price used for the ratio was already read in
					// the CHirituItem constructor.
					if( item.m_tb.Rows.Count > 0 )
					{
						String s1 = ((DataRow)item.m_tb.Rows[0])["地価"].ToString();
						((DataRow)item.m_tb.Rows[0])["地価"] = CRsnCommon.KakakuSenTaniEx( s1 );
					}
					break;

				default:
					return;
			}
	
			cs.Width = 100;
			ts.GridColumnStyles.Add( cs );
			cs2.Width = 100;
			ts.GridColumnStyles.Add( cs2 );
			grd.TableStyles.Add( ts );
			grd.DataSource = item.m_tb;
			grd.ReadOnly = true;
		}

		/// <summary>
		/// バラツキ・スラズレ率用値を取得
		/// </summary>
		/// <param name="linkCode"></param>
		/// <param name="CityCode"></param>
		/// <returns></returns>
		public bool GetDataTbl( string linkCode, int CityCode )
		{
			if( linkCode.Length == 0 )
			{
				return false;
			}
			DataTable tb;

			String sqlStr = "";
			// Single quotes are doubled because the code is placed inside a quoted SQL literal.
			string safeCode = linkCode.Replace( "'", "''" );
			switch( m_SelectKind )
			{
				case DataKind.Rsn:
					sqlStr = string.Format( "SELECT 路線番号,路線価格 FROM {0} WHERE EL = '{1}'", m_RsnTblName, safeCode ) ;
					break;
				case DataKind.Hjn:
					sqlStr = string.Format( "SELECT 標準宅地番号,価格 FROM {0} WHERE EL = '{1}'", m_HjnTblName, safeCode );
					break;
				case DataKind.Szk:
					sqlStr = string.Format( "SELECT LINKNO,ROSEN_K FROM {0} WHERE EL = '{1}'", m_SzkTblName, safeCode );
					break;
				case DataKind.Tika:
					// The first two characters of the code must be a number; otherwise int.Parse
					// throws here, outside the try, and the caller sees the exception instead of
					// false.
					int iYear = int.Parse( linkCode.Substring(0, 2) );
					m_TikTblName = m_EditFigure.RsnCommon.GetTikaTableName( iYear );	// 該当年の地価公示データテーブル名取得
					sqlStr = string.Format( "SELECT 標準地番号,地価 FROM {0} WHERE EL = '{1}'", m_TikTblName, safeCode ) ;
					break;
			}
			// A failing query or display update shows the error and returns false, and no item is
			// added for that pick.
			try
			{
				tb = CRsnCommon.GetDataTable( sqlStr, CityCode );
				m_DataList.Add( new CHirituItem( tb, m_SelectKind ) );
				DataTblUpdate();
				HirituCale();
			}
			catch ( Exception ex )
			{
				CRsnCommon.ShowErrMessage( ex );
				return false;
			}
			return true;
		}

		//*** CEditFigureから呼ばれるイベント関数 *******************************
		private void m_EditFigure_EditResult(object sender, EventArgs e)
		{
			if( !m_bSearch )
			{
				return;
			}
			// Cleared before the lookup so that further EditResult events are ignored until
			// SetModeType runs again.
			m_bSearch = false;

            int nCityCode = m_RsnCommon.GetAmObjectToCityCode(m_EditFigure.ResultItem);
            GetDataTbl( m_EditFigure.ResultItem.LinkCode, nCityCode);
		}

		private void m_EditFigure_EditEnd(object sender, EventArgs e)
		{
			if( m_RsnCommon.MainForm != null )
			{
				m_RsnCommon.MainForm.SetMenuEnabled(false);
			}
		}
	}
#endif
}
