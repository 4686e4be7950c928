/*
 * Measures frame rate over fixed intervals and writes the latest value to a UI Text, also keeping
 * a running sum for an average over all finished intervals.
 */
using UnityEngine;
using UnityEngine.UI;

public class FpsControl : MonoBehaviour
{       
    public Text GuiText;
    public float updateInterval = 0.5F;

    private float fps;
    
    private float accum = 0.0F; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    private float fpsSumm = 0; //sum of fps
    private float frameFPSCount = 0; //sum of frames with fps
    
    private string text = "0 FPS";

    private bool drawGUI = true;

    public float FPS
    {
        get { return fps; }
    }
    
    public float FPSAverage
    {
        // Averages the per-interval readings, not individual frames.
        get { return fpsSumm / frameFPSCount; }
    }
   
    public bool DrawGUI
    {
        get { return drawGUI; }
        set  { drawGUI = value; }
    }    

    void Start() 
    {
        timeleft = updateInterval;
        
        fpsSumm = 0;
        frameFPSCount = 0;
    }
    

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds this frame's instantaneous rate scaled by timeScale; e.g. 30 frames of 1/60 s at
        // timeScale 1 give accum 1800, and 1800 / 30 = 60 FPS once the 0.5 s interval runs out.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {

            fps = accum / frames;
            text = string.Format(@"{0:F2} FPS", fps);
            
            fpsSumm += fps;
            frameFPSCount++;

            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;

            // The Text is written only here, once per finished interval.
            GuiText.text = text;
        }
    }

}
