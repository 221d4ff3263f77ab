using UnityEngine;

public class EventWomanToPointB : MonoBehaviour {

    public Transform woman;
    public Transform pointB;
    public Transform cameraOpeningTransitionPoint;
    public Transform cameraOriginTransitionPoint;

    // Use this for initialization
    void Start () {
        // The camera point's collider becomes a trigger, so it no longer blocks physically.
        cameraOriginTransitionPoint.GetComponent<NavMeshAgent>().GetComponent<Collider>().isTrigger = true;
    }

    /// <summary>
    /// Runs when this event object is destroyed. The null checks skip the camera move and the
    /// woman's release when their points, or the woman, are already gone (as when the scene unloads).
    /// </summary>
    void OnDestroy(){
        if (cameraOriginTransitionPoint != null && cameraOpeningTransitionPoint != null)
        {
            //volvemos la camara a su lugar
            cameraOriginTransitionPoint.GetComponent<NavMeshAgent>().destination = cameraOpeningTransitionPoint.position;
            //liberamos a la mujer
            if (woman != null && pointB != null)
                woman.GetComponent<IAAbstract>().NewDestination(pointB.position);
        }
    }
}
