/*
 * Base for bottled drinks. Start copies the name, price, amount and per-second vital rates from
 * the assigned Drink_SO. While Consumeable has set isConsuming, Update drains the drink each
 * frame, applying the rates times deltaTime to Vitals and lowering amountToConsume by 5 per
 * second. At zero it starts StopConsumeAnimation and clears isConsuming. Glass bottles also react
 * to landing on CanBreakThings surfaces, breaking above a speed threshold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Drink : Consumeable
{
    [HideInInspector] public float drink;
    [HideInInspector] public float food;
    [HideInInspector] public float hunger;
    [HideInInspector] public float urine;
    [HideInInspector] public float alcohol;
    [HideInInspector] public float fatigue;

    public Drink_SO so_drink;
    public Transform brokenBottlePrefab;
    /// <summary>
    /// Compared with the squared impact speed, so a value of 25 breaks bottles that hit at 5 units
    /// per second or faster.
    /// </summary>
    public float groundHitPower;

    private void OnCollisionEnter(Collision collision)
    {
        if (this is IGlassBottle)
        {
            if (collision != null)
            {
                if (collision.gameObject.GetComponent<CanBreakThings>())
                {
                    if (collision.relativeVelocity.sqrMagnitude >= groundHitPower)
                    {
                        SFX_Storage.bottleHitGroundSFX();

                        // The bottle is hidden and parked under the Trash Bin first; its world
                        // position is kept, so the shard prefab spawns where the bottle landed.
                        S_Transform.MoveObjectToTrashBin(gameObject.transform);

                        S_Transform.InstantiateObject(brokenBottlePrefab, gameObject.transform.position, gameObject.transform.rotation);
                    }
                    else
                    {
                        // Slower hits only play a sound and leave the bottle intact.
                        SFX_Storage.emptyBottleHitGroundSFX();
                    }
                }
            }
        }
    }

    public override void Start()
    {
        base.Start();

        objectName = so_drink.drinkName;
        productCost = so_drink.drinkCost;
        amountToConsume = so_drink.drinkAmount;

        drink = so_drink.drink;
        food = so_drink.food;
        hunger = so_drink.hunger;
        urine = so_drink.urine;
        alcohol = so_drink.alcohol;
        fatigue = so_drink.fatigue;
    }

    public override void Update()
    {
        Throw();

        if (isConsuming)
        {
            // Each frame starts a new coroutine that runs one step, so the vitals are applied each
            // frame, scaled by deltaTime, for as long as consuming lasts.
            StartCoroutine(Consume());
        }
        else
        {
            StopCoroutine(Consume());
        }
    }

    private IEnumerator Consume()
    {
        // Alcoholic drinks change hunger, alcohol and fatigue and skip food, while other drinks
        // add food instead.
        if (this is IAlcohol)
        {
            // Vital amounts are rates per second, scaled by deltaTime, so the total does not
            // depend on frame rate.
            Vitals.instance.Drink(drink * Time.deltaTime);
            Vitals.instance.AddHunger(hunger * Time.deltaTime);
            Vitals.instance.AddUrine(urine * Time.deltaTime);
            Vitals.instance.AddAlcohol(alcohol * Time.deltaTime);
            Vitals.instance.AddFatigue(fatigue * Time.deltaTime);
        }
        else
        {
            Vitals.instance.Drink(drink * Time.deltaTime);
            Vitals.instance.Eat(food * Time.deltaTime);
            Vitals.instance.AddUrine(urine * Time.deltaTime);
        }

        // At 5 units per second, a drinkAmount of 10 lasts 2 seconds of consuming.
        amountToConsume -= 5 * Time.deltaTime;

        if (amountToConsume <= 0)
        {
            amountToConsume = 0;
            // StopConsumeAnimation resets the animator, releases the item and stops the drinking
            // loop, and only then is isConsuming cleared so Update stops draining.
            StartCoroutine(StopConsumeAnimation());
            isConsuming = false;
        }

        yield return null;
    }
}
