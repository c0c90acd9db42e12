/*
 * Pair of integer X, Y grid coordinates used in move lists.
 */
using UnityEngine;

public struct MyPoint
{
    public int X;
    public int Y;

    public MyPoint(int X, int Y)
    {
        this.X = X;
        this.Y = Y;
    }
}
