/*
 * Builds a reflection map of which handler class handles which event type, then brings the
 * persisted handler-priority table in line with it. Refresh walks every type in every loaded
 * assembly twice. The first pass (ProcessType) records, for each class implementing
 * InputEventTarget, the event parameter types of its HandleEvent methods, and collects concrete
 * InputEvent types. The second pass merges in handlers recorded for base classes.
 * UpdateHandlesPriorityInformation then drops table entries for pairs no longer found, appends new
 * pairs after the existing ones, and saves only if something changed. Both collections are cleared
 * at the start of each Refresh, so the map reflects only the current scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Daltalia.DependencyInjection;

namespace Daltalia.Input
{
public class InputHandlersRefresherImpl : InputHandlersRefresher
{
	const String handleEventMethodName = "HandleEvent";
	const String handleEventWithSeparatorMethodName = ".HandleEvent";

	[Inject]
	readonly HandlersPriorityManagerExtended handlersPriorityManagerExtended;

	/// <summary>
	/// Maps a handler class to the event types it handles; filled by ProcessType, extended by the
	/// inheritance pass, and read by IsKnownHandler.
	/// </summary>
	readonly Dictionary< Type, List< Type > > typesWithInputHandlers = new Dictionary< Type, List< Type > >();
	readonly List< Type > eventTypes = new List< Type >();

	public InputHandlersRefresherImpl()
	{
	}

	public void Refresh()
	{
		typesWithInputHandlers.Clear();
		eventTypes.Clear();
		foreach( var assembly in AppDomain.CurrentDomain.GetAssemblies() )
			foreach( var type in assembly.GetTypes() )
				ProcessType( type );

		// Runs only after the first pass has finished, so every base class already has its entry
		// when GetParentHandlersForType looks it up.
		foreach( var assembly in AppDomain.CurrentDomain.GetAssemblies() )
			foreach( var type in assembly.GetTypes() )
			{
				var parentsHandlersForType = GetParentHandlersForType( type );
				var alreadyExistsHandlersForType = parentsHandlersForType.Count != 0;
				if( alreadyExistsHandlersForType == false )
					continue;
				List< Type > handlersForType;
				// Lists are extended in place, so a type handled later in this loop can see a base
				// entry already widened by an earlier iteration.
				if( typesWithInputHandlers.TryGetValue( type, out handlersForType ) )
					handlersForType.AddRange( parentsHandlersForType );
				else
					typesWithInputHandlers[ type ] = parentsHandlersForType;
			}

		UpdateHandlesPriorityInformation();
	}

	/// <summary>
	/// Collects, without duplicates, the event types recorded for every strict base class of the
	/// given type. An event type listed by two different bases is kept once and logged.
	/// </summary>
	private List<Type> GetParentHandlersForType( Type type )
	{
		List<Type> parentsHandlers = new List<Type>();
		foreach( var pair in typesWithInputHandlers )
		{
			if( pair.Key == type )
				continue;
			if( type.IsSubclassOf( pair.Key) == false )
				continue;
			foreach( var parentPair in pair.Value )
				if( parentsHandlers.Contains( parentPair ) == false ) 
					parentsHandlers.Add( parentPair );
				else
					UnityEngine.Debug.LogWarning( String.Format( "handler for event [{0}] has been overriden in [{1}] already declared in [{2}]", parentPair.FullName, type.FullName, pair.Key.FullName ) );
		}
		return parentsHandlers;
	}

	private Boolean IsKnownHandler( Type typeWithHandler, Type typeOfEvent )
	{
		List<Type> eventTypesList;
		if( typesWithInputHandlers.TryGetValue( typeWithHandler, out eventTypesList ) == false )
			return false;
		return eventTypesList.Contains( typeOfEvent );
	}

	private void ProcessType( Type type )
	{
		if( type.IsClass == false )
			return;
		// The query keeps only interfaces equal to InputEventTarget. The condition is therefore
		// true when the class implements that interface directly or through a base type or
		// interface.
		if( (from typeInterface in type.GetInterfaces() where typeInterface == typeof( InputEventTarget ) select typeInterface).Contains( typeof( InputEventTarget ) ) )
		{
			List< Type > typeEventList = null;
			if( typesWithInputHandlers.TryGetValue( type, out typeEventList ) == false )
			{
				typeEventList = new List< Type >();
				typesWithInputHandlers[ type ] = typeEventList;
			}
			else
				UnityEngine.Debug.LogWarning( String.Format( "Unexpected order change. typeentry {0} already got data", type.FullName ) );

			// Both public and non-public instance methods are scanned, so explicit interface
			// implementations, which are private, are included.
			var methodInfos = type.GetMethods( BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance );
			// A name matches when it is exactly HandleEvent or ends in .HandleEvent. The second
			// form covers explicit interface implementations, whose names carry the interface name
			// as a prefix.
			foreach( var methodInfo in methodInfos )
				if( methodInfo.Name == handleEventMethodName || methodInfo.Name.Length >= handleEventWithSeparatorMethodName.Length && methodInfo.Name.Substring( methodInfo.Name.Length - handleEventWithSeparatorMethodName.Length, handleEventWithSeparatorMethodName.Length ) == handleEventWithSeparatorMethodName )
					if( methodInfo.GetParameters().Length == 1 )
					{
						ParameterInfo parameterInfo = methodInfo.GetParameters()[ 0 ];
						// A one-parameter HandleEvent counts only if its parameter type implements
						// InputEvent; other overloads are ignored.
						if( (from typeInterface in parameterInfo.ParameterType.GetInterfaces() where typeInterface == typeof( InputEvent ) select typeInterface).Contains( typeof( InputEvent ) ) )
							typeEventList.Add( parameterInfo.ParameterType );
					}
		}

		// Independent of the handler branch above: any non-abstract type implementing InputEvent
		// is collected as an event type.
		if( type.IsAbstract == false && (from typeInterface in type.GetInterfaces() where typeInterface == typeof( InputEvent ) select typeInterface).Contains( typeof( InputEvent ) ) )
			eventTypes.Add( type );
	}

	void UpdateHandlesPriorityInformation()
	{
		// Counts removals as well as additions, so a table that only lost entries is still saved.
		Int32 newEntriesCount = 0;
		var priorityEntries = handlersPriorityManagerExtended.GetAllPriorityes();
		foreach( var entry in priorityEntries )
			if( IsKnownHandler( entry.typeWithHandler, entry.typeOfEvent ) == false )
			{
				handlersPriorityManagerExtended.RemovePriority( entry.typeWithHandler, entry.typeOfEvent );
				UnityEngine.Debug.Log( String.Format( "Input handler lost : [{0}] [{1}]", entry.typeWithHandler.FullName, entry.typeOfEvent.FullName ) );
				newEntriesCount++;
			}

		// New priorities start at the size of the table after pruning. Example: 5 stored entries
		// with 1 lost leaves 4, so two new pairs get 4 and 5 in dictionary iteration order.
		Int32 currentHandlerPriority = handlersPriorityManagerExtended.GetAllPriorityes().Count();
		foreach( var pair in typesWithInputHandlers )
		{
			var typeWithHandler = pair.Key;
			var handledTypes = pair.Value;
			foreach( var typeOfEvent in handledTypes )
				if( handlersPriorityManagerExtended.IsRegistered( typeWithHandler, typeOfEvent ) == false )
				{
					handlersPriorityManagerExtended.SetPriority( typeWithHandler, typeOfEvent, currentHandlerPriority++ );
					newEntriesCount++;
				}
		}

		if( newEntriesCount != 0 )
			handlersPriorityManagerExtended.Save();
	}
}
}
