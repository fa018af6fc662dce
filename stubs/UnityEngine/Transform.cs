// Stand-in for Unity's Transform: a position relative to the parent, scaled by the parent's scale
// (no rotation is applied), only the members the scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Quaternion rotation = Quaternion.identity;

		internal List<Transform> children = new List<Transform>();

		private Transform mParent;

		// Setting it keeps the world position.
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 world = position;
				SetParent(value);
				position = world;
			}
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + Scale(mParent.lossyScale, localPosition); }
			set
			{
				if (mParent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 offset = value + mParent.position * -1f;
				Vector3 scale = mParent.lossyScale;
				localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
			}
		}

		private Vector3 lossyScale
		{
			get { return mParent == null ? localScale : Scale(mParent.lossyScale, localScale); }
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return direction;
		}

		internal void SetParent(Transform value)
		{
			if (mParent != null)
			{
				mParent.children.Remove(this);
			}
			mParent = value;
			if (value != null)
			{
				value.children.Add(this);
			}
		}

		private static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}
	}
}
