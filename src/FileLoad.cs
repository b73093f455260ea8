using UnityEngine;
using MyClasses;

/// <summary>
/// Picture loading for the scripts; MyClass holds the logic.
/// </summary>
public static class FileLoad
{
	public static Texture2D LoadTexture2D(string folder_name, string file_name)
	{
		return new MyClass().LoadTexture2D(folder_name, file_name);
	}
}
