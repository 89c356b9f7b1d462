/*
 * Immediate-mode GUI demo: each OnGUI applies mainSkin, draws a centred button and a label showing
 * someText, and a "Menu" box with two level buttons that only log clicks.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class UnityGUI : MonoBehaviour
{
	public string someText;

	public GUISkin mainSkin;

	public GUIStyle newStyle;

	public UnityGUI()
	{
		someText = "this is some text and even more text";
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.skin = mainSkin;
		// Subtracting half the 150×50 size (75, 25) from the screen centre centres the button.
		if (GUI.Button(new Rect(Screen.width / 2 - 75, Screen.height / 2 - 25, 150f, 50f), someText))
		{
			print("button clicked");
		}
		GUI.Label(new Rect(200f, 40f, 500f, 20f), someText, newStyle);
		GUI.Box(new Rect(10f, 10f, 100f, 90f), "Menu");
		if (GUI.Button(new Rect(20f, 40f, 80f, 20f), "Level 1"))
		{
			print("button 1 clicked");
		}
		if (GUI.Button(new Rect(20f, 70f, 80f, 20f), "Level 2"))
		{
			print("button 2 clicked");
		}
	}

	public virtual void Main()
	{
	}
}
