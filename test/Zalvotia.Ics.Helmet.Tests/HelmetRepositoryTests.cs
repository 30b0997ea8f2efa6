/*
 * Tests cached reads on the area and alarm repositories, and listing online days with details,
 * each on its own HelmetHost.
 */
namespace Zalvotia.Ics.Helmet.Tests;

public class HelmetRepositoryTests
{
    [Fact]
    public async Task Areas_are_served_from_the_cache_until_the_handler_reloads_it()
    {
        using var host = new HelmetHost();
        var repository = host.Get<IHelmetAreaRepository>();
        await repository.InsertManyAsync([new HelmetArea { Index = 1 }], autoSave: true);
        Assert.Single(await repository.GetCacheListAsync());
        Assert.Equal(1, (await repository.GetCacheAsync(1)).Index);

        var added = new HelmetArea { Index = 2 };
        await repository.InsertManyAsync([added], autoSave: true);
        // Null because saving the new area does not by itself refresh the cache that the earlier
        // reads filled.
        Assert.Null(await repository.GetCacheAsync(2));
        await host.Get<ILocalEventHandler<EntityChangedEventData<HelmetArea>>>().HandleEventAsync(new(added));
        Assert.Equal(added.Id, (await repository.GetCacheAsync(2))?.Id);
    }

    [Fact]
    public async Task Alarm_is_cached_under_its_device_until_it_expires()
    {
        using var host = new HelmetHost();
        var repository = host.Get<IHelmetAlarmRecordRepository>();
        await repository.SetCacheAsync(new HelmetAlarmRecord { DeviceNo = "H-17" }, 1);
        Assert.Equal("H-17", (await repository.GetCacheAsync("H-17"))?.DeviceNo);
        // 1100 ms waits past the one-second lifetime given above, with 100 ms to spare.
        await Task.Delay(1100);
        Assert.Null(await repository.GetCacheAsync("H-17"));
    }

    [Fact]
    public async Task Online_days_are_listed_with_details()
    {
        using var host = new HelmetHost();
        var repository = host.Get<IHelmetClientOnlineDayRepository>();
        var day = new HelmetClientOnlineDay();
        await repository.InsertManyAsync([day], autoSave: true);
        // Assert.Single checks that there is exactly one row and returns it for the id comparison.
        Assert.Equal(day.Id, Assert.Single(await repository.GetListAsync(includeDetails: true)).Id);
    }
}
