/*
 * Describes a visual effect as a set of numeric and typed parameters, each stored through GetValue
 * and SetValue under a key identical to the property name. The parameters cover visibility,
 * brightness, saturation, hue shift, angle, rounding, width, offset, softness, transparency,
 * focus, intensity, scale, shift, size, gradient and shape. No property validates or clamps its
 * value, and ToString turns the stored entries into text.
 */
using System;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Objects;

namespace Calrivex.Meta.Presentation{
    public class VisualEffectsSettings : GenericConfiguration, IPresentationSetting {
        [CalrivexIgnoreProperty]
        public virtual bool Visible{
            get { return GetValue<bool>("Visible"); }
            set { SetValue("Visible", value); }
        }

        /// <summary>
        /// Brightness, Saturation, HueShift, Angle, Rounding and Transparency are ints with no
        /// range checks, so any value, negative or large, is stored unchanged.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual int Brightness{
            get { return GetValue<int>("Brightness"); }
            set { SetValue("Brightness", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual int Saturation{
            get { return GetValue<int>("Saturation"); }
            set { SetValue("Saturation", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual int HueShift{
            get { return GetValue<int>("HueShift"); }
            set { SetValue("HueShift", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual int Angle{
            get { return GetValue<int>("Angle"); }
            set { SetValue("Angle", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual int Rounding{
            get { return GetValue<int>("Rounding"); }
            set { SetValue("Rounding", value); }
        }

        /// <summary>
        /// Width, Offset, Focus, Intensity, Scale, Shift and Size are floats. ToString formats them
        /// with the current culture, so 0.5 may appear as "0,5".
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual float Width{
            get { return GetValue<float>("Width"); }
            set { SetValue("Width", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual float Offset{
            get { return GetValue<float>("Offset"); }
            set { SetValue("Offset", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual bool Soft{
            get { return GetValue<bool>("Soft"); }
            set { SetValue("Soft", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual int Transparency{
            get { return GetValue<int>("Transparency"); }
            set { SetValue("Transparency", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual float Focus{
            get { return GetValue<float>("Focus"); }
            set { SetValue("Focus", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual float Intensity{
            get { return GetValue<float>("Intensity"); }
            set { SetValue("Intensity", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual float Scale{
            get { return GetValue<float>("Scale"); }
            set { SetValue("Scale", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual float Shift{
            get { return GetValue<float>("Shift"); }
            set { SetValue("Shift", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual float Size{
            get { return GetValue<float>("Size"); }
            set { SetValue("Size", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual LightGradientTypeEnum Gradient{
            get { return GetValue<LightGradientTypeEnum>("Gradient"); }
            set { SetValue("Gradient", value); }
        }

        [CalrivexIgnoreProperty]
        public virtual LightShapeTypeEnum Shape{
            get { return GetValue<LightShapeTypeEnum>("Shape"); }
            set { SetValue("Shape", value); }
        }

        /// <summary>
        /// Produces "name:value;" plus CRLF for each non-null entry in the key order of Values. A
        /// lone entry Brightness holding 20 gives "Brightness:20;\r\n", and entries stored as null
        /// are left out rather than printed empty.
        /// </summary>
        public override string ToString(){
            String st = String.Empty;

            foreach (String name in Values.Keys){
                if (Values[name] == null){
                    continue;
                } else st += String.Format("{0}:{1};\r\n", name, Values[name].ToString());
            }

            return st;
        }
    }
}
