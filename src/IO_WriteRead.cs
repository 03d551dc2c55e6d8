/*
 * Debug screen with three buttons that create, overwrite and read one fixed text file in a
 * Documents folder derived from the data path, logging the outcome. Create must run first, because
 * writing and reading only log that the file is missing when it does not exist.
 */
using UnityEngine;
using System.IO;

public class IO_WriteRead : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI () {
		if(GUI.Button( new Rect( 50, 50, 200, 200 ), "Create File" ))
			CreateFile();
		if(GUI.Button( new Rect( 50, 300, 200, 200 ), "Write Data" ))
		{
			WriteData();
		}
		if(GUI.Button( new Rect( 300, 300, 200, 200 ), "Read Data" ))
			ReadData();
	}
	
	
	void ReadData()
	{
		string path = GetiPhoneDocumentsPath();
		
		FileInfo fileInfo = new FileInfo(path);
		if (fileInfo != null && fileInfo.Exists)
		{
			using (StreamReader sr = new StreamReader(path))
			{
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					// Each line of the file is logged as a separate entry.
					Debug.Log(line);
				}
			}
		}
		else
		{
				Debug.Log ("Pat : File is not found = " + path.ToString() );
		}
	}
	
	 void WriteData()
	{
		string path = GetiPhoneDocumentsPath();
		
        FileInfo fileInfo = new FileInfo(path);
        if (fileInfo != null && fileInfo.Exists)
        {
            // Opening the file with StreamWriter this way replaces its previous contents.
            StreamWriter writer = new StreamWriter(path);
            writer.Write("This is the ");
            writer.WriteLine("header for the file.");
            writer.WriteLine("-------------------");
            writer.Write("The date is: ");
            writer.Close();
        }
		else
		{
				Debug.Log ("Pat : File is not found = " + path.ToString() );
		}
	}


	 void CreateFile()
	 {
		string path = GetiPhoneDocumentsPath();		
		
		FileInfo fileInfo = new FileInfo(path);
		// Only creates an empty file; an existing one is left untouched.
		if (fileInfo == null || !fileInfo.Exists)
		{
			Debug.Log ("Pat : CreateText = "  + path.ToString() );
			
			StreamWriter sw = System.IO.File.CreateText(path);
			sw.Close();
		}
		
	 }
	
	
	
    // Gets the path of the data file
    public string GetiPhoneDocumentsPath()
    {
        // Drops the last five characters of the data path, then its final segment, and appends the
        // file name. For example, /a/b/Game.app/Data becomes /a/b/Documents/myFile.xml.
        string path = Application.dataPath.Substring (0, Application.dataPath.Length - 5);
        path = path.Substring (0, path.LastIndexOf ('/'));

		return "" + path + "/Documents/myFile.xml";
    }

	}
