using UnityEngine;


/// <summary>
/// Draws a rope from the hook to the grapple on the local player's wrist.
/// </summary>
public class DrawLine_Grapple : Photon.MonoBehaviour {
    private LineRenderer lineRenderer;
    private float counter;
    private float dist;

    public Transform origin;
    public Transform destination;

    void Start()
    {
        // Only objects tagged Hook get a line; on others Update does nothing, and lineRenderer is
        // never set.
        if (this.gameObject.tag == "Hook")
        {
            lineRenderer = GetComponent<LineRenderer>();
            lineRenderer.SetWidth(0.2f, 0.2f);
            origin = transform.parent.GetComponent<Transform>();
            // Always points at MyPlayer, so the rope ends at the local player's hand.
            destination = GameObject.Find("MyPlayer/Soldier/AnimationPuppet/globalMove01/Joints01/SpineHipsJoint/SpineAbdomenJoint/SpineChestJoint/SpineSternumJoint/r_shoulder/joint2 1/r_uparm/r_elbow/r_botarm/r_wrist/Grapple/Cube").GetComponent<Transform>();
        }
    }

    void Update()
    {
        if (this.gameObject.tag == "Hook")
        {
            lineRenderer.SetPosition(0, origin.position);
            lineRenderer.SetPosition(1, destination.position);
        }
    }
}
