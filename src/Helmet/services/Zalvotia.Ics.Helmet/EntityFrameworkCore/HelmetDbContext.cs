/*
 * EF Core context for the helmet module. It uses the connection string named by HelmetDbProperties
 * and exposes one DbSet for each stored entity: records, clients, areas, alarm records, client
 * settings and online days.
 */
using Zalvotia.Ics.Helmet.Areas;
using Zalvotia.Ics.Helmet.Clients;
using Zalvotia.Ics.Helmet.Records;
using Zalvotia.Ics.Helmet.Alarms;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Helmet.EntityFrameworkCore;

[ConnectionStringName(HelmetDbProperties.ConnectionStringName)]
public class HelmetDbContext :
    AbpDbContext<HelmetDbContext>,
    IHelmetDbContext
{
    /* Add DbSet properties for your Aggregate Roots / Entities here. */

    public DbSet<HelmetRecord> HelmetRecords { get; set; }
    public DbSet<HelmetClient> HelmetClients { get; set; }
    public DbSet<HelmetArea> HelmetAreas { get; set; }
    public DbSet<HelmetAlarmRecord> HelmetAlarmRecords { get; set; }
    public DbSet<HelmetClientSetting> HelmetClientSettings { get; set; }
    public DbSet<HelmetClientOnlineDay> HelmetClientOnlineDays { get; set; }
    public HelmetDbContext(DbContextOptions<HelmetDbContext> options)
        : base(options)
    {

    }
    protected override void OnModelCreating(ModelBuilder builder)
    {
        // ABP's base configuration runs first and ConfigureHelmet maps the helmet tables after it,
        // so the helmet mappings are applied on top of the framework's.
        base.OnModelCreating(builder);
        builder.ConfigureHelmet();
    }
}
