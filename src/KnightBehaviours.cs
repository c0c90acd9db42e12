/*
 * Defines four KnightBehaviour strategies. Each pairs GetPosibleMove, which lists target cells as
 * MyPoint with x as column and y as row, with Action, which performs the move on the clicked
 * ground. The normal one follows chess knight jumps, and the queen slides in eight directions. The
 * wizard targets any defective cell and the fire-eyes one any coin cell. All but the normal one
 * mark their bonus as used before acting.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalKnight : KnightBehaviour
{
    public override List<MyPoint> GetPosibleMove(Ground ground, GameLevel level)
    {
        List<MyPoint> listPoint = new List<MyPoint>();
        // Tests the eight L-shaped offsets in turn. A knight at (3,4) yields candidates (2,2),
        // (4,2), (5,3), (5,5), (4,6), (2,6), (1,5) and (1,3), each kept only if IsCanStep allows
        // it.
        if (level.IsCanStep(ground.x - 1, ground.y - 2))
        {
            listPoint.Add(new MyPoint(ground.x - 1, ground.y - 2));
        }
        if (level.IsCanStep(ground.x + 1, ground.y - 2))
        {
            listPoint.Add(new MyPoint(ground.x + 1, ground.y - 2));
        }
        if (level.IsCanStep(ground.x + 2, ground.y - 1))
        {
            listPoint.Add(new MyPoint(ground.x + 2, ground.y - 1));
        }
        if (level.IsCanStep(ground.x + 2, ground.y + 1))
        {
            listPoint.Add(new MyPoint(ground.x + 2, ground.y + 1));
        }
        if (level.IsCanStep(ground.x + 1, ground.y + 2))
        {
            listPoint.Add(new MyPoint(ground.x + 1, ground.y + 2));
        }
        if (level.IsCanStep(ground.x - 1, ground.y + 2))
        {
            listPoint.Add(new MyPoint(ground.x - 1, ground.y + 2));
        }
        if (level.IsCanStep(ground.x - 2, ground.y + 1))
        {
            listPoint.Add(new MyPoint(ground.x - 2, ground.y + 1));
        }
        if (level.IsCanStep(ground.x - 2, ground.y - 1))
        {
            listPoint.Add(new MyPoint(ground.x - 2, ground.y - 1));
        }
        return listPoint;
    }
    public override void Action(Knight knight, Ground clickGround)
    {
        knight.Motion(clickGround);
    }

}
public class QueenKnight : KnightBehaviour
{
    public override List<MyPoint> GetPosibleMove(Ground ground, GameLevel level)
    {
        List<MyPoint> listPoint = new List<MyPoint>();
        bool isEnemy;
        for (int i = ground.x - 1; i >= 0; i--)
        {
            // Each ray adds cells until IsCanStep refuses; a cell holding an enemy is added and
            // then ends the ray, so the queen can land on it but not pass it.
            if (level.IsCanStep(i, ground.y, out isEnemy))
            {
                listPoint.Add(new MyPoint(i, ground.y));
                if (isEnemy) break;
            }
            else break;
        }
        // x is bounded by the field's second dimension and y by its first, matching the field[y,
        // x] indexing used elsewhere in this file.
        for (int i = ground.x + 1; i < level.field.GetLength(1); i++)
        {
            if (level.IsCanStep(i, ground.y, out isEnemy))
            {
                listPoint.Add(new MyPoint(i, ground.y));
                if (isEnemy) break;
            }
            else break;
        }
        for (int i = ground.y - 1; i >= 0; i--)
        {
            if (level.IsCanStep(ground.x, i, out isEnemy))
            {
                listPoint.Add(new MyPoint(ground.x, i));
                if (isEnemy) break;
            }
            else break;
        }
        for (int i = ground.y + 1; i < level.field.GetLength(0); i++)
        {
            if (level.IsCanStep(ground.x, i, out isEnemy))
            {
                listPoint.Add(new MyPoint(ground.x, i));
                if (isEnemy) break;
            }
            else break;
        }
        int x = ground.x + 1;
        int y = ground.y + 1;
        // The diagonal rays have no loop bound of their own and stop only when IsCanStep returns
        // false.
        while (level.IsCanStep(x, y, out isEnemy))
        {
            listPoint.Add(new MyPoint(x, y));
            if (isEnemy) break;
            x++;
            y++;
        }
        x = ground.x - 1;
        y = ground.y + 1;
        while (level.IsCanStep(x, y, out isEnemy))
        {
            listPoint.Add(new MyPoint(x, y));
            if (isEnemy) break;
            x--;
            y++;
        }
        x = ground.x - 1;
        y = ground.y - 1;
        while (level.IsCanStep(x, y, out isEnemy))
        {
            listPoint.Add(new MyPoint(x, y));
            if (isEnemy) break;
            x--;
            y--;
        }
        x = ground.x + 1;
        y = ground.y - 1;
        while (level.IsCanStep(x, y, out isEnemy))
        {
            listPoint.Add(new MyPoint(x, y));
            if (isEnemy) break;
            x++;
            y--;
        }

        return listPoint;
    }
    public override void Action(Knight knight, Ground clickGround)
    {
        // The bonus is charged before the knight moves.
        knight.level.game.BonusUse(ItemType.queen);
        knight.Motion(clickGround);
    }

}
public class WizardKnight : KnightBehaviour
{
    public override List<MyPoint> GetPosibleMove(Ground ground, GameLevel level)
    {
        List<MyPoint> listPoint = new List<MyPoint>();
        for (int i = 0; i < level.field.GetLength(0); i++)
        {
            for (int ii = 0; ii < level.field.GetLength(1); ii++)
            {
                // The knight's own ground is excluded; MyPoint takes the column ii as x and the
                // row i as y.
                if (level.field[i, ii] != null && level.field[i, ii] != ground)
                {
                    if (level.field[i, ii].IsDefect())
                        listPoint.Add(new MyPoint(ii, i));
                }
            }
        }
        return listPoint;
    }
    public override void Action(Knight knight, Ground clickGround)
    {
        knight.level.game.BonusUse(ItemType.wizard);
        knight.WizardMagic(clickGround);
    }
}

public class FireEyesKnight : KnightBehaviour
{
    public override List<MyPoint> GetPosibleMove(Ground ground, GameLevel level)
    {
        List<MyPoint> listPoint = new List<MyPoint>();
        for (int i = 0; i < level.field.GetLength(0); i++)
        {
            for (int ii = 0; ii < level.field.GetLength(1); ii++)
            {
                if (level.field[i, ii] != null)
                {
                    if (level.field[i, ii].coin != null)
                        listPoint.Add(new MyPoint(ii, i));
                }
            }
        }
        return listPoint;
    }
    public override void Action(Knight knight, Ground clickGround)
    {
        // Turning the fire-eyes button off goes through its IsActive setter, which sets
        // game.isBonusUse and increments game.bonusUseCount before the coin is taken.
        knight.level.game.buttonFireEyes.IsActive = false;
        knight.FireEyesCoinTake(clickGround);
    }
}
