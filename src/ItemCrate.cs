/*
 * A pickup crate that, on player contact, can select its GoodyType weapon and then applies it.
 * Shotgun crates add 3 ammo, hide themselves, play their sound and are destroyed once the clip
 * ends. Invincibility crates make the player invincible. Other types are destroyed at once after
 * the weapon selection.
 */
using UnityEngine;
using System.Collections;

public class ItemCrate : RoadProp
{
    public enum GoodyType
    {
        ShotGun,
        Invincibility,
        Mace,
        BaseballBat
    };
    public bool AutoRotate;
    public GoodyType Goody;

    void OnTriggerEnter(Collider _Col)
    {
        if (_Col.GetComponent<Collider>().GetComponent<Player>())
        {
            // HoldUpWeapon runs only when SelectedWeapon returns true, so the pose is tied to that
            // result.
            if (JabSingleton<WeaponManager>.Instance.SelectedWeapon(Goody))
            {
                JabSingleton<Player>.Instance.HoldUpWeapon();
            }
            switch (Goody)
            {
                case GoodyType.ShotGun:
                    // Turning off the renderer and collider hides the crate and stops a second
                    // pickup while the sound plays.
                    JabSingleton<ShotgunArm>.Instance.Ammo += 3;
                    if (GetComponent<Renderer>() != null)
                    {
                        GetComponent<Renderer>().enabled = false;
                    }
                    GetComponent<Collider>().enabled = false;
                    JabSingleton<TutorialManager>.Instance.DoShotgunTutorial();
                    GetComponent<AudioSource>().Play();
                    StartCoroutine(WaitToExplode());
                    // Returns so the Destroy below doesn't cut the pickup sound short;
                    // WaitToExplode destroys the crate later.
                    return;
                case GoodyType.Invincibility:
                    JabSingleton<Player>.Instance.MakeInvincible();
                    break;
            }
            // Mace and BaseballBat crates reach this line straight after weapon selection.
            Destroy(gameObject);
        }
    }

    protected override void Update()
    {
        base.Update();
        if (AutoRotate)
        {
            transform.RotateAround(Vector3.up, JabSingleton<JabTime>.Instance.TimeGameDeltaTime * 5.0f);
        }
    }
    IEnumerator WaitToExplode()
    {
        yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
        Destroy(gameObject);
    }
}
