/*
 * Every frame resizes the RectTransform height to the Text's preferred height, keeping its width;
 * the components are cached in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAutoSize : MonoBehaviour
{
  private void Start()
  {
    this.rt = this.gameObject.GetComponent<RectTransform>();
    this.txt = this.gameObject.GetComponent<Text>();
  }

  private void Update()
  {
    this.rt.sizeDelta = new Vector2(this.rt.rect.width, this.txt.preferredHeight);
  }

  private RectTransform rt;
  private Text txt;
}
