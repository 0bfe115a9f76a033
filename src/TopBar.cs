/*
 * Writes the player's money, crystals, fans and prestige city into four text labels, reading from
 * the Player and Prestige singletons; Start fills them once, and afterwards they change only when
 * an Update method is called.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TopBar : Singleton<TopBar>
{
    [SerializeField]
    public TextMeshProUGUI money;
	[SerializeField]
    public TextMeshProUGUI crystals;
	[SerializeField]
	public TextMeshProUGUI fans;
	[SerializeField]
	public TextMeshProUGUI prestige;

	[SerializeField]
	public Button newAreaIsAvailable;

	void Start ()
	{
		UpdateTopBar();
    }

	public void UpdateTopBar ()
	{
		UpdateMoney();
		UpdateCrystals();
		UpdateFans();
		UpdatePrestige();
    }

	public void UpdateMoney ()
	{
		// The minus sign comes from the hasNegativeAmountOfMoney flag, not from the value, and is
		// placed between the sprite and the formatted amount.
		money.text = Sprites.moneySprite + " "+ (Player.Instance.hasNegativeAmountOfMoney ? "-" : string.Empty) + DisplayedAmount.GetDisplayedAmount(Player.Instance.money);
    }
	public void UpdateCrystals ()
	{
		crystals.text = Sprites.crystalsSprite + " "+ DisplayedAmount.GetDisplayedAmount(Player.Instance.crystals);
    }
	public void UpdateFans ()
	{
		fans.text = Sprites.fansSprite + " "+ DisplayedAmount.GetDisplayedAmount(Player.Instance.fans);
    }

	public void UpdatePrestige ()
	{
		prestige.text = Prestige.Instance.GetCity();
    }
}
