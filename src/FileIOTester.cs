/*
 * Exercises FileIO and PlayerProfile once at start. It prints the documents path and reads the
 * save file both as lines and as a hashtable. It then writes a line and reads it back, writes
 * three key/value pairs and reads again. Next it creates profile 1, adds a special and changes the
 * difficulty, printing the profile before and after. Pressing the left mouse button deletes the
 * file.
 */
using UnityEngine;
using System.Collections;

/**	
 *	This class is used to test FileIO.cs, including reading, writing and deleting files.
 */
public class FileIOTester : MonoBehaviour {
	
	private string filename = "save_1.txt";
	/// <summary>
	/// This is the same name as filename, so the line calls and the hashtable calls all use one
	/// file.
	/// </summary>
	private string htfilename = "save_1.txt";
	
	private string savePath;
	
	public virtual void Start() {
		savePath = FileIO.GetDocumentsPath();
		print (savePath);
		
		string content = "ABCDEF|15|EASY";
	
		print("Initial contents");
		ReadContents();
		ReadHashtable();

		FileIO.WriteStringToFile(savePath + filename, content, false);
		
		print ("Wrote to file");
		
		ReadContents();
		
		Hashtable data = new Hashtable();
		data.Add("TestKey", "TestValue");
		data.Add("TestKey2", "TestValue2");
		data.Add("TestKey3", "TestValue3");
		
		FileIO.WriteHashtableToFile(savePath + htfilename, data);
		
		print("Wrote hashtable to file");
		
		ReadHashtable();
		
		// Profile 1 is printed right after creation and again after the special and difficulty
		// change, so both states appear in the log.
		PlayerProfile.CreateProfile(1, "Test", Difficulty.OUTRAGEOUS);
		PlayerProfile.DebugProfile(1);
		
		PlayerProfile.AddActiveProfileSpecial(Special.QUICKTHINKING);
		
		PlayerProfile.difficulty = Difficulty.MEDIUM;
		
		PlayerProfile.DebugProfile(1);
	}
	
	public virtual void ReadContents() {
		ArrayList contents = FileIO.ReadFileToStrings(savePath + filename);	
		
		for(int i = 0; i < contents.Count; i++) {
			print("Line "+i+": "+contents[i]);
		}
	}
	
	public virtual void ReadHashtable() {
		Hashtable contents = FileIO.ReadFileToHashtable(savePath + htfilename);	
		
		print("Reading hashtable");
		
		foreach(DictionaryEntry e in contents) 
		{
			print(e.Key + " => " + e.Value);
		}
	}
	
	/**	This function demonstrates how to delete an existing file inside your save path. */
	public virtual void Update () {
		if(Input.GetMouseButtonDown(0)) {
			print("Deleting file");
		
			FileIO.DeleteFile(savePath + filename);
			
			print ("Deleting hashtable");
			
			FileIO.DeleteFile(savePath + htfilename);
		}
	}
}
