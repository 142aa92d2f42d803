using System;
using System.Collections.Generic;

namespace RALVIDOR.Base.CustomTypes
{
    /// <summary>
    /// TupleList for 2 types
    /// </summary>
    /// <typeparam name="T1">TypeList 1</typeparam>
    /// <typeparam name="T2">TypeList 2</typeparam>
    public class TupleList<T1, T2> : List<Tuple<T1, T2>>
    {
        /// <summary>
        /// Add new item to list
        /// </summary>
        /// <param name="item">T1 Type</param>
        /// <param name="item2">T2 Type</param>
        public void Add(T1 item, T2 item2)
        {
            // This overload lets collection initializers take bare values. For example, new
            // TupleList<int, string> { { 1, "a" }, { 2, "b" } } holds two tuples.
            this.Add(new Tuple<T1, T2>(item, item2));
        }
    }

    /// <summary>
    /// TupleList for 3 types
    /// </summary>
    /// <typeparam name="T1">TypeList 1</typeparam>
    /// <typeparam name="T2">TypeList 2</typeparam>
    /// <typeparam name="T3">TypeList 3</typeparam>
    public class TupleList<T1, T2, T3> : List<Tuple<T1, T2, T3>>
    {
        /// <summary>
        /// Add new item to list
        /// </summary>
        /// <param name="item">T1 Type</param>
        /// <param name="item2">T2 Type</param>
        /// <param name="item3">T3 Type</param>
        public void Add(T1 item, T2 item2, T3 item3)
        {
            // The same initializer form with three values, as in { 1, "a", true }, which adds one
            // three-item tuple.
            this.Add(new Tuple<T1, T2, T3>(item, item2, item3));
        }
    }

    /// <summary>
    /// TupleList for 4 types
    /// </summary>
    /// <typeparam name="T1">TypeList 1</typeparam>
    /// <typeparam name="T2">TypeList 2</typeparam>
    /// <typeparam name="T3">TypeList 3</typeparam>
    /// <typeparam name="T4">TypeList 4</typeparam>
    public class TupleList<T1, T2, T3, T4> : List<Tuple<T1, T2, T3, T4>>
    {
        /// <summary>
        /// Adds new items to list
        /// </summary>
        /// <param name="item">T1 Type</param>
        /// <param name="item2">T2 Type</param>
        /// <param name="item3">T3 Type</param>
        /// <param name="item4">T4 Type</param>
        public void Add(T1 item, T2 item2, T3 item3, T4 item4)
        {
            // The same initializer form with four values, each call adding one four-item tuple in
            // insertion order.
            this.Add(new Tuple<T1, T2, T3, T4>(item, item2, item3, item4));
        }
    }
}
