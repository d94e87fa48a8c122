/*
 * Feeds a curve shader three control points, a curvature amount, a draw progress and a colour, and
 * animates these each frame. Set binds the three transforms and the colour; the labelled overload
 * also spawns a text mark from marks. The Show/Hide/Fade methods only flip flags, and LateUpdate
 * moves progress, alpha, fade and the mark toward the state those flags ask for. Material
 * properties are uploaded again only when the cached positions or colour differ.
 */
using UnityEngine;

namespace ZALNELIX {

public class SplineGPU : MonoBehaviour {

	public Transform[] marks;
	public bool useAutoCurve;
	public float curvyDistance;
	public Color color;
	public Color origColor;
	
	public Transform point0;
	public Transform point1;
	public Transform point2;
	public Transform targetTransformRotation;
	private Material mat;
	private Transform mark;
	private float currentCurvy;
	private bool showLine = true;
	private bool customAlignMark = false;
	private bool showMark = false;
	public bool fadeLine = false;
	public float correctionAlignAngle= 0;
	private float mAlignPosition = 0.5f;
	private Color lastColor;
	private float lastProgress = 0;
	private float lastFade = 0;
	public float speed =1;
	public float speedShow = 1;
	public float speedFade = 1;

	public float maxScale = 1;
	Vector3 lastPos0 = Vector3.zero ;
	Vector3 lastPos1 = Vector3.zero ;
	Vector3 lastPos2 = Vector3.zero ;

	float markPos = 0.5f;

	/// <summary>
	/// Set makes this 0 for a fully transparent colour, so the show and hide animations keep the
	/// line invisible.
	/// </summary>
	float mulAlpha = 1.0f;

	private void Awake(){

		// Renderer.material gives this component its own material instance, so property writes
		// don't reach other lines that share the material.
		mat = GetComponent<Renderer>().material;
		mat.SetColor("_Color", color);

		mat.SetVector("_Point0", Vector3.zero );
		mat.SetVector("_Point1",  Vector3.zero);
		mat.SetVector("_Point2", Vector3.zero );
		// Starts fully drawn, matching lastProgress 1.
		mat.SetFloat("_Progress", 1f );
		lastProgress = 1;
		lastFade = 0;


	}


	public void Set(Color color, Transform start, Transform middle, Transform end, Transform targetRotation){

		point0 = start;
		point1 = middle;
		point2 = end;
		this.color=color;
		origColor = color;
		if(color.a == 0){
			mulAlpha = 0;
		} else {
			mulAlpha = 1;
		}
		mat.SetVector("_Point0", point0.position);
		mat.SetVector("_Point1", point1.position);
		mat.SetVector("_Point2", point2.position);
		mat.SetColor("_Color", color);
		lastPos0 = point0.position ;
		lastPos1 = point1.position ;
		lastPos2 = point2.position;

		this.targetTransformRotation = targetRotation;
	}

	public void Set(Color color, Transform start, Transform middle, Transform end, string label, int loadColor,  Transform targetRotation){
		
		point0 = start;
		point1 = middle;
		point2 = end;
		this.color=color;
		origColor = color;
		if(color.a == 0)mulAlpha = 0;
		else mulAlpha = 1;
		mat.SetVector("_Point0", point0.position);
		mat.SetVector("_Point1", point1.position);
		mat.SetVector("_Point2", point2.position);
		mat.SetColor("_Color", color);
		lastPos0 = point0.position ;
		lastPos1 = point1.position ;
		lastPos2 = point2.position ;

		// Index −1 or 5 creates no mark. Any other value picks a prefab from marks, and the mark
		// starts at zero scale so it grows in after ShowMark is called.
		if(loadColor != -1 && loadColor != 5){
			mark = Instantiate(marks[loadColor], Vector3.zero, Quaternion.identity) as Transform;
			mark.parent = transform;
			mark.MoveToLayer(transform);
			mark.GetComponentInChildren<TextMesh>().text = label;
			mark.gameObject.SetActive(true);
			mark.localScale = Vector3.zero;
		}
		showMark = false;
		this.targetTransformRotation = targetRotation;
	}

	public void SetScale(float scale){
		maxScale = scale;
	}

	public void ShowMark(float position){
		customAlignMark = true;
		mAlignPosition = position;
		showMark = true;
	}

	public void ShowMark(bool center){
		customAlignMark = center;
		mAlignPosition = 0.5f;
		showMark = true;
	}

	public void HideMark(){
		if(showMark)
			showMark = false;
	}

	public void ShowHideLine(){
		showLine= ! showLine;
	}

	public void ShowLine(){
		showLine = true;
	 
	}
	
	public void HideLine(){
		showLine = false;
	}

	public void FadeLine(){
		fadeLine = true;
	}
	public void UnfadeLine(){
		fadeLine = false;
	}

	/// <summary>
	/// Jumps straight to the hidden state with zero alpha and zero progress, skipping the
	/// LateUpdate animation.
	/// </summary>
	public void HideNoAnim() {
		lastProgress =0;
		color.a = (lastProgress*mulAlpha);
		mat.SetColor("_Color", color);
		lastColor = color;
		mat.SetFloat("_Progress", lastProgress);
		showLine = false;
	}

	void LateUpdate() {
	
		// If any control point is missing, the curve collapses to the origin and no animation
		// runs.
		if (point0 == null || point1 == null || point2==null) {
			mat.SetVector("_Point0", Vector3.zero);
			mat.SetVector("_Point1", Vector3.zero);
			mat.SetVector("_Point2", Vector3.zero);
			return;
		}
		
		
		if (useAutoCurve) {
			float dist = Vector3.Distance(point0.position, point2.position);
			// Curvature falls as the ends move apart: a distance of 5 with curvyDistance 10 gives
			// 0.5, and a distance of 10 or more gives 0. A curvyDistance of 0 is treated as 1.
			currentCurvy = 1.0f - Mathf.Clamp01(dist / (curvyDistance == 0 ? 1 : curvyDistance));
		} else {
			currentCurvy = 0.33f;
		}
		
		mat.SetFloat("_Curvy", currentCurvy );
		
		if(lastPos0 != point0.position){
			mat.SetVector("_Point0", point0.position);
			lastPos0 = point0.position ;
		}
		if(lastPos1 != point1.position){
			mat.SetVector("_Point1", point1.position);
			lastPos1 = point1.position ;
		}
		if(lastPos2 != point2.position){
			mat.SetVector("_Point2", point2.position);
			lastPos2 = point2.position ;
		}
		if(lastColor!= color){
			mat.SetColor("_Color", color);
			lastColor = color;
		}

		if(mark){

			// Unless a custom position is set, the mark eases toward 0.75 or 0.1 along the curve
			// at 3 × deltaTime per frame. It picks 0.75 when the target rotation is more than 90°
			// from a 180° yaw, and 0.1 otherwise.
			markPos = Quaternion.Angle(targetTransformRotation.localRotation, Quaternion.Euler(0,180,0))>90? 
				Mathf.Lerp(markPos,customAlignMark? mAlignPosition : 0.75f, Time.deltaTime*3) : Mathf.Lerp(markPos,customAlignMark? mAlignPosition : 0.1f, Time.deltaTime*3);

			// Approximates the point on the curve at markPos. At 0.5 it lerps p0→p1 by about
			// 0.707, then toward p2 by 0.25, then blends toward the straight p0→p2 point by
			// currentCurvy.
			Vector3 MarkPosition = Vector3.Lerp(Vector3.Lerp(lastPos0,lastPos1,Mathf.Sqrt(markPos)),lastPos2,markPos*markPos);
			Vector3 lerpMarkPos = Vector3.Lerp(lastPos0,lastPos2,markPos);
			MarkPosition = Vector3.Lerp(MarkPosition,lerpMarkPos,currentCurvy);
		


			mark.position = MarkPosition;



			mark.rotation = Quaternion.AngleAxis(correctionAlignAngle, Vector3.up);
			float scale = mark.localScale.x;
			// While shown, the mark grows at speed per second, capped at maxScale. While hidden,
			// it shrinks to 0 and markPos is reset to the middle for the next show.
			if (showMark){
				if (scale != 1){
					scale = Mathf.Clamp(scale+Time.deltaTime * speed, 0, maxScale);
					mark.localScale = new Vector3(scale, scale, scale);
				}
			}
			else if (scale != 0){
				scale = Mathf.Clamp01(scale-Time.deltaTime * speed);
				mark.localScale = new Vector3(scale, scale, scale);
			}
			else{markPos = 0.5f;}
		}
		
		// Showing raises progress toward 1 at speedShow per second, with alpha equal to progress.
		// Hiding uses the square root of progress for alpha, so at progress 0.25 alpha is still
		// 0.5.
		if (showLine){
			if (lastProgress != 1){
				lastProgress =Mathf.Min(1,lastProgress+Time.deltaTime*speedShow);
				color.a=lastProgress * mulAlpha;
				mat.SetColor("_Color", color);
				lastColor =color;
				mat.SetFloat("_Progress", lastProgress);
			}
		}
		else if(lastProgress != 0){
			lastProgress =Mathf.Max(0,lastProgress- Time.deltaTime*speedShow);;
			color.a=Mathf.Sqrt(lastProgress) * mulAlpha;
			mat.SetColor("_Color", color);
			lastColor = color;
			mat.SetFloat("_Progress", lastProgress);
		}

		// Fading blends origColor toward half its brightness with zero alpha as lastFade goes from
		// 0 to 1 at speedFade per second, and back again when unfaded.
		if (fadeLine){
			if (lastFade != 1){
				lastFade =Mathf.Min(1,lastFade+Time.deltaTime * speedFade);
				Color fade = origColor*0.5f;
				fade.a =0;
				color = Color.Lerp(origColor,fade,lastFade);
				mat.SetColor("_Color", color);
				lastColor =color;
			}
		}
		else if(lastFade != 0){
			lastFade =Mathf.Max(0,lastFade - Time.deltaTime* speedFade);;
			Color fade = origColor*0.5f;
			fade.a =0;
			color = Color.Lerp(origColor,fade,lastFade);
			mat.SetColor("_Color", color);
			lastColor = color;
		}
	}


}

}
