/*
 * Typed list of merge records in query order, so index 0 holds the first row returned.
 */
using System.Collections;

namespace RosenInstall
{
	/// <summary>
	/// CMergeRecords の概要の説明です。
	/// </summary>
	public class CMergeRecords : System.Collections.CollectionBase
	{
		public CMergeRecords()
		{
		}
		public CMergeRecord this[int Index]
		{
			get
			{
				return this.List[Index] as CMergeRecord;
			}
		}
		public void Add(CMergeRecord item)
		{
			List.Add(item);
		}
	}
}
