/*
 * On Awake, creates a sibling proxy object and passes it this button's rect transform, click
 * animation and animator.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GartaLio.UI
{
    public partial class CUIButton : MonoBehaviour
    {
        private void Awake()
        {
            GameObject buttonProxy = new GameObject("Button - " + gameObject.name);
            buttonProxy.transform.SetParent(transform.parent);
            // SetParent appends the proxy last; moving it to this button's index pushes the button
            // one place later, so the proxy sits just before it.
            buttonProxy.transform.SetSiblingIndex(transform.GetSiblingIndex());
            buttonProxy.AddComponent<CUIButtonProxy>().SetData(transform as RectTransform, _onClickAnimationKick, GetComponent<CUIAnimator>());
        }
    }
}
