/*
 * A Shop subclass that adds nothing; it spawns and respawns products exactly as Shop does.
 */
using UnityEngine;

public class ShopProducts : Shop
{
}
