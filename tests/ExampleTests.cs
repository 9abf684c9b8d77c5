// The start (example/): the main scene runs and the menu shows the counters, the slots and the panels.
using Xunit;

public class ExampleTests : TestBase
{
    [Fact]
    public void StartShowsTheMenuAndAPressOpensTheSlotList()
    {
        MenuMain m = MenuMain.Instance;
        Assert.Equal(("0", "5", "3"), (m.coinsCountText.text, m.livesCountText.text, m.hintsCountText.text));
        Assert.Contains("Slot 1: new game", MainScene.Show());
        Assert.Contains("open: menuMain", MainScene.Show());

        MainScene.Press("MenuMain.showSetCurrSlot");

        Assert.Contains("open: menuSetSlot", MainScene.Show());
    }
}
