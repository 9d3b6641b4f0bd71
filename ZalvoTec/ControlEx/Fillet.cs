/*
 * Holds four on/off flags, one per corner, for drawing rounded corners. ExpandableObjectConverter
 * lets the property grid show these flags as sub-properties of whatever control exposes a Fillet.
 * All acts as a shortcut that writes one value to every corner.
 */
namespace ZalvoTec.ControlEx
{
    /// <summary>
    /// 设置是否启用圆角
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Fillet
    {
        bool all;
        bool leftTop;
        bool leftDown;
        bool rightTop;
        bool rightDown;

       

       

        public bool All
        {
            get { return all; }
            set
            {
                all = value;
                // Setting All overwrites all four corners. Changing a single corner afterwards
                // leaves the all field untouched, so reading All returns only the last value
                // written to it, not the corners' current state.
                LeftDown = LeftTop = RightTop = RightDown=LeftTop=value;
            }
        }

        public bool LeftTop
        {
            get { return leftTop; }
            set { leftTop = value; }
        }
        public bool LeftDown
        {
            get { return leftDown; }
            set { leftDown = value; }
        }
        public bool RightTop
        {
            get { return rightTop; }
            set { rightTop = value; }
        }
        public bool RightDown
        {
            get { return rightDown; }
            set { rightDown = value; }
        }
    }
}
