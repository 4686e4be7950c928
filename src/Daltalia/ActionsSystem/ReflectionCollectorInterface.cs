/*
 * Collects the ActionHandler methods of a type.
 */
using System;

namespace Daltalia.ActionsSystem
{
	public delegate bool TypeFilterDelegate(Type type);

	public interface ReflectionCollector
	{
		TypeInfo GetInfoForType(Type type);
	}
}
