/*
 * Items/Food asset storing a food's name, amount, cost and its thirst and food rates per second of
 * eating.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Items/Food", fileName = "Food.asset")]
public class Food_SO : ScriptableObject
{
    public string foodName;
    public float foodAmount;
    public int foodCost;
    [Space]
    [Header("")]
    public float thirst;
    public float food;
}
