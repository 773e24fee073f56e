/*
 * Appends the text field as a line to the relative path RecordsData\records.txt and reads the
 * whole file back into the same field; errors are only logged.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
public class Txt : MonoBehaviour
{
	private string text = "My test record";
    private string readPath = "RecordsData\\records.txt";
    private string writePath = "RecordsData\\records.txt";

	public void WriteText()
	{
		try
		{
			// Passing true opens the file for appending.
			using (StreamWriter stream = new StreamWriter(writePath, true, System.Text.Encoding.Default))
			{
				stream.WriteLine(text);
				stream.Close();
			}
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
		}
	}

	public void ReadText()
	{
		try
		{
			using (StreamReader stream = new StreamReader(readPath, System.Text.Encoding.Default))
			{
				// The read replaces text, so a later WriteText appends the whole file's former
				// content.
				text = stream.ReadToEnd();
			}
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
		}
	}
}
