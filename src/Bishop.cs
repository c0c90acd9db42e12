/*
 * Lists the squares a bishop-like piece can reach by walking outward along the four diagonals from
 * its current ground, scanning each ray until the level refuses a step.
 */
using System.Collections.Generic;

public class Bishop : Figure
{
    public override List<MyPoint> GetPosibleMove()
    {
        List<MyPoint> result = new List<MyPoint>();

        var isBarrier = false;

        // Each ray keeps going while IsCanStep accepts the square; a square reported as a barrier
        // is still added, then the ray stops there. These loops have no bounds check of their own,
        // so only a false from IsCanStep ends a ray.
        for (int x = ground.x + 1, y = ground.y + 1; level.IsCanStep(x, y, out isBarrier); x++, y++)
        {
            result.Add(new MyPoint(x, y));

            if (isBarrier)
            {
                break;
            }
        }

        for (int x = ground.x - 1, y = ground.y + 1; level.IsCanStep(x, y, out isBarrier); x--, y++)
        {
            result.Add(new MyPoint(x, y));

            if (isBarrier)
            {
                break;
            }
        }

        for (int x = ground.x - 1, y = ground.y - 1; level.IsCanStep(x, y, out isBarrier); x--, y--)
        {
            result.Add(new MyPoint(x, y));

            if (isBarrier)
            {
                break;
            }
        }

        for (int x = ground.x + 1, y = ground.y - 1; level.IsCanStep(x, y, out isBarrier); x++, y--)
        {
            result.Add(new MyPoint(x, y));

            if (isBarrier)
            {
                break;
            }
        }
        return result;
    }
}
