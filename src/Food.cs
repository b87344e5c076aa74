/*
 * Base for edible items. Start copies the name, price, amount and the eat and thirst rates from
 * the Food_SO, and marks the item as already bought. Update drains the item while it is consuming,
 * as Drink does, but it changes only food and thirst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class Food : Consumeable
{
    [HideInInspector] public float food;
    [HideInInspector] public float thirst;

    public Food_SO so_food;

    public override void Start()
    {
        base.Start();

        objectName = so_food.foodName;
        productCost = so_food.foodCost;
        amountToConsume = so_food.foodAmount;

        food = so_food.food;
        thirst = so_food.thirst;

        // Because it is marked bought, Consumeable.Interact never offers to buy food.
        isBought = true;
    }

    public override void Update()
    {
        Throw();

        if (isConsuming)
        {
            StartCoroutine(Consume());
        }
        else
        {
            StopCoroutine(Consume());
        }
    }

    /// <summary>
    /// Eat and thirst are applied every frame, scaled by deltaTime, as in Drink.Consume.
    /// </summary>
    private IEnumerator Consume()
    {
        Vitals.instance.Eat(food * Time.deltaTime);
        Vitals.instance.AddThirst(thirst * Time.deltaTime);

        amountToConsume -= 5 * Time.deltaTime;

        if (amountToConsume <= 0)
        {
            amountToConsume = 0;
            StartCoroutine(StopConsumeAnimation());
            isConsuming = false;
        }

        yield return null;
    }
}
