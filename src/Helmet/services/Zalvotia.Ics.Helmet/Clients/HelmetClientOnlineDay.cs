/*
 * Entity that holds only its Guid key and declares no other columns.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Helmet.Clients
{
    public class HelmetClientOnlineDay : Entity<Guid>
    {
    }
}
