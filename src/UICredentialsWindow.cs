/*
 * A credentials window that slides and fades. Opening activates it and tweens alpha to 1 and
 * position to zero; closing tweens alpha to 0 and position to anchoredTweenOffset, then
 * deactivates it. The back button forwards its clicks to OnBackButton.
 */
using System;
using Talteno.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICredentialsWindow : UIOpenableElement {
    public Action OnBackButton;
    public Button backButton;

    [Header("Settings")]
    public Vector2 anchoredTweenOffset = Vector2.zero;

    private RectTransform _rectTransform;

    public RectTransform rectTransform {
        get {
            if (_rectTransform == null) {
                _rectTransform = transform as RectTransform;
            }

            return _rectTransform;
        }
    }

    protected override void Init() {
        backButton.onClick.AddListener(() => { OnBackButton?.Invoke(); });
    }

    public override void Open(bool immidiate = false) {
        // The window is activated first so it is visible and can animate when the base Open runs.
        gameObject.SetActive(true);
        base.Open(immidiate);
    }

    public override void Close(bool immidiate = false) {
        AnimateOut(() => { gameObject.SetActive(false); });
        base.Close(immidiate);
    }

    protected override void OnDestroy() {
        backButton.onClick.RemoveAllListeners();
        base.OnDestroy();
    }

    protected override void AnimateIn(Action onComplete) {
        // The base completion runs only after the 0.3-second fade, while the slide runs alongside
        // it.
        canvasGroup.DOFade(1, 0.3f).OnComplete(() => base.AnimateIn(onComplete));
        rectTransform.DOAnchorPos(Vector2.zero, 0.3f);
    }

    protected override void AnimateOut(Action onComplete) {
        canvasGroup.DOFade(0, 0.3f).OnComplete(() => base.AnimateOut(onComplete));
        rectTransform.DOAnchorPos(anchoredTweenOffset, 0.3f);
    }
}
