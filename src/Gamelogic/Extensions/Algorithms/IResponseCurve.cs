namespace Gamelogic.Extensions.Algorithms
{
	/// <summary>
	/// A response curve takes a type T value somewhere between 0 and 1, and outputs a type T value that can be used
	/// for mapping or easing functions.
	/// </summary>
	/// <typeparam name="T">The output type of this response curve.</typeparam>
	/// <remarks>Response curves are used for many AI games. They can be used for mapping
	/// values between 0 and 1 to values between to arbitrary values.</remarks>
	public interface IResponseCurve<T>
	{
		/// <summary>
		/// Gets a sample of the curve.
		/// </summary>
		/// <param name="input">The parameter, normalized between 0 and 1, where 0 is the start of the sample and 1 is
		/// the end of the sample.</param>
		/// <returns></returns>
		T this[float input] { get; }

		/// <summary>
		/// Gets a sample of the curve.
		/// </summary>
		/// <param name="input">The parameter, normalized between 0 and 1, where 0 is the start of the sample and 1 is
		/// the end of the sample.</param>
		/// <returns></returns>
		T Evaluate(float input);
	}
}
