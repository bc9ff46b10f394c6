/*
 * Holds a graph's visual-effect settings as seventeen private fields, each behind a plain get/set
 * property. One constructor fills in a fixed set of defaults and the other copies every value from
 * an existing instance, so callers either start from the defaults or clone and then adjust. No
 * setter checks its value, so any range a renderer expects is not enforced here. The class is
 * marked serializable, so runtime serialization stores the fields, not the properties, and
 * renaming or retyping a field changes the stored form.
 */
using System;

namespace Calrivex.Lib.CP3
{
    [Serializable]
    public class GraphVisualEffects
    {
        // Default graph settings
        private bool enabled;
        private int brightness;
        private int saturation;
        private int hueShift;
        private float angle;
        private int rounding;
        private float width;
        private float offset;
        private bool soft;
        private int transparency;
        private float focus;
        private int gradient;
        private float intensity;
        private float scale;
        private float shape;
        private float shift;
        private float size;

        /// <summary>
        /// Defaults: enabled and soft on, brightness -25, transparency 25, width 0.15, offset 1,
        /// intensity 0.9, shape 2, and every other value zero. A field added to the class needs a
        /// value here and a line in the copy constructor, or it starts at its type default and is
        /// not carried over by copies.
        /// </summary>
        public GraphVisualEffects()
        {
            enabled = true;
            brightness = -25;
            saturation = 0;
            hueShift = 0;
            angle = 0;
            rounding = 0;
            width = 0.15F;
            offset = 1F;
            soft = true;
            transparency = 25;
            focus = 0;
            gradient = 0;
            intensity = 0.9F;
            scale = 0;
            shape = 2;
            shift = 0;
            size = 0;
        }

        /// <summary>
        /// Reads every value through the source's properties. Every field is a bool, int or float,
        /// so the new instance shares nothing with the source, and later changes to either do not
        /// affect the other. A null argument throws NullReferenceException on the first read.
        /// </summary>
        public GraphVisualEffects(GraphVisualEffects effects)
        {
            enabled = effects.Enabled;
            brightness = effects.Brightness;
            saturation = effects.Saturation;
            hueShift = effects.HueShift;
            angle = effects.Angle;
            rounding = effects.Rounding;
            width = effects.Width;
            offset = effects.Offset;
            soft = effects.Soft;
            transparency = effects.Transparency;
            focus = effects.Focus;
            gradient = effects.Gradient;
            intensity = effects.Intensity;
            scale = effects.Scale;
            shape = effects.Shape;
            shift = effects.Shift;
            size = effects.Size;
        }

        /// <summary>
        /// This setter and the ones below store the value as given, with no clamping, so
        /// Transparency, for example, accepts 500 or -1.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public int Brightness
        {
            get { return brightness; }
            set { brightness = value; }
        }

        public int Saturation
        {
            get { return saturation; }
            set { saturation = value; }
        }

        public int HueShift
        {
            get { return hueShift; }
            set { hueShift = value; }
        }

        public float Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        public int Rounding
        {
            get { return rounding; }
            set { rounding = value; }
        }

        public float Width
        {
            get { return width; }
            set { width = value; }
        }

        public float Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        public bool Soft
        {
            get { return soft; }
            set { soft = value; }
        }

        public int Transparency
        {
            get { return transparency; }
            set { transparency = value; }
        }

        public float Focus
        {
            get { return focus; }
            set { focus = value; }
        }

        public int Gradient
        {
            get { return gradient; }
            set { gradient = value; }
        }

        public float Intensity
        {
            get { return intensity; }
            set { intensity = value; }
        }

        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public float Shape
        {
            get { return shape; }
            set { shape = value; }
        }

        public float Shift
        {
            get { return shift; }
            set { shift = value; }
        }

        public float Size
        {
            get { return size; }
            set { size = value; }
        }
    }
}
