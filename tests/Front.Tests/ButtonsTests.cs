/*
 * Drives each button-like view through a full scene and checks what it builds and what it raises.
 * A layout is run by name or as inline XML, frames are stepped, and mouse presses are injected
 * through InputDriver at the screen point of a collider or rect, so the camera's raycast delivers
 * them. Assertions then read the built NineButtons and NineRects (size, scale, text, skin, crop,
 * visibility), the event names captured from the scene's Event hook, and the runtime params that
 * handlers set on the first widget below the root. Raised must be called before the action it is
 * meant to observe.
 */
using System;
using System.IO;
using System.Linq;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using UnityEngine;
using UnityEngine.Internal;
using UnityHost;
using Xunit;
using Color = UnityEngine.Color;

namespace Front.Tests
{
    /// <summary>
    /// The button views (buttons, inputs, messages, app-level controls) on their layouts of 010's StreamingAssets/Tests,
    /// run through the host and SceneScript (1600 x 900 x 10); clicks go through InputMaster's raycasts.
    /// </summary>
    [Collection("Front")]
    public class ButtonsTests
    {
        /// <summary>
        /// Finds the single view of type T, inactive ones included, whose element is a Control with
        /// this ID. Single throws when no view or more than one matches, so IDs must be unique
        /// within the scene.
        /// </summary>
        static T View<T>(ScenePlayer scene, string id) where T : ElementView
        {
            return scene.Root.GetComponentsInChildren<T>(true).Single(v => v.Element is Control && ((Control)v.Element).ID == id);
        }

        /// <summary>
        /// Reads a runtime param of the first widget below the scene root; the root's own
        /// WidgetScript is skipped. LastOrDefault makes the latest value win when a key appears
        /// more than once, and a missing key gives null instead of throwing.
        /// </summary>
        static string Param(ScenePlayer scene, string key)
        {
            var widget = scene.Root.GetComponentsInChildren<WidgetScript>(true).First(w => w.gameObject != scene.Root);
            var param = widget.Element.RuntimeParams.LastOrDefault(p => p.Key == key);
            return param != null ? param.Value : null;
        }

        /// <summary>
        /// Allows 0.01 either way, which absorbs float layout arithmetic such as 143.99 against
        /// 144.
        /// </summary>
        static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.01f, expected + 0.01f); }

        static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

        /// <summary>
        /// Formats a size as WxH, for example 800x143, so a whole size compares as one string and a
        /// failure shows both sides.
        /// </summary>
        static string S(IntSize size) { return size.Width + "x" + size.Height; }

        /// <summary>A press and a release on the middle of the collider (the camera's raycast picks the nearest one).</summary>
        static void Click(ScenePlayer scene, Collider collider)
        {
            // The frame before the move lets layout settle so the collider's bounds are current.
            // The press and the release each get a frame of their own, so input sees a down and
            // then an up. The last frame lets handlers run after the click.
            scene.Frame();
            InputDriver.SetMousePosition(scene.Camera.WorldToScreenPoint(collider.bounds.center));
            InputDriver.SetMouseButton(0, true);
            scene.Frame();
            InputDriver.SetMouseButton(0, false);
            scene.Frame();
            scene.Frame();
        }

        static void Click(ScenePlayer scene, NineRect rect) { Click(scene, rect.GetComponent<Collider>()); }

        /// <summary>A click on the middle of a NineUI rect, whatever takes it there.</summary>
        static void ClickOver(ScenePlayer scene, NineRect rect)
        {
            scene.Frame();
            // NineUI rects grow right and down from their origin, so the middle is at half the
            // width and minus half the height in local space. For an 80 x 40 rect that is (40,
            // -20, 0), which is turned into world space and then into a screen point.
            InputDriver.SetMousePosition(scene.Camera.WorldToScreenPoint(rect.transform.TransformPoint(new Vector3(rect.Size.Width / 2f, -rect.Size.Height / 2f, 0))));
            InputDriver.SetMouseButton(0, true);
            scene.Frame();
            InputDriver.SetMouseButton(0, false);
            scene.Frame();
            scene.Frame();
        }

        /// <summary>
        /// Collects the names of events raised from this call on; earlier events are not listed.
        /// Call it after setup and before the clicks being checked.
        /// </summary>
        static System.Collections.Generic.List<string> Raised(ScenePlayer scene)
        {
            var names = new System.Collections.Generic.List<string>();
            scene.Scene.Event += (sender, e) => names.Add(e.Name);
            return names;
        }

        /// <summary>The visible parts of a bar button's bar: colour:x+width x height of each.</summary>
        static string Bar(BarButtonControlScript view)
        {
            // Colours are listed in this fixed order, not in drawing order, and only visible
            // indicator buttons count. A cropped part prints x+WxH, an uncropped one prints whole,
            // and a bar with no visible parts gives an empty string.
            return string.Join(" ", new[] { "green", "yellow", "orange", "red", "blue", "pink", "brown", "grey" }.SelectMany(color =>
                view.GetComponentsInChildren<NineButton>(true).Where(b => b.Skin == Skinner.GetSkin("ZALNELIX_listpost_indicator_" + color) && b.IsVisible)
                    .Select(b => color + ":" + (b.CropRect.HasValue ? b.CropRect.Value.X + "+" + b.CropRect.Value.Width + "x" + b.CropRect.Value.Height : "whole"))));
        }

        /// <summary>
        /// Returns the first NineButton in hierarchy order under the view, inactive ones included.
        /// </summary>
        static NineButton Button(ElementView view) { return view.GetComponentInChildren<NineButton>(true); }

        static NineRect Rect(Component root, string text)
        {
            // Matches on exact text with Single, so the text must be unique below root.
            return root.GetComponentsInChildren<NineRect>(true).Single(r => r.Text == text);
        }

        [Fact]
        public void Button_SizesItsNineButtonAndRaisesItsEventUnlessDisabled()
        {
            var scene = Front.Run("Button");
            var ok = View<ButtonControlScript>(scene, "ok");
            // The stack is 800 x 720; each button takes 20% of its height (143.99... in floats), floored.
            Assert.Equal("800x143", S(Button(ok).Size));
            Assert.Equal("Two\nlines", Button(ok).Text);
            Near(Vector3.one, Button(ok).transform.localScale);
            // 200 x 50 from the data: scaled uniformly to fit 800 x 144, or stretched over it, and centred across.
            var sized = Button(View<ButtonControlScript>(scene, "sized"));
            // Worked: 800 / 200 = 4 and 144 / 50 = 2.88, and the smaller factor wins, giving 576 x
            // 144. The 224 units left over are split evenly, so x = 112.
            Near(new Vector3(2.88f, 2.88f, 2.88f), sized.transform.localScale);
            Near((800 - 2.88f * 200) / 2, sized.transform.localPosition.x);
            var stretched = Button(View<ButtonControlScript>(scene, "stretched"));
            // Stretched: x is scaled by 800 / 200 = 4 and y by 144 / 50 = 2.88 independently, and
            // z is left at 1.
            Near(new Vector3(4, 2.88f, 1), stretched.transform.localScale);
            Assert.Equal("", Button(View<ButtonControlScript>(scene, "blank")).Text);
            // Selection starts on sized; the clicks below show which buttons can take it.
            Assert.True(sized.IsSelected);

            // off is disabled, so its click leaves the selection where it was.
            Click(scene, Button(View<ButtonControlScript>(scene, "off")));
            Assert.True(sized.IsSelected);
            // Clicking ok moves the selection off sized; the checks below fix that blank ends up
            // selected and stretched does not.
            Click(scene, Button(ok));
            Assert.False(sized.IsSelected);
            Assert.True(Button(View<ButtonControlScript>(scene, "blank")).IsSelected);
            Assert.False(stretched.IsSelected);
            // Its event's handler loads ButtonMore (from the server) into the slot and runs the app's openurl command.
            File.Copy(Path.Combine(Front.Data, "StreamingAssets", "Tests", "ButtonMore.xml"), Path.Combine(Front.Folder, "server", "widgets", "ButtonMore.xml"), true);
            Click(scene, stretched);
            Assert.True(stretched.IsSelected);
            // Loading from the server takes several frames. Until keeps stepping frames, and its
            // result is asserted, so a widget that never appears fails here.
            Assert.True(Front.Until(scene, () => Front.Shown(scene, "ButtonMore")));
            Assert.Contains("\"More buttons\"", scene.Hierarchy());
            // OpenedUrls records the addresses the app was asked to open, so the openurl command
            // is checked without leaving the test.
            Assert.Contains("http://127.0.0.1/help", Player.OpenedUrls);
        }

        [Fact]
        public void Button_DisabledBeforeItsSetupOrWithoutItsSkin_TakesTheCommandAndTheCrop()
        {
            // The command view's Initialize event is handled while the views after it are not set up yet.
            const string layout = "<Response><Widget Name=\"Early\"><CommandControl ID=\"starter\"><Initialize><Event Name=\"init\" /></Initialize></CommandControl>"
                + "<StackPanelControl ID=\"pair\" Orientation=\"Horizontal\"><Transform Width=\"40%\" Height=\"10%\" VerticalAlignment=\"Bottom\" />"
                + "<ButtonControl ID=\"b\" Caption=\"Late\" Skin=\"ZALNELIX_btn_darkblu\"><Transform Width=\"50%\" /><Event Name=\"hit\" /></ButtonControl>"
                + "<ButtonControl ID=\"d\" Caption=\"Off\" Skin=\"ZALNELIX_btn_darkblu\" Disabled=\"true\"><Transform Width=\"50%\" /></ButtonControl></StackPanelControl>"
                + "<ScrollPanelControl ID=\"list\" Vertical=\"true\" Horizontal=\"false\"><Transform Width=\"40%\" Height=\"20%\" HorizontalAlignment=\"Right\" />"
                + "<StackPanelControl ID=\"rows\" Orientation=\"Vertical\"><Transform Height=\"200%\" />"
                + "<ButtonControl ID=\"lost\" Caption=\"Lost\" Skin=\"NoSuchSkin\"><Transform Height=\"50%\" /></ButtonControl>"
                + "<ButtonControl ID=\"kept\" Caption=\"Kept\"><Transform Height=\"50%\" /></ButtonControl></StackPanelControl></ScrollPanelControl>"
                + "<EventHandler Name=\"init\"><Command ID=\"b\" Name=\"disable\" /><Command ID=\"lost\" Name=\"enable\" /></EventHandler>"
                + "</Widget></Response>";
            // Standard error is redirected to catch anything logged while the early command is
            // handled. The finally restores it even if Run throws, so later tests write to the
            // real stream.
            var log = new StringWriter();
            TextWriter error = Console.Error;
            Console.SetError(log);
            ScenePlayer scene;
            try { scene = Front.Run("Early", layout); scene.Frame(); }
            finally { Console.SetError(error); }
            // Nothing about ButtonControlScript.Command may be logged: the disable command that
            // reaches b before b is set up must be handled, not reported.
            Assert.DoesNotContain("ButtonControlScript.Command", log.ToString());
            // b shows the disabled look of its twin disabled by the data, and raises nothing.
            Assert.Equal(Button(View<ButtonControlScript>(scene, "d")).GetComponentInChildren<MeshFilter>().mesh.uv,
                Button(View<ButtonControlScript>(scene, "b")).GetComponentInChildren<MeshFilter>().mesh.uv);
            var raised = Raised(scene);
            Click(scene, Button(View<ButtonControlScript>(scene, "b")));
            Assert.Empty(raised);
            // The button without a skin is left out of the crop; the one after it in the list is cropped.
            Assert.True(Button(View<ButtonControlScript>(scene, "kept")).CropRect.HasValue);
        }

        [Fact]
        public void StaticButtons_ShownAgain_KeepOneButtonOneHandlerAndTheirPlace()
        {
            // Every view is Static and raises hit. The widget is shown twice to check that showing
            // it again adds no buttons or handlers and moves nothing.
            const string layout = "<Response><Widget Name=\"Again\"><EventHandler Name=\"hit\" />"
                + "<ButtonControl ID=\"b\" Static=\"true\" Caption=\"Again\"><Transform Width=\"30%\" Height=\"10%\" HorizontalAlignment=\"Left\" /><Event Name=\"hit\" /></ButtonControl>"
                + "<TextButtonControl ID=\"t\" Static=\"true\" Caption=\"Text\" Skin=\"WhiteSkin\"><Transform Width=\"50%\" Height=\"10%\" VerticalAlignment=\"Center\" /><Event Name=\"hit\" /></TextButtonControl>"
                + "<BackButtonControl ID=\"k\" Static=\"true\" Caption=\"Back\"><Transform Width=\"20%\" Height=\"30%\" HorizontalAlignment=\"Right\" VerticalAlignment=\"Bottom\" /><Event Name=\"hit\" /></BackButtonControl>"
                + "<BarButtonControl ID=\"r\" Static=\"true\" Caption=\"Row\" ColorReverse=\"true\"><Transform Width=\"25.625%\" Height=\"6%\" VerticalAlignment=\"Bottom\" /><Bar Green=\"1\" Red=\"3\" /><Event Name=\"hit\" /></BarButtonControl>"
                + "</Widget></Response>";
            var scene = Front.Run("Again", layout);
            scene.Frame();
            var ids = new[] { "b", "t", "k", "r" };
            // Builds a fingerprint of each view: how many of its NineButtons carry text and where
            // its main button sits, plus the bar text of r. Equal fingerprints before and after
            // showing the widget again mean nothing was added or moved.
            Func<string> state = () => string.Join(" ", ids.Select(id => View<ElementView>(scene, id)).Select(v =>
                v.GetComponentsInChildren<NineButton>().Count(b => b.Text != null) + "@" + Button(v).transform.localPosition)) + " " + Bar(View<BarButtonControlScript>(scene, "r"));
            string first = state();
            // The current last widget is remembered so the wait below can tell when the restarted
            // request has replaced it.
            var widget = scene.Root.GetComponentsInChildren<WidgetScript>().Last();
            // Starting the same widget request with an empty param list shows the layout again.
            scene.Scene.Start(new Request { Name = "Again", Params = new System.Collections.Generic.List<Param>() });
            Assert.True(Front.Until(scene, () => scene.Root.GetComponentsInChildren<WidgetScript>().Last() != widget));
            scene.Frame();
            Assert.Equal(first, state());
            var raised = Raised(scene);
            foreach (string id in ids) Click(scene, Button(View<ElementView>(scene, id)));
            // Exactly four hits for four clicks, one per view.
            Assert.Equal(new[] { "hit", "hit", "hit", "hit" }, raised);
        }

        [Fact]
        public void TextButton_WrapsItsCaptionAtTheFormatMarkAndScalesDownToItsMinimum()
        {
            var scene = Front.Run("TextButton");
            scene.Frame();
            var open = View<TextButtonControlScript>(scene, "open");
            Assert.Equal("Open the\nreport", Button(open).Text);
            Assert.Equal("960x90", S(Button(open).Size));
            // Placed from its top edge, one unit towards the camera.
            Near(new Vector3(0, 90, -1), Button(open).transform.localPosition);
            // 480 x 90 is below the 625 x 72 minimum: the view keeps 625 wide and is scaled by 480 / 625.
            var wide = View<TextButtonControlScript>(scene, "wide");
            // Worked: 480 / 625 = 0.768 on all three axes. The 90 height is then 90 / 0.768 ≈ 117
            // in the unscaled view, which is why the button reads 625x117.
            Near(new Vector3(0.768f, 0.768f, 0.768f), wide.transform.localScale);
            Assert.Equal("625x117", S(Button(wide).Size));
            // Words are added while the line, as drawn (scaled), fits the 623-unit text region.
            Assert.Equal("Quarterly sales of the northern district compared with the plan for the year and with the same\nquarter of the last year", Button(wide).Text);

            Click(scene, Button(open));
            // The open click's handler leaves mute inactive.
            Assert.False(View<TextButtonControlScript>(scene, "mute").gameObject.activeSelf);
        }

        [Fact]
        public void BackButton_ShowsItsCaptionOnItsSkinAndHidesWithoutOne()
        {
            var scene = Front.Run("BackButton");
            scene.Frame();
            var back = Button(View<ElementView>(scene, "back"));
            Assert.Equal("Back to\nthe list", back.Text);
            Assert.Same(Skinner.GetSkin("ZALNELIX_btn_back"), back.Skin);
            // 320 x 270 are 20% and 30% of the 1600 x 900 screen.
            Assert.Equal("320x270", S(back.Size));
            // Like the text button, it is placed from its top edge (y equals its height), here two
            // units towards the camera.
            Near(new Vector3(0, 270, -2), back.transform.localPosition);
            var silent = View<ElementView>(scene, "silent");
            // silent's button is hidden from the start; the back click then deactivates the whole
            // view.
            Assert.False(Button(silent).IsVisible);

            Click(scene, back);
            Assert.False(silent.gameObject.activeSelf);
        }

        [Fact]
        public void BackButton_WithoutACaptionAttribute_IsHidden()
        {
            var scene = Front.Run("BackButtonNoCaption", "<Response><Widget Name=\"BackButtonNoCaption\">"
                + "<BackButtonControl ID=\"bare\"><Transform Width=\"20%\" Height=\"30%\" /></BackButtonControl></Widget></Response>");
            scene.Frame();
            Assert.False(Button(View<ElementView>(scene, "bare")).IsVisible);
        }

        [Fact]
        public void BarButton_SplitsItsBarByTheSharesAndRaisesOnlyWhenNotSelected()
        {
            var scene = Front.Run("BarButton");
            Func<string, string> bar = id => Bar(View<BarButtonControlScript>(scene, id));
            // 138 x 25 bar: each part takes its share of what is left, a pixel between parts.
            Assert.Equal("green:0+34x25 yellow:35+34x25 red:70+68x25", bar("north"));
            // Selected: the 154 x 27 bar, colours in reverse order.
            Assert.Equal("green:39+115x27 blue:0+38x27", bar("south"));
            // east shows a single grey part over the full 138 units, and west shows none.
            Assert.Equal("grey:0+138x25", bar("east"));
            Assert.Equal("", bar("west"));
            Assert.Same(Skinner.GetSkin("ZALNELIX_listpost_select"), Button(View<BarButtonControlScript>(scene, "south")).Skin);
            Assert.Equal("430x60", S(Button(View<BarButtonControlScript>(scene, "south")).Size));
            Assert.Equal("North district", Button(View<BarButtonControlScript>(scene, "north")).Text);

            var raised = Raised(scene);
            Click(scene, Button(View<BarButtonControlScript>(scene, "south")));
            // south is selected, so its click raises nothing; north is not selected and raises
            // picked.
            Assert.Empty(raised);
            Click(scene, Button(View<BarButtonControlScript>(scene, "north")));
            Assert.Equal(new[] { "picked" }, raised);
            Assert.False(View<BarButtonControlScript>(scene, "west").gameObject.activeSelf);
        }

        [Fact]
        public void OptionBraced_SpreadsItsOptionsAndSelectsByCommand()
        {
            var scene = Front.Run("OptionBraced");
            var period = View<OptionBracedControlScript>(scene, "period");
            // 230 high and 511 wide (the 800 x 360 aspect): 451 free units over three options, 151 + 150 + 150.
            var columns = period.GetComponentsInChildren<BoxCollider>().Where(c => c.name == "Col").ToArray();
            // Worked: 230 × 800 / 360 ≈ 511. Each column is 12 units wider than its share of the
            // 451 free units: 151 + 12 and 150 + 12.
            Assert.Equal(new[] { "163x97", "162x97", "162x97" }, columns.Select(c => c.size.x + "x" + c.size.y));
            Assert.Equal("week", period.SelectedKey);
            var scope = View<OptionBracedControlScript>(scene, "scope");
            // The last item chooses all: a wide column under the two options.
            Assert.Equal(new[] { "244x97", "243x97", "499x126" },
                scope.GetComponentsInChildren<BoxCollider>().Where(c => c.name == "Col").Select(c => c.size.x + "x" + c.size.y));
            Assert.Null(scope.SelectedKey);

            Click(scene, columns[2]);
            Assert.Equal("all", scope.SelectedKey);
            // Only the third Glow under Frontline is active, matching the all item.
            Assert.Equal(new[] { false, false, true }, scope.transform.Find("RadioButtonHome/Frontline").Cast<UnityEngine.Transform>()
                .Where(t => t.name == "Glow").Select(t => t.gameObject.activeSelf));
        }

        [Fact]
        public void Navigation_LaysItsPathOutByTheTextsAndRequestsAfterTheMove()
        {
            var scene = Front.Run("Navigation");
            // Two frames let the path measure its texts before anything is checked.
            scene.Frame();
            scene.Frame();
            var path = View<NavigationControlScript>(scene, "path");
            var items = path.GetComponentsInChildren<NineRect>(true).Where(r => r.Skin == Skinner.GetSkin("ZALNELIX_path_last_item")).ToList();
            // Each item is as wide as its text (8.8 units a glyph) plus the skin's border, placed after the one before from x 35.
            Assert.Equal(new[] { "Russia 35+73", "Central district 108+161", "Moscow 269+73", " 0+100" },
                items.Select(r => r.Text + " " + r.Position.x + "+" + r.Size.Width));
            // Worked: the 6 glyphs of Russia take 52.8 units, and the border brings it to 73. The
            // items therefore start at 35, 108 and 269, and the fourth, empty item is hidden.
            Assert.Equal(new[] { true, true, true, false }, items.Select(r => r.IsVisible));
            Assert.Equal(new[] { false, false, true }, items.Take(3).Select(r => r.IsBackgroundVisible));
            // The root box ends 11 units after the last item; the filler takes the rest of the 800 units.
            var filler = path.GetComponentsInChildren<NineRect>().Single(r => r.Skin == Skinner.GetSkin("ZALNELIX_path_fillbox"));
            // Worked: 269 + 73 = 342, and 342 + 11 = 353. The filler then runs from 353 for 800 −
            // 353 = 447 units.
            Assert.Equal(353, path.GetComponentsInChildren<NineRect>().Single(r => r.Skin == Skinner.GetSkin("ZALNELIX_path_root")).Size.Width);
            Assert.Equal("353+447", filler.Position.x + "+" + filler.Size.Width);

            // The middle item's click sets no flown param; the last item's click sets both flown
            // and opened to moscow.
            Click(scene, items[1]);
            Assert.Null(Param(scene, "flown"));
            Click(scene, items[2]);
            Assert.Equal(new[] { "moscow", "moscow" }, new[] { Param(scene, "flown"), Param(scene, "opened") });
        }

        [Fact]
        public void Navigation_AnItemWithAMoveButNoRequestMovesWithoutThrowing()
        {
            var scene = Front.Run("Navigation", "<Response><Widget Name='Navigation'><NavigationControl ID='path'>"
                + "<Transform Width='50%' Height='8%' HorizontalAlignment='Left' VerticalAlignment='Top' />"
                + "<NavigationItem Text='Russia'><MapMove Name='fly'><Params><Param Key='region' Value='russia' /></Params></MapMove></NavigationItem>"
                + "</NavigationControl><EventHandler Name='fly'><Set><Params><Param Key='flown' Value='{region}' /></Params></Set></EventHandler></Widget></Response>");
            scene.Frame();
            scene.Frame();
            var item = View<NavigationControlScript>(scene, "path").GetComponentsInChildren<NineRect>(true).First(r => r.Text == "Russia");
            // ExceptionCount is sampled before the click, so an unchanged count shows that the
            // missing request caused no exception.
            int thrown = Player.ExceptionCount;
            Click(scene, item);
            Assert.Equal("russia", Param(scene, "flown"));
            Assert.Equal(thrown, Player.ExceptionCount);
        }

        /// <summary>The MessageBox layout with the scene's MessageBox object (its GUISkin and icons are scene assets the project does not hold).</summary>
        static ScenePlayer MessageBoxScene(string xml = null)
        {
            var scene = Front.Run("MessageBox", xml);
            // The MessageBox gets a blank GUISkin and one 64 x 64 texture shared by all four
            // icons, so it can draw without scene assets.
            var box = new GameObject("MessageBox").AddComponent<MessageBox>();
            box.MessageBoxGUIStyle = new GUISkin();
            box.InformationIcon = box.QuestionIcon = box.WarningIcon = box.ErrorIcon = new Texture2D(64, 64);
            return scene;
        }

        [Fact]
        public void MessageBox_OverAnActiveBackgroundKeepsInputAndACriticalOneQuitsOnItsButton()
        {
            var scene = MessageBoxScene();
            var raised = Raised(scene);
            Click(scene, Button(View<ButtonControlScript>(scene, "done")));
            // The data's Cancel button is the dialog's first one, OK.
            Assert.Equal(new[] { "DONE", "Saved", "OK" }, GUI.LastDrawn.Intersect(new[] { "DONE", "Saved", "OK", "Да", "Нет" }));
            // This box does not disable input, so the background stays usable while it is shown.
            Assert.True(InputMaster.Instance.InputEnabled);
            // GUI.Click presses the drawn button with that label; one frame then lets the press be
            // handled.
            GUI.Click("OK");
            scene.Frame();
            Assert.Equal(new[] { "done", "closed" }, raised);
            // closed follows done, and the critical box asks the player to quit.
            Assert.True(Player.QuitRequested);
        }

        [Fact]
        public void MessageBox_ShowsOnCommandAndItsButtonsRaiseTheirEvents()
        {
            var scene = MessageBoxScene();
            Click(scene, Button(View<ButtonControlScript>(scene, "leave")));
            // The Ok and Yes buttons of the data show as the dialog's second and third buttons (Yes, No).
            Assert.Contains("LEAVE THE REPORT", GUI.LastDrawn);
            Assert.Contains("Leave the unsaved report?", GUI.LastDrawn);
            Assert.Equal(new[] { "Да", "Нет" }, GUI.LastDrawn.Intersect(new[] { "OK", "Да", "Нет", "Повтор", "Выход" }));
            // This box disables input until it is answered; the press below restores it.
            Assert.False(InputMaster.Instance.InputEnabled);

            GUI.Click("Да");
            scene.Frame();
            Assert.Equal("yes", Param(scene, "answer"));
            Assert.True(InputMaster.Instance.InputEnabled);
        }

        [Fact]
        public void MessageBox_OnlyTheControlThatShowedItRaisesItsButtonsEvent()
        {
            var scene = MessageBoxScene("<Response><Widget Name='MessageBox'>"
                + "<MessageBoxControl ID='leave' Title='Leave' Message='Leave?' Type='Question'><MessageButton Type='Ok'><Event Name='left' /></MessageButton></MessageBoxControl>"
                + "<MessageBoxControl ID='delete' Title='Delete' Message='Delete?' Type='Warning'><MessageButton Type='Ok'><Event Name='deleted' /></MessageButton></MessageBoxControl>"
                + "</Widget></Response>");
            var raised = Raised(scene);
            // delete is shown directly by command, without any click. Only its button's event,
            // deleted, may be raised, not leave's left.
            View<MessageBoxControlScript>(scene, "delete").Command(new evvoLin.Platform.Entity.Command { Name = "show" });
            scene.Frame();
            GUI.Click("Да");
            scene.Frame();
            Assert.Equal(new[] { "deleted" }, raised);
        }

        [Fact]
        public void Version_ShowsTheVersionAndTheProductCode()
        {
            // The third argument passes ProductCode=ZX as a start setting; the view writes it in
            // parentheses after the version.
            var scene = Front.Run("Version", null, "ProductCode=ZX");
            Assert.Contains("\"1.0.0 (ZX)\"", scene.Hierarchy());
        }

        [Fact]
        public void Command_RaisesItsFirstInitializeEventOnSetup()
        {
            var scene = Front.Run("Command");
            // "init" hides the text; the second Initialize event, which would show it again, is not raised.
            Assert.False(View<TextControlScript>(scene, "status").gameObject.activeSelf);
        }

        [Fact]
        public void Request_LogsItsUrls()
        {
            // Standard output is captured while the layout runs and restored in the finally.
            // Carriage returns are stripped before matching, so the check holds with either line
            // ending.
            var log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try { Front.Run("Request"); }
            finally { Console.SetOut(console); }
            Assert.Contains("Widget regions Urls:\nhttp://127.0.0.1/regions/north\nhttp://127.0.0.1/regions/south", log.ToString().Replace("\r", ""));
        }

        [Fact]
        public void ResourceLoad_DownloadsTheMissingFilesInsideTheDataFolderThenRaisesItsEvent()
        {
            // The served files go under the test server's datasources folder.
            string served = Path.Combine(Front.Folder, "server", "datasources");
            Directory.CreateDirectory(served);
            File.WriteAllText(Path.Combine(served, "regions.json"), "[\"north\",\"south\"]");
            File.WriteAllText(Path.Combine(served, "kept.json"), "changed");
            File.WriteAllText(Path.Combine(served, "outside.json"), "outside");
            string layout = File.ReadAllText(Path.Combine(Front.Data, "StreamingAssets", "Tests", "ResourceLoad.xml"));
            // The layout's fixed address is replaced by the running server's base URL.
            var scene = Front.Run("ResourceLoad", layout.Replace("http://127.0.0.1:8765/", Front.Server.BaseUrl));
            // regions.json appearing in the data path shows the download has finished.
            Assert.True(Front.Until(scene, () => File.Exists(Path.Combine(Application.dataPath, "regions.json"))));
            Assert.Equal("yes", Param(scene, "loaded"));
            Assert.Equal("[\"north\",\"south\"]", File.ReadAllText(Path.Combine(Application.dataPath, "regions.json")));
            // The layout file in the data folder still holds the layout as it was run.
            Assert.Equal(layout.Replace("http://127.0.0.1:8765/", Front.Server.BaseUrl), File.ReadAllText(Path.Combine(Application.dataPath, "StreamingAssets", "Tests", "ResourceLoad.xml")));
            Assert.False(File.Exists(Path.Combine(Application.dataPath, "..", "outside.txt")));
        }

        [Fact]
        public void ResourceLoad_PutsAFileIntoAFolderNotYetThere()
        {
            string served = Path.Combine(Front.Folder, "server", "datasources");
            Directory.CreateDirectory(served);
            File.WriteAllText(Path.Combine(served, "regions.json"), "[\"north\",\"south\"]");
            string layout = File.ReadAllText(Path.Combine(Front.Data, "StreamingAssets", "Tests", "ResourceLoad.xml"));
            // Moving the target to /maps/regions.json checks that a folder which does not exist
            // yet is created for the download.
            var scene = Front.Run("ResourceLoad", layout.Replace("http://127.0.0.1:8765/", Front.Server.BaseUrl).Replace("File=\"/regions.json\"", "File=\"/maps/regions.json\""));
            string file = Path.Combine(Application.dataPath, "maps", "regions.json");
            Assert.True(Front.Until(scene, () => File.Exists(file)));
            Assert.Equal("[\"north\",\"south\"]", File.ReadAllText(file));
        }

        [Fact]
        public void Restart_RaisesItsFirstMessageOnceAfterAnAutomaticRestart()
        {
            var scene = Front.Run("Restart");
            // The settings come from the service locator and are changed after the scene has
            // started.
            var settings = CommonServiceLocator.ServiceLocator.Current.GetInstance<ISettings>();
            settings.ShowStartMessage = true;
            var raised = Raised(scene);
            var check = Button(View<ButtonControlScript>(scene, "check"));
            Click(scene, check);
            Assert.Equal(new[] { "check" }, raised);
            // With AutoRestarted set, the next click also raises restarted; the click after it
            // does not, and the flag is cleared.
            settings.AutoRestarted = true;
            Click(scene, check);
            Click(scene, check);
            // The message is raised while the click's event is handled, so it is listed first.
            Assert.Equal(new[] { "check", "restarted", "check", "check" }, raised);
            Assert.Equal("first", Param(scene, "note"));
            Assert.False(settings.AutoRestarted);
        }

        [Fact]
        public void Screenshot_SavesAShotBesideTheDataFolderAndRaisesItsEvent()
        {
            var scene = Front.Run("Screenshot");
            var raised = Raised(scene);
            Click(scene, Button(View<ButtonControlScript>(scene, "take")));
            Assert.Equal(new[] { "shot", "take" }, raised);
            string folder = Path.GetFullPath(Path.Combine(Application.dataPath, "..", "screenshots"));
            // Single fails if an earlier run left a shot in the folder, so the folder must start
            // without one.
            Assert.Single(Directory.GetFiles(folder, "screenshot_*.png"));
            // "shot" disables the button: a second click raises nothing.
            Click(scene, Button(View<ButtonControlScript>(scene, "take")));
            // The list still holds only shot and take.
            Assert.Equal(2, raised.Count);
        }

        [Fact]
        public void Calendar_ShowsThePeriodAndItsPanelRaisesThePickedWeekOrMonth()
        {
            var scene = Front.Run("Calendar");
            scene.Frame();
            var period = View<ElementView>(scene, "period");
            var back = Button(period);
            // The machine's date, written as day.month.year like the view writes it.
            string today = DateTime.Today.ToString("dd.MM.yyyy");
            // These are the texts of the rects under the button other than the button itself, in
            // hierarchy order.
            Assert.Equal(new[] { today, "11.03.2024 -\n17.03.2024", "Today", "Period" }, back.GetComponentsInChildren<NineRect>().Where(r => r != back).Select(r => r.Text));
            var panel = period.transform.Find("CalendarPanel").gameObject;
            Assert.False(panel.activeSelf);
            var year = Rect(panel.transform.parent, "Year");
            // The Year option is disabled and its text is grey.
            Assert.False(year.IsEnabled);
            Assert.Equal(Color.gray, year.TextColor);

            Click(scene, back);
            Assert.True(panel.activeSelf);
            // In week mode a day's number lies over its week's row, which takes the click.
            ClickOver(scene, panel.GetComponentsInChildren<NineRect>().Single(r => r.Text == "20"));
            Assert.False(panel.activeSelf);
            // The 20th, clicked in week mode, gives that week's Monday, 2024-03-18.
            Assert.Equal(new[] { "2024-03-18", "week" }, new[] { Param(scene, "date"), Param(scene, "mode") });

            Click(scene, back);
            Click(scene, Rect(panel.transform, "Month"));
            Click(scene, Rect(panel.transform, "Apr"));
            // Another interval type raises that type's own event, with the first day of the month.
            Assert.Equal(new[] { "2024-04-01", "month" }, new[] { Param(scene, "date"), Param(scene, "mode") });
            scene.Frame();
            // The month in Russian, abbreviated as the runtime's ru-RU writes it, capitalised.
            Assert.Matches("^Апр\\.? 2024$", back.GetComponentsInChildren<NineRect>().ElementAt(2).Text);

            var todayView = View<ElementView>(scene, "today");
            Assert.Equal(today, Button(todayView).Text);
            // The today view builds no panel, and every rect other than its button is hidden.
            Assert.Null(todayView.transform.Find("CalendarPanel"));
            Assert.All(Button(todayView).GetComponentsInChildren<NineRect>().Where(r => r != Button(todayView)), r => Assert.False(r.IsVisible));
        }

        /// <summary>
        /// Each row runs one calendar with a date and an interval type. The expected value is the
        /// button text and the third rect's text joined by |, and an empty right side means that
        /// rect is hidden. 2024-13-45 is not a valid date, so the button shows today and the period
        /// rect is hidden.
        /// </summary>
        [Theory]
        [InlineData("2024-03-17", "Week", "|11.03.2024 -\n17.03.2024")]
        [InlineData("2024-03-11", "Week", "|11.03.2024 -\n17.03.2024")]
        [InlineData("2024-05-13", "Quarter", "|Q2 2024")]
        [InlineData("2024-06-30", "HalfYear", "|H1 2024")]
        [InlineData("2024-07-01", "HalfYear", "|H2 2024")]
        [InlineData("2023-02-02", "Year", "|2023")]
        [InlineData("2024-03-13", "Day", "|13.03.2024")]
        [InlineData("2024-13-45", "Day", "{today}|")]
        public void Calendar_WritesThePeriodOfItsModeOrTodayOnTheButton(string date, string mode, string expected)
        {
            var scene = Front.Run("Period", "<Response><Widget Name=\"Period\"><CalendarControl ID=\"c\" Date=\"" + date + "\" CalendarIntervalType=\"" + mode + "\">"
                + "<Transform Width=\"20%\" Height=\"10%\" /><Quarters><Quarter ShortName=\"Q1\" /><Quarter ShortName=\"Q2\" /><Quarter ShortName=\"Q3\" /><Quarter ShortName=\"Q4\" /></Quarters>"
                + "<HalfYears><HalfYear ShortName=\"H1\" /><HalfYear ShortName=\"H2\" /></HalfYears></CalendarControl></Widget></Response>");
            scene.Frame();
            var back = Button(View<ElementView>(scene, "c"));
            // ElementAt(2) is the period rect; its text is used only while it is visible.
            string text = back.Text + "|" + (back.GetComponentsInChildren<NineRect>().ElementAt(2).IsVisible ? back.GetComponentsInChildren<NineRect>().ElementAt(2).Text : "");
            Assert.Equal(expected.Replace("{today}", DateTime.Today.ToString("dd.MM.yyyy")), text);
        }

        [Fact]
        public void TextBrick_BuildsItsBoxesAndTextsInItsStateColoursAndRaisesOnClick()
        {
            var scene = Front.Run("TextBrick");
            var sales = View<TextBrickControlScript>(scene, "sales");
            // 480 x 180 x 10; the light strips top and bottom are a tenth of the depth thick.
            var main = sales.transform.Find("Root/MainBox");
            // The main box's centre is half of 480 x 180 x 10, which is (240, 90, 5). Its collider
            // is 178 high, which leaves room for the two strips, each one unit thick, so the top
            // strip's centre is at 180 − 0.5.
            Near(new Vector3(240, 90, 5), main.localPosition);
            Near(new Vector3(480, 178, 10), main.GetComponent<BoxCollider>().size);
            Near(new Vector3(240, 179.5f, 5), sales.transform.Find("Root/TopBox").localPosition);
            // State colours are compared exactly against byte values divided by 255.
            Assert.Equal(new Color(40 / 255f, 120 / 255f, 200 / 255f, 1), main.GetComponent<Renderer>().material.color);
            var stock = View<TextBrickControlScript>(scene, "stock");
            Assert.Equal(new Color(90 / 255f, 90 / 255f, 90 / 255f, 1), stock.transform.Find("Root/MainBox").GetComponent<Renderer>().material.color);
            Assert.Contains("FlyingText \"Stock\"", scene.Hierarchy());

            Click(scene, main.GetComponent<Collider>());
            Assert.Equal("sales", Param(scene, "brick"));
        }

        [Theory]
        [InlineData("StartBrick")]
        [InlineData("Select3D")]
        public void ViewsWithoutContent_AreInTheSceneAndFollowVisible(string name)
        {
            var scene = Front.Run(name);
            // Views are found by type name, which is the layout name with ControlScript appended;
            // the first is active and the second is not.
            var views = scene.Root.GetComponentsInChildren<ElementView>(true).Where(v => v.GetType().Name == name + "ControlScript").ToList();
            Assert.Equal(new[] { true, false }, views.Select(v => v.gameObject.activeSelf));
        }
    }
}
