using System;
using System.Collections.Generic;
using ELRITEC.Core;
using ELRITEC.BusinessLogic.Helpers;

namespace ELRITEC.BusinessLogic.Comparators
{
    /// <summary>
    /// Compara dos objetos para poder ordenarlos.
    /// </summary>
    public class CategoryComparer : IComparer<Category>, IDisposable
    {
        private SortFactor _sortFactor;
        private OrderBy _orderBy;
        /// <summary>
        /// The CategoryHelper used by this CategoryComparer. Just for some special cases.
        /// </summary>
        private CategoryHelper cHelper;

        /// <summary>
        /// Each constructor creates its own CategoryHelper, so the comparer must be disposed to
        /// release it. The defaults are ascending order by name.
        /// </summary>
        public CategoryComparer()
        {
            this.sortFactor = SortFactor.ASC;
            this.orderBy = OrderBy.Name;
            ToMakeHelpers(); 
        }

        public CategoryComparer(SortFactor sFactor)
        {
            this.sortFactor = sFactor;
            this.orderBy = OrderBy.Name;
            ToMakeHelpers();
        }

        public CategoryComparer(SortFactor sFactor, OrderBy oBy)
        {
            this.sortFactor = sFactor;
            this.orderBy = oBy;
            ToMakeHelpers();
        }

        /// <summary>
        /// Indica el campo por el cual se ordena.
        /// </summary>
        public OrderBy orderBy
        {
            get { return _orderBy; }
            set { _orderBy = value; }
        }
        /// <summary>
        /// Indica el tipo de ordenamiento (Asc o Desc)
        /// </summary> 
        public SortFactor sortFactor
        {
            get { return _sortFactor; }
            set { _sortFactor = value; }
        }

        /// <summary>
        /// Compara dos categorias
        /// </summary>
        /// <param name="x">Category x</param>  
        /// <param name="y">Category y</param>  
        /// <returns></returns>
        public int Compare(Category x, Category y)
        {
            int result = 0;

            if (this.orderBy == OrderBy.ParentName)
            {
                // A category whose ParentId is the empty Guid has no parent. Such categories come
                // before those with a parent, and are ordered by their own names.
                if (x.ParentId != Guid.Empty && y.ParentId != Guid.Empty)
                {
                    // Both parents are loaded again on every comparison, so one sort of n
                    // categories does roughly 2·n·log n loads.
                    Category cX = this.cHelper.Load(x.ParentId);
                    Category cY = this.cHelper.Load(y.ParentId);

                    // Categories with same-named parents fall back to their own names, e.g.
                    // "Books/Art" before "Books/Music".
                    if (cX.Name == cY.Name)
                        result = x.Name.CompareTo(y.Name);
                    else
                        result = cX.Name.CompareTo(cY.Name);
                }
                else
                {
                    if (x.ParentId == y.ParentId)
                        result = x.Name.CompareTo(y.Name);
                    else
                        result = x.ParentId == Guid.Empty ? -1 : 1;
                }
            }
            else
            {
                // Equal names give 0 here. Any other pair is ordered by Category.CompareTo.
                if (x.Name == y.Name)
                    result = 0;
                else
                    result = x.CompareTo(y);
            }

            // Desc only negates the result, so one set of rules serves both directions.
            if (this.sortFactor == SortFactor.DESC)
                result *= -1;

            return result;
        }

        public void Dispose()
        {
            cHelper.Dispose();
            GC.SuppressFinalize(this);
        }

        private void ToMakeHelpers()
        {
            cHelper = new CategoryHelper();
        }
    }
}
