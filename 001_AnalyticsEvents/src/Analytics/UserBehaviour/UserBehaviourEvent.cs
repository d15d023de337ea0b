namespace Analytics.UserBehaviour
{
    /// <summary>
    /// One user-behaviour record, batched and posted as JSON by AccumulativeHttpSenderWrapper.
    /// </summary>
    public class UserBehaviourEvent
    {
    }
}
