/*
 * UI mesh effect that copies a graphic's vertices into a pooled list, lets subclasses edit them in
 * ModifyVertices, and rebuilds the mesh from the edited triangles.
 */
using System.Collections.Generic;
using Smooth.Pools;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.UI {
	public class GradientBase : BaseMeshEffect {
		public virtual void ModifyVertices(List<UIVertex> vertexList) {

		}

		public override void ModifyMesh(VertexHelper vh) {
			if (!IsActive())
				return;

			// Each borrowed list goes back to the pool once the mesh is rebuilt.
			var vertexList = ListPool<UIVertex>.Instance.Borrow();
			vh.GetUIVertexStream(vertexList);
			ModifyVertices(vertexList);
			vh.Clear();
			vh.AddUIVertexTriangleStream(vertexList);
			ListPool<UIVertex>.Instance.Release(vertexList);
		}
	}
}
