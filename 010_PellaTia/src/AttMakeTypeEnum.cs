/*
 * Names three integer-valued options: TypeA as 0, TypeB as 1 and TypeOld as 2.
 */
namespace PellaTia
{
	public enum AttMakeTypeEnum
	{
		TypeA = 0,
		TypeB = 1,
		TypeOld = 2,
	}
}
