/*
 * Two lifetime options for provider services: Plugin (0) and Singleton (1).
 */
namespace ZenraNix.DataAPI.DataProvider
{
    public enum ProviderServiceLifetime
    {
        Plugin = 0,
        Singleton = 1,
    }
}
