namespace Rsn
{
	/// <summary>
	/// 地図選択用クラス
	/// </summary>
	public class CDispMapSelectItem
	{
		/// <summary>
		/// 表示メンバ名
		/// </summary>
		public const string DISPMEMBER = "DisplayMember";
		/// <summary>
		/// データメンバ名
		/// </summary>
		public const string VALUEMEMBER = "ValueMember";
		/// <summary>
		/// サブ表示メンバ名
		/// </summary>
		public const string SUBDISPMEMBER = "SubDisplayMember";
		/// <summary>
		/// 表示文字列
		/// </summary>
		public string m_DisplayMember;
		/// <summary>
		/// サブ表示文字列
		/// </summary>
		public string m_SubDisplayMember;
		/// <summary>
		/// 値
		/// </summary>
		public string m_ValueMember;
		/// <summary>
		/// サブデータメンバ
		/// </summary>
		public string m_SubValueMember;


		/// <summary>
		/// 表示文字列と値を指定して初期化します。
		/// </summary>
		/// <param name="valueMem">値</param>
		/// <param name="dispMem">表示文字列</param>
		/// <param name="subdispMem">サブ表示文字</param>
		public CDispMapSelectItem(string valueMem, string dispMem, string subdispMem)
		{
			// This form leaves m_SubValueMember null, so SubValueMember returns null for these
			// items.
			m_DisplayMember = dispMem;
			m_ValueMember = valueMem;
			m_SubDisplayMember = subdispMem;
		}

		/// <summary>
		/// 表示文字列と値を指定して初期化します。
		/// </summary>
		/// <param name="valueMem">値</param>
		/// <param name="dispMem">表示文字列</param>
		/// <param name="subdispMem">サブ表示文字</param>
		/// <param name="subvaluneMem">サブデータメンバ</param>
		public CDispMapSelectItem(string valueMem, string dispMem, string subdispMem, string subvaluneMem)
		{
			// Arguments are value first, then display text.
			m_DisplayMember = dispMem;
			m_ValueMember = valueMem;
			m_SubDisplayMember = subdispMem;
			m_SubValueMember = subvaluneMem;
		}

		/// <summary>
		/// 表示文字を取得します。
		/// </summary>
		public string DisplayMember
		{
			// The DISPMEMBER, VALUEMEMBER and SUBDISPMEMBER constants match these property names,
			// so list binding reads the properties, not the public fields.
			get{return m_DisplayMember;}
		}

		/// <summary>
		/// 値を取得します。
		/// </summary>
		public string ValueMember
		{
			get{return m_ValueMember;}
		}

		/// <summary>
		/// サブ表示文字を取得します
		/// </summary>
		public string SubDisplayMember
		{
			get{return m_SubDisplayMember;}
		}

		/// <summary>
		/// サブデータメンバを取得します
		/// </summary>
		public string SubValueMember
		{
			get{return m_SubValueMember;}
		}

	}
}
