/*
 * Destroys its GameObject after Limit seconds of updates; a zero Limit removes it on its first
 * frame.
 */
using System;
using UnityEngine;

[Serializable]
public class TimedDeathScript : MonoBehaviour
{
	public float Timer;

	public float Limit;

	public virtual void Update()
	{
		Timer += Time.deltaTime;
		if (Timer > Limit)
		{
			Destroy(gameObject);
		}
	}
}
