/*
 * Declares CRsnDataBase, a class with only an empty constructor.
 */
namespace Rsn
{
	public class CRsnDataBase
	{
		public CRsnDataBase()
		{
		}
	}
}
