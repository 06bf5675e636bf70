/*
 * Keeps parameters in a list where each position is meant to equal the parameter's Index: Add
 * fills any gap after the last element with empty parameters of the same type before appending.
 * Get returns null for positions outside the list instead of throwing. The generic subclass
 * exposes the same list as an ICollection of one parameter type and casts the elements as it hands
 * them out.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Params
{
    public class ParamCollection : IEnumerable
    {
        public List<Param> Params { get; }
        public int Count => Params.Count;
        public bool Empty => (Params.Count == 0);
        /// <summary>
        /// This reads the Index of the last element, not the largest Index in the list. It is −1
        /// when the list is empty, so the first Add pads from 0.
        /// </summary>
        public int MaxIndex => Params.Count > 0 ? Params.Last().Index : -1;
        
        public ParamCollection()
        {
            Params = new List<Param>();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Params.GetEnumerator();
        }
        
        public void Set<T>(ICollection<T> paramsCollection) where T : Param
        {
            Params.Clear();
            foreach (var item in paramsCollection)
                Params.Add(item);
        }

        public Param Get(int index)
        {
            if (index < 0 || index >= Params.Count)
                return null;

            return Params[index];
        }

        public T Get<T>(int index) where T : Param
        {
            if (index < 0 || index >= Params.Count)
                return null;

            return (T) Params[index];
        }

        public void Add(Param param)
        {
            // Example: with MaxIndex 2 and a param at Index 5, empty params for 3 and 4 are added
            // first. An Index at or below MaxIndex adds no padding and is appended as is.
            for (int i = MaxIndex + 1; i < param.Index; i++)
            {
                var emptyParam = Param.GetEmpty(param.Type, i);
                Params.Add(emptyParam);
            }
            Params.Add(param);
        }
        
        public void Clear()
        {
            Params.Clear();
        }
    }

    public class ParamCollection<T> : ParamCollection, ICollection<T> where T : Param
    {
        public T ElementAt(int index)
        {
            return Get<T>(index);
        }
        
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            // Elements are copied into a new list with a cast, so any element that is not a T
            // makes enumeration throw before any item is returned.
            var ret = new List<T>();
            foreach (var p in Params)
            {
                ret.Add((T)p);
            }

            return ret.GetEnumerator();
        }
        
        public void Add(T item)
        {
            for (int i = MaxIndex + 1; i < item.Index; i++)
            {
                var param = Param.GetEmpty(item.Type, i);
                Params.Add(param);
            }
            Params.Add(item);
        }
        
        public bool Contains(T item)
        {
            return Params.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            Params.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            return Params.Remove(item);
        }

        public bool IsReadOnly { get; }
        
        public override string ToString()
        {
            return string.Format("Collection of <{0}> [{1}]", typeof(T).Name, Count);
        }

    }
}
