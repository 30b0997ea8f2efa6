/*
 * ABP module that registers HelmetDbContext with dependency injection and binds each helmet entity
 * to a custom repository, so injecting that entity's repository yields the class listed here. It
 * depends on the domain module and ABP's EF Core module, which ABP sets up before this one.
 */
using Zalvotia.Ics.Helmet.Records;
using Zalvotia.Ics.Helmet.Alarms;
using Zalvotia.Ics.Helmet.Clients;
using Zalvotia.Ics.Helmet.Areas;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.Helmet.EntityFrameworkCore;

[DependsOn(
    typeof(HelmetDomainModule),
    typeof(AbpEntityFrameworkCoreModule)
)]
public class HelmetEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAbpDbContext<HelmetDbContext>(options =>
        {
            options.AddRepository<HelmetRecord, HelmetRecordRepository>();
            options.AddRepository<HelmetClient, HelmetClientRepository>();
            options.AddRepository<HelmetArea, HelmetAreaRepository>();
            options.AddRepository<HelmetAlarmRecord, HelmetAlarmRecordRepository>();
            options.AddRepository<HelmetClientSetting, HelmetClientSettingRepository>();
            options.AddRepository<HelmetClientOnlineDay, HelmetClientOnlineDayRepository>();
        });
    }
}
