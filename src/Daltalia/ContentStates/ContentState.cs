using System;
using System.Collections.Generic;

namespace Daltalia.ContentStates
{
	/// <summary>
	/// A named state of the content (e.g. "Day") with its substates; of the substates of one state only one is active:
	/// activating one deactivates its siblings. Every change of Active raises OnActiveChanged.
	/// </summary>
	public class ContentState
	{
		readonly List<ContentState> substates = new List<ContentState>();
		ContentState parent;
		bool active;

		public event Action<ContentState> OnActiveChanged = state => { };

		public ContentState(string name)
		{
			this.Name = name;
		}

		public string Name { get; private set; }

		public IEnumerable<ContentState> Substates
		{
			get { return this.substates; }
		}

		public bool Active
		{
			get { return this.active; }
			set
			{
				if (this.active == value)
					return;

				if (value && this.parent != null)
				{
					foreach (var sibling in this.parent.substates)
					{
						if (sibling != this)
							sibling.Active = false;
					}
				}

				this.active = value;
				this.OnActiveChanged(this);
			}
		}

		public void AddSubstate(ContentState substate)
		{
			substate.parent = this;
			this.substates.Add(substate);
		}
	}
}
