/*
 * Settable table prefix and schema, empty and null by default, plus the connection string name.
 */
namespace Zalvotia.Ics.Helmet
{
    public static class HelmetDbProperties
    {
        public static string DbTablePrefix { get; set; } = "";

        public static string DbSchema { get; set; } = null;

        public const string ConnectionStringName = "Helmet";
    }
}
