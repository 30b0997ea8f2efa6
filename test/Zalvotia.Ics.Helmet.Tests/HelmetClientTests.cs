/*
 * Checks the client and client-setting caches across tenants, with each test on a fresh
 * HelmetHost. Rows are saved under one random tenant and then read while another is current, so
 * plain queries miss them while cached lookups still return them. Change handlers are called by
 * hand to show that they write and drop cache entries.
 */
using Volo.Abp.Caching;

namespace Zalvotia.Ics.Helmet.Tests;

public class HelmetClientTests
{
    [Fact]
    public async Task GetCacheAsync_finds_a_client_of_another_tenant()
    {
        using var host = new HelmetHost();
        var repository = host.Get<IHelmetClientRepository>();
        var client = new HelmetClient { TenantId = Guid.NewGuid(), Code = "H-17" };
        await repository.InsertManyAsync([client], autoSave: true);

        using (host.Get<ICurrentTenant>().Change(Guid.NewGuid()))
        {
            // Empty because the query filter keeps only rows whose TenantId equals the current
            // tenant, which here is a different random one.
            Assert.Empty(await repository.GetListAsync());
            Assert.Equal(client.Id, (await repository.GetCacheAsync("H-17"))?.Id);
            Assert.Null(await repository.GetCacheAsync("H-99"));
        }
    }

    [Fact]
    public async Task Changed_client_is_cached_under_its_code_as_host()
    {
        using var host = new HelmetHost();
        var handler = host.Get<ILocalEventHandler<EntityChangedEventData<HelmetClient>>>();

        using (host.Get<ICurrentTenant>().Change(Guid.NewGuid()))
            await handler.HandleEventAsync(new(new HelmetClient { Code = "H-17" }));

        // The entry was written while a tenant was current but is read here with none. The cache
        // key folds in the current tenant id, so this passes only if the handler stores the entry
        // as host.
        Assert.Equal("H-17", (await host.Get<IDistributedCache<HelmetClient>>().GetAsync("H-17"))?.Code);
        // A deleted event is also a changed event, so the same handler takes it and removes the
        // entry.
        await handler.HandleEventAsync(new EntityDeletedEventData<HelmetClient>(new HelmetClient { Code = "H-17" }));
        Assert.Null(await host.Get<IDistributedCache<HelmetClient>>().GetAsync("H-17"));
    }

    [Fact]
    public async Task Setting_is_cached_for_any_tenant_and_replaced_on_change()
    {
        using var host = new HelmetHost();
        var repository = host.Get<IHelmetClientSettingRepository>();
        var setting = new HelmetClientSetting(Guid.NewGuid()) { TenantId = Guid.NewGuid() };
        await repository.InsertManyAsync([setting], autoSave: true);

        using (host.Get<ICurrentTenant>().Change(Guid.NewGuid()))
        {
            Assert.Equal(setting.TenantId, (await repository.GetCacheAsync(setting.Id)).TenantId);
            // The row is deleted in the database past the tenant filter, so the next read can come
            // only from the cache.
            await host.Get<HelmetDbContext>().HelmetClientSettings.IgnoreQueryFilters().ExecuteDeleteAsync();
            Assert.Equal(setting.TenantId, (await repository.GetCacheAsync(setting.Id)).TenantId);

            var changed = new HelmetClientSetting(setting.Id) { TenantId = Guid.NewGuid() };
            await host.Get<ILocalEventHandler<EntityChangedEventData<HelmetClientSetting>>>().HandleEventAsync(new(changed));
            Assert.Equal(changed.TenantId, (await repository.GetCacheAsync(setting.Id)).TenantId);
            await host.Get<ILocalEventHandler<EntityChangedEventData<HelmetClientSetting>>>().HandleEventAsync(new EntityDeletedEventData<HelmetClientSetting>(changed));
            // With the cache entry removed and the row already deleted, the lookup throws instead
            // of returning null.
            await Assert.ThrowsAsync<KeyNotFoundException>(() => repository.GetCacheAsync(setting.Id));
        }
    }
}
