/*
 * Declares one hook for application shutdown that takes no arguments and returns nothing.
 */
namespace Analytics.Google {
    public interface IApplicationShutdownHandler {
        void HandleApplicationShutdown();
    }
}
