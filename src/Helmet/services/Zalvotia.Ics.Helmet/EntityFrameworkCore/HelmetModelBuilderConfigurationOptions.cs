/*
 * Holds the table prefix and schema used when mapping the helmet tables; by default the prefix is
 * empty and the schema is null.
 */
using Volo.Abp.EntityFrameworkCore.Modeling;
namespace Zalvotia.Ics.Helmet.EntityFrameworkCore;
public class HelmetModelBuilderConfigurationOptions : AbpModelBuilderConfigurationOptions
{
    public HelmetModelBuilderConfigurationOptions(
        string tablePrefix = "", string schema = null)
        : base(
              tablePrefix, schema)
    {
    }
}
