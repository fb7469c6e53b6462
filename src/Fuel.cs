/*
 * A fuel pickup that refuels the player and disappears when anything on the "Player" layer touches
 * it.
 */
using UnityEngine;

public class Fuel : RoadProp
{
    public override void Place(PathOrbiter _Orbiter)
    {
        // Set before base.Place so the base placement sees it.
        DoForward = false;
        base.Place(_Orbiter);
    }
    void OnTriggerEnter(Collider _Col)
    {
        
        if (_Col.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            JabSingleton<Player>.Instance.FuelUp();
            Destroy(gameObject);
        }
    }
}
