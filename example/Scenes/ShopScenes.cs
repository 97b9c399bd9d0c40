using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ShopScene, CollectionScene and CollectionSceneCard: the animal buttons, the buy panel, the
/// counters, the shop's pages, the five slots of the animals to play and the animal's card.
/// </summary>
public static class ShopScenes
{
    public const int Animals = 10;
    public const int Slots = 5;
    public const int PerPage = 5;

    public static GameObject panelBuy;
    public static Button buyYes;
    public static TextMeshProUGUI textCoins, textGems;
    public static PanelScroll scroll;
    public static GameObject scrollBack, scrollFord;
    public static ManagerCollectionCard card;

    public static void Register()
    {
        EngineHost.RegisterScene("ShopScene", BuildShop);
        EngineHost.RegisterScene("CollectionScene", BuildCollection);
        EngineHost.RegisterScene("CollectionSceneCard", BuildCard);
    }

    private static void BuildShop()
    {
        GameObject canvas = new GameObject("Canvas");
        ManagerShop shop = Ui.Add(canvas, "ManagerShop", typeof(ManagerShop)).GetComponent<ManagerShop>();
        scroll = Ui.Add(canvas, "PanelScroll", typeof(PanelScroll)).GetComponent<PanelScroll>();
        scroll.posAuxX = 2000;
        scroll.pages = new GameObject[(Animals + PerPage - 1) / PerPage];
        for (int p = 0; p < scroll.pages.Length; p++)
        {
            scroll.pages[p] = Ui.Add(scroll.gameObject, "Page_0" + (p + 1));
        }
        scrollBack = Ui.Tagged(canvas, "ButtonBack", "ButtonScroll/Back", typeof(Button));
        scrollFord = Ui.Tagged(canvas, "ButtonFord", "ButtonScroll/Ford", typeof(Button));

        // Each button: child 0 the owned image, 1 the lock, 2 the name, 3 the price box with its
        // text, gem icon and coin icon.
        shop.buttonsAnimals = new GameObject[Animals];
        for (int i = 0; i < Animals; i++)
        {
            GameObject button = Ui.Add(scroll.pages[i / PerPage], "ButtonAnimal_" + (i + 1), typeof(Image), typeof(Button), typeof(PanelBuy));
            button.transform.localPosition = new Vector3(300 * (i % PerPage), 0, 0);
            button.GetComponent<PanelBuy>().numPos = i + 1;
            Ui.Add(button, "Image", typeof(Image));
            Ui.Add(button, "Lock", typeof(Image));
            Ui.Text(button, "Name");
            GameObject price = Ui.Add(button, "Price");
            Ui.Text(price, "Text");
            Ui.Add(price, "Gem", typeof(Image));
            Ui.Add(price, "Coin", typeof(Image));
            shop.buttonsAnimals[i] = button;
        }

        // Active at Awake so that ManagerShop and PanelBuy find it; ManagerShop's Start hides it.
        panelBuy = Ui.Tagged(canvas, "PanelBuy", "PanelBuy");
        GameObject window = Ui.Add(panelBuy, "Window");
        Ui.Add(window, "Image", typeof(Image));
        foreach (string row in new[] { "Gems", "Coins" })
        {
            GameObject price = Ui.Add(window, row);
            Ui.Add(price, "Icon", typeof(Image));
            Ui.Text(price, "Text");
        }
        buyYes = Ui.Add(window, "ButtonYes", typeof(Button)).GetComponent<Button>();

        (textCoins, textGems) = Options.Counters(canvas);
        Menu(canvas, ChangeLanguage.ThisScene.ShopScene);
    }

    private static void BuildCollection()
    {
        GameObject canvas = new GameObject("Canvas");
        ManagerCollection collection = Ui.Add(canvas, "ManagerCollection", typeof(ManagerCollection)).GetComponent<ManagerCollection>();

        // Each button: child 0 the image that is dragged to a slot, 1 the lock, 2 the name.
        collection.buttonsAnimals = new GameObject[Animals];
        for (int i = 0; i < Animals; i++)
        {
            GameObject button = Ui.Add(canvas, "ButtonAnimal_" + (i + 1), typeof(Button));
            button.transform.localPosition = new Vector3(200 * (i % PerPage), 600 - 200 * (i / PerPage), 0);
            Ui.Add(button, "Image", typeof(Image), typeof(MovementUI), typeof(Collider2D)).GetComponent<MovementUI>().numPos = i + 1;
            Ui.Add(button, "Lock", typeof(Image));
            Ui.Text(button, "Name");
            collection.buttonsAnimals[i] = button;
        }

        // Each slot: child 0 the placeholder, 1 the chosen animal's image, which can be dragged off.
        PanelAnimalSelected selected = Ui.Add(canvas, "PanelAnimalSelected", typeof(PanelAnimalSelected)).GetComponent<PanelAnimalSelected>();
        selected.animalSelected = new GameObject[Slots];
        for (int i = 0; i < Slots; i++)
        {
            GameObject slot = Ui.Add(selected.gameObject, "Slot_" + (i + 1), typeof(SelectorAnimal), typeof(Collider2D));
            slot.transform.localPosition = new Vector3(200 * i, 100, 0);
            slot.GetComponent<SelectorAnimal>().numPos = i + 1;
            Ui.Add(slot, "Placeholder", typeof(Image));
            Ui.Add(slot, "Image", typeof(Image), typeof(MovementUI), typeof(Collider2D)).GetComponent<MovementUI>().selected = true;
            selected.animalSelected[i] = slot;
        }
        collection.panelAnimalSelected = selected.gameObject;

        Menu(canvas, ChangeLanguage.ThisScene.CollectionScene);
    }

    // The habitats are savanna, river and jungle, as the prefabs' numHabitat use them; child 1 is
    // the decoration and child 2 the animal's place.
    private static void BuildCard()
    {
        GameObject canvas = new GameObject("Canvas", typeof(ManagerCollectionCard));
        card = canvas.GetComponent<ManagerCollectionCard>();
        card.posScene = new GameObject("PosScene");
        card.texts = new TextMeshProUGUI[] { Ui.Text(canvas, "Name"), Ui.Text(canvas, "Description"), Ui.Text(canvas, "NameGame") };
        string[] habitats = { "Savanna", "River", "Jungle" };
        card.scenesDeco = new GameObject[habitats.Length];
        for (int i = 0; i < habitats.Length; i++)
        {
            GameObject habitat = new GameObject("preHabitat_0" + (i + 1) + "_" + habitats[i]);
            Ui.Add(habitat, "Ground");
            Ui.Add(habitat, "Decoration");
            Ui.Add(habitat, "Animal");
            card.scenesDeco[i] = EngineHost.MakePrefab(habitat);
        }
    }

    // The scene's ChangeLanguage with the menu's labels and the options panel.
    private static void Menu(GameObject canvas, ChangeLanguage.ThisScene scene)
    {
        ChangeLanguage language = Ui.Add(canvas, "ChangeLanguage", typeof(ChangeLanguage)).GetComponent<ChangeLanguage>();
        language.scene = scene;
        Options.Menu(canvas, language);
    }
}
