/*
 * Moves and resizes a UI element with DOTween. SetPosition moves it, optionally after reparenting;
 * SetSizeFromTransform fits a target size to initialSize's aspect ratio and applies the result as
 * uniform scale, not as sizeDelta. Both either jump at once or animate over 0.3 seconds with
 * InOutExpo, calling OnComplete when done. ResetToInitial kills running tweens and returns the
 * element to scale 1 and initialSize.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UISizeAndPosAnimator : MonoBehaviour 
{
    [Tooltip("Initial size of the object, will be used to calculate aspect ratio")]
    public Vector2 initialSize;
    public bool setInitialValuesOnStart = true;
    public RectTransform rectTransform{
        get{
            return transform as RectTransform;
        }
    }
    public float aspectRatio{
        get{
            return initialSize.x / initialSize.y;
        }
    }
    void Start()
    {
        if(setInitialValuesOnStart)
            rectTransform.sizeDelta = initialSize;
    }

    public void SetPosition(Vector3 position, Transform transformWhenMoving, System.Action OnComplete = null, bool immidiate = false){
        // SetParent with false keeps the local values, so the element's world position can jump
        // before the move starts.
        if(transformWhenMoving!=null)
            transform.SetParent(transformWhenMoving,false);
        SetPosition(position,OnComplete,immidiate);
    }
    public void SetPosition(Vector3 position, System.Action OnComplete = null, bool immidiate = false){
        if(immidiate){
            // Running tweens are killed first, so an earlier move can't keep pulling the element
            // after the jump.
            rectTransform.DOKill();
            rectTransform.position = position;
            OnComplete?.Invoke();
        }
        else
            rectTransform.DOMove(position,0.3f).SetEase(Ease.InOutExpo).OnComplete(()=>{
                OnComplete?.Invoke();    
            });
    }
    public void ResetToInitial(){
        rectTransform.DOKill();
        rectTransform.DOScale(Vector3.one,0.3f);
        rectTransform.sizeDelta = initialSize;
    }
    public void SetSizeFromTransform(Vector2 size, System.Action OnComplete = null, bool immidiate = false){
        // The target counts as wider when its width-to-height ratio exceeds initialSize's.
        // Example: initial 200x100 (2.0) and target 600x200 (3.0) is wider, so fittedSize is
        // 400x200 and scale is 2.
        var fittedSize = CalculateSize(size.x/size.y > aspectRatio,initialSize,size);
       
        // Uniform factor applied to every axis. Example: initial 200x100, target 300x300 is not
        // wider, fittedSize is 300x150, scale is 1.5.
        var scale = fittedSize.x/initialSize.x;

        if(immidiate){
            rectTransform.localScale = new Vector3(scale,scale,scale);
            OnComplete?.Invoke();
        }
        else
            rectTransform.DOScale(scale,0.3f).SetEase(Ease.InOutExpo).OnComplete(()=>{
                OnComplete?.Invoke();    
            });
    }

    /// <summary>
    /// Scales initialSize by a single factor so the result matches the target's width when not
    /// wider, or its height when wider. This keeps initialSize's aspect ratio, and the other axis
    /// always ends up within the target.
    /// </summary>
    public Vector2 CalculateSize(bool isWider, Vector2 initialSize, Vector2 size){

        Vector2 result = Vector2.zero;
        float m = 1;
        
        if(!isWider){
            m = size.x / initialSize.x;

            result.y = initialSize.y * m;
            result.x = size.x;
        }
        else{
            m = size.y / initialSize.y;
            result.x = initialSize.x * m;
            result.y = size.y;
        }

        return result;
    }
}
