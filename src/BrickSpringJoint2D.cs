using UnityEngine;

public class BrickSpringJoint2D : CustomSpringJoint2D
{
    protected override void Awake()
    {
        // Set before base.Awake so the frequency is already in place when it runs.
        frequency = 3;
        base.Awake();
    }
}
