namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Тип настройки.
    /// </summary>
    public enum OptionType
    {
        /// <summary>
        /// Локальная. Значения настроек не зависят от идентификатора пользователя и не сохраняются в базе данных.
        /// </summary>
        Local,
        /// <summary>
        /// Общая. Слаятся в базу данных.
        /// </summary>
        Common
    }
}
