using Zalvotia.Ics.Helmet.EntityFrameworkCore;

using System;
using System.Collections.Generic;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities.Events;
using Volo.Abp.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;
using System.Linq.Expressions;
using Volo.Abp.EventBus;
using Volo.Abp.Caching;
using Microsoft.Extensions.Caching.Distributed;

namespace Zalvotia.Ics.Helmet.Areas
{
	public class HelmetAreaRepository
		: EfCoreRepository<HelmetDbContext, HelmetArea, Guid>,
		ILocalEventHandler<EntityChangedEventData<HelmetArea>>,
		IHelmetAreaRepository
	{
		private readonly IDistributedCache<List<HelmetArea>> _cache;

		public HelmetAreaRepository(IDbContextProvider<HelmetDbContext> dbContextProvider,
			IDistributedCache<List<HelmetArea>> cache)
			: base(dbContextProvider)
		{
			_cache = cache;
		}

		/// <summary>
		/// Scans the whole cached list and returns null when no area has this index.
		/// </summary>
		public async Task<HelmetArea> GetCacheAsync(byte index)
		{
			var list = await GetCacheListAsync();
			return list.FirstOrDefault(x => x.Index == index);
		}

		/// <summary>
		/// All areas share one cache entry under "ALL"; on a miss the list is loaded without
		/// details and stored.
		/// </summary>
		public Task<List<HelmetArea>> GetCacheListAsync()
		{
			return _cache.GetOrAddAsync("ALL",
				async () => await GetListAsync(includeDetails: false));
		}


		/// <summary>
		/// Handles the event for when an HelmetArea entity has been changed, updating the cache with the new list of all non-detailed
		/// HelmetArea entities.
		/// </summary>
		/// <param name="eventData">The data associated with the event that triggered the entity change.</param>
		/// <returns>An asynchronous task that performs the update operation.</returns>
		public async Task HandleEventAsync(EntityChangedEventData<HelmetArea> eventData)
		{
			// Any change to any area rebuilds the full list. The key must match the one in
			// GetCacheListAsync or reads will keep the old list.
			var entities = await GetListAsync(includeDetails: false);
			await _cache.SetAsync("ALL", entities);
		}
	}
}
