/*
 * Places a pile of crates on the running floor in a random integer lane. When any non-kinematic
 * rigidbody or the player touches it, every child rigidbody turns non-kinematic so the pile
 * collapses.
 */
using UnityEngine;

public class PileOfCrates : RoadProp
{
    public override void Place(PathOrbiter _Orbiter)
    {
        int RightDistance = JabMath.RandomIntInRange(-3, 3);
        _Orbiter.SetSideDistance(RightDistance);
        RaycastHit Hit;
        // Casts down 1000 units from 30 units above the lane, only against "RunningFloor". On a
        // miss the position stays as it was and a message is printed.
        if(Physics.Raycast(_Orbiter.SidePathPosition + Vector3.up * 30.0f, Vector3.down, out Hit, 1000.0f, 1 << LayerMask.NameToLayer("RunningFloor")))
        {
            Position = Hit.point;
        }
        else
        {
            print("OH NO");
        }
        transform.forward = _Orbiter.PathForward;
        
        JabSingleton<RivalHitTargets>.Instance.AddTarget(Position);
    }
    void OnTriggerStay(Collider _Col)
    {
        // Calls OnTriggerEnter again while a body stays inside the trigger.
        OnTriggerEnter(_Col);
    }
    void OnTriggerEnter(Collider _Col)
    {
        // && binds tighter than ||, so this means either a non-kinematic rigidbody, or the player.
        if (_Col.GetComponent<Rigidbody>() && !_Col.GetComponent<Rigidbody>().isKinematic ||
            _Col.GetComponent<Player>())
        {
            Rigidbody[] BodyParts = transform.GetComponentsInChildren<Rigidbody>();
            foreach(Rigidbody BodyPart in BodyParts)
            {
                BodyPart.isKinematic = false;
            }
            enabled = false;
        }
    }
}
