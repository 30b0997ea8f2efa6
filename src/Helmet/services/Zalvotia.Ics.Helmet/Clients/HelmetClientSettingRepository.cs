/*
 * Repository for HelmetClientSetting that is also a local event handler for setting changes,
 * keeping a distributed cache of settings keyed by Id. GetCacheAsync reads that cache and, on a
 * miss, loads the setting from the database and stores it. Each change event removes the cached
 * copy on delete and overwrites it otherwise, so later reads see current data.
 */
using Zalvotia.Ics.Helmet.EntityFrameworkCore;
using System;
using System.Threading.Tasks;
using Volo.Abp.Caching;
using Volo.Abp.Domain.Entities.Events;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Helmet.Clients
{
    public class HelmetClientSettingRepository : EfCoreRepository<HelmetDbContext, HelmetClientSetting, Guid>, IHelmetClientSettingRepository, Volo.Abp.EventBus.ILocalEventHandler<EntityChangedEventData<HelmetClientSetting>>
    {
        private readonly IDistributedCache<HelmetClientSetting, Guid> _cache;
        public HelmetClientSettingRepository(IDbContextProvider<HelmetDbContext> dbContextProvider, IDistributedCache<HelmetClientSetting, Guid> cache) : base(dbContextProvider)
        {
            _cache = cache;
        }

        public Task<HelmetClientSetting> GetCacheAsync(Guid id)
        {
            return _cache.GetOrAddAsync(id, async () =>
            {
                // The tenant filter is off only while the factory runs, so a setting of any tenant
                // can be loaded by Id. A missing Id makes GetAsync throw, so nothing is cached for
                // it.
                using (base.DataFilter.Disable<IMultiTenant>())
                {
                    return await base.GetAsync(id);
                }
            });
        }

        public async Task HandleEventAsync(EntityChangedEventData<HelmetClientSetting> eventData)
        {
            var setting = eventData.Entity;
            if (eventData is EntityDeletedEventData<HelmetClientSetting>)
                await _cache.RemoveAsync(setting.Id);
            else
                await _cache.SetAsync(setting.Id, setting);
        }
    }
}
