/*
 * A Food marked with IFood, with all behaviour inherited from Food.
 */
using UnityEngine;

public class Sausage : Food, IFood
{
    public void I_Food() { }
}
