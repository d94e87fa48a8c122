/*
 * Shows a fading list of a cell's column titles, each line in its column's colour, stacked upward
 * one font size apart over a quad background. Init stores the data, and the first SetActive(true)
 * builds the text and the quad. Update then moves an elapsed time toward Duration while active, or
 * back to zero while inactive. That time drives both the text alpha and the background height.
 */
using UnityEngine;
using System.Collections.Generic;

public class LSDLegend : MonoBehaviour
{
	public float Duration;
	public Material BackMaterial;
	public AnimationCurve Curve;

	private LSDCell.Data mData;

	private bool mIsCreated;
	private bool mIsActive;

	private GameObject mRoot;
	private List<TextMesh> mTextMeshes;
	private Transform mBack;
	private Vector2 mBackSize;

	private float mElapsedTime;

	/// <summary>
	/// Only sets the target state; the visible change happens over the following Update calls. Each
	/// call after creation re-measures the background width from the text bounds.
	/// </summary>
	public void SetActive(bool active)
	{
		if (!mIsCreated && active)
		{
			Create();
		}

		if(mIsCreated)
		{
        Bounds bounds = ExtensionHelpers.GetMeshBounds(this.mRoot);
        // Divides the grandparent's world scale out of the world-space bounds.
        float length = Mathf.Max(bounds.size.x / this.transform.parent.parent.lossyScale.x, bounds.size.z / this.transform.parent.parent.lossyScale.z);

        this.mBackSize = new Vector2(length, this.mBackSize.y);
        }

		this.mIsActive = active;
	}

	public void Init(LSDCell.Data data)
	{
		this.mData = data;
	}

	/// <summary>
	/// Vertical titles come first, then horizontal ones, and line i sits at height i *
	/// SharedFontSize.
	/// </summary>
	private void Create()
	{
		this.mRoot = new GameObject("root");
		this.mRoot.SetParent(this.gameObject);

		if (this.mTextMeshes == null)
		{
			this.mTextMeshes = new List<TextMesh>();
		}

		List<Color> colors = new List<Color>();
		List<string> elements = new List<string>();

		foreach (LSDCell.Data.VerticalColumn col in this.mData.VerticalColumns)
		{
			colors.Add(col.Color);
			elements.Add(col.Title);
		}

		foreach (LSDCell.Data.HorizontalColumn col in this.mData.HorizontalColumns)
		{
			colors.Add(col.Color);
			elements.Add(col.Title);
		}

		for (int i = 0; i < elements.Count; i++)
		{
			TextOptions2D textOpts = new TextOptions2D();
			textOpts.Alignment = TextAlignment.Left;
			textOpts.Anchor = TextAnchor.LowerLeft;
			textOpts.Color = colors[i];
			textOpts.LineSpacing = 0.67f;
			textOpts.Size = LSDControl.SharedFontSize;

			GameObject el = TextFactory.GetText (elements [i], Vector3.zero, Quaternion.identity, textOpts, false);
			el.transform.localPosition = new Vector3 (0, i * LSDControl.SharedFontSize, 0);
			el.SetParent (this.mRoot);

			this.mTextMeshes.Add(el.GetComponent<TextMesh>());
		}

		Bounds bounds = ExtensionHelpers.GetMeshBounds(this.mRoot);
    	float width = Mathf.Max(bounds.size.x / this.transform.parent.parent.lossyScale.x, bounds.size.y / this.transform.parent.parent.lossyScale.y);
		float height = (elements.Count * LSDControl.SharedFontSize);

		this.mBackSize = new Vector2(width, height);

		GameObject back = GameObject.CreatePrimitive(PrimitiveType.Quad);
		// The primitive's collider is removed. Accessing material below gives this quad its own
		// material copy, so lowering its render queue by one affects only this background.
		Destroy(back.GetComponent<Collider>());
		back.GetComponent<Renderer>().sharedMaterial = this.BackMaterial;
		back.GetComponent<Renderer>().material.renderQueue--;
		back.SetParent(this.gameObject);
		this.mBack = back.transform;

		this.mIsCreated = true;
	}

	private void Update()
	{
		if (!this.mIsCreated)
		{
			return;
		}

		bool needsUpdate = false;
		if (this.mIsActive && this.mElapsedTime != this.Duration)
		{
			this.mElapsedTime += Time.deltaTime;
			this.mElapsedTime = Mathf.Min(this.mElapsedTime, this.Duration);
			needsUpdate = true;
		}
		else if(!this.mIsActive && this.mElapsedTime != 0)
		{
			this.mElapsedTime -= Time.deltaTime;
			this.mElapsedTime = Mathf.Max(this.mElapsedTime, 0);
			needsUpdate = true;
		}

		if (!needsUpdate)
		{
			return;
		}

		float alpha = this.Curve.Evaluate(this.mElapsedTime / this.Duration);

		int i = 0;
		foreach (TextMesh text in this.mTextMeshes)
		{
			Color col = text.color;
			// Higher lines fade faster: at alpha 0.5 the lines get 0.5, 0.25 and 0.125. A line at
			// exactly zero has its renderer turned off.
			col.a = Mathf.Pow(alpha, i + 1);

			text.color = col;


			if (col.a == 0 && text.GetComponent<Renderer>().enabled)
			{
				text.GetComponent<Renderer>().enabled = false;
			}
			else if (col.a != 0 && !text.GetComponent<Renderer>().enabled)
			{
				text.GetComponent<Renderer>().enabled = true;
			}

			i++;
		}

		// The background height scales with alpha. Placing the centred quad at half its size puts
		// its lower-left corner at the origin, matching the LowerLeft text anchor.
		Vector3 scale = new Vector3(this.mBackSize.x, this.mBackSize.y * alpha, 1);
		Vector3 localPos = scale * 0.5f;
		localPos = new Vector3(localPos.x, localPos.y, 0);
		
		this.mBack.localPosition = localPos;
		this.mBack.localScale = scale;

		if (scale.y == 0 && this.mBack.gameObject.activeSelf)
		{
			this.mBack.gameObject.SetActive(false);
		}
		else if (scale.y != 0 && !this.mBack.gameObject.activeSelf)
		{
			this.mBack.gameObject.SetActive(true);
		}
	}
}
