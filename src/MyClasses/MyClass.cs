/*
 * Keeps the message and name window positions and loads PNG images from a GameMaterial folder two
 * directories above Application.dataPath. Images are read either from the file's bytes or through
 * a WWW file request.
 */
using UnityEngine;
using System.IO;



namespace MyClasses
{
	public class MyClass
    {
        public GameStates gameStates = null;
		
		private Vector2 msg_win_pos;
		private Vector2 name_win_pos;
		public Vector2 MessageWindowPos{
		       get{ return msg_win_pos; }
		       set{ msg_win_pos = value; }
		   }
		public Vector2 NameWindowPos{
			   get{ return name_win_pos; }
			   set{ name_win_pos = value; }
		   }
		
		private byte[] LoadBytes(string path)
	    {
	    FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
	    BinaryReader br = new BinaryReader(fs);
	    // Reads the whole file in one call; FileMode.Open throws if the file is missing.
	    byte[] ImgDat = br.ReadBytes((int)br.BaseStream.Length);
	    // Closing the reader also closes the underlying FileStream.
	    br.Close();
		return ImgDat;
	    }
		
		
		
		public Texture2D LoadTexture2D(string folder_name,string file_name)
	    {
		Texture2D download = new Texture2D(0,0);
		string path = Application.dataPath + "/../../GameMaterial/" + folder_name + "/" + file_name + ".png";
		// LoadImage resizes the 0x0 texture to the PNG's own size.
		download.LoadImage(LoadBytes(path));
		return download;
	    }

		public Texture2D LoadWWWTexture2D(string folder_name,string file_name)
	    {
		string path = "file://" + Application.dataPath + "/../../GameMaterial/" + folder_name + "/" + file_name + ".png";
		WWW dat = new WWW(path);
		// The request loads in the background: the texture is read once it is done.
		while (!dat.isDone){
		}
		Texture2D t2d = dat.texture;
		dat.Dispose();
		return t2d;

	    }
		
		
    }	
	
    
}
