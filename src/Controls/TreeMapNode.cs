/*
 * Holds a tree of nodes, each with an Area, plus a comparer that orders nodes by Area from largest
 * to smallest. The child list is created only on the first ChildrenAdd. Until then, Children and
 * ChildrenCount return empty results instead of null, so callers need no null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SpaceNaviBitmapExTest.Controls
{
    class TreeMapSorter : IComparer<TreeMapNode>
    {
        public int Compare(TreeMapNode p1, TreeMapNode p2)
        {
            // Negating CompareTo turns the ascending double comparison into descending order.
            return p1.Area.CompareTo(p2.Area) * -1; //Descending
        }
    }

    public class TreeMapNode 
    {
        List<TreeMapNode> _Children;

        public TreeMapNode(double area)
            : this()
        {
            this.Area = area;
        }
        protected TreeMapNode() { }
        public double Area { get; protected set; }

        public IEnumerable<TreeMapNode> Children
        {
            get
            {
                // Hands out the list itself, not a copy.
                if (_Children != null)
                    return _Children;

                return Enumerable.Empty<TreeMapNode>();
            }
        }
        public int ChildrenCount
        {
            get
            {
                if (_Children != null)
                    return _Children.Count;

                return 0;
            }
        }
        /// <summary>
        /// Allocate Children list and add an item
        /// </summary>
        public TreeMapNode ChildrenAdd(TreeMapNode item)
        {
            if (_Children == null)
                _Children = new List<TreeMapNode>();

            _Children.Add(item);
            return item;
        }
        internal void SortChildren()
        {
            // Sorts in place so the largest Area comes first; List.Sort is unstable, so equal
            // areas keep no set order.
            if (_Children != null)
                _Children.Sort(new TreeMapSorter());
        }

        /// <summary>
        /// Remove an item from the Children list.  References are not nullified.
        /// </summary>
        public void ChildrenRemove(TreeMapNode item)
        {
            if (_Children == null)
                return;

            _Children.Remove(item);
        }

        /// <summary>
        /// Clear the current Children collection.  References are not nullified
        /// </summary>
        public void ChildrenClear()
        {
            if (_Children != null)
                _Children.Clear();
        }
    }
}
