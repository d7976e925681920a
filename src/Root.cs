/*
 * Draws on-screen debug buttons that adjust the first NGUI UIRoot's manual height or rescale
 * IngameElement to fit narrow screens.
 */
using UnityEngine;

public class Root : MonoBehaviour 
{
    [SerializeField]
    private Transform IngameElement;

    // Use this for initialization
    void Start()
    {

    }

    void OnGUI()
    {
        if (GUILayout.Button("Dec Size By 20px"))
        {
            // This raises the height by 20 each press.
            UIRoot.list[0].manualHeight += 20;
        }
        if (GUILayout.Button("Tune Size"))
        {
            Debug.Log(Screen.width + ":" + Screen.height);
            if (Screen.width < 640)
            {
                // Keeps the width at 640 units. For example, an 800 by 480 screen gives 800/480 ×
                // 640 ≈ 1066.
                UIRoot.list[0].manualHeight = (int)( ( (float)Screen.height / (float)Screen.width) * 640 );
            }
        }
        if (GUILayout.Button("Scale"))
        {
            if (Screen.width < 640)
            {
                // Compares the screen's aspect ratio to 640:960. For example, 480 by 800 gives 0.6
                // / 0.667 = 0.9.
                float scale = ((float)Screen.width / (float)Screen.height) / (640.0f / 960.0f);
                IngameElement.localScale = new Vector3(scale, scale, scale);

            }
        }
    }
}
