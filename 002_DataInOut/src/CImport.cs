/*
 * Holds one record of the 類似地 data, read by column name from a DataTable row, and turns it into an
 * INSERT statement for the M_RUIJI table. CImport holds the import settings: a folder name, an
 * InOutEnum per data kind, and a delete-before-import flag. SetData must run before GetInsertSQL
 * or GetInsertSQL2, because it is the only place that sets the municipality code those methods
 * write. SetData reads numbers with Convert, so badly formed text or values out of range throw
 * instead of returning false.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;

namespace Data_In_Out
{
	/// <summary>
	/// 地価公示データファイル取り込みクラス
	/// </summary>
	public class CRuijiData
	{
		private ArrayList m_al;
		private string  m_strEL;				// 縮尺
		private string  m_strZName;				// 地図名
		private double  m_dXMax;					// Ｘ〜面積最大値
		private double  m_dYMax;					// Ｙ〜面積最大値
		private double  m_dXMin;					// Ｘ〜面積最小値
		private double  m_dYMin;					// Ｙ〜面積最小値
		/// <summary>
		/// Filled from the LTP column, or from YOUTO when it is still 0 at that point; the SQL
		/// builders write 0 as null.
		/// </summary>
		private short  m_sLPT;					// 面積(小数点以下２桁)
		private short  m_sLAY;					// レイヤ
		private double  m_dAngle;					// 角度１又は縮尺

		private short  m_sPoint;					// 連接点数
		private string  m_strJkoNo;				// 標準地番号
		private short  m_sYouto;					// 用途
		private short  m_sJitenK;					// 時点修正率
		private string m_strJiten1;				// 時点修正率1
		private string m_strJiten2;				// 時点修正率2
		private string m_strJiten3;				// 時点修正率3
		private string m_strGairoNo;				// 主要街路路線番号
		/// <summary>
		/// SetData never sets this; it comes only through the LinkCode property and is written
		/// quoted even when it is 0.
		/// </summary>
		private long	m_lLinkCode;				// リンクコード
		/// <summary>
		/// Stays null until SetData runs, and the SQL builders call ToString on it, so they need
		/// SetData to have run first.
		/// </summary>
		private string m_strCode;					// 市区町村コード

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CRuijiData()
		{
			// Every field starts empty or 0 here, but SetData stores 400 for an empty LAY cell, so
			// m_sLAY is 0 only before the first SetData call.
			m_al = new ArrayList();
			m_strEL = null;
			m_strZName = null;
			m_dXMax = 0; 
			m_dYMax = 0;
			m_dXMin = 0;
			m_dYMin = 0;
			m_sLPT = 0;
			m_sLAY = 0;
			m_dAngle = 0;

			m_sPoint = 0;
			m_strJkoNo = null;
			m_sYouto = 0;
			m_sJitenK = 0;
			m_strJiten1 = null;
			m_strJiten2 = null;
			m_strJiten3 = null;
			m_strGairoNo = null;
			m_lLinkCode = 0;
			m_strCode = null;
		}
		/// <summary>
		/// 縮尺
		/// </summary>
		public string EL { 
			get { return m_strEL;}
			set { m_strEL = value;}
		}
		/// <summary>
		/// 地図名
		/// </summary>
		public string ZNAME { 
			get { return m_strZName;}
			set { m_strZName = value;}
		}
		/// <summary>
		/// Ｘ〜面積最大値
		/// </summary>
		public double XMAX { 
			get { return m_dXMax;}
			set { m_dXMax = value;}
		}
		/// <summary>
		/// Ｙ〜面積最大値
		/// </summary>
		public double YMAX { 
			get { return m_dYMax;}
			set { m_dYMax = value;}
		}
		/// <summary>
		/// Ｘ〜面積最小値
		/// </summary>
		public double XMIN { 
			get { return m_dXMin;}
			set { m_dXMin = value;}
		}
		/// <summary>
		/// Ｙ〜面積最小値
		/// </summary>
		public double YMIN { 
			get { return m_dYMin;}
			set { m_dYMin = value;}
		}
		/// <summary>
		/// 面積(小数点以下２桁)
		/// </summary>
		public short LPT { 
			get { return m_sLPT;}
			set { m_sLPT = value;}
		}
		/// <summary>
		/// レイヤ
		/// </summary>
		public short LAY { 
			get { return m_sLAY;}
			set { m_sLAY = value;}
		}
		/// <summary>
		/// 角度１又は縮尺
		/// </summary>
		public double Angle { 
			get { return m_dAngle;}
			set { m_dAngle = value;}
		}

		/// <summary>
		/// 連接点数
		/// </summary>
		public short Point { 
			get { return m_sPoint;}
			set { m_sPoint = value;}
		}
		/// <summary>
		/// 標準地番号
		/// </summary>
		public string JokyoNo { 
			get { return m_strJkoNo;}
			set { m_strJkoNo = value;}
		}
		/// <summary>
		/// 用途
		/// </summary>
		public short Youto { 
			get { return m_sYouto;}
			set { m_sYouto = value;}
		}
		/// <summary>
		/// 時点修正率
		/// </summary>
		public short JitenK { 
			get { return m_sJitenK;}
			set { m_sJitenK = value;}
		}
		/// <summary>
		/// 時点修正率1
		/// </summary>
		public string Jiten1 { 
			get { return m_strJiten1;}
			set { m_strJiten1 = value;}
		}
		/// <summary>
		/// 時点修正率2
		/// </summary>
		public string Jiten2 { 
			get { return m_strJiten2;}
			set { m_strJiten2 = value;}
		}
		/// <summary>
		/// 時点修正率3
		/// </summary>
		public string Jiten3 { 
			get { return m_strJiten3;}
			set { m_strJiten3 = value;}
		}
		/// <summary>
		/// 主要街路路線番号
		/// </summary>
		public string GairoNo { 
			get { return m_strGairoNo;}
			set { m_strGairoNo = value;}
		}
		/// <summary>
		/// 要素
		/// </summary>
		public ArrayList Elements { 
			get { return m_al;}
			set { m_al = value;}
		}
		/// <summary>
		/// リンクコード
		/// </summary>
		public long LinkCode { 
			get { return m_lLinkCode;}
			set { m_lLinkCode = value;}
		}
		/// <summary>
		/// 市区町村コード
		/// </summary>
		public string Code { 
			get { return m_strCode;}
			set { m_strCode = value;}
		}
		/// <summary>
		/// １レコードのデータを格納する
		/// </summary>
		/// <param name="dt">１レコード</param>
		/// <param name="nRec">データ数</param>
		/// <param name="nCityCode">市区町村コード</param>
		/// <returns>result</returns>
		public bool SetData(DataTable dt,int nRec,int nCityCode)
		{
			string strCode;

			// Each column name is checked against every known name, and a field is assigned only
			// when its column is present, so a field whose column is absent keeps the value from
			// an earlier SetData call on the same object. An empty value clears a string field to
			// null and a number field to 0, except LAY.
			for (int i = 0;i < dt.Columns.Count;i++)
			{
				// 属性情報の格納
				// 縮尺
				if (dt.Columns[i].ColumnName.CompareTo("EL") == 0)
				{
					// Every branch follows the same steps: cast the cell to string, pass it
					// through CTool.NullCheck, trim it, and treat a zero-length result as missing.
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) m_strEL = strCode;
					else m_strEL = null;
				}
				// 地図名称
				if (dt.Columns[i].ColumnName.CompareTo("ZNAME") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) m_strZName = strCode;
					else m_strZName = null;
				}
				// Ｘ〜面積最大値
				if (dt.Columns[i].ColumnName.CompareTo("XMAX") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) m_dXMax = Convert.ToDouble(strCode);
					else m_dXMax = 0;
				}
				// Ｙ〜面積最大値
				if (dt.Columns[i].ColumnName.CompareTo("YMAX") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) m_dYMax = Convert.ToDouble(strCode);
					else m_dYMax = 0; 
				}
				// Ｘ〜面積最小値
				if (dt.Columns[i].ColumnName.CompareTo("XMIN") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) m_dXMin = Convert.ToDouble(strCode);
					else m_dXMin = 0; 
				}
				// Ｙ〜面積最小値
				if (dt.Columns[i].ColumnName.CompareTo("YMIN") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) m_dYMin = Convert.ToDouble(strCode);
					else m_dYMin = 0; 
				}
				// 面積(小数点以下２桁)
				if (dt.Columns[i].ColumnName.CompareTo("LTP") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					// The LTP column goes into m_sLPT, so the values are not read from a column
					// named LPT; Convert.ToInt16 throws OverflowException above 32767.
					if (strCode.Length != 0) m_sLPT = Convert.ToInt16(strCode);
					else m_sLPT = 0;
				}
				// レイヤ
				if (dt.Columns[i].ColumnName.CompareTo("LAY") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					// An empty LAY cell gives 400 rather than 0, unlike the other numeric fields.
					if (strCode.Length != 0) m_sLAY = Convert.ToInt16(strCode);
					else m_sLAY = 400;
				}
				// 角度１又は縮尺
				if (dt.Columns[i].ColumnName.CompareTo("ANG") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) m_dAngle = Convert.ToDouble(strCode);
					else m_dAngle = 0;
				}

				// 属性２
				// 連接点数
				if (dt.Columns[i].ColumnName.CompareTo("POINT") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) m_sPoint = Convert.ToInt16(strCode);
					else m_sPoint = 0;
				}
				// 標準地番号
				if (dt.Columns[i].ColumnName.CompareTo("JKONO") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) m_strJkoNo = strCode;
					else m_strJkoNo = null;
				}
				// 用途
				if (dt.Columns[i].ColumnName.CompareTo("YOUTO") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) 
					{
						// The copy into m_sLPT depends on the order of the columns. If LTP comes
						// first and is empty, then YOUTO "3" sets both m_sYouto and m_sLPT to 3.
						// If YOUTO comes first, m_sLPT still holds its old value when tested, and
						// a later LTP column overwrites it.
						m_sYouto = Convert.ToInt16(strCode);

						// 面積がゼロの時は用途を面積数値データに入れる
						if (m_sLPT == 0) m_sLPT = m_sYouto;
					}
					else m_sYouto = 0;
				}
				// 時点修正率
				if (dt.Columns[i].ColumnName.CompareTo("JITEN_K") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					// A rate of 0 cannot be told apart from a missing one: both are written as SQL
					// null.
					if (strCode.Length != 0) m_sJitenK = Convert.ToInt16(strCode);
					else m_sJitenK = 0;
				}
				// 時点修正率1
				if (dt.Columns[i].ColumnName.CompareTo("JITEN_1") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) m_strJiten1 = strCode;
					else m_strJiten1 = null;
				}
				// 時点修正率2
				if (dt.Columns[i].ColumnName.CompareTo("JITEN_2") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) m_strJiten2 = strCode;
					else m_strJiten2 = null;
				}
				// 時点修正率3
				if (dt.Columns[i].ColumnName.CompareTo("JITEN_3") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) m_strJiten3 = strCode;
					else m_strJiten3 = null;
				}
				// 主要街路路線番号
				if (dt.Columns[i].ColumnName.CompareTo("GAIRO_N") == 0)
				{
					strCode = (string)dt.Rows[nRec][i];
					strCode = CTool.NullCheck(strCode);
					strCode = strCode.Trim();
					if (strCode.Length != 0) m_strGairoNo = strCode;
					else m_strGairoNo = null;
				}
			}
			// 市区町村コードを５桁で格納しておく
			m_strCode = string.Format("{0:00000}",nCityCode);

			// Always true, because every failure throws instead of returning false. The five-digit
			// format above pads 1234 to "01234" but leaves 123456 as six digits.
			return true;
		}
		/// <summary>
		/// SQL文字列リテラル用に引用符をエスケープする
		/// </summary>
		internal static string SqlText(string str)
		{
			// Doubles each single quote so the text stays inside one SQL literal, e.g. O'K becomes
			// O''K. A null argument throws, so the builders test for null before calling this,
			// except for m_strCode.
			return str.Replace("'", "''");
		}
		/// <summary>
		/// sql文でインサート
		/// </summary>
		public string GetInsertSQL()
		{
			// Writes 15 values in the listed column order. A null string becomes SQL null and
			// other strings are quoted and escaped. Doubles equal to 0 become '0.0', and other
			// doubles are quoted ToString output in the current culture. Shorts equal to 0 (LTP,
			// 用途地域, 時点修正率FLG) become null. ZName, LAY, Angle and Point are not written.
			string strSQL = "INSERT INTO M_RUIJI ( EL, XMAX, YMAX, XMIN, YMIN, LTP, JkoNo, 用途地域, 時点修正率1, 時点修正率2, 時点修正率3, 主要街路路線番号, 時点修正率FLG, LINKCODE, CODE ) VALUES ("
			+( m_strEL == null ? "null," : "'"+ SqlText(m_strEL) +"'," )
			+( m_dXMax == 0 ? "'0.0'," : "'"+ m_dXMax.ToString() +"',")
			+( m_dYMax == 0 ? "'0.0'," : "'"+ m_dYMax.ToString() +"',")
			+( m_dXMin == 0 ? "'0.0'," : "'"+ m_dXMin.ToString() +"',")
			+( m_dYMin == 0 ? "'0.0'," : "'"+ m_dYMin.ToString() +"',")
			+( m_sLPT == 0  ? "null," : "'"+ m_sLPT.ToString() +"',")
			+( m_strJkoNo == null ? "null," : "'"+ SqlText(m_strJkoNo.ToString()) +"',")
			+( m_sYouto == 0  ? "null," : "'"+ m_sYouto.ToString() +"',")
			+( m_strJiten1 == null ? "null," : "'"+ SqlText(m_strJiten1.ToString()) +"',")
			+( m_strJiten2 == null ? "null," : "'"+ SqlText(m_strJiten2.ToString()) +"',")
			+( m_strJiten3 == null ? "null," : "'"+ SqlText(m_strJiten3.ToString()) +"',")
			+( m_strGairoNo == null ? "null," : "'"+ SqlText(m_strGairoNo.ToString()) +"',")
			+( m_sJitenK == 0 ? "null,'" : "'"+ m_sJitenK.ToString() +"','")
			+ m_lLinkCode.ToString() +"','" 
			+ SqlText(m_strCode.ToString()) +"');";

			// The end of the statement always quotes LINKCODE and CODE. With JitenK 0, LinkCode 5
			// and Code "01234" it ends in null,'5','01234');
			return strSQL;
		}
		
		/// <summary>
		/// sql文でインサート
		/// </summary>
		public string GetInsertSQL2()
		{
			// Builds the same 15 values as GetInsertSQL but without a column list, so it works
			// only if M_RUIJI's columns are in exactly that order and there are 15 of them.
			string strSQL = "INSERT INTO M_RUIJI VALUES ("
			+( m_strEL == null ? "null," : "'"+ SqlText(m_strEL) +"'," )
			+( m_dXMax == 0 ? "'0.0'," : "'"+ m_dXMax.ToString() +"',")
			+( m_dYMax == 0 ? "'0.0'," : "'"+ m_dYMax.ToString() +"',")
			+( m_dXMin == 0 ? "'0.0'," : "'"+ m_dXMin.ToString() +"',")
			+( m_dYMin == 0 ? "'0.0'," : "'"+ m_dYMin.ToString() +"',")
			+( m_sLPT == 0  ? "null," : "'"+ m_sLPT.ToString() +"',")
			+( m_strJkoNo == null ? "null," : "'"+ SqlText(m_strJkoNo.ToString()) +"',")
			+( m_sYouto == 0  ? "null," : "'"+ m_sYouto.ToString() +"',")
			+( m_strJiten1 == null ? "null," : "'"+ SqlText(m_strJiten1.ToString()) +"',")
			+( m_strJiten2 == null ? "null," : "'"+ SqlText(m_strJiten2.ToString()) +"',")
			+( m_strJiten3 == null ? "null," : "'"+ SqlText(m_strJiten3.ToString()) +"',")
			+( m_strGairoNo == null ? "null," : "'"+ SqlText(m_strGairoNo.ToString()) +"',")
			+( m_sJitenK == 0 ? "null,'" : "'"+ m_sJitenK.ToString() +"','")
			+ m_lLinkCode.ToString() +"','" 
			+ SqlText(m_strCode.ToString()) +"');";

			return strSQL;
		}
		
	}
	/// <summary>
	/// データファイル取り込みクラス
	/// </summary>
	public class CImport
	{
		private string m_strFolderName;		// フォルダ名称
		
		/// <summary>
		/// The constructor does not set this, so it keeps the enum's default until ImportMode is
		/// assigned; IsImport ignores it.
		/// </summary>
		private InOutEnum	m_ioImport;			// データ取り込み
		private InOutEnum	m_ioRosen;			// 道路
		private InOutEnum	m_ioHyojun;			// 標準地
		private InOutEnum	m_ioRuiji;			// 類似地
		private InOutEnum	m_ioEtc;			// 行政区域
		/// <summary>
		/// Starts false because the constructor does not set it; IsImport ignores it too.
		/// </summary>
		private bool 		m_bBeforeDelete;	// データ取り込み前にデータベースにあるデータを削除

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CImport()
		{
			// Sets the four per-kind flags to ioNot, so IsImport returns false until at least one
			// of them is changed.
			m_strFolderName = null;
			m_ioRosen   = InOutEnum.ioNot;
			m_ioHyojun  = InOutEnum.ioNot;
			m_ioRuiji   = InOutEnum.ioNot;
			m_ioEtc     = InOutEnum.ioNot;
		}
		/// <summary>
		/// フォルダ名称
		/// </summary>
		public string FolderName { 
			get { return m_strFolderName;}
			set { m_strFolderName = value;}
		}
		/// <summary>
		/// データ取り込み
		/// </summary>
		public InOutEnum ImportMode { 
			get { return m_ioImport;}
			set { m_ioImport = value;}
		}
		/// <summary>
		/// 道路
		/// </summary>
		public InOutEnum ImportRosen { 
			get { return m_ioRosen;}
			set { m_ioRosen = value;}
		}
		/// <summary>
		/// 標準地
		/// </summary>
		public InOutEnum ImportHyojun { 
			get { return m_ioHyojun;}
			set { m_ioHyojun = value;}
		}
		/// <summary>
		/// 類似地
		/// </summary>
		public InOutEnum ImportRuiji { 
			get { return m_ioRuiji;}
			set { m_ioRuiji = value;}
		}
		/// <summary>
		/// 行政区域
		/// </summary>
		public InOutEnum ImportEtc { 
			get { return m_ioEtc;}
			set { m_ioEtc = value;}
		}
		/// <summary>
		/// データ取り込み前にデータベースにあるデータを削除
		/// </summary>
		public bool BeforeDelete { 
			get { return m_bBeforeDelete;}
			set { m_bBeforeDelete = value;}
		}		
		/// <summary>
		/// データ取り込みが道路，標準地，類似地のいずれかを取り込むか調べる
		/// </summary>
		/// <returns>result</returns>
		public bool IsImport()
		{
			// Returns true as soon as any of Rosen, Hyojun, Ruiji or Etc differs from ioNot;
			// setting only Etc is enough. ImportMode, BeforeDelete and FolderName do not affect
			// the result.
			if (m_ioRosen == InOutEnum.ioNot && m_ioHyojun == InOutEnum.ioNot 
				&& m_ioRuiji == InOutEnum.ioNot && m_ioEtc == InOutEnum.ioNot)
			{
				return false;
			}
			return true;
		}
	}
}
