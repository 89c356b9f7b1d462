/*
 * Holds inspector-editable sample fields whose defaults are set in the constructor; Start logs two
 * messages, then a greeting built from some_Name.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class VariablesTest : MonoBehaviour
{
	public int health;

	public float mySpeed;

	public string someString;

	public string some_Name;

	public bool someSetting;

	/// <summary>
	/// Not public, so Unity does not show it in the inspector.
	/// </summary>
	internal GameObject someObject;

	public VariablesTest()
	{
		mySpeed = 10f;
		someString = "This is a test";
		some_Name = "Fred";
		someSetting = true;
	}

	public virtual void Start()
	{
		Debug.Log("Message from the Start function");
		print("ditto");
		JustATest();
	}

	public virtual void Update()
	{
	}

	public virtual void JustATest()
	{
		// With the default name this prints "Hi, Fred, glad to have you aboard."
		print("Hi, " + some_Name + ", glad to have you aboard.");
	}

	public virtual void Main()
	{
	}
}
