/*
 * Tests of the game, run by typing commands ("click", "hover", "key", "wait") into Player.Do and
 * checking the screen text it returns, along with the singletons, scenes, Time.timeScale and
 * Engine.Quit. Every test begins with Player.Start, either directly or through Play or CameraRect,
 * so each one starts from a fresh game. Inventory.Instance, MarketController.Instance and the
 * engine state are shared statics, so the tests must run one after another.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player program with its own scenes and plays it with typed lines, as a user does.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Starts the player, clicks Play and returns the screen once Farm has loaded under Main.
    /// </summary>
    static string Play(string panel = null)
    {
        Player.Start(1024, 768);
        string screen = Player.Do("click Play");
        // With a panel named, the screen after clicking that button is returned, e.g. Play("Bag")
        // gives the inventory slots.
        return panel == null ? screen : Player.Do("click " + panel);
    }

    static Item Bag(string name)
    {
        // Gives null once an item's amount has gone and it has left the bag, which the tests use
        // to check removal.
        return Inventory.Instance.items.FirstOrDefault(item => item.Name == name);
    }

    static int Money
    {
        get { return MarketController.Instance.Money; }
    }

    static Rect CameraRect(int width, int height)
    {
        Player.Start(width, height);
        // Viewport rect in screen fractions, so the expected bars do not depend on pixel sizes.
        return Player.Find("Menu Camera").GetComponent<Camera>().rect;
    }

    [Fact]
    public void CameraLetterboxesFourByThreeAndPillarboxesTwentyOneByNine()
    {
        // Both expectations fit a 16:9 view: 1024x768 gives height (4/3)/(16/9)=0.75 with bars of
        // 0.125; 2100x900 (≈2.333) gives width 1.778/2.333≈0.762 and x=(1−0.762)/2≈0.119. Rounding
        // to 3 places absorbs float error.
        var rect = CameraRect(1024, 768);
        Assert.Equal(new[] { 0, 0.125, 1, 0.75 }, new double[] { rect.x, rect.y, rect.width, rect.height }.Select(v => Math.Round(v, 3)));
        rect = CameraRect(2100, 900);
        Assert.Equal(new[] { 0.119, 0, 0.762, 1 }, new double[] { rect.x, rect.y, rect.width, rect.height }.Select(v => Math.Round(v, 3)));
    }

    [Fact]
    public void PlayLoadsMainWithFarmActiveAndQuitEndsThePlayer()
    {
        Play();
        // After Play, no scene is left at build index 0, while Main stays at index 1.
        Assert.Null(SceneManager.GetSceneByBuildIndex(0));
        Assert.NotNull(SceneManager.GetSceneByBuildIndex(1));
        Assert.Equal("Farm", SceneManager.GetActiveScene().name);
        // Restarting brings back the menu, so its Quit button can be clicked.
        Player.Start(1024, 768);
        Player.Do("click Quit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void TownAndFarmTakeEachOthersPlaceUnderMain()
    {
        Play();
        Assert.Contains("Canvas: Town UI", Player.Do("click Town"));
        Assert.Null(SceneManager.GetSceneByBuildIndex(2));
        // Hovering the gate, with no click, is enough to return to the farm.
        Assert.Contains("Pot 1: [Empty Pot]", Player.Do("hover Farm Gate"));
        Assert.Null(SceneManager.GetSceneByBuildIndex(3));
        Player.Do("click Town");
        Assert.Contains("Pot 1: [Empty Pot]", Player.Do("click Back"));
        Assert.Equal("Farm", SceneManager.GetActiveScene().name);
        Assert.NotNull(SceneManager.GetSceneByBuildIndex(1));
    }

    [Fact]
    public void EscapeAndMenuPauseAndResumeAndGrowthWaitsWhilePaused()
    {
        Play("Bag");
        Player.Do("click Slot 1");
        Player.Do("click Pot 1");
        Assert.Contains("Canvas: Pause Menu", Player.Do("key escape"));
        Assert.Equal(0, Time.timeScale);
        // These five paused seconds must not count towards growth, so after three more unpaused
        // seconds the pot still shows as seeded.
        Player.Do("wait 5");
        Assert.DoesNotContain("Canvas: Pause Menu", Player.Do("key escape"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Pot 1: [Seeded Pot]", Player.Do("wait 3"));
        Assert.Contains("Canvas: Pause Menu", Player.Do("click Menu"));
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("Canvas: Pause Menu", Player.Do("click Resume"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void BagShopAndOrdersOpenAndCloseTheirCanvas()
    {
        Play();
        // Each button is clicked twice: the first click must open its canvas and the second must
        // close it.
        foreach (var (button, canvas) in new[] { ("Bag", "Inventory Canvas"), ("Shop", "Market Canvas"), ("Orders", "Order Canvas") })
        {
            Assert.Contains("Canvas: " + canvas, Player.Do("click " + button));
            Assert.DoesNotContain("Canvas: " + canvas, Player.Do("click " + button));
        }
    }

    [Fact]
    public void BagShowsTheStartingItemsResetToOneAndASlotSelectsItsItem()
    {
        string screen = Play("Bag");
        // Starting amounts are 1 for each item, whatever was in the bag earlier.
        Assert.Contains("Slot 1/ItemName: Corn Seed\nSlot 1/ItemAmount: 1", screen);
        Assert.Contains("Slot 2/ItemName: Wheat Seed\nSlot 2/ItemAmount: 1", screen);
        Assert.Contains("Slot 3/ItemName: Corn\nSlot 3/ItemAmount: 1", screen);
        Player.Do("click Slot 2");
        Assert.Equal("Wheat Seed", Inventory.Instance.SelectedItem.Name);
        // Slot 4 holds nothing, so clicking it clears the selection.
        Player.Do("click Slot 4");
        Assert.Null(Inventory.Instance.SelectedItem);
    }

    [Fact]
    public void BuyTakesTheCostAndOneFromStockAndAddsOneToTheBag()
    {
        Play("Shop");
        // Good 4 is Corn Seed: stock 10→9, money 1000→950 and the bag's Corn Seed 1→2.
        Assert.Contains("Good 4/InStock: 9", Player.Do("click Buy 4"));
        Assert.Equal(950, Money);
        Assert.Equal(2, Bag("Corn Seed").Amount);
    }

    [Fact]
    public void BuyIsRefusedWithoutMoneyStockOrRoomForANewItem()
    {
        Play("Shop");
        Player.Do("click Buy 2");
        Player.Do("click Buy 3");
        Assert.Null(Bag("Apple"));
        Assert.Equal(850, Money);
        // Stock is zeroed directly, so the next Corn Seed purchase must fail and leave the bag at
        // one.
        ItemController.Instance.SeedList[0].Stocked = 0;
        Player.Do("click Buy 4");
        Assert.Equal(1, Bag("Corn Seed").Amount);
        // 99 must be too little for Good 1, so neither the bag nor the money may change.
        MarketController.Instance.Money = 99;
        Player.Do("click Buy 1");
        Assert.Equal(1, Bag("Corn").Amount);
        Assert.Equal(99, Money);
    }

    [Fact]
    public void SellOfTheLastWheatSeedPaysOnceAndTakesItFromTheBag()
    {
        Play("Shop");
        // Selling the one Wheat Seed raises stock 10→11, pays 50 and removes the item when its
        // amount reaches 0. A second sell with none left changes nothing.
        Assert.Contains("Good 5/InStock: 11", Player.Do("click Sell 5"));
        Assert.Null(Bag("Wheat Seed"));
        Assert.Equal(1050, Money);
        Assert.Contains("Good 5/InStock: 11", Player.Do("click Sell 5"));
        Assert.Equal(1050, Money);
    }

    [Fact]
    public void CompletingTheCornOrderTakesTheCornAndPaysABonusAndAnOrderOfNoneInTheBagPaysNothing()
    {
        Play("Orders");
        // Order 2 asks for nothing that is in the bag, so the money stays at 1000.
        Player.Do("click Complete 2");
        Assert.Equal(1000, Money);
        Player.Do("click Complete 1");
        Assert.Null(Bag("Corn"));
        // The payout is only bounded, not fixed, so a range is checked.
        Assert.InRange(Money, 1110, 1150);
        // Play restarts the game, so the money and the bag are back to their starting state.
        Play("Orders");
        Player.Do("click Shop");
        Player.Do("click Buy 1");
        // The ordered amount is set to match the two Corn now in the bag.
        Player.Find("Order 1").GetComponent<OrderSlot>().OrderedAmount = 2;
        Player.Do("click Complete 1");
        Assert.Null(Bag("Corn"));
        Assert.InRange(Money, 1120, 1200);
    }

    [Fact]
    public void ASeedGrowsInThirdsOfItsTimeThenHarvestsDiesAndEmptiesThePot()
    {
        Play("Bag");
        // With nothing selected, or a crop (Corn) rather than a seed selected, clicking the pot
        // leaves it empty.
        Assert.Contains("Pot 1: [Empty Pot]", Player.Do("click Pot 1"));
        Player.Do("click Slot 3");
        Assert.Contains("Pot 1: [Empty Pot]", Player.Do("click Pot 1"));
        Player.Do("click Slot 2");
        string screen = Player.Do("click Pot 1");
        Assert.Contains("Pot 1: [Seeded Pot]\nPot 1/GrowthTime: 15", screen);
        Assert.Null(Bag("Wheat Seed"));
        // A pot that is already seeded must not take the Corn Seed, so its amount stays 1.
        Player.Do("click Slot 1");
        Player.Do("click Pot 1");
        Assert.Equal(1, Bag("Corn Seed").Amount);
        // Growth time 15 gives stages every 15/3=5 s: still seeded at 4.6 s, Wheat 1 at 5 s, Wheat
        // 2 at 10 s and Wheat 3 at 15 s.
        Assert.Contains("Pot 1: [Seeded Pot]", Player.Do("wait 4.6"));
        Assert.Contains("Pot 1: [Wheat 1]", Player.Do("wait 0.4"));
        Assert.Contains("Pot 1: [Wheat 2]", Player.Do("wait 5"));
        Assert.Contains("Pot 1: [Wheat 3]", Player.Do("wait 5"));
        // Clicking a fully grown plant harvests one Wheat and leaves a dead plant, and the next
        // click clears the pot.
        Assert.Contains("Pot 1: [Dead Plant]", Player.Do("click Pot 1"));
        Assert.Equal(1, Bag("Wheat").Amount);
        Assert.Contains("Pot 1: [Empty Pot]", Player.Do("click Pot 1"));
    }

    [Fact]
    public void MakeSeedTurnsTheSelectedCropIntoItsSeed()
    {
        Play("Bag");
        Player.Do("click Slot 3");
        Player.Do("click Make Seed");
        Assert.Null(Bag("Corn"));
        Assert.Equal(2, Bag("Corn Seed").Amount);
    }

    [Fact]
    public void TheCountdownLogsFinAfterThreeSecondsUnlessReset()
    {
        Play();
        Player.Do("click Town");
        // Console output is captured to see the "Fin" log, and the finally block restores it even
        // when an assertion fails.
        var log = new StringWriter();
        var output = Console.Out;
        Console.SetOut(log);
        try
        {
            Player.Do("click Start Timer");
            // 2.8 s is just short of three seconds; the extra 0.2 reaches it.
            Player.Do("wait 2.8");
            Assert.DoesNotContain("Fin", log.ToString());
            Player.Do("wait 0.2");
            Assert.Contains("Fin", log.ToString());
            Player.Do("click Reset Timer");
            // Clearing the log keeps the first run's "Fin" from counting for the second run.
            log.GetStringBuilder().Clear();
            Player.Do("click Start Timer");
            Player.Do("wait 2");
            // Reset at 2 s stops the countdown, so 5 s in total must still log nothing.
            Player.Do("click Reset Timer");
            Player.Do("wait 3");
            Assert.DoesNotContain("Fin", log.ToString());
        }
        finally
        {
            Console.SetOut(output);
        }
    }

    [Fact]
    public void MainMenuThenPlayStartsAFreshGameWithTheStartingBag()
    {
        Play("Shop");
        var inventory = Inventory.Instance;
        var market = MarketController.Instance;
        Player.Do("click Buy 4");
        Player.Do("key escape");
        Player.Do("click Main Menu");
        Player.Do("click Play");
        // Returning to the menu must build new singletons rather than keep the old ones.
        Assert.True(Inventory.Instance != null && Inventory.Instance != inventory);
        Assert.True(MarketController.Instance != null && MarketController.Instance != market);
        Assert.Equal(1000, Money);
        // The Corn Seed bought earlier is gone: all three items are back to 1 and the money to
        // 1000.
        Assert.Equal(new[] { 1, 1, 1 }, Inventory.Instance.items.Select(item => item.Amount));
        // Escape paused the game, so the new game must have set timeScale back to 1.
        Assert.Equal(1, Time.timeScale);
    }
}
