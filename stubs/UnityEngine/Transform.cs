// Stand-in for UnityEngine.Transform and RectTransform: a parent chain where a child's world
// position is its parent's plus its local one (rotation and scale do not act on children).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = world;
		}

		public void SetAsLastSibling()
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
				parentTransform.children.Add(this);
			}
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z), Space.Self);
		}

		public void Translate(float x, float y, float z, Space relativeTo)
		{
			Translate(new Vector3(x, y, z), relativeTo);
		}

		void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void Rotate(Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		/// <summary>
		/// Divides by this transform's own localScale only, ignoring its rotation and its parents'
		/// scale, both of which Unity's inverse transform applies.
		/// </summary>
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 d = position - this.position;
			return new Vector3(d.x / localScale.x, d.y / localScale.y, d.z / localScale.z);
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
		/// <summary>
		/// Only stored: unlike Unity, setting these changes neither sizeDelta nor the position.
		/// </summary>
		public Vector2 offsetMin { get; set; }
		public Vector2 offsetMax { get; set; }

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Rect rect
		{
			get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
		}
	}
}
