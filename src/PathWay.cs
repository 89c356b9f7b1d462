/*
 * Collects child transforms as ordered path nodes and draws magenta lines, raised one unit,
 * between consecutive nodes in editor and play.
 */
using UnityEngine;

[ExecuteInEditMode]
 public class PathWay : MonoBehaviour {
    public Transform[] nodes;
    public bool isCircular;
   
   
    private void Start() {
		Transform[] objs = GetComponentsInChildren<Transform>();
		// Index 0 is this object's own Transform, so it is skipped.
		nodes = new Transform[objs.Length - 1];
        for (int i = 0; i < nodes.Length; i++)
        {
            nodes[i] = objs[i + 1];
        }
    }

    private void Update() {
        for (int i = 0; i < nodes.Length - 1; i++) {
            Debug.DrawLine(nodes[i].position - Vector3.down, nodes[i + 1].position - Vector3.down, Color.magenta);
        }
       
    }
}
