/*
 * Exercises gameplay pieces through the Scene harness: shotgun fire at enemies marked inside the
 * aim cone, blood splats and particles over game time, the boost meter, the title fade and button
 * hover, and tutorials. Each test builds objects with Make or Prefab, wires their fields, then
 * advances the engine with Frames or EngineHost.Run before asserting state. The tutorial tests
 * share the Tutorials, Tutorial and Shown helpers, which build the manager and count spawned
 * clones by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ToolTests : Scene
    {
        [Fact]
        public void FireKillsEnemiesMarkedInUpgradedAimCone()
        {
            Rider(Road(100.0f));
            GameSettings settings = JabSingleton<GameSettings>.Instance;
            // One upgrade level with a single cost is defined and then set to level 1, so firing
            // uses the upgraded aim cone.
            settings.SetupUpgrades(new[] { new UpgradeTypes.UpgradeNames { UpgradeName = UpgradeTypes.UpgradeEnum.ShotgunAimAndRadius, Costs = new[] { 1 } } });
            settings.SetUpgradeValue("ShotgunAimAndRadius", 1);
            ShotgunTargetManager markers = Markers();
            ShotgunArm arm = Make<ShotgunArm>();
            // Both enemies are 30 ahead, but the second is 15 to the side, about 26.6 degrees off
            // the forward axis, and is expected to fall outside the cone.
            Enemy inCone = Make<Enemy>("InCone", Vector3.forward * 30.0f), aside = Make<Enemy>("Aside", new Vector3(15.0f, 0.0f, 30.0f));
            Frames(1);
            Renderer shown = markers.AddTarget(inCone.gameObject, Vector3.zero).GetComponent<Renderer>(), hidden = markers.AddTarget(aside.gameObject, Vector3.zero).GetComponent<Renderer>();
            Frames(2);
            // The in-cone marker is still hidden here because the arm has no ammo yet.
            Assert.False(shown.enabled);
            arm.Ammo = 2;
            Frames(2);
            // With ammo loaded, only the marker on the enemy inside the cone is shown.
            Assert.True(shown.enabled);
            Assert.False(hidden.enabled);
            Click(JabSingleton<PowerButtonManager>.Instance.ShotGunFire);
            Assert.False(inCone.ValidToAimAt);
            Assert.True(aside.ValidToAimAt);
            // The test uses == null rather than Assert.Null because a destroyed engine object
            // compares equal to null, so this shows the marker was removed by the shot.
            Assert.True(shown == null);
        }

        [Fact]
        public void BloodSplatsGrowHoldAndFadeParticlesSpinInGameTime()
        {
            Make<GameCam>("GameCam", Vector3.back).gameObject.AddComponent<Camera>();
            BloodyLense lens = Make<BloodyLense>();
            lens.transform.parent = Make<Camera>("LensCam").transform;
            lens.gameObject.AddComponent<MeshRenderer>();
            Splatter splat = Prefab("Splat").AddComponent<Splatter>();
            splat.gameObject.AddComponent<tk2dSprite>();
            splat.gameObject.AddComponent<AudioSource>();
            // The one clip in OnSplat is the same object as Thud and is half a second long.
            splat.OnSplat = new[] { splat.Thud = new AudioClip("thud", 0.5f) };
            lens.Bloods = new[] { splat };
            tk2dSprite overlay = Make<BloodSplatter>().gameObject.AddComponent<tk2dSprite>();
            Transform particle = Make<BloodParticleRotate>().transform;
            Frames(1);
            lens.AddBlood();
            JabSingleton<BloodSplatter>.Instance.GoSplat();
            // After 0.3 s the overlay alpha is about 0.7 to one decimal place, and its y scale
            // rounds to 32.
            EngineHost.Run(0.3f);
            Assert.Equal(0.7f, overlay.color.a, 1);
            Assert.Equal(32.0f, overlay.transform.localScale.y, 0);
            tk2dSprite blood = lens.GetComponentInChildren<tk2dSprite>();
            float alpha = blood.color.a;
            // The lens blood has already reached full scale by 0.3 s.
            Assert.Equal(Vector3.one, blood.transform.localScale);
            EngineHost.Run(0.6f);
            // At 0.9 s the alpha is unchanged, so the splat is still holding.
            Assert.Equal(alpha, blood.color.a);
            EngineHost.Run(0.4f);
            // At 1.3 s it has faded by at least 0.1 but not below 0.01, and the overlay y scale
            // has reached 60.
            Assert.InRange(blood.color.a, 0.01f, alpha - 0.1f);
            Assert.Equal(60.0f, overlay.transform.localScale.y);
            EngineHost.Run(1.0f);
            // By 2.3 s in total the lens blood has been destroyed.
            Assert.True(blood == null);
            Quaternion turned = particle.rotation;
            JabSingleton<JabTime>.Instance.IsPaused = true;
            Frames(5);
            // While JabTime is paused, five frames leave the particle rotation unchanged, so it
            // spins in game time. The next check proves it had turned before the pause.
            Assert.Equal(turned, particle.rotation);
            Assert.NotEqual(Quaternion.identity, turned);
        }

        [Fact]
        public void BoostRefillsFiresOnClickAndDrainsWhileCharging()
        {
            Player player = Rider(Road(100.0f));
            BoostFadeIn boost = Make<BoostFadeIn>();
            boost.Mat = boost.Red = new Material();
            boost.Blue = new Material();
            // The body sits 10 ahead with a collider, so a press at its screen point, computed on
            // the next lines, hits it.
            boost.BoostBody = Make<MeshRenderer>("Body", Vector3.forward * 10.0f);
            boost.BoostBody.gameObject.AddComponent<BoxCollider>();
            boost.GlowEnd = Make<tk2dSprite>();
            boost.BoostText = Make<MeshRenderer>();
            boost.ObjectCamera = Make<Camera>();
            Vector3 at = boost.ObjectCamera.WorldToScreenPoint(Vector3.forward * 10.0f);
            EngineHost.Run(0.4f);
            // After 0.4 s the meter reads exactly half, and after 1.1 s in total it reads 1.0.
            Assert.Equal(0.5f, boost.Value);
            EngineHost.Run(0.7f);
            Assert.Equal(1.0f, boost.Value);
            EngineHost.SetMouse(at, true);
            Frames(1);
            // Pressing on the body makes the player start charging by the next frame.
            Assert.True(player.IsCharging);
            EngineHost.Run(1.1f);
            Assert.False(player.IsCharging);
            // After a further 1.1 s charging has ended and the meter has drained to zero.
            Assert.Equal(0.0f, boost.Value);
        }

        [Fact]
        public void TitleFadesOutAndBackButtonHoversWhilePressed()
        {
            TitleScreen title = Make<TitleScreen>();
            tk2dSprite logo = Make<tk2dSprite>(), kept = Make<tk2dSprite>();
            tk2dTextMesh text = Make<tk2dTextMesh>();
            logo.transform.parent = kept.transform.parent = text.transform.parent = title.transform;
            Frames(1);
            // The removed sprite is left out of the fade and stays active after the title hides.
            title.RemoveObject(kept);
            JabSingleton<GameManager>.Instance.State = GameManager.GameState.Playing;
            EngineHost.Run(1.0f);
            // One second after the state changes to Playing, the logo and text are deactivated.
            Assert.False(logo.gameObject.activeSelf || text.gameObject.activeSelf);
            Assert.True(kept.gameObject.activeSelf);
            JabSingleton<GameManager>.Instance.MainMenu();
            EngineHost.Run(1.0f);
            Assert.True(logo.gameObject.activeSelf && text.gameObject.activeSelf);
            // Returning to the main menu reactivates them, and the text alpha is back to 1.
            Assert.Equal(1.0f, text.ShownColor.a);

            JabUiButton play = Button<JabUiButton>("Play");
            Renderer normal = play.gameObject.AddComponent<MeshRenderer>();
            play.Hover = Make<tk2dSprite>("Hover");
            Renderer hover = play.Hover.gameObject.AddComponent<MeshRenderer>();
            Frames(1);
            Vector3 at = play.ObjectCamera.WorldToScreenPoint(play.Position);
            EngineHost.SetMouse(at, true);
            Frames(1);
            // While the mouse is held over the button, the hover renderer replaces the normal one;
            // releasing swaps them back.
            Assert.True(hover.enabled && !normal.enabled);
            EngineHost.SetMouse(at, false);
            Frames(1);
            Assert.True(normal.enabled && !hover.enabled);
        }

        [Fact]
        public void TutorialShowsOncePausedUntilContinueAgainAfterReset()
        {
            TutorialManager tutorials = Tutorials();
            tutorials.DoHealthTutorial();
            tutorials.DoHealthTutorial();
            Frames(1);
            // The second call while the first is showing does not spawn another clone.
            Assert.Equal(1, Shown("Health"));
            Assert.True(JabSingleton<JabTime>.Instance.IsPaused);
            // Continue removes the clone and unpauses game time.
            Click(Object.FindObjectOfType<HealthTutorial>().Continue);
            Assert.Equal(0, Shown("Health"));
            Assert.False(JabSingleton<JabTime>.Instance.IsPaused);
            // After ResetTutorial the same tutorial can be shown again.
            tutorials.ResetTutorial();
            tutorials.DoHealthTutorial();
            Frames(1);
            Assert.Equal(1, Shown("Health"));
        }

        [Fact]
        public void TutorialSeenStaysSeenAfterPrefsReload()
        {
            Tutorials().DoHealthTutorial();
            // The engine reset and prefs reload leave only the saved prefs, so the seen flag must
            // persist through them.
            EngineHost.Reset();
            EngineHost.ReloadPrefs();
            TutorialManager tutorials = Tutorials();
            tutorials.DoHealthTutorial();
            tutorials.DoStompTutorial();
            Frames(1);
            Assert.Equal(0, Shown("Health"));
            // Health was already seen and stays hidden, while Stomp, not yet seen, shows once.
            Assert.Equal(1, Shown("Stomp"));
        }

        TutorialManager Tutorials()
        {
            TutorialManager tutorials = Make<TutorialManager>();
            // Both tutorials use the HealthTutorial component and differ only in prefab name.
            tutorials.HealthTutorial = Tutorial("Health");
            tutorials.StompTutorial = Tutorial("Stomp");
            Frames(1);
            return tutorials;
        }

        /// <summary>
        /// Builds a prefab named _Name that carries a HealthTutorial and has a Continue button as
        /// its child.
        /// </summary>
        HealthTutorial Tutorial(string _Name)
        {
            HealthTutorial tutorial = Prefab(_Name).AddComponent<HealthTutorial>();
            tutorial.Continue = Button<JabUIObj>("Continue");
            tutorial.Continue.transform.parent = tutorial.transform;
            return tutorial;
        }

        static int Shown(string _Name)
        {
            // Counts live instances of a prefab by their clone name, so "Health" matches objects
            // named "Health(Clone)".
            return EngineHost.Objects.Count(_Obj => _Obj.name == _Name + "(Clone)");
        }
    }
}
