/*
 * Describes one install target keyed by its new city code and gathers every old code that maps to
 * it. The renewal code first fills the install and uninstall code lists from a matching merge row,
 * or copies the default codes when no row matches. It then chooses the map and data install types
 * from further merge checks.
 */
using System.Collections;

namespace RosenInstall
{
	/// <summary>
	/// SetupItem の概要の説明です。
	/// </summary>
	public class CSetupItem
	{
		private string m_RsnCityCode;			//	cls_RSNup D02
		private ArrayList m_DefCityCodes;		//  cls_RSNup D03
		private ArrayList m_InstCityCodes;		//	取得した最新市区町村コード
		private ArrayList m_UnInstCityCodes;		//	cls_RSNup D04
		private MapInstType m_MapInstType;
		/// <summary>
		/// Kept as an int so DataInstCode values can be combined with bitwise OR, as when the
		/// town-install flag is added.
		/// </summary>
		private int m_DataInstType;

		private bool m_IsInstTown;

		private string m_CityName;
		private string m_MapIdentity;
		private string m_DataGroupIdentity;

		public string MapIdentity
		{
			set{ m_MapIdentity = value; }
			get{ return m_MapIdentity; }
		}
		public string DataGroupIdentity
		{
			set{ m_DataGroupIdentity = value; }
			get{ return m_DataGroupIdentity; }
		}
		
		public string CityName
		{
			set{ m_CityName = value; }
			get{ return m_CityName; }
		}

		public string RsnCityCode
		{
			set{m_RsnCityCode = value;}
			get{return m_RsnCityCode;}
		}

		public string DefSerchCityCode
		{
			// Throws if no default code was added; the CSetUpInfo constructor always adds one.
			get { return (string)m_DefCityCodes[0]; }
		}
		public ArrayList DefCityCodes
		{
			get { return m_DefCityCodes;}
			set { m_DefCityCodes = value;}
		}

		public ArrayList InstCityCodes
		{
			get { return m_InstCityCodes; }
			set { m_InstCityCodes = value; }
		}

		public ArrayList UnInstCityCodes
		{
			get{return m_UnInstCityCodes; }
			set{m_UnInstCityCodes = value;}
		}

		public MapInstType MapInstType
		{
			set{ m_MapInstType = value; }
			get{ return m_MapInstType; }
		}

		public int DataInstType
		{
			set { m_DataInstType = value; }
			get { return m_DataInstType; }
		} 

		public bool IsInstTown
		{
			set { m_IsInstTown = value;}
			get { return m_IsInstTown;}
		}

		/// <summary>
		/// Returns false and adds nothing when the code is already present, so repeated inputs with
		/// the same old code keep a single entry.
		/// </summary>
		public bool AddDefCityCode(string citycode)
		{
			foreach( string code in this.m_DefCityCodes)
			{
				if(citycode == code)
					return false;
			}
			this.m_DefCityCodes.Add(citycode);
			return true;
		}


		public CSetupItem()
		{
			m_RsnCityCode = "";
			m_DefCityCodes = new ArrayList();
			m_InstCityCodes = new ArrayList();
			m_UnInstCityCodes = new ArrayList();
			m_MapInstType = MapInstType.Nothing;
			m_DataInstType = (int)DataInstCode.None;
		}

		public CSetupItem(CSetUpInfo Info) : this()
		{
			m_RsnCityCode = Info.strNewCode;
			AddDefCityCode(Info.strTopoCityCode);
			m_CityName = Info.strNewCityName;
		}
	}
}
