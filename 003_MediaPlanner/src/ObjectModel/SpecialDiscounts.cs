namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Перечисция возможных скидок, которые предопределены в системе. 
    /// Эти скидки существуют в любом прайсе, и для каждого прайса существуют только эти цены.
    /// </summary>
    public enum SpecialDiscounts
    {
        /// <summary>
        /// Values are not contiguous (3 to 5 unused); keep them fixed because they identify
        /// predefined discounts.
        /// </summary>
        FreePlace = 1,
        FirstPlace = 2,
        SecondPlace = 6,
        ThirdPlace = 7,
        LastPlace = 8
    }
}
