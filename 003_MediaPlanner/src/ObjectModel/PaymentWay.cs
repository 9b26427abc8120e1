namespace MediaPlanner.ObjectModel
{
  /// <summary>
  /// Перечисление возможных способов оплаты за работу радиостанции.
  /// </summary>
  public enum PaymentWay : short
  {
    /// <summary>
    /// Бартер.
    /// </summary>
    Barter = 0,
    /// <summary>
    /// Промо-акции.
    /// </summary>
    Promo = 1,
    /// <summary>
    /// Через рекламное агенство.
    /// </summary>
    Agency = 2,
    /// <summary>
    /// Прямаяя продажа.
    /// </summary>
    DirectSale = 3,
    /// <summary>
    /// Продажа через регионы.
    /// </summary>
    RegionalSale = 4

  }
}
