/*
 * Turns a font family's regular-style design-unit metrics into whole-number ascent, descent and
 * line spacing, scaled to the size of the given font in that font's own unit. The constructor
 * computes all three once. The properties then hold the results, and a set that repeats the
 * current value does nothing.
 */
using System.Drawing;

namespace Utilities
{
    public class FontProperties
    {
        private int ascent_px = 0;
        private int descent_px = 0;
        private int line_spacing_px = 0;

        public FontProperties(FontFamily font_family, Font font)
        {
            int ascent = 0;
            int descent = 0;
            int emHeight = 0;
            float pixelsPerDesignUnit = 0;
            int lineSpace = 0;
            emHeight = font_family.GetEmHeight(FontStyle.Regular);
            // This is float division because Size is a float. For example, size 12 with an em
            // height of 2048 gives about 0.00586 per design unit, so a cell ascent of 1854 becomes
            // 10.86, and the int cast below truncates that to 10.
            pixelsPerDesignUnit = font.Size / emHeight;
            ascent = font_family.GetCellAscent(FontStyle.Regular);
            Ascent = (int)(pixelsPerDesignUnit * ascent);
            descent = font_family.GetCellDescent(FontStyle.Regular);
            Descent = (int)(pixelsPerDesignUnit * descent);
            lineSpace = font_family.GetLineSpacing(FontStyle.Regular);
            LineSpacing = (int)(pixelsPerDesignUnit * lineSpace);
        }

        public int Ascent
        {
            get
            {
                return ascent_px;
            }
            set
            {
                if(ascent_px == value)
                    return;
                ascent_px = value;
            }
        }

        public int Descent
        {
            get
            {
                return descent_px;
            }
            set
            {
                if(descent_px == value)
                    return;
                descent_px = value;
            }
        }

        public int LineSpacing
        {
            get
            {
                return line_spacing_px;
            }
            set
            {
                if(line_spacing_px == value)
                    return;
                line_spacing_px = value;
            }
        }
    }
}
