using UnityEngine;

public class BrokenBottleSFX : MonoBehaviour
{
    /// <summary>
    /// Only plays the glass sound when hitting objects marked CanBreakThings.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {      
        Collision col = collision;

        if (col != null)
        {
            if (col.gameObject.GetComponent<CanBreakThings>())
            {
                SFX_Storage.brokenBottleHitGroundSFX();             
            }
        }
    }
}
