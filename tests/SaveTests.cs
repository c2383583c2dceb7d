// PPManager: the saved values, the audio setting, purchase marks and the debug reset and unlock.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks PPManager: its fields are read from PlayerPrefs when the session starts, and setPP
/// updates both the field and the prefs file, where each entry is a line "type\tkey\tvalue". It
/// also covers the audio setting, purchase marks, and the debug unlock and reset.
/// </summary>
public class SaveTests
{
	[Fact]
	public void SavedValuesAreReadAtStartAndWrittenToTheFile()
	{
		string strFile = Path.GetTempFileName();
		Play.Start(() => { PlayerPrefs.SetInt("ClearStgNum", 3); PlayerPrefs.SetInt("Review", 1); PlayerPrefs.SetInt("KakusiItem", 2); }, prefsFile: strFile);
		PPManager pp = PPManager.instance;
		Assert.Equal(3, pp.iClearStgNum);
		Assert.Equal(1, pp.iReviewFlg);
		Assert.Equal(2, pp.iKakusiItem);
		// setPP updates the cached field and writes the file at once, so the file already holds
		// the new value.
		pp.setPP("ClearStgNum", 4);
		pp.setPP("ClearFlg", 1);
		Assert.Equal(4, pp.iClearStgNum);
		Assert.Equal(1, pp.iClearFlg);
		Assert.Contains("int\tClearStgNum\t4", File.ReadAllLines(strFile));
		pp.setPP("EndingFlg", "NormalEnd");
		Assert.Contains("string\tEndingFlg\tNormalEnd", File.ReadAllLines(strFile));

		// With nothing saved, the audio setting reads as 1.
		pp.getPPAudioSetting();
		Assert.Equal(1, pp.iAudioSetting);
		pp.setPPAudioSetting(0);
		pp.getPPAudioSetting();
		Assert.Equal(0, pp.iAudioSetting);

		pp.setPPPurchase("noadactive");
		Assert.Equal("1", pp.getPPPurchase("noadactive"));
		// initPPPurchase clears the mark back to an empty string.
		pp.initPPPurchase("noadactive");
		Assert.Equal("", pp.getPPPurchase("noadactive"));
		File.Delete(strFile);
	}

	[Fact]
	public void DebugUnlockAndResetSetTheGalleryAndProgressKeys()
	{
		Play.Start(() => PlayerPrefs.SetInt("ClearStgNum", 5));
		Play.Send("PPManager", "debugAllKaihou");
		Assert.Equal("1111111", PlayerPrefs.GetString("ItemGeted"));
		Assert.Equal("1111", PlayerPrefs.GetString("ClearEndingNum"));
		Play.Send("PPManager", "debugAllReset");
		Assert.Equal("0000000", PlayerPrefs.GetString("ItemGeted"));
		Assert.Equal("0000", PlayerPrefs.GetString("ClearEndingNum"));
		// Reset deletes ClearStgNum outright, so the read falls back to the given default, -1.
		Assert.Equal(-1, PlayerPrefs.GetInt("ClearStgNum", -1));
	}
}
