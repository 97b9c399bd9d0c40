/*
 * Plays the shop and collection screens the way a player taps them. Each step loads a scene
 * through ManagerScenes and lets frames run so the scene's scripts can fill in the buttons. It
 * then reads the UI back by child index and prints each animal's state. Shop tries to buy animal 3
 * and stops if the animal is owned, locked or too dear. Collection opens animal 3's card, reloads
 * the collection and drags the animal's image onto slot 1. Every read depends on the child order
 * that ShopScenes builds.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The shop and the collection: animal 3 bought, its card, and animal 3 chosen for slot 1.
/// </summary>
public static partial class Session
{
    /// <summary>The worlds screen's shop button: each animal's state, then animal 3 bought when it
    /// is for sale and the coins pay it.</summary>
    private static void Shop()
    {
        ManagerScenes.managerScenes.ChargeScene("ShopScene");
        // The frames let the scene load and let its scripts set the buttons and counters before
        // anything here reads them.
        EngineHost.Frames(3);
        Console.WriteLine("Shop -> " + SceneManager.GetActiveScene().name + " (coins " + ShopScenes.textCoins.text + ", gems " + ShopScenes.textGems.text + ")");
        ManagerShop shop = ManagerShop.managerShop;
        for (int i = 0; i < shop.buttonsAnimals.Length; i++)
        {
            Console.WriteLine("  " + (i + 1) + ". " + ShopState(shop.buttonsAnimals[i]));
        }

        GameObject zebra = shop.buttonsAnimals[2];
        // A button that is not interactable belongs to an owned or a locked animal. An active
        // child 0, the owned image, tells the two apart.
        if (!zebra.GetComponent<Button>().interactable)
        {
            Console.WriteLine("Animal 3 is " + (zebra.transform.GetChild(0).gameObject.activeSelf ? "owned" : "locked") + ": nothing bought");
            return;
        }
        zebra.GetComponent<PanelBuy>().Buy();
        string currency = shop.isGems ? "gems" : "coins";
        // The panel's child 0 is Window, whose children are Image, Gems, Coins and ButtonYes. So
        // index 1 is the gem row, index 2 the coin row, and each row's child 1 is its price text.
        Console.WriteLine("Buy animal 3: panel price " + ShopScenes.panelBuy.transform.GetChild(0).GetChild(shop.isGems ? 1 : 2).GetChild(1).GetComponent<TextMeshProUGUI>().text
            + " " + currency + ", confirm " + (ShopScenes.buyYes.interactable ? "enabled" : "disabled"));
        // A disabled confirm button means the counter cannot pay, so the panel is dismissed
        // through PanelBuyNo, as the no button would do.
        if (!ShopScenes.buyYes.interactable)
        {
            shop.PanelBuyNo();
            Console.WriteLine("Not enough " + currency + ": nothing bought");
            return;
        }
        shop.PanelBuyYes();
        // The frames let the counters and the button show the purchase before they are printed.
        EngineHost.Frames(2);
        Console.WriteLine("Bought: 3. " + ShopState(zebra) + "; counters: coins " + ShopScenes.textCoins.text + ", gems " + ShopScenes.textGems.text);
    }

    /// <summary>The worlds screen's collection button: names, animal 3's card, then animal 3
    /// dragged onto slot 1.</summary>
    private static void Collection()
    {
        ManagerScenes.managerScenes.ChargeScene("CollectionScene");
        EngineHost.Frames(3);
        ManagerCollection collection = ManagerCollection.managerCollection;
        string names = "";
        foreach (GameObject button in collection.buttonsAnimals)
        {
            // Child 2 is the name and child 1 the lock. An active lock marks the animal as locked.
            names += (names == "" ? "" : ", ") + button.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text
                + (button.transform.GetChild(1).gameObject.activeSelf ? " (locked)" : "");
        }
        Console.WriteLine("Collection -> " + SceneManager.GetActiveScene().name + ": " + names);
        Console.WriteLine("Slots: " + Slots());

        collection.OpenAnimalCard(3);
        EngineHost.Frames(3);
        ManagerCollectionCard card = ShopScenes.card;
        // The habitat is read as posScene's first child. Its child 2 is the Animal place that
        // BuildCard creates, and that place holds the animal.
        Transform habitat = card.posScene.transform.GetChild(0);
        Console.WriteLine("Card -> " + SceneManager.GetActiveScene().name + ": " + card.texts[0].text + " \"" + card.texts[2].text + "\", "
            + habitat.gameObject.name + " with " + habitat.GetChild(2).GetChild(0).gameObject.name);
        Console.WriteLine("  " + card.texts[1].text.Replace(Environment.NewLine, " / "));

        // The card scene replaced the collection, so the manager is fetched again from
        // ManagerCollection.managerCollection rather than reused from the local variable.
        ManagerScenes.managerScenes.ChargeScene("CollectionScene");
        EngineHost.Frames(3);
        // Drag animal 3's image onto slot 1 and release it there; an image that does not follow
        // the pointer never reaches the slot.
        MovementUI icon = ManagerCollection.managerCollection.buttonsAnimals[2].transform.GetChild(0).GetComponent<MovementUI>();
        GameObject slot = ManagerCollection.managerCollection.panelAnimalSelected.GetComponent<PanelAnimalSelected>().animalSelected[0];
        // The pointer is set on the slot before MoverUI so the image can follow it there. The
        // release makes GetMouseButtonUp(0) report true.
        EngineHost.SetMouse(slot.transform.position);
        icon.MoverUI();
        EngineHost.ReleaseMouse();
        // Closer than 1 unit counts as over the slot, and only then is OnTriggerStay2D sent
        // through EngineHost.Touch.
        bool over = Vector3.Distance(icon.transform.position, slot.transform.position) < 1f;
        if (over)
        {
            EngineHost.Touch("OnTriggerStay2D", icon.gameObject, slot);
        }
        icon.EndDrag();
        EngineHost.Frames(2);
        // Child 1 is the chosen animal's image. While it is inactive, the slot shows its
        // placeholder.
        Transform image = slot.transform.GetChild(1);
        Console.WriteLine((over ? "Animal 3 dropped on slot 1" : "Animal 3 is locked: its image stays") + "; slot 1 shows "
            + (image.gameObject.activeSelf ? image.GetComponent<Image>().sprite.name : "its placeholder") + ". Slots: " + Slots());
    }

    // What a shop button shows: owned, locked, or for sale at its price.
    private static string ShopState(GameObject button)
    {
        Transform price = button.transform.GetChild(3);
        // Owned is checked first, because an owned animal's price box state does not matter.
        if (button.transform.GetChild(0).gameObject.activeSelf)
        {
            return button.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text + ": owned";
        }
        // An inactive price box with no owned image means the animal is locked.
        if (!price.gameObject.activeSelf)
        {
            return "locked";
        }
        // The gem icon, price child 1, shows only for gem prices; otherwise the price is in coins.
        return button.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text + ": for sale at " + price.GetChild(0).GetComponent<TextMeshProUGUI>().text
            + (price.GetChild(1).gameObject.activeSelf ? " gems" : " coins");
    }

    // The animals of the five slots, as the collection shows and ManagerAnimal holds them.
    private static string Slots()
    {
        string slots = "";
        for (int i = 0; i < ShopScenes.Slots; i++)
        {
            GameObject chosen = ManagerAnimal.managerAnimal.animalSelected[i];
            // A null entry is an empty slot, and no comma follows slot 5, for example "1 empty, 2
            // empty, 3 empty, 4 empty, 5 empty".
            slots += (i + 1) + " " + (chosen == null ? "empty" : chosen.GetComponent<FeaturesBall>().nameAnimal) + (i < ShopScenes.Slots - 1 ? ", " : "");
        }
        return slots;
    }
}
