/*
 * Area repository with cached reads of one area by index or of all areas. Tests show that an
 * insert stays unseen until a change handler reloads the cache.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Helmet.Areas
{
    public interface IHelmetAreaRepository : IRepository<HelmetArea, Guid>
    {
        Task<HelmetArea> GetCacheAsync(byte index);

        Task<List<HelmetArea>> GetCacheListAsync();
    }
}
