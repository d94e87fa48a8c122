/*
 * Builds a table header as TextBox children inside a unit box: a name box on top, an optional info
 * row under it and an optional strip of value rows at the bottom. Rebuild reads table, Name,
 * Values, Info and NameOverlap, creates boxes when first needed, reuses them on later calls and
 * destroys surplus ones. The Selected, SelectedFromChild and Color setters touch NameBox, so
 * Rebuild must have run once before they are used.
 */
using UnityEngine;
using evvoLin.Platform.Entity;
using System.Collections.Generic;
using ScrollTable;
using TextAnchor = UnityEngine.TextAnchor;

namespace ScrollTable
{
	public class Header : MonoBehaviour
	{
		
		bool initialized = false;
		float nameOverlap;
		GameObject valueBox;
		TextBox infoBox;
		
		public Table table { get; set; }
		public string Name{ get; set; }
		public List<string> Values{ get; set; }
		public string Info{ get; set; }
		public bool Highlighted{ get; set; }
		/// <summary>
		/// A percent string becomes a fraction that widens the name box past the header's unit
		/// width; null or empty means no widening.
		/// </summary>
		public string NameOverlap { set { nameOverlap = string.IsNullOrEmpty(value) ? 0 : value.PercentToOne(); } }
		public bool Selected
		{
			set
			{
				var resultColor = SelectedColor(value);
				NameBox.TextMesh.color = resultColor;
				valueObjects.ForEach(box =>
				                     {
					box.TextMesh.color = resultColor;
				});
				
				infoBoxes.ForEach(box =>
				                  {
					box.TextMesh.color = resultColor;
				});
			}
		}
		/// <summary>
		/// Tints only the name box, leaving value and info boxes unchanged.
		/// </summary>
		public bool SelectedFromChild
		{
			set
			{
				var resultColor = SelectedColor(value);
				NameBox.TextMesh.color = resultColor;
			}
		}
			
			
		public TextBox NameBox { get; private set; }
		private List<TextBox>	valueObjects = new List<TextBox>();
		private List<TextBox> infoBoxes = new List<TextBox>();
		
		public List<TextBox> ValueObjects { get { return valueObjects; } }
		public List<TextBox> InfoBoxes { get { return infoBoxes; } }
		
		public UnityEngine.Color HighlightColor { get; set; }
		
		public UnityEngine.Color Color { set { NameBox.Color = value; 
				infoBoxes.ForEach(box => box.Color = value); } }
			
		public UnityEngine.Color ValueColor { set { valueObjects.ForEach(box => box.Color = value); } }
			
		public void Rebuild()
		{
			// Dividing by the local y scale keeps each row at 0.075 of the parent's units; with
			// localScale.y 0.5 a row is 0.15 in header units.
			var cellSize = 0.075f / transform.localScale.y;
			var valuesSize = cellSize * Values.Count;
			var valuesExist = (Values.Count != 0);
			var infoExists = !string.IsNullOrEmpty(Info);
			var infoSize = infoExists ? cellSize : 0;
			
			var totalSize = 1 + nameOverlap;
			// The name box gets whatever height the rows leave: two values and info at cellSize
			// 0.15 give 1 - (0.3 + 0.15) = 0.55.
			var headerSize = new Vector3(totalSize, 1 - (valuesSize + infoSize), 1);
			if (!initialized)
			{
				this.NameBox = new GameObject("InfoBox").AddComponent<TextBox>();
				NameBox.RefBox = table.fiveCube;
				NameBox.transform.parent = transform;
			}
			NameBox.transform.localScale = headerSize;
			NameBox.FrontSkin = table.headerSkin;
			NameBox.Padding = table.boxesPadding;
			NameBox.FontSize = table.headerFontSize;
			NameBox.textAnchor = TextAnchor.MiddleCenter;
			NameBox.Text = Name;
			NameBox.Highlighted = Highlighted;
			NameBox.HighlightColor = HighlightColor;
			NameBox.Rebuild();
			// The x offset keeps the left edge at -0.5 so the overlap grows rightwards; y = (rows)
			// / 2 puts the box's top at the header's top edge.
			NameBox.transform.localPosition = new Vector3(0.5f * totalSize - 0.5f, (valuesSize + infoSize) * 0.5f, -0.25f);
			NameBox.transform.gameObject.SetActive(Name != string.Empty);
			
			if (valuesExist)
			{
				var valuesSizeVec = new Vector3(1, valuesSize, 1);
				
				if (valueBox == null)
				{ 
					valueBox = new GameObject("ValuesBox");
					valueBox.transform.parent = transform;
				}
				// Centre at -(1 - v) / 2 = -0.5 + v / 2 pins the value strip to the header's
				// bottom edge.
				valueBox.transform.localPosition = new Vector3(0, -(1 - valuesSize) * 0.5f, -0.25f); 
				valueBox.transform.localScale = valuesSizeVec;
				
				for (var valueIndex = 0; valueIndex < Values.Count; valueIndex++)
				{
					TextBox valueObject = null;
					if (valueObjects.Count <= valueIndex)
					{
						valueObject = new GameObject("Value").AddComponent<TextBox>();
						valueObject.RefBox = table.fiveCube;
						valueObject.transform.parent = valueBox.transform;
						valueObjects.Add(valueObject);
					}
					else
						valueObject = valueObjects[valueIndex];
					// Inside the strip each value takes 1/n of its height, and index 0 sits at the
					// top: for n = 2 the y positions are 0.25 and -0.25.
					valueObject.transform.localScale = new Vector3(1, 1f / Values.Count, 1);
					valueObject.FrontSkin = table.headerSkin;
					valueObject.Padding = table.boxesPadding;
					valueObject.FontSize = table.headerFontSize;
					valueObject.textAnchor = TextAnchor.MiddleCenter;
					valueObjects[valueIndex].Text = Values[valueIndex];
					valueObject.Rebuild();
					valueObject.transform.localPosition = 
						new Vector3(
							0,
							0.5f - 0.5f / Values.Count - (float)valueIndex/(float)Values.Count,
							0);
				}
				
				// Removes boxes left from an earlier rebuild that had more values.
				while (valueObjects.Count > Values.Count)
				{
					Destroy(valueObjects[Values.Count].gameObject);
					valueObjects.RemoveAt(Values.Count);
				}
			}
			else
				if (valueBox != null)
				{
					valueObjects.ForEach(item => Destroy(item.gameObject));
					valueObjects.Clear();
					Destroy(valueBox.gameObject);
				}
			if (infoExists)
			{
				var infoSizeVec = new Vector3(1, infoSize, 1);
				if (infoBox == null)
				{
					infoBox = new GameObject("InfoBox").AddComponent<TextBox>();
					infoBox.RefBox = table.fiveCube;
					infoBox.transform.parent = transform;
					// Registering the box in infoBoxes lets the Color and Selected setters
					// recolour it.
					infoBoxes.Add(infoBox);
				}
				infoBox.transform.localScale = infoSizeVec;
				infoBox.FrontSkin = table.headerSkin;
				infoBox.Padding = table.boxesPadding;
				infoBox.FontSize = table.headerFontSize;
				infoBox.textAnchor = TextAnchor.MiddleCenter;
				infoBox.Text = Info;
				infoBox.Rebuild();
				// y = -0.5 + i / 2 + v places the info row directly above the value strip and
				// below the name box.
				infoBox.transform.localPosition = new Vector3(0, -(((1 - infoSize) * 0.5f) - valuesSize), -0.25f);
			}
			else
			{
				infoBoxes.Clear();	
				if (infoBox != null)
					Destroy(infoBox.gameObject);
			}
			// Later rebuilds reuse NameBox instead of creating another.
			initialized = true;
		}
		
		/// <summary>
		/// Light blue when selected, white otherwise.
		/// </summary>
		UnityEngine.Color SelectedColor(bool selected)
		{
			var selectedColor = new UnityEngine.Color(0.6f, 0.9f, 1, 1);
			var defaultColor = UnityEngine.Color.white;
			var resultColor = selected ? selectedColor : defaultColor;
			return resultColor;
		}
	}
}
