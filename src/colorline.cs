/*
 * Hangs posarm from a fixed point with a short-lived spring and draws it as a line. Start adds a
 * SpringJoint2D anchored at newpos with a rest length of 1.5. LateUpdate draws from poshang to
 * that anchor while the joint exists, and FixedUpdate removes it after maxropframe physics steps,
 * which also hides the line.
 */
using UnityEngine;

public class colorline : MonoBehaviour
{
    SpringJoint2D rope;
    public LineRenderer lnR;
    public GameObject posarm;
    int ropframecount;
    public int maxropframe;
    public Transform newpos, poshang;
    void Start()
    {
        SpringJoint2D joint = posarm.AddComponent<SpringJoint2D>();
        joint.enableCollision = false;
        joint.autoConfigureDistance = false;
        joint.connectedAnchor = newpos.position;
        joint.enabled = true;
        joint.distance = 1.5f;
        DestroyImmediate(rope);
        rope = joint;
        ropframecount = 0;
    }
    void LateUpdate()
    {
        if (rope != null)
        {
            lnR.enabled = true;

            lnR.SetVertexCount(2);
            lnR.SetPosition(0, poshang.transform.position);
            lnR.SetPosition(1, rope.connectedAnchor);

        }
        else
        {
            lnR.enabled = false;
        }
    }
    void FixedUpdate()
    {
        if (rope != null)
        {
            ropframecount++;
            // For example, with maxropframe set to 50 the joint is destroyed on the 51st fixed
            // step, about 1.02 seconds at the default 0.02-second step.
            if (ropframecount > maxropframe)
            {
                DestroyImmediate(rope);
                ropframecount = 0;
            }

        }
    }
}
