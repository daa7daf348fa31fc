/*
 * Ties a UI panel's input to its animator. IsOpen reads and writes the animator's IsOpen
 * parameter. On every frame, the canvas group accepts clicks and blocks raycasts only while the
 * base layer is in the Open state. Awake also zeroes the rect's offsets so the panel fills its
 * anchors.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    Animator _animator;
    CanvasGroup _canvasGroup;

    public bool IsOpen
    {
        get { return _animator.GetBool("IsOpen"); }
        set { _animator.SetBool("IsOpen",value); }
    }
    public void Awake()
    {
        _animator = GetComponent<Animator>();
        _canvasGroup = GetComponent<CanvasGroup>();

        RectTransform rect = GetComponent<RectTransform>();
        rect.offsetMax = rect.offsetMin = new Vector2();

    }

    public void Update()
    {
        AnimatorStateInfo currentState = _animator.GetCurrentAnimatorStateInfo(0);

        if (!currentState.IsName("Open"))
        {
            _canvasGroup.blocksRaycasts = _canvasGroup.interactable = false;
        }
        else
        {
            _canvasGroup.blocksRaycasts = _canvasGroup.interactable = true;

        }
    }
}
