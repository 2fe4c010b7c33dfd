/*
 * Checks startup: after 2.1 seconds the splash gives way to the login screen, and either the
 * Escape key or close_btn ends the program, so a later "show" prints no screen.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_ShowsTheSplash_ThenTheLoginScreen()
    {
        string[] screens = App.Screens(App.Run(App.NewData(), "show", "wait 2.1", "show"));

        Assert.Contains("StartUI(Clone)", screens[0]);
        Assert.DoesNotContain("login_btn", screens[0]);
        Assert.Contains("login_btn", screens[1]);
        Assert.Contains("verificationCode_btn", screens[1]);
        Assert.DoesNotContain("StartUI", screens[1]);
    }

    [Theory]
    [InlineData("key escape")]
    [InlineData("click close_btn")]
    public void EscapeOrTheCloseButton_EndsTheProgram(string command)
    {
        string output = App.Run(App.NewData(), "wait 2.1", command, "show");

        // A "show" handled by a running program prints a "[screen]" block, so its absence means
        // the program had already ended.
        Assert.DoesNotContain("[screen]", output);
    }
}
