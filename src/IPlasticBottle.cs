/// <summary>
/// Marks a plastic bottle, which never breaks.
/// </summary>
public interface IPlasticBottle
{
    void I_PlasticBottle();
}
