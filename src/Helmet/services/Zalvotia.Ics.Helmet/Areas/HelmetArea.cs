/*
 * Entity with a Guid key and a one-byte index, 0 to 255.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Helmet.Areas
{
    public class HelmetArea : Entity<Guid>
    {
        public byte Index { get; set; }
    }
}
