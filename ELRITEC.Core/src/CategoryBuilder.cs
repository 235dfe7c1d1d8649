/*
 * Creates a new empty Category and hands it out as ICategory.
 */
using ELRITEC.Core;

namespace ELRITEC.Core
{
    internal class CategoryBuilder
    {
        public ICategory BuildCategory()
        {
            return new Category();
        }
    }
}
