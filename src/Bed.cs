/*
 * A fixed, non-holdable interactable that lets the player sleep when the Interaction button is
 * pressed. Sleeping advances the shared static Clock and applies one block of sleep to the vitals.
 * Interact only sets a flag, and Update then starts Sleep. Sleep runs its whole body before its
 * first yield and clears the flag, so each press sleeps once.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Bed : Interactable
{
    protected bool _isSleeping = false;

    [HideInInspector] public float thirst, hunger, urine, alcohol;
    [HideInInspector] public float sleepTime;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();

        // The bed can't be bought and is always bought and is not consumable or holdable
        canBuy = false;
        canConsume = false;
        canHold = false;
        isBought = true;

        objectName = "Bed";

        // Each of these values divides sleepTime: with sleepTime 4, hunger grows by 4 / 2.6 ≈
        // 1.54, thirst by 4 / 2.45 ≈ 1.63 and urine by 4 / 2 = 2, and alcohol drops by 4 / 2 = 2.
        thirst = 2.45f;
        hunger = 2.6f;
        urine = 2;
        alcohol = 2f;

        // Hours added to the clock and taken off fatigue for each sleep.
        sleepTime = 4;
    }

    public override void Update()
    {
        if (_isSleeping)
        {
            StartCoroutine(Sleep());
        }
        else
        {
            StopCoroutine(Sleep());
        }
    }

    // We have a LMB functionality to call.
    public override void Interact()
    {
        if (Input.GetButtonDown("Interaction"))
        {
            _isSleeping = true;
        }
    }
    public override void InteractionInfo()
    {
        base.InteractionInfo();
    }

    private IEnumerator Sleep()
    {
        Clock.clockTime += sleepTime;
        Clock.fatigueTime -= sleepTime;

        Vitals.instance.AddUrine(sleepTime / urine);
        Vitals.instance.AddHunger(sleepTime / hunger);
        Vitals.instance.AddThirst(sleepTime / thirst);

        Vitals.instance.SubtractAlcohol(sleepTime / alcohol);

        // Clamped so that sleeping with less than sleepTime of fatigue leaves zero rather than a
        // negative value.
        if (Clock.fatigueTime <= 0)
        {
            Clock.fatigueTime = 0;
        }

        _isSleeping = false;

        yield return null;
    }
}
