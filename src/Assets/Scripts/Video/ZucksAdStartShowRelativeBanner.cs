using UnityEngine;
using ZucksAdNetwork;
using ZucksAdNetwork.Common;

/// <summary>
/// シーンに配置することでバナーを表示するコンポーネント.
/// </summary>
public class ZucksAdStartShowRelativeBanner : ZucksAdNetworkBanner
{

    void Awake ()
    {
        DontDestroyOnLoad (this);
    }

    // Use this for initialization
    void Start ()
    {
    }
    
    /// <summary>
    /// ゲームオブジェクトが破棄されたら広告も非表示にする.
    /// </summary>
    private void OnDestroy () 
    {
        Hide ();
    }
}
