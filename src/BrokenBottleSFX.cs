/*
 * Plays the broken-bottle sound whenever this object collides with anything carrying a
 * CanBreakThings component.
 */
using UnityEngine;

public class BrokenBottleSFX : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {      
        if (collision != null)
        {
            if (collision.gameObject.GetComponent<CanBreakThings>())
            {
                SFX_Storage.brokenBottleHitGroundSFX();             
            }
        }
    }
}
