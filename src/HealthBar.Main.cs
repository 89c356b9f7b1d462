using System;
using UnityEngine;

/// <summary>
/// HealthBar's empty Main; the time bar is in HealthBar.cs.
/// </summary>
[Serializable]
public partial class HealthBar : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
