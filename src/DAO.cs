/*
 * Declares an empty generic type limited to DBHandler types that have a parameterless constructor.
 */
namespace IxroLia
{

	internal class DAO<T> where T : DBHandler, new()
	{
	}
}
