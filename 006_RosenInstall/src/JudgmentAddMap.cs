/*
 * Answers whether a city code is among the pre-merge codes recorded for one merged identity.
 * MakeList reads the matching MergeTown rows from the FileName MDB and stores each trimmed code
 * once. CheckCity then looks a code up, so FileName is set and MakeList is called first.
 */
namespace RosenInstall
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Collections;

	/// <summary>
	/// JudgmentAddMap の概要の説明です。
	/// </summary>
	public class JudgmentAddMap
	{
		private string m_FileName;
		private Hashtable m_BeforCityCodes;

		public string FileName
		{
			set
			{
				this.m_FileName = value;
			}
			get
			{
				return this.m_FileName;
			}
		}

		public JudgmentAddMap()
		{
			m_BeforCityCodes = new Hashtable();
		}
		/// <summary>
		/// 指定された市区町村コードの追加前のテーブルを作成するか否か。
		/// </summary>
		/// <param name="citycode"></param>
		/// <returns></returns>
		public bool CheckCity( string citycode )
		{
			// With no codes loaded, every lookup answers false.
			if( m_BeforCityCodes.Count == 0 )
			{
				return false;
			}
			return m_BeforCityCodes.ContainsKey( citycode );
		}

		/// <summary>
		/// 合併情報より、判定マスターを作成する。
		/// </summary>
		/// <param name="identity"></param>
		public void MakeList( string identity )
		{
			if( !System.IO.File.Exists( m_FileName ) )
			{
				return;
			}
			OleDbCommand cmd = null;
			OleDbConnection con = null;
			OleDbDataAdapter da = null;
			try
			{
				
				System.Data.DataTable dt = new System.Data.DataTable("MergeTown");
				con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + m_FileName);
				con.Open();
				cmd = con.CreateCommand();

				// 市区町村の新旧逆転項目あり
				cmd.CommandText = "SELECT 合併前コード FROM MergeTown WHERE 合併後Identity = " + System.Convert.ToInt32( identity );
				da = new OleDbDataAdapter( cmd );
				da.Fill( dt );
				string[] str;
				foreach( DataRow dr in dt.Rows )
				{
					// "01100, 01101" yields 01100 and 01101 after trimming. Codes stay as text, so
					// CheckCity needs the same zero padding.
					str = dr[0].ToString().Split( ',' );
					foreach( string code in str )
					{
						// Codes from earlier calls are kept, so calls for two identities merge
						// their lists.
						if( !m_BeforCityCodes.ContainsKey( code.Trim() ) )
						{
							m_BeforCityCodes.Add( code.Trim(), code.Trim() );
						}
					}
				}
			}
			catch
			{
				// Any failure empties the list, so CheckCity then answers false rather than using
				// partial results.
				m_BeforCityCodes.Clear();
			}
			finally
			{
				if( da != null )
				{
					da.Dispose();
				}
				if( cmd != null )
				{
					cmd.Dispose();
				}
				if( con != null )
				{
					con.Close();
					con.Dispose();
				}
			}
		}
	}
}
