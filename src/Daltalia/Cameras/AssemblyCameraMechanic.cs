/*
 * Orbit-view mechanic subclass with no members of its own, inheriting all behaviour.
 */
namespace Daltalia.Cameras
{
	public class AssemblyCameraMechanic : OrbitViewCameraMechanicImplementation
	{
	}
}
