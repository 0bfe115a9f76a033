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
		Singleton<Storehouse>.Instance.rawMaterials.Add(this.number - 1, this);
		this.quantity = Singleton<Player>.Instance.GetRawMaterialQuantity(this.number);
		if (this.number == 1)
		{
			base.StartCoroutine(this.TryToCreateNewSubassembly(2.5f));
		}
	}

	public void Add(int A)
	{
		Stand stand = Singleton<ProductionController>.Instance.stands[this.number - 1];
		if (stand.state == StandState.Available || stand.state == StandState.Hidden) return;
		this.quantity += A;
		base.StartCoroutine(this.TryToCreateNewSubassembly(0f));
		if (!Singleton<Storehouse>.Instance.IsThereEnoughMaterials(this.number))
		{
			if (stand.state == StandState.Ready)
			{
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
		if (A >= 0)
		{
			Singleton<Forklift>.Instance.TryToDrive();
		}
		Singleton<ProductionController>.Instance.UpdateQuickButtonsForAllStands();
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
	public void Substract(int A, bool B = true)
	{
		if (this.quantity - A < 0)
		{
			this.Add(-this.quantity);
		}
		else
		{
			this.Add(-A);
		}
		if (B) Singleton<Sounds>.Instance.PlaySound(SoundName.MaterialSold);
	}
	private IEnumerator TryToCreateNewSubassembly(float A = 0f)
	{
		if (A > 0f)
		{
			yield return new WaitForSeconds(A);
		}
		Stand E = Singleton<ProductionController>.Instance.stands[this.number - 1];
		if (this.number == 1 && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(1))
		{
			if (E.state == StandState.Ready || E.state == StandState.NoMaterials)
			{
				if (Singleton<ProductionController>.Instance.stands[0].subassembly == null)
				{
					this.StartCoroutine(Singleton<Subassemblies>.Instance.CreateNewSubassembly(0f));
				}
			}
		}
	}
	public int GetPrice(bool A = false)
	{
		if (A) return Convert.ToInt32(price);
		return Convert.ToInt32(price * Singleton<PowerupsController>.Instance.GetCheaperRawMaterialsFactor() * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.RawMaterialPrices, false, false));
	}
	public int PriceSell()
	{
		return Mathf.RoundToInt(GetPrice(false) * 0.35f);
	}
}
