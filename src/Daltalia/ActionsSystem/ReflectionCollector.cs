/*
 * Scans types by reflection for public instance methods marked with ActionHandler and caches the
 * result per type. The hierarchy is walked from interfaces through base classes down to the type
 * itself. A later handler with the same action name replaces the earlier one in the actual list,
 * while every handler stays in the full list, linked to the one it replaced. Filters can veto a
 * type, and vetoed or handler-less types are cached as null.
 */
using System;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;

namespace Daltalia.ActionsSystem
{
	#region Информация о действии
	/// <summary>
	/// Информация о действии
	/// </summary>
	public class ActionInfo
	{
		public readonly ActionHandler Attribute;
		public readonly MethodInfo MethodInfo;
		/// <summary>
		/// The earlier ActionInfo with the same name that this one replaced in the actual list, or
		/// null when none did.
		/// </summary>
		public readonly ActionInfo Parent;

		public ActionInfo(ActionHandler attribute, MethodInfo methodInfo, ActionInfo parent)
		{
			Attribute = attribute;
			MethodInfo = methodInfo;
			Parent = parent;
		}
	}
	#endregion

	#region Информация о типе
	/// <summary>
	/// Информация о типе.
	/// </summary>
	public class TypeInfo
	{
		public readonly Type Type;
		/// <summary>
		/// Every marked public method across the hierarchy in scan order; ActualActionsInfo keeps
		/// one per action name, the last one scanned.
		/// </summary>
		public readonly IEnumerable<ActionInfo> AllActionsInfo;
		public readonly IEnumerable<ActionInfo> ActualActionsInfo;
		public readonly string Name;

		public TypeInfo(
			Type type,
			string name,
			IEnumerable<ActionInfo> actionsInfo,
			IEnumerable<ActionInfo> actualActionsInfo)
		{
			Type = type;
			AllActionsInfo = actionsInfo;
			ActualActionsInfo = actualActionsInfo;
			Name = name;
		}
	}
	#endregion

	#region Бизнес-логика
	/// <summary>
	/// Paser
	/// </summary>
	public class ReflectionCollectorImpl: ReflectionCollector
	{
		#region Данные

		/// <summary>
		/// The installed type filters.
		/// </summary>
		readonly List<TypeFilterDelegate> typeFilterDelegates = new List<TypeFilterDelegate>();

		/// <summary>
		/// The known event and action sinks.
		/// </summary>
		readonly Dictionary<Type, TypeInfo> typesActions = new Dictionary<Type, TypeInfo>();

		#endregion

		public ReflectionCollectorImpl()
		{
		}

		#region Методы управления событиями и действиями

		#region ReflectionCollector implementation

		#region static helpers
		static int FindActionIndexByName(List<ActionInfo> actionsInfo, string actionName)
		{
			for(int i = 0; i < actionsInfo.Count; i++)
				if(actionsInfo[i].GetName() == actionName)
					return i;

			return -1;
		}
		#endregion

		/// <summary>
		/// Builds on the first miss; a type cached as null returns null again without rescanning.
		/// </summary>
		public TypeInfo GetInfoForType(Type type)
		{
			TypeInfo typeInfo;
			if(!typesActions.TryGetValue(type, out typeInfo))
			{
				BuildTypeInfo(type);
				if(!typesActions.TryGetValue(type, out typeInfo))
					return null;
			}

			return typeInfo;
		}

		public void InstallTypeFilter(TypeFilterDelegate typeFilterDelegate)
		{
			typeFilterDelegates.Add(typeFilterDelegate);
		}
		#endregion

		/// <summary>
		/// Регистрация обработчиков для указанного типа.
		/// </summary>
		virtual protected void RegisterType(Type type, TypeInfo typeInfo)
		{
			// BuildTypeInfo stores its result through this method, null included when no handlers
			// were found; a subclass can override it.
			typesActions[type] = typeInfo;
		}
		#endregion

		void BuildTypeInfo(Type type)
		{
			if(typesActions.ContainsKey(type))
			{
				UnityEngine.Debug.LogError(string.Format("type [{0}] already scanned", type));
				return;
			}

			TypeInfo typeInfo = null;
			var attributes = type.GetCustomAttributes(typeof(ActionHandler), true);

			// A rejected type is cached as null, so later lookups return null without filtering
			// again.
			if(!FilterType(type))
			{
				UnityEngine.Debug.LogWarning(string.Format("Type [{0}] actions scanning not allowed.", type.FullName));
				typesActions[type] = null;
				return;
			}

			var allActionsInfo = new List<ActionInfo>();
			var actualActionsInfo = new List<ActionInfo>();

			var typesList = new List<Type>();
			// Example: for D deriving from B and implementing I, the list is D, B, Object, I, and
			// the reverse is I, Object, B, D. Interfaces are scanned first, then classes from the
			// root down, so D's handlers come last and replace same-named ones.
			for(Type currentType = type; currentType != null; currentType = currentType.BaseType)
				typesList.Add(currentType);

			typesList.AddRange(type.GetInterfaces());

			typesList.Reverse();

			foreach(var subType in typesList)
				ProcessTypeMethods(type, subType, allActionsInfo, actualActionsInfo);

			// This warning appears for any type without handlers, whether or not it carries the
			// attribute; the type is then cached as null.
			if(allActionsInfo.Count == 0)
			{
				UnityEngine.Debug.LogWarning(string.Format("Type [{0}]  has marked with ActionHandler attribute, but no situable handlers found", type));
			}
			else
			{
				var handlerAttribute = (attributes.Length == 1 ? attributes[0] : null) as ActionHandler;
				var typeName = (handlerAttribute != null && !string.IsNullOrEmpty(handlerAttribute.Name)) ?
					handlerAttribute.Name : type.FullName;

				typeInfo = new TypeInfo(type, typeName, allActionsInfo, actualActionsInfo);
			}

			RegisterType(type, typeInfo);
		}

		#region Вспомогательные методы
		/// <summary>
		/// Фильтрация типа для разбора.
		/// </summary>
		/// <returns><c>true</c>, if type was filtered, <c>false</c> otherwise.</returns>
		/// <param name="type">Type.</param>
		bool FilterType(Type type)
		{
			// All on an empty list is true, so with no filters installed every type is scanned.
			return typeFilterDelegates.All(filter => filter(type));
		}

		/// <summary>
		/// Процесс поиска методов-обработчиков для указанного типа.
		/// </summary>
		/// <param name="mainType">Тип для которого собирается информация.</param>
		/// <param name="currentType">Текущий тип.</param>
		/// <param name="allActionsInfo">Все действия.</param>
		/// <param name="actualActionsInfo">Действующие действия</param>
		void ProcessTypeMethods(Type mainType, Type currentType, List<ActionInfo> allActionsInfo, List<ActionInfo> actualActionsInfo)
		{
			// DeclaredOnly lists each method once, at the type that declares it, so an override is
			// seen at the derived type and the overridden version at the base.
			var methods = currentType.GetMethods(
				BindingFlags.Public |
				BindingFlags.NonPublic |
				BindingFlags.Instance |
				BindingFlags.DeclaredOnly);

			foreach(var methodInfo in methods)
			{
				var attributes = System.Attribute.GetCustomAttributes(methodInfo, typeof(ActionHandler), false);

				var attrib = (attributes.Length == 1 ? attributes[0] : null) as ActionHandler;

				if(attrib == null) continue;

				if(!methodInfo.IsPublic)
				{
					UnityEngine.Debug.LogWarning(string.Format("Non public method [{0}:{1}] was marked as ActionHandler. Only public methods allowed.",
						currentType,
						methodInfo.Name));
					continue;
				}

				if(methodInfo.DeclaringType != null && methodInfo.DeclaringType != currentType && methodInfo.IsVirtual)
				{
					UnityEngine.Debug.LogWarning(string.Format("Got overridden virtual method [{0}:{1}], can not identify attributes correctly. Attributes count [{2}]",
						currentType.Name,
						methodInfo.Name,
						attributes.Length));
				}

				var actionName = ActionsSystemExtensions.GetActionName(attrib, methodInfo);

				var currActionIndex = FindActionIndexByName(actualActionsInfo, actionName);

				var parentActionInfo = currActionIndex != -1? actualActionsInfo[currActionIndex]: null;

				var actionInfo = new ActionInfo(attrib, methodInfo, parentActionInfo);

				allActionsInfo.Add(actionInfo);

				if(currActionIndex == -1)
				{
					actualActionsInfo.Add(actionInfo);
				}
				else
				{
					actualActionsInfo[currActionIndex] = actionInfo;
				}
			}
		}
		#endregion
	}
	#endregion
}
