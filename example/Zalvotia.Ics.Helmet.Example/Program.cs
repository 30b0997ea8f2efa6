// Hosts the Helmet module as an ABP service does, on an in-memory SQLite database:
// stores one helmet record for each device number given, then prints the records read back.
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Zalvotia.Ics.Helmet.EntityFrameworkCore;
using Zalvotia.Ics.Helmet.Records;

// An in-memory SQLite database lives only while this connection stays open, so it is opened once
// and handed to the context.
using var connection = new SqliteConnection("Data Source=:memory:");
connection.Open();
var services = new ServiceCollection();
services.AddApplication<HelmetEntityFrameworkCoreModule>();
services.ConfigureDbContext<HelmetDbContext>(options => options.UseSqlite(connection));
using var scope = services.BuildServiceProvider().CreateScope();
scope.ServiceProvider.GetRequiredService<HelmetDbContext>().Database.EnsureCreated();

var repository = scope.ServiceProvider.GetRequiredService<IHelmetRecordRepository>();
// With no arguments nothing is inserted and nothing is printed.
await repository.InsertManyAsync(args.Select(deviceNo => new HelmetRecord(Guid.NewGuid()) { DeviceNo = deviceNo, RecordTime = DateTime.Now }));
foreach (var record in await repository.GetListAsync())
    Console.WriteLine($"{record.DeviceNo} {record.RecordTime:yyyy-MM-dd HH:mm:ss}");
