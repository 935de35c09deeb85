/*
 * Plays through the new-game menu and checks that the first level loads with the typed name as the
 * player name.
 */
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void NewGameFromTheMainMenuReachesTheFirstLevel()
    {
        Assert.Equal("MainMenu", Scene);
        Do("click NewGameButton", "type Ann", "click StartButton", "wait 3");
        Assert.Equal("testlevel", Scene);
        Assert.Equal("Ann", SaveGame.getPlayerName());
    }
}
