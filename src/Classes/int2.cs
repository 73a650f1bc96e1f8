/// <summary>
/// A value pair of two ints, x and y, both set by the constructor.
/// </summary>
public struct int2
{
    public int x;
    public int y;

    public int2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
