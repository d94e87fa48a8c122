/*
 * Shows a title plus fact and plan values with their labels, fits the content to ActualSize, and
 * slides the panel off to the left or back with iTween. isVisible is static, so after any panel
 * slides left, every panel set up afterwards starts at the hidden position.
 */
using UnityEngine;
using evvoLin.Platform.Entity;

public class PlanFactControlScript : ControlElementView<PlanFactControl>
{
		public GameObject MyContentRoot;

		public TextMesh title;

		public TextMesh yellowLabel;

		public TextMesh yellowNumber;

		public TextMesh grayLabel;

		public TextMesh grayNumber;


		#region private methods
		private Vector3 InitialPotition = new Vector3 ();

		#endregion
		private static bool isVisible=true;

		protected override void OnSetupView (PlanFactControl element)
		{
				title.text = element.Title;

				yellowLabel.text = element.Fact.Title;

				// "N0" shows the number with group separators and no decimals.
				yellowNumber.text = element.Fact.Value.ToString ("N0");

				grayLabel.text = element.Plan.Title;

				grayNumber.text = element.Plan.Value.ToString ("N0");

				Init ();

				// Reset first so an earlier fit does not enter the measured bounds.
				MyContentRoot.transform.localScale = Vector3.one;

				var size = MyContentRoot.GetMeshBounds ().size;

				MyContentRoot.transform.localScale = GetXYScaleRatio (size, ActualSize);
		}

		private void Init ()
		{
				// Recorded as the shown position that SlideRight returns to.
				InitialPotition = transform.localPosition;

				if (isVisible) {
			
						transform.localPosition = InitialPotition;
				} else {		
			
						var tempPostion = InitialPotition;
			
						tempPostion.x = GetLeftOffset ();
			
						transform.localPosition = tempPostion;
				}
		}
		
		private float GetLeftOffset ()
		{
				// Twice the panel's scaled width to the left: ActualSize.x 3 with scale 1 gives x
				// = -6.
				return -1f * ActualSize.x * transform.localScale.x * 2;
		}

		public override void Animate (Animate animate)
		{
				var time = 1f;
		
				switch (animate.Name) {
				case "SlideLeft":
						iTween.MoveTo (gameObject, iTween.Hash ("name", "hidePanelStep", "x", GetLeftOffset (), "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "time", time));
						isVisible = false;
						break;
			
				case "SlideRight":
						gameObject.SetActive (true);
						// The object is activated before moving back in; the move starts after 0.3
						// s and lasts one second.
						iTween.MoveTo (gameObject, iTween.Hash ("name", "showPanelStep", "x", InitialPotition.x, "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "time", time, "delay", 0.3f));
						isVisible = true;
						break;
				}
		}

		void Start ()
		{

		}
		
}
