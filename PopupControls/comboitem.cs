/*
 * Pairs a display object with a data value for a list entry; ToString returns the display object's
 * text, or an empty string when it is null.
 */
namespace PopupControls
{
    public class ComboItem
    {
        private object fData = 0;
        private object fObjItem = 0;

        public override string ToString()
        {
            if (fObjItem == null)
            {
                return string.Empty;
            }
            return fObjItem.ToString();
        }

        public ComboItem(object nData, object item)
        {
            fData = nData;
            fObjItem = item;
        }

        public object Data
        {
            get
            {
                return fData;
            }
            set
            {
                fData = value;
            }
        }
    }
}
