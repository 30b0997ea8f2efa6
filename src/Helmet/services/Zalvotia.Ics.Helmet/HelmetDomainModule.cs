/*
 * Module with no services of its own that loads AbpDddDomainModule first.
 */
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.Helmet
{
    [DependsOn(typeof(AbpDddDomainModule))]
    public class HelmetDomainModule : AbpModule
    {
    }
}
