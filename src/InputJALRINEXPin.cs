/*
 * Draws a kite-style input pin into the block held by the configuration and returns its connection
 * points. In edit and operational modes it hands drawing to the solid-dot input pin provider. In
 * every other mode it builds, in order, a connection-point attribute at the pin tip, a line from
 * the tip back to the origin, a visible pin-name attribute and a hidden connector attribute. The
 * layers and text styles it needs are created in the document on first use and reused afterwards.
 */
using System;

using VectorDraw;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

using WireCAD;
using WireCAD.Enums;
using WireCAD.GlobalDataAccess;
using WireCAD.PortProviders;

namespace WireCAD.Library.ExtraShapes.Plugin
{
    public class InputPinJALRINEXKite : InputPinProviderBase
    {
        public InputPinJALRINEXKite(vdDocument doc) : base(doc)
        {
            base.Name = "KITE";
        }

        public override VectorDraw.Geometry.gPoints Draw(InputPortProviderConfig settings)
        {
            // Only these two modes return early; every other creation mode, including
            // QuickTagFromDatabase, falls through to the kite drawing below.
            switch (settings.DisplayPropertyInfo.CreationMode)
            {
                case CreationModes.EditMode:
                case CreationModes.OperationalMode:
                    base.Draw(settings);

                    // base.Draw runs here, and the dot provider is built with IgnoreDrawBase set;
                    // its returned points become this pin's result.
                    return new WireCAD.PortProviders.InputPinDotSolid(TheDocument) { IgnoreDrawBase = true }.Draw(settings);
            };


            VectorDraw.Geometry.gPoints Pts = new VectorDraw.Geometry.gPoints();


            vdAttribDef ATTRIB = null;
            // The connection point sits at the pin tip, one scaled PinWidth left of the origin:
            // for an origin x of 10 and a scaled width of 2 it lands at x 8.
            ATTRIB = CreateAttrib(true, string.Format("CP_IN-{0}", settings.Position), settings.GetCPName(), new gPoint(settings.OriginX - MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.PinWidth), settings.OriginY), MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.TextHeight), "PINNAME", null);
            // The returned list holds just this insertion point, so wires connect at the tip, not
            // at the origin.
            Pts.Add(ATTRIB.InsertionPoint);
            

            // Final Block add
            settings.Block.Entities.AddItem(ATTRIB);


            // Line
            vdLine LINE = new vdLine(TheDocument);
            LINE.StartPoint = new gPoint(settings.OriginX - MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.PinWidth), settings.OriginY);
            LINE.EndPoint = settings.Origin;
            LINE.Layer = settings.Layer;
            settings.Block.Entities.AddItem(LINE);



            DisplayPropertyInfoEx DisplayProperty = settings.DisplayPropertyInfo;
            Inputs Input = settings.Input;
            double X = settings.OriginX;
            double Y = settings.OriginY;
            // A null name becomes an empty string, so the attribute value is never null.
            string CombinedAttribute = string.IsNullOrEmpty(Input.Name) ? "" : Input.Name;

            // In QuickTagFromDatabase mode the tag string replaces the name, even when a name is
            // set.
            if (DisplayProperty.CreationMode == CreationModes.QuickTagFromDatabase)
                CombinedAttribute = Input.TagString;

            vdAttribDef InPin = new vdAttribDef();
            InPin.SetUnRegisterDocument(TheDocument);
            InPin.setDocumentDefaults();
            InPin.TagString = string.Format("INPUT-{0}", settings.Position);
            InPin.ValueString = CombinedAttribute;
            // The label is offset from the origin by the nudge settings and is right/bottom
            // justified, so with zero nudges it ends at the origin just above the pin line.
            InPin.InsertionPoint = new gPoint(X - MathEx.DivideByOneHundred(DisplayProperty.NudgeHorizontalConnectorTextPosition),
                                                                                                    Y + MathEx.DivideByOneHundred(DisplayProperty.NudgeVerticalConnectorTextPosition));
            InPin.HorJustify = VdConstHorJust.VdTextHRight;
            InPin.VerJustify = VdConstVerJust.VdTextVBottom;
            InPin.InVisibleMode = false;
            vdLayer PinLayer = TheDocument.Layers.FindName("PINNAME");

            // Add is followed by a fresh lookup so that PinLayer refers to the layer now held in
            // the document's collection.
            if (PinLayer == null)
            {
                TheDocument.Layers.Add("PINNAME");
                PinLayer = TheDocument.Layers.FindName("PINNAME");
            }

            InPin.Layer = PinLayer;
            InPin.Invalidate();

            vdTextstyle TxtStyle = TheDocument.TextStyles.FindName("WC_PIN");
            if (TxtStyle == null)
                TxtStyle = TheDocument.TextStyles.Add("WC_PIN");

            // WC_PIN is a document-wide style, so setting its height on every draw changes the
            // height of every attribute that uses it to the latest TextHeight.
            TxtStyle.Height = MathEx.DivideByOneHundred(DisplayProperty.TextHeight);
            InPin.Style = TxtStyle;

            settings.Block.Entities.AddItem(InPin);



            vdLayer ConnectorLayer = TheDocument.Layers.FindName("CONNECTORS");
            if (ConnectorLayer == null)
            {
                ConnectorLayer = TheDocument.Layers.Add("CONNECTORS");
            }

            ATTRIB = null;
            // The connector attribute is centred at half the scaled pin width, which is the
            // midpoint of the pin line: x 9 in the origin 10, width 2 example.
            ATTRIB = CreateAttrib(false, string.Format("INCONN-{0}", settings.Position), Input.Conn,
                                                        new gPoint(X - MathEx.DivideByOneHundred(DisplayProperty.PinWidth) / 2,
                                                                        Y), MathEx.DivideByOneHundred(DisplayProperty.TextHeight),
                                                        "Connectors",
                                                        "WC_CONNECTOR"); 
            ATTRIB.HorJustify = VdConstHorJust.VdTextHCenter;
            ATTRIB.VerJustify = VdConstVerJust.VdTextVTop;
            // It is hidden, and top justification places it below the line, opposite the pin name.
            ATTRIB.InVisibleMode = true;

            vdTextstyle InConn = TheDocument.TextStyles.FindName("WC_CONNECTOR");
            if (InConn == null)
            {
                InConn = TheDocument.TextStyles.Add("WC_CONNECTOR");
                InConn.Height = MathEx.DivideByOneHundred(DisplayProperty.TextHeight);
            }
            // Height is reassigned even for an existing WC_CONNECTOR style, so, like WC_PIN, it
            // follows the last drawn pin's TextHeight.
            InConn.Height = MathEx.DivideByOneHundred(DisplayProperty.TextHeight);
            ATTRIB.Layer = ConnectorLayer;
            ATTRIB.Style = InConn;
            ATTRIB.Invalidate();

            // Final Block add
            settings.Block.Entities.AddItem(ATTRIB);
            return Pts;
        }
    }
}
