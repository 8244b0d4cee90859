// Stand-in for Unity's Transform and RectTransform. Every transform is a RectTransform here. World
// position is the parent's world position plus the local one: a parent's rotation and scale are not
// applied.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform _parent;
		readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Vector3 localEulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public int childCount { get { return children.Count; } }

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 world = position;
				SetParentQuietly (value);
				position = world;
				EngineHost.Refresh (gameObject);
			}
		}

		internal void SetParentQuietly (Transform value)
		{
			if (_parent != null)
				_parent.children.Remove (this);
			_parent = value;
			if (value != null)
				value.children.Add (this);
		}

		public Transform GetChild (int index)
		{
			// An index out of range throws the List's ArgumentOutOfRangeException here, where
			// Unity throws its own out-of-bounds exception.
			return children [index];
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (Vector3 translation)
		{
			position += rotation * translation;
		}

		internal virtual void CopyFrom (Transform other)
		{
			localPosition = other.localPosition;
			rotation = other.rotation;
			localScale = other.localScale;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; }
		public Vector2 anchorMax { get; set; }
		public Vector3 anchoredPosition3D { get; set; }

		public Vector2 anchoredPosition {
			get { return anchoredPosition3D; }
			set { anchoredPosition3D = new Vector3 (value.x, value.y, anchoredPosition3D.z); }
		}

		internal override void CopyFrom (Transform other)
		{
			base.CopyFrom (other);
			RectTransform rect = (RectTransform)other;
			anchorMin = rect.anchorMin;
			anchorMax = rect.anchorMax;
			anchoredPosition3D = rect.anchoredPosition3D;
		}
	}
}
