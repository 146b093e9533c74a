/*
 * Saves and loads strings, int arrays, string arrays and hashtables, either as files or as
 * PlayerPrefs entries, depending on dataMethod. In prefs mode the filePath argument becomes the
 * PlayerPrefs key. Every writer stores a checksum line first, made by S.Md5Sum over checksumSalt
 * plus the payload, and then the payload. Every reader splits off that line, recomputes the
 * checksum over the rest, and returns an empty result when the two differ. Arrays are joined with
 * '|', and hashtables are written one "key|value" per line, so the readers expect exactly that
 * layout.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System;

public class FileIO {

	/// <summary>
	/// Turns on the Debug.Log tracing in every method here.
	/// </summary>
	private static bool debugData = false;
	
	/// <summary>
	/// Prefixed to every payload before the checksum is taken. Changing it makes all previously
	/// saved data fail validation, so that data then reads back empty.
	/// </summary>
	public static string checksumSalt = "CHECKSUM_SALT_PLACEHOLDER";

	/// <summary>
	/// Only "file" and "prefs" are handled. With any other value the writers return false, the
	/// readers return empty results, and DeleteFile does nothing.
	/// </summary>
	private static string dataMethod = "file"; //file or prefs
	
	/// <summary>
	/// Cached result of GetDocumentsPath; an empty string means it has not been computed yet.
	/// </summary>
	private static string documentsPath = String.Empty;

	public static string GetDocumentsPath(){ //more info at http://unity3d.com/support/documentation/ScriptReference/Application.persistentDataPath.html
		// In prefs mode there is no directory, so the cache is cleared and an empty prefix is
		// returned.
		if (dataMethod == "prefs") {
			documentsPath = String.Empty;
			return String.Empty;
		}

		if( documentsPath != String.Empty ) {
			return documentsPath;
		}
		
		// The trailing '/' lets callers append a file name directly.
		documentsPath = Application.persistentDataPath + "/";
		
		return documentsPath;
	}
	
	public static string ContentsWithChecksum(string contents) {
		// Example: the payload "3|7" is stored as S.Md5Sum(checksumSalt + "3|7"), then "\n", then
		// "3|7".
		contents = S.Md5Sum(checksumSalt+contents) + "\n" + contents;
		return contents;
	}
	
	public static bool ValidateString(string checksum, string contents) {
        // The payload is hashed with the same salt prefix that ContentsWithChecksum uses, so both
        // sides must build the string the same way.
        if (checksum == S.Md5Sum(checksumSalt + contents))
        {
            return true;
        }
        else
        {
            return false;
        }
	}
	
	public static string GetValidatedString(string contents) {
		// Splits at the first '\n'. Text that contains no '\n' makes IndexOf return -1, and the
		// Substring call then throws.
		int lineEnd = contents.IndexOf('\n',0);
		string checksum = contents.Substring(0,lineEnd);
		string data = contents.Substring(lineEnd + 1);
		string computedChecksum = S.Md5Sum(checksumSalt+data);
		if (checksum == computedChecksum) {
			return data;
		} else {
			// A checksum mismatch gives the same empty result as an empty payload, so callers
			// cannot tell edited data from no data.
			return String.Empty;
		}
	}

    //writes a provided string to a file, complete file path provided
    public static bool WriteStringToFile(string filePath, string data, bool append)
    {
        if( debugData ) {
            Debug.Log("Writing string to file " + filePath);
        }
		// Both modes store the checksum line first, like the array and hashtable writers. Appending
		// rewrites the file with the validated old data and the new data under one checksum.
		if (dataMethod == "file") {
		    try
		    {
		        // If the old file fails validation, GetValidatedString returns empty, the old
		        // contents are dropped, and only the new data is written.
		        if (append && File.Exists(filePath))
		            data = FileIO.GetValidatedString(File.ReadAllText(filePath)) + data;
		        // false means overwrite; the checksum covers the whole file, so appending raw text
		        // would make the existing checksum line wrong.
		        StreamWriter sw = new StreamWriter(filePath, false);
			    sw.Write(FileIO.ContentsWithChecksum(data));
			    sw.Close();
	
	            if (debugData)
	            {
	                Debug.Log("Wrote " + data);
	            }
	            return true;
	        }
            catch (Exception e)
			{
				Debug.LogError("An Exception Occurred: " + e.ToString());
				return false;
			}
		} else if (dataMethod == "prefs") {
			// The append flag is not used here; the key's value is always replaced.
			PlayerPrefs.SetString(filePath, FileIO.ContentsWithChecksum(data));
			if (debugData) {
                Debug.Log("Wrote " + data);
            }
			return true;
		}
        return false;
    }

	
	//writes the provided int[] to a file
	public static bool WriteIntArrayToFile(string filePath, int[] intArray) {
		if( debugData ) {
			Debug.Log("Writing intArray to file " + filePath);
		}
		if (dataMethod == "file") {
			try {								
				System.Text.StringBuilder stringarray = new System.Text.StringBuilder();
				int i;
				// Values are joined with '|'. Example: {3,7,9} is stored as "3|7|9". An empty
				// array is stored as an empty line.
				for( i = 0; i < (intArray.Length-1); i++ ) {
					stringarray.Append(intArray[i]).Append("|");
				}
				// After the loop, i equals Length-1, the last index, so the final value is added
				// without a trailing '|'.
				if (intArray.Length > 0)
					stringarray.Append(intArray[i]);
				
				StreamWriter sw = new StreamWriter(filePath, false);
				sw.Write(FileIO.ContentsWithChecksum(stringarray.ToString()));
				sw.Close();
				
				if( debugData ) {
					Debug.Log("Wrote " + stringarray.ToString());
				}
		        return true;
			}
			catch (Exception e)
			{
				Debug.LogError("An Exception Occurred: " + e.ToString());
				return false;
			}
		} else if (dataMethod == "prefs") {
			// Builds the same '|' joined string as the file branch, so data is stored the same way
			// in both modes.
			System.Text.StringBuilder stringarray = new System.Text.StringBuilder();
			int i;
			for( i = 0; i < (intArray.Length-1); i++ ) {
				stringarray.Append(intArray[i]).Append("|");
			}
			if (intArray.Length > 0)
				stringarray.Append(intArray[i]);
			
			PlayerPrefs.SetString(filePath, FileIO.ContentsWithChecksum(stringarray.ToString()));
			
			if( debugData ) {
				Debug.Log("Wrote " + stringarray.ToString());
			}
			
	        return true;
		}
		return false;
	}

	
	//writes the provided string[] to a file
	public static bool WriteStringArrayToFile(string filePath, string[] stringArray) {
		if( debugData ) {
			Debug.Log("Writing string to file " + filePath);
		}
		if (dataMethod == "file") {
			try {
				System.Text.StringBuilder stringarray = new System.Text.StringBuilder();
				int i;
				for( i = 0; i < (stringArray.Length-1); i++ ) {
					stringarray.Append(stringArray[i]).Append("|");
				}
				// Elements are not escaped, so an element that contains '|' comes back from
				// ReadFileToStringArray as two elements.
				stringarray.Append(stringArray[i]);
				
				StreamWriter sw = new StreamWriter(filePath, false);
				sw.Write(FileIO.ContentsWithChecksum(stringarray.ToString()));
				sw.Close();
				
				if( debugData ) {
					Debug.Log("Wrote " + stringarray.ToString());
				}
				return true;
			}
			catch (Exception e)
			{
				Debug.LogError("An Exception Occurred: " + e.ToString());
				return false;
			}
		} else if (dataMethod == "prefs") {
			System.Text.StringBuilder stringarray = new System.Text.StringBuilder();
			int i;
			for( i = 0; i < (stringArray.Length-1); i++ ) {
				stringarray.Append(stringArray[i]).Append("|");
			}
			stringarray.Append(stringArray[i]);
			
			PlayerPrefs.SetString(filePath, FileIO.ContentsWithChecksum(stringarray.ToString()));
			
			if( debugData ) {
				Debug.Log("Wrote " + stringarray.ToString());
			}
			
	        return true;
		}
		return false;
	}
	
	
	//writes the provided hashtable to a file
	public static bool WriteHashtableToFile(string filePath, Hashtable ht) {
		if( debugData ) {
			Debug.Log("Writing hashtable file " + filePath);
		}
		if (dataMethod == "file") {
			try {
				StreamWriter sw = new StreamWriter(filePath, false);						
				ArrayList tmp = new ArrayList();
				// Example: a table {a:1, b:2} becomes the lines "a|1" and "b|2". The order follows
				// Hashtable enumeration, not insertion order.
				foreach(DictionaryEntry d in ht) { 
					tmp.Add(d.Key + "|" + d.Value); 
				}
				// The checksum covers the lines in the order they are written, and the readers
				// rejoin them in file order, so the order stays consistent.
				sw.Write(FileIO.ContentsWithChecksum(string.Join("\n",(string[])tmp.ToArray(typeof(string)))));
				sw.Close();
				
				if( debugData ) {
					Debug.Log("Wrote " + string.Join("\n",(string[])tmp.ToArray(typeof(string))));
				}
			    return true;
			}
			catch (Exception e)
			{
				Debug.LogError("An Exception Occurred: " + e.ToString());
				return false;
			}
		} else if (dataMethod == "prefs") {
			ArrayList tmp = new ArrayList();
			foreach(DictionaryEntry d in ht) { 
				tmp.Add(d.Key + "|" + d.Value); 
			}			
			PlayerPrefs.SetString(filePath, FileIO.ContentsWithChecksum(string.Join("\n",(string[])tmp.ToArray(typeof(string)))));
			
			if( debugData ) {
				Debug.Log("Wrote " + string.Join("\n",(string[])tmp.ToArray(typeof(string))));
			}
			
	        return true;
		}
		return false;
	}

	
	//Reads the file at the provided file and returns an ArrayList that contains all of the lines
	public static ArrayList ReadFileToStrings(string filePath) {				
		if( debugData ) {
			Debug.Log("Reading strings from file " + filePath);
		}
		// Collects every line after the checksum, then rejoins them with '\n' to rebuild the
		// payload. Example: a file "c\nx\ny" gives ret ["x","y"] and data "x\ny". Because the
		// writers add no trailing newline, this join reproduces the exact hashed payload.
		ArrayList ret = new ArrayList();
		if (dataMethod == "file") {
			try {

				StreamReader sr = new StreamReader(filePath);
		        string checksum = sr.ReadLine();
		        string line;
				line = sr.ReadLine();
		        if (line != null) {
					ret.Add(String.Copy(line));
				}
				while (line != null) {					
					line = sr.ReadLine();
					if( line != null ) {						
						ret.Add(String.Copy(line));
					}					
				}
				sr.Close();
				
				string data = (string.Join("\n",(string[])ret.ToArray(typeof(string))));
				if( debugData ) {
					Debug.Log("Read " + data);
				}
				
				if(FileIO.ValidateString(checksum, data)) {
					if( debugData ) {
						Debug.Log("Data valid");
					}
					return ret;
				}                            
			    return new ArrayList();
			}
			catch (Exception e)
			{
				Debug.LogError("An Exception Occurred: " + e.ToString());
			}
			// Reached only after an exception. It returns the lines collected before the
			// exception; for a missing file, which fails in the StreamReader constructor, that is
			// none.
			return ret;
		} else if (dataMethod == "prefs") {
			// PlayerPrefs returns the default for a missing key, so a missing key reads as an
			// empty list.
			string rawData = PlayerPrefs.GetString(filePath, String.Empty);
			if (rawData == String.Empty) {
				return new ArrayList();
			}
			
			string[] fileContents = rawData.Split('\n');
			string checksum = fileContents[0]; //first line is the checksum			
			for( int i = 1; i < fileContents.Length; i++ ) {
				ret.Add(String.Copy(fileContents[i]));
			}
			
			string data = (string.Join("\n",(string[])ret.ToArray(typeof(string))));
			if( debugData ) {
				Debug.Log("Read " + data);
			}
			
			if(FileIO.ValidateString(checksum, data)) {
				if( debugData ) {
					Debug.Log("Data valid");
				}
		        return ret;
			}                            
		    return new ArrayList();
		}
		return ret;
	}
	
	
	//Reads the file at the provided file and returns a int[] that contains all of the integers
	public static int[] ReadFileToIntArray(string filePath) {
		if( debugData ) {
			Debug.Log("Reading intArray from file " + filePath);
		}
		if (dataMethod == "file") {
			// The int array payload is a single line, so only the line after the checksum is read.
			if( FileIO.FileExists(filePath) ) {
				StreamReader sr = new StreamReader(filePath);
		        string checksum = sr.ReadLine();
		        string line;
				line = sr.ReadLine();		
				// An empty array is written as the checksum line alone, so there is no second line
				// and an empty array is returned.
				if( line == null ) {
					sr.Close();
			        return new int[0];
			    }	
				sr.Close();
				string[] stringarray = line.Split('|');
				int[] returnarray = new int[stringarray.Length];
				for( int i = 0; i < stringarray.Length; i++ ) {
					// Parsed before checksum validation; a non-numeric field reads as 0 and the
					// edited data then fails validation.
					int.TryParse(stringarray[i], out returnarray[i]);
				}
				if( debugData ) {
					Debug.Log("Read intArray: " + returnarray);
				}
				// Validation uses the raw line, not the parsed numbers, so it also catches text
				// that TryParse quietly turned into 0.
				if(FileIO.ValidateString(checksum, line)) {
					if( debugData ) {
						Debug.Log("Data valid");
					}
			        return returnarray;
				}                      
						
			    return new int[0];
			} else {
			    return new int[0];
			}
		} else if (dataMethod == "prefs") {
			string rawData = PlayerPrefs.GetString(filePath, String.Empty);
			if (rawData == String.Empty) {
				return new int[0];
			}
			
			string[] fileContents = rawData.Split('\n');
			string checksum = fileContents[0]; //first line is the checksum
			string[] stringarray = fileContents[1].Split('|');
			int[] returnarray = new int[stringarray.Length];
			for( int i = 0; i < stringarray.Length; i++ ) {
				// Unlike the file branch, int.Parse throws on a non-numeric field, and nothing in
				// this branch catches it.
				returnarray[i] = int.Parse(stringarray[i]);
			}
			if( debugData ) {
				Debug.Log("Read intArray: " + returnarray);
			}
			// As in the file branch, only the single payload line, fileContents[1], is hashed.
			if(FileIO.ValidateString(checksum, fileContents[1])) {
				if( debugData ) {
					Debug.Log("Data valid");
				}
		        return returnarray;
			}                      
					
		    return new int[0];
		}
		return new int[0];
	}

	
	//Reads the file at the provided file and returns a string[] that contains all of the strings
	public static string[] ReadFileToStringArray(string filePath) {
		if( debugData ) {
			Debug.Log("Reading stringArray from file " + filePath);
		}
		if (dataMethod == "file") {
			if( FileIO.FileExists(filePath) ) {
				StreamReader sr = new StreamReader(filePath);
		        string checksum = sr.ReadLine();
		        string line;
				line = sr.ReadLine();		
				if( line == null ) {
					sr.Close();
			        return new string[0];
			    }	
				sr.Close();
				// The payload line is split on '|' and copied field by field into the result.
				string[] stringarray = line.Split('|');
				string[] returnarray = new string[stringarray.Length];
				for( int i = 0; i < stringarray.Length; i++ ) {
					returnarray[i] = stringarray[i];
				}
				if( debugData ) {
					Debug.Log("Read intArray: " + returnarray);
				}				
				if(FileIO.ValidateString(checksum, line)) {
					if( debugData ) {
						Debug.Log("Data valid");
					}
			        return returnarray;
				}                            
						
			    return new string[0];
			} else {
			    return new string[0];
			}
		} else if (dataMethod == "prefs") {
			string rawData = PlayerPrefs.GetString(filePath, String.Empty);
			if (rawData == String.Empty) {
				return new string[0];
			}
			
			string[] fileContents = rawData.Split('\n');
			string checksum = fileContents[0]; //first line is the checksum
			// The split result is returned as it is, with no copy, once validation passes.
			string[] stringarray = fileContents[1].Split('|');

			if( debugData ) {
				Debug.Log("Read intArray: " + stringarray);
			}      

			if(FileIO.ValidateString(checksum, fileContents[1])) {
				if( debugData ) {
					Debug.Log("Data valid");
				}
		        return stringarray;
			}                      
					
		    return new string[0];
		}
		return new string[0];
	}
	
	
	//Determines whether a file exists at the provided file path.
	public static bool FileExists(string filePath) {
		// In file mode this only checks the disk. Any other mode checks for a non-empty
		// PlayerPrefs value, and a missing key reads as empty.
		if (dataMethod == "file") {
			return File.Exists(filePath);
		}
		if (PlayerPrefs.GetString(filePath) != String.Empty) {
			return true;
		} else {
			return false;
		}
	}

	
	//Reads the file at the provided file path and returns a hashtable
	public static Hashtable ReadFileToHashtable(string filePath) {
		if( debugData ) {
			Debug.Log("Reading hashtable from file " + filePath);
		}
		// Each payload line is split on '|' and added as key values[0] and value values[1], both
		// as strings; callers parse any numbers themselves. A line without '|' has no values[1],
		// and the general catch then returns an empty table.
		Hashtable ht = new Hashtable();
		if (dataMethod == "file") {
			StreamReader sr = null;
			try {
				sr = new StreamReader(filePath);		
		        string checksum = sr.ReadLine();
		        ArrayList strings = new ArrayList();
				string line;		
				line = sr.ReadLine();		
				// An empty table is written as a checksum with an empty payload, so no entry is
				// added and the empty data is validated against that checksum.
				if( line != null && line != String.Empty ) {				
					string[] values = line.Split('|');				
					// Hashtable.Add throws on a duplicate key, which the general catch turns into
					// an empty table.
					ht.Add(values[0],values[1]);		
					strings.Add(String.Copy(line));
				}
				while (line != null && line != String.Empty) {				
					line = sr.ReadLine();
					if( line != null ) {						
						string[] values = line.Split('|');				
						ht.Add(values[0],values[1]);
						strings.Add(String.Copy(line));
					}
				}
				sr.Close();
				string data = (string.Join("\n",(string[])strings.ToArray(typeof(string))));
				if( debugData ) {
					Debug.Log("Read file: " + data);
				}
				
				if(FileIO.ValidateString(checksum, data)) {
					if( debugData ) {
						Debug.Log("Data valid");
					}
					return ht;
				}                            
			    return new Hashtable();
			}
			catch (FileNotFoundException e)
			{
				// A missing file is expected on first use, so it returns an empty table and logs
				// only in debug builds. The constructor threw, so there is no reader to close.
				e = null;
				if (Debug.isDebugBuild)
				{
					Debug.Log("File not found. Returning empty hashtable.");
				}
				return ht;
			} 
			catch (Exception e)
			{
				Debug.LogError("An Exception Occurred: " + e.ToString());
				// sr stays null if the constructor failed, hence the check. On success the reader
				// was already closed above.
				if (sr != null) sr.Close();
				return new Hashtable();
			}
		} else if (dataMethod == "prefs") {
			string rawData = PlayerPrefs.GetString(filePath, String.Empty);
			if (rawData == String.Empty) {
				return ht;
			}
			
			string[] fileContents = rawData.Split('\n');
			string checksum = fileContents[0]; //first line is the checksum
			ArrayList strings = new ArrayList();
			// Unlike the file branch, empty lines are skipped rather than ending the read, so they
			// are left out of both the table and the rebuilt payload.
			for( int i = 1; i < fileContents.Length; i++ ) { //fileContents[0] is the checksum
				string line = fileContents[i];
				if (line != null && line != String.Empty ) {				
					string[] values = line.Split('|');				
					ht.Add(values[0],values[1]);		
					strings.Add(String.Copy(line));
				}
			}

			string data = (string.Join("\n",(string[])strings.ToArray(typeof(string))));
			if( debugData ) {
				Debug.Log("Read prefs: " + data);
			}
			
			if(FileIO.ValidateString(checksum, data)) {
				if( debugData ) {
					Debug.Log("Data valid");
				}
		        return ht;
			}		                            
		    // A checksum mismatch discards every parsed entry.
		    return new Hashtable();
		}
		return new Hashtable();
	}


	/// <summary>
	/// In file mode, File.Delete does not throw when the file is already missing. In prefs mode,
	/// the key is removed.
	/// </summary>
	public static void DeleteFile(string filePath) {
		if (debugData) {
			Debug.Log("Deleting file " + filePath);
		}
		if (dataMethod == "file") {
			try
			{
				File.Delete(filePath);
			}
			catch (IOException e)
			{
				Debug.LogError("An IOException Occurred: " + e.ToString());
				Debug.LogError("Error deleting file at " + filePath + " - the file is in use");
			}
			catch (Exception e)
			{
				Debug.LogError("An Exception Occurred: " + e.ToString());
				Debug.LogError("Error clearing file at " + filePath);
			}
		} else if (dataMethod == "prefs") {
			PlayerPrefs.DeleteKey(filePath);
		}
	}

	 
}
