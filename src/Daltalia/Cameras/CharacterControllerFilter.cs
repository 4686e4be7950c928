/*
 * A transform controller filter that sends movement through a CharacterController, so position
 * changes go through its collision handling, while rotation and every other call still forward to
 * the wrapped controller.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.Cameras
{
	public class CharacterControllerFilter : TransformControllerFilterImpl
	{
		[Inject]
		readonly CharacterController characterController;

		public override void Move(Vector3 delta)
		{
			characterController.Move(delta);
		}
	}

	/// <summary>
	/// Carries the CharacterController that UnityCamera finds under its GameObject when it requests
	/// a filter.
	/// </summary>
	public class CharacterControllerFilterFactoryParams : FactoryParams<TransformControllerFilter>
	{
		public CharacterController CharacterController;
	}
}
