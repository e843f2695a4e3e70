/*
 * Holds one record of road-price block data and moves it between a DataTable row and several
 * output forms. SetData fills the private fields by matching column names in one row, turning
 * blank cells into null for text and into 0, 2 or -1 for numbers. GetInsertSQL and GetInsertSQL2
 * build an INSERT for M_ROSEN from those fields. SetFields fills a 23-slot value array from the
 * same fields, and Add fills a DataRow by position. The city code string starts as null and both
 * SQL builders call ToString on it, so SetData or the Code setter must run before either builder.
 * The link code is set only through its property.
 */
using System;
using System.Data;					// for DataTableクラス
using System.Collections;   		// ArrayList
using ADODB;
namespace Data_In_Out
{
	/// <summary>
	/// 路線価区画データ（CRosenDataクラス）
	/// </summary>
	public class CRosenData
	{
		// 変数の初期化
		public CRosenData()
		{
			// Elements starts as an empty list rather than null; nothing else in this class reads
			// or fills it.
			m_al = new ArrayList();
			m_strEL = null;
			m_strZName = null;
			// Numeric fields start at 0, not the -1 that SetData stores for empty price and rate
			// cells. An instance never passed through SetData therefore has its prices written by
			// SetFields, which only skips -1, but skipped by Add, which skips 0.
			m_dXMax = 0d;
			m_dYMax = 0d;
			m_dXMin = 0d;
			m_dYMin = 0d;
			m_strRosenNo = null;
			m_byGairo = 0;
			m_lRosenKa = 0;
			m_strYouto = null;
			m_strJitenFlg = null;
			m_strJiten1 = null;
			m_strJiten2 = null;
			m_strJiten3 = null;
			m_strRuiji = null;
			m_dKakusa = 0d;
			m_dNewRosenKa = 0d;
			m_dChosei = 0d;
			m_lJiten1 = 0;
			m_lJiten2 = 0;
			m_lJiten3 = 0;
			m_lLinkCode = 0;
			m_strCode = null;
		}

		// EL
		public string EL
		{
			get{ return m_strEL; }
			set{ m_strEL = value; }
		}
		// Zname
		public string ZNAME
		{
			get{ return m_strZName; }
			set{ m_strZName = value; }
		}
		// XMAX
		public double XMAX
		{
			get{ return m_dXMax; }
			set{ m_dXMax = value; }
		}
		// YMAX
		public double YMAX
		{
			get{ return m_dYMax; }
			set{ m_dYMax = value; }
		}
		// XMIN
		public double XMIN
		{
			get{ return m_dXMin; }
			set{ m_dXMin = value; }
		}
		// YMIN
		public double YMIN
		{
			get{ return m_dYMin; }
			set{ m_dYMin = value; }
		}
		// RosenNo
		public string RosenNo
		{
			get{ return m_strRosenNo; }
			set{ m_strRosenNo = value; }
		}
		// GairoFlg
		public byte GairoFlg
		{
			get{ return m_byGairo; }
			set{ m_byGairo = value; }
		}
		// RosenKa
		public long RosenKa
		{
			get{ return m_lRosenKa; }
			set{ m_lRosenKa = value; }
		}
		// Youto
		public string Youto
		{
			get{ return m_strYouto; }
			set{ m_strYouto = value; }
		}
		// JitenFlg
		public string JitenFlg
		{
			get{ return m_strJitenFlg; }
			set{ m_strJitenFlg = value; }
		}
		// Jiten1
		public string Jiten1
		{
			get{ return m_strJiten1; }
			set{ m_strJiten1 = value; }
		}
		// Jiten2
		public string Jiten2
		{
			get{ return m_strJiten2; }
			set{ m_strJiten2 = value; }
		}
		// Jiten3
		public string Jiten3
		{
			get{ return m_strJiten3; }
			set{ m_strJiten3 = value; }
		}
		// Ruiji
		public string Ruiji
		{
			get{ return m_strRuiji; }
			set{ m_strRuiji = value; }
		}
		// Kakusa
		public double Kakusa
		{
			get{ return m_dKakusa; }
			set{ m_dKakusa = value; }
		}
		// NewRosenKa
		public double NewRosenKa
		{
			get{ return m_dNewRosenKa; }
			set{ m_dNewRosenKa = value; }
		}
		// Chosei
		public double Chosei
		{
			get{ return m_dChosei; }
			set{ m_dChosei = value; }
		}
		// JitenKa1
		public long JitenKa1
		{
			get{ return m_lJiten1; }
			set{ m_lJiten1 = value; }
		}
		// JitenKa2
		public long JitenKa2
		{
			get{ return m_lJiten2; }
			set{ m_lJiten2 = value; }
		}
		// JitenKa3
		public long JitenKa3
		{
			get{ return m_lJiten3; }
			set{ m_lJiten3 = value; }
		}
		// Elements
		public ArrayList Elements
		{
			// The getter hands out the list object this instance holds, so changes a caller makes
			// to it show up here.
			get{ return m_al; }
			set{ m_al = value; }
		}
		// LinkCode
		public long LinkCode
		{
			// SetData reads no column for this value, so it stays 0 unless a caller sets it here;
			// every output method writes it unconditionally.
			get{ return m_lLinkCode; }
			set{ m_lLinkCode = value; }
		}
		// Code
		public string Code
		{
			get{ return m_strCode; }
			set{ m_strCode = value; }
		}
		/// <summary>
		/// Dataから情報をセット
		/// </summary>
		/// <param name="dt">路線価区画データが入っているTable</param>
		/// <param name="nRec">行のインデックス</param>
		/// <param name="nCityCode">市区町村コード</param>
		/// <returns>セット出来ればtrue</returns>
		public bool SetData( DataTable dt, int nRec, int nCityCode )
		{
			string strData;

			// Walks every column and acts on its exact, case-sensitive name. Columns with other
			// names are ignored. A column missing from the table leaves its field at whatever it
			// held before the call, including a value left by an earlier SetData on the same
			// object.
			for( int i = 0; i < dt.Columns.Count; i++ ) 
			{
				if( dt.Columns[i].ColumnName.CompareTo( "EL" ) == 0 ) 
				{
					// Each cell is converted to string, so an empty database value reads as empty
					// text and a numeric cell as its text form.
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					// Blank text, including text of only spaces, is empty after trimming and
					// stores null, so text fields never hold an empty string.
					if( strData.Length != 0 ) 
					{
						m_strEL = strData;
					}
					else
					{
						m_strEL = null;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "ZNAME" ) == 0 )
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						m_strZName = strData;
					}
					else
					{
						m_strZName = null;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "XMAX" ) == 0 )
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						// Non-numeric text throws out of SetData here. An empty cell gives 0,
						// which every output method treats as missing: the SQL writes '0.0' and
						// the array and row fillers skip the slot.
						m_dXMax = Convert.ToDouble( strData );
					}
					else
					{
						m_dXMax = 0d;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "YMAX" ) == 0 )
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						m_dYMax = Convert.ToDouble( strData );
					}
					else
					{
						m_dYMax = 0d;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "XMIN" ) == 0 )
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						m_dXMin = Convert.ToDouble( strData );
					}
					else
					{
						m_dXMin = 0d;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "YMIN" ) == 0 )
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						m_dYMin = Convert.ToDouble( strData );
					}
					else
					{
						m_dYMin = 0d;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "ROSEN_N" ) == 0 )
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						m_strRosenNo = strData;
					}
					else
					{
						m_strRosenNo = null;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "GAIRO_F" ) == 0 )
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						// Convert.ToByte accepts only whole-number text from 0 to 255; text such
						// as 1.0 or 300 throws out of SetData.
						m_byGairo = Convert.ToByte( strData );
					}
					else
					{
						// Unlike the other numeric columns, an empty GAIRO_F becomes 2 rather than
						// 0 or -1, so every output method writes it as a real value.
						m_byGairo = 2;			// default は OK
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "ROSEN_K" ) == 0 )
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						// Integer text is parsed directly. Text with a decimal point goes through
						// double first, and Convert.ToInt32 rounds to the nearest whole number
						// with halves going to even: 1234.6 gives 1235 and 1234.5 gives 1234. Both
						// paths throw on values outside the int range even though the field is a
						// long.
						if( strData.IndexOf( '.' ) < 0 ) 
						{
							m_lRosenKa = Convert.ToInt32( strData );
						}
						else
						{
							m_lRosenKa =  Convert.ToInt32( Convert.ToDouble( strData ) );
						}
					}
					else
					{
						// -1 marks an empty price cell. SetFields leaves slot 8 untouched for it,
						// while Add writes it and the SQL builders quote it as '-1'.
						m_lRosenKa = -1;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "YOUTO" ) == 0 )
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						m_strYouto = strData;
					}
					else
					{
						m_strYouto = null;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "JITEN_K" ) == 0 ) 
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						m_strJitenFlg = strData;
					}
					else
					{
						m_strJitenFlg = null;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "JITEN_1" ) == 0 )
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						m_strJiten1 = strData;
					}
					else
					{
						m_strJiten1 = null;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "ROSEN_K_J1" ) == 0 )
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						// Same integer-or-rounded-double parse as ROSEN_K, with -1 for an empty
						// cell.
						if( strData.IndexOf( '.' ) < 0 )
						{
							m_lJiten1 = Convert.ToInt32( strData );
						}
						else
						{
							m_lJiten1 = Convert.ToInt32( Convert.ToDouble( strData ) );
						}
					}
					else
					{
						m_lJiten1 = -1;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "JITEN_2" ) == 0 ) 
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						m_strJiten2 = strData;
					}
					else
					{
						m_strJiten2 = null;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "ROSEN_K_J2" ) == 0 )
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						if( strData.IndexOf( '.' ) < 0 )
						{
							// Same parse and -1 rule as ROSEN_K.
							m_lJiten2 = Convert.ToInt32( strData );
						}
						else
						{
							m_lJiten2 = Convert.ToInt32( Convert.ToDouble( strData ) );
						}
					}
					else
					{
						m_lJiten2 = -1;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "JITEN_3" ) == 0 ) 
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						m_strJiten3 = strData;
					}
					else
					{
						m_strJiten3 = null;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "ROSEN_K_J3" ) == 0 ) 
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						if( strData.IndexOf( '.' ) < 0 )
						{
							// Same parse and -1 rule as ROSEN_K.
							m_lJiten3 = Convert.ToInt32( strData );
						}
						else
						{
							m_lJiten3 = Convert.ToInt32( Convert.ToDouble(strData) );
						}
					}
					else
					{
						m_lJiten3 = -1;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "JYOU" ) == 0 ) 
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						// The JYOU column feeds the Ruiji field, which the SQL writes into the
						// 状況類似番号 column.
						m_strRuiji = strData;
					}
					else
					{
						m_strRuiji = null;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "KAKUSA_A" ) == 0 ) 
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Trim().Length != 0 )
					{
						// 数字に変えられないときがある
						try
						{
							// Unlike the price columns, non-numeric text here does not abort
							// SetData. The catch stores 0, which the SQL builders write as null
							// and Add skips. An empty cell instead stores -1, which SetFields
							// skips but Add writes.
							m_dKakusa = Convert.ToDouble( strData );
						}
						catch	// 変えられないときは 0 にしてやる
						{
							m_dKakusa = 0;
						}
					}
					else
					{
						m_dKakusa = -1;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "ROSEN_NK" ) == 0 ) 
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Length != 0 )
					{
						// 数字に変えられないときがある
						try
						{
							// Same parse-or-0 and empty-to--1 rule as KAKUSA_A.
							m_dNewRosenKa = Convert.ToDouble( strData );
						}
						catch	// 変えられないときは 0 にしてやる
						{
							m_dNewRosenKa = 0;
						}
					}
					else
					{
						m_dNewRosenKa = -1;
					}
				}
				else if( dt.Columns[i].ColumnName.CompareTo( "KAKUSA_T" ) == 0 ) 
				{
					strData = Convert.ToString( dt.Rows[nRec][i] );
					strData = CTool.NullCheck( strData );
					strData = strData.Trim();
					if( strData.Trim().Length != 0 )
					{
						// 数字に変えられないときがある
						try
						{
							// Same parse-or-0 and empty-to--1 rule as KAKUSA_A.
							m_dChosei = Convert.ToDouble( strData );
						}
						catch	// 変えられないときは 0 にしてやる
						{
							m_dChosei = 0;
						}
					}
					else
					{
						m_dChosei = -1;
					}
				}
			}
			// Pads the city code with zeros to at least five digits: 1234 gives 01234, while
			// 123456 stays 123456 with nothing cut off.
			m_strCode = string.Format( "{0:00000}", nCityCode );

			// Always true; bad numeric text shows up as an exception rather than a false result.
			return true;
		}

		// InsertSQLの取得
		public string GetInsertSQL()
		{
			// Builds one statement with an explicit column list, so the 23 values below must stay
			// in the same order as the 23 names. Text is quoted with each embedded single quote
			// doubled, so a'b becomes 'a''b'. Numbers are also written as quoted text.
			string strSQL;

			// Zero coordinates become '0.0', and zero GairoFlg or price become '0', but zero rates
			// and time-corrected prices become null. The -1 empty markers get no special case and
			// are written as '-1'. The last ternary also opens the quote for the link code, so for
			// link code 0 and city 1234 the tail reads ,'0','01234');
			strSQL =		"INSERT INTO M_ROSEN (EL, ZNAME, XMAX, YMAX, XMIN, YMIN,"
				+ " 路線番号, 主要街路FLG, 路線価格, 用途区分, 時点修正率FLG, 時点修正率1,"
				+ " 時点修正率2, 時点修正率3, 状況類似番号, 総括格差率, 新路線価, 総合調整格差率,"
				+ " 時点修正1価格, 時点修正2価格, 時点修正3価格, LINKCODE, CODE) VALUES ("
				+ ( m_strEL == null ? "null," : "'" + m_strEL.Replace( "'", "''" ) + "'," )
				+ ( m_strZName == null ? "null," : "'" + m_strZName.Replace( "'", "''" ) + "'," )
				+ ( m_dXMax == 0 ? "'0.0'," : "'" + m_dXMax.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_dYMax == 0 ? "'0.0'," : "'" + m_dYMax.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_dXMin == 0 ? "'0.0'," : "'" + m_dXMin.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_dYMin == 0 ? "'0.0'," : "'" + m_dYMin.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_strRosenNo == null ? "null," : "'" + m_strRosenNo.Replace( "'", "''" ) + "'," )
				+ ( m_byGairo == 0 ? "'0'," : "'" + m_byGairo.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_lRosenKa == 0 ? "'0'," : "'" + m_lRosenKa.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_strYouto == null ? "null," : "'" + m_strYouto.Replace( "'", "''" ) + "'," )
				+ ( m_strJitenFlg == null ? "null," : "'" + m_strJitenFlg.Replace( "'", "''" ) + "'," )
				+ ( m_strJiten1 == null ? "null," : "'" + m_strJiten1.Replace( "'", "''" ) + "'," )
				+ ( m_strJiten2 == null ? "null," : "'" + m_strJiten2.Replace( "'", "''" ) + "'," )
				+ ( m_strJiten3 == null ? "null," : "'" + m_strJiten3.Replace( "'", "''" ) + "'," )
				+ ( m_strRuiji == null ? "null," : "'" + m_strRuiji.Replace( "'", "''" ) + "'," )
				+ ( m_dKakusa == 0 ? "null," : "'" + m_dKakusa.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_dNewRosenKa == 0 ? "null," : "'"+ m_dNewRosenKa.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_dChosei == 0 ? "null," : "'" + m_dChosei.ToString() + "'," )		// 不正な値でも無視する
				+ ( m_lJiten1 == 0 ? "null," : "'" + m_lJiten1.ToString() + "'," )		// 不正な値でも無視する
				+ ( m_lJiten2 == 0 ? "null," : "'" + m_lJiten2.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_lJiten3 == 0 ? "null,'" : "'" + m_lJiten3.ToString() + "','" )	// 不正な値でも無視する
				+ m_lLinkCode.ToString()
				+ "','"
				+ m_strCode.ToString()
				+ "');";
			return strSQL;
		}
		public string GetInsertSQL2()
		{
			string strSQL;

			// Same values and rules as GetInsertSQL but with no column list, so the statement
			// depends on M_ROSEN's own column order matching these 23 values exactly.
			strSQL =		"INSERT INTO M_ROSEN VALUES ("
				+ ( m_strEL == null ? "null," : "'" + m_strEL.Replace( "'", "''" ) + "'," )
				+ ( m_strZName == null ? "null," : "'" + m_strZName.Replace( "'", "''" ) + "'," )
				+ ( m_dXMax == 0 ? "'0.0'," : "'" + m_dXMax.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_dYMax == 0 ? "'0.0'," : "'" + m_dYMax.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_dXMin == 0 ? "'0.0'," : "'" + m_dXMin.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_dYMin == 0 ? "'0.0'," : "'" + m_dYMin.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_strRosenNo == null ? "null," : "'" + m_strRosenNo.Replace( "'", "''" ) + "'," )
				+ ( m_byGairo == 0 ? "'0'," : "'" + m_byGairo.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_lRosenKa == 0 ? "'0'," : "'" + m_lRosenKa.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_strYouto == null ? "null," : "'" + m_strYouto.Replace( "'", "''" ) + "'," )
				+ ( m_strJitenFlg == null ? "null," : "'" + m_strJitenFlg.Replace( "'", "''" ) + "'," )
				+ ( m_strJiten1 == null ? "null," : "'" + m_strJiten1.Replace( "'", "''" ) + "'," )
				+ ( m_strJiten2 == null ? "null," : "'" + m_strJiten2.Replace( "'", "''" ) + "'," )
				+ ( m_strJiten3 == null ? "null," : "'" + m_strJiten3.Replace( "'", "''" ) + "'," )
				+ ( m_strRuiji == null ? "null," : "'" + m_strRuiji.Replace( "'", "''" ) + "'," )
				+ ( m_dKakusa == 0 ? "null," : "'" + m_dKakusa.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_dNewRosenKa == 0 ? "null," : "'"+ m_dNewRosenKa.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_dChosei == 0 ? "null," : "'" + m_dChosei.ToString() + "'," )		// 不正な値でも無視する
				+ ( m_lJiten1 == 0 ? "null," : "'" + m_lJiten1.ToString() + "'," )		// 不正な値でも無視する
				+ ( m_lJiten2 == 0 ? "null," : "'" + m_lJiten2.ToString() + "'," )	// 不正な値でも無視する
				+ ( m_lJiten3 == 0 ? "null,'" : "'" + m_lJiten3.ToString() + "','" )	// 不正な値でも無視する
				+ m_lLinkCode.ToString()
				+ "','"
				+ m_strCode.ToString()
				+ "');";
			return strSQL;
		}
		/// <summary>
		/// ｿｰｽを出力するための値をセット
		/// </summary>
		public void SetFields( Object[] objValue )
		{
			// objValue needs at least 23 slots. Slots for values treated as missing are left
			// untouched, so they keep whatever the caller put there. Reusing one array across
			// records would carry the previous record's entries into those slots.
			objValue[0] = m_strEL;
			objValue[1] = m_strZName;
			// Coordinates are skipped when 0, the value SetData stores for an empty cell.
			if( m_dXMax != 0 ) { 
				objValue[2] = m_dXMax; 
			}
			if( m_dYMax != 0 ) { 
				objValue[3] = m_dYMax; 
			}
			if( m_dXMin != 0 ) { 
				objValue[4] = m_dXMin; 
			}
			if( m_dYMin != 0 ) { 
				objValue[5] = m_dYMin; 
			}
			objValue[6] = m_strRosenNo;
			// Always written, since this field has no empty marker; empty cells became 2.
			objValue[7] = m_byGairo;
			// The long price is narrowed to int here. -1 is SetData's empty marker, so slot 8
			// stays untouched for an empty ROSEN_K.
			if( (int)m_lRosenKa != -1 ) { 
				objValue[8] = (int)m_lRosenKa; 
			}
			objValue[9] = m_strYouto;
			objValue[10] = m_strJitenFlg;
			objValue[11] = m_strJiten1;
			objValue[12] = m_strJiten2;
			objValue[13] = m_strJiten3;
			objValue[14] = m_strRuiji;
			// Rates use -1 as the empty marker; a 0 stored for unparseable text is still written.
			if( m_dKakusa != -1 ) { 
				objValue[15] = m_dKakusa; 
			}
			if( m_dNewRosenKa != -1 ) { 
				objValue[16] = m_dNewRosenKa; 
			}
			if( m_dChosei != -1 ) { 
				objValue[17] = m_dChosei; 
			}
			// Time-corrected prices follow the same -1 rule and int narrowing as the main price.
			if( (int)m_lJiten1 != -1 ) { 
				objValue[18] = (int)m_lJiten1; 
			}
			if( (int)m_lJiten2 != -1 ) { 
				objValue[19] = (int)m_lJiten2; 
			}
			if( (int)m_lJiten3 != -1 ) { 
				objValue[20] = (int)m_lJiten3; 
			}

			// Both codes are written unconditionally; the city code is null if neither SetData nor
			// the Code setter has run.
			objValue[21] = (int)m_lLinkCode;
			objValue[22] = m_strCode;
		}
		/// <summary>
		/// レコードに路線価区画データを入れる
		/// </summary>
		/// <param name="dr">格納するレコード</param>
		/// <returns></returns>
		public bool Add( DataRow dr )
		{
			// Fills the row by column position 0 to 22, in the same order as SetFields. Null text
			// and zero numbers are skipped, leaving the row's existing cell value in place. The -1
			// empty markers are not zero, so they are written.
			if( m_strEL != null ) { dr[0] = m_strEL; }
			if( m_strZName != null ) { dr[1] = m_strZName; }
			if( m_dXMax != 0 ) { dr[2] = m_dXMax; }
			if( m_dYMax != 0 ) { dr[3] = m_dYMax; }
			if( m_dXMin != 0 ) { dr[4] = m_dXMin; }
			if( m_dYMin != 0 ) { dr[5] = m_dYMin; }
			if( m_strRosenNo != null ) { dr[6] = m_strRosenNo; }
			if( m_byGairo != 0 ) { dr[7] = m_byGairo; }
			if( m_lRosenKa != 0 ) { dr[8] = m_lRosenKa; }
			if( m_strYouto != null ) { dr[9] = m_strYouto; }
			if( m_strJitenFlg != null ) { dr[10] = m_strJitenFlg; }
			if( m_strJiten1 != null ) { dr[11] = m_strJiten1; }
			if( m_strJiten2 != null ) { dr[12] = m_strJiten2; }
			if( m_strJiten3 != null ) { dr[13] = m_strJiten3; }
			if( m_strRuiji != null ) { dr[14] = m_strRuiji; }
			if( m_dKakusa != 0 ) { dr[15] = m_dKakusa; }
			if( m_dNewRosenKa != 0 ) { dr[16] = m_dNewRosenKa; }
			if( m_dChosei != 0 ) { dr[17] = m_dChosei; }
			if( m_lJiten1 != 0 ) { dr[18] = m_lJiten1; }
			if( m_lJiten2 != 0 ) { dr[19] = m_lJiten2; }
			if( m_lJiten3 != 0 ) { dr[20] = m_lJiten3; }
			// Link code and city code are always written.
			dr[21] = m_lLinkCode;
			dr[22] = m_strCode;
			// Always true; a failure here would come from the DataRow as an exception.
			return true;
		}
		// Private変数
		private ArrayList m_al;				// 設問...な場合、この路線価のまわりの計算要員の境界線の要素
		private string m_strEL;				// レイヤ名
		private string m_strZName;			// 地区名称
		private double m_dXMax;				// 路線価区画データ線分が存在する図郭のX座標上の最大値（ｍｍ）
		private double m_dYMax;				// 上記のY
		private double m_dXMin;				// 最少値
		private double m_dYMin;				// 最少値
		private string m_strRosenNo;		// 路線番号
		/// <summary>
		/// SetData stores 2 here when the GAIRO_F cell is empty.
		/// </summary>
		private byte m_byGairo;				// Valueタイプの属性コード：0-街路以外、1-特定街路、2-通常（注記）
		/// <summary>
		/// -1 after an empty cell. Decimal text is rounded to a whole number, and the conversions
		/// limit values to the int range.
		/// </summary>
		private long m_lRosenKa;			// 路線価格：♯
		private string m_strYouto;			// 用途区分コード
		private string m_strJitenFlg;		// 時点修正率：時点修正率の有無（0-無、1-有）、URFタイプ(西暦修正用)
		private string m_strJiten1;			// 時点修正率1レイヤ名：URFタイプで西暦、それ以外で和暦
		private string m_strJiten2;			// 和暦で使用（URF タイプは使用しない）
		private string m_strJiten3;			// 和暦で使用（URF タイプは使用しない）
		private string m_strRuiji;			// 状況類似域（和暦）
		/// <summary>
		/// -1 after an empty cell, 0 after text that does not parse as a number.
		/// </summary>
		private double m_dKakusa;			// 総括格差率
		private double m_dNewRosenKa;		// 新路線価
		private double m_dChosei;			// 総合調整格差率
		/// <summary>
		/// -1 after an empty cell; SetFields narrows it to int.
		/// </summary>
		private long m_lJiten1;				// 時点修正1価格：時点修正適用後の路線価格А（西暦でも４つ目のレファレンスが無い場合にはこちら）
		private long m_lJiten2;				// 時点修正2価格：和暦使用:時点修正適用後の路線価格Ｂ
		private long m_lJiten3;				// 時点修正3価格：和暦使用:時点修正適用後の路線価格С
		/// <summary>
		/// Set only through the LinkCode property; SetData never touches it.
		/// </summary>
		private long m_lLinkCode;			// リンク用コード（住居表示又は地番のみ）
		/// <summary>
		/// Zero-padded to at least five digits by SetData; null until SetData or the Code setter
		/// runs.
		/// </summary>
		private string m_strCode;			// 市区町村コード
	}
}
