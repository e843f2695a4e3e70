/*
 * Plain data carriers for events that report a message with its kind and stage, and progress as
 * records done out of the total.
 */
using System;

namespace Data_In_Out
{
	/// <summary>
	/// メッセージ設定用イベント引数（Lebel:メッセージの種類、Step:段階、MessageString:表示文字列）
	/// </summary>
	public class MessageEventArgs : EventArgs
	{
		public int Lebel;
		public int Step;
		public string MessageString;
	}

	/// <summary>
	/// プログレスバー表示用イベント引数（Record:処理済件数、RecordCount:全件数）
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		public int Record;
		public int RecordCount;
	}
}
