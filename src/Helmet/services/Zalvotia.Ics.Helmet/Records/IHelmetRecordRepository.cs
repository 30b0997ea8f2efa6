/*
 * Repository of HelmetRecord with only the standard IRepository members.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Helmet.Records
{
    public interface IHelmetRecordRepository : IRepository<HelmetRecord, Guid>
    {
    }
}
