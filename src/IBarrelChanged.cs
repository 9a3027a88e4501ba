/// <summary>
/// An element of a BarrelScroll, told which position of the list it now shows.
/// </summary>
public interface IBarrelChanged
{
    void OnPositionChanged(int i);
}
