/*
 * An empty marker interface for camera input that declares no members.
 */
namespace Daltalia.Cameras
{
	public interface CameraInput
	{
	}
}
