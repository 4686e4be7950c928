/*
 * Reads a subsystem's priority from the SubSystemPriority attribute on its runtime type. The
 * lookup result is cached per type, and an absent attribute is cached as null, so each type is
 * reflected at most once. GetPriority maps a missing attribute to 0.
 */
using System;
using System.Collections.Generic;

namespace Daltalia.Input
{
public static class InputSystemSubsystemExtensions
{
	static readonly Dictionary< Type, SubSystemPriority > attributesCache = new Dictionary< Type, SubSystemPriority >();

	public static Int32 GetPriority( this InputSubSystem inputSubSystem )
	{
	   var priorityAttribute = inputSubSystem.GetPriorityAttribute();
	   return priorityAttribute != null ? priorityAttribute.Priority : 0;
	}

	static SubSystemPriority GetPriorityAttribute( this InputSubSystem inputSubSystem )
	{
	   SubSystemPriority priorityAttribute;
	   var type = inputSubSystem.GetType();
	   // A cached null is returned as a hit, because TryGetValue succeeds for the stored key.
	   if( attributesCache.TryGetValue( type, out priorityAttribute ) )
		   return priorityAttribute;
	   // Inherit is false, so only an attribute placed on the concrete type itself counts; if
	   // several are present, the first is used.
	   var customAttributes = type.GetCustomAttributes(typeof (SubSystemPriority), false);
	   priorityAttribute = (customAttributes.Length == 0) ? null : (SubSystemPriority) customAttributes[0];
	   attributesCache[ type ] = priorityAttribute;
	   return priorityAttribute;
	}
}
}
