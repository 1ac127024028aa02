// Stand-in for the Unity engine: Transform, with parent and children, world and local position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Stores local position, rotation and scale with a parent link; world values compose through
	/// the parent chain, and a parent change rewrites the local values from the saved world ones.
	/// </summary>
	public class Transform : Component {
		internal Vector3 local_position;
		internal Quaternion local_rotation = Quaternion.identity;
		internal Vector3 local_scale = Vector3.one;
		internal Transform parent_transform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent {
			get { return parent_transform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parent_transform != null) {
					parent_transform.children.Remove(this);
				}
				parent_transform = value;
				if (value != null) {
					value.children.Add(this);
				}
				// Local scale is left unchanged here, unlike Unity, which also adjusts it to keep
				// the world scale.
				position = p;
				rotation = r;
			}
		}

		internal Transform Root(){
			return parent_transform == null ? this : parent_transform.Root();
		}

		internal Vector3 LossyScale(){
			return parent_transform == null ? local_scale : Vector3.Scale(parent_transform.LossyScale(), local_scale);
		}

		public Vector3 localPosition {
			get { return local_position; }
			set { local_position = value; }
		}

		public Vector3 localScale {
			get { return local_scale; }
			set { local_scale = value; }
		}

		public Vector3 position {
			get { return parent_transform == null ? local_position : parent_transform.TransformPoint(local_position); }
			set { local_position = parent_transform == null ? value : parent_transform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parent_transform == null ? local_rotation : parent_transform.rotation * local_rotation; }
			set { local_rotation = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return Quaternion.ToEuler(rotation); }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return Quaternion.ToEuler(local_rotation); }
			set { local_rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return Quaternion.Rotate(rotation, Vector3.forward); } }
		public Vector3 right { get { return Quaternion.Rotate(rotation, Vector3.right); } }

		internal Vector3 TransformPoint(Vector3 p){
			return position + Quaternion.Rotate(rotation, Vector3.Scale(LossyScale(), p));
		}

		internal Vector3 InverseTransformPoint(Vector3 p){
			Vector3 s = LossyScale();
			Vector3 q = Quaternion.Rotate(Quaternion.Inverse(rotation), p - position);
			return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation){
			position = position + Quaternion.Rotate(rotation, translation);
		}

		public void Translate(float x, float y, float z){
			Translate(new Vector3(x, y, z));
		}

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle){
			local_rotation = local_rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Vector3 worldPosition){
			Vector3 d = worldPosition - position;
			if (Vector3.Magnitude(d) > 1e-5f) {
				rotation = Quaternion.LookRotation(d);
			}
		}
	}
}
