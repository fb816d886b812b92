/*
 * Serialized settings for a button: the click animation that Awake hands to its proxy, and a
 * return time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GartaLio.UI
{
    [RequireComponent(typeof(Button))]
    [RequireComponent(typeof(CUIAnimator))]
    public partial class CUIButton : MonoBehaviour
    {
        [SerializeField]
        private CUIAnimation _onClickAnimationKick;
        [SerializeField]
        private float _returnTime;
    }
}
