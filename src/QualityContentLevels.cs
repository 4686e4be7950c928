/*
 * Keeps one object alive across scenes that reapplies a quality preset when the injected
 * QualitySettingsManager reports a change and after every scene load. The current preset name is
 * looked up in the mobile list. A match toggles named post-effect components on cameras under
 * SceneRoot and sets the global texture size limit. Post effects sit on scene cameras, so a new
 * scene needs them set again.
 */
using System;
using System.Linq;
using UnityEngine;
using Daltalia.DependencyInjection;
using UnityEngine.SceneManagement;

public class QualityContentLevels : MonoBehaviourInject {
	#region ***Constructors

	static QualityContentLevels instance = null;
	#endregion

	#region ***Attributes, Properties

	[Inject]
	private readonly QualitySettingsManager qsManager;

	#endregion

	#region ***Functions

	[System.Serializable]
	public class PostEffectSettings {
		public string[] postEffectNames = new string[]{"AmplifyColorEffect"};
		public bool postEffects = true;

		public void Apply() {
			var scene = GameObject.Find("SceneRoot");
			if(scene == null)
				return;

			// Inactive cameras and components are included, and matching uses the bare type name
			// with no namespace.
			var cameras = scene.GetComponentsInChildren<Camera>(true);
			foreach(var c in cameras) {
				var objs = c.GetComponentsInChildren<Component>(true);
				foreach(var o in objs){
					foreach(var name in postEffectNames) {
						if(name == o.GetType().Name) {
							var e = o as Behaviour;
							e.enabled = postEffects;
						}
					}
				}
			}
		}
	}

	[System.Serializable]
	public class QualitySettingsParams {
		public int masterTextureLimit;

		public void Apply() {
			// Each step halves texture size: 0 is full resolution, 1 is half and 2 is a quarter.
			QualitySettings.masterTextureLimit = this.masterTextureLimit;
		}

	}

	[System.Serializable]
	public class QualitySettingsLevels {

		public string name = "High";

		public void Apply() {
			var n = 0;
			// An unknown name leaves n at 0, so the first quality level is used.
			for(var i = 0; i < QualitySettings.names.Length; i++) {
				var t = QualitySettings.names[i];
				if(t == name) {
					n = i;
					break;
				}
			}
			QualitySettings.SetQualityLevel(n);
			PlayerPrefs.Save();
		}
	}

	[System.Serializable]
	public class QualityLevelPresetBase {
		public string name;

		public virtual void Apply() {}
	}

	[System.Serializable]
	public class QualityLevelPresetMobile : QualityLevelPresetBase {
		public PostEffectSettings postEffectSettings;
		
		public QualitySettingsParams qualitySettingsParams;

		public override void Apply(){
			postEffectSettings.Apply();
			qualitySettingsParams.Apply();
		}

	}

	[System.Serializable]
	public class QualityLevelPresetPC : QualityLevelPresetBase {
		public QualitySettingsLevels qualitySettingsLevels;
		public override void Apply(){
			qualitySettingsLevels.Apply();
		}
	}

	public QualityLevelPresetMobile[] qualityLevelsMobile = new QualityLevelPresetMobile[3];
	public QualityLevelPresetPC[] qualityLevelsPC = new QualityLevelPresetPC[3];

	protected override void Awake () {
		base.Awake ();
		// A duplicate is destroyed and returns before subscribing, so only one handler is ever
		// attached.
		if (!instance) {
			instance = this;
		}
		else {
			DestroyObject(gameObject);
			return;
		}
		// Subscribing before Init lets a change raised during Init reach the handler.
		qsManager.qualityPresetChanged += OnQualityPresetChanged;
		qsManager.Init();
		DontDestroyOnLoad(gameObject);
	}

	private void OnDestroy() {
		if (qsManager != null)
			qsManager.qualityPresetChanged -= OnQualityPresetChanged;
	}

	void OnQualityPresetChanged(QualitySettingsMatrix.QualityPreset preset) {
		SetQuality();
	}

	void OnLevelWasLoaded(int index) {
		SetQuality();
	}

	void SetQuality() {
		var quelvel = GetQualityLevelPreset(qsManager.CurrentPresetName);
		if(quelvel != null)
			SetQuality(quelvel);
	}
	QualityLevelPresetBase GetQualityLevelPreset(string name) {

		// Nothing is applied while the preset is Undefined, and a name with no matching entry also
		// gives null.
		if(qsManager.CurrentPreset == QualitySettingsMatrix.QualityPreset.Undefined)
			return null;

		return qualityLevelsMobile.FirstOrDefault(n => n.name == name);
	}
	void SetQuality(QualityLevelPresetBase preset) {
		if(preset == null)
			return;
		preset.Apply();
	}

	#endregion
}
