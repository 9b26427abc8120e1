namespace MediaPlanner.Collections
{
    /// <summary>
    /// Определяет сигнатуру обработчика событий <see cref="MediaPlanner.Collections.BusinessEntitySet&lt;T&gt;.ItemAdded"/> и <see cref="MediaPlanner.Collections.BusinessEntitySet&lt;T&gt;.ItemRemoved"/>.
    /// </summary>
    public delegate void ItemEventHandler<T>(object sender, ItemEventArgs<T> e);
}
