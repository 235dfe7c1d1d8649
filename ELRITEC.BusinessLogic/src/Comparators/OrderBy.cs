/*
 * Names the two keys, parent name or own name, that CategoryComparer can be told to order
 * categories by.
 */
using ELRITEC.Core;
using ELRITEC.Core.Base;
using ELRITEC.BusinessLogic.Helpers;

namespace ELRITEC.BusinessLogic.Comparators
{
    public enum OrderBy
    {
        ParentName,
        Name
    }
}
