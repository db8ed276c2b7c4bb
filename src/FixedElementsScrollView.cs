/*
 * Lays out child elements in a scrolling grid with a fixed column count and sizes the grid content
 * so that _viewportRows rows fill the visible viewport height. OnValidate passes inspector edits
 * to the AutoGridLayout, and each added element triggers a content resize.
 */
using UnityEngine;
using UnityEngine.UI;

public class FixedElementsScrollView : MonoBehaviour {
    [SerializeField]
    protected int _columns = 1;

    [SerializeField]
    protected int _viewportRows = 1;

    [SerializeField]
    protected Vector2 _spacing;

    [SerializeField]
    protected RectOffset _padding;

    [SerializeField]
    private ScrollRect scrollRect;

    [SerializeField]
    private AutoGridLayout autoGrid;

    public float columnUnit {
        get { return 1.0f / _columns; }
    }

    private RectTransform _rectTransform;

    public RectTransform rectTransform {
        get {
            if (_rectTransform == null) {
                _rectTransform = transform as RectTransform;
            }

            return _rectTransform;
        }
    }

    /// <summary>
    /// Column and row counts are clamped to at least 1, which keeps the divisions in columnUnit and
    /// UpdateContentDimensions away from zero.
    /// </summary>
    private void OnValidate() {
        if (_columns <= 0) _columns = 1;
        if (_viewportRows <= 0) _viewportRows = 1;
        (autoGrid.transform as RectTransform).anchoredPosition = Vector2.zero;
        autoGrid.columnCount = _columns;
        autoGrid.rowCount = _viewportRows;
    }

    public T AddElement<T>() {
        if (scrollRect.content == null) {
            return default(T);
        }

        // The new object is named after the content's current child count, so the first added
        // element is named "0".
        var go = new GameObject(scrollRect.content.childCount.ToString(), typeof(T));
        AddElement(go);
        return go.GetComponent<T>();
    }

    public void AddElement(GameObject element) {
        if (scrollRect.content == null) {
            return;
        }

        element.transform.SetParent(scrollRect.content);
        element.transform.localScale = Vector3.one;
        UpdateContentDimensions();
    }

    public void Remove(GameObject go) {
        Destroy(go);
    }

    private void UpdateContentDimensions() {
        if (scrollRect.content == null) {
            return;
        }

        // Example: 7 children in 3 columns gives ceil(7/3) = 3 rows; with a 300-unit viewport and
        // 2 viewport rows, the content becomes 3 * 300 / 2 = 450 units tall. An empty grid still
        // counts as one row.
        float rows = Mathf.Ceil(Mathf.Max(1, autoGrid.transform.childCount) / (float) _columns);
        float viewportHeight = scrollRect.viewport != null ? scrollRect.viewport.rect.height : rectTransform.rect.height;
        float contentHeightFloat = rows * viewportHeight / _viewportRows;
        float viewportWidth = scrollRect.viewport != null ? scrollRect.viewport.rect.width : rectTransform.rect.width;
        (autoGrid.transform as RectTransform).sizeDelta = new Vector2(viewportWidth, contentHeightFloat);
        autoGrid.spacing = _spacing;
        autoGrid.padding = _padding;
    }
}
