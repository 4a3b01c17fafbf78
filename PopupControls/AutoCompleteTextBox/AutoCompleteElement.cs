using System.Collections.Generic;

namespace PopupControls.AutoCompleteTextBox {
	/// <summary>
	/// An item in the suggestion list; GetSearchText gives the text that matching works on, and
	/// GetTextParts the styled fragments to draw.
	/// </summary>
	public interface AutoCompleteElement
	{
		string GetId();
		string GetSearchText();
		void LoadFromString(string Data);

		//Returns a clone of the List that may be altered by the searching/sorting
		List<AutoCompleteElementTextPart> GetTextParts();
	}

	/// <summary>
	/// Gets the typed text both as typed and upper-cased, so matching without case needs no new
	/// string for every item.
	/// </summary>
	public interface AutoCompleteSearchInterface {
		//Here you are able to perform a search by your element members
		bool Matches(string str, string strUpper, AutoCompleteElement item);
	}
}
