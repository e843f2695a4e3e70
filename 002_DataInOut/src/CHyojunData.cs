/*
 * Holds one standard residential-site record read from a DataTable row and turns it into INSERT
 * statements for the M_HYOJN table. SetData walks the row's columns by name, trims each cell,
 * converts it to the field's type and maps empty cells to null or a default. It also builds the
 * zero-padded region code, so it must run before GetInsertSQL or GetInsertSQL2, which call
 * ToString on that code. The three builders read the same fields but differ: GetInsertSQL names
 * every column, GetInsertSQL2 relies on the table's own column order, and GetInsertSQL3 lists only
 * fields that carry a value. LinkCode is never read from the row; unless set through its property,
 * 0 is written.
 */
#region 使用ライブラリの定義

using System;
using System.Data;
using System.Collections;

#endregion

namespace Data_In_Out
{
	/// <summary>
	/// 機　　能： 標準地処理クラス
	/// 詳　　細： 
	/// 作　　成： 2002/10/16
	/// 
	/// 更　　新： 
	/// </summary>
	public class CHyojunData
	{
		#region　クラス変数

		/// <summary>
		/// Exposed through Elements; nothing in this class adds to it or writes it to SQL.
		/// </summary>
		ArrayList m_al;						// 要素配列

		string m_strEL;						// EL
		string m_strZName;					// ZNAME
		double m_dXMax;						// 外接右
		double m_dYMax;						// 外接左
		double m_dXMin;						// 外接上
		double m_dYMin;						// 外接下

		/// <summary>
		/// Filled from the LTP column, or from the standard-site flag when that column left it at
		/// 0.
		/// </summary>
		short m_sLPT;						// LPT
		short m_sLAY;						// LAY
		double m_dAngle;					// ANG

		/// <summary>
		/// Filled from the POINT column but not written by any of the SQL builders, like LPT, LAY
		/// and ANG.
		/// </summary>
		short m_sPoint;						// 有効ポイント

		string m_strHyotkNo;				// 標準宅地番号
		/// <summary>
		/// SetData stores 2 here when the HYOTK_F cell is empty; 0 (the constructor value) is
		/// written to SQL as null.
		/// </summary>
		short m_sHyotkFlg;					// 標準宅地フラグ
		string m_strSyozai;					// 所在地
		short m_sYouto;						// 用途地域
		string m_strHyotaKakaku;			// 標準宅地価格
	
		short m_sJitenK;					// 時点修正フラグ
		string m_strJiten1;					// 時点修正率
		string m_strJiten2;					// 時点修正率
		string m_strJiten3;					// 時点修正率
		string m_strJitenK1;				// 時点修正価格
		string m_strJitenK2;				// 時点修正価格
		string m_strJitenK3;				// 時点修正価格
		
		string m_strJyouNo;					// 状況類似番号

		/// <summary>
		/// SetData never sets this; only the LinkCode property does.
		/// </summary>
		long m_lLinkCode;					// 傾向線生成用リンク

		/// <summary>
		/// SetData builds this from the city code; GetInsertSQL and GetInsertSQL2 call ToString on
		/// it, so it must not be null when they run.
		/// </summary>
		string m_strCode;					// 地域コード

		#endregion

		#region　メソッド

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CHyojunData()
		{
			// The list starts empty so Elements never returns null unless a caller assigns null.
			m_al = new ArrayList();	// 要素配列

			m_strEL =  null;					// EL
			m_strZName = null;				// ZNAME
			m_dXMax = 0;						// 外接右
			m_dYMax = 0;						// 外接左
			m_dXMin = 0;						// 外接上
			m_dYMin = 0;						// 外接下
			m_sLPT = 0;						// LPT
			m_sLAY = 0;						// LAY
			m_dAngle = 0;					// ANG
			m_sPoint = 0;						// 有効ポイント
			// Strings start as null so that a builder writes SQL null for any field SetData never
			// reached.
			m_strHyotkNo = null;				// 標準宅地番号
			// Unlike SetData's empty-cell default of 2, a fresh object keeps 0 here, which the
			// builders turn into SQL null.
			m_sHyotkFlg = 0;					// 標準宅地フラグ
			m_strSyozai = null;				// 所在地
			m_sYouto = 0;						// 用途地域
			m_strHyotaKakaku = null;			// 標準宅地価格
			
			m_sJitenK = 0;						// 時点修正フラグ
			m_strJiten1 =  null;				// 時点修正率
			m_strJiten2 =  null;				// 時点修正率
			m_strJiten3 =  null;				// 時点修正率
			m_strJitenK1 = null;				// 時点修正価格
			m_strJitenK2 = null;				// 時点修正価格
			m_strJitenK3 = null;				// 時点修正価格
			m_strJyouNo = null;				// 状況類似番号

			// Stays 0 unless the LinkCode setter is called; SetData does not touch it.
			m_lLinkCode = 0;  					// 傾向線生成用リンク

			// A null code here makes GetInsertSQL and GetInsertSQL2 throw until SetData or the
			// Code setter runs.
			m_strCode = null;					// 地域コード
		}

		#region アクセサ

		/// <summary>
		/// EL プロパティ
		/// </summary>
		public string EL
		{
			get
			{
				return m_strEL;
			}
			set
			{
				m_strEL = value;
			}
		}

		/// <summary>
		/// ZNAME プロパティ
		/// </summary>
		public string ZNAME
		{
			get
			{
				return m_strZName;
			}
			set
			{
				m_strZName = value;
			}
		}

		/// <summary>
		/// XMAX プロパティ
		/// </summary>
		public double XMAX
		{
			get
			{
				return m_dXMax;
			}
			set
			{
				m_dXMax = value;
			}
		}

		/// <summary>
		/// YMAX プロパティ
		/// </summary>
		public double YMAX
		{
			get
			{
				return m_dYMax;
			}
			set
			{
				m_dYMax = value;
			}
		}

		/// <summary>
		/// XMIN プロパティ
		/// </summary>
		public double XMIN
		{
			get
			{
				return m_dXMin;
			}
			set
			{
				m_dXMin = value;
			}
		}

		/// <summary>
		/// YMIN プロパティ
		/// </summary>
		public double YMIN
		{
			get
			{
				return m_dYMin;
			}
			set
			{
				m_dYMin = value;
			}
		}

		/// <summary>
		/// LPT プロパティ
		/// </summary>
		public short LPT
		{
			get
			{
				return m_sLPT;
			}
			set
			{
				m_sLPT = value;
			}
		}

		/// <summary>
		/// LAY プロパティ
		/// </summary>
		public short LAY
		{
			get
			{
				return m_sLAY;
			}
			set
			{
				m_sLAY = value;
			}
		}

		/// <summary>
		/// Angle プロパティ
		/// </summary>
		public double Angle
		{
			get
			{
				return m_dAngle;
			}
			set
			{
				m_dAngle = value;
			}
		}

		/// <summary>
		/// 有効ポイント プロパティ
		/// </summary>
		public short Point
		{
			get
			{
				return m_sPoint;
			}
			set
			{
				m_sPoint = value;
			}
		}

		/// <summary>
		/// 標準宅地番号 プロパティ
		/// </summary>
		public string HyotkNo
		{
			get
			{
				return m_strHyotkNo;
			}
			set
			{
				m_strHyotkNo = value;
			}
		}

		/// <summary>
		/// 標準宅地フラグ プロパティ
		/// </summary>
		public short HyotkFlg
		{
			get
			{
				return m_sHyotkFlg;
			}
			set
			{
				m_sHyotkFlg = value;
			}
		}

		/// <summary>
		/// 住所 プロパティ
		/// </summary>
		public string Syozai
		{
			get
			{
				return m_strSyozai;
			}
			set
			{
				m_strSyozai = value;
			}
		}

		/// <summary>
		/// 用途地域 プロパティ
		/// </summary>
		public short Youto
		{
			get
			{
				return m_sYouto;
			}
			set
			{
				m_sYouto = value;
			}
		}

		/// <summary>
		/// 標準宅地価格 プロパティ
		/// </summary>
		public string HyotaKakaku
		{
			get
			{
				return m_strHyotaKakaku;
			}
			set
			{
				m_strHyotaKakaku = value;
			}
		}

		/// <summary>
		/// 時点修正フラグ プロパティ
		/// </summary>
		public short JitenK
		{
			get
			{
				return m_sJitenK;
			}
			set
			{
				m_sJitenK = value;
			}
		}
	

		/// <summary>
		/// 時点修正率 プロパティ
		/// </summary>
		public string Jiten1
		{
			get
			{
				return m_strJiten1;
			}
			set
			{
				m_strJiten1 = value;
			}
		}

		public string Jiten2
		{
			get
			{
				return m_strJiten2;
			}
			set
			{
				m_strJiten2 = value;
			}
		}

		public string Jiten3
		{
			get
			{
				return m_strJiten3;
			}
			set
			{
				m_strJiten3 = value;
			}
		}

		/// <summary>
		/// 時点修正価格 プロパティ
		/// </summary>
		public string JitenK1
		{
			get
			{
				return m_strJitenK1;
			}
			set
			{
				m_strJitenK1 = value;
			}
		}

		public string JitenK2
		{
			get
			{
				return m_strJitenK2;
			}
			set
			{
				m_strJitenK2 = value;
			}
		}

		public string JitenK3
		{
			get
			{
				return m_strJitenK3;
			}
			set
			{
				m_strJitenK3 = value;
			}
		}

		/// <summary>
		/// 状況類似番号 プロパティ
		/// </summary>
		public string JyouNo
		{
			get
			{
				return m_strJyouNo;
			}
			set
			{
				m_strJyouNo = value;
			}
		}

		/// <summary>
		/// 配列 プロパティ
		/// </summary>
		public ArrayList Elements
		{
			// Returns the list itself, so changes made by the caller show up in this object.
			get
			{
				return m_al;
			}
			set
			{
				// Stores the caller's list reference; later changes by either side are shared.
				m_al = value;
			}
		}

		/// <summary>
		/// LinkCode プロパティ
		/// </summary>
		public long LinkCode
		{
			get
			{
				return m_lLinkCode;
			}
			// The only way to give the record a link code; every builder writes it as a quoted
			// number.
			set
			{
				m_lLinkCode = value;
			}
		}

		/// <summary>
		/// 地域コード プロパティ
		/// </summary>
		public string Code
		{
			get
			{
				return m_strCode;
			}
			// Setting this replaces the value SetData derived from the city code.
			set
			{
				m_strCode = value;
			}
		}

		#endregion

		/// <summary>
		/// 標準宅地テーブルの値をセットする
		/// </summary>
		/// <param name="dt">標準宅地データテーブル</param>
		/// <param name="nRec">データレコード数</param>
		/// <returns></returns>
		public bool SetData(DataTable dt, int nRec, int nCityCode)
		{
			// Each matched column is read, passed through CTool.NullCheck, trimmed, then
			// converted; an empty result maps to null for strings or a default for numbers.
			string str;

			// Used only for SYOZAI, whose single quotes are removed before storage.
			string strQuot = "'"; 
			
			// Columns are matched by name with a case-sensitive String.Compare; a column with any
			// other name is skipped, and a field whose column is absent keeps its current value.
			for( int i = 0; i < dt.Columns.Count; i++ )
			{
				if( String.Compare(dt.Columns[i].ColumnName, "EL") == 0 )
				{
					// The cast expects the cell to hold a string; a cell of any other type, DBNull
					// included, raises InvalidCastException here.
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
					
			
					if( str.Length > 0 )
					{
						m_strEL = str;
					}
					else
					{
						m_strEL = null;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "ZNAME") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
					
					if( str.Length > 0 )
					{
						#region 文字列長常チェック

						// Keeps at most 30 characters: a 35-character name becomes its first 30,
						// then trailing spaces from the cut are trimmed; a 30-character name
						// passes through whole.
						if( str.Length >= 31 )
						{
							m_strZName = str.Substring( 0, 30 ).Trim();
						}
						else
						{
							m_strZName = str;
						}

						#endregion
					}
					else
					{
						m_strZName = null;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "XMAX") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
					
			
					if( str.Length > 0 )
					{
						m_dXMax = Convert.ToDouble( str );
					}
					else
					{
						m_dXMax = 0;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "YMAX") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
					
					if( str.Length > 0 )
					{
						m_dYMax = Convert.ToDouble( str );
					}
					else
					{
						m_dYMax = 0;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "XMIN") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_dXMin = Convert.ToDouble( str );
					}
					else
					{
						m_dXMin = 0;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "YMIN") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_dYMin = Convert.ToDouble( str );
					}
					else
					{
						m_dYMin = 0;
					}
					continue;
				}
				// The LTP column fills the field behind the LPT property.
				if( String.Compare(dt.Columns[i].ColumnName, "LTP") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						// Convert.ToInt16 throws OverflowException outside -32768 to 32767, for
						// example on "40000", and the exception leaves SetData.
						m_sLPT = Convert.ToInt16( str );
					}
					else
					{
						m_sLPT = 0;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "LAY") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_sLAY = Convert.ToInt16( str );
					}
					else
					{
						m_sLAY = 0;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "ANG") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_dAngle = Convert.ToDouble( str );
					}
					else
					{
						m_dAngle = 0;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "POINT") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_sPoint = Convert.ToInt16( str );
					}
					else
					{
						m_sPoint = 0;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "HYOTK_N") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_strHyotkNo = str;
					}
					else
					{
						m_strHyotkNo = null;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "HYOTK_F") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_sHyotkFlg = Convert.ToInt16( str );
						// LPT and LAY inherit the flag only while still 0, so the result depends
						// on column order: if LTP holds 3 and comes first, it stays 3; if LTP
						// comes after HYOTK_F, its value overwrites the flag copied here.
						if( m_sLPT == 0 )
						{
							m_sLPT = m_sHyotkFlg;
						}
						if( m_sLAY == 0 )
						{
							m_sLAY = m_sHyotkFlg;
						}
					}
					else
					{
						// An empty flag defaults to 2, and that 2 is also copied into LPT and LAY
						// when they are still 0.
						m_sHyotkFlg = 2;
						if( m_sLPT == 0 )
						{
							m_sLPT = m_sHyotkFlg;
						}
						if( m_sLAY == 0 )
						{
							m_sLAY = m_sHyotkFlg;
						}
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "SYOZAI") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						// All single quotes are stripped, so "a'b" is stored as "ab".
						m_strSyozai = str.Replace( strQuot, "" );
					}
					else
					{
						m_strSyozai = null;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "YOUTO") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_sYouto = Convert.ToInt16( str );
					}
					else
					{
						m_sYouto = 0;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "HYOTA_K") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						// The price is kept as trimmed text, not converted to a number.
						m_strHyotaKakaku = str;
					}
					else
					{
						m_strHyotaKakaku = null;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "JITEN_K") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						// A flag of 0, whether read or defaulted, is later written to SQL as null.
						m_sJitenK = Convert.ToInt16( str );
					}
					else
					{
						m_sJitenK = 0;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "JITEN_1") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_strJiten1 = str;
					}
					else
					{
						m_strJiten1 = null;
					}
					continue;
				}
				// The HYOTA_K_J1 column fills the first time-corrected price; JITEN_n columns hold
				// the rates.
				if( String.Compare(dt.Columns[i].ColumnName, "HYOTA_K_J1") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_strJitenK1 = str;
					}
					else
					{
						m_strJitenK1 = null;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "JITEN_2") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_strJiten2 = str;
					}
					else
					{
						m_strJiten2 = null;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "HYOTA_K_J2") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_strJitenK2 = str;
					}
					else
					{
						m_strJitenK2 = null;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "JITEN_3") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_strJiten3 = str;
					}
					else
					{
						m_strJiten3 = null;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "HYOTA_K_J3") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();
			
					if( str.Length > 0 )
					{
						m_strJitenK3 = str;
					}
					else
					{
						m_strJitenK3 = null;
					}
					continue;
				}
				if( String.Compare(dt.Columns[i].ColumnName, "JYOU") == 0 )
				{
					str = (string)dt.Rows[nRec][i];
					str = CTool.NullCheck( str );
					str = str.Trim();

					// Trimming again changes nothing, since str was already trimmed above.
					if( str.Trim().Length > 0 )
					{
						m_strJyouNo = str;
					}
					else
					{
						m_strJyouNo = null;
					}
					continue;
				}
			}
			
			// 地域コード取得
			m_strCode = String.Format("{0:00000}", nCityCode);

			// Every path that finishes returns true; conversion errors leave the method as
			// exceptions instead of a false result.
			return true;
		}

		/// <summary>
		/// 標準宅地情報テーブルレコード追加SQL作成
		/// </summary>
		/// <returns>SQL文文字列</returns>
		public string GetInsertSQL()
		{
			// Builds a statement with an explicit list of 21 columns and 21 values in matching
			// order, so the result does not depend on the table's physical column order.
			string strSql;
			
																//[00] INSERT INTO M_HYOJN 
			strSql = "INSERT INTO M_HYOJN (";
																//[01] ( 
																//[02] EL, 
			strSql += "EL,";	
			strSql += "ZNAME,";
			strSql += "XMAX,";
			strSql += "YMAX,";
			strSql += "XMIN,";
			strSql += "YMIN,";
			strSql += "標準宅地番号,";
			strSql += "基準宅地FLG,";
			strSql += "住所,";
			strSql += "地区区分,";
			strSql += "価格,";
			strSql += "時点修正率FLG,";
			strSql += "時点修正率1,";
			strSql += "時点修正1価格,";
			strSql += "時点修正率2,";
			strSql += "時点修正2価格,";
			strSql += "時点修正率3,";
			strSql += "時点修正3価格,";
			strSql += "状況類似番号,";
			strSql += "LINKCODE,";
			strSql += "CODE";


			strSql += ") VALUES (";

			if( m_strEL != null )
			{
				// Non-null strings go through CRuijiData.SqlText and are wrapped in single quotes;
				// null fields become the SQL keyword null.
				strSql += "'" + CRuijiData.SqlText( m_strEL ) + "',";
			}
			else
			{
				strSql += "null,";
			}
			
			if( m_strZName != null )
			{
				strSql += "'" + CRuijiData.SqlText( m_strZName ) + "',";
			}
			else
			{
				strSql += "null,";
			}
			
			// The four bounds are always written, as quoted text from double.ToString in the
			// current culture; an unset bound is written as '0', not null.
			strSql += "'" + m_dXMax.ToString() + "','";
			strSql += m_dYMax.ToString() + "','";
			strSql += m_dXMin.ToString() + "','";
			strSql += m_dYMin.ToString() + "',";

			if( m_strHyotkNo != null )
			{
				strSql += "'" + CRuijiData.SqlText( m_strHyotkNo ) + "',";
			}
			else
			{
				strSql += "null,";
			}

			// Short fields equal to 0 are written as null, so a stored 0 and an unset value look
			// the same in the table.
			if( m_sHyotkFlg != 0 )
			{
				strSql += "'" + m_sHyotkFlg.ToString() + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strSyozai != null )
			{
				strSql += "'" + CRuijiData.SqlText( m_strSyozai ) + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_sYouto != 0 )
			{
				strSql += "'" + m_sYouto.ToString() + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strHyotaKakaku != null )
			{
				strSql += "'" + CRuijiData.SqlText( m_strHyotaKakaku ) + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_sJitenK != 0 )
			{
				strSql += "'" + m_sJitenK.ToString() + "',";
			}
			else
			{
				strSql += "null,";
			}

			// Rates and prices alternate here (rate 1, price 1, rate 2, and so on), matching the
			// order of the column list above.
			if( m_strJiten1 != null )
			{
				strSql += "'" + CRuijiData.SqlText( m_strJiten1 ) + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strJitenK1 != null )
			{
				strSql += "'" + CRuijiData.SqlText( m_strJitenK1 ) + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strJiten2 != null )
			{
				strSql += "'" + CRuijiData.SqlText( m_strJiten2 ) + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strJitenK2 != null )
			{
				strSql += "'" + CRuijiData.SqlText( m_strJitenK2 ) + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strJiten3 != null )
			{
				strSql += "'" + CRuijiData.SqlText( m_strJiten3 ) + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strJitenK3 != null )
			{
				strSql += "'" + CRuijiData.SqlText( m_strJitenK3 ) + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strJyouNo != null )
			{
				strSql += "'" + CRuijiData.SqlText( m_strJyouNo ) + "',";
			}
			else
			{
				strSql += "null,";
			}

			// LINKCODE is always written, as '0' when the property was never set.
			strSql += "'" + m_lLinkCode.ToString() + "'";

			// Throws NullReferenceException if m_strCode is null, which is why SetData or the Code
			// setter must run first.
			strSql += ",'" + m_strCode.ToString() + "'";

																//[16] ;
			strSql += ");";

			return strSql;
		}
		
		/// <summary>
		/// Builds a statement without a column list, so its 21 values map to M_HYOJN's columns by
		/// position; the value order here puts all three rates, then the similar-area number, then
		/// the three prices.
		/// </summary>
		public string GetInsertSQL2()
		{
			string strSql;
			
																//[00] INSERT INTO M_HYOJN 
			strSql = "INSERT INTO M_HYOJN VALUES (";

			if( m_strEL != null )
			{
				// String values are placed between quotes as they are, without the
				// CRuijiData.SqlText pass used by GetInsertSQL.
				strSql += "'" + m_strEL + "',";
			}
			else
			{
				strSql += "null,";
			}
			
			if( m_strZName != null )
			{
				strSql += "'" + m_strZName + "',";
			}
			else
			{
				strSql += "null,";
			}
			
			strSql += "'" + m_dXMax.ToString() + "','";
			strSql += m_dYMax.ToString() + "','";
			strSql += m_dXMin.ToString() + "','";
			strSql += m_dYMin.ToString() + "',";

			if( m_strHyotkNo != null )
			{
				strSql += "'" + m_strHyotkNo + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_sHyotkFlg != 0 )
			{
				strSql += "'" + m_sHyotkFlg.ToString() + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strSyozai != null )
			{
				strSql += "'" + m_strSyozai + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_sYouto != 0 )
			{
				strSql += "'" + m_sYouto.ToString() + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strHyotaKakaku != null )
			{
				strSql += "'" + m_strHyotaKakaku + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_sJitenK != 0 )
			{
				strSql += "'" + m_sJitenK.ToString() + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strJiten1 != null )
			{
				strSql += "'" + m_strJiten1 + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strJiten2 != null )
			{
				strSql += "'" + m_strJiten2 + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strJiten3 != null )
			{
				strSql += "'" + m_strJiten3 + "',";
			}
			else
			{
				strSql += "null,";
			}

			// In this builder the similar-area number comes before the three time-corrected
			// prices, unlike GetInsertSQL's order.
			if( m_strJyouNo != null )
			{
				strSql += "'" + m_strJyouNo + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strJitenK1 != null )
			{
				strSql += "'" + m_strJitenK1 + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strJitenK2 != null )
			{
				strSql += "'" + m_strJitenK2 + "',";
			}
			else
			{
				strSql += "null,";
			}

			if( m_strJitenK3 != null )
			{
				strSql += "'" + m_strJitenK3 + "',";
			}
			else
			{
				strSql += "null,";
			}

			strSql += "'" + m_lLinkCode.ToString() + "'";

			// Throws NullReferenceException if m_strCode is null, as in GetInsertSQL.
			strSql += ",'" + m_strCode.ToString() + "'";

																//[16] ;
			strSql += ");";

			return strSql;
		}
		
		/// <summary>
		/// Builds the column list and value list side by side, adding a column only when its field
		/// has a value, then appends LINKCODE and CODE unconditionally; unlike the other builders,
		/// no trailing semicolon is added.
		/// </summary>
		public string GetInsertSQL3()
		{
			string strSql;
			// Both parts start null; appending to a null string treats it as empty, so they begin
			// as "(" and "VALUES (".
			string strSql1 = null;
			string strSql2 = null;

			strSql = "INSERT INTO M_HYOJN ";

			strSql1 += "(";
			strSql2 += "VALUES (";

			if( m_strEL != null )
			{
				strSql1 += "EL,";
				// EL and SYOZAI are formatted as they are here, while the other string fields go
				// through CRuijiData.SqlText.
				strSql2 += string.Format( "'{0}',", m_strEL );
			}

			if( m_strZName != null )
			{
				strSql1 += "ZNAME,";
				strSql2 += string.Format( "'{0}',", CRuijiData.SqlText( m_strZName ) );
			}

			// double.ToString never returns null, so the four bounds are always included, even
			// when 0.
			if( m_dXMax.ToString() != null )
			{
				strSql1 += "XMAX,";
				strSql2 += string.Format( "'{0}',", m_dXMax );
			}
			
			if( m_dYMax.ToString() != null )
			{
				strSql1 += "YMAX,";
				strSql2 += string.Format( "'{0}',", m_dYMax );
			}
			
			if( m_dXMin.ToString() != null )
			{
				strSql1 += "XMIN,";
				strSql2 += string.Format( "'{0}',", m_dXMin );
			}

			if( m_dYMin.ToString() != null )
			{
				strSql1 += "YMIN,";
				strSql2 += string.Format( "'{0}',", m_dYMin );
			}

			if( m_strHyotkNo != null )
			{
				strSql1 += "標準宅地番号,";
				strSql2 += string.Format( "'{0}',", CRuijiData.SqlText( m_strHyotkNo ) );
			}

			// The ToString test always passes; only a nonzero flag adds the column.
			if( m_sHyotkFlg.ToString() != null && m_sHyotkFlg != 0 )
			{
				strSql1 += "基準宅地FLG,";
				strSql2 += string.Format( "'{0}',", m_sHyotkFlg );
			}

			if( m_strSyozai != null )
			{
				strSql1 += "住所,";
				strSql2 += string.Format( "'{0}',", m_strSyozai );
			}

			if( m_sYouto.ToString() != null && m_sYouto != 0 )
			{
				strSql1 += "地区区分,";
				strSql2 += string.Format( "'{0}',", m_sYouto );
			}

			if( m_strHyotaKakaku != null )
			{
				strSql1 += "価格,";
			 	strSql2 += string.Format( "'{0}',", CRuijiData.SqlText( m_strHyotaKakaku ) );
			}

			if( m_sJitenK.ToString() != null && m_sJitenK != 0 )
			{
				strSql1 += "時点修正率FLG,";
				strSql2 += string.Format( "'{0}',", m_sJitenK );
			}

			if( m_strJiten1 != null )
			{
				strSql1 += "時点修正率1,";
				strSql2 += string.Format( "'{0}',", CRuijiData.SqlText( m_strJiten1 ) );
			}

			if( m_strJiten2 != null )
			{
				strSql1 += "時点修正率2,";
				strSql2 += string.Format( "'{0}',", CRuijiData.SqlText( m_strJiten2 ) );
			}

			if( m_strJiten3 != null )
			{
				strSql1 += "時点修正率3,";
				strSql2 += string.Format( "'{0}',", CRuijiData.SqlText( m_strJiten3 ) );
			}
			
			if( m_strJyouNo != null )
			{
				strSql1 += "状況類似番号,";
				strSql2 += string.Format( "'{0}',", CRuijiData.SqlText( m_strJyouNo ) );
			}
						
			if( m_strJitenK1 != null )
			{
				strSql1 += "時点修正1価格,";
				strSql2 += string.Format( "'{0}',", CRuijiData.SqlText( m_strJitenK1 ) );
			}

			if( m_strJitenK2 != null )
			{
				strSql1 += "時点修正2価格,";
				strSql2 += string.Format( "'{0}',", CRuijiData.SqlText( m_strJitenK2 ) );
			}

			if( m_strJitenK3 != null )
			{
				strSql1 += "時点修正3価格,";
				strSql2 += string.Format( "'{0}',", CRuijiData.SqlText( m_strJitenK3 ) );
			}

			strSql1 += "LINKCODE,";
			strSql1 += "CODE) ";

			// With only EL "A" set, zero bounds, link 0 and code "00123", the result is INSERT
			// INTO M_HYOJN (EL,XMAX,YMAX,XMIN,YMIN,LINKCODE,CODE) VALUES
			// ('A','0','0','0','0','0','00123'); a null code formats as '' instead of throwing.
			strSql2 += string.Format( "'{0}','{1}')", m_lLinkCode, m_strCode );

			strSql = strSql + strSql1 + strSql2;
			return strSql;
		}
		#endregion
	}
}
