/*
 * Flag values are powers of two so they combine; IsHungry with IsAngry is 5.
 */
using System;

namespace Gamelogic.Extensions.Examples
{
	/// <summary>
	/// State of a monster in a game.
	/// </summary>
	[Flags]
	public enum MonsterState
	{
		IsHungry=1,
		IsThirsty=2,
		IsAngry=4,
		IsTired=8
	}
}
