/*
 * A plain tile that only marks itself as stone; its step handlers keep the base behaviour.
 */
using UnityEngine;

public class StoneGround : Ground
{
    public override void Awake()
    {
        base.Awake();
        type = GroundType.stone;
    }

    public override void StepOn()
    {
        base.StepOn();
    }

    public override void StepOff()
    {
        base.StepOff();
    }
}
