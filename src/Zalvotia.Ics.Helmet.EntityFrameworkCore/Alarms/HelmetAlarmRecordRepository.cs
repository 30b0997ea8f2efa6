/*
 * Provides the EF Core repository for helmet alarm records, with standard data access inherited
 * from ABP's EfCoreRepository, plus a distributed cache that holds one record per device number.
 * SetCacheAsync stores a record under its DeviceNo with an absolute expiry, and GetCacheAsync
 * reads back whatever is currently stored under that device number.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zalvotia.Ics.Helmet.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Caching;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Distributed;

namespace Zalvotia.Ics.Helmet.Alarms
{
    public class HelmetAlarmRecordRepository : EfCoreRepository<HelmetDbContext, HelmetAlarmRecord, Guid>, IHelmetAlarmRecordRepository
    {
        private readonly IDistributedCache<HelmetAlarmRecord> _cache;

        public HelmetAlarmRecordRepository(IDbContextProvider<HelmetDbContext> dbContextProvider, IDistributedCache<HelmetAlarmRecord> cache) : base(dbContextProvider)
        {
            _cache = cache;
        }

        public Task<HelmetAlarmRecord> GetCacheAsync(string deviceNo)
        {
            return _cache.GetAsync(deviceNo);
        }

        /// <summary>
        /// The expiry counts from this call, so an expirationSecond of 30 keeps the entry for
        /// thirty seconds; storing again under the same DeviceNo replaces it.
        /// </summary>
        public Task SetCacheAsync(HelmetAlarmRecord entity, double expirationSecond)
        {
            return _cache.SetAsync(entity.DeviceNo, entity, new DistributedCacheEntryOptions
            {
                AbsoluteExpirationRelativeToNow = TimeSpan.FromSeconds(expirationSecond)
            });
        }

    }
}
