namespace Daltalia.Cameras
{
	/// <summary>
	/// The camera that walks on the ground ("WalkCamera" in the scenes, usually with a CharacterController).
	/// </summary>
	public class WalkCamera : InteractiveCamera
	{
	}
}
