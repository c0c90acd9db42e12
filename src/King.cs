/*
 * Lists the up to eight squares around the piece that the level accepts, testing them clockwise
 * starting from (x, y - 1).
 */
using System.Collections.Generic;

public class King : Figure
{
    public override List<MyPoint> GetPosibleMove()
    {
        List<MyPoint> result = new List<MyPoint>();

        // Each neighbour is tested on its own with the overload that reports no barrier, so one
        // blocked square never hides another, and the list may be empty.
        if (level.IsCanStep(ground.x, ground.y - 1))
        {
            result.Add(new MyPoint(ground.x, ground.y - 1));
        }

        if (level.IsCanStep(ground.x + 1, ground.y - 1))
        {
            result.Add(new MyPoint(ground.x + 1, ground.y - 1));
        }

        if (level.IsCanStep(ground.x + 1, ground.y))
        {
            result.Add(new MyPoint(ground.x + 1, ground.y));
        }

        if (level.IsCanStep(ground.x + 1, ground.y + 1))
        {
            result.Add(new MyPoint(ground.x + 1, ground.y + 1));
        }

        if (level.IsCanStep(ground.x, ground.y + 1))
        {
            result.Add(new MyPoint(ground.x, ground.y + 1));
        }

        if (level.IsCanStep(ground.x - 1, ground.y + 1))
        {
            result.Add(new MyPoint(ground.x - 1, ground.y + 1));
        }

        if (level.IsCanStep(ground.x - 1, ground.y))
        {
            result.Add(new MyPoint(ground.x - 1, ground.y));
        }

        if (level.IsCanStep(ground.x - 1, ground.y - 1))
        {
            result.Add(new MyPoint(ground.x - 1, ground.y - 1));
        }

        return result;
    }
}
