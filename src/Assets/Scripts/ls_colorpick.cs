using UnityEngine;
using System.Collections;

public class ls_colorpick : MonoBehaviour 
{
	private Texture2D tex;
	private JSONObject jsonCars;
	private Material newmat;

	// Use this for initialization
	void Start ()
	{
	}
	
	public void ColorCar(string color)
	{
		Renderer[] rend= new Renderer[GetComponentsInChildren < Renderer > ().Length];
		rend = GetComponentsInChildren <Renderer>();
		int count = 0;
		foreach(Renderer randr in rend)
		{
			if(randr.sharedMaterial.name.Substring(0,1) =="_")
			{
				count++;
				if(count==1)
					newmat = randr.material;
				ChangeColor(newmat,color);
				randr.material = newmat;
			}
		}
	}


	IEnumerator Fade()
	{
		yield return new WaitForEndOfFrame(); // it must be this type of delay, or else you'll get weird results
		Vector3 mpos = Input.mousePosition; //the position of the mouse.
		tex = new Texture2D(Screen.width,Screen.height, TextureFormat.RGB24, true);
		// Create a texture the size of the screen, RGB24 format
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0); // Read the pixel layout of the screen into tex.
		tex.Apply();
		
		int x =(int)mpos.x; //translate the 3d mouse vector to 2d so that we can use it with the texture reader.
		int y = (int)mpos.y;
		
		Color col = tex.GetPixel(x,y); // get the color that is at the [x,y] position of the screen
		Destroy(tex);
		
		string HEXcolor = ColorUtility.ToHtmlStringRGB (col);
		
		jsonCars = new JSONObject(PlayerPrefs.GetString("Cars",""));
		jsonCars["cars"][ls_mainscriptgarage.IDcar].SetField ("color",HEXcolor);
		PlayerPrefs.SetString("Cars",jsonCars.Print(false));
		
		ls_mainscriptgarage.ColorCheck = true;




	}
	
	public void PickColor ()
	{
		StartCoroutine(Fade()); // begin the Fade() method.
	}



	public static void ChangeColor (Material mat,string hex){
		float red = int.Parse(hex.Substring(0,2),System.Globalization.NumberStyles.HexNumber);
		float green = int.Parse(hex.Substring(2,2),System.Globalization.NumberStyles.HexNumber);
		float blue = int.Parse(hex.Substring(4,2),System.Globalization.NumberStyles.HexNumber);
		mat.color = new Color((red)/255,(green)/255,(blue)/255);
	}


}
