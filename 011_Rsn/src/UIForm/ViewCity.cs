/*
 * Loads every CODE and name row from the map view table once, in the constructor, and then tracks
 * a current row and a first row as indexes into that in-memory table. Setting CityCode or CityName
 * moves the current index by linear search, and setting IsFirstCity true copies it into the first
 * index. The first index starts at 0, so FirstCityName gives row 0 until IsFirstCity is set.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using ActiveMap.Map.MapFigure;
using ActiveMap.Map.MapObject;

namespace Rsn.UIForm{
	public class ViewCity
	{
		private DataTable	m_dt;
		private int m_CurrentIdx;
		private int m_FirstIdx;
		private bool m_bHasMap = true;

		public ViewCity()
		{
			m_dt = new DataTable();

			OleDbConnection cn = new OleDbConnection( CRsnCommon.GetRsnConStr() );
			using(OleDbCommand cm = cn.CreateCommand())
			{
				try
				{
					cn.Open();

					cm.CommandText = "SELECT CODE, 市区町村名 FROM " + CRsnCommon.MapViewTblName + " ";
					OleDbDataAdapter da = new OleDbDataAdapter( cm );
					da.Fill(m_dt);
				}
				finally
				{
					cn.Close();
					cn.Dispose();
				}
			}
		}

		public string CityCode
		{
			set{
				// With 3 rows and no match the loop leaves m_CurrentIdx at 3, equal to the row
				// count, so both getters then return an empty string.
				m_CurrentIdx = 0;
				foreach(DataRow dr in m_dt.Rows)
				{
					if(dr["CODE"].ToString()==value)
					{
						break;
					}
					m_CurrentIdx++;
				}
			}
			get{
				if(m_CurrentIdx<m_dt.Rows.Count)
				{
					return m_dt.Rows[m_CurrentIdx][0].ToString();
				}
				return "";
			}
		}
		public string CityName
		{
			set{
				m_CurrentIdx = 0;
				foreach(DataRow dr in m_dt.Rows)
				{
					if(dr["市区町村名"].ToString()==value)
					{
						break;
					}
					m_CurrentIdx++;
				}
			}
			get{
				if(m_dt.Rows.Count<=m_CurrentIdx)
				{
					return "";
				}
				return m_dt.Rows[m_CurrentIdx][1].ToString();
			}
		}
		public string FirstCityName
		{
			get{
				if(m_dt.Rows.Count<=m_FirstIdx)
				{
					return "";
				}

				string strCityName = m_dt.Rows[m_FirstIdx][1].ToString();
				return strCityName;
			}
		}
		public bool HasMap
		{
			set{m_bHasMap = value;}
			get{return m_bHasMap;}
		}

		public bool IsFirstCity{
			set{
				// Setting false leaves the first index unchanged.
				if(value)
				{
					m_FirstIdx = m_CurrentIdx;
				}
			}
		}

	}
}
