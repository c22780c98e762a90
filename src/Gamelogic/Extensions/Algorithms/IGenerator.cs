using Gamelogic.Extensions.Internal;

namespace Gamelogic.Extensions.Algorithms
{
	/// <summary>
	/// This interface is to be used for writing generators that don't need the full power
	/// of <see cref="IGenerator{TResult}"/>.
	/// </summary>
	[Version(2, 0, 0)]
	public interface IGenerator
	{
		/// <summary>
		///     Returns the current element in the series.
		/// </summary>
		object Current { get; }

		/// <summary>
		///     Advances the generator to the next state.
		/// </summary>
		void MoveNext();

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
		IGenerator CloneAndRestart();
	}
}
