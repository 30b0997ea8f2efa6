/*
 * Repository for HelmetClient entities with a lookup by device number. GetCacheAsync returns the
 * first client whose Code equals the given number, or null if there is none.
 */
using Zalvotia.Ics.Helmet.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Caching;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Helmet.Clients
{
    public class HelmetClientRepository : EfCoreRepository<HelmetDbContext, HelmetClient, Guid>, IHelmetClientRepository
    {
        private readonly IDistributedCache<HelmetClient> _clientCache;
        public HelmetClientRepository(IDbContextProvider<HelmetDbContext> dbContextProvider, IDistributedCache<HelmetClient> clientCache) :
            base(dbContextProvider)
        {
            _clientCache = clientCache;
        }

        public async Task<HelmetClient> GetCacheAsync(string deviceNo)
        {
            // With the multi-tenant filter off, the query ignores TenantId and a device is found
            // in any tenant. The filter comes back when the using block ends.
            using (base.DataFilter.Disable<IMultiTenant>())
            {
                return await this.FirstOrDefaultAsync(x => x.Code == deviceNo);
            }
        }
    }
}
