/*
 * Client repository plus a cached lookup by a string. Tests find clients of any tenant through it.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Helmet.Clients
{
    public interface IHelmetClientRepository : IRepository<HelmetClient, Guid>
    {
        Task<HelmetClient> GetCacheAsync(string deviceNo);
    }
}
