// Stand-in for the ABP Framework (Volo.Abp.*), which no package registry here serves: EF Core contexts, their registration, repositories.
using System.Data;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Data;
using Volo.Abp.Domain;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.EntityFrameworkCore
{
    public interface IEfCoreDbContext
    {
        DatabaseFacade Database { get; }
        DbSet<TEntity> Set<TEntity>() where TEntity : class;
        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
    }

    public abstract class AbpDbContext<TDbContext>(DbContextOptions<TDbContext> options) : DbContext(options), IEfCoreDbContext
        where TDbContext : DbContext
    {
        // Members of the context instance, which EF Core re-reads at each query.
        protected bool IsMultiTenantFilterEnabled => this.GetService<IDataFilter>().IsEnabled<IMultiTenant>();
        protected Guid? CurrentTenantId => this.GetService<ICurrentTenant>().Id;

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            var configure = typeof(AbpDbContext<TDbContext>).GetMethod(nameof(ConfigureMultiTenantFilter), BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var type in modelBuilder.Model.GetEntityTypes().Select(e => e.ClrType).Where(typeof(IMultiTenant).IsAssignableFrom).ToList())
                configure.MakeGenericMethod(type).Invoke(this, [modelBuilder]);
        }

        private void ConfigureMultiTenantFilter<TEntity>(ModelBuilder modelBuilder) where TEntity : class, IMultiTenant =>
            modelBuilder.Entity<TEntity>().HasQueryFilter(e => !IsMultiTenantFilterEnabled || EF.Property<Guid?>(e, nameof(IMultiTenant.TenantId)) == CurrentTenantId);
    }

    public interface IDbContextProvider<TDbContext>
    {
        Task<TDbContext> GetDbContextAsync();
    }

    public class DbContextProvider<TDbContext>(IServiceProvider serviceProvider) : IDbContextProvider<TDbContext>
    {
        /// <summary>
        /// The context is resolved straight from the service provider, so there is one per DI
        /// scope. ABP's provider takes it from the current unit of work and needs one to be active.
        /// </summary>
        public Task<TDbContext> GetDbContextAsync() => Task.FromResult(serviceProvider.GetRequiredService<TDbContext>());
    }

    [DependsOn(typeof(AbpDddDomainModule))]
    public class AbpEntityFrameworkCoreModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context) =>
            context.Services.AddTransient(typeof(IDbContextProvider<>), typeof(DbContextProvider<>));
    }

    public class AbpDbContextRegistrationOptions
    {
        public List<Type> Repositories { get; } = [];
        public void AddRepository<TEntity, TRepository>() => Repositories.Add(typeof(TRepository));
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpEfCoreServiceCollectionExtensions
    {
        public static IServiceCollection AddAbpDbContext<TDbContext>(this IServiceCollection services, Action<AbpDbContextRegistrationOptions> optionsBuilder = null)
            where TDbContext : AbpDbContext<TDbContext>
        {
            services.AddDbContext<TDbContext>();
            foreach (var service in typeof(TDbContext).GetInterfaces().Where(typeof(IEfCoreDbContext).IsAssignableFrom))
                services.AddScoped(service, sp => sp.GetRequiredService<TDbContext>());
            var options = new AbpDbContextRegistrationOptions();
            optionsBuilder?.Invoke(options);
            foreach (var repository in options.Repositories)
            {
                foreach (var service in repository.GetInterfaces().Append(repository))
                    services.AddTransient(service, repository);
            }
            return services;
        }
    }
}

namespace Volo.Abp.EntityFrameworkCore.Modeling
{
    public class AbpModelBuilderConfigurationOptions(string tablePrefix, string schema)
    {
        public string TablePrefix { get; set; } = tablePrefix;
        public string Schema { get; set; } = schema;
    }

    public static class AbpEntityTypeBuilderExtensions
    {
        /// <summary>
        /// Only the TenantId column is set up here. ABP's ConfigureByConvention also maps the
        /// properties of its other base classes and interfaces, such as auditing fields and
        /// concurrency stamps.
        /// </summary>
        public static void ConfigureByConvention(this EntityTypeBuilder b)
        {
            if (typeof(IMultiTenant).IsAssignableFrom(b.Metadata.ClrType))
                b.Property(nameof(IMultiTenant.TenantId)).IsRequired(false).HasColumnName(nameof(IMultiTenant.TenantId));
        }
    }
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> where TEntity : class, IEntity<TKey>
    {
        Task<IQueryable<TEntity>> GetQueryableAsync();
        Task<TEntity> GetAsync(TKey id, bool includeDetails = true);
        Task<List<TEntity>> GetListAsync(bool includeDetails = false);
        Task InsertManyAsync(IEnumerable<TEntity> entities, bool autoSave = false, CancellationToken cancellationToken = default);
    }

    public static class RepositoryAsyncExtensions
    {
        public static async Task<TEntity> FirstOrDefaultAsync<TEntity, TKey>(this IRepository<TEntity, TKey> repository, Expression<Func<TEntity, bool>> predicate)
            where TEntity : class, IEntity<TKey> => await (await repository.GetQueryableAsync()).FirstOrDefaultAsync(predicate);
    }
}

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore
{
    public class EfCoreRepository<TDbContext, TEntity, TKey>(IDbContextProvider<TDbContext> dbContextProvider) : IRepository<TEntity, TKey>
        where TDbContext : IEfCoreDbContext where TEntity : class, IEntity<TKey>
    {
        protected IDataFilter DataFilter { get; } = new DataFilter();

        protected Task<TDbContext> GetDbContextAsync() => dbContextProvider.GetDbContextAsync();

        public async Task<IQueryable<TEntity>> GetQueryableAsync() => (await GetDbContextAsync()).Set<TEntity>();

        public virtual Task<IQueryable<TEntity>> WithDetailsAsync() => GetQueryableAsync();

        /// <summary>
        /// A missing id throws KeyNotFoundException in this stub, whereas ABP's repository throws
        /// its EntityNotFoundException.
        /// </summary>
        public async Task<TEntity> GetAsync(TKey id, bool includeDetails = true) =>
            await (includeDetails ? await WithDetailsAsync() : await GetQueryableAsync()).FirstOrDefaultAsync(e => e.Id.Equals(id))
            ?? throw new KeyNotFoundException($"There is no {typeof(TEntity).Name} with id {id}.");

        public async Task<List<TEntity>> GetListAsync(bool includeDetails = false) =>
            await (includeDetails ? await WithDetailsAsync() : await GetQueryableAsync()).ToListAsync();

        public virtual async Task InsertManyAsync(IEnumerable<TEntity> entities, bool autoSave = false, CancellationToken cancellationToken = default)
        {
            var dbContext = await GetDbContextAsync();
            await dbContext.Set<TEntity>().AddRangeAsync(entities, cancellationToken);
            if (autoSave) await dbContext.SaveChangesAsync(cancellationToken);
        }

        protected async Task<IDbConnection> GetDbConnectionAsync() => (await GetDbContextAsync()).Database.GetDbConnection();

        protected async Task<IDbTransaction> GetDbTransactionAsync() => (await GetDbContextAsync()).Database.CurrentTransaction?.GetDbTransaction();
    }
}
