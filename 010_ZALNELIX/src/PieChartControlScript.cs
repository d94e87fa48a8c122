/*
 * Builds a 3D pie chart under this control when it is bound to its data. Each entity sector
 * becomes a PieSector wedge whose angle is its share of the sum of all values, laid end to end
 * from zero degrees and coloured from the entity colour. Two TubeRenderer rings, an outer capped
 * wall and an inverted inner wall sharing one grey specular material, are then placed around the
 * pie at the same radius and lifted toward the top of the control.
 */
using UnityEngine;
using evvoLin.Platform.Entity;
using System.Linq;

public class PieChartControlScript : ControlElementView<PieChartControl>
{
    /// <summary>
    /// Assigned to every sector renderer and then tinted, which gives each renderer its own copy.
    /// </summary>
    public Material BaseMaterial = null;

    private TubeRenderer outerRing;
    private TubeRenderer innerRing;

    protected override void OnSetupView(PieChartControl bindingElement)
    {
        // The sum of all values is the full circle; a total of zero makes every angle a float
        // division by zero.
        float total = 0;
        foreach (var sector in bindingElement.PieChartSector)
            total += sector.Value;

        float offset = 0.0f;
        // The smaller horizontal size limits the diameter, and Radius is a fraction of it.
        var possibleWidth = Mathf.Min(ActualSize.x, ActualSize.z);

        for (int i = 0; i < bindingElement.PieChartSector.Count; i++)
        {
            GameObject sectorobj = new GameObject(string.Format("sector{0}", i));
            PieSector sector = sectorobj.AddComponent<PieSector>();
            sector.offset = offset;
            // Values 1, 1 and 2 give a total of 4, so angles 90, 90 and 180 with offsets 0, 90 and
            // 180.
            sector.angle = bindingElement.PieChartSector[i].Value * 360.0f / total;
            // Radius 1 with a width of 2 gives a sector radius of 1, half the available width.
            sector.radius = bindingElement.Radius * 0.5f * possibleWidth;
            sector.depth = ActualSize.y;
            offset += sector.angle;

            // Init must come first because BuildSector writes into the mesh Init creates.
            sector.Init();
            sector.BuildSector();

            sectorobj.transform.GetComponent<Renderer>().material = BaseMaterial;
            sectorobj.transform.GetComponent<Renderer>().material.color = bindingElement.PieChartSector[i].Color.ToColor();

            sectorobj.transform.localPosition = ActualSize / 2;

            sectorobj.SetParent(this.transform);
            
            // Turning -90 degrees about X stands the sector's depth axis (local Z) upright.
            sectorobj.transform.Rotate(new Vector3(-90,-90,0));
        }

            // Same radius as the sectors, so the ring wraps the pie's edge.
            var radius = bindingElement.Radius * possibleWidth * 0.5f;

            outerRing = new GameObject("Outer Ring").AddComponent<TubeRenderer>();
            outerRing.normalMode = TubeRenderer.NormalMode.Smooth;
            outerRing.invertMesh = false;
            outerRing.edgeCount = 32;
            outerRing.MarkDynamic();
            outerRing.caps = TubeRenderer.CapMode.Begin;
            // Points climb along Y while the radii shrink slightly toward the top, giving the
            // outer wall a bevelled rim.
            outerRing.points = new Vector3[6] {
                new Vector3(0,0,0),
                new Vector3(0,0.06f,0),
                new Vector3(0,0.07f,0),
                new Vector3(0,0.075f,0),
                new Vector3(0,0.08f,0),
                new Vector3(0,0.082f,0)
            };
            outerRing.radiuses = new float[6] {
                radius,
                radius,
                0.99f * radius,
                0.98f * radius,
                0.97f * radius,
                0.96f * radius
            };
            outerRing.GetComponent<Renderer>().material = new Material(Shader.Find("Specular"));
            outerRing.GetComponent<Renderer>().material.color = new UnityEngine.Color(104 / 255.0f, 104 / 255.0f, 104 / 255.0f);
            outerRing.GetComponent<Renderer>().material.SetColor("_SpecColor", UnityEngine.Color.white);

            innerRing = new GameObject("Inner Ring").AddComponent<TubeRenderer>();
            innerRing.normalMode = TubeRenderer.NormalMode.Smooth;
            // Inverted and slightly smaller, so this wall faces inward and forms the inside of the
            // rim.
            innerRing.invertMesh = true;
            innerRing.edgeCount = 32;
            innerRing.MarkDynamic();
            innerRing.caps = TubeRenderer.CapMode.None;
            innerRing.points = new Vector3[3] {
                new Vector3(0,0,0),
                new Vector3(0,0.08f,0),
                new Vector3(0,0.082f,0)
            };
            innerRing.radiuses = new float[3] {
                0.95f * radius,
                0.95f * radius,
                0.96f * radius
            };
            // Both rings share one material instance.
            innerRing.GetComponent<Renderer>().material = outerRing.GetComponent<Renderer>().material;

            var ringRoot = new GameObject("Pie Ring");
            // This first position is replaced below once the ring's mesh height is known.
            ringRoot.transform.localPosition = ActualSize / 2;

            ringRoot.SetParent(this.transform);

            outerRing.gameObject.SetParent(ringRoot.transform);
            innerRing.gameObject.SetParent(ringRoot.transform);
            
            var b = outerRing.gameObject.GetComponentInChildren<MeshFilter>().mesh.bounds.size;
            
            // The y position is ActualSize.y minus half the ring height; with ActualSize.y 1 and
            // height 0.082 it is 0.959.
            ringRoot.transform.localPosition = ActualSize / 2 + new Vector3(0.0f, ActualSize.y * .5f - b.y / 2.0f, 0.0f);
            
            // Scaled slightly up so the ring sits just outside the sectors.
            ringRoot.transform.localScale = new Vector3(1.01f, 1.01f, 1.01f);
    }
}
