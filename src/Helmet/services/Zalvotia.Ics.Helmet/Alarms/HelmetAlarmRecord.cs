/*
 * Tenant-scoped entity with a Guid key that ties a device number and a time to a client id and an
 * area id.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Helmet.Alarms
{
    public class HelmetAlarmRecord : Entity<Guid>, IMultiTenant
    {
        public Guid? TenantId { get; set; }
        public Guid ClientId { get; set; }
        public Guid AreaId { get; set; }
        public string DeviceNo { get; set; }
        public DateTime RecordTime { get; set; }
    }
}
