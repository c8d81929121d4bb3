/*
 * Holds one EvlemexDbInitParams built at type initialization; every call returns that same shared,
 * mutable instance.
 */
namespace TalsaTix.Tool.Infrastructure
{
    public static class DefaultConfigFactory
    {
        private static EvlemexDbInitParams _evlemexDbConfig = EvlemexDbInitParams.GetDefault();

        public static EvlemexDbInitParams GetEvlemexDatabaseInitParams()
        {
            return _evlemexDbConfig;
        }
    }
}
