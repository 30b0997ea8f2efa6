/*
 * Repository of online-day entities with only the standard IRepository members.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Helmet.Clients
{
    public interface IHelmetClientOnlineDayRepository : IRepository<HelmetClientOnlineDay, Guid>
    {
    }
}
