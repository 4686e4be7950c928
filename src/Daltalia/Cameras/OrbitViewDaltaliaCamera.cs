/*
 * A marker subtype of DaltaliaCamera for orbit-view cameras; it adds no members.
 */
namespace Daltalia.Cameras
{
	public interface OrbitViewDaltaliaCamera : DaltaliaCamera
	{
	}
}
