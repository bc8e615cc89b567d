/*
 * Draws a vertical group marker into the settings block. It places rotated group text beside a
 * vertical axis, two vertical line segments above and below the text, and two short diagonal
 * winglets angled left at the outer ends of those segments. Sizes come from DisplayPropertyInfo
 * values divided by one hundred, so a TextHeight of 200 gives 2 drawing units.
 */
using VectorDraw;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using WireCAD;
using WireCAD.GroupMarkers;

namespace WireCAD.Library.ExtraShapes.Plugin
{
    public class InputGroupMarkerVerticalLineWGroupTextAndWinglets : InputGroupMarkerProviderBase
    {
        public InputGroupMarkerVerticalLineWGroupTextAndWinglets(vdDocument doc) : base(doc)
        {
            base.Name = "Vertical Line w Text and Winglets";
        }
        public override void Draw(InputGroupMarkerConfig settings)
        {
            // Geometry
            double X = settings.ParentBody.BodyCenterPoint.x;
            // The marker axis sits at the body's centre x, shifted sideways by the configured
            // offset.
            double X0 = X + MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.InputGroupCenterOffset);
            // This line is never added to the block; it only supplies the axis x and a midpoint y
            // that place the text.
            vdLine LINE = new vdLine(TheDocument);
            LINE.setDocumentDefaults();
            LINE.StartPoint = new gPoint(X0, settings.TopPortY + MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.TextHeight));
            LINE.EndPoint = new gPoint(X0, settings.BottomPortY);


            // Text
            vdText TEXT = new vdText(TheDocument);
            TEXT.setDocumentDefaults();
            TEXT.TextString = settings.GroupText;
            TEXT.Layer = settings.Layer;
            TEXT.Height = MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.TextHeight);
            TEXT.Rotation = Globals.DegreesToRadians(90);
            // The text is centred on the midpoint between the raised top port and the bottom port.
            TEXT.InsertionPoint = new gPoint(LINE.StartPoint.x, LINE.BoundingBox.MidPoint.y);
            TEXT.HorJustify = VdConstHorJust.VdTextHCenter;
            TEXT.VerJustify = VdConstVerJust.VdTextVTop;
            settings.Block.Entities.Add(TEXT);

            // Winglets
             
            double TextOffset = MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.TextHeight) / 4;
            double TEXTHeight = TEXT.BoundingBox.Height;
            // The gap is the length of each vertical segment: for a Height of 10 and a text extent
            // of 4, the gap is 3.
            double gap = settings.Height /2 - TEXTHeight/2;
            double LocY = settings.TopPortY + MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.TextHeight);

            LINE = new vdLine(TheDocument);
            LINE.setDocumentDefaults();
            LINE.StartPoint = new gPoint(X0, LocY);
            LINE.EndPoint = new gPoint(X0, LocY - gap);
            LINE.Layer = settings.Layer;
            settings.Block.Entities.Add(LINE);

        

            LINE = new vdLine(TheDocument);
            LINE.setDocumentDefaults();
            // This segment starts one text height plus the text extent below the first segment's
            // lower end. With a top of 0 and a text height of 2, the first segment runs from 2 to
            // -1 and this one from -7 to -10.
            LINE.StartPoint = new gPoint(X0,  LocY - gap - TEXTHeight - MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.TextHeight));
            LINE.EndPoint = new gPoint(X0,  LocY - gap - TEXTHeight - gap - MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.TextHeight));
            LINE.Layer = settings.Layer;
            settings.Block.Entities.Add(LINE);

            LINE = new vdLine(TheDocument);
            LINE.setDocumentDefaults();
            LINE.StartPoint = new gPoint(X0,  LocY);
            // The top winglet rises up and to the left from the upper end of the first segment.
            LINE.EndPoint = new gPoint(X0 - TextOffset,  LocY + TextOffset);
            LINE.Layer = settings.Layer;
            settings.Block.Entities.Add(LINE);

            LINE = new vdLine(TheDocument);
            LINE.setDocumentDefaults();
            // The bottom winglet starts at the lower end of the second segment and drops down and
            // to the left.
            LINE.StartPoint = new gPoint(X0,  LocY - gap*2 - TEXTHeight - MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.TextHeight));
            LINE.EndPoint = new gPoint(X0 - TextOffset,  LocY - gap - TEXTHeight - gap - MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.TextHeight) - TextOffset);
            LINE.Layer = settings.Layer;
            settings.Block.Entities.Add(LINE);
        }
    }
}
