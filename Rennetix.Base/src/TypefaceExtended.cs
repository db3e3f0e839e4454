/*
 * A Typeface that also carries a font size, a foreground brush and a text alignment for drawing
 * text. The size and the brush are fixed when the object is constructed, while the alignment can
 * be changed afterwards. The six-argument constructor chains to the seven-argument one and passes
 * left alignment.
 */
using System.Windows;
using System.Windows.Media;

namespace Rennetix.Base
{
    public class TypefaceExtended : Typeface
    {
        #region 常量
        private const TextAlignment DEFAULT_TEXT_ALIGN = TextAlignment.Left;
        #endregion

        #region 私有成员
        private double _FontSize = 0;
        /// <summary>
        /// These initial values are overwritten by every constructor.
        /// </summary>
        private Brush _Foreground = Brushes.Black;
        private TextAlignment _TextAlignment = TextAlignment.Left;
        #endregion

        #region 构造函数
        public TypefaceExtended(FontFamily fontFamily, FontStyle style, FontWeight weight, FontStretch stretch,double fontSize,Brush foreground)
            : this(fontFamily, style, weight, stretch, fontSize, foreground, TextAlignment.Left)
        {
            
        }

        public TypefaceExtended(FontFamily fontFamily, FontStyle style, FontWeight weight, FontStretch stretch,double fontSize,Brush foreground,TextAlignment textAlignment) : base(fontFamily, style, weight, stretch)
        {
            // Values are stored as given; the size is not range-checked and a null brush is kept.
            _FontSize = fontSize;
            _Foreground = foreground;
            _TextAlignment = textAlignment;
        } 
        #endregion

        #region 公共属性
        public double FontSize
        {
            get { return this._FontSize; }
        }

        public Brush Foreground
        {
            get { return this._Foreground; }
        }

        public TextAlignment TextAlignment
        {
            get { return this._TextAlignment; }
            set { _TextAlignment = value; }
        } 
        #endregion
    }
}
