/*
 * Draws a kite-style output pin into the block held by the configuration and returns its
 * connection points, mirroring the input kite toward positive x. In edit and operational modes
 * drawing goes to the solid-dot output pin provider instead. Otherwise it adds, in order, a
 * connection-point attribute at the pin tip, a line from the origin to the tip, a hidden pin-name
 * attribute and a connector attribute. It creates the PINNAME and CONNECTORS layers and the WC_PIN
 * and WC_CONNECTOR text styles when the document lacks them.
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
    public class OutputPinJALRINEXKite : OutputPinProviderBase
    {
        public OutputPinJALRINEXKite(vdDocument doc) : base(doc)
        {
            base.Name = "KITE";
        }

        public override VectorDraw.Geometry.gPoints Draw(OutputPortProviderConfig settings)
        {
            // Only these two modes return early; every other mode draws the kite.
            switch (settings.DisplayPropertyInfo.CreationMode)
            {
                case CreationModes.EditMode:
                case CreationModes.OperationalMode:
                    base.Draw(settings);

                    // base.Draw runs first, and the dot provider, built with IgnoreDrawBase set,
                    // supplies the returned points.
                    return new WireCAD.PortProviders.OutputPinDotSolid(TheDocument) { IgnoreDrawBase = true }.Draw(settings);
            };

            VectorDraw.Geometry.gPoints Pts = new VectorDraw.Geometry.gPoints();


            vdAttribDef ATTRIB = null;
            // The tip lies one scaled PinWidth right of the origin: an origin x of 10 with a
            // scaled width of 2 gives x 12.
            ATTRIB = CreateAttrib(true, string.Format("CP_OUT-{0}", settings.Position), settings.GetCPName(), new gPoint(settings.OriginX + MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.PinWidth), settings.OriginY), MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.TextHeight), "PINNAME", null);
            // Only this point is returned, so wires attach at the tip.
            Pts.Add(ATTRIB.InsertionPoint);          
            

            // Final Block add
            settings.Block.Entities.AddItem(ATTRIB);


            // Line
            vdLine LINE = new vdLine(settings.Origin,   new gPoint(settings.OriginX + MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.PinWidth), settings.OriginY));
            // The line is built from its two points and then tied to the document before defaults
            // are applied.
            LINE.SetUnRegisterDocument(TheDocument);
           
            LINE.setDocumentDefaults();
            LINE.Layer = settings.Layer;
            settings.Block.Entities.AddItem(LINE); 

            // Invisble Pin Name
            DisplayPropertyInfoEx DisplayProperty = settings.DisplayPropertyInfo;
            Outputs Output = settings.Output;
            double X = settings.OriginX;
            double Y = settings.OriginY;

            // A null name becomes empty; QuickTagFromDatabase mode then replaces it with the tag
            // string.
            string CombinedAttribute = string.IsNullOrEmpty(Output.Name) ? "" : Output.Name;

            if (DisplayProperty.CreationMode == CreationModes.QuickTagFromDatabase)
                CombinedAttribute = Output.TagString;

            vdAttribDef OutPin = new vdAttribDef();
            OutPin.SetUnRegisterDocument(TheDocument);
            OutPin.setDocumentDefaults();
            OutPin.TagString = string.Format("OUTPUT-{0}", settings.Position);
            OutPin.ValueString = CombinedAttribute;
            // The name is placed by the horizontal connector nudge and the vertical pin nudge,
            // right/top justified, and hidden.
            OutPin.InsertionPoint = new gPoint(X - MathEx.DivideByOneHundred(DisplayProperty.NudgeHorizontalConnectorTextPosition),
                                                                                                    Y + MathEx.DivideByOneHundred(DisplayProperty.NudgeVerticalPinTextPosition));
            OutPin.HorJustify = VdConstHorJust.VdTextHRight;
            OutPin.VerJustify = VdConstVerJust.VdTextVTop;
            OutPin.InVisibleMode = true;

            // Add is followed by a fresh lookup so that PinLayer is the document's copy.
            vdLayer PinLayer = TheDocument.Layers.FindName("PINNAME");
            if (PinLayer == null)
            {
                TheDocument.Layers.Add("PINNAME");
                PinLayer = TheDocument.Layers.FindName("PINNAME");
            }
            OutPin.Layer = PinLayer;
            OutPin.Invalidate();

            vdTextstyle TxtStyle = TheDocument.TextStyles.FindName("WC_PIN");
            if (TxtStyle == null)
                TxtStyle = TheDocument.TextStyles.Add("WC_PIN");

            // WC_PIN is shared across the document, so this height applies to all attributes using
            // it and tracks the last drawn pin.
            TxtStyle.Height = MathEx.DivideByOneHundred(DisplayProperty.TextHeight);
            OutPin.Style = TxtStyle;

            settings.Block.Entities.AddItem(OutPin);

            vdLayer ConnectorLayer = TheDocument.Layers.FindName("CONNECTORS");
            if (ConnectorLayer == null)
            {
                ConnectorLayer = TheDocument.Layers.Add("CONNECTORS");
            }

            ATTRIB = null;
            // The connector attribute is placed right of the origin by the horizontal nudge and is
            // left/bottom justified, so it reads rightward above the pin line: with a nudge of 0.5
            // and an origin of 10 it starts at x 10.5.
            ATTRIB = CreateAttrib(false, string.Format("OUTCONN-{0}", settings.Position), Output.Conn,
                                                        new gPoint(X + MathEx.DivideByOneHundred(DisplayProperty.NudgeHorizontalConnectorTextPosition), Y
                                                                        ), MathEx.DivideByOneHundred(DisplayProperty.TextHeight), "Connectors", "WC_CONNECTOR");            
            ATTRIB.HorJustify = VdConstHorJust.VdTextHLeft;
            ATTRIB.VerJustify = VdConstVerJust.VdTextVBottom;

            vdTextstyle OutConn = TheDocument.TextStyles.FindName("WC_CONNECTOR");
            if (OutConn == null)
            {
                OutConn = TheDocument.TextStyles.Add("WC_CONNECTOR");
                OutConn.Height = MathEx.DivideByOneHundred(DisplayProperty.TextHeight);
            }
            // The height is reassigned even for an existing style, so every WC_CONNECTOR attribute
            // follows the latest TextHeight.
            OutConn.Height = MathEx.DivideByOneHundred(DisplayProperty.TextHeight);
            ATTRIB.Layer = ConnectorLayer;
            ATTRIB.Style = OutConn;
            ATTRIB.Invalidate();

            // Final Block add
            settings.Block.Entities.AddItem(ATTRIB);
            return Pts;
        }
    }
}
