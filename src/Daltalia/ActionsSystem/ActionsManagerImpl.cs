/*
 * Turns the handler information from ReflectionCollector into action objects per type and
 * subscribes or unsubscribes instances on them. Each type gets two cached lists: all actions
 * declared on the type itself, and the actual actions, one per name. Inherited handlers become
 * wrappers of the parent type's action.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Daltalia.ActionsSystem
{
	public class ActionsManagerImpl: ActionsManager
	{
		readonly ReflectionCollector reflectionCollector;
		/// <summary>
		/// Every queried type gets an entry, with empty lists when it has no handlers, so the
		/// reflection work runs once per type.
		/// </summary>
		readonly Dictionary<Type, TypeActionsInfo> typeActions = new Dictionary<Type, TypeActionsInfo>();

		/// <summary>
		/// Конструктор сервиса событий
		/// </summary>
		/// <param name="reflectionCollector">Сервис вытаскивающий информацию о рефлексии.</param>
		protected ActionsManagerImpl(ReflectionCollector reflectionCollector)
		{
			this.reflectionCollector = reflectionCollector;
		}

		#region ActionsManager implementation

		/// <summary>
		/// Получить действия для типа
		/// </summary>
		/// <returns>Действия для типа.</returns>
		/// <param name="type">Тип для которого надо получить действия.</param>
		public IEnumerable<DaltaliaAction> GetActionsForType(Type type)
		{
			// For a type without handlers this is an empty sequence, because the lookup caches an
			// empty entry for it.
			var actionsTypeInfo = GetActionsTypeInfoForType(type);
			return actionsTypeInfo != null? actionsTypeInfo.ActualActions: null;
		}

		/// <summary>
		/// Получить все доступные действия для типа
		/// </summary>
		/// <returns>Все действия для типа.</returns>
		/// <param name="type">Тип для которого надо получить действия.</param>
		public IEnumerable<DaltaliaAction> GetAllActionsForType(Type type)
		{
			var actionsTypeInfo = GetActionsTypeInfoForType(type);
			return actionsTypeInfo != null? actionsTypeInfo.AllActions: null;
		}

		public void Subscribe(object instance)
		{
			if(!ValidateInstance(instance)) return;
			var actions = GetActionsForType(instance.GetType());
			if(actions == null) return;
			foreach (var action in actions)
				(action as DaltaliaActionBase).SubscribeInstance(instance);
		}

		/// <summary>
		/// The name is looked up among the actions declared on the instance's runtime type itself;
		/// no match logs a warning and subscribes nothing.
		/// </summary>
		public void Subscribe(object instance, string actionName)
		{
			if(!ValidateInstance(instance)) return;
			var action = this.FindAction(instance.GetType(), actionName);

			if(action == null)
			{
				UnityEngine.Debug.LogWarning(string.Format("Action with name [{0}] not found in type [{1}]", actionName, instance.GetType()));
				return;
			}

			(action as DaltaliaActionBase).SubscribeInstance(instance);
		}

		public void Unsubscribe(object instance)
		{
			if(!ValidateInstance(instance)) return;
			var actions = GetActionsForType(instance.GetType());
			if(actions == null) return;
			foreach (var action in actions)
				(action as DaltaliaActionBase).UnsubscribeInstance(instance);
		}

		public void Unsubscribe(object instance, string actionName)
		{
			if(!ValidateInstance(instance)) return;
			var action = this.FindAction(instance.GetType(), actionName);

			if(action == null)
			{
				UnityEngine.Debug.LogWarning(string.Format("Action with name [{0}] not found in type [{1}]", actionName, instance.GetType()));
				return;
			}

			(action as DaltaliaActionBase).UnsubscribeInstance(instance);
		}
		#endregion

		static string GetFullActionName(string typeName, string actionName)
		{
			return typeName+":"+actionName;
		}

		void BuildActionsForType(Type type, TypeInfo typeInfo, TypeActionsInfo typeActionsInfo)
		{
			#region Проверка интерфейсов
			// Builds and caches marked interfaces and the marked base class first, so their
			// actions exist when the inherited entries below look them up.
			foreach(var interfaceType in type.GetInterfaces())
			{
				if(!System.Attribute.IsDefined(interfaceType, typeof(ActionHandler))) continue;
				GetActionsTypeInfoForType(interfaceType);
			}
			#endregion

			if(type.BaseType != null && System.Attribute.IsDefined(type.BaseType, typeof(ActionHandler)))
				GetActionsTypeInfoForType(type.BaseType);

			foreach (var actionInfo in typeInfo.AllActionsInfo)
			{
				var actionName = actionInfo.GetName();
				DaltaliaAction action;

				// An entry whose method is declared elsewhere is inherited. Example: B marks
				// public virtual Fire and Reset, and D marks its override of Fire. For D, B.Fire
				// is not actual, so its wrapper is discarded. B.Reset becomes a wrapper named
				// D:Reset that goes only into ActualActions. D.Fire becomes a new action named
				// D:Fire in both lists.
				if(actionInfo.MethodInfo.DeclaringType != type)
				{
					// A parent action that cannot be found or is not a DaltaliaActionBase is
					// logged and skipped, leaving that name without an action on this type.
					var parentAction = this.FindAction(actionInfo.MethodInfo.DeclaringType, actionName);
					if(parentAction == null)
					{
						UnityEngine.Debug.LogError(string.Format("Can not find action [{0}] in parent class/interface [{1}] parent type [{2}]",
							actionName, actionInfo.MethodInfo.DeclaringType, type));
						continue;
					}

					var parentDaltaliaAction = parentAction as DaltaliaActionBase;
					if(parentDaltaliaAction == null)
					{
						UnityEngine.Debug.LogError(string.Format("Action [{0}] can not be casted to DaltaliaActionBase", parentAction));
						continue;
					}

					var fullActionName = GetFullActionName(type.Name, actionName);

					action = new DaltaliaOverriddenActionImpl(parentDaltaliaAction, fullActionName, type);
				}
				else
				{
					var fullActionName = GetFullActionName(actionInfo.MethodInfo.DeclaringType.Name, actionName);

					action = new DaltaliaActionImpl(actionInfo.MethodInfo, actionName, fullActionName, type);
					typeActionsInfo.AllActions.Add(action);
				}

				// ActualActionsInfo holds one entry per name, so each name adds at most one action
				// to ActualActions.
				if(typeInfo.ActualActionsInfo.Contains(actionInfo))
					typeActionsInfo.ActualActions.Add(action);
			}
		}

		/// <summary>
		/// The entry is stored only after building, so nested builds for parent types finish and
		/// cache first. A null TypeInfo, for filtered types or types without handlers, leaves both
		/// lists empty.
		/// </summary>
		TypeActionsInfo GetActionsTypeInfoForType(Type type)
		{
			TypeActionsInfo typeActionsInfo;
			if(typeActions.TryGetValue(type, out typeActionsInfo)) return typeActionsInfo;

			typeActionsInfo = new TypeActionsInfo ();
			var typeInfo = reflectionCollector.GetInfoForType(type);
			if(typeInfo != null) BuildActionsForType(type, typeInfo, typeActionsInfo);
			typeActions[type] = typeActionsInfo;
			return typeActionsInfo;
		}

		/// <summary>
		/// Rejects null and value-type instances, such as a boxed struct, with an error log;
		/// callers then do nothing.
		/// </summary>
		private bool ValidateInstance(object instance)
		{
			if(instance == null)
			{
				UnityEngine.Debug.LogError("Null instance not allowed");
				return false;
			}

			if(!instance.GetType().IsClass)
			{
				UnityEngine.Debug.LogError(string.Format("Passed instance of type [{0}] - not a class. Operation not allowed.", instance.GetType()));
				return false;
			}

			return true;
		}

		#region Внутренний класс информации о типе
		class TypeActionsInfo
		{
			public readonly List<DaltaliaAction> ActualActions = new List<DaltaliaAction>();
			public readonly List<DaltaliaAction> AllActions = new List<DaltaliaAction>();
		}
		#endregion
	}
}
