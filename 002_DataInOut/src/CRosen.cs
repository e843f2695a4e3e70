/*
 * Clears and reloads route-price data for one city on map layer 14. ShapeImport2 and
 * ShapeImportRuijiInRosen first check the source files and open ROSN_LIN.DBF from ToFolder to
 * remove earlier data. They then read line symbols into a CRosenSyms and pass it, with one
 * CRosenDefs, through line conversion, text conversion and an attribute merge, in that order. The
 * parameterless DeleteData clears layer 14 in the layer database, empties M_ROSEN and keeps the
 * highest LINE, TEXT and GROUP link codes in fields. Progress and status reach callers only
 * through the Progressing and Messaging events.
 */
using System;
using System.Data.OleDb;
using System.Collections;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using dBaseCtrl;

namespace Data_In_Out
{
	public partial class CRosen
	{
		/// <summary>
		/// Optional listener. Every raise of Progressing or Messaging here is guarded by a null
		/// check, so nothing is reported when no handler is attached.
		/// </summary>
		public event ProgressEventHandler Progressing = null;	//プログレスバー表示用デリゲート
		public event MessageEventHandler Messaging = null;	// メッセージ設定用デリゲート

		/// <summary>
		/// Fills the table-name placeholders in the SQL below, so LINE{0} becomes LINE14 and
		/// GROUP{1}_EL becomes GROUP14_EL.
		/// </summary>
		private const short ROSENKA_LAYER = 14;		// 路線価のレイヤ番号

		/// <summary>
		/// Supplies the base path, the layer and attribute database paths, and the connection
		/// strings. In this code it is set only by the two-argument constructor.
		/// </summary>
		CDataCommon m_DataCommon = null;

		private int			m_nCityCode;
		private ArrayList	m_al = null;							// 取込対象Key配列
		private string		m_strFromFolder;
		private string		m_strToFolder;
		private StringBuilder	m_LogBuffer = null;					// ログバッファ

		/// <summary>
		/// DeleteData sets each of these three fields to the current MAX(LINKCODE) of its table, or
		/// to 0 when the table yields no integer.
		/// </summary>
		private int		m_nLineLinkCode = 0;
		private int		m_nTextLinkCode = 0;
		private int		m_nGroupLinkCode = 0;

		public Control m_wfc = null;
		public int m_nErrorLineCount = 0;
		public int	m_nErrorSymCount = 0;
		public int	m_nErrorTextCount = 0;

		public CRosen()
		{
			m_nCityCode = 0;
			m_strFromFolder = null;
			m_strToFolder = null;
			m_LogBuffer = new StringBuilder();
		}

		/// <summary>
		/// FromFolder starts as the data base path. ToFolder stays null until it is set, and the
		/// import methods combine it with ROSN_LIN.DBF, so it must be set before they run.
		/// </summary>
		public CRosen(int	nCityCode , CDataCommon	dc)
		{
			m_nCityCode		= nCityCode;
			m_DataCommon	= dc;

			m_strFromFolder = m_DataCommon.BasePath;
			m_LogBuffer = new StringBuilder();
		}

		// CityCode	
		public int CityCode
		{
			get
			{
				return m_nCityCode;
			}
			set
			{
				m_nCityCode = value;
			}
		}
	
		// FromFolder
		public string FromFolder
		{
			get
			{
				return m_strFromFolder;
			}
			set
			{
				m_strFromFolder = value;
			}
		}
	
		// ToFolder
		public string ToFolder
		{
			get
			{
				return m_strToFolder;
			}
			set
			{
				m_strToFolder = value;
			}
		}

		//--------------------------------------------------
		// ログ出力
		//--------------------------------------------------
		private void ExportLog()
		{
			// For city 13101 this gives BasePath\log\出力\13101路線価線.Log. Nothing is written while
			// the buffer is empty.
			string strFileName = string.Format("{0}\\log\\出力\\{1}路線価線.Log",m_DataCommon.BasePath,CityCode);
		
			if( m_LogBuffer.Length > 0 )
				OutputLog(strFileName);
		}
		private void ImportLog()
		{
			// Builds the import log path from the same parts as ExportLog, but uses the 読み込み
			// folder instead of 出力.
			string strFileName = System.IO.Path.Combine(m_DataCommon.BasePath, "log", "読み込み", CityCode + "路線価線.Log");

			if (m_LogBuffer.Length > 0)
				OutputLog(strFileName);
		}

		// ログ出力１
		private void OutputLog(string strFileName)
		{
			// Creates the log folder when it is missing. It then overwrites the file rather than
			// appending to it, and encodes the text as Shift_JIS.
			string strLogPathName = null;
			StreamWriter writer = null;

			//ログ用フォルダに出力
			strLogPathName = Path.GetDirectoryName(strFileName);
			bool bIsExist = System.IO.Directory.Exists(strLogPathName);		
			if(!bIsExist )
			{
				System.IO.Directory.CreateDirectory(strLogPathName);
			}
			writer = new StreamWriter( strFileName ,false,System.Text.Encoding.GetEncoding("sjis"));

			if( m_LogBuffer.Length > 0 )
			{
				// Converts each LF to CRLF inside m_LogBuffer itself, so the buffer keeps the
				// converted text after the write.
				m_LogBuffer.Replace("\n","\r\n");
				
				writer.Write( m_LogBuffer.ToString() );
				writer.Close();
			}
		}

		/// <summary>
		/// Returns -1 when CheckFile fails, and otherwise the count returned by ImportRosenLine.
		/// The failure message is sent with level 88 and step 2.
		/// </summary>
		public int ShapeImport()
		{
			MessageEventArgs mea = null;
			int	nReadCount = 0;

			if(Messaging != null)
			{
				mea = new MessageEventArgs();
				mea.Lebel = 1;
				mea.MessageString = "路線価データ読み込み処理中．．．";
				Messaging(this, mea);
			}

			if( CheckFile() == false)
			{
				if(Messaging != null)
				{
					mea.Lebel = 88;
					mea.Step = 2;
					mea.MessageString = "路線価データ読み込み失敗！";
					Messaging(this, mea);
				}
				return -1;
			}

			nReadCount = ImportRosenLine();
			if(Messaging != null)
			{
				mea.Lebel = 1;
				mea.MessageString = "路線価データ読み込み処理終了";
				Messaging(this, mea);
			}

			return nReadCount;
		}

		/// <summary>
		/// Returns -1 when CheckFile fails and reports that failure at level 77. Otherwise it
		/// deletes earlier line data through the opened DBF table, then converts lines and text and
		/// merges attributes.
		/// </summary>
		public int ShapeImport2()
		{
			DataTable dt = null;
			CdBase dbc = new CdBase();
			string DBFName;

			MessageEventArgs mea = new MessageEventArgs();
			string strOrgCode = null;
			string strAdminCode = null;
			CRosenSyms ros = null;
			CRosenDefs rod = null;

			if(Messaging != null)
			{
				mea = new MessageEventArgs();
				mea.Lebel = 1;
				mea.MessageString = "路線価データ読み込み処理中．．．";
				Messaging(this, mea);
			}
			if( CheckFile() == false)
			{
				if(Messaging != null)
				{
					mea.Lebel = 77;
					mea.MessageString = "路線価データ読み込み失敗！";
					Messaging(this, mea);
				}
				return -1;
			}

			// 履歴用の変換テーブルを取得
			DBFName = System.IO.Path.Combine(ToFolder, "ROSN_LIN.DBF");
			// The table read from ROSN_LIN.DBF is used only by DeleteData. It is disposed of
			// before the symbol and conversion steps begin.
			dt = dbc.OpenDatabase(DBFName);

			if(Messaging != null)	
			{
				if(mea == null) {
					mea = new MessageEventArgs();
				}
				mea.Lebel = 1;
				mea.MessageString = "以前の路線価線データ削除中．．．";
				Messaging(this,mea);
			}
			DeleteData(dt);
			if(Messaging != null)	
			{
				mea.Lebel = 1;
				mea.MessageString = "以前の路線価線データ削除終了";
				Messaging(this,mea);

				mea.Lebel = 1;
				mea.MessageString = "路線価線データ処理中．．．";
				Messaging(this, mea);
			}
			dt.Dispose();

			// 路線価線のシンボルを読み込む
			ros = new CRosenSyms();
			rod = new CRosenDefs();
			ReadRosenSymbol(ros);

			// 路線価線へ Insert
			ConvertRosenLine(ros,rod);
			// 路線価文字へ Insert
			ConvertRosenText(ros,rod);

			// 路線価区分へ Update
			MargeAttrData(rod);

			// When rod holds entries, the method returns that count without sending the closing
			// message. Otherwise it sends the message and returns 0.
			if( rod.Count > 0 ) return rod.Count;

			if(Messaging != null)
			{
				mea.Lebel = 1;
				mea.MessageString = "路線価データ読み込み処理終了";
				Messaging(this,mea);
			}

			return 0;
		}

		/// <summary>
		/// 路地価データ取り込み
		/// </summary>
		public int ShapeImportRuijiInRosen(ArrayList alRuiji, bool bBeforeDelete)
		{
			DataTable dt = null;
			CdBase dbc = new CdBase();
			string DBFName;
			MessageEventArgs mea = new MessageEventArgs();
			string strOrgCode = null;
			string strAdminCode = null;
			int nRet = 0;
			int nWorkCount = 0;
			CRosenSyms cRosenSyms = null;
			CRosenDefs cRosenDefs = null;

			if (FileChekc() == false)
			{
				return -1;
			}

			// 履歴用の変換テーブルを取得
			DBFName = System.IO.Path.Combine(ToFolder, "ROSN_LIN.DBF");
			dt = dbc.OpenDatabase(DBFName);
			DeleteData(dt, alRuiji, bBeforeDelete);
			dt.Dispose();

			// 路線価線のシンボルを読み込む
			cRosenSyms = new CRosenSyms();
			cRosenDefs = new CRosenDefs();
			ReadRosenSymbol(cRosenSyms);

			// 路線価線へ Insert
			nRet = ConvertRosenLine(cRosenSyms, cRosenDefs, alRuiji);
			// Only positive results are added, so a negative return from a conversion does not
			// lower nWorkCount.
			if (nRet > 0)
			{
				nWorkCount += nRet;
			}
			// 路線価文字へ Insert
			nRet = ConvertRosenText(cRosenSyms, cRosenDefs);
			if (nRet > 0)
			{
				nWorkCount += nRet;
			}

			// 路線価区分へ Update
			MargeAttrData(cRosenDefs);

			return 0;
		}

		//ｻｲﾝﾄﾞﾃｰﾌﾞﾙを削除
		private int DeleteData()
		{
			MessageEventArgs mea = null;
			ProgressEventArgs pea = null;
			int nProgressCount = 0;
			// メッセージ用
			string strCityCode = null;

			// レイヤ用
			string strLayerPathName = null;
			string strLayerConnection = null;

			// 属性用
			string strAttPathName = null;
			string strAttConnection = null;

			OleDbConnection  cn = null;
			OleDbCommand	cmd = null;
			OleDbDataAdapter da = null;

			// SQL
			string strSQL = null;

			// Pads the city code to five digits, so city 1234 becomes "01234".
			strCityCode = string.Format("{0:00000}", m_nCityCode);

			// 属性 ACCESS
			strLayerPathName = m_DataCommon.GetLayerPath(m_nCityCode);
			strLayerConnection = m_DataCommon.GetConnectStr(strLayerPathName);
			strAttPathName = m_DataCommon.GetAttPath(m_nCityCode);
			strAttConnection = m_DataCommon.GetConnectStr(strAttPathName);

			try
			{
				cn = new System.Data.OleDb.OleDbConnection(strLayerConnection);
				cn.Open();

				// RecordCount of 12 matches the twelve steps below, each of which raises one
				// progress event.
				if( Progressing != null )
				{
					pea = new ProgressEventArgs();
					pea.RecordCount = 12;
					pea.Record = 0;
				}

				// GROUPのデータを削除
				cmd = cn.CreateCommand();

				// LineのFLGDRAWをセット（平面参照なし）
				strSQL = string.Format(
					"UPDATE LINE{0} " +
					"INNER JOIN GROUP{1}_EL ON LINE{2}.LINKCODE = GROUP{3}_EL.CODE " +
					"SET GROUP{4}_EL.FLGDRAW = {5} " +
					"WHERE (((LINE{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = {9}));"
					, ROSENKA_LAYER , ROSENKA_LAYER , ROSENKA_LAYER , ROSENKA_LAYER , ROSENKA_LAYER , m_nCityCode
					, ROSENKA_LAYER , m_nCityCode , ROSENKA_LAYER, 1);
				cmd.CommandText = strSQL;
				cmd.CommandType = CommandType.Text;
				cmd.ExecuteNonQuery();
				
				if( Progressing != null )
				{
					nProgressCount++;
					pea.Record = nProgressCount;
					Progressing(this,pea);
				}
				
				// FLGDRAWをセット
				strSQL = string.Format(
					"UPDATE GROUP{0}_EL " +
					"INNER JOIN GROUP{1} ON GROUP{2}_EL.LINKCODE = GROUP{3}.LINKCODE " +
					"SET GROUP{4}.FLGDRAW = {5} " +
					"WHERE (((GROUP{6}_EL.FLGDRAW)={7}));"
					, ROSENKA_LAYER, ROSENKA_LAYER, ROSENKA_LAYER, ROSENKA_LAYER, ROSENKA_LAYER, m_nCityCode
					, ROSENKA_LAYER, m_nCityCode);
				cmd.CommandText = strSQL;
				cmd.CommandType = CommandType.Text;
				cmd.ExecuteNonQuery();
				
				if( Progressing != null )
				{
					nProgressCount++;
					pea.Record = nProgressCount;
					Progressing(this,pea);
				}
				
				// LINE_PT
				strSQL = string.Format(
					"DELETE LINE{0}_PT.*, LINE{1}.FLGDRAW "+
					"FROM LINE{2}_PT INNER JOIN LINE{3} ON LINE{4}_PT.CODE = LINE{5}.LINKCODE " +
					"WHERE (((LINE{6}.FLGDRAW)={7}));"
					, ROSENKA_LAYER, ROSENKA_LAYER, ROSENKA_LAYER, ROSENKA_LAYER
					, ROSENKA_LAYER, ROSENKA_LAYER, ROSENKA_LAYER, m_nCityCode);
				cmd.CommandText = strSQL;
				cmd.CommandType = CommandType.Text;
				cmd.ExecuteNonQuery();

				if( Progressing != null )
				{
					nProgressCount++;
					pea.Record = nProgressCount;
					Progressing(this,pea);
				}

				// FLGDRAWをセット（平面参照なし）
				strSQL = string.Format(
					"DELETE LINE{0}.FLGDRAW FROM LINE{1} WHERE (((LINE{2}.FLGDRAW)={3}));"
					, ROSENKA_LAYER, ROSENKA_LAYER, ROSENKA_LAYER, m_nCityCode);
				cmd.CommandText = strSQL;
				cmd.CommandType = CommandType.Text;
				cmd.ExecuteNonQuery();
				
				if( Progressing != null )
				{
					nProgressCount++;
					pea.Record = nProgressCount;
					Progressing(this,pea);
				}

				// TEXTのデータを削除
				// FLGDRAWをセット
				strSQL = string.Format(
					"UPDATE TEXT{0} " +
					"INNER JOIN GROUP{1}_EL ON TEXT{2}.LINKCODE = GROUP{3}_EL.CODE " +
					"SET GROUP{4}_EL.FLGDRAW = {5} " +
					"WHERE (((TEXT{6}.FLGDRAW)={7}) AND ((GROUP{8}_EL.TYPE) = 5));"
					, ROSENKA_LAYER, ROSENKA_LAYER, ROSENKA_LAYER, ROSENKA_LAYER, ROSENKA_LAYER, m_nCityCode
					, ROSENKA_LAYER, m_nCityCode, ROSENKA_LAYER);
				cmd.CommandText = strSQL;
				cmd.CommandType = CommandType.Text;
				cmd.ExecuteNonQuery();
				
				if( Progressing != null )
				{
					nProgressCount++;
					pea.Record = nProgressCount;
					Progressing(this,pea);
				}

				// FLGDRAWをセット（平面参照なし）
				strSQL = string.Format(
					"DELETE TEXT{0}.FLGDRAW FROM TEXT{1} WHERE (((TEXT{2}.FLGDRAW)={3}));"
					, ROSENKA_LAYER, ROSENKA_LAYER, ROSENKA_LAYER, m_nCityCode);
				cmd.CommandText = strSQL;
				cmd.CommandType = CommandType.Text;
				cmd.ExecuteNonQuery();
				
				if( Progressing != null )
				{
					nProgressCount++;
					pea.Record = nProgressCount;
					Progressing(this,pea);
				}

				// GROUP_ELのデータを削除
				strSQL = string.Format(
					"DELETE GROUP{0}_EL.FLGDRAW FROM GROUP{1}_EL WHERE (((GROUP{2}_EL.FLGDRAW)={3}));"
					, ROSENKA_LAYER, ROSENKA_LAYER, ROSENKA_LAYER, m_nCityCode);
				cmd.CommandText = strSQL;
				cmd.CommandType = CommandType.Text;
				cmd.ExecuteNonQuery();

				if( Progressing != null )
				{
					nProgressCount++;
					pea.Record = nProgressCount;
					Progressing(this,pea);
				}

				// GROUPのデータを削除
				strSQL = string.Format(
					"DELETE GROUP{0}.FLGDRAW FROM GROUP{1} WHERE (((GROUP{2}.FLGDRAW)={3}));"
					, ROSENKA_LAYER, ROSENKA_LAYER, ROSENKA_LAYER, m_nCityCode);
				cmd.CommandText = strSQL;
				cmd.CommandType = CommandType.Text;
				cmd.ExecuteNonQuery();

				if( Progressing != null )
				{
					nProgressCount++;
					pea.Record = nProgressCount;
					Progressing(this,pea);
				}

				// LinkCode Get (LINE)
				strSQL = string.Format("SELECT Max(LINE{0}.LINKCODE)  AS CODE FROM LINE{1};", ROSENKA_LAYER, ROSENKA_LAYER);
				try
				{
					cmd.CommandText = strSQL;
					cmd.CommandType = CommandType.Text;
					m_nLineLinkCode = (int)cmd.ExecuteScalar();
				}
				catch(OleDbException ex)
				{
					MessageBox.Show(ex.Message, "Data_In_Out");
					return 0;
				}
				catch(System.InvalidCastException ex2)
				{
					ex2 = null;
					m_nLineLinkCode = 0;
				}
				catch(System.Exception ex)
				{
					MessageBox.Show(ex.Message, "Data_In_Out");
					return 0;
				}

				if( Progressing != null )
				{
					nProgressCount++;
					pea.Record = nProgressCount;
					Progressing(this,pea);
				}

				// LinkCode Get (TEXT)
				strSQL = string.Format("SELECT Max(TEXT{0}.LINKCODE)  AS CODE FROM TEXT{1};", ROSENKA_LAYER, ROSENKA_LAYER);
				try
				{
					cmd.CommandText = strSQL;
					cmd.CommandType = CommandType.Text;
					m_nTextLinkCode = (int)cmd.ExecuteScalar();
				}
				catch(OleDbException ex)
				{
					MessageBox.Show(ex.Message, "Data_In_Out");
					return 0;
				}
				catch(System.InvalidCastException ex2)
				{
					ex2 = null;
					m_nTextLinkCode = 0;
				}
				catch(System.Exception ex)
				{
					MessageBox.Show(ex.Message, "Data_In_Out");
					return 0;
				}

				if( Progressing != null )
				{
					nProgressCount++;
					pea.Record = nProgressCount;
					Progressing(this,pea);
				}

				// LinkCode Get (GROUP)
				strSQL = string.Format("SELECT Max(GROUP{0}.LINKCODE)  AS CODE FROM GROUP{1};" , ROSENKA_LAYER, ROSENKA_LAYER);
				try
				{
					cmd.CommandText = strSQL;
					cmd.CommandType = CommandType.Text;
					m_nGroupLinkCode = (int)cmd.ExecuteScalar();
				}
				catch(OleDbException ex)
				{
					MessageBox.Show(ex.Message, "Data_In_Out");
					return 0;
				}
				catch(System.InvalidCastException ex2)
				{
					ex2 = null;
					m_nGroupLinkCode = 0;
				}
				catch(System.Exception ex)
				{
					MessageBox.Show(ex.Message, "Data_In_Out");
					return 0;
				}

				if( Progressing != null )
				{
					nProgressCount++;
					pea.Record = nProgressCount;
					Progressing(this,pea);
				}

				cmd.Dispose();
				cn.Close();
				cn.Dispose();

				// Reconnects to the attribute database. The DELETE has no WHERE clause, so it
				// removes every M_ROSEN row, not only those of this city.
				cn = new System.Data.OleDb.OleDbConnection(strAttConnection);
				cn.Open();
				cmd = cn.CreateCommand();
				// ROSからデータを削除
				strSQL = string.Format("DELETE FROM M_ROSEN;");
				cmd.CommandText = strSQL;
				cmd.CommandType = CommandType.Text;
				cmd.ExecuteNonQuery();
				
				if( Progressing != null )
				{
					nProgressCount++;
					pea.Record = nProgressCount;
					Progressing(this,pea);
				}

				cmd.Dispose();
				cn.Close();
				cn.Dispose();
			}
			catch(OleDbException ex)
			{
				MessageBox.Show(ex.Message, "Data_In_Out");
				return 0;
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message, "Data_In_Out");
				return 0;
			}

			return 0;
		}
	}
}
