using Gamelogic.Extensions.Internal;
using UnityEngine;

namespace Gamelogic.Extensions
{
	/// <summary>
	/// This interface is used for the static methods on the IRandom class.
	/// </summary>
	[Version(1,5,0)]
	public interface IRandom
	{
		/// <summary>
		/// See Random.NextDouble.
		/// </summary>
		double NextDouble();

		/// <summary>
		/// See Random.Next().
		/// </summary>
		int Next();

		/// <summary>
		/// See Random.Next(int).
		/// </summary>
		int Next(int maxValue);

		/// <summary>
		/// See Random.Next(int, int).
		/// </summary>
		int Next(int minValue, int maxValue);

		/// <summary>
		/// See Random.NextBytes.
		/// </summary>
		/// <param name="bytes">The bytes.</param>
		void NextBytes(byte[] bytes);

		/// <summary>
		/// Gets a random point on an sphere.
		/// </summary>
		/// <returns>A random point on a sphere.</returns>
		Vector3 RandomOnSphere(float radius);
	}
}
