using System;
using System.Windows.Forms;

namespace RosenInstall
{
	/// <summary>
	/// 進捗イベントのメッセージ
	/// </summary>
	public class ProgressEventArgs:EventArgs
	{
		private ProgressMode m_Mode;
		private int m_Progress;
		private int m_MaxCount;
		private string m_Msg;
		private string m_MsgSub;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ProgressEventArgs()
		{
			// Starts at 1 rather than 0, so a ratio of Progress to MaxCount is defined even when a
			// sender sets only Progress.
			m_MaxCount=1;
		}
		///	<summary>
		///	プログレスバーの動作モード
		///	</summary>
		public ProgressMode Mode
		{
			set{m_Mode=value;}
			get{return m_Mode;}
		}

		/// <summary>
		/// プログレスバーの移動位置
		/// </summary>
		public int Progress
		{
			// No range check here, so Progress may be negative or exceed MaxCount.
			set{m_Progress=value;}
			get{return m_Progress;}
		}

		///	<summary>
		///	プログレスバーの最大値
		///	</summary>
		public int MaxCount
		{
			set{m_MaxCount=value;}
			get{return m_MaxCount;}
		}

		///	<summary>
		///	プログレスバー横に表示するメッセージ
		///	</summary>
		public string Msg
		{
			// Msg and MsgSub stay null until set.
			set{m_Msg=value;}
			get{return m_Msg;}
		}
	
		/// <summary>
		/// プログレスバー上に表示するメッセージ
		/// </summary>
		public string MsgSub
		{
			set{m_MsgSub=value;}
			get{return m_MsgSub;}
		}
	}
}
