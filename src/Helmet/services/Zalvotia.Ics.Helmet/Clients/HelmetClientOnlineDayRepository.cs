/*
 * EF Core repository with Guid keys for HelmetClientOnlineDay rows, built on the IHelmetDbContext
 * interface. Its detail query is the plain table query passed through IncludeDetails, which
 * returns it unchanged.
 */
using Zalvotia.Ics.Helmet.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Helmet.Clients
{
    public class HelmetClientOnlineDayRepository : EfCoreRepository<IHelmetDbContext, HelmetClientOnlineDay, Guid>, IHelmetClientOnlineDayRepository
    {
        public HelmetClientOnlineDayRepository(IDbContextProvider<IHelmetDbContext> dbContextProvider) : base(dbContextProvider)
        {
        }

        /// <summary>
        /// Overrides the base detail query so that detail loads go through IncludeDetails.
        /// </summary>
        public override async Task<IQueryable<HelmetClientOnlineDay>> WithDetailsAsync()
        {
            return (await GetQueryableAsync()).IncludeDetails();
        }
    }
}
