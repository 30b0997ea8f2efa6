// Stand-in for the ABP Framework (Volo.Abp.*), which no package registry here serves: entities, events, tenants, data filters, caches.
using System.Collections.Immutable;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Caching;
using Volo.Abp.Data;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.Domain
{
    public class AbpDddDomainModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddMemoryCache();
            context.Services.AddSingleton<ICurrentTenant, CurrentTenant>();
            context.Services.AddSingleton<IDataFilter, DataFilter>();
            context.Services.AddSingleton(typeof(IDistributedCache<>), typeof(DistributedCache<>));
            context.Services.AddSingleton(typeof(IDistributedCache<,>), typeof(DistributedCache<,>));
        }
    }
}

namespace Volo.Abp.Domain.Entities
{
    public interface IEntity<TKey>
    {
        TKey Id { get; }
    }

    public abstract class Entity<TKey> : IEntity<TKey>
    {
        protected Entity() { }

        protected Entity(TKey id) => Id = id;

        public virtual TKey Id { get; protected set; }
    }
}

namespace Volo.Abp.Domain.Entities.Events
{
    public class EntityChangedEventData<TEntity>(TEntity entity)
    {
        public TEntity Entity { get; } = entity;
    }

    public class EntityDeletedEventData<TEntity>(TEntity entity) : EntityChangedEventData<TEntity>(entity);
}

namespace Volo.Abp.EventBus
{
    public interface ILocalEventHandler<in TEvent>
    {
        Task HandleEventAsync(TEvent eventData);
    }
}

namespace Volo.Abp.MultiTenancy
{
    public interface IMultiTenant
    {
        Guid? TenantId { get; }
    }

    public interface ICurrentTenant
    {
        Guid? Id { get; }
        IDisposable Change(Guid? id);
    }

    public class CurrentTenant : ICurrentTenant
    {
        private readonly AsyncLocal<Guid?> _current = new();
        public Guid? Id => _current.Value;

        public IDisposable Change(Guid? id)
        {
            var previous = _current.Value;
            _current.Value = id;
            return new DisposeAction(() => _current.Value = previous);
        }
    }
}

namespace Volo.Abp.Data
{
    public class ConnectionStringNameAttribute(string name) : Attribute
    {
        public string Name { get; } = name;
    }

    public interface IDataFilter
    {
        IDisposable Disable<TFilter>() where TFilter : class;
        bool IsEnabled<TFilter>() where TFilter : class;
    }

    // Every instance shares one state, as ABP's singleton does: the filters disabled in the current async flow.
    public class DataFilter : IDataFilter
    {
        private static readonly AsyncLocal<ImmutableHashSet<Type>> Disabled = new();
        public bool IsEnabled<TFilter>() where TFilter : class => Disabled.Value?.Contains(typeof(TFilter)) != true;

        public IDisposable Disable<TFilter>() where TFilter : class
        {
            var previous = Disabled.Value;
            Disabled.Value = (previous ?? ImmutableHashSet<Type>.Empty).Add(typeof(TFilter));
            return new DisposeAction(() => Disabled.Value = previous);
        }
    }
}

namespace Volo.Abp.Caching
{
    public interface IDistributedCache<TCacheItem, TCacheKey> where TCacheItem : class
    {
        Task<TCacheItem> GetAsync(TCacheKey key);
        Task SetAsync(TCacheKey key, TCacheItem value, DistributedCacheEntryOptions options = null);
        Task<TCacheItem> GetOrAddAsync(TCacheKey key, Func<Task<TCacheItem>> factory);
        Task RemoveAsync(TCacheKey key);
    }

    public interface IDistributedCache<TCacheItem> : IDistributedCache<TCacheItem, string> where TCacheItem : class;

    // Kept in IMemoryCache under the item type, the current tenant and the key.
    public class DistributedCache<TCacheItem, TCacheKey>(IMemoryCache cache, ICurrentTenant currentTenant)
        : IDistributedCache<TCacheItem, TCacheKey> where TCacheItem : class
    {
        private string Key(TCacheKey key) => $"{typeof(TCacheItem).FullName},{currentTenant.Id},{key}";

        /// <summary>
        /// Items are held as live object references, so a read returns the instance that was
        /// stored. ABP serializes items, so each read in ABP gives a fresh copy.
        /// </summary>
        public Task<TCacheItem> GetAsync(TCacheKey key) => Task.FromResult(cache.Get<TCacheItem>(Key(key)));

        public Task SetAsync(TCacheKey key, TCacheItem value, DistributedCacheEntryOptions options = null)
        {
            // Only AbsoluteExpirationRelativeToNow is carried over, and null options give an entry
            // with no expiry. ABP passes both absolute and sliding expiry through, and it falls
            // back to its default entry options when none are given.
            cache.Set(Key(key), value, new MemoryCacheEntryOptions { AbsoluteExpirationRelativeToNow = options?.AbsoluteExpirationRelativeToNow });
            return Task.CompletedTask;
        }

        public async Task<TCacheItem> GetOrAddAsync(TCacheKey key, Func<Task<TCacheItem>> factory)
        {
            var value = await GetAsync(key);
            if (value == null) await SetAsync(key, value = await factory());
            return value;
        }

        public Task RemoveAsync(TCacheKey key)
        {
            cache.Remove(Key(key));
            return Task.CompletedTask;
        }
    }

    public class DistributedCache<TCacheItem>(IMemoryCache cache, ICurrentTenant currentTenant)
        : DistributedCache<TCacheItem, string>(cache, currentTenant), IDistributedCache<TCacheItem> where TCacheItem : class;
}
