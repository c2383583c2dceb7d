/*
 * Declares EnumBtnTarget inside the MyDT MonoBehaviour, listing eight target kinds such as
 * AppManager, Self and None.
 */
using UnityEngine;

namespace MyLib
{
    public class MyDT : MonoBehaviour
    {
        [System.Serializable]
        public enum EnumBtnTarget
        {
            AppManager,
            SceneManager,
            SocialManager,
            Other,

            Self,
            Parrent,
            BgScript,
            None,
        }
    }
}
