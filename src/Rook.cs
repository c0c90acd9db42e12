/*
 * Lists the squares a rook-like piece can reach along its row and column, scanning outward in four
 * directions within the field's bounds.
 */
using System.Collections.Generic;

public class Rook : Figure
{
    public override List<MyPoint> GetPosibleMove()
    {
        List<MyPoint> result = new List<MyPoint>();

        bool isBarrier;

        // Each ray stops at the first square IsCanStep rejects, or just after one it reports as a
        // barrier, which is still included.
        for (int x = ground.x - 1; x >= 0; x--)
        {
            if (level.IsCanStep(x, ground.y, out isBarrier))
            {
                result.Add(new MyPoint(x, ground.y));
                if (isBarrier) break;
            }
            else
            {
                break;
            }
        }


        // x is bounded by the field's second dimension and y by its first, so the field is indexed
        // [y, x].
        for (int x = ground.x + 1; x < level.field.GetLength(1); x++)
        {
            if (level.IsCanStep(x, ground.y, out isBarrier))
            {
                result.Add(new MyPoint(x, ground.y));
                if (isBarrier) break;
            }
            else
            {
                break;
            }
        }

        for (int y = ground.y - 1; y >= 0; y--)
        {
            if (level.IsCanStep(ground.x, y, out isBarrier))
            {
                result.Add(new MyPoint(ground.x, y));
                if (isBarrier) break;
            }
            else
            {
                break;
            }
        }

        for (int y = ground.y + 1; y < level.field.GetLength(0); y++)
        {
            if (level.IsCanStep(ground.x, y, out isBarrier))
            {
                result.Add(new MyPoint(ground.x, y));
                if (isBarrier) break;
            }
            else
            {
                break;
            }
        }

        return result;
    }
}
