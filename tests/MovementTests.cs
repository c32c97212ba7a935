using UnityEngine;
using Xunit;

public class MovementTests : Scene
{
	[Fact]
	public void BobGoesDownToMinHeightThenUpToMaxHeight()
	{
		Box(0, 0, 0, 2, layer: 8);
		Bob bob = Make<Bob>(0, 5, 0);
		bob.layerMask = Mask(1 << 8);
		bob.minHeight = 3;
		bob.maxHeight = 6;
		Run(3);
		Assert.False(bob.goingDown);
		Assert.Equal(4, bob.transform.position.y, 3);
		Run(5);
		Assert.True(bob.goingDown);
		Assert.Equal(7, bob.transform.position.y, 3);
	}
}
