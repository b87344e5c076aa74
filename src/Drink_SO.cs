/*
 * Asset type, made from the Items/Drink menu, that stores one drink's name, amount, cost and a
 * rate per second of drinking for each vital it affects.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Items/Drink", fileName = "Drink.asset")]
public class Drink_SO : ScriptableObject
{
    public string drinkName;
    public float drinkAmount;
    public int drinkCost;
    [Space]
    [Header("")]
    public float drink;
    public float food;
    public float hunger;
    public float urine;
    public float alcohol;
    public float fatigue;
}
