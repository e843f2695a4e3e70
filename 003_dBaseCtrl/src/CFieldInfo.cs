using System;
using System.Data;
using System.Text;
using System.IO;

namespace dBaseCtrl
{
	/// <summary>
	/// dBase フィールドの情報クラス
	/// </summary>
	public class CFieldInfo
	{
		/// <summary>
		/// Field descriptor of a dBase III header: every instance reads or writes exactly 32 bytes
		/// (11 name, 1 type, 4 address, 1 length, 1 decimals, 5 reserved, 1 flag, 8 reserved).
		/// </summary>
		private string m_Name;			//フィールド(列)名
		private char m_type;			//列の型
		private int m_fad;
		private byte m_lfield;		//列の長さ
		private byte m_ldec;			//小数点以下の桁数（数値項目の場合のみ存在）
		private byte[] m_reserve1;	//将来の拡張用
		private sbyte m_flag;
		private byte[] m_reserve2;
		
		/// <summary>
		/// フィールドのコンストラクタ
		/// </summary>
		public CFieldInfo()
		{
			m_reserve1 = new byte[5];
			m_reserve2 = new byte[8];
		}

		/// <summary>
		/// フィールドのコンストラクタ
		/// </summary>
		/// <param name="strFieldName">フィールド名</param>
		/// <param name="cType">	フィールドの型（'C':文字型, 'N':数値型, 'D':日付型, 'L':論理型, 'M':メモ型）</param>
		/// <param name="sFieldLength">フィールドの長さ (メモ型は 10固定)</param>
		/// <param name="sDecLength">小数部の長さ (cType='N'のときのみ意味がある）</param>
		public CFieldInfo(string strFieldName, char cType, short sFieldLength, short sDecLength)
		{
			Encoding sjis = System.Text.Encoding.GetEncoding("Shift_JIS");
			byte[] bName = new byte[11];
			m_reserve1 = new byte[5];
			m_reserve2 = new byte[8];

			//dBase用にフィールド名の長さを調整
			byte[] cName = sjis.GetBytes(strFieldName);
			// The name area is 11 bytes; at most 10 bytes are copied so byte 11 stays 0 as a
			// terminator. A Shift_JIS double-byte character split at byte 10 decodes as a broken
			// character.
			int imax = (cName.Length>=10) ? 10 : cName.Length;
			for (int i = 0; i<imax; i++)
			{
				bName[i] = cName[i];
			}
			m_Name = sjis.GetString(bName, 0, imax);

			//フィールドの型
			switch (cType)
			{
				case 'C':	//文字列
					m_type = 'C';
					m_ldec = 0;
					break;
				case 'D':	//日付
					m_type = 'D';
					m_ldec = 0;
					break;
				case 'N':	//数値(float, double型)
					m_type = 'N';
					m_ldec = unchecked((byte)sDecLength);
					break;
				case 'L':	//論理型
					m_type = 'L';
					m_ldec = 0;
					break;
				// A 'M' type maps to String in Type, and Len returns 0 for this field.
				case 'M':	//メモ型
					m_type = 'M';
					m_ldec = 0;
					break;
			}
			// The cast keeps only the low 8 bits: a length of 300 is stored as 44.
			m_lfield = (byte)(sFieldLength);
			m_fad = 0;
			m_flag = 0;
		}
		/// <summary>
		/// データベースを読み込んでフィールド情報を初期化する
		/// </summary>
		/// <param name="br">入力ストリーム</param>
		public CFieldInfo(BinaryReader br)
		{
			Encoding sjis = System.Text.Encoding.GetEncoding("Shift_JIS");
			int i;
			byte[] bName = new byte[11];
			m_reserve1 = new byte[5];
			m_reserve2 = new byte[8];

			try
			{
				// The name is read up to the first 0 byte; with no 0 byte all 11 bytes are used.
				bName = br.ReadBytes(bName.Length);
				for (i=0; i<bName.Length; i++)
				{
					if ( bName[i] == (byte)0 )
						break;
				}
				m_Name = sjis.GetString(bName, 0, i);
				// ReadChar uses the reader's encoding (UTF-8 by default); a type byte above 0x7F
				// would consume more than one byte and shift every later field.
				m_type = br.ReadChar();
				m_fad = br.ReadInt32();
				m_lfield = br.ReadByte();
				m_ldec = br.ReadByte();
				m_reserve1 = br.ReadBytes(m_reserve1.Length);
				m_flag = br.ReadSByte();
				m_reserve2 = br.ReadBytes(m_reserve2.Length);
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		/// <summary>
		/// 出力ストリームにフィールドを出力する
		/// </summary>
		/// <param name="bw">出力ストリーム</param>
		/// <returns></returns>
		public bool WriteField(BinaryWriter bw)
		{
			Encoding sjis = System.Text.Encoding.GetEncoding("Shift_JIS");
			byte[] bName = new byte[11];
			try
			{
				//dBase用にフィールド名の長さを調整
				byte[] cName = sjis.GetBytes(m_Name);
				// Same 10-byte cut as the constructor, so the written name always ends with at
				// least one 0 byte.
				for (int i = 0, imax = (cName.Length>=10)?10:cName.Length; i<imax; i++)
				{
					bName[i] = cName[i];
				}
				bw.Write(bName, 0, 11);
				bw.Write(m_type);
				bw.Write(m_fad);
				bw.Write(m_lfield);
				bw.Write(m_ldec);
				bw.Write(m_reserve1);
				bw.Write(m_flag);
				bw.Write(m_reserve2);
			}
			catch(Exception e)
			{
				throw e;
			}
			return true;
		}
		/// <summary>
		/// フィールド名
		/// </summary>
		public string Name
		{
			get
			{
				return m_Name;
			}
		}
		/// <summary>
		/// フィールドの型
		/// </summary>
		public DbType Type
		{
			get
			{
				DbType myType = DbType.String;
				switch (m_type)
				{
					case 'C':	//文字列
						myType = DbType.String;
						break;
					case 'D':	//日付
						myType = DbType.Date;
						break;
					case 'N':	//数値(float, double型)
						// Any decimals give Double; otherwise up to 4 digits map to Int16 (at most
						// 9999), longer ones to Int32 even when the value exceeds the Int32 range.
						if (m_ldec != 0)
							myType = DbType.Double;	//浮動小数点数値
						else if (m_lfield <= 4)
							myType = DbType.Int16;			//整数
						else
							myType = DbType.Int32;
						break;
					case 'L':	//論理型
						myType = DbType.Boolean;
						break;
					case 'M':	//メモ型
						break;
				}
				return myType;
			}
		}
		/// <summary>
		/// フィールド長
		/// </summary>
		public int Len
		{
			get
			{
				int len = 0;
				switch (m_type)
				{
					case 'C':	//文字列
						len = m_lfield;
						break;
					case 'D':	//日付
						len = m_lfield;
						break;
					case 'N':	//数値(float, double型)
						len = m_lfield;
						break;
					case 'L':	//論理型
						len = m_lfield;
						break;
					// Returns 0 for memo and unknown types, so such fields take no bytes in a
					// record.
					case 'M':	//メモ型
						break;
				}
				return len;
			}
		}
	}

}
