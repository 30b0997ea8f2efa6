/*
 * Tenant-scoped entity whose Guid key is passed to the constructor, and the settings cache looks
 * it up by that key.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Helmet.Clients
{
    public class HelmetClientSetting : Entity<Guid>, IMultiTenant
    {
        public HelmetClientSetting(Guid id) : base(id)
        {
        }

        public Guid? TenantId { get; set; }
    }
}
