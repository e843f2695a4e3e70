/*
 * Exports comparison lists as tab- or comma-separated text, where each line pairs a current
 * M_ROSEN, M_HYOJN or M_RUIJI row with the M_*_OLD row that has the same EL. ExportDialog stores
 * the city code and kind, asks for a file name, picks the separator from the chosen filter, and
 * then calls OutText. OutText opens a Shift-JIS writer in the shared m_fs field and hands it to
 * one of the per-kind writers. Each writer loads its joined rows through GetDataTable, writes a
 * header and one line per row, and turns code columns into labels with the RetRelTab_ helpers.
 * m_CityCode, m_Kind and m_SepaStr must be set before OutText runs, because the writers read these
 * fields rather than parameters.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace AppCity
{
	/// <summary>
	/// 路線価データのcsv出力を行います。
	/// </summary>
	public class CRsnCsv
	{
		#region データ種類を定義
 
		/// <summary>
		/// Kinds of data the export can be asked for; ExportDialog opens a dialog only for Rsn,
		/// Hjn, Rij, Szk and Tika, and OutText writes only Rsn, Hjn and Rij.
		/// </summary>
		public enum DataKind
		{
			None	= 0,
			Rsn		= 1,
			Hjn		= 2,
			Tika	= 3,
			Rij		= 4,
			Szk		= 5,
			Map		= 6,
			Kouji	= 7,
			UserFigure	= 8,
			Bairitu	= 9
		}
                        	
		#endregion
 
		#region メンバ変数
		/// <summary>
		/// Writer shared by OutText and the per-kind writers; OutText creates and closes it for
		/// each export.
		/// </summary>
		private System.IO.StreamWriter m_fs;
		private DBCommon m_DBCommon;
		private DataKind m_Kind;
		private string m_CityCode;
		/// <summary>
		/// Column separator read by every writer; ExportDialog sets it to a tab or a comma before
		/// each export.
		/// </summary>
		private string m_SepaStr = ",";
		private string m_SyuseiKikan1 = "";
		private string m_SyuseiKikan2 = "";
		private string m_SyuseiKikan3 = "";
		#endregion

		#region コンストラクタ
		public CRsnCsv()
		{
			m_DBCommon = new DBCommon();
		}
		#endregion

		#region 外部インターフェイス
		
		/// <summary>
		/// ダイアログ呼出し
		/// </summary>
		/// <param name="CityCode"></param>
		/// <param name="kind"></param>
		/// <param name="owner"></param>
		/// <returns></returns>
		public bool ExportDialog( string CityCode,DataKind kind, Form owner )
		{
		
			//SaveFileDialogクラスのインスタンスを作成
			System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();

			//[ファイルの種類]に表示される選択肢を指定する
			sfd.Filter = "txtファイル (*.txt)|*.txt|csvファイル (*.csv)|*.csv";
			//既定の拡張子を指定する
			sfd.DefaultExt ="txt";

			//ファイルが存在しているときに、上書きするかどうかを指定する
			sfd.OverwritePrompt = true;
			
			// Stored before the dialog because OutText and the writers read these fields instead
			// of taking parameters.
			m_CityCode = CityCode;
			m_Kind = kind;

			// A kind outside the five listed cases returns false here, before any dialog is shown.
			// Szk and Tika still get a dialog, but OutText returns false for them, so no
			// completion message appears.
			switch( kind )
			{
				case DataKind.Rsn:
					sfd.Title = "比較リスト出力";
					break;
				case DataKind.Hjn:
					sfd.Title = "比較リスト出力";
					break;
				case DataKind.Rij:
					sfd.Title = "比較リスト出力";
					break;
				case DataKind.Szk:
					sfd.Title = "比較リスト出力";
					break;
				case DataKind.Tika:
					sfd.Title = "比較リスト出力";
					break;
				default:
					return false;
			}

				if( sfd.ShowDialog( owner ) == DialogResult.OK )
				{
					// Processes pending window messages so the owner can repaint the area the
					// dialog covered before the export starts.
					Application.DoEvents();
					//txtﾌｧｲﾙの時はﾀﾌﾞ区切・それ以外はcsv区切
					if( sfd.FilterIndex == 1)
					{
						// FilterIndex counts from 1, so 1 is the first filter entry, *.txt.
						m_SepaStr = "\t";
					}
					else
					{
						m_SepaStr = ",";
					}
					//ｶｰｿﾙを砂時計にする
					owner.Cursor = Cursors.WaitCursor;
					//出力処理
					if( OutText(sfd.FileName) == true )
					{
						System.Windows.Forms.MessageBox.Show( "データ出力終了しました。", sfd.Title ,MessageBoxButtons.OK, MessageBoxIcon.Information );
					}
					else
					{
						// A failed export restores the cursor and returns false without showing
						// any message.
						owner.Cursor = Cursors.Default;
						return false;
					}
				}
				else
				{
					// Cancelling the dialog is reported as false, the same as a failed export.
					owner.Cursor = Cursors.Default;
					return false;
				}
			owner.Cursor = Cursors.Default;
			// True means the user confirmed a file name and the export finished.
			return true;
		}

		/// <summary>
		/// テキスト出力を行います。
		/// </summary>
		private bool OutText(string filename)
		{
			// Stays false for unsupported kinds and when the file cannot be opened; otherwise it
			// takes the writer's result.
			bool ret = false;

			// Only these kinds have a comparison list (the M_*_OLD tables of the merge); for the
			// others the file is left as it is.
			if( m_Kind != DataKind.Rsn && m_Kind != DataKind.Hjn && m_Kind != DataKind.Rij )
			{
				return ret;
			}

			try{
				// The false argument overwrites an existing file instead of appending to it.
				m_fs = new StreamWriter( filename, false, Encoding.GetEncoding("shift-jis") );
			}
			catch
			{
				// Any failure creating the file, such as a bad path or denied access, returns
				// false before any writer runs.
				return ret;
			}

			//基本データ出力
			switch(m_Kind)
			{
				case DataKind.Rsn:		// txtファイルデータ
					ret = RsnOutText();
					break;
				case DataKind.Hjn:		// txtファイルデータ
					ret = HjnOutText();
					break;
				case DataKind.Rij:		// txtファイルデータ
					ret = JkoOutText();
					break;
			}
			// Closing flushes the buffered text to the file.
			m_fs.Close();
			return ret;
		}

		#endregion
		
		#region 内部メソッド
		#region DataTableを得る
		/// <summary>
		/// Runs one SELECT through an OLE DB connection string and returns the rows in a new
		/// DataTable, opening and closing the connection within the call. Errors from Open or Fill
		/// are rethrown after the connection and adapter are released, so callers see the original
		/// exception.
		/// </summary>
		public static DataTable GetDataTable( string sql, string mdb )
		{
			OleDbDataAdapter adapter = new OleDbDataAdapter();
			DataTable dt;
			//データベースに接続する
			OleDbConnection cn = new OleDbConnection( mdb );
			try
			{
				cn.Open();
			}
			
			catch
			{
				cn.Dispose();
				throw;
			}
			//戻り値を作成する
			dt = new DataTable();
			//データアダプタを作成する
			adapter.SelectCommand = cn.CreateCommand();
			//データ取得用コマンドセットする
			adapter.SelectCommand.CommandText = sql;
			//アダプタに入れる
			try
			{
				// The connection is already open, so Fill leaves it open; it is closed below.
				adapter.Fill(dt);
			}
			catch
			{
				adapter.Dispose();
				//connection切断
				cn.Close();
				throw;
			}
			//アダプタ破棄
			adapter.Dispose();
			//connection切断
			cn.Close();
			//戻り処理
			return dt;
		}
		#endregion

		/// <summary>
		/// 路線価データのテキスト出力を行います。
		/// </summary>
		private bool RsnOutText()
		{
			string work;


			// The LEFT JOIN keeps every M_ROSEN row; where no M_ROSEN_OLD row shares its EL, the 旧
			// columns come back as DBNull and are written as empty fields.
			string sql = "SELECT M_ROSEN.路線番号,M_ROSEN.路線価格,M_ROSEN.時点修正率1,M_ROSEN.時点修正率2,M_ROSEN.時点修正率3,M_ROSEN.状況類似番号,";
			sql = sql + "M_ROSEN_OLD.路線番号 AS 旧路線番号,M_ROSEN_OLD.路線価格 AS 旧路線価格,M_ROSEN_OLD.時点修正率1 AS 旧時点修正率1,M_ROSEN_OLD.時点修正率2 AS 旧時点修正率2,";
			sql = sql + "M_ROSEN_OLD.時点修正率3 AS 旧時点修正率3,M_ROSEN_OLD.状況類似番号 AS 旧状況類似番号 from M_ROSEN LEFT JOIN M_ROSEN_OLD ON M_ROSEN_OLD.EL = M_ROSEN.EL ";

            System.Data.DataTable dt = GetDataTable( sql, m_DBCommon.GetCityMdbConStr( m_CityCode ) );			

			// The header has twelve columns in the same order as each row line below, so adding a
			// column means changing both.
			work = "路線価番号" + m_SepaStr + "路線価(円/㎡)" + m_SepaStr + "時点修正率1" + m_SepaStr + "時点修正率2" + 
				   m_SepaStr + "時点修正率3" + m_SepaStr + "状況類似地域番号" + m_SepaStr +
				   "旧路線価番号" + m_SepaStr + "旧路線価(円/㎡)" + m_SepaStr + "旧時点修正率1" + m_SepaStr + "旧時点修正率2" + 
				   m_SepaStr + "旧時点修正率3" + m_SepaStr + "旧状況類似地域番号" + Environment.NewLine;
			m_fs.Write( work );
			
			// Each value is written in its default string form, so numbers appear as the provider
			// formats them and DBNull appears as nothing.
			foreach( DataRow r in dt.Rows )
			{
				// ｴﾚﾒﾝﾄﾘｽﾄ出力
				m_fs.Write( r["路線番号"] + m_SepaStr + r["路線価格"] + m_SepaStr + r["時点修正率1"] + m_SepaStr + r["時点修正率2"] +
					m_SepaStr + r["時点修正率3"] + m_SepaStr + r["状況類似番号"] + m_SepaStr + 
					r["旧路線番号"] + m_SepaStr + r["旧路線価格"] + m_SepaStr + r["旧時点修正率1"] + m_SepaStr + r["旧時点修正率2"] +
					m_SepaStr + r["旧時点修正率3"] + m_SepaStr + r["旧状況類似番号"] + Environment.NewLine );
			}
			
			dt.Dispose();

			// Always true once reached; a database error surfaces as an exception instead.
			return true;
		}
		/// <summary>
		/// 状況類似地域データのテキスト出力を行います。
		/// </summary>
		private bool JkoOutText()
		{
			string work;


			// Joins M_RUIJI with M_RUIJI_OLD on EL, so every current row appears even when it has
			// no old match.
			string sql = "SELECT M_RUIJI.JkoNo,M_RUIJI.用途地域,M_RUIJI.時点修正率1,M_RUIJI.時点修正率2,";
			sql = sql + "M_RUIJI.時点修正率3,M_RUIJI.主要街路路線番号,";
			sql = sql + "M_RUIJI_OLD.JkoNo AS 旧JkoNo,M_RUIJI_OLD.用途地域 AS 旧用途地域,M_RUIJI_OLD.時点修正率1 AS 旧時点修正率1,";
			sql = sql + "M_RUIJI_OLD.時点修正率2 AS 旧時点修正率2 ,M_RUIJI_OLD.時点修正率3 AS 旧時点修正率3,M_RUIJI_OLD.主要街路路線番号 AS 旧主要街路路線番号 ";
			sql = sql + "FROM M_RUIJI LEFT JOIN M_RUIJI_OLD ON M_RUIJI.EL = M_RUIJI_OLD.EL";

            System.Data.DataTable dt = GetDataTable( sql, m_DBCommon.GetCityMdbConStr( m_CityCode ) );			

			// The header and each row both have ten columns, in matching order.
			work = "状況類似地域番号" + m_SepaStr + "用途地域" + m_SepaStr +  "時点修正率1" 
				+ m_SepaStr + "時点修正率2" + 
				m_SepaStr + "時点修正率3" + m_SepaStr + 
				"旧状況類似地域番号" + m_SepaStr + 
				"旧用途地域" + m_SepaStr + "旧時点修正率1" 
				+ m_SepaStr + "旧時点修正率2" + 
				m_SepaStr + "旧時点修正率3" + Environment.NewLine;
			m_fs.Write( work );

			foreach( DataRow r in dt.Rows )
			{
				// An unmatched old row gives DBNull, whose ToString is empty, so RetRelTab_YOUTO
				// returns an empty label instead of trying to parse it.
				m_fs.Write( r["JkoNo"] + m_SepaStr + RetRelTab_YOUTO(r["用途地域"].ToString()) + m_SepaStr + r["時点修正率1"] 
					+ m_SepaStr + r["時点修正率2"] +
					m_SepaStr + r["時点修正率3"] + m_SepaStr + 
				    r["旧JkoNo"] + m_SepaStr + RetRelTab_YOUTO(r["旧用途地域"].ToString()) + m_SepaStr + r["旧時点修正率1"] 
					+ m_SepaStr + r["旧時点修正率2"] +
					m_SepaStr + r["旧時点修正率3"] + Environment.NewLine );
			}

			dt.Dispose();

			return true;
		}

		
		/// <summary>
		/// 標準地データのテキスト出力を行います。
		/// </summary>
		private bool HjnOutText()
		{
			string work;
			
			// Selects nine current and nine old columns, joined on EL as in the other writers.
			string sql = "SELECT M_HYOJN.標準宅地番号,M_HYOJN.基準宅地FLG,M_HYOJN.住所,M_HYOJN.状況類似番号,M_HYOJN.地区区分,M_HYOJN.価格,M_HYOJN.時点修正率1,";
			sql = sql + "M_HYOJN.時点修正率2,M_HYOJN.時点修正率3,";
			sql = sql + "M_HYOJN_OLD.標準宅地番号 AS 旧標準宅地番号 ,M_HYOJN_OLD.基準宅地FLG AS 旧基準宅地FLG ,";
			sql = sql + "M_HYOJN_OLD.住所 AS 旧住所,M_HYOJN_OLD.状況類似番号 AS 旧状況類似番号 ,M_HYOJN_OLD.地区区分 AS 旧地区区分,";
			sql = sql + "M_HYOJN_OLD.価格 AS 旧価格,M_HYOJN_OLD.時点修正率1 AS 旧時点修正率1,M_HYOJN_OLD.時点修正率2 AS 旧時点修正率2,";
			sql = sql + "M_HYOJN_OLD.時点修正率3 AS 旧時点修正率3";
			sql = sql + " FROM M_HYOJN LEFT JOIN M_HYOJN_OLD ON M_HYOJN.EL = M_HYOJN_OLD.EL";

            System.Data.DataTable dt = GetDataTable( sql, m_DBCommon.GetCityMdbConStr( m_CityCode ) );
			String jushoOld;
			String jushoNew;

			work = "標準宅地番号" + m_SepaStr + "基準・標準宅地" + m_SepaStr + "所在" + m_SepaStr +
				"状況類似地域番号" + m_SepaStr + "用途地区" + m_SepaStr + "価格(円/㎡)" +
				m_SepaStr + "時点修正率1" + m_SepaStr + 
				"時点修正率2" + m_SepaStr +
				"時点修正率3" + m_SepaStr +
				"旧標準宅地番号" + m_SepaStr + "旧基準・標準宅地" + m_SepaStr + "旧所在" + m_SepaStr +
				"旧状況類似地域番号" + m_SepaStr + "旧用途地区" + m_SepaStr + "旧価格(円/㎡)" +
				m_SepaStr + "旧時点修正率1" + m_SepaStr + 
				"旧時点修正率2" + m_SepaStr +
				"旧時点修正率3" + Environment.NewLine;
			m_fs.Write( work );

			foreach( DataRow r in dt.Rows )
			{
				// ｴﾚﾒﾝﾄﾘｽﾄ出力
				jushoNew = r["住所"].ToString();
				// Commas are removed from addresses so they cannot create extra columns in
				// comma-separated output; the removal also happens in tab mode. For example,
				// 一丁目1,2 becomes 一丁目12.
				jushoNew = jushoNew.Replace( ",", "" );
				jushoOld = r["旧住所"].ToString();
				jushoOld = jushoOld.Replace( ",", "" );
				// 基準宅地FLG is passed through RetRelTab_KIJUN and 地区区分 through RetRelTab_YOUTO; the
				// header calls the latter column 用途地区.
				m_fs.Write( r["標準宅地番号"] + m_SepaStr + RetRelTab_KIJUN( r["基準宅地FLG"].ToString() ) + m_SepaStr + jushoNew + m_SepaStr + 
					r["状況類似番号"] + m_SepaStr + 
					RetRelTab_YOUTO( r["地区区分"].ToString() ) + m_SepaStr +
					r["価格"] + m_SepaStr + r["時点修正率1"] 
					+ m_SepaStr + r["時点修正率2"] +
					m_SepaStr + r["時点修正率3"] + m_SepaStr + 
					r["旧標準宅地番号"] + m_SepaStr + RetRelTab_KIJUN( r["旧基準宅地FLG"].ToString() ) + m_SepaStr + jushoOld + m_SepaStr + 
					r["旧状況類似番号"] + m_SepaStr + 
					RetRelTab_YOUTO( r["旧地区区分"].ToString() ) + m_SepaStr +
					r["旧価格"] + m_SepaStr + r["旧時点修正率1"] 
					+ m_SepaStr + r["旧時点修正率2"] +
					m_SepaStr + r["旧時点修正率3"] + Environment.NewLine);
			}
			dt.Dispose();

			return true;
		}

		/// <summary>
		/// Maps a 用途地域 code to its label. Null or empty input gives an empty string; other text is
		/// parsed with Convert.ToInt32, which throws FormatException for non-numeric text. For
		/// example, "405" gives 普通住宅, while "420" falls to default and gives an empty string.
		/// </summary>
		public String RetRelTab_YOUTO(string code)
		{
			if( code == null )
			{
				return "";
			}
			if( code.Length == 0 )
			{
				return "";
			}
			
			int ival = System.Convert.ToInt32(code);
			switch( ival )
			{
					//繁華街
				case 400:	return "繁華街";
					//高度商業Ⅰ
				case 401:	return "高度商業Ⅰ";
					//高度商業Ⅱ
				case 402:	return "高度商業Ⅱ";
					//普通商業
				case 403:	return "普通商業";
					//高級住宅
				case 404:	return "高級住宅";
					//普通住宅
				case 405:	return "普通住宅";
					//併用住宅
				case 406:	return "併用住宅";
					//大工場
				case 407:	return "大工場";
					//中小工場
				case 408:	return "中小工場";
					//家内工業
				case 409:	return "家内工業";
					//観光
				case 410:	return "観光";
					//散在
				case 411:	return "散在";
					//村落
				case 412:	return "村落";
					//集落
				case 413:	return "集落";
					//商業
				case 414:	return "商業";
					//集団
				case 415:	return "集団";
					//その他
				case 416:	return "その他";
					//調整区域
				case 417:	return "調整区域";
					//ビル街
				case 418:	return "ビル街";
					//高度商業
				case 419:	return "高度商業";
				default:
					break;
			}
			return "";
		}







		/// <summary>
		/// Trims the value and wraps it in double quotes, so " 12 " becomes "12" including the
		/// quote characters.
		/// </summary>
		private string strstrPlus(string code)
		{
			return '"'+ code.Trim() +'"';
		}


		/// <summary>
		/// Uses the same parse rules as RetRelTab_YOUTO: 1 and 2 map to street labels, and any
		/// other number maps to an empty string.
		/// </summary>
		private String RetRelTab_GAIRO(string code)
		{
			if( code == null )
			{
				return "";
			}
			if( code.Length == 0 )
			{
				return "";
			}
			
			int ival = System.Convert.ToInt32(code);
			switch( ival )
			{
					//主要な街路
				case 1:	return "主要な街路";
					//その他の街路
				case 2:	return "その他の街路";
				default:
					break;
			}
			return "";
		}
		/// <summary>
		/// Turns 基準宅地FLG into a label: 1 gives 基準宅地, 2 gives 標準宅地, and other numbers give an empty
		/// string. Empty text, as from DBNull, returns empty without parsing.
		/// </summary>
		private String RetRelTab_KIJUN(string code)
		{
			if( code == null )
			{
				return "";
			}
			if( code.Length == 0 )
			{
				return "";
			}
			
			int ival = System.Convert.ToInt32(code);
			switch( ival )
			{
					//基準宅地
				case 1:	return "基準宅地";
					//標準宅地
				case 2:	return "標準宅地";
				default:
					break;
			}
			return "";
		}
		#endregion
	}
}
