namespace PellaTia
{
	/// <summary>
	/// ファイル逃避の戻り値
	/// </summary>
	public enum CopyFileWaitEnum
	{
		/// <summary>
		/// Success is 0, so a default value reads as success.
		/// </summary>
		Success =0,
		Err		=1,
		Cancel	=2,
	}
}
