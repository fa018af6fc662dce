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
		float num = transform.localPosition.x + Time.deltaTime * Speed;
		Vector3 localPosition = transform.localPosition;
		localPosition.x = num;
		transform.localPosition = localPosition;
		num = transform.localPosition.y + Time.deltaTime * SpeedY;
		localPosition = transform.localPosition;
		localPosition.y = num;
		transform.localPosition = localPosition;
		if (Speed > 0f)
		{
			if (!(transform.localPosition.x > Limit))
			{
				return;
			}
		}
		else if (!(transform.localPosition.x < Limit))
		{
			return;
		}
		Destroy(gameObject);
	}
}
