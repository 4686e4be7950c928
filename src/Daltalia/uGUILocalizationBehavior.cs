/*
 * Base for behaviours that translate a uGUI element. Start subscribes to language changes, lets
 * the subclass capture its key, then applies the current language at once. OnDestroy unsubscribes,
 * so overrides must call the base.
 */
using Daltalia.DependencyInjection;
using Daltalia.Localization;

namespace Daltalia
{
	public class uGUILocalizationBehavior : MonoBehaviourInject
	{
		[Inject]
		readonly Daltalia.Localization.Localization localization;

		protected Daltalia.Localization.Localization Localization {get {return localization;}}

		public static bool IsNeedLocalization(string text)
		{
			return text.StartsWith("##");
		}

		void Start()
		{
			localization.LanguageChanged += OnLanguageChanged;
			OnStart();
			OnLanguageChanged();
		}

		protected virtual void OnStart(){}
		protected virtual void OnLanguageChanged(){}

		protected virtual void OnDestroy()
		{
			localization.LanguageChanged -= OnLanguageChanged;
		}
	}
}
