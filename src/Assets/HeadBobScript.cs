using System;
using UnityEngine;

[Serializable]
public class HeadBobScript : MonoBehaviour
{
	public float Speed = 4f;

	public float Height = 2f;

	public float Timer;

	private Vector3 Origin;

	public virtual void Start()
	{
		Origin = transform.localPosition;
	}

	public virtual void Update()
	{
		Timer += Time.deltaTime * Speed;
		transform.localPosition = new Vector3(Origin.x, Origin.y + Mathf.Sin(Timer) * Height, Origin.z);
	}
}
