using UnityEngine;

public class ShowHideGameObject : Singleton<ShowHideGameObject>
{
    public void HideGameObject(GameObject target)
    {
        CanvasGroup canvasGroup = target.AddComponent<CanvasGroup>();
        // Alpha zero only hides rendering; the object stays active and can still receive UI
        // raycasts.
        canvasGroup.alpha = 0f;
    }

    public void ShowGameObject(GameObject target)
    {
        // Destroying the group restores visibility, but only the first CanvasGroup found is
        // removed.
        Destroy(target.GetComponent<CanvasGroup>());
    }
}
