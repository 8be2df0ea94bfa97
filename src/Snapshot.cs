/*
 * Saves the screen as a PNG or JPG under Application.dataPath/Snapshots when the key is pressed or
 * TakeShot is called. Both only set the ready flag. The capture itself happens in OnRenderObject,
 * during rendering, and the flag is cleared after one shot.
 */
using UnityEngine;
using System.IO;

public class Snapshot : MonoBehaviour
{

	[Tooltip("檔案編號開始數字\n001,002...")]
	public int startIndex = 0;
	private bool ready;
	private string path;
	[Tooltip("檔案名稱\n檔案會存在[遊戲資料夾/Snapshots/檔名_編號]")]
	public string fileName = "Snapshot";
	[Tooltip("觸發快照的按鍵")]
	public KeyCode key = KeyCode.F5;
	[Tooltip("副檔名:  .png 或 .jpg")]
	public Format format;
	public enum Format
	{
		PNG,
		JPG
	}
	public void TakeShot()
	{
		ready = true;
	}
	private void Shot()
	{
		path = Application.dataPath + "/Snapshots/";
		Texture2D snapShot = new Texture2D(Screen.width, Screen.height);
		//讀取畫面所有像素 ReadPixels(擷取範圍,起始座標x,y)
		snapShot.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		snapShot.Apply();
		//把Texture2D轉換為byte
		byte[] bytes = new byte[0];
		switch (format)
		{
			case Format.PNG:
				bytes = snapShot.EncodeToPNG();
				break;
			case Format.JPG:
				bytes = snapShot.EncodeToJPG();
				break;
		}
		// The texture is destroyed once encoded, since only the bytes are written.
		Destroy(snapShot);
		//儲存圖片(檔名)
		if (Directory.Exists(path))
		{
			File.WriteAllBytes(path + fileName + Suffix() + GetFormat(), bytes);
		}
		else
		{
			Directory.CreateDirectory(path);
			File.WriteAllBytes(path + fileName + Suffix() + GetFormat(), bytes);
		}
	}

	/// <summary>
	/// .000
	/// </summary>
	private string Suffix()
	{
		// Takes the first unused number from startIndex, padded to three digits: if
		// Snapshot_000.png exists, the next file is Snapshot_001.png.
		int i = startIndex;
		while (File.Exists(path + fileName + "_" + i.ToString("000") + GetFormat()))
		{
			i++;
		}
		return "_" + i.ToString("000");
	}

    private string GetFormat()
    {
        switch (format)
        {
            case Format.PNG:
                return ".png";
            case Format.JPG:
                return ".jpg";
        }
        // Any other enum value falls back to .jpg.
        return ".jpg";
    }

	private void OnRenderObject()
	{
		if (ready)
		{
			Shot();
			ready = false;
		}
	}
	private void Update()
	{		
		if (Input.GetKeyDown(key))
		{
			ready = true;
		}
	}
}
