/*
 * Base for components that map a UIElementControl onto a RectTransform. Unity's Start runs
 * BaseOnSetupView, then ApplyTransformation, then optional LayoutElement flexible sizes, and
 * finally marks the element Initialized. After that, each OnSetupView call repeats Start so
 * changes get applied again. Calls that come before the first Start are ignored because Start
 * applies everything anyway. UIElementAddEvent wraps a plain action into an EventTrigger entry.
 */
using evvoLin.Platform.Entity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Color = UnityEngine.Color;

[RequireComponent(typeof(RectTransform))]
public abstract class UIElementControlScript<T> : ControlElementView<T> where T : UIElementControl
{
    #region Properties

    protected bool Initialized { get; private set; }

    protected RectTransform rectTransform
    {
        get
        {
            // Fetched on every access. The class attribute ensures the component exists.
            return gameObject.GetComponent<RectTransform>();
        }
    }

    protected List<EventTrigger.Entry> eventTriggerDelegates
    {
        get
        {
            // Creates and stores an empty list the first time, so callers can always Add to it.
            return eventTrigger.delegates ?? (eventTrigger.delegates = new List<EventTrigger.Entry>());
        }
    }

    protected Color ElementColor
    {
        get
        {
            // An explicit ARGB colour wins unless it equals Color.clear (all zero). In that case
            // the enum colour is used.
            if (Element.ColorARGB.ToColor() != Color.clear)
            {
                return Element.ColorARGB.ToColor();
            }
            return StaticHelpers.GetColorFromEnum(Element.Color);
        }
    }
    #endregion

    #region Methods

    protected abstract void BaseOnSetupView();

    protected override sealed void OnSetupView(T element)
    {
        if (Initialized)
        {
            Start();
        }
    }

    protected virtual void ApplyTransformation()
    {
        Vector2 overridePos = new Vector2(.5f, -.5f);
        if (!string.IsNullOrEmpty(Element.PositionOverride))
        {
            var tempPos = Element.PositionOverride.Split(' ');
            float x = 0f; float y = 0f;
            // Needs "x y" with at least two space-separated parts, or tempPos[1] throws. A part
            // that fails to parse becomes 0. y is negated because the default position is (0.5,
            // -0.5).
            float.TryParse(tempPos[0], out x); float.TryParse(tempPos[1], out y);
            overridePos = new Vector2(x, -y);
        }

        // The default position yields an offset of zero.
        Vector2 offset = overridePos - new Vector2(0.5f,-0.5f);

        float overrideWidth = 1f;
        float overrideHeight = 1f;

        // A width or height that fails PercentToFloat falls back to 1, meaning full size.
        overrideWidth = StaticHelpers.PercentToFloat(Element.WidthOverride, out overrideWidth) ? overrideWidth : 1f;
        overrideHeight = StaticHelpers.PercentToFloat(Element.HeightOverride, out overrideHeight) ? overrideHeight : 1f;

        Vector2 overrideSize = new Vector2(overrideWidth, overrideHeight);
        Vector2 alignment = Vector2.Scale(Element.Placement.AnchorToRelativeVector2(), overrideSize);
        // Example with no overrides: size (1, 1), so slopOffset is 0. If Placement gives (0.5,
        // 0.5), then bringCloser is 0 and the anchors become 0 to 1, a full stretch.
        Vector2 bringCloser = overrideSize * .5f - alignment;
        Vector2 slopOffset = (Vector2.one - overrideSize) * .5f;

        Vector2 first = offset + bringCloser + slopOffset;
        Vector2 second = offset + bringCloser + Vector2.one - slopOffset;
        // With sizeDelta at zero the rect spans exactly between the anchors.
        rectTransform.sizeDelta = Vector2.zero;
        rectTransform.anchorMin = first;
        rectTransform.anchorMax = second;
        rectTransform.pivot = Element.Pivot.AnchorToRelativeVector2();
    }
    #endregion

    #region private

    private EventTrigger eventTrigger
    {
        get
        {
            return gameObject.GetOrSetComponent<EventTrigger>();
        }
    }

    private void Start()
    {
        BaseOnSetupView();
        ApplyTransformation();
        if (Element.LayoutElement.Enabled)
        {
            var layoutElement = gameObject.GetOrSetComponent<LayoutElement>();
            layoutElement.flexibleWidth = Element.LayoutElement.FlexibleWidth;
            layoutElement.flexibleHeight = Element.LayoutElement.FlexibleHeight;
        }

        if (Initialized)
            return;
        Initialized = true;
    }

    protected EventTrigger.Entry UIElementAddEvent(UnityAction action, EventTriggerType eventTriggerType)
    {
        var triggerEvent = new EventTrigger.TriggerEvent();
        triggerEvent.AddListener((eventData) =>
        {
            // The event data is dropped. Only the parameterless action runs.
            action();
        });

        var entry = new EventTrigger.Entry
        {
            eventID = eventTriggerType,
            callback = triggerEvent
        };

        eventTriggerDelegates.Add(entry);
        return entry;
    }
    #endregion
}
