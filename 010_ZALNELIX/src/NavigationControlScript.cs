using System;
using System.Collections.Generic;
using System.Linq;
using DaMap;
using evvoLin.Platform.Entity;
using UnityEngine;

public class NavigationControlScript : ControlElementView<NavigationControl>
{
  /// <summary>
  /// Delegate for moment when map finished locate animation
  /// </summary>
  private delegate void DoAfterFlyEventHandler();
  private DoAfterFlyEventHandler mDoAfterFlyDelegate = null;

  /// <summary>
  /// Number of path sections meanwhile (now supports up to 4)
  /// </summary>
  private const int _pathSectionCount = 4;

  /// <summary>
  /// Background rect
  /// </summary>
  private NineRect _bg;

  /// <summary>
  /// Path sections
  /// </summary>      
  private List<NineRect> _items;

  /// <summary>
  /// Widget size (assume it will be constant)
  /// </summary>
  private Vector3 _size;

  /// <summary>
  /// Filler after path
  /// </summary>
  private NineRect _filler;

  /// <summary>
  /// object has beed initialized
  /// </summary>
  private bool _initialized = false;

  // crutch to rearrange items (some of them are not rendered)
  private bool mNeedOneMorePass = false;

  /// <summary>
  /// Cached reference
  /// </summary>
  private MapControlScript _mapControl;

  /// <summary>
  /// Minimum possible size of control
  /// </summary>
  public override Vector3 MinimumSize
  {
    get
    {
      return new Vector3(625, 72);
    }
  }

  /// <summary>
  /// Setup widget
  /// </summary>
  protected override void OnSetupView(NavigationControl bindingElement)
  {
    // cache values
    _size = ActualSize;
    // Half the width goes to the background box and the rest to the filler. With an odd width the
    // filler gets the extra pixel, for example 625 gives w = 313 and fw = 312.
    int w = Mathf.RoundToInt(_size.x * 0.5f);
    int fw = Mathf.RoundToInt(_size.x) - w;

    // --- create widget parts ---

    // first box
    if (_bg == null) {
      _bg = NineUI.CreateRect(new IntSize( w , Mathf.RoundToInt(_size.y)), "ZALNELIX_path_root", gameObject);
    } else {
      _bg.Size = new IntSize(w, Mathf.RoundToInt(_size.y));
    }
    _bg.IsVisible = true;
    _bg.Position = new Vector3(0, -ActualSize.y, ActualSize.z);

    // filler after first box
    if (_filler == null) {
      _filler = NineUI.CreateRect(new IntSize(fw, Mathf.RoundToInt(_size.y)), "ZALNELIX_path_fillbox", gameObject);
    } else {
      _filler.Size = new IntSize(fw, Mathf.RoundToInt(_size.y));
    }
    _filler.Position = new Vector3(w, -ActualSize.y, ActualSize.z);
    
    // path items
    _items = _items ?? new List<NineRect>();
    for (int i = 0; i < _pathSectionCount; ++i)
    {
      // create if not exists
      if (i < _items.Count) {
        _items[i].Size = new IntSize(fw / _pathSectionCount, Mathf.RoundToInt(_size.y) - 12);
        // Existing sections keep their text setup and only get a new size and position.
        _items[i].Position = new Vector3(0, 4 - ActualSize.y, -2);
      }
      else
      {
        NineRect rect = NineUI.CreateRect(new IntSize(fw/_pathSectionCount, Mathf.RoundToInt(_size.y)-12), "ZALNELIX_path_last_item", gameObject);
        rect.Position = new Vector3(0, 4 - ActualSize.y, -2);
        rect.FontName = "PFDinDisplayPro-Reg";
        rect.TextVerticalAlignment = VerticalAlignment.Center;
        rect.TextSize = 11;
        _items.Add(rect);
      }
    }

    // widget reinitialization
    _initialized = false;
    // Sets up one layout pass on the next LateUpdate. After that the normal branch runs a second
    // pass, because item sizes taken from content are only right once the items have been
    // rendered.
    mNeedOneMorePass = true;
  
  }

  /// <summary>
  /// Update object state
  /// </summary>
  void LateUpdate()
  {
    if (mNeedOneMorePass)
    {
      updateInternal();
      mNeedOneMorePass = false;
    }
    else
    {
      if (!_initialized)
      {
        // find map
        _mapControl = FindObjectOfType<MapControlScript>();

        updateInternal();
        _initialized = true;
      }

      // perform move animation
      if (mDoAfterFlyDelegate != null)
      {
        // A missing map counts as not flying, so a pending jump fires straight away.
        var isFlying = _mapControl ? _mapControl.LocateAnimation : false;
        if (!isFlying)
        {
          // locate animation finished, perform jump to "next" level
          mDoAfterFlyDelegate();
          // The delegate is cleared after it is invoked, so each click triggers its request only
          // once.
          mDoAfterFlyDelegate = null;
        }
      }  
    }
  }

  void OnDestroy()
  {
    // free resources
    unsubscribe();
  }

  /// <summary>
  /// Get size, from origin, that should be taken by given element and all elements by left
  /// </summary>
  private float getRight(int index)
  {
    if (index >= _items.Count)
      return 0;

    // An index of -1 returns the 35 unit left margin where the first item starts. An index past
    // the end returns 0.
    return index < 0 ? 35 : _items[index].transform.localPosition.x + _items[index].Size.Width;
  }

  /// <summary>
  /// Update internal parameters
  /// </summary>
  private void updateInternal()
  {
    // unsubscribe from click events, because we perform update of state
    unsubscribe();

    // update items
    for (int i = 0; i < _items.Count; ++i)
    {
      if (i < Element.NavigationItem.Count)
      {
        // встановлюемо його 
        _items[i].IsVisible = true;
        
        Vector3 p = _items[i].Position;
        p.x = getRight(i - 1);
        _items[i].Position = p;

        _items[i].Text = Element.NavigationItem[i].Text;
        _items[i].SetSizeByContent(true, false, transform.localScale);

        // Only the last breadcrumb, the current level, shows a background.
        _items[i].IsBackgroundVisible = i == Element.NavigationItem.Count - 1;

        // clone for closure
        var item = Element.NavigationItem[i];
        // The handler captures the local copy, so each closure keeps its own item.
        InputMaster.Instance.AddPointUpEventHandler(_items[i].GetComponent<Collider>(), (col, args) => onClick(item));
      }
      else
      {
        _items[i].IsVisible = false;
      }
    }

    // background (fill with empty space if needed)
    IntSize size = _bg.Size;
    // The background stretches 11 units past the right edge of the last visible item, and the
    // filler covers what is left of the width.
    size.Width = (int)getRight(Element.NavigationItem.Count - 1) + 11;
    _bg.Size = size;
    Vector3 pos = _filler.Position;
    pos.x = _bg.Size.Width;
    _filler.Position = pos;
    IntSize fillerSize = _filler.Size;
    fillerSize.Width = Mathf.RoundToInt(ActualSize.x - _filler.Position.x);
    _filler.Size = fillerSize;
  }

  /// <summary>
  /// Perform unsubscribe from events (so we can recreate our items)
  /// </summary>
  private void unsubscribe()
  {
    // проверяем - все еще находимся на сцене или нет????
    if (InputMaster.Instance != null)
    {
      foreach (var item in _items) {
        InputMaster.Instance.RemovePointUpHandler(item.GetComponent<Collider>());
      }
    }
  }

  private void onClick(navigationItem item)
  {
    // Items without a MapMove are ignored. Otherwise the code flies first, and MapRequest is
    // raised only after the locate animation ends.
    if (item == null || item.MapMove.FirstOrDefault() == null)
      return;

    Raise(item.MapMove.First());
    mDoAfterFlyDelegate = () =>
    {
      var request = item.MapRequest.FirstOrDefault();
      if (request != null)
        Raise(request);
    };
  }
}
