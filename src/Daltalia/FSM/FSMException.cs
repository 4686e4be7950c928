/*
 * Exception types for the state machine: a common base, plus one for failures while assigning
 * start parameters and one for invalid transit targets.
 */
using System;

namespace Daltalia.FSM
{
	public class FSMException : Exception
	{
		public FSMException(string message) : base(message)
		{ }

		public FSMException(string message, Exception innerException) : base(message, innerException)
		{ }
	}

	public class SetStartParamsException: FSMException
	{
		public SetStartParamsException(string message) : base(message)
		{ }

		public SetStartParamsException(string message, Exception innerException) : base(message, innerException)
		{ }
	}

	/// <summary>
	/// Only a message constructor exists here, so no inner exception is carried.
	/// </summary>
	public class TransitException: FSMException
	{
		public TransitException(string message) : base(message)
		{ }
	}
}
