/*
 * Checks, through xUnit, the views that the front end builds from named layouts. Each test runs a
 * layout with Front.Run, finds a built view by its control ID with View, and asserts its sizes,
 * local positions, skins, meshes, colliders, uGUI components or raised events. The Near and Same
 * helpers compare floats, vectors and colours to within 0.01 per component. RaisedEvents records
 * the names of scene events raised after it subscribes. Some tests drive the scene directly:
 * InputDriver sets the mouse and wheel, scene.Frame advances one frame, and reflection or Command
 * calls stand in for clicks and layout commands.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using evvoLin.Platform.Entity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Internal;
using UnityEngine.UI;
using UnityHost;
using Xunit;
using Color = UnityEngine.Color;
using Event = evvoLin.Platform.Entity.Event;
using Text = UnityEngine.UI.Text;
using TextAnchor = UnityEngine.TextAnchor;

namespace Front.Tests
{
    /// <summary>
    /// The panel views (panels, images, labels, uGUI elements) run from their layouts in 010's
    /// StreamingAssets/Tests through the host and SceneScript (the screen is 1600 x 900 x 10).
    /// </summary>
    [Collection("Front")]
    public class PanelsTests
    {
        /// <summary>The view of type T built for the control with this ID.</summary>
        static T View<T>(ScenePlayer scene, string id) where T : ElementView
        {
            // Searches inactive children too, which is what lets the hidden control be found.
            // Single throws if no view or more than one view of type T has the ID, so a duplicated
            // ID fails the test here. The cast throws if a view's Element is not a Control.
            return scene.Root.GetComponentsInChildren<T>(true).Single(v => ((Control)v.Element).ID == id);
        }

        /// <summary>
        /// The range is inclusive on both ends, so a value exactly 0.01 away still passes.
        /// </summary>
        static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.01f, expected + 0.01f); }

        static void Near(Vector3 expected, Vector3 actual)
        {
            // Each axis is checked separately, so the first axis that is out of range is the one
            // reported.
            Near(expected.x, actual.x);
            Near(expected.y, actual.y);
            Near(expected.z, actual.z);
        }

        static void Near(Vector2 expected, Vector2 actual)
        {
            Near(expected.x, actual.x);
            Near(expected.y, actual.y);
        }

        static void Same(Color expected, Color actual)
        {
            // Colour channels are floats from 0 to 1. A Color32 passed in is converted first, so
            // 255 becomes 1 and 220 becomes about 0.863.
            Near(new Vector3(expected.r, expected.g, expected.b), new Vector3(actual.r, actual.g, actual.b));
            Near(expected.a, actual.a);
        }

        /// <summary>
        /// Only events raised after this call are caught. For that reason callers subscribe after
        /// the setup frames they want to ignore.
        /// </summary>
        static List<string> RaisedEvents(ScenePlayer scene)
        {
            var names = new List<string>();
            // The handler is never removed, so the list keeps filling for the life of the scene.
            // Tests call Clear to start a new count.
            scene.Scene.Event += (sender, e) => names.Add(e.Name);
            return names;
        }

        [Fact]
        public void Panel_PlacesChildrenByTheirAlignmentAndMargin()
        {
            var scene = Front.Run("Panel");
            var panel = View<PanelControlScript>(scene, "panel");
            // The panel is half of the 1600 x 900 screen in each direction and takes the full
            // depth of 10.
            Near(new Vector3(800, 450, 10), panel.ActualSize);
            // The panel is centred: (1600 - 800) / 2 = 400 and (900 - 450) / 2 = 225.
            Near(new Vector3(400, 225, 0), panel.transform.localPosition);
            // 40% x 20% of the panel; the 5% margin is taken from the panel's size.
            Near(new Vector3(40, 22.5f + 450 - 135, 0), View<TextControlScript>(scene, "topLeft").transform.localPosition);
            // Centring a 320 x 90 child gives (800 - 320) / 2 = 240 and (450 - 90) / 2 = 180. A y
            // of 180, below topLeft's 337.5, shows that y grows upward.
            Near(new Vector3(240, 180, 0), View<TextControlScript>(scene, "middle").transform.localPosition);
            // A y of 0 puts this child on the panel's bottom edge.
            Near(new Vector3(480, 0, 0), View<TextControlScript>(scene, "bottomRight").transform.localPosition);
            // The view for a hidden control is still built but left inactive.
            Assert.False(View<TextControlScript>(scene, "hidden").gameObject.activeSelf);
        }

        [Fact]
        public void AnimatedBackground_FillsTheScreenWithItsChildOnTop()
        {
            var scene = Front.Run("AnimatedBackground");
            // A background takes the whole screen, including its full depth.
            Near(new Vector3(1600, 900, 10), View<AnimatedBackgroundControlScript>(scene, "background").ActualSize);
            // Hierarchy renders the scene tree as text, so this confirms the child text was built
            // under the background.
            Assert.Contains("2DText Over the background \"Over the background\"", scene.Hierarchy());
            // The child keeps its own layout position inside the full-screen background.
            Near(new Vector3(400, 360, 0), View<TextControlScript>(scene, "over").transform.localPosition);
        }

        [Fact]
        public void Page_SpreadsOneDotPerPageBetweenTheArrows_AndSelectMovesTheFilledDotAndArrowTargets()
        {
            var scene = Front.Run("Page");
            var raised = RaisedEvents(scene);
            var pager = View<PageControlScript>(scene, "pager");
            // Five buttons come back in child order: the three page dots first, then the left and
            // right arrows.
            var buttons = pager.GetComponentsInChildren<NineButton>();
            // Three pages give three dots, plus the two arrows.
            Assert.Equal(5, buttons.Length);
            var size = pager.ActualSize;
            // The two arrows are 15 units wide each. The three dots divide the rest into four
            // gaps, so with size.x 430 the step is (430 - 30) / 4 = 100.
            float step = (size.x - 30) / 4;
            for (int i = 0; i < 3; i++)
            {
                // Each dot is 14 x 14 and is centred on its step mark. With a step of 100, the
                // first dot's x is 15 + 100 - 7 = 108. The y centres the dot vertically, then
                // takes off the full height, so the position is measured down from the top.
                Near(new Vector3(15 + step * (i + 1) - 7, (size.y - 14) * 0.5f - size.y, 0), buttons[i].Position);
                // Dot 1 starts filled, so the layout's selected page is the second one.
                Assert.Same(Skinner.GetSkin(i == 1 ? "ZALNELIX_circle_fill" : "ZALNELIX_circle_stroke"), buttons[i].Skin);
            }
            // The left arrow sits at the start of the strip.
            Near(0, buttons[3].Position.x);
            // The right arrow ends flush with the strip's right edge.
            Near(size.x - 15, buttons[4].Position.x);

            // Arrows lead to the neighbours of the selected page, wrapping around; the selected dot does nothing.
            MethodInfo click = typeof(NineButton).GetMethod("RaiseClick", BindingFlags.NonPublic | BindingFlags.Instance);
            // RaiseClick is not public, so the click runs through reflection. The order is left
            // arrow, right arrow, the selected dot, then dot 0. From page 1, left gives openDay
            // and right gives openMonth. The selected dot raises nothing, and dot 0 raises openDay
            // again.
            foreach (int i in new[] { 3, 4, 1, 0 }) click.Invoke(buttons[i], null);
            // These events set the pages as day, then an unnamed middle page, then month.
            Assert.Equal(new[] { "openDay", "openMonth", "openDay" }, raised);

            raised.Clear();
            // The select command names the page by its key, not by its index.
            pager.Command(new Command { Name = "select", Params = new List<Param> { new Param { Key = "page", Value = "month" } } });
            // Selecting month moves the fill to the third dot and clears the second.
            Assert.Same(Skinner.GetSkin("ZALNELIX_circle_fill"), buttons[2].Skin);
            Assert.Same(Skinner.GetSkin("ZALNELIX_circle_stroke"), buttons[1].Skin);
            // From page 2, left gives page 1 (openWeek) and right wraps to page 0 (openDay). Dot 2
            // is now the selected one and does nothing, and dot 1 raises openWeek.
            foreach (int i in new[] { 3, 4, 2, 1 }) click.Invoke(buttons[i], null);
            Assert.Equal(new[] { "openWeek", "openDay", "openWeek" }, raised);

            // Without a selected page the first is taken as current and no dot is filled; pages without an event raise nothing.
            var other = View<PageControlScript>(scene, "noneSelected").GetComponentsInChildren<NineButton>();
            // This pager has two pages, so it has two dots and two arrows.
            Assert.Equal(4, other.Length);
            // Take(2) keeps only the dots, which come before the arrows.
            Assert.All(other.Take(2), b => Assert.Same(Skinner.GetSkin("ZALNELIX_circle_stroke"), b.Skin));
            raised.Clear();
            foreach (var b in other) click.Invoke(b, null);
            // Clicking all four buttons, arrows included, raises nothing.
            Assert.Empty(raised);
        }

        [Fact]
        public void ScrollPanel_StartsAtItsOffsetShareOfTheOverflow_AndWithoutOffsetsStaysAtTheTop()
        {
            var scene = Front.Run("ScrollPanel");
            var list = View<ScrollPanelControlScript>(scene, "list");
            // The scroll panel is 40% of the screen in each direction: 640 x 360.
            Near(new Vector3(640, 360, 10), list.ActualSize);
            // The content is three panels tall: the overflow is 720 and OffsetY 50% scrolls by 360.
            Near(new Vector3(0, 360, 0), list.transform.Find("Root").localPosition);
            // The rows stack sits one level below the list, under the intermediate transform.
            Assert.Same(list.transform, View<StackPanelControlScript>(scene, "rows").transform.parent.parent);
            // Exactly one NineRect hangs directly under the list. It is the scroll bar, so rects
            // deeper in the content are not counted.
            Assert.Single(list.GetComponentsInChildren<NineRect>().Where(r => r.transform.parent == list.transform));
            var box = list.GetComponent<BoxCollider>();
            // The collider is only 0.1 deep.
            Near(new Vector3(640, 360, 0.1f), box.size);
            // The centre's z of 9.95 puts the collider's slice between z 9.9 and 10, at the back
            // of the panel's depth.
            Near(new Vector3(320, 180, 9.95f), box.center);
            // The content is cropped to the panel's world box (its collider's thin back slice).
            var crop = View<TextControlScript>(scene, "row2").CropBounds.Value;
            // The crop box starts at the front of the collider slice, measured from the list's
            // world position.
            Near(list.transform.position + new Vector3(0, 0, 9.9f), crop.min);
            // The crop box ends at the panel's full size and its back face at depth 10.
            Near(list.transform.position + new Vector3(640, 360, 10), crop.max);

            var plain = View<ScrollPanelControlScript>(scene, "noOffset");
            // Without an offset, the content root stays at its start, at the top.
            Near(Vector3.zero, plain.transform.Find("Root").localPosition);
            // This panel gets no scroll bar rect at all.
            Assert.Empty(plain.GetComponentsInChildren<NineRect>());
        }

        [Theory]
        [InlineData(-100f, 720f)]
        [InlineData(100f, 0f)]
        public void ScrollPanel_WheelScrollStopsAtTheEndsOfTheContent(float wheel, float rootY)
        {
            var scene = Front.Run("ScrollPanel");
            var list = View<ScrollPanelControlScript>(scene, "list");
            // The mouse goes over the centre of the list: the local midpoint of its size, taken to
            // world space and then to the screen. This puts the wheel input over this panel.
            InputDriver.SetMousePosition(scene.Camera.WorldToScreenPoint(list.transform.TransformPoint(list.ActualSize * 0.5f)));
            // The wheel values are far larger than one step, so the position has to clamp. A
            // negative value moves the root up to the full overflow of 720. A positive value
            // brings it back to 0.
            InputDriver.SetAxis("Mouse ScrollWheel", wheel);
            // The wheel value holds for one frame only.
            scene.Frame();
            InputDriver.SetAxis("Mouse ScrollWheel", 0);
            // Sixty frames with the wheel at rest give the scroll animation time to settle before
            // the position is read.
            for (int i = 0; i < 60; i++) scene.Frame();
            Near(new Vector3(0, rootY, 0), list.transform.Find("Root").localPosition);
        }

        /// <summary>Set up again (as a rebuilt panel is: its children again, then the layout), the panel keeps one scroll bar,
        /// starts at its offset again, and a wheel step scrolls as far as before.</summary>
        [Fact]
        public void ScrollPanel_SetUpAgainKeepsOneScrollBarAndScrollsOnceAWheelStep()
        {
            var scene = Front.Run("ScrollPanel");
            var list = View<ScrollPanelControlScript>(scene, "list");
            System.Func<float> wheelStep = () =>
            {
                // The root's y before the step. The lambda returns the signed distance moved.
                float from = list.transform.Find("Root").localPosition.y;
                InputDriver.SetMousePosition(scene.Camera.WorldToScreenPoint(list.transform.TransformPoint(list.ActualSize * 0.5f)));
                // A positive wheel moves the root toward 0, so the measured step comes out
                // negative from the start offset of 360.
                InputDriver.SetAxis("Mouse ScrollWheel", 0.2f);
                scene.Frame();
                InputDriver.SetAxis("Mouse ScrollWheel", 0);
                for (int i = 0; i < 60; i++) scene.Frame();
                return list.transform.Find("Root").localPosition.y - from;
            };
            float step = wheelStep();
            // Init with the same element, then Config, then the parent's InvalidateChildren: the
            // order a rebuilt panel goes through. Running them again must not add a second scroll
            // bar.
            list.Init(list.Element);
            list.Config();
            list.Parent.InvalidateChildren();
            // One frame lets the invalidated layout run before the checks.
            scene.Frame();
            Assert.Single(list.GetComponentsInChildren<NineRect>().Where(r => r.transform.parent == list.transform));
            // Setting up again returns the root to the offset position, 360, undoing the first
            // wheel step.
            Near(new Vector3(0, 360, 0), list.transform.Find("Root").localPosition);
            // The second step starts from the same 360, so it must match the first.
            Near(step, wheelStep());
        }

        [Fact]
        public void GridScrollPanel_LaysItemsOutRowByRowInGridCells()
        {
            var scene = Front.Run("GridScrollPanel");
            var grid = View<GridScrollPanelControlScript>(scene, "grid");
            // 800 x 450 in 2 x 2 cells; the vertical scroll bar takes 2.5 x 4% of the width.
            for (int i = 0; i < 5; i++)
            {
                var cell = View<TextControlScript>(scene, "cell" + (i + 1));
                // The scroll bar takes 0.1 x 800 = 80, which leaves 720 for two columns of 360.
                // Two rows of 450 give cells 225 high.
                Near(new Vector3(360, 225, 10), cell.ActualSize);
                // Cells fill rows left to right and go down from the top. Cells 1 and 2 sit at y
                // 225, cells 3 and 4 at 0, and cell 5 at -225, below the visible area.
                Near(new Vector3(i % 2 * 360, 450 - (i / 2 + 1) * 225, 0), cell.transform.localPosition);
            }
            // ShowSlider is on unless the layout says otherwise.
            Assert.Single(grid.GetComponentsInChildren<NineRect>().Where(r => r.transform.parent == grid.transform));
        }

        /// <summary>Laid out horizontally, each page of the grid is as many cells wide as its columns: the next page's
        /// first column follows the last one of the page before.</summary>
        [Fact]
        public void GridScrollPanel_Horizontal_StartsEachPageRightAfterTheLastColumnOfThePageBefore()
        {
            // The second argument supplies the layout text inline in place of the named layout
            // file.
            var scene = Front.Run("GridPages", "<Response><Widget Name='GridPages'><GridScrollPanelControl ID='grid' Column='2' Row='1' "
                + "Vertical='false' Horizontal='true' ScrollBarSize='0.04'><Transform Width='50%' Height='50%' />"
                + "<TextControl ID='cell1' Text='1' /><TextControl ID='cell2' Text='2' /><TextControl ID='cell3' Text='3' />"
                + "<TextControl ID='cell4' Text='4' /></GridScrollPanelControl></Widget></Response>");
            // 800 x 450 in 2 x 1 cells; the horizontal scroll bar takes 2.5 x 4% of the height.
            for (int i = 0; i < 4; i++)
                Near(new Vector3(i * 400, 450 - 405, 0), View<TextControlScript>(scene, "cell" + (i + 1)).transform.localPosition);
        }

        [Fact]
        public void TouchOverlayPanel_CoversItsAreaWithACollider()
        {
            var scene = Front.Run("TouchOverlayPanel");
            var overlay = View<TouchOverlayPanelControlScript>(scene, "overlay");
            var box = overlay.GetComponent<BoxCollider>();
            // The collider covers the overlay's whole 960 x 450 area and its full depth of 10.
            Near(new Vector3(960, 450, 10), box.size);
            // The centre is half the size on every axis. The z of 5 spans depth 0 to 10, unlike
            // the scroll panel's thin back slice.
            Near(new Vector3(480, 225, 5), box.center);
            // The content under the overlay is still built beneath it.
            Assert.Contains("\"Under the overlay\"", scene.Hierarchy());
        }

        [Fact]
        public void UICanvas_GetsACanvasOfItsSizeAndAnchorsItsTextsByPlacementAndOverrides()
        {
            var scene = Front.Run("UICanvas");
            // One frame passes before the uGUI components are read.
            scene.Frame();
            var canvas = View<UICanvasControlScript>(scene, "canvas");
            Assert.NotNull(canvas.GetComponent<Canvas>());
            Assert.NotNull(canvas.GetComponent<GraphicRaycaster>());
            var rect = canvas.GetComponent<RectTransform>();
            // The canvas's RectTransform takes the control's size, 50% x 40% of the screen.
            Near(new Vector2(800, 360), rect.sizeDelta);
            // A zero pivot places the canvas from its lower-left corner.
            Near(Vector2.zero, rect.pivot);

            var caption = View<UITextControlScript>(scene, "caption").GetComponent<RectTransform>();
            // The anchors are fractions of the canvas. The caption spans 10% to 90% across and 40%
            // to 60% up.
            Near(new Vector2(0.1f, 0.4f), caption.anchorMin);
            Near(new Vector2(0.9f, 0.6f), caption.anchorMax);
            // The centred pivot matches the caption's centred placement.
            Near(new Vector2(0.5f, 0.5f), caption.pivot);
            // Position "0 0" is the top-left corner; an UpperLeft placement hangs the element from it.
            var corner = View<UITextControlScript>(scene, "corner").GetComponent<RectTransform>();
            // The corner text covers 30% of the width and the top 10% of the height.
            Near(new Vector2(0f, 0.9f), corner.anchorMin);
            Near(new Vector2(0.3f, 1f), corner.anchorMax);
            Near(new Vector2(0f, 1f), corner.pivot);
        }

        [Fact]
        public void UIRect_AddsTheLayoutGroupFitterMaskAndParentScrollRectItsDataAsks()
        {
            var scene = Front.Run("UIRect");
            scene.Frame();
            var row = View<UIRectControlScript>(scene, "row");
            var layout = row.GetComponent<HorizontalLayoutGroup>();
            // The row's layout group aligns its children at the middle, stretches them across the
            // width, but not in height.
            Assert.Equal(TextAnchor.MiddleCenter, layout.childAlignment);
            Assert.False(layout.childForceExpandHeight);
            Assert.True(layout.childForceExpandWidth);
            var fitter = row.GetComponent<ContentSizeFitter>();
            // The row sizes its width to its content's preferred width and leaves its height
            // alone.
            Assert.Equal(ContentSizeFitter.FitMode.PreferredSize, fitter.horizontalFit);
            Assert.Equal(ContentSizeFitter.FitMode.Unconstrained, fitter.verticalFit);
            // The mask clips the row's children without drawing its own graphic.
            Assert.False(row.GetComponent<Mask>().showMaskGraphic);
            // The ScrollRect is added to the parent canvas, not to the row. The row's
            // RectTransform becomes its content.
            var scroll = View<UICanvasControlScript>(scene, "canvas").GetComponent<ScrollRect>();
            // Clamped movement stops the content at its edges, and only horizontal scrolling is
            // on.
            Assert.Equal(ScrollRect.MovementType.Clamped, scroll.movementType);
            Assert.True(scroll.horizontal);
            Assert.False(scroll.vertical);
            Assert.Same(row.GetComponent<RectTransform>(), scroll.content);

            // Orientation NONE and disabled parts add nothing; a height that is no percentage is the full height. The
            // default UpperLeft placement hangs the rect from the default position, the centre.
            var plain = View<UIRectControlScript>(scene, "plain");
            // HorizontalOrVerticalLayoutGroup is the base of both orientations, so this one check
            // rules out either.
            Assert.Null(plain.GetComponent<HorizontalOrVerticalLayoutGroup>());
            Assert.Null(plain.GetComponent<ContentSizeFitter>());
            Assert.Null(plain.GetComponent<Mask>());
            var rect = plain.GetComponent<RectTransform>();
            // The anchors are min (0.5, -0.5) and max (1, 0.5). That is 50% wide and 100% high,
            // with the top-left corner at (0.5, 0.5), the centre.
            Near(new Vector2(0.5f, -0.5f), rect.anchorMin);
            Near(new Vector2(1f, 0.5f), rect.anchorMax);
        }

        [Fact]
        public void UIText_ShowsItsTextAndRaisesItsEventOnClick_AndFallsBackToTheNamedColour()
        {
            var scene = Front.Run("UIText");
            scene.Frame();
            // The subscription comes after the first frame, so only the click below is counted.
            var raised = RaisedEvents(scene);
            var titleView = View<UITextControlScript>(scene, "title");
            var title = titleView.GetComponent<Text>();
            Assert.Equal("Title", title.text);
            // The size, style, alignment, spacing, best fit and overflow modes are all read from
            // the layout onto the uGUI Text.
            Assert.Equal(32, title.fontSize);
            Assert.Equal(FontStyle.Bold, title.fontStyle);
            Assert.Equal(TextAnchor.MiddleCenter, title.alignment);
            Near(1.2f, title.lineSpacing);
            Assert.True(title.resizeTextForBestFit);
            Assert.Equal(HorizontalWrapMode.Overflow, title.horizontalOverflow);
            Assert.Equal(VerticalWrapMode.Overflow, title.verticalOverflow);
            // The colour comes from the layout's byte values, compared after dividing each by 255.
            Same(new Color32(255, 220, 60, 255), title.color);
            // The title has exactly one EventTrigger entry, for a pointer click.
            var click = titleView.GetComponent<EventTrigger>().triggers.Single();
            Assert.Equal(EventTriggerType.PointerClick, click.eventID);
            // The callback gets null event data and still raises the control's event.
            click.callback.Invoke(null);
            Assert.Equal(new[] { "titleClicked" }, raised);

            var plainView = View<UITextControlScript>(scene, "plain");
            var plain = plainView.GetComponent<Text>();
            // Without an explicit colour, the text falls back to the colour named in its layout,
            // here bytes 50, 205, 50.
            Same(new Color32(50, 205, 50, 255), plain.color);
            Assert.Equal(TextAnchor.LowerRight, plain.alignment);
            // A text with no event gets no EventTrigger component.
            Assert.Null(plainView.GetComponent<EventTrigger>());
        }

        [Fact]
        public void UIImageMyGUI_CutsItsSpriteFromTheSkinAtlas()
        {
            var scene = Front.Run("UIImageMyGUI");
            scene.Frame();
            var frameView = View<UIImageMyGUIControlScript>(scene, "frame");
            var frame = frameView.GetComponent<Image>();
            // This image is drawn sliced.
            Assert.Equal(Image.Type.Sliced, frame.type);
            // Skin rect (0, 18, 24 x 8) of the 64 x 64 atlas, counted from the bottom; the borders are the skin's.
            Assert.Equal(new Rect(0, 38, 24, 8), frame.sprite.rect);
            // Unity orders sprite borders as left, bottom, right, top, so only the left and right
            // sides have borders of 4.
            Assert.Equal(new Vector4(4, 0, 4, 0), frame.sprite.border);
            // The sprite is cut from the skin material's own texture, the same object.
            Assert.Same(Skinner.GetSkin("ZALNELIX_History_Slider_Thumb").Material.mainTexture, frame.sprite.texture);
            var layout = frameView.GetComponent<LayoutElement>();
            // The flexible width and height are 2 and 1, as given in the layout.
            Near(2f, layout.flexibleWidth);
            Near(1f, layout.flexibleHeight);

            var plainView = View<UIImageMyGUIControlScript>(scene, "plain");
            Assert.Equal(Image.Type.Simple, plainView.GetComponent<Image>().type);
            // By the same flip, 64 - 60 - 4 = 0, so this 4 x 4 sprite comes from the top row of
            // the atlas.
            Assert.Equal(new Rect(4, 60, 4, 4), plainView.GetComponent<Image>().sprite.rect);
            // A layout element is added only when the layout gives flexible sizes.
            Assert.Null(plainView.GetComponent<LayoutElement>());
        }

        [Fact]
        public void Image_BuildsAQuadThatFitsOrStretchesAndFlipsItsTexture()
        {
            var scene = Front.Run("Image");
            // Each image is 316.8 x 270; the placeholder texture is 64 x 64.
            var fitted = View<ImageControlScript>(scene, "fitted");
            // Vertex 0 is the top-right corner and vertex 3 is the bottom-left.
            var mesh = fitted.GetComponent<MeshFilter>().mesh;
            // A square texture fitted into 316.8 x 270 becomes 270 x 270, centred at (158.4, 135).
            // That puts vertex 0 at (293.4, 270) and vertex 3 at (23.4, 0). The z of 5 is half the
            // depth.
            Near(new Vector3(158.4f + 135, 135 + 135, 5), mesh.vertices[0]);
            Near(new Vector3(158.4f - 135, 135 - 135, 5), mesh.vertices[3]);
            Assert.Equal("wide", fitted.GetComponent<MeshRenderer>().material.mainTexture.name);
            // The two triangles share the edge from vertex 1 to vertex 2.
            Assert.Equal(new[] { 0, 1, 2, 2, 1, 3 }, mesh.triangles);

            var stretched = View<ImageControlScript>(scene, "stretched").GetComponent<MeshFilter>().mesh;
            // Stretched, the quad covers the full 316.8 x 270 rect.
            Near(new Vector3(316.8f, 270, 5), stretched.vertices[0]);
            Near(new Vector3(0, 0, 5), stretched.vertices[3]);
            // The UVs follow the vertex order: top-right, bottom-right, top-left, bottom-left.
            Assert.Equal(new[] { new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 1), new Vector2(0, 0) }, stretched.uv);
            var mirrored = View<ImageControlScript>(scene, "mirrored").GetComponent<MeshFilter>().mesh;
            // Each mirrored UV is (1, 1) minus the stretched UV, so the texture is flipped on both
            // axes.
            Assert.Equal(new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 0), new Vector2(1, 1) }, mirrored.uv);
        }

        [Fact]
        public void Label_ShowsItsTextInARectOfItsSize_WithTheHeaderSkinForSpecialityGroups()
        {
            var scene = Front.Run("Label");
            // One frame passes before the label's rect is read.
            scene.Frame();
            var header = View<LabelControlScript>(scene, "header");
            var headerRect = header.GetComponentInChildren<NineRect>();
            Assert.Equal("Surgery", headerRect.Text);
            // The rect is 50% x 15% of the screen, in whole units.
            Assert.Equal(new IntSize(800, 135), headerRect.Size);
            Assert.Same(Skinner.GetSkin("ZALNELIX_doctors_group_header"), headerRect.Skin);
            // The header text colour is given as byte values over 255.
            Same(new Color(248f / 255f, 218f / 255f, 56f / 255f), headerRect.TextColor);

            // 20% x 10% is below the 300 x 50 minimum: the label keeps the minimum's proportions and is scaled down.
            var small = View<LabelControlScript>(scene, "small");
            var smallRect = small.GetComponentInChildren<NineRect>();
            Assert.Equal("Ward 3", smallRect.Text);
            // Without the group setting, the label uses the default skin.
            Assert.Same(Skinner.DefaultSkin, smallRect.Skin);
            // The label is scaled down, not drawn below its minimum size.
            Assert.True(small.transform.localScale.x < 1f);
            // The rect is laid out at the label's unscaled size, rounded to whole units. The
            // transform's scale then shrinks it.
            Assert.Equal(new IntSize(Mathf.RoundToInt(small.ActualSize.x), Mathf.RoundToInt(small.ActualSize.y)), smallRect.Size);
            // The unscaled size never goes under the 300 x 50 minimum.
            Assert.True(small.ActualSize.x >= 300f && small.ActualSize.y >= 50f);
        }

        [Fact]
        public void NineRect_ScalesItsSkinRectToTheControl_AndStacksChildrenInDepthSlices()
        {
            var scene = Front.Run("NineRect");
            var framed = View<NineRectControlScript>(scene, "framed");
            // The control is 30% of the screen each way and 6 deep.
            Near(new Vector3(480, 270, 6), framed.ActualSize);
            var rect = framed.GetComponentsInChildren<NineRect>().Single(r => r.transform.parent == framed.transform);
            // 200 x 100 kept in proportion: 2.4 fills the height; centred across the width.
            Near(new Vector3(2.4f, 2.4f, 2.4f), rect.transform.localScale);
            // A y of -270 is minus the control's height, the same top-based offset the page dots
            // carry.
            Near(new Vector3(0, -270, 6), rect.Position);
            Same(new Color32(40, 80, 160, 255), rect.Colour);
            // This rect takes mouse input; the stretched one does not.
            Assert.True(rect.IsNeedMouse);
            // Children sit in separate depth slices: the first child at z 2, and 2 deep.
            Near(2f, View<TextControlScript>(scene, "inside1").transform.localPosition.z);
            // The second child sits at z 0, in front of the first.
            Near(0f, View<TextControlScript>(scene, "inside2").transform.localPosition.z);
            Near(2f, View<TextControlScript>(scene, "inside1").ActualSize.z);

            var stretched = View<NineRectControlScript>(scene, "stretched").GetComponentInChildren<NineRect>();
            // When stretched, the rect scales each axis on its own and keeps a depth scale of 1.
            Near(new Vector3(4.8f, 2.7f, 1f), stretched.transform.localScale);
            // Without the layout asking for it, the rect ignores the mouse.
            Assert.False(stretched.IsNeedMouse);
            // Without a colour, the rect's colour stays white.
            Same(Color.white, stretched.Colour);
        }

        [Fact]
        public void TextBar_SplitsItsBarByTheColourShares_AndShowsAFullGrayBarWithoutValues()
        {
            var scene = Front.Run("TextBar");
            scene.Frame();
            var surgeon = View<TextBarControlScript>(scene, "surgeon");
            // Only direct children count here, so the bar's segment rects nested deeper are left
            // out.
            var texts = surgeon.GetComponentsInChildren<NineRect>().Where(r => r.transform.parent == surgeon.transform).ToArray();
            Assert.Equal(new[] { "12 patients", "Day shift", "Dr. Ivanova\nSurgeon" }, texts.Select(t => t.Text));
            // Green, yellow, orange, red, blue, pink, brown, gray: shares 3, 1, 0, 1, 0, 0, 0, 1 of the bar (40% of 1600
            // in floats, cut to 639 units), each of what is left, with a one-unit gap.
            var bar = surgeon.transform.Find("New Game Object").GetComponentsInChildren<NineRect>(true);
            // Each colour with a zero share has its rect hidden, not removed, so all eight stay in
            // the array.
            Assert.Equal(new[] { true, true, false, true, false, false, false, true }, bar.Select(r => r.IsVisible));
            Assert.Equal(new[] { 0, 320, 427, 534 }, bar.Where(r => r.IsVisible).Select(r => r.CropRect.Value.X));
            // Green gets 3 of the 6 share units: 639 x 3 / 6 = 319.5, cut to 319. The next segment
            // starts at 320. Then 319 units remain for 3 units, giving 106 at x 427. Then 212
            // remain for 2 units, giving 106 at x 534. The last 105 go to the final unit.
            Assert.Equal(new[] { 319, 106, 106, 105 }, bar.Where(r => r.IsVisible).Select(r => r.CropRect.Value.Width));
            // Third row, a fifth of a row down (rows are 60 high, from the top of the 180 high bar).
            Near(new Vector3(0, 180 - 132, -0.01f), surgeon.transform.InverseTransformPoint(bar[0].transform.position));

            var empty = View<TextBarControlScript>(scene, "empty").transform.Find("New Game Object").GetComponentsInChildren<NineRect>(true);
            // With no values, only the last colour, gray, is shown.
            Assert.Equal(new[] { false, false, false, false, false, false, false, true }, empty.Select(r => r.IsVisible));
            // The gray segment takes the whole 639-unit width at the bar's height of 11.
            Assert.Equal(new IntRect(0, 0, 639, 11), empty[7].CropRect.Value);
        }

        [Fact]
        public void DirectionalLight_LightsItsOwnLayerWithItsColourAndDirection()
        {
            var scene = Front.Run("DirectionalLight");
            var sun = View<DirectionalLightControlScript>(scene, "sun");
            var light = sun.GetComponent<Light>();
            // The layout's colour and intensity go onto a directional Light.
            Assert.Equal(LightType.Directional, light.type);
            Same(new Color32(255, 240, 200, 255), light.color);
            Near(0.8f, light.intensity);
            // The light faces (0, -1, 1) normalised: down and forward at 45 degrees.
            Near(new Vector3(0, -1, 1).normalized, light.transform.rotation * Vector3.forward);
            Assert.Equal(LayerMask.NameToLayer("Buildings"), sun.gameObject.layer);
            // The culling mask holds the single bit of the same layer, so the light reaches only
            // that layer's objects.
            Assert.Equal(1 << LayerMask.NameToLayer("Buildings"), light.cullingMask);

            // Without a layer name the light is on Default.
            var fill = View<DirectionalLightControlScript>(scene, "fill").GetComponent<Light>();
            // Layer 0 is Default, and its mask bit 1 << 0 is 1.
            Assert.Equal(0, fill.gameObject.layer);
            Assert.Equal(1, fill.cullingMask);
            // This light faces along the x axis.
            Near(Vector3.right, fill.transform.rotation * Vector3.forward);
        }

        [Fact]
        public void Number3D_ShowsTheNumberUprightAndItsTitleFlatAtTheBottom()
        {
            var scene = Front.Run("Number3D");
            var beds = View<Number3DControlScript>(scene, "beds");
            // The digit and title transforms are named with the shown value appended.
            var digit = beds.transform.Find("NumberDigit42");
            var title = beds.transform.Find("NumberText42");
            Assert.Equal("42", digit.GetComponentInChildren<TextMesh>().text);
            Assert.Equal("Beds", title.GetComponentInChildren<TextMesh>().text);
            // The title is turned 90 degrees about x, which lays it flat.
            Near(new Vector3(90, 0, 0), title.localRotation.eulerAngles);
            // The title and number share one scale.
            Assert.Equal(digit.localScale, title.localScale);
            var size = beds.ActualSize;
            // The mesh bounds are local, so multiplying by the transform's y scale gives the
            // rendered height.
            var digitHeight = digit.GetComponentInChildren<MeshFilter>().mesh.bounds.size.y * digit.localScale.y;
            // The number is taller than zero but no more than three quarters of the control's
            // height.
            Assert.InRange(digitHeight, 0.01f, size.y * 0.75f + 0.01f);
            // The number stands on the bottom face, centred across.
            Near(new Vector3(size.x / 2, digitHeight / 2, size.z / 2), digit.localPosition);
            // A second control shows 7 and gets its own digit name.
            Assert.Contains("NumberDigit7 \"7\"", scene.Hierarchy());
        }

        [Fact]
        public void SceneNode_TakesItsPositionAndSizeFromItsOwnNumbers()
        {
            var scene = Front.Run("SceneNode");
            var left = View<SceneNodeControlScript>(scene, "left");
            // These positions come from the node's own values, not from a share of the parent.
            Near(new Vector3(100, 200, 0), left.transform.localPosition);
            Near(new Vector3(300, 150, 10), left.ActualSize);
            var right = View<SceneNodeControlScript>(scene, "right");
            // Fractional and negative values are kept as given.
            Near(new Vector3(900.5f, 50, -5), right.transform.localPosition);
            Near(new Vector3(400, 300, 20), right.ActualSize);
            // The child text takes its node's full size, depth included.
            Near(new Vector3(400, 300, 20), View<TextControlScript>(scene, "rightText").ActualSize);
        }
    }
}
