/*
 * Tests the upgrade shop: building rows from UpgradeNames definitions, lighting saved levels,
 * buying with saved cash, and the upgrade screen's slide, scroll and back behaviour. Shop
 * assembles a row template (icon, texts, buy button, bar segment and barbs) and two upgrades.
 * ChargeVolume has the costs 100 and 250, and ChargeTanks is a commodity costing 50. It then runs
 * two frames in the Upgrades state so the rows exist. Levels live in PlayerPrefs under the upgrade
 * name and cash in GameSettings.TotalSavedCash, so tests set these before calling Shop. Part
 * attaches named child components.
 */
using UnityEngine;
using Xunit;
using Upgrade = UpgradeTypes.UpgradeNames;

namespace Game.Tests
{
    public class UpgradeTests : Scene
    {
        [Fact]
        public void ShopBuildsRowsWithSavedLevelLitAndButtonsInColumnOne()
        {
            PlayerPrefs.SetInt("ChargeVolume", 1);
            PlayerPrefs.SetInt("ChargeTanks", 1);
            UpgradeTypes shop = Shop();
            UpgradeRoot[] rows = shop.PortionScrollAreaRoot.GetComponentsInChildren<UpgradeRoot>();
            Assert.Equal("Charge", rows[0].transform.Find("Title").GetComponent<tk2dTextMesh>().ShownText);
            // The upgrade's icon "Bolt" is at index 1 of SpriteNames, so the row's sprite id is 1.
            Assert.Equal(1, rows[0].IconSprite.spriteId);
            UpgradeBit[] bits = rows[0].GetComponentsInChildren<UpgradeBit>();
            // One segment per cost gives two bits, and the saved level 1 lights only the first.
            Assert.Equal(2, bits.Length);
            Assert.True(bits[0].Light.activeSelf && !bits[1].Light.activeSelf);
            // The commodity row gets no segments, even counting inactive children.
            Assert.Empty(rows[1].GetComponentsInChildren<UpgradeBit>(true));
            // A commodity bought as often as it has costs is still priced and clickable.
            Assert.Equal("$50", rows[1].Button.GetComponent<UpgradeButton>().CostText.ShownText);
            Assert.True(rows[1].Button.GetComponent<Collider>().enabled);
            // The barb count is drawn from the five-barb pool and must lie between 1 and 5.
            Assert.InRange(rows[0].GetComponentInChildren<UpgradeBarbs>().transform.childCount, 1, 5);
            // The second row's button sprite is registered as element 1 of navigator column 1.
            Assert.Equal(rows[1].Button.GetComponent<tk2dSprite>(), shop.Navigator.Columns[1].Elements[1].UIElement);
        }

        [Fact]
        public void BuyButtonBuysNextLevelOrCommodityWithSavedCash()
        {
            Settings.TotalSavedCash = 1000;
            UpgradeButton[] buttons = Buttons();
            // At level 0 the button shows the first cost, then the second after one purchase.
            Assert.Equal("$100", buttons[0].CostText.ShownText);
            Click(buttons[0]);
            Assert.Equal("$250", buttons[0].CostText.ShownText);
            Click(buttons[0]);
            Assert.Equal(2, PlayerPrefs.GetInt("ChargeVolume"));
            Assert.Equal(string.Empty, buttons[0].CostText.ShownText);
            Assert.Equal(Color.grey, buttons[0].GetComponent<tk2dSprite>().color);
            // Reaching level 2, the number of costs, clears the price, greys the button and
            // disables its collider.
            Assert.False(buttons[0].GetComponent<Collider>().enabled);
            Click(buttons[1]);
            Click(buttons[1]);
            Assert.Equal(2, PlayerPrefs.GetInt("ChargeTanks"));
            Assert.Equal("$50", buttons[1].CostText.ShownText);
            // 1000 − 100 − 250 − 50 − 50 = 550: the commodity charges its single cost on each
            // purchase.
            Assert.Equal(550, Settings.TotalSavedCash);
        }

        [Fact]
        public void BuyButtonRefusesTooLittleCashOrMaxLevel()
        {
            Settings.TotalSavedCash = 40;
            UpgradeButton[] buttons = Buttons();
            Click(buttons[0]);
            Click(buttons[1]);
            // 40 cash is below both 50 and 100, so neither purchase happens and the cash is
            // untouched.
            Assert.Equal(0, PlayerPrefs.GetInt("ChargeVolume") + PlayerPrefs.GetInt("ChargeTanks"));
            Assert.Equal(40, Settings.TotalSavedCash);
            Settings.TotalSavedCash = 1000;
            PlayerPrefs.SetInt("ChargeVolume", 2);
            // The shop was built at level 0, so this refusal shows the button reads the saved
            // level at click time.
            Click(buttons[0]);
            Assert.Equal(2, PlayerPrefs.GetInt("ChargeVolume"));
            Assert.Equal(1000, Settings.TotalSavedCash);
        }

        [Fact]
        public void ScreenSlidesInScrollsWithMomentumAndBackGoesToMenu()
        {
            UpgradeScreen screen = Screen();
            screen.DestroyOnExit = true;
            ScrollArea scroll = Part<ScrollArea>(screen, "Slider", Vector3.forward * 10.0f);
            scroll.gameObject.AddComponent<BoxCollider>();
            scroll.ObjectCamera = screen.GetComponent<Camera>();
            Part<MeshRenderer>(scroll, "Content").transform.localScale = new Vector3(8.0f, 40.0f, 1.0f);
            screen.Slider = scroll.gameObject.AddComponent<SlideInUpgrades>();
            screen.Back2 = Part<JabUiButton>(screen, "Back", new Vector3(6.0f, 0.0f, 10.0f));
            screen.Back2.gameObject.AddComponent<BoxCollider>();
            screen.Back2.ObjectCamera = scroll.ObjectCamera;
            Frames(1);
            // top = 10·tan(π/6) ≈ 5.774, the expected lower offset; the upper offset is 40 −
            // 2·5.774 ≈ 28.453 for the 40-high content.
            float top = 10.0f * (float)System.Math.Tan(System.Math.PI / 6.0);
            Assert.Equal(top, scroll.LowerOffset, 3);
            Assert.Equal(40.0f - 2.0f * top, scroll.UpperOffset, 3);
            JabSingleton<GameManager>.Instance.State = GameManager.GameState.Upgrades;
            screen.SlideIn();
            EngineHost.Run(2.0f);
            // Two seconds after SlideIn the slider has come to rest at x 0.
            Assert.Equal(0.0f, scroll.LocalPosX);
            Vector3 at = scroll.ObjectCamera.WorldToScreenPoint(scroll.Position);
            for (int i = 0; i < 5; i++)
            {
                // Each frame moves the held mouse 20 pixels higher than the start, over five
                // frames.
                EngineHost.SetMouse(at + Vector3.up * 20.0f * i, true);
                Frames(1);
            }
            float dragged = scroll.LocalPosY - top;
            EngineHost.SetMouse(at, false);
            Frames(10);
            Assert.InRange(dragged, 1.0f, 3.0f);
            // Ten frames after release the content has moved more than one unit past the dragged
            // position, which shows momentum.
            Assert.True(scroll.LocalPosY > top + dragged + 1.0f);
            Click(screen.Back2);
            Assert.Equal(GameManager.GameState.Initializing, JabSingleton<GameManager>.Instance.State);
            EngineHost.Run(2.0f);
            // With DestroyOnExit set, the screen object is gone two seconds after Back.
            Assert.True(screen == null);
        }

        static GameSettings Settings => JabSingleton<GameSettings>.Instance;

        static UpgradeScreen Screen() => Make<Camera>("Screen").gameObject.AddComponent<UpgradeScreen>();

        /// <summary>
        /// Builds a fresh shop and returns its buy buttons in row order: index 0 is ChargeVolume
        /// and index 1 is ChargeTanks.
        /// </summary>
        UpgradeButton[] Buttons() => Shop().PortionScrollAreaRoot.GetComponentsInChildren<UpgradeButton>();

        UpgradeTypes Shop()
        {
            UpgradeTypes shop = Make<UpgradeTypes>();
            ScrollArea scroll = Make<ScrollArea>("Scroll", new Vector3(0.0f, 3.0f, 10.0f));
            scroll.ObjectCamera = Screen().GetComponent<Camera>();
            // Only the camera of this screen is used for the scroll area, so its UpgradeScreen is
            // turned off.
            scroll.ObjectCamera.GetComponent<UpgradeScreen>().enabled = false;
            shop.PortionScrollAreaRoot = scroll.transform;
            shop.Navigator = Make<GamepadScreenNave>();
            shop.Navigator.Columns = new[] { new GamepadScreenNave.Column(), new GamepadScreenNave.Column() };
            UpgradeRoot row = shop.UpgradeControl = Prefab("Row").AddComponent<UpgradeRoot>();
            row.IconSprite = Part<tk2dSprite>(row, "Icon");
            row.IconSprite.SpriteNames = new[] { "Fuel", "Bolt" };
            Part<MeshRenderer>(row, "BG");
            Part<tk2dTextMesh>(row, "Title");
            Part<tk2dTextMesh>(row, "Description");
            GameObject button = Part<JabUIObj>(row, "Button").gameObject;
            button.AddComponent<tk2dSprite>();
            button.AddComponent<BoxCollider>();
            // The cost text sits on the same object as the button, its sprite and its collider.
            button.AddComponent<UpgradeButton>().CostText = button.AddComponent<tk2dTextMesh>();
            UpgradeBit bit = Prefab("Segment").AddComponent<UpgradeBit>();
            bit.gameObject.AddComponent<MeshRenderer>();
            bit.Light = Part<Transform>(bit, "Light").gameObject;
            Part<UpgradeBar>(row, "Bar").UpgradeSegment = bit;
            tk2dSprite barb = Prefab("Barb").AddComponent<tk2dSprite>();
            // The same barb prefab fills all five slots.
            Part<UpgradeBarbs>(row, "Barbs").Barbs = new[] { barb, barb, barb, barb, barb };
            shop.Upgrades = new[]
            {
                new Upgrade { UpgradeName = UpgradeTypes.UpgradeEnum.ChargeVolume, UpgradeDisplayName = "Charge", Costs = new[] { 100, 250 }, UpgradeIcon = "Bolt" },
                new Upgrade { UpgradeName = UpgradeTypes.UpgradeEnum.ChargeTanks, Costs = new[] { 50 }, Commodity = true }
            };
            JabSingleton<GameManager>.Instance.State = GameManager.GameState.Upgrades;
            Frames(2);
            return shop;
        }

        /// <summary>
        /// Creates a child object named _Name under _Parent at local position _Local (the origin by
        /// default) and adds a T to it.
        /// </summary>
        static T Part<T>(Component _Parent, string _Name, Vector3 _Local = default) where T : Component
        {
            GameObject part = new GameObject(_Name);
            part.transform.parent = _Parent.transform;
            part.transform.localPosition = _Local;
            return part.AddComponent<T>();
        }
    }
}
