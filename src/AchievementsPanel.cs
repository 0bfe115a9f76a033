/*
 * Runs the achievements panel. When the panel opens, it clones a template row for each achievement
 * that still has levels and fills it with reward, target, progress and a collect button, then
 * removes the template. While the panel is visible, amount or level changes redraw or destroy the
 * affected row. While it is hidden, a collectable reward that is not the first change in this
 * period starts the menu pulse and an unlock animation. Show stops the pulse and destroys that
 * animation.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsPanel : Singleton<AchievementsPanel>
{
    string pulseString = "Pulse";

    /// <summary>
    /// A row is redrawn only if the achievement still has levels and its amount or level actually
    /// changed; an unchanged amount and level leaves the row as it is.
    /// </summary>
    bool ShouldRefreshAchievementContainer(long oldAmount, long oldLevel, Achievement achievement) => !achievement.NoMoreLevels() && (oldAmount != achievement.amount || oldLevel != achievement.level);

    bool ShouldDestroyAchievementContainer(Achievement achievement) => achievement.NoMoreLevels();

    public void OnAddOrSetAmountForAchievement(long oldAmount, long oldLevel, Achievement achievement, bool isFirstAddOrSetAmountInThisPeriod)
    {
        if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.Achievements))
        {
            if (ShouldRefreshAchievementContainer(oldAmount, oldLevel, achievement))
            {
                RefreshAchievementContainer(achievement);
            }
            else if (ShouldDestroyAchievementContainer(achievement))
            {
                Destroy(achievement.container);
            }
        }
        else if (!isFirstAddOrSetAmountInThisPeriod && achievement.rewardCanBeCollected)
        {
            PlayPulseAnimation();
            PlayAchievementUnlockedAnimation();
        }
    }

    GameObject achievementUnlockedAnimation;
    public GameObject achievementUnlockedAnimationContainer;

    void PlayAchievementUnlockedAnimation()
    {
        // The shared flag keeps a second unlock animation from being created while one is playing,
        // but the sound still plays on every call.
        if (!AchievementUnlockedAnimation.isPlaying)
        {
            AchievementUnlockedAnimation.isPlaying = true;
            achievementUnlockedAnimation = Instantiate(Resources.Load<GameObject>("Panels/Achievements/Achievement unlocked animation"), achievementUnlockedAnimationContainer.transform);
        }
        Singleton<Sounds>.Instance.PlaySound(SoundName.CongratulationsAndAchievement);
    }

    public Animator menuPulseAnimator;

    void PlayPulseAnimation()
    {
        StartOrStopMenuPulseAnimation(true);
    }

    public void StartOrStopMenuPulseAnimation(bool start)
    {
        menuPulseAnimator.SetBool(pulseString, start);
    }

    void InformationInPanel(GameObject panel)
    {
        StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.Achievements, panel.transform.Find("Scroll rect").GetComponent<ScrollRect>(), true, false));
        var containerFromList = panel.transform.Find("Scroll rect/Mask/Content/Achievement container").gameObject;
        var sprites = Resources.LoadAll<Sprite>("Sprites/achievements");
        var spriteIterator = 0;

        foreach (Achievement achievement in Singleton<Achievements>.Instance.data.achievements)
        {
            // The counter is incremented before the skip, so the sprite index keeps following each
            // achievement's position in the list. For example, if the first achievement is
            // finished and skipped, the second still gets sprites[1].
            spriteIterator++;
            if (achievement.NoMoreLevels()) continue;

            var container = Instantiate(containerFromList, containerFromList.transform.parent);
            container.transform.Find("Image").GetComponent<Image>().sprite = sprites[spriteIterator - 1];

            achievement.container = container;
            InformationInAchievementContainer(achievement);
        }
        // The template is destroyed only after all clones exist, because each clone is copied from
        // it and it would otherwise show as an extra row.
        Destroy(containerFromList);
    }

    void RefreshAchievementContainer(Achievement achievement)
    {
        InformationInAchievementContainer(achievement);
    }

    void InformationInAchievementContainer(Achievement achievement)
    {
        var container = achievement.container;

        container.transform.Find("Reward").GetComponent<TextMeshProUGUI>().text = I2.Loc.LocalizationManager.GetTextTranslation("Nagroda:") + "\n" + achievement.GetReward() + "x " + Sprites.crystalsSprite;

        container.transform.Find("Target").GetComponent<TextMeshProUGUI>().text = achievement.GetTarget();

        var collect = container.transform.Find("Collect").GetComponent<Button>();
        collect.interactable = achievement.rewardCanBeCollected;
        collect.GetComponent<Animator>().SetBool(pulseString, collect.interactable);
        if (collect.interactable)
        {
            // This method runs again on every refresh with the same button, so old handlers are
            // cleared first; otherwise one click would collect the reward several times.
            collect.onClick.RemoveAllListeners();
            collect.onClick.AddListener(() =>
            {
                achievement.CollectReward();
                // After collecting, a finished achievement loses its row, while the others are
                // redrawn with their next level's data.
                if (achievement.NoMoreLevels()) Destroy(achievement.container);
                else RefreshAchievementContainer(achievement);
                Singleton<Sounds>.Instance.PlaySound(SoundName.CongratulationsAndAchievement);
            });
        }

        var progress = achievement.GetProgress();
        container.transform.Find("Progress").GetComponent<Slider>().value = progress;
        // The right-end marker appears once progress reaches 1 or more.
        container.transform.Find("Progress/Right end").gameObject.SetActive(progress >= 1);

        container.transform.Find("Progress/Fill Area/Description").GetComponent<Text>().text = achievement.GetDescriptionOfProgress();
    }

    public void Show(bool show)
    {
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Osiągnięcia", Background.Large, Panel.Achievements, show, Direction.Right, InformationInPanel, null, null, null, null, false, false, false, true);
        // Opening or closing the panel counts as seeing the news, so the menu pulse is stopped
        // either way.
        StartOrStopMenuPulseAnimation(false);
        if (achievementUnlockedAnimation != null) Destroy(achievementUnlockedAnimation);
    }
}
