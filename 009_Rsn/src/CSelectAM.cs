/*
 * Holds two map objects picked together, a parent and the child chosen within it; both stay null
 * until assigned.
 */
namespace Rsn
{
	/// <summary>
	/// 包含選取對象特定點時的物件...
	/// </summary>
	public class CSelectAM
	{
		private ActiveMap.Map.MapObject.CAMObject m_Parent = null; //所屬的物件(Face)
		private ActiveMap.Map.MapObject.CAMObject m_Child = null;	//選取的物件(Line)

		public CSelectAM()
		{
		}

		public ActiveMap.Map.MapObject.CAMObject Parent
		{
			get{return m_Parent;}
			set{m_Parent = value;}
		}

		public ActiveMap.Map.MapObject.CAMObject Child
		{
			get{return m_Child;}
			set{m_Child = value;}
		}
	}
}
