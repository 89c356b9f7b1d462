/*
 * Casts a ray forward from this transform each frame and stores the hit. GetHitInfo returns the
 * result of the latest Update cast.
 */
using UnityEngine;

public class perFrameRaycastCSharp : MonoBehaviour
{
    private RaycastHit hitInfo;
    private Transform tr;
     
     
    private void Awake()
    {
        tr = transform;
    }
     
    private void Update()
    {
        hitInfo = GetHitInfo();
        Physics.Raycast(tr.position, tr.forward, out hitInfo);
    }
     
    public RaycastHit GetHitInfo()
    {
        return hitInfo;
    }
}
