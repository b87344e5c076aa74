/*
 * Abstract Consumeable with no members of its own; Consumeable moves it to the trash bin after
 * consumption, as it does Food.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Drug : Consumeable
{

}
