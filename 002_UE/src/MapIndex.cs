using System;

/// <summary>
/// 棋盘格子的坐标. Compared by value: it is a Dictionary key (TransmitInfo) and is looked up with
/// List.Remove / Contains / IndexOf.
/// </summary>
public struct MapIndex : IEquatable<MapIndex>
{
    public int x;
    public int y;

    public MapIndex(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public bool Equals(MapIndex other)
    {
        return x == other.x && y == other.y;
    }

    public override int GetHashCode()
    {
        return (x * 397) ^ y;
    }
}
