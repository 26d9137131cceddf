/*
 * Checks Player setters and getters without any media. Each value that is set reads back, each
 * player keeps its own id, and IPlayer2 reads and writes the same values as the player it is cast
 * from.
 */
using Xunit;

namespace APlayerLib.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void CreatesEachPlayerWithItsVersionAndPlayerId()
        {
            Player player = new Player();
            // Built through PlayerClass rather than Player; its id must stay 7 while the first
            // player's id is 42.
            PlayerClass other = new PlayerClass();
            Assert.StartsWith("ole32 stand-in player", player.GetVersion());
            player.SetPlayerId(42);
            other.SetPlayerId(7);
            Assert.Equal(42, player.GetPlayerId());
            Assert.Equal(7, other.GetPlayerId());
        }

        [Fact]
        public void PictureAndSoundSettingsReadBack()
        {
            Player player = new Player();
            player.SetBrightness(11);
            player.SetContrast(12);
            player.SetSaturation(13);
            player.SetVolume(14);
            // A negative balance is accepted and read back unchanged.
            player.SetAudioBalance(-15);
            player.SetLoudEnable(true);
            player.SetPlaySpeed(17);
            player.SetPreBufferTime(18);
            Assert.Equal(11, player.GetBrightness());
            Assert.Equal(12, player.GetContrast());
            Assert.Equal(13, player.GetSaturation());
            Assert.Equal(14, player.GetVolume());
            Assert.Equal(-15, player.GetAudioBalance());
            Assert.True(player.GetLoudEnable());
            Assert.Equal(17, player.GetPlaySpeed());
            Assert.Equal(18, player.GetPreBufferTime());
            // Setting false afterwards shows that the flag follows each set, not just a default.
            player.SetLoudEnable(false);
            Assert.False(player.GetLoudEnable());
        }

        [Fact]
        public void LogoVisibilityAndHandles()
        {
            Player player = new Player();
            player.SetLogoVisible(false);
            Assert.False(player.GetLogoVisible());
            player.SetLogoVisible(true);
            Assert.True(player.GetLogoVisible());
            int logo = player.GetDefaultLogo();
            Assert.NotEqual(0, logo);
            // Passing the default handle as the custom logo leaves GetDefaultLogo returning the
            // same value.
            player.SetCustomLogo(logo);
            Assert.Equal(logo, player.GetDefaultLogo());
        }

        [Fact]
        public void ParametersReadBackAndAnUnsetIdIsEmpty()
        {
            IPlayer2 player = (IPlayer2)new Player();
            // SetParameter returns 0 on each call, the second set for id 3 replaces the first,
            // non-ASCII letter included, and an id that was never set reads back as an empty
            // string.
            Assert.Equal(0, player.SetParameter(3, "first"));
            Assert.Equal(0, player.SetParameter(3, "second ä"));
            Assert.Equal("second ä", player.GetParameter(3));
            Assert.Equal("", player.GetParameter(4));
        }

        [Fact]
        public void IPlayerAndIPlayer2ReachTheSameSlots()
        {
            Player player = new Player();
            IPlayer2 player2 = (IPlayer2)player;
            // A write through one interface is seen through the other, in both directions.
            player.SetContrast(21);
            Assert.Equal(21, player2.GetContrast());
            player2.SetPreBufferTime(22);
            Assert.Equal(22, player.GetPreBufferTime());
        }
    }
}
