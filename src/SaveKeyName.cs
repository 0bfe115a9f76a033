/*
 * Lists the string keys under which save data is stored, one public instance field per key, and
 * exposes them through reflection so callers can walk every key without naming each one. Each
 * field's initializer is its key, so a new instance already carries all of them. Nearly every key
 * equals its field name; notifications is the exception, differing in case.
 */
using System.Reflection;

public class SaveKeyName
{
	/// <summary>
	/// Changing one of these strings changes the key that field names, so data stored under the old
	/// string is no longer found through it.
	/// </summary>
	public string nick = "nick";
	public string countryCode = "countryCode";
	public string company = "company";
	public string authToken = "authToken";
	public string leaveCompany = "leaveCompany";
	public string takingOverCompany = "takingOverCompany";
	public string money = "money";
	public string earnedMoney = "earnedMoney";
	public string earnedMoneyCurrentPrestige = "earnedMoneyCurrentPrestige";
	public string hasNegativeAmountOfMoney = "hasNegativeAmountOfMoney";
	public string crystals = "crystals";
	public string fans = "fans";
	public string prestige = "prestige";
	public string percentOfIncreasePriceOfCars = "percentOfIncreasePriceOfCars";
	public string bonuses = "bonuses";
	public string mailbox = "mailbox";
	public string dailyLogin = "dailyLogin";
	public string tasks = "tasks";
	public string productionController = "productionController";
	public string storehouse = "storehouse";
	public string era = "era";
	public string humanResources = "humanResources";
	public string production = "production";
	public string parking = "parking";
	public string carSeller = "carSeller";
	public string subassemblies = "subassemblies";
	public string merchant = "merchant";
	public string dateTime = "dateTime";
	public string startOrCollectedOfDaysAchievementDateTime = "startOrCollectedOfDaysAchievementDateTime";
	public string tutorial = "tutorial";
	public string bankruptcy = "bankruptcy";
	public string achievements = "achievements";
	public string settings = "settings";
	public string detectionOfCheating = "detectionOfCheating";
	public string reportProblem = "reportProblem";
	public string redeemCode = "redeemCode";
	public string offlineIncomeManager = "offlineIncomeManager";
	/// <summary>
	/// The stored key is upper case, unlike the field name, so lookups must use the field's value
	/// rather than its name.
	/// </summary>
	public string notifications = "NOTIFICATIONS";
	public string quickUpgrades = "quickUpgrades";
	public string buyingCrystals = "buyingCrystals";
	public string rawMaterials = "rawMaterials";
	public string greatOffer = "greatOffer";
	public string scientists = "scientists";
	public string prestigeInformation = "prestigeInformation";
	public string kiteBonusTimeLeft = "kiteBonusTimeLeft";
	public string roeBonusTimeLeft = "roeBonusTimeLeft";
	public string lastKitePowerupId = "lastKitePowerupId";
	public string lastRoePowerupId = "lastRoePowerupId";
	public string savedAt = "savedAt";
	public string timePlayed = "timePlayed";

	/// <summary>
	/// Returns the FieldInfo of every public instance field, that is, every key; read a key by
	/// calling GetValue on an instance, since the fields aren't static. Reflection doesn't promise
	/// declaration order, so don't rely on the array's order.
	/// </summary>
	public static FieldInfo[] GetAllFields()
	{
		return typeof(SaveKeyName).GetFields(BindingFlags.Public | BindingFlags.Instance);
	}
}
