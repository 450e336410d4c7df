/*
 * In the editor, rebuilds the list of descendant transforms on each gizmo draw and draws white
 * lines between them in hierarchy order, with a 0.3 wire sphere at each one after the first.
 */
using UnityEngine;
using System.Collections.Generic;
public class Resetpoints : MonoBehaviour {

	private List<Transform> path;
	private Color rayColor = Color.white;

	void OnDrawGizmos()
	{
		Gizmos.color = rayColor;
		Transform[] pathTransforms = transform.GetComponentsInChildren<Transform>();
		path = new List<Transform>();
		foreach (Transform item in pathTransforms) {
			if(item != transform)
				path.Add(item);
		}
		for( int i = 0; i < path.Count; i++){
			Vector3 position = path[i].position;
			if (i > 0) {
				Vector3 previousPos = path[i - 1].position;
				Gizmos.DrawLine(previousPos, position);
				Gizmos.DrawWireSphere(position, 0.3f);
			}
		}
	}
}
