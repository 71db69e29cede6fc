using UnityEngine;

namespace FenriVo
{
	/// <summary>
	/// Parameterless callback; distinct from the same-named type in FennoLia.
	/// </summary>
	public delegate void EmptyEventHandler ();
}

namespace FennoLia
{
	public delegate void EmptyEventHandler ();
}

namespace AnimationOrTween {
	/// <summary>
	/// Values double as signs: -1 reverse, 1 forward, 0 switches.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// State when the tweener should be disabled.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction, so a condition can be compared with the play direction.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// State when the tweener should be enabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
