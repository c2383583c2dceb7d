using UnityEngine;
using ZucksAdNetwork;

/// <summary>
/// シーンに配置することでバナーを表示するコンポーネント.
/// </summary>
public class ZucksAdStartShowBanner : ZucksAdNetworkBanner
{
    /// <summary>
    /// 初回更新の時にシーンに配置されていれば広告を表示する.
    /// </summary>
    private void Start ()
    {
        //ここで設定するパラメータはインスペクタから設定したものです。bannerSizeを設置した直後のものに差し替えたい時などにご利用下さい。
        base.Show(rect: null);
    }

    /// <summary>
    /// ゲームオブジェクトが破棄されたら広告も非表示にする.
    /// </summary>
    private void OnDestroy ()
    {
        Hide ();
    }
}
