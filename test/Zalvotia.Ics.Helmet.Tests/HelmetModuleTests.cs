/*
 * Checks what starting the module registers and how its model is mapped, then a round trip through
 * the record repository, each on a fresh HelmetHost.
 */
namespace Zalvotia.Ics.Helmet.Tests;

public class HelmetModuleTests
{
    [Fact]
    public void Start_registers_the_context_the_repositories_and_the_model()
    {
        using var host = new HelmetHost();
        Assert.IsType<HelmetRecordRepository>(host.Get<IHelmetRecordRepository>());
        Assert.IsType<HelmetClientRepository>(host.Get<IHelmetClientRepository>());
        Assert.IsType<HelmetClientSettingRepository>(host.Get<IHelmetClientSettingRepository>());
        Assert.IsType<HelmetClientOnlineDayRepository>(host.Get<IHelmetClientOnlineDayRepository>());
        Assert.IsType<HelmetAreaRepository>(host.Get<IHelmetAreaRepository>());
        Assert.IsType<HelmetAlarmRecordRepository>(host.Get<IHelmetAlarmRecordRepository>());
        // The interface and the class resolve to one instance because AddAbpDbContext maps each
        // context interface to the scoped context.
        Assert.Same(host.Get<HelmetDbContext>(), host.Get<IHelmetDbContext>());

        var model = host.Get<HelmetDbContext>().Model;
        // With strict set to true, the table names must match as a set, in any order and with none
        // extra.
        Assert.Equivalent(new[] { "HelmetRecords", "HelmetClients", "HelmetAreas", "HelmetAlarmRecords", "HelmetClientSettings", "HelmetClientOnlineDays" },
            model.GetEntityTypes().Select(e => e.GetTableName()), strict: true);
        // Indexes are counted, not named, so renaming one still passes while adding or removing
        // one fails.
        Assert.Equal(3, model.FindEntityType(typeof(HelmetRecord)).GetIndexes().Count());
        Assert.Equal(5, model.FindEntityType(typeof(HelmetAlarmRecord)).GetIndexes().Count());
    }

    [Fact]
    public async Task InsertManyAsync_stores_every_record_with_its_id()
    {
        using var host = new HelmetHost();
        var repository = host.Get<IHelmetRecordRepository>();
        var records = new[]
        {
            new HelmetRecord(Guid.NewGuid()) { DeviceNo = "H-17", RecordTime = new DateTime(2026, 1, 2, 3, 4, 5) },
            new HelmetRecord(Guid.NewGuid()) { DeviceNo = "H-42", RecordTime = new DateTime(2026, 6, 7, 8, 9, 10) },
        };

        await repository.InsertManyAsync(records);

        // Projecting to id, device number and time limits the comparison to those three values,
        // and strict also rejects extra records.
        Assert.Equivalent(records.Select(r => new { r.Id, r.DeviceNo, r.RecordTime }),
            (await repository.GetListAsync()).Select(r => new { r.Id, r.DeviceNo, r.RecordTime }), strict: true);
    }
}
