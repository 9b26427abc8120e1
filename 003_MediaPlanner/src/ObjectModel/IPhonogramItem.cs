using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Определяет интерфейс, который должны реализовывать шаблоны, которые используются для визуализации запсиси в списке проигрывания.
    /// </summary>
    public interface IPhonogramItem
    {
        /// <summary>
        /// Возвращает список именованых параметров, которые используются для инициализации визуального шаблона.
        /// Если визуальный шаблон реализует интерфейс <see cref="MediaPlanner.ObjectModel.IPhonogramItem"/>, то он самостоятельно может получить параметры из базы данных через класс <see cref="MediaPlanner.ObjectModel.PhonogramList"/>.
        /// </summary>
        /// <returns>Словарь параметров которые будут считаны из базы данных.</returns>
        Dictionary<string, object> GetParameters();
    }
}
