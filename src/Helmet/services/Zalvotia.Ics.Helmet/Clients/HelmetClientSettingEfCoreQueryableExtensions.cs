/*
 * Gives HelmetClientSetting queries an IncludeDetails extension that returns the same query it
 * receives.
 */
using System.Linq;

namespace Zalvotia.Ics.Helmet.Clients
{
    public static class HelmetClientSettingEfCoreQueryableExtensions
    {
        public static IQueryable<HelmetClientSetting> IncludeDetails(this IQueryable<HelmetClientSetting> queryable, bool include = true)
        {
            return queryable;
        }
    }
}
