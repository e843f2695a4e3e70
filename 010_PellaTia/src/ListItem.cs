/*
 * Holds a value, display text and sub-value for list controls; DISPMEMBER and VALUEMEMBER are the
 * property names to assign to a control's DisplayMember and ValueMember. The constructor takes the
 * value before the display text.
 */
namespace PellaTia
{
	/// <summary>
	/// ListItem の概要の説明です。
	/// </summary>
	public class ListItem
	{
		public const string DISPMEMBER	= "DisplayMember";
		public const string VALUEMEMBER	= "ValueMember";

		public string m_DisplayMember;
		public string m_ValueMember;
		public string m_SubValueMember;

		public ListItem( string valueMem, string dispMem, string subMem )
		{
			m_DisplayMember = dispMem;
			m_ValueMember = valueMem;
			m_SubValueMember = subMem;
		}

		public string SubValueMember
		{
			get
			{
				return m_SubValueMember;
			}
		}

		public string DisplayMember
		{
			get
			{
				return m_DisplayMember;
			}
		}

		public string ValueMember
		{
			get
			{
				return m_ValueMember;
			}
		}
	}
}
