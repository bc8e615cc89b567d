/*
 * Builds a custom body for a drawing block: an oval sitting above the body area, with a vertical
 * tail beneath it. Draw adds two polylines to settings.Block, moves the block origin to the top
 * end of the tail, and hands the tail to settings as the body that wires intersect.
 */
using WireCAD.BodyProviders;
using VectorDraw.Professional.vdObjects;
using System.ComponentModel;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Geometry;
namespace WireCAD.Library.ExtraShapes.Plugin
{
    /// <summary>
    /// Identified by the Name set in the constructor; all four tear flags are cleared there.
    /// </summary>
    public class JALRINEXBodyOvalKite : BodyProviderBase
    {
        public JALRINEXBodyOvalKite(vdDocument doc)
            : base(doc)
        {
            /* Decide upon unique body types only which are not likely to be used by other providers out there */
            Name = "JALRINEX-Oval-Kite"; /* This provider draws an oval with a kite tail*/
            OldShapeNumber = -1;
            CanTearRight = CanTearTop = CanTearLeft = CanTearBottom = false;
            this.ExtendedProperties = new ExProps();
        }
        /// <summary>
        /// Property-grid settings shown under the Body category; CornerRadius defaults to 0.25.
        /// </summary>
        public class ExProps : ExtendedPropertyBase
        {
            public ExProps()
                : base()
            {
                this.CornerRadius = 0.25;
            }
            [CategoryAttribute("Body")]
            [DisplayNameAttribute("Corner Radius")]
            public double CornerRadius { get; set; }
        }
        public override void Draw(BodyProviderConfig settings)
        {
            base.Draw(settings);
            settings.DefaultInputTextOutside = true;
            settings.DefaultOutputTextOutside = true;
            settings.DefaultVerticallyCenterPins = false;

            double x = settings.OriginX;
            double y = settings.OriginY;
            double width = settings.Width;
            double height = settings.Height;

            // ht_pad is twice the scaled vertical padding and becomes the height of the oval; if
            // MathEx.DivideByOneHundred yields 0.5, ht_pad is 1.0.
            double ht_pad = MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.VerticalPadding) * 2;
            vdPolyline poly = new vdPolyline();
            poly.SetUnRegisterDocument(this.TheDocument);
            poly.setDocumentDefaults();

            // The five vertices trace a closed loop: along the top edge of the body area, up by
            // ht_pad, back to the left, and down to the start.
            Vertexes v = new Vertexes();
            v.Add(new gPoint(x, y + height));
            v.Add(new gPoint(x + width, y + height));
            v.Add(new gPoint(x + width, (y + height) + ht_pad));
            v.Add(new gPoint((x), (y + height) + ht_pad));
            v.Add(new gPoint((x), y + height));

            poly.VertexList = v;
            // A bulge of 1 turns the segment leaving that vertex into a half circle. Vertices 1
            // and 3 start the two vertical sides, so those sides become rounded ends and the loop
            // reads as an oval of height ht_pad.
            poly.VertexList[1].Bulge = 1;
            poly.VertexList[3].Bulge = 1;
            poly.PenWidth = MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.BodyPenWidth);
            poly.Layer = settings.Layer;
            poly.Update();
            poly.Invalidate();
            poly.PenWidth = MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.BodyPenWidth);
            settings.Block.Entities.AddItem(poly);
            poly = null;


            // The tail runs straight up the horizontal centre, from the bottom edge y of the body
            // to its top edge y + height, where the oval begins.
            poly = new vdPolyline();
            poly.SetUnRegisterDocument(this.TheDocument);
            poly.setDocumentDefaults();

            v = new Vertexes();
            v.Add(new gPoint(x + width / 2, y));
            v.Add(new gPoint(x + width / 2, y + height));
            poly.VertexList = v;
            poly.Update();

            settings.Block.Entities.AddItem(poly);
            // Since this is the last vertex, the block origin lands on the top of the tail, at the
            // midpoint of the lower edge of the oval.
            settings.Block.Origin = v[v.Count - 1]; /* Origin is end point of the tail */
            settings.InputIntersectingBody = poly; /* What's special about these 2 tags? They will be used to calculate the Wrap-Length */
            settings.OutputIntersectingBody = poly; /* They must be set properly */

        }

    }
}
