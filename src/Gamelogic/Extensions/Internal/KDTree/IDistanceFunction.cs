using UnityEngine;

namespace Gamelogic.Extensions.Internal.KDTree
{
	/// <summary>
	/// Interface for methods that calculate the distance between vectors.
	/// </summary>
	public interface IDistanceFunction
	{
		/// <summary>
		/// Distance function.
		/// </summary>
		/// <param name="p1">The first point</param>
		/// <param name="p2">The second point</param>
		/// <returns>The distance value between two points</returns>
		float Distance(Vector2 p1, Vector2 p2);

		/// <summary>
		/// Function that determines the distance between a point outside the rectangle to its closest point on the rectangle.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <param name="min">Min point of the rectangle.</param>
		/// <param name="max">Max point of the rectangle.</param>
		/// <returns>The distance between the two points.</returns>
		float DistanceToRectangle(Vector2 point, Vector2 min, Vector2 max);
	}
}
