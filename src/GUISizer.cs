/*
 * Fits GUI laid out for 1024x768 onto the real screen with a uniform scale and a centering offset.
 * The previous GUI.matrix is saved on a static stack that EndGUI pops, so every BeginGUI needs a
 * matching EndGUI in the same pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISizer
{

	private static float WIDTH = 1024;
	private static float HEIGHT = 768;
	
	static float _scale = 1;
	static List<Matrix4x4> stack =
        new List<Matrix4x4>();

	public static float scale
	{
		get
		{
			return _scale;
		}
	}

	public static void BeginGUI()
	{
		// At exactly 1024x768 nothing is pushed, so EndGUI finds an empty stack and changes
		// nothing, and the scale is 1.
		_scale = 1.0f;
		if (Screen.width != WIDTH || Screen.height != HEIGHT)
		{

			stack.Add(GUI.matrix);

			var tempMatrix = Matrix4x4.identity;

       
			float sx = Screen.width;
			float sy = Screen.height;
			float screenRatio = sx / sy;
			
			_scale = 1.0f;
			
			Vector3 displaceVector = Vector3.zero;
			
			// A screen narrower than 4:3 fits the width and centers vertically; otherwise the
			// height fits, so 1280x720 gives scale 720/768 = 0.9375 and an x offset of (1280 -
			// 960) / 2 = 160.
			if (screenRatio < WIDTH / HEIGHT)
			{
				_scale = (Screen.width / WIDTH);
				displaceVector.y += (Screen.height - HEIGHT*_scale)*0.5f;
			}
			else
			{
				_scale = (Screen.height / HEIGHT);
				displaceVector.x += (Screen.width - WIDTH * _scale)*0.5f;
			}

            tempMatrix.SetTRS(displaceVector, Quaternion.identity, Vector3.one * _scale);
           
			GUI.matrix *= tempMatrix;

		}

	}

	public static void EndGUI()
	{
		if (stack.Count >= 1)
		{
			GUI.matrix = stack[stack.Count-1]; 
			stack.RemoveAt(stack.Count-1);
			
		}



	}


}
