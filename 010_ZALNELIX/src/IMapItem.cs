/*
 * Contract for an object placed on the map that exposes its GameObjects, locatable and ID. It
 * accepts a visibility setting, state, commands and events, and reports intersections with other
 * items. It also declares a destroyed event and two click events that carry string ids.
 */
using System;
using evvoLin.Platform.Entity;

public interface IMapItem
{
    event MapItemDestroyedHandler MapItemDestroyed;

    event Action<string> ItemClicked;
    event Action<string> BarClicked;

    UnityEngine.GameObject GetTargetGameObject();
    UnityEngine.GameObject GetAdditionalTargetGameObject();

    DaMap.ILocatable Locatable { get; }

    void IntersectionFound(IMapItem otherMapItem);
    void SetState(MapPointState state);
    void Raise(Event e);        
    string ID { get; }
    
    bool Visibility { set; }
    void Command(Command command);

    void SetupForMap();
}    
