/*
 * Trigger that locks onto the first gold Brick entering it. GetBrickTarget returns that brick, and
 * ProjectileHoming polls it every frame.
 */
using UnityEngine;

public class ProjectileTriggerHoming : MonoBehaviour
{
    Brick brickTarget = null;

    public Brick GetBrickTarget()
    {
        return brickTarget;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Unity's bool test reads a destroyed brick as false, so in that case a new gold brick can
        // be picked.
        if (brickTarget)
            return;

        if (other.gameObject != null)
        {
            Brick brick = other.gameObject.GetComponent<Brick>();
            if (brick != null && brick.IsGold())
            {
                Debug.Log("Target Ok");
                brickTarget = brick;
            }
        }
    }
}
