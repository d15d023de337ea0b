/*
 * An event carrying the name of a social network as a string, stored without any check.
 */
namespace Analytics.Events.SELVIRO
{
    public class ShareWithFriendsSocialButtonClickEvent : IEvent
    {
        public ShareWithFriendsSocialButtonClickEvent(string socialNetwork)
        {
            SocialNetwork = socialNetwork;
        }

        public string SocialNetwork { get; }
    }
}
