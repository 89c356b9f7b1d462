/*
 * Marks this object's position in the Scene view with a yellow sphere of radius 0.5.
 */
using System;
using UnityEngine;

[Serializable]
public class DrawWaypoints : MonoBehaviour
{
	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(transform.position, 0.5f);
	}

	public virtual void Main()
	{
	}
}
