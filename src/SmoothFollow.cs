/*
 * Camera follow: each LateUpdate places this object distance units behind the target along a
 * smoothed yaw, eases its height toward the target's height plus height, then turns it toward the
 * target.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
	public Transform target;

	public float distance;

	public float height;

	public float heightRotation;

	public float heightDamping;

	public float rotationDamping;

	public bool lockRotation;

	public SmoothFollow()
	{
		distance = 10f;
		height = 5f;
		heightDamping = 2f;
		rotationDamping = 3f;
	}

	public virtual void LateUpdate()
	{
		// With no target assigned the camera stays where it is.
		if (!target)
		{
			return;
		}
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// Lerp factor is rotationDamping times deltaTime, e.g. 3 × 0.02 = 0.06 closes 6% of the
		// yaw gap per frame; LerpAngle takes the shorter way around 360°.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		Vector3 position = transform.position;
		// Only y is replaced, so the smoothed height overrides the orbit offset's height while x
		// and z stay behind the target.
		position.y = currentHeight;
		transform.position = position;
		if (!lockRotation)
		{
			transform.LookAt(target);
		}
		else
		{
			// Aims at a point level with the camera, lowered by heightRotation, so the pitch
			// ignores the target's own height.
			transform.LookAt(new Vector3(target.transform.position.x, transform.position.y - heightRotation, target.transform.position.z));
		}
	}

	public virtual void Main()
	{
	}
}
