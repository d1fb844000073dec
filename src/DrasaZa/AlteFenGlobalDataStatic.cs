/*
 * Declares an empty subclass of GlobalDataStatic, so every member comes from the base.
 */
namespace DrasaZa
{
	public class AlteFenGlobalDataStatic : GlobalDataStatic
	{
	}
}
