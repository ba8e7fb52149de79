/*
 * A fixed colour palette. GetColor turns 0–255 channel values into Unity's 0–1 range, so 255
 * becomes 1.0 and 51 becomes 0.2.
 */
using UnityEngine;

public static class TavolaColori {

	public static Color rosa = new Color (0.91f, 0.63f, 0.86f);
	public static Color blu = new Color (0.65f, 0.63f, 0.86f);
	
	public static Color GetColor(int r, int g,int b,int a){
		return new Color (r/255.0f,g/255.0f,b/255.0f,a/255.0f);
	}

	public static Color Verde(){
		return GetColor (92, 172, 39, 255);
	}

	public static Color Rosso(){
		return GetColor (212, 82, 61, 255);
	}
	public static Color Grigio(){
		return GetColor (115, 113, 110, 255);
	}
}
