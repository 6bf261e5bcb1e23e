using Xunit;

public class BootTests
{
	[Fact]
	public void SplashHandsOnToTheTitle()
	{
		string output = GameProcess.Run(null, "wait 6");
		GameProcess.AssertHas(output, "Steer or honk to start");
	}
}
