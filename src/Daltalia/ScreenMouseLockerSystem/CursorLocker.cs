using System;

namespace Daltalia
{
	/// <summary>
	/// The screen's mouse cursor lock: cameras that turn with the mouse take actions only while it is locked.
	/// </summary>
	public interface CursorLocker
	{
		bool CursorLocked { get; }
		event Action<bool> CursorStateChanged;

		/// <summary>
		/// A user of the lock comes (Activate) or goes (Deactivate): a locked cursor stays locked only while it has users.
		/// </summary>
		void Activate();
		void Deactivate();

		void Lock();
		void Unlock();
	}
}
