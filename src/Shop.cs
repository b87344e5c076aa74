using UnityEngine;

/// <summary>
/// Spawns products at their spawn points, then refills empty points once Clock.shopRespawnDays
/// exceeds daysToRespawn.
/// </summary>
public class Shop : MonoBehaviour
{
    public static bool productIsBought;

    public Consumeable beer;
    public Consumeable vodka;
    public Consumeable water;

    public Transform[] beerSpawnPoints;
    public Transform[] vodkaSpawnPoints;
    public Transform[] waterSpawnPoints;

    // The shop has an amount of days to use on respawning items
    public int daysToRespawn;

    private void Start()
    {
        SpawnEachProduct();
    }

    void Update()
    {
        SpawnProduct();
    }

    // Spawn all three products one time (in the start), when we start the game. We do this so we don't have conflict between the parent and how they are instantiated
    private void SpawnEachProduct()
    {
        // Beer spawn
        foreach (Transform point in beerSpawnPoints)
        {
            Consumeable bottle = S_Transform.InstantiateObject(beer, point.position, Quaternion.identity);
            bottle.transform.parent = point;
            bottle.canBuy = true;

            // Initial spawning clears the shared bought flag, so no respawn days count until a
            // purchase happens.
            productIsBought = false;
        }

        // Vodka spawn
        foreach (Transform point in vodkaSpawnPoints)
        {
            Consumeable bottle = S_Transform.InstantiateObject(vodka, point.position, Quaternion.identity);
            bottle.transform.parent = point;
            bottle.canBuy = true;

            productIsBought = false;
        }

        // Water spawn
        foreach (Transform point in waterSpawnPoints)
        {
            Consumeable bottle = S_Transform.InstantiateObject(water, point.position, Quaternion.identity);
            bottle.transform.parent = point;
            bottle.canBuy = true;

            productIsBought = false;
        }
    }

    private void SpawnProduct()
    {
        // If we spent all the products in the shop, they respawn after a certain amount of days
        if (Clock.shopRespawnDays > daysToRespawn)
        {
            if (productIsBought)
            {
                RespawnProduct();
            }           

            Clock.shopRespawnDays = 1;
        }
    }

    private void RespawnProduct()
    {
        // Beer respawn
        foreach (Transform point in beerSpawnPoints)
        {
            // Only points whose bottle was taken, and so lost its parent, get a new one; unsold
            // bottles stay.
            if (point.childCount <= 0)
            {                
                Consumeable bottle = S_Transform.InstantiateObject(beer, point.position, Quaternion.identity);
                bottle.transform.parent = point;
                bottle.canBuy = true;
                // When respawning, we need to reset the amount to consume
                bottle.amountToConsume = bottle.GetComponent<Drink>().so_drink.drinkAmount;
            }

            productIsBought = false;
        }

        // Vodka respawn
        foreach (Transform point in vodkaSpawnPoints)
        {
            if (point.childCount <= 0)
            {
                Consumeable bottle = S_Transform.InstantiateObject(vodka, point.position, Quaternion.identity);
                bottle.transform.parent = point;
                bottle.canBuy = true;

                bottle.amountToConsume = bottle.GetComponent<Drink>().so_drink.drinkAmount;
            }

            productIsBought = false;
        }

        // Water respawn
        foreach (Transform point in waterSpawnPoints)
        {
            if (point.childCount <= 0)
            {
                Consumeable bottle = S_Transform.InstantiateObject(water, point.position, Quaternion.identity);
                bottle.transform.parent = point;
                bottle.canBuy = true;

                bottle.amountToConsume = bottle.GetComponent<Drink>().so_drink.drinkAmount;
            }

            productIsBought = false;
        }
    }
}
