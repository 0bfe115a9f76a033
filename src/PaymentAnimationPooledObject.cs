/*
 * Pooled UI object that sets a child label's text and color, finding the label on first use and
 * caching it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class PaymentAnimationPooledObject : PooledObject 
{
    private TextMeshProUGUI _text;
    public TextMeshProUGUI Text
    {
        get
        {
            // Unity's null check also matches a destroyed component, which triggers a fresh
            // lookup.
            if (_text == null)
            {
                _text = GetComponentInChildren<TextMeshProUGUI>();
            }
            return _text;
        }
        private set { _text = value; }
    }
    public void SetText(string text, Color color)
    {
        Text.text = text;
        Text.color = color;
    }
    
    public override void ResetObject()
    {
        base.ResetObject();
    }
}
