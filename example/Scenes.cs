/*
 * Root clears the engine loop and returns an inactive root. Part and Child hang named GameObjects
 * and components beneath that root, and Slot and NewItem build inventory slots and items from
 * them. MainMenu, GameScene and Editor each wire their controllers' fields to these parts and
 * return the objects that Program reads after running the loop. Templates go under an inactive
 * Prefabs object and are handed to the spawner, the bow and the editor rather than used in place.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Voxel_World_Gen;

/// <summary>
/// Makes in code what the game's scenes would hold, with blank sprites and placeholder clips. Each
/// builder empties the scene first and activates its root last, so that Awake sees the fields set.
/// </summary>
public static class Scenes {
    /// <summary>
    /// Handles to what GameScene built, for reading the world, spawner and music once the loop has
    /// run.
    /// </summary>
    public class Game {
        public PlayerController player;
        public World world;
        public InventoryController inventory;
        public BGMController music;
        public EnemySpawner spawner;
        public FurnaceController furnaces;
        public PickFunaceVUI furnaceWindow;
        public CoFCraftingButton craftingButton;
        public Bow bow;
    }

    /// <summary>
    /// The reset suggestion starts hidden, and the controller gets its own AudioSource for the
    /// music.
    /// </summary>
    public static MainMenuController MainMenu() {
        GameObject root = Root("Main Menu");
        MainMenuController menu = Child<MainMenuController>(root.transform, "Menu");
        menu.musicSource = menu.gameObject.AddComponent<AudioSource>();
        menu.XZ = Child<TMP_InputField>(root.transform, "Render Distance");
        menu.up = Child<TMP_InputField>(root.transform, "Render Distance Up");
        menu.DN = Child<TMP_InputField>(root.transform, "Render Distance Down");
        menu.seed = Child<TMP_InputField>(root.transform, "Seed");
        menu.musicSlider = Child<Slider>(root.transform, "Music Volume");
        menu.resetSuggestion = Part(root.transform, "Reset Suggestion");
        menu.resetSuggestion.SetActive(false);
        root.SetActive(true);
        return menu;
    }

    public static Game GameScene() {
        GameObject root = Root("Game");
        Transform prefabs = Part(root.transform, "Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        Game game = new Game();
        game.player = Child<PlayerController>(root.transform, "Player");
        // World.Start centres its box of chunks on the chunk holding this position, (0, 10, 0).
        game.player.transform.position = new Vector3(0, 10, 0);
        game.player.gameObject.AddComponent<Camera>();
        Health playerHealth = game.player.gameObject.AddComponent<Health>();
        playerHealth.startingValue = 20;
        playerHealth.alignedWith = new[] { "Player" };
        game.world = Child<World>(root.transform, "World");

        game.inventory = Child<InventoryController>(root.transform, "Inventory");
        // Names must differ: InventoryController.Awake keys itemByName by item name with
        // ToDictionary, which throws on a repeat, and LogItem looks counts up by that name.
        game.inventory.items = new List<Item> { NewItem("Arrow", 64), NewItem("Iron Ore", 64), NewItem("Gold Block", 64), NewItem("Oak Log", 64), NewItem("Oak Plank", 64) };
        game.inventory.content = Part(game.inventory.transform, "Content").transform;
        // Twelve slots under content, each flagged as an inventory slot.
        for (int i = 0; i < 12; i++) Slot(game.inventory.content, game.inventory, true);

        game.music = Child<BGMController>(root.transform, "Music");
        game.music.musicSource = game.music.gameObject.AddComponent<AudioSource>();
        game.music.musicTracks = new List<AudioClip>();
        // AudioClip.Create sets length to samples over frequency, so 44100 × (i + 1) / 44100 gives
        // 2, 3 and 4 seconds for Tracks 1 to 3.
        for (int i = 1; i <= 3; i++) game.music.musicTracks.Add(AudioClip.Create("Track " + i, 44100 * (i + 1), 1, 44100, false));
        game.music.minMaxDelay = new Vector2(1, 4);

        // The enemy is built under the inactive Prefabs object and handed to the spawner as its
        // template.
        EnemyTest enemy = Child<EnemyTest>(prefabs, "Enemy");
        Health health = enemy.gameObject.AddComponent<Health>();
        health.startingValue = 10;
        health.alignedWith = new[] { "Enemy" };
        enemy.CC = enemy.gameObject.AddComponent<CharacterController>();
        // VoxelPhysics takes its body size from the CharacterController added just before, through
        // CalculateBounds.
        enemy.physV = enemy.gameObject.AddComponent<VoxelPhysics>();
        enemy.healthBar = Child<Slider>(enemy.transform, "Health Bar");
        enemy.healthText = Child<TMP_Text>(enemy.transform, "Health Text");
        enemy.ATKSpeed = 1;
        enemy.speed = 3;
        enemy.sight = 10;
        enemy.maxFollow = 16;
        enemy.timeTillMoveToSet = 2;
        game.spawner = Child<EnemySpawner>(root.transform, "Enemies");
        game.spawner.enemyPrefab = enemy.gameObject;
        game.spawner.maxTimeTestSpawn = 1;
        game.spawner.distanceFromPlayer = 8;

        game.furnaces = Child<FurnaceController>(root.transform, "Furnaces");
        game.furnaceWindow = Child<PickFunaceVUI>(root.transform, "Furnace Window");
        // This slot reports to the same inventory but is not flagged as an inventory slot.
        game.furnaceWindow.smelt = Slot(game.furnaceWindow.transform, game.inventory, false);
        game.furnaceWindow.smeltingProgress = Child<Slider>(game.furnaceWindow.transform, "Smelting Progress");
        game.furnaceWindow.fuelLeft = Child<Slider>(game.furnaceWindow.transform, "Fuel Left");
        game.furnaceWindow.smeltingProgress.maxValue = game.furnaceWindow.fuelLeft.maxValue = 10;
        game.furnaceWindow.colorToChange = Child<Image>(game.furnaceWindow.transform, "Picture");
        game.furnaceWindow.ironColor = new Color(0.8f, 0.5f, 0.4f);
        game.furnaceWindow.goldColor = new Color(1, 0.85f, 0);

        game.craftingButton = Child<CoFCraftingButton>(root.transform, "Craft Planks");
        Child<Image>(game.craftingButton.transform, "Icon");
        // One Oak Log makes four Oak Planks, and both names are among the inventory's items, so
        // their counts exist in itemByName.
        game.craftingButton.requirements.Add(new ItemNameAndQuantity { name = "Oak Log", quantity = 1 });
        game.craftingButton.product.Add(new ItemNameAndQuantity { name = "Oak Plank", quantity = 4 });

        game.bow = ScriptableObject.CreateInstance<Bow>();
        game.bow.name = "Bow";
        game.bow.arrowsSpeed = 20;
        // The arrow template also stays under Prefabs, with a body, a box collider and its damage
        // settings.
        game.bow.arrow = Part(prefabs, "Arrow");
        game.bow.arrow.AddComponent<Rigidbody>();
        game.bow.arrow.AddComponent<BoxCollider>();
        BowsArrow arrow = game.bow.arrow.AddComponent<BowsArrow>();
        arrow.timeToDestroy = 10;
        arrow.DMG = 4;
        root.SetActive(true);
        return game;
    }

    /// <summary>
    /// The world-gen editor: the settings fields show under UIParent.
    /// </summary>
    public static EditorController Editor() {
        GameObject root = Root("Editor");
        Transform prefabs = Part(root.transform, "Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        // Player and World are needed even here: World.Start reads PlayerController.current's
        // settings and position, and EditorController.Start reads World.current's biomes and
        // structures.
        Child<PlayerController>(root.transform, "Player");
        Child<World>(root.transform, "World");
        EditorController editor = Child<EditorController>(root.transform, "Editor");
        editor.UIParent = Part(editor.transform, "Settings").transform;
        // Label comes before Input, and on the slider template Name comes before Value, matching
        // Program's reading of child 0 as the label and child 1 as the value.
        editor.inputFieldPrefab = Part(prefabs, "Field");
        Child<TMP_Text>(editor.inputFieldPrefab.transform, "Label");
        Child<TMP_InputField>(editor.inputFieldPrefab.transform, "Input").gameObject.AddComponent<UIEvent>();
        editor.sliderPrefab = Part(prefabs, "Slider");
        Child<TMP_Text>(editor.sliderPrefab.transform, "Name");
        Child<TMP_Text>(editor.sliderPrefab.transform, "Value");
        Child<Slider>(editor.sliderPrefab.transform, "Slider");
        editor.sliderPrefab.AddComponent<UIEvent>();
        root.SetActive(true);
        return editor;
    }

    static GameObject Root(string name) {
        // Clear runs before the root exists, so the new root is never part of what is cleared, and
        // the root stays inactive until its builder finishes.
        EngineLoop.Clear();
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    static GameObject Part(Transform parent, string name) {
        GameObject part = new GameObject(name);
        part.transform.SetParent(parent);
        return part;
    }

    static T Child<T>(Transform parent, string name) where T : Component, new() {
        return Part(parent, name).AddComponent<T>();
    }

    /// <summary>
    /// Each slot gets Image and Quantity children and is bound to the given inventory.
    /// </summary>
    static ItemSlot Slot(Transform parent, InventoryController inventory, bool isInventory) {
        ItemSlot slot = Child<ItemSlot>(parent, "Slot");
        slot.image = Child<Image>(slot.transform, "Image");
        slot.quantityText = Child<TMP_Text>(slot.transform, "Quantity");
        slot.inventory = inventory;
        slot.isInventory = isInventory;
        return slot;
    }

    static Item NewItem(string name, int maxStack) {
        Item item = ScriptableObject.CreateInstance<Item>();
        item.name = name;
        item.maxStack = maxStack;
        item.image = new Sprite();
        return item;
    }
}
