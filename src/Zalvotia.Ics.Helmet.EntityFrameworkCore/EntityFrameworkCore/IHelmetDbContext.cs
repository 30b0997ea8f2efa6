using Zalvotia.Ics.Helmet.Clients;

using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Helmet.EntityFrameworkCore;

[ConnectionStringName("Helmet")]
public interface IHelmetDbContext : IEfCoreDbContext
{
    DbSet<HelmetClientOnlineDay> HelmetClientOnlineDays { get; set; }
}
