/*
 * Places a column separator at a given x and keeps it hidden while Disabled or outside the current
 * crop bounds.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("")]
public class TrendTableCommonColumnSeparator : MonoBehaviour {

    private float mMeshWidth;
    private bool mDisabled;

    public bool Disabled {
        get { return mDisabled; }
        set { 
            mDisabled = value;
            gameObject.SetActive(!mDisabled);
        }
    }


    private void Awake() {
        mMeshWidth = gameObject.GetComponent<MeshFilter>().sharedMesh.bounds.size.x;
    }

    public void Initialize(float originPosition) {
        var pos = gameObject.transform.localPosition;
        pos.x = originPosition;
        gameObject.transform.localPosition = pos;
    }

    public void Suicide() {
        Destroy(gameObject);
    }

    /// <summary>
    /// Shows the separator only when 0 lies strictly inside the bounds' x range widened by half the
    /// mesh width on each side; once disabled, it stays hidden.
    /// </summary>
    public void Crop(TrendTableSmartBounds bounds) {
        if (Disabled) return;
        var bds = bounds.GetBounds(gameObject);
        gameObject.SetActive(0f > bds.min.x - mMeshWidth * 0.5f && 0f < bds.max.x + mMeshWidth * 0.5f);
    }
}
