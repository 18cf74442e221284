/*
 * Holds a color as hue, saturation and level, each meant to lie in 0..1, and converts to and from
 * System.Drawing.Color through the ColorValue property. Setting ColorValue derives all three
 * components from RGB, and reading it rebuilds RGB from the stored components. A color can
 * therefore be loaded, adjusted through Hue, Saturation or Level, and read back. Hue is stored as
 * a fraction of a full turn, not in degrees.
 */
namespace BattConfig {
    using System.Drawing;

    internal class BCHSL {
        private double m_Hue;
        private double m_Saturation;
        private double m_Level;
        
        public double Hue {
            get {
                return m_Hue;
            }
            set {
                m_Hue = value;
            }
        }
        
        public double Saturation {
            get {
                return m_Saturation;
            }
            set {
                m_Saturation = value;
            }
        }

        public double Level {
            get {
                return m_Level;
            }
            set {
                m_Level = value;
            }
        }

        /// <summary>
        /// Rebuilds RGB with a six-sector method. For example, hue 0.5, saturation 1 and level 0.5
        /// give max 1, min 0, sector 3 and fract 0, hence (0, 255, 255). Level and Saturation must
        /// each stay within 0..1; otherwise a channel leaves 0..255 and Convert.ToByte throws
        /// OverflowException.
        /// </summary>
        public Color ColorValue {
            get {
                double rd = m_Level;
                double gd = m_Level;
                double bd = m_Level;
                double min = 0d;
                double max = 0d;
                int sextant = 0;
                double fract = 0d;
                double vsf = 0d;
                double mid1 = 0d;
                double mid2 = 0d;

                // the following implementation is based on 
                // http://easyrgb.com/index.php?X=MATH&H=12#text12
                max = m_Level <= .5 ? m_Level * (1 + Saturation) : m_Level + Saturation - m_Level * Saturation;

                // A level of zero skips the sector math and leaves every channel at level, giving
                // black. Saturation 0 makes max equal min, so every channel also equals level, a
                // grey.
                if (max > 0) {
                    min = m_Level + m_Level - max;
                  // This local ratio (max - min) / max makes vsf equal (max - min) * fract, so vsf
                  // spans the full distance from min to max as fract goes from 0 to 1.
                  double saturation = (max - min) / max;
                  double hue = (m_Hue * 6d) % 6d;
                  // Hue times six picks one of six 60-degree sectors; a hue of exactly 1 wraps to
                  // sector 0, the same as hue 0.
                  sextant = (int)hue;
                  fract = hue - sextant;
                  vsf = max * saturation * fract;
                  // mid1 rises and mid2 falls across a sector, so the middle channel moves between
                  // min and max and adjacent sectors meet at the same color.
                  mid1 = min + vsf;
                  mid2 = max - vsf;

                  switch (sextant) {
                      case 0:
                          rd = max;
                          gd = mid1;
                          bd = min;                            
                          break;
                      case 1: 
                          rd = mid2;
                          gd = max;
                          bd = min;
                          break;
                      case 2: 
                          rd = min;
                          gd = max;
                          bd = mid1;
                          break;
                      case 3:
                          rd = min;
                          gd = mid2;
                          bd = max;
                          break; 
                      case 4:
                          rd = mid1;
                          gd = min;
                          bd = max;
                          break;
                      case 5:
                          rd = max;
                          gd = min;
                          bd = mid2;
                          break;
                  }                  
                }

                // Convert.ToByte rounds to the nearest integer, with ties going to the even value,
                // instead of truncating.
                int R = System.Convert.ToByte(rd * 255);

                int G = System.Convert.ToByte(gd * 255);

                int B = System.Convert.ToByte(bd * 255);

                return Color.FromArgb(R, G, B);
            }

            // Level is the mean of the largest and smallest channel. Saturation is chroma divided
            // by max + min or by 2 - max - min, depending on which half level falls in.
            set {
                double r = value.R / 255d;
                double g = value.G / 255d;
                double b = value.B / 255d;
                double maxVal = 0d;
                double minVal = 0d;
                double maxMinMid = 0d;
                double delta = 0d;
                double deltaR = 0d;
                double deltaG = 0d;
                double deltaB = 0d;
                double h = 0d;
                double s = 0d;
                double l = 0d;

                // the following implementation is based on 
                // http://www.easyrgb.com/index.php?X=PICKER&S=HSV&C=0_360
                maxVal = System.Math.Max(r, g);
                maxVal = System.Math.Max(maxVal, b);
                minVal = System.Math.Min(r, g);
                minVal = System.Math.Min(minVal, b);
                maxMinMid = (minVal+maxVal)/2d;
                l = maxMinMid;

                // Black returns early and keeps the previous hue; saturation and level become 0.
                if (maxMinMid <= 0d) {
                    m_Saturation = 0d;
                    m_Level = 0d;
                    return;
                }
                
                delta = maxVal - minVal;
                 s = delta;

                // Greys have zero chroma and also return early; they keep the previous hue and
                // store their level with no saturation.
                if (s > 0d) {
                    // Example: (255, 128, 128) has max 1 and min about 0.502, so level is about
                    // 0.751. The divisor is then 2 - max - min, about 0.498, and saturation comes
                    // to about 1.0.
                    s /=  (maxMinMid <= .5) ? maxVal + minVal : 2 - maxVal - minVal;
                } else {
                    m_Saturation = 0d;
                    m_Level = l;
                    return;
                }

                // Each delta measures how far a channel sits below the maximum, as a fraction of
                // chroma: 0 for the top channel and 1 for the bottom one.
                deltaR = (maxVal - r) / delta;
                deltaG = (maxVal - g) / delta;
                deltaB = (maxVal - b) / delta;

                // Hue comes out in sixths. Pure red gives 5 + 1 = 6, which wraps to 0.
                if (r == maxVal) {
                    h =  (g == minVal) ? 5d + deltaB : 1d - deltaG;
                } else if (g == maxVal) {
                    // Example: for cyan (0, 255, 255), g is the maximum and b is not the minimum,
                    // so h = 3 - deltaB = 3, which becomes 0.5 below.
                    h = (b == minVal) ? 1d + deltaR : 3d - deltaB;
                } else { // b == maxVal
                    h = (r == minVal) ? 3d + deltaG : 5d - deltaR;
                }

                // Dividing by six turns sixths into a fraction of a full turn, and % 1 keeps the
                // result below 1.
                h = h / 6d % 1d;

                m_Hue = h;
                m_Level = l;
                m_Saturation = s;
            }
        }

        /// <summary>
        /// A fresh instance takes hue 0 on black or grey input.
        /// </summary>
        public BCHSL(Color color) {
            this.ColorValue = color;
        }
    }
}
