/*
 * Equipment screen with six tabs that TabNumToType maps to item types. currentTabNum 0 means no
 * tab is selected, with a full-shot camera and empty option slots. Selecting a tab moves the
 * highlight to its button, moves the camera to the item, shows the equipped item's localized name
 * or the upper-case type name, and fills the option slots. Selecting the same tab again deselects
 * it. The shop actions store an item type in gameData, open both shop objects and quit this
 * screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EquipRoom : DCObject {

    public Transform selectEffectObj;
    public GameObject itemNameObj;
    public Text itemNameText;
    public ItemOptSlot[] optionSlot;
    public Transform[] buttonTransform;

    private EquipRoomCamControl camControl;
    private int currentTabNum;
    private ItemType currentTabType;

    public override void Startup (object arg)
	{
        base.Startup(arg);
        // Stops an EnterRoom still pending from an earlier startup, so only the latest one runs.
        StopAllCoroutines();

        if (DataClass.Instance == null)
            return;

        string strArg = arg as string;
        // camControl is fetched on each startup, and tab selection uses it, so Startup must run
        // before any tab button is pressed.
        camControl = GameObjectProvider.Instance.GetObject("equipRoomCam").GetComponent<EquipRoomCamControl>();
        if (strArg == "enterRoom")
        {
            StartCoroutine(EnterRoom());
        }
	}

    public void Refresh()
    {
        // Refresh updates the highlight, name and options for the current tab but never moves the
        // camera.
        if (currentTabNum <= 0)
            return;

        ItemType itemType = TabNumToType(currentTabNum);
        UserData userData = DataClass.Instance.userData;

        selectEffectObj.gameObject.SetActive(true);

        // buttonTransform is indexed by tabNum - 1, so tab 1 (bow) uses element 0.
        selectEffectObj.position = buttonTransform[currentTabNum - 1].position;

        UpdateOption();

        if (itemType == ItemType.None)
        {
            itemNameObj.SetActive(false);
            selectEffectObj.gameObject.SetActive(false);
        }
        else
        {
            itemNameObj.SetActive(true);
            ItemOriginalData item = userData.GetEquippedItem(itemType);
            if (item == null)
            {
                itemNameText.text = itemType.ToString().ToUpper();
            }
            else
            {
                itemNameText.text = Localization.Get(item.itemName);
            }
        }
    }

    /// <summary>
    /// Waits until the end of the frame, then resets the camera and clears the tab, options,
    /// highlight and name.
    /// </summary>
    IEnumerator EnterRoom()
    {
        yield return new WaitForEndOfFrame();

        camControl.EnterRoom();
        currentTabNum = 0;
        UpdateOption();
        selectEffectObj.gameObject.SetActive(false);
        itemNameObj.SetActive(false);
    }

    void OnDisable()
    {
        if (DataClass.Instance == null)
            return;

    }

	public void BackEvent()
	{
        // Returns to the previous FSM state, using GameControl's FSM on the title scene and the
        // "storyboard" FSM elsewhere.
        if(Application.loadedLevelName == "titleScene")
        {
	        GameControl.Instance.fsm.Fsm.GotoPreviousState();
        }
        else
        {
	        GameObjectProvider.Instance.GetFSM("storyboard").Fsm.GotoPreviousState();
        }
	}

    ItemType TabNumToType(int tabNum)
    {
        switch (tabNum)
        { 
            case 1:
                return ItemType.bow;
            case 2:
                return ItemType.arrow;
            case 3:
                return ItemType.bowString;
            case 4:
                return ItemType.quiver;
            case 5:
                return ItemType.glove;
            case 6:
                return ItemType.character;
        }
        // Any number outside 1 to 6, including 0, maps to None.
        return ItemType.None;
    }

    public void ButtonAct_TabSelect(int tabNum)
    {
        ItemType itemType = TabNumToType(tabNum);
        UserData userData = DataClass.Instance.userData;

        // Pressing the selected tab again returns to the full shot with no tab selected.
        if (tabNum == currentTabNum)
        {
            currentTabNum = 0;
            camControl.MoveToFullshot();
            selectEffectObj.gameObject.SetActive(false);
            itemNameObj.SetActive(false);
            UpdateOption();
            return;
        }

        selectEffectObj.gameObject.SetActive(true);
        selectEffectObj.position = buttonTransform[tabNum - 1].position;
        currentTabNum = tabNum;
        UpdateOption();

        if (itemType == ItemType.None)
        {
            itemNameObj.SetActive(false);
            selectEffectObj.gameObject.SetActive(false);
        }
        else
        {
            camControl.MoveToItemTab(itemType);
            itemNameObj.SetActive(true);
            ItemOriginalData item = userData.GetEquippedItem(itemType);
            if (item == null)
            {
                itemNameText.text = itemType.ToString().ToUpper();
            }
            else
            {
                itemNameText.text = Localization.Get(item.itemName);
            }
        }
    }

    public void ButtonAct_Shop()
    {
        // With no tab selected, TabNumToType(0) stores None.
        DataClass.Instance.gameData.currentItemSelectedType = TabNumToType(currentTabNum);
        GameObjectProvider.Instance.StartupObject("equipShop");
        GameObjectProvider.Instance.StartupObject("equipShopObj");
        GameObjectProvider.Instance.QuitObject(gameObject);
    }

    public void Open_ShopByType(ItemType type)
    {
        DataClass.Instance.gameData.currentItemSelectedType = type;
        GameObjectProvider.Instance.StartupObject("equipShop");
        GameObjectProvider.Instance.StartupObject("equipShopObj");
        GameObjectProvider.Instance.QuitObject(gameObject);
    }

    void UpdateOption()
    {
        ItemType type = TabNumToType(currentTabNum);
        // The arrow tab shows no options, the same as having no tab selected.
        if (type == ItemType.arrow ||
            type == ItemType.None)
        {
            for (int i = 0; i < optionSlot.Length; ++i)
            {
                optionSlot[i].Init(null);
            }
            return;
        }

        ItemOriginalData item = DataClass.Instance.userData.GetEquippedItem(type);
        if (item == null)
        {
            for (int i = 0; i < optionSlot.Length; ++i)
            {
                optionSlot[i].Init(null);
            }
            return;
        }

        for (int i = 0; i < optionSlot.Length; ++i)
        {
            // Slots beyond the item's option count are cleared, and options beyond the slot count
            // are not shown. Two options with four slots fill slots 0 and 1 and clear slots 2 and
            // 3.
            if (i < item.itemOption.Count)
            {
                optionSlot[i].Init(item.itemOption[i]);
            }
            else
            {
                optionSlot[i].Init(null);
            }
        }
    }
}
