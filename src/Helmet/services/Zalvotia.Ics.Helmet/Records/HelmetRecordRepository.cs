/*
 * Repository for HelmetRecord that replaces bulk insert with one Dapper statement. The statement
 * runs on the context's own connection and transaction and bypasses EF Core change tracking.
 */
using Zalvotia.Ics.Helmet.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Threading;
using Dapper;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Helmet.Records
{
    public class HelmetRecordRepository : EfCoreRepository<HelmetDbContext, HelmetRecord, Guid>, IHelmetRecordRepository
    {
        public HelmetRecordRepository(IDbContextProvider<HelmetDbContext> dbContextProvider) :
            base(dbContextProvider)
        {
        }

        public override async Task InsertManyAsync(IEnumerable<HelmetRecord> entities, bool autoSave = false, CancellationToken cancellationToken = default)
        {
            var connection = await GetDbConnectionAsync();
            // Passing the current transaction keeps the inserts inside the unit of work, so they
            // commit or roll back with it.
            var transaction = await GetDbTransactionAsync();
            // Dapper runs the insert once for each element of entities, binding that record's Id,
            // TenantId, DeviceNo and RecordTime. Any other column gets its database default.
            await connection.ExecuteAsync(sql: $"insert into {HelmetDbProperties.DbTablePrefix}HelmetRecords (Id, TenantId, DeviceNo, RecordTime) values (@Id, @TenantId, @DeviceNo, @RecordTime)",entities,transaction );
        }
    }
}
