/*
 * Tracks the stock of one raw material tied to the production stand at index number-1. On Start it
 * registers itself with the storehouse, loads its saved quantity, and, for material 1 only,
 * schedules a first attempt to spawn a subassembly. Add handles every stock change. It switches
 * the stand between the material-related states, triggers the forklift, refreshes the quick
 * buttons and saves the storehouse data. Substract routes through Add, and the price methods apply
 * discounts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RawMaterial : MonoBehaviour
{
	public int number;

	[HideInInspector]
	public int quantity;

	public int price;

	private void Start()
	{
		// The number is 1-based, so number-1 matches the index used for the stands list.
		Singleton<Storehouse>.Instance.rawMaterials.Add(this.number - 1, this);
		this.quantity = Singleton<Player>.Instance.GetRawMaterialQuantity(this.number);
		if (this.number == 1)
		{
			base.StartCoroutine(this.TryToCreateNewSubassembly(2.5f));
		}
	}

	public void Add(int amount)
	{
		Stand stand = Singleton<ProductionController>.Instance.stands[this.number - 1];
		// Available or Hidden stands ignore the change entirely, so the quantity is neither
		// updated nor saved.
		if (stand.state == StandState.Available || stand.state == StandState.Hidden) return;
		this.quantity += amount;
		base.StartCoroutine(this.TryToCreateNewSubassembly(0f));
		if (!Singleton<Storehouse>.Instance.IsThereEnoughMaterials(this.number))
		{
			if (stand.state == StandState.Ready)
			{
				// Only a Ready stand drops to NoMaterials; a stand in any other state just
				// refreshes its look.
				stand.ChangeState(StandState.NoMaterials);
				stand.appearance.VisualizeState(true);
			}
			else
			{
				stand.appearance.VisualizeState(false);
			}
		}
		else if (stand.state == StandState.NoMaterials)
		{
			// A restocked stand goes back to Production if it holds a subassembly. Otherwise it
			// becomes Ready and may pull finished work from the previous stand.
			if (stand.subassembly == null)
			{
				stand.ChangeState(StandState.Ready);
				Stand previousStand = Singleton<ProductionController>.Instance.GetPreviousStand(this.number);
				if (!stand.IsFirstStand() && previousStand != null && previousStand.subassembly != null && previousStand.productionTaps >= previousStand.productionTapsNeeded)
				{
					previousStand.ContinueWorkOfProductionLine();
				}
			}
			else
			{
				stand.ChangeState(StandState.Production);
			}
		}
		// A negative amount, such as a sale, does not start the forklift.
		if (amount >= 0)
		{
			Singleton<Forklift>.Instance.TryToDrive();
		}
		Singleton<ProductionController>.Instance.UpdateQuickButtonsForAllStands();
		// The saved data is keyed by the 1-based number, not by the index used in Start.
		if (Singleton<Storehouse>.Instance.data.rawMaterials.ContainsKey(this.number))
		{
			Singleton<Storehouse>.Instance.data.rawMaterials[this.number] = this.quantity;
		}
		else
		{
			Singleton<Storehouse>.Instance.data.rawMaterials.Add(this.number, this.quantity);
		}
		Singleton<Player>.Instance.SaveStorehouse(Singleton<Storehouse>.Instance.data);
	}
	public void Substract(int amount, bool playSound = true)
	{
		// Clamps the result at zero: with quantity 3 and amount 5, this calls Add(-3).
		if (this.quantity - amount < 0)
		{
			this.Add(-this.quantity);
		}
		else
		{
			this.Add(-amount);
		}
		if (playSound) Singleton<Sounds>.Instance.PlaySound(SoundName.MaterialSold);
	}
	private IEnumerator TryToCreateNewSubassembly(float delay = 0f)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		Stand stand = Singleton<ProductionController>.Instance.stands[this.number - 1];
		// Only material 1 feeds the first stand, so other materials never spawn subassemblies
		// here.
		if (this.number == 1 && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(1))
		{
			if (stand.state == StandState.Ready || stand.state == StandState.NoMaterials)
			{
				if (Singleton<ProductionController>.Instance.stands[0].subassembly == null)
				{
					this.StartCoroutine(Singleton<Subassemblies>.Instance.CreateNewSubassembly(0f));
				}
			}
		}
	}
	public int GetPrice(bool withoutDiscounts = false)
	{
		if (withoutDiscounts) return price;
		// Example: price 100 with factors 0.8 and 0.9 gives 72; Convert.ToInt32 rounds halves to
		// even.
		return Convert.ToInt32(price * Singleton<PowerupsController>.Instance.GetCheaperRawMaterialsFactor() * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.RawMaterialPrices, false, false));
	}
	public int PriceSell()
	{
		// Selling pays 35% of the discounted price: 72 * 0.35 = 25.2, which rounds to 25.
		return Mathf.RoundToInt(GetPrice(false) * 0.35f);
	}
}
