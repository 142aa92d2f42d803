using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RALVIDOR.Infrastructure
{
    /// <summary>
    /// Helpers for ObservableCollection.
    /// </summary>
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Adds the items one by one, so a bound view sees each addition.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }
}
