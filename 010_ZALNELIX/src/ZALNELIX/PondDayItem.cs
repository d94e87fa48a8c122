/*
 * Sets up one day cell from the values passed to Init: the date and counter texts, the bubble's
 * shader ratio, the highlight colours, the side pads and the size of each part. Init sizes
 * everything from its scale argument, stores that scale in the field, and hides the outline.
 */
using UnityEngine;
namespace ZALNELIX
{
	public class PondDayItem : MonoBehaviour 
	{
		public TextMesh dateText;
		public TextMesh counterText;
		public TextMesh counterShadowText;
		public GameObject lineLinkGO;
		public GameObject lineCornerGO;
		public GameObject bubbleGO;
		public GameObject backgroundGO;
		public GameObject backgroundDateGO;
		public GameObject padLeftGO;
		public GameObject padRightGO;
		public GameObject outlineGO;
		public Color bubbleDefaultColor;
		public Color dateColor;
		public Color dateHighlightColor;
		public Color backColor;
		public Color highlightBackColor;
		public Color backDateColor;
		public Color highlightBackDateColor;
		public float padSize = 0.01f;
		public Vector3 scale = Vector3.one;
		public float dateSize = 0.1f;
		public float outlineSize = 0.1f;
		
		void Update () 
		{
		}
		/// <summary>
		/// A ratio of -1 blanks both counter texts and gives the bubble bubbleDefaultColor as its
		/// top colour; the date text, the counter texts and the link line are skipped when
		/// unassigned.
		/// </summary>
		public void Init(string date, int counter, float ratio, Vector3 scale, bool isHighlight, bool isGray, bool hasLeftPad, bool hasRightPad, bool hasData)
		{
			string text = string.Empty;
			if(dateText != null)
			{
				text = date;
				dateText.text = text;
				dateText.color = isHighlight ? dateHighlightColor : dateColor;
			}
			if(counterText != null && counterShadowText != null)
			{
				text = ratio == -1 ? string.Empty : counter.ToString();
				counterText.text = text;
				counterShadowText.text = text;
			}
			if(lineLinkGO != null)
			{
				lineLinkGO.SetActive(hasData);
			}
			bubbleGO.GetComponent<Renderer>().material.SetFloat("_Ratio", ratio);
			if(ratio == -1)
			{
				bubbleGO.GetComponent<Renderer>().material.SetColor("_ColorTop", bubbleDefaultColor);
			}
			backgroundGO.GetComponent<Renderer>().material.color = isHighlight ? highlightBackColor : backColor;
			backgroundDateGO.GetComponent<Renderer>().material.color = isHighlight ? highlightBackDateColor : backDateColor;
			padLeftGO.SetActive(hasLeftPad);
			padRightGO.SetActive(hasRightPad);
			outlineGO.SetActive(false);
			this.scale = scale;
			backgroundGO.transform.localScale = scale;
			backgroundDateGO.transform.localScale = new Vector3(scale.x, scale.y * dateSize, 1);
			// The date strip takes dateSize of the cell's height and sits at its bottom edge: with
			// scale.y 1 and dateSize 0.1, it is 0.1 tall and centred at -0.45.
			backgroundDateGO.transform.localPosition = new Vector3(0, (-scale.y + scale.y * dateSize) * 0.5f, backgroundDateGO.transform.localPosition.z);
			if(dateText != null)
			{
				dateText.transform.localPosition = new Vector3(0, (-scale.y + scale.y * dateSize) * 0.5f, dateText.transform.localPosition.z);
			}
			float size = scale.x;
			if(dateText != null)
			{
				// Date text takes the cell width or four strip heights, whichever is smaller;
				// scale (0.5, 1) with dateSize 0.1 gives 0.4.
				size = Mathf.Min(size, scale.y * dateSize * 4);
				dateText.transform.localScale = new Vector3(size, size, 1);
			}
			padLeftGO.transform.localScale = new Vector3(scale.x * padSize, scale.y, 1);
			padRightGO.transform.localScale = new Vector3(scale.x * padSize, scale.y, 1);
			// Each pad is padSize of the width, sits flush against the left or right edge, and
			// takes the date text's z when there is one.
			padLeftGO.transform.localPosition = new Vector3((-scale.x + scale.x * padSize) * 0.5f, 0, dateText != null ? dateText.transform.localPosition.z : padLeftGO.transform.localPosition.z);
			padRightGO.transform.localPosition = new Vector3(-(-scale.x + scale.x * padSize) * 0.5f, 0, dateText != null ? dateText.transform.localPosition.z : padRightGO.transform.localPosition.z);
			size = scale.x;
			// The bubble fills the cell width and keeps its current height-to-width ratio.
			bubbleGO.transform.localScale = new Vector3(size, size * bubbleGO.transform.localScale.y / bubbleGO.transform.localScale.x, 1);
		}
	}
}
