/*
 * Tracks which area of a nested map hierarchy is current and which map points must change state
 * when it changes. OnSetupView indexes the element's default-state points and selects the starting
 * area. Relocate finds the target area under the root, records the path back up to the root,
 * rebuilds the per-control point dictionary that GetStatesChanging exposes, and asks
 * MapControlScript to rebuild. GoUpIfPossible moves to the parent area and FallDownIfPossible
 * moves into an area named by a point's select handler, both through Relocate.
 */
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using DaMap;
using UnityEngine;
using Assets.Platform.Scripts.Core;

public class MapStateControlScript : ControlElementView<MapStateControl>
{
  /// <summary>
  /// Static, so the last area ID is shared by every instance of this script; Clean resets it.
  /// </summary>
  private static string CurrentMapAreaID;

  private string Name = string.Empty;
  private MapArea RootMapArea;

  public MapArea CurrentMapArea {get; private set;}

  /// <summary>
  /// Maps ControlID to the point to show after the last Relocate; a value can be null when no
  /// default exists for that ID.
  /// </summary>
  private readonly Dictionary<string, MapPoint> AllMapPointsInCurrentMapAreaTreeDelta = new Dictionary<string, MapPoint>();
  private readonly Dictionary<string, MapPoint> DefaultStateMapPoints = new Dictionary<string, MapPoint>();
  /// <summary>
  /// After Relocate this holds the path from the current area up to the root: index 0 is the
  /// current area, index 1 its parent, and the last item the root.
  /// </summary>
  private readonly List<MapArea> CurrentMapAreaRoots = new List<MapArea>();

  private List<MapArea> OldMapAreaRoots = new List<MapArea>();
  private List<MapArea> DeltaMapAreaRoots = new List<MapArea>();

  private void Clean()
  {
    CurrentMapAreaID = string.Empty;

    CurrentMapArea = null;

    AllMapPointsInCurrentMapAreaTreeDelta.Clear();
    CurrentMapAreaRoots.Clear();
    OldMapAreaRoots.Clear();
    DeltaMapAreaRoots.Clear();

    DefaultStateMapPoints.Clear();
  }

  protected override void OnSetupView(MapStateControl element)
  {
    // A repeated setup with the same element name keeps the current navigation state.
    if (Name.Equals(element.Name))
      return;

    Name = element.Name;

    Clean();

    if (element.MapPoint.Count != 0)
    {
      foreach (MapPoint point in element.MapPoint)
      {
        // The key joins ControlID with the level's name, matching FindMapPoint's lookups; a
        // repeated ID and level pair makes Dictionary.Add throw.
        DefaultStateMapPoints.Add(point.ControlID + point.MapLevel, point);
      }
    }

    if (element.MapArea.Count != 0)
    {
      if (CurrentMapAreaID == null) CurrentMapAreaID = element.MapArea.First().ID;
      RootMapArea = element.MapArea.First();
      Relocate(element.MapAreaID);
    }
  }

  private void Awake()
  {
    // MapControlScript.Instance must exist by Awake; Relocate and Start call its ReInit later.
    MapControlScript.Instance.MapStateControlScript = this;
  }

  public bool GoUpIfPossible()
  {
    if (CurrentMapAreaRoots.Count > 1)
    {
      MapArea parentArea = CurrentMapAreaRoots[1];
      Relocate(parentArea.ID);
      return true;
    }
    return false;
  }

  public void Relocate(string mapAreaID)
  {
    // The previous path is copied before clearing so FillAllMapPointsInCurrentMapAreaTree can
    // reset points from the areas that were left.
    OldMapAreaRoots = CurrentMapAreaRoots.ToList();
    CurrentMapAreaRoots.Clear();

    MapArea map;
    if (RootMapArea.ID == mapAreaID)
    {
      map = RootMapArea;
    }
    else
    {
      // FindRecursive fills CurrentMapAreaRoots with the ancestors of the match; an unknown ID
      // falls back to the root.
      map = FindRecursive(RootMapArea, mapAreaID) ?? RootMapArea;
    }

    CurrentMapArea = map;
    CurrentMapAreaID = CurrentMapArea.ID;
    CurrentMapAreaRoots.Add(CurrentMapArea);
    // Example: for root R with child A and grandchild B, Relocate(B) builds [R, A, B], which is
    // reversed to [B, A, R], so GoUpIfPossible then moves to A.
    CurrentMapAreaRoots.Reverse();

    FillAllMapPointsInCurrentMapAreaTree();

    //rebuild map to show chages
    MapControlScript.Instance.ReInit();
  }

  public MapPoint FallDownIfPossible(IMapItem item)
  {
    // Only the first select handler is considered, and the point is returned whenever one exists,
    // even if it names no area to enter.
    MapPoint mapPoint = FindMapPointById(item.ID, CurrentMapArea.MapLevel);
    var select = mapPoint?.MapPointHandleSelect.FirstOrDefault();
    if (select != null)
    {
      if (select.Params.Count != 0 && select.Params.Any(p => p.Key == "MapArea"))
      {
        string id = select.Params.First(p => p.Key == "MapArea").Value;
        Relocate(id);
      }
      return mapPoint;
    }
    return null;
  }



  //find map point in current map area OR default state
  public MapPoint FindMapPointById(string id)
  {
    // Points of the current area win regardless of level; otherwise the default-state table is
    // tried at the current level, then at Level1.
    return CurrentMapArea.MapPoint.FirstOrDefault(m => m.ControlID == id) ??
           FindMapPoint(id, CurrentMapArea.MapLevel);
  }

  public MapPoint FindMapPointById(string id, MapLevel mapLevel)
  {
    return CurrentMapArea.MapPoint.FirstOrDefault(m => m.ControlID == id) ??
           FindMapPoint(id, mapLevel);
  }

  private void FillAllMapPointsInCurrentMapAreaTree()
  {
    DeltaMapAreaRoots.Clear();
    
    List<MapArea> same = CurrentMapAreaRoots
      .Intersect(OldMapAreaRoots).ToList();

    DeltaMapAreaRoots = CurrentMapAreaRoots
      .Except(same).ToList();
    
    // Areas on the old path, without duplicates; their points that the new area lacks are reset to
    // the default state.
    List<MapArea> areasTemp = OldMapAreaRoots.Except(DeltaMapAreaRoots).ToList();

    AllMapPointsInCurrentMapAreaTreeDelta.Clear();
    // The current area's points go in first, so they take precedence over resets; a repeated
    // ControlID keeps its first point.
    CurrentMapArea.MapPoint.ForEach(mp =>
    {
      if (!AllMapPointsInCurrentMapAreaTreeDelta.ContainsKey(mp.ControlID))
      {
        AllMapPointsInCurrentMapAreaTreeDelta.Add(mp.ControlID, mp);  
      }
      
    });
    foreach (MapArea area in areasTemp)
    {
      area.MapPoint.ForEach(mp =>
      {
        if (!AllMapPointsInCurrentMapAreaTreeDelta.ContainsKey(mp.ControlID))
        {
          MapPoint mapPoint = FindMapPoint(mp.ControlID, CurrentMapArea.MapLevel);
          AllMapPointsInCurrentMapAreaTreeDelta.Add(mp.ControlID, mapPoint);
        }
      });
    }
  }

  public Dictionary<string, MapPoint> GetStatesChanging()
  {
    return AllMapPointsInCurrentMapAreaTreeDelta;
  }
  
  private MapPoint FindMapPoint(string id, MapLevel mapLevel)
  {
    MapPoint result;
    if (DefaultStateMapPoints.TryGetValue(id + mapLevel, out result))
      return result;
    if (DefaultStateMapPoints.TryGetValue(id + MapLevel.Level1, out result))
      return result;
    return null;
  }

  public MapArea FindRecursive(MapArea mapArea, string id)
  {
    // Pushes each visited area; after a miss, RemoveRange trims the list back so it ends at
    // mapArea, so on success it holds the chain from the first call's area down to the match's
    // parent.
    CurrentMapAreaRoots.Add(mapArea);
    foreach (MapArea ma in mapArea.MapArea1)
    {
      if (ma.ID == id)
        return ma;

      MapArea child = FindRecursive(ma, id);
      if (child != null)
        return child;

      CurrentMapAreaRoots.RemoveRange(CurrentMapAreaRoots.IndexOf(ma), CurrentMapAreaRoots.Count - CurrentMapAreaRoots.IndexOf(mapArea) - 1);
    }
    return null;
  }

  void Start()
  {
    transform.localPosition = new Vector3(0, -1500, 0);
    MapControlScript.Instance.ReInit();
  }
}
