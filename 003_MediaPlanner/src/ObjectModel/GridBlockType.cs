using System;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Определяет тип блока рекламы
    /// </summary>
    [Flags]
    public enum GridBlockType
    {
        /// <summary>
        /// Реклама
        /// </summary>
        Advertisement = 0x1,
        /// <summary>
        /// Дайджест
        /// </summary>
        News = 0x2,
        /// <summary>
        /// Шоу
        /// </summary>
        Show = 0x4,
        /// <summary>
        /// Музыка
        /// </summary>
        Music = 0x10,
        /// <summary>
        /// Не определен.
        /// </summary>
        Undefined = 1 << 30
    }
}
