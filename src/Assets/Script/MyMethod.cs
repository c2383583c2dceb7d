/*
 * Static helpers for Unity game objects: rounding, setting local transform values and reparenting,
 * instantiating prefabs, acting on every active object with a given tag, clearing an object's
 * properties by reflection, and filling a button component's call settings. The tag helpers look
 * objects up afresh on each call and finish with an asset unload.
 */
using System.Reflection;
using UnityEngine;
using MyLib;

namespace MyLib
{
public class MyMethod : MonoBehaviour
{
	/// <summary>
	/// Rounds half away from zero to iDigits decimal places by scaling, shifting by 0.5 toward the
	/// value's sign and truncating. Example: 1.25 with 1 digit gives Floor(12.5 + 0.5) / 10 = 1.3,
	/// and -1.25 gives Ceiling(-12.5 - 0.5) / 10 = -1.3.
	/// </summary>
	public static double ToHalfAdjust( double dValue, int iDigits )
	{

        double dCoef = System.Math.Pow( 10, iDigits );

        // Zero takes the Ceiling branch and stays zero.
        return dValue > 0 ? System.Math.Floor( ( dValue * dCoef ) + 0.5 ) / dCoef :

                   System.Math.Ceiling( ( dValue * dCoef ) - 0.5 ) / dCoef;

    }

#region transformメソッド

/*ゲームオブジェクトのスケール調整*/
public static void setLocalScale(ref GameObject goObj,Vector3 v3Scale){
    goObj.transform.localScale = v3Scale;
}
/*ゲームオブジェクトの位置調整*/
public static void setLocalPosition(ref GameObject goObj,Vector3 v3Pos){
    goObj.transform.localPosition = v3Pos;
}
/*ゲームオブジェクトの回転*/
public static void setLocalRotate(ref GameObject goObj,Vector3 v3Rotate){
    // v3Rotate holds Euler angles in degrees.
    goObj.transform.localRotation = Quaternion.Euler(v3Rotate);
}

/*親子おきかえ*/
public static void setParrent(ref GameObject goChild, ref GameObject goParrent, Vector3 v3Scale, Vector3 v3Pos){
    setParrentExec( ref goChild,  ref goParrent, v3Scale,  v3Pos);
}
/*親子おきかえ*/
public static void setParrent(ref GameObject goChild, ref GameObject goParrent){
    // The child's local position is read before reparenting and written back afterwards. Because
    // assigning a parent keeps the world position, this leaves the child at the same offset from
    // its new parent, with its scale reset to one.
    setParrentExec( ref goChild,  ref goParrent, Vector3.one,  goChild.transform.localPosition);
}
/*親子おきかえ*/
public static void setParrentExec(ref GameObject goChild, ref GameObject goParrent, Vector3 v3Scale, Vector3 v3Pos){
    // Scale and position are set after the parent change so they are interpreted in the new
    // parent's space.
    goChild.transform.parent = goParrent.transform;
    setLocalScale(ref goChild, v3Scale);
    setLocalPosition(ref goChild, v3Pos);
}

#endregion

#region instantiate

public static GameObject setInstantiate(ref GameObject goPrefab){
    return Object.Instantiate(goPrefab);
}
public static GameObject setInstantiate(string strPrefabPath){
    Debug.Log ("生成パス:"+strPrefabPath);
    // The path is relative to a Resources folder. The clone is cast with as, so the result is null
    // if the asset is not a GameObject.
    return Object.Instantiate(Resources.Load(strPrefabPath)) as GameObject;
}

#endregion

#region gameObject&componeentメソッド

    /*タグ一括アクション*/
    public static void setOffTag(string strArg){
        // FindGameObjectsWithTag returns only active objects.
        GameObject[] goTagObjArr = GameObject.FindGameObjectsWithTag(strArg);
        foreach (GameObject item in goTagObjArr){
            item.SetActive(false);
        }
    	Resources.UnloadUnusedAssets ();
    }
    public static void setOnTag(string strArg){
        GameObject[] goTagObjArr = GameObject.FindGameObjectsWithTag(strArg);
        foreach (GameObject item in goTagObjArr){
            item.SetActive(true);
        }
    	Resources.UnloadUnusedAssets ();
    }
    public static void setDestroyTag(string strArg){
        GameObject[] goTagObjArr = GameObject.FindGameObjectsWithTag(strArg);
        foreach (GameObject item in goTagObjArr){
            GameObject.Destroy(item);
        }
        Resources.UnloadUnusedAssets ();
    }
    //tweenAlhpaアクション
    public static void setTweenTag(string strArg){
        GameObject[] goTagObjArr = GameObject.FindGameObjectsWithTag(strArg);
        foreach (GameObject item in goTagObjArr){
            TweenAlpha tmepTweenAlpha = item.GetComponent<TweenAlpha>();
            // Rewinds the tween and then enables it, so it replays from its start.
            tmepTweenAlpha.ResetToBeginning();
            tmepTweenAlpha.enabled = true;
        }
        Resources.UnloadUnusedAssets ();
    }
    public static void setTweenLongTag(string strArg){
        GameObject[] goTagObjArr = GameObject.FindGameObjectsWithTag(strArg);
        foreach (GameObject item in goTagObjArr){
            // Destroy takes effect at the end of the frame, so the old and new components coexist
            // until then. The new one fades alpha from 1 to 0 over 5 seconds.
            Object.Destroy(item.GetComponent<TweenAlpha>());
            TweenAlpha tmepTweenAlpha = item.AddComponent<TweenAlpha>();
            tmepTweenAlpha.duration = 5.0f;
            tmepTweenAlpha.from = 1.0f;
            tmepTweenAlpha.to = 0.0f;
            tmepTweenAlpha.enabled = true;
        }
        Resources.UnloadUnusedAssets ();
    }
    /*TweenPositionアクション*/
    public static void setTweenPTag(string strArg){
        GameObject[] goTagObjArr = GameObject.FindGameObjectsWithTag(strArg);
        foreach (GameObject item in goTagObjArr){
            TweenPosition tmepTweenPosition = item.GetComponent<TweenPosition>();
            tmepTweenPosition.ResetToBeginning();
            tmepTweenPosition.enabled = true;
        }
        Resources.UnloadUnusedAssets ();
    }
    public static void stopTweenPTag(string strArg){
        GameObject[] goTagObjArr = GameObject.FindGameObjectsWithTag(strArg);
        foreach (GameObject item in goTagObjArr){
            TweenPosition tmepTweenPosition = item.GetComponent<TweenPosition>();
            tmepTweenPosition.ResetToBeginning();
            // Rewound and disabled, so each object holds the tween's start state until it is
            // enabled again.
            tmepTweenPosition.enabled = false;
        }
        Resources.UnloadUnusedAssets ();
    }
    /*TweenAlpha再生命令*/
    public static void resetTweenTag(string strArg){
        GameObject[] goTagObjArr = GameObject.FindGameObjectsWithTag(strArg);
        foreach (GameObject item in goTagObjArr){
            TweenAlpha tmepTweenAlpha = item.GetComponent<TweenAlpha>();
            tmepTweenAlpha.ResetToBeginning();
        }
        Resources.UnloadUnusedAssets ();
    }
    public static void resetReverseTweenTag(string strArg){
        GameObject[] goTagObjArr = GameObject.FindGameObjectsWithTag(strArg);
        foreach (GameObject item in goTagObjArr){
            TweenAlpha tmepTweenAlpha = item.GetComponent<TweenAlpha>();
            tmepTweenAlpha.PlayReverse();
        }
        Resources.UnloadUnusedAssets ();
    }
    public static void setPlayForwardTweenTag(string strArg){
        GameObject[] goTagObjArr = GameObject.FindGameObjectsWithTag(strArg);
        foreach (GameObject item in goTagObjArr){
            TweenAlpha tmepTweenAlpha = item.GetComponent<TweenAlpha>();
            tmepTweenAlpha.PlayForward();
        }
        Resources.UnloadUnusedAssets ();
    }

#endregion

#region リフレクション

    //プロパティのGameObjectを検索して、nullかそれ以外で処理を切り替え
    public static void _InstantiateObjectSDestroy<T>(ref T TargetClass)
    {
        // Walks the public properties of the object's runtime type. Every non-null property is set
        // to null, and a property typed GameObject has its object destroyed first.
        PropertyInfo[] properties = TargetClass.GetType().GetProperties();
        foreach (PropertyInfo property in properties)
        {
            if (null != property.GetValue(TargetClass, null))
            {
                if (typeof(GameObject) == property.PropertyType)
                {
                    if (null != property)//	前の処理でInstanceの情報を保持しているので、配列が埋まっていない可能性を抑えている
                    {
                        Destroy(property.GetValue(TargetClass, null) as GameObject);
                    }
                }
                property.SetValue(TargetClass, null, null);
            }
        }
    }


#endregion


#region ボタントリガー登録メソッド

//btnTrigerセット
public static void setBm(ref GameObject goTarget, string strFuncName, MyDT.EnumBtnTarget BtnTarget = MyDT.EnumBtnTarget.SceneManager, string[] strArrArg = null, bool bWait = false){
    // setBm passes its own parameters by ref, so the clearing at the end of setBmExec affects only
    // those copies and not the caller's variables.
    setBmExec(ref goTarget, ref strFuncName, ref BtnTarget, ref strArrArg, ref bWait);
}
//btnTrigerセット
public static void setBmExec(ref GameObject goTarget, ref string strFuncName, ref MyDT.EnumBtnTarget BtnTarget, ref string[] strArrArg, ref bool bWait){
    // A null function name leaves the button component untouched.
    if(strFuncName == null){
        return;
    }

    // goTarget must already carry a BtnMng component.
    BtnMng btnMng = goTarget.GetComponent<BtnMng>();
    btnMng.strFuncName = strFuncName;
    btnMng.BtnTarget = BtnTarget;

    // A null argument list is stored as an empty array, so BtnMng never receives null from here.
    if ( strArrArg != null) {
        btnMng.strArrArg = strArrArg;
    } else {
        btnMng.strArrArg  = new string[0];
    }
    
    btnMng.bWait = bWait;

    // From here the ref parameters are cleared, so a direct caller of setBmExec finds its function
    // name, argument array and wait flag reset after the call.
    btnMng = null;

    /*リーク対策メモリクリア*/
    strFuncName = null;
    strArrArg = null;
    bWait = false;
}

#endregion



}

}
