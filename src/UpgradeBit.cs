/*
 * Keeps the Light object's active state matching Lit every frame, in the editor too, changing it
 * only when the two differ.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UpgradeBit : JabJect {    
    public GameObject Light;
    public bool Lit;

    protected void Update()
    {
        if (Lit == true && Light.activeSelf == false)
        {
            Light.SetActiveRecursively(true);
        }
        else if(Lit == false && Light.activeSelf == true)
        {
            Light.SetActiveRecursively(false);
        }
    }
}
