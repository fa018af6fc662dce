/*
 * Swings its object's height between the height it had on Awake and half of that, at Speed a
 * second, turning back at each end while Resize is on.
 */
using System;
using UnityEngine;

[Serializable]
public class OkaDemonArmScript : MonoBehaviour
{
	public float FullSize;

	public float Speed = 1f;

	public bool Resize = true;

	public bool Grow = true;

	public virtual void Awake()
	{
		FullSize = transform.localScale.y;
	}

	public virtual void Update()
	{
		if (Resize)
		{
			float target = Grow ? FullSize : FullSize / 2f;
			Vector3 localScale = transform.localScale;
			localScale.y = Mathf.MoveTowards(localScale.y, target, Time.deltaTime * Speed);
			transform.localScale = localScale;
			// Exact equality works because MoveTowards returns the target itself once it is within
			// reach.
			if (localScale.y == target)
			{
				Grow = !Grow;
			}
		}
	}
}
