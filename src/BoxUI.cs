/*
 * Switches three UI pieces into fixed visibility combinations: an Image, a background object and
 * an hour text object. Each method sets the active state of all three and writes the Image's fill
 * amount. Because every call sets the full state, no call order is required and the most recent
 * call decides what is visible.
 */
using UnityEngine;
using UnityEngine.UI;
public class BoxUI:MonoBehaviour
{
public Image box;
/// <summary>
/// Like box, these must be assigned before any method runs, since every method dereferences all
/// three.
/// </summary>
public GameObject    timeBackground,hourText;
/// <summary>
/// Turns on all three pieces; Unity clamps fillAmount to 0–1, so passing 1.5 shows a full image and
/// -0.2 shows an empty one.
/// </summary>
public void Show(float fillAmount=1f)
{
    box.gameObject.SetActive(true);
    box.fillAmount=fillAmount;
    timeBackground.SetActive(true);
    hourText.SetActive(true);
}
public void          ShowBoxAndHour(float fillAmount=1f)
{
  box.gameObject.SetActive(true);
  box.fillAmount=fillAmount;
  timeBackground.SetActive(false);
  hourText.SetActive(true);
}
public void          ShowBoxOnly(float fillAmount=1f)
{
  box.gameObject.SetActive(true);
  box.fillAmount=fillAmount;
  timeBackground.SetActive(false);
  hourText.SetActive(false);
}
public void          ShowBoxAndBackground(float fillAmount=1f)
{
  box.gameObject.SetActive(true);
  box.fillAmount=fillAmount;
  timeBackground.SetActive(true);
  hourText.SetActive(false);
}
public void          ShowBoxAndBackground2(float fillAmount=1f)
{
  box.gameObject.SetActive(true);
  box.fillAmount=fillAmount;
  timeBackground.SetActive(true);
  hourText.SetActive(false);
}
/// <summary>
/// The image is hidden, yet its fill is still written, so anything that later reactivates the image
/// shows this value.
/// </summary>
public void          ShowBackgroundAndHour(float fillAmount=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=fillAmount;
  timeBackground.SetActive(true);
  hourText.SetActive(true);
}
public void          ShowBoxOnly2(float fillAmount=1f)
{
  box.gameObject.SetActive(true);
  box.fillAmount=fillAmount;
  timeBackground.SetActive(false);
  hourText.SetActive(false);
}
public void          ShowHourOnly(float fillAmount=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=fillAmount;
  timeBackground.SetActive(false);
  hourText.SetActive(true);
}
public void          ShowBoxAndBackground3(float fillAmount=1f)
{
  box.gameObject.SetActive(true);
  box.fillAmount=fillAmount;
  timeBackground.SetActive(true);
  hourText.SetActive(false);
}
public void          ShowHourOnly2(float fillAmount=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=fillAmount;
  timeBackground.SetActive(false);
  hourText.SetActive(true);
}
/// <summary>
/// Hides everything; with the default argument the hidden image is left at full fill.
/// </summary>
public void          HideAll(float fillAmount=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=fillAmount;
  timeBackground.SetActive(false);
  hourText.SetActive(false);
}
public void          ShowHourOnly3(float fillAmount=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=fillAmount;
  timeBackground.SetActive(false);
  hourText.SetActive(true);
}
public void          ShowBackgroundAndHour2(float fillAmount=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=fillAmount;
  timeBackground.SetActive(true);
  hourText.SetActive(true);
}
public void          HideAll2(float fillAmount=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=fillAmount;
  timeBackground.SetActive(false);
  hourText.SetActive(false);
}
}
