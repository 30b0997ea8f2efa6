/*
 * Maps the helmet entities to tables when the model is built. ConfigureHelmet builds options from
 * the module's table prefix and schema and lets an optional callback change them. It then gives
 * each entity its prefixed table name, ABP's conventions and, for records and alarm records,
 * indexes.
 */
using Zalvotia.Ics.Helmet.Records;
using Zalvotia.Ics.Helmet.Alarms;
using Zalvotia.Ics.Helmet.Clients;
using Zalvotia.Ics.Helmet.Areas;
using Microsoft.EntityFrameworkCore;
using System;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.Helmet.EntityFrameworkCore;

public static class HelmetDbContextModelCreatingExtensions
{
    public static void ConfigureHelmet(
        this ModelBuilder builder,
        Action<HelmetModelBuilderConfigurationOptions> optionsAction = null)
    {
        Check.NotNull(builder, nameof(builder));

        var options = new HelmetModelBuilderConfigurationOptions(
            HelmetDbProperties.DbTablePrefix,
            HelmetDbProperties.DbSchema
        );

        // The callback runs before any mapping, so a changed prefix or schema applies to every
        // table named from options.
        optionsAction?.Invoke(options);
     
        builder.Entity<HelmetRecord>(b =>
        {
            // For example, a prefix of "Hm" would give the table name "HmHelmetRecords" in the
            // options schema.
            b.ToTable(options.TablePrefix + "HelmetRecords", options.Schema);
            // ConfigureByConvention adds ABP's standard mapping for whatever base interfaces the
            // entity implements.
            b.ConfigureByConvention();

            // Each HasIndex call creates its own single-column index, not one composite index.
            b.HasIndex(x => x.RecordTime);
            b.HasIndex(x => x.DeviceNo);
            b.HasIndex(x => x.TenantId);
        });

        builder.Entity<HelmetClient>(b =>
        {
            b.ToTable(options.TablePrefix + "HelmetClients", options.Schema);
            b.ConfigureByConvention();
        });
        builder.Entity<HelmetArea>(b =>
        {
            b.ToTable(options.TablePrefix + "HelmetAreas", options.Schema);
            b.ConfigureByConvention();
        });

        builder.Entity<HelmetAlarmRecord>(b =>
        {
            b.ToTable(options.TablePrefix + "HelmetAlarmRecords", options.Schema);
            b.ConfigureByConvention();
            b.HasIndex(x => x.TenantId);
            b.HasIndex(x => x.ClientId);
            b.HasIndex(x => x.DeviceNo);
            b.HasIndex(x => x.AreaId);
            b.HasIndex(x => x.RecordTime);
        });

        builder.Entity<HelmetClientSetting>(b =>
        {
            b.ToTable(options.TablePrefix + "HelmetClientSettings", options.Schema);
            b.ConfigureByConvention();
        });

        builder.Entity<HelmetClientOnlineDay>(b =>
        {
            b.ToTable(HelmetDbProperties.DbTablePrefix + "HelmetClientOnlineDays", HelmetDbProperties.DbSchema);
            b.ConfigureByConvention();
        });
    }
}
