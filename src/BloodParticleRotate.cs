using UnityEngine;

/// <summary>
/// Spins at a fixed random rate per axis, scaled by game time so it stops while game time is
/// paused.
/// </summary>
public class BloodParticleRotate : JabJect {
    Vector3 turn = JabMath.RandomVectorInRange(-360, 360);
	
	// Update is called once per frame
	protected void Update () {        
        transform.Rotate(turn * JabSingleton<JabTime>.Instance.TimeGameDeltaTime);
	}
}
