/*
 * A single table cell. Rebuild draws a background and text from properties set beforehand: table,
 * CellsStyle, MainText, CropCollider and the others. The background is either a volumetric model
 * taken from table.cellModel or nine-slice surfaces, plus an optional highlight surface. The texts
 * are made with FlyingText: a row number for COUNT columns and the main text over a shadow sized
 * to fit it. Update runs the hiding callback each frame and crops the surfaces to CropCollider, so
 * CropCollider must be set once any surface exists; Rebuild also calls Update itself.
 */
using System;
using System.Collections.Generic;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;
using TextAnchor = UnityEngine.TextAnchor;
using Transform = UnityEngine.Transform;

namespace ScrollTable
{

public class Cell : MonoBehaviour
{
    private const string highlightSkin = "ZALNELIX_scrolltable_cell_highlight";

	private List<GameObject> mTexts = new List<GameObject>();
	private string mData;
	private GameObject mCountText;
	private bool initialized = false;
	private NineRect nineRect, nRectHighlight;
	private Action hidingDelegate;
    private Vector3 worldScale;

	/// <summary>
	/// Called in every Update and once at the end of Rebuild.
	/// </summary>
	public System.Action HidingDelegate{
		set{
			hidingDelegate = value;
		}
	}
	public GameObject VolumetricModel{
		get; private set;
	}
	/// <summary>
	/// Hides or shows the background, highlight and model renderers without destroying them.
	/// </summary>
	public bool ShowModel{
		set	{
			if (nineRect)
				nineRect.GetComponent<Renderer>().enabled = value;
            if (nRectHighlight)
                nRectHighlight.GetComponent<Renderer>().enabled = value;
            
            if (VolumetricModel)
				VolumetricModel.GetComponent<Renderer>().enabled = value;
		}
	}

    public string rowID { get; set; }

	public Collider CropCollider{ get; set; }

	public Color color {
		set{
			if(nineRect){
				nineRect.Colour = value;
			}
			if(VolumetricModel)
				VolumetricModel.GetComponent<Renderer>().material.color = value * 2;
		}
	}
    public Color HighlightColor { get; set; }

    public Color TextColor { get; set; }

	public GameObject MainTextObject{
		get; private set;
	}

    public bool Highlighted { get; set; }

	public bool textEnabled{
		set{
			foreach(var text in mTexts){
				text.GetComponent<Renderer>().enabled = value;
            }
            if (shadow)
                shadow.GetComponent<Renderer>().enabled = value;
		}
	}
	public GameObject shadow{
		get; private set;
	}
	public RaitingColumnType ColumnType{ get; set; }
	public RaitingCellsStyle CellsStyle{ get; set; }
	public string MainText{ get; set; }
	public int CellNum{ get; set; }
	public float textsAlpha{
		// The getter reads the first text, so it throws when the cell has no texts.
		get{ return mTexts[0].GetComponent<Renderer>().sharedMaterial.color.a; }
		set{ foreach(var t in mTexts){
			var c = t.GetComponent<Renderer>().sharedMaterial.color;
			c.a = value;
			t.GetComponent<Renderer>().sharedMaterial.color = c;
			}}
	}
	public Table table { get; set; }

    public void Rebuild()
    {
        bool volumetric = CellsStyle == RaitingCellsStyle.VOLUMETRIC;
        if (volumetric){
            // The model is instantiated once and reused by later rebuilds.
            VolumetricModel = VolumetricModel ?? (GameObject)Instantiate(table.cellModel);
            VolumetricModel.transform.parent = transform;
            VolumetricModel.transform.localScale = Vector3.one;
            VolumetricModel.transform.localPosition = Vector3.zero;
        }else{
		    // The local scale is run through the world matrix as a direction. When the result
		    // changes, both surfaces are destroyed so they are rebuilt at the new scale.
		    Vector3 newScale = transform.localToWorldMatrix * transform.localScale;
	        if (newScale != worldScale)
	        {
	    	    worldScale = newScale;
	    	    if (nineRect)
	    	    {
	    		    Destroy(nineRect.gameObject);
	    		    nineRect = null;
	    	    }
	    	    if (nRectHighlight)
	    	    {
	    		    Destroy(nRectHighlight.gameObject);
	    		    nRectHighlight = null;
	    	    }
	        }

	        if (!nineRect)
	        {
	    	    nineRect = Surface.AddSurface(transform, table.cellSkin, 1f);
            }

            // The highlight follows Highlighted. A non-white HighlightColor is applied only when
            // the highlight is created.
            if (!nRectHighlight && Highlighted){
    			nRectHighlight = Surface.AddSurface(transform, highlightSkin, 1f);
                if (HighlightColor != Color.white)
                {
                    nRectHighlight.Colour = HighlightColor;
                }
            }
            else if (nRectHighlight && !Highlighted)
            {
                Destroy(nRectHighlight.gameObject);
                nRectHighlight = null;
            }
        }

		// All texts are rebuilt on each call. MainText must not be null.
		mTexts.ForEach(o=>Destroy(o));
		mTexts.Clear();
		if(MainText.Length>0){
			int smallFontSize = table.CellFontSize;
            int deltaSize = smallFontSize;
			TextAnchor anchor = TextAnchor.MiddleCenter;
			Vector3 offset = Vector3.zero;
			// COUNT cells add a number text with its own copy of the scroll arrow's material,
			// shifted right by the font size. The main text moves left by 0.5 and anchors left.
			if(ColumnType == RaitingColumnType.COUNT){
                anchor = TextAnchor.MiddleLeft; offset.x -= 0.5f;
				mTexts.Add(mCountText = addText(transform,CellNum.ToString(), smallFontSize, Color.white, TextAnchor.MiddleCenter, offset));
                mCountText.transform.position += new Vector3(deltaSize, 0, 0);
				mCountText.GetComponent<Renderer>().material = (Material)Instantiate(table.scrollArrow.GetComponent<Renderer>().sharedMaterial);
                if (volumetric)
                {
                    mCountText.transform.localPosition -= new Vector3(0, 0, 0.5f);
                }
            }
			if (!shadow){
				// The shadow is made once and moves under each new main text.
				shadow = (GameObject)Instantiate(table.shadow);
			}
			mTexts.Add(MainTextObject = addText(transform, MainText, smallFontSize, TextColor, anchor, offset));
            // Only an offset main text (the COUNT case) shifts right, by 2.5 times the font size.
            // Example: a size of 10 gives +25 on world x.
            if (Mathf.Abs(MainTextObject.transform.localPosition.x) > 0.001f)
			{
                MainTextObject.transform.position += new Vector3(deltaSize * 2.5f, 0, 0);
			}
            shadow.transform.parent = MainTextObject.transform;
            ShadowBindToText();
            if (volumetric)
            {
                MainTextObject.transform.localPosition -= new Vector3(0, 0, 0.5f);
            }
        }
		else{
			// A destroyed shadow tests false, so the next non-empty rebuild instantiates a new
			// one.
			Destroy(shadow);
		}
		Update();
	}
    public void ShadowBindToText()
    {
        if (MainTextObject)
        {
            // The shadow covers the text mesh bounds grown by the text height on both axes.
            // Example: 4x1 bounds give a 5x2 shadow centered on the text.
            Bounds bounds = MainTextObject.GetComponent<MeshFilter>().mesh.bounds;
            float offset = bounds.size.y;
            bounds.size += new Vector3(offset, offset, 0);
            shadow.transform.parent = MainTextObject.transform;
            shadow.transform.localScale = new Vector3(bounds.size.x, bounds.size.y, 1f);
            shadow.transform.localPosition = bounds.center;
        }
    }
	
	void Update()
	{
		if (hidingDelegate != null)
            hidingDelegate();
		if(nineRect){
			// The crop follows CropCollider's current bounds every frame, so scrolling keeps the
			// surfaces clipped.
			nineRect.CropRect = nineRect.gameObject.BoundsToRect( CropCollider.bounds);
		}
        if (nRectHighlight)
        {
            nRectHighlight.CropRect = nRectHighlight.gameObject.BoundsToRect(CropCollider.bounds);
        }
	}

	GameObject addText(Transform parent,string text, int size, Color color, TextAnchor anchor, Vector3 localPos){
		GameObject o = FlyingText.GetObject(text, Vector3.zero, Quaternion.identity, size, size * 0.1f, anchor, null);
		Transform trans = o.transform;
		trans.parent = parent;
        
		// The text is placed at localPos, then moved 3 units toward -z in world space.
		trans.localPosition = localPos; trans.position -= new Vector3(0,0,3);
		trans.GetComponent<Renderer>().material.color = color;
		return o;
	}
}

}
