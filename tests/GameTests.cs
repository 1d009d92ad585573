using Xunit;

public class GameTests {
	[Fact]
	public void ClampAngleWrapsOneTurnAndClamps() {
		Assert.Equal(-40f, CameraController.ClampAngle(-400, -90, 90));
		Assert.Equal(30f, CameraController.ClampAngle(390, -90, 90));
		Assert.Equal(-90f, CameraController.ClampAngle(-800, -90, 90));
		Assert.Equal(90f, CameraController.ClampAngle(200, -90, 90));
	}
}
