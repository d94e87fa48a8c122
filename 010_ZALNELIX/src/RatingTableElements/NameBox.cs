/*
 * Draws one clickable name cell of the rating table: a body cube, a nine-sliced face, an optional
 * highlight and optional text, all refreshed from the RatingTableNameBox layout on each
 * RebuildLocal. Parts are created lazily and kept between rebuilds, while the nine-slice rects are
 * recreated only when the cell's world scale changes. SetSelection recolours the text when the
 * control handles a selectcolumn command. A click raises the layout's event through the delegate
 * the control assigns.
 */
using System;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;

namespace RatingTableElements
{
    public class NameBox : RatingTableElement
	{

		private GameObject body;
		private NineRect faceRect;
		private NineRect highlightRect;
		private TextMesh textMesh;
		private Collider elementCollider;
		private Color textColor;
		private Color selectedTextColor;
		private Vector3 worldScale = Vector3.one;

		protected override void RebuildLocal()
		{
			var nameBox = (RatingTableNameBox)LayoutElement;
			var highlight = nameBox.Highlight;
			// A fully transparent colour in the layout counts as unset and becomes white; the face
			// and highlight colours below follow the same rule.
			textColor = nameBox.TextColorARGB.ToColor() == Color.clear ? Color.white : nameBox.TextColorARGB.ToColor();
			selectedTextColor = nameBox.SelectedTextColorARGB.ToColor() == Color.clear ? Color.white : nameBox.SelectedTextColorARGB.ToColor();
			if (!initialized)
			{
				// The collider and click handler are added only on the first build and removed in
				// OnDestroy.
				elementCollider = gameObject.AddComponent<BoxCollider>();
				InputMaster.Instance.AddPointClickEventHandler(elementCollider, OnBoxPointerClick);
			}
            Color colour = nameBox.ColorARGB.ToColor();
            if (colour == Color.clear) colour = Color.white;
			Color highlightColour = highlight.ColorARGB.ToColor();
			if (highlightColour == Color.clear) highlightColour = Color.white;
			if (!body)
			{
				body = Instantiate(Prefabs.FiveCube) as GameObject;
				Material material = body.GetComponent<Renderer>().material;
                body.SetParent(transform, true);
			}
			body.transform.localPosition = Vector3.zero;
			body.transform.localScale = Vector3.one;
            // The body is tinted a darker shade of the face colour.
            body.GetComponent<Renderer>().sharedMaterial.color = colour.Brightness(-75);
			Vector3 currentWorldScale = transform.WorldScale();
			// Nine-slice rects are built for a given world scale, so they are rebuilt when the
			// scale differs from the last build.
			if (currentWorldScale != worldScale || !faceRect)
			{
				if (faceRect) Destroy(faceRect.gameObject);
				faceRect = transform.EmbedNineRect(new IntSize((int)nameBox.Width, (int)nameBox.Height), nameBox.FaceSkin);
				var localPosition = faceRect.transform.localPosition;
				// A z of -0.51 puts the face just in front of the unit body cube, and -0.52 below
				// puts the highlight and text in front of the face.
				localPosition.z = -0.51f;
				faceRect.transform.localPosition = localPosition;
				faceRect.IsNeedMouse = false;
			}
			faceRect.Colour = colour;
			if (currentWorldScale != worldScale || !highlightRect)
			{
				if (highlightRect) Destroy(highlightRect.gameObject);
				if (highlight.Enabled)
				{
					highlightRect = transform.EmbedNineRect(new IntSize((int)highlight.Width, (int)highlight.Height), highlight.Skin);
					var localPosition = highlightRect.transform.localPosition;
					localPosition.z = -0.52f;
					highlightRect.transform.localPosition = localPosition;
					highlightRect.IsNeedMouse = false;
				}
			}
			// When the highlight is disabled, any highlight left from an earlier build is removed.
			if (highlight.Enabled)
			{
				highlightRect.Colour = highlightColour;
			}
            else if (highlightRect)
            {
                Destroy(highlightRect.gameObject);
            }

			if (!string.IsNullOrEmpty(nameBox.Text))
			{
				if (!textMesh)
				{
					textMesh = new GameObject("Text").AddComponent<TextMesh>();
					textMesh.gameObject.SetParent(transform, true);
					textMesh.font = Resources.Load<Font>("Fonts/PFDinDisplayPro-Regular");
					textMesh.GetComponent<Renderer>().material = textMesh.font.material;
					// Raising the render queue by one draws the text after the rects it overlays.
					textMesh.GetComponent<Renderer>().material.renderQueue += 1;
				}
				// Scaling by the inverse world scale keeps the text's world size independent of
				// the cell's own scale.
				textMesh.transform.localScale = (transform.worldToLocalMatrix * Vector3.one) * 0.1f;
				textMesh.fontSize = 50;
				textMesh.characterSize = nameBox.TextSize;
				textMesh.anchor = (UnityEngine.TextAnchor)nameBox.TextAnchor;
				// The anchor is mapped into the unit box centred on the cell, e.g. a relative (0,
				// 1) lands at (-0.5, 0.5).
				var localPosition = nameBox.TextAnchor.AnchorToRelativeVector2() - Vector2.one * 0.5f;
				textMesh.transform.localPosition = new Vector3(localPosition.x, localPosition.y, -0.52f);
				textMesh.alignment = (UnityEngine.TextAlignment)nameBox.TextAlignment;
				// A literal backslash-n in the layout text becomes a line break.
				textMesh.text = nameBox.Text.Replace("\\n", Environment.NewLine);
			}
			else if (textMesh)
			{
				Destroy(textMesh.gameObject);
			}
			// Stored so the next rebuild can tell whether the rects must be recreated.
			worldScale = currentWorldScale;
		}

		public void SetSelection(string value)
		{
			if (textMesh)
			{
				// RelativeIds is a comma-separated list whose entries are compared exactly,
				// without trimming; without a text mesh nothing changes.
				var relativeIds = string.IsNullOrEmpty(LayoutElement.RelativeIds) ? new string[] { } : LayoutElement.RelativeIds.Split(',');
				bool isSelected = relativeIds.Any(item => item == value);
				var nameBox = (RatingTableNameBox)LayoutElement;
				textMesh.color = isSelected ? selectedTextColor : textColor;
			}
		}

		private void OnBoxPointerClick(Collider col, InputMaster.PointerClickArgs args)
		{
			// The click is forwarded only when both a delegate and a layout event are set.
			if (eventRaiserDelegate != null && LayoutElement.Event != null) eventRaiserDelegate(LayoutElement.Event);
		}

		private void OnDestroy()
		{
			InputMaster.Instance.RemovePointClickHandler(elementCollider);
		}
	}
}
