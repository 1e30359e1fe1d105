/*
 * One jump on the offline board, from the 32-marble start with an empty centre, removes the jumped
 * marble into the tray and updates the score and count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : GameTest
{
    [Fact]
    public void OfflineBoardJumpCapturesMarbleIntoTray()
    {
        StartAtLogin();
        Run("click MainMenu.PlayOffline");
        Assert.Equal("Offline", Scene);
        Piece[,] pieces = Find<Offline>("Offline").pieces;
        Assert.Equal(32, Count(pieces));
        Assert.Null(pieces[3, 3]);

        // Tapping 5 3 then 3 3 jumps over 4 3.
        Assert.Contains("Sound: MarbleTap", Run("tap 5 3", "tap 3 3"));

        Assert.Null(pieces[5, 3]);
        Assert.Null(pieces[4, 3]);
        Assert.NotNull(pieces[3, 3]);
        string look = host.Look();
        Assert.Contains("Score | 1", look);
        Assert.Contains("Left | 31", look);
        Assert.Contains("Tray: 1 captured", look);
    }
}
