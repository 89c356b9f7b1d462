using System;
using UnityEngine;

/// <summary>
/// Has no fields or behaviour, so attaching it changes nothing.
/// </summary>
[Serializable]
public partial class HealthBar : MonoBehaviour
{
	public HealthBar()
	{
	}

	public virtual void Main()
	{
	}
}
