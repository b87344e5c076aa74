/// <summary>
/// Marks a food.
/// </summary>
public interface IFood
{
    void I_Food();
}
