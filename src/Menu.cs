/*
 * Runs the game's side menus and the buttons in them. On start it turns off buttons that always
 * stay off. On low-aspect screens it shows the right-menu toggle and collapses both side menus.
 * One frame later it places the player's country flag. The leftMenuVisible and rightMenuVisible
 * flags are shared by the two Move methods and the delayed sprite swap, so every toggle shifts a
 * menu by finalDelta, flips its flag and sets its buttons' interactability. The other handlers
 * each fetch a panel singleton and show it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;

public class Menu : Singleton<Menu>
{
    // Flags
    private bool leftMenuVisible = true;
    private bool rightMenuVisible = true;

    // Menu elements
    public GameObject leftMenu;
    public GameObject rightMenu;
    public GameObject leftMenuHiddenButton;
    public GameObject leftMenuVisibleButton;
    public GameObject rightMenuButton;
    public List<Button> leftMenuButtons;
    public List<Button> rightMenuButtons;

    // Flag for money bar
    public GameObject flag;

    // Final positions
    private Vector3 finalDelta = new Vector3(-74.5f, 0);

    [Tooltip("When to change sprite in left menu button after clicking.")]
    public float leftMenuSpriteChangeDelay = 0.15f;

    // Start is called before the first frame update
    void Start()
    {
        HideButtons();
        UpdateMenuBasedOnScreenAspect();
        StartCoroutine(UpdateFlagInNextFrame());
    }

    // -----------------
    // MISSION BUTTONS
    // -----------------
    public void TasksButton()
    {
        TasksPanel tasksPanel = Singleton<TasksPanel>.Instance;
        tasksPanel.Show(true);
    }

    public void DailyLoginButton()
    {
        DailyLoginPanel dailyLoginPanel = Singleton<DailyLoginPanel>.Instance;
        dailyLoginPanel.Show(true, false);
    }

    public void AchievementsButton()
    {
        AchievementsPanel achievementsPanel = Singleton<AchievementsPanel>.Instance;
        achievementsPanel.Show(true);
    }

    // -----------------
    // FACTORY BUTTON
    // -----------------
    public void ProductionButton()
    {
        ProductionPanel productionPanel = Singleton<ProductionPanel>.Instance;
        productionPanel.ShowAllCarsPanel(true);
    }

    // -----------------
    // MAP BUTTON
    // -----------------
    public void MapButton()
    {
        PanelManager map = Singleton<PanelManager>.Instance;
        GameObject panel = transform.parent.Find("Panels/Map").gameObject;
        // The setPanelState callback finds the panel's Close child and makes its click ask
        // PanelManager to close Panel.Map.
        map.ShowPanel(parent: panel,
                      titleTerm: "Uwaga!",
                      background: Background.Transparent,
                      panel: Panel.Map,
                      animation: true,
                      startDirection: Direction.Left,
                      setPanelState: obj =>
                      {
                          GameObject close = obj.transform.Find("Close").gameObject;
                          Button moneyButton = close.GetComponent<Button>();

                          moneyButton.onClick.AddListener(delegate
                          {
                              Singleton<PanelManager>.Instance.TryToClosePanel(panel: Panel.Map);
                          });
                      });
    }

    // -----------------
    // RtL BUTTONS
    // -----------------
    public void MoveLeftPanel()
    {
        // A visible menu gets +finalDelta and a hidden one gets -finalDelta, so two calls in a row
        // return it to where it started.
        leftMenu.transform.localPosition +=
            finalDelta * (leftMenuVisible ? 1 : -1);
        leftMenuVisible = !leftMenuVisible; // Reverse status

        // The coroutine reads leftMenuVisible only after the delay, so the hidden and visible
        // toggle buttons switch to match whatever state holds when the wait ends.
        StartCoroutine(TurnOnAndOffLeftMenuButtons(leftMenuSpriteChangeDelay));

        foreach (Button button in leftMenuButtons)
        {
            button.interactable = leftMenuVisible;
        }
    }

    /// <summary>
    /// Moves the menu only when it is hidden, so calling this while the menu is shown does nothing.
    /// </summary>
    public void ShowLeftPanel()
    {
        if (!leftMenuVisible)
        {
            MoveLeftPanel();
        }
    }

    public void MoveRightPanel()
    {
        // The sign is the reverse of the left menu's: hiding adds (74.5, 0), which pushes the
        // right menu toward +x.
        rightMenu.transform.localPosition +=
            finalDelta * (rightMenuVisible ? -1 : 1);
        rightMenuVisible = !rightMenuVisible; // Reverse status

        foreach (Button button in rightMenuButtons)
        {
            button.interactable = rightMenuVisible;
        }
    }

    private IEnumerator TurnOnAndOffLeftMenuButtons(float delay)
    {
        yield return new WaitForSeconds(delay);
        leftMenuHiddenButton.SetActive(!leftMenuVisible);
        leftMenuVisibleButton.SetActive(leftMenuVisible);
    }

    public IEnumerator UpdateFlagInNextFrame()
    {
        // Yielding null resumes the coroutine on the next frame, so UpdateFlag runs one frame
        // after Start.
        yield return null;
        UpdateFlag();
    }

    public void UpdateFlag()
    {
        Sprite flagSprite = Singleton<Flags>.Instance.GetCountryFlag(Singleton<Player>.Instance.countryCode);
        if(flagSprite != null)
        {
            flag.GetComponent<Image>().sprite = flagSprite;

            // Set flag to it's correct position. I get proportions and calculate desired offset.
            float width = flagSprite.bounds.size.x;
            float height = flagSprite.bounds.size.y;
            float desiredProportion = 2f;
            // Measures how far the sprite falls short of a 2:1 shape. A 1.5:1 flag gives 0.5,
            // which times 9.3 shifts the flag 4.65 units left, while a 2:1 flag gives 0 and stays
            // put. The shift is subtracted from the current position, not set absolutely.
            float percentOffset = desiredProportion - width / height;
            float scrollWidth = 9.3f;
            RectTransform rt = flag.GetComponent<RectTransform>();
            rt.localPosition -= new Vector3(percentOffset * scrollWidth, 0);

            flag.SetActive(true);
        }
        else
            flag.SetActive(false);
    }

    // ----------------
    // ADDITIONAL METHODS
    // ----------------
    // Hides all buttons that are only "flavor" buttons for some new features
    private void HideButtons()
    {
        // Deactivates each object from GetButtonsThatAreAlwaysToBeTurnedOff before the aspect
        // check runs.
        List<GameObject> buttonsToHide = this.GetButtonsThatAreAlwaysToBeTurnedOff();
        for (int i = 0; i < buttonsToHide.Count; i++)
        {
            buttonsToHide[i].SetActive(false);
        }
    }

    private void UpdateMenuBasedOnScreenAspect()
    {
        // The visibility flags start true, so on low-aspect screens these two calls hide both
        // menus and make their buttons non-interactable.
        if (Singleton<CameraSettings>.Instance.IsScreenAspectLow())
        {
            rightMenuButton.SetActive(true);
            MoveLeftPanel();
            MoveRightPanel();
        }
    }

    /// <summary>
    /// Transform.Find returns null for a missing path, so a renamed child makes the .gameObject
    /// access throw.
    /// </summary>
    public List<GameObject> GetButtonsThatAreAlwaysToBeTurnedOff()
    {
        return new List<GameObject>()
        {
            transform.Find("Left menu/Company button").gameObject,
            transform.Find("Right menu/Ranking button").gameObject,
            transform.Find("Right menu/Fans duel button").gameObject
        };
    }

    /// <summary>
    /// Reaches outside this menu into the TopBar singleton by a child path to include the crystals
    /// buy button.
    /// </summary>
    public List<GameObject> GetButtonsToHide()
    {
        return new List<GameObject>()
        {
            transform.Find("Right menu/Daily login button").gameObject,
            Singleton<TopBar>.Instance.transform.Find("Crystals container/Buy button image").gameObject,
        };
    }
    //--------------------
    // On buttons clicked

    public void RawMaterialsButton()
    {
        RawMaterials rawMaterialsPanel = Singleton<RawMaterials>.Instance;
        rawMaterialsPanel.ShowPanel(true, false);
    }

    public void HumanResourcesButton()
    {
        HumanResources humanResourcesPanel = Singleton<HumanResources>.Instance;
        humanResourcesPanel.Show();
    }

    public void BonusesButton()
    {
        BonusesPanel bonusesPanel = Singleton<BonusesPanel>.Instance;
        bonusesPanel.Show(true);
    }

    public void MailboxButton()
    {
        MailboxPanel mailboxPanel = Singleton<MailboxPanel>.Instance;
        mailboxPanel.Show(true);
    }
}
