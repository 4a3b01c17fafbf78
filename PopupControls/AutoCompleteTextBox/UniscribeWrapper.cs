using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace PopupControls.AutoCompleteTextBox {
	//Windows bidi
	//Here is a WPF and native c/c++ implementations
	//https://social.msdn.microsoft.com/Forums/vstudio/en-US/8e23bcf0-acd2-46d7-84b3-a20385a47b59/unicode-bidirectional-text-runs-from-a-wpf-textbox?forum=wpf
	internal class UniscribeWrapper {
		//These structs are copied from the C++ headers usp10.h
		public struct SCRIPT_CONTROL {//31 bits + 1 bit
			public int val;
		};

		public struct SCRIPT_STATE {//16 bits + 8 bits
			public byte uBidiLevel;     // Double-purpose field.  The low 5 bits are
			// used to store the explicit embedding level
			// as set by U+202A to U+202E directional
			// override controls or from the default
			// paragraph embedding level if the state is
			// preserved across paragraph boundaries.  The
			// high 3 bits are used by ScriptLayout as
			// temporary storage for line layout.
			public byte val;
		}

		public struct SCRIPT_ITEM {//Items are ordered by text sequence style
			public int iCharPos;       // First character in this run.
			public SCRIPT_ANALYSIS a;  //script backwards direction is here
		}

		public struct SCRIPT_ANALYSIS {
			//9 bits, then 6 bits, then 1 bit (garbage), all together "SCRIPT_ANALYSIS_BITS"
			public ushort val;

			//This holds the "SCRIPT_STATE"
			//16 bits + 8 bits
			public SCRIPT_STATE s;
		}

		//ref  params below are PINNED
		[DllImport("usp10.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
		public static extern int ScriptItemize(
			  //PCWSTR
			string pwcInChars,//when LPWStr, you will get exceptions
			int cInChars,//es.length
			int cMaxItems,//is.Length
			ref SCRIPT_CONTROL psControls,
			ref SCRIPT_STATE psState,

			//Since we are dealing with unmanaged arrays, we should use "SCRIPT_ITEM pItems[]" but that is not legal in C#
			//WE ARE ONLY USING THE FIRST ITEM !!!
			ref SCRIPT_ITEM pItems,//SCRIPT_ITEM *pItems//-returns, which you can inspect---> a.s.uBidiLevel
			 out int pcItems);


		//RTL text gets messed around by .NET.
		//Heavy consequences, mixing LTR/RTL/neutral chars (symbols, etc) would come in wrong order.
		//This c++ library gives you standard understandable replies (and takes most compilcations away)
		/*
		 * cRuns:
		 *		  Count of runs.
		 *
		 * pbLevel:
		 *		  Pointer to an array of bidi levels identifying the direction and hierarchy of the
		 *		  run.
		 *
		 * piVisualToLogical:
		 *		  Pointer to a an array that on return will be the reordering map from visual to logical
		 *		  for the runs.  If this value is NULL then no output will be given.
		 *
		 * piLogicalToVisual:
		 *		  Pointer to a an array that on return will be the reordering map from logical to visual
		 *		  for the runs.  This value can be NULL.If this value is NULL then no output will be
		 *		  given.  This information can also be found in the SCRIPT_VISATTR structure.
		 */
		//ref  params below are PINNED
		[DllImport("usp10.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
		public static extern int ScriptLayout(
			int cRuns,//output.Length
			ref byte pbLevel,//we only need first position for a.s.uBidiLevel for script.backwards
			ref int piVisualToLogical,
			ref int piLogicalToVisual);

		/*
		 * For ScriptText to return correct values for fLogicalOrder this must
		 * indicate the actual line being displayed.  If your app will display a line out of order it
		 * must be called again with the actual line to get correct results.
		 *
		 * http://stackoverflow.com/questions/10719250/uniscribe-scriptshape-gives-invalid-parameter-exception-for-indic-languages-tha
		 * https://msdn.microsoft.com/en-us/library/windows/desktop/dd374082(v=vs.85).aspx
		 */
		static public int[] getLogicalToVisualMap(string text, int cMaxRunCount, bool isRtlString) {
			//SCRIPT_CONTROL
			SCRIPT_CONTROL psControl = new SCRIPT_CONTROL();
			//SCRIPT_STATE
			SCRIPT_STATE psState = new SCRIPT_STATE();
			// Each run takes one slot, plus one for the terminating item ScriptItemize adds; if the
			// text yields more runs than cMaxRunCount, ScriptItemize fails and the method returns null.
			SCRIPT_ITEM[] pItems = new SCRIPT_ITEM[cMaxRunCount + 1]; //is
			int pcItems;
			// Receives the visual-to-logical run order: output[k] is the logical run shown in
			// visual position k.
			int[] output = new int[cMaxRunCount]; //if its too short and its actually RTL, it will fail
			// Receives the logical-to-visual run order; it is filled but never read.
			int[] logicalToVisual = new int[cMaxRunCount];

			//tell usp10 that its RTL (you pass this, because it has a weird algorithm to determine what is neutral)
			psState.uBidiLevel = (byte)(isRtlString ? 1 : 0);

			//Calculate preliminary runs and levels
			// https://msdn.microsoft.com/en-us/library/windows/desktop/dd375295%28v=vs.85%29.aspx
			int hr = UniscribeWrapper.ScriptItemize(text, text.Length, cMaxRunCount, ref psControl, ref psState, ref pItems[0], out pcItems);

			//Get proper visualization (reordering is NOT LINEAR)
			if (hr == 0) {//Success=0, S_FALSE=1
				//Byte level for each run
				byte[] pbLevel = new byte[pcItems];
				//For each run do this
				for (int x = 0; x < pbLevel.Length; x++) {
					//Bytes MUST be unsigned, else some will be lost
					pbLevel[x] = pItems[x].a.s.uBidiLevel;
				}
				//Calculate visual order using a new library function
				//pcItems is the .length of our output and pnBidiLevel
				hr = UniscribeWrapper.ScriptLayout(pcItems, ref pbLevel[0], ref output[0], ref logicalToVisual[0]);

				// Holds, for each visual position, the logical character index drawn there.
				int[] convertedTextMap = new int[text.Length];
				int[] mapLtoV = new int[text.Length];

				if (hr == 0) {
					// Next visual position to fill; it moves across the whole text as runs are
					// walked in visual order.
					int myIx = 0;
					int pIndx = 0;
					int pLen = 0;
					int outputIx = 0;
					for (int i = 0; i < pbLevel.Length; i++) {
						// Runs are visited in visual order, so outputIx is the logical run that
						// belongs at the next visual slot.
						outputIx = output[i];
						pIndx = pItems[outputIx].iCharPos;
						// The last logical run reaches to the end of the text; every other run
						// ends one char before the next run's iCharPos.
						if (outputIx + 1 == pbLevel.Length) {
							pLen = text.Length - 1;
						} else {
							//take off last char of 0
							pLen = pItems[outputIx + 1].iCharPos - 1;
						}

						//For RTL text we need to start at the back of the string if we are indexing an element from _actualString
						if (pbLevel[outputIx] % 2 != 0) {
							// Odd bidi levels are right-to-left, so the run's characters are
							// written last to first. Example: a run over chars 4..6 fills three
							// visual slots with 6, 5, 4.
							for (int j = pLen, iTot = pIndx; iTot <= pLen; iTot++, j--) {
								convertedTextMap[myIx] = j;
								myIx++;
							}
						} else {
							//else its regular LTR text
							for (int j = pIndx; j <= pLen; j++) {
								convertedTextMap[myIx] = j;
								myIx++;
							}
						}
					}

					//create indexed list to plain list
					for (int i = 0; i < text.Length; i++) {
						// Inverts the visual-to-logical map. If convertedTextMap is {2,1,0},
						// mapLtoV becomes {2,1,0} too; for {1,2,0} it becomes {2,0,1}.
						mapLtoV[convertedTextMap[i]] = i;
					}
				}

				if (hr == 0) {
					return mapLtoV;
				}
			}
			// Returned when itemizing or layout fails; callers must handle null.
			return null;
		}
	}
}
