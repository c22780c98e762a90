/*
 * Named poison kinds used by the generic state examples.
 */
namespace Gamelogic.Extensions.Examples
{
	public enum Poison
	{
		WaterHemlock, 
		DeadlyNightShade, 
		WhiteSnakeRoot,
		CastorBean, 
		RosaryPea,
		Oleander
	}
}
