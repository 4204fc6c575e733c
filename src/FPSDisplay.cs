/*
 * Draws a yellow overlay in the top-left corner with a smoothed frame time and frame rate, plus
 * the screen resolution and main camera aspect ratio.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour {

    float deltaTime = 0.0f;

    // Update is called once per frame
    void Update () {
        // Moves the average 10% toward the latest frame time: from 0.020 with a 0.030 frame it
        // becomes 0.021.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        // Height and font size are 2% of screen height with integer division: 1080 gives 21.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;       
        style.normal.textColor = new Color(1.0f, 1.0f, 0.0f, 1.0f);

        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} MS ({1:0.} FPS)", msec, fps);

        GUI.Label(rect, text, style);

        // setting text
        Rect rect1 = new Rect(0, 50, w, h * 2 / 100);     
        string text1 = Screen.currentResolution + " \n " + Camera.main.aspect + " ASPECT";
        GUI.Label(rect1, text1, style);

    }
}
