/*
 * Car models a producible car in one of two ways: from CarTable, which gives a tap count and five
 * resource amounts per CarType, or from a fixed sell time and value. The table constructor derives
 * production and sell time as three seconds per tap and copies the five resource amounts into
 * fields. GetCarSellValue then prices such a car between two and four times its weighted resource
 * cost, scaled by the ideal-parts count given at construction or later through
 * SetIdealPartsNumber. The second constructor skips the table, so GetCarSellValue returns the
 * given value unchanged.
 */
namespace Assets.Scripts.Production_line.OfflineIncome
{
    using System.Collections.Generic;

    public class Car
    {
        /// <summary>
        /// Set only by the table constructor; the fixed-value constructor leaves it at the enum's
        /// default value.
        /// </summary>
        public readonly CarType Type;
        /// <summary>
        /// For table cars this equals SecondsToProducePerStand; for fixed-value cars it is whatever
        /// the caller passed.
        /// </summary>
        public readonly int SecondsToSell;
        /// <summary>
        /// Three seconds per tap, e.g. Compact with 10 taps gives 30; stays zero for fixed-value
        /// cars.
        /// </summary>
        public readonly int SecondsToProducePerStand;

        /// <summary>
        /// Each ideal part adds a fifth of the gap between minimum and maximum price, so 5 reaches
        /// four times the cost; nothing clamps it, so values above 5 price beyond that and
        /// negatives price below twice the cost.
        /// </summary>
        private int idealPartsNumber;
        /// <summary>
        /// Selects which of the two pricing paths GetCarSellValue takes; it cannot change after
        /// construction.
        /// </summary>
        private readonly bool hasFixedSellValue;

        /// <summary>
        /// Copied from CarTable by the table constructor and left at zero by the fixed-value
        /// constructor, like the other four resource fields.
        /// </summary>
        private readonly int fifthResource;

        private readonly int firstResource;
        /// <summary>
        /// Read only when hasFixedSellValue is true; otherwise it stays zero.
        /// </summary>
        private readonly int fixedSellValue;
        private readonly int fourthResource;
        private readonly int secondResource;
        private readonly int thirdResource;

        /// <summary>
        /// Weights the five resources at 200, 100, 300, 200 and 200, e.g. Compact with one of each
        /// costs 1000 and Sedan (2,2,1,2,2) costs 1700.
        /// </summary>
        private int GetTotalResourceCost()
        {
            return this.firstResource * 200 + this.secondResource * 100 + this.thirdResource * 300 + this.fourthResource * 200 + this.fifthResource * 200;
        }

        public int GetCarSellValue()
        {
            // Fixed-value cars ignore both resource cost and ideal parts.
            if (this.hasFixedSellValue)
            {
                return this.fixedSellValue;
            }

            var resourceCost = this.GetTotalResourceCost();
            // For Compact the range is 2000 to 4000.
            var minValue = resourceCost * 2;
            var maxValue = resourceCost * 4;

            // Multiplying before the integer division keeps precision: Compact with 3 ideal parts
            // gives 2000 * 3 / 5 = 1200, so the price is 3200, whereas dividing first would
            // truncate 3/5 to zero.
            var idealPartsBonus = (maxValue - minValue) * this.idealPartsNumber / 5;
            return minValue + idealPartsBonus;
        }

        public int GetNumOfIdealParts()
        {
            return this.idealPartsNumber;
        }

        /// <summary>
        /// Changes the price that later calls to GetCarSellValue return, but has no effect on a
        /// fixed-value car.
        /// </summary>
        public void SetIdealPartsNumber(int number)
        {
            this.idealPartsNumber = number;
        }

        /// <summary>
        /// Static per-type parameters: Taps grows from 10 for Compact to 145 for Dumper, and the
        /// resource amounts grow with it, e.g. Dumper weighs 49700 in resource cost. The
        /// constructor reads entries with the indexer, so a CarType or CarParams key missing here
        /// throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<CarType, Dictionary<CarParams, int>> CarTable = new Dictionary<CarType, Dictionary<CarParams, int>>
        {
            {
                CarType.Compact,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 10 },
                    { CarParams.FirstResource, 1 },
                    { CarParams.SecondResource, 1 },
                    { CarParams.ThirdResource, 1 },
                    { CarParams.FourthResource, 1 },
                    { CarParams.FifthResource, 1 }
                }
            },
            {
                CarType.Sedan,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 15 },
                    { CarParams.FirstResource, 2 },
                    { CarParams.SecondResource, 2 },
                    { CarParams.ThirdResource, 1 },
                    { CarParams.FourthResource, 2 },
                    { CarParams.FifthResource, 2 }
                }
            },
            {
                CarType.Hatchback,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 20 },
                    { CarParams.FirstResource, 2 },
                    { CarParams.SecondResource, 3 },
                    { CarParams.ThirdResource, 2 },
                    { CarParams.FourthResource, 3 },
                    { CarParams.FifthResource, 3 }
                }
            },
            {
                CarType.Minivan,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 25 },
                    { CarParams.FirstResource, 4 },
                    { CarParams.SecondResource, 4 },
                    { CarParams.ThirdResource, 2 },
                    { CarParams.FourthResource, 4 },
                    { CarParams.FifthResource, 4 }
                }
            },
            {
                CarType.Coupe,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 30 },
                    { CarParams.FirstResource, 5 },
                    { CarParams.SecondResource, 5 },
                    { CarParams.ThirdResource, 3 },
                    { CarParams.FourthResource, 6 },
                    { CarParams.FifthResource, 5 }
                }
            },
            {
                CarType.Combi,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 40 },
                    { CarParams.FirstResource, 7 },
                    { CarParams.SecondResource, 7 },
                    { CarParams.ThirdResource, 5 },
                    { CarParams.FourthResource, 8 },
                    { CarParams.FifthResource, 7 }
                }
            },
            {
                CarType.Cabriolet,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 50 },
                    { CarParams.FirstResource, 10 },
                    { CarParams.SecondResource, 10 },
                    { CarParams.ThirdResource, 6 },
                    { CarParams.FourthResource, 10 },
                    { CarParams.FifthResource, 10 }
                }
            },
            {
                CarType.Suv,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 60 },
                    { CarParams.FirstResource, 12 },
                    { CarParams.SecondResource, 13 },
                    { CarParams.ThirdResource, 8 },
                    { CarParams.FourthResource, 12 },
                    { CarParams.FifthResource, 13 }
                }
            },
            {
                CarType.Limousine,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 70 },
                    { CarParams.FirstResource, 15 },
                    { CarParams.SecondResource, 15 },
                    { CarParams.ThirdResource, 10 },
                    { CarParams.FourthResource, 16 },
                    { CarParams.FifthResource, 16 }
                }
            },
            {
                CarType.Offroad,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 80 },
                    { CarParams.FirstResource, 19 },
                    { CarParams.SecondResource, 18 },
                    { CarParams.ThirdResource, 13 },
                    { CarParams.FourthResource, 17 },
                    { CarParams.FifthResource, 20 }
                }
            },
            {
                CarType.Van,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 90 },
                    { CarParams.FirstResource, 23 },
                    { CarParams.SecondResource, 22 },
                    { CarParams.ThirdResource, 15 },
                    { CarParams.FourthResource, 22 },
                    { CarParams.FifthResource, 25 }
                }
            },
            {
                CarType.Lcv,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 100 },
                    { CarParams.FirstResource, 29 },
                    { CarParams.SecondResource, 26 },
                    { CarParams.ThirdResource, 19 },
                    { CarParams.FourthResource, 27 },
                    { CarParams.FifthResource, 30 }
                }
            },
            {
                CarType.Truck,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 110 },
                    { CarParams.FirstResource, 35 },
                    { CarParams.SecondResource, 33 },
                    { CarParams.ThirdResource, 22 },
                    { CarParams.FourthResource, 33 },
                    { CarParams.FifthResource, 32 }
                }
            },
            {
                CarType.Pickup,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 120 },
                    { CarParams.FirstResource, 41 },
                    { CarParams.SecondResource, 39 },
                    { CarParams.ThirdResource, 25 },
                    { CarParams.FourthResource, 38 },
                    { CarParams.FifthResource, 39 }
                }
            },
            {
                CarType.LargeCoupe,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 130 },
                    { CarParams.FirstResource, 45 },
                    { CarParams.SecondResource, 44 },
                    { CarParams.ThirdResource, 30 },
                    { CarParams.FourthResource, 45 },
                    { CarParams.FifthResource, 47 }
                }
            },
            {
                CarType.Dumper,
                new Dictionary<CarParams, int>
                {
                    { CarParams.Taps, 145 },
                    { CarParams.FirstResource, 55 },
                    { CarParams.SecondResource, 54 },
                    { CarParams.ThirdResource, 37 },
                    { CarParams.FourthResource, 57 },
                    { CarParams.FifthResource, 54 }
                }
            }
        };

        /// <summary>
        /// partNumbers defaults to 0, which prices the car at exactly twice its resource cost.
        /// </summary>
        public Car(CarType type, int partNumbers = 0)
        {
            Type = type;

            // Taps is the only value that sets timing; both time fields come from it.
            var taps = CarTable[type][CarParams.Taps];
            SecondsToProducePerStand = 3 * taps;
            // A table car takes as long to sell as to produce on one stand.
            SecondsToSell = SecondsToProducePerStand;

            // Resource amounts are copied once here, so later changes to CarTable do not affect
            // existing cars.
            firstResource = CarTable[type][CarParams.FirstResource];
            secondResource = CarTable[type][CarParams.SecondResource];
            thirdResource = CarTable[type][CarParams.ThirdResource];
            fourthResource = CarTable[type][CarParams.FourthResource];
            fifthResource = CarTable[type][CarParams.FifthResource];

            // Setting this to false routes GetCarSellValue through the resource formula.
            hasFixedSellValue = false;
            this.idealPartsNumber = partNumbers;
        }

        /// <summary>
        /// Builds a car without consulting CarTable: SecondsToProducePerStand, the resource fields
        /// and idealPartsNumber stay zero, and only sell time and value are set.
        /// </summary>
        public Car(int secondsToSell, int sellValue)
        {
            SecondsToSell = secondsToSell;
            hasFixedSellValue = true;
            this.fixedSellValue = sellValue;
        }
    }
}
