namespace Daltalia.Cameras
{
	/// <summary>
	/// The camera that flies where it looks ("FlyCamera" in the scenes).
	/// </summary>
	public class FlyCamera : InteractiveCamera
	{
	}
}
