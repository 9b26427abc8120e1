using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
    /// <summary>
    /// Определяет интерфейс, который необходимо использовать при программировании окон редактирования медиаплана и сетки.
    /// </summary>
    public interface IMediaPlanEditor
    {
        /// <summary>
        /// Возвращает информацию о треке проигрывания для переданного в качестве параметра ключа.
        /// </summary>
        /// <param name="number">Ключ необходимой записи в списке проигрывания.</param>
        /// <returns>Объект записи в списке проигрывания, или null, если запись не найдена.</returns>
        Phonogram GetPhonogram(int number);

        /// <summary>
        /// Вычисляет стоимость рекламы в переданном в качестве параметра блоке с учетом установленных в окне скидок.
        /// </summary>
        /// <param name="block">Блок рекламы, для которого вычисляется стоимость.</param>
        /// <returns>Рассчитанная стоиомсть.</returns>
        decimal GetBlockCost(GridBlock block);
    }
}
