/// <summary>
/// Thirty-three values numbered by declaration order from Hidden as 0, which is also the default,
/// to whiter as 32, so inserting a value shifts the number of every later one.
/// </summary>
public enum Background {
    Hidden, Large, LargeRectangular, LargeWithTabs, LargeWithLines, LargeMovedToLeft,
    MediumOrange, MediumNavyBlue, MediumWithDollars, MediumWithLines, MediumToLarge, MediumRectangular,
    SmallToMedium, SmallToMediumRectangular, SmallToMediumWithLines,
    Small, SmallMoreRectangular, SmallRectangular,
    VerySmall, VerySmallNavyBlue,
    Black, Blurry, DimmedSlidable, ExpressLine, Fireworks, Gray, One, SmallSeaGreen, Tasks, TasksWhereTaskWasAccepted, Transparent, MediumWithDollarsMoveObjectLeft, whiter
}
