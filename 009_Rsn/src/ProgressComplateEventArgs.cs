using System;

namespace Rsn
{
	/// <summary>
	/// 処理終了イベントデータクラス
	/// </summary>
	public class ProgressComplateEventArgs : EventArgs
	{
		#region フィールド

		/// <summary>
		/// 実行結果
		/// </summary>
		private MemoExecuteState m_ExecuteState;

		/// <summary>
		/// エラー件数
		/// </summary>
		private int m_ErrorCount;

		/// <summary>
		/// その他のオブジェクト
		/// </summary>
		private object m_Object;

		#endregion

		#region プロパティ

		/// <summary>
		/// 実行結果
		/// </summary>
		public MemoExecuteState ExecuteState
		{
			// Defaults to UnknownError, so a sender that never sets this reports failure, not
			// success.
			get { return m_ExecuteState; }
			set { m_ExecuteState = value; }
		}

		/// <summary>
		/// エラー件数
		/// </summary>
		public int ErrorCount
		{
			get { return m_ErrorCount; }
			set { m_ErrorCount = value; }
		}

		/// <summary>
		/// その他のオブジェクト
		/// </summary>
		public object Object
		{
			// Untyped extra result; sender and handler must agree on its runtime type and cast it.
			get { return m_Object; }
			set { m_Object = value; }
		}

		#endregion

		#region コンストラクタ

		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public ProgressComplateEventArgs() : this(MemoExecuteState.UnknownError) { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="state">実行結果</param>
		public ProgressComplateEventArgs(MemoExecuteState state)
		{
			m_ExecuteState = state;
		}

		#endregion
	}
}
