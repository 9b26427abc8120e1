namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Виды конфликтов размещения роликов в блоках рекламы.
    /// </summary>
    public enum Conflicts
    {
        /// <summary>
        /// Пересечение роликов.
        /// </summary>
        CrossedTrailer,
        /// <summary>
        /// Неверный порядок роликов в блоке.
        /// </summary>
        IncorrectOrder,
        /// <summary>
        /// Ролик не помещается в блок.
        /// </summary>
        CutPhonogram,
        /// <summary>
        /// Одинаковые ролики в блоке.
        /// </summary>
        IdenticalPhonogram,
        /// <summary>
        /// Нарушен интервал между повторами.
        /// </summary>
        BreakTime,
        /// <summary>
        /// Конфликт порядка внутри блока.
        /// </summary>
        InnerOrderConflict,
        /// <summary>
        /// Статический ролик в блоке.
        /// </summary>
        StaticSpotInBlock,
        /// <summary>
        /// Перепланирование (визуальное расхождение).
        /// </summary>
        OverplanVisualDiscr
    }
}
