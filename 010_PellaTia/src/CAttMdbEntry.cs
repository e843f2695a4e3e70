/*
 * Holds one entry's old and new code, paths, title, version, map and date. Setting NewCode raises
 * GetNewCode, NewPath loses one trailing backslash, and setting Date also builds the DateString.
 */
using System;
using System.Text.RegularExpressions;
namespace PellaTia
{
	public class CAttMdbEntry
	{
		string m_NewCode;
		string m_NewPath;
		string m_OldPath;
		string m_NewTitle;
		string m_OldCode;
		string m_DBVer;
		DateTime m_Date;
		string m_DateString;
		string m_Map = "";
		public string Map
		{
			get { return m_Map; }
			set { m_Map = value; }
		}
		public string DBVer
		{
			get { return m_DBVer; }
			set { m_DBVer= value; }
		}
		public string OldCode
		{
			get { return m_OldCode; }
			set { m_OldCode = value; }
		}
		public string NewCode
		{
			get { return m_NewCode; }
			set
			{
				m_NewCode = value;
				// Fires only after the field is stored, so handlers reading NewCode see the new
				// value.
				OnGetNewCode();
			}
		}
		public string NewPath
		{
			get { return m_NewPath; }
			set
			{
				// The greedy group drops just one final backslash, so "C:\Data\" becomes "C:\Data"
				// and a path without one passes unchanged.
				value= Regex.Replace(value, @"^(.*)\\$", "$1");
				m_NewPath = value; 
			}
		}
		public string OldPath
		{
			get { return m_OldPath; }
			set { m_OldPath = value; }
		}
		public string NewTitle
		{
			get { return m_NewTitle; }
			set { m_NewTitle = value; }
		}
		public System.DateTime Date
		{
			get { return m_Date; }
			set 
			{ 
				m_Date = value; 
				string sYear,sMonth,sDay;
				sYear= Convert.ToString(value.Date.Year);
				sMonth= (value.Date.Month).ToString("00");
				sDay = (value.Date.Day).ToString("00");
				// Month and day are zero-padded, so month 3 and day 5 become "03" and "05"; the
				// year is not padded.
				m_DateString = sYear + sMonth + sDay;
			}
		}
		public string DateString
		{
			// Stays null until Date is first set.
			get { return m_DateString;}
		}
		// event
		public event EventHandler GetNewCode;
		public void OnGetNewCode()
		{
			// Does nothing when no handler is attached, and passes null as the event arguments.
			if (GetNewCode != null) GetNewCode(this, null);
		}
	}
}
