/*
 * Maps device RAM and video memory to a quality preset through tables set in the inspector. The
 * public lookup always uses the Android table.
 */
using UnityEngine;
using System.Linq;

public class QualitySettingsMatrix : MonoBehaviour {

	static QualitySettingsMatrix instance = null;
	public static QualitySettingsMatrix Instance { get { return instance; } }

	public enum QualityPreset {
		Undefined,
		Low,
		Middle,
		High
	}

	[System.Serializable]	
	public class QualitySubItem {
		public int	vram;
		public QualityPreset preset;
	}

	[System.Serializable]
	public class QualityItem {
		public int ram;
		public QualitySubItem[]	video;
	}

	public QualityItem[] iosMemory;
	public QualityItem[] androidMemory;
	public QualityItem[] pcMemory;

	public QualitySettingsMatrix() {
		instance = this;
	}

	public QualityPreset GetQuality(int ram, int vram) {
		return GetQuality(androidMemory, ram, vram);
	}

	/// <summary>
	/// Picks the first RAM row whose ram is at or above the input, then that row's first video
	/// entry whose vram is at or above the input. With ascending rows 512, 1024 and 2048, a RAM of
	/// 800 picks the 1024 row. If no row or entry qualifies, the largest one is used.
	/// </summary>
	QualityPreset GetQuality(QualityItem[] matrix, int ram, int vram) {
		var ramItem = matrix.Where(i => ram <= i.ram).FirstOrDefault() ?? matrix.OrderBy(i => i.ram).Last();
		var videoItem = ramItem.video.Where(i => vram <= i.vram).FirstOrDefault() ?? ramItem.video.OrderBy(i => i.vram).Last();
		return videoItem.preset;
	}

	// Use this for initialization
	void Start () {
	}
	
	void Test(QualityItem[] matrix) {
		for(int i = 0;i < 100;i ++) {
			var ram = UnityEngine.Random.Range(0, 2048); 
			var vram = UnityEngine.Random.Range(0, 300);
			var r = GetQuality(matrix, ram, vram);
			Debug.Log(string.Format("Ram {0} VRam {1} Quality {2}", ram, vram, r));
		}
	}
}
