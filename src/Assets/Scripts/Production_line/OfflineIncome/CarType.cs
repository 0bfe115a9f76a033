namespace Assets.Scripts.Production_line.OfflineIncome
{
	/// <summary>
	/// Production numbers the cars in this order (Car.CarTable).
	/// </summary>
	public enum CarType
	{
		Compact, Sedan, Hatchback, Minivan, Coupe, Combi, Cabriolet, Suv, Limousine, Offroad, Van, Lcv, Truck, Pickup, LargeCoupe, Dumper
	}
}
