/// <summary>
/// Marks a glass bottle, which breaks when it hits the ground hard.
/// </summary>
public interface IGlassBottle
{
    void I_GlassBottle();
}
