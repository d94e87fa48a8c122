/*
 * Draws four values as nested coloured squares sharing one corner. The side of each square is the
 * full side times the square root of the value's share of the largest value, so its area grows in
 * proportion to the value. SetCubeData stores the four coefficients and draws them. SwitchVisible
 * and OnSectorClick change which of the values 1–4 are hidden, and SwitchVisible redraws from the
 * stored coefficients. A value whose square is no larger than the squares already drawn adds no
 * block.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class CubePanel : MonoBehaviour
{
	public Material cubeGreen;
	public Material cubeOrange;
	public Material cubeBlue;
	public Material cubeBrown;
	public Transform cube;
	public Transform cubesRoot;
	public TextMesh valueGreen;
	public TextMesh valueOrange;
	public TextMesh valueBlue;
	public TextMesh valueBrown;
	public TextMesh labelGreen;
	public TextMesh labelOrange;
	public TextMesh labelBlue;
	public TextMesh labelBrown;
	/// <summary>
	/// Text colour for the value and label of a value that is drawn; the hidden colour is used for
	/// values listed in hiddenCubes.
	/// </summary>
	public Color ShowingLabelColor;
	public Color HiddenLabelColor;

	/// <summary>
	/// Side of the full square, read from the template's x scale each time SetCubeData runs.
	/// </summary>
	private float initialCubeSize;
	/// <summary>
	/// Side of the square already covered by blocks in the current draw; it starts at 0 and only
	/// grows within one draw.
	/// </summary>
	private float previousCubeSize;
	private readonly List<Transform> installedCubes = new List<Transform>();

	/// <summary>
	/// Stored so that SwitchVisible can redraw without the original values.
	/// </summary>
	private float coeffSelfRecord;
	private float coeffPatients;
	private float coeffWorkingTime;
	private float coeffNormative;

	/// <summary>
	/// False until SetCubeData receives real data, so SwitchVisible and OnSectorClick do nothing
	/// before that or for a no-data set.
	/// </summary>
	private bool canSwitch;

	public GameObject target;

	public string MethodName;
	public BoxCollider m_collider;

	/// <summary>
	/// Index 1 is green, 2 orange, 3 blue and 4 brown. The list is not cleared by SetCubeData, so
	/// hidden values stay hidden across data updates.
	/// </summary>
	private readonly List<int> hiddenCubes = new List<int>();
	
	void Awake ()
	{
		// The template is only cloned, never shown itself, and the collider takes its size so
		// clicks cover the whole panel.
		cube.gameObject.SetActive(false);

		m_collider.size = cube.transform.localScale;

		InputMaster.Instance.AddPointClickEventHandler(m_collider, OnMouseClickEvent);
	}

	public void SetCubeData (int selfRecords, int patients, int workingTime, int normative)
	{
		initialCubeSize = cube.localScale.x;
		previousCubeSize = 0f;

		// Clones from the previous draw are destroyed before new ones are built, so blocks do not
		// pile up.
		foreach (Transform installedCube in installedCubes)
		{
			Destroy(installedCube.gameObject);
		}
		installedCubes.Clear();

        // All -1 or all 0 counts as no data. Setting normative to 1 leaves max 1, so brown alone
        // fills the full square and the other coefficients are 0.
        if ((selfRecords == -1 && patients == -1 && workingTime == -1 && normative == -1) ||
            (selfRecords == 0 && patients == 0 && workingTime == 0 && normative == 0))
        {
            selfRecords = 0;
            patients = 0;
            workingTime = 0;
            normative = 1;
            valueGreen.text = valueOrange.text = valueBlue.text = valueBrown.text = "Н/Д";

            canSwitch = false;
        }
        else
        {
            valueGreen.text = selfRecords.ToString(CultureInfo.InvariantCulture);
            valueOrange.text = patients.ToString(CultureInfo.InvariantCulture);
            valueBlue.text = workingTime.ToString(CultureInfo.InvariantCulture);
            valueBrown.text = normative.ToString(CultureInfo.InvariantCulture);

            canSwitch = true;
        }
		
		float maxValue = 0f;
		maxValue = maxValue < selfRecords ? selfRecords : maxValue;
		maxValue = maxValue < patients ? patients : maxValue;
		maxValue = maxValue < workingTime ? workingTime : maxValue;
		maxValue = maxValue < normative ? normative : maxValue;
		// Guards the division below when every value is zero or negative; negative ratios are then
		// clamped to 0 by Max.
		if (maxValue <= 0f) maxValue = 1f;
		
		// Example: values 10, 40, 20 and 100 with a side of 10 give coefficients 0.316, 0.632,
		// 0.447 and 1. Green draws a 3.16 square, orange an L out to 6.32, blue (4.47) is skipped,
		// and brown an L out to 10.
		coeffSelfRecord = Mathf.Sqrt(Mathf.Max(0f, (float) selfRecords / maxValue));
		coeffPatients = Mathf.Sqrt(Mathf.Max(0f, (float) patients / maxValue));
		coeffWorkingTime = Mathf.Sqrt(Mathf.Max(0f, (float) workingTime / maxValue));
		coeffNormative = Mathf.Sqrt(Mathf.Max(0f, (float) normative / maxValue));

		// The order green, orange, blue, brown matters, because each call only adds the band
		// between the previous size and its own.
		if (!hiddenCubes.Contains(1))
		{
			InstantiateCubes(coeffSelfRecord, cubeGreen);
            valueGreen.color = ShowingLabelColor;
            labelGreen.color = ShowingLabelColor;
		}
		else
		{
			valueGreen.color = HiddenLabelColor;
            labelGreen.color = HiddenLabelColor;
		}

		if (!hiddenCubes.Contains(2))
		{
			InstantiateCubes(coeffPatients, cubeOrange);
            valueOrange.color = ShowingLabelColor;
            labelOrange.color = ShowingLabelColor;
		}
		else
		{
			valueOrange.color = HiddenLabelColor;
            labelOrange.color = HiddenLabelColor;
		}

		if (!hiddenCubes.Contains(3))
		{
			InstantiateCubes(coeffWorkingTime, cubeBlue);
            valueBlue.color = ShowingLabelColor;
            labelBlue.color = ShowingLabelColor;
		}
		else
		{
			valueBlue.color = HiddenLabelColor;
            labelBlue.color = HiddenLabelColor;
		}

		if (!hiddenCubes.Contains(4))
		{
			InstantiateCubes(coeffNormative, cubeBrown);
            valueBrown.color = ShowingLabelColor;
            labelBrown.color = ShowingLabelColor;
		}
		else
		{
			valueBrown.color = HiddenLabelColor;
            labelBrown.color = HiddenLabelColor;
		}
	}

	public void SwitchVisible (int index, bool visible)
	{
		if (!canSwitch) return;

		if (visible)
		{
			hiddenCubes.Remove(index);
		}
		else
		{
			hiddenCubes.Add(index);
		}

		// Resets the running size so the redraw starts again from the corner.
		previousCubeSize = 0f;

		foreach (Transform installedCube in installedCubes)
		{
			Destroy(installedCube.gameObject);
		}
		installedCubes.Clear();

		if (!hiddenCubes.Contains(1))
		{
			InstantiateCubes(coeffSelfRecord, cubeGreen);
            valueGreen.color = ShowingLabelColor;
			labelGreen.color = ShowingLabelColor;
		}
		else
		{
			valueGreen.color = HiddenLabelColor;
			labelGreen.color = HiddenLabelColor;
		}
		
		if (!hiddenCubes.Contains(2))
		{
			InstantiateCubes(coeffPatients, cubeOrange);
            valueOrange.color = ShowingLabelColor;
			labelOrange.color = ShowingLabelColor;
		}
		else
		{
			valueOrange.color = HiddenLabelColor;
			labelOrange.color = HiddenLabelColor;
		}
		
		if (!hiddenCubes.Contains(3))
		{
			InstantiateCubes(coeffWorkingTime, cubeBlue);
            valueBlue.color = ShowingLabelColor;
			labelBlue.color = ShowingLabelColor;
		}
		else
		{
			valueBlue.color = HiddenLabelColor;
			labelBlue.color = HiddenLabelColor;
		}
		
		if (!hiddenCubes.Contains(4))
		{
			InstantiateCubes(coeffNormative, cubeBrown);
            valueBrown.color = ShowingLabelColor;
			labelBrown.color = ShowingLabelColor;
		}
		else
		{
			valueBrown.color = HiddenLabelColor;
			labelBrown.color = HiddenLabelColor;
		}
	}

	public void OnSectorClick (int index)
	{
		if (!canSwitch) return;

		if (hiddenCubes.Contains(index))
		{
			CubeModule.instance.SetPartVisible(index, true);
		}
		else
		{
			// Hiding is refused once three indices are hidden, which keeps at least one value on
			// screen.
			if (hiddenCubes.Count < 3)
				CubeModule.instance.SetPartVisible(index, false);
		}
	}

	private void InstantiateCubes (float coeff, Material mat)
	{
		// Nothing is drawn when this square would not extend past what is already covered, so
		// previousCubeSize stays the same.
		if (initialCubeSize * coeff <= previousCubeSize) return;

		Transform t = (Instantiate(cube.gameObject) as GameObject).transform;
		t.parent = cubesRoot;
		t.MoveToLayer(cubesRoot);
		// The first piece spans x from the left edge to the new side and z from the new side down
		// to the old one: the lower arm of the L.
		t.localScale = new Vector3(initialCubeSize * coeff, 20f, initialCubeSize * coeff - previousCubeSize);
		t.localPosition = new Vector3(-initialCubeSize/2f + t.localScale.x / 2f, 0f, initialCubeSize/2f - previousCubeSize - t.localScale.z/2f);
		t.gameObject.GetComponent<Renderer>().material = mat;
		t.gameObject.SetActive(true);
		installedCubes.Add(t);

		// With a square already present, a second piece of size new minus old by old fills the
		// strip to its right and closes the L.
		if (previousCubeSize > 0f)
		{
			Transform tt = (Instantiate(cube.gameObject) as GameObject).transform;
			tt.parent = cubesRoot;
			tt.MoveToLayer(cubesRoot);
			tt.localScale = new Vector3(initialCubeSize * coeff - previousCubeSize, 20f, previousCubeSize);
			tt.localPosition = new Vector3(-initialCubeSize/2f + previousCubeSize + tt.localScale.x / 2f, 0f, initialCubeSize/2f - tt.localScale.z/2f);
			tt.gameObject.GetComponent<Renderer>().material = mat;
			tt.gameObject.SetActive(true);
			installedCubes.Add(tt);
		}

		previousCubeSize = initialCubeSize * coeff;
	}

	private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
	{
		// Forwards any click on the panel collider to target by method name; nothing happens when
		// target is unset.
		if (target != null)
			target.SendMessage(MethodName);
	}
}
