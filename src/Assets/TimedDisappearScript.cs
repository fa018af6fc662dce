/*
 * Destroys its GameObject after just over one second of updates.
 */
using System;
using UnityEngine;

[Serializable]
public class TimedDisappearScript : MonoBehaviour
{
	public float Timer;

	public virtual void Update()
	{
		Timer += Time.deltaTime;
		if (Timer > 1f)
		{
			Destroy(gameObject);
		}
	}
}
