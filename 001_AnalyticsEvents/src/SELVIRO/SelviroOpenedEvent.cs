/*
 * An event that keeps the application version privately and exposes it only inside a Parameters
 * object, with a constant ParametersVersion of 2.
 */
namespace Analytics.Events.SELVIRO
{
    public class SelviroOpenedEvent : IEvent
    {
        private readonly string _applicationVersion;

        public SelviroOpenedEvent(string applicationVersion)
        {
            _applicationVersion = applicationVersion;
        }

        /// <summary>
        /// Builds a fresh anonymous object on each read. Its one member is applicationVersion.
        /// </summary>
        public object Parameters => new
        {
            applicationVersion = _applicationVersion
        };

        public int ParametersVersion => 2;
    }
}
