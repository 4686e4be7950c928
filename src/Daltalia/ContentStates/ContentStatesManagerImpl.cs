/*
 * Builds the content states once, in the constructor, from a ContentStatesSettings asset loaded
 * from Resources. Each description becomes a ContentState with one substate per listed name. The
 * state and its first substate are switched on before the state is stored. The module registers
 * the manager with a LifetimeSingleton lifetime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.ContentStates
{
	/// <summary>
	/// The content's states as the ContentStatesSettings resource lists them; each state and its first substate start active.
	/// </summary>
	public class ContentStatesManagerImpl : ContentStatesManager
	{
		readonly List<ContentState> states = new List<ContentState>();

		public ContentStatesManagerImpl()
		{
			// The asset is loaded by name from a Resources folder, so it must be called
			// ContentStatesSettings.
			var settings = Resources.Load<ContentStatesSettings>("ContentStatesSettings");
			if (settings == null)
			{
				Debug.LogError("ContentStatesSettings resource not found");
				// Without the asset the manager stays usable but has no states.
				return;
			}

			foreach (var description in settings.states)
			{
				var state = new ContentState(description.name);
				foreach (var substateName in description.substates)
					state.AddSubstate(new ContentState(substateName));

				// Top-level states have no parent, so turning one on deactivates no other, and all
				// of them end up on together.
				state.Active = true;
				foreach (var substate in state.Substates)
				{
					substate.Active = true;
					// Only the first substate is activated; a state with no substates is left with
					// none on.
					break;
				}
				this.states.Add(state);
			}
		}

		public IEnumerable<ContentState> States
		{
			get { return this.states; }
		}
	}

	public class ContentStatesSettings : ScriptableObject
	{
		[Serializable]
		public class StateDescription
		{
			public string name;
			/// <summary>
			/// Defaults to empty arrays, so a description created without substates iterates
			/// nothing.
			/// </summary>
			public string[] substates = new string[0];
		}

		public StateDescription[] states = new StateDescription[0];
	}

	public class ContentStatesModule : Module
	{
		public override void RegisterTypes(Container container)
		{
			container.RegisterType<ContentStatesManager, ContentStatesManagerImpl>(new LifetimeSingleton());
		}
	}
}
