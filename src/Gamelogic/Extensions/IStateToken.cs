/*
 * Read-only token exposing one state value, covariant in its data type.
 */
namespace Gamelogic.Extensions
{
	public interface IStateToken<out TStateData>
	{
		TStateData State {get;}
	}
}
