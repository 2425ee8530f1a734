// Stand-in for the engine's Transform: local position, rotation and scale under a parent.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Vector3 lp;
		internal Quaternion lr=Quaternion.identity;
		internal Vector3 ls=Vector3.one;
		internal Transform par;
		internal List<Transform> listChild=new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp=value; } }
		public Vector3 localScale { get { return ls; } set { ls=value; } }

		/// <summary>
		/// Multiplies the scales axis by axis and leaves rotation out, unlike Unity, whose
		/// lossyScale under a rotated, scaled parent comes from the whole world matrix.
		/// </summary>
		public Vector3 lossyScale { get { return par==null ? ls : Vector3.Scale(par.lossyScale, ls); } }

		public Vector3 position {
			get { return par==null ? lp : par.TransformPoint(lp); }
			set { lp=par==null ? value : par.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return par==null ? lr : par.rotation*lr; }
			set { lr=par==null ? value : Quaternion.Inverse(par.rotation)*value; }
		}

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent {
			get { return par; }
			set {
				Vector3 wp=position;
				Quaternion wr=rotation;
				Vector3 ws=lossyScale;
				if(par!=null)
					par.listChild.Remove(this);
				par=value;
				if(par!=null)
					par.listChild.Add(this);
				position=wp;
				rotation=wr;
				ls=par==null ? ws : Divide(ws, par.lossyScale);
			}
		}

		public Transform GetChild(int index) { return listChild[index]; }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 q=lp+lr*Vector3.Scale(ls, p);
			return par==null ? q : par.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 q=par==null ? p : par.InverseTransformPoint(p);
			return Divide(Quaternion.Inverse(lr)*(q-lp), ls);
		}

		static Vector3 Divide(Vector3 a, Vector3 b) {
			return new Vector3(b.x==0 ? 0 : a.x/b.x, b.y==0 ? 0 : a.y/b.y, b.z==0 ? 0 : a.z/b.z);
		}

		// Moves along the object's own axes.
		public void Translate(Vector3 translation) { position+=rotation*translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 eulerAngles) { lr=lr*Quaternion.Euler(eulerAngles); }
		public void Rotate(Vector3 axis, float angle) { lr=lr*Quaternion.AngleAxis(angle, axis); }

		// The old form: turns about a world axis through the object's own position, angle in radians.
		public void RotateAround(Vector3 axis, float angle) {
			rotation=Quaternion.AngleAxis(angle*Mathf.Rad2Deg, axis)*rotation;
		}
	}
}
