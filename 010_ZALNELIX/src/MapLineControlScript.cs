/*
 * Draws a straight line between two map markers for each configured line pair, and keeps each
 * line's ends on its markers after every map update. Setup and the "fact", "setLpu" and
 * "selectTag" commands all lead to DrawAllLines. DrawAllLines clears the old lines, hooks
 * UpdatePositions to the map's AfterUpdate event, picks which lines to use and builds each one in
 * DrawLine. Built lines are kept in mLines with weak references to their renderers, so later
 * visibility, position and cleanup passes skip renderers that no longer exist. The fact mode, LPU,
 * tag filter and visibility flag are kept between redraws and decide what the next redraw builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DaMap;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

/// <summary>
/// Линии на карте
/// </summary>
public class MapLineControlScript : MapItemBaseControl<MapLineControl>
{
    /// <summary>
    /// Материал линии
    /// </summary>
    [SerializeField]
    private Material RendererMaterial;

    /// <summary>
    /// Линии
    /// </summary>
    private readonly List<LineItem> mLines = new List<LineItem>();
    /// <summary>
    /// Факт маршрута
    /// </summary>
    private string mMapFact = string.Empty;
    /// <summary>
    /// ID лпу
    /// </summary>
    private string mMapLpu = string.Empty;
    /// <summary>
    /// Фильтр по тегу
    /// </summary>
    private string mTag = string.Empty;
    /// <summary>
    /// Видимость линий
    /// </summary>
    private bool mVisible = true;

    /// <summary>
    /// See <see cref="ControlElementView.OnSetupView" />
    /// </summary>
    protected override void OnSetupView(MapLineControl element)
    {
        DrawAllLines(element);
    }

    /// <summary>
    /// See <see cref="ControlElementView.Command" />
    /// </summary>
    public override void Command(Command command)
    {
        // Every command, known or not, is also passed to the base handler at the end.
        switch (command.Name)
        {
            case "fact":
                mMapFact = command.Params.FirstOrDefault(x => x.Key == "MapFact").Value;
                DrawAllLines(Element);
                break;
            case "setLpu":
                mMapLpu = command.Params.First(x => x.Key == "LpuID").Value;

                // The LPU only changes the result in the two near modes, so in any other mode the
                // value is just stored for later.
                if (mMapFact == "near" || mMapFact == "procedurenear")
                {
                    DrawAllLines(Element);
                }
                break;
            case "selectTag":
                mTag = command.Params.First(x => x.Key == "Tag").Value;
                DrawAllLines(Element);
                break;
        }

        base.Command(command);
    }

    /// <summary>
    /// Draw all lines
    /// </summary>
    private void DrawAllLines(MapLineControl element)
    {
        ClearLines();

        // ClearLines has just removed this handler, so repeated redraws keep a single subscription
        // instead of adding more.
        MapControlScript.Instance.Map.AfterUpdate += UpdatePositions;

        List<MapLine> mapLines = new List<MapLine>();

        // In the near modes, only near lines whose ID equals the selected LPU are used.
        if (mMapFact == "near" || mMapFact == "procedurenear")
        {
            mapLines.AddRange(
                element.MapNearLine.FindAll(line => line.ID == mMapLpu).Cast<MapLine>()
                );
        }

        // If no near line matches, or the mode is not a near mode, the full MapLine set is used.
        // For example, with mode "near" and LPU "5" and no near line with ID "5", every MapLine is
        // drawn.
        if ((mMapFact != "near" && mMapFact != "procedurenear") || mapLines.Count == 0)
        {
            mapLines = element.MapLine;
        }

        foreach (var mapLine in mapLines)
        {
            DrawLine(mapLine);
        }
    }

    /// <summary>
    /// Draw specific line
    /// </summary>
    private void DrawLine(MapLine mapLine)
    {
        // A line is skipped if both ends are the same item. When a tag filter is set, lines with a
        // different tag are also skipped; an empty filter lets every tag through.
        if (mapLine.From == mapLine.To || (!string.IsNullOrEmpty(mTag) && !mapLine.Tag.Equals(mTag)))
            return;

        IMapItem fromItem = MapControlScript.Instance.GetMapItem(mapLine.From);
        IMapItem toItem = MapControlScript.Instance.GetMapItem(mapLine.To);

        // If either end cannot be resolved to a marker, the line is dropped and no GameObject is
        // created.
        if (fromItem == null || toItem == null) return;
        IMapMarker from = fromItem.Locatable as IMapMarker;
        IMapMarker to = toItem.Locatable as IMapMarker;
        if (from == null || to == null) return;

        GameObject lineObj = new GameObject(string.Format("Line {0} - {1}", fromItem.ID, toItem.ID), typeof(LineRenderer));
        // New lines take the current visibility, so a redraw while the lines are hidden keeps them
        // hidden.
        lineObj.SetActive(mVisible);
        LineRenderer line = lineObj.GetComponent<LineRenderer>();
        lineObj.SetParent(MapControlScript.Instance.Map.MarkersRoot, true);

        // The default is half-transparent white. Only near lines replace it with their own color.
        Color color = new Color(1f, 1f, 1f, 0.5f);

        if (mapLine is MapNearLine)
        {
            color = ExtensionHelpers.ToColor((mapLine as MapNearLine).Color);
        }

        line.useWorldSpace = false;
        // After the assignment, reading line.material gives this renderer its own copy. The render
        // queue and color set here therefore leave RendererMaterial unchanged, and ClearLines
        // destroys that copy.
        line.material = RendererMaterial;
        line.material.renderQueue = 3002;
        line.material.color = color;

        // No positions are set here. The line's ends are placed by UpdatePositions on the next
        // AfterUpdate.
        mLines.Add(new LineItem { mFrom = from, mTo = to, mRendererRef = new WeakReference(line) });
    }

    /// <summary>
    /// See <see cref="ControlElementView{T}.ID" />
    /// </summary>
    public override string ID
    {
        get { return Element.ID; }
    }

    /// <summary>
    /// See <see cref="ControlElementView.Visibility" />
    /// </summary>
    /// <returns></returns>
    public override bool Visibility
    {
        set
        {
            mVisible = value;
            foreach (LineItem line in mLines)
            {
                if (line.mRendererRef.IsAlive)
                {
                    ((LineRenderer)line.mRendererRef.Target).gameObject.SetActive(value);
                }
            }

            base.Visibility = value;
        }
    }

    /// <summary>
    /// See <see cref="MapItemBaseControl.SetupForMap" />
    /// </summary>
    public override void SetupForMap()
    {
    }

    /// <summary>
    /// Clear all lines
    /// </summary>
    private void ClearLines()
    {
        // With this check, cleanup still runs when there is no map control instance.
        if (MapControlScript.Instance != null)
        {
            MapControlScript.Instance.Map.AfterUpdate -= UpdatePositions;
        }

        foreach (LineItem line in mLines)
        {
            if (line.mRendererRef.IsAlive)
            {
                LineRenderer renderer = (LineRenderer)line.mRendererRef.Target;
                // The line's own material copy goes with it; the shared RendererMaterial stays.
                if (renderer.sharedMaterial != RendererMaterial) Destroy(renderer.sharedMaterial);
                Destroy(renderer.gameObject);
            }
        }
        mLines.Clear();
    }

    /// <summary>
    /// Update positions of lines ends
    /// </summary>
    private void UpdatePositions()
    {
        // Height and width scale with the map's scale at mReferenceZoom. For example, a scale of 2
        // gives a height of 0.28 and a width of 0.2.
        float refScale = MapControlScript.Instance.Map.GetScaleForZoom(mReferenceZoom);
        float height = 0.14f * refScale;
        float width = 0.1f * refScale;

        for (int i = 0, l = mLines.Count; i < l; ++i)
        {
            LineItem line = mLines[i];

            if (line.mRendererRef.IsAlive)
            {
                LineRenderer renderer = (LineRenderer)line.mRendererRef.Target;

                Vector3 fromPosition = line.mFrom.UnityPosition;
                Vector3 toPosition = line.mTo.UnityPosition;

                // Each end takes x and z from its marker; y is replaced by the fixed height, so
                // the line lies flat above the map.
                renderer.SetPosition(0, new Vector3(fromPosition.x, height, fromPosition.z));
                renderer.SetPosition(1, new Vector3(toPosition.x, height, toPosition.z));

                renderer.SetWidth(width, width);
            }
        }
    }

    /// <summary>
    /// See <see cref="MonoBehaviour.OnDestroy" />
    /// </summary>
    private void OnDestroy()
    {
        base.OnDestroy();
        // This detaches the AfterUpdate handler and destroys the line objects and their material
        // copies, so the map event does not keep calling into a destroyed component.
        ClearLines();
    }

    /// <summary>
    /// Описывает объект линии
    /// </summary>
    private class LineItem
    {
        /// <summary>
        /// Средняя точка (начало)
        /// </summary>
        public IMapMarker mFrom;
        /// <summary>
        /// Средняя точка (конец)
        /// </summary>
        public IMapMarker mTo;
        /// <summary>
        /// Renderer 
        /// </summary>
        public WeakReference mRendererRef;
    }
}
