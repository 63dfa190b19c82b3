using Xunit;

public class GalleryTests : GameTest
{
	[Fact]
	public void Job08_GalleryShowsUnlockedImagesAndTheirStills()
	{
		UserData.SetGalleryImageEnable(3);
		Start();
		Tap("Layout_Title(Clone)/Gallery");
		Assert.True(Shown("Layout_Gallery(Clone)/OpenImages/Image3"));
		Tap("Layout_Gallery(Clone)/Stills/Still3");
		// Still3 is shown when the gallery opens, and a tap on it hides it.
		Assert.False(Shown("Layout_Gallery(Clone)/Stills/Still3"));
		Tap("Layout_Gallery(Clone)/OpenImages/Image3");
		Assert.True(Shown("Layout_Gallery(Clone)/Stills/Still3"));
		Tap("Layout_Gallery(Clone)/Stills/Still3");
		Assert.False(Shown("Layout_Gallery(Clone)/Stills/Still3"));
		Tap("Layout_Gallery(Clone)/ToTitleButoon");
		Assert.Null(Obj("Layout_Gallery(Clone)"));
		Assert.NotNull(Obj("Layout_Title(Clone)"));
	}
}
