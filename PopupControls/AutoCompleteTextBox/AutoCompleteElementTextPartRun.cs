using System.Drawing;

namespace PopupControls.AutoCompleteTextBox {
	public class AutoCompleteElementTextPart {
		public string text;
		public Color textColor = Color.Black;
		public bool italic = false;
		public bool underline = false;
		public bool bold = false;
		/// <summary>
		/// A size of -1 means no size is given for this part.
		/// </summary>
		public int textSize = -1; //-1 indicates none

		public int fieldGroupIx = -1; //May be used as a link target
		/// <summary>
		/// Set per fragment from the script's own direction, separate from whether the whole
		/// paragraph runs right to left.
		/// </summary>
		public bool itemDirecLTR = true; //Directionality of the script (not the same as IsRightToLeft, which is that the paragraph is RtL, and displays it out of order

		//Used for copying cached strings
		public virtual void Assign(AutoCompleteElementTextPart element) {
			// Copies every field, so a cached part can be reused without sharing its state;
			// subclasses override this to copy their extra fields.
			this.text = element.text;
			this.textColor = element.textColor;
			this.italic = element.italic;
			this.underline = element.underline;
			this.bold = element.bold;
			this.textSize = element.textSize;
			this.fieldGroupIx = element.fieldGroupIx;
			this.itemDirecLTR = element.itemDirecLTR;
		}
	};

	//Part of a TextPart
	//Sometimes fields in right to left "paragraphs" are "out of order" due to direction of the script if mixed with others
	public class AutoCompleteElementTextPartRun : AutoCompleteElementTextPart {
		//Tracking the complicated bidirectional layout
		//-------------------------------------------------
		//The logical index remains the same between LTR and RTL, but visual can be completely different
		//In other words, "logical indices" don't change at all, while "visual indices" are the ones that change in a (RTL) paragraph
		//NOTE: when someone clicks already visually ordered RtL characters, you don't want to flip the index BACK!
		public int startLogicalIndex;
		/// <summary>
		/// Where the run begins on screen; in a right-to-left paragraph this can differ from
		/// startLogicalIndex, which never changes with layout.
		/// </summary>
		public int startVisualIndex;
	};
}
