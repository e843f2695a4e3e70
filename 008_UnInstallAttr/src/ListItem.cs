/*
 * Wraps a city for list box binding: a code as the value, a name for display, and a sub-value that
 * holds the prefecture name. The two constants match the property names used as binding member
 * names.
 */
namespace UnInstallAttr
{
	/// <summary>
	/// ListItem の概要の説明です。
	/// </summary>
	public class ListItem
	{
		public const string DISPMEMBER ="DisplayMember";
		public const string VALUEMEMBER ="ValueMember";
		public string m_DisplayMember;
		public string m_ValueMember;
		public string m_SubValueMember;
		public ListItem(string valueMem,string dispMem,string subMem)
		{
			m_DisplayMember=dispMem;
			m_ValueMember=valueMem;
			m_SubValueMember=subMem;
		}
		public string SubValueMember{get{return m_SubValueMember;}}
		public string DisplayMember{get{return m_DisplayMember;}}
		public string ValueMember{get{return m_ValueMember;}}
	}
}
