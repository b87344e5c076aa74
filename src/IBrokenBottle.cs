/// <summary>
/// Marks broken glass, which is moved to the trash bin after a while.
/// </summary>
public interface IBrokenBottle
{
    void I_BrokenBottle();
}
