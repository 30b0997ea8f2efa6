/*
 * Builds a service scope over one open in-memory SQLite connection and creates the schema.
 * Disposing ends the scope first, then closes the connection.
 */
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;

namespace Zalvotia.Ics.Helmet.Tests;

// The container the example builds: the module on an in-memory SQLite database, in one scope.
public sealed class HelmetHost : IDisposable
{
    private readonly SqliteConnection _connection = new("Data Source=:memory:");
    private readonly IServiceScope _scope;

    public HelmetHost()
    {
        // The connection stays open for the host's whole life because an in-memory SQLite database
        // is dropped when its last connection closes.
        _connection.Open();
        var services = new ServiceCollection();
        services.AddApplication<HelmetEntityFrameworkCoreModule>();
        services.ConfigureDbContext<HelmetDbContext>(options => options.UseSqlite(_connection));
        _scope = services.BuildServiceProvider().CreateScope();
        Get<HelmetDbContext>().Database.EnsureCreated();
    }

    public T Get<T>() => _scope.ServiceProvider.GetRequiredService<T>();

    public void Dispose()
    {
        _scope.Dispose();
        _connection.Dispose();
    }
}
