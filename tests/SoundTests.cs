// AudioManager: sounds set, played, ramped, stopped (by name, type, all, batch), faded and destroyed.
using UnityEngine;
using Xunit;

/// <summary>
/// Exercises AudioManager on three registered sounds: playing and stopping by name, by type and all
/// at once; volume ramps, fade-outs and volume changes; and destroying sounds. One sound is
/// registered so that the plain batch calls _Stop() and _Destroy() skip it, while _Stop(true) and
/// the _ALL calls still reach it.
/// </summary>
public class SoundTests
{
	static AudioManager Sounds()
	{
		Play.Start();
		Play.Wait(0.1f);
		AudioManager am = AudioManager.instance;
		am._SetData("bgm", enumSoundType.BGM, false, 1f, true);
		am._SetData("se", enumSoundType.SE, false, 0.5f, false);
		// Voice has the third argument true; the tests show that this sound outlives _Stop() and
		// _Destroy() but not _Stop(true), _ALLSoundStop or _ALLSoundDestroy.
		am._SetData("voice", enumSoundType.VOICE, true, 1f, true);
		return am;
	}

	[Fact]
	public void SoundsPlayAndStopByNameTypeAndAllButTheOnesOutOfBatch()
	{
		AudioManager am = Sounds();
		am._Play("bgm");
		am._Play("se");
		am._Play("voice");
		Assert.True(am.isPlaySound("bgm") && am.isPlaySound("se"));
		Assert.Equal(0.5f, am._ReturnSoundVolume("se"));
		// The clip is 1 second long, so the non-looping se has stopped by itself after 1.1
		// seconds.
		Assert.Equal(1f, am._ReturnSoundLength("se"));
		Play.Wait(1.1f);
		Assert.False(am.isPlaySound("se"));
		am._Stop();
		Assert.False(am.isPlaySound("bgm"));
		Assert.True(am.isPlaySound("voice"));
		am._Stop(true);
		Assert.False(am.isPlaySound("voice"));

		am._Play("bgm");
		am._Play("voice");
		am._Stop(enumSoundType.BGM);
		Assert.False(am.isPlaySound("bgm"));
		am._Stop("voice");
		Assert.False(am.isPlaySound("voice"));
		am._Play("voice");
		am._ALLSoundStop();
		Assert.False(am.isPlaySound("voice"));
	}

	[Fact]
	public void VolumeRampsUpFadesOutAndChanges()
	{
		AudioManager am = Sounds();
		// A ramp from 0 to 1 over 1 second is about 0.5 at the half-second mark.
		am._PlayVolume("bgm", 0f, 1f, 1f);
		Play.Wait(0.5f);
		Assert.InRange(am._ReturnSoundVolume("bgm"), 0.4f, 0.6f);
		Play.Wait(0.6f);
		Assert.Equal(1f, am._ReturnSoundVolume("bgm"));

		// The fade-out stops the sound after 1 second and then restores its volume to 1.
		am._StopEffect("bgm", 1f);
		Play.Wait(0.5f);
		Assert.InRange(am._ReturnSoundVolume("bgm"), 0.4f, 0.6f);
		Assert.True(am.isPlaySound("bgm"));
		Play.Wait(0.6f);
		Assert.False(am.isPlaySound("bgm"));
		Assert.Equal(1f, am._ReturnSoundVolume("bgm"));

		// a fade started on another sound lets this one's fade-out end
		am._Play("bgm");
		am._StopEffect("bgm", 1f);
		Play.Wait(0.5f);
		am._PlayVolume("voice", 0f, 1f, 1f);
		Play.Wait(0.6f);
		Assert.False(am.isPlaySound("bgm"));
		Assert.Equal(1f, am._ReturnSoundVolume("bgm"));

		// stopped in the middle of its fade-out, it plays again at its own volume
		am._Play("bgm");
		am._StopEffect("bgm", 1f);
		Play.Wait(0.5f);
		am._Stop("bgm");
		am._Play("bgm");
		Assert.Equal(1f, am._ReturnSoundVolume("bgm"));

		// chageVolume sets the volume that _ReturnSoundVolume reports.
		am.chageVolume("bgm", 0.3f);
		Assert.Equal(0.3f, am._ReturnSoundVolume("bgm"));
	}

	[Fact]
	public void SoundsAreDestroyedByNameTypeAndAllButTheOnesOutOfBatch()
	{
		AudioManager am = Sounds();
		am._Destroy("se");
		// A destroyed sound reports a length of 0.
		Assert.Equal(0f, am._ReturnSoundLength("se"));
		am._Destroy(enumSoundType.BGM);
		Assert.Equal(0f, am._ReturnSoundLength("bgm"));
		am._Destroy();
		Assert.Equal(1f, am._ReturnSoundLength("voice"));
		am._ALLSoundDestroy();
		Assert.Equal(0f, am._ReturnSoundLength("voice"));
		// A sound can be registered again after _ALLSoundDestroy, here with the default arguments,
		// and it plays.
		am._SetData("se", enumSoundType.SE);
		am._Play("se");
		Assert.True(am.isPlaySound("se"));
		Play.NoErrors();
	}
}
