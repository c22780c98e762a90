using Gamelogic.Extensions.Internal;

namespace Gamelogic.Extensions.Algorithms
{
	/// <summary>
	/// A generator interface. Generators generalize iterators.
	/// </summary>
	/// <typeparam name="TResult">The type of value produced by the generator.</typeparam>
	[Version(2, 0, 0)]
	public interface IGenerator<out TResult> : IGenerator
	{
		/// <summary>
		///     Returns the current element in the series.
		/// </summary>
		/// <returns>The current element in the series.</returns>
		new TResult Current { get; }

		/// <summary>
		///     Returns a copy of this generator, in a state just before
		///     the first state is computed.
		///     <para>This can be used to restart a generator, or to fork it.</para>
		///     <para>Calling the function multiple
		///     times will only change the copied state each time.</para>
		/// </summary>
		/// <returns>
		///     A copy of this generator, in a state just before the first state is computed.
		/// </returns>
		new IGenerator<TResult> CloneAndRestart();
	}
}
