/*
 * A sign across the road centre that hangs a random number of objects at random side offsets. It
 * is removed once it is more than 50 units from the player while not behind them.
 */
using UnityEngine;

public class HangingSign : RoadProp
{
    public GameObject[] Hangers;

    protected override void Start()
    {
        base.Start();
        // Counts down from the random value, so a roll of 0 adds no hangers.
        for (int i = JabMath.RandomIntInRange(0, 4); i > 0; --i)
        {
            float RandomSideOffset = JabMath.RandomFloatInRange(-10.0f, 10.0f);
            GameObject Hanger = Instantiate(Hangers[JabMath.RandomIntInRange(0, Hangers.Length)].gameObject) as GameObject;
            Hanger.transform.parent = transform;
            // Hangers go 10 units up and up to 10 units to either side of the sign.
            Hanger.transform.localPosition = Vector3.up * 10.0f + Vector3.right * RandomSideOffset;
        }
    }

    protected override void Update()
    {
        base.Update();
        if ((Position - JabSingleton<Player>.Instance.Position).magnitude > 50.0f && !PlayerBehind)
        {
            OnOutOfRangeDestroy();
        }
    }
    public override void Place(PathOrbiter _Orbiter)
    {
        _Orbiter.SideDistance = 0.0f;
        base.Place(_Orbiter);
    }
}
