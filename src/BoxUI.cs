using UnityEngine;
using UnityEngine.UI;
public class BoxUI:MonoBehaviour
{
public Image box;
public GameObject    timeBackground,hourText;
public void Show(float A=1f)
{
    box.gameObject.SetActive(true);
    box.fillAmount=A;
    timeBackground.SetActive(true);
    hourText.SetActive(true);
}
public void          ShowBoxAndHour(float A=1f)
{
  box.gameObject.SetActive(true);
  box.fillAmount=A;
  timeBackground.SetActive(false);
  hourText.SetActive(true);
}
public void          ShowBoxOnly(float A=1f)
{
  box.gameObject.SetActive(true);
  box.fillAmount=A;
  timeBackground.SetActive(false);
  hourText.SetActive(false);
}
public void          ShowBoxAndBackground(float A=1f)
{
  box.gameObject.SetActive(true);
  box.fillAmount=A;
  timeBackground.SetActive(true);
  hourText.SetActive(false);
}
public void          ShowBoxAndBackground2(float A=1f)
{
  box.gameObject.SetActive(true);
  box.fillAmount=A;
  timeBackground.SetActive(true);
  hourText.SetActive(false);
}
public void          ShowBackgroundAndHour(float A=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=A;
  timeBackground.SetActive(true);
  hourText.SetActive(true);
}
public void          ShowBoxOnly2(float A=1f)
{
  box.gameObject.SetActive(true);
  box.fillAmount=A;
  timeBackground.SetActive(false);
  hourText.SetActive(false);
}
public void          ShowHourOnly(float A=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=A;
  timeBackground.SetActive(false);
  hourText.SetActive(true);
}
public void          ShowBoxAndBackground3(float A=1f)
{
  box.gameObject.SetActive(true);
  box.fillAmount=A;
  timeBackground.SetActive(true);
  hourText.SetActive(false);
}
public void          ShowHourOnly2(float A=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=A;
  timeBackground.SetActive(false);
  hourText.SetActive(true);
}
public void          HideAll(float A=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=A;
  timeBackground.SetActive(false);
  hourText.SetActive(false);
}
public void          ShowHourOnly3(float A=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=A;
  timeBackground.SetActive(false);
  hourText.SetActive(true);
}
public void          ShowBackgroundAndHour2(float A=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=A;
  timeBackground.SetActive(true);
  hourText.SetActive(true);
}
public void          HideAll2(float A=1f)
{
  box.gameObject.SetActive(false);
  box.fillAmount=A;
  timeBackground.SetActive(false);
  hourText.SetActive(false);
}
}
