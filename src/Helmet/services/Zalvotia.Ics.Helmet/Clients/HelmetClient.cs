/*
 * Tenant-scoped entity with a Guid key, and a Code that the client cache is keyed by.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Helmet.Clients
{
    public class HelmetClient : Entity<Guid>, IMultiTenant
    {
        public Guid? TenantId { get; set; }
        public string Code { get; set; }
    }
}
