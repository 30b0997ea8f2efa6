/*
 * Keeps the distributed HelmetClient cache in step with entity changes, keyed by the client's
 * Code. On each local changed event it removes the entry when the client was deleted and otherwise
 * writes the changed entity.
 */
using System.Threading.Tasks;
using Volo.Abp.Caching;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities.Events;
using Volo.Abp.EventBus;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Helmet.Clients
{
    public class HelmetClientLocalEventHandler : ILocalEventHandler<EntityChangedEventData<HelmetClient>>, ITransientDependency
    {
        private readonly ICurrentTenant _currentTenant;
        private readonly IDistributedCache<HelmetClient> _clientCache;
        public HelmetClientLocalEventHandler(
            ICurrentTenant currentTenant,
            IDistributedCache<HelmetClient> clientCache)
        {
            _currentTenant = currentTenant;
            _clientCache = clientCache;
        }
        public async Task HandleEventAsync(EntityChangedEventData<HelmetClient> eventData)
        {
            // Clears the current tenant so the cache entry is written under the host scope rather
            // than under the tenant of the changed client.
            using (_currentTenant.Change(null))
            {
                var client = eventData.Entity;
                if (eventData is EntityDeletedEventData<HelmetClient>)
                    await _clientCache.RemoveAsync(client.Code);
                else
                    await _clientCache.SetAsync(client.Code, client);
            }
        }
    }
}
