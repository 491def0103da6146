// Stand-in for ObservableCollections: a dictionary that raises its adds through R3.
using R3;

namespace ObservableCollections
{
    public readonly record struct DictionaryAddEvent<TKey, TValue>(TKey Key, TValue Value);

    public class ObservableDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _items = new();
        private readonly Subject<DictionaryAddEvent<TKey, TValue>> _added = new();

        public TValue this[TKey key] => _items[key];

        public void Add(TKey key, TValue value)
        {
            _items.Add(key, value);
            _added.OnNext(new(key, value));
        }

        /// <summary>
        /// Removal raises nothing here, unlike the library, which reports removes too.
        /// </summary>
        public bool Remove(TKey key) => _items.Remove(key);

        public Observable<DictionaryAddEvent<TKey, TValue>> ObserveDictionaryAdd() => _added;
    }
}
