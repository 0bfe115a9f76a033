/*
 * Serializable refund payload of company, money, crystals and progress levels, in snake_case.
 */
using System;

[Serializable]
public class RefundJSON
{
	public string company_name;
	public long money;
	public int crystals;
	public int prestige_level;
	public int highest_car_researched;
	public int highest_building_lvl;
}
