/*
 * Gives HelmetClientOnlineDay queries an IncludeDetails extension that returns the same query it
 * receives.
 */
using System.Linq;

namespace Zalvotia.Ics.Helmet.Clients
{
    public static class HelmetClientOnlineDayEfCoreQueryableExtensions
    {
        public static IQueryable<HelmetClientOnlineDay> IncludeDetails(this IQueryable<HelmetClientOnlineDay> queryable, bool include = true)
        {
            return queryable;
        }
    }
}
