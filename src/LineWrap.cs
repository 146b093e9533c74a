/*
 * Breaks text into lines no longer than a given length, preferring to break at spaces, and counts
 * the lines in a string.
 */
using UnityEngine;
using System.Collections;

public class LineWrap : MonoBehaviour {
	
	/// <summary>
	/// Text within lineLength comes back unchanged; otherwise every line, the last included, ends
	/// in a newline and the space at each break is dropped. For example, "ab cd ef" at length 4
	/// gives ab, cd, ef on separate lines.
	/// </summary>
	public static string Wrap (string str, int lineLength) { 
		if(str.Length <= lineLength)
			return str;
		ArrayList lines = new ArrayList();
		bool found;
		while(true) {
			if(str.Length <= lineLength) {
				lines.Add(str);
				break;
			}
		    found = false;
		    // Starts at index lineLength, so a space just after a full-length line still counts as
		    // a break.
		    for (var j = lineLength; j >= 0; j--) 
			{
		        if (str.Substring(j, 1) == " ") 
				{
					lines.Add(str.Substring(0,j));
					str = str.Substring(j+1);
		            found = true;
		            break;
		        }
		    }
			// With no space, the line is cut at lineLength and the rest starts the next line.
			if(!found)
			{
				lines.Add(str.Substring(0,lineLength));
				str = str.Substring(lineLength);
			}
		}
		string res = string.Empty;
		for(var i = 0; i < lines.Count; i++) {
			res += lines[i] + "\n";
		}
		return res;
	}

	/// <summary>
	/// The trailing newline that Wrap adds leaves an empty last piece, so three wrapped lines count
	/// as four.
	/// </summary>
	public static int CountLines (string str) {
		string[] strArr = str.Split("\n"[0]);
		return strArr.Length;	
	}
}
