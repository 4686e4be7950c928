using System.Collections.Generic;

namespace Daltalia.ContentStates
{
	public interface ContentStatesManager
	{
		/// <summary>
		/// The content's states, each with the substates that exclude one another.
		/// </summary>
		IEnumerable<ContentState> States { get; }
	}
}
