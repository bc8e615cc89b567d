/*
 * Runs the plug-in end to end against the stub host. Each test gets a newly loaded plug-in whose
 * shape lists were filled by one raised library event, draws a body, pin or group marker into a
 * shared block, and compares the resulting figures and attributes with expected coordinates. The
 * expected numbers come from the display defaults in 1/100 DU, so a text height of 10 becomes 0.1
 * and a pin width of 50 becomes 0.5. The helpers use fixed geometry (a body 4 wide and 6 high at
 * the origin, with ports at y 3), so every assertion can be traced by hand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using WireCAD.BodyProviders;
using WireCAD.Enums;
using WireCAD.GlobalDataAccess;
using WireCAD.GroupMarkers;
using WireCAD.PortProviders;
using Xunit;

namespace WireCAD.Library.ExtraShapes.Plugin.Tests
{
    /* Each test joins MyPlugin as WireCAD does: Load on a workspace, raise the shapes event,
     * and take the providers from the lists that the plug-in filled */
    public class PluginTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this document, block and display start
        /// fresh each time, and a test's change to CreationMode or the hide flags does not carry
        /// over to another test.
        /// </summary>
        readonly vdDocument doc = new vdDocument();
        readonly Workspace workspace = new Workspace();
        readonly MyPlugin plugin = new MyPlugin();
        readonly GetCustomLibraryShapesEventArgs shapes;
        /// <summary>
        /// This layer is only handed to the settings and is never added to doc.Layers, which is why
        /// the layer test sees just "0", "PINNAME" and "CONNECTORS".
        /// </summary>
        readonly vdLayer layer = new vdLayer { Name = "DEVICE" };
        readonly vdBlock block = new vdBlock();
        readonly DisplayPropertyInfoEx display = new DisplayPropertyInfoEx();

        /// <summary>
        /// The permission check and Load come before the event is raised. The event is raised once
        /// here, so every test reads its providers from these filled lists.
        /// </summary>
        public PluginTests()
        {
            Assert.True(plugin.HasPermissionToRun(workspace, new Identity()));
            plugin.Load(workspace);
            shapes = new GetCustomLibraryShapesEventArgs(doc);
            workspace.RaiseGetCustomLibraryShapes(shapes);
        }

        /// <summary>
        /// Width 4 and height 6 with the origin left at 0 put the body centre at (2, 3), the point
        /// the pins and group markers are measured against.
        /// </summary>
        BodyProviderConfig Body()
        {
            return new BodyProviderConfig { DisplayPropertyInfo = display, Layer = layer, Block = block, Width = 4, Height = 6 };
        }

        /// <summary>
        /// The name parameter is the pin name on the input, not the provider's name. The provider
        /// is always looked up as "KITE", and if it were missing, FindName would give null and Draw
        /// would throw.
        /// </summary>
        gPoints DrawInput(string name, int position = 2)
        {
            return shapes.TheListOfInputPortTypes.FindName("KITE").Draw(new InputPortProviderConfig
            {
                DisplayPropertyInfo = display, Layer = layer, Block = block, Position = position, OriginY = 3,
                Input = new Inputs { Name = name, Conn = "XLR-F", Type = "Audio", TagString = "MIC-1" }
            });
        }

        /// <summary>
        /// OriginX 4 puts the output on the right edge of the 4-wide body, and OriginY 3 is its
        /// mid-height, matching the input at x 0.
        /// </summary>
        gPoints DrawOutput(string name, int position = 2)
        {
            return shapes.TheListOfOuputPortTypes.FindName("KITE").Draw(new OutputPortProviderConfig
            {
                DisplayPropertyInfo = display, Layer = layer, Block = block, Position = position, OriginX = 4, OriginY = 3,
                Output = new Outputs { Name = name, Conn = "XLR-M", Type = "Audio", TagString = "MAIN-1" }
            });
        }

        /// <summary>
        /// TopPortY 5 and BottomPortY 1 span Height 4. The parent is the same 4 by 6 body, so the
        /// marker's x positions follow from its centre x of 2.
        /// </summary>
        T GroupMarker<T>() where T : GroupMarkerConfig, new()
        {
            return new T { DisplayPropertyInfo = display, Layer = layer, Block = block, ParentBody = Body(), TopPortY = 5, BottomPortY = 1, Height = 4, GroupText = "AUDIO" };
        }

        /// <summary>
        /// The points are flattened into x, y pairs and rounded to 9 places, so tiny floating
        /// errors, such as the cosine of a 90-degree rotation, don't fail exact comparisons.
        /// </summary>
        static void AssertPoints(IEnumerable<gPoint> points, params double[] xy)
        {
            Assert.Equal(xy, points.SelectMany(p => new[] { p.x, p.y }).Select(v => Math.Round(v, 9)));
        }

        /// <summary>
        /// The cast throws if the figure is not a line, so a wrong entity order fails here.
        /// </summary>
        static void AssertLine(vdFigure figure, params double[] xy)
        {
            vdLine line = (vdLine)figure;
            AssertPoints(new[] { line.StartPoint, line.EndPoint }, xy);
        }

        /* tag=value at (x, y) layer/style, shown or hidden */
        IEnumerable<string> Attributes()
        {
            // Only vdAttribDef entities are listed, in block order. A null style formats as an
            // empty string, which gives "PINNAME/ shown" for the connection point attribute.
            return block.Entities.OfType<vdAttribDef>().Select(a => string.Format("{0}={1} at ({2}, {3}) {4}/{5} {6}",
                a.TagString, a.ValueString, Math.Round(a.InsertionPoint.x, 9), Math.Round(a.InsertionPoint.y, 9),
                a.Layer.Name, a.Style?.Name, a.InVisibleMode ? "hidden" : "shown"));
        }

        [Fact]
        public void LoadHooksBothLibraryEventsAndUnloadUnhooksThem()
        {
            // The infos event is raised only here, while the shapes event was already raised in
            // the constructor. Both must yield entries before Unload for the empty lists
            // afterwards to show that the handlers were removed.
            GetCustomLibraryShapeInfosEventArgs infos = new GetCustomLibraryShapeInfosEventArgs { ShapeSize = 16 };
            workspace.RaiseGetCustomLibraryShapeInfos(infos);
            Assert.NotEmpty(shapes.TheListOfBodies);
            Assert.NotEmpty(infos.TheStockShapes);

            // Fresh event args are needed after Unload because the earlier ones already hold the
            // plug-in's entries.
            plugin.Unload(workspace);
            GetCustomLibraryShapesEventArgs shapesAfter = new GetCustomLibraryShapesEventArgs(doc);
            GetCustomLibraryShapeInfosEventArgs infosAfter = new GetCustomLibraryShapeInfosEventArgs { ShapeSize = 16 };
            workspace.RaiseGetCustomLibraryShapes(shapesAfter);
            workspace.RaiseGetCustomLibraryShapeInfos(infosAfter);
            Assert.Empty(shapesAfter.TheListOfBodies);
            Assert.Empty(infosAfter.TheStockShapes);
        }

        [Fact]
        public void ShapesEventRegistersTheKiteBodiesPinsAndGroupMarkers()
        {
            // The bodies must appear in this order. Assert.Single checks that each list has
            // exactly one provider and returns it for the type check.
            Assert.Equal(new[] { "JALRINEX-Rectangle-Kite", "JALRINEX-Oval-Kite" }, shapes.TheListOfBodies.Select(b => b.Name));
            Assert.IsType<InputPinJALRINEXKite>(Assert.Single(shapes.TheListOfInputPortTypes));
            Assert.IsType<OutputPinJALRINEXKite>(Assert.Single(shapes.TheListOfOuputPortTypes));
            Assert.IsType<InputGroupMarkerVerticalLineWGroupTextAndWinglets>(Assert.Single(shapes.TheListOfInputGroupMarkers));
            Assert.IsType<OutputGroupMarkerVerticalLineWGroupTextAndWinglets>(Assert.Single(shapes.TheListOfOutputGroupMarkers));
            Assert.Same(doc, shapes.TheListOfBodies[0].TheDocument);
        }

        [Fact]
        public void StockShapesEventPutsTheKitesInFrontWithPreviewsOfTheAskedSize()
        {
            // A host entry is added before the event is raised, so the test can check that the
            // plug-in's entries are inserted in front of existing ones rather than appended.
            GetCustomLibraryShapeInfosEventArgs infos = new GetCustomLibraryShapeInfosEventArgs { ShapeSize = 48 };
            infos.TheStockShapes.Add(new StockShapeInfoEx { ShapeName = "Host-Box" });
            workspace.RaiseGetCustomLibraryShapeInfos(infos);

            Assert.Equal(new[] { "JALRINEX-Rectangle-Kite", "JALRINEX-Oval-Kite", "Host-Box" }, infos.TheStockShapes.Select(s => s.ShapeName));
            Assert.Equal(new[] { "JALRINEX-Rectangle-Kite", "JALRINEX-Oval-Kite" }, infos.TheStockShapes.Take(2).Select(s => s.Description));
            Assert.All(infos.TheStockShapes.Take(2), s => Assert.Equal(new Size(48, 48), s.ShapeImage.Size));
        }

        [Fact]
        public void RectangleKiteDrawsHeadAndTailWithItsExPropsAndAfterDrawAllRestoresThePadding()
        {
            BodyProviderBase rectangle = shapes.TheListOfBodies.FindName("JALRINEX-Rectangle-Kite");
            JALRINEXBodyRectangleKite.ExProps exProps = (JALRINEXBodyRectangleKite.ExProps)rectangle.ExtendedProperties;
            // The extra padding of 100 on top of the default VerticalPadding of 100 gives the 200
            // asserted after Draw. That is 2 DU, and the head runs from the body's top at y 6 down
            // to 5.
            exProps.AdditionalPadding = 100;
            // PenWidth 30 is in 1/100 DU, so the tail's pen is expected at 0.3.
            exProps.PenWidth = 30;
            BodyProviderConfig body = Body();
            // With OriginX 1 the body spans x 1 to 5 and its centre x is 3, where the tail and the
            // block origin sit.
            body.OriginX = 1;

            rectangle.Draw(body);
            Assert.Equal(200, display.VerticalPadding);
            vdPolyline head = (vdPolyline)block.Entities[0], tail = (vdPolyline)block.Entities[1];
            AssertPoints(head.VertexList, 1, 6, 5, 6, 5, 5, 1, 5, 1, 6); /* radius: half the padding */
            Assert.Same(layer, head.Layer);
            AssertPoints(tail.VertexList, 3, 1, 3, 5); /* centred on the body */
            Assert.Equal(0.3, tail.PenWidth);
            Assert.Same(exProps.PenColor, tail.PenColor);
            // The block origin (3, 5) is the tail's upper end, where it meets the head's lower
            // edge.
            AssertPoints(new[] { block.Origin }, 3, 5);
            // The tail figure itself must be set as both the input and the output intersecting
            // body.
            Assert.Same(tail, body.InputIntersectingBody);
            Assert.Same(tail, body.OutputIntersectingBody);

            // The hide flags are set to true first so the test can see AfterDrawAll clear them.
            // AfterDrawAll must also undo the padding change that Draw made.
            display.HideInputConnector = display.HideOutputConnector = true;
            rectangle.AfterDrawAll(body);
            Assert.Equal(100, display.VerticalPadding);
            Assert.False(display.HideInputConnector || display.HideOutputConnector);
        }

        [Fact]
        public void OvalKiteDrawsBulgedOutlineAndTail()
        {
            BodyProviderConfig body = Body();
            body.OriginX = 1;
            shapes.TheListOfBodies.FindName("JALRINEX-Oval-Kite").Draw(body);
            vdPolyline outline = (vdPolyline)block.Entities[0], tail = (vdPolyline)block.Entities[1];
            // The default padding of 100 is 1 DU, so the outline's upper side sits at 6 + 2 = 8.
            AssertPoints(outline.VertexList, 1, 6, 5, 6, 5, 8, 1, 8, 1, 6); /* twice the padding above the top */
            // A bulge of 1 is a half-circle arc in the polyline convention. The segments from (5,
            // 6) to (5, 8) and from (1, 8) to (1, 6) are therefore round ends of diameter 2, while
            // the top and bottom sides stay straight.
            Assert.Equal(new double[] { 0, 1, 0, 1, 0 }, outline.VertexList.Select(v => v.Bulge));
            Assert.Same(layer, outline.Layer);
            // Unlike the rectangle's tail, this tail runs the full body height from y 0 to 6, and
            // the block origin is its top at (3, 6).
            AssertPoints(tail.VertexList, 3, 0, 3, 6); /* centred on the body */
            AssertPoints(new[] { block.Origin }, 3, 6);
        }

        /* The 90-degree text stands midway on the line from above the top port to the bottom port;
         * the line parts keep half a text height from the text's ends */
        void AssertGroupMarker(double x0, double winglet)
        {
            // Entity 0 is the text, entities 1 and 2 are the line parts, and entities 3 and 4 are
            // the winglets.
            vdText text = (vdText)block.Entities[0];
            Assert.Equal("AUDIO", text.TextString);
            Assert.Equal(Math.PI / 2, text.Rotation);
            Assert.Same(layer, text.Layer);
            // The line runs from 5.1, one text height of 0.1 above the top port, down to the
            // bottom port at 1, so its middle is (5.1 + 1) / 2 = 3.05.
            AssertPoints(new[] { text.InsertionPoint }, x0, 3.05);
            // "AUDIO" is 5 characters of 0.1 each, so it is 0.5 long and spans 2.8 to 3.3 around
            // 3.05. Half a text height beyond that gives the line ends 3.35 and 2.75.
            AssertLine(block.Entities[1], x0, 5.1, x0, 3.35);
            AssertLine(block.Entities[2], x0, 2.75, x0, 1);
            // Each winglet moves 0.025 sideways and 0.025 away from the text, up at the top end
            // and down at the bottom end.
            AssertLine(block.Entities[3], x0, 5.1, x0 + winglet, 5.125);
            AssertLine(block.Entities[4], x0, 1, x0 + winglet, 0.975);
        }

        [Fact]
        public void InputGroupMarkerDrawsTextBetweenLinePartsWithWingletsToTheLeft()
        {
            // x0 is the body centre 2 plus InputGroupCenterOffset -150, which is -1.5, giving 0.5.
            // The winglets go left.
            shapes.TheListOfInputGroupMarkers[0].Draw(GroupMarker<InputGroupMarkerConfig>());
            AssertGroupMarker(0.5, -0.025);
        }

        [Fact]
        public void OutputGroupMarkerDrawsTextBetweenLinePartsWithWingletsToTheRight()
        {
            // The body centre 2 plus OutputGroupCenterOffset 150, which is 1.5, gives 3.5, with
            // the winglets to the right.
            shapes.TheListOfOutputGroupMarkers[0].Draw(GroupMarker<OutputGroupMarkerConfig>());
            AssertGroupMarker(3.5, 0.025);
        }

        [Fact]
        public void InputPinDrawsConnectionPointLineNameAndHiddenConnector()
        {
            // PinWidth 50 is 0.5 DU, so the connection point lies 0.5 left of the origin at x 0.
            // Entity 1 is the pin line joining it to the body edge, and entity 0 is the first
            // attribute.
            AssertPoints(DrawInput("Mic"), -0.5, 3);
            AssertLine(block.Entities[1], -0.5, 3, 0, 3);
            Assert.Same(layer, block.Entities[1].Layer);
            // The name is nudged 0.05 left and up from the origin by the nudge defaults of 5. The
            // connector text sits at -0.25, the middle of the pin line, and the connection point's
            // value is "IN" plus position 2.
            Assert.Equal(new[] {
                "CP_IN-2=IN2 at (-0.5, 3) PINNAME/ shown",
                "INPUT-2=Mic at (-0.05, 3.05) PINNAME/WC_PIN shown",
                "INCONN-2=XLR-F at (-0.25, 3) CONNECTORS/WC_CONNECTOR hidden" }, Attributes());
            // The pin text style takes TextHeight 10 as 0.1.
            Assert.Equal(0.1, doc.TextStyles.FindName("WC_PIN").Height);
        }

        [Fact]
        public void OutputPinDrawsConnectionPointLineHiddenNameAndConnector()
        {
            // Mirrored to the right: 4 + 0.5.
            AssertPoints(DrawOutput("Main"), 4.5, 3);
            AssertLine(block.Entities[1], 4, 3, 4.5, 3);
            Assert.Same(layer, block.Entities[1].Layer);
            // Here the pin name is expected hidden, 0.05 inside the body edge at 3.95, and the
            // connector text sits 0.05 outside the edge at 4.05.
            Assert.Equal(new[] {
                "CP_OUT-2=OUT2 at (4.5, 3) PINNAME/ shown",
                "OUTPUT-2=Main at (3.95, 3.05) PINNAME/WC_PIN hidden",
                "OUTCONN-2=XLR-M at (4.05, 3) CONNECTORS/WC_CONNECTOR hidden" }, Attributes());
            Assert.Equal(0.1, doc.TextStyles.FindName("WC_CONNECTOR").Height);
        }

        /// <summary>
        /// The QuickTag case passes a null name and expects it unchanged, which Join shows as an
        /// empty string on each side of "|". From the database, the input's and output's TagString
        /// replace the given name.
        /// </summary>
        [Theory]
        [InlineData(CreationModes.QuickTag, null, "|")]
        [InlineData(CreationModes.QuickTagFromDatabase, "Mic", "MIC-1|MAIN-1")]
        public void PinNameIsTheNameOrFromTheDatabaseTheTagString(CreationModes mode, string name, string expected)
        {
            display.CreationMode = mode;
            DrawInput(name);
            DrawOutput(name);
            // The "PUT-2" suffix matches INPUT-2 and OUTPUT-2 only, leaving out the connection
            // point and connector attributes.
            string[] names = block.Entities.OfType<vdAttribDef>().Where(a => a.TagString.EndsWith("PUT-2")).Select(a => a.ValueString).ToArray();
            Assert.Equal(expected, string.Join("|", names));
        }

        [Theory]
        [InlineData(CreationModes.EditMode)]
        [InlineData(CreationModes.OperationalMode)]
        public void PinsInEditAndOperationalModeAreTheHostsDotPins(CreationModes mode)
        {
            // In these modes the expected points are the bare origins (0, 3) and (4, 3) with no
            // figures added, which is what the host's dot pins return.
            display.CreationMode = mode;
            AssertPoints(DrawInput("Mic"), 0, 3);
            AssertPoints(DrawOutput("Main"), 4, 3);
            Assert.Empty(block.Entities);
        }

        [Fact]
        public void PinsFindTheirLayersAndTextStylesRatherThanAddThemAgain()
        {
            // Two inputs and an output ask for the same layers and text styles several times, yet
            // each must appear only once. Layer "0" comes from the document's constructor.
            DrawInput("Mic", 1);
            DrawInput("Line", 2);
            DrawOutput("Main", 1);
            Assert.Equal(new[] { "0", "PINNAME", "CONNECTORS" }, doc.Layers.Select(l => l.Name));
            Assert.Equal(new[] { "WC_PIN", "WC_CONNECTOR" }, doc.TextStyles.Select(s => s.Name));
        }
    }
}
