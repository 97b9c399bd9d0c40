using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CollectionTests
{
    /// <summary>
    /// Collection button of prefab index i. The tests read its children by position: child 0 is the
    /// draggable icon image, child 1 the image showing imgCollectionLocked, and child 2 the name
    /// text.
    /// </summary>
    private static Transform Button(int i)
    {
        return ManagerCollection.managerCollection.buttonsAnimals[i].transform;
    }

    /// <summary>
    /// Slot i of the selected-animals panel. Child 0 is shown while the slot is empty and child 1
    /// holds the chosen animal's image, as the drop test checks.
    /// </summary>
    private static GameObject Slot(int i)
    {
        return ManagerCollection.managerCollection.panelAnimalSelected.GetComponent<PanelAnimalSelected>().animalSelected[i];
    }

    // Animal 3 owned, as the shop leaves it, and the collection open.
    private static void OpenCollection()
    {
        Boot.Fresh();
        // Both flags are set before Boot.Load, so the collection scene sees them when it opens.
        // Prefab index 1 stays locked and serves as the contrast case.
        Boot.Animal(2).unlocked = true;
        Boot.Animal(2).obtained = true;
        Boot.Load("CollectionScene");
    }

    [Fact]
    public void CollectionShowsNamesAndImagesAndATapOpensTheCardWithTheGreeting()
    {
        OpenCollection();
        Assert.Equal("Zebra", Button(2).GetChild(2).GetComponent<TextMeshProUGUI>().text);
        Assert.Same(Boot.Animal(2).imgCollectionUnlocked, Button(2).GetChild(0).GetComponent<Image>().sprite);
        Assert.Same(Boot.Animal(2).imgCollectionLocked, Button(2).GetChild(1).GetComponent<Image>().sprite);
        // Of the first three buttons, only button 1 shows its lock image: prefab 0 is not locked
        // in a fresh save, and prefab 2 was unlocked above.
        Assert.False(Button(0).GetChild(1).gameObject.activeSelf);
        Assert.True(Button(1).GetChild(1).gameObject.activeSelf);
        Assert.False(Button(2).GetChild(1).gameObject.activeSelf);

        // Releasing a drag over the button is no tap.
        MovementUI icon = Button(2).GetChild(0).GetComponent<MovementUI>();
        // MoverUI starts a drag of the icon. With no EndDrag yet, the following OpenAnimalCard is
        // expected to open nothing, so cardAnimal stays 0 and the scene stays the same after two
        // frames.
        icon.MoverUI();
        ManagerCollection.managerCollection.OpenAnimalCard(3);
        EngineHost.Frames(2);
        Assert.Equal(0, ManagerAnimal.managerAnimal.cardAnimal);
        Assert.Equal("CollectionScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        // Once the drag is ended, the same call counts as a tap.
        icon.EndDrag();
        ManagerCollection.managerCollection.OpenAnimalCard(3);
        // OpenAnimalCard takes a 1-based number: 3 means prefab index 2, which is why the greeting
        // checked next is cebra[2].
        Assert.Equal(3, ManagerAnimal.managerAnimal.cardAnimal);
        // Any of ManagerAudio's sources may carry the greeting, so all of them are scanned for
        // that clip while it is playing.
        Assert.Contains(ManagerAudio.managerAudio.gameObject.GetComponents<AudioSource>(), s => s.clip == ManagerAudio.managerAudio.cebra[2] && s.isPlaying);
        EngineHost.Frames(2);
        Assert.Equal("CollectionSceneCard", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void CardShowsHabitatModelAndTextsTurnsOnADragAndTogglesOnATap()
    {
        OpenCollection();
        // The card scene takes two frames to load. Under posScene, child 0 is the habitat clone,
        // and that clone's child 2 holds the animal model clone.
        ManagerCollection.managerCollection.OpenAnimalCard(6);
        EngineHost.Frames(2);
        // ShopScenes.card is read only after the frames that load the card scene.
        ManagerCollectionCard card = ShopScenes.card;
        Transform habitat = card.posScene.transform.GetChild(0);
        Assert.Equal("preHabitat_02_River(Clone)", habitat.gameObject.name);
        GameObject model = habitat.GetChild(2).GetChild(0).gameObject;
        Assert.Equal("preBall_06_Coco(Clone)", model.name);
        // The model on the card is only for show, so its life, effect and collision scripts are
        // all expected to be disabled.
        Assert.False(model.GetComponent<LifeBall>().enabled || model.GetComponent<EffectBall>().enabled || model.GetComponent<CollisionBall>().enabled);
        // Of the model's first two children, child 1 is shown at first and child 0 hidden. A tap
        // swaps them further down.
        Assert.False(model.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(model.transform.GetChild(1).gameObject.activeSelf);
        // English texts, from the en-US culture that Boot.Fresh sets. The description's line break
        // is Environment.NewLine.
        Assert.Equal("Crocodile", card.texts[0].text);
        Assert.Equal("Patient and tough," + Environment.NewLine + "it waits still in the river.", card.texts[1].text);
        Assert.Equal("Dientes", card.texts[2].text);

        // A drag of 200 px to the left turns decoration and animal 2 degrees, and is no tap.
        EngineHost.SetMouse(new Vector3(300, 0, 0));
        // The handlers take no arguments, so the pointer position is set on EngineHost before each
        // call: x 300 on press, x 100 when dragged.
        card.OnPointerDown();
        EngineHost.SetMouse(new Vector3(100, 0, 0));
        card.OnDrag();
        card.OnPointerUp();
        // InRange allows for float error in the Euler angle read back. Habitat children 1 and 2
        // both turn about y.
        Assert.InRange(habitat.GetChild(1).eulerAngles.y, 1.99f, 2.01f);
        Assert.InRange(habitat.GetChild(2).eulerAngles.y, 1.99f, 2.01f);
        // The shown model child has not changed, so the release after the drag was not taken as a
        // tap.
        Assert.True(model.transform.GetChild(1).gameObject.activeSelf);

        // A press and release with no move between them is a tap, which swaps the visibility of
        // model children 0 and 1.
        card.OnPointerDown();
        card.OnPointerUp();
        Assert.True(model.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(model.transform.GetChild(1).gameObject.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void AnObtainedAnimalDroppedOnASlotIsChosenSavedAndEmptiedWhenDraggedOff()
    {
        OpenCollection();
        GameObject slot = Slot(1);
        // The pointer is placed on slot 1 before any drag, so an icon that follows the pointer
        // lands on the slot.
        EngineHost.SetMouse(slot.transform.position);
        // A locked animal does not follow the pointer; an obtained one does.
        MovementUI locked = Button(1).GetChild(0).GetComponent<MovementUI>();
        // Prefab 1 is locked in this save, so its icon keeps its button's position.
        locked.MoverUI();
        Assert.Equal(Button(1).position, locked.transform.position);
        MovementUI icon = Button(2).GetChild(0).GetComponent<MovementUI>();
        icon.MoverUI();
        Assert.Equal(slot.transform.position, icon.transform.position);
        EngineHost.ReleaseMouse();
        // The stay contact between the icon and the slot is sent before EndDrag, and a frame runs
        // after it. Only then is the drop expected to be applied.
        EngineHost.Touch("OnTriggerStay2D", icon.gameObject, slot);
        icon.EndDrag();
        EngineHost.Frame();
        // The choice is held twice: as the prefab reference, and as prefab index 2 in
        // numAnimalsSelected. There, -1 marks an empty slot, as the saved array below shows.
        Assert.Same(ManagerAnimal.managerAnimal.prefabsAnimals[2], ManagerAnimal.managerAnimal.animalSelected[1]);
        Assert.Equal(2, ManagerAnimal.managerAnimal.numAnimalsSelected[1]);
        Assert.Same(Boot.Animal(2).imgCollectionUnlocked, slot.transform.GetChild(1).GetComponent<Image>().sprite);
        Assert.False(slot.transform.GetChild(0).gameObject.activeSelf);
        // After the drop, the dragged icon returns to its button's position.
        Assert.Equal(Button(2).position, icon.transform.position);

        // Saved with the next scene change; a new start gives the level that animal for ball 2.
        Boot.Load("CollectionScene");
        // Restart reloads the title scene on the same folder. The selection can therefore only
        // come from the save written by the scene change.
        Boot.Restart();
        // Five slots, with only index 1 filled.
        Assert.Equal(new[] { -1, 2, -1, -1, -1 }, ManagerAnimal.managerAnimal.numAnimalsSelected);
        Assert.Same(ManagerAnimal.managerAnimal.prefabsAnimals[2], ManagerAnimal.managerAnimal.animalSelected[1]);
        Assert.Null(ManagerAnimal.managerAnimal.animalSelected[0]);

        // The saved slot shows the animal and a release elsewhere keeps it.
        Boot.Load("CollectionScene");
        // Fetched again, because the earlier slot object belonged to the scene before the reload.
        slot = Slot(1);
        GameObject image = slot.transform.GetChild(1).gameObject;
        Assert.True(image.activeSelf);
        Assert.Same(Boot.Animal(2).imgCollectionUnlocked, image.GetComponent<Image>().sprite);
        Assert.False(slot.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Slot(0).transform.GetChild(0).gameObject.activeSelf);
        // A release with no drag keeps the saved choice in slot 1.
        EngineHost.ReleaseMouse();
        EngineHost.Frame();
        Assert.Same(ManagerAnimal.managerAnimal.prefabsAnimals[2], ManagerAnimal.managerAnimal.animalSelected[1]);

        // Dragged off the slot and released with no drop, the slot is emptied.
        image.GetComponent<MovementUI>().MoverUI();
        // After the exit contact, a release and a frame are expected to clear slot 1 to null and
        // -1, hide its image and show the empty marker again.
        EngineHost.Touch("OnTriggerExit2D", image, slot);
        EngineHost.ReleaseMouse();
        EngineHost.Frame();
        Assert.Null(ManagerAnimal.managerAnimal.animalSelected[1]);
        Assert.Equal(-1, ManagerAnimal.managerAnimal.numAnimalsSelected[1]);
        Assert.False(image.activeSelf);
        Assert.True(slot.transform.GetChild(0).gameObject.activeSelf);
        Assert.Empty(EngineHost.errors);
    }
}
