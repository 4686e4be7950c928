/*
 * Colors the chosen mode's label red and the other two black, so exactly one of assembly,
 * disassembly and demo is marked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonStates : MonoBehaviour
{
	public	Text	assemblyText;
	public	Text	dissText;
	public	Text	demoText;
	
	public void AssemblyClick()
	{
		this.assemblyText.color = Color.red;
		this.dissText.color = Color.black;
		this.demoText.color = Color.black;
	}
	
	public void DissAssemblyClick()
	{
		this.assemblyText.color = Color.black;
		this.dissText.color = Color.red;
		this.demoText.color = Color.black;
	}
	
	public void DemoClick()
	{
		this.assemblyText.color = Color.black;
		this.dissText.color = Color.black;
		this.demoText.color = Color.red;
	}
}
