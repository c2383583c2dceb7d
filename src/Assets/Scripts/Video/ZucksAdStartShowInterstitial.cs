/*
 * Interstitial ad component that outlives scene loads.
 */
using UnityEngine;
using ZucksAdNetwork;

/// <summary>
/// シーンに配置することでインタースティシャルを表示するコンポーネント.
/// </summary>
public class ZucksAdStartShowInterstitial : ZucksAdNetworkInterstitial
{
    private void Awake ()
    {
        // Keeps it alive across scenes, so a scene change does not trigger the hide in OnDestroy.
        DontDestroyOnLoad (this);
    }
    
    /// <summary>
    /// ゲームオブジェクトが破棄されたら広告も非表示にする.
    /// </summary>
    private void OnDestroy ()
    {
        HideInterstitial ();
    }
}
