/*
 * Holds the scene's audio sources and clips in static fields, so gameplay code can play effects
 * through static calls without a reference to this component. Awake copies the Inspector-assigned
 * sources and clips into those statics, so it must run before any play method is called. Drinking
 * uses a looped source that StopAudioSourceLoop ends after its current pass. The other effects are
 * one-shots, and each bottle sound has its own source so impacts can overlap.
 */
using UnityEngine;

public class SFX_Storage : MonoBehaviour
{
    // BTS Audio sources
    public AudioSource drinkAS, burpAS, bottleAS1, bottleAS2, bottleAS3, cashRegisterAS;

    // SFX
    [Space]
    [Header("")]
    public AudioClip drink_SFX, burp_SFX, bottleHitGround_SFX, emptyBottleHitGround_SFX, brokenBottlehitGroundSFX, cashRegister_SFX;

    // Get reference on BTS Audio sounds
    private static AudioClip _drinkSFX, _burpSFX, _bottleHitGroundSFX, _emptyBottleHitGroundSFX, _brokenBottleHitGroundSFX, _cashRegisterSFX;

    // Get reference on BTS Audio sources
    private static AudioSource _drinkAS, _burpAS, _bottleAS1, _bottleAS2, _bottleAS3, _cashRegisterAS;

    private void Awake()
    {
        // Audiosource - assigns the drag and dropped onto audio sources into the static references
        _drinkAS = drinkAS;
        _burpAS = burpAS;
        _bottleAS1 = bottleAS1;
        _bottleAS2 = bottleAS2;
        _bottleAS3 = bottleAS3;
        _cashRegisterAS = cashRegisterAS;

        // AudioClips
        _drinkSFX = drink_SFX;
        _burpSFX = burp_SFX;
        _bottleHitGroundSFX = bottleHitGround_SFX;
        _emptyBottleHitGroundSFX = emptyBottleHitGround_SFX;
        _brokenBottleHitGroundSFX = brokenBottlehitGroundSFX;
        _cashRegisterSFX = cashRegister_SFX;
    }

    public static void drinkSFX()
    {
        _drinkAS.clip = _drinkSFX;
        // The drinking sound repeats until StopAudioSourceLoop clears loop, which lets the current
        // pass finish.
        _drinkAS.loop = true;
        _drinkAS.Play();
    }
    public static void burpSFX()
    {
        _burpAS.clip = _burpSFX;
        // PlayOneShot layers the clip over anything already playing on the source; 0.25 plays it
        // at a quarter of the volume.
        _burpAS.PlayOneShot(_burpAS.clip, 0.25f);
    }
    public static void bottleHitGroundSFX()
    {
        _bottleAS1.clip = _bottleHitGroundSFX;
        _bottleAS1.PlayOneShot(_bottleAS1.clip, 1f);
    }
    public static void emptyBottleHitGroundSFX()
    {
        _bottleAS2.clip = _emptyBottleHitGroundSFX;
        _bottleAS2.PlayOneShot(_bottleAS2.clip, 1f);
    }
    public static void brokenBottleHitGroundSFX()
    {
        _bottleAS3.clip = _brokenBottleHitGroundSFX;
        _bottleAS3.PlayOneShot(_bottleAS3.clip, 0.25f);
    }
    public static void cashRegisterSFX()
    {
        _cashRegisterAS.clip = _cashRegisterSFX;
        _cashRegisterAS.PlayOneShot(_cashRegisterAS.clip, 1f);
    }

    public static void StopAudioSource()
    {
        _drinkAS.Stop();
        _burpAS.Stop();
        _bottleAS1.Stop();
        _bottleAS2.Stop();
        _cashRegisterAS.Stop();
    }
    public static void StopAudioSourceLoop()
    {
        _drinkAS.loop = false;
    }
}
