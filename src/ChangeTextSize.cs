/*
 * Sets this object's Text font size from a string parsed as an integer; nothing happens when no
 * Text is attached.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChangeTextSize : UIBehaviour
{
	private Text text;

  public void ChangeSize(string size)
  {
		this.text = this.GetComponent<Text>();
		if (this.text != null)
			this.text.fontSize = int.Parse(size);
  }
}
