/*
 * Stands in for a Unity scene: the constructor makes prefabs from blank objects, wires them into
 * the game's managers, UI and tool buttons, and fills Tools, keyed by each tool's class name.
 * Start then runs frames until BlockManager reports its blocks usable, and Command turns each
 * typed line into pointer events, clicks and timed runs. Paint, Things, Describe, Symbol and Show
 * read the scene back by exact x and z positions, so they rely on map parts sitting on
 * whole-number cells. Money, Clock and the weather flag are static and shared with the game
 * classes.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Funly.SkyStudio;
using Stubs;
using Unity.AI.Navigation;
using UnityEngine;
using UnityEngine.UI;
using Werewolf.Farm;
using Werewolf.Farm.Behaviours;
using Werewolf.Farm.Components;
using Werewolf.Farm.UI;

namespace Example
{
    /// <summary>
    /// Plays Unity's part: builds the farm scene from the game's classes, with blank sprites for
    /// art, runs its frames and carries out the player's typed commands.
    /// </summary>
    public class FarmScene
    {
        /// <summary>
        /// Keyed by the tool's class name, such as Plow or BuildRoad, not by the short id passed to
        /// Tool; ClickTool and the tip command look tools up here.
        /// </summary>
        public readonly Dictionary<string, PaintBase> Tools = new Dictionary<string, PaintBase>();
        public readonly GameObject ToolPanel = new GameObject("ToolPanel");
        public readonly GameObject RoadTab;
        public readonly GameObject FenceTab;
        public readonly GameObject Menu = new GameObject("FarmMenu");
        public readonly ItemsSaveManager Items;
        public readonly MapSave MapSave;
        public readonly MapGenerator Generator;
        public readonly Weather Weather;
        public readonly TimeOfDayController Sky;
        public readonly Button TimeButton;
        public readonly Button MenuButton;
        public readonly Image WeatherIcon;
        public readonly Text Label;

        public FarmScene()
        {
            var dirt = BlockPrefab("Dirt", true);
            var grass = BlockPrefab("Grass", true);
            // Grass gets a Crop with no tiers, so UpdateGrowthAfterLoad finds it but shows
            // nothing, and its GrowthRate of 0 keeps BlockUpdate from growing it.
            grass.gameObject.AddComponent<Crop>().Tiers = new Crop.Tier[0];
            var tree = BlockPrefab("Tree", false);
            tree.gameObject.AddComponent<Werewolf.Farm.Components.Tree>();
            var plowedDirt = BlockPrefab("Plowed Dirt", false);
            plowedDirt.IsPlowedDirt = true;
            var wheat = BlockPrefab("Wheat", false);
            wheat.BuyCost = 20;
            wheat.SellPrice = 60;
            wheat.GrowthRate = 0.1f;
            // At 0.1 a second, wheat needs ten watered or rainy seconds to reach 1.
            // UpdateGrowthAfterLoad shows the last tier reached: growth 0.6 passes Sprout (0) and
            // Young (0.5) but not Ripe (1), so Young shows.
            wheat.gameObject.AddComponent<Crop>().Tiers = new[] { Tier(wheat, "Sprout", 0f), Tier(wheat, "Young", 0.5f), Tier(wheat, "Ripe", 1f) };
            var fence = BlockPrefab("Fence", false);
            fence.gameObject.AddComponent<Fence>();
            var road = Loop.Prefab("Road");
            var sprinkler = Loop.Prefab("Sprinkler").AddComponent<Sprinkler>();
            // Sprinkler.ShowRadius, UpdateSprinklerRadius and StopSprinkler act on these two
            // children.
            sprinkler.RadiusView = Child("Radius", sprinkler.gameObject);
            sprinkler.Spray = Child("Spray", sprinkler.gameObject);
            // With Livestock's default GrowthRate of 0.05, a cow takes twenty seconds to reach
            // growth 1 and become sellable.
            var cow = Loop.Prefab("Cow").AddComponent<Livestock>();
            cow.BuyCost = 100;
            cow.SellPrice = 300;
            var house = Loop.Prefab("House");
            Child("Footprint", house).AddComponent<HouseFootprint>();

            // Block.Sell replaces a sold crop with this Dirt prefab, reached through the Game that
            // Game.Awake stores in Entity.Game.
            new GameObject("Game").AddComponent<Game>().Dirt = dirt;
            new GameObject("Brush").AddComponent<Brush>();
            new GameObject("MobileControls").AddComponent<MobileControls>();
            new GameObject("BlockManager").AddComponent<BlockManager>();
            Items = new GameObject("ItemsSaveManager").AddComponent<ItemsSaveManager>();
            // Generated map parts go under Map and blocks made by Block.Replace under
            // NewMapObjects; Things only counts children of these two, plus sprinklers and
            // floating values.
            Items.map = new GameObject("Map");
            Items.newMapObjects = new GameObject("NewMapObjects");
            Items.sprinkler = sprinkler.gameObject;
            Items.cowPrefab = cow.gameObject;
            Items.housePrefab = house;
            Items.blockToBuy = new List<GameObject> { plowedDirt.gameObject, wheat.gameObject, fence.gameObject, road, dirt.gameObject };
            MapSave = new GameObject("MapSave").AddComponent<MapSave>();
            // MapGenerator picks each cell at random from these three prefabs.
            MapSave.mapPartPrefList = new List<GameObject> { grass.gameObject, dirt.gameObject, tree.gameObject };
            MapSave.mapParent = Items.map.transform;
            Generator = new GameObject("MapGenerator").AddComponent<MapGenerator>();
            // Used by MapGenerator.SetNavMesh one frame after a new map is made.
            Generator.Surface = Generator.gameObject.AddComponent<NavMeshSurface>();

            new GameObject("Clock").AddComponent<Clock>();
            Weather = new GameObject("Weather").AddComponent<Weather>();
            Sky = new GameObject("Sky").AddComponent<TimeOfDayController>();
            Sky.dayAudio = Child("DayAudio", Sky.gameObject);
            TimeButton = new GameObject("TimeButton").AddComponent<Button>();
            new GameObject("DayTimeChanger").AddComponent<DayTimeChanger>().changeTimeBttn = TimeButton;
            WeatherIcon = new GameObject("WeatherIcon").AddComponent<Image>();
            var display = WeatherIcon.gameObject.AddComponent<WeatherDisplay>();
            display.Day = Blank("Day");
            display.Night = Blank("Night");
            display.DayRain = Blank("DayRain");
            display.NightRain = Blank("NightRain");
            MenuButton = new GameObject("MenuButton").AddComponent<Button>();
            MenuButton.gameObject.AddComponent<Image>();
            Menu.SetActive(false);
            var farmUi = new GameObject("FarmUiManager").AddComponent<FarmUiManager>();
            farmUi.openMenuFarmBttn = MenuButton;
            farmUi.farmMenuPanel = Menu;
            farmUi.openedImg = Blank("Opened");
            farmUi.closedImg = Blank("Closed");
            farmUi.closedPos = new GameObject("ClosedPos").transform;
            // Show prints the menu's x position, which tells this closed place at -300 apart from
            // others.
            farmUi.closedPos.position = new Vector3(-300f, 0f, 0f);
            farmUi.openedPos = new GameObject("OpenedPos").transform;
            Label = new GameObject("Label").AddComponent<Text>();
            Label.gameObject.AddComponent<LocalTest>();

            ToolPanel.AddComponent<IsOverScript>();
            // The road and fence tools sit under these tabs; ClickTool refuses a tool while its
            // tab is not active in the hierarchy.
            RoadTab = Child("RoadTab", ToolPanel);
            FenceTab = Child("FenceTab", ToolPanel);
            // Tool returns the new component so its fields can be set right after.
            var plow = Tool<Plow>("plow", ToolPanel);
            plow.cost = 10;
            plow.PlowedDirt = plowedDirt;
            Tool<PlaceCrop>("crop", ToolPanel).Crop = wheat;
            Tool<BuildRoadTab>("road_tab", ToolPanel).roadTab = RoadTab;
            var buildRoad = Tool<BuildRoad>("road", RoadTab);
            buildRoad.cost = 15;
            buildRoad.roadPrefab = road;
            buildRoad.Rotation = new Vector3(0f, 90f, 0f);
            Tool<BuildFenceOpenTab>("fence_tab", ToolPanel).FenceTab = FenceTab;
            var buildFence = Tool<BuildFenceSelection>("fence", FenceTab);
            buildFence.cost = 25;
            buildFence.FencePrefab = fence.gameObject;
            var placeSprinkler = Tool<PlaceSprinkler>("sprinkler", ToolPanel);
            placeSprinkler.cost = 50;
            placeSprinkler.Object = sprinkler;
            Tool<Demolish>("demolish", ToolPanel).cost = 5;
            Tool<PlaceLivestock>("cow", ToolPanel).livestock = cow;
            Tool<Chop>("chop", ToolPanel).cost = 10;
            Tool<Sell>("sell", ToolPanel);
            Tool<Select>("select", ToolPanel);
            Tool<Inspector>("inspect", ToolPanel);
        }

        /// <summary>
        /// Runs frames until the map is generated or loaded, two at least.
        /// </summary>
        public string Start()
        {
            // Read before any frame runs: MapGenerator.Start saves a newly made map, so checking
            // afterwards would report a load either way.
            bool saved = PlayerPrefs.HasKey("MapSavedParts");
            // At least two frames run; after that the loop stops once BlockManager.instance.canUse
            // is set, or after 200 frames if it never is.
            for (int frame = 0; frame < 200 && (frame < 2 || !BlockManager.instance.canUse); frame++)
            {
                Loop.Frame();
            }
            return saved ? "the saved farm is loaded" : "a new map is generated and saved";
        }

        public string Command(string line)
        {
            // Runs of spaces are dropped; an empty line gives a null first word and falls to the
            // help text. Missing arguments, bad numbers and unknown tip names throw, and Program
            // reports those as not understood.
            var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case "tool":
                    return ClickTool(words[1]);
                case "tip":
                    // Tooltips are flattened to one line by turning each newline into a bar.
                    return Tools[words[1]].Tooltip().Replace("\n", " | ");
                case "paint":
                    return Paint(int.Parse(words[1]), int.Parse(words[2]));
                case "over":
                    Loop.Enter(ToolPanel);
                    return "the pointer is over the tool panel";
                case "out":
                    Loop.Exit(ToolPanel);
                    return "the pointer left the tool panel";
                case "menu":
                    // The button's sprite is read only after one frame has run.
                    MenuButton.onClick.Invoke();
                    Loop.Frame();
                    return "the menu button shows " + MenuButton.GetComponent<Image>().sprite.name;
                case "timemode":
                    TimeButton.onClick.Invoke();
                    return Clock.isNormal ? "the sky moves by minutes" : "the sky moves by seconds";
                case "wait":
                    // Parsed with the invariant culture, so wait 2.5 reads as two and a half.
                    Loop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return "time " + ClockText();
                case "house":
                    // Coordinates are whole numbers placed at height 0: house 3 4 saves at (3, 0,
                    // 4).
                    Items.SaveHouse(new Vector3(int.Parse(words[1]), 0f, int.Parse(words[2])));
                    return "house saved at " + words[1] + " " + words[2];
                case "save":
                    MapSave.SaveGeneratedMap();
                    Items.SaveBlocks();
                    Loop.Run(0.6f);
                    return "saved";
                case "load":
                    MapSave.LoadGeneratedMap();
                    Loop.Run(3f);
                    return "loaded";
                case "show":
                    return Show();
                default:
                    return "commands: tool tip paint over out menu timemode wait house save load show quit";
            }
        }

        /// <summary>
        /// Checks the name against Tools' keys, then that the button is active in the hierarchy,
        /// then clicks it and runs a frame before reporting whether the two tabs are open.
        /// </summary>
        private string ClickTool(string name)
        {
            if (!Tools.TryGetValue(name, out var tool))
            {
                return "no tool " + name + "; tools: " + string.Join(" ", Tools.Keys);
            }
            if (!tool.gameObject.activeInHierarchy)
            {
                return name + " is in a closed tab";
            }
            Loop.Click(tool.gameObject);
            Loop.Frame();
            return name + " chosen; road tab " + (RoadTab.activeSelf ? "open" : "closed") + ", fence tab " + (FenceTab.activeSelf ? "open" : "closed");
        }

        private string Paint(int x, int z)
        {
            // Matches by exact x and z, which holds because map parts sit on whole-number cells;
            // when several Blocks share a cell, the last one returned is taken.
            var block = Object.FindObjectsOfType<Block>().LastOrDefault(b => b.transform.position.x == x && b.transform.position.z == z);
            if (block == null)
            {
                return "no block at " + x + " " + z;
            }
            // Entering sets Mouse.Block through Block.OnPointerEnter, and the frame lets
            // Brush.Update move onto it; the click then reaches Brush.Paint through
            // Block.OnPointerClick, which checks the tool's requirements and takes its cost.
            Loop.Enter(block.gameObject);
            Loop.Frame();
            Loop.Click(block.gameObject);
            Loop.Frame();
            return x + " " + z + ": " + string.Join(", ", Things(x, z).Select(Describe)) + "; money " + Money.Value;
        }

        /// <summary>
        /// What stands at x, z: map parts, placed objects, working sprinklers and floating values.
        /// </summary>
        public List<GameObject> Things(int x, int z)
        {
            // Sprinklers are parented to their block by PlaceOn, so they are matched by being
            // enabled rather than by parent; ScoreFloat objects are matched wherever they hang.
            return Object.FindObjectsOfType<Transform>().Where(t => t.position.x == x && t.position.z == z
                && (t.parent == Items.map.transform || t.parent == Items.newMapObjects.transform
                || t.GetComponent<Sprinkler>()?.enabled == true || t.GetComponent<ScoreFloat>() != null)).Select(t => t.gameObject).ToList();
        }

        /// <summary>
        /// Text objects give their text; cows and growing blocks give their name and growth rounded
        /// to a whole percent, 0.456 showing as 46; anything else gives its name.
        /// </summary>
        private static string Describe(GameObject thing)
        {
            var block = thing.GetComponent<Block>();
            var cow = thing.GetComponent<Livestock>();
            if (thing.GetComponent<Text>() != null)
            {
                return thing.GetComponent<Text>().text;
            }
            if (cow != null || block?.GrowthRate > 0f)
            {
                return thing.name + " grown " + (cow != null ? cow.growth : block.growth).ToString("P0");
            }
            return thing.name;
        }

        private char Symbol(int x, int z)
        {
            // Floating values are left out; a cow sorts first, then objects without a Block such
            // as sprinklers, roads and houses, then blocks, so a sprinkler on wheat shows as S.
            var thing = Things(x, z).Where(g => g.GetComponent<ScoreFloat>() == null).OrderBy(g => g.GetComponent<Livestock>() != null ? 0 : g.GetComponent<Block>() == null ? 1 : 2).FirstOrDefault();
            var block = thing?.GetComponent<Block>();
            var cow = thing?.GetComponent<Livestock>();
            if (thing == null)
            {
                return ' ';
            }
            if (cow != null)
            {
                return cow.growth >= 1f ? 'C' : 'c';
            }
            if (block == null)
            {
                // Objects without a Block show their first letter: Sprinkler, Road, House.
                return thing.name[0];
            }
            if (block.GrowthRate > 0f)
            {
                return block.growth >= 1f ? 'W' : 'w';
            }
            // Other blocks show their first letter, so Tree gives T and Fence gives F.
            return block.Name == "Grass" ? ',' : block.Name == "Dirt" ? '.' : block.Name == "Plowed Dirt" ? '_' : block.Name[0];
        }

        private string Show()
        {
            var lines = new List<string> { "   C cow  c calf  S sprinkler  R road  H house  T tree  F fence  W ripe wheat  w wheat  _ plowed  . dirt  , grass" };
            // Rows go from the far z down so higher z prints on top; labels are two digits, 7
            // showing as 07.
            for (int z = Generator.Depth - 1; z >= 0; z--)
            {
                lines.Add(z.ToString("00") + " " + string.Concat(Enumerable.Range(0, Generator.Width).Select(x => Symbol(x, z))));
            }
            // The column ruler uses only the last digit of x.
            lines.Add("   " + string.Concat(Enumerable.Range(0, Generator.Width).Select(x => x % 10)));
            lines.Add("money " + Money.Value + " | time " + ClockText() + " | sky " + Sky.skyTime.ToString("0.0000") + " | weather " + WeatherIcon.sprite?.name
                + " | label " + Label.text + " | menu x " + Menu.transform.position.x.ToString("0.#") + (Menu.activeSelf ? " shown" : " hidden"));
            return string.Join("\n", lines);
        }

        private static string ClockText()
        {
            return Clock.Hours.ToString("00") + ":" + Clock.Minutes.ToString("00") + ":" + Clock.Seconds.ToString("00");
        }

        /// <summary>
        /// Makes a child button named after the type, with a blank sprite, under the given panel,
        /// adds the tool there and registers it under its class name; the id only forms the Name
        /// and Description strings, such as plow_name and plow_desc. Registering a type twice
        /// replaces the first entry.
        /// </summary>
        private T Tool<T>(string id, GameObject panel) where T : PaintBase, new()
        {
            var button = Child(typeof(T).Name, panel);
            button.AddComponent<Image>().sprite = Blank(typeof(T).Name);
            var tool = button.AddComponent<T>();
            tool.Name = id + "_name";
            tool.Description = id + "_desc";
            Tools[typeof(T).Name] = tool;
            return tool;
        }

        private static Block BlockPrefab(string name, bool plowable)
        {
            var block = Loop.Prefab(name).AddComponent<Block>();
            block.Name = name;
            block.IsPlowable = plowable;
            return block;
        }

        /// <summary>
        /// Tier models are children of the crop prefab, so UpdateGrowthAfterLoad can switch them on
        /// and off as growth passes each threshold.
        /// </summary>
        private static Crop.Tier Tier(Block crop, string model, float growth)
        {
            return new Crop.Tier { Growth = growth, Model = Child(model, crop.gameObject) };
        }

        private static GameObject Child(string name, GameObject parent)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child;
        }

        /// <summary>
        /// A sprite carrying only a name; the menu and weather output print these names.
        /// </summary>
        private static Sprite Blank(string name)
        {
            return new Sprite { name = name };
        }
    }
}
