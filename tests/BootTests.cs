/*
 * Boots the game once through GameBoot.Ensure, then checks the boot log and the IoC container.
 * Startup must have logged no exception and each named init step, registered the social, overlay
 * and storyline services, asked for MainScene and logged the server time.
 */
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.IoC;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.Storyline;
using Xunit;

public class BootTests
{
    [Fact]
    public void J1_StartBringsUpTheServicesAndAsksForTheMainScene()
    {
        GameBoot.Ensure();

        Assert.DoesNotContain(GameBoot.BootLog, line => line.StartsWith("Exception"));
        // Each step must appear as a whole log line, prefixed "Log: ", not merely inside a longer
        // line.
        foreach (var step in new[] { "Initialize Config", "SubsceneManager", "SceneManager", "ScreenshotMaker" })
        {
            Assert.Contains("Log: " + step, GameBoot.BootLog);
        }
        Assert.True(IoCContainer.Contains<ISocialManager>());
        Assert.True(IoCContainer.Contains<IOverlieController>());
        Assert.True(IoCContainer.Contains<IStorylineScenariosManager>());
        Assert.Contains(GameBoot.BootLog, line => line.Contains("MainScene"));
        Assert.Contains(GameBoot.BootLog, line => line.Contains("Time on the server is now"));
    }
}
