/*
 * A glass-bottled alcoholic Drink; as with Beer, the empty interface methods only mark it for
 * those branches.
 */
using UnityEngine;

public class Vodka : Drink, IGlassBottle, IAlcohol
{
    // Vodka Implementation --------------------------------------------------------------
    public void I_GlassBottle() { }
    public void I_Alcohol() { }
    //------------------------------------------------------------------------------------
}
