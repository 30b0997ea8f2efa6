/*
 * Supplies an IncludeDetails extension for helmet alarm record queries; as written it hands back
 * the given query unchanged, whatever include is.
 */
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace Zalvotia.Ics.Helmet.Alarms
{
    public static class HelmetAlarmRecordEfCoreQueryableExtensions
    {
        public static IQueryable<HelmetAlarmRecord> IncludeDetails(this IQueryable<HelmetAlarmRecord> queryable, bool include = true)
        {
            if (!include)
            {
                return queryable;
            }

            return queryable;
        }
    }
}
