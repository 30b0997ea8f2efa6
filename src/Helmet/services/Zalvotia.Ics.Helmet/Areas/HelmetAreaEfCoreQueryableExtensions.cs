/*
 * Gives HelmetArea queries an IncludeDetails extension that returns the same query it receives.
 */
using System.Linq;

namespace Zalvotia.Ics.Helmet.Areas
{
    public static class HelmetAreaEfCoreQueryableExtensions
    {
        public static IQueryable<HelmetArea> IncludeDetails(this IQueryable<HelmetArea> queryable, bool include = true)
        {
            return queryable;
        }
    }
}
