/*
 * A glass-bottled alcoholic Drink; its empty interface methods only mark it so Drink and
 * Consumeable take their IGlassBottle and IAlcohol branches.
 */
using UnityEngine;

public class Beer : Drink, IGlassBottle, IAlcohol
{
    // Beer Implementation ---------------------------------------------------------------
    public void I_GlassBottle() { }
    public void I_Alcohol() { }
    //------------------------------------------------------------------------------------
}
