using System;

namespace Rsn
{
	/// <summary>
	/// 処理中イベントデータクラス
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		#region フィールド

		/// <summary>
		/// プログレスバーの値
		/// </summary>
		private int m_Value;

		/// <summary>
		/// プログレスバーの最大値
		/// </summary>
		private int m_Max;

		/// <summary>
		/// 実行中のメッセージ
		/// </summary>
		private string m_Message = "";

		/// <summary>
		/// 処理中止フラグ
		/// </summary>
		private bool m_Cancel;

		#endregion

		#region プロパティ

		/// <summary>
		/// プログレスバーの値
		/// </summary>
		public int Value
		{
			// Holds whatever the sender sets; nothing here keeps it within zero to Max, so
			// receivers must clamp before showing it.
			get { return m_Value; }
			set { m_Value = value; }
		}

		/// <summary>
		/// プログレスバーの最大値
		/// </summary>
		public int Max
		{
			get { return m_Max; }
			set { m_Max = value; }
		}

		/// <summary>
		/// 実行中のメッセージ
		/// </summary>
		public string Message
		{
			get { return m_Message; }
			set { m_Message = value; }
		}

		/// <summary>
		/// 処理中止フラグ
		/// </summary>
		public bool Cancel
		{
			// Set by a handler to ask the sender to stop; the sender only sees it if it reads this
			// after raising the event.
			get { return m_Cancel; }
			set { m_Cancel = value; }
		}

		#endregion

		#region パブリック メソッド

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ProgressEventArgs() : base() { }

		#endregion
	}
}
