/*
 * Draws one column of a bar graph as two stacked child boxes: a reception box sized by
 * ColumnData.GrayTime and a working box sized by the part of WorkingTime above GrayTime, both
 * scaled against TopYValue. The owner sets the public properties first. Start then flattens both
 * boxes at BasePosition and calls Refresh, so they grow into place. Refresh either writes the
 * targets directly or starts iTween value tweens. The tweens' string callbacks (greenUpdate,
 * receptionScaleUpdate and the rest) are methods of this class that copy each tweened value onto
 * the transforms or onto shader floats of the reception box's material.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;

public class WorkingBox : MonoBehaviour
{
    private const float AnimationTime = 1f;
    private const string GreenName = "_Green";
    private const string DarkGreenName = "_DarkGreen";
    private const string BlueName = "_Blue";
    private const string DarkBlueName = "_DarkBlue";
    private const string ScaleName = "_Scale";
    private const string ReceptionTimeBoxName = "ReceptionTimeBox";
    private const string WorkingTimeBoxName = "WorkingTimeBox";
    /// <summary>
    /// Zero Y scale is the starting size, so the boxes grow upward from flat; a zero height also
    /// hides the mesh renderers through the scale checks.
    /// </summary>
    private readonly Vector3 CollapsedScale =new Vector3(1f, 0, 1f);

    /// <summary>
    /// Given to the reception box's "MainBox" child the first time ReceptionRenderer is read; the
    /// shader floats set in Refresh go to that renderer's material.
    /// </summary>
    public Material DayBoxMaterial;

    private GameObject mReceptionTimeBox;
    private GameObject mWorkingTimeBox;
    private Renderer mReceptionRenderer;

    /// <summary>
    /// Found once by child name under this transform and then cached; if the child is missing, the
    /// .gameObject access throws.
    /// </summary>
    private GameObject ReceptionTimeBox
    {
        get
        {
            if (mReceptionTimeBox != null)
                return mReceptionTimeBox;
            
            mReceptionTimeBox = transform.Find(ReceptionTimeBoxName).gameObject;

            return mReceptionTimeBox;
        }
    }

    private GameObject WorkingTimeBox
    {
        get
        {
            if (mWorkingTimeBox != null)
                return mWorkingTimeBox;

            mWorkingTimeBox = transform.Find(WorkingTimeBoxName).gameObject;

            return mWorkingTimeBox;
        }
    }

	public bool UseAnimation { get; set; }
    /// <summary>
    /// The value that maps to full BaseScale; a value of 0 makes both scales 0 instead of dividing
    /// by zero.
    /// </summary>
    public float TopYValue { private get; set; }
    public bool ShowWorkTime { private get; set; }
    public bool BottomAligned { private get; set; }
    public Vector3 BasePosition { private get; set; }
    public float BaseScale { private get; set; }
    public float BaseRotation { private get; set; }
	/// <summary>
	/// Must be set before Start runs, because Start calls Refresh and every scale and colour ratio
	/// reads it.
	/// </summary>
	public DishGraphValue ColumnData { private get; set; }

    /// <summary>
    /// On first read, finds the "MainBox" mesh renderer among the reception box's children, gives
    /// it DayBoxMaterial and caches it; if no such child exists, it stays null and the search runs
    /// again on every read.
    /// </summary>
    private Renderer ReceptionRenderer
    {
        get
        {
            if (mReceptionRenderer != null)
                return mReceptionRenderer;

            var meshRenderers = ReceptionTimeBox.GetComponentsInChildren<MeshRenderer>();
            var objMeshRenderer = meshRenderers.FirstOrDefault(mr => mr.name == "MainBox");
            if (objMeshRenderer != null)
            {
                objMeshRenderer.material = DayBoxMaterial;
                mReceptionRenderer = objMeshRenderer.GetComponent<Renderer>();
            }

            return mReceptionRenderer;
        }
    }
    
    private Quaternion TargetRotation { get { return Quaternion.Euler(0f, BaseRotation, 0f); } }
    /// <summary>
    /// Fraction of BaseScale given by GrayTime over TopYValue; for example BaseScale 2, TopYValue
    /// 10 and GrayTime 4 give 0.8.
    /// </summary>
    private float ReceptionScale { get { return TopYValue == 0 ? 0 : BaseScale * (ColumnData.GrayTime/ TopYValue); } }
	/// <summary>
	/// Only the part of WorkingTime above GrayTime counts, and a WorkingTime below GrayTime gives
	/// 0; with the numbers above and WorkingTime 7, this is 2 × (7 − 4) / 10 = 0.6.
	/// </summary>
	private float WorkingScale { get { return TopYValue == 0 || ColumnData.WorkingTime < ColumnData.GrayTime ? 0 : BaseScale * ((ColumnData.WorkingTime - ColumnData.GrayTime) / TopYValue); } } 
    /// <summary>
    /// Unscaled box height, taken from the z size of the "MainBox" mesh bounds under the reception
    /// box, or 1 when that child is missing; it turns scales into offsets for stacking.
    /// </summary>
    private float BoxMeshHeight
    {
        get
        {
            var meshFilter = ReceptionTimeBox.GetComponentsInChildren<MeshFilter>().FirstOrDefault(mf => mf.name == "MainBox");
            return meshFilter == null ? 1 : meshFilter.mesh.bounds.size.z; 
        }
    }

    private float ReceptionHeight { get { return BoxMeshHeight * ReceptionScale; } }
    private float WorkingHeight { get { return BoxMeshHeight * WorkingScale; } }
    private Vector3 ReceptionTargetScale { get { return new Vector3(1, ReceptionScale, 1); } }
    /// <summary>
    /// The working box drops to zero height when ShowWorkTime is off, whatever WorkingScale is.
    /// </summary>
    private Vector3 WorkingTargetScale { get { return new Vector3(1, ShowWorkTime ? WorkingScale : 0, 1); } }

    /// <summary>
    /// Bottom-aligned columns sit at BasePosition; otherwise the stack hangs below it, so the
    /// reception box drops by both heights. With mesh height 1 and heights 0.8 and 0.6, y is base −
    /// 1.4 when top-aligned.
    /// </summary>
    private Vector3 ReceptionTargetPosition
    {
        get 
        {
            Vector3 offsetPosition = new Vector3(BasePosition.x, BasePosition.y + (BottomAligned ? 0 : -ReceptionHeight - (ShowWorkTime ? WorkingHeight : 0)), BasePosition.z);
            return offsetPosition;
        }
    }

    /// <summary>
    /// Bottom-aligned, the working box sits on top of the reception box, at base + 0.8 in the
    /// example. Top-aligned, it sits at base − 0.6 so its top meets BasePosition, or at base when
    /// work time is hidden.
    /// </summary>
    private Vector3 WorkingTargetPosition
    {
        get 
        {
            Vector3 offsetPosition = new Vector3(BasePosition.x, BasePosition.y + (BottomAligned ? ReceptionHeight : (ShowWorkTime ? -WorkingHeight : 0)), BasePosition.z);
            return offsetPosition;
        }
    }

	/// <summary>
	/// Snaps both boxes to the base position, flat scale and final rotation first, so the
	/// easeOutBack tween in Refresh animates from nothing up to the target sizes.
	/// </summary>
	public void Start()
	{
        ReceptionTimeBox.transform.localPosition = BasePosition;
        WorkingTimeBox.transform.localPosition = BasePosition;
        ReceptionTimeBox.transform.localScale = CollapsedScale;
        WorkingTimeBox.transform.localScale = CollapsedScale;
        ReceptionTimeBox.transform.localRotation = TargetRotation;
        WorkingTimeBox.transform.localRotation = TargetRotation;

        Refresh(iTween.EaseType.easeOutBack);
	}

    /// <summary>
    /// Recomputes the targets from the current properties and applies them. destroyAfterRefresh
    /// removes this object at once on the direct path, or when the working position tween ends on
    /// the animated path.
    /// </summary>
    public void Refresh(iTween.EaseType easeType, bool destroyAfterRefresh = false)
    {
        // Ends any tweens already running on this object so a new Refresh does not fight earlier
        // ones; the animated branch then starts from whatever values those tweens left.
        iTween.Stop(gameObject);

        // The shader inputs are each colour time as a ratio of GrayTime; a GrayTime of zero gives
        // 0 for all four instead of dividing by zero.
        var targetG = ColumnData.GrayTime == 0 ? 0 : ColumnData.GreenTime / ColumnData.GrayTime;
        var targetDG = ColumnData.GrayTime == 0 ? 0 : ColumnData.DarkGreenTime / ColumnData.GrayTime;
        var targetB =  ColumnData.GrayTime == 0 ? 0 : ColumnData.BlueTime / ColumnData.GrayTime;
        var targetDB =  ColumnData.GrayTime == 0 ? 0 : ColumnData.DarkBlueTime / ColumnData.GrayTime;

        // Direct path: material writes are skipped when no "MainBox" renderer was found.
        if (!UseAnimation)
        {
            var mat = ReceptionRenderer ? ReceptionRenderer.material : null;    
            if (mat)
            {
                mat.SetFloat(GreenName, targetG);
                mat.SetFloat(DarkGreenName, targetDG);
                mat.SetFloat(BlueName, targetB);
                mat.SetFloat(DarkBlueName, targetDB);
                mat.SetFloat(ScaleName, ReceptionTargetScale.y);
            }

            ReceptionTimeBox.transform.localRotation = TargetRotation;
            WorkingTimeBox.transform.localRotation = TargetRotation;
            ReceptionTimeBox.transform.localScale = ReceptionTargetScale;
            WorkingTimeBox.transform.localScale = WorkingTargetScale;
            ReceptionTimeBox.transform.localPosition = ReceptionTargetPosition;
            WorkingTimeBox.transform.localPosition = WorkingTargetPosition;
            // Turns off the renderers of any box whose height ended at zero, so a flat box draws
            // nothing.
            checkReceptionScale();
            checkWorkingScale();
            if(destroyAfterRefresh)
                DestroyImmediate(gameObject);
        }
        else
        {
        
            // Animated path: each ValueTo tweens one value from its current state to its target
            // over AnimationTime and sends it each frame to the named method on this object. These
            // material reads require the "MainBox" renderer to exist.
            Hashtable hashTable = new Hashtable();
            hashTable.Add("from", ReceptionRenderer.material.GetFloat(GreenName));
            hashTable.Add("to", targetG);
            hashTable.Add("time", AnimationTime);
            hashTable.Add("easetype", easeType);
            hashTable.Add("onupdate", "greenUpdate");
            iTween.ValueTo(gameObject, hashTable);

            hashTable = new Hashtable();
            hashTable.Add("from", ReceptionRenderer.material.GetFloat(DarkGreenName));
            hashTable.Add("to", targetDG);
            hashTable.Add("time", AnimationTime);
            hashTable.Add("easetype", easeType);
            hashTable.Add("onupdate", "darkGreenUpdate");
            iTween.ValueTo(gameObject, hashTable);

            hashTable = new Hashtable();
            hashTable.Add("from", ReceptionRenderer.material.GetFloat(BlueName));
            hashTable.Add("to", targetB);
            hashTable.Add("time", AnimationTime);
            hashTable.Add("easetype", easeType);
            hashTable.Add("onupdate", "blueUpdate");
            iTween.ValueTo(gameObject, hashTable);

            hashTable = new Hashtable();
            hashTable.Add("from", ReceptionRenderer.material.GetFloat(DarkBlueName));
            hashTable.Add("to", targetDB);
            hashTable.Add("time", AnimationTime);
            hashTable.Add("easetype", easeType);
            hashTable.Add("onupdate", "darkBlueUpdate");
            iTween.ValueTo(gameObject, hashTable);

            hashTable = new Hashtable();
            // _Scale in the shader follows the reception box's Y scale target, so the two stay in
            // step during the tween.
            hashTable.Add("from", ReceptionRenderer.material.GetFloat(ScaleName));
            hashTable.Add("to", ReceptionTargetScale.y);
            hashTable.Add("time", AnimationTime);
            hashTable.Add("easetype", easeType);
            hashTable.Add("onupdate", "scaleUpdate");
            iTween.ValueTo(gameObject, hashTable);

 
            hashTable = new Hashtable();
            // Rotations use RotateTo directly on each child, in local space, instead of a
            // callback; only the Y angle is set.
            hashTable.Add("y", BaseRotation);
            hashTable.Add("time", AnimationTime);
            hashTable.Add("easetype", easeType);
            hashTable.Add("islocal", true);
            iTween.RotateTo(ReceptionTimeBox, hashTable);

 
            hashTable = new Hashtable();
            hashTable.Add("y", BaseRotation);
            hashTable.Add("time", AnimationTime);
            hashTable.Add("easetype", easeType);
            hashTable.Add("islocal", true);
            iTween.RotateTo(WorkingTimeBox, hashTable);


            hashTable = new Hashtable();
            hashTable.Add("from", ReceptionTimeBox.transform.localScale);
            hashTable.Add("to", ReceptionTargetScale);
            hashTable.Add("time", AnimationTime);
            hashTable.Add("easetype", easeType);
            hashTable.Add("onupdate", "receptionScaleUpdate");
            iTween.ValueTo(gameObject, hashTable);

            hashTable = new Hashtable();
            hashTable.Add("from", WorkingTimeBox.transform.localScale);
            hashTable.Add("to", WorkingTargetScale);
            hashTable.Add("time", AnimationTime);
            hashTable.Add("easetype", easeType);
            hashTable.Add("onupdate", "workingScaleUpdate");
            // Only this tween carries onstart and oncomplete, so the working box is switched on
            // before it grows and switched off once it has shrunk to zero.
            hashTable.Add("onstart", "scaleStart");
            hashTable.Add("oncomplete", "scaleComplete");
            iTween.ValueTo(gameObject, hashTable);

            hashTable = new Hashtable();
            hashTable.Add("from", ReceptionTimeBox.transform.localPosition);
            hashTable.Add("to", ReceptionTargetPosition);
            hashTable.Add("time", AnimationTime);
            hashTable.Add("easetype", easeType);
            hashTable.Add("onupdate", "receptionPositionUpdate");
            iTween.ValueTo(gameObject, hashTable);

            hashTable = new Hashtable();
            hashTable.Add("from", WorkingTimeBox.transform.localPosition);
            hashTable.Add("to", WorkingTargetPosition);
            hashTable.Add("time", AnimationTime);
            hashTable.Add("easetype", easeType);
            hashTable.Add("onupdate", "workingPositionUpdate");

            // Destruction waits for the working position tween to complete; all tweens share
            // AnimationTime, so it fires at the end of the animation.
            if (destroyAfterRefresh)
            {
                hashTable.Add("oncomplete", "destroyBox");
            }

            iTween.ValueTo(gameObject, hashTable);

        }
    }

    /// <summary>
    /// The same visibility rule as the scale callbacks, applied once for the direct path.
    /// </summary>
    private void checkReceptionScale()
    {
        foreach (var meshRenderer  in ReceptionTimeBox.GetComponentsInChildren<MeshRenderer>())
        {
            meshRenderer.enabled = ReceptionTimeBox.transform.localScale.y != 0;
        }
    }

    private void checkWorkingScale()
    {
        foreach (var meshRenderer in WorkingTimeBox.GetComponentsInChildren<MeshRenderer>())
        {
            meshRenderer.enabled = WorkingTimeBox.transform.localScale.y != 0;
        }
    }

    /// <summary>
    /// Applies the tweened scale and hides the box's renderers on any frame where its height is
    /// exactly 0.
    /// </summary>
    private void receptionScaleUpdate(Vector3 value)
    {
        ReceptionTimeBox.transform.localScale = value;
        foreach (var meshRenderer in ReceptionTimeBox.GetComponentsInChildren<MeshRenderer>())
        {
            meshRenderer.enabled = ReceptionTimeBox.transform.localScale.y != 0;
        }
    }

    private void workingScaleUpdate(Vector3 value)
    {
        WorkingTimeBox.transform.localScale = value;
        foreach (var meshRenderer in WorkingTimeBox.GetComponentsInChildren<MeshRenderer>())
        {
            meshRenderer.enabled = WorkingTimeBox.transform.localScale.y != 0;
        }
    }

    private void receptionPositionUpdate(Vector3 value)
    {
        ReceptionTimeBox.transform.localPosition = value;
    }

    private void workingPositionUpdate(Vector3 value)
    {
        WorkingTimeBox.transform.localPosition = value;
    }

    /// <summary>
    /// Each colour callback writes one tweened float to the reception material; reading
    /// ReceptionRenderer here searches for the renderer again if the cache is empty.
    /// </summary>
    private void greenUpdate(float value)
    {
        ReceptionRenderer.material.SetFloat(GreenName, value);
    }


    private void darkGreenUpdate(float value)
    {
        ReceptionRenderer.material.SetFloat(DarkGreenName, value);
    }

    private void blueUpdate(float value)
    {
        ReceptionRenderer.material.SetFloat(BlueName, value);
    }

    private void darkBlueUpdate(float value)
    {
        ReceptionRenderer.material.SetFloat(DarkBlueName, value);
    }

    private void scaleUpdate(float value)
    {
        ReceptionRenderer.material.SetFloat(ScaleName, value);
    }
    
    /// <summary>
    /// Called by iTween on completion when destroyAfterRefresh was set; Destroy removes the object
    /// at the end of the frame, unlike DestroyImmediate on the direct path.
    /// </summary>
    private void destroyBox()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Switches a working box that scaleComplete turned off back on before it grows again.
    /// </summary>
    private void scaleStart()
    {
        if (ShowWorkTime) WorkingTimeBox.SetActive(true);
    }

    /// <summary>
    /// Turns the working box off only when work time is hidden and the box really reached zero
    /// height.
    /// </summary>
    private void scaleComplete()
    {
        if (!ShowWorkTime && WorkingTimeBox.transform.localScale.y==0)
        {
            WorkingTimeBox.SetActive(false);
        }
    }
}
