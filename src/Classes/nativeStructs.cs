/// <summary>
/// A value pair of two floats, x and y, both set by the constructor.
/// </summary>
public struct float2
{
    public float x;
    public float y;

    public float2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
}
