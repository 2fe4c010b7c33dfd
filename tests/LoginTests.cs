/*
 * Runs the built example as a separate process to check its login screen. Each test uses a fresh
 * data folder, or a copy of one that has signed in once, and reads the printed screens and log.
 * The login server in this process records the code it sent for each number. The opening "wait
 * 2.1" lets the splash end; the returning-user test shows that the login or slam screen appears
 * only after that.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class LoginTests
{
    [Fact]
    public void TypingShowsTheCleanButton_WhichEmptiesTheField()
    {
        // screens[0] is taken after typing and screens[1] after the clean click.
        string[] screens = App.Screens(App.Run(App.NewData(), "wait 2.1", "type Account 138", "show", "click clean_btn", "show"));

        Assert.Contains("clean_btn", screens[0]);
        Assert.Contains("Account input=\"\"", screens[1]);
        Assert.DoesNotContain("clean_btn", screens[1]);
    }

    [Fact]
    public void CodeRequest_SendsTheNumber_AndCountsDownFrom60()
    {
        // Clicking shows 60 and, one second later, 59. After 60.2 s in all, the countdown is gone
        // and the button is back.
        string output = App.Run(App.NewData(), "wait 2.1", "type Account 13800138001", "click verificationCode_btn", "show", "wait 1", "show", "wait 59.2", "show");
        string[] screens = App.Screens(output);

        Assert.NotNull(LoginServer.CodeFor("13800138001"));
        Assert.Contains("code sent", output);
        Assert.Contains("countdown_txt text=\"60\"", screens[0]);
        Assert.DoesNotContain("verificationCode_btn", screens[0]);
        Assert.Contains("countdown_txt text=\"59\"", screens[1]);
        Assert.Contains("verificationCode_btn", screens[2]);
        Assert.DoesNotContain("countdown", screens[2]);
    }

    [Fact]
    public void CodeRequest_TakesOnlyANumberThatAPatternAccepts()
    {
        // The refused numbers have ten digits, a 144 prefix and twelve digits. The first screen
        // comes from clicking with an empty field, so the first four screens show no countdown.
        // "wait 60.5" lets each countdown end before the next click.
        string[] refused = { "1380013800", "14412345678", "135012345678" };
        string[] accepted = { "13912345678", "14512345678", "16612345678" };
        string[] screens = App.Screens(App.Run(App.NewData(), new[] { "wait 2.1", "click verificationCode_btn", "show" }
            .Concat(refused.Concat(accepted).SelectMany(n => new[] { "type Account " + n, "click verificationCode_btn", "show", "wait 60.5" })).ToArray()));

        Assert.All(screens.Take(4), s => Assert.DoesNotContain("countdown", s));
        Assert.All(screens.Skip(4), s => Assert.Contains("countdown_txt text=\"60\"", s));
        Assert.All(refused, n => Assert.Null(LoginServer.CodeFor(n)));
        Assert.All(accepted, n => Assert.NotNull(LoginServer.CodeFor(n)));
    }

    [Fact]
    public void SignIn_WithTheSentCode_OpensTheSlamScreen()
    {
        // SignIn runs the trailing "show" in the sign-in run, so screens[0] is taken after login.
        string screen = App.Screens(App.SignIn(App.NewData(), "13800138002", "show"))[0];

        Assert.Contains("Shot_btn", screen);
        Assert.DoesNotContain("login_btn", screen);
    }

    [Fact]
    public void SignIn_SendsNoCodeOfAnotherLength_AndLogsAWrongCode()
    {
        // The five- and seven-digit codes log nothing. Only the six-digit 000000 reaches the login
        // error, so exactly one match appears and the login screen stays.
        string output = App.Run(App.NewData(), "wait 2.1", "type Account 13800138003", "type verificationCode_Input 12345", "click login_btn", "wait 0.5",
            "type verificationCode_Input 1234567", "click login_btn", "wait 0.5", "type verificationCode_Input 000000", "click login_btn", "wait 0.5", "show");

        Assert.Single(Regex.Matches(output, "ERROR: 登录失败！！！ wrong code"));
        Assert.Contains("login_btn", App.Screens(output)[0]);
    }

    [Fact]
    public void ReturningUser_GoesFromTheSplashToTheSlamScreen()
    {
        // screens[0] is taken during the splash and screens[1] after it ends.
        string[] screens = App.Screens(App.Run(App.SignedInData(), "show", "wait 2.1", "show"));

        Assert.Contains("StartUI(Clone)", screens[0]);
        Assert.Contains("Shot_btn", screens[1]);
        Assert.DoesNotContain("login_btn", screens[1]);
    }
}
