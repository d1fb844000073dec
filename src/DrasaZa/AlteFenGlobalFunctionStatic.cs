/*
 * Declares an empty subclass of GlobalFunctionStatic, so every member comes from the base.
 */
namespace DrasaZa
{
	public class AlteFenGlobalFunctionStatic : GlobalFunctionStatic
	{
	}
}
