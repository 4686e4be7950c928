/*
 * Maps uGUI Graphic types to the behaviour type that localizes them, keyed by exact type.
 * Registering the same element again replaces its handler, and lookup returns null for unmapped
 * types. RegisterTypes exposes this module as an injectable instance and maps Text by default.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using Daltalia.DependencyInjection;
using System;

namespace Daltalia
{
	public class uGUILocalizationModule : Module
	{
		readonly Dictionary<Type, Type> localizationTable = new Dictionary<Type, Type>();

		public void RegisterLocalizationHandler<Element, Handler>()
		{
			localizationTable[typeof(Element)] = typeof(Handler);
		}

		public Type GetLocalizationHandler(Type type)
		{
			Type res = null;
			localizationTable.TryGetValue(type, out res);
			return res;
		}

		#region implemented abstract members of Module

		public override void RegisterTypes(Container container)
		{
			container.RegisterInstance(this);
			RegisterLocalizationHandler<Text, uGUITextLocalization>();
		}
		#endregion
	}
}
