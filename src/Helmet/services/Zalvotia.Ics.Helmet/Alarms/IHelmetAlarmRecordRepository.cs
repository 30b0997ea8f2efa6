/*
 * Repository of alarm records, plus a cache read by device number and written with a lifetime in
 * seconds.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Helmet.Alarms
{
    public interface IHelmetAlarmRecordRepository : IRepository<HelmetAlarmRecord, Guid>
    {
        Task<HelmetAlarmRecord> GetCacheAsync(string deviceNo);

        Task SetCacheAsync(HelmetAlarmRecord entity, double expirationSecond);
    }
}
