/// <summary>
/// Marks an alcoholic drink: it adds alcohol while drunk and ends with a burp.
/// </summary>
public interface IAlcohol
{
    void I_Alcohol();
}
