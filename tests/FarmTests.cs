/*
 * Drives the farm through text commands and checks the replies, Money.Value, the saved records and
 * the objects found in the scene run by Loop. Each test gets a fresh FarmScene from Open, picks
 * cells from the blocks it finds, and paints them with tools through Command. Loop and PlayerPrefs
 * are static, so every test begins by resetting them, and the assembly attribute below keeps tests
 * from running in parallel over that shared state. Costs are checked as sums from 1000 coins. Save
 * and load are checked by reopening with Open(false), which keeps the stored values.
 */
using System.Linq;
using Example;
using Stubs;
using UnityEngine;
using Werewolf.Farm;
using Werewolf.Farm.Components;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test plays the start's scene through its commands, on a new random map.
    /// </summary>
    public class FarmTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this initializer gives every test its own
        /// new game.
        /// </summary>
        private FarmScene farm = Open(true);

        private static FarmScene Open(bool newGame)
        {
            // The scene is cleared in both cases; only a new game also empties PlayerPrefs in
            // memory and sets the money, so Open(false) starts from what was saved.
            Loop.Reset();
            if (newGame)
            {
                PlayerPrefs.DeleteAll();
                Money.Value = 1000;
            }
            var scene = new FarmScene();
            scene.Start();
            // These are set after Start. With RainChance 0 and IsRaining false the weather stays
            // dry unless a test changes it, as the weather test does by setting RainChance to 1.
            scene.Weather.RainChance = 0f;
            Weather.IsRaining = false;
            return scene;
        }

        private static Block[] Blocks(string name)
        {
            return Object.FindObjectsOfType<Block>().Where(b => b.Name == name).ToArray();
        }

        private static Block[] Plowable()
        {
            return Object.FindObjectsOfType<Block>().Where(b => b.IsPlowable).ToArray();
        }

        private static string Cell(Component thing)
        {
            // Gives the "x z" text that the paint command takes and drops y; for example, a block
            // at x 3 and z 5 gives "3 5".
            return thing.transform.position.x + " " + thing.transform.position.z;
        }

        /// <summary>
        /// The tool command goes first because paint acts with the current tool; the paint reply is
        /// returned.
        /// </summary>
        private string Paint(string tool, string cell)
        {
            farm.Command("tool " + tool);
            return farm.Command("paint " + cell);
        }

        /// <summary>
        /// Two plowable blocks side by side.
        /// </summary>
        private static (string, string) Neighbours()
        {
            var plowable = Plowable();
            // For each plowable block a, looks for a plowable b one unit further in x on the same
            // z; First throws when the map has no such pair, failing the test.
            var pair = plowable.Select(a => (a, b: plowable.FirstOrDefault(b => b.transform.position.z == a.transform.position.z && b.transform.position.x == a.transform.position.x + 1))).First(p => p.b != null);
            return (Cell(pair.a), Cell(pair.b));
        }

        [Fact]
        public void ClickingAToolPlaysTheClickAndMakesItTheBrush()
        {
            farm.Command("tool Plow");
            // Single fails unless choosing the tool played exactly one clip, and the brush must
            // hold that very tool object.
            Assert.Equal("Click", farm.Tools["Plow"].GetComponent<AudioSource>().shots.Single().clip.name);
            Assert.Same(farm.Tools["Plow"], Object.FindObjectOfType<Brush>().Tool);
        }

        [Fact]
        public void TabButtonsShowAndHideTheirTabsAndNeverPaint()
        {
            Assert.False(farm.RoadTab.activeSelf || farm.FenceTab.activeSelf);
            // The road tool sits in the road tab, which is closed at the start, so it cannot be
            // chosen yet.
            Assert.Contains("is in a closed tab", farm.Command("tool BuildRoad"));
            farm.Command("tool BuildFenceOpenTab");
            var block = Plowable()[0];
            // Painting with a tab button leaves the block as it was, with its name still in the
            // reply, and costs nothing. The second BuildRoadTab command then closes the road tab
            // again.
            Assert.Contains(block.name, Paint("BuildRoadTab", Cell(block)));
            Assert.Equal(1000, Money.Value);
            Assert.True(farm.RoadTab.activeSelf && farm.FenceTab.activeSelf);
            farm.Command("tool BuildRoadTab");
            Assert.False(farm.RoadTab.activeSelf);
        }

        [Fact]
        public void PlowTakesItsCostOnceAndNeedsMoneyAPlowableBlockAndNoTree()
        {
            var (a, b) = Neighbours();
            // Plowing costs 10 (1000 to 990). A tree cell stays unplowed, and with only 9 coins b
            // is refused and the money is kept.
            Assert.Contains(": Plowed Dirt;", Paint("Plow", a));
            Assert.Equal(990, Money.Value);
            Assert.DoesNotContain("Plowed", Paint("Plow", Cell(Blocks("Tree")[0])));
            Assert.Contains(": Plowed Dirt;", farm.Command("paint " + a));
            Money.Value = 9;
            Assert.DoesNotContain("Plowed", farm.Command("paint " + b));
            Assert.Equal(9, Money.Value);
        }

        [Fact]
        public void PlaceCropSowsOnlyPlowedDirtAtTheCropsPrice()
        {
            var (a, b) = Neighbours();
            // Sowing is refused on b, which was never plowed; on a it costs 20, so 1000 - 10 - 20
            // = 970.
            Paint("Plow", a);
            Assert.DoesNotContain("Wheat", Paint("PlaceCrop", b));
            Assert.Contains(": Wheat grown", farm.Command("paint " + a));
            Assert.Equal(970, Money.Value);
        }

        [Fact]
        public void BuildRoadLaysARoadAndKeepsOneSwapRecordForThePosition()
        {
            var (a, _) = Neighbours();
            string original = Object.FindObjectsOfType<Block>().Single(x => Cell(x) == a).name;
            farm.Command("tool BuildRoadTab");
            // A road needs plowed dirt first. After grass to plowed dirt to road there is still
            // one swap record, holding the block's first name, and the cost is the plow's 10 plus
            // the road's 15.
            Assert.DoesNotContain("Road", Paint("BuildRoad", a));
            Paint("Plow", a);
            Assert.Contains("Road", Paint("BuildRoad", a));
            Assert.Equal(original, farm.Items.blockSwapList.Single().swappedBlockName);
            Assert.Equal(1000 - 10 - 15, Money.Value);
        }

        [Fact]
        public void FenceGoesWhereNoInteractableStandsAndDemolishTurnsItToDirt()
        {
            var (a, b) = Neighbours();
            // A cow on a blocks the fence there. The expected money is 1000 - 100 - 25 - 5, with
            // 100 being the cow's price, as in the cow test.
            Paint("PlaceLivestock", a);
            farm.Command("tool BuildFenceOpenTab");
            Assert.DoesNotContain("Fence", Paint("BuildFenceSelection", a));
            Assert.Contains(": Fence0;", farm.Command("paint " + b));
            Assert.Contains(": Dirt;", Paint("Demolish", b));
            Assert.Equal(1000 - 100 - 25 - 5, Money.Value);
        }

        [Fact]
        public void SprinklerShowsRadiiAndAPreviewWhileChosenAndDemolishRemovesIt()
        {
            var (a, b) = Neighbours();
            Paint("Plow", a);
            farm.Command("tool PlaceSprinkler");
            var brush = Object.FindObjectOfType<Brush>();
            // The brush carries a disabled Sprinkler as its preview. Unplowed b refuses a
            // sprinkler and plowed a takes one, and the second paint on a must add no second
            // enabled sprinkler or Single fails.
            var preview = brush.GetComponentInChildren<Sprinkler>();
            Assert.False(preview.enabled);
            Assert.DoesNotContain("Sprinkler", farm.Command("paint " + b));
            Assert.Contains("Sprinkler(Clone)", farm.Command("paint " + a));
            farm.Command("paint " + a);
            var placed = Object.FindObjectsOfType<Sprinkler>().Single(s => s.enabled);
            Assert.True(placed.RadiusView.activeSelf);
            // Choosing another tool hides the placed sprinkler's radius and removes the preview.
            // After a save the swap record marks the sprinkler, and Demolish clears both the
            // record and the block's flag.
            farm.Command("tool Select");
            Assert.False(placed.RadiusView.activeSelf);
            Assert.Null(brush.GetComponentInChildren<Sprinkler>());
            farm.Command("save");
            Assert.True(farm.Items.blockSwapList.Single().hasSprinkler);
            Assert.DoesNotContain("Sprinkler", Paint("Demolish", a));
            Assert.False(farm.Items.blockSwapList.Single().hasSprinkler);
            Assert.False(Blocks("Plowed Dirt").Single().HasSprinkler);
        }

        [Fact]
        public void CowsAreNamedFromTheSavedCounterAndNotStacked()
        {
            var (a, b) = Neighbours();
            // Cow0 goes on a, a second cow on the same cell is refused, and Cow1 goes on b; the
            // counter ends at 2, and two cows at 100 each leave 800.
            Assert.Contains("Cow0", Paint("PlaceLivestock", a));
            Assert.DoesNotContain("Cow1", farm.Command("paint " + a));
            Assert.Contains("Cow1", farm.Command("paint " + b));
            Assert.Equal(2, PlayerPrefs.GetInt("CowsCounter"));
            Assert.Equal(800, Money.Value);
        }

        [Fact]
        public void ChopRemovesATreeAndRecordsIt()
        {
            var tree = Blocks("Tree")[0];
            string name = tree.name;
            // The tree's name is gone from the reply, it is recorded in treesToDelete, and
            // chopping costs 10.
            Assert.DoesNotContain(name, Paint("Chop", Cell(tree)));
            Assert.Equal(name, farm.Items.treesToDelete.Single().treeName);
            Assert.Equal(990, Money.Value);
        }

        [Fact]
        public void SellPaysForAGrownCropOrCowAndFloatsTheValue()
        {
            var (a, b) = Neighbours();
            Paint("Plow", a);
            Paint("PlaceCrop", a);
            Paint("PlaceLivestock", b);
            farm.Command("save");
            // Unripe wheat sells for nothing. With growth forced to 1, the wheat pays 60 and
            // leaves dirt and the cow pays 300: 1000 - 10 - 20 - 100 + 60 + 300 = 1230.
            Assert.DoesNotContain("+", Paint("Sell", a));
            Blocks("Wheat").Single().growth = 1f;
            Object.FindObjectOfType<Livestock>().growth = 1f;
            Assert.Contains("+60, Dirt;", farm.Command("paint " + a));
            Assert.Contains("+300", farm.Command("paint " + b));
            Assert.Empty(farm.Items.cows);
            Assert.Null(Object.FindObjectOfType<Livestock>());
            Assert.Equal(1000 - 10 - 20 - 100 + 60 + 300, Money.Value);
            farm.Command("save");
            // Reopening after the second save must not bring the sold cow back.
            farm = Open(false);
            Assert.Null(Object.FindObjectOfType<Livestock>());
        }

        [Fact]
        public void TooltipsShowTheCostOfPricedToolsOnly()
        {
            // Priced tools show a Cost part between the name and the description; Sell has none.
            Assert.Equal("Plow | Cost 10 | Turns grass or dirt into plowed dirt.", farm.Command("tip Plow"));
            Assert.Equal("Sell | Sells a ripe crop or a grown cow.", farm.Command("tip Sell"));
        }

        [Fact]
        public void MapClicksOverTheToolPanelPaintNothing()
        {
            var (a, _) = Neighbours();
            farm.Command("tool Plow");
            // While the pointer is over the tool panel, map paints do nothing; after out, the same
            // paint plows.
            farm.Command("over");
            Assert.DoesNotContain("Plowed", farm.Command("paint " + a));
            farm.Command("out");
            Assert.Contains("Plowed", farm.Command("paint " + a));
        }

        [Fact]
        public void SaveAndLoadRestoreTheFarm()
        {
            var (a, b) = Neighbours();
            var others = Plowable().Select(Cell).Except(new[] { a, b }).ToArray();
            Paint("Plow", a);
            Paint("PlaceCrop", a);
            Paint("Plow", b);
            Paint("PlaceSprinkler", b);
            Paint("PlaceLivestock", others[0]);
            farm.Command("tool BuildFenceOpenTab");
            Paint("BuildFenceSelection", others[1]);
            farm.Command("tool BuildRoadTab");
            Paint("Plow", others[2]);
            Paint("BuildRoad", others[2]);
            Paint("Chop", Cell(Blocks("Tree")[0]));
            farm.Command("house 30 30");
            farm.Command("house 20 20");
            farm.Command("wait 2");
            // Drops the first line and the last two of the show reply and joins the rest, so the
            // map rows are compared without line breaks.
            string map = farm.Command("show").Split('\n')[1..^2].Aggregate((x, y) => x + y);
            float growth = Blocks("Wheat").Single().growth;
            farm.Command("save");
            int money = Money.Value;
            Money.Value = 0;

            farm = Open(false);
            Assert.Equal(map, farm.Command("show").Split('\n')[1..^2].Aggregate((x, y) => x + y));
            // Growth may go on after loading, so anything from the saved value up to 1 passes.
            Assert.InRange(Blocks("Wheat").Single().growth, growth, 1f);
            Assert.True(Object.FindObjectOfType<Livestock>().growth > 0.1f);
            Assert.True(Blocks("Plowed Dirt").Single().HasSprinkler);
            Assert.Equal(money, Money.Value);
            // After loading, the road must be turned 90 degrees about y, checked to 3 decimals.
            Assert.Equal(90f, Object.FindObjectsOfType<Transform>().Single(t => t.name.StartsWith("Road")).eulerAngles.y, 3);
            // After the two house commands exactly one thing stands at 20 20, and it has no child
            // objects.
            var house = farm.Things(20, 20).Single();
            Assert.Single(house.GetComponentsInChildren<Transform>());
        }

        [Fact]
        public void ASecondLoadPlacesEachSavedBlockOnce()
        {
            var (a, _) = Neighbours();
            Paint("Plow", a);
            farm.Command("save");
            farm.Command("load");
            farm.Command("load");
            // Two loads in a row must leave one Plowed Dirt block, not one per load.
            Assert.Single(Blocks("Plowed Dirt"));
        }

        [Fact]
        public void TheSkyFollowsTheClockByMinutesOrSeconds()
        {
            // The clock is disabled so the time set here stays. 12:30:30 is 750 of 1440 minutes,
            // 0.52083 of a day; counted in seconds it is 45030 of 86400, or 0.52118.
            Object.FindObjectOfType<Clock>().enabled = false;
            Clock.Hours = 12;
            Clock.Minutes = 30;
            Clock.Seconds = 30;
            Loop.Frame();
            Assert.Equal(0.5208f, farm.Sky.skyTime, 4);
            Assert.Equal("the sky moves by seconds", farm.Command("timemode"));
            Loop.Frame();
            Assert.Equal(0.52118f, farm.Sky.skyTime, 4);
        }

        [Fact]
        public void TheWeatherIconShowsDayOrNightAndRain()
        {
            // Clock and weather are stopped so each hour and rain state set here stays for the
            // check. Once they run again with RainChance 1, rain must have started within 7
            // seconds of waiting.
            Object.FindObjectOfType<Clock>().enabled = false;
            farm.Weather.enabled = false;
            foreach (var (hour, rain, icon) in new[] { (12, false, "Day"), (12, true, "DayRain"), (22, false, "Night"), (22, true, "NightRain") })
            {
                Clock.Hours = hour;
                Weather.IsRaining = rain;
                farm.Command("wait 0.1");
                Assert.Equal(icon, farm.WeatherIcon.sprite.name);
            }
            Object.FindObjectOfType<Clock>().enabled = true;
            farm.Weather.enabled = true;
            farm.Weather.RainChance = 1f;
            Weather.IsRaining = false;
            farm.Command("wait 7");
            Assert.True(Weather.IsRaining);
        }

        [Fact]
        public void TheMenuButtonSlidesTheMenuOpenAndClosed()
        {
            farm.Command("wait 0.1");
            // The closed menu rests at x -300 and the open one at 0; partway through the slide, x
            // must lie between -200 and -100.
            Assert.Equal(-300f, farm.Menu.transform.position.x);
            Assert.Equal("the menu button shows Opened", farm.Command("menu"));
            Assert.True(farm.Menu.activeSelf);
            farm.Command("wait 0.6");
            Assert.InRange(farm.Menu.transform.position.x, -200f, -100f);
            farm.Command("wait 0.7");
            Assert.Equal(0f, farm.Menu.transform.position.x);
            Assert.Equal("the menu button shows Closed", farm.Command("menu"));
            farm.Command("wait 1.3");
            Assert.Equal(-300f, farm.Menu.transform.position.x);
        }

        [Fact]
        public void TheLabelShowsTheResetEntry()
        {
            Assert.Equal("Reset farm", farm.Label.text);
        }

        [Fact]
        public void WateredCropsGrowThroughTheirTiersAndDryOnesDoNot()
        {
            var (a, b) = Neighbours();
            // dry is a plowable block more than 2 units from b in x, so never a, which is 1 unit
            // away; the test counts on the sprinkler at b not watering it.
            var dry = Cell(Plowable().First(x => System.Math.Abs(x.transform.position.x - float.Parse(b.Split(' ')[0])) > 2f));
            Paint("Plow", a);
            Paint("Plow", dry);
            Paint("Plow", b);
            Paint("PlaceCrop", a);
            Paint("PlaceCrop", dry);
            Paint("PlaceSprinkler", b);
            farm.Command("wait 6");
            var wheat = Blocks("Wheat").Single(x => Cell(x) == a);
            // After 6 seconds the watered wheat must be about 0.6 grown and show its Young tier as
            // its only child.
            Assert.InRange(wheat.growth, 0.55f, 0.65f);
            Assert.Equal("Young", wheat.GetComponentsInChildren<Transform>().Single(t => t != wheat.transform).name);
            Assert.Equal(0f, Blocks("Wheat").Single(x => Cell(x) == dry).growth);
        }
    }
}
