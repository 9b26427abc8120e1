namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Определяет, как необходимо разместить позывные относительно блока рекламы.
    /// </summary>
    public enum TrailerPlacementMethod
    {
        /// <summary>
        /// Привязанное ко времени размещение, на позиции с определенным временным интервалом.
        /// </summary>
        ClockBound,
        /// <summary>
        /// Нефиксированное размещение, без привязки к месту в блоке или ко времени.
        /// </summary>
        Unbound,
        /// <summary>
        /// Размещение в начале найденного блока.
        /// </summary>
        FirstInBlock,
        /// <summary>
        /// Размещение во вторую позицию найденного блока.
        /// </summary>
        SecondInBlock,
        /// <summary>
        /// Размещение в третью позицию найденого блока.
        /// </summary>
        ThirdInBlock,
        /// <summary>
        /// Размещение в конце найденного блока.
        /// </summary>
        LastInBlock
    }
}
