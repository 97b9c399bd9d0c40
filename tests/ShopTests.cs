/*
 * Loads ShopScene after setting animal flags and the player's coins and gems, then checks the
 * animal buttons, the buy panel, purchases, the counters and page swiping in PanelScroll. Animal
 * buttons come from ManagerShop.buttonsAnimals and are read by child position: 0 the owned image,
 * 1 the locked cover, 2 the name, 3 the price box. Row reads the buy panel's rows: 0 the picture,
 * 1 the gem price, 2 the coin price. Purchases and counters are checked again after Boot.Restart,
 * which reloads the save, so only saved state passes those assertions.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    private static Transform Button(int i)
    {
        return ManagerShop.managerShop.buttonsAnimals[i].transform;
    }

    private static Transform Row(int child)
    {
        return ShopScenes.panelBuy.transform.GetChild(0).GetChild(child);
    }

    // Animal 2 is for sale at 80 coins and animal 4 at 20 gems; the rest but animal 1 are locked.
    private static void OpenShop(float coins, float gems)
    {
        Boot.Fresh();
        // Boot.Animal is zero-based, so Animal(1) and Animal(3) are the comment's animals 2 and 4;
        // index 0 is owned from a fresh boot.
        Boot.Animal(1).unlocked = true;
        Boot.Animal(3).unlocked = true;
        ManagerPlayer.managerPlayer.coinsPlayer = coins;
        ManagerPlayer.managerPlayer.gemsPlayer = gems;
        Boot.Load("ShopScene");
    }

    [Fact]
    public void ShopShowsEachAnimalOwnedLockedOrForSaleInItsCurrency()
    {
        Boot.Fresh();
        Boot.Animal(1).unlocked = true;
        Boot.Animal(3).unlocked = true;
        // Animal 4 is obtained but not unlocked; loading the shop also marks it unlocked, as
        // checked after the loop.
        Boot.Animal(4).obtained = true;
        Boot.Load("ShopScene");

        Assert.False(ShopScenes.panelBuy.activeSelf);
        Assert.Equal("Gazelle", Button(1).GetChild(2).GetComponent<TextMeshProUGUI>().text);
        // A locked button shows the gray sprite, while child 0 already holds the obtained sprite.
        Assert.Same(Boot.Animal(2).imgShopGray, Button(2).GetComponent<Image>().sprite);
        Assert.Same(Boot.Animal(2).imgShopObtained, Button(2).GetChild(0).GetComponent<Image>().sprite);
        // Owned, also when the save had it obtained but not unlocked.
        foreach (int owned in new[] { 0, 4 })
        {
            Assert.False(Button(owned).GetComponent<Button>().interactable);
            Assert.True(Button(owned).GetChild(0).gameObject.activeSelf);
            Assert.False(Button(owned).GetChild(1).gameObject.activeSelf);
            Assert.False(Button(owned).GetChild(3).gameObject.activeSelf);
        }
        Assert.True(Boot.Animal(4).unlocked);
        // Locked: no image, name or price.
        Assert.False(Button(2).GetComponent<Button>().interactable);
        Assert.True(Button(2).GetChild(1).gameObject.activeSelf);
        Assert.False(Button(2).GetChild(0).gameObject.activeSelf || Button(2).GetChild(2).gameObject.activeSelf || Button(2).GetChild(3).gameObject.activeSelf);
        // For sale: the price with the coin icon, or the gem icon when it costs no coins.
        foreach ((int i, string price, bool gem) in new[] { (1, "80", false), (3, "20", true) })
        {
            Transform box = Button(i).GetChild(3);
            Assert.True(Button(i).GetComponent<Button>().interactable);
            Assert.False(Button(i).GetChild(0).gameObject.activeSelf || Button(i).GetChild(1).gameObject.activeSelf);
            Assert.True(box.gameObject.activeSelf);
            Assert.Equal(price, box.GetChild(0).GetComponent<TextMeshProUGUI>().text);
            // Children 1 and 2 of the price box are the gem and coin icons, and exactly one of
            // them shows.
            Assert.Equal(gem, box.GetChild(1).gameObject.activeSelf);
            Assert.Equal(!gem, box.GetChild(2).gameObject.activeSelf);
        }
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void BuyOpensThePanelInTheAnimalsCurrencyAndBlocksAShortPlayer()
    {
        // 50 coins against an 80-coin price and 20 gems against a 20-gem price test both sides of
        // the affordability check.
        OpenShop(50, 20);

        Button(1).GetComponent<PanelBuy>().Buy();
        Assert.True(ShopScenes.panelBuy.activeSelf);
        Assert.Same(Button(1).GetComponent<Image>().sprite, Row(0).GetComponent<Image>().sprite);
        Assert.False(Row(1).gameObject.activeSelf);
        Assert.True(Row(2).gameObject.activeSelf);
        Assert.Equal("80", Row(2).GetChild(1).GetComponent<TextMeshProUGUI>().text);
        // A player who is short sees the price in pure red and cannot press Yes; isGems stays
        // false for an animal priced in coins.
        Color red = Row(2).GetChild(1).GetComponent<TextMeshProUGUI>().color;
        Assert.True(red.r > 0 && red.g == 0 && red.b == 0);
        Assert.False(ShopScenes.buyYes.interactable);
        Assert.False(ManagerShop.managerShop.isGems);

        // Exactly the price in gems is enough.
        Button(3).GetComponent<PanelBuy>().Buy();
        Assert.True(Row(1).gameObject.activeSelf);
        Assert.False(Row(2).gameObject.activeSelf);
        Assert.Equal("20", Row(1).GetChild(1).GetComponent<TextMeshProUGUI>().text);
        // Gems that exactly cover the price give black text and an enabled Yes, so equality is
        // enough. numPos is 4 for buttons[3], counted from one like the comment above OpenShop.
        Assert.Equal(new Color(0, 0, 0), Row(1).GetChild(1).GetComponent<TextMeshProUGUI>().color);
        Assert.True(ShopScenes.buyYes.interactable);
        Assert.True(ManagerShop.managerShop.isGems);
        Assert.Equal(4, ManagerShop.managerShop.numPos);
    }

    [Fact]
    public void YesPaysOwnsAndSavesTheAnimalAndNoClosesThePanel()
    {
        OpenShop(100, 25);

        Button(1).GetComponent<PanelBuy>().Buy();
        // No closes the panel without touching the coins or the animal.
        ManagerShop.managerShop.PanelBuyNo();
        Assert.False(ShopScenes.panelBuy.activeSelf);
        Assert.Equal(100, ManagerPlayer.managerPlayer.coinsPlayer);
        Assert.False(Boot.Animal(1).obtained);

        Button(3).GetComponent<PanelBuy>().Buy();
        // Yes takes 20 of the 25 gems, leaves the 100 coins alone because this animal is priced in
        // gems, and turns its button into an owned one.
        ManagerShop.managerShop.PanelBuyYes();
        Assert.False(ShopScenes.panelBuy.activeSelf);
        Assert.Equal(5, ManagerPlayer.managerPlayer.gemsPlayer);
        Assert.Equal(100, ManagerPlayer.managerPlayer.coinsPlayer);
        Assert.False(Button(3).GetComponent<Button>().interactable);
        Assert.True(Button(3).GetChild(0).gameObject.activeSelf);

        // After the restart only the animal bought with Yes is owned, with 5 gems.
        Boot.Restart();
        Assert.True(Boot.Animal(3).obtained);
        Assert.False(Boot.Animal(1).obtained);
        Assert.Equal(5, ManagerPlayer.managerPlayer.gemsPlayer);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void CountersShowTheTotalsAndSaveAChange()
    {
        OpenShop(160, 3);
        Assert.Equal("160", ShopScenes.textCoins.text);
        Assert.Equal("3", ShopScenes.textGems.text);

        // The counters follow the player's totals every frame, not only on load.
        ManagerPlayer.managerPlayer.coinsPlayer = 42;
        ManagerPlayer.managerPlayer.gemsPlayer = 7;
        EngineHost.Frame();
        Assert.Equal("42", ShopScenes.textCoins.text);
        Assert.Equal("7", ShopScenes.textGems.text);

        // No Guardar is called here, yet the restart keeps 42 and 7.
        Boot.Restart();
        Assert.Equal(42, ManagerPlayer.managerPlayer.coinsPlayer);
        Assert.Equal(7, ManagerPlayer.managerPlayer.gemsPlayer);
    }

    [Fact]
    public void PagesTurnWithArrowsAndSwipesAndStopAtBothEnds()
    {
        OpenShop(0, 0);
        PanelScroll scroll = ShopScenes.scroll;
        // The pages sit 2000 units apart; page 0 starts centred and only the forward arrow shows.
        Assert.Equal(0, scroll.pages[0].transform.localPosition.x);
        Assert.Equal(2000, scroll.pages[1].transform.localPosition.x);
        Assert.False(ShopScenes.scrollBack.activeSelf);
        Assert.True(ShopScenes.scrollFord.activeSelf);

        // Forward twice: the second stays on the last page.
        for (int i = 0; i < 2; i++)
        {
            // Each step gets 30 frames to settle within one unit; a second ActiveRight on the last
            // page leaves everything as it was.
            scroll.ActiveRight();
            EngineHost.Frames(30);
            Assert.Equal(1, scroll.pagePresent);
            Assert.InRange(scroll.pages[0].transform.localPosition.x, -2001, -1999);
            Assert.InRange(scroll.pages[1].transform.localPosition.x, -1, 1);
            Assert.True(ShopScenes.scrollBack.activeSelf);
            Assert.False(ShopScenes.scrollFord.activeSelf);
        }

        // A swipe to the right goes back; a second one stays on the first page.
        for (int i = 0; i < 2; i++)
        {
            // A drag from x 100 to x 400 is 300 units to the right, which turns back a page.
            EngineHost.SetMouse(new Vector3(100, 0, 0));
            scroll.PointerDown();
            EngineHost.SetMouse(new Vector3(400, 0, 0));
            scroll.Drag();
            scroll.EndDrag();
            EngineHost.Frames(30);
            Assert.Equal(0, scroll.pagePresent);
            Assert.InRange(scroll.pages[0].transform.localPosition.x, -1, 1);
            Assert.InRange(scroll.pages[1].transform.localPosition.x, 1999, 2001);
            Assert.False(ShopScenes.scrollBack.activeSelf);
            Assert.True(ShopScenes.scrollFord.activeSelf);
        }

        // A swipe to the left goes forward; a press without moving only eases the page back.
        EngineHost.SetMouse(new Vector3(400, 0, 0));
        scroll.PointerDown();
        EngineHost.SetMouse(new Vector3(100, 0, 0));
        scroll.Drag();
        scroll.EndDrag();
        EngineHost.Frames(30);
        Assert.Equal(1, scroll.pagePresent);
        // With the mouse still at x 100 the drag covers 0 units, page 1 stays current, and after
        // 30 frames it sits between 24 and 26 rather than at 0.
        scroll.PointerDown();
        scroll.Drag();
        scroll.EndDrag();
        EngineHost.Frames(30);
        Assert.Equal(1, scroll.pagePresent);
        Assert.InRange(scroll.pages[1].transform.localPosition.x, 24, 26);
        Assert.Empty(EngineHost.errors);
    }
}
