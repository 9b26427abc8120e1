namespace storm.controls.planningGrid
{
    using System.Collections.Generic;

    /// <summary>
    /// Cache of values made from keys. When it is full, the value used longest ago leaves it.
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    /// <typeparam name="TValue">Value type.</typeparam>
    public abstract class CacheBase<TKey, TValue>
    {
        private readonly int capacity;

        private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> items =
            new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();

        private readonly LinkedList<KeyValuePair<TKey, TValue>> order = new LinkedList<KeyValuePair<TKey, TValue>>();

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="capacity">Number of items in the cache.</param>
        protected CacheBase(int capacity)
        {
            this.capacity = capacity;
        }

        /// <summary>
        /// Returns the cached value for the key, making it when it is not cached.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                if (this.items.TryGetValue(key, out node))
                {
                    this.order.Remove(node);
                    this.order.AddFirst(node);
                    return node.Value.Value;
                }
                if (this.items.Count >= this.capacity && this.order.Last != null)
                {
                    LinkedListNode<KeyValuePair<TKey, TValue>> last = this.order.Last;
                    this.order.RemoveLast();
                    this.items.Remove(last.Value.Key);
                    this.DestroyValue(last.Value.Value);
                }
                node = this.order.AddFirst(new KeyValuePair<TKey, TValue>(key, this.GetValue(key)));
                this.items.Add(key, node);
                return node.Value.Value;
            }
        }

        /// <summary>
        /// Makes the value for a key.
        /// </summary>
        protected abstract TValue GetValue(TKey key);

        /// <summary>
        /// Releases a value that leaves the cache.
        /// </summary>
        protected abstract void DestroyValue(TValue value);
    }
}
