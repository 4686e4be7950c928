/*
 * Base decorator for transform controllers. Every member forwards to UnderlyingController, so
 * subclasses override only what they change. UnderlyingController must be set before any call, or
 * the forwarding dereferences null.
 */
using UnityEngine;

namespace Daltalia.Cameras
{
	public class TransformControllerFilterImpl : TransformControllerFilter
	{
		public virtual Vector3 LogicalPosition
		{
			get { return UnderlyingController.LogicalPosition; }
		}

		public virtual Quaternion LogicalRotation
		{
			get { return UnderlyingController.LogicalRotation; }
		}

		public virtual Vector3 RealPosition
		{
			get { return UnderlyingController.RealPosition; }
		}

		public virtual Quaternion RealRotation
		{
			get { return UnderlyingController.RealRotation; }
		}


		/// <summary>
		/// Only subclasses can read the wrapped controller, while outside code only assigns it.
		/// </summary>
		public virtual TransformController UnderlyingController { protected get; set; }

		public virtual void Move(Vector3 delta)
		{
			UnderlyingController.Move(delta);
		}

		public virtual void Rotate(Quaternion delta)
		{
			UnderlyingController.Rotate(delta);
		}

		public virtual void RotateLocal(Quaternion delta)
		{
			UnderlyingController.RotateLocal(delta);
		}

		public virtual void InstantTransform(Vector3 position, Quaternion rotation)
		{
			UnderlyingController.InstantTransform(position, rotation);
		}
	}
}
