namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Invitation received delegate. This is called when the
    /// callback gets a new invitation.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation,
                                                    bool shouldAutoAccept);
}
