/*
 * Names two integer-valued edit choices: Delete as 0 and Rename as 1.
 */
namespace PellaTia
{
	public enum EditMode
	{
		Delete = 0,
		Rename =1,
	}
}
