/*
 * Swings its object in a figure eight around its local position at Start: x follows sin(Timer)
 * times Width, and y follows sin(2·Timer) times Height.
 */
using System;
using UnityEngine;

[Serializable]
public class FigureEightScript : MonoBehaviour
{
	public float m_Speed = 2f;

	public float Width = 4f;

	public float Height = 2f;

	public float Timer;

	private Vector3 Origin;

	public virtual void Start()
	{
		Origin = transform.localPosition;
	}

	public virtual void Update()
	{
		Timer += Time.deltaTime * m_Speed;
		transform.localPosition = new Vector3(Origin.x + Mathf.Sin(Timer) * Width, Origin.y + Mathf.Sin(Timer * 2f) * Height, Origin.z);
	}
}
