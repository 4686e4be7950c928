/*
 * Main-menu dialog controller reached through the static Instance. A weapon entry asks for update
 * or delete, and the matching confirm panel opens. The confirm handlers then act on that
 * remembered entry and send an analytics event with its bundle id.
 */
using UnityEngine;
using Talrevan.Loading;

namespace Talrevan.UI
{
	public class MainMenuUIHelper : MonoBehaviour
	{
		public static MainMenuUIHelper Instance;

		public GameObject PanelUpdate;
		public GameObject PanelDelete;

		public GameObject PanelAbout;
		public GameObject PanelSettings;

		/// <summary>
		/// Entry chosen by the last UpdateClick or DeleteClick; the Confirm handlers and RunClick
		/// need one to have been set.
		/// </summary>
		InstallWithModernGUI currentObject;

		void Awake ()
		{
			Instance = this;

			// All four panels start hidden.
			HideAllPanels();
		}

		public void UpdateClick (InstallWithModernGUI ui) 
		{
			currentObject = ui;
			// This only opens the panel; nothing happens to the entry until ConfirmUpdate.
			PanelUpdate.SetActive(true);
		}

		public void DeleteClick (InstallWithModernGUI ui)
		{
			currentObject = ui;
			PanelDelete.SetActive(true);
		}

		public void ConfirmDelete()
		{
			HideAllPanels();
			// The event is sent after the action, using the same remembered entry.
			currentObject.DeleteClick();

			UASendEvent.SendEvent("MainMenuEvent", new System.Collections.Generic.Dictionary<string, object>(){{"delete", currentObject.BundleID}});
		}

		public void ConfirmUpdate()
		{
			HideAllPanels();
			currentObject.UpdateClick();

			UASendEvent.SendEvent("MainMenuEvent", new System.Collections.Generic.Dictionary<string, object>(){{"update", currentObject.BundleID}});
		}

		public void RunClick()
		{
			HideAllPanels();
			currentObject.RunClick();

			UASendEvent.SendEvent("MainMenuEvent", new System.Collections.Generic.Dictionary<string, object>(){{"play", currentObject.BundleID}});
		}

		public void SettingsClick ()
		{
			PanelSettings.SetActive(true);
		}

		public void AboutClick()
		{
			PanelAbout.SetActive(true);
		}

		public void CancelClick()
		{
			// Leaves currentObject as it was.
			HideAllPanels();
		}

		void HideAllPanels ()
		{
			PanelUpdate.SetActive(false);
			PanelDelete.SetActive(false);
			PanelAbout.SetActive(false);
			PanelSettings.SetActive(false);
		}
	}
}
