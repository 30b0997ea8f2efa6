/*
 * Gives HelmetClient queries an IncludeDetails extension that returns the same query it receives.
 */
using System.Linq;

namespace Zalvotia.Ics.Helmet.Clients
{
    public static class HelmetClientEfCoreQueryableExtensions
    {
        public static IQueryable<HelmetClient> IncludeDetails(this IQueryable<HelmetClient> queryable, bool include = true)
        {
            return queryable;
        }
    }
}
