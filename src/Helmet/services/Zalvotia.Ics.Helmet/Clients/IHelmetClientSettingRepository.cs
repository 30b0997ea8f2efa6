/*
 * Setting repository with a cached lookup by id for any tenant, which throws KeyNotFoundException
 * when the setting is absent.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Helmet.Clients
{
    public interface IHelmetClientSettingRepository : IRepository<HelmetClientSetting, Guid>
    {
        Task<HelmetClientSetting> GetCacheAsync(Guid id);
    }
}
