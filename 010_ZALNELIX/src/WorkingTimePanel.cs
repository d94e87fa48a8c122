/*
 * Shows two percentages and two rates as text, plus a 120-wide bar split into a blue part growing
 * from the left edge and a red part growing from the right.
 */
using UnityEngine;

public class WorkingTimePanel : MonoBehaviour {

	public TextMesh gotPecentLabel;
	public TextMesh deficitPecentsLabel;
	public TextMesh normRateLabel;
	public TextMesh deficitRateLabel;

	public GameObject redCube;
	public GameObject blueCube;

	public void SetWorkingTime (int gotPercent, int deficitPercent, double normRate, double deficitRate)
	{
		gotPecentLabel.text = gotPercent.ToString() + "%";
		deficitPecentsLabel.text = deficitPercent.ToString() + "%";
		// Rates use the current culture and are cut, not rounded, to 4 characters, so 0.8765
		// becomes 0.87.
		normRateLabel.text = normRate.ToString();
		if (normRateLabel.text.Length > 4)
			normRateLabel.text = normRateLabel.text.Substring(0,4);
		deficitRateLabel.text = deficitRate.ToString();
		if (deficitRateLabel.text.Length > 4)
			deficitRateLabel.text = deficitRateLabel.text.Substring(0,4);

		// When the two percentages sum to 0, the share formula below would divide by zero;
		// dividing by 100 instead gives zero widths when both are 0.
		if (deficitPercent + gotPercent == 0)
		{
			redCube.transform.localScale = new Vector3(120f*deficitPercent/100f, redCube.transform.localScale.y, redCube.transform.localScale.z);
			blueCube.transform.localScale = new Vector3(120f*gotPercent/100f, blueCube.transform.localScale.y, blueCube.transform.localScale.z);

			blueCube.transform.localPosition = new Vector3(-60f + blueCube.transform.localScale.x/2, blueCube.transform.localPosition.y, blueCube.transform.localPosition.z);
			redCube.transform.localPosition = new Vector3(60f - redCube.transform.localScale.x/2, redCube.transform.localPosition.y, redCube.transform.localPosition.z);
		}
		else
		{
			// Widths are shares of 120. Got 75 and deficit 25 give blue 90 centred at -15 and red
			// 30 centred at 45, meeting at 30.
			redCube.transform.localScale = new Vector3(120f*deficitPercent/(deficitPercent + gotPercent), redCube.transform.localScale.y, redCube.transform.localScale.z);
			blueCube.transform.localScale = new Vector3(120f*gotPercent/(deficitPercent + gotPercent), blueCube.transform.localScale.y, blueCube.transform.localScale.z);
			
			blueCube.transform.localPosition = new Vector3(-60f + blueCube.transform.localScale.x/2, blueCube.transform.localPosition.y, blueCube.transform.localPosition.z);
			redCube.transform.localPosition = new Vector3(60f - redCube.transform.localScale.x/2, redCube.transform.localPosition.y, redCube.transform.localPosition.z);
		}
	}	
}
