/*
 * A plastic-bottled Drink; since it is not an IGlassBottle, it never breaks on impact.
 */
using UnityEngine;

public class Water : Drink, IPlasticBottle
{
    // Water Implementation --------------------------------------------------------------
    public void I_PlasticBottle() { }
    //------------------------------------------------------------------------------------
}
