/*
 * Holds a colour range that turns a number into a colour, running from blue at the low bound
 * through green-ish mixes and yellow to red at the high bound, and can be cloned and stored. Each
 * scale keeps a default Min/Max pair. Once Min or Max is set on an unlocked scale, it also keeps
 * an override pair. The Min and Max getters use the override only while the scale is unlocked, and
 * GetColour reads them to place a value on the range. For XML serialisation Min and Max are
 * skipped, so the range is carried by the two public ScaleRange fields, and setting a bound or
 * calling ResetToDefault raises Changed.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace lornelix.Plugins.Display
{
    public class ColourScale : ICloneable, IColourGetter, ISetting
    {
        public string Name { get; set; }
        /// <summary>
        /// Locked also makes the Min and Max getters ignore any stored override and makes their
        /// setters throw.
        /// </summary>
        public bool Locked { get; set; }//if set scale cannot be changed via the program
        public string ImagePath { get; set; }
        public string ID { get; set; }
        /// <summary>
        /// Alpha is passed straight to Color.FromArgb for every colour GetColour returns; Equals
        /// and GetHashCode leave it out.
        /// </summary>
        public byte Alpha { get; set; }

        #region ISetting Meber

        string ISetting.GetID()
        {
            return this.ID;
        }

        #endregion
        
        public ColourScale()
        {
            //used for serialisation
        }

        /// <summary>
        /// Only the default range is set here; the override stays null, so a new scale reports
        /// IsDefault as true.
        /// </summary>
        public ColourScale(string id, string name, bool locked, long defaultMin, long defaultMax, byte alpha, string imagePath)
        {
            Name = name;
            ID = id;
            Locked = locked;
            ImagePath = imagePath;
            _defaultValues = new ScaleRange(defaultMin, defaultMax);
            Alpha = alpha;
        }

        /// <summary>
        /// Goes through the Min and Max setters, so the clone's first set builds its override
        /// seeded with the copied default Max and the second set replaces that Max. The clone
        /// starts with no Changed subscribers, and a locked source gives a clone that has only the
        /// defaults.
        /// </summary>
        public ColourScale Clone()
        {
            //copies current scale values, including the default scale
            ColourScale clone = new ColourScale(this.ID, this.Name, this.Locked, _defaultValues.Min, _defaultValues.Max, Alpha, this.ImagePath);
            //then assigns any override scale values if they exist (only meaningful for upgrade option screen)
            if (!Locked && (_overrideValues != null))
            {
                clone.Min = _overrideValues.Min;
                clone.Max = _overrideValues.Max;
            }
            return clone;
        }

        /// <summary>
        /// Bounds are compared through the Min and Max getters, so a locked scale is compared on
        /// its defaults; IsDefault is compared too, so an override equal to the defaults still
        /// makes two scales unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is ColourScale))
            {
                return false;
            }
            ColourScale cs = (ColourScale)obj;
            return ((cs.ID == this.ID) &&
                (cs.Name == this.Name) &&
                (cs.ImagePath == this.ImagePath) &&
                (cs.IsDefault == this.IsDefault) &&
                (cs.Max == this.Max) &&
                (cs.Min == this.Min) &&
                (cs.Locked == this.Locked));
        }

        public override int GetHashCode()
        {
            //built from the values Equals compares, so equal scales share a hash code
            return new { ID, Name, ImagePath, IsDefault, Max, Min, Locked }.GetHashCode();
        }


        #region ICloneable Members

        object ICloneable.Clone()
        {
            return this.Clone();
        }
        #endregion

        public class ScaleRange
        {
            public ScaleRange()
            { }
            public long Min { get; set; }
            public long Max { get; set; }
            
            public ScaleRange(long min, long max)
            {
                Min = min;
                Max = max;
            }
        }

        /// <summary>
        /// Public fields so the serialiser writes the range; Min and Max read this whenever no
        /// override applies, so it must be set before they are used.
        /// </summary>
        public ScaleRange _defaultValues = null; //always set on serialisation
        /// <summary>
        /// Null until Min or Max is set on an unlocked scale, and null again after ResetToDefault;
        /// IsDefault is true exactly when this is null.
        /// </summary>
        public ScaleRange _overrideValues = null;
        
        [XmlIgnore]
        public long Min
        {
            get
            {
                return (!Locked && (_overrideValues != null))
                    ? _overrideValues.Min : _defaultValues.Min;
            }
            set
            {
                // The first set copies the default Max into the new override so the other bound is
                // kept, e.g. defaults 0..100 and Min = 20 give an override of 20..100. Changed is
                // raised on every accepted set, even when the value is unchanged.
                if (!Locked)
                {
                    if (_overrideValues == null)
                    {
                        _overrideValues = new ScaleRange(value, _defaultValues.Max);
                    }
                    else
                    {
                        _overrideValues.Min = value;
                    }
                    OnColourScaleChanged();
                }
                else
                {
                    throw new InvalidOperationException("This colour scale is locked");
                }
            }
        }

        [XmlIgnore]
        public long Max
        {
            get
            {
                return (!Locked && (_overrideValues != null))
                    ? _overrideValues.Max : _defaultValues.Max;
            }
            set
            {
                if (!Locked)
                {
                    // Mirror of the Min setter: the default Min is carried over, so defaults
                    // 0..100 and Max = 80 give an override of 0..80.
                    if (_overrideValues == null)
                    {
                        _overrideValues = new ScaleRange(_defaultValues.Min, value);
                    }
                    else
                    {
                        _overrideValues.Max = value;
                    }
                    OnColourScaleChanged();
                }
                else
                {
                    throw new InvalidOperationException("This colour scale is locked");
                }
            }
        }

        [XmlIgnore]
        public bool IsDefault
        {
            get
            {
                return (_overrideValues == null);
            }
        }

        protected void OnColourScaleChanged()
        {
            if (Changed != null)
            {
                Changed(this, new EventArgs());
            }
        }

        public event EventHandler Changed;

        /// <summary>
        /// Dropping the override makes the getters fall back to the defaults; Changed fires even if
        /// there was no override.
        /// </summary>
        public void ResetToDefault()
        {
            _overrideValues = null;
            OnColourScaleChanged();
        }

        public Color GetColour(double valueToScale)
        {
            long min =this.Min;
            long max = this.Max;
            // Equal bounds would divide by zero, so the range is widened by one: min = max = 5 is
            // treated as 5..6, and a value of 5 maps to 0 (blue).
            if (min == max)
            {
                max += 1;
            }
            // Position of the value within the range, clamped to 0..1 below; e.g. min 0, max 200
            // and value 150 give 0.75, and values outside the range take the end colours.
            double valueScale = (Convert.ToDouble(valueToScale - min) / Convert.ToDouble(max - min));
            if (valueScale > 1)
            {
                valueScale = 1;
            }
            if (valueScale < 0)
            {
                valueScale = 0;
            }

            Int32 redValue;
            Int32 blueValue;
            Int32 greenValue;
            /* Sets the end colour to red */
            if (valueScale >= 0.75)
            {
                // Top quarter: red stays 255 and green falls from 255 to 0, so 0.75 gives
                // (255,255,0) and 1 gives (255,0,0).
                greenValue = Convert.ToInt32(4 * (1 - valueScale) * 255);
                redValue = 255;
                blueValue = 0;
            }
            /* Sets the colour to yellow */
            else if ((valueScale >= 0.5) && ( valueScale< 0.75))
            {
                // Both middle bands share one formula in which red rises and blue falls while
                // green stays 255: 0.25 gives (0,255,255), and 0.5 gives (128,255,128) because
                // Convert.ToInt32 rounds 127.5 to the even 128.
                greenValue = 255;
                redValue = Convert.ToInt32(2 * ( valueScale - 0.25) * 255);
                blueValue = Convert.ToInt32(2 * (0.75 - valueScale) * 255);
            }
            /* Sets the colour to green */
            else
                if ((valueScale >= 0.25) && (valueScale < 0.5))
                {
                    greenValue = 255;
                    redValue = Convert.ToInt32(2 * (valueScale - 0.25) * 255);
                    blueValue = Convert.ToInt32(2 * (0.75 - valueScale) * 255);
                }
                else
                {
                    /* Sets the start colour to blue */
                    greenValue = Convert.ToInt32(4 * valueScale * 255);
                    // Bottom quarter: blue stays 255 and green rises from 0, so 0 gives (0,0,255)
                    // and 0.125 gives (0,128,255).
                    redValue = 0;
                    blueValue = 255;
                }
            /* Place the colour within acceptable bounds */
            if (redValue < 0)
            {
                redValue = 0;
            }
            if (redValue > 255)
            {
                redValue = 255;
            }
            if (greenValue < 0)
            {
                greenValue = 0;
            }
            if (greenValue > 255)
            {
                greenValue = 255;
            }
            if (blueValue < 0)
            {
                blueValue = 0;
            }
            if (blueValue >255)
            {
                blueValue = 255;
            }
            // Each channel has been bounded to 0..255 above, the range Color.FromArgb accepts.
            return Color.FromArgb(Alpha, redValue, greenValue, blueValue);
        }
    }
}
