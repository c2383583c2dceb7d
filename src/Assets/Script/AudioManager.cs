/*
 * Keeps one persistent audio object that owns up to 48 named sound slots, each backed by its own
 * AudioSource added to this game object and a clip loaded from the Resources "Audio" folder.
 * Callers register a name with _SetData before any other call can find it. Play, fade, stop,
 * destroy and query calls then search the slots by exact name, by sound type, or across all slots.
 * Fade-ins and fade-outs run as coroutines, but only the one started last is tracked through a
 * shared handle and slot index, and the stop and destroy paths cancel that tracked fade when they
 * reach its slot or type. Destroying a slot frees it for reuse and unloads assets that are no
 * longer referenced.
 */
#pragma warning disable 0162, 0219

using UnityEngine;
using System.Collections;
using System;

//	*-----* [変更履歴] *-----*

#region [変更履歴]
//	v1.0.00	11/27 SE、NO_CUT_OFF機能、停止時間指定、サウンド毎に再生方法を決められる機能を追加
//			ボリューム調整機能を追加、セット方法、データ破棄を大幅に変更
//	v1.0.10	全面的にリファクタリング
#endregion


//	===================================================  *-----* 音声管理クラス (AudioManager.cs) *-----*　===================================================
public class AudioManager : MonoBehaviour
{
	//	*-----* static定数・列挙 変数 *-----*
	private const	int	    MAX_SOUND                       = 48;

	/// <summary>
	/// Handle of the fade coroutine started last, or null when none is tracked. Starting a fade on
	/// another slot replaces it, and the earlier coroutine keeps running untracked.
	/// </summary>
	private System.Collections.IEnumerator IE_Coroutine;


	//	*-----* プライベート 変数 *-----*
	private SoundClass[] C_SoundClass                       = new SoundClass[MAX_SOUND];

	/// <summary>
	/// Slot index of the tracked fade. MAX_SOUND means none, which is why the type-based paths
	/// check that it is below MAX_SOUND before indexing the slot array.
	/// </summary>
	private int    st_IECoroutineControlINDEX               = MAX_SOUND;

	/// <summary>
	/// Set by the first instance's Awake and null until then.
	/// </summary>
	private static AudioManager AudioManagerInstance        = null;//Singleton Instance
	/// <summary>
	/// Read-only access to the surviving instance. Callers get null if they read it before that
	/// Awake has run.
	/// </summary>
	public  static AudioManager instance//Singleton
	{
		get
		{
			return AudioManagerInstance;
		}
	}


	//	*-----* 音声クラス 変数 *-----*
	private class SoundClass                                //	サウンドクラスを作る
	{
		/// <summary>
		/// Group used by the type-based stop and destroy paths. NoType marks a freed or untyped
		/// slot.
		/// </summary>
		public enumSoundType    enSoundType                 = enumSoundType.NoType;
		/// <summary>
		/// Lookup key for every by-name call. It is null once the slot is freed.
		/// </summary>
		public string           SoundName                   = null;
		/// <summary>
		/// Null means the slot is free. Registration claims the first slot where this is null, and
		/// most searches test it before touching the clip.
		/// </summary>
		public AudioSource      ASource                     = null;
        /// <summary>
        /// When true, the unforced stop-all and destroy-all paths skip this slot. By-name and
        /// by-type calls do not read it.
        /// </summary>
        public bool             NotBatchControl             = false;
        /// <summary>
        /// Only the tracked slot's value is checked, when the fade handle is cancelled.
        /// </summary>
        public float            StopEffectVolume            = -1;//	音量を下げて止める途中の元のボリューム(途中でなければ-1)



		/// <summary>
		/// Repeats the field initializers. StopEffectVolume keeps its -1 default.
		/// </summary>
		public SoundClass()
		{
			enSoundType         = enumSoundType.NoType;
			SoundName           = null;
			ASource             = null;
            NotBatchControl     = false;
		}
	};

    //	*-----* 関数 *-----*
    //	コルーチン処理や、音声データを外部に持つクラスのインスタンス取得処理
    void Awake()//	コルーチン処理を完了した後もキャッシュデータが破棄されない場合があるので、削除する
    {
        // A second instance removes its whole game object and returns before creating slots, so
        // the first instance stays the only one.
        if (AudioManagerInstance != null) {
            Destroy(this.gameObject);
            return;
        }

        // Keeps the slots and their AudioSources alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
        AudioManagerInstance = this;

        // Every slot object is created here, so later loops read slot fields without checking the
        // slot itself for null.
        for (int i = 0; i < MAX_SOUND;i++ )C_SoundClass[i] = new SoundClass();//	サウンドクラスを0クリアする
    }

	void OnApplicationQuit()//	アプリ終了時、このゲームオブジェクト内のスクリプトをすべて破棄する → Instanceも破棄される
	{
		// The forced destroy-all frees every occupied slot, NotBatchControl ones included, before
		// the slot objects are dropped.
		_Destroy(true);

        for (int i = 0; i < MAX_SOUND; i++) C_SoundClass[i] = null;
	}
    


    //	*-----* 外部メソッド *-----*
	//	v1.0.30 全てのサウンド停止メソッド
	public void _ALLSoundStop()
	{
		// Picks the bool overload with true, so slots marked NotBatchControl stop too.
		_Stop (true);
	}

	//	v1.0.31 全てのデータ破棄メソッド
	public void _ALLSoundDestroy()
	{
		// Uses the same forced path for destruction, so every occupied slot is freed.
		_Destroy (true);
	}


    //	データセット処理
    public void _SetData(string SoundName,enumSoundType enumSelectSoundType = enumSoundType.NoType, bool NotBatchControl = false,float AuVolume = 1,bool LoopFlg = true)
    {
        // Registration must come before any other call for this name. SetSoundData describes the
        // duplicate and full-table cases.
        SetSoundData        (SoundName,enumSelectSoundType,NotBatchControl,AuVolume,LoopFlg);
    }
    public void _ChgLoopFlg(string SoundName, bool bLoopFlg)
    {
        ChgSELoopFlg (SoundName, bLoopFlg);
    }
    public void _Play(string SoundName)
    {
        PlaySound           (SoundName);
    }
    //	サウンドの音声を流す(時間で再生開始) 
    public void _PlayVolume(string SoundName, float fMinVol, float fMaxVol, float fTime, bool bPause = false)
    {
        // fMinVol and fMaxVol are volumes and fTime is in seconds. When bPause is true, the volume
        // is not set to fMinVol before Play, so the source starts at its current volume until the
        // first fade step.
        PlaySoundVolume(SoundName, fMinVol, fMaxVol, fTime,bPause);
    }
    public void _Stop(params string [] SoundName)
    {
        // Stops each named sound. NotBatchControl gives no protection to sounds named here.
        StopSound           (SoundName,enumSoundType.NoType,false);
    }
    public void _Stop(enumSoundType enumSelectSoundType, bool ForcedProcessFlg = false)
    {
        // Stops playing sounds of one type. The force flag is passed on, but this path does not
        // read it.
        StopSound(new string[0], enumSelectSoundType, ForcedProcessFlg);
    }
    public void _Stop(bool ForcedProcessFlg = false)
    {
        // With no names and NoType, this is the stop-all path: NotBatchControl slots keep playing
        // unless ForcedProcessFlg is true.
        StopSound(new string[0], enumSoundType.NoType, ForcedProcessFlg);
    }


    //  サウンドの音声を停止する(時間で音量が下がって停止する)  
    public void _StopEffect(string SoundName,float StopTime)
    {
        // StopTime is in seconds. Only a sound that is currently playing gets faded.
        StopSoundEffect     (SoundName, StopTime);
    }

    public void _Destroy(params string [] SoundName)
    {
        // Frees every slot whose name is listed, whatever its NotBatchControl flag.
        DestroySound(SoundName, enumSoundType.NoType, false);
    }
    public void _Destroy(enumSoundType enumSelectSoundType, bool ForcedProcessFlg = false)
    {
        // Frees the slots of one type that have a loaded clip. The force flag is not read on this
        // path.
        DestroySound(new string[0], enumSelectSoundType, ForcedProcessFlg);
    }
    public void _Destroy(bool ForcedProcessFlg = false)
    {
        // Destroy-all: NotBatchControl slots stay registered unless ForcedProcessFlg is true.
        DestroySound(new string[0], enumSoundType.NoType, ForcedProcessFlg);
    }

    /// <summary>
    /// Clip length in seconds, or 0 when the name is empty, unregistered or has no clip.
    /// </summary>
    public float _ReturnSoundLength (string SoundName)
    {
        return ReturnSoundLength    (SoundName);
    }
    /// <summary>
    /// Current volume, which during a fade is the fade's intermediate value. A failed lookup also
    /// returns 0, the same as a registered silent sound.
    /// </summary>
    public float _ReturnSoundVolume (string SoundName)
    {
        return ReturnSoundVolume    (SoundName);
    }
    //	*-----* 内部メソッド *-----*

    //	音声データ取得処理  
    private AudioClip AudioClipLoadRetrun (string SoundName)
    {
        // The path is relative to a Resources folder and has no extension. A missing asset gives
        // null, and play, fade, stop and length lookups skip slots whose clip is null.
        return Resources.Load("Audio/" + SoundName) as AudioClip;//	.wav,.ogg,.mp3,.aiff 読込み対応
    }

	//	データセット処理
    private void SetSoundData(string SoundName, enumSoundType enumSelectSoundType, bool NotBatchControl, float AuVolume, bool LoopFlg)
	{
		//	キーワードが生成済みか判定
		for(int i=0; i<MAX_SOUND; i++)
		{
			//	同一キーワード判定を行うと時間短縮できるが、音色違いのものはデータ量が増えるし、co-op時はキーが違っても音が被りやすくなるけど大丈夫かな
			if(SoundName == C_SoundClass[i].SoundName)return;//	手抜きですが
		}


		// Reached only for a name that is not yet registered; a name already present returns above
		// without updating its type, volume or loop. The first free slot is claimed, and when all
		// 48 are taken the name is dropped without notice.
		for(int i=0; i<MAX_SOUND; i++)
		{

			if(null == C_SoundClass[i].ASource)//	初期化時、後ろリストが埋まるので無駄にチェックの計算がかかるけど良しとする
			{
				C_SoundClass[i].SoundName			= SoundName;
				C_SoundClass[i].NotBatchControl		= NotBatchControl;
				C_SoundClass[i].enSoundType	        = enumSelectSoundType;//	現状 このパラメータしか使用してないので....

                // Each registration adds a separate AudioSource component to this one game object.
                C_SoundClass[i].ASource             = this.gameObject.AddComponent<AudioSource>();//	thisゲームオブジェクトにAudioSourceオブジェクトを動的に追加する

                C_SoundClass[i].ASource.Stop();
				C_SoundClass[i].ASource.clip		= AudioClipLoadRetrun(SoundName);

                // This is the level a later fade-out saves and restores.
                C_SoundClass[i].ASource.volume      = AuVolume;//	オーディオボリューム調整
				C_SoundClass[i].ASource.loop		= LoopFlg;
				break;//	抜ける必要ないのですが....
			}
		}


	}
    private void ChgSELoopFlg(string SoundName, bool bLoopFlg)
    {
        Debug.Log("ChgSELoopFlg => " + SoundName);
        //	データ全体からキーワード検索
        for (int i = 0; i < MAX_SOUND; i++)
        {
            if (SoundName == C_SoundClass[i].SoundName)
            {
                break;
            }
        }

    }

	//	再生処理
	private void PlaySound(string SoundName)
	{
		//	データ全体からキーワード検索
		for(int i=0; i<MAX_SOUND; i++)
		{
			// Only the first slot with this name is played. Calling Stop before Play restarts the
			// clip from the beginning if it was already playing.
			if((SoundName==C_SoundClass[i].SoundName) && (null != C_SoundClass[i].ASource.clip))
			{
                //	音声再生(既存スピーカーの音声を止めてから音声を流す)
                C_SoundClass[i].ASource.Stop();
                C_SoundClass[i].ASource.Play();

				break;//	抜ける必要ないのですが....
			}
		}
	}

	//	指定秒間サウンドの音量を上げる処理  
	private void PlaySoundVolume(string SoundName, float fMinVol, float fMaxVol, float fTime,bool bPause)
	{
		//	データ全体からキーワード検索
		for(int i=0; i<MAX_SOUND; i++)
		{
			if((SoundName==C_SoundClass[i].SoundName) && (null != C_SoundClass[i].ASource.clip))
			{
                // If this slot is in the middle of a fade-out, cancelling the fade restores its
                // saved volume first, which matters when bPause keeps the current volume.
                if (i == st_IECoroutineControlINDEX) StopIE_Coroutine();//	同じサウンドの動作中コルーチンを破棄する → 別のサウンドのものは最後まで動く(同時に複数起動することも可能)
                // Creating the enumerator does not run it. StartCoroutine below runs it up to its
                // first yield within this frame.
                IE_Coroutine = IE_PlaySoundVolume(i, fMinVol, fMaxVol, fTime,bPause);
                st_IECoroutineControlINDEX = i;//	現在動作中コルーチン 音声クラスのインデックス値を保持する

                StartCoroutine(IE_Coroutine);


				break;//	抜ける必要ないのですが....
			}
		}
	}
	/// <summary>
	/// Restarts the clip and moves its volume linearly from fMinVol to fMaxVol over fTime seconds,
	/// one step per frame. Example with min 0, max 1 and fTime 2: after 0.5 s the volume is 0 + 0.5
	/// * 1 / 2 = 0.25, and once 2 s have passed it is set to exactly 1 and the coroutine ends a
	/// frame later.
	/// </summary>
	private IEnumerator IE_PlaySoundVolume(int Index, float fMinVol, float fMaxVol, float fTime,bool bPause)
	{
        C_SoundClass[Index].ASource.Stop ();

        if (!bPause) {
            C_SoundClass [Index].ASource.volume = fMinVol;
        }
		C_SoundClass[Index].ASource.Play();


		float fTimer = 0;
		// May be negative, which turns this into a fade down while the clip plays.
		float fDiffVol = fMaxVol - fMinVol;

		while(true)
		{
			fTimer += Time.deltaTime;
			// With fTime 0 or less this is true on the first step, so the volume jumps straight to
			// fMaxVol and the division below never runs.
			if(fTime <= fTimer)
			{
				C_SoundClass[Index].ASource.volume = fMaxVol;
				yield return 0;
				break;
			}

			C_SoundClass[Index].ASource.volume = fMinVol + fTimer * fDiffVol / fTime;
			yield return 0;
		}
	}

    //	再生時間						
    private float ReturnSoundLength(string SoundName)
    {
        if (0 < SoundName.Length)
        {
            //	データ全体からキーワード検索
            for (int i = 0; i < MAX_SOUND; i++)
            {
                // ASource is checked before clip so that freed slots are never dereferenced.
                if ((null != C_SoundClass[i].ASource) && (null != C_SoundClass[i].ASource.clip) && (SoundName == C_SoundClass[i].SoundName))
                {
                    return C_SoundClass[i].ASource.clip.length;
                }
            }
        }

        return 0;//	length取得失敗時、0を返却する
    }
    //	ボリューム取得
    private float ReturnSoundVolume(string SoundName)
    {
        if (0 < SoundName.Length)
        {
            //	データ全体からキーワード検索
            for (int i = 0; i < MAX_SOUND; i++)
            {
                if ((null != C_SoundClass[i].ASource) && (null != C_SoundClass[i].ASource.clip) && (SoundName == C_SoundClass[i].SoundName))
                {
                    return C_SoundClass[i].ASource.volume;
                }
            }
        }

        return 0;//	取得失敗時、0を返却する
    }



	//	停止処理  
	private void StopSound(string [] SoundName, enumSoundType enumSelectSoundType = enumSoundType.NoType, bool ForcedProcessFlg = false)
	{
		// A non-empty name list takes precedence, and the type and force flag are then ignored.
		if(0 < SoundName.Length)//	引数のキーワードリスト数が0以上か調べる(キーワードを指定しているか)  
		{
            //	重複と未設定キーワードはチェックしていない
			for(int i=0; i < SoundName.Length; i++)
			{
				//	データ全体からキーワード検索
				for(int k=0; k<MAX_SOUND; k++)
				{
					// Every slot with a matching name is stopped, not only the first. A name
					// listed twice just stops the slot again.
					if((null != C_SoundClass[k].ASource) && (null != C_SoundClass[k].ASource.clip) && (SoundName[i]==C_SoundClass[k].SoundName))
					{
                        // Cancelling the tracked fade before Stop puts back the volume a fade-out
                        // had saved, so the next play starts at the original level.
                        if (k == st_IECoroutineControlINDEX)
                        {
                            StopIE_Coroutine();
                        }
                        C_SoundClass[k].ASource.Stop();
					}
				}
			}
		}
		else//	の場合、設定したキーワードに関係なくすべての要素を停止する 
		{
            //	停止サウンドタイプを指定している場合(指定していない場合はNoTypeが入る)
			if(enumSoundType.NoType != enumSelectSoundType)//	ENUM処理 
			{
                // The bounds test is needed because MAX_SOUND means no fade. The tracked fade is
                // cancelled only if its slot has the requested type.
                if ((MAX_SOUND > st_IECoroutineControlINDEX) && (enumSelectSoundType == C_SoundClass[st_IECoroutineControlINDEX].enSoundType))
                {

                    StopIE_Coroutine();
                }


                //	データ全体からキーワード検索
                for (int i = 0; i<MAX_SOUND; i++)
				{
					// Only playing sources are stopped. Neither NotBatchControl nor the force flag
					// is consulted for a type.
					if ((null != C_SoundClass[i].ASource) && (enumSelectSoundType == C_SoundClass[i].enSoundType) && (C_SoundClass[i].ASource.isPlaying))
					{							
						C_SoundClass[i].ASource.Stop();
					}
				}
			}
			else//	停止サウンドタイプのEnum値に値がない場合、全停止する
			{
                // Stop-all always cancels the tracked fade, even one on a NotBatchControl slot
                // that is then left playing.
                StopIE_Coroutine();

                //	データ全体からキーワード検索
                for (int i=0; i<MAX_SOUND; i++)
				{
					if((null != C_SoundClass[i].ASource) && (C_SoundClass[i].ASource.isPlaying))
					{
						// Example: a NotBatchControl slot survives _Stop() but stops with
						// _Stop(true).
						if(ForcedProcessFlg || (false == C_SoundClass[i].NotBatchControl))//	 ForcedProcessFlgとNotBatchControlをブール条件に持つ
						{							
							C_SoundClass[i].ASource.Stop();
						}
					}
				}
			}
		}
	}

    //  指定秒間サウンドの音量を下げて止める処理  
    private void StopSoundEffect(string SoundName,float StopTime)
    {
        //	データ全体からキーワード検索
        for (int i = 0; i < MAX_SOUND; i++)
        {
            // Only the first playing slot with this name is faded, and a stopped sound is left
            // alone.
            if ((null != C_SoundClass[i].ASource) && (null != C_SoundClass[i].ASource.clip) && (SoundName == C_SoundClass[i].SoundName) && (C_SoundClass[i].ASource.isPlaying))
            {
                // Cancelling a fade-out already running on this slot restores its original volume
                // first, so the new fade starts from that level and later restores it rather than
                // a half-faded one.
                if (i == st_IECoroutineControlINDEX) StopIE_Coroutine();//	同じサウンドの動作中コルーチンを破棄する → 別のサウンドのものは最後まで動く(同時に複数起動することも可能)
                IE_Coroutine = IE_StopSoundEffect(i, StopTime);
                st_IECoroutineControlINDEX = i;//	現在動作中コルーチン 音声クラスのインデックス値を保持する

                StartCoroutine(IE_Coroutine);


                break;//	抜ける必要ないのですが....
            }
        }
    }
    //	内部メソッド : コルーチンを外部から破棄する処理
    public void _StopIE_Coroutine()
    {
        // Lets callers cancel the tracked fade. It cannot reach fades whose handle was already
        // replaced.
        StopIE_Coroutine();
    }
    private void StopIE_Coroutine()
    {
        // With no tracked coroutine, the index and saved volume are left as they are.
        if(null != IE_Coroutine)
        {
            StopCoroutine       (IE_Coroutine);
            // A fade-in leaves StopEffectVolume at -1, so cancelling a fade-in keeps whatever
            // volume it had reached.
            if (0 <= C_SoundClass[st_IECoroutineControlINDEX].StopEffectVolume)//	音量を下げて止める途中ならボリュームを元に戻す
            {
                C_SoundClass[st_IECoroutineControlINDEX].ASource.volume = C_SoundClass[st_IECoroutineControlINDEX].StopEffectVolume;
                C_SoundClass[st_IECoroutineControlINDEX].StopEffectVolume = -1;
            }
            IE_Coroutine                 = null;
            // Reset to the no-fade value so that later index comparisons fail.
            st_IECoroutineControlINDEX   = MAX_SOUND;//	リセット
        }
    }
    /// <summary>
    /// Fades the volume linearly from its current value to 0 over StopTime seconds, then stops the
    /// clip and restores the original volume, so the next Play is at the old level. Example: with
    /// volume 0.8 and StopTime 2, after 0.5 s the remaining 1.5 s gives 1.5 * 0.8 / 2 = 0.6.
    /// </summary>
    private IEnumerator IE_StopSoundEffect(int Index, float StopTime)
    {
        float fStopTime = StopTime;
        float fVol = C_SoundClass[Index].ASource.volume;//	オリジナルのボリュームを取得しておく
        // Stored so that StopIE_Coroutine can restore it if this fade is cancelled partway.
        C_SoundClass[Index].StopEffectVolume = fVol;
        while (true)
        {
            fStopTime = fStopTime - Time.deltaTime;
            // With StopTime 0 or less the first step lands here, so the sound is silenced and
            // stopped without dividing by StopTime.
            if (fStopTime <= 0)
            {
                fStopTime                           = 0;//	指定秒が0以下のときは、音声停止直前のボリュームを下限値とする(残さない)
                C_SoundClass[Index].ASource.volume  = fStopTime;
                yield return 0;
                break;
            }

            C_SoundClass[Index].ASource.volume  = fStopTime * fVol / StopTime;
            yield return 0;
        }

        // Runs one frame after the volume reached 0.
        C_SoundClass[Index].ASource.Stop();
        C_SoundClass[Index].ASource.volume = fVol;//	ボリュームを元に戻す
        C_SoundClass[Index].StopEffectVolume = -1;
    }

    //	破棄処理  
    private void DestroySound(string[] SoundName, enumSoundType enumSelectSoundType = enumSoundType.NoType, bool ForcedProcessFlg = false)
    {
        // As in StopSound, a non-empty name list takes precedence over the type and force flag.
        if (0 < SoundName.Length)//	引数のキーワードリスト数が0以上か調べる(キーワードを指定しているか)  
        {
            //	重複と未設定キーワードはチェックしていない
            for (int i = 0; i < SoundName.Length; i++)
            {
                //	データ全体からキーワード検索
                for (int k = 0; k < MAX_SOUND; k++)
                {
                    // Every slot with a matching name and a loaded clip is freed.
                    if ((null != C_SoundClass[k].ASource) && (null != C_SoundClass[k].ASource.clip) && (SoundName[i] == C_SoundClass[k].SoundName))
                    {
                        if (k == st_IECoroutineControlINDEX)
                        {
                            StopIE_Coroutine();
                        }

                        RefreshAudioSource(k);
                    }
                }
            }
        }
        else//	の場合、設定したキーワードに関係なくすべての要素を破棄する 
        {
            if (enumSoundType.NoType != enumSelectSoundType)//	ENUM処理 
            {
                if ((MAX_SOUND > st_IECoroutineControlINDEX) && (enumSelectSoundType == C_SoundClass[st_IECoroutineControlINDEX].enSoundType))
                {

                    StopIE_Coroutine();
                }


                if (0 < C_SoundClass.Length)
                {
                    //	データ全体からキーワード検索
                    for (int k = 0; k < MAX_SOUND; k++)
                    {
                        // Destroying by type ignores NotBatchControl and requires a loaded clip,
                        // so a slot whose clip failed to load stays registered.
                        if ((null != C_SoundClass[k].ASource) && (null != C_SoundClass[k].ASource.clip) && (enumSelectSoundType == C_SoundClass[k].enSoundType))
                        {
                            RefreshAudioSource(k);
                        }
                    }
                }
            }
            else//	停止サウンドタイプのEnum値に値がない場合、全破棄する
            {
                StopIE_Coroutine();

                //	データ全体からキーワード検索
                for (int k = 0; k < MAX_SOUND; k++)
                {
                    // Only ASource is checked here, so slots with a missing clip are freed as
                    // well.
                    if ((null != C_SoundClass[k].ASource))
                    {
                        if (ForcedProcessFlg || (false == C_SoundClass[k].NotBatchControl))//	ForcedProcessFlg(強制処理フラグがONならfalse = C_SoundClass[k].NotBatchControlを見ることなくtrueが返る)とNotBatchControlをブール条件に持つ
                        {
                            RefreshAudioSource(k);
                        }
                    }
                }
            }
        }


        // Runs once after every destroy call, whichever branch was taken, releasing clips that no
        // source references any more.
        Resources.UnloadUnusedAssets();//	ゲーム動作中常に参照されるオブジェクトでアセットをロードしていたので、参照が浅くなる(むしろ深い?)度に再ロードする
    }
    /// <summary>
    /// Frees a slot. Afterwards its ASource is null, so SetSoundData can reuse it and the searches
    /// that check ASource skip it.
    /// </summary>
    private void RefreshAudioSource(int Index)
    {
        if (Index < C_SoundClass.Length)
        {
            C_SoundClass[Index].ASource.Stop();
            C_SoundClass[Index].SoundName = null;
            C_SoundClass[Index].enSoundType = enumSoundType.NoType;
            Destroy(C_SoundClass[Index].ASource);

            C_SoundClass[Index].ASource.clip = null;
            Destroy(C_SoundClass[Index].ASource);
            C_SoundClass[Index].ASource = null;             //	GCが持ってるから、持ってるクラスの参照を止める処理
        }
    }

    /// <summary>
    /// The first slot with the name decides: if it is not playing, the search stops and false is
    /// returned. Unregistered names also give false.
    /// </summary>
    public bool  isPlaySound(string SoundName)
    {
        for (int i = 0; i < MAX_SOUND; i++)
        {
            if (null != C_SoundClass [i].SoundName)
            {
                if (SoundName == C_SoundClass[i].SoundName)
                {
                    if (C_SoundClass[i].ASource.isPlaying)
                    {
                        return true;
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Sets the first matching slot's volume. During a fade the coroutine overwrites it on its next
    /// step, and a fade-out restores the volume it saved when it began.
    /// </summary>
    public void chageVolume(string SoundName,float Volume)
    {
        for (int i = 0; i < MAX_SOUND; i++)
        {
            if (null != C_SoundClass[i].SoundName)
            {
                if (SoundName == C_SoundClass[i].SoundName)
                {
                    C_SoundClass[i].ASource.volume = Volume;
                    break;
                }
            }
        }
    }

}
