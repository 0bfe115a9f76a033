/*
 * Switches three city views (unlocked, unlocking, locked) on one panel on or off. Each public
 * method sets all three active flags together, so the result never depends on what was shown
 * before. Callers pick a combination by method name. The only state is the three references.
 */
using UnityEngine;

public class PrestigeStatePanelUI : MonoBehaviour
{
    // Reference for Prefab
    public UnlockedCityUI unlockedCityUIPrefab;
    public UnlockingCityUI unlockingCityUIPrefab;
    public LockedCityUI lockedCityUIPrefab;

    // Enable Prefabs
    public void EnablePrefabs() {
        unlockedCityUIPrefab.gameObject.SetActive(true);
        unlockingCityUIPrefab.gameObject.SetActive(true);
        lockedCityUIPrefab.gameObject.SetActive(true);
    }

    // Disable Prefabs
    public void DisablePrefabs() {
        unlockedCityUIPrefab.gameObject.SetActive(false);
        unlockingCityUIPrefab.gameObject.SetActive(false);
        lockedCityUIPrefab.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each Hide method turns off one view and also re-enables the other two rather than leaving
    /// them as they were.
    /// </summary>
    public void HideLockedCityUI() {
        unlockedCityUIPrefab.gameObject.SetActive(true);
        unlockingCityUIPrefab.gameObject.SetActive(true);
        lockedCityUIPrefab.gameObject.SetActive(false);
    }

    public void HideUnlockingCityUI() {
        unlockedCityUIPrefab.gameObject.SetActive(true);
        unlockingCityUIPrefab.gameObject.SetActive(false);
        lockedCityUIPrefab.gameObject.SetActive(true);
    }

    public void HideUnlockedCityUI() {
        unlockedCityUIPrefab.gameObject.SetActive(false);
        unlockingCityUIPrefab.gameObject.SetActive(true);
        lockedCityUIPrefab.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each method ending in Only shows exactly one view and hides the other two.
    /// </summary>
    public void LockedCityUIOnly() {
        unlockedCityUIPrefab.gameObject.SetActive(false);
        unlockingCityUIPrefab.gameObject.SetActive(false);
        lockedCityUIPrefab.gameObject.SetActive(true);
    }

    public void UnlockingCityUIOnly() {
        unlockedCityUIPrefab.gameObject.SetActive(false);
        unlockingCityUIPrefab.gameObject.SetActive(true);
        lockedCityUIPrefab.gameObject.SetActive(false);
    }

    public void UnlockedCityUIOnly() {
        unlockedCityUIPrefab.gameObject.SetActive(true);
        unlockingCityUIPrefab.gameObject.SetActive(false);
        lockedCityUIPrefab.gameObject.SetActive(false);
    }

    /// <summary>
    /// Leaves the same state as HideLockedCityUI.
    /// </summary>
    public void UnlockedAndUnlockingCityUIOnly() {
        unlockedCityUIPrefab.gameObject.SetActive(true);
        unlockingCityUIPrefab.gameObject.SetActive(true);
        lockedCityUIPrefab.gameObject.SetActive(false);
    }
}
