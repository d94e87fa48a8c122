/*
 * Builds and animates one 3D stacked-bar column in Unity from a data column and the fact that
 * describes its axis and sub-values. Init stores the data, works out where zero falls on the axis,
 * seeds per-key enabled flags and registers a click handler, while the visual hierarchy is built
 * lazily by Create on the first SetActive(true). Each visible sub-value becomes a Cell that writes
 * its normalized size into the alpha of a numbered _Color property on a shared column material,
 * and fades when toggled through SetActiveCell. When zero lies inside the axis, a mirrored
 * negative column, a second description and up/down highlights are added. The per-frame Update
 * drives rotation, hide/show scaling, cell fades, highlight sizes and the selection fade, while
 * UpdateHeight is called from outside to stretch the column.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Entity = evvoLin.Platform.Entity;

public class RastabladeColumn : MonoBehaviour {

	public RastabladeColumnDescription DescriptionPrefab;
	public GameObject ColumnGlassPrefab;
	public GameObject ColumnPrefab;
    public GameObject ColumnHighlightUp;
    public GameObject ColumnHighlightDown;

    /// <summary>
    /// Used as the x/z scale of the column parts and as the divisor when highlight heights are
    /// turned into shader scale.
    /// </summary>
    public float ColumnSize;

    /// <summary>
    /// Indexed by the integer value of the cell color passed to Init, and only that entry is
    /// switched on in Create.
    /// </summary>
    public List<GameObject> ColorizedCells;

    public AnimationCurve Curve;

	public List<Cell> Cells;

	public GameObject Select;

	/// <summary>
	/// These flags are read every frame by Update, so setting them starts a time-based tween toward
	/// the new state rather than an instant change.
	/// </summary>
	public bool ShowSelect = false;
	public bool ShowDesc = false;
	public bool UseRotation = false;
	public bool Hide = false;

	public float RotateDuration;
	public AnimationCurve RotateCurve;

	public float HideDuration;
	public AnimationCurve HideCurve;

	/// <summary>
	/// Length of the selection fade, and the selection alpha is mElapsedTime divided by this.
	/// </summary>
	public float Duration;

	[Serializable]
	public class Cell
	{

		/// <summary>
		/// The size is stored as a magnitude with the sign kept in Negative, and a disabled cell
		/// starts at alpha and current value 0. For example, value -0.4 enabled gives mValue 0.4,
		/// Negative true and an initial shader alpha of 0.4.
		/// </summary>
		public Cell(Material material, Color color, string key, float value, int index, bool enabled, AnimationCurve curve) {
			mMaterial = material;
			mValue = Mathf.Abs(value);
			mAlpha = enabled ? 1f : 0f;
			mCurrentValue = enabled ? mValue : 0f;
			mIndex = index;
			mCurve = curve;
			Enabled = enabled;
			Key = key;
			this.Negative = value < 0f;
			var c = color;
			c.a = mValue * mAlpha;
			// Each cell owns one numbered color slot on the material it is given, so several cells
			// share one material and differ only by index.
			mMaterial.SetColor("_Color" + FastIntToString (index), c);
		}

		/// <summary>
		/// This is the eased, possibly mid-fade, contribution that the column sums to size its
		/// highlights.
		/// </summary>
		public float GetCurrentValue { get { return mCurrentValue; } }

		public string Key;

		public bool Enabled;
		public bool Negative;

		private float mCurrentValue;
		private float mValue;
		private int mIndex;

        private float mAlpha;

	    /// <summary>
	    /// The fade rate is pow(mSpeed / mValue, 0.6) per second, so small cells fade faster.
	    /// mValue 0.33 fades in about 1 s, mValue 1 takes about 1.95 s, and mValue 0.0825 takes
	    /// about 0.44 s.
	    /// </summary>
	    private float mSpeed = 0.33f;

        private AnimationCurve mCurve;

		private Material mMaterial;

		/// <summary>
		/// Moves mAlpha toward 1 or 0 according to Enabled, clamps it, and recomputes the shader
		/// alpha only on frames where it moved.
		/// </summary>
		public void Update()
		{
            var change = false;
            var fadingIn = false;
            if (Enabled && mAlpha != 1.0f)
			{
				mAlpha += Time.deltaTime * Mathf.Pow(mSpeed/mValue, 0.6f);
				mAlpha = Mathf.Min (1.0f, mAlpha);
				change = true;
			    fadingIn = true;
			}
			else if (!Enabled && mAlpha != 0.0f) 
			{
				mAlpha -= Time.deltaTime * Mathf.Pow(mSpeed/mValue, 0.6f);
				mAlpha = Mathf.Max (0.0f, mAlpha);
				change = true;
			}
			
			if (change)
			{
				// Fading in uses the curve mirrored as 1 - Curve(1 - alpha), and fading out uses
				// Curve(alpha), so one curve shapes both directions.
				mCurrentValue = mValue * (fadingIn ? 1.0f - mCurve.Evaluate(1.0f - mAlpha) : mCurve.Evaluate(mAlpha));
				var c = mMaterial.GetColor ("_Color" + mIndex.ToString ());
				c.a = mCurrentValue;
				
				mMaterial.SetColor ("_Color" + FastIntToString(mIndex), c);
			}
		}
		
		/// <summary>
		/// Snaps straight to the end state with no fade, and the expression below matches Update's
		/// at alpha 0 and 1.
		/// </summary>
		public bool ForceEnabled { 
			set
			{
				Enabled = value;
                mAlpha = Enabled ? 1.0f : 0.0f;
				mCurrentValue = mValue * (Enabled ? 1.0f - mCurve.Evaluate(1.0f - mAlpha) : mCurve.Evaluate(mAlpha));
				var c = mMaterial.GetColor ("_Color" + mIndex.ToString ());
				c.a = mCurrentValue;
				
				mMaterial.SetColor ("_Color" + FastIntToString (mIndex), c);
			}
		}
		
		/// <summary>
		/// Maps 0 to 9 to their digit strings, and any other index returns "0".
		/// </summary>
		private string FastIntToString(int i)
		{
			switch (i) {
			case 0:
				return "0";
			case 1:
				return "1";
			case 2:
				return "2";
			case 3:
				return "3";
			case 4:
				return "4";
			case 5:
				return "5";
			case 6:
				return "6";
			case 7:
				return "7";
			case 8:
				return "8";
			case 9:
				return "9";
			}
			return "0";
		}
	}


	/// <summary>
	/// mNegativeDesc is created only in the mirrored layout, so it stays null otherwise and every
	/// use checks for it.
	/// </summary>
	private RastabladeColumnDescription mDesc;
    private RastabladeColumnDescription mNegativeDesc;
    
    private Entity.RastagunColumn mData;
	private Entity.RastagunFact mFactData;
	
	public string Key { get { return mKey; } }
	private string mKey;

    /// <summary>
    /// The last height given to UpdateHeight, which Update reuses to size the highlights between
    /// calls.
    /// </summary>
    private float mHeight = 1;
    /// <summary>
    /// The normalized total height for the glass part, multiplied by the current height.
    /// </summary>
    private float mGlassValue = 1;
    /// <summary>
    /// The fraction of the axis range where value 0 sits. A result of 0, from no zero tick or from
    /// zero at the axis start, selects the single-column layout.
    /// </summary>
    private float mZeroPosition;
    
    private float mMaxValue;
	private GameObject mRoot;
	
	private bool mIsCreated = false;
	private bool mIsDescCreated = false;

	private bool mDescActive = false;
	private bool mActive = false;
	
	private LSDCell.CellColor mCellColor;
	
	private Action<Entity.Event> mRaiser;
	private Entity.Event mEvent;
	
	private Entity.RastaponControl mControl;

	private float mElapsedRotateTime = 0.0f;
	private float mElapsedHideTime = 0.0f;

	private float mElapsedTime = 0.0f;

	private Renderer[] mSelectRenderers;
	
	/// <summary>
	/// Returns the raw value stored for the key, or 0 when the column has no such key.
	/// </summary>
	public float GetValue(string key)
	{
		var found = mData.RastagunValue.FirstOrDefault(v => v.Key == key);
		return found != null ? found.Value : 0.0f;
	}

	/// <summary>
	/// Sums raw values whose key is in mEnabledDict and marked true, and keys missing from the
	/// dictionary are left out.
	/// </summary>
	public float GetVisibleValue()
	{
		var sum = mData.RastagunValue.Where(v => mEnabledDict.ContainsKey(v.Key) && mEnabledDict[v.Key]).Select(v => v.Value).Sum();
		return sum;
	}


	/// <summary>
	/// Updates the dictionary only for keys it already holds, then the live cell once created, then
	/// both descriptions. It dereferences mDesc, which Create assigns, so the column must already
	/// be created.
	/// </summary>
	public void SetActiveCell(string key, bool active)
	{
		if (mEnabledDict.ContainsKey(key))
		{
			mEnabledDict[key] = active;
		}
		
		if (mIsCreated)
		{
			var cell = Cells.FirstOrDefault(c => c.Key == key);
			if (cell != null)
			{
				cell.Enabled = active;
			}
		}
		
		mDesc.SetActiveCell(key, active);
        if (mNegativeDesc != null)
        {
            mNegativeDesc.SetActiveCell(key, active);
        }
	}

	/// <summary>
	/// Does nothing when the state is unchanged. The first activation builds the visuals, and a
	/// deactivation before creation only records mActive.
	/// </summary>
	public void SetActive(bool active)
	{
		if (mActive == active) {
			return;
		}
		
		if (active && !mIsCreated) {
			Create ();
		}
		
		if (mIsCreated)
		{
			gameObject.SetActive(active);
			// Cells snap without fading to the stored flags, and a cell with no dictionary entry
			// keeps its own Enabled.
			Cells.ForEach (c => { c.ForceEnabled = mEnabledDict.ContainsKey (c.Key) ? mEnabledDict [c.Key] : c.Enabled;});
		}
		mActive = active;
	}
	
	public void SetActiveDescription(bool active)
	{
		ShowDesc = active;
		
		// When showing, the root is briefly activated at unit scale so the descriptions are
		// switched on inside an active, unscaled hierarchy. The root's previous scale and active
		// state are then restored.
		if (active) {

            var act = mRoot.activeSelf;
            var scale = mRoot.transform.localScale;
            
            mRoot.transform.localScale = Vector3.one;
            
            mRoot.SetActive(true);
            mDesc.SetActive(ShowDesc);
            if (mNegativeDesc)
            {
                mNegativeDesc.SetActive(ShowDesc);
            }
            
            mRoot.transform.localScale = scale;
            mRoot.SetActive(act);
        }
        else
        {
			mDesc.SetActive(ShowDesc);
            if (mNegativeDesc)
            {
                mNegativeDesc.SetActive(ShowDesc);
            }
        }
	}
	
	/// <summary>
	/// The offset moves the root only in the mirrored layout, and the column, glass and negative
	/// column are scaled vertically by height. Highlight _Scale is sum × height / ColumnSize, so
	/// yPos 0.6, height 2 and ColumnSize 0.5 give 2.4. _Alpha uses mHeight before it is updated
	/// below, which is the previous call's height.
	/// </summary>
	public void UpdateHeight(float height, float offset)
	{
        mRoot.transform.localPosition = new Vector3(0, mZeroPosition != 0 ? offset : 0, 0);
        var scl = mColumn.localScale;
        scl.y = height;
        mColumn.localScale = scl;

        if (mGlassColumn)
        {
            var scal = mGlassColumn.localScale;
            scal.y = mGlassValue * height;
            mGlassColumn.localScale = scal;
        }
		
        if (mZeroPosition != 0)
        {
            mNegativeColumn.localScale = scl;

			float yPos = 0;
			float yNeg = 0;
			Cells.ForEach(c => {if (c.Negative) { yNeg += c.GetCurrentValue;} else {yPos += c.GetCurrentValue;}});

            mHighlightUp.GetComponent<Renderer>().material.SetFloat("_Scale", yPos * height / ColumnSize);
            mHighlightDown.GetComponent<Renderer>().material.SetFloat("_Scale", yNeg * height / ColumnSize);
            mHighlightUp.GetComponent<Renderer>().material.SetFloat("_Alpha", yPos * mHeight);
            mHighlightDown.GetComponent<Renderer>().material.SetFloat("_Alpha", yNeg * mHeight);
        }
        
        mHeight = height;

    }
    
    private Transform mColumn;
    private Transform mGlassColumn;
    private Transform mNegativeColumn;
    private Transform mHighlightUp;
    private Transform mHighlightDown;

    /// <summary>
    /// Keyed by sub-fact ID and built only on the first Init, so later Init calls keep the existing
    /// flags.
    /// </summary>
    private Dictionary<string, bool> mEnabledDict;
	
	/// <summary>
	/// The maximum used for normalizing comes from the axis ToValue. mEvent is the control's first
	/// CellChanged event or null, and null makes clicks do nothing.
	/// </summary>
	public void Init(Entity.RastagunColumn data, Entity.RastagunFact factData, string key, float maxValue, bool active, LSDCell.CellColor cellColor, Action<Entity.Event> raiser, Entity.RastaponControl control)
	{
		mData = data;
		mFactData = factData;
		mKey = key;
		mMaxValue = factData.Axis.ToValue;
		mCellColor = cellColor;
		mRaiser = raiser;
		mEvent = control.CellChanged.FirstOrDefault();
		mControl = control;
        var zero = factData.Axis.AxisValue.FirstOrDefault(v => v.Value == 0);
        // Example: an axis from -50 to 150 with a zero tick gives (0 + 50) / 200 = 0.25.
        mZeroPosition = zero == null ? 0 : (zero.Value - factData.Axis.FromValue)/(factData.Axis.ToValue - factData.Axis.FromValue);

		if (mEnabledDict == null)
		{
			mEnabledDict = new Dictionary<string, bool>();
			mFactData.RastagunCheck.ForEach(v => mEnabledDict.Add(v.SubFactID, v.Checked));
		}
		
		if (active) {
			SetActive (true);
		}
        
		// Paired with the removal in OnDestroy, keyed by this object's collider.
		InputMaster.Instance.AddPointClickEventHandler(GetComponent<Collider>(), OnMouseClickEvent);
    }
	
	private void Create()
	{
		mRoot = new GameObject ("root");
		
		mRoot.SetParent (gameObject, moveToLayer: true);
        // The root starts at y 1 in the mirrored layout and 0 otherwise, and UpdateHeight later
        // replaces this with its offset.
        mRoot.transform.localPosition = new Vector3(0, mZeroPosition != 0 ? 1 : 0, 0);
        mRoot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        mDesc = (RastabladeColumnDescription) Instantiate(DescriptionPrefab, Vector3.zero, Quaternion.identity);
		mDesc.gameObject.SetParent (mRoot, moveToLayer: true);
		mDesc.transform.localPosition = new Vector3 (ColumnSize * 0.75f, 0, -ColumnSize * 1.5f);
        // Dividing by the parent's y scale cancels the parent's vertical stretch on the label.
        mDesc.transform.localScale = new Vector3(1f, 1f / transform.parent.localScale.y, 1f);
        mDesc.SetData (mData, mFactData);
        
        var column = (GameObject) Instantiate(ColumnPrefab);
        column.SetParent(mRoot, moveToLayer: true);
        column.transform.localScale = new Vector3(ColumnSize, 1f, ColumnSize);
			
		var colMat = column.GetComponent<Renderer> ().material;
        mColumn = column.transform;
		
		Material negMat = null;

        if (mZeroPosition != 0)
        {
            column.transform.FindChild("shadow").gameObject.SetActive(false);

            mNegativeDesc = (RastabladeColumnDescription)Instantiate(DescriptionPrefab, Vector3.zero, Quaternion.identity);
            mNegativeDesc.gameObject.SetParent(mRoot, moveToLayer: true);
            mNegativeDesc.transform.localPosition = new Vector3(ColumnSize * 0.75f, 0, -ColumnSize * 1.5f);
            mNegativeDesc.transform.localScale = new Vector3(1f, 1f / transform.parent.localScale.y, 1f);
            mNegativeDesc.Direction = -1;
            mNegativeDesc.SetData(mData, mFactData);

            var negColumn  = (GameObject) Instantiate(ColumnPrefab);
            negColumn.SetParent(mRoot, moveToLayer: true);
            // Rotating 180° about Z makes the second column grow downward from the root origin.
            negColumn.transform.localRotation = Quaternion.AngleAxis(180, Vector3.forward);
            negColumn.transform.localScale = new Vector3(ColumnSize, 1f, ColumnSize);
            negColumn.transform.FindChild("shadow").gameObject.SetActive(false);

            negMat = negColumn.GetComponent<Renderer>().material;
            // Raised render queues draw the negative column and highlights after the positive
            // column, and the glass (+2) after both.
            negMat.renderQueue += 1;
            mNegativeColumn = negColumn.transform;

            var highlightUp = (GameObject)Instantiate(ColumnHighlightUp);
            var highlightDown = (GameObject)Instantiate(ColumnHighlightDown);
			
            highlightUp.SetParent(mRoot, moveToLayer: true);
            highlightDown.SetParent(mRoot, moveToLayer: true);
            highlightDown.transform.localRotation = Quaternion.AngleAxis(180, Vector3.forward);

            highlightUp.transform.localScale = new Vector3(ColumnSize, ColumnSize, ColumnSize);
            highlightDown.transform.localScale = new Vector3(ColumnSize, ColumnSize, ColumnSize);

            mHighlightUp = highlightUp.transform;
            mHighlightDown = highlightDown.transform;

            mHighlightUp.GetComponent<Renderer>().material.renderQueue += 1;
            mHighlightDown.GetComponent<Renderer>().material.renderQueue += 1;
        }
        
		Cells = new List<Cell>();
				
		var dataCells = new List<Entity.RastagunValue>();
		Entity.RastagunValue total = null;
		
		// Values whose sub-fact is missing or not visible are skipped. A sub-fact marked Total
		// becomes the glass, with the last one winning, and the others become cells.
		foreach (var item in mData.RastagunValue) {
			var part = mFactData.RastagunSubFact.FirstOrDefault(v => v.ID == item.Key);
			if (part == null || !part.Visible) {
				continue;
			}
			
			if (part.Total) {
				total = item;
			} else {
				dataCells.Add(item);
			}
		}
		
		float negatives = 0;
		float positives = 0;
		
		int colIndex = 0;
        foreach (var item in dataCells) 
		{
			var part = mFactData.RastagunSubFact.FirstOrDefault (v => v.ID == item.Key);
			var color = part.ColorARGB.ToColor();
			var key = item.Key;
			// Normalized by the axis maximum, so a value of 30 on an axis ending at 150 gives 0.2.
			var value = item.Value / mMaxValue;
			var enabled = true;
			var check = mFactData.RastagunCheck.FirstOrDefault(v => v.SubFactID == item.Key);
			if (check != null)
			{
				enabled = check.Checked;
			}

		    // A negative value gets a cell only when the negative material exists. colIndex
		    // advances either way, so a cell's slot equals its position in dataCells.
		    if (value >= 0) 
			{
                Cells.Add (new Cell (colMat, color, key, value, colIndex, enabled, Curve));
                positives += value;
            } 
			else if (value < 0 && negMat != null)    
			{
                Cells.Add (new Cell (negMat, color, key, value, colIndex, enabled, Curve));
                negatives += -value;
			}
            colIndex++;
		}

		if (total != null) 
		{
			var glassCell = (GameObject) Instantiate(ColumnGlassPrefab);
			glassCell.SetParent(mRoot, true);
			
			var s = glassCell.transform.localScale;
			// The glass height is total / max minus 0.005, and a zero maximum gives 0.
			s.y = mMaxValue == 0 ? 0 : total.Value / mMaxValue - 0.005f;
			s.x *= ColumnSize;
			s.z *= ColumnSize;
			glassCell.transform.localScale = s;
			glassCell.GetComponent<Renderer>().material.renderQueue += 2;
			mGlassColumn = glassCell.transform;

            mGlassValue = mMaxValue == 0 ? 0 : total.Value / mMaxValue - 0.005f;
        }

        if (negatives == 0 && positives == 0)
        {
            column.transform.FindChild("shadow").gameObject.SetActive(false);
        }
        
        // The positive column is shown only when at least one positive value exists.
        column.SetActive(positives > 0);
        
        ColorizedCells[(int) mCellColor].SetActive(true);

        // Select is activated briefly so GetComponentsInChildren, which skips inactive objects by
        // default, finds its renderers, and it is then hidden until ShowSelect fades it in.
        Select.SetActive(true);
        mSelectRenderers = Select.GetComponentsInChildren<Renderer>();
		Select.SetActive(false);

		mIsCreated = true;
	}
	
	private void OnDestroy()
	{
		InputMaster.Instance.RemovePointClickHandler(GetComponent<Collider>());
	}
	
	private void CreateDesc()
	{
	}
	
	/// <summary>
	/// Reuses the single event object, replacing its Params with the fact ID and column ID under
	/// the control's key names before handing it to the raiser.
	/// </summary>
	private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
	{
        if (mEvent == null)
        {
            return;
        }

        mEvent.Params = new List<Entity.Param>
		{
			new Entity.Param
			{
				Key = mControl.FactIDKey,
				Value = mFactData.ID,
			},
			new Entity.Param
			{
				Key = mControl.ColumnIDKey,
				Value = mData.ID,
			}
		};
		
		mRaiser(mEvent);
	}
	
	private void Update()
	{
	    // Nothing animates until Create has built the root and cells.
	    if (!mIsCreated)
	    {
	    	return;
	    }
        
        // Elapsed time moves toward RotateDuration or back to 0 and is clamped, and the angle is
        // 90° × Curve(elapsed / duration).
        if (UseRotation && mElapsedRotateTime != RotateDuration)
        {
            mElapsedRotateTime += Time.deltaTime;
            mElapsedRotateTime = Mathf.Min(mElapsedRotateTime, RotateDuration);
            var t = RotateCurve.Evaluate(mElapsedRotateTime / RotateDuration);
            mRoot.transform.localRotation = Quaternion.AngleAxis(90 * t, Vector3.up);
        }
        else if (!UseRotation && mElapsedRotateTime != 0)
        {
            mElapsedRotateTime -= Time.deltaTime;
            mElapsedRotateTime = Mathf.Max(mElapsedRotateTime, 0f);
            var t = RotateCurve.Evaluate(mElapsedRotateTime / RotateDuration);
            mRoot.transform.localRotation = Quaternion.AngleAxis(90 * t, Vector3.up);
        }

	    // The y scale equals the curve value while x and z use t^0.1, so width lags height (t 0.5
	    // gives 0.933), and the root is deactivated when hiding completes. Showing uses the
	    // mirrored curve and t^0.33 (t 0.5 gives 0.795), and reactivates the root.
	    if (Hide && mElapsedHideTime != HideDuration)
        {
            mElapsedHideTime += Time.deltaTime;
            mElapsedHideTime = Mathf.Min(mElapsedHideTime, HideDuration);
            var t = HideCurve.Evaluate(mElapsedHideTime / HideDuration);
            mRoot.transform.localScale = new Vector3(Mathf.Pow(t, 0.1f), t, Mathf.Pow(t, 0.1f));
            
            if (mElapsedHideTime == HideDuration)
            	mRoot.gameObject.SetActive (false);
        }
        else if (!Hide && mElapsedHideTime != 0)
        {
            mElapsedHideTime -= Time.deltaTime;
            mElapsedHideTime = Mathf.Max(mElapsedHideTime, 0f);
            var t = 1 - HideCurve.Evaluate(1 - (mElapsedHideTime / HideDuration));
            mRoot.transform.localScale = new Vector3(Mathf.Pow(t, 0.33f), t, Mathf.Pow(t, 0.33f));
            
            if (!mRoot.gameObject.activeSelf)
            	mRoot.gameObject.SetActive (true);
        }
		
		Cells.ForEach(c => c.Update ());

        // In the mirrored layout the highlights are resized from the current eased sums and the
        // last height, and each half with a zero sum is hidden along with its column.
        if (mZeroPosition != 0)
        {
            float yPos = 0;
            float yNeg = 0;
            Cells.ForEach(c => { if (c.Negative) { yNeg += c.GetCurrentValue; } else { yPos += c.GetCurrentValue; } });

            mHighlightUp.GetComponent<Renderer>().material.SetFloat("_Scale", yPos * mHeight / ColumnSize);
            mHighlightDown.GetComponent<Renderer>().material.SetFloat("_Scale", yNeg * mHeight / ColumnSize);

            mHighlightUp.GetComponent<Renderer>().material.SetFloat("_Alpha", yPos * mHeight);
            mHighlightDown.GetComponent<Renderer>().material.SetFloat("_Alpha", yNeg * mHeight);

			if (yPos == 0) 
			{
				mHighlightUp.gameObject.SetActive(false);
				mColumn.gameObject.SetActive(false);
			} 
			else
			{
				mHighlightUp.gameObject.SetActive(true);
				mColumn.gameObject.SetActive(true);
			}
			
			if (yNeg == 0) 
			{
				mHighlightDown.gameObject.SetActive(false);
				mNegativeColumn.gameObject.SetActive(false);
			} 
			else
			{
				mHighlightDown.gameObject.SetActive(true);
				mNegativeColumn.gameObject.SetActive(true);
			}
        }

	    // The selection alpha equals mElapsedTime / Duration on every selection renderer and is
	    // written only on frames where it moves. Select is turned off at 0 and back on otherwise.
	    var chg = false;
	    if (ShowSelect && mElapsedTime != Duration)
	    {
	    	mElapsedTime += Time.deltaTime;
	    	mElapsedTime = Mathf.Min(mElapsedTime, Duration);
            chg = true;
	    }
	    else if (!ShowSelect && mElapsedTime != 0) 
	    {
			mElapsedTime -= Time.deltaTime;
			mElapsedTime = Mathf.Max(mElapsedTime, 0.0f);
		    chg = true;
		}

        if (!chg)
            return;

	    foreach (var rend in mSelectRenderers)
	    {
            rend.material.SetFloat("_Alpha", mElapsedTime / Duration);
        }

        if (mElapsedTime == 0 && Select.activeSelf)
        {
            Select.SetActive(false);
        }
        else if (mElapsedTime != 0 && !Select.activeSelf)
        {
            Select.SetActive(true);
        }

    }
}
