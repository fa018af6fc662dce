/*
 * Moves the object along local x and y by Speed and SpeedY per second, and destroys it once x
 * passes Limit.
 */
using System;
using UnityEngine;

[Serializable]
public class TranslateScript : MonoBehaviour
{
	public float Speed = 10f;

	public float Limit = 40f;

	public float SpeedY;

	public virtual void Update()
	{
		Vector3 localPosition = transform.localPosition;
		localPosition.x += Time.deltaTime * Speed;
		localPosition.y += Time.deltaTime * SpeedY;
		transform.localPosition = localPosition;
		// Positive Speed treats Limit as an upper bound; zero or negative Speed treats it as a
		// lower bound.
		if (Speed > 0f ? localPosition.x > Limit : localPosition.x < Limit)
		{
			Destroy(gameObject);
		}
	}
}
