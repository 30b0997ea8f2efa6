/*
 * Declares the EF Core context contract for the helmet module, tied by attribute to its named
 * connection string, exposing daily client online records.
 */
using Zalvotia.Ics.Helmet.Clients;

using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Helmet.EntityFrameworkCore;

[ConnectionStringName(HelmetDbProperties.ConnectionStringName)]
public interface IHelmetDbContext : IEfCoreDbContext
{
    DbSet<HelmetClientOnlineDay> HelmetClientOnlineDays { get; set; }
}
