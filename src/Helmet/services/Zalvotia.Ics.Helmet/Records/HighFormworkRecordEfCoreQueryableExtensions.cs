/*
 * Adds a second IncludeDetails extension for HelmetRecord queries, which also returns the query it
 * receives.
 */
using System.Linq;

namespace Zalvotia.Ics.Helmet.Records
{
    public static class HighFormworkRecordEfCoreQueryableExtensions
    {
        public static IQueryable<HelmetRecord> IncludeDetails(this IQueryable<HelmetRecord> queryable, bool include = true)
        {
            return queryable;
        }
    }
}
