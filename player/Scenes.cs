// The scene files' part: what the editor would have saved for the four scenes of the build, made here as
// objects, components, fields and button and toggle wiring. Art is a blank placeholder: a named Sprite.
using System.Collections.Generic;
using Host;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Scene builders run inside Engine.Load, so every object made here joins the scene being built.
/// Register must run before the first load, because Main reads startingBag.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Main adds the same three Item objects to both the Reset Items list and the bag's list, so a
    /// change to one item shows through either list. Loading Main again within one run reuses these
    /// objects until Register makes new ones.
    /// </summary>
    static List<Item> startingBag;

    /// <summary>
    /// The build settings: scene 0 Menu, 1 Main, 2 Farm, 3 Town; and the project's Item assets.
    /// </summary>
    public static void Register()
    {
        // Assets keep their values between plays: these hold an Amount left from an earlier one.
        startingBag = new List<Item> { Asset("Corn Seed", 10), Asset("Wheat Seed", 15), Asset("Corn", 0) };
        // The wiring below passes these indexes on: Play loads 1, Main Menu loads 0, the Scene
        // Controller names 2 and the Town sign names 3. Registering an index again replaces its
        // builder.
        Engine.RegisterScene(0, "Menu", Menu);
        Engine.RegisterScene(1, "Main", Main);
        Engine.RegisterScene(2, "Farm", Farm);
        Engine.RegisterScene(3, "Town", Town);
    }

    static void Menu()
    {
        Camera("Menu Camera");
        var title = Canvas("Title", true);
        var changeLevel = title.gameObject.AddComponent<ChangeLevel>();
        var quit = title.gameObject.AddComponent<Quit>();
        // UnityAction takes no arguments, so the lambda fixes index 1, the Main scene.
        Button("Play", title.transform, () => changeLevel.LevelChange(1));
        Button("Quit", title.transform, quit.QuitGame);
    }

    static void Main()
    {
        Camera("Main Camera");
        Make<SceneController>("Scene Controller", null).SceneToLoad = 2;
        Make<ResetItems>("Reset Items", null).items.AddRange(startingBag);
        var itemController = Make<ItemController>("Item Controller", null);
        itemController.CornCropSprite = Art("Corn");
        itemController.CornSeedSprite = Art("Corn Seed");
        itemController.WheatCropSprite = Art("Wheat");
        itemController.WheatSeedSprite = Art("Wheat Seed");
        itemController.AppleCropSprite = Art("Apple");
        itemController.AppleSeedSprite = Art("Apple Seed");
        // Stages run from 1 to 3, so each growth list holds three sprites in order, for example
        // Corn 1, Corn 2 and Corn 3.
        for (int stage = 1; stage <= 3; stage++)
        {
            itemController.CornGrowthImages.Add(Art("Corn " + stage));
            itemController.WheatGrowthImages.Add(Art("Wheat " + stage));
            itemController.AppleGrowthImages.Add(Art("Apple " + stage));
        }
        var hud = Canvas("HUD", true);
        var money = Make<Text>("Money", hud.transform);

        // The canvas is made disabled, so Player.Walk skips it and everything under it. Its slots
        // can be neither shown nor found by name until some code enables it.
        var inventoryCanvas = Canvas("Inventory Canvas", false);
        var inventory = Make<Inventory>("Bag Panel", inventoryCanvas.transform);
        inventory.items.AddRange(startingBag);
        // Engine.Set reaches the field even if it is private. The parent is the panel itself,
        // which is where the four slots below are created.
        Engine.Set(inventory, "itemsParent", inventory.transform);
        for (int i = 1; i <= 4; i++)
        {
            var toggle = Make<Toggle>("Slot " + i, inventory.transform);
            toggle.onValueChanged.AddListener(inventory.ChangeSelectedItem);
            toggle.gameObject.AddComponent<ItemSlot>();
            Make<Image>("Item", toggle.transform);
            Make<Text>("ItemName", toggle.transform);
            Make<Text>("ItemAmount", toggle.transform);
        }
        // SeedMaker sits on the canvas object, and its button is a child of the canvas beside the
        // panel, so it is hidden and shown with the bag.
        var seedMaker = inventoryCanvas.gameObject.AddComponent<SeedMaker>();
        Button("Make Seed", inventoryCanvas.transform, seedMaker.MakeSeed);

        var marketCanvas = Canvas("Market Canvas", false);
        var market = Make<MarketController>("Market Panel", marketCanvas.transform);
        market.MoneyValue = money;
        Engine.Set(market, "itemsParent", market.transform);
        for (int i = 1; i <= 6; i++)
        {
            // Numbered names such as Buy 3 let Player reach each button by name alone. Find
            // returns the first match, so shared names would need the parent/name form.
            var slot = Make<MarketSlot>("Good " + i, market.transform);
            Make<Image>("Item", slot.transform);
            Make<Text>("InStock", slot.transform);
            Button("Buy " + i, slot.transform, slot.BuyItem);
            Button("Sell " + i, slot.transform, slot.SellItem);
        }

        var orderCanvas = Canvas("Order Canvas", false);
        var orders = Make<OrderController>("Order Panel", orderCanvas.transform);
        orders.OrderCanvas = orderCanvas;
        Engine.Set(orders, "ordersParent", orders.transform);
        for (int i = 1; i <= 3; i++)
        {
            var slot = Make<OrderSlot>("Order " + i, orders.transform);
            Make<Image>("Item", slot.transform);
            Make<Text>("OrderedText", slot.transform);
            Button("Complete " + i, slot.transform, slot.CompleteOrder);
        }

        // This canvas is created enabled, unlike the bag, shop and order canvases, so it is shown
        // from the first frame unless a component turns it off.
        var pauseMenu = Canvas("Pause Menu", true);
        var controls = Make<ControlManager>("Control Manager", null);
        controls.PauseMenu = pauseMenu;
        controls.InventoryCanvas = inventoryCanvas;
        controls.MarketCanvas = marketCanvas;
        var changeLevel = pauseMenu.gameObject.AddComponent<ChangeLevel>();
        var quit = pauseMenu.gameObject.AddComponent<Quit>();
        Button("Resume", pauseMenu.transform, controls.OpenMenu);
        Button("Main Menu", pauseMenu.transform, () => changeLevel.LevelChange(0));
        Button("Quit Game", pauseMenu.transform, quit.QuitGame);
        Button("Menu", hud.transform, controls.OpenMenu);
        Button("Bag", hud.transform, controls.OpenCloseInventory);
        Button("Shop", hud.transform, controls.OpenCloseMarket);
        Button("Orders", hud.transform, orders.OpenCloseOrders);
    }

    static void Farm()
    {
        for (int i = 1; i <= 3; i++)
        {
            var pot = Make<SpriteRenderer>("Pot " + i, null);
            pot.sprite = Art("Empty Pot");
            var plant = pot.gameObject.AddComponent<PlantController>();
            // EmptyPot is the very Sprite the renderer starts with, so the two compare equal under
            // == until the renderer's sprite is replaced.
            plant.EmptyPot = pot.sprite;
            plant.SeededPot = Art("Seeded Pot");
            plant.DeadPlant = Art("Dead Plant");
            plant.GrowthTime = Make<Text>("GrowthTime", pot.transform);
        }
        var town = Make<SpriteRenderer>("Town", null);
        town.sprite = Art("Town");
        // A click from Player sends OnMouseDown here, because the sign has no Button or Toggle.
        // Index 3 is the Town scene.
        town.gameObject.AddComponent<MouseDown>().SceneToLoad = 3;
    }

    static void Town()
    {
        var farmGate = Make<SpriteRenderer>("Farm Gate", null);
        farmGate.sprite = Art("Farm Gate");
        // The gate answers a hover, which sends OnMouseOver. Index 2 leads back to the Farm.
        farmGate.gameObject.AddComponent<MouseOver>().SceneToLoad = 2;
        var ui = Canvas("Town UI", true);
        var testScript = ui.gameObject.AddComponent<TestScript>();
        var countDown = ui.gameObject.AddComponent<CountDown>();
        Button("Back", ui.transform, testScript.ButtonPress);
        Button("Start Timer", ui.transform, countDown.StartTimer);
        Button("Reset Timer", ui.transform, countDown.ResetTimer);
    }

    static Item Asset(string name, float growthTime)
    {
        var item = ScriptableObject.CreateInstance<Item>();
        item.name = item.Name = name;
        item.Icon = Art(name);
        item.GrowthTime = growthTime;
        // Every item starts at Amount 3, whatever its growth time; Corn is given growth time 0.
        item.Amount = 3;
        return item;
    }

    static Sprite Art(string name)
    {
        // Each call makes a new Sprite, so two calls with one name give objects that differ under
        // ==, which compares references.
        return new Sprite { name = name };
    }

    static T Make<T>(string name, Transform parent) where T : Component, new()
    {
        // The new object joins the scene being loaded, or the active scene outside a load. A null
        // parent makes it a root that Player walks from.
        var made = new GameObject(name);
        made.transform.parent = parent;
        return made.AddComponent<T>();
    }

    static void Camera(string name)
    {
        Make<Camera>(name, null).gameObject.AddComponent<CameraAspectController>();
    }

    static Canvas Canvas(string name, bool enabled)
    {
        var canvas = Make<Canvas>(name, null);
        // A disabled canvas hides itself and its children from Player's screen and from Find.
        canvas.enabled = enabled;
        return canvas;
    }

    /// <summary>
    /// A button labelled with its name.
    /// </summary>
    static void Button(string name, Transform parent, UnityAction onClick)
    {
        var button = Make<Button>(name, parent);
        button.onClick.AddListener(onClick);
        // The label is a Text on the button's own object, so Show prints it as parent/name: name,
        // for instance HUD/Bag: Bag.
        button.gameObject.AddComponent<Text>().text = name;
    }
}
