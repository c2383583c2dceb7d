// Profile1..3 played through their own code: started from the Gallery, talked through, back to the Gallery.
using UnityEngine;
using Xunit;

public class StoryProfileTests
{
	[Fact]
	public void Profile1GoesBackToGallery() { PlayProfile(1); }

	[Fact]
	public void Profile2GoesBackToGallery() { PlayProfile(2); }

	[Fact]
	public void Profile3GoesBackToGallery() { PlayProfile(3); }

	/// <summary>
	/// Each Fact runs this same path with its own number; the ternary in the Get assert picks the
	/// matching component, so 2 checks Profile2 and 3 checks Profile3, proving that profile's own
	/// script is running in the Game scene.
	/// </summary>
	static void PlayProfile(int iProfileNum)
	{
		Play.Start();
		Play.Wait(7);
		Play.Click("GalleryBtn");
		Play.Wait(3);
		Play.Click("Profile" + iProfileNum + "Btn");
		Play.Wait(3);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.NotNull(iProfileNum == 1 ? Play.Get<Profile1>() : iProfileNum == 2 ? (Component)Play.Get<Profile2>() : Play.Get<Profile3>());
		// Once the profile is running, bProfileFlg is required to be false already.
		Assert.False(AppManager.instance.bProfileFlg);
		Play.Wait(7);
		Play.Next();
		Play.Next();
		Play.Wait(3);
		Assert.Equal("Gallery", Application.loadedLevelName);
		Play.NoErrors();
	}
}
