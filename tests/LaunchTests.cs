/*
 * Checks that a first start moves from the preloader to the welcome screen with a new 12-hex-digit
 * player id stored in a file under the session's data folder, and that a restart reloads that id.
 */
using System.IO;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void firstStartShowsWelcomeAndGetsPlayerId()
    {
        using (Server server = new Server())
        using (Session s = new Session(server.url))
        {
            Assert.Contains("screens: Preloader", s.screen());
            s.run("wait 6");
            Assert.StartsWith("screens: Welcome3D", s.screen());
            Assert.Matches("^[0-9a-f]{12}$", Sender.uid);
            Assert.StartsWith(s.data, Saver.userFilePath);
            Assert.True(File.Exists(Saver.userFilePath));
            s.restart();
            s.run("wait 6");
            Assert.Equal(Sender.uid, Saver.loadUserFromFile().uid);
        }
    }
}
