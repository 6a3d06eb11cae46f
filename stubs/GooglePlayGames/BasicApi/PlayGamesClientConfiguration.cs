// Stand-in for the Google Play Games client configuration (not the plug-in's code): it keeps the
// delegates that the turn-based stand-in hands invitations and matches to.
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);

    public struct PlayGamesClientConfiguration
    {
        internal InvitationReceivedDelegate invitationDelegate;
        internal MatchDelegate matchDelegate;

        public class Builder
        {
            private PlayGamesClientConfiguration configuration;

            public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate)
            {
                configuration.invitationDelegate = invitationDelegate;
                return this;
            }

            public Builder WithMatchDelegate(MatchDelegate matchDelegate)
            {
                configuration.matchDelegate = matchDelegate;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return configuration;
            }
        }
    }
}
