/*
 * Two shooting kinds, single and multy, in this order.
 */
namespace Talrevan.InfoMode
{
	public enum ShootingType {
		single,
		multy
	}
}
