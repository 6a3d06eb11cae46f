// Stand-in for the Google Play Games turn-based multiplayer client (not the plug-in's code):
// matches live in memory and this device plays both sides, the local player and one opponent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public interface ITurnBasedMultiplayerClient
    {
        void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, Action<bool, TurnBasedMatch> callback);

        void TakeTurn(TurnBasedMatch match, byte[] data, string pendingParticipantId, Action<bool> callback);

        void AcceptFromInbox(Action<bool, TurnBasedMatch> callback);

        void GetAllInvitations(Action<Invitation[]> callback);

        void AcknowledgeFinished(TurnBasedMatch match, Action<bool> callback);
    }

    internal class TurnBasedClient : ITurnBasedMultiplayerClient
    {
        private readonly List<TurnBasedMatch> matches = new List<TurnBasedMatch>();
        private readonly List<Invitation> invitations = new List<Invitation>();

        /// <summary>
        /// The plug-in shows the invitation screen for choosing opponents, but this stub ignores
        /// the counts and the variant and makes at once an active match with exactly two
        /// participants, the local player p_1 first.
        /// </summary>
        public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, Action<bool, TurnBasedMatch> callback)
        {
            string id = "match" + (matches.Count + 1);
            TurnBasedMatch match = new TurnBasedMatch
            {
                MatchId = id,
                SelfParticipantId = "p_1",
                Participants = new List<Participant> { new Participant { ParticipantId = "p_1" }, new Participant { ParticipantId = "p_2" } },
                TurnStatus = TurnBasedMatch.MatchTurnStatus.MyTurn,
                Status = TurnBasedMatch.MatchStatus.Active
            };
            matches.Add(match);
            Invitation invitation = new Invitation { InvitationId = "invitation_" + id, InvitationType = Invitation.InvType.TurnBased };
            invitations.Add(invitation);
            PlayGamesPlatform.configuration.invitationDelegate?.Invoke(invitation, false);
            callback(true, match);
        }

        /// <summary>
        /// The plug-in hands the turn to pendingParticipantId, but this stub ignores that id and
        /// leaves the match's turn status as it was.
        /// </summary>
        public void TakeTurn(TurnBasedMatch match, byte[] data, string pendingParticipantId, Action<bool> callback)
        {
            match.Data = data;
            PlayGamesPlatform.configuration.matchDelegate?.Invoke(match, false);
            callback(true);
        }

        public void AcceptFromInbox(Action<bool, TurnBasedMatch> callback)
        {
            TurnBasedMatch match = matches.LastOrDefault(m => m.Data != null);
            if (match != null)
            {
                invitations.RemoveAll(i => i.InvitationId == "invitation_" + match.MatchId);
            }
            callback(match != null, match);
        }

        public void GetAllInvitations(Action<Invitation[]> callback)
        {
            callback(invitations.ToArray());
        }

        public void AcknowledgeFinished(TurnBasedMatch match, Action<bool> callback)
        {
            callback(true);
        }
    }

    public class TurnBasedMatch
    {
        public enum MatchStatus
        {
            Active,
            AutoMatching,
            Cancelled,
            Complete,
            Expired
        }

        public enum MatchTurnStatus
        {
            MyTurn
        }

        public string MatchId { get; internal set; }

        public byte[] Data { get; internal set; }

        public string SelfParticipantId { get; internal set; }

        public List<Participant> Participants { get; internal set; }

        public uint AvailableAutomatchSlots { get; internal set; }

        public MatchTurnStatus TurnStatus { get; internal set; }

        public MatchStatus Status { get; internal set; }
    }

    public class Participant
    {
        public string ParticipantId { get; internal set; }
    }

    public class Invitation
    {
        public enum InvType
        {
            TurnBased
        }

        public string InvitationId { get; internal set; }

        public InvType InvitationType { get; internal set; }
    }
}
