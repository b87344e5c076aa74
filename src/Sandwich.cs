/*
 * A Food marked with IFood; all of its behaviour comes from Food.
 */
using UnityEngine;

public class Sandwich : Food, IFood
{
    public void I_Food() { }
}
