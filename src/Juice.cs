using UnityEngine;

/// <summary>
/// A Drink with no bottle or alcohol marker, so it neither breaks on impact nor adds alcohol.
/// </summary>
public class Juice : Drink
{
}
