// Stg5 played from its start, through its own code, to its way out (Result): the ice, the key, the brother's
// room and its desk; after the normal end, the way out goes on through the hidden item23.
using UnityEngine;
using Xunit;

public class StoryStg5Tests
{
	static void Collider(string strName) { Play.Send("SceneManager", "setBgCollider", strName); }

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PlaysFromItsStartToResult(bool bNormalEndCleared)
	{
		// Prefs are seeded before start: ClearStgNum begins at 4 so the last assert can see it
		// become 5, and EndingFlg is NormalEnd only in the true row.
		Play.Start(() => {
			PlayerPrefs.SetInt("ClearStgNum", 4);
			if (bNormalEndCleared) PlayerPrefs.SetString("EndingFlg", "NormalEnd");
		});
		Play.Stage(5);
		Play.Wait(14);
		Stg5 stg = Play.Get<Stg5>();
		Play.Next();
		Play.Wait(0.1f);

		//台所の冷蔵庫で凍った塊（item9）
		Play.Click("Left");
		Collider("ZmReizouko");
		Collider("item09");
		Play.Next();
		Play.Next();
		Assert.Equal(new[] { "item9" }, stg.listStrItem);
		Play.Wait(0.1f);
		Play.Click("ZmBgCancel");

		//リビングの会話、塊を見て、エアコンを5度に上げる
		Play.Click("Right");
		Play.Wait(1.05f);
		Play.Next();
		Play.Next();
		Play.Wait(0.1f);
		Play.Click("ItemIcon_item9(Clone)");
		Play.Click("Tap");
		Play.Next();
		Play.Click("Tap");
		Collider("eakon");
		for (int i = 0; i < 5; i++) Collider("eakon_Up");
		Play.Click("ZmBgCancel");

		//4回移動すると氷が溶けて鍵（item10）、インターホン
		Play.Click("Right");
		Play.Click("Left");
		Play.Click("Left");
		Play.Click("Right");
		Play.Wait(1.05f);
		Play.Next();
		Play.Next();
		Assert.Equal(new[] { "item10" }, stg.listStrItem);
		Play.Wait(0.1f);
		Play.Next();
		Play.Wait(0.1f);
		Play.Next();
		Play.Wait(0.1f);

		//玄関のおばさん、二階の弟の部屋を鍵で開ける
		Play.Click("Right");
		Play.Click("Right");
		Collider("genkanCol");
		Play.Next();
		Play.Wait(0.1f);
		Collider("ToNikai");
		Assert.Equal(8, stg.iNowBg);
		Play.Click("ItemIcon_item10(Clone)");
		// The first ToOtouto, made with item10 selected, uses up the key and empties the list; the
		// second one enters the room, so the view becomes 10.
		Collider("ToOtouto");
		Play.Next();
		Assert.Empty(stg.listStrItem);
		Play.Wait(0.1f);
		Collider("ToOtouto");
		Assert.Equal(10, stg.iNowBg);
		Play.Wait(1.05f);
		Play.Next();
		Play.Wait(0.1f);

		//机のダイヤルを1010に合わせ、引き出しのポスター
		Collider("OtoutoHikidasiCol");
		Collider("hikidasi_lock");
		// Nine taps each on Num1 and Num3 are the inputs this test uses to set the dial named in
		// the comment above.
		for (int i = 0; i < 9; i++) Collider("Num1");
		for (int i = 0; i < 9; i++) Collider("Num3");
		Play.Wait(1.05f);
		Play.Next();
		Play.Wait(0.1f);
		Collider("Posuta");
		Collider("BgZmZm10_posuta");
		Play.Next();
		Play.Next();
		Play.Wait(3);

		if (bNormalEndCleared) {
			//ノーマルエンド後は引き出しの隠しアイテム（item23）まで
			Assert.Equal("Game", Application.loadedLevelName);
			Play.Click("ZmBgCancel");
			Collider("OtoutoHikidasiCol");
			Collider("item23");
			// Taking item23 sets the fourth of six KakusiItem flags, asserted as 000100, before
			// the talk that ends in Result.
			Assert.Equal("000100", PlayerPrefs.GetString("KakusiItem"));
			Play.Next();
			Play.Wait(3);
		}
		Assert.Equal("Result", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("ClearStgNum"));
		Play.NoErrors();
	}
}
