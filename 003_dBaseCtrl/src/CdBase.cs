/*
 * Reads a dBase III file into a DataTable and writes a DataTable back out in the same layout.
 * OpenDatabase uses CHeader to read the file header, then reads one CFieldInfo per field
 * descriptor and builds a typed column for each. ReadRecords then turns each fixed-width record
 * into a row. To write, the caller adds descriptors with AddField, builds the matching table with
 * CreateDataTable and fills its rows. WriteDatabase then writes the header, the descriptors, a
 * 0x0D terminator and the records through WriteRecords. m_dt, m_header and m_FieldInfos are shared
 * by every method, so WriteDatabase needs m_dt set first by CreateDataTable or OpenDatabase.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Collections;

namespace dBaseCtrl
{
	/// <summary>
	/// dBase3 コントロールクラス
	/// </summary>
	public class CdBase
	{
	 	/// <summary>
	 	/// Table filled by OpenDatabase or created by CreateDataTable; WriteRecords reads its rows
	 	/// by field name.
	 	/// </summary>
	 	private DataTable m_dt = null;					//テーブル
		/// <summary>
		/// Replaced on every open and every write; ReadRecords and WriteRecords take record count
		/// and record length from it.
		/// </summary>
		private CHeader m_header = null;				//ヘッダー部
		/// <summary>
		/// Ordered field descriptors; the order fixes both column index on read and byte offset
		/// within a record on write.
		/// </summary>
		private ArrayList m_FieldInfos = null;			//フィールドの配列
		/// <summary>
		/// CdBase クラスのコンストラクタ
		/// </summary>
		public CdBase()
		{
			m_FieldInfos = new ArrayList();
		}
		/// <summary>
		/// データベースを開いて、ヘッダー部情報を返す
		/// </summary>
		/// <param name="strFileName">dBaseファイル名</param>
		/// <returns>DataTableクラスのオブジェクト</returns>
		public DataTable OpenDatabase(string strFileName)
		{
			FileStream fs = null;
			BinaryReader br = null;
			int i;
			string strColumnName = null;
			int colNo = 0;

			// A missing file yields null instead of an exception, so callers must check the
			// result.
			if (!File.Exists(strFileName))
			{
				return null;
			}
			try
			{
				fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch (Exception e)
			{
				throw e;
			}
			try
			{
				br = new BinaryReader(fs);
			}
			catch (Exception e)
			{
				throw e;
			}
			//データベース情報を取り出す
			m_header = new CHeader(br);
			//フィールド内容を取り出す
			m_FieldInfos = new ArrayList(m_header.FieldCount);
			// FieldCount is (header length - 33) / 32, e.g. a header length of 97 gives 2
			// descriptors.
			for (i=0; i<m_header.FieldCount; i++)
			{
				CFieldInfo fi = new CFieldInfo(br);
				m_FieldInfos.Add(fi);
			}
			//DataTableを作る
			m_dt = new DataTable();
			foreach (CFieldInfo fi in m_FieldInfos)
			{
				try{
					strColumnName = fi.Name;
					// Only duplicate names are renamed, as 列0, 列1 and so on, with colNo counting
					// renames rather than field positions.
					if (m_dt.Columns.Contains(strColumnName))
					{
						strColumnName = string.Format("列{0}", colNo);
						colNo++;
					}
					switch (fi.Type)
					{
						case DbType.String:
							m_dt.Columns.Add(strColumnName, System.Type.GetType("System.String"));
							break;
						case DbType.Date:
							m_dt.Columns.Add(strColumnName, System.Type.GetType("System.DateTime"));
							break;
						case DbType.Int16:
							m_dt.Columns.Add(strColumnName, System.Type.GetType("System.Int16"));
							break;
						case DbType.Int32:
							m_dt.Columns.Add(strColumnName, System.Type.GetType("System.Int32"));
							break;
						case DbType.Double:
							m_dt.Columns.Add(strColumnName, System.Type.GetType("System.Double"));
							break;
						case DbType.Boolean:
							m_dt.Columns.Add(strColumnName, System.Type.GetType("System.Boolean"));
							break;
					}
				}
				catch( InvalidExpressionException e)
				{
					throw e;
				}
			}
			//0x0Dしかないのを回避するため、1を足す
			br.BaseStream.Seek(1, SeekOrigin.Current);
			//データ読み込み
			ReadRecords(br);
			br.Close();

			fs.Close();			//ファイルクローズ

			br = null;
			fs = null;
			return m_dt;	//データベースの情報を返す
		}
		private int ReadRecords(BinaryReader br)
		{
			int i, j;
			DataRow row;
			int lRec = 0;
			byte[][] data;
			Encoding sjis = System.Text.Encoding.GetEncoding("Shift_JIS");	//Shift_JIS
			string strValue;
			short sNum = 0;
			int iNum = 0;
			double dNum = 0.0;
			CFieldInfo fi = null;
			int colYear = 0, colMonth = 0, colDay = 0;

			// One buffer per field sized by Len; a memo field has Len 0, so it reads no bytes and
			// yields an empty string.
			data = new byte[m_FieldInfos.Count][];
			i = 0;
			foreach (CFieldInfo fi2 in m_FieldInfos)
			{
				data[i] = new byte[fi2.Len];
				i++;
			}

			long lngCnt = m_header.RecordLength;

			for (lRec=0; lRec<m_header.RecordCount; lRec++)
			{
				row = m_dt.NewRow();
				try
				{
					// With the reader's default UTF-8 encoding, a single ASCII flag byte such as a
					// space or '*' consumes exactly one byte.
					br.ReadChar();	//削除フラグ分を飛ばす（使ってないため使わない）
				}
				catch (IOException e1)
				{
					throw e1;
				}
				catch (Exception e2)
				{
					throw e2;
				}
				for (i=0; i<m_FieldInfos.Count; i++)
				{
					try
					{
						// Reads exactly Len bytes; the text stops at the first zero byte and Trim
						// removes the space padding.
						data[i] = br.ReadBytes(data[i].Length);
						for (j=0; j<data[i].Length; j++)
						{
							if (data[i][j] == 0)
								break;
						}
						strValue = sjis.GetString(data[i],0,j);
						strValue = strValue.Trim();
						fi = (CFieldInfo)m_FieldInfos[i];
						switch (fi.Type)
						{
							case DbType.String:
								row[i] = strValue;
								break;
							case DbType.Date:
								// Only an 8-character value is parsed: year from characters 0-3,
								// month from 4-5, day from 6-7; blank or zero parts leave the cell
								// null.
								if (strValue == null || strValue.Length<=0 || strValue.Length!=8)
									break;
								colYear = int.Parse(strValue.Substring(0, 4));
								colMonth = int.Parse(strValue.Substring(4, 2));
								colDay = int.Parse(strValue.Substring(6, 2));
								if (colYear == 0 || colMonth == 0 || colDay == 0)
									break;
								row[i] = new DateTime(colYear, colMonth, colDay);
								break;
							case DbType.Int16:	//ここの予測は2桁まで
								// Only digits with an optional leading '-' pass: a '.' gives 0, and
								// a value outside Int16 range also gives 0 through the catch.
								if (this.IsNumeric(strValue, false))
								{
									try
									{
										sNum = Convert.ToInt16(Double.Parse(strValue));
									}
									catch (Exception)
									{
										sNum = 0;
									}
								}
								else
								{
									sNum = 0;
								}
								row[i] = sNum;
								break;
							case DbType.Int32:
								// Same rule as the Int16 case, but the range limit is Int32.
								if (this.IsNumeric(strValue, false))
								{
									try
									{
										iNum = Convert.ToInt32(Double.Parse(strValue));
									}
									catch (Exception)
									{
										iNum = 0;
									}
								}
								else
								{
									iNum = 0;
								}
								row[i] = iNum;
								break;
							case DbType.Double:
								// Digits and '.' with an optional leading '-'; anything else reads as 0.0.
								if (this.IsNumeric(strValue, true))
								{
									try
									{
										dNum = Convert.ToDouble(strValue);
									}
									catch (Exception)
									{
										dNum = 0.0;
									}
								}
								else
								{
									dNum = 0.0;
								}
								row[i] = dNum;
								break;
							case DbType.Boolean:
								// Blank, '?', 'N', 'F' and any other first character store 0; only
								// 'T', 't', 'Y' and 'y' store 1.
								if (strValue.Length == 0 || strValue[0] == '?')
								{
									row[i] = 0;
								}
								else if (strValue[0] == 'Y' || strValue[0] == 'y' || strValue[0] == 'T' || strValue[0] == 't')
								{
									row[i] = 1;
								}
								else if (strValue[0] == 'N' || strValue[0] == 'n' || strValue[0] == 'F' || strValue[0] == 'f')
								{
									row[i] = 0;
								}
								else
								{
									row[i] = 0;
								}
								break;
							default:
								break;
						}
					}
					catch (IOException e1)
					{
						throw e1;
					}
					catch (Exception e2)
					{
						throw e2;
					}
				}
				m_dt.Rows.Add(row);
			}
			// Number of rows added, equal to the header's record count when no read throws.
			return lRec;
		}
		/// <summary>
		/// dBaseファイルを作る
		/// </summary>
		/// <param name="strFileName">dBaseファイル名</param>
		/// <returns></returns>
		public bool WriteDatabase(string strFileName)
		{
			FileStream fs = null;
			BinaryWriter bw = null;
			short lRec, lHeader;
			// An existing file is truncated by FileMode.Create; otherwise CreateNew is used.
			if (File.Exists(strFileName))
			{
				try
				{
					fs = new FileStream(strFileName, FileMode.Create, FileAccess.Write, FileShare.Read);
				}
				catch (Exception e)
				{
					throw e;
				}
			}
			else
			{
				try
				{
					fs = new FileStream(strFileName, FileMode.CreateNew, FileAccess.Write, FileShare.Read);
				}
				catch (Exception e)
				{
					throw e;
				}
			}
			try
			{
				bw = new BinaryWriter(fs);
			}
			catch (Exception e)
			{
				throw e;
			}

			// Example: fields of length 10 and 8 give a record length of 1 + 10 + 8 = 19 and a
			// header length of 33 + 64 = 97.
			lRec = 1;	//レコードの削除フラグ分を含む
			lHeader = 33;		//ヘッダー分を含む
			foreach (CFieldInfo fi in m_FieldInfos)
			{
				lRec += (short)fi.Len;
				lHeader += 32;
			}

			if (lRec == 0)
			{
				//データがない場合
				bw.Close();
				fs.Close();
				return false;
			}

			//ヘッダー作成
			m_header = new CHeader(m_dt.Rows.Count, lHeader, lRec);
			// WriteHeader stamps the current date, not any date read earlier.
			m_header.WriteHeader(bw);

			//フィールド情報のヘッダー作成
			foreach (CFieldInfo fi in m_FieldInfos)
			{
				fi.WriteField(bw);
			}
			//フィールドの終わり
			bw.Write(unchecked((byte)0x0d));

			try
			{
				WriteRecords(bw);
			}
			catch (Exception e1)
			{
				throw e1;
			}
			
			bw.Flush();
			bw.Close();

			fs.Close();			//ファイルクローズ

			return true;
		}
		private int WriteRecords(BinaryWriter bw)
		{
			int nWritten = 0;
			int i = 0;
			int j, k, l = 0, moji;
			CFieldInfo fi = null;
			byte[] records;
			byte[] btemp;
			Encoding sjis = Encoding.GetEncoding("Shift_JIS");	//Shift_JIS
			string strValue;
			int bytecnt = 0;

			// One buffer of the full record length is reused for every row.
			records = new byte[m_header.RecordLength];

			//レコードを作る
			for (j=0; j<m_dt.Rows.Count; j++)
			{
				//レコードに半角スペースを入れておく
				for (k=0; k<records.Length; k++)
				{
					// Space padding leaves short values left-aligned, and a null cell (empty
					// ToString) stays all spaces.
					records[k] = (byte)' ';
				}
				// Byte 0 stays a space, which marks the record as not deleted.
				l = 1;	//最初は削除フラグ分を飛ばす
				for (i=0; i<this.m_FieldInfos.Count; i++)
				{
					fi = (CFieldInfo)m_FieldInfos[i];
					// Cells are looked up by field name, so table columns must keep the dBase
					// names; values are written as ToString text, dates as YYYYMMDD.
					strValue = m_dt.Rows[j][fi.Name] is DateTime ? ((DateTime)m_dt.Rows[j][fi.Name]).ToString("yyyyMMdd") : m_dt.Rows[j][fi.Name].ToString();
					btemp = new byte[fi.Len];
					btemp = sjis.GetBytes(strValue);
					// Truncation counts bytes, e.g. a 12-byte value in a 10-byte field keeps its
					// first 10 bytes.
					if (btemp.Length > fi.Len)	//フィールド範囲より文字が多い場合はフィールド範囲内に制限する
					{
						moji = fi.Len;
					}
					else
					{
						moji = btemp.Length;
					}
					for (k=0,bytecnt=l; k<moji; k++,bytecnt++)
					{
						records[bytecnt] = btemp[k];
					}
					// The offset advances by the full field length whatever the value's length,
					// keeping columns at fixed positions.
					l += fi.Len;
				}
				try
				{
					bw.Write(records);
				}
				catch (Exception e1)
				{
					throw e1;
				}
				nWritten++;
			}
			return nWritten;
		}
		/// <summary>
		/// dBase テーブルに入力する項目型を追加する関数
		/// </summary>
		/// <param name="fi">CFieldInfoクラスの型でフィールド情報を格納しておく</param>
		/// <returns></returns>
		public int AddField(CFieldInfo fi)
		{
			// Appends with no duplicate check and returns the new count; fields must be added
			// before CreateDataTable or WriteDatabase.
			m_FieldInfos.Add(fi);
			return m_FieldInfos.Count;
		}
		/// <summary>
		/// dBaseのデータ型定義からDataTableを返す
		/// </summary>
		/// <returns></returns>
		public DataTable CreateDataTable()
		{
			if (m_dt != null)
			m_dt.Dispose();
			m_dt = new DataTable();
			foreach (CFieldInfo fi in m_FieldInfos)
			{
				// The DbType name becomes the CLR type name (String, Int16, Int32, Double,
				// Boolean), with Date mapped to DateTime; duplicate names are not renamed here.
				m_dt.Columns.Add(fi.Name, System.Type.GetType("System." + (fi.Type == DbType.Date ? "DateTime" : fi.Type.ToString())));
			}
			return m_dt;
		}
		private bool IsNumeric(string strValue, bool bKanma)
		{
			char[] values;
			bool bRet = true;

			if (strValue.Length == 0)
				return false;

			// One leading '-' is dropped, so "-" alone passes, after which parsing throws and the
			// callers' catch yields 0.
			values = (strValue[0] == '-' ? strValue.Substring(1) : strValue).ToCharArray();
			foreach (char cVal in values)
			{
				if (Char.IsNumber(cVal) == false)
				{
					if (bKanma == true)
					{
						if (cVal == '.')
							continue;
						bRet = false;
						break;
					}
					bRet = false;
					break;
				}
			}
			return bRet;
		}
		/// <summary>
		/// Fields 属性
		/// </summary>
		public ArrayList CFieldInfos
		{
			get
			{ 
				 // Returns the live list, so changes made through it affect later table creation
				 // and writing.
				 return m_FieldInfos;
			}
		}
	}
}
