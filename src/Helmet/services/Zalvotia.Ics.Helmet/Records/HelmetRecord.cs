/*
 * Tenant-scoped entity that pairs a device number with a time. Callers pass its Guid key to the
 * constructor.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Helmet.Records
{
    public class HelmetRecord : Entity<Guid>, IMultiTenant
    {
        public HelmetRecord(Guid id) : base(id)
        {
        }

        public Guid? TenantId { get; set; }
        public string DeviceNo { get; set; }
        public DateTime RecordTime { get; set; }
    }
}
