using Common.Tools;

namespace Example
{
    /// <summary>
    /// The host's environment: a released program runs in production.
    /// </summary>
    public class ProductionEnvironment : IEnvironmentProvider
    {
        public ApplicationEnvironment GetEnvironment()
        {
            return ApplicationEnvironment.Production;
        }
    }
}
