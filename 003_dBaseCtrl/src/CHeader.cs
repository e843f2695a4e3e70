using System;
using System.IO;

namespace dBaseCtrl
{
	/// <summary>
	/// dBaseのヘッダー部を記述したCHeader クラスの宣言
	/// </summary>
	public class CHeader
	{
		/// <summary>
		/// Fixed 32-byte file header; field descriptors follow immediately after it.
		/// </summary>
		private byte m_flag;		//3：独立・非メモ
		private byte[] m_date;		//日付（年月日の順）
		private int m_nrec;			//レコード数
		private short m_lheader;	//ヘッダー部のバイト数
		private short m_lrec;		//レコード部のバイト数
		private byte[] m_reserve;	//将来の拡張用

		/// <summary>
		/// CHeader クラスのコンストラクタ
		/// </summary>
		public CHeader()
		{
			m_date = new byte[3];
			m_reserve = new byte[20];
			m_lrec = 0;
			m_lheader= 0;
			m_flag = 0x03;		//非メモ付き（dBASE III＋用）
		}
		/// <summary>
		/// CHeader クラスのコンストラクタ
		/// </summary>
		/// <param name="lRecordCount">レコード数</param>
		/// <param name="nHeader">ヘッダ＋フィールド情報のバイト数</param>
		/// <param name="sRecordLength">レコードのバイト数</param>
		public CHeader(int lRecordCount, short nHeader, short sRecordLength)
		{
			m_date = new byte[3];
			m_reserve = new byte[20];
			m_nrec = lRecordCount;
			m_lrec = sRecordLength;
			m_lheader= nHeader;
			m_flag = 0x03;		//非メモ付き（dBASE III＋用）
		}
		/// <summary>
		/// データベースを読み込んでヘッダーを初期化する
		/// </summary>
		/// <param name="br">入力ストリーム</param>
		public CHeader(BinaryReader br)
		{
			m_date = new byte[3];
			m_reserve = new byte[20];
			m_lrec = 0;
			m_lheader= 0;
			try
			{
				// Always rewinds, so the header is read from offset 0 whatever the stream position
				// was.
				br.BaseStream.Seek(0, SeekOrigin.Begin);
			}
			catch(Exception e)
			{
				throw e;
			}
			try
			{
				m_flag = br.ReadByte();
				m_date = br.ReadBytes(3);
				m_nrec = br.ReadInt32();
				m_lheader = br.ReadInt16();
				m_lrec = br.ReadInt16();
				m_reserve = br.ReadBytes(20);
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		/// <summary>
		/// 出力ストリームにヘッダーを出力する
		/// </summary>
		/// <param name="bw">出力ストリーム</param>
		///	<returns></returns>
		public bool WriteHeader(BinaryWriter bw)
		{
			DateTime now;
			byte[] date = new byte[3];
			now = System.DateTime.Now;
			// The year is stored as an offset from 2000 (2024 gives 24); the stored m_date is
			// ignored and the current date is always written.
			date[0] = unchecked((byte)(now.Year-2000));
			date[1] = unchecked((byte)now.Month);
			date[2] = unchecked((byte)now.Day);
			try
			{
				bw.Write(m_flag);
				bw.Write(date);
				bw.Write(m_nrec);
				bw.Write(m_lheader);
				bw.Write(m_lrec);
				bw.Write(m_reserve);
			}
			catch(Exception e)
			{
				throw e;
			}
			return true;
		}
		/// <summary>
		/// レコード数
		/// </summary>
		public long RecordCount
		{
			get
			{
				return m_nrec;
			}
		}
		/// <summary>
		/// フィールド数
		/// </summary>
		public int FieldCount
		{
			get
			{
				// 32 header bytes plus 1 terminator byte, then 32 bytes per field: a header length
				// of 97 gives (97-33)/32 = 2 fields.
				return (this.m_lheader-33)/32;
			}
		}
		/// <summary>
		/// レコード長
		/// </summary>
		public long RecordLength
		{
			get
			{
				return m_lrec;
			}
		}
	}

}
