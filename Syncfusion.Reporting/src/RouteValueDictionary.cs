using Microsoft.AspNetCore.Routing;
using System.Collections.Generic;

namespace Syncfusion.Reporting
{
    /// <summary>
    /// Represents a collection of key/value pairs from Route.
    /// </summary>
    public class RouteValueDictionary : Microsoft.AspNetCore.Routing.RouteValueDictionary
    {
        /// <summary>
        /// Initialize the <see cref="RouteValueDictionary"/> class with the specified attributes.
        /// </summary>
        /// <param name="attributes">An object that contains the attributes to set.
        /// The will set <paramref name="attributes">an attribute</paramref>.</param>
        public RouteValueDictionary(object attributes)
            : base(attributes)
        {
        }

        /// <summary>
        /// Initialize the <see cref="RouteValueDictionary"/> class with the specified dictionary.
        /// </summary>
        /// <param name="dictionary">The dictionary that contains the data to set.
        /// The key/value pairs in the dictionary will be added.</param>
        public RouteValueDictionary(IDictionary<string, object> dictionary) : base(dictionary) { }

        /// <summary>
        /// Initialize the <see cref="RouteValueDictionary"/> class with default values.
        /// </summary>
        public RouteValueDictionary()
        {
        }
    }
}
